using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Newtonsoft.Json;

namespace WebApi
{
    public class Usuario
    {
        public string Nome { get; set; }
        public List<int> Processos { get; set; } = new List<int>();
        public Dictionary<string, string> Preferencias { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// The server's records, read from dados.json and kept in memory.
    /// </summary>
    public partial class Dados
    {
        public List<Usuario> Usuarios { get; set; } = new List<Usuario>();
        public List<EmpresaDTO> Empresas { get; set; } = new List<EmpresaDTO>();
        public List<EnderecoDeEmpresaDTO> EnderecosDeEmpresas { get; set; } = new List<EnderecoDeEmpresaDTO>();
        public List<ContabilistaDTO> Contabilistas { get; set; } = new List<ContabilistaDTO>();
        public List<InscricaoEstadualDTO> InscricoesEstaduais { get; set; } = new List<InscricaoEstadualDTO>();

        [JsonIgnore]
        public Dictionary<string, Usuario> Sessoes { get; } = new Dictionary<string, Usuario>();

        /// <summary>
        /// Stores a record: a new one (id 0) gets the next id, an existing one replaces the stored
        /// one when its version stamp is the stored one's. Answers the id and the new stamp.
        /// </summary>
        public static IdentificadorDTO Salva<T>(List<T> registros, T registro, Func<T, int> id, Action<T, int, string> atribui, Func<T, string> timeStamp)
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var indice = registros.FindIndex(r => id(r) == id(registro));
            if (id(registro) == 0)
            {
                atribui(registro, ProximoId(registros, id), stamp);
                registros.Add(registro);
            }
            else if (indice < 0)
                throw new RecusaException("Registro não encontrado.");
            else if (timeStamp(registros[indice]) != timeStamp(registro))
                throw new RecusaException("O registro foi alterado por outro usuário. Atualize a lista e tente novamente.");
            else
            {
                atribui(registro, id(registro), stamp);
                registros[indice] = registro;
            }
            return new IdentificadorDTO { Id = id(registro), TimeStamp = stamp };
        }

        /// <summary>
        /// The id a new record of the list gets: one past the largest.
        /// </summary>
        public static int ProximoId<T>(IEnumerable<T> registros, Func<T, int> id) => registros.Select(id).DefaultIfEmpty(0).Max() + 1;

        public static T Consulta<T>(List<T> registros, Func<T, bool> condicao)
            => registros.FirstOrDefault(condicao) ?? throw new RecusaException("Registro não encontrado.");

        public static void Exclui<T>(List<T> registros, Func<T, bool> condicao)
        {
            if (registros.RemoveAll(new Predicate<T>(condicao)) == 0)
                throw new RecusaException("Registro não encontrado.");
        }
    }
}
