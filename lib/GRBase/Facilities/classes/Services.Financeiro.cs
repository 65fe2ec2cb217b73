/*
 * Exposes the WebserviceClients Financeiro2 service as Services.Financeiro2 through inheritance.
 */
namespace Facilities.classes
{
    public static partial class Services
    {
        public class Financeiro2 : WebserviceClients.Services.Financeiro2 { }
    }
}
