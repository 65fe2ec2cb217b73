using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Constants.VO;
using DataTransfer.DTO;
using Domain.selectable;
using Facilities;
using Facilities.Caches;
using Facilities.classes;
using GRBase.BusinessRules;
using GRBase.viewModel;
using GRIbsCbs.CalculadoraIbsCbs;
using Infra.PropertyChanged;
using Infra.Type;
using Newtonsoft.Json;
using Presentation.Infra.Lookup;
using GarraNo.Interfaces;
using WebserviceClients;
using WebserviceClients.Rest;
using TypeExtension = Infra.TypeExtension.StringExtension;
using NotaFiscalDeSaidaDTO = DataTransfer.DTO.NotaFiscalDeSaidaDTO;
using CodificacaoContabilDTO = DataTransfer.DTO.CodificacaoContabilDTO;
using LoteDTO = DataTransfer.DTO.NotaFiscalDeSaidaDTO.LoteDTO;

#pragma warning disable 67

namespace GarraNo.ViewModels
{
    /// <summary>
    /// ViewModel da tela de cadastro de item de nota fiscal de saída
    /// </summary>
    [Observable]
    public class ItemDeNotaFiscalDeSaidaViewModel : VmBase
    {
        #region Campos

        // Referência à view
        private readonly IItemDeNotaFiscalDeSaidaView view;

        // Coleções de lookup
        private readonly ExtendedBindingList<LookupItem> contratosDeVendaDeGraos = new ExtendedBindingList<LookupItem>();
        private readonly ExtendedBindingList<LookupItem> unidadesDeMedida = new ExtendedBindingList<LookupItem>();
        private readonly ExtendedBindingList<LocalDeArmazenagemDTO> locaisDeArmazenagem = new ExtendedBindingList<LocalDeArmazenagemDTO>();
        private readonly ExtendedBindingList<LookupItem> itensDeEstoque = new ExtendedBindingList<LookupItem>();
        private readonly ExtendedBindingList<LookupItem> contratosDeServicos = new ExtendedBindingList<LookupItem>();

        private readonly InscricaoEstadualDTO inscricaoEstadual;

        // DTOs
        private ItemDeEstoqueDTO itemDeEstoque;
        private UnidadeDeMedidaDTO unidadeDeMedida;
        private List<TabelaDeClassificacaoDeGraosDTO> tabelasDeClassificacao;
        private ContaContabilDTO contaCredito;
        private CentroDeCustoDTO centroDeCustoCredito;
        private UnidadeDeNegocioDTO unidadeDeNegocioCredito;
        private ContaContabilDTO contaDebito;
        private CentroDeCustoDTO centroDeCustoDebito;
        private UnidadeDeNegocioDTO unidadeDeNegocioDebito;
        private ImoveisRuraisDTO.Item imovelRural;

        // Proxys
        private DataTransfer.Proxy.ContratoDeVendaDeGraosProxy contratoDeVenda;

        #endregion

        /// <summary>
        /// Construtor
        /// </summary>
        public ItemDeNotaFiscalDeSaidaViewModel(IItemDeNotaFiscalDeSaidaView view, NotaFiscalDeSaidaDTO.ItemDTO item, NotaFiscalDeSaidaDTO nota, InscricaoEstadualDTO inscricaoEstadual, bool modoConsulta)
        {
            this.view = view;
            this.inscricaoEstadual = inscricaoEstadual;

            Item = item;
            Nota = nota;
            IsModoConsulta = modoConsulta;

            // The crop field rows are built from the item so the grid matches
            // Item.LavourasDeOrigem index by index.
            carregaLavourasDeOrigem();
        }

        #region Ações

