using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class UnidadeDeMedidaDTO
    {
        public string UnidadeBasica { get; set; }
        public string Multiplo { get; set; }
        public int? IdUnidadeBasica { get; set; }
        public string AbreviaturaNF { get; set; }
        public decimal? FatorDeConversaoParaKg { get; set; }
        public string Abreviatura { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
