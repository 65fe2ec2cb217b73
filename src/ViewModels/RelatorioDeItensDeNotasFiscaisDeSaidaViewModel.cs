/*
 * Backs a report of outgoing-invoice items. It fetches the report for a date range over REST and
 * flattens each invoice and its items into ItemVM rows in Itens. Users can then narrow the rows
 * with per-column auto-filters, free-text search and sorting. The date range lives in filtro,
 * created lazily for the last 30 days, and edits stay pending until AplicaFiltro validates and
 * reloads, or CancelaFiltro restores the copy kept in cloneDoFiltro. After each load filterManager
 * receives the rows; Filtra rebuilds Itens from its filtered output and refreshes the column icon
 * properties.
 */
using DataTransfer.DTO;
using static Facilities.Caches.Cache;
using Facilities.classes;
using GarraNo.Interfaces;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WebserviceClients.Rest;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using Domain.selectable;
using Infra.TypeExtension;

namespace GarraNo.ViewModels
{
    public class RelatorioDeItensDeNotasFiscaisDeSaidaViewModel : VmBase, ISearchable /* Necessita de VMBase pois data validation está na base */
    {
        /// <summary>
        /// One report row, pairing an invoice with one of its items. Invoice fields sit flat beside
        /// the item's own fields, so each grid column and column filter can name a single property.
        /// </summary>
        public class ItemVM
        {
            public RelatorioDeItensDeNotasFiscaisDeSaidaDTO.NotaDTO Nota { get; }
            public RelatorioDeItensDeNotasFiscaisDeSaidaDTO.ItemDTO Item { get; }
            public DateTime DataDeEmissao => Nota.DataDeEmissao;
            public string NumeroNotaFiscal => Nota.NumeroNotaFiscal;
            public string SerieNotaFiscal => Nota.SerieNotaFiscal;
            public string AnoFormatado => Nota.AnoFormatado;
            public string RazaoSocialDaEmpresa => Nota.RazaoSocialDaEmpresa;
            public int IdEmpresa => Nota.IdEmpresa;
            public string NomeDaEmpresa => Nota.NomeDaEmpresa;
            public string NumeroDaEmpresa => Nota.NumeroDaEmpresa;
            public string NomeDaNatureza => Nota.NomeDaNatureza;
            public string CnpjCliente => Nota.CnpjCliente;
            public string CpfCliente => Nota.CpfCliente;
            public int IdCliente => Nota.IdCliente;
            public string NomeDoCliente => Nota.NomeDoCliente;
            public string NomeFantasiaDoCliente => Nota.NomeFantasiaDoCliente;
            /// <summary>
            /// Uses the CNPJ when it is not blank or whitespace and the CPF otherwise, then formats
            /// it with FormataCnpjCpf.
            /// </summary>
            public string DocumentoDoCliente => (!string.IsNullOrWhiteSpace(Nota.CnpjCliente) ? Nota.CnpjCliente : Nota.CpfCliente).FormataCnpjCpf();
            public string PlacaDoVeiculo => Nota.PlacaDoVeiculo;
            public int? CfopSaida => Item.CfopSaida;
            public string CodigoNcm => Item.CodigoNcm;
            public string NomeDoLocalDeArmazenagem => Item.NomeDoLocalDeArmazenagem;
            public string NomeDaUnidadeDeNegocio => Nota.NomeDaUnidadeDeNegocio;
            public int IdGrupoDeEstoque => Item.IdGrupoDeEstoque;
            public string NomeDoGrupoDeEstoque => Item.NomeDoGrupoDeEstoque;
            public int IdItemDeEstoque => Item.IdItemDeEstoque;
            public string NomeDoItemDeEstoque => Item.NomeDoItemDeEstoque;
            public string DiscriminacaoDoItem => Item.DiscriminacaoDoItem;
            public string UnidadeDeMedida => Item.UnidadeDeMedida;
            public decimal Quantidade => Item.Quantidade;
            public decimal ValorUnitario => Item.ValorUnitario;
            public decimal ValorTotal => Item.ValorTotal;
            public decimal ValorLiquido => Item.ValorLiquido;
            public int IdNotaFiscal => Nota.Id;
            public decimal? Volume => Item.Volume;
            public string Observacoes => Nota.Observacoes;

