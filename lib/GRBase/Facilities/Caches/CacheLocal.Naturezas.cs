/*
 * Caches the natures of operation alongside the CFOP, tax situation and tax class lists from the
 * sales and finance REST APIs. Each list loads on its own, so reading NaturezasDeOperacoes does
 * not fetch the other three.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    /// <summary>
    /// The natures of operation and the tax tables they are made of.
    /// </summary>
    public static partial class CacheLocal
    {
        static List<NaturezaDeOperacaoDTO> naturezasDeOperacoes;
        static List<CfopDTO> cfops;
        static List<SituacaoTributariaDTO> situacoesTributarias;
        static List<ClasseTributariaDTO> classesTributarias;

        /// <summary>
        /// The ?? form tests the field and, when it is null, stores and returns the fetched list in
        /// one expression. A null reply leaves the field null, so the next read asks the server
        /// again.
        /// </summary>
        public static List<NaturezaDeOperacaoDTO> NaturezasDeOperacoes
        {
            get => naturezasDeOperacoes ?? (naturezasDeOperacoes = RestClient.Get<List<NaturezaDeOperacaoDTO>>("VendasAPI/NaturezasDeOperacoes"));
            set => naturezasDeOperacoes = value;
        }

        public static List<CfopDTO> Cfops
        {
            get => cfops ?? (cfops = RestClient.Get<List<CfopDTO>>("FinanceiroAPI/Cfops"));
            set => cfops = value;
        }

        public static List<SituacaoTributariaDTO> SituacoesTributarias
        {
            get => situacoesTributarias ?? (situacoesTributarias = RestClient.Get<List<SituacaoTributariaDTO>>("FinanceiroAPI/SituacoesTributarias"));
            set => situacoesTributarias = value;
        }

        public static List<ClasseTributariaDTO> ClassesTributarias
        {
            get => classesTributarias ?? (classesTributarias = RestClient.Get<List<ClasseTributariaDTO>>("FinanceiroAPI/ClassesTributarias"));
            set => classesTributarias = value;
        }
    }
}
