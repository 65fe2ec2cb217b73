using System.Collections.Generic;
using System;
using System.Text;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A sale option: a quantity of a crop's product offered by a company (seller) to a buyer at a
    /// price, later exercised or cancelled. The server fills the projected values and the amount
    /// already posted to receivables.
    /// </summary>
    public class OpcaoDeVendaDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public int IdAnoAgricola { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public int IdProduto { get; set; }
        public string NomeDoProduto { get; set; }
        public int IdVendedor { get; set; }
        public string NomeDoVendedor { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public int IdMoeda { get; set; }
        public string NomeDaMoeda { get; set; }
        public int IdComprador { get; set; }
        public string NomeDoComprador { get; set; }
        public DateTime DataDaOpcao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Preco { get; set; }
        public decimal TaxaDeDescontos { get; set; }
        public DateTime? DataDoExercicio { get; set; }
        public DateTime? DataDoCancelamento { get; set; }
        public decimal ValorBrutoProjetado { get; set; }
        public decimal ValorLiquidoProjetado { get; set; }
        public decimal? ValorContasAReceber { get; set; }

        /// <summary>
        /// Everything an option needs before it is sent; the missing items are listed together.
        /// </summary>
        public void Valida()
        {
            var sb = new StringBuilder();
            if (IdAnoAgricola == 0) sb.AppendLine("Ano agrícola não informado!");
            if (IdProduto == 0) sb.AppendLine("Produto não informado!");
            if (IdVendedor == 0) sb.AppendLine("Vendedor não informado!");
            if (IdUnidadeDeNegocio == 0) sb.AppendLine("Unidade de negócio não informada!");
            if (IdMoeda == 0) sb.AppendLine("Moeda não informada!");
            if (IdComprador == 0) sb.AppendLine("Comprador não informado!");
            if (DataDaOpcao == DateTime.MinValue) sb.AppendLine("Data da opção não informada!");
            if (Quantidade <= 0) sb.AppendLine("Quantidade não informada!");
            if (Preco <= 0) sb.AppendLine("Preço não informado!");
            if (TaxaDeDescontos < 0 || TaxaDeDescontos >= 100) sb.AppendLine("Taxa de descontos deve estar entre 0 e 100%!");
            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }
    }
}
