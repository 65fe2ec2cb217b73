/*
 * Carries a manifest list: one row per manifest with summary columns and its notes, and each
 * company stored once in Empresas. Denormaliza must run after both lists are filled, to set each
 * row's InfoEmpresa from its IdEmpresa.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The list of manifests: a row per manifest with its notes; companies come once each and
    /// Denormaliza links them to the rows.
    /// </summary>
    public class MDFesDTO
    {
        public List<MDFe> MDFes { get; set; } = new List<MDFe>();
        public List<Empresa> Empresas { get; set; } = new List<Empresa>();

        public void Denormaliza()
        {
            // Searches linearly for each row: the first company with a matching Id wins, and a row
            // whose company is absent gets null. Rows added later keep a null InfoEmpresa until
            // this runs again.
            foreach (var mdfe in MDFes)
                mdfe.InfoEmpresa = Empresas.FirstOrDefault(e => e.Id == mdfe.IdEmpresa);
        }

        public class MDFe
        {
            /// <summary>
            /// Nullable, while the notes point back through a non-nullable IdMDFe.
            /// </summary>
            public int? IdMDFe { get; set; }
            public int IdEmpresa { get; set; }
            public Empresa InfoEmpresa { get; set; }
            public string SerieDoManifesto { get; set; }
            public string NumeroDoManifesto { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public string SiglaDaUFInicio { get; set; }
            public string SiglaDaUFFim { get; set; }
            public string PlacaDoVeiculoDeTracao { get; set; }
            public string NomeDoPrimeiroCondutor { get; set; }
            public string SituacaoMDFe { get; set; }
            public List<NotaFiscal> NotasFiscais { get; set; } = new List<NotaFiscal>();
        }

        public class NotaFiscal
        {
            public int IdMDFe { get; set; }
            public string Numero { get; set; }
            public string Serie { get; set; }
            public decimal Quantidade { get; set; }
            public string DescricaoDoProdutoPredominante { get; set; }
            public string NomeDoMunicipioDeDescarga { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
