/*
 * An accounting coding: an optional cost centre, business unit and ledger account, each by id with
 * its name, plus the classification text and an optional reduced code.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CodificacaoContabilDTO
    {
        public int? IdCentroDeCusto { get; set; }
        public string NomeDoCentroDeCusto { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public string NomeDaContaContabil { get; set; }
        public string Classificacao { get; set; }
        public int? CodigoReduzido { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public int? IdContaContabil { get; set; }
    }
}
