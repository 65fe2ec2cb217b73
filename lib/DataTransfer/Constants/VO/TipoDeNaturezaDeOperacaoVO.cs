using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// Whether a nature of operation is of goods going out (sale) or coming in.
    /// </summary>
    public class TipoDeNaturezaDeOperacaoVO
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeNaturezaDeOperacaoVO Saida { get; } = new TipoDeNaturezaDeOperacaoVO { Id = 1, Nome = "Saída" };
        public static TipoDeNaturezaDeOperacaoVO Entrada { get; } = new TipoDeNaturezaDeOperacaoVO { Id = 2, Nome = "Entrada" };

        public static List<TipoDeNaturezaDeOperacaoVO> Tipos => new List<TipoDeNaturezaDeOperacaoVO> { Saida, Entrada };
    }
}
