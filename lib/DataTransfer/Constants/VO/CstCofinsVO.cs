/*
 * Lists the COFINS tax situation codes for outgoing operations. Each item pairs a two-digit code
 * with a display name prefixed by that code.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The tax situations (CST) of COFINS on outgoing operations.
    /// </summary>
    public class CstCofinsVO
    {
        /// <summary>
        /// Two digits kept as text so the leading zero survives, e.g. "01"; parsing it to int would
        /// give 1.
        /// </summary>
        public string Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Eleven items per call, newly built; the codes jump from "09" to "49" and "99", and the
        /// codes and names match CstPisVO.Situacoes entry for entry.
        /// </summary>
        public static List<CstCofinsVO> Situacoes() => new List<CstCofinsVO>
        {
            new CstCofinsVO { Codigo = "01", Nome = "01 - Operação tributável com alíquota básica" },
            new CstCofinsVO { Codigo = "02", Nome = "02 - Operação tributável com alíquota diferenciada" },
            new CstCofinsVO { Codigo = "03", Nome = "03 - Operação tributável com alíquota por unidade de medida de produto" },
            new CstCofinsVO { Codigo = "04", Nome = "04 - Operação tributável monofásica - revenda a alíquota zero" },
            new CstCofinsVO { Codigo = "05", Nome = "05 - Operação tributável por substituição tributária" },
            new CstCofinsVO { Codigo = "06", Nome = "06 - Operação tributável a alíquota zero" },
            new CstCofinsVO { Codigo = "07", Nome = "07 - Operação isenta da contribuição" },
            new CstCofinsVO { Codigo = "08", Nome = "08 - Operação sem incidência da contribuição" },
            new CstCofinsVO { Codigo = "09", Nome = "09 - Operação com suspensão da contribuição" },
            new CstCofinsVO { Codigo = "49", Nome = "49 - Outras operações de saída" },
            new CstCofinsVO { Codigo = "99", Nome = "99 - Outras operações" }
        };
    }
}
