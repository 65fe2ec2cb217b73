/*
 * Holds a pair of untyped objects, fixed at construction and read through two getters.
 */
namespace GRBase.generico
{
    /// <summary>
    /// Two objects kept together.
    /// </summary>
    public class Par
    {
        public Par(object objeto1, object objeto2)
        {
            Objeto1 = objeto1;
            Objeto2 = objeto2;
        }

        public object Objeto1 { get; }
        public object Objeto2 { get; }
    }
}
