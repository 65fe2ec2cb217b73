using System.Collections.Generic;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    /// <summary>
    /// Lists read from the server on first use; setting one to null makes the next reader reload it.
    /// </summary>
    public static partial class CacheLocal
    {
        static List<InscricaoEstadualDTO> inscricoesEstaduais;

        public static List<InscricaoEstadualDTO> InscricoesEstaduais
        {
            get => inscricoesEstaduais ?? (inscricoesEstaduais = Vendas.ListaInscricoesEstaduais(Login.SessionId));
            set => inscricoesEstaduais = value;
        }
    }
}
