/*
 * Exposes the WebserviceClients Compras service as Services.Compras through inheritance.
 */
namespace Facilities.classes
{
    public static partial class Services
    {
        public class Compras : WebserviceClients.Services.Compras { }
    }
}