            /// <summary>
            /// Leaves Nota and Item null, although every pass-through property dereferences them.
            /// </summary>
            public ItemVM() { }

            public ItemVM(RelatorioDeItensDeNotasFiscaisDeSaidaDTO.NotaDTO nota, RelatorioDeItensDeNotasFiscaisDeSaidaDTO.ItemDTO item)
            {
                Nota = nota;
                Item = item;
            }
        }

        private readonly IRelatorioDeItensDeNotasFiscaisDeSaidaView view;
        private RelatorioDeItensDeNotasFiscaisDeSaidaDTO relatorio;
        private readonly IViewServices viewServices = new ViewServices();

        private FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO filtro;
        /// <summary>
        /// Last applied filter values. AplicaFiltro updates it and CancelaFiltro restores filtro
        /// from it.
        /// </summary>
        private FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO cloneDoFiltro;
        /// <summary>
        /// Holds the unfiltered rows given by carregaRelatorio and the per-column option selections
        /// that Filtra edits.
        /// </summary>
        private readonly FilterManager<ItemVM> filterManager = new FilterManager<ItemVM>();
        private bool _IsFiltroAlterado;

        /// <summary>
        /// True while the dates have been edited but not yet applied or cancelled. Only the date
        /// setters raise it, and only AplicaFiltro and CancelaFiltro lower it.
        /// </summary>
        public bool IsFiltroAlterado
        {
            get => _IsFiltroAlterado;
            private set
            {
                if (_IsFiltroAlterado == value)
                    return;
                else
                    _IsFiltroAlterado = value;

                Notify(gn.IsFiltroAlterado);
            }
        }

        public List<GrupoDeEstoqueDTO> GruposDeEstoque => GrupoDeEstoqueCache.Grupos;

        /// <summary>
        /// Sorted by name into a new list on every read, as is Clientes.
        /// </summary>
        public List<ItemDeEstoqueDTO> ItensDeEstoque => ItemDeEstoqueCache.Itens.OrderBy(i => i.Nome).ToList();

        public List<EmpresaDTO> Empresas => EmpresaCache.Empresas;

        public List<ClienteFornecedorDTO> Clientes => ClienteFornecedorCache.Clientes.OrderBy(c => c.Nome).ToList();

        /// <summary>
        /// Created on first read with DataInicial 30 days before today and DataFinal today, and
        /// cloned at that moment so CancelaFiltro has a baseline before any apply. AplicaFiltro and
        /// CancelaFiltro use the fields directly, so they rely on this getter having run already;
        /// Atualiza and any read of DataInicial or DataFinal make sure of that.
        /// </summary>
        public FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO Filtro
        {
            get
            {
                if (filtro is object)
                    return filtro;
                else
                {
                    filtro = new FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO
                    {
                        DataInicial = DateTime.Today.AddDays(-30),
                        DataFinal = DateTime.Today
                    };

                    cloneDoFiltro = filtro.Clona();
                    return filtro;
                }
            }
        }

        /// <summary>
        /// Shown as dd/MM/yyyy text, and DateTime.MinValue is shown as an empty string.
        /// </summary>
        public string DataInicial
        {
            get
            {
                if (Filtro.DataInicial == DateTime.MinValue)
                    return string.Empty;
                else
                    return Filtro.DataInicial.ToString("dd/MM/yyyy");
            }
            set
            {
                // Compares against the current formatted text, so retyping the same date is
                // ignored. Otherwise the text is parsed into the filter, the filter is marked as
                // changed, and the date is validated at once.
                if (string.Equals(DataInicial, value, StringComparison.Ordinal))
                    return;
                else
                    Filtro.DataInicial = value.FormatAndParse();

                IsFiltroAlterado = true;
                validaDataInicial();
                Notify(gn.DataInicial);
            }
        }

