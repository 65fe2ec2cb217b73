using System.Collections.Generic;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public static partial class CacheLocal
    {
        static List<TabelaDeClassificacaoDeGraosDTO> tabelasDeClassificacaoDeGraos;

        public static List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacaoDeGraos
        {
            get => tabelasDeClassificacaoDeGraos ?? (tabelasDeClassificacaoDeGraos = Graos.ListaTabelasDeClassificacaoDeGraos(Login.SessionId));
            set => tabelasDeClassificacaoDeGraos = value;
        }

        /// <summary>
        /// The billing module's standard invoices; the sales screens only clear them on refresh.
        /// </summary>
        public static List<FaturaDTO> FaturasPadrao { get; set; }
    }
}
