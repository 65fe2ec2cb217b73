/*
 * Holds the CT-e list as sent: rows with company and party ids, plus lists of the companies and
 * clients they refer to. After deserializing, Denormaliza must run before the rows' Empresa,
 * Remetente, Destinatario and NotasFiscais are read, since until then they may be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The list of CT-es: each row names its company and parties by id, and the companies and
    /// clients are sent once; Denormaliza joins them to the rows.
    /// </summary>
    public class CTesDTO
    {
        public List<CTeDTO> CTes { get; set; } = new List<CTeDTO>();
        public List<EmpresaDTO> Empresas { get; set; } = new List<EmpresaDTO>();
        public List<ClienteDTO> Clientes { get; set; } = new List<ClienteDTO>();

        /// <summary>
        /// Each row is matched by linear search, so the work grows with rows times companies plus
        /// rows times clients. With duplicate ids the first entry wins, and a second call just sets
        /// the same values again.
        /// </summary>
        public void Denormaliza()
        {
            foreach (var cte in CTes)
            {
                // An unknown company gives a placeholder holding only the id, so Empresa is never
                // null after this; e.g. IdEmpresa 7 with no match yields Id 7 and a null name.
                cte.Empresa = Empresas.FirstOrDefault(e => e.Id == cte.IdEmpresa) ?? new EmpresaDTO { Id = cte.IdEmpresa };
                // An unknown party gives an empty client (Id 0, no name or documents) rather than
                // null.
                cte.Remetente = Clientes.FirstOrDefault(c => c.Id == cte.IdRemetente) ?? new ClienteDTO();
                cte.Destinatario = Clientes.FirstOrDefault(c => c.Id == cte.IdDestinatario) ?? new ClienteDTO();
                cte.NotasFiscais = cte.NotasFiscais ?? new List<NotaFiscalDTO>();
            }
        }

        public class CTeDTO
        {
            public int? IdCTe { get; set; }
            public int IdEmpresa { get; set; }
            public int IdRemetente { get; set; }
            public int IdDestinatario { get; set; }
            public DateTime? DataDeEmissao { get; set; }
            public string NumeroDoCTe { get; set; }
            public string SerieDoCTe { get; set; }
            public string SituacaoCTe { get; set; }
            public string NomeDoMunicipioInicio { get; set; }
            public string SiglaDaUFInicio { get; set; }
            public string NomeDoMunicipioFim { get; set; }
            public string SiglaDaUFFim { get; set; }
            public string ProdutoPredominante { get; set; }
            public decimal ValorTotalPrestacaoServico { get; set; }
            public List<NotaFiscalDTO> NotasFiscais { get; set; }
            public EmpresaDTO Empresa { get; set; }
            public ClienteDTO Remetente { get; set; }
            public ClienteDTO Destinatario { get; set; }
        }

        public class EmpresaDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ClienteDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
        }

        /// <summary>
        /// A document carried, as the list shows it (the NF-e's key or the note's number).
        /// </summary>
        public class NotaFiscalDTO
        {
            public string Numero { get; set; }
        }
    }
}
