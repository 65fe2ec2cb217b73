namespace Facilities.classes
{
    /// <summary>
    /// Lets a file that imports only WebserviceClients and Facilities.classes call
    /// Services.Vendas.X(...): each nested class stands for the service of the same name in
    /// WebserviceClients.Services, whose static methods it inherits.
    /// </summary>
    public static partial class Services
    {
        public class Vendas : WebserviceClients.Services.Vendas { }
    }
}
