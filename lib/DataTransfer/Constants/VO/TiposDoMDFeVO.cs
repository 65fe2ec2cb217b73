/*
 * Groups five small MDF-e code types: issuer type, carrier type, insurance responsibility,
 * transport unit kind and cargo kind. Each has an integer code and a description. The first four
 * keep their entries in static get-only auto-properties that are set once, so every read returns
 * the same instance and reference comparison against them works. Where these types have a Tipos
 * list, the list wraps those same instances. TipoDeCargaVO instead builds new items on every read
 * of Tipos.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>
    /// The MDF-e's issuer types (tpEmit): 1 service provider (carries CT-es), 2 own cargo
    /// (carries the issuer's notes).
    /// </summary>
    public class TipoDeEmitenteDeMDFeVO
    {
        /// <summary>
        /// An integer code, unlike the text codes of the wheel and body types.
        /// </summary>
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Created once with the type, and the same object is returned on every read; setting its
        /// Codigo or Descricao would change it for every caller.
        /// </summary>
        public static TipoDeEmitenteDeMDFeVO PrestadorDeServico { get; } = new TipoDeEmitenteDeMDFeVO { Codigo = 1, Descricao = "Prestador de serviço de transporte" };
        public static TipoDeEmitenteDeMDFeVO CargaPropria { get; } = new TipoDeEmitenteDeMDFeVO { Codigo = 2, Descricao = "Carga própria" };
    }

    /// <summary>
    /// The carrier types (tpTransp): 1 ETC (company), 2 TAC (independent driver).
    /// </summary>
    public class TipoDeTransportadorVO
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public static TipoDeTransportadorVO Etc1 { get; } = new TipoDeTransportadorVO { Codigo = 1, Descricao = "ETC - Empresa de transporte" };
        public static TipoDeTransportadorVO Tac2 { get; } = new TipoDeTransportadorVO { Codigo = 2, Descricao = "TAC - Transportador autônomo" };

        /// <summary>
        /// A new list per call, but its two items are the shared Etc1 and Tac2 instances.
        /// </summary>
        public static List<TipoDeTransportadorVO> Tipos() => new List<TipoDeTransportadorVO> { Etc1, Tac2 };
    }

    /// <summary>
    /// Who insures the cargo (respSeg): 1 the issuer, 2 the contracting party.
    /// </summary>
    public class TipoDeResponsavelSeguroVO
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public static TipoDeResponsavelSeguroVO Emitente1 { get; } = new TipoDeResponsavelSeguroVO { Codigo = 1, Descricao = "Emitente do MDF-e" };
        public static TipoDeResponsavelSeguroVO Contratante2 { get; } = new TipoDeResponsavelSeguroVO { Codigo = 2, Descricao = "Contratante do serviço de transporte" };

        /// <summary>
        /// A new list per call that holds the shared Emitente1 and Contratante2 instances.
        /// </summary>
        public static List<TipoDeResponsavelSeguroVO> Tipos() => new List<TipoDeResponsavelSeguroVO> { Emitente1, Contratante2 };
    }

    /// <summary>
    /// The kinds of transport unit of a note (tpUnidTransp): 1 road traction, 2 road trailer.
    /// </summary>
    public class TipoDeUnidadeDeTransporteVO
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public static TipoDeUnidadeDeTransporteVO RodoviarioTracao { get; } = new TipoDeUnidadeDeTransporteVO { Codigo = 1, Descricao = "Rodoviário tração" };
        public static TipoDeUnidadeDeTransporteVO RodoviarioReboque { get; } = new TipoDeUnidadeDeTransporteVO { Codigo = 2, Descricao = "Rodoviário reboque" };

        /// <summary>
        /// A property rather than a method as in the other types, so Tipo reads it without
        /// parentheses.
        /// </summary>
        public static List<TipoDeUnidadeDeTransporteVO> Tipos => new List<TipoDeUnidadeDeTransporteVO> { RodoviarioTracao, RodoviarioReboque };

        /// <summary>
        /// Returns the shared instance whose code matches; e.g. 2 gives RodoviarioReboque, and any
        /// other number, such as 0, gives null.
        /// </summary>
        public static TipoDeUnidadeDeTransporteVO Tipo(int codigo) => Tipos.FirstOrDefault(t => t.Codigo == codigo);
    }

    /// <summary>
    /// The kinds of cargo of the predominant product (tpCarga).
    /// </summary>
    public class TipoDeCargaVO
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Each read builds eleven new items, codes 1 to 11. Codes 7 to 11 are the dangerous
        /// variants of codes 1 to 5 in the same order, and Neogranel (6) has no dangerous variant.
        /// </summary>
        public static List<TipoDeCargaVO> Tipos => new List<TipoDeCargaVO>
        {
            new TipoDeCargaVO { Codigo = 1, Descricao = "Granel sólido" },
            new TipoDeCargaVO { Codigo = 2, Descricao = "Granel líquido" },
            new TipoDeCargaVO { Codigo = 3, Descricao = "Frigorificada" },
            new TipoDeCargaVO { Codigo = 4, Descricao = "Conteinerizada" },
            new TipoDeCargaVO { Codigo = 5, Descricao = "Carga geral" },
            new TipoDeCargaVO { Codigo = 6, Descricao = "Neogranel" },
            new TipoDeCargaVO { Codigo = 7, Descricao = "Perigosa (granel sólido)" },
            new TipoDeCargaVO { Codigo = 8, Descricao = "Perigosa (granel líquido)" },
            new TipoDeCargaVO { Codigo = 9, Descricao = "Perigosa (carga frigorificada)" },
            new TipoDeCargaVO { Codigo = 10, Descricao = "Perigosa (conteinerizada)" },
            new TipoDeCargaVO { Codigo = 11, Descricao = "Perigosa (carga geral)" }
        };
    }
}
