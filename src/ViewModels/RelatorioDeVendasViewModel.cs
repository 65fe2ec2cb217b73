using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using WebserviceClients.Rest;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// View model of the sales report: the period's rows are read from the server, then filtered
    /// by column, sorted and searched here. The bound list always ends with one Sumario totals row.
    /// </summary>
    public class RelatorioDeVendasViewModel : VmBase
    {
        readonly IRelatorioDeVendasView view;
        readonly BasicPeriodoDTO periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today);
        FilterManager<Detalhe> filterManager = new FilterManager<Detalhe>();
        RelatorioDeVendasDTO relatorio;
        string textoBusca;

        public ExtendedBindingList<Detalhe> Detalhes { get; } = new ExtendedBindingList<Detalhe>();
        public string DescricaoDoPeriodo => periodo.Descricao;
        public bool IsAnoAgricolaVisivel => Cache.ParametroDeSistemaCache.IsVerticalAgricola;

        /// <summary>
        /// The period and each column filtered with the values kept, for the PDF's heading.
        /// </summary>
        public Dictionary<string, string> DescricoesDosFiltros
        {
            get
            {
                var descricoes = new Dictionary<string, string> { ["Período"] = DescricaoDoPeriodo };
                foreach (var propriedade in typeof(Detalhe).GetProperties().Select(p => p.Name).Where(FiltroAtivado))
                    descricoes[propriedade] = string.Join(", ", filterManager.GetOptions(propriedade).Where(o => o.IsSelected).Select(o => o.Caption));
                if (!string.IsNullOrWhiteSpace(textoBusca))
                    descricoes["Localizar"] = textoBusca;
                return descricoes;
            }
        }

        /// <summary>
        /// Every change to the search text runs the search at once.
        /// </summary>
        public string TextoBusca
        {
            get => textoBusca;
            set
            {
                if (textoBusca == value) return;
                textoBusca = value;
                notify(nameof(TextoBusca));
                carregaDetalhes();
            }
        }

        public RelatorioDeVendasViewModel(IRelatorioDeVendasView view)
        {
            this.view = view;
            AtualizaView();
        }

        public void AtualizaView()
        {
            try
            {
                view.showWaitCursor();
                relatorio = RestClient.Get<RelatorioDeVendasDTO>("VendasAPI/RelatorioDeVendas", periodo.DataInicial.ToString("yyyyMMdd"), periodo.DataFinal.ToString("yyyyMMdd"));
                // The filters chosen stay on the new rows (FilterManager keeps them).
                filterManager.ReplaceOriginalData(relatorio.Detalhes.Select(d => new Detalhe(d)));
                carregaDetalhes();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// The period is edited on a copy; a confirmed change reloads the report.
        /// </summary>
        public void AlteraPeriodo()
        {
            var copia = periodo.Clone();
            if (!view.EditaPeriodo(copia)) return;
            BasicPeriodoDTO.Copy(copia, periodo);
            notify(nameof(DescricaoDoPeriodo));
            AtualizaView();
        }

        /// <summary>
        /// Sorts the rows, keeping the totals row last; the same column again reverses the order.
        /// </summary>
        public void Ordena(string nomeDaPropriedade)
        {
            var sumario = Detalhes.LastOrDefault();
            if (sumario == null) return;
            Detalhes.RaiseListChangedEvents = false;
            Detalhes.Remove(sumario);
            Detalhes.Sort(nomeDaPropriedade);
            Detalhes.Add(sumario);
            Detalhes.RaiseListChangedEvents = true;
            Detalhes.ResetBindings();
        }

        /// <summary>
        /// The options are ticked on a clone, so cancelling changes nothing.
        /// </summary>
        public void Filtra(string nomeDaPropriedade)
        {
            try
            {
                var opcoes = filterManager.GetOptions(nomeDaPropriedade);
                var clone = opcoes.Clone();
                if (!view.SelecionaOpcoesDeAutoFiltro(clone)) return;
                Domain.selectable.SelectableList.Copy(clone, opcoes);
                view.showWaitCursor();
                filterManager.ApplyFilters();
                carregaDetalhes();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public bool FiltroAtivado(string nomeDaPropriedade) => filterManager.IsFiltered(nomeDaPropriedade);

        /// <summary>
        /// The filtered rows that hold the search text, then the totals row over them.
        /// </summary>
        void carregaDetalhes()
        {
            var linhas = filterManager.FilteredData.Where(d => string.IsNullOrWhiteSpace(textoBusca) || d.Contem(textoBusca)).ToList();
            Detalhes.Replace(linhas.Concat(new[] { new Sumario(linhas) }));
        }

        /// <summary>
        /// One row of the grid: an item of a sale note, with the values that the report derives
        /// from what was sent and what was confirmed.
        /// </summary>
        public class Detalhe
        {
            readonly RelatorioDeVendasDTO.DetalheDTO d;

            public virtual DateTime? DataDeEmissao => d.DataDeEmissao;
            public virtual string AnoFormatado => d.AnoFormatado;
            public virtual string NaturezaDaOperacao => d.NaturezaDaOperacao;
            public virtual string PadraoDeFaturamento => d.PadraoDeFaturamento;
            public virtual string NumeroDaNotaFiscalDeSaida => d.NumeroDaNotaFiscalDeSaida;
            public virtual int? NumeroDoPedido => d.NumeroDoPedido;
            public virtual string NumeroDaNotaFiscalDeEntrada => d.NumeroDaNotaFiscalDeEntrada;
            public virtual string NumeroDoRomaneioDeSaida => d.NumeroDoRomaneioDeSaida;
            public virtual string NumeroDoRomaneioDeEntrada => d.NumeroDoRomaneioDeEntrada;
            public virtual int? IdFatura => d.IdFatura;
            public virtual DateTime? DataDeVencimento => d.DataDeVencimento;
            public virtual string NomeDaEmpresa => d.NomeDaEmpresa;
            public virtual string NomeDoCliente => d.NomeDoCliente;
            public virtual string CnpjCpfDoCliente => d.CnpjCpfDoCliente;
            public virtual string NumeroDoContrato => d.NumeroDoContrato;
            public virtual string NomeDaUnidadeDeNegocio => d.NomeDaUnidadeDeNegocio;
            public virtual int? IdItemDeEstoque => d.IdItemDeEstoque;
            public virtual string NomeDoItemDeEstoque => d.NomeDoItemDeEstoque;
            public virtual string Discriminacao => d.Discriminacao;
            public virtual string AbreviaturaDaUnidadeDeMedida => d.AbreviaturaDaUnidadeDeMedida;
            public virtual decimal? QuantidadeSaida => d.QuantidadeSaida;
            public virtual decimal? QuantidadeConfirmada => d.QuantidadeConfirmada;
            public virtual int? NumeroDeVolumesSaida => d.NumeroDeVolumesSaida;
            public virtual int? NumeroDeVolumesConfirmados => d.NumeroDeVolumesConfirmados;
            public virtual decimal? PesoLiquidoSaida => d.PesoLiquidoSaida;
            public virtual decimal? PesoLiquidoConfirmado => d.PesoLiquidoConfirmado;
            public virtual decimal? ValorTotalSaida => d.ValorTotalSaida;
            public virtual decimal? ValorTotalConfirmado => d.ValorTotalConfirmado;
            public virtual decimal? ValorDescontoNota => d.ValorDescontoNota;
            public virtual decimal? ValorAcrescimosSaida => d.ValorAcrescimosSaida;
            public virtual decimal? ValorDescontoFatura => d.ValorDescontoFatura;
            public virtual decimal? ValorRetencoes => d.ValorRetencoes;
            public virtual decimal? ValorDoFrete => d.ValorDoFrete;
            public virtual decimal? ValorRecebido => d.ValorRecebido;

            /// <summary>
            /// The share of the quantity sent that was not confirmed (the grid shows it as a
            /// percentage): 1000 sent and 980 confirmed give 0.02. Blank until confirmed.
            /// </summary>
            public decimal? Quebra => QuantidadeConfirmada == null || !(QuantidadeSaida > 0) ? default(decimal?) : (QuantidadeSaida - QuantidadeConfirmada) / QuantidadeSaida;
            public decimal? PesoMedioSaida => media(PesoLiquidoSaida, NumeroDeVolumesSaida);
            public decimal? PesoMedioConfirmado => media(PesoLiquidoConfirmado, NumeroDeVolumesConfirmados);
            /// <summary>
            /// The value confirmed (or, before the confirmation, the value sent) less the note's
            /// and the invoice's discounts, the retentions and the freight, plus the additions.
            /// </summary>
            public decimal? ValorLiquido => (ValorTotalConfirmado ?? ValorTotalSaida) - ValorDescontoNota + ValorAcrescimosSaida - ValorDescontoFatura - ValorRetencoes - ValorDoFrete;
            /// <summary>
            /// Net value over the quantity confirmed (or sent), rounded to 2 places.
            /// </summary>
            public decimal? ValorUnitarioLiquido => media(ValorLiquido, QuantidadeConfirmada ?? QuantidadeSaida);

            public Detalhe(RelatorioDeVendasDTO.DetalheDTO detalhe) { d = detalhe; }

            protected Detalhe() { }

            static decimal? media(decimal? total, decimal? quantidade)
                => total == null || !(quantidade > 0) ? default(decimal?) : decimal.Round(total.Value / quantidade.Value, 2);

            /// <summary>
            /// Whether the text shown in some column holds the text searched, ignoring case.
            /// </summary>
            public bool Contem(string texto)
                => GetType().GetProperties().Any(p => (Convert.ToString(p.GetValue(this)) ?? string.Empty).IndexOf(texto, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        /// <summary>
        /// The totals row: text columns blank, the quantities, weights and values summed over the
        /// rows shown; the breakage, averages and unit value come from the sums.
        /// </summary>
        public class Sumario : Detalhe
        {
            readonly List<Detalhe> linhas;

            public Sumario(List<Detalhe> linhas) { this.linhas = linhas; }

            decimal soma(Func<Detalhe, decimal?> valor) => linhas.Sum(l => valor(l) ?? 0);

            public override DateTime? DataDeEmissao => null;
            public override string AnoFormatado => null;
            public override string NaturezaDaOperacao => null;
            public override string PadraoDeFaturamento => null;
            public override string NumeroDaNotaFiscalDeSaida => null;
            public override int? NumeroDoPedido => null;
            public override string NumeroDaNotaFiscalDeEntrada => null;
            public override string NumeroDoRomaneioDeSaida => null;
            public override string NumeroDoRomaneioDeEntrada => null;
            public override int? IdFatura => null;
            public override DateTime? DataDeVencimento => null;
            public override string NomeDaEmpresa => null;
            public override string NomeDoCliente => null;
            public override string CnpjCpfDoCliente => null;
            public override string NumeroDoContrato => null;
            public override string NomeDaUnidadeDeNegocio => null;
            public override int? IdItemDeEstoque => null;
            public override string NomeDoItemDeEstoque => null;
            public override string Discriminacao => null;
            public override string AbreviaturaDaUnidadeDeMedida => null;
            public override decimal? QuantidadeSaida => soma(l => l.QuantidadeSaida);
            /// <summary>
            /// Rows not yet confirmed count with what was sent, so the breakage of the totals is
            /// the confirmed rows' breakage.
            /// </summary>
            public override decimal? QuantidadeConfirmada => soma(l => l.QuantidadeConfirmada ?? l.QuantidadeSaida);
            public override int? NumeroDeVolumesSaida => linhas.Sum(l => l.NumeroDeVolumesSaida ?? 0);
            public override int? NumeroDeVolumesConfirmados => linhas.Sum(l => l.NumeroDeVolumesConfirmados ?? 0);
            public override decimal? PesoLiquidoSaida => soma(l => l.PesoLiquidoSaida);
            public override decimal? PesoLiquidoConfirmado => soma(l => l.PesoLiquidoConfirmado);
            public override decimal? ValorTotalSaida => soma(l => l.ValorTotalSaida);
            public override decimal? ValorTotalConfirmado => soma(l => l.ValorTotalConfirmado ?? l.ValorTotalSaida);
            public override decimal? ValorDescontoNota => soma(l => l.ValorDescontoNota);
            public override decimal? ValorAcrescimosSaida => soma(l => l.ValorAcrescimosSaida);
            public override decimal? ValorDescontoFatura => soma(l => l.ValorDescontoFatura);
            public override decimal? ValorRetencoes => soma(l => l.ValorRetencoes);
            public override decimal? ValorDoFrete => soma(l => l.ValorDoFrete);
            public override decimal? ValorRecebido => soma(l => l.ValorRecebido);
        }
    }
}
