using System.Collections.Generic;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public static partial class CacheLocal
    {
        static List<string> locaisDeEntregaDeContratosDeVendaDeGraos;

        /// <summary>
        /// The delivery places already used in grain sale contracts, in alphabetical order.
        /// </summary>
        public static List<string> LocaisDeEntregaDeContratosDeVendaDeGraos
        {
            get => locaisDeEntregaDeContratosDeVendaDeGraos ?? (locaisDeEntregaDeContratosDeVendaDeGraos = Vendas.ListaLocaisDeEntregaDeContratosDeVendaDeGraos(Login.SessionId));
            set => locaisDeEntregaDeContratosDeVendaDeGraos = value;
        }
    }
}
