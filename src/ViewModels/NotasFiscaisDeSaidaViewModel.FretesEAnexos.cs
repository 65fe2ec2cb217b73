/*
 * Handles the outgoing-invoice screen's email template, freight bills, attachments and
 * insurance-registration XML, plus the private helpers that fetch, list, search, select, create
 * and email notes. Notes come from a REST POST into the `notas` field in `recuperaNotas`.
 * `carregaNotas` then turns them into rows of the bound `Notas` list and appends one totals row at
 * the end, so it must run after `recuperaNotas`. Most public operations validate the selected
 * indices with an upper bound that leaves out that last row and act only on the first selected
 * index. Errors go through `view.showMessage`, and each `finally` puts the default cursor back,
 * including after early returns.
 */
using Domain.selectable;
using GRBase.generico;
using GRBase.servicos;
using GRBase.viewModel;
using GRCompras.BusinessRules;
using GarraNo.Interfaces;
using GarraNo.Views;
using Infra.TypeExtension;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WebserviceClients;

namespace GarraNo.ViewModels
{
    using Constants.VO;
    using Constants;
    using DataTransfer.DTO;
    using Facilities.Caches;
    using Facilities.classes;
    using GRNFe.Conector;
    using Properties;
    using WebserviceClients.Rest;

    public partial class NotasFiscaisDeSaidaViewModel : VmBase
    {
        // operações
        public void AlteraParametrosDeEmail()
        {
            try
            {
                // Only active companies with a certificate name set can be chosen, sorted by name;
                // an empty result becomes the exception below, which the catch shows as a message.
                List<EmpresaDTO> empresas = Cache.EmpresaCache.EmpresasAtivas
                    .Where(e => e.NomeCertificadoNFe != null)
                    .OrderBy(e => e.Nome)
                    .ToList();
                if (!empresas.Any())
                {
                    throw new Exception(
                        "Não há empresas habilitadas a emitir NF-e! " +
                        "A habilitação deve ser feita no cadastro de empresas!");
                }

                // The first company is used directly when it is the only one; the selection dialog
                // appears only for two or more, and cancelling it ends the method without changes.
                EmpresaDTO empresa = empresas.First();
                if (empresas.Count > 1)
                {
                    ExtendedSelectableListFactory factory = new ExtendedSelectableListFactory();
                    ExtendedSelectableList selacinaveis = factory.Create(empresas, null);
                    SelectableItem escolhido = view.SelecionaItem("Selecione a empresa", selacinaveis);
                    if (escolhido == null)
                    {
                        return;
                    }
                    empresa = (EmpresaDTO)escolhido.Objeto;
                }

                // The wait cursor covers loading the email accounts and the template; if anything
                // throws, the finally block restores the cursor.
                view.showWaitCursor();
                List<ContaDeEmailDTO> contas = CacheLocal.ContasDeEmail.OrderBy(c => c.Descricao).ToList();
                // The template is looked up by its type text and the company id; a null result
                // means none is saved for that company, so a default is built with bracketed
                // tokens in the subject and the resource text as the body.
                ModeloDeEmailDTO modelo = RestClient.Get<ModeloDeEmailDTO>(
                    "AdministracaoAPI/ModelosDeEmail/Modelo", "Nota fiscal de saída", empresa.Id);
                if (modelo == null)
                {
                    modelo = new ModeloDeEmailDTO() 
                    { 
                        IdEmpresa = empresa.Id,
                        Tipo = "Nota fiscal de saída",
                        Assunto = "Nota Fiscal [NumeroDaNota]/[SerieDaNota], [NomeDaEmpresa]",
                        Texto = Resources.SugestaoTextoEmailNFe
                    };
                }

                // The default cursor is restored before the editor opens, so the user does not see
                // a wait cursor while editing.
                view.showDefaultCursor();
                view.EditaModeloDeEmail(contas, modelo, global::Constants.Constants.VariaveisDeNotaFiscalDeSaida.Variaveis);
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void LancaConhecimentoDeTransporte(IEnumerable<int> indices)
        {
            try
            {
                // The wait cursor is set before the permission check; an early return here still
                // reaches the finally block, which resets the cursor.
                view.showWaitCursor();
                if (!IsLancamentoDeConhecimentosDeTransporteHabilitado)
                {
                    return;
                }

                // The upper bound `Notas.LastIndex - 1` keeps the trailing totals row out of the
                // selection; only the first index is used even when several are passed.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                NotaVM notaVM = Notas[indices.First()];
                // Cancelled notes are rejected before any REST or service call is made.
                if (notaVM.SituacaoNFe == "Cancelada")
                {
                    throw new Exception("Operação não permitida para nota cancelada!");
                }

                view.showWaitCursor();
                // This local function runs only when the note has no linked freight bill yet; it
                // reads the full note again from REST because the list row does not carry carrier,
                // vehicle and item data.
                ConhecimentoDeTransporteDTO CriaConhecimento()
                {
                    NotaFiscalDeSaidaDTO notaFiscal = RestClient.Get<NotaFiscalDeSaidaDTO>(
                        "VendasAPI/NotasFiscaisDeSaida/Nota", notaVM.Id.Value);
                    if (notaFiscal == null)
                    {
                        throw new Exception("Nota fiscal não encontrada!");
                    }

                    var conhecimento = new ConhecimentoDeTransporteDTO()
                    {
                        IdTransportadora = notaFiscal.IdTransportadora,
                        NomeDaTransportadora = notaFiscal.NomeDaTransportadora,
                        NomeDoAnoAgricola = notaFiscal.NomeDoAnoAgricola,
                        PlacaDoVeiculo1 = notaFiscal.PlacaDoVeiculo,
                        PlacaDoVeiculo2 = notaFiscal.PlacaDoReboque,
                        IdEmpresa = notaFiscal.IdEmpresa,
                        DataDeEmissao = notaFiscal.DataDeEmissao,
                        DataDeEntrada = notaFiscal.DataDeSaida,
                        IdAnoAgricola = notaFiscal.IdAnoAgricola ?? 0,
                        IdOrigem = notaFiscal.Id,
                        Origem = "Nota Fiscal de Saída",
                        TipoDeSincronizacaoDePesos = TipoDeSincronizacaoDePesosVO.NFDeSaida.Codigo,
                        ClassificacaoContabil = new ClassificacaoContabilDTO()
                        {
                            IdEmpresa = notaFiscal.IdEmpresa,
                            Itens = new List<ClassificacaoContabilDTO.Item>()
                            {
                                new ClassificacaoContabilDTO.Item()
                                {
                                    // With no default freight account, the account id stays null;
                                    // the rural property comes from the note's first item and is
                                    // null when the note has no items.
                                    IdContaContabil = ContaContabilPadraoFrete?.Id,
                                    IdCentroDeCustos = IdCentroDeCustoPadraoFrete,
                                    IdImovelRural = notaFiscal.Itens.FirstOrDefault()?.IdImovelRural
                                }
                            }
                        }
                    };

                    // preenche os dados de peso
                    PesoTransportadoDTO peso = Services.Vendas.ConsultaPesoTransportadoDeNotaFiscalDeSaida(
                        Login.SessionId, notaVM.Id.Value);
                    // The weight service's sync type replaces the `NFDeSaida` default set in the
                    // initializer above.
                    conhecimento.TipoDeSincronizacaoDePesos = peso.TipoDeSincronizacao;
                    // With destination-ticket sync, the bill takes the destination weights, and
                    // the discount base is computed from the origin and destination net weights
                    // and the tolerance percentage; any other sync type copies the origin weights
                    // and leaves the discount base unset.
                    if (peso.TipoDeSincronizacao == TipoDeSincronizacaoDePesosVO.TicketDeDestino.Codigo)
                    {
                        conhecimento.PesoBruto = peso.PesoDestino.PesoBruto;
                        conhecimento.Tara = peso.PesoDestino.Tara;
                        conhecimento.PesoLiquido = peso.PesoDestino.PesoLiquido;
                        conhecimento.PesoBaseDesconto = FreteCalculator.CalculaPesoBaseDesconto(
                            peso.PesoOrigem.PesoLiquido,
                            peso.PesoDestino.PesoLiquido,
                            PercentagemDeToleranciaDescontoFrete);
                    }
                    else
                    {
                        conhecimento.PesoBruto = peso.PesoOrigem.PesoBruto;
                        conhecimento.Tara = peso.PesoOrigem.Tara;
                        conhecimento.PesoLiquido = peso.PesoOrigem.PesoLiquido;
                    }

                    return conhecimento;
                }

                // cria um novo ou consulta o que já existe
                ConhecimentoDeTransporteDTO lancamento = notaVM.Nota.IdConhecimentoDeTransporte == null ?
                    CriaConhecimento() :
                    Services.Compras.ConsultaConhecimentoDeTransporte(Login.SessionId, notaVM.Nota.IdConhecimentoDeTransporte.Value);
                 
                // Either path can yield null, whether the service finds no bill for a stored id or
                // the new bill comes back null, and both cases end here with a message.
                if (lancamento == null)
                {
                    throw new Exception("Conhecimento não encontrado!");
                    
                }

                view.showDefaultCursor();
                // A bill already tied to a payment authorization is passed to the editor as
                // locked.
                bool bloqueado = lancamento.IdAutorizacaoDePagamento != null;
                // A false result from the editor means the user did not save, so the row is left
                // unchanged.
                if (!view.EditaConhecimentoDeTransporte(lancamento, false, bloqueado))
                {
                    return;
                }

                // The row keeps the saved bill's id and net freight total, and `ResetBindings`
                // redraws the grid with the new values.
                notaVM.Nota.IdConhecimentoDeTransporte = lancamento.Id;
                notaVM.Nota.ValorTotalLiquidoDoFrete = lancamento.ValorTotalLiquido;
                Notas.ResetBindings();
                // The cost center of the first accounting item is stored as a user preference only
                // when one is set; a null chain anywhere skips the save.
                if (lancamento.ClassificacaoContabil?.Itens?.FirstOrDefault()?.IdCentroDeCustos != null)
                {
                    Login.SetPreferencia(
                        "ID_CENTRO_DE_CUSTOS_FRETES_DE_VENDAS",
                        lancamento.ClassificacaoContabil.Itens.First().IdCentroDeCustos);
                }
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally { view.showDefaultCursor(); }
        }

        public void ExcluiConhecimentoDeTransporte(IEnumerable<int> indices)
        {
            try
            {
                // Same sequence as the launch operation: permission flag, index check excluding
                // the totals row, then work on the first selected note.
                view.showWaitCursor();
                if (!IsExclusaoDeConhecimentosDeTransporteHabilitado)
                {
                    return;
                }

                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                NotaVM notaVM = Notas[indices.First()];
                if (notaVM.Nota.IdConhecimentoDeTransporte == null)
                {
                    throw new Exception("Não há um conhecimento de transporte vinculado à nota!");
                }

                // Nothing is deleted unless the user confirms.
                if (!view.Confirma("Confirma a exclusão?"))
                {
                    return;
                }

                view.showWaitCursor();
                // The row's link and freight value are cleared only after the service call
                // returns; if the delete throws, the row still shows the bill.
                Services.Compras.ExcluiConhecimentoDeTransporte(Login.SessionId, notaVM.Nota.IdConhecimentoDeTransporte.Value);
                notaVM.Nota.IdConhecimentoDeTransporte = null;
                notaVM.Nota.ValorTotalLiquidoDoFrete = null;
                Notas.ResetBindings();
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ConsultaLancamentoContabilDoFrete(IEnumerable<int> indices)
        {
            try
            {
                // Reading the accounting entry needs a linked freight bill; the entry is looked up
                // by the origin text and the bill id, not by the note id.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                NotaVM notaVM = Notas[indices.First()];
                if (notaVM.Nota.IdConhecimentoDeTransporte == null)
                {
                    throw new Exception("Não há um conhecimento de transporte para esta nota!");
                }

                view.showWaitCursor();
                LancamentoContabilDTO lancamento = Services.ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(
                    Login.SessionId, "FreteDeVenda", notaVM.Nota.IdConhecimentoDeTransporte.Value);
                if (lancamento == null)
                {
                    throw new Exception("Lançamento não encontrado!");
                }

                view.ApresentaLancamentoContabil(lancamento);
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void AnexaArquivos(int[] indices)
        {
            try
            {
                // As in the freight operations, the summary row at the end cannot be selected.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                NotaVM notaVM = Notas[indices.First()];
                // For client "Cliente A" and note number 123 the description is "Cliente A - NF
                // 123"; it is passed with the note's id to the importer, along with the fixed
                // origin text.
                string descricao = $"{notaVM.NomeDoCliente} - NF {notaVM.NumeroNotaFiscal}";
                new ImportadorDeDocumentosCompartilhados(view).Importa(
                    descricao, "Nota Fiscal de Saída", notaVM.Nota.Id);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ConsultaAnexos(int[] indices)
        {
            try
            {
                // Any `ArgumentOutOfRangeException` raised in this block ends the method with no
                // message, and other errors are shown to the user.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                NotaVM notaVM = Notas[indices.First()];
                // The title puts the number first, e.g. "NF 123 - Cliente A", the reverse of the
                // description used when attaching.
                string titulo = $"NF {notaVM.NumeroNotaFiscal} - {notaVM.NomeDoCliente}";
                view.ConsultaDocumentosVinculados(
                    titulo, "Nota Fiscal de Saída", notaVM.Nota.Id);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void VisualizaAverbacao(int indice)
        {
            try
            {
                // This takes a single index and does no totals-row check; an out-of-range index
                // throws `ArgumentOutOfRangeException`, which the first catch ends quietly.
                NotaVM notaVM = Notas[indice];
                // Notes without an insurance-registration protocol number are ignored with no
                // message.
                if (string.IsNullOrWhiteSpace(notaVM.NumeroDoProtocoloDeAverbacao))
                {
                    return;
                }

                view.showWaitCursor();
                NotaFiscalDeSaidaDTO nota = RestClient.Get<NotaFiscalDeSaidaDTO>(
                    "VendasAPI/NotasFiscaisDeSaida/Nota", notaVM.Id.Value);
                view.showDefaultCursor();
                if (nota == null)
                {
                    throw new Exception("Nota fiscal não encontrada!");
                }

                // The event is matched by comparing its protocol number with the row's; the first
                // match wins.
                NotaFiscalDeSaidaDTO.EventoDTO evento = nota.Eventos.FirstOrDefault(e => e.NumeroProtocolo == notaVM.NumeroDoProtocoloDeAverbacao);
                if (evento == null)
                {
                    throw new Exception("Evento não encontrado!");
                }

                // A matching event with no XML text only shows an info message and does not count
                // as an error.
                if (string.IsNullOrWhiteSpace(evento.ArquivoXml))
                {
                    view.showInfo("Não há um arquivo xml disponível para este evento!");
                    return;
                }

                view.showWaitCursor();
                string tempDir = Path.GetTempPath();
                string nomeArquivo = $"{nota.ChaveDeAcesso}-evento.xml";
                // `LoadXml` throws on malformed text, which reaches the general catch; `Save`
                // writes the file into the temp folder, named after the access key, and replaces
                // any file of the same name.
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.LoadXml(evento.ArquivoXml);
                xml.Save(tempDir + "\\" + nomeArquivo);

                view.showDefaultCursor();
                // The saved file path is handed to `Process.Start` after the cursor is reset.
                Process.Start(tempDir + "\\" + nomeArquivo);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        // métodos privados
        private void recuperaNotas()
        {
            try
            {
                view.showWaitCursor();
                // The filter object is posted and the reply replaces the `notas` field; if the
                // call throws, the field keeps its previous value and the error is shown.
                notas = RestClient.Post<NotasFiscaisDeSaidaDTO>("VendasAPI/ListaNotasFiscaisDeSaida", Filtro);
                notas.Denormaliza();
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally { view.showDefaultCursor(); }
        }

        private void carregaNotas()
        {
            try
            {
                // The search text is cleared first so the newly loaded list does not start out
                // filtered by an old term.
                TextoParaBusca = string.Empty;
                // List-changed events are off during the bulk fill so the grid is not refreshed
                // once per added row.
                Notas.RaiseListChangedEvents = false;
                Notas.ClearAll();
                foreach (var nota in notas.Notas)
                {
                    Notas.AddItem(new NotaVM(nota));
                }

                // The filter manager is built from the note rows before the totals row is
                // appended, so its list never contains the totals row.
                filterManager = new FilterManager<NotaVM>(Notas.ToList());

                // The totals row receives the whole list and is always added last, which is why
                // other methods treat the final index as the totals line.
                Notas.AddItem(new SumarioVM(Notas));
                // Events are turned back on and a single `ResetBindings` redraws the grid once.
                Notas.RaiseListChangedEvents = true;
                Notas.ResetBindings();
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
        }

        private NotaVM extraiNotaSelecionada()
        {
            try
            {
                // Exactly one selected index is required, and it must not be the totals row at
                // `Notas.Count - 1`.
                if (!IndicesDasNotasSelecionadas.Any())
                {
                    throw new Exception("Nenhuma nota selecionada!");
                }
                if (IndicesDasNotasSelecionadas.Length > 1)
                {
                    throw new Exception("Para esta operação selecione apenas uma nota!");
                }
                int lastIndex = Notas.Count - 1;
                if (IndicesDasNotasSelecionadas.Contains(lastIndex))
                {
                    throw new Exception("Operação não permitida com a linha de total!");
                }

                int index = IndicesDasNotasSelecionadas.First();
                return Notas[index];
            }
            catch (Exception e)
            {
                // Only an exact `ArgumentOutOfRangeException` is turned into a user message; every
                // other exception is rethrown with `throw`, which keeps its stack trace.
                if (e.GetType() == typeof(ArgumentOutOfRangeException))
                {
                    throw new Exception("Nenhuma fatura selecionada!");
                }
                throw;
            }
        }

        private List<NotasFiscaisDeSaidaDTO.Nota> extraiNotasSelecionadas()
        {
            try
            {
                // Several notes may be selected here; the empty-selection and totals-row checks
                // are the same as for a single note.
                if (!IndicesDasNotasSelecionadas.Any())
                {
                    throw new Exception("Nenhuma nota selecionada!");
                }
                int lastIndex = Notas.Count - 1;
                if (IndicesDasNotasSelecionadas.Contains(lastIndex))
                {
                    throw new Exception("Operação não permitida com a linha de total!");
                }

                List<NotasFiscaisDeSaidaDTO.Nota> notas = new List<NotasFiscaisDeSaidaDTO.Nota>();
                // The underlying note DTOs are collected in the order the indices appear in the
                // selection.
                foreach (var index in IndicesDasNotasSelecionadas)
                {
                    notas.Add(Notas[index].Nota);
                }

                return notas;
            }
            catch (Exception e)
            {
                // An index that no longer exists in the list, for example after a reload, is
                // reported as a note that is no longer available.
                if (e.GetType() == typeof(ArgumentOutOfRangeException))
                {
                    throw new Exception("A nota selecionada não está mais disponível!");
                }
                throw;
            }
        }

        private NotaFiscalDeSaidaDTO criaNota(EmpresaDTO empresa, ContaContabilDTO contaDeReceita, UnidadeDeNegocioDTO unidadeDeNegocio,
            InscricaoEstadualDTO inscricaoEstadual, AnoAgricolaDTO anoAgricola, TipoDeNotaFiscalDeSaidaVO tipo)
        {
            // Inscription, crop year, revenue account and business unit may be null; each
            // dependent field then becomes null, or 0 where a non-null number is needed, and
            // emission and exit dates both take the current time.
            NotaFiscalDeSaidaDTO nota = new NotaFiscalDeSaidaDTO()
            {
                IdEmpresa = empresa.Id,
                NomeDaEmpresa = empresa.RazaoSocial,
                Tipo = tipo,
                SerieNotaFiscal = inscricaoEstadual?.SerieNF,
                IdInscricaoEstadual = inscricaoEstadual?.Id,
                NumeroDaInscricaoEstadual = inscricaoEstadual?.Numero,
                DescricaoDaInscricaoEstadual = inscricaoEstadual?.Descricao,
                IdAnoAgricola = anoAgricola?.Id,
                NomeDoAnoAgricola = anoAgricola?.AnoFormatado,
                TipoDeNotaFiscal = TipoDeNotaFiscalVO.Saida.Id,
                Finalidade = FinalidadeDeNFeVO.Normal.Codigo,
                DataDeEmissao = DateTime.Now,
                DataDeSaida = DateTime.Now,
                IsConsumidorFinal = 0,
                NotasReferenciadas = new List<NotaFiscalDeSaidaDTO.NotaReferenciadaDTO>(),
                Duplicatas = tipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscal ?
                    new List<NotaFiscalDeSaidaDTO.DuplicataDTO>() : new List<NotaFiscalDeSaidaDTO.DuplicataDTO>() { new NotaFiscalDeSaidaDTO.DuplicataDTO() },
                Retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO>(),
            };

            // A default stock item id of 0 means none is configured; all stock-item fields below
            // then fall back to 0, null or false.
            ItemDeEstoqueDTO itemDeEstoque = IdItemDeEstoquePadrao == 0 ? null : Cache.ItemDeEstoqueCache.Consulta(IdItemDeEstoquePadrao);

            NotaFiscalDeSaidaDTO.ItemDTO item = new NotaFiscalDeSaidaDTO.ItemDTO()
            {
                CodificacaoDoCredito = new CodificacaoContabilDTO()
                {
                    IdContaContabil = contaDeReceita?.Id ?? 0,
                    IdUnidadeDeNegocio = unidadeDeNegocio?.Id,
                    CodigoReduzido = contaDeReceita?.CodigoReduzido ?? 0,
                    Classificacao = contaDeReceita?.Classificacao,
                    NomeDaContaContabil = contaDeReceita?.Nome,
                    NomeDaUnidadeDeNegocio = unidadeDeNegocio?.Nome
                },
                ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO()
                {
                    AliquotaIcmsAdRem = itemDeEstoque?.InfoCombustivel?.AliquotaIcmsAdRem ?? 0,
                    CodigoAnp = itemDeEstoque?.InfoCombustivel?.CodigoAnp,
                    Id = itemDeEstoque?.Id ?? 0,
                    IdContaDeEstoque = itemDeEstoque?.Grupo?.IdContaContabil,
                    IdGrupo = itemDeEstoque?.IdGrupo ?? 0,
                    IdUnidadeDeMedida = itemDeEstoque?.IdUnidade ?? 0,
                    Nome = itemDeEstoque?.Nome,
                    NomeAnp = itemDeEstoque?.InfoCombustivel?.NomeAnp,
                    IsIncideIS = itemDeEstoque?.IsIncideIS ?? false
                },
                IdImovelRural = IsIrpfAtivado ? inscricaoEstadual?.IdImovelPrincipal : null
            };
            // `Itens` is not set in the initializer above, so this `Add` depends on the DTO
            // supplying the list itself.
            nota.Itens.Add(item);
            return nota;
        }

        private void pesquisaNotas()
        {
            try
            {
                view.showWaitCursor();
                Notas.RaiseListChangedEvents = false;
                // Events stay off during the search; the finally block turns them back on and
                // refreshes the grid even if the search throws. The totals row stays, last.
                Notas.Search(TextoParaBusca, 1);
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                Notas.RaiseListChangedEvents = true;
                // The grid is refreshed whether or not the search threw.
                Notas.ResetBindings();
                view.showDefaultCursor();
            }
        }

        private void enviaNFePorEmail(NFeConector conector, EmpresaDTO empresa, NotaVM notaVM, string chaveDeAcesso, string arquivoXml)
        {
            // gera o pdf de envio
            string caminhoXml = FileWriter.Write(arquivoXml.ToMemoryStream(), chaveDeAcesso + ".xml");
            // The XML goes to a file named after the access key, and the DANFE PDF is generated
            // from the same XML with the company logo.
            string caminhoPdf = conector.GeraDanfeEmPdf(arquivoXml, chaveDeAcesso, empresa.Logotipo);

            // envia a nota por email ao destinatário
            enviaNFePorEmail(notaVM.Nota, caminhoXml, caminhoPdf);

            // marca como enviada por email e informa ao usuário
            view.showWaitCursor();
            // The send is recorded only after the email overload returns; nothing here catches
            // exceptions, so a failure reaches the caller and leaves the send unrecorded.
            Services.Vendas.RegistraEnvioDeNFesPorEmail(Login.SessionId, new int[] { notaVM.Nota.Id });
            view.showInfo("NF-e enviada por e-mail ao destinatário!");
        }
    }
}
