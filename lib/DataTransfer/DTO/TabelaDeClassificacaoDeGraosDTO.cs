using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A grain classification table of a crop: per variable (moisture, impurity...), the
    /// tolerance of the reading and the discount per point above it, in percent of the base.
    /// </summary>
    public class TabelaDeClassificacaoDeGraosDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int? IdCultura { get; set; }
        public bool Ativa { get; set; }
        public List<Variavel> Variaveis { get; set; } = new List<Variavel>();

        public class Variavel
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public int Sequencia { get; set; }
            public decimal Tolerancia { get; set; }
            public decimal FatorDeDesconto { get; set; }
        }
    }
}
