using System.Collections;
using System.Reflection;

namespace Domain.service
{
    /// <summary>
    /// Copies of objects: a list is copied item by item (each item a member-wise copy), any other
    /// object member-wise.
    /// </summary>
    public static class CloneObject
    {
        static readonly MethodInfo copiaRasa = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static T Clone<T>(T origem) => CloneObject<T>.Clone(origem);

        internal static object Copia(object origem) => origem == null ? null : copiaRasa.Invoke(origem, null);
    }

    public static class CloneObject<T>
    {
        public static T Clone(T origem)
        {
            if (origem is IList lista)
            {
                var copia = (IList)System.Activator.CreateInstance(origem.GetType());
                foreach (var item in lista)
                    copia.Add(CloneObject.Copia(item));
                return (T)copia;
            }
            return (T)CloneObject.Copia(origem);
        }

        /// <summary>
        /// Copies the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Clone(T origem, ref T destino)
        {
            if (origem is IList lista && destino is IList alvo)
            {
                alvo.Clear();
                foreach (var item in lista)
                    alvo.Add(item);
                return;
            }
            foreach (var campo in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                campo.SetValue(destino, campo.GetValue(origem));
        }
    }
}
