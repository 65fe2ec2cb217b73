/*
 * Exposes the WebserviceClients services ContabilidadeGerencial, Graos and Imobilizado under the
 * same names within Services, through inheritance.
 */
namespace Facilities.classes
{
    public static partial class Services
    {
        public class ContabilidadeGerencial : WebserviceClients.Services.ContabilidadeGerencial { }
        public class Graos : WebserviceClients.Services.Graos { }
        public class Imobilizado : WebserviceClients.Services.Imobilizado { }
    }
}
