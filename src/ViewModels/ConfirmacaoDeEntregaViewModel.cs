/*
 * Drives a delivery-confirmation editor that steps through the items of one
 * ConfirmacaoDeEntregaDTO, showing each item's exit weighing, quantities, values, volume and
 * classification next to editable entry fields. The integer indice is the shared cursor:
 * carregaItem and carregaVolume must run after each change to it, reloading item and volume,
 * recomputing the stored differences and re-announcing every bound property. Entry setters write
 * straight into the DTO and recompute dependent totals and entry-minus-exit differences, which are
 * colored Red when negative. Nested view models build the classification grid with a trailing
 * total row, and the per-contract appropriation rows, which call back into the parent and raise a
 * static event to refresh the appropriated total. Saving and deleting go through the Vendas
 * service, and the contract list comes from RestClient.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.selectable;
using Facilities.classes;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GRGraos.Service;
using Infra.Type;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    public class ConfirmacaoDeEntregaViewModel : VmBase
    {
        /// <summary>
        /// Static, so one event is shared by every instance. Each constructor subscribes its own
        /// handler, and when any view model or appropriation row raises the event, every subscribed
        /// view model re-announces QuantidadeTotalApropriada.
        /// </summary>
        public static event EventHandler ApropriacaoPorContratoAlterada;

        /// <summary>
        /// Dialog services used for the wait cursor, error display and the delete confirmation
        /// prompt.
        /// </summary>
        private readonly IViewServices view;
        /// <summary>
        /// The DTO being edited. Setters write straight into it or into its current item, so
        /// nothing has to be copied back before saving.
        /// </summary>
        private readonly ConfirmacaoDeEntregaDTO confirmacao;
        /// <summary>
        /// Created once and refilled in place by the Contratos getter, so bound controls keep the
        /// same list instance.
        /// </summary>
        private readonly ExtendedBindingList<ContratoDeVendaDeGraosProxy> contratos = new ExtendedBindingList<ContratoDeVendaDeGraosProxy>();
        /// <summary>
        /// Stock item id the contract list was last loaded for. It stays null until the first
        /// successful load.
        /// </summary>
        private int? idItemDeEstoqueDosContratos;

        /// <summary>
        /// Read-only mode: it hides save and delete, relabels the cancel button, and makes the copy
        /// methods return early.
        /// </summary>
        public bool IsModoConsulta { get; }

        #region Visibilidades de botões
        public string VisibilidadeDoBotaoExcluir
        {
            get
            {
                // Delete is offered only for a confirmation that already has a server id, either
                // saved earlier or loaded with an Id other than 0.
                if (!IsModoConsulta && confirmacao.Id != 0)
                {
                    return "Visible";
                }

                return "Collapsed";
            }
        }

        public string VisibilidadeDoBotaoSalvar
        {
            get
            {
                if (!IsModoConsulta)
                {
                    return "Visible";
                }

                return "Collapsed";
            }
        }

        public string VisilidadeDasClassificacoes
        {
            get
            {
                // The classification panels apply only to items whose stock item has a crop id.
                if (item?.ItemDeEstoque?.IdCultura != null)
                {
                    return "Visible";
                }

                return "Collapsed";
            }
        }

        public string VisibilidadeDaClassificacaoDeSaida
        {
            get
            {
                if (item?.ClassificacaoDeSaida != null)
                {
                    return "Visible";
                }

                return "Hidden";
            }
        }

        public string VisibilidadeDaClassificacaoDeEntrada
        {
            get
            {
                if (item?.ClassificacaoDeEntrada != null)
                {
                    return "Visible";
                }

                return "Hidden";
            }
        }

        public string VisibilidadeDoBotaoIncluirClassificacao
        {
            get
            {
                // The include and exclude buttons mirror each other. Outside read-only mode
                // exactly one of them is visible, chosen by whether an entry classification
                // exists.
                if (IsModoConsulta || item?.ClassificacaoDeEntrada != null)
                {
                    return "Collapsed";
                }

                return "Visible";
            }
        }

        public string VisibilidadeDoBotaoExcluirClassificacao
        {
            get
            {
                if (IsModoConsulta || item?.ClassificacaoDeEntrada == null)
                {
                    return "Collapsed";
                }

                return "Visible";
            }
        }

        public string VisibilidadePosicaoDoItem
        {
            get
            {
                // With a single item the position label is hidden; a Contagem of 0 also hides it.
                if (Contagem <= 1)
                {
                    return "Hidden";
                }

                return "Visible";
            }
        }

        public string VisibilidadeDoBotaoApropriarPorContrato
        {
            get
            {
                // Shown only for an item tied to a contract before any appropriation exists.
                // IniciaApropriacaoPorContrato then creates the first appropriation at 100
                // percent.
                if (item.IdContrato.HasValue &&
                    !item.ApropriacoesPorContrato.Any())
                {
                    return "Visible";
                }

                return "Collapsed";
            }
        }

        public string VisibilidadeDasApropriacoesPorContrato
        {
            get
            {
                // Follows the view-side collection Apropriacoes, which carregaItem rebuilds from
                // the current item.
                if (!Apropriacoes.Any())
                {
                    return "Collapsed";
                }

                return "Visible";
            }
        }

        public string RotuloDoBotaoCancelar
        {
            get
            {
                if (!IsModoConsulta)
                {
                    return "CANCELAR";
                }

                return "FECHAR";
            }
        }
        #endregion

        #region Propriedades para formulário
        /// <summary>
        /// Permission check through Login; ExcluiConfirmacao tests it again before deleting.
        /// </summary>
        public bool IsExclusaoHabilitada => Login.PodeAcessar(536);

        /// <summary>
        /// indice is zero-based and the screen shows one-based numbers. For example, indice 0 of 3
        /// items gives NumeroDoItem 1 and PosicaoDoItem "Item 1/3".
        /// </summary>
        public int NumeroDoItem => indice + 1;

        public int Contagem => confirmacao.Itens.Count;

        public string NumeroNFSaida => confirmacao.NumeroNFSaida;

        public string SerieNFSaida => confirmacao.SerieNFSaida;

        public DateTime DataDeEmissao => confirmacao.DataDeEmissao;

        public string DataDaEntrega
        {
            get
            {
                // DateTime.MinValue marks an unset delivery date, which shows as an empty field
                // rather than 01/01/0001.
                if (confirmacao.DataDaEntrega != DateTime.MinValue)
                {
                    return confirmacao.DataDaEntrega.ToString("dd/MM/yyyy");
                }

                return string.Empty;
            }
            set
            {
                // Compared as formatted text, so retyping the same date in dd/MM/yyyy form is a
                // no-op and raises no change notification.
                if (string.Equals(DataDaEntrega, value, StringComparison.Ordinal))
                {
                    return;
                }

                // The text is converted by the FormatAndParse extension, and any validation errors
                // recorded for this field are cleared after the write.
                confirmacao.DataDaEntrega = value.FormatAndParse();
                RemoveErrors(nameof(DataDaEntrega));
                NotifyPropertyChanged();
            }
        }

        public string NumeroNFEntrada
        {
            get
            {
                return confirmacao.NumeroNFEntrada;
            }
            set
            {
                // The three entry-document number fields all follow the same pattern: an ordinal
                // comparison skips unchanged values, then the DTO is written, the field's errors
                // are cleared and the change is announced.
                if (string.Equals(NumeroNFEntrada, value, StringComparison.Ordinal))
                {
                    return;
                }

                confirmacao.NumeroNFEntrada = value;
                RemoveErrors(nameof(NumeroNFEntrada));
                NotifyPropertyChanged();
            }
        }

        public string NumeroRomaneioEntrada
        {
            get
            {
                return confirmacao.NumeroRomaneioEntrada;
            }
            set
            {
                if (string.Equals(NumeroRomaneioEntrada, value, StringComparison.Ordinal))
                {
                    return;
                }

                confirmacao.NumeroRomaneioEntrada = value;
                RemoveErrors(nameof(NumeroRomaneioEntrada));
                NotifyPropertyChanged();
            }
        }

        public string NumeroTicketEntrada
        {
            get
            {
                return confirmacao.NumeroTicketEntrada;
            }
            set
            {
                if (string.Equals(NumeroTicketEntrada, value, StringComparison.Ordinal))
                {
                    return;
                }

                confirmacao.NumeroTicketEntrada = value;
                RemoveErrors(nameof(NumeroTicketEntrada));
                NotifyPropertyChanged();
            }
        }

        // ITEM
        public string PosicaoDoItem => $"Item {indice + 1}/{confirmacao.Itens.Count}";

        /// <summary>
        /// Both classification view models are created once. carregaItem re-points them at the
        /// current item's classifications, so bindings to them never need replacing.
        /// </summary>
        public ClassificacaoVM ClassificacaoDeSaida { get; } = new ClassificacaoVM();

        public ClassificacaoVM ClassificacaoDeEntrada { get; } = new ClassificacaoVM();

        public string DescricaoDoItem => $"{item.ItemDeEstoque.Nome.CapitalizeAll()} - {item.ItemDeEstoque.AbreviaturaDaUnidadeDeMedida.CapitalizeAll()}";

        /// <summary>
        /// Exit weights are read-only values from the DTO; only the entry side is editable.
        /// </summary>
        public decimal PesoBrutoSaida => item.PesagemDeSaida.PesoBruto;

        public decimal TaraSaida => item.PesagemDeSaida.Tara;

        public decimal PesoLiquidoSaida => item.PesagemDeSaida.PesoLiquido;

        public decimal PesoBrutoEntrada
        {
            get { return item.PesagemDeEntrada.PesoBruto; }
            set
            {
                if (decimal.Equals(PesoBrutoEntrada, value))
                {
                    return;
                }

                item.PesagemDeEntrada.PesoBruto = value;
                // Net entry weight is recomputed as gross minus tare. For example, gross 30000 and
                // tare 12000 give 18000, and against an exit net of 18200 DiferencaPesoLiquido is
                // -200, colored Red.
                item.PesagemDeEntrada.PesoLiquido = item.PesagemDeEntrada.PesoBruto - item.PesagemDeEntrada.Tara;
                notify(nameof(PesoLiquidoEntrada));

                // The gross, tare and net differences are computed on read, so only their
                // notifications are raised here.
                notify(nameof(DiferencaPesoBruto));
                notify(nameof(DiferencaTara));
                notify(nameof(DiferencaPesoLiquido));

                notify(nameof(CorDiferencaPesoBruto));
                notify(nameof(CorDiferencaTara));
                notify(nameof(CorDiferencaPesoLiquido));

                NotifyPropertyChanged();
            }
        }

        public decimal TaraEntrada
        {
            get { return item.PesagemDeEntrada.Tara; }
            set
            {
                if (decimal.Equals(TaraEntrada, value))
                {
                    return;
                }

                item.PesagemDeEntrada.Tara = value;
                // Uses the same derivation as the gross setter, so editing either field keeps net
                // equal to gross minus tare.
                item.PesagemDeEntrada.PesoLiquido = item.PesagemDeEntrada.PesoBruto - item.PesagemDeEntrada.Tara;
                notify(nameof(PesoLiquidoEntrada));

                notify(nameof(DiferencaPesoBruto));
                notify(nameof(DiferencaTara));
                notify(nameof(DiferencaPesoLiquido));

                notify(nameof(CorDiferencaPesoBruto));
                notify(nameof(CorDiferencaTara));
                notify(nameof(CorDiferencaPesoLiquido));

                NotifyPropertyChanged();
            }
        }

        public decimal PesoLiquidoEntrada => item.PesagemDeEntrada.PesoLiquido;

        /// <summary>
        /// Every difference in this class is entry minus exit. A negative result is colored Red;
        /// zero or positive is Blue.
        /// </summary>
        public decimal DiferencaPesoBruto => item.PesagemDeEntrada.PesoBruto - item.PesagemDeSaida.PesoBruto;

        public decimal DiferencaTara => item.PesagemDeEntrada.Tara - item.PesagemDeSaida.Tara;

        public decimal DiferencaPesoLiquido => item.PesagemDeEntrada.PesoLiquido - item.PesagemDeSaida.PesoLiquido;

        public string CorDiferencaPesoBruto => DiferencaPesoBruto < 0 ? "Red" : "Blue";

        public string CorDiferencaTara => DiferencaTara < 0 ? "Red" : "Blue";

        public string CorDiferencaPesoLiquido => DiferencaPesoLiquido < 0 ? "Red" : "Blue";

        public decimal QuantidadeSaida => item.QuantidadeSaida;

        public decimal ValorUnitarioSaida => item.ValorUnitarioSaida;

        public decimal ValorTotalSaida => item.ValorTotalSaida;

        public decimal? QuantidadeEntrada
        {
            get { return item.QuantidadeEntrada; }
            set
            {
                // Nullable.Equals treats two nulls as equal, so clearing an already empty field
                // does nothing.
                if (System.Nullable.Equals(QuantidadeEntrada, value))
                {
                    return;
                }
                item.QuantidadeEntrada = value;
                // A new quantity keeps the unit price and recomputes the total. ValorTotalEntrada
                // does the opposite: it keeps the quantity and derives the unit price.
                calculaValorTotalEntrada();
                calculaDiferencaQuantidade();
                calculaDiferencaValorTotal();
                NotifyPropertyChanged();
            }
        }

        public decimal? ValorUnitarioEntrada
        {
            get { return item.ValorUnitarioEntrada; }
            set
            {
                if (System.Nullable.Equals(ValorUnitarioEntrada, value))
                {
                    return;
                }

                // A new unit price also recomputes the total. The quantity difference is left
                // alone because the quantity did not change.
                item.ValorUnitarioEntrada = value;
                calculaValorTotalEntrada();
                calculaDiferencaValorUnitario();
                calculaDiferencaValorTotal();
                NotifyPropertyChanged();
            }
        }

        public decimal? ValorTotalEntrada
        {
            get { return item.ValorTotalEntrada; }
            set
            {
                if (System.Nullable.Equals(ValorTotalEntrada, value))
                {
                    return;
                }

                item.ValorTotalEntrada = value;
                // Editing the total derives the unit price from it, so the last field typed wins.
                // For example, a total of 100 for quantity 3 gives a unit price of 33.3333333333.
                calculaValorUnitarioEntrada();
                calculaDiferencaValorUnitario();
                calculaDiferencaValorTotal();
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the weight differences, the item differences are stored on the DTO item by the
        /// calcula methods below. They are only current after one of those methods has run;
        /// carregaItem runs all three.
        /// </summary>
        public decimal? DiferencaQuantidade => item.DiferencaQuantidade;

        public decimal? DiferencaValorUnitario => item.DiferencaValorUnitario;

        public decimal? DiferencaValorTotal => item.DiferencaValorTotal;

        /// <summary>
        /// A null difference compares as false, so it is shown Blue.
        /// </summary>
        public string CorDiferencaQuantidade => item.DiferencaQuantidade < 0 ? "Red" : "Blue";

        public string CorDiferencaValorUnitario => item.DiferencaValorUnitario < 0 ? "Red" : "Blue";

        public string CorDiferencaValorTotal => item.DiferencaValorTotal < 0 ? "Red" : "Blue";

        private void calculaValorTotalEntrada()
        {
            // A missing quantity or price counts as 0. The product is rounded to 2 places with
            // Decimal.Round's default banker's rounding, so 1000.5 x 1.2345 = 1235.11725 becomes
            // 1235.12.
            item.ValorTotalEntrada = Decimal.Round(item.QuantidadeEntrada.GetValueOrDefault() *
                                                   item.ValorUnitarioEntrada.GetValueOrDefault(), 2);
            notify(nameof(ValorTotalEntrada));
        }

        private void calculaValorUnitarioEntrada()
        {
            // A null or zero quantity yields a unit price of 0 instead of dividing by zero.
            // Otherwise the quotient keeps 10 decimal places.
            item.ValorUnitarioEntrada = item.QuantidadeEntrada == null || item.QuantidadeEntrada == 0 ? 0 :
                Decimal.Round(item.ValorTotalEntrada.GetValueOrDefault() / item.QuantidadeEntrada.GetValueOrDefault(), 10);
            notify(nameof(ValorUnitarioEntrada));
        }

        private void calculaDiferencaQuantidade()
        {
            // A missing entry quantity counts as 0. For example, exit 500 with no entry quantity
            // gives a difference of -500.
            item.DiferencaQuantidade = item.QuantidadeEntrada.GetValueOrDefault() - item.QuantidadeSaida;
            notify(nameof(DiferencaQuantidade));
            notify(nameof(CorDiferencaQuantidade));
        }

        private void calculaDiferencaValorUnitario()
        {
            item.DiferencaValorUnitario = item.ValorUnitarioEntrada.GetValueOrDefault() - item.ValorUnitarioSaida;
            notify(nameof(DiferencaValorUnitario));
            notify(nameof(CorDiferencaValorUnitario));
        }

        private void calculaDiferencaValorTotal()
        {
            item.DiferencaValorTotal = item.ValorTotalEntrada.GetValueOrDefault() - item.ValorTotalSaida;
            notify(nameof(DiferencaValorTotal));
            notify(nameof(CorDiferencaValorTotal));
        }

        // VOLUME
        public string EspecieDeVolume => $"{volume?.Especie?.CapitalizeAll()}:";

        /// <summary>
        /// All volume properties go through volume, which is null when the confirmation has no
        /// volume at the current index. They then read as null, and EspecieDeVolume shows only the
        /// colon.
        /// </summary>
        public int? NumeroDeVolumesSaida => volume?.QuantidadeSaida;

        public decimal? PesoBrutoVolumeSaida => volume?.PesoBrutoSaida;

        public decimal? PesoLiquidoVolumeSaida => volume?.PesoLiquidoSaida;

        public int? NumeroDeVolumesEntrada
        {
            get { return volume?.QuantidadeEntrada; }
            set
            {
                if (System.Nullable.Equals(NumeroDeVolumesEntrada, value))
                {
                    return;
                }

                // Without a volume the value is dropped, but the change notification still fires,
                // so the field re-reads null.
                if (volume != null)
                {
                    volume.QuantidadeEntrada = value;
                    calculaDiferencaNumeroDeVolumes();
                }

                NotifyPropertyChanged();
            }
        }

        public decimal? PesoBrutoVolumeEntrada
        {
            get { return volume?.PesoBrutoEntrada; }
            set
            {
                if (System.Nullable.Equals(PesoBrutoVolumeEntrada, value))
                {
                    return;
                }

                if (volume != null)
                {
                    volume.PesoBrutoEntrada = value;
                    calculaDiferencaPesoBrutoVolume();
                }

                NotifyPropertyChanged();
            }
        }

        public decimal? PesoLiquidoVolumeEntrada
        {
            get { return volume?.PesoLiquidoEntrada; }
            set
            {
                if (System.Nullable.Equals(PesoLiquidoVolumeEntrada, value))
                {
                    return;
                }

                if (volume != null)
                {
                    volume.PesoLiquidoEntrada = value;
                    calculaDiferencaPesoLiquidoVolume();
                }

                NotifyPropertyChanged();
            }
        }

        public int? DiferencaNumeroDeVolumes => volume?.DiferencaQuantidade;

        public decimal? DiferencaPesoBrutoVolume => volume?.DiferencaPesoBruto;

        public decimal? DiferencaPesoLiquidoVolume => volume?.DiferencaPesoLiquido;

        /// <summary>
        /// With no volume the lifted comparison is false, which gives Blue.
        /// </summary>
        public string CorDiferencaNumeroDeVolumes => volume?.DiferencaQuantidade < 0 ? "Red" : "Blue";

        public string CorDiferencaPesoBrutoVolume => volume?.DiferencaPesoBruto < 0 ? "Red" : "Blue";

        public string CorDiferencaPesoLiquidoVolume => volume?.DiferencaPesoLiquido < 0 ? "Red" : "Blue";

        private void calculaDiferencaNumeroDeVolumes()
        {
            if (volume == null)
            {
                return;
            }

            // Missing values count as 0; for example, entry null and exit 10 give -10, colored
            // Red. The null check above means the ?. operators here never short-circuit.
            volume.DiferencaQuantidade = (volume?.QuantidadeEntrada ?? 0) -
                                         (volume?.QuantidadeSaida ?? 0);
            notify(nameof(DiferencaNumeroDeVolumes));
            notify(nameof(CorDiferencaNumeroDeVolumes));
        }

        private void calculaDiferencaPesoBrutoVolume()
        {
            if (volume == null)
            {
                return;
            }

            volume.DiferencaPesoBruto = (volume?.PesoBrutoEntrada ?? 0) -
                                        (volume?.PesoBrutoSaida ?? 0);
            notify(nameof(DiferencaPesoBrutoVolume));
            notify(nameof(CorDiferencaPesoBrutoVolume));
        }

        private void calculaDiferencaPesoLiquidoVolume()
        {
            if (volume == null)
            {
                return;
            }

            volume.DiferencaPesoLiquido = (volume?.PesoLiquidoEntrada ?? 0) -
                                          (volume?.PesoLiquidoSaida ?? 0);
            notify(nameof(DiferencaPesoLiquidoVolume));
            notify(nameof(CorDiferencaPesoLiquidoVolume));
        }

        // APROPRIAÇÃO

        public decimal QuantidadeTotalApropriada
        {
            get
            {
                if (item.ApropriacoesPorContrato != null)
                {
                    // Sums the quantities of every appropriation of the current item, so 600 and
                    // 400 give 1000. A null list gives 0.
                    return item.ApropriacoesPorContrato.Sum(a => a.Quantidade);
                }

                return 0;
            }
        }

        /// <summary>
        /// Loaded lazily for the current item's stock item, then cached until the stock item changes. An empty
        /// result or a failed call leaves the list empty, so the next read calls the service again.
        /// </summary>
        public ExtendedBindingList<ContratoDeVendaDeGraosProxy> Contratos
        {
            get
            {
                // A cache hit needs both a non-empty list and a matching stock item id, so moving
                // to an item with a different stock item reloads the list.
                if (contratos.Any() && idItemDeEstoqueDosContratos == item.ItemDeEstoque.Id)
                {
                    return contratos;
                }

                try
                {
                    view.ShowWaitCursor();
                    // Contracts are filtered by confirmacao.IdEmpresa, IdCliente and
                    // IdAnoAgricola, plus the current stock item id.
                    var _contratos = RestClient.Get<List<ContratoDeVendaDeGraosProxy>>("VendasAPI/ContratosDeVendaDeGraos",
                        confirmacao.IdEmpresa,
                        confirmacao.IdCliente,
                        confirmacao.IdAnoAgricola,
                        item.ItemDeEstoque.Id);
                    contratos.Replace(_contratos);
                    idItemDeEstoqueDosContratos = item.ItemDeEstoque.Id;
                }
                catch (Exception exception)
                {
                    view.ShowError(exception);
                }
                finally
                {
                    view.ShowDefaultCursor();
                }

                return contratos;
            }
        }

        /// <summary>
        /// View-side rows for the current item's appropriations. Each method that adds or removes
        /// an appropriation updates both this collection and item.ApropriacoesPorContrato.
        /// </summary>
        public ExtendedObservableCollection<ApropriacaoPorContratoVM> Apropriacoes { get; } = new ExtendedObservableCollection<ApropriacaoPorContratoVM>();

        /// <summary>
        /// É aqui que existe o estado interno
        /// </summary>
        private int indice;
        /// <summary>
        /// Set from confirmacao.Itens[indice] by carregaItem. ApropriacaoPorContratoVM reads it
        /// directly through its parent reference.
        /// </summary>
        private ConfirmacaoDeEntregaDTO.Item item;
        /// <summary>
        /// The volume at the same index in confirmacao.Volumes, or null when there is none; set by
        /// carregaVolume.
        /// </summary>
        private ConfirmacaoDeEntregaDTO.Volume volume;

        public ConfirmacaoDeEntregaViewModel(IViewServices view,
                                             ConfirmacaoDeEntregaDTO confirmacao,
                                             bool isModoConsulta)
        {
            // The fields are assigned before the load calls because carregaItem and carregaVolume
            // read view and confirmacao. indice starts at 0, so confirmacao.Itens must hold at
            // least one item.
            this.view = view;
            IsModoConsulta = isModoConsulta;
            this.confirmacao = confirmacao;

            carregaItem();
            carregaVolume();

            // Subscribes to the shared static event, so appropriation changes raised by any
            // instance or row refresh this instance's total.
            ApropriacaoPorContratoAlterada += onApropriacaoPorContratoAlterada;
        }

        public void AvancaItem()
        {
            // Clamped at the last item; with 3 items, indice 2 stays 2. Item and volume are then
            // reloaded and every bound property is re-announced.
            int max = confirmacao.Itens.Count - 1;
            indice = indice >= max ? max : indice + 1;

            carregaItem();
            carregaVolume();
        }

        public void RetrocedeItem()
        {
            // Clamped at 0, after which item and volume are reloaded for the new index.
            indice = indice <= 0 ? 0 : indice - 1;
            item = confirmacao.Itens[indice];

            carregaItem();
            carregaVolume();
        }

        public void CopiaPesoLiquido()
        {
            // Any exception is swallowed, so a failed copy shows no message.
            try
            {
                if (ClassificacaoDeEntrada == null)
                {
                    return;
                }

                // Copies the entry net weight into the entry classification base. The int? cast
                // drops the fractional part, so 18000.7 becomes 18000. Discounts are then
                // recalculated through the classification view model.
                item.ClassificacaoDeEntrada.QuantidadeBase = (int?)item.PesagemDeEntrada.PesoLiquido;
                notify(nameof(ClassificacaoDeEntrada));
                ClassificacaoDeEntrada.Notify("QuantidadeBase");

                ClassificacaoDeEntrada.CaclulaDescontos();
            }
            catch
            {
            }
        }

        public void CopiaPesoLimpoESeco()
        {
            try
            {
                if (item.ClassificacaoDeEntrada == null)
                {
                    return;
                }

                // Entry quantity becomes the classification base minus all discount quantities,
                // e.g. 18000 - 350 = 17650. A null base gives a null quantity, and Sum skips null
                // discounts.
                item.QuantidadeEntrada = item.ClassificacaoDeEntrada.QuantidadeBase - item.ClassificacaoDeEntrada.Itens.Sum(i => i.QuantidadeDesconto);
                // The total and differences are then recomputed as if the quantity had been typed.
                calculaValorTotalEntrada();
                calculaDiferencaQuantidade();
                calculaDiferencaValorTotal();

                notify(nameof(QuantidadeEntrada));
                notify(nameof(QuantidadeEntrada));
                notify(nameof(ValorTotalEntrada));

                notify(nameof(DiferencaQuantidade));
                notify(nameof(DiferencaValorTotal));
            }
            catch
            {
            }
        }

        public void CopiaQuantidadesEValores()
        {
            if (IsModoConsulta)
            {
                return;
            }

            // Exit values are copied verbatim instead of recomputing the total, so the entry total
            // matches the exit total exactly and all three differences become 0. Only the volume
            // count is copied, not the volume weights.
            item.QuantidadeEntrada = item.QuantidadeSaida;
            item.ValorUnitarioEntrada = item.ValorUnitarioSaida;
            item.ValorTotalEntrada = item.ValorTotalSaida;
            if (volume != null)
            {
                volume.QuantidadeEntrada = volume.QuantidadeSaida;
            }

            calculaDiferencaQuantidade();
            calculaDiferencaValorUnitario();
            calculaDiferencaValorTotal();
            calculaDiferencaNumeroDeVolumes();

            notify(nameof(QuantidadeEntrada));
            notify(nameof(ValorUnitarioEntrada));
            notify(nameof(ValorTotalEntrada));
            notify(nameof(NumeroDeVolumesEntrada));
        }

        public void CopiaVolumes()
        {
            if (IsModoConsulta)
            {
                return;
            }

            if (volume != null)
            {
                volume.QuantidadeEntrada = volume.QuantidadeSaida;
                volume.PesoBrutoEntrada = volume.PesoBrutoSaida;
                volume.PesoLiquidoEntrada = volume.PesoLiquidoSaida;
            }

            // The difference helpers return early when there is no volume, so calling them
            // unconditionally has no effect without one.
            calculaDiferencaNumeroDeVolumes();
            calculaDiferencaPesoBrutoVolume();
            calculaDiferencaPesoLiquidoVolume();

            notify(nameof(NumeroDeVolumesEntrada));
            notify(nameof(PesoBrutoVolumeEntrada));
            notify(nameof(PesoLiquidoVolumeEntrada));
        }

        public void IncluiClassificacaoDeEntrada(Func<ExtendedSelectableList, SelectableItem> selecionaTabelaDeClassificacao)
        {
            // Offers only active tables for the item's crop, sorted by name, through the callback
            // supplied by the view. A null choice means the user cancelled.
            var _tabelas = Facilities.Caches.CacheLocal.TabelasDeClassificacaoDeGraos
                .OrderBy(t => t.Nome)
                .Where(t => t.IdCultura == item.ItemDeEstoque.IdCultura && t.Ativa)
                .ToList();

            var selectable = new ExtendedSelectableListFactory().Create(_tabelas);
            var itemSelecionado = selecionaTabelaDeClassificacao(selectable);

            if (itemSelecionado == null)
            {
                return;
            }

            // The chosen entry is looked up again by Id in the full cache to get the table
            // together with its variables.
            var _tabela = Facilities.Caches.CacheLocal.TabelasDeClassificacaoDeGraos
                .FirstOrDefault(t => t.Id == itemSelecionado.Id);

            if (_tabela == null)
            {
                return;
            }

            // The new entry classification starts from the exit classification's base quantity, or
            // null when there is no exit classification.
            item.ClassificacaoDeEntrada = new ConfirmacaoDeEntregaDTO.Classificacao
            {
                IdTabela = _tabela.Id,
                QuantidadeBase = item.ClassificacaoDeSaida?.QuantidadeBase,
                Itens = new List<ConfirmacaoDeEntregaDTO.ItemDeClassificacao>()
            };

            foreach (var _variavel in _tabela.Variaveis)
            {
                // Builds one row per table variable, carrying the item, note and variable ids and
                // the variable's sequence. A null base is stored as 0 on each row.
                var _itemClassificacaoEntrada = new ConfirmacaoDeEntregaDTO.ItemDeClassificacao
                {
                    IdItemDeConfirmacaoDeEntrega = item.Id,
                    IdItemDeNota = item.IdItemDeNota,
                    IdNota = item.IdNota,
                    IdVariavel = _variavel.Id,
                    NomeDaVariavel = _variavel.Nome,
                    QuantidadeBase = item.ClassificacaoDeEntrada.QuantidadeBase.GetValueOrDefault(),
                    Sequencia = _variavel.Sequencia
                };

                item.ClassificacaoDeEntrada.Itens.Add(_itemClassificacaoEntrada);
            }

            // Setting the opposite to null first lets the later assignment pass the setter's
            // equality check, so the freshly built rows also receive the exit classification.
            ClassificacaoDeEntrada.ClassificacaoOposta = null;
            ClassificacaoDeEntrada.Classificacao = item.ClassificacaoDeEntrada;
            ClassificacaoDeEntrada.ClassificacaoOposta = item.ClassificacaoDeSaida;

            notify(nameof(VisibilidadeDoBotaoIncluirClassificacao));
            notify(nameof(VisibilidadeDoBotaoExcluirClassificacao));
            notify(nameof(VisibilidadeDaClassificacaoDeEntrada));
        }

        public void ExcluiClassificacaoDeEntrada()
        {
            try
            {
                // Only the DTO reference is cleared. The visibility notifications then bring back
                // the include button and hide the entry classification panel.
                item.ClassificacaoDeEntrada = null;

                notify(nameof(VisibilidadeDoBotaoIncluirClassificacao));
                notify(nameof(VisibilidadeDoBotaoExcluirClassificacao));
                notify(nameof(VisibilidadeDaClassificacaoDeEntrada));
            }
            catch (Exception exception)
            {
                view.ShowError(exception);
            }
        }

        public bool SalvaConfirmacao()
        {
            try
            {
                // Returns true on success. On failure the error is shown and false is returned;
                // either way the cursor is restored in finally.
                view.ShowWaitCursor();

                // The service returns the stored id, which is written back so a later delete
                // targets it and VisibilidadeDoBotaoExcluir can offer deletion.
                var id = Vendas.SalvaConfirmacaoDeEntrega(Login.SessionId, confirmacao);
                confirmacao.Id = id.Id;

                return true;
            }
            catch (Exception exception)
            {
                view.ShowError(exception);

                return false;
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public bool ExcluiConfirmacao()
        {
            try
            {
                // The permission failure is raised as an exception so the shared catch shows its
                // message and returns false.
                if (!IsExclusaoHabilitada)
                {
                    throw new Exception("Operação não permitida ao usuário!");
                }

                // Declining returns false. The finally block still restores the default cursor
                // even though no wait cursor was shown.
                if (!view.Confirm("Confirma a exclusão?"))
                {
                    return false;
                }

                view.ShowWaitCursor();

                Vendas.ExcluiConfirmacaoDeEntrega(Login.SessionId, confirmacao.Id);
                // An Id of 0 marks the confirmation as unsaved again, which hides the delete
                // button when that property is re-read.
                confirmacao.Id = 0;

                return true;
            }
            catch (Exception exception)
            {
                view.ShowError(exception);

                return false;
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }


        public void IniciaApropriacaoPorContrato()
        {
            try
            {
                // Both checks throw into the local catch, so their messages reach the user through
                // view.ShowError.
                if (!item.IdContrato.HasValue)
                {
                    throw new Exception("Item não vinculado a contrato!");
                }

                if (item.QuantidadeEntrada == null || item.QuantidadeEntrada == 0)
                {
                    throw new Exception("Para essa operação, informe primeiro a quantidade confirmada!");
                }

                // The first appropriation binds the whole confirmed quantity to the item's own
                // contract at 100 percent.
                var apropriacao = new ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato
                {
                    IdContrato = item.IdContrato.Value,
                    IdItemDeConfirmacaoDeEntrega = item.Id,
                    IdItemDeNota = item.IdItemDeNota,
                    IdNota = item.IdNota,
                    NumeroDoContrato = item.NumeroDoContrato,
                    NumeroDoContratoDoCliente = item.NumeroDoContratoDoCliente,
                    Percentagem = 100,
                    Quantidade = item.QuantidadeEntrada.Value
                };

                item.ApropriacoesPorContrato.Add(apropriacao);
                Apropriacoes.AddItem(new ApropriacaoPorContratoVM(apropriacao, this));

                notify(nameof(VisibilidadeDoBotaoApropriarPorContrato));
                notify(nameof(VisibilidadeDasApropriacoesPorContrato));
                // Raising the static event makes every subscribed view model re-announce its
                // total.
                ApropriacaoPorContratoAlterada?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception exception)
            {
                view.ShowError(exception);
            }
        }

        public void IncluiApropriacaoPorContrato()
        {
            try
            {
                if (!item.IdContrato.HasValue)
                {
                    throw new Exception("Item não vinculado a contrato!");
                }

                // The remaining quantity is the confirmed quantity minus what is already
                // appropriated. A null confirmed quantity makes .Value throw, and the catch
                // reports it.
                var _quantidadeRestante = item.QuantidadeEntrada.Value - item.ApropriacoesPorContrato.Sum(a => a.Quantidade);

                if (_quantidadeRestante <= 0)
                {
                    throw new Exception("Sem quantidade a apropriar!");
                }

                // The new row has no contract set; the user picks one through
                // ApropriacaoPorContratoVM.IdContrato. With 1000 confirmed and 600 appropriated,
                // the row gets 400 and Percentagem 40, which is not rounded here, unlike the other
                // percentage updates.
                var _apropriacao = new ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato
                {
                    IdItemDeConfirmacaoDeEntrega = item.Id,
                    IdItemDeNota = item.IdItemDeNota,
                    IdNota = item.IdNota,
                    Percentagem = (_quantidadeRestante / item.QuantidadeEntrada.Value) * 100,
                    Quantidade = _quantidadeRestante
                };

                item.ApropriacoesPorContrato.Add(_apropriacao);
                Apropriacoes.AddItem(new ApropriacaoPorContratoVM(_apropriacao, this));

                notify(nameof(VisibilidadeDoBotaoApropriarPorContrato));
                notify(nameof(VisibilidadeDasApropriacoesPorContrato));
                ApropriacaoPorContratoAlterada?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception exception)
            {
                view.ShowError(exception);
            }
        }

        public void RemoveApropriacaoPorContrato(ApropriacaoPorContratoVM apropriacaoVM)
        {
            // Removes the row from the view collection and its DTO from the item, then recomputes
            // each remaining share against the confirmed quantity.
            Apropriacoes.RemoveItem(apropriacaoVM);
            item.ApropriacoesPorContrato.Remove(apropriacaoVM.Apropriacao);

            // Recalculo as percentagens
            foreach (var _apropriacao in item.ApropriacoesPorContrato)
            {
                // Shares are rounded to 8 places and are not rescaled to add up to 100; with 1000
                // confirmed, remaining quantities of 400 and 250 become 40 and 25. A null or zero
                // confirmed quantity sets every share to 0.
                _apropriacao.Percentagem = item.QuantidadeEntrada != null && item.QuantidadeEntrada != 0 ?
                    Math.Round((_apropriacao.Quantidade / item.QuantidadeEntrada.Value) * 100, 8) : 0;
            }

            notify(nameof(VisibilidadeDoBotaoApropriarPorContrato));
            notify(nameof(VisibilidadeDasApropriacoesPorContrato));
            ApropriacaoPorContratoAlterada?.Invoke(this, EventArgs.Empty);
        }

        private void carregaItem()
        {
            // Reloads everything that depends on indice. The differences are recomputed first, so
            // the notifications below announce current values.
            item = confirmacao.Itens[indice];

            calculaDiferencaQuantidade();
            calculaDiferencaValorUnitario();
            calculaDiferencaValorTotal();

            // Apropriacoes is rebuilt from the DTO list, so rows from the previous item never
            // remain.
            Apropriacoes.ClearAll();
            foreach (var _apropriacao in item.ApropriacoesPorContrato)
            {
                Apropriacoes.AddItem(new ApropriacaoPorContratoVM(_apropriacao, this));
            }

            notify(nameof(PosicaoDoItem));
            notify(nameof(NumeroDoItem));
            notify(nameof(PesoBrutoSaida));
            notify(nameof(TaraSaida));
            notify(nameof(PesoLiquidoSaida));
            notify(nameof(PesoBrutoEntrada));
            notify(nameof(TaraEntrada));
            notify(nameof(PesoLiquidoEntrada));
            notify(nameof(DiferencaPesoBruto));
            notify(nameof(DiferencaTara));
            notify(nameof(DiferencaPesoLiquido));
            notify(nameof(CorDiferencaPesoBruto));
            notify(nameof(CorDiferencaTara));
            notify(nameof(CorDiferencaPesoLiquido));
            notify(nameof(VisilidadeDasClassificacoes));
            notify(nameof(VisibilidadeDaClassificacaoDeSaida));
            notify(nameof(VisibilidadeDaClassificacaoDeEntrada));
            notify(nameof(VisibilidadeDoBotaoIncluirClassificacao));
            notify(nameof(VisibilidadeDoBotaoExcluirClassificacao));
            notify(nameof(VisibilidadeDoBotaoApropriarPorContrato));
            notify(nameof(VisibilidadeDasApropriacoesPorContrato));
            notify(nameof(QuantidadeTotalApropriada));
            notify(nameof(DescricaoDoItem));
            notify(nameof(QuantidadeSaida));
            notify(nameof(ValorUnitarioSaida));
            notify(nameof(ValorTotalSaida));
            notify(nameof(QuantidadeEntrada));
            notify(nameof(ValorUnitarioEntrada));
            notify(nameof(ValorTotalEntrada));
            notify(nameof(DiferencaQuantidade));
            notify(nameof(DiferencaValorUnitario));
            notify(nameof(DiferencaValorTotal));

            // The exit classification is also handed to the entry view model as its opposite, so
            // entry rows can compare their discounts against it.
            ClassificacaoDeSaida.Classificacao = item.ClassificacaoDeSaida;

            ClassificacaoDeEntrada.Classificacao = item.ClassificacaoDeEntrada;
            ClassificacaoDeEntrada.ClassificacaoOposta = item.ClassificacaoDeSaida;
        }

        private void carregaVolume()
        {
            try
            {
                // Volumes are matched to items by position. Any exception from the lookup, such as
                // an index past the end or a null list, leaves volume null.
                volume = confirmacao.Volumes[indice];
            }
            catch (Exception)
            {
                volume = null;
            }

            // Recomputed after the switch so the stored volume differences match the newly
            // selected volume.
            calculaDiferencaNumeroDeVolumes();
            calculaDiferencaPesoBrutoVolume();
            calculaDiferencaPesoLiquidoVolume();

            notify(nameof(EspecieDeVolume));

            notify(nameof(NumeroDeVolumesSaida));
            notify(nameof(NumeroDeVolumesEntrada));
            notify(nameof(PesoBrutoVolumeSaida));
            notify(nameof(PesoBrutoVolumeEntrada));
            notify(nameof(PesoLiquidoVolumeSaida));
            notify(nameof(PesoLiquidoVolumeEntrada));

            notify(nameof(DiferencaNumeroDeVolumes));
            notify(nameof(DiferencaPesoBrutoVolume));
            notify(nameof(DiferencaPesoLiquidoVolume));
            notify(nameof(CorDiferencaNumeroDeVolumes));
            notify(nameof(CorDiferencaPesoBrutoVolume));
            notify(nameof(CorDiferencaPesoLiquidoVolume));
        }

        private void onApropriacaoPorContratoAlterada(object sender, EventArgs e)
        {
            // Raised by this class and by ApropriacaoPorContratoVM.Quantidade; only the total
            // needs refreshing.
            notify(nameof(QuantidadeTotalApropriada));
        }
        #endregion


        /// <summary>
        /// Presents one classification DTO as a grid: one row per DTO item plus a trailing summary
        /// row, all sharing a single discount service built from the classification's table.
        /// </summary>
        public class ClassificacaoVM : VmBase
        {
            private ConfirmacaoDeEntregaDTO.Classificacao classificacao;
            private ConfirmacaoDeEntregaDTO.Classificacao classificacaoOposta;
            /// <summary>
            /// Null when there is no classification or its table id is not in the cache.
            /// </summary>
            private ClassificacaoDeProdutoService classificacaoService;

            public ConfirmacaoDeEntregaDTO.Classificacao Classificacao
            {
                get { return classificacao; }
                set
                {
                    if (object.Equals(classificacao, value))
                    {
                        return;
                    }

                    classificacao = value;

                    NotifyPropertyChanged(nameof(Tabela));
                    NotifyPropertyChanged(nameof(NomeDaTabela));
                    NotifyPropertyChanged(nameof(IdTabela));
                    NotifyPropertyChanged(nameof(QuantidadeBase));
                    NotifyPropertyChanged(nameof(Classificacao));
                    notify(nameof(IdTabela));
                    notify(nameof(NomeDaTabela));
                    notify(nameof(QuantidadeBase));

                    // Rows are cleared on every change, so assigning null leaves an empty grid
                    // with no summary row.
                    Itens.ClearAll();
                    if (classificacao == null)
                    {
                        return;
                    }
                    // One service instance is passed to every row, so a reading typed in any row
                    // recalculates the whole classification.
                    classificacaoService = Tabela == null ? null : new ClassificacaoDeProdutoService(Tabela, classificacao);

                    foreach (var _item in classificacao.Itens)
                    {
                        Itens.AddItem(new ItemDeClassificacaoVM(this, _item, classificacaoService));
                    }

                    // The summary row must stay last, because SumarioDeClassificacaoVM sums every
                    // row except the last one.
                    Itens.AddItem(new SumarioDeClassificacaoVM(Itens));
                    Itens.ResetBindings();
                }
            }

            public ConfirmacaoDeEntregaDTO.Classificacao ClassificacaoOposta
            {
                get { return classificacaoOposta; }
                set
                {
                    if (object.Equals(classificacaoOposta, value))
                    {
                        return;
                    }

                    classificacaoOposta = value;
                    NotifyPropertyChanged();

                    // Pushed to every row, including the summary row, whose difference is computed
                    // from the other rows instead.
                    foreach (var _item in Itens)
                    {
                        _item.ClassificacaoOposta = value;
                    }
                }
            }

            /// <summary>
            /// Looked up in the local cache on every read. It is null without a classification or
            /// when the id is not cached.
            /// </summary>
            public TabelaDeClassificacaoDeGraosDTO Tabela => classificacao != null ?
                Facilities.Caches.CacheLocal.TabelasDeClassificacaoDeGraos.FirstOrDefault(t => t.Id == classificacao.IdTabela) :
                null;

            public int IdTabela
            {
                get { return classificacao?.IdTabela ?? 0; }
                set
                {
                    if (IdTabela == value)
                    {
                        return;
                    }

                    // Without a classification the value is discarded, but the change is still
                    // announced.
                    if (classificacao != null)
                    {
                        classificacao.IdTabela = value;
                    }

                    NotifyPropertyChanged();
                }
            }

            public string NomeDaTabela => Tabela?.Nome;

            /// <summary>
            /// Exposes the nullable DTO base as an int, with 0 when missing. A changed base
            /// recalculates the discounts and refreshes all rows when a service exists.
            /// </summary>
            public int QuantidadeBase
            {
                get { return classificacao?.QuantidadeBase ?? 0; }
                set
                {
                    if (QuantidadeBase == value)
                    {
                        return;
                    }

                    if (classificacao != null)
                    {
                        classificacao.QuantidadeBase = value;

                        if (classificacaoService != null)
                        {
                            classificacaoService.CalculaDescontos();
                            Itens.ResetBindings();
                        }
                    }

                    NotifyPropertyChanged();
                }
            }

            /// <summary>
            /// Needs classificacaoService, which is null when the table was not found. Its caller,
            /// CopiaPesoLiquido, wraps it in a catch-all.
            /// </summary>
            public void CaclulaDescontos()
            {
                classificacaoService.CalculaDescontos();
                Itens.ResetBindings();
            }

            public ExtendedBindingList<ItemDeClassificacaoVM> Itens { get; } =
            new ExtendedBindingList<ItemDeClassificacaoVM>();
        }

        /// <summary>
        /// One grid row of a classification: the variable's reading and discount, plus a difference
        /// against the matching variable of the opposite classification.
        /// </summary>
        public class ItemDeClassificacaoVM : VmBase
        {
            private readonly ClassificacaoVM classificacao;
            private readonly ConfirmacaoDeEntregaDTO.ItemDeClassificacao item;
            private readonly ClassificacaoDeProdutoService classificacaoService;

            /// <summary>
            /// Holds the opposite classification that ClassificacaoOposta exposes.
            /// </summary>
            private ConfirmacaoDeEntregaDTO.Classificacao vm;

            public ConfirmacaoDeEntregaDTO.Classificacao ClassificacaoOposta
            {
                get { return vm; }
                set
                {
                    if (object.Equals(vm, value))
                    {
                        return;
                    }

                    vm = value;

                    // Changing the opposite classification invalidates the difference and its
                    // color.
                    NotifyPropertyChanged(nameof(QuantidadeDiferenca));
                    NotifyPropertyChanged(nameof(CorDiferenca));
                    NotifyPropertyChanged();
                }
            }

            public virtual string NomeDaVariavel => item.NomeDaVariavel;

            /// <summary>
            /// A reading typed in the grid recomputes the classification's discounts.
            /// </summary>
            public virtual decimal? Leitura
            {
                get { return item.Leitura; }
                set
                {
                    item.Leitura = value;
                    classificacaoService?.CalculaDescontos();
                    // ResetBindings refreshes every row, because one reading can change other
                    // rows' discounts and the summary totals.
                    classificacao.Itens.ResetBindings();
                }
            }

            public virtual int? QuantidadeDesconto => item.QuantidadeDesconto;

            public virtual int? QuantidadeDiferenca
            {
                get
                {
                    // Rows are matched by IdVariavel, and the difference is the opposite row minus
                    // this row. For entry rows that is exit discount minus entry discount, e.g. 50
                    // - 80 = -30, colored Red. No opposite classification or no matching variable
                    // gives null.
                    var _itemOposto = ClassificacaoOposta?.Itens
                        .FirstOrDefault(i => i.IdVariavel == item.IdVariavel);

                    if (_itemOposto == null)
                    {
                        return null;
                    }

                    return _itemOposto.QuantidadeDesconto.GetValueOrDefault() - item.QuantidadeDesconto.GetValueOrDefault();
                }
            }

            public virtual string CorDiferenca => QuantidadeDiferenca < 0 ? "Red" : "Blue";
            /// <summary>
            /// Parameterless constructor used by SumarioDeClassificacaoVM, which overrides the
            /// members that read the row's fields.
            /// </summary>
            public ItemDeClassificacaoVM() { }
            public ItemDeClassificacaoVM(ClassificacaoVM classificacao,
                                         ConfirmacaoDeEntregaDTO.ItemDeClassificacao item,
                                         ClassificacaoDeProdutoService classificacaoService)
            {
                this.classificacao = classificacao;
                this.item = item;
                this.classificacaoService = classificacaoService;
            }
        }

        /// <summary>
        /// Trailing TOTAL row that aggregates the real rows by reading the shared list.
        /// </summary>
        public class SumarioDeClassificacaoVM : ItemDeClassificacaoVM
        {
            private readonly ExtendedBindingList<ItemDeClassificacaoVM> itens;

            public override string NomeDaVariavel => "TOTAL";

            public override decimal? Leitura => null;

            /// <summary>
            /// Take(Count - 1) leaves out the last element, which is this summary row itself. Sum
            /// over int? skips nulls, so discounts of 120, null and 80 give 200.
            /// </summary>
            public override int? QuantidadeDesconto => itens.Take(itens.Count - 1).Sum(i => i.QuantidadeDesconto);

            public override int? QuantidadeDiferenca => itens.Take(itens.Count - 1).Sum(i => i.QuantidadeDiferenca);

            /// <summary>
            /// Unlike ordinary rows, a total of exactly 0 is colored Red here.
            /// </summary>
            public override string CorDiferenca => QuantidadeDiferenca <= 0 ? "Red" : "Blue";

            public SumarioDeClassificacaoVM(ExtendedBindingList<ItemDeClassificacaoVM> itens)
            {
                this.itens = itens;
            }
        }

        /// <summary>
        /// Editable appropriation row. It writes straight into its DTO and reads the parent's
        /// current item and contract list.
        /// </summary>
        public class ApropriacaoPorContratoVM : VmBase
        {
            private readonly ConfirmacaoDeEntregaViewModel viewModel;

            public ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato Apropriacao { get; }

            public int IdContrato
            {
                get { return Apropriacao.IdContrato; }
                set
                {
                    if (IdContrato == value)
                    {
                        return;
                    }

                    // Reading viewModel.Contratos may call the service. When the chosen id is not
                    // among the loaded contracts, both contract numbers are set to null.
                    var _contrato = viewModel.Contratos.FirstOrDefault(c => c.IdContrato == value);

                    Apropriacao.IdContrato = value;
                    Apropriacao.NumeroDoContrato = _contrato?.Numero;
                    Apropriacao.NumeroDoContratoDoCliente = _contrato?.NumeroDoContratoDoCliente;
                    NotifyPropertyChanged();
                }
            }

            public decimal Quantidade
            {
                get { return Apropriacao.Quantidade; }
                set
                {
                    if (decimal.Equals(Quantidade, value))
                    {
                        return;
                    }

                    Apropriacao.Quantidade = value;
                    // The share of the parent item's confirmed quantity, rounded to 8 places; 250
                    // of 1000 gives 25, and a null or zero confirmed quantity gives 0. Other rows'
                    // shares are not recomputed here.
                    Apropriacao.Percentagem = viewModel.item.QuantidadeEntrada != null && viewModel.item.QuantidadeEntrada != 0 ?
                        Math.Round((Apropriacao.Quantidade / viewModel.item.QuantidadeEntrada.Value) * 100, 8) : 0;
                    // The static event lets every parent view model refresh
                    // QuantidadeTotalApropriada.
                    ApropriacaoPorContratoAlterada?.Invoke(this, EventArgs.Empty);
                    NotifyPropertyChanged();
                }
            }

            public ApropriacaoPorContratoVM(ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato apropriacao,
                                            ConfirmacaoDeEntregaViewModel viewModel)
            {
                this.viewModel = viewModel;
                Apropriacao = apropriacao;
            }
        }
    }
}