        public string DataFinal
        {
            get
            {
                if (Filtro.DataFinal == DateTime.MinValue)
                    return string.Empty;
                else
                    return Filtro.DataFinal.ToString("dd/MM/yyyy");
            }
            set
            {
                if (string.Equals(DataFinal, value, StringComparison.Ordinal))
                    return;
                else
                    Filtro.DataFinal = value.FormatAndParse();

                IsFiltroAlterado = true;
                validaDataFinal();
                Notify(gn.DataFinal);
            }
        }

        /// <summary>
        /// Reflects the pending dates in filtro, not the last applied ones.
        /// </summary>
        public Dictionary<string, string> DescricoesDosFiltros =>
            new Dictionary<string, string>
            {
                ["Data inicial: "] = $"{Filtro.DataInicial:dd/MM/yyyy}",
                ["Data final: "] = $"{Filtro.DataFinal:dd/MM/yyyy}"
            };

        private ExtendedObservableCollection<ItemVM> _Itens = new ExtendedObservableCollection<ItemVM>();

        public ExtendedObservableCollection<ItemVM> Itens
        {
            get => _Itens;
            set
            {
                if (Equals(_Itens, value))
                    return;
                else
                    _Itens = value;
                
                Notify(gn.Itens);
            }
        }

        /// <summary>
        /// Each KindFiltro property names an icon: FilterCheck when that column has an active
        /// filter and Filter otherwise. Being computed, they change only when notified, which
        /// Filtra does.
        /// </summary>
        public string KindFiltroDataDeEmissao => filterManager.IsFiltered(nameof(ItemVM.DataDeEmissao)) ? "FilterCheck" : "Filter";
        public string KindFiltroAnoFormatado => filterManager.IsFiltered(nameof(ItemVM.AnoFormatado)) ? "FilterCheck" : "Filter";
        public string KindFiltroNumeroNotaFiscal => filterManager.IsFiltered(nameof(ItemVM.NumeroNotaFiscal)) ? "FilterCheck" : "Filter";
        public string KindFiltroSerieNotaFiscal => filterManager.IsFiltered(nameof(ItemVM.SerieNotaFiscal)) ? "FilterCheck" : "Filter";
        public string KindFiltroCfopSaida => filterManager.IsFiltered(nameof(ItemVM.CfopSaida)) ? "FilterCheck" : "Filter";
        public string KindFiltroRazaoSocialDaEmpresa => filterManager.IsFiltered(nameof(ItemVM.RazaoSocialDaEmpresa)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeDoCliente => filterManager.IsFiltered(nameof(ItemVM.NomeDoCliente)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeFantasiaDoCliente => filterManager.IsFiltered(nameof(ItemVM.NomeFantasiaDoCliente)) ? "FilterCheck" : "Filter";
        public string KindFiltroDocumentoDoCliente => filterManager.IsFiltered(nameof(ItemVM.DocumentoDoCliente)) ? "FilterCheck" : "Filter";
        public string KindFiltroPlacaDoVeiculo => filterManager.IsFiltered(nameof(ItemVM.PlacaDoVeiculo)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeDoLocalDeArmazenagem => filterManager.IsFiltered(nameof(ItemVM.NomeDoLocalDeArmazenagem)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeDaUnidadeDeNegocio => filterManager.IsFiltered(nameof(ItemVM.NomeDaUnidadeDeNegocio)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeDoGrupoDeEstoque => filterManager.IsFiltered(nameof(ItemVM.NomeDoGrupoDeEstoque)) ? "FilterCheck" : "Filter";
        public string KindFiltroNomeDoItemDeEstoque => filterManager.IsFiltered(nameof(ItemVM.NomeDoItemDeEstoque)) ? "FilterCheck" : "Filter";
        public string KindFiltroUnidadeDeMedida => filterManager.IsFiltered(nameof(ItemVM.UnidadeDeMedida)) ? "FilterCheck" : "Filter";

        public RelatorioDeItensDeNotasFiscaisDeSaidaViewModel() { }

        /// <summary>
        /// Loads the report at once, which also creates Filtro with its default range.
        /// </summary>
        public RelatorioDeItensDeNotasFiscaisDeSaidaViewModel(IRelatorioDeItensDeNotasFiscaisDeSaidaView view)
        {
            this.view = view;

            Atualiza();
        }

        /// <summary>
        /// Fetches and then rebuilds the rows. recuperaRelatorio catches its own exceptions, so
        /// carregaRelatorio still runs after a failed request.
        /// </summary>
        public void Atualiza()
        {
            viewServices.ShowWaitCursor();
            recuperaRelatorio();
            carregaRelatorio();
            viewServices.ShowDefaultCursor();
        }

        public void Ordena(string nomeDaPropriedade)
        {
            try
            {
                viewServices.ShowWaitCursor();
                // Always sorts descending by the named property.
                Itens.Sort(nomeDaPropriedade, ListSortDirection.Descending);
            }
            catch(Exception e)
            {
                viewServices.ShowError(e);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Reruns both date checks on the pending values and stops if any fail, leaving
        /// IsFiltroAlterado set. Validation reads Filtro, so filtro exists when Copia runs. On
        /// success the pending dates become the baseline and the report is reloaded with them.
        /// </summary>
        public void AplicaFiltro()
        {
            validaFiltro();

            if (HasErrors)
                return;

            IsFiltroAlterado = false;
            FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO.Copia(filtro, cloneDoFiltro);
            Atualiza();
        }

        /// <summary>
        /// Restores the pending dates from the last applied copy without reloading. The string date
        /// properties are notified so the inputs show the restored values.
        /// </summary>
        public void CancelaFiltro()
        {
            IsFiltroAlterado = false;
            FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO.Copia(cloneDoFiltro, filtro);
            notify(nameof(DataInicial));
            notify(nameof(DataFinal));
        }

        /// <summary>
        /// The view edits a clone of the column's options, so cancelling the dialog leaves the live
        /// options untouched and returns before any filtering. Only a confirmed choice is copied
        /// back and applied.
        /// </summary>
        public void Filtra(string nomeDaPropriedade)
        {
            try
            {
                var options = filterManager.GetOptions(nomeDaPropriedade);
                var clone = options.Clone();

                if (!view.SelecionaOpcoesDeAutoFiltro(clone))
                    return;

                SelectableList.Copy(clone, options);

                viewServices.ShowWaitCursor();
                filterManager.ApplyFilters();
                Itens.Replace(filterManager.FilteredData.ToList());
                // Refreshes every column's icon, because applying filters can change any of them.
                notify(nameof(KindFiltroDataDeEmissao));
                notify(nameof(KindFiltroAnoFormatado));
                notify(nameof(KindFiltroNumeroNotaFiscal));
                notify(nameof(KindFiltroSerieNotaFiscal));
                notify(nameof(KindFiltroCfopSaida));
                notify(nameof(KindFiltroRazaoSocialDaEmpresa));
                notify(nameof(KindFiltroNomeDoCliente));
                notify(nameof(KindFiltroNomeFantasiaDoCliente));
                notify(nameof(KindFiltroDocumentoDoCliente));
                notify(nameof(KindFiltroPlacaDoVeiculo));
                notify(nameof(KindFiltroPlacaDoVeiculo));
                notify(nameof(KindFiltroNomeDoLocalDeArmazenagem));
                notify(nameof(KindFiltroNomeDaUnidadeDeNegocio));
                notify(nameof(KindFiltroNomeDoGrupoDeEstoque));
                notify(nameof(KindFiltroNomeDoItemDeEstoque));
                notify(nameof(KindFiltroUnidadeDeMedida));
            }
            catch (Exception e)
            {
                viewServices.ShowError(e);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        public bool FiltroAtivado(string nomeDaPropriedade) => filterManager?.IsFiltered(nomeDaPropriedade) ?? false;

        /// <summary>
        /// Requests the report with both dates formatted as yyyyMMdd. On failure the error is shown
        /// and relatorio keeps its previous value. The next carregaRelatorio then shows the earlier
        /// result again, or nothing if none was ever loaded.
        /// </summary>
        private void recuperaRelatorio()
        {
            try
            {
                viewServices.ShowWaitCursor();
                relatorio = RestClient.Get<RelatorioDeItensDeNotasFiscaisDeSaidaDTO>(
                    "VendasAPI/NotasFiscaisDeSaida/RelatorioDeItens",
                    Filtro.DataInicial.ToString("yyyyMMdd"),
                    Filtro.DataFinal.ToString("yyyyMMdd"));
            }
            catch (Exception e)
            {
                viewServices.ShowError(e);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Produces one ItemVM per item of each invoice: two invoices with 3 and 2 items give 5
        /// rows. When the report or its Notas is null, the list is left empty and filterManager
        /// keeps the rows it had.
        /// </summary>
        private void carregaRelatorio()
        {
            Itens.ClearAll();

            if (relatorio?.Notas == null)
                return;

            foreach (var nota in relatorio.Notas)
                foreach (var item in nota.Itens)
                    Itens.AddItem(new ItemVM(nota, item));

            // Gives filterManager the complete unfiltered rows, so later column filters start from
            // the whole report.
            filterManager.ReplaceOriginalData(Itens);
        }

        /// <summary>
        /// Clears all errors first so stale messages from earlier edits do not block AplicaFiltro.
        /// </summary>
        private void validaFiltro()
        {
            errors.Clear();
            validaDataInicial();
            validaDataFinal();
        }

        /// <summary>
        /// Rejects a date that parses to DateTime.MinValue or earlier as missing, and a date more
        /// than 40 years before today as too old. The 40-year limit moves with the current day, and
        /// the date is read back from its displayed text.
        /// </summary>
        private void validaDataInicial()
        {
            RemoveErrors(nameof(DataInicial));

            var dataMaisAntigaPermitida = DateTime.Today.AddYears(-40);

            if (!(DataInicial.ToDateTime() > DateTime.MinValue))
            {
                AddError(nameof(DataInicial), "Data não informada");
                RaiseErrorsChanged(nameof(DataInicial));
            }
            else if (DataInicial.ToDateTime() < dataMaisAntigaPermitida)
            {
                AddError(nameof(DataInicial), $"Data anterior a {dataMaisAntigaPermitida:dd/MM/yyyy}");
                RaiseErrorsChanged(nameof(DataInicial));
            }
        }

        /// <summary>
        /// Runs the same two checks as validaDataInicial, then an order check only when both pass.
        /// A final date one day before the initial one gets Data anterior à inicial, and an equal
        /// date passes. Editing DataInicial alone does not rerun this check, but validaFiltro does.
        /// </summary>
        private void validaDataFinal()
        {
            RemoveErrors(nameof(DataFinal));

            var dataMaisAntigaPermitida = DateTime.Today.AddYears(-40);

            if (!(DataFinal.ToDateTime() > DateTime.MinValue))
            {
                AddError(nameof(DataFinal), "Data não informada");
                RaiseErrorsChanged(nameof(DataFinal));
            }
            else if (DataFinal.ToDateTime() < dataMaisAntigaPermitida)
            {
                AddError(nameof(DataFinal), $"Data anterior a {dataMaisAntigaPermitida:dd/MM/yyyy}");
                RaiseErrorsChanged(nameof(DataFinal));
            }
            else if (DataFinal.ToDateTime() < DataInicial.ToDateTime())
            {
                AddError(nameof(DataFinal), "Data anterior à inicial");
                RaiseErrorsChanged(nameof(DataFinal));
            }
        }

        private string textToSearch;

        /// <summary>
        /// An identical value is ignored. Any other change runs the search at once on the current
        /// Itens, without going through filterManager.
        /// </summary>
        public string TextToSearch
        {
            get => textToSearch;
            set
            {
                if (string.Equals(textToSearch, value, StringComparison.Ordinal))
                    return;

                textToSearch = value;
                Notify(gn.TextToSearch);

                try
                {
                    viewServices.ShowWaitCursor();
                    Itens.Search(textToSearch);
                }
                catch (Exception e)
                {
                    viewServices.ShowError(e);
                }
                finally
                {
                    viewServices.ShowDefaultCursor();
                }
            }
        }
    }
}
