/*
 * The request body for the calculator's general-regime route. It is serialised with Json.NET, so
 * the lowercase property names become the JSON names. It carries the issue data (id, version, date
 * with offset, IBGE municipality code and state) and one entry per item.
 */
using System.Collections.Generic;

namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// A request to the IBS/CBS calculator's general-regime route (calculadora/regime-geral).
    /// </summary>
    public class ParametrosCalculoDTO
    {
        public string id { get; set; }
        public string versao { get; set; }
        /// <summary>
        /// IbsCbsHelper fills this as local time with its UTC offset, for example
        /// 2024-05-10T14:30:00-03:00.
        /// </summary>
        public string dataHoraEmissao { get; set; }
        public int? municipio { get; set; }
        public string uf { get; set; }
        public List<ItemDTO> itens { get; set; }

        public class ItemDTO
        {
            public int numero { get; set; }
            public string ncm { get; set; }
            public decimal quantidade { get; set; }
            public string unidade { get; set; }
            public decimal baseCalculo { get; set; }
            public string cst { get; set; }
            public string cClassTrib { get; set; }
            /// <summary>
            /// Null when the parameter has no regular class.
            /// </summary>
            public TributacaoRegularDTO tributacaoRegular { get; set; }
        }

        public class TributacaoRegularDTO
        {
            public string cst { get; set; }
            public string cClassTrib { get; set; }
        }
    }
}
