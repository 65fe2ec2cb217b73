namespace GRIbsCbs.CalculadoraIbsCbs
{
    public class CalculadoraIbsCbs
    {
        public static class CalculadoraRestClient
        {
        }
    }
}
