/*
 * Unlike the REST-backed parts of CacheLocal, these four lists come from the Administracao and
 * Vendas service clients, and each call carries Login.SessionId. The first read therefore sends
 * whatever session id is current at that moment, and that reply is kept afterwards.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    /// <summary>
    /// The states and the MDF-e's transport registers: drivers, vehicles and their owners.
    /// </summary>
    public static partial class CacheLocal
    {
        static List<UnidadeDaFederacaoDTO> unidadesDaFederacao;
        static List<CondutorDTO> condutores;
        static List<VeiculoDTO> veiculos;
        static List<ProprietarioDeVeiculoDTO> proprietariosDeVeiculos;

        public static List<UnidadeDaFederacaoDTO> UnidadesDaFederacao
        {
            get => unidadesDaFederacao ?? (unidadesDaFederacao = Administracao.ListaUnidadesDaFederacao(Login.SessionId));
            set => unidadesDaFederacao = value;
        }

        /// <summary>
        /// Drivers, vehicles and owners are separate lists with separate fields, so setting one to
        /// null to reload it leaves the other two as they were.
        /// </summary>
        public static List<CondutorDTO> Condutores
        {
            get => condutores ?? (condutores = Vendas.ListaCondutores(Login.SessionId));
            set => condutores = value;
        }

        public static List<VeiculoDTO> Veiculos
        {
            get => veiculos ?? (veiculos = Vendas.ListaVeiculos(Login.SessionId));
            set => veiculos = value;
        }

        public static List<ProprietarioDeVeiculoDTO> ProprietariosDeVeiculos
        {
            get => proprietariosDeVeiculos ?? (proprietariosDeVeiculos = Vendas.ListaProprietariosDeVeiculos(Login.SessionId));
            set => proprietariosDeVeiculos = value;
        }
    }
}
