/*
 * Each method is a single call into RestClient with a fixed VendasAPI route, and the same set of
 * calls repeats for three registers: drivers (Condutor), vehicles (Veiculo) and vehicle owners
 * (ProprietarioDeVeiculo). Reads go through RestClient.Get<T>, with the key values of a lookup
 * passed after the route. The list and the by-id lookup of a register share one route and differ
 * only by the id argument. Saves post the DTO and hand back the IdentificadorDTO that Post<T>
 * returns, while deletes post an int array and return nothing. The class keeps no state of its
 * own.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Drivers, vehicles and their owners (the MDF-e's transport registers). The lookups by a
    /// unique field answer null when no record has it.
    /// </summary>
    public partial class Vendas
    {
        public static List<CondutorDTO> ListaCondutores(string sessionId)
            => RestClient.Get<List<CondutorDTO>>("VendasAPI/Condutores");

        /// <summary>
        /// Uses the same route as ListaCondutores; the extra id argument is what turns the list
        /// call into a single-record read, and ConsultaVeiculo and ConsultaProprietarioDeVeiculo
        /// pair with their lists the same way.
        /// </summary>
        public static CondutorDTO ConsultaCondutor(string sessionId, int id)
            => RestClient.Get<CondutorDTO>("VendasAPI/Condutores", id);

        public static CondutorDTO ConsultaCondutorPeloCpf(string sessionId, string cpf)
            => RestClient.Get<CondutorDTO>("VendasAPI/CondutorPeloCpf", cpf);

        public static CondutorDTO ConsultaCondutorPeloNome(string sessionId, string nome)
            => RestClient.Get<CondutorDTO>("VendasAPI/CondutorPeloNome", nome);

        public static IdentificadorDTO SalvaCondutor(string sessionId, CondutorDTO condutor)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaCondutor", condutor);

        /// <summary>
        /// The whole ids array goes in one Post call, so several drivers are removed by a single
        /// request.
        /// </summary>
        public static void ExcluiCondutores(string sessionId, int[] ids)
            => RestClient.Post("VendasAPI/ExcluiCondutores", ids);

        public static List<VeiculoDTO> ListaVeiculos(string sessionId)
            => RestClient.Get<List<VeiculoDTO>>("VendasAPI/Veiculos");

        public static VeiculoDTO ConsultaVeiculo(string sessionId, int id)
            => RestClient.Get<VeiculoDTO>("VendasAPI/Veiculos", id);

        /// <summary>
        /// The plate and the federative-unit id go to Get together, so this method needs both and
        /// offers no lookup by plate alone.
        /// </summary>
        public static VeiculoDTO ConsultaVeiculoPelaPlacaUF(string sessionId, string placa, int idUnidadeDaFederacao)
            => RestClient.Get<VeiculoDTO>("VendasAPI/VeiculoPelaPlacaUF", placa, idUnidadeDaFederacao);

        public static VeiculoDTO ConsultaVeiculoPeloRenavam(string sessionId, string renavam)
            => RestClient.Get<VeiculoDTO>("VendasAPI/VeiculoPeloRenavam", renavam);

        public static IdentificadorDTO SalvaVeiculo(string sessionId, VeiculoDTO veiculo)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaVeiculo", veiculo);

        public static void ExcluiVeiculos(string sessionId, int[] ids)
            => RestClient.Post("VendasAPI/ExcluiVeiculos", ids);

        public static List<ProprietarioDeVeiculoDTO> ListaProprietariosDeVeiculos(string sessionId)
            => RestClient.Get<List<ProprietarioDeVeiculoDTO>>("VendasAPI/ProprietariosDeVeiculos");

        public static ProprietarioDeVeiculoDTO ConsultaProprietarioDeVeiculo(string sessionId, int id)
            => RestClient.Get<ProprietarioDeVeiculoDTO>("VendasAPI/ProprietariosDeVeiculos", id);

        public static ProprietarioDeVeiculoDTO ConsultaProprietarioDeVeiculoPeloCpf(string sessionId, string cpf)
            => RestClient.Get<ProprietarioDeVeiculoDTO>("VendasAPI/ProprietarioDeVeiculoPeloCpf", cpf);

        /// <summary>
        /// CPF and CNPJ lookups use separate routes, so the caller picks the method by which
        /// document number it holds.
        /// </summary>
        public static ProprietarioDeVeiculoDTO ConsultaProprietarioDeVeiculoPeloCnpj(string sessionId, string cnpj)
            => RestClient.Get<ProprietarioDeVeiculoDTO>("VendasAPI/ProprietarioDeVeiculoPeloCnpj", cnpj);

        public static ProprietarioDeVeiculoDTO ConsultaProprietarioDeVeiculoPeloNome(string sessionId, string nome)
            => RestClient.Get<ProprietarioDeVeiculoDTO>("VendasAPI/ProprietarioDeVeiculoPeloNome", nome);

        public static IdentificadorDTO SalvaProprietarioDeVeiculo(string sessionId, ProprietarioDeVeiculoDTO proprietario)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaProprietarioDeVeiculo", proprietario);

        public static void ExcluiProprietariosDeVeiculos(string sessionId, int[] ids)
            => RestClient.Post("VendasAPI/ExcluiProprietariosDeVeiculos", ids);
    }
}
