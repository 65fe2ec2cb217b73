using System.Collections.Generic;

namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// The calculator's answer for each item sent: the base, each tax's rate, reduction and
    /// value, and the regular taxation's rates and values when the class asks for them.
    /// </summary>
    public class ResultadoCalculoDTO
    {
        public List<ItemDTO> itens { get; set; } = new List<ItemDTO>();

        public class ItemDTO
        {
            public int numero { get; set; }
            public string cst { get; set; }
            public string cClassTrib { get; set; }
            public decimal baseCalculo { get; set; }
            public TributoDTO ibsUf { get; set; }
            public TributoDTO ibsMun { get; set; }
            public TributoDTO cbs { get; set; }
            public TributacaoRegularDTO tributacaoRegular { get; set; }
        }

        public class TributoDTO
        {
            public decimal aliquota { get; set; }
            public decimal percReducao { get; set; }
            public decimal aliquotaEfetiva { get; set; }
            public decimal valor { get; set; }
        }

        public class TributacaoRegularDTO
        {
            public string cst { get; set; }
            public string cClassTrib { get; set; }
            public TributoDTO ibsUf { get; set; }
            public TributoDTO ibsMun { get; set; }
            public TributoDTO cbs { get; set; }
        }
    }
}
