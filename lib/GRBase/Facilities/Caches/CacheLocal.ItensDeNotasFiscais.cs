/*
 * Keeps five reference sets used by invoice items: active service contracts, cost centres, rural
 * properties, farms and crops. Each is fetched from its own REST endpoint the first time its
 * property is read, and one read does not load the others.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class CacheLocal
    {
        static List<ContratoDeServicosDTO> contratosDeServicosAtivos;
        static List<CentroDeCustoDTO> centrosDeCustosAtivos;
        /// <summary>
        /// Unlike the other fields here, this one holds a single ImoveisRuraisDTO rather than a
        /// list.
        /// </summary>
        static ImoveisRuraisDTO imoveisRurais;
        static List<Fazenda> fazendas;
        static List<CulturaDTO> culturas;

        public static List<ContratoDeServicosDTO> ContratosDeServicosAtivos
        {
            get => contratosDeServicosAtivos ?? (contratosDeServicosAtivos = RestClient.Get<List<ContratoDeServicosDTO>>("VendasAPI/ContratosDeServicosAtivos"));
            set => contratosDeServicosAtivos = value;
        }

        public static List<CentroDeCustoDTO> CentrosDeCustosAtivos
        {
            get => centrosDeCustosAtivos ?? (centrosDeCustosAtivos = RestClient.Get<List<CentroDeCustoDTO>>("FinanceiroAPI/CentrosDeCustos"));
            set => centrosDeCustosAtivos = value;
        }

        public static ImoveisRuraisDTO ImoveisRurais
        {
            get => imoveisRurais ?? (imoveisRurais = RestClient.Get<ImoveisRuraisDTO>("ImobilizadoAPI/ImoveisRurais"));
            set => imoveisRurais = value;
        }

        /// <summary>
        /// Farms come back as the domain entity Fazenda rather than as a DTO, so callers get
        /// Domain.entity objects from this property.
        /// </summary>
        public static List<Fazenda> Fazendas
        {
            get => fazendas ?? (fazendas = RestClient.Get<List<Fazenda>>("PlanejamentoAgricolaAPI/Fazendas"));
            set => fazendas = value;
        }

        public static List<CulturaDTO> Culturas
        {
            get => culturas ?? (culturas = RestClient.Get<List<CulturaDTO>>("PlanejamentoAgricolaAPI/Culturas"));
            set => culturas = value;
        }
    }
}