        /// <summary>
        /// Inclui uma nova unidade de medida
        /// </summary>
        public void IncluiUnidadeDeMedida()
        {
            try
            {
                UnidadeDeMedidaDTO unidade = new UnidadeDeMedidaDTO();
                unidade.Abreviatura = Item.AbreviaturaDaUnidadeDeMedida;
                unidade.UnidadeBasica = Item.ItemDeEstoque.IdUnidadeDeMedida > 0 ? Cache.UnidadeDeMedidaCache.Consulta(Item.ItemDeEstoque.IdUnidadeDeMedida) : null;

                if (!view.ApresentaUnidadeDeMedida(unidade))
                {
                    return;
                }
              
                Cache.UnidadeDeMedidaCache.Adiciona(unidade);
                UnidadesDeMedida.AddItem(new LookupItem(unidade.Id, unidade.Abreviatura));
                IdUnidadeDeMedida = unidade.Id;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Inclui um novo item de estoque
        /// </summary>
        public void IncluiItemDeEstoque()
        {
            try
            {
                view.showWaitCursor();

                ItemDeEstoqueDTO item = new ItemDeEstoqueDTO
                {
                    Ativo = true,
                    ExigeRequisicao = true,
                    Codigo = Item.ItemDeEstoque.Referencia,
                    Nome = Item.Especificacoes
                };

                if (!view.ApresentaItemDeEstoque(item))
                {
                    return;
                }

                Cache.ItemDeEstoqueCache.Adiciona(item);
                ItensDeEstoque.AddItem(new LookupItem(item.Id, item.Nome));
                IdItemDeEstoque = item.Id;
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
        /// Desvincula o local de armazenagem
        /// </summary>
        public void DesvinculaLocalDeArmazenagem()
        {
            IdLocalDeArmazenagem = 0;
        }

        /// <summary>
        /// Desvincula o contrato de vendas de grãos
        /// </summary>
        public void DesvinculaContratoDeVendaDeGraos()
        {
            IdContratoDeVendaDeGraos = null;
        }

        /// <summary>
        /// Aplica as alterações no item da nota fiscal
        /// </summary>
        public void AplicaAlteracoes()
        {
            try
            {
                valida();

                // The contract balance is widened by the quantity this item already had, so
                // re-editing an item does not count its own quantity twice. Example: balance 100,
                // original 40, new 150 exceeds 140 and triggers the question. Users without
                // permission 988 are refused; only those holding it are asked.
                if (ContratoDeVenda != null &&
                    Item.Quantidade > (decimal)ContratoDeVenda.SaldoAEntregar + Item.QuantidadeOriginal)
                {
                    if (!IsPermitidoUltrapassarQuantidadeDoContratoDeVenda)
                    {
                        throw new Exception("A quantidade do contrato de venda foi ultrapassada!");
                    }

                    if (!view.Confirma("A quantidade do contrato de venda foi ultrapassada. Continuar?"))
                    {
                        return;
                    }
                }

                view.Fecha(true);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona o CFOP de saída
        /// </summary>
        public void SelecionaCfopSaida()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList lista = new ExtendedSelectableList();

                foreach (CfopDTO cfop in CacheLocal.Cfops)
                {
                    SelectableItem item = new SelectableItem { Caption = $"{cfop.Id} - {cfop.Nome}", Objeto = cfop };
                    lista.AddItem(item);
                }

                SelectableItem escolha = view.SelecionaItem("Selecione o CFOP", null, lista);

                if (escolha == null)
                {
                    return;
                }

                CfopSaida = (escolha.Objeto as CfopDTO).Id;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona o código de situação tributária do ICMS
        /// </summary>
        public void SelecionaCstCsosn()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList geraOpcoesDeCst()
                {
                    ExtendedSelectableList opcoesCst = new ExtendedSelectableList();

                    foreach (CstIcmsVO situacao in CstIcmsVO.Situacoes())
                    {
                        SelectableItem item = new SelectableItem { Caption = situacao.Nome, Objeto = situacao };
                        opcoesCst.AddItem(item);
                    }
                    
                    return opcoesCst;
                }

                ExtendedSelectableList geraOpcoesDeCsosn()
                {
                    ExtendedSelectableList opcoesCsosn = new ExtendedSelectableList();

                    foreach (CsosnVO csosn in CsosnVO.Itens())
                    {
                        SelectableItem item = new SelectableItem { Caption = csosn.Nome, Objeto = csosn };
                        opcoesCsosn.AddItem(item);
                    }

                    return opcoesCsosn;
                }

                ExtendedSelectableList opcoes = IsCstIcmsVisivel ? geraOpcoesDeCst() : geraOpcoesDeCsosn();
                SelectableItem escolha = view.SelecionaItem("Selecione o código de situação tributária do ICMS", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                if (IsCstIcmsVisivel)
                {
                    CstIcms = (escolha.Objeto as CstIcmsVO).Codigo;
                }
                else
                {
                    Csosn = (escolha.Objeto as CsosnVO).Codigo;
                }
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona a modalidade de determinação da BC do ICMS
        /// </summary>
        public void SelecionaModalidadeBcIcms()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList opcoes = new ExtendedSelectableList();

                foreach (ModalidadeBcIcmsVO modalidade in ModalidadeBcIcmsVO.Modalidades())
                {
                    SelectableItem item = new SelectableItem { Caption = modalidade.Nome, Objeto = modalidade };
                    opcoes.AddItem(item);
                }

                SelectableItem escolha;

                escolha = view.SelecionaItem("Selecione a modalidade de determinação da base de cálculo do ICMS", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                ModalidadeBcIcms = (escolha.Objeto as ModalidadeBcIcmsVO).Codigo;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona a modalidade de determinação da BC do ICMS ST
        /// </summary>
        public void SelecionaModalidadeBcIcmsSt()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList opcoes = new ExtendedSelectableList();

                foreach (ModalidadeBcIcmsStVO modalidade in ModalidadeBcIcmsStVO.Modalidades())
                {
                    SelectableItem item = new SelectableItem { Caption = modalidade.Nome, Objeto = modalidade };
                    opcoes.AddItem(item);
                }

                SelectableItem escolha;

                escolha = view.SelecionaItem("Selecione a modalidade de determinação da base de cálculo do ICMS ST", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                ModalidadeBcIcmsSt = (escolha.Objeto as ModalidadeBcIcmsStVO).Codigo;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona o motivo da desoneração do ICMS
        /// </summary>
        public void SelecionaMotivoDesoneracaoIcms()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList opcoes = new ExtendedSelectableList();

                foreach (MotivoDesoneracaoIcmsVO motivo in MotivoDesoneracaoIcmsVO.Motivos())
                {
                    SelectableItem item = new SelectableItem { Caption = motivo.Nome, Objeto = motivo };
                    opcoes.AddItem(item);
                }

                SelectableItem escolha;

                escolha = view.SelecionaItem("Selecione o motivo da desoneração do ICMS", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                MotivoDesoneracaoIcms = (escolha.Objeto as MotivoDesoneracaoIcmsVO).Codigo;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona o código de situação tributária do PIS
        /// </summary>
        public void SelecionaCstPis()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList opcoes = new ExtendedSelectableList();

                foreach (CstPisVO situacao in CstPisVO.Situacoes())
                {
                    SelectableItem item = new SelectableItem { Caption = situacao.Nome, Objeto = situacao };
                    opcoes.AddItem(item);
                }

                SelectableItem escolha;

                escolha = view.SelecionaItem("Selecione o código de situação tributária do PIS", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                CstPis = (escolha.Objeto as CstPisVO).Codigo;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Seleciona o código de situação tributária da COFINS
        /// </summary>
        public void SelecionaCstCofins()
        {
            try
            {
                if (IsModoConsulta)
                {
                    return;
                }

                ExtendedSelectableList opcoes = new ExtendedSelectableList();

                foreach (CstCofinsVO situacao in CstCofinsVO.Situacoes())
                {
                    SelectableItem item = new SelectableItem { Caption = situacao.Nome, Objeto = situacao };
                    opcoes.AddItem(item);
                }

                SelectableItem escolha;

                escolha = view.SelecionaItem("Selecione o código de situação tributária da COFINS", null, opcoes);

                if (escolha == null)
                {
                    return;
                }

                CstCofins = (escolha.Objeto as CstCofinsVO).Codigo;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Inclui um romaneio de expedição
        /// </summary>
        public void IncluiClassificacao()
        {
            try
            {
                if (Item.IdUnidadeDeMedida == null)
                {
                    throw new Exception("Para esta operação, informe primeiro a unidade de medida!");
                }

                UnidadeDeMedidaDTO unidade = Cache.UnidadeDeMedidaCache.Consulta(Item.IdUnidadeDeMedida);

                if (unidade == null)
                {
                    throw new Exception("Unidade de medida não encontrada!");
                }

                if ((unidade.FatorDeConversaoParaKg ?? 0) == 0)
                {
                    throw new Exception("A unidade " + unidade.Abreviatura + " não possui fator de conversão para Kg!");
                }

                // The quantity is converted to kg and rounded to whole kg, because the
                // classification stores an int. Example: 30 units with a factor of 60 gives 1800.
                int quantidade = (int)Decimal.Round(Item.Quantidade * unidade.FatorDeConversaoParaKg.Value, 0);
                TabelaDeClassificacaoDeGraosDTO tabelaPadrao = TabelasDeClassificacao.FirstOrDefault();
                int? idFazenda = Login.GetPreferenciaAsInt("ClassificacoesDeProdutosIdFazenda");
                Domain.entity.Fazenda fazenda = CacheLocal.Fazendas.FirstOrDefault(f => f.Id == idFazenda);
                CulturaDTO cultura = CacheLocal.Culturas.FirstOrDefault(c => c.Id == ItemDeEstoque.IdCultura.Value);

                ClassificacaoDeProdutoDTO classificacao = new ClassificacaoDeProdutoDTO
                {
                    DataEHora = DateTime.Now,
                    IdCultura = ItemDeEstoque.IdCultura.Value,
                    IdFazenda = idFazenda,
                    IdTabela = tabelaPadrao.Id,
                    NomeDaCultura = cultura?.Nome,
                    NomeDaFazenda = fazenda?.Nome,
                    NomeDaTabela = tabelaPadrao.Nome,
                    QuantidadeBase = quantidade,
                    Tipo = "Expedição",
                    IdPesagem = Nota.IdPesagem,
                    NumeroDoTicket = Nota.NumeroDoTicketDePesagem,
                    PlacaDoVeiculo = Nota.PlacaDoVeiculo,
                    PrefixoDaBalanca = Nota.PrefixoDaBalanca,
                    Itens = new List<ClassificacaoDeProdutoDTO.Item>(),
                    NotaFiscalDeSaida = new ClassificacaoDeProdutoDTO.NotaFiscalDeSaidaDTO
                    {
                        Id = Nota.Id,
                        NomeDoCliente = Nota.NomeDoCliente,
                        Numero = Nota.NumeroNotaFiscal,
                        Serie = Nota.SerieNotaFiscal,
                    },
                };

                foreach (TabelaDeClassificacaoDeGraosDTO.Variavel variavel in tabelaPadrao.Variaveis)
                {
                    ClassificacaoDeProdutoDTO.Item item = new ClassificacaoDeProdutoDTO.Item
                    {
                        IdVariavel = variavel.Id,
                        PercentagemDesconto = 0,
                        QuantidadeBase = (int)classificacao.QuantidadeBase,
                        NomeDaVariavel = variavel.Nome,
                    };

                    classificacao.Itens.Add(item);
                }

                if (!view.EditaRomaneio(classificacao, false))
                {
                    return;
                }

                Item.ClassificacaoDoProduto = classificacao;
                IdRomaneio = classificacao.Id;

                if (IsDeduzirDescontosDeClassificacao)
                {
                    var quantidadeLiquida = classificacao.QuantidadeLiquida.GetValueOrDefault();
                    decimal quantidadeEmKg = (decimal)quantidadeLiquida;
                    // The net kg from the classification is converted back to the item unit at 3
                    // decimals. Example: 1795 / 60 = 29.917. Setting Quantidade recalculates
                    // totals and taxes.
                    decimal quantidadeArredondada = decimal.Round(quantidadeEmKg / (unidade.FatorDeConversaoParaKg.Value), 3);
                    Quantidade = quantidadeArredondada;
                }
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
        /// Altera um romaneio de expedição
        /// </summary>
        public void AlteraClassificacao()
        {
            try
            {
                if (Item.IdRomaneio == null)
                {
                    return;
                }

                view.showWaitCursor();
                Item.ClassificacaoDoProduto = Services.Graos.ConsultaClassificacaoDeProduto(Login.SessionId, Item.IdRomaneio.Value);
                view.showDefaultCursor();

                if (Item.ClassificacaoDoProduto == null)
                {
                    throw new Exception("Classificação não encontrada!");
                }

                // Edits are made on a clone so that a cancelled dialog leaves the stored
                // classification untouched. Copia applies the changes only on confirm.
                ClassificacaoDeProdutoDTO classificacao = Item.ClassificacaoDoProduto.Clona();

                if (!view.EditaRomaneio(classificacao, IsModoConsulta))
                {
                    return;
                }

                ClassificacaoDeProdutoDTO.Copia(classificacao, Item.ClassificacaoDoProduto);
                IdRomaneio = Item.ClassificacaoDoProduto.Id;

                if (IsDeduzirDescontosDeClassificacao)
                {
                    var quantidadeLiquida = Item.ClassificacaoDoProduto.QuantidadeLiquida.GetValueOrDefault();
                    decimal quantidadeEmKg = (decimal)quantidadeLiquida;
                    // Here the kg factor comes from the unit chosen on the line.
                    decimal quantidadeArredondada = decimal.Round(quantidadeEmKg / UnidadeDeMedida.FatorDeConversaoParaKg.Value, 3);
                    Quantidade = quantidadeArredondada;
                }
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
        /// Vincula um romaneio de expedição
        /// </summary>
        public void VinculaClassificacao()
        {
            try
            {
                if (ItemDeEstoque == null || ItemDeEstoque.IdCultura == null)
                {
                    return;
                }
                
                view.showWaitCursor();
                ClassificacoesDeProdutosDTO classificacoes = Services.Graos.ListaClassificacoesDeExpedicaoDeProdutosSemVinculo(Login.SessionId, ItemDeEstoque.IdCultura.Value);
                classificacoes.Denormaliza();
                view.showDefaultCursor();

                ClassificacoesDeProdutosDTO.Item classificacao = view.SelecionaRomaneio(classificacoes);

                if (classificacao == null)
                {
                    return;
                }

                view.showWaitCursor();
                ClassificacaoDeProdutoDTO romaneio = Services.Graos.ConsultaClassificacaoDeProduto(Login.SessionId, classificacao.Id);
                view.showDefaultCursor();

                if (romaneio == null)
                {
                    throw new Exception("Romaneio não encontrado!");
                }

                IdRomaneio = romaneio.Id;

                if (IsDeduzirDescontosDeClassificacao)
                {
                    var quantidadeLiquida = romaneio.QuantidadeLiquida.GetValueOrDefault();
                    decimal quantidadeEmKg = (decimal)quantidadeLiquida;
                    decimal quantidadeArredondada = decimal.Round(quantidadeEmKg / UnidadeDeMedida.FatorDeConversaoParaKg.Value, 3);
                    Quantidade = quantidadeArredondada;
                }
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
        /// Desvincula um romaneio de expedição
        /// </summary>
        public void DesvinculaClassificacao()
        {
            try
            {
                if (Item.IdRomaneio == null)
                {
                    throw new Exception("Operação não disponível para itens ainda não vinculados a romaneios!");
                }

                IdRomaneio = null;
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
        /// Seleciona a conta contábil de crédito
        /// </summary>
        public void SelecionaContaCredito()
        {
            try
            {
                ContaContabilDTO conta = view.SelecionaContaContabil(false);

                if (conta == null)
                {
                    return;
                }

                IdContaCredito = conta.Id;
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
        /// Seleciona o centro de custo de crédito
        /// </summary>
        public void SelecionaCentroDeCustoCredito()
        {
            try
            {
                CentroDeCustoDTO centroDeCusto = view.SelecionaCentroDeCusto();

                if (centroDeCusto == null)
                {
                    return;
                }

                IdCentroDeCustoCredito = centroDeCusto.Id;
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
        /// Seleciona a unidade de negócio de crédito
        /// </summary>
        public void SelecionaUnidadeDeNegocioCredito()
        {
            try
            {
                UnidadeDeNegocioDTO unidadeDeNegocio = view.SelecionaUnidadeDeNegocio(Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas);

                if (unidadeDeNegocio == null)
                {
                    return;
                }

                IdUnidadeDeNegocioCredito = unidadeDeNegocio.Id;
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
        /// Seleciona a conta contábil de débito
        /// </summary>
        public void SelecionaContaDebito()
        {
            try
            {
                ContaContabilDTO conta = view.SelecionaContaContabil(false);

                if (conta == null)
                {
                    return;
                }

                IdContaDebito = conta.Id;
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
        /// Seleciona o centro de custo de débito
        /// </summary>
        public void SelecionaCentroDeCustoDebito()
        {
            try
            {
                CentroDeCustoDTO centroDeCusto = view.SelecionaCentroDeCusto();

                if (centroDeCusto == null)
                {
                    return;
                }

                IdCentroDeCustoDebito = centroDeCusto.Id;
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
        /// Seleciona a unidade de negócio de débito
        /// </summary>
        public void SelecionaUnidadeDeNegocioDebito()
        {
            try
            {
                UnidadeDeNegocioDTO unidadeDeNegocio = view.SelecionaUnidadeDeNegocio(Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas);

                if (unidadeDeNegocio == null)
                {
                    return;
                }

                IdUnidadeDeNegocioDebito = unidadeDeNegocio.Id;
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
        /// Seleciona o imóvel rural
        /// </summary>
        public void SelecionaImovelRural()
        {
            try
            {
                view.showWaitCursor();
                var imoveis = Services.Imobilizado.ListaImoveisHabilitadosParaLancamentos(Login.SessionId, Nota.IdEmpresa);
                var lookupFactory = new ExtendedSelectableListFactory();
                var list = lookupFactory.Create(imoveis.Itens, null);
                var selecao = view.SelecionaItem("Selecione o imóvel", list);

                if (selecao == null)
                {
                    return;
                }

                IdImovelRural = selecao.Id;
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
        /// Desvincula o imóvel rural
        /// </summary>
        public void DesvinculaImovelRural()
        {
            try
            {
                IdImovelRural = null;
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
        /// Recarrega a lista de itens de estoque
        /// </summary>
        public void AtualizaItensDeEstoque()
        {
            try
            {
                view.showWaitCursor();
                // Clearing the list makes the next ItensDeEstoque read rebuild it from the
                // reloaded cache.
                itensDeEstoque.ClearAll();
                Cache.ItemDeEstoqueCache.Carrega();
                ItensDeEstoque.ResetBindings();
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
        /// Adiciona a lavoura na lista de origens
        /// </summary>
        public void AdicionaLavoura()
        {
            try
            {
                if (Nota.IdEmpresa == 0)
                {
                    throw new Exception("Emitente não informado!");
                }

                if (Nota.IdAnoAgricola == null)
                {
                    throw new Exception("Ano agrícola não informado!");
                }

                if (ItemDeEstoque == null)
                {
                    throw new Exception("Item de estoque não informado!");
                }

                if (ItemDeEstoque.IdCultura == null)
                {
                    throw new Exception("Item de estoque não associado a cultura agrícola!");
                }

                view.showWaitCursor();
                List<DataTransfer.Proxy.LavouraProxy> lavouras = RestClient.Get<List<DataTransfer.Proxy.LavouraProxy>>("PlanejamentoAgricolaAPI/LavourasDoAnoECultura", Nota.IdAnoAgricola.Value, ItemDeEstoque.IdCultura.GetValueOrDefault());
                DataTransfer.Proxy.LavouraProxy lavoura = view.SelecionaLavoura(lavouras);

                if (lavoura == null)
                {
                    return;
                }

                if (Item.LavourasDeOrigem == null)
                {
                    Item.LavourasDeOrigem = new List<NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO>();
                }

                // The same crop field cannot be added twice.
                if (Item.LavourasDeOrigem.FirstOrDefault(l => l.IdLavoura == lavoura.Id) != null)
                {
                    throw new Exception("A lavoura já consta na lista!");
                }

                NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO lavouraDeOrigem = new NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO
                {
                    AreaPlantada = lavoura.Area,
                    CodigoDoTalhao = lavoura.CodigoDoTalhao,
                    IdItemDeNota = Item.Id,
                    IdLavoura = lavoura.Id,
                    NomeDaVariedade = lavoura.NomeDaVariedade,
                    Quantidade = Item.Quantidade * UnidadeDeMedida.FatorDeConversaoParaKg.GetValueOrDefault(1),
                };

                Item.LavourasDeOrigem.Add(lavouraDeOrigem);
                LavourasDeOrigem.AddItem(new LavouraDeOrigemVM(lavouraDeOrigem));
                notify("AlturaDoGridDeLavourasDeOrigem");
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
        /// Remove a lavoura da lista de origens
        /// </summary>
        /// <param name="indice">índice</param>
        public void RemoveLavoura(int indice)
        {
            // Both lists are removed at the same index, so they must stay in the same order.
            // AdicionaLavoura and carregaLavourasDeOrigem add to them in parallel.
            Item.LavourasDeOrigem.RemoveAt(indice);
            LavourasDeOrigem.RemoveAt(indice);
            notify("AlturaDoGridDeLavourasDeOrigem");
        }
        
        /// <summary>
        /// Seleciona o número do lote
        /// </summary>
        public void SelecionaLoteDeEstoque()
        {
            try
            {
                if (ItemDeEstoque == null)
                {
                    throw new Exception("Para esta operação, selecione primeiro o item de estoque!");
                }

                LoteDeEstoqueDTO lote = view.SelecionaLoteDeEstoque(ItemDeEstoque);

                if (lote == null)
                {
                    return;
                }

                Item.Lote = new LoteDTO
                {
                    DataDeValidade = lote.DataDeValidade,
                    Id = lote.Id,
                    Numero = lote.Numero,
                    TimeStamp = lote.TimeStamp,
                };

                notify("DescricaoDoLote");
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Edita o IPI
        /// </summary>
        public void AlteraIpi()
        {
            try
            {
                // The IPI base includes freight, insurance and other expenses minus the discount.
                // The suggested IPI value applies the rate to that base, rounded to cents with banker's
                // rounding. Example: 1000.00 at 5% gives 50.00, and a raw 0.125 would give 0.12.
                var baseCalculoIpi = Item.ValorTotal + Item.ValorFrete + Item.ValorOutrasDespesas + Item.ValorSeguro - Item.ValorDesconto;
                IpiDTO ipi = new IpiDTO
                {
                    AliquotaIpi = Item.AliquotaIpi,
                    CEnqIpi = Item.CEnqIpi,
                    CstIpi = Item.CstIpi,
                    BaseCalculoIpi = baseCalculoIpi,
                    ValorIpi = Decimal.Round(baseCalculoIpi * (Item.AliquotaIpi / 100), 2, MidpointRounding.ToEven),
                };

                if (!view.EditaIpi(ipi, false))
                {
                    return;
                }

                Item.AliquotaIpi = ipi.AliquotaIpi;
                Item.CEnqIpi = ipi.CEnqIpi;
                Item.CstIpi = ipi.CstIpi;
                Item.ValorIpi = ipi.ValorIpi;

                // The IPI value feeds additions and discounts, so those are recalculated before
                // the net value.
                ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
                ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
                notify("ValorIpi");
                notify("ValorLiquido");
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
        /// Edita o IBS e CBS
        /// </summary>
        public void AlteraIbsCbs()
        {
            try
            {
                ParametrosBaseDeCalculoIbsCbsDTO parametros = new ParametrosBaseDeCalculoIbsCbsDTO
                {
                    anoFatoGerador = (Nota.DataDaConfirmacaoDeEntrega ?? Nota.DataDeEmissao).Year,
                    cofins = Item.ValorCofins,
                    demaisImportancias = Item.ValorSeguro + Item.ValorOutrasDespesas,
                    encargos = 0,
                    frete = Item.ValorFrete,
                    icms = Item.ValorIcms,
                    impostoSeletivo = Item.IbsCbsIs?.Is?.ValorIs ?? 0,
                    iss = 0,
                    juros = 0,
                    multas = 0,
                    outrosTributos = 0,
                    pis = Item.ValorPis,
                    valorBem = Item.ValorTotal
                };

                // The base is obtained first from the remote calculator. On failure, the response
                // body is read as an error payload and its detail is shown.
                var retorno = CalculadoraIbsCbs.CalculadoraRestClient.Post("calculadora/base-calculo/cbs-ibs-mercadorias", JsonConvert.SerializeObject(parametros));

                if (!retorno.IsSucesso)
                {
                    var erro = JsonConvert.DeserializeObject<ErroCalculoDTO>(retorno.Dados);
                    throw new Exception("Erro ao calcular a base de cálculo do IBS/CBB:\n" + erro.detail);
                }

                var response = JsonConvert.DeserializeObject<ResultadoBaseDeCalculoDTO>(retorno.Dados);

                // The issuer's municipality IBGE code and state are required to build the rate
                // request, so each missing level is reported separately.
                if (inscricaoEstadual == null)
                {
                    throw new Exception("Inscrição estadual do emitente não encontrada!");
                }

                if (inscricaoEstadual.Endereco == null)
                {
                    throw new Exception("O endereço da inscrição estadual do emitente não foi informado!");
                }

                if (inscricaoEstadual.Endereco.Municipio == null)
                {
                    throw new Exception("O município da inscrição estadual do emitente não foi informado!");
                }

                if (inscricaoEstadual.Endereco.Municipio.CodigoIbge == null)
                {
                    throw new Exception("O código IBGE do município " + inscricaoEstadual.Endereco.Municipio.Nome + " não foi informado!");
                }

                // Monta a estrutura da requisição

                ParametrosCalculoDTO parametrosCalculoDto = new ParametrosCalculoDTO
                {
                    municipio = TypeExtension.ToInt(inscricaoEstadual.Endereco.Municipio.CodigoIbge),
                    dataHoraEmissao = string.Format("{0:yyyy-MM-dd'T'HH:mm:sszzz}", DateTime.Now),
                    uf = inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.Sigla,
                    id = Guid.NewGuid().ToString(),
                    versao = "1",
                    itens = new List<ParametrosCalculoDTO.ItemDTO>
                    {
                        new ParametrosCalculoDTO.ItemDTO
                        {
                            unidade = Item.AbreviaturaDaUnidadeDeMedida,
                            baseCalculo = response.baseCalculo,
                            quantidade = Item.Quantidade,
                            ncm = Item.ItemDeEstoque?.CodigoNcm,
                            numero = 1
                        }
                    }
                };

                // Solicita o cálculo ao usuário

                IbsCbsIsDTO dto = Item.IbsCbsIs?.Clona();

                // When the item has no taxes yet, an empty structure is edited, so cancelling
                // leaves the item unchanged.
                if (dto == null)
                {
                    dto = new IbsCbsIsDTO();
                    dto.IbsCbs = new IbsCbsIsDTO.IbsCbsDTO();
                }

                // The taxes are editable only while the NF-e has no status or was rejected, and
                // only for users with permission 1288. Otherwise the dialog opens read-only.
                bool isEdicaoPermitida = (Nota.SituacaoNFe == null || Nota.SituacaoNFe == "Rejeitada") && IsAlteracaoDeIbsCbsPermitida;

                if (!view.EditaIbsCbs(dto.IbsCbs, parametrosCalculoDto, !isEdicaoPermitida))
                {
                    return;
                }

                // Without an existing IBS/CBS group, the edited copy replaces the whole structure.
                // Otherwise values are copied in place so existing references see them.
                if (Item.IbsCbsIs?.IbsCbs == null)
                {
                    Item.IbsCbsIs = dto;
                }
                else
                {
                    IbsCbsIsDTO.Copia(dto, Item.IbsCbsIs);
                }

                notify("ValorIbsCbs");
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Lança o IS
        /// </summary>
        public void LancaIs()
        {
            try
            {
                // This method requires Item.IbsCbsIs to be set. Only its IS part may be missing.
                IbsCbsIsDTO.IsDTO dto = Item.IbsCbsIs.Is?.Clona();

                if (dto == null)
                {
                    dto = new IbsCbsIsDTO.IsDTO();
                    dto.SituacaoTributaria = new SituacaoTributariaDTO();
                }

                if (!view.EditaIS(dto))
                {
                    return;
                }

                if (Item.IbsCbsIs.Is == null)
                {
                    Item.IbsCbsIs.Is = dto;
                }
                else
                {
                    IbsCbsIsDTO.IsDTO.Copia(dto, Item.IbsCbsIs.Is);
                }

                // The IS is charged on top of the price, so it enters the net value.
                ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
                notify("ValorLiquido");
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Valida o item antes de inseri-lo na coleção
        /// </summary>
        private void valida()
        {
            StringBuilder erros = new StringBuilder();

            // Item de estoque

            bool itemNaoInformado = Item.ItemDeEstoque.Id == 0;

            if (IsItemDeEstoqueObrigatorio && itemNaoInformado)
            {
                erros.AppendLine("Item de estoque não informado!");
            }

            // Discriminação

            if (String.IsNullOrWhiteSpace(Especificacoes))
            {
                erros.AppendLine("Discriminação não informada!");
            }

            // Unidade de medida

            if (IdUnidadeDeMedida == null || IdUnidadeDeMedida == 0)
            {
                erros.AppendLine("Unidade de medida não informada!");
            }

            // Armazém

            if (Item.IdLocalDeArmazenagem != null && (Item.LavourasDeOrigem != null && Item.LavourasDeOrigem.Any()))
            {
                // Storage location and crop fields are mutually exclusive origins.
                erros.AppendLine("Informe apenas um tipo de origem (depósito/armazém ou lavoura)!");
            }

            if (IsLoteVisivel && Item.Lote == null)
            {
                erros.AppendLine("Lote não informado!");
            }

            // When origin comes from crop fields, their quantities must equal the note quantity in
            // kg exactly. Example: 10 units with a factor of 60 need fields summing to exactly
            // 600.
            if (Item.IdLocalDeArmazenagem == null && (Item.LavourasDeOrigem != null && Item.LavourasDeOrigem.Any()) && ItemDeEstoque != null)
            {
                UnidadeDeMedidaDTO unidade = Cache.UnidadeDeMedidaCache.Consulta(IdUnidadeDeMedida);
                decimal? totalEmKg = Item.Quantidade * unidade.FatorDeConversaoParaKg;
                decimal totalDasOrigens = Item.LavourasDeOrigem.Sum(l => l.Quantidade);

                if (totalDasOrigens != totalEmKg)
                {
                    erros.AppendLine($"Quantidade da(s) lavoura(s) diferente da quantidade da nota!\nNota: {totalEmKg:#,##0.00} Kg\nLavoura(s): {totalDasOrigens:#,##0.00} Kg");
                }
            }

            // Erros

            if (erros.Length > 0)
            {
                throw new Exception(erros.ToString());
            }
        }

        /// <summary>
        /// Carrega as unidades de medida conforme o item de estoque
        /// </summary>
        private void carregaUnidadesDeMedida()
        {
            try
            {
                view.showWaitCursor();
                unidadesDeMedida.ClearAll();
                var unidades = Cache.UnidadeDeMedidaCache.UnidadesAtivasCompativeis(ItemDeEstoque);
                List<LookupItem> items = new List<LookupItem>();

                foreach (UnidadeDeMedidaDTO unidade in unidades)
                {
                    // Units whose invoice abbreviation differs are shown as "ABBR (NF-ABBR)".
                    string nomeFormatado = unidade.AbreviaturaNF == unidade.Abreviatura ? unidade.Abreviatura : $"{unidade.Abreviatura} ({unidade.AbreviaturaNF})";
                    LookupItem item = new LookupItem(unidade.Id, nomeFormatado);
                    items.Add(item);
                }

                unidadesDeMedida.Replace(items);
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
        /// Carrega os contratos de vendas de grãos conforme o item de estoque
        /// </summary>
        private void carregaContratosDeVendaDeGraos()
        {
            try
            {
                // Without a stock item there are no contracts to offer, so the list is only
                // cleared.
                if (Item.ItemDeEstoque.Id == 0)
                {
                    contratosDeVendaDeGraos.ClearAll();
                    return;
                }

                view.showWaitCursor();
                List<DataTransfer.Proxy.ContratoDeVendaDeGraosProxy> contratos = RestClient.Get<List<DataTransfer.Proxy.ContratoDeVendaDeGraosProxy>>("VendasAPI/ContratosComEntregaAutorizada", Item.ItemDeEstoque.Id, Nota.IdCliente, Nota.IdAnoAgricola);
                List<LookupItem> items = new LookupItemsFactory().Cria(contratos);
                contratosDeVendaDeGraos.Replace(items);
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
        /// Carrega os contratos de serviços
        /// </summary>
        private void carregaContratosDeServicos()
        {
            try
            {
                view.showWaitCursor();

                var contratos = CacheLocal.ContratosDeServicosAtivos
                   .Where(c => c.IdCliente == Nota.IdCliente);

                List<LookupItem> items = new LookupItemsFactory().Cria(contratos);
                contratosDeServicos.Replace(items);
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
        /// Carrega as lavouras de origem
        /// </summary>
        private void carregaLavourasDeOrigem()
        {
            try
            {
                LavourasDeOrigem.ClearAll();

                if (Item.LavourasDeOrigem == null)
                {
                    return;
                }

                foreach (NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO lavoura in Item.LavourasDeOrigem)
                {
                    LavourasDeOrigem.AddItem(new LavouraDeOrigemVM(lavoura));
                }
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

		/// <summary>
		/// Determina se as unidades de medida são compatíveis
		/// </summary>
		/// <param name="unidade1">unidade de medida</param>
		/// <param name="unidade2">unidade de medida</param>
		/// <returns>valor lógico</returns>
		private bool isUnidadesCompativeis(UnidadeDeMedidaDTO unidade1, UnidadeDeMedidaDTO unidade2)
		{
			if (unidade1 == null || unidade2 == null)
			{
				return false;
			}

			// Two units that both lack a base unit count as incompatible, even when they are the
			// same unit.
			if (unidade1.IdUnidadeBasica == null && unidade2.IdUnidadeBasica == null)
			{
				return false;
			}

			// A zero multiple is rejected because the quantity conversion divides by the new
			// unit's multiple.
			if (unidade1.Multiplo == decimal.Zero || unidade2.Multiplo == decimal.Zero)
			{
				return false;
			}

			// Units are compatible when one is the base of the other or both share the same base
			// unit.
			if (unidade1.IdUnidadeBasica == unidade2.Id ||
				unidade2.IdUnidadeBasica == unidade1.Id ||
				unidade1.IdUnidadeBasica == unidade2.IdUnidadeBasica)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// Calcula o IBS e CBS com base no item da nota de acordo com as regras parametrizadas
        /// </summary>
        private void calculaIbsCbs()
        {
            try
            {
                if (!IsIbsCbsHabilitado)
                {
                    return;
                }

                if (!inscricaoEstadual.IsEmissaoDeNFeHabilitada)
                {
                    return;
                }

                // When a regular-regime group already exists, only its base and closing totals are
                // recomputed, so rates edited by the user are kept. Otherwise the whole tax set is
                // generated again below.
                if (Item.IbsCbsIs?.IbsCbs?.IbsCbsRegimeGeral != null)
                {
                    Item.IbsCbsIs.IbsCbs.IbsCbsRegimeGeral.ValorBcIbsCbs = IbsCbsHelper.CalculaBaseDeCalculo(Item.ParametrosBaseDeCalculoIbsCbs);
                    IbsCbsHelper.CalculaFechamento(Item.IbsCbsIs.IbsCbs.IbsCbsRegimeGeral);
                    notify("ValorIbsCbs");

                    return;
                }

                InscricaoEstadualDTO.MunicipioDTO municipio = inscricaoEstadual.Endereco.Municipio;
                InscricaoEstadualDTO.UnidadeDaFederacaoDTO uf = municipio.UnidadeDaFederacao;
                // The stock item is read from the cache to pick up its tax data for generation.
                ItemDeEstoqueDTO itemDeEstoque = Cache.ItemDeEstoqueCache.Consulta(Item.ItemDeEstoque.Id);

                view.showWaitCursor();
                Item.IbsCbsIs = IbsCbsHelper.GeraTributos(Item.ParametrosBaseDeCalculoIbsCbs, municipio.CodigoIbge, uf.Sigla, Item.Quantidade, Item.AbreviaturaDaUnidadeDeMedida, Nota.NaturezaDeOperacao, itemDeEstoque);
                view.showWaitCursor();
                notify("ValorIbsCbs");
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

        #endregion

        #region Propriedades

        /// <summary>
        /// Obtém ou define se a view está em modo de consulta
        /// </summary>
        public bool IsModoConsulta { get; set; }

        #region Regras

        /// <summary>
        /// Obtém o valor lógico que indica se a nota é de saída
        /// </summary>
        public bool IsSaida => Nota.TipoDeNotaFiscal == TipoDeNotaFiscalVO.Saida.Id;

        /// <summary>
        /// Obtém o valor lógico que indica se a nota é de entrada
        /// </summary>
        public bool IsEntrada => Nota.TipoDeNotaFiscal == TipoDeNotaFiscalVO.Entrada.Id;

        /// <summary>
        /// Obtém o valor lógico que indica se é a vertical agrícola
        /// </summary>
        public bool IsVerticalAgricola => Cache.ParametroDeSistemaCache.IsVerticalAgricola;

        /// <summary>
        /// Obtém o valor lógico que indica se é a vertical serviços
        /// </summary>
        public bool IsVerticalServicos => Cache.ParametroDeSistemaCache.IsVerticalServicos;

        /// <summary>
        /// Obtém o valor lógico que indica se a natureza de operação é contabilizável
        /// </summary>
        public bool IsContabilizavel => NaturezaDaOperacao != null && NaturezaDaOperacao.IsContabilizavel;

        /// <summary>
        /// Obtém o valor lógico que indica se o IRPF está ativado
        /// </summary>
        public bool IsIrpfAtivado => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IRPF_ATIVADO");

        /// <summary>
        /// Obtém o valor que determina se o item de estoque é obrigatório conforme o tipo de ambiente
        /// </summary>
        public bool IsItemDeEstoqueObrigatorio => IsVerticalAgricola ? true : Item.IdLocalDeArmazenagem != null;

        /// <summary>
        /// Obtém o valor que indica se a nota está autorizada
        /// </summary>
        public bool IsNotaAutorizada => Nota.SituacaoNFe == "Autorizada";

        /// <summary>
        /// Obtém o valor que indica se a nota está faturada
        /// </summary>
        public bool IsNotaFaturada => Nota.IdFatura != null;

        /// <summary>
        /// Obtém o valor lógico que indica se a inclusão de itens de estoque está visível
        /// </summary>
        public bool IsInclusaoDeItemDeEstoqueVisivel => Login.PodeAcessar(146);

        /// <summary>
        /// Obtém o valor lógico que indica se o contrato de vendas de grãos está visível
        /// </summary>
        public bool IsContratoDeVendaDeGraosVisivel => Item.ItemDeEstoque.Id <= 0 ? false : Item.ItemDeEstoque.IdCultura != null;

        /// <summary>
        /// Obtém o valor que determina se os dados fiscais estão visíveis
        /// </summary>
        public bool IsDadosFiscaisVisiveis => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("HABILITA_DADOS_FISCAIS_NA_NF_SAIDA");

        /// <summary>
        /// Obtém o valor que determina se o campo do lote está visível
        /// </summary>
        public bool IsLoteVisivel => Item.ItemDeEstoque.IsControlarEstoquePorLote;

        /// <summary>
        /// Obtém o valor que determina se o contrato de serviços está visível
        /// </summary>
        public bool IsContratoDeServicosVisivel => IsVerticalServicos;

        /// <summary>
        /// Obtém o valor que determina se a classificação está visível
        /// </summary>
        public bool IsRomaneioVisivel => ItemDeEstoque != null && ItemDeEstoque.Tipo == TipoDeEstoqueVO.ProdutoAgricola;

		/// <summary>
		/// Obtém o valor lógico que indica se a conta de crédito está visível
		/// </summary>
		public bool IsContaCreditoVisivel => IsContabilizavel && IsSaida;

        /// <summary>
        /// Obtém o valor lógico que determina se a caixa de seleção do centro de custo de crédito está visível
        /// </summary>
        public bool IsCentroDeCustoCreditoVisivel => IsContabilizavel && IsSaida && ContaCredito != null && ContaCredito.ExigeCentroDeCustos;

        /// <summary>
        /// Obtém o valor lógico que determina se a caixa de seleção da unidade de negócio de crédito está visível
        /// </summary>
        public bool IsUnidadeDeNegocioCreditoVisivel => IsContabilizavel && IsSaida && ContaCredito != null && !ContaCredito.ExigeCentroDeCustos && ContaCredito.ExigeUnidadeDeNegocios;

        /// <summary>
        /// Obtém o valor lógico que indica se a conta de débito está visível
        /// </summary>
        public bool IsContaDebitoVisivel => IsContabilizavel && IsEntrada;

        /// <summary>
        /// Obtém o valor lógico que determina se a caixa de seleção do centro de custo de débito está visível
        /// </summary>
        public bool IsCentroDeCustoDebitoVisivel => IsContabilizavel && IsEntrada && ContaDebito != null && ContaDebito.ExigeCentroDeCustos;

        /// <summary>
        /// Obtém o valor lógico que determina se a caixa de seleção da unidade de negócio de débito está visível
        /// </summary>
        public bool IsUnidadeDeNegocioDebitoVisivel => IsContabilizavel && IsEntrada && ContaDebito != null && !ContaDebito.ExigeCentroDeCustos && ContaDebito.ExigeUnidadeDeNegocios;

        /// <summary>
        /// Obtém o valor lógico que determina se o imóvel está visível
        /// </summary>
        public bool IsImovelRuralVisivel => IsContabilizavel && IsIrpfAtivado;

        /// <summary>
        /// Obtém o valor lógico que determina se o campo especificação está habilitado
        /// </summary>
        public bool IsEspecificacaoHabilitada => !IsNotaAutorizada && !IsNotaFaturada;

        /// <summary>
        /// Obtém o valor lógico que determina se o campo unidade de medida está habilitado
        /// </summary>
        public bool IsUnidadeDeMedidaHabilitada => !IsNotaAutorizada && !IsNotaFaturada;

        /// <summary>
        /// Obtém o valor lógico que determina se os valores estão habilitados
        /// </summary>
        public bool IsValoresHabilitados => !IsNotaAutorizada && !IsNotaFaturada;

        /// <summary>
        /// Obtém o valor lógico que determina se os dados fiscais estão habilitados
        /// </summary>
        public bool IsDadosFiscaisHabilitados => !IsNotaAutorizada && !IsNotaFaturada;

        /// <summary>
        /// Obtém o valor lógico que indica se deve classificar os itens da nota de saída pelo CFOP
        /// </summary>
        public bool IsClassificarPeloCfop => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("CLASSIFICAR_NFS_SAIDA_USANDO_CFOP");

        /// <summary>
        /// Obtém o valor que determina se a contabilização está visível
        /// </summary>
        public bool IsContabilizacaoVisivel => IsContabilizavel || IsContratoDeVendaDeGraosVisivel || IsContratoDeServicosVisivel;

        /// <summary>
        /// Obtém o valor lógico que indica se o usuário pode ultrapassar a quantidade do contrato de venda
        /// </summary>
        public bool IsPermitidoUltrapassarQuantidadeDoContratoDeVenda => Login.PodeAcessar(988);

        /// <summary>
        /// Obtém a lista de UFs onde a campo de código de benefício fiscal de UF deve ser exibido
        /// </summary>
        public List<string> EstadosQueExigemCodigoBeneficioFiscal => new List<string> { "PR", "RJ", "RS" };

        /// <summary>
        /// Obtém o valor que indica se o campo de código de benefício fiscal de UF está visível
        /// </summary>
        public bool IsCodigoBeneficioFiscalUFVisivel
        {
            get
            {
                if (inscricaoEstadual != null &&
                    inscricaoEstadual.Endereco != null &&
                    inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.Sigla != null)
                {
                    // The state abbreviation is compared in upper case against the list.
                    return EstadosQueExigemCodigoBeneficioFiscal.Contains(inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.Sigla.ToUpper());
                }
                return false;
            }
        }
        
        /// <summary>
        /// Obtém o valor que determina se a isenção de retenções de PIS/COFINS/CSLL está visível
        /// </summary>
        public bool IsIsentoDeRetencoesVisivel => Nota.Tipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscal && Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("VENDAS_COM_ISENCAO_DE_RETENCOES");
        
        /// <summary>
        /// Obtém o valor que determina se o CST do ICMS está visível
        /// </summary>
        public bool IsCstIcmsVisivel => Empresa.CodigoRegimeTributario == RegimeTributarioVO.RegimeNormal.Codigo || Empresa.CodigoRegimeTributario == RegimeTributarioVO.SimplesNacionalComExcecao.Codigo;

        /// <summary>
        /// Obtém o valor que determina se o CSOSN está visível
        /// </summary>
        public bool IsCsosnVisivel => Empresa.CodigoRegimeTributario == RegimeTributarioVO.SimplesNacional.Codigo;

        /// <summary>
        /// Obtém o valor que determina se o controle despesístico das lavouras de origem está visível
        /// </summary>
        public bool IsLavourasVisiveis => IsVerticalAgricola && ItemDeEstoque?.IdCultura != null && IdLocalDeArmazenagem == 0;
        
        /// <summary>
        /// Obtém o valor que determina se o campo da conta de crédito está habilitado
        /// </summary>
        public bool IsContaCreditoHabilitada => IsContabilizavel && NaturezaDaOperacao?.ObtemRegraDeContabilizacao(Item.ItemDeEstoque?.Id, Item.ItemDeEstoque?.IdGrupo) == null;

        /// <summary>
        /// Obtém o valor que determina se o campo da conta de débito está habilitado
        /// </summary>
        public bool IsContaDebitoHabilitada => IsContabilizavel && NaturezaDaOperacao?.ObtemRegraDeContabilizacao(Item.ItemDeEstoque?.Id, Item.ItemDeEstoque?.IdGrupo) == null;
        
        /// <summary>
        /// Obtém o valor que determina a altura do grid das lavouras de origem
        /// </summary>
        public int AlturaDoGridDeLavourasDeOrigem => ((Item.LavourasDeOrigem != null ? Item.LavourasDeOrigem.Count : 0) * 18) + 1;

        /// <summary>
        /// Obtém o valor que determina se o IS está habilitado
        /// </summary>
        public bool IsIsHabilitado => IsIbsCbsHabilitado && (Item.ItemDeEstoque?.IsIncideIS ?? false);

        /// <summary>
        /// Obtém o valor que determina se o IBS/CBS está habilitado no app
        /// </summary>
        public bool IsIbsCbsHabilitado => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IBS_CBS_HABILITADO_NFE");

        /// <summary>
        /// Obtém o valor que determina se a alteração de IBS/CBS está habilitada
        /// </summary>
        public bool IsAlteracaoDeIbsCbsPermitida => Login.PodeAcessar(1288);

        /// <summary>
        /// Obtém o valor que determina se a percentagem de diferimento do ICMS está visível
        /// </summary>
        public bool IsPercDiferimentoIcmsVisivel => !String.IsNullOrWhiteSpace(Item.CstIcms) && Item.CstIcms == CstIcmsVO.Diferimento51.Codigo;

        #endregion

        #region Coleções de lookup

        /// <summary>
        /// Obtém os contratos de vendas de grãos
        /// </summary>
        public ExtendedBindingList<LookupItem> ContratosDeVendaDeGraos
        {
            get
            {
                // An empty list counts as "not loaded", so a query that returns nothing is
                // repeated on every read.
                if (contratosDeVendaDeGraos.Any())
                {
                    return contratosDeVendaDeGraos;
                }

                carregaContratosDeVendaDeGraos();

                return contratosDeVendaDeGraos;
            }
        }
        
        /// <summary>
        /// Obtém os itens de estoque ativos
        /// </summary>
        public ExtendedBindingList<LookupItem> ItensDeEstoque
        {
            get
            {
                if (itensDeEstoque.Any())
                {
                    return itensDeEstoque;
                }

                List<LookupItem> items = new LookupItemsFactory().Cria(Cache.ItemDeEstoqueCache.ItensAtivos);
                itensDeEstoque.Replace(items);

                return itensDeEstoque;
            }
        }
        
        /// <summary>
        /// Obtém as unidades de medida de acordo com o item de estoque
        /// </summary>
        public ExtendedBindingList<LookupItem> UnidadesDeMedida
        {
            get
            {
                if (unidadesDeMedida.Any())
                {
                    return unidadesDeMedida;
                }

                carregaUnidadesDeMedida();

                return unidadesDeMedida;
            }
        }

        /// <summary>
        /// Obtém os locais de armazenagem permitidos
        /// </summary>
        public ExtendedBindingList<LocalDeArmazenagemDTO> LocaisDeArmazenagem
        {
            get
            {
                if (locaisDeArmazenagem.Any())
                {
                    return locaisDeArmazenagem;
                }

                locaisDeArmazenagem.Replace(Cache.LocalDeArmazenagemCache.LocaisPermitidos.OrderBy(l => l.Nome).ToList());

                return locaisDeArmazenagem;
            }
        }

        /// <summary>
        /// Obtém os contratos de serviços
        /// </summary>
        public ExtendedBindingList<LookupItem> ContratosDeServicos
        {
            get
            {
                if (contratosDeServicos.Any())
                {
                    return contratosDeServicos;
                }

                carregaContratosDeServicos();

                return contratosDeServicos;
            }
        }

		#endregion

		#region Coleções

		/// <summary>
		/// Obtém a lista de lavouras de origem
		/// </summary>
		public ExtendedBindingList<LavouraDeOrigemVM> LavourasDeOrigem { get; } = new ExtendedBindingList<LavouraDeOrigemVM>();

        /// <summary>
        /// Obtém as situações tributárias do ICMS
        /// </summary>
        public List<CstIcmsVO> SituacoesTributarias => CstIcmsVO.Situacoes();

        /// <summary>
        /// Obtém as modalidades de BC do ICMS
        /// </summary>
        public List<ModalidadeBcIcmsVO> ModalidadesBcIcms => ModalidadeBcIcmsVO.Modalidades();

        /// <summary>
        /// Obtém as tabelas de classificação de acordo com a cultura do item
        /// </summary>
        public List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacao
        {
            get
            {
                try
                {
                    // The tables are cached until the stock item changes. A null result is not
                    // cached, so it is queried again.
                    if (tabelasDeClassificacao != null)
                    {
                        return tabelasDeClassificacao;
                    }

                    if (ItemDeEstoque == null || ItemDeEstoque.IdCultura == null)
                    {
                        return null;
                    }

                    view.showWaitCursor();

                    tabelasDeClassificacao = CacheLocal.TabelasDeClassificacaoDeGraos
                        .Where(t => t.IdCultura == ItemDeEstoque.IdCultura && t.Ativa)
                        .OrderBy(t => t.Id)
                        .ToList();

                    return tabelasDeClassificacao;
                }
                catch (Exception ex)
                {
                    view.showMessage(ex);
                    return null;
                }
                finally
                {
                    view.showDefaultCursor();
                }
            }
        }

		#endregion

		#region DTOs

		/// <summary>
		/// Obtém ou define a nota fiscal
		/// </summary>
		public NotaFiscalDeSaidaDTO Nota { get; set; }

		/// <summary>
		/// Obtém ou define o item da nota
		/// </summary>
		public NotaFiscalDeSaidaDTO.ItemDTO Item { get; set; }

		#endregion

		#region Campos forwarding

		/// <summary>
		/// Obtém o ID do item de estoque
		/// </summary>
		public int? IdItemDeEstoque
		{
			get { return Item.ItemDeEstoque?.Id; }
			set
			{
				if (IdItemDeEstoque == value)
				{
					return;
				}

				// The cached item and classification tables are dropped first, so the reads of
				// ItemDeEstoque below load the newly chosen item.
				itemDeEstoque = null;
                tabelasDeClassificacao = null;
				// A null id is stored as 0, which valida treats as "item not informed".
				Item.ItemDeEstoque.Id = value ?? 0;
				Item.ItemDeEstoque.Nome = ItemDeEstoque?.Nome;
				Item.ItemDeEstoque.CodigoNcm = ItemDeEstoque?.CodigoNcm;
				Item.ItemDeEstoque.OrigemMercadoria = ItemDeEstoque?.OrigemMercadoria;
				Item.ItemDeEstoque.IdCultura = ItemDeEstoque?.IdCultura;
				Item.ItemDeEstoque.Referencia = ItemDeEstoque?.Codigo;
                Item.ItemDeEstoque.IdContaDeEstoque = ItemDeEstoque?.Grupo?.IdContaContabil;
                Item.ItemDeEstoque.IdGrupo = ItemDeEstoque?.IdGrupo ?? 0;
				Item.ItemDeEstoque.IsControlarEstoquePorLote = ItemDeEstoque != null && ItemDeEstoque.ControlarEstoquePorLote;
				Item.ItemDeEstoque.AliquotaIcmsAdRem = ItemDeEstoque?.InfoCombustivel?.AliquotaIcmsAdRem ?? 0;
				Item.ItemDeEstoque.CodigoAnp = ItemDeEstoque?.InfoCombustivel?.CodigoAnp;
				Item.ItemDeEstoque.NomeAnp = ItemDeEstoque?.InfoCombustivel?.NomeAnp;
				Item.ItemDeEstoque.IsIncideIS = ItemDeEstoque?.IsIncideIS ?? false;
				// The contract and the lot belong to the previous item, so they are reset whenever
				// the item changes.
				Item.IdContratoDeVendaDeGraos = null;
                Item.DescricaoDoContratoDeVendaDeGraos = null;
                Item.Lote = null;

				// The description is filled from the item only when it is still empty and the note
				// is neither authorized nor invoiced.
				if (!IsNotaAutorizada && !IsNotaFaturada && String.IsNullOrEmpty(Item.Especificacoes) && ItemDeEstoque != null)
				{
					Especificacoes = ItemDeEstoque.Nome;
				}

				// Because of the grouping, an id of 0 takes the item's default unit even on an
				// authorized or invoiced note. A null id takes it only on an editable note.
				if ((!IsNotaAutorizada &&
					!IsNotaFaturada &&
					Item.IdUnidadeDeMedida == null) || Item.IdUnidadeDeMedida == 0)
				{
					if (ItemDeEstoque != null)
					{
						IdUnidadeDeMedida = ItemDeEstoque.IdUnidade;
					}
				}

                // A matching accounting rule of the operation nature sets the credit account for
                // outgoing notes and the debit account for incoming ones.
                if (IsContabilizavel)
                {
                    var registroDeContabilizacao = Nota.NaturezaDeOperacao.ObtemRegraDeContabilizacao(Item.ItemDeEstoque.Id, Item.ItemDeEstoque.IdGrupo);

					if (registroDeContabilizacao != null)
					{
                        if (IsSaida)
                            IdContaCredito = registroDeContabilizacao.ContaCreditoDoValorDaOperacao.Id;
                        else
                            IdContaDebito = registroDeContabilizacao.ContaDebitoDoValorDaOperacao.Id;
                    }
                }

                notify("NomeDoItemDeEstoque");
				notify("DescricaoDoContratoDeVendaDeGraos");
				notify("IsContratoDeVendaDeGraosVisivel");
				notify("IsRomaneioVisivel");
				notify("IsLavourasVisiveis");
                notify("DescricaoDoLote");
                notify("IsContaCreditoHabilitada");
                notify("IsContaDebitoHabilitada");
                notify("IsIsHabilitado");

                carregaUnidadesDeMedida();
				carregaContratosDeVendaDeGraos();
				// The taxes are cleared before recalculation so that a new item gets a fully
				// regenerated tax set, not a recalculation of the previous item's group.
				Item.IbsCbsIs = null;
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém o nome do item de estoque
		/// </summary>
		public string NomeDoItemDeEstoque => Item.ItemDeEstoque?.Nome;

		/// <summary>
		/// Obtém ou define a especificação
		/// </summary>
		public string Especificacoes
		{
			get { return Item.Especificacoes; }
			set
			{
				if (String.Equals(Especificacoes, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.Especificacoes = value;
			}
		}

		/// <summary>
		/// Obtém ou define as informações adicionais
		/// </summary>
		public string InformacoesAdicionais
		{
			get { return Item.InformacoesAdicionais; }
			set
			{
				if (String.Equals(InformacoesAdicionais, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.InformacoesAdicionais = value;
			}
		}

		/// <summary>
		/// Obtém ou define o ID da unidade de medida
		/// </summary>
		public int? IdUnidadeDeMedida
		{
			get { return Item.IdUnidadeDeMedida; }
			set
			{
				if (IdUnidadeDeMedida == value)
				{
					return;
				}

				// The old unit is captured before the cached field is cleared, because
				// UnidadeDeMedida reloads from Item.IdUnidadeDeMedida on the next read.
				UnidadeDeMedidaDTO antigaUnidade = UnidadeDeMedida;
				unidadeDeMedida = null;
				Item.IdUnidadeDeMedida = value;
				// The stored abbreviation joins the two abbreviations with " - ", while the
				// display property uses parentheses.
				Item.AbreviaturaDaUnidadeDeMedida = UnidadeDeMedida == null || UnidadeDeMedida.AbreviaturaNF == UnidadeDeMedida.Abreviatura ? UnidadeDeMedida?.Abreviatura : String.Concat(UnidadeDeMedida.Abreviatura, " - ", UnidadeDeMedida.AbreviaturaNF);
				Item.ItemDeEstoque.IdUnidadeDeMedida = ItemDeEstoque?.IdUnidade ?? 0;

				if (isUnidadesCompativeis(antigaUnidade, UnidadeDeMedida))
				{
					// When the old and new units are compatible, the quantity is rescaled by the
					// ratio of their multiples so the physical amount stays the same. Example: 2
					// units of multiple 60 changed to a unit of multiple 1 gives 2 * 60 / 1 = 120.
					// Item.Quantidade is assigned directly, so totals and taxes are not
					// recalculated by this step; only the unit price follows the new quantity.
					Item.Quantidade = Item.Quantidade * antigaUnidade.Multiplo / UnidadeDeMedida.Multiplo;
					ItemDeNotaFiscalDeSaidaBR.CalculaValorUnitario(Item);
				}

				notify("AbreviaturaDaUnidadeDeMedida");
				notify("Quantidade");
				notify("ValorUnitario");
			}
		}

        /// <summary>
		/// Obtém a descrição do lote
		/// </summary>
		public string DescricaoDoLote
        {
			get 
			{
				if (Item.Lote == null)
				{
					return null;
				}

				if (Item.Lote.DataDeValidade.HasValue)
				{
					return $"{Item.Lote.Numero} - Validade {Item.Lote.DataDeValidade:dd/MM/yy}";
				}

				return Item.Lote.Numero;
			}
        }

        /// <summary>
		/// Obtém a abreviatura da unidade de medida
		/// </summary>
		public string AbreviaturaDaUnidadeDeMedida
        {
			get
			{
				if (UnidadeDeMedida != null && UnidadeDeMedida.AbreviaturaNF != UnidadeDeMedida.Abreviatura)
				{
					return $"{UnidadeDeMedida.Abreviatura} ({UnidadeDeMedida.AbreviaturaNF})";
				}

				return UnidadeDeMedida?.Abreviatura;
			}
        }
        
        /// <summary>
        /// Obtém ou define a quantidade
        /// </summary>
        public decimal Quantidade
		{
			get { return Item.Quantidade; }
			set
			{
				if (Decimal.Equals(Quantidade, value))
				{
					return;
				}

				Item.Quantidade = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorTotal(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(Item);

				notify("ValorTotal");
				notify("ValorLiquido");
				notify("ValorBcIcms");
				notify("ValorBcIcmsSt");
				notify("ValorBcIcmsDesonerado");
				notify("ValorBcPis");
				notify("ValorBcPisSt");
				notify("ValorBcCofins");
				notify("ValorBcCofinsSt");
				notify("ValorIcms");
				notify("ValorIcmsSt");
				notify("ValorIcmsDesonerado");
				notify("ValorPis");
				notify("ValorPisSt");
				notify("ValorCofins");
				notify("ValorCofinsSt");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define o valor unitário
		/// </summary>
		public decimal ValorUnitario
		{
			get { return Item.ValorUnitario; }
			set
			{
				if (Decimal.Equals(ValorUnitario, value))
				{
					return;
				}

				Item.ValorUnitario = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorTotal(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(Item);

				notify("ValorTotal");
				notify("ValorLiquido");
				notify("ValorTotal");
				notify("ValorLiquido");
				notify("ValorBcIcms");
				notify("ValorBcIcmsSt");
				notify("ValorBcIcmsDesonerado");
				notify("ValorBcPis");
				notify("ValorBcPisSt");
				notify("ValorBcCofins");
				notify("ValorBcCofinsSt");
				notify("ValorIcms");
				notify("ValorIcmsSt");
				notify("ValorIcmsDesonerado");
				notify("ValorPis");
				notify("ValorPisSt");
				notify("ValorCofins");
				notify("ValorCofinsSt");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define o valor total
		/// </summary>
		public decimal ValorTotal
		{
			get { return Item.ValorTotal; }
			set
			{
				if (Decimal.Equals(ValorTotal, value))
				{
					return;
				}

				Item.ValorTotal = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorUnitario(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(Item);

				notify("ValorLiquido");
				notify("ValorUnitario");
				notify("ValorTotal");
				notify("ValorLiquido");
				notify("ValorBcIcms");
				notify("ValorBcIcmsSt");
				notify("ValorBcIcmsDesonerado");
				notify("ValorBcPis");
				notify("ValorBcPisSt");
				notify("ValorBcCofins");
				notify("ValorBcCofinsSt");
				notify("ValorIcms");
				notify("ValorIcmsSt");
				notify("ValorIcmsDesonerado");
				notify("ValorPis");
				notify("ValorPisSt");
				notify("ValorCofins");
				notify("ValorCofinsSt");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define o desconto do item
		/// </summary>
		public decimal ValorDesconto
		{
			get { return Item.ValorDesconto; }
			set
			{
				if (Decimal.Equals(ValorDesconto, value))
				{
					return;
				}

				Item.ValorDesconto = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				notify("ValorLiquido");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define o CFOP de saída
		/// </summary>
		public int? CfopSaida
		{
			get { return Item.CfopSaida; }
			set
			{
				if (CfopSaida == value)
				{
					return;
				}

				Item.CfopSaida = value;

				if (Item.CfopSaida == null)
				{
					return;
				}

				if (IsClassificarPeloCfop)
				{
					try
					{
						view.showDefaultCursor();
						// The credit account defaults to the last account used for this CFOP. A
						// result of null or 0 leaves the account unchanged.
						int? idContaDeReceita = Services.Vendas.ConsultaUltimaClassificacaoContabilDoCfop(Login.SessionId, Item.CfopSaida.Value);

						if (idContaDeReceita != null && idContaDeReceita != 0)
						{
							IdContaCredito = idContaDeReceita;
						}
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
			}
		}

		/// <summary>
		/// Obtém ou define o código de benefício fiscal de UF
		/// </summary>
		public string CodigoBeneficioFiscal
		{
			get { return Item.CodigoBeneficioFiscalUF; }
			set
			{
				if (String.Equals(CodigoBeneficioFiscal, value, StringComparison.Ordinal))
				{
					return;
				}

				// An empty code is stored as null.
				Item.CodigoBeneficioFiscalUF = String.IsNullOrEmpty(value) ? null : value;
			}
		}

		/// <summary>
		/// Obtém ou define o IPI
		/// </summary>
		public decimal ValorIpi
		{
			get { return Item.ValorIpi; }
			set
			{
				if (Decimal.Equals(ValorIpi, value))
				{
					return;
				}

				Item.ValorIpi = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				notify("ValorLiquido");
			}
		}

		/// <summary>
		/// Obtém ou define o frete
		/// </summary>
		public decimal ValorFrete
		{
			get { return Item.ValorFrete; }
			set
			{
				if (Decimal.Equals(ValorFrete, value))
				{
					return;
				}

				Item.ValorFrete = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				notify("ValorLiquido");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define o seguro
		/// </summary>
		public decimal ValorSeguro
		{
			get { return Item.ValorSeguro; }
			set
			{
				if (Decimal.Equals(ValorSeguro, value))
				{
					return;
				}

				Item.ValorSeguro = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				notify("ValorLiquido");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém ou define as outras despesas
		/// </summary>
		public decimal ValorOutrasDespesas
		{
			get { return Item.ValorOutrasDespesas; }
			set
			{
				if (Decimal.Equals(ValorOutrasDespesas, value))
				{
					return;
				}

				Item.ValorOutrasDespesas = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(Item);
				notify("ValorLiquido");
				calculaIbsCbs();
			}
		}

		/// <summary>
		/// Obtém o valor líquido
		/// </summary>
		public decimal ValorLiquido => Item.ValorLiquido;

		/// <summary>
		/// Obtém o nome do local de armazenagem
		/// </summary>
		public string NomeDoLocalDeArmazenagem => Item.NomeDoLocalDeArmazenagem;

		/// <summary>
		/// Obtém o nome da conta de crédito
		/// </summary>
		public string NomeDaContaCredito
		{
			get
			{
                if (Item.CodificacaoDoCredito != null && Item.CodificacaoDoCredito.IdContaContabil != 0)
                {
                    return $"{Item.CodificacaoDoCredito.Classificacao} - {Item.CodificacaoDoCredito.NomeDaContaContabil} ({Item.CodificacaoDoCredito.CodigoReduzido})";
                }

                return null;
            }
		}

        /// <summary>
		/// Obtém o nome do centro de custo de crédito
		/// </summary>
		public string NomeDoCentroDeCustoCredito => Item.CodificacaoDoCredito?.NomeDoCentroDeCusto;

        /// <summary>
		/// Obtém o nome da unidade de negócio de crédito
		/// </summary>
		public string NomeDaUnidadeDeNegocioCredito => Item.CodificacaoDoCredito?.NomeDaUnidadeDeNegocio;

        /// <summary>
		/// Obtém o nome da conta de débito
		/// </summary>
		public string NomeDaContaDebito
        {
            get
            {
                if (Item.CodificacaoDoDebito != null && Item.CodificacaoDoDebito.IdContaContabil != 0)
                {
                    return $"{Item.CodificacaoDoDebito.Classificacao} - {Item.CodificacaoDoDebito.NomeDaContaContabil} ({Item.CodificacaoDoDebito.CodigoReduzido})";
                }

                return null;
            }
        }

        /// <summary>
		/// Obtém o nome do centro de custo de débito
		/// </summary>
		public string NomeDoCentroDeCustoDebito => Item.CodificacaoDoDebito?.NomeDoCentroDeCusto;

        /// <summary>
		/// Obtém o nome da unidade de negócio de débito
		/// </summary>
		public string NomeDaUnidadeDeNegocioDebito => Item.CodificacaoDoDebito?.NomeDaUnidadeDeNegocio;

        /// <summary>
        /// Obtém a descrição do imóvel rural
        /// </summary>
        public string DescricaoDoImovelRural => ImovelRural != null ? $"{ImovelRural.Id} - {ImovelRural.Nome}" : null;

        /// <summary>
        /// Obtém a descrição do contrato de serviços
        /// </summary>
        public string DescricaoDoContratoDeServicos => Item.DescricaoDoContratoDeServicos;

        /// <summary>
        /// Obtém a descrição do contrato de vendas de grãos
        /// </summary>
        public string DescricaoDoContratoDeVendaDeGraos => Item.DescricaoDoContratoDeVendaDeGraos;

        /// <summary>
		/// Obtém ou define o ID da conta de crédito
		/// </summary>
		public int? IdContaCredito
		{
			get { return Item.CodificacaoDoCredito?.IdContaContabil; }
			set
			{
				if (IdContaCredito == value)
				{
					return;
				}

				contaCredito = null;

				if (Item.CodificacaoDoCredito == null)
				{
					Item.CodificacaoDoCredito = new CodificacaoContabilDTO();
				}

				// A null account id is stored as 0, which NomeDaContaCredito treats as no account.
				Item.CodificacaoDoCredito.IdContaContabil = value ?? 0;
				Item.CodificacaoDoCredito.CodigoReduzido = ContaCredito?.CodigoReduzido ?? 0;
				Item.CodificacaoDoCredito.Classificacao = ContaCredito?.Classificacao;
				Item.CodificacaoDoCredito.NomeDaContaContabil = ContaCredito?.Nome;

				// Cost center and business unit are cleared when the new account does not call for
				// them. A cost center takes precedence over a business unit.
				if (!IsCentroDeCustoCreditoVisivel)
				{
					Item.CodificacaoDoCredito.IdCentroDeCusto = null;
					Item.CodificacaoDoCredito.NomeDoCentroDeCusto = null;
				}

				if (!IsUnidadeDeNegocioCreditoVisivel)
				{
					Item.CodificacaoDoCredito.IdUnidadeDeNegocio = null;
					Item.CodificacaoDoCredito.NomeDaUnidadeDeNegocio = null;
				}

				// The chosen account is remembered as a user preference.
				Login.SetPreferencia("ID_CONTA_DE_RECEITA", Item.CodificacaoDoCredito.IdContaContabil);

				notify("NomeDaContaCredito");
				notify("IsCentroDeCustoCreditoVisivel");
                notify("IsUnidadeDeNegocioCreditoVisivel");
			}
		}

		/// <summary>
		/// Obtém ou define o ID do centro de custo de crédito
		/// </summary>
		public int? IdCentroDeCustoCredito
		{
			get { return Item.CodificacaoDoCredito.IdCentroDeCusto; }
			set
			{
				if (IdCentroDeCustoCredito == value)
				{
					return;
				}

				centroDeCustoCredito = null;
				Item.CodificacaoDoCredito.IdCentroDeCusto = value;
				Item.CodificacaoDoCredito.NomeDoCentroDeCusto = CentroDeCustoCredito?.Nome;
				// Picking a cost center also sets the business unit it belongs to.
				Item.CodificacaoDoCredito.IdUnidadeDeNegocio = CentroDeCustoCredito?.IdUnidade;
				Item.CodificacaoDoCredito.NomeDaUnidadeDeNegocio = CentroDeCustoCredito?.NomeDaUnidade;

				notify("NomeDoCentroDeCustoCredito");
				notify("NomeDaUnidadeDeNegocioCredito");
			}
		}

        /// <summary>
        /// Obtém ou define o ID da unidade de negócio de crédito
        /// </summary>
        public int? IdUnidadeDeNegocioCredito
        {
            get { return Item.CodificacaoDoCredito.IdUnidadeDeNegocio; }
            set
            {
                if (IdUnidadeDeNegocioCredito == value)
                {
                    return;
                }

                Item.CodificacaoDoCredito.IdUnidadeDeNegocio = value;
                Item.CodificacaoDoCredito.NomeDaUnidadeDeNegocio = UnidadeDeNegocioCredito?.Nome;

                Login.SetPreferencia("ID_UNIDADE_DE_NEGOCIO", Item.CodificacaoDoCredito.IdUnidadeDeNegocio);

                notify("NomeDaUnidadeDeNegocioCredito");
            }
        }

        /// <summary>
        /// Obtém ou define o ID da conta de débito
        /// </summary>
        public int? IdContaDebito
		{
			get { return Item.CodificacaoDoDebito?.IdContaContabil; }
			set
			{
				if (IdContaDebito == value)
				{
					return;
				}

				contaDebito = null;

				if (Item.CodificacaoDoDebito == null)
				{
					Item.CodificacaoDoDebito = new CodificacaoContabilDTO();
				}

				Item.CodificacaoDoDebito.IdContaContabil = value ?? 0;
				Item.CodificacaoDoDebito.CodigoReduzido = ContaDebito?.CodigoReduzido ?? 0;
				Item.CodificacaoDoDebito.Classificacao = ContaDebito?.Classificacao;
				Item.CodificacaoDoDebito.NomeDaContaContabil = ContaDebito?.Nome;

				if (!IsCentroDeCustoDebitoVisivel)
				{
					Item.CodificacaoDoDebito.IdCentroDeCusto = null;
					Item.CodificacaoDoDebito.NomeDoCentroDeCusto = null;
				}

				if (!IsUnidadeDeNegocioDebitoVisivel)
				{
					Item.CodificacaoDoDebito.IdUnidadeDeNegocio = null;
					Item.CodificacaoDoDebito.NomeDaUnidadeDeNegocio = null;
				}

				Login.SetPreferencia("ID_CONTA_DE_DEBITO", Item.CodificacaoDoDebito.IdContaContabil);

				notify("NomeDaContaDebito");
                notify("IsCentroDeCustoDebitoVisivel");
                notify("IsUnidadeDeNegocioDebitoVisivel");
            }
		}

		/// <summary>
		/// Obtém ou define o ID do centro de custo de débito
		/// </summary>
		public int? IdCentroDeCustoDebito
		{
			get { return Item.CodificacaoDoDebito.IdCentroDeCusto; }
			set
			{
				if (IdCentroDeCustoDebito == value)
				{
					return;
				}

				centroDeCustoDebito = null;
				Item.CodificacaoDoDebito.IdCentroDeCusto = value;
				Item.CodificacaoDoDebito.NomeDoCentroDeCusto = CentroDeCustoDebito?.Nome;
				Item.CodificacaoDoDebito.IdUnidadeDeNegocio = CentroDeCustoDebito?.IdUnidade;
				Item.CodificacaoDoDebito.NomeDaUnidadeDeNegocio = CentroDeCustoDebito?.NomeDaUnidade;

				notify("NomeDoCentroDeCustoDebito");
				notify("NomeDaUnidadeDeNegocioDebito");
			}
		}

        /// <summary>
        /// Obtém ou define o ID da unidade de negócio de débito
        /// </summary>
        public int? IdUnidadeDeNegocioDebito
        {
            get { return Item.CodificacaoDoDebito.IdUnidadeDeNegocio; }
            set
            {
                if (IdUnidadeDeNegocioDebito == value)
                {
                    return;
                }

                Item.CodificacaoDoDebito.IdUnidadeDeNegocio = value;
                Item.CodificacaoDoDebito.NomeDaUnidadeDeNegocio = UnidadeDeNegocioDebito?.Nome;

                Login.SetPreferencia("ID_UNIDADE_DE_NEGOCIO_DE_DEBITO", Item.CodificacaoDoDebito.IdUnidadeDeNegocio);

                notify("NomeDaUnidadeDeNegocioDebito");
            }
        }

        /// <summary>
        /// Obtém ou define o ID do imóvel rural
        /// </summary>
        public int? IdImovelRural
        {
            get { return Item.IdImovelRural; }
            set
            {
                if (IdImovelRural == value)
                {
                    return;
                }

                imovelRural = null;
                Item.IdImovelRural = value;
                notify("DescricaoDoImovelRural");
            }
        }

        /// <summary>
		/// Obtém ou define o ID do local de armazenagem
		/// </summary>
		public int IdLocalDeArmazenagem
        {
			get { return Item.IdLocalDeArmazenagem ?? 0; }
            set
            {
                if (IdLocalDeArmazenagem == value)
                {
                    return;
                }

                // A value of 0 means no location and is stored as null. Choosing a location clears
                // the crop fields, since valida rejects both origins together.
                Item.IdLocalDeArmazenagem = value != 0 ? value : (int?)null;
                Login.SetPreferencia("ID_LOCAL_DE_ARMAZENAGEM", Item.IdLocalDeArmazenagem);

                if (Item.IdLocalDeArmazenagem != null)
                {
                    LavourasDeOrigem?.Clear();
                    Item.LavourasDeOrigem?.Clear();
                }

                notify("IsContaCreditoVisivel");
                notify("IsLavourasVisiveis");
            }
        }

        /// <summary>
        /// Obtém ou define o ID do contrato de venda de grãos
        /// </summary>
        public int? IdContratoDeVendaDeGraos
		{
			get { return Item.IdContratoDeVendaDeGraos; }
			set
			{
				if (IdContratoDeVendaDeGraos == value)
				{
					return;
				}

				contratoDeVenda = null;
				// A value of 0 means no contract and is stored as null. The cached contract is
				// dropped so number and description come from the new id.
				Item.IdContratoDeVendaDeGraos = value == 0 ? (int?)null : value;
				Item.NumeroDoContrato = ContratoDeVenda?.Numero;
				Item.DescricaoDoContratoDeVendaDeGraos = ContratoDeVenda?.Descricao;

				notify("DescricaoDoContratoDeVendaDeGraos");
			}
		}

		/// <summary>
		/// Obtém ou define o contrato de serviços
		/// </summary>
		public int? IdContratoDeServicos
		{
			get { return Item.IdContratoDeServicos; }
			set
			{
				if (IdContratoDeServicos == value)
				{
					return;
				}

				Item.IdContratoDeServicos = value == 0 ? (int?)null : value;

                var contrato = Item.IdContratoDeServicos == null ? null : CacheLocal.ContratosDeServicosAtivos.FirstOrDefault(c => c.Id == Item.IdContratoDeServicos);
                Item.NumeroDoContratoDeServicos = contrato == null ? String.Empty : contrato.NumeroContrato;
                Item.NomeDoProjeto = contrato == null ? String.Empty : contrato.NomeDoProjeto;

				notify("DescricaoDoContratoDeServicos");
			}
		}

		/// <summary>
		/// Obtém ou define o ID do romaneio
		/// </summary>
		public int? IdRomaneio
		{
			get { return Item.IdRomaneio; }
			set
			{
				if (IdRomaneio == value)
				{
					return;
				}

				Item.IdRomaneio = value;
			}
		}

		/// <summary>
		/// Obtém ou define o CST ICMS
		/// </summary>
		public string CstIcms
		{
			get { return Item.CstIcms; }
			set
			{
				if (String.Equals(CstIcms, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.CstIcms = value;
                // CST 51 sets 100% deferral. Any other code resets the deferral to 0.
                Item.PercDiferimentoIcms = value == CstIcmsVO.Diferimento51.Codigo ? 100 : 0;

                ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(Item);
				ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(Item);

				notify("ValorBcIcms");
				notify("ValorBcIcmsSt");
				notify("ValorBcIcmsDesonerado");
				notify("ValorBcPis");
				notify("ValorBcPisSt");
				notify("ValorBcCofins");
				notify("ValorBcCofinsSt");
				notify("ValorIcms");
				notify("ValorIcmsSt");
				notify("ValorIcmsDesonerado");
				notify("ValorPis");
				notify("ValorPisSt");
				notify("ValorCofins");
				notify("ValorCofinsSt");
                notify("PercDiferimentoIcms");
                notify("IsPercDiferimentoIcmsVisivel");
            }
		}

		/// <summary>
		/// Obtém ou define o CSOSN
		/// </summary>
		public string Csosn
		{
			get { return Item.Csosn; }
			set
			{
				if (String.Equals(Csosn, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.Csosn = value;
			}
		}

		/// <summary>
		/// Obtém ou define o motivo da desoneração ICMS
		/// </summary>
		public string MotivoDesoneracaoIcms
		{
			get { return Item.MotivoDesoneracaoIcms; }
			set
			{
				if (String.Equals(MotivoDesoneracaoIcms, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.MotivoDesoneracaoIcms = value;
			}
		}

		/// <summary>
		/// Obtém ou define o CST PIS
		/// </summary>
		public string CstPis
		{
			get { return Item.CstPis; }
			set
			{
				if (String.Equals(CstPis, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.CstPis = value;
			}
		}

		/// <summary>
		/// Obtém ou define o CST COFINS
		/// </summary>
		public string CstCofins
		{
			get { return Item.CstCofins; }
			set
			{
				if (String.Equals(CstCofins, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.CstCofins = value;
			}
		}

		/// <summary>
		/// Obtém ou define a modalidade de determinação da BC do ICMS
		/// </summary>
		public string ModalidadeBcIcms
		{
			get { return Item.ModalidadeBcIcms; }
			set
			{
				if (String.Equals(ModalidadeBcIcms, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.ModalidadeBcIcms = value;
			}
		}

		/// <summary>
		/// Obtém ou define a modalidade de determinação da BC do ICMS ST
		/// </summary>
		public string ModalidadeBcIcmsSt
		{
			get { return Item.ModalidadeBcIcmsSt; }
			set
			{
				if (String.Equals(ModalidadeBcIcmsSt, value, StringComparison.Ordinal))
				{
					return;
				}

				Item.ModalidadeBcIcmsSt = value;
			}
		}

        /// <summary>
        /// Obtém ou define a percentagem de diferimento do ICMS
        /// </summary>
        public decimal PercDiferimentoIcms
        {
            get { return Item.PercDiferimentoIcms; }
            set
            {
                if (Decimal.Equals(PercDiferimentoIcms, value))
                {
                    return;
                }

                Item.PercDiferimentoIcms = value;

                // The ICMS base and value are recalculated by this setter.
                ItemDeNotaFiscalDeSaidaBR.CalculaValorBcIcms(Item);
                ItemDeNotaFiscalDeSaidaBR.CalculaValorIcms(Item);

                notify("ValorBcIcms");
                notify("ValorIcms");
            }
        }

        /// <summary>
        /// Obtém ou define a percentagem de redução da BC do ICMS
        /// </summary>
        public decimal PercReducaoBcIcms
        {
			get { return Item.PercReducaoBcIcms; }
			set
			{
				if (Decimal.Equals(PercReducaoBcIcms, value))
				{
					return;
				}

				Item.PercReducaoBcIcms = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorBcIcms(Item);
                ItemDeNotaFiscalDeSaidaBR.CalculaValorIcms(Item);

                notify("ValorBcIcms");
                notify("ValorIcms");
            }
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do ICMS
		/// </summary>
		public decimal ValorBcIcms
		{
			get { return Item.ValorBcIcms; }
			set
			{
				if (Decimal.Equals(ValorBcIcms, value))
				{
					return;
				}

				Item.ValorBcIcms = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcms(Item);
				notify("ValorIcms");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do ICMS ST
		/// </summary>
		public decimal ValorBcIcmsSt
		{
			get { return Item.ValorBcIcmsSt; }
			set
			{
				if (Decimal.Equals(ValorBcIcmsSt, value))
				{
					return;
				}

				Item.ValorBcIcmsSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsSt(Item);
				notify("ValorIcmsSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do ICMS para a UF do destino
		/// </summary>
		public decimal ValorBcIcmsUfDestino
		{
			get { return Item.ValorBcIcmsUfDestino; }
			set
			{
				if (Decimal.Equals(ValorBcIcmsUfDestino, value))
				{
					return;
				}

				Item.ValorBcIcmsUfDestino = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsUfDestino(Item);
				notify("ValorIcmsUfDestino");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do ICMS desonerado
		/// </summary>
		public decimal ValorBcIcmsDesonerado
		{
			get { return Item.ValorBcIcmsDesonerado; }
			set
			{
				if (Decimal.Equals(ValorBcIcmsDesonerado, value))
				{
					return;
				}

				Item.ValorBcIcmsDesonerado = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsDesonerado(Item);
				notify("ValorIcmsDesonerado");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do PIS
		/// </summary>
		public decimal ValorBcPis
		{
			get { return Item.ValorBcPis; }
			set
			{
				if (Decimal.Equals(ValorBcPis, value))
				{
					return;
				}

				Item.ValorBcPis = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorPis(Item);
				notify("ValorPis");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do PIS ST
		/// </summary>
		public decimal ValorBcPisSt
		{
			get { return Item.ValorBcPisSt; }
			set
			{
				if (Decimal.Equals(ValorBcPisSt, value))
				{
					return;
				}

				Item.ValorBcPisSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorPisSt(Item);
				notify("ValorPisSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do COFINS
		/// </summary>
		public decimal ValorBcCofins
		{
			get { return Item.ValorBcCofins; }
			set
			{
				if (Decimal.Equals(ValorBcCofins, value))
				{
					return;
				}

				Item.ValorBcCofins = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorCofins(Item);
				notify("ValorCofins");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da base de cálculo do COFINS ST
		/// </summary>
		public decimal ValorBcCofinsSt
		{
			get { return Item.ValorBcCofinsSt; }
			set
			{
				if (Decimal.Equals(ValorBcCofinsSt, value))
				{
					return;
				}

				Item.ValorBcCofinsSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorCofinsSt(Item);
				notify("ValorCofinsSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do ICMS
		/// </summary>
		public decimal AliquotaIcms
		{
			get { return Item.AliquotaIcms; }
			set
			{
				if (Decimal.Equals(AliquotaIcms, value))
				{
					return;
				}

				Item.AliquotaIcms = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcms(Item);
				notify("ValorIcms");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do ICMS ST
		/// </summary>
		public decimal AliquotaIcmsSt
		{
			get { return Item.AliquotaIcmsSt; }
			set
			{
				if (Decimal.Equals(AliquotaIcmsSt, value))
				{
					return;
				}

				Item.AliquotaIcmsSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsSt(Item);
				notify("ValorIcmsSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do ICMS para a UF do destino
		/// </summary>
		public decimal AliquotaIcmsUfDestino
		{
			get { return Item.AliquotaIcmsUfDestino; }
			set
			{
				if (Decimal.Equals(AliquotaIcmsUfDestino, value))
				{
					return;
				}

				Item.AliquotaIcmsUfDestino = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsUfDestino(Item);
				notify("ValorIcmsUfDestino");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da aliquota interestadual de ICMS
		/// </summary>
		public decimal AliquotaIcmsInterestadual
		{
			get { return Item.AliquotaIcmsInterestadual; }
			set
			{
				if (Decimal.Equals(AliquotaIcmsInterestadual, value))
				{
					return;
				}

				Item.AliquotaIcmsInterestadual = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsUfDestino(Item);
				notify("ValorIcmsUfDestino");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do ICMS desonerado
		/// </summary>
		public decimal AliquotaIcmsDesonerado
		{
			get { return Item.AliquotaIcmsDesonerado; }
			set
			{
				if (Decimal.Equals(AliquotaIcmsDesonerado, value))
				{
					return;
				}

				Item.AliquotaIcmsDesonerado = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorIcmsDesonerado(Item);
				notify("ValorIcmsDesonerado");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do PIS
		/// </summary>
		public decimal AliquotaPis
		{
			get { return Item.AliquotaPis; }
			set
			{
				if (Decimal.Equals(AliquotaPis, value))
				{
					return;
				}

				Item.AliquotaPis = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorPis(Item);
				notify("ValorPis");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do PIS ST
		/// </summary>
		public decimal AliquotaPisSt
		{
			get { return Item.AliquotaPisSt; }
			set
			{
				if (Decimal.Equals(AliquotaPisSt, value))
				{
					return;
				}

				Item.AliquotaPisSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorPisSt(Item);
				notify("ValorPisSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do COFINS
		/// </summary>
		public decimal AliquotaCofins
		{
			get { return Item.AliquotaCofins; }
			set
			{
				if (Decimal.Equals(AliquotaCofins, value))
				{
					return;
				}

				Item.AliquotaCofins = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorCofins(Item);
				notify("ValorCofins");
			}
		}

		/// <summary>
		/// Obtém ou define o valor da alíquota do COFINS ST
		/// </summary>
		public decimal AliquotaCofinsSt
		{
			get { return Item.AliquotaCofinsSt; }
			set
			{
				if (Decimal.Equals(AliquotaCofinsSt, value))
				{
					return;
				}

				Item.AliquotaCofinsSt = value;

				ItemDeNotaFiscalDeSaidaBR.CalculaValorCofinsSt(Item);
				notify("ValorCofinsSt");
			}
		}

		/// <summary>
		/// Obtém ou define o valor do ICMS
		/// </summary>
		public decimal ValorIcms
		{
			get { return Item.ValorIcms; }
			set
			{
				if (Decimal.Equals(ValorIcms, value))
				{
					return;
				}

				Item.ValorIcms = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do ICMS ST
		/// </summary>
		public decimal ValorIcmsSt
		{
			get { return Item.ValorIcmsSt; }
			set
			{
				if (Decimal.Equals(ValorIcmsSt, value))
				{
					return;
				}

				Item.ValorIcmsSt = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do ICMS para a UF do destino
		/// </summary>
		public decimal ValorIcmsUfDestino
		{
			get { return Item.ValorIcmsUfDestino; }
			set
			{
				if (Decimal.Equals(ValorIcmsUfDestino, value))
				{
					return;
				}

				Item.ValorIcmsUfDestino = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do ICMS desonerado
		/// </summary>
		public decimal ValorIcmsDesonerado
		{
			get { return Item.ValorIcmsDesonerado; }
			set
			{
				if (Decimal.Equals(ValorIcmsDesonerado, value))
				{
					return;
				}

				Item.ValorIcmsDesonerado = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do PIS
		/// </summary>
		public decimal ValorPis
		{ 
			get { return Item.ValorPis; }
			set
			{
				if (Decimal.Equals(ValorPis, value))
				{
					return;
				}

				Item.ValorPis = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do PIS ST
		/// </summary>
		public decimal ValorPisSt
		{
			get { return Item.ValorPisSt; }
			set
			{
				if (Decimal.Equals(ValorPisSt, value))
				{
					return;
				}

				Item.ValorPisSt = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do COFINS
		/// </summary>
		public decimal ValorCofins
		{
			get { return Item.ValorCofins; }
			set
			{
				if (Decimal.Equals(ValorCofins, value))
				{
					return;
				}

				Item.ValorCofins = value;
			}
		}

		/// <summary>
		/// Obtém ou define o valor do COFINS ST
		/// </summary>
		public decimal ValorCofinsSt
		{
			get { return Item.ValorCofinsSt; }
			set
			{
				if (Decimal.Equals(ValorCofinsSt, value))
				{
					return;
				}

				Item.ValorCofinsSt = value;
			}
		}

        /// <summary>
        /// Obtém ou define se as retenções de PIS/COFINS/CSLL estão isentas
        /// </summary>
        public bool IsIsentoDeRetencoes
        {
            get { return Item.IsIsentoDeRetencoes; }
            set
            {
                if (IsIsentoDeRetencoes == value)
                {
                    return;
                }

                Item.IsIsentoDeRetencoes = value;
            }
        }

        /// <summary>
        /// Obtém o valor lógico que indica se é necessário deduzir descontos da classificação da base de cálculo
        /// </summary>
        public bool IsDeduzirDescontosDeClassificacao => Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DEDUZIR_DESCONTOS_CLASSIFICACAO_NF_SAIDA");

        /// <summary>
        /// Obtém o total de IBS e CBS
        /// </summary>
        public decimal ValorIbsCbs
        {
            get
            {
                var regimeGeral = Item.IbsCbsIs?.IbsCbs;

                // The IBS amount comes from the first group present, in this order: regular
                // regime, single-phase total, operation presumed credit, free-zone presumed
                // credit, credit transfer. Credit values are negated. Unary minus on a null
                // nullable stays null, so a missing credit still falls through to the next
                // operand. Example: with no regular or single-phase group and a presumed IBS
                // credit of 12.50, the result is -12.50.
                decimal ibs = regimeGeral?.IbsCbsRegimeGeral?.ValorIbs ??
                    regimeGeral?.IbsCbsMonofasico?.TotalIbsMonofasico ??
                    -regimeGeral?.CreditoPresumidoOperacao?.CreditoPresumidoIbs?.ValorCredito ??
                    -regimeGeral?.CreditoPresumidoIbsZfm?.Valor ??
                    regimeGeral?.TransferenciaDeCredito?.ValorIbs ?? 0;

                // CBS follows the same order without the free-zone step. Here the credit transfer
                // value is negated, while on the IBS side it is added unchanged.
                decimal cbs = regimeGeral?.IbsCbsRegimeGeral?.Cbs?.ValorTributo ??
                    regimeGeral?.IbsCbsMonofasico?.TotalCbsMonofasico ??
                    -regimeGeral?.CreditoPresumidoOperacao?.CreditoPresumidoCbs?.ValorCredito ??
                    -regimeGeral?.TransferenciaDeCredito?.ValorCbs ?? 0;

                return ibs + cbs;
            }
        }

        #endregion

        #region DTOs auxiliares

        /// <summary>
        /// Obtém o item de estoque
        /// </summary>
        public ItemDeEstoqueDTO ItemDeEstoque
		{
			get
			{
				if (itemDeEstoque != null)
				{
					return itemDeEstoque;
				}

				itemDeEstoque = Cache.ItemDeEstoqueCache.Consulta(Item.ItemDeEstoque.Id);

				return itemDeEstoque;
			}
		}

		/// <summary>
		/// Obtém a unidade de medida
		/// </summary>
		public UnidadeDeMedidaDTO UnidadeDeMedida
		{
			get
			{
				if (unidadeDeMedida != null)
				{
					return unidadeDeMedida;
				}

				unidadeDeMedida = Cache.UnidadeDeMedidaCache.Consulta(Item.IdUnidadeDeMedida);
				
				return unidadeDeMedida;
			}
		}

		/// <summary>
		/// Obtém a conta de crédito
		/// </summary>
		public ContaContabilDTO ContaCredito
		{
			get 
			{
				if (contaCredito != null)
				{
					return contaCredito;
				}

				contaCredito = Cache.ContaContabilCache.ConsultaContaPorId(Item.CodificacaoDoCredito?.IdContaContabil);

				return contaCredito;
			}
		}

		/// <summary>
		/// Obtém o centro de custo de crédito
		/// </summary>
		public CentroDeCustoDTO CentroDeCustoCredito
		{
			get
			{
				if (centroDeCustoCredito != null)
				{
					return centroDeCustoCredito;
				}

				if (Item.CodificacaoDoCredito == null || Item.CodificacaoDoCredito.IdCentroDeCusto == null)
				{
					return null;
				}

				centroDeCustoCredito = CacheLocal.CentrosDeCustosAtivos.FirstOrDefault(c => c.Id == Item.CodificacaoDoCredito.IdCentroDeCusto.Value);

				return centroDeCustoCredito;
			}
		}

        /// <summary>
		/// Obtém a unidade de negócio de crédito
		/// </summary>
		public UnidadeDeNegocioDTO UnidadeDeNegocioCredito
        {
            get
            {
                if (unidadeDeNegocioCredito != null)
                {
                    return unidadeDeNegocioCredito;
                }

                if (Item.CodificacaoDoCredito == null || Item.CodificacaoDoCredito.IdUnidadeDeNegocio == null)
                {
                    return null;
                }

                unidadeDeNegocioCredito = Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas.FirstOrDefault(u => u.Id == Item.CodificacaoDoCredito.IdUnidadeDeNegocio.Value);

                return unidadeDeNegocioCredito;
            }
        }

        /// <summary>
		/// Obtém a conta de débito
		/// </summary>
		public ContaContabilDTO ContaDebito
		{
			get
			{
				if (contaDebito != null)
				{
					return contaDebito;
				}

				contaDebito = Cache.ContaContabilCache.ConsultaContaPorId(Item.CodificacaoDoDebito?.IdContaContabil ?? 0);

				return contaDebito;
			}
		}

		/// <summary>
		/// Obtém o centro de custo de débito
		/// </summary>
		public CentroDeCustoDTO CentroDeCustoDebito
		{
			get
			{
				if (centroDeCustoDebito != null)
				{
					return centroDeCustoDebito;
				}

				if (Item.CodificacaoDoDebito == null || Item.CodificacaoDoDebito.IdCentroDeCusto == null)
				{
					return null;
				}

				centroDeCustoDebito = CacheLocal.CentrosDeCustosAtivos.FirstOrDefault(c => c.Id == Item.CodificacaoDoDebito.IdCentroDeCusto.Value);

				return centroDeCustoDebito;
			}
		}

        /// <summary>
		/// Obtém a unidade de negócio de débito
		/// </summary>
		public UnidadeDeNegocioDTO UnidadeDeNegocioDebito
        {
            get
            {
                if (unidadeDeNegocioDebito != null)
                {
                    return unidadeDeNegocioDebito;
                }

                if (Item.CodificacaoDoDebito == null || Item.CodificacaoDoDebito.IdUnidadeDeNegocio == null)
                {
                    return null;
                }

                unidadeDeNegocioDebito = Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas.FirstOrDefault(u => u.Id == Item.CodificacaoDoDebito.IdUnidadeDeNegocio.Value);

                return unidadeDeNegocioDebito;
            }
        }

        /// <summary>
        /// Obtém o imóvel rural
        /// </summary>
        public ImoveisRuraisDTO.Item ImovelRural
        {
            get
            {
                if (imovelRural != null)
                {
                    return imovelRural;
                }

				imovelRural = CacheLocal.ImoveisRurais.Itens.FirstOrDefault(c => c.Id == Item.IdImovelRural.GetValueOrDefault());

                return imovelRural;
            }
        }

        /// <summary>
		/// Obtém o contrato de venda de grãos
		/// </summary>
		public DataTransfer.Proxy.ContratoDeVendaDeGraosProxy ContratoDeVenda
		{
			get
			{
				if (contratoDeVenda != null)
				{
					return contratoDeVenda;
				}

				if (Item.IdContratoDeVendaDeGraos == null)
				{
					return null;
				}

				// The contract is resolved from the loaded lookup list of contracts with
				// authorized delivery. An id not in that list yields null, and nothing is cached,
				// so the lookup runs again on the next read.
				LookupItem registro = ContratosDeVendaDeGraos.FirstOrDefault(c => c.Id == Item.IdContratoDeVendaDeGraos);

				if (registro == null)
				{
					return null;
				}

				contratoDeVenda = registro.Data as DataTransfer.Proxy.ContratoDeVendaDeGraosProxy;

				return contratoDeVenda;
			}
		}

		/// <summary>
		/// Obtém a natureza de operação
		/// </summary>
		public NaturezaDeOperacaoDTO NaturezaDaOperacao
		{
			get { return CacheLocal.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == Nota.IdNaturezaDeOperacao); }
		}

		/// <summary>
		/// Obtém o emitente
		/// </summary>
		public EmpresaDTO Empresa
		{
			get { return Cache.EmpresaCache.Consulta(Nota.IdEmpresa); }
		}

		#endregion

		#endregion

        #region Classes auxiliares

        /// <summary>
        /// ViewModel de uma lavoura de origem do item
        /// </summary>
        public class LavouraDeOrigemVM : INotifyPropertyChanged
        {
            /// <summary>
            /// Evento disparado na alteração de propriedades
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Construtor
            /// </summary>
            /// <param name="lavoura">lavoura de origem</param>
            public LavouraDeOrigemVM(NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO lavoura)
            {
                Lavoura = lavoura;
            }

            /// <summary>
            /// Obtém a lavoura de origem
            /// </summary>
            public NotaFiscalDeSaidaDTO.LavouraDeOrigemDTO Lavoura { get; }

            /// <summary>
            /// Obtém a descrição da lavoura
            /// </summary>
            public string Descricao => $"{Lavoura.CodigoDoTalhao} {Lavoura.NomeDaVariedade} ({Lavoura.AreaPlantada} ha)";

            /// <summary>
            /// Obtém ou define a quantidade
            /// </summary>
            public decimal Quantidade
            {
                get { return Lavoura.Quantidade; }
                set
                {
                    if (Decimal.Equals(Quantidade, value))
                    {
                        return;
                    }

                    Lavoura.Quantidade = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Quantidade)));
                }
            }
        }

        #endregion
	}
}
