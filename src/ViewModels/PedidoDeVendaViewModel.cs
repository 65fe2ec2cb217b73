/*
 * View model for creating or editing a sales order held in a PedidoDeVendaDTO. Header setters
 * write straight into that DTO, run their field check, and raise change notifications; lookup
 * lists for companies, clients and storage locations come from the application caches. Each order
 * line is wrapped in a nested ItemVM, and the parent subscribes to every ItemVM's PropertyChanged
 * so that a recalculated line value refreshes ValorTotal. Salva validates the header and every
 * line before calling the sales service, then copies the returned Id and TimeStamp back into the
 * DTO, which turns a later save into an update.
 */
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using Infra.Type;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// The DTO is kept by reference and every setter edits it in place, so the object handed to the
    /// constructor reflects all edits even if Salva is never called or fails.
    /// </summary>
    public class PedidoDeVendaViewModel : VmBase
    {
        #region Fields

        private readonly GRBase.Interfaces.IViewServices viewServices;
        private readonly PedidoDeVendaDTO pedido;

        /// <summary>
        /// Lazy lookup results behind Empresa and Cliente; the IdEmpresa and IdCliente setters null
        /// them so the next read queries the cache again with the new id.
        /// </summary>
        private EmpresaDTO empresa;
        private ClienteFornecedorDTO cliente;
        #endregion

        #region Properties

        #region Visibilidade dos botões da View

        /// <summary>
        /// True once the order exists on the server; Salva assigns pedido.Id, so a newly created
        /// order becomes an alteration after its first successful save.
        /// </summary>
        public bool IsAlteracao => pedido.Id > 0;

        public bool IsAlteracaoPermitida => Login.PodeAcessar((int) Sessao.Processos.AlterarPedidos);

        public bool IsLavouraVisivel => Cache.ParametroDeSistemaCache.IsVerticalAgricola && Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("LAVOURA_VISIVEL_NO_PEDIDO_DE_VENDA");

        /// <summary>
        /// Salvar and Cancelar are hidden only when editing an existing order without the
        /// AlterarPedidos permission; in every other case, including a new order, they are shown.
        /// The values are the names of Visibility members as strings.
        /// </summary>
        public string VisibilidadeBotaoSalvar => IsAlteracao && !IsAlteracaoPermitida ? nameof(Visibility.Collapsed) : nameof(Visibility.Visible);

        public string VisibilidadeBotaoCancelar => IsAlteracao && !IsAlteracaoPermitida ? nameof(Visibility.Collapsed) : nameof(Visibility.Visible);

        /// <summary>
        /// Always the opposite of Salvar, so exactly one of Salvar and Fechar is visible at any
        /// time.
        /// </summary>
        public string VisibilidadeBotaoFechar => VisibilidadeBotaoSalvar == nameof(Visibility.Visible) ? nameof(Visibility.Collapsed) : nameof(Visibility.Visible);

        public string VisibilidadeLavoura => IsLavouraVisivel == true ? nameof(Visibility.Visible) : nameof(Visibility.Collapsed);

        #endregion

        #region Objetos da Model

        /// <summary>
        /// Rebuilt and re-sorted by RazaoSocial on every read, so each binding refresh gets a new
        /// list from the cache.
        /// </summary>
        public List<EmpresaDTO> Empresas => Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.RazaoSocial).ToList();

        public ExtendedBindingList<ClienteFornecedorDTO> Clientes { get; } = new ExtendedBindingList<ClienteFornecedorDTO>();

        public ExtendedBindingList<LocalDeArmazenagemDTO> LocaisDeArmazenagem { get; } = new ExtendedBindingList<LocalDeArmazenagemDTO>();

        /// <summary>
        /// Mirrors pedido.Itens one to one; every add or remove must touch both collections and
        /// subscribe or unsubscribe itemVM_PropertyChanged.
        /// </summary>
        public ExtendedObservableCollection<ItemVM> Itens { get; } = new ExtendedObservableCollection<ItemVM>();

        #endregion

        #region Propriedades do cabeçalho

        public int Id => pedido.Id;

        /// <summary>
        /// Order matters in the setter: the cached empresa is cleared before the id changes, so
        /// reading Empresa for the name queries the cache with the new id. If the cache has no such
        /// company the name becomes null.
        /// </summary>
        public int IdEmpresa
        {
            get => pedido.InfoEmpresa.Id;

            set
            {
                if (IdEmpresa == value)
                {
                    return;
                }

                empresa = null;

                pedido.InfoEmpresa.Id = value;
                pedido.InfoEmpresa.Nome = Empresa?.Nome;

                notify(nameof(NomeDaEmpresa));

                validaEmpresa();

                notify();
            }
        }

        public string NomeDaEmpresa => pedido.InfoEmpresa.Nome;

        /// <summary>
        /// Compared ordinally, so a change in letter case counts as a new value and triggers
        /// validaNumeroDoPedido, which may call the server.
        /// </summary>
        public string NumeroDoPedido
        {
            get => pedido.NumeroDoPedido;

            set
            {
                if (string.Equals(NumeroDoPedido, value, StringComparison.Ordinal))
                {
                    return;
                }

                pedido.NumeroDoPedido = value;

                validaNumeroDoPedido();

                notify();
            }
        }

        /// <summary>
        /// Exposed as dd/MM/yyyy text, with DateTime.MinValue shown as an empty string. The setter
        /// compares against that formatted text, so entering the same date in the same format does
        /// nothing.
        /// </summary>
        public string DataDeEmissao
        {
            get => pedido.DataDeEmissao == DateTime.MinValue ? string.Empty : pedido.DataDeEmissao.ToString("dd/MM/yyyy");

            set
            {
                if (string.Equals(DataDeEmissao, value, StringComparison.Ordinal))
                {
                    return;
                }

                pedido.DataDeEmissao = value.FormatAndParse();

                validaDataDeEmissao();

                notify();
            }
        }

        /// <summary>
        /// Same sequence as IdEmpresa: clear the cached cliente, write the id, take NomeFantasia
        /// from a fresh cache lookup, notify the name, validate, then notify the id.
        /// </summary>
        public int IdCliente
        {
            get => pedido.InfoCliente.Id;

            set
            {
                if (IdCliente == value)
                {
                    return;
                }

                cliente = null;

                pedido.InfoCliente.Id = value;
                pedido.InfoCliente.Nome = Cliente?.NomeFantasia;

                notify(nameof(NomeDoCliente));

                validaCliente();

                notify();
            }
        }

        public string NomeDoCliente => pedido.InfoCliente.Nome;

        /// <summary>
        /// Summed from the DTO lines on each read; the view learns of changes only through notify
        /// calls in itemVM_PropertyChanged and RemoveItens.
        /// </summary>
        public decimal ValorTotal => pedido.Itens.Sum(i => i.Valor);
        #endregion

        #endregion

        #region Construtor

        /// <summary>
        /// viewServices is stored before the loaders run because carregaClientes and
        /// carregaLocaisDeArmazenagem report failures and reset the cursor through it.
        /// </summary>
        public PedidoDeVendaViewModel(GRBase.Interfaces.IViewServices viewServices, PedidoDeVendaDTO pedido)
        {
            this.viewServices = viewServices;
            this.pedido = pedido;

            carregaItensDoPedido();
            carregaClientes();
            carregaLocaisDeArmazenagem();
        }
        #endregion

        #region Recuperação de objetos relacionados da Model
        
        public PedidoDeVendaDTO PedidoDeVenda => pedido;

        /// <summary>
        /// When the cache returns null the field stays null, so every read of Empresa repeats the
        /// lookup.
        /// </summary>
        public EmpresaDTO Empresa => empresa ?? (empresa = Cache.EmpresaCache.Consulta(pedido.InfoEmpresa.Id));

        public ClienteFornecedorDTO Cliente => cliente ?? (cliente = Cache.ClienteFornecedorCache.Consulta(pedido.InfoCliente.Id));
        #endregion

        #region Métodos públicos

        /// <summary>
        /// Builds a new active legal-entity client with defaults (Brazil, the lowest-id
        /// municipality, the account from the CONTA_CONTABIL_CLIENTES parameter) and passes it to
        /// the editor callback; a false result means the user cancelled and nothing is stored.
        /// </summary>
        public void IncluiCliente(Func<ClienteFornecedorDTO, bool> editaCliente)
        {
            try
            {
                ContaContabilDTO contaContabilCliente = Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_CLIENTES");

                ClienteFornecedorDTO cliente = new ClienteFornecedorDTO
                {
                    Ativo = true,
                    ContaContabilCliente = contaContabilCliente,
                    ContasCorrentes = new List<ClienteFornecedorDTO.ContaCorrenteDTO>(),
                    DadosPix = new ClienteFornecedorDTO.DadosPixDTO(),
                    FormaDeCobranca = "Não especificado",
                    IdContaFornecedor = contaContabilCliente.Id,
                    IdsCategorias = new List<int>(),
                    IsCliente = true,
                    Juridica = true,
                    Municipio = Cache.MunicipioCache.Municipios.OrderBy(m => m.Id).FirstOrDefault(),
                    Pais = new ClienteFornecedorDTO.PaisDTO
                    {
                        CodigoIso = PaisVO.Brasil.CodigoIso,
                        CodigoRfb = PaisVO.Brasil.CodigoRfb,
                        Nome = PaisVO.Brasil.Nome
                    }
                };

                if (editaCliente(cliente) == false)
                {
                    return;
                }

                // Added to the cache before IdCliente is set, so the Cliente lookup triggered by
                // the setter can find the new record.
                Cache.ClienteFornecedorCache.Adiciona(cliente);

                Clientes.AddItem(cliente);
                Clientes.Sort(nameof(cliente.NomeFantasia));

                Clientes.ResetBindings();

                // Selecting the new client runs the setter's name lookup and validation; it relies
                // on the editor callback having given the client its Id.
                IdCliente = cliente.Id;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// The editor works on a clone, so a cancelled edit leaves the cached client untouched; on
        /// acceptance the clone's values are copied back into the cached instance, which is the
        /// same object listed in Clientes.
        /// </summary>
        public void AlteraCliente(Func<ClienteFornecedorDTO, bool> editaCliente)
        {
            try
            {
                if (Cliente == null)
                {
                    return;
                }

                ClienteFornecedorDTO copiaDoCliente = Cliente.Clona();

                if (editaCliente(copiaDoCliente) == false)
                {
                    return;
                }

                ClienteFornecedorDTO.Copia(copiaDoCliente, Cliente);

                Clientes.ResetBindings();

                pedido.InfoCliente.Nome = Cliente.NomeFantasia;

                notify(nameof(NomeDoCliente));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// Reloads the client cache and rebuilds the list while keeping the current selection.
        /// IdCliente is set to 0 and then back, because setting the same id would return early and
        /// leave the stale cached client and name. Example: with client 15 selected, the steps are
        /// set 0, rebuild list, set 15 again, which re-queries the reloaded cache.
        /// </summary>
        public void AtualizaClientes()
        {
            try
            {
                int idCliente = pedido.InfoCliente.Id;

                Cache.ClienteFornecedorCache.Carrega();

                IdCliente = 0;

                carregaClientes();

                IdCliente = idCliente;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Offers active stock items of the three product types, sorted by name, to the selection
        /// callback; a null or empty result adds nothing. Each selected item becomes a new DTO line
        /// carrying the stock item's id, name and unit, and picking the same product twice yields
        /// two lines.
        /// </summary>
        public void AdicionaItens(Func<List<ItemDeEstoqueDTO>, List<ItemDeEstoqueDTO>> selecionaProdutos)
        {
            try
            {
                List<ItemDeEstoqueDTO> produtos = Cache.ItemDeEstoqueCache.ItensAtivos.Where(p => p.IdTipo == TipoDeEstoqueVO.Produto.Id || p.IdTipo == TipoDeEstoqueVO.ProdutoAgricola.Id || p.IdTipo == TipoDeEstoqueVO.ProdutoDePackingHouse.Id).OrderBy(p => p.Nome).ToList();

                List<ItemDeEstoqueDTO> selecionados = selecionaProdutos(produtos);

                if (selecionados == null || !selecionados.Any())
                {
                    return;
                }

                foreach (var item in selecionados)
                {
                    PedidoDeVendaDTO.Item itemDTO = new PedidoDeVendaDTO.Item
                    {
                        InfoItemDeEstoque = new PedidoDeVendaDTO.ItemDeEstoque
                        {
                            Id = item.Id,
                            Nome = item.Nome,
                            InfoUnidadeDeMedida = new PedidoDeVendaDTO.UnidadeDeMedida
                            {
                                Abreviatura = item.Unidade.Abreviatura,
                                Id = item.IdUnidade
                            }
                        }
                    };

                    // The DTO line is added first and the same instance is wrapped, so edits
                    // through the ItemVM land in pedido.Itens.
                    pedido.Itens.Add(itemDTO);

                    ItemVM itemVM = new ItemVM(this, itemDTO);
                    itemVM.PropertyChanged += itemVM_PropertyChanged;
                    Itens.AddItem(itemVM);
                }
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        public void RemoveItens()
        {
            try
            {
                // The checked lines are copied into a list first so Itens can be modified inside
                // the loop below.
                List<ItemVM> removidos = Itens.Where(c => c.IsChecked).ToList();

                if (!removidos.Any())
                {
                    // Thrown only to reach the catch block, which shows this message to the user.
                    throw new Exception("Para esta operação, selecione um ou mais itens!");
                }

                foreach (var item in removidos)
                {
                    // Unsubscribed before removal so a discarded line no longer raises ValorTotal
                    // notifications on this view model.
                    item.PropertyChanged -= itemVM_PropertyChanged;

                    Itens.RemoveItem(item);
                    pedido.Itens.Remove(item.Item);
                }

                notify(nameof(ValorTotal));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// Returns the active crop fields for the culture of the given stock item. An unknown item,
        /// or one without IdCultura, yields an empty list without a server call, and on an
        /// exception the error is shown and an empty list is returned.
        /// </summary>
        public List<DataTransfer.Proxy.LavouraProxy> RecuperaLavouras(int idItemDeEstoque)
        {
            try
            {
                viewServices.ShowWaitCursor();

                ItemDeEstoqueDTO itemDeEstoque = Cache.ItemDeEstoqueCache.Consulta(idItemDeEstoque);

                if (itemDeEstoque == null || itemDeEstoque.IdCultura.HasValue == false)
                {
                    return new List<DataTransfer.Proxy.LavouraProxy>();
                }

                List<DataTransfer.Proxy.LavouraProxy> ret = RestClient.Get<List<DataTransfer.Proxy.LavouraProxy>>("PlanejamentoAgricolaAPI/LavourasAtivasDaCultura", itemDeEstoque.IdCultura.Value);

                return ret;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return new List<DataTransfer.Proxy.LavouraProxy>();
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Gives the location only to lines that have none yet; lines with a location keep it.
        /// Example: with lines A (location X), B and C (none), passing Y sets B and C to Y and
        /// leaves A on X.
        /// </summary>
        public void AtribuiLocalDeArmazenagem(LocalDeArmazenagemDTO localDeArmazenagem)
        {
            foreach (ItemVM itemVM in Itens.Where(i => i.IdLocalDeArmazenagem.HasValue == false))
            {
                itemVM.Item.InfoLocalDeArmazenagem = new PedidoDeVendaDTO.LocalDeArmazenagem
                {
                    Id = localDeArmazenagem.Id,
                    Nome = localDeArmazenagem.Nome
                };

                // The DTO is changed directly rather than through the setter, so the notification
                // is raised by hand for the bound column.
                itemVM.Notify(nameof(itemVM.IdLocalDeArmazenagem));
            }
        }

        /// <summary>
        /// Runs every check, including the server-side order-number lookup, and stops before the
        /// service call if the header or any line has errors. Returns true only after the service
        /// responds; the returned Id and TimeStamp are written back so the next save targets the
        /// same record.
        /// </summary>
        public bool Salva()
        {
            try
            {
                validaFormulario();

                if (HasErrors || Itens.Any(i => i.HasErrors))
                {
                    return false;
                }

                viewServices.ShowWaitCursor();

                IdentificadorDTO retorno = Vendas.SalvaPedidoDeVenda(Login.SessionId, pedido);

                pedido.Id = retorno.Id;
                pedido.TimeStamp = retorno.TimeStamp;

                return true;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }
        #endregion

        #region Métodos privados

        private void carregaItensDoPedido()
        {
            // Cleared first so a repeated call does not duplicate lines.
            Itens.ClearAll();

            foreach (var item in pedido.Itens)
            {
                ItemVM itemVM = new ItemVM(this, item);
                itemVM.PropertyChanged += itemVM_PropertyChanged;

                Itens.AddItem(itemVM);
            }
        }

        private void carregaClientes()
        {
            try
            {
                Clientes.Replace(Cache.ClienteFornecedorCache.ClientesAtivos.OrderBy(f => f.NomeFantasia).ToList());

                Clientes.ResetBindings();
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void carregaLocaisDeArmazenagem()
        {
            try
            {
                // Only permitted locations that store grain are offered, sorted by name.
                var locais = Cache.LocalDeArmazenagemCache.LocaisPermitidos.Where(l => l.ArmazenaGraos).OrderBy(l => l.Nome);

                LocaisDeArmazenagem.Replace(locais.ToList());
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Clears the header errors and re-runs every header check; each line keeps its own errors,
        /// which ItemVM.Valida resets and rebuilds.
        /// </summary>
        private void validaFormulario()
        {
            errors.Clear();

            validaEmpresa();
            validaNumeroDoPedido();
            validaDataDeEmissao();
            validaCliente();

            foreach (ItemVM item in Itens)
            {
                item.Valida();
            }
        }

        private void validaEmpresa()
        {
            RemoveErrors(nameof(IdEmpresa));

            // Id 0 means no company is selected.
            if (pedido.InfoEmpresa.Id == 0)
            {
                AddError(nameof(IdEmpresa), "Selecione uma empresa");
                RaiseErrorsChanged(nameof(IdEmpresa));
            }
        }

        /// <summary>
        /// An empty number is accepted without any check. Numbers over 20 characters get an error
        /// without a server call; otherwise the server is asked for an order with the same company
        /// and number. A match with a different Id is a duplicate, while a match with the same Id
        /// is this order itself. The lookup uses the company selected at the time of the call, and
        /// Salva re-runs it.
        /// </summary>
        private void validaNumeroDoPedido()
        {
            try
            {
                RemoveErrors(nameof(NumeroDoPedido));

                if (string.IsNullOrWhiteSpace(pedido.NumeroDoPedido))
                {
                    return;
                }

                if (pedido.NumeroDoPedido.Length > 20)
                {
                    AddError(nameof(NumeroDoPedido), "Comprimento máximo = 20 caracteres");
                    RaiseErrorsChanged(nameof(NumeroDoPedido));
                }
                else
                {
                    viewServices.ShowWaitCursor();

                    PedidoDeVendaDTO pedidoDeVenda = RestClient.Get<PedidoDeVendaDTO>("VendasAPI/PedidosDeVenda/PedidoDaEmpresaENumero", pedido.InfoEmpresa.Id, pedido.NumeroDoPedido);

                    if (pedidoDeVenda != null && pedidoDeVenda.Id != pedido.Id)
                    {
                        AddError(nameof(NumeroDoPedido), "Número já utilizado");
                        RaiseErrorsChanged(nameof(NumeroDoPedido));
                    }
                }
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void validaDataDeEmissao()
        {
            RemoveErrors(nameof(DataDeEmissao));

            // DateTime.MinValue is the no-date value, shown as an empty string by the getter.
            if (pedido.DataDeEmissao <= DateTime.MinValue)
            {
                AddError(nameof(DataDeEmissao), "A data é obrigatória");
                RaiseErrorsChanged(nameof(DataDeEmissao));
            }
            else
            {
                // The accepted range runs from 40 years before today up to today, both ends
                // included; DateTime.Today has no time part, so the upper bound is midnight today.
                DateTime dataMinima = DateTime.Today.AddYears(-40);
                DateTime dataMaxima = DateTime.Today;

                if (pedido.DataDeEmissao < dataMinima)
                {
                    AddError(nameof(DataDeEmissao), "Data muito antiga");
                    RaiseErrorsChanged(nameof(DataDeEmissao));
                }
                else
                {
                    if (pedido.DataDeEmissao > dataMaxima)
                    {
                        AddError(nameof(DataDeEmissao), "A data não pode estar no futuro");
                        RaiseErrorsChanged(nameof(DataDeEmissao));
                    }
                }
            }
        }

        private void validaCliente()
        {
            RemoveErrors(nameof(IdCliente));

            // Id 0 means no client is selected.
            if (pedido.InfoCliente.Id == 0)
            {
                AddError(nameof(IdCliente), "Selecione um cliente");
                RaiseErrorsChanged(nameof(IdCliente));
            }
        }

        /// <summary>
        /// Only Valor changes are forwarded; every other line property stays within its ItemVM.
        /// </summary>
        private void itemVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ItemVM.Valor):
                    notify(nameof(ValorTotal));
                    break;
            }
        }
        #endregion
        #region Classe ItemVM

        /// <summary>
        /// Wraps one DTO line for the grid and keeps a reference to the parent for the crop-field
        /// visibility and the list of storage locations.
        /// </summary>
        public class ItemVM : VmBase
        {
            private readonly PedidoDeVendaViewModel viewModel;
            /// <summary>
            /// A selection flag used only by the view and RemoveItens; it is not stored in the DTO.
            /// </summary>
            private bool _isChecked;

            public PedidoDeVendaDTO.Item Item { get; }

            public string VisibilidadeLavoura => viewModel.VisibilidadeLavoura;

            public bool IsChecked
            {
                get => _isChecked;

                set
                {
                    if (_isChecked == value)
                    {
                        return;
                    }

                    _isChecked = value;

                    notify();
                }
            }

            /// <summary>
            /// Only the Id is written; NomeDoItemDeEstoque and the unit keep the values set when
            /// the line was created.
            /// </summary>
            public int IdItemDeEstoque
            {
                get => Item.InfoItemDeEstoque.Id;

                set
                {
                    if(IdItemDeEstoque == value)
                    {
                        return;
                    }

                    Item.InfoItemDeEstoque.Id = value;

                    notify();
                }
            }

            public string NomeDoItemDeEstoque => Item.InfoItemDeEstoque.Nome;

            public string AbreviaturaDaUnidadeDeMedida => Item.InfoItemDeEstoque.InfoUnidadeDeMedida.Abreviatura;

            /// <summary>
            /// Null removes the location. Otherwise the name is looked up in the parent's
            /// LocaisDeArmazenagem; an id missing from that list is stored with a null name and is
            /// not passed to the other lines.
            /// </summary>
            public int? IdLocalDeArmazenagem
            {
                get => Item.InfoLocalDeArmazenagem?.Id;

                set
                {
                    if (IdLocalDeArmazenagem == value)
                    {
                        return;
                    }

                    if(value.HasValue == false)
                    {
                        Item.InfoLocalDeArmazenagem = null;
                    }
                    else
                    {
                        LocalDeArmazenagemDTO localDeArmazenagem = viewModel.LocaisDeArmazenagem.FirstOrDefault(l => l.Id == value);

                        Item.InfoLocalDeArmazenagem = new PedidoDeVendaDTO.LocalDeArmazenagem
                        {
                            Id = value.Value,
                            Nome = localDeArmazenagem?.Nome
                        };

                        if(localDeArmazenagem != null)
                        {
                            // This line already has a location by now, so
                            // AtribuiLocalDeArmazenagem skips it and fills only the lines that are
                            // still empty.
                            viewModel.AtribuiLocalDeArmazenagem(localDeArmazenagem);
                        }
                    }

                    notify();
                }
            }

            /// <summary>
            /// Returns "fazenda - talhão" text, or null when the line has no crop field.
            /// </summary>
            public string DescricaoDaLavoura => Item.InfoLavoura == null ? null : Item.InfoLavoura.NomeDaFazenda + " - " + Item.InfoLavoura.CodigoDoTalhao;

            public string NomeDoLocalDeArmazenagem => Item.InfoLocalDeArmazenagem?.Nome;

            /// <summary>
            /// Recalculates Valor before validating, so the parent's ValorTotal is refreshed even
            /// when the new price is invalid. Negative prices are errors and zero is allowed.
            /// </summary>
            public decimal PrecoUnitario
            {
                get => Item.PrecoUnitario;

                set
                {
                    if(PrecoUnitario == value)
                    {
                        return;
                    }

                    Item.PrecoUnitario = value;

                    calculaValor();

                    validaPrecoUnitario();

                    notify();
                }
            }

            /// <summary>
            /// Same order as PrecoUnitario; only quantities greater than zero pass validation.
            /// </summary>
            public decimal Quantidade
            {
                get => Item.Quantidade;

                set
                {
                    if(Quantidade == value)
                    {
                        return;
                    }

                    Item.Quantidade = value;

                    calculaValor();

                    validaQuantidade();

                    notify();
                }
            }

            public decimal Valor => Item.Valor;

            public ItemVM(PedidoDeVendaViewModel viewModel, PedidoDeVendaDTO.Item item)
            {
                this.viewModel = viewModel;
                Item = item;
            }

            /// <summary>
            /// Called by the parent's validaFormulario; clears this line's errors and re-runs both
            /// field checks.
            /// </summary>
            public void Valida()
            {
                errors.Clear();

                validaPrecoUnitario();
                validaQuantidade();
            }

            /// <summary>
            /// decimal.Round with two places uses banker's rounding by default, so midpoint values
            /// go to the even cent. Example: 3 × 1.335 = 4.005 becomes 4.00, and 2.5 × 10.25 =
            /// 25.625 becomes 25.62.
            /// </summary>
            private void calculaValor()
            {
                Item.Valor = decimal.Round(Item.Quantidade * Item.PrecoUnitario, 2);

                // Notifying Valor reaches the parent's itemVM_PropertyChanged, which raises
                // ValorTotal.
                notify(nameof(Valor));
            }

            private void validaPrecoUnitario()
            {
                RemoveErrors(nameof(PrecoUnitario));

                if (Item.PrecoUnitario < 0)
                {
                    AddError(nameof(PrecoUnitario), "Preço incorreto");
                    RaiseErrorsChanged(nameof(PrecoUnitario));
                }
            }

            private void validaQuantidade()
            {
                RemoveErrors(nameof(Quantidade));

                if (Item.Quantidade <= 0)
                {
                    AddError(nameof(Quantidade), "Quantidade incorreta");
                    RaiseErrorsChanged(nameof(Quantidade));
                }
            }
        }
        #endregion
    }
}
