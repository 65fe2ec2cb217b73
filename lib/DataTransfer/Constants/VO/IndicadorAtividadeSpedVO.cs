using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The activity indicator of the SPED fiscal file (0 is kept for "none" by the screens).
    /// </summary>
    public class IndicadorAtividadeSpedVO
    {
        public int Id { get; set; }
        public string Descricao { get; set; }

        public static List<IndicadorAtividadeSpedVO> Indicadores() => new List<IndicadorAtividadeSpedVO>
        {
            new IndicadorAtividadeSpedVO { Id = 1, Descricao = "Industrial ou equiparado a industrial" },
            new IndicadorAtividadeSpedVO { Id = 2, Descricao = "Outros" },
        };
    }
}
