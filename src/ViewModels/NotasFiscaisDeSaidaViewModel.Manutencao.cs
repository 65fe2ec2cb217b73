/*
 * Drives the import, creation, editing, deletion and copying of outgoing invoices for this view
 * model. Each action follows the same pattern: show a wait cursor, do the work, report any
 * exception through view.showMessage, and restore the default cursor in finally. Notes come from a
 * file through a builder (import), from a new DTO (include), or from the REST endpoint (edit and
 * copy), with companies, clients, units, stock items and accounts resolved from the shared Cache.
 * The Notas list changes only after view.ApresentaNota returns true. IncluiNota and AlteraNota
 * also save Preferencias as JSON afterwards.
 */
namespace GarraNo.ViewModels
{
    using DataTransfer.DTO;
    using Facilities.Caches;
    using GRBase.viewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WebserviceClients.Rest;

    public partial class NotasFiscaisDeSaidaViewModel : VmBase
    {
        /// <summary>
        /// Every user cancel along the way returns without touching Notas. Failures such as an
        /// unknown issuer or a missing year are thrown and end up as a message in the catch block.
        /// </summary>
        public void ImportaNota(string nomeDoArquivo)
        {
            try
            {
                view.showWaitCursor();

                // The builder receives the default type, state registrations and cached natures of
                // operation. Ids of company, client, year, units and stock items are resolved by
                // the steps below, not by the builder.
                var nota = new Builders.NotaFiscalDeSaidaBuilder().DesserializaNota(nomeDoArquivo, TipoPadrao, InscricoesEstaduais, CacheLocal.NaturezasDeOperacoes);

                var empresa = Cache.EmpresaCache.ConsultaEmpresaPeloCnpjCpf(nota.CnpjCpfDaEmpresa);

                // There is no path to register a company here, so an issuer whose CNPJ/CPF is not
                // cached aborts the whole import.
                if (empresa == null)
                {
                    throw new Exception("O emitente " + nota.CnpjCpfDaEmpresa + " - " + nota.NomeDaEmpresa + " não consta no cadastro de empresas!");
                }

                nota.IdEmpresa = empresa.Id;
                nota.NomeDaEmpresa = empresa.RazaoSocial;

                var cliente = Cache.ClienteFornecedorCache.ConsultaPeloCnpjCpf(nota.CnpjCpfDoCliente);

                // For a known client, the cached name, state registration and client account
                // replace whatever the file supplied.
                if (cliente != null)
                {
                    nota.IdCliente = cliente.Id;
                    nota.NomeDoCliente = cliente.Nome;
                    nota.NumeroDaInscricaoEstadualDoCliente = cliente.InscricaoEstadual;
                    nota.IdContaContabilDoCliente = cliente.IdContaCliente;
                }

                // A zero id means no registered client was matched. The user can register the
                // recipient from the same file or abort the import.
                if (nota.IdCliente == 0)
                {
                    var message = "Cliente " + nota.NomeDoCliente + " não cadastrado!\n" +
                        "Deseja cadastrar agora?";

                    if (!view.Confirma(message))
                    {
                        return;
                    }

                    // The recipient is built again from the file with the cached municipalities
                    // and gets the parameterized clients account. If that parameter is missing,
                    // both account fields are left null.
                    cliente = new Builders.ClienteBuilder().DesserializaDestinatario(nomeDoArquivo, true, false, Cache.MunicipioCache.Municipios);

                    var contaCliente = Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_CLIENTES");
                    cliente.IdContaCliente = contaCliente?.Id;
                    cliente.ContaContabilCliente = contaCliente;

                    if (!view.EditaCliente(cliente))
                    {
                        return;
                    }

                    // The id is read only after EditaCliente returned true. The new client is then
                    // added to the cache, so a later import of the same CNPJ/CPF finds it.
                    nota.IdCliente = cliente.Id;
                    nota.IdContaContabilDoCliente = cliente.IdContaCliente;

                    Cache.ClienteFornecedorCache.Adiciona(cliente);
                }

                // Checks the server for an existing note with the same access key, or with the
                // same number and series for this issuer.
                var n = WebserviceClients.Services.Vendas.ConsultaNotaFiscalDeSaidaPelaChaveOuNumero(Facilities.classes.Login.SessionId, nota.ChaveDeAcesso, nota.IdEmpresa, nota.NumeroNotaFiscal, nota.SerieNotaFiscal);

                if (n != null)
                {
                    // Comparing keys decides which cause to report: equal keys mean the key is
                    // duplicated, otherwise number and series matched. In both cases the import
                    // stops, after optionally showing the stored note read-only.
                    var erro = n.ChaveDeAcesso == nota.ChaveDeAcesso ? "Chave de acesso já consta no sistema!" : "Número e série de nota deste emitente já consta no sistema!";

                    if (!view.Confirma(erro + "\nQuer visualizar?"))
                    {
                        return;
                    }
                    view.ApresentaNota(n, true);
                    return;
                }

                // The agricultural year is chosen by departure date, and a date outside every
                // registered year aborts the import.
                var ano = Cache.AnoAgricolaCache.Consulta(nota.DataDeSaida);

                if (ano == null)
                {
                    throw new Exception ("Ano não cadastrado!");
                }

                nota.IdAnoAgricola = ano.Id;
                nota.NomeDoAnoAgricola = ano.AnoFormatado;

                // Remembers abbreviations the user mapped to an existing unit, so later items with
                // the same raw abbreviation are not asked again. Keys are not trimmed or
                // uppercased, unlike the cache comparison.
                var unidadesEncontradas = new Dictionary<string, UnidadeDeMedidaDTO>();
                foreach (var item in nota.Itens)
                {
                    // The match ignores case and surrounding spaces. For example, " kg" in the
                    // file finds a cached "KG". The item then takes the unit's basic unit id when
                    // one is set, otherwise the unit's own id.
                    var unidade = Cache.UnidadeDeMedidaCache.Unidades.FirstOrDefault(u => u.Abreviatura.Trim().ToUpper() == item.AbreviaturaDaUnidadeDeMedida.Trim().ToUpper());

                    if (unidade != null)
                    {
                        item.IdUnidadeDeMedida = unidade.Id;
                        item.IdUnidadeDeMedida = unidade.IdUnidadeBasica ?? unidade.Id;
                        continue;
                    }

                    if (unidadesEncontradas.TryGetValue(item.AbreviaturaDaUnidadeDeMedida, out unidade))
                    {
                        item.IdUnidadeDeMedida = unidade.Id;
                        item.AbreviaturaDaUnidadeDeMedida = unidade.Abreviatura;
                        continue;
                    }

                    var m = "A unidade de medida '" + item.AbreviaturaDaUnidadeDeMedida + "' não está cadastrada!";
                    // The dialog's button text selects the branch. A newly included unit goes into
                    // the cache, so later items with that abbreviation match at the cache lookup.
                    // Any unlisted answer leaves the item unchanged and moves on.
                    switch (view.ExibeMensagemDeUnidadeNaoCadastrada(m))
                    {
                        case "Cancelar":
                            return;
                        case "Incluir no cadastro":
                            unidade = new UnidadeDeMedidaDTO { Abreviatura = item.AbreviaturaDaUnidadeDeMedida };
                            if (!view.EditaUnidadeDeMedida(unidade))
                            {
                                return;
                            }
                            Cache.UnidadeDeMedidaCache.Adiciona(unidade);
                            item.IdUnidadeDeMedida = unidade.Id;
                            item.AbreviaturaDaUnidadeDeMedida = unidade.Abreviatura;
                            break;
                        case "Utilizar unidade já cadastrada":
                            unidade = view.SelecionaUnidadeDeMedida(Cache.UnidadeDeMedidaCache.UnidadesAtivas);
                            if (unidade == null)
                            {
                                return;
                            }
                            unidadesEncontradas.Add(item.AbreviaturaDaUnidadeDeMedida, unidade);
                            item.IdUnidadeDeMedida = unidade.Id;
                            item.AbreviaturaDaUnidadeDeMedida = unidade.Abreviatura;
                            break;
                        default:
                            break;
                    }
                }

                foreach (var item in nota.Itens)
                {
                    ItemDeEstoqueDTO busca;

                    // With a default stock item configured, every item is bound to it and the
                    // name/code search below is skipped. If the default id is not in the cache,
                    // items keep what the file gave them.
                    if (IdItemDeEstoquePadrao > 0)
                    {
                        busca = Cache.ItemDeEstoqueCache.Consulta(IdItemDeEstoquePadrao);

                        if (busca != null)
                        {
                            item.ItemDeEstoque.Id = busca.Id;
                            item.ItemDeEstoque.IdUnidadeDeMedida = busca.IdUnidade;
                            item.ItemDeEstoque.Nome = busca.Nome;
                            item.ItemDeEstoque.IdContaDeEstoque = busca.Grupo.IdContaContabil;
                            item.ItemDeEstoque.IdGrupo = busca.IdGrupo;
                            item.ItemDeEstoque.IsIncideIS = busca.IsIncideIS;
                        }

                        continue;
                    }

                    // Otherwise the first active item wins whose code equals the item's reference,
                    // when a reference exists, or whose name contains the description, both
                    // compared trimmed and uppercased.
                    busca = Cache.ItemDeEstoqueCache.ItensAtivos.Where (i => (!string.IsNullOrEmpty(item.ItemDeEstoque.Referencia) && i.Codigo == item.ItemDeEstoque.Referencia) || i.Nome.Trim().ToUpper().Contains(item.Especificacoes.Trim().ToUpper())).FirstOrDefault();

                    if (busca != null)
                    {
                        item.ItemDeEstoque.Id = busca.Id;
                        item.ItemDeEstoque.IdUnidadeDeMedida = busca.IdUnidade;
                        item.ItemDeEstoque.Nome = busca.Nome;
                        item.ItemDeEstoque.IdContaDeEstoque = busca.Grupo.IdContaContabil;
                        item.ItemDeEstoque.IdGrupo = busca.IdGrupo;
                    }
                }

                foreach (var item in nota.Itens)
                {
                    // The preferred storage location is applied to every item, but only when it is
                    // among the permitted locations. SingleOrDefault throws if two permitted
                    // locations share that id.
                    var idLocal = Facilities.classes.Login.GetPreferenciaAsInt("ID_LOCAL_DE_ARMAZENAGEM");

                    if (idLocal != null)
                    {
                        var local = Cache.LocalDeArmazenagemCache.LocaisPermitidos.Where (l => l.Id == idLocal).SingleOrDefault ();

                        if (local != null)
                        {
                            item.IdLocalDeArmazenagem = local.Id;
                            item.NomeDoLocalDeArmazenagem = local.Nome;
                        }
                    }
                }

                // Credit accounts come either from the last classification the server recorded for
                // each CFOP, or, for the services vertical, from the revenue account preference.
                if (IsClassificarPeloCfop)
                {
                    // Holds the last CFOP looked up, so consecutive items with the same CFOP reuse
                    // one server call. For example, CFOPs 5102, 5102, 6102 cause two calls. A CFOP
                    // equal to the initial 0 never triggers a lookup, and its item gets an empty
                    // coding.
                    int? idConta = 0;
                    var idCfop = 0;

                    foreach (var item in nota.Itens)
                    {
                        item.CodificacaoDoCredito = new CodificacaoContabilDTO();

                        if (item.CfopSaida != null)
                        {
                            if (idCfop != item.CfopSaida.Value)
                            {
                                idCfop = item.CfopSaida.Value;
                                idConta = WebserviceClients.Services.Vendas.ConsultaUltimaClassificacaoContabilDoCfop(Facilities.classes.Login.SessionId, idCfop);
                            }

                            // A null or zero answer from the server leaves the item's credit
                            // coding empty but still allocated.
                            if (idConta != null && idConta != 0)
                            {
                                var cc = Cache.ContaContabilCache.ConsultaContaPorId(idConta);

                                if (cc != null)
                                {
                                    item.CodificacaoDoCredito.IdContaContabil = cc.Id;
                                    item.CodificacaoDoCredito.Classificacao = cc.Classificacao;
                                    item.CodificacaoDoCredito.CodigoReduzido = cc.CodigoReduzido;
                                    item.CodificacaoDoCredito.NomeDaContaContabil = cc.Nome;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Vertical == "Serviços")
                    {
                        foreach (var item in nota.Itens)
                        {
                            item.CodificacaoDoCredito = new CodificacaoContabilDTO();

                            // The same preference is read for each item, so all items get the same
                            // revenue account when it exists in the cache.
                            var idConta = Facilities.classes.Login.GetPreferenciaAsInt("ID_CONTA_DE_RECEITA");
                            var cc = Cache.ContaContabilCache.ConsultaContaPorId(idConta);

                            if (cc != null)
                            {
                                item.CodificacaoDoCredito.IdContaContabil = cc.Id;
                                item.CodificacaoDoCredito.Classificacao = cc.Classificacao;
                                item.CodificacaoDoCredito.CodigoReduzido = cc.CodigoReduzido;
                                item.CodificacaoDoCredito.NomeDaContaContabil = cc.Nome;
                            }
                        }
                    }
                }

                // Relies on the blocks above having created CodificacaoDoCredito for each item. In
                // the services vertical both branches do, so the business unit can be written
                // without a null check.
                if (Vertical == "Serviços")
                {
                    foreach (var item in nota.Itens)
                    {
                        var idUnidade = Facilities.classes.Login.GetPreferenciaAsInt("ID_UNIDADE_DE_NEGOCIO");
                        var u = Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas.Where(l => l.Id == idUnidade).SingleOrDefault();

                        if (u != null)
                        {
                            item.CodificacaoDoCredito.IdUnidadeDeNegocio = u.Id;
                            item.CodificacaoDoCredito.NomeDaUnidadeDeNegocio = u.Nome;
                        }
                    }
                }

                // Only a plain NotaFiscal type can skip confirmation, and only when the preference
                // is set; the preference defaults to false.
                nota.DispensaConfirmacao = nota.Tipo == Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscal && Facilities.classes.Login.GetPreferenciaAsBool("NotaFiscalDeSaidaDispensaConfirmacao", false);

                // Totals are computed before the note is shown, so the view opens with consistent
                // values.
                CalculaETotaliza(nota);

                if (!view.ApresentaNota (nota, false))
                {
                    return;
                }

                // The saved note is copied into a new list row placed before the current last
                // entry, then bindings are refreshed.
                var notaVM = new NotaVM(new NotasFiscaisDeSaidaDTO.Nota());
                notaVM.Atualiza(nota);
                this.Notas.InsertNewItem(this.Notas.Count - 1, notaVM);
                this.Notas.ResetBindings();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally { view.showDefaultCursor(); }
        }

        /// <summary>
        /// Returns true only when the user saves the new note. It returns false when inclusion is
        /// disabled, the dialog is cancelled, or an error was shown.
        /// </summary>
        public bool IncluiNota(Constants.VO.TipoDeNotaFiscalDeSaidaVO tipo)
        {
            try
            {
                if (!IsInclusaoHabilitada)
                {
                    return false;
                }

                view.showWaitCursor();

                var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.RazaoSocial).ToList();

                if (!empresas.Any())
                {
                    throw new Exception("Nenhuma empresa ativa encontrada!");
                }

                // The preferred company is used when set. First throws if it is no longer among
                // the active companies, and the catch block then reports the error.
                var empresa = (Preferencias.IdEmpresa ?? 0) == 0 ? empresas.First() : empresas.First (c => c.Id == Preferencias.IdEmpresa);
                // Without a preferred registration, the first registration of the chosen company
                // is used. Otherwise the preferred one is used only if it is active, else null.
                var inscricao = ((preferencias.IdInscricaoEstadual ?? 0) == 0) ? CacheLocal.InscricoesEstaduais.FirstOrDefault (i => i.IdEmpresa == empresa.Id) : CacheLocal.InscricoesEstaduais.FirstOrDefault (i => i.Id == preferencias.IdInscricaoEstadual && i.Ativa == true);

                NotaFiscalDeSaidaDTO nota;

                // The agricultural vertical starts from the preferred active year only. Other
                // verticals prefill the revenue account and business unit from login preferences
                // and take the year containing today.
                if (Vertical == "Agrícola")
                {
                    var ano = Preferencias.IdAnoAgricola == null ? null : Cache.AnoAgricolaCache.AnosAgricolasAtivos.FirstOrDefault (a => a.Id == Preferencias.IdAnoAgricola);

                    nota = criaNota(empresa, null, null, inscricao, ano, tipo);
                    nota.DispensaConfirmacao = nota.Tipo == Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscal && Facilities.classes.Login.GetPreferenciaAsBool("NotaFiscalDeSaidaDispensaConfirmacao", false);
                }
                else
                {
                    var idConta = Facilities.classes.Login.GetPreferenciaAsInt("ID_CONTA_DE_RECEITA");
                    var contaContabil = Cache.ContaContabilCache.ConsultaContaPorId(idConta);

                    var idUnidade = Facilities.classes.Login.GetPreferenciaAsInt("ID_UNIDADE_DE_NEGOCIO");
                    var unidadeDeNegocio = idUnidade == null ? null : Cache.UnidadeDeNegocioCache.Consulta(idUnidade.Value);

                    var anoAgricola = Cache.AnoAgricolaCache.Consulta(DateTime.Today);

                    nota = criaNota(empresa, contaContabil, unidadeDeNegocio, inscricao, anoAgricola, tipo);
                }

                if (!view.ApresentaNota(nota, false))
                {
                    return false;
                }

                var notaVM = new NotaVM(new NotasFiscaisDeSaidaDTO.Nota());
                notaVM.Atualiza(nota);
                this.Notas.InsertNewItem(this.Notas.Count - 1, notaVM);
                this.Notas.ResetBindings();

                // The choices made in the saved note become the defaults for the next inclusion
                // and are persisted as JSON under the login preferences.
                Preferencias.IdAnoAgricola = nota.IdAnoAgricola;
                Preferencias.IdEmpresa = nota.IdEmpresa;
                Preferencias.IdInscricaoEstadual = nota.IdInscricaoEstadual.GetValueOrDefault();
                Facilities.classes.Login.SetPreferencia("PreferenciasNotaFiscalDeSaida", Newtonsoft.Json.JsonConvert.SerializeObject(Preferencias));
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
                return false;
            }
            finally { view.showDefaultCursor(); }

            return true;
        }

        /// <summary>
        /// Without edit permission, the method falls back to ConsultaNota instead of opening the
        /// editor.
        /// </summary>
        public void AlteraNota()
        {
            try
            {

                if (!IsAlteracaoHabilitada)
                {
                    ConsultaNota();
                    return;
                }

                var selecionado = extraiNotaSelecionada();

                view.showWaitCursor();
                // The full note is fetched again from the API by the row's id instead of reusing
                // the list row. Cancelled NF-e are opened read-only.
                var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", selecionado.Id.Value);
                var visaoApenasLeitura = nota.SituacaoNFe == "Cancelada";

                if (!view.ApresentaNota(nota, visaoApenasLeitura))
                {
                    return;
                }

                // Only after a save does the selected row take the edited values; the last row is
                // then told to refresh all its bindings.
                selecionado.Atualiza(nota);
                Notas.LastOrDefault()?.NotifyAll();

                Preferencias.IdAnoAgricola = nota.IdAnoAgricola;
                Preferencias.IdEmpresa = nota.IdEmpresa;
                Preferencias.IdInscricaoEstadual = nota.IdInscricaoEstadual.GetValueOrDefault();
                Facilities.classes.Login.SetPreferencia("PreferenciasNotaFiscalDeSaida", Newtonsoft.Json.JsonConvert.SerializeObject(Preferencias));
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally { view.showDefaultCursor(); }
        }

        /// <summary>
        /// Deletion needs edit permission and is refused for authorized or cancelled NF-e before
        /// the user is asked to confirm.
        /// </summary>
        public void ExcluiNota()
        {
            try
            {
                if (!IsAlteracaoHabilitada)
                {
                    ConsultaNota();
                    return;
                }

                view.showWaitCursor();

                NotasFiscaisDeSaidaViewModel.NotaVM nota = extraiNotaSelecionada();

                if (nota.SituacaoNFe == "Autorizada" || nota.SituacaoNFe == "Cancelada")
                {
                    throw new Exception("Operação não permitida para NF-e " + nota.SituacaoNFe.ToLower() + "!");
                }

                if (!view.Confirma("Confirma exclusão?"))
                {
                    return;
                }

                view.showWaitCursor();

                // The row is removed from Notas only after the server call returned without an
                // exception.
                WebserviceClients.Services.Vendas.ExcluiNotaFiscalDeSaida(Facilities.classes.Login.SessionId, nota.Id.Value);
                Notas.RemoveItem(nota);
                Notas.ResetBindings();
            }
            catch (Exception ex)
            {
                // A server error whose message contains "deadlock" in any case gets a fixed retry
                // message instead of the raw exception.
                if (ex.Message.ToUpper().Contains("DEADLOCK"))
                {
                    view.showMessage("Não foi possível completar a transação porque o sistema está recalculando os custos médios do estoque. Por favor, aguardo alguns segundos e tente novamente!");
                }
                else
                {
                    view.showMessage(ex);
                }
            }
            finally { view.showDefaultCursor(); }
        }

        /// <summary>
        /// Opens a copy of the selected note as a new unsaved note. It returns true only when the
        /// user saves it, and false when copying is disabled, cancelled or fails.
        /// </summary>
        public bool CopiaNota()
        {
            try
            {
                if (!IsCopiaHabilitada)
                {
                    return false;
                }

                NotasFiscaisDeSaidaViewModel.NotaVM copiada = extraiNotaSelecionada();

                view.showWaitCursor();

                var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", copiada.Id.Value);

                // Declared before the checks but only called after them, so it always sees a
                // non-null note with an active nature of operation. It clears ids, SEFAZ status,
                // numbers, timestamps, receipts and links on the note and on every item, volume,
                // duplicate and retention, and sets both dates to now.
                void inicializaCampos()
                {
                    nota.ChaveDeAcesso = null;
                    nota.CodigoSituacaoSefaz = null;
                    nota.DataDaConfirmacaoDeEntrega = default(DateTime?);
                    nota.DataEHoraDaPesagem = default(DateTime?);
                    nota.DataDeEmissao = DateTime.Now;
                    nota.DataDeSaida = DateTime.Now;
                    nota.Id = 0;
                    nota.IdFatura = default (int?);
                    nota.IdPesagem = default (int?);
                    nota.MotivoRejeicaoSefaz = null;
                    nota.NumeroDoTicketDePesagem = default(int?);
                    nota.NumeroNotaFiscal = null;
                    nota.NumeroReciboSefaz = null;
                    nota.SituacaoNFe = null;
                    nota.TimeStamp = null;
                    nota.ValorRecebido = 0m;
                    nota.NotasReferenciadas = null;
                    nota.Eventos.Clear();

                    foreach (var i in nota.Itens)
                    {
                        i.ClassificacaoDoProduto = null;
                        i.Id = 0;
                        i.IdNota = 0;
                        i.IdRomaneio = default(int?);
                        i.TimeStamp = null;
                        i.ValorUnitarioConfirmado = default(decimal?);

                        // IBS/CBS data on an item is kept only after its ids are reset.
                        if (i.IbsCbsIs?.IbsCbs != null)
                        {
                            i.IbsCbsIs.IbsCbs.Id = 0;
                            i.IbsCbsIs.IbsCbs.IdOrigem = 0;

                            //Remove o valor de situação tributária e classificação tributária caso seja
                            //cópia de nota com o item compatível com o que está no cadastro da parametrização da natureza de operação
                            if (nota.NaturezaDeOperacao?.ParametrosIbsCbs != null)
                            {
                                // The lookup tries the parameter for the item's stock item and
                                // group first, and falls back to the general one called with
                                // default arguments.
                                var textoIbsCbs = nota.NaturezaDeOperacao.ObtemParametroIbsCbs(i.ItemDeEstoque.Id, i.ItemDeEstoque.IdGrupo);
                                if (textoIbsCbs == null)
                                {
                                    textoIbsCbs = nota.NaturezaDeOperacao.ObtemParametroIbsCbs(default, default);
                                }

                                // The item's IBS/CBS data is dropped only when the resolved
                                // parameter defines both the tax situation and the tax class.
                                // Otherwise the copied values stay on the item.
                                if (textoIbsCbs?.SituacaoTributaria != null && textoIbsCbs?.ClasseTributaria != null)
                                {
                                    i.IbsCbsIs.IbsCbs = null;
                                }
                            }
                        }
                    }

                    foreach (var v in nota.Volumes)
                    {
                        v.Id = 0;
                        v.IdNota = 0;
                    }

                    foreach (var d in nota.Duplicatas)
                    {
                        d.IdContaAReceber = 0;
                        d.IdNota = 0;
                        d.ValorRecebido = 0m;
                    }

                    foreach (var r in nota.Retencoes)
                    {
                        r.Id = 0;
                        r.IdNota = 0;
                    }
                }

                // Guards the API result before any field is touched. Natures of operation that are
                // missing or inactive also block the copy.
                if (nota == null)
                {
                    throw new Exception("Nota fiscal não encontrada!");
                }

                if (nota.NaturezaDeOperacao == null)
                {
                    throw new Exception("Natureza de operação não encontrada!");
                }

                if (!nota.NaturezaDeOperacao.IsAtiva)
                {
                    throw new Exception("Operação não permitida para notas com natureza de operação inativa!");
                }

                inicializaCampos();

                // Tax parameters are loaded first. Retentions are then generated, calculated and
                // described; the amount to receive is computed; and the duplicates are
                // recalculated last.
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.CarregaParametrizacaoTributaria(nota);
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.GeraRetencoes(nota);
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.CalculaRetencoes(nota);
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.GeraTextoRetencoes(nota);
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.CalculaValorTotalParaRecebimento(nota);
                GRBase.BusinessRules.NotaFiscalDeSaidaBR.RecalculaDuplicatas(nota);

                // Accounting rules are applied only for natures of operation marked as
                // accountable.
                if (nota.NaturezaDeOperacao.IsContabilizavel)
                {
                    GRBase.BusinessRules.NotaFiscalDeSaidaBR.AplicaRegraDeContabilizacao(nota);
                }

                if (!view.ApresentaNota(nota, false))
                {
                    return false;
                }

                // A new row replaces the local reference, so the original row in Notas stays
                // untouched while the copy is inserted before the last entry.
                copiada = new NotaVM(new NotasFiscaisDeSaidaDTO.Nota());
                copiada.Atualiza(nota);
                this.Notas.InsertNewItem(this.Notas.Count - 1, copiada);
                this.Notas.LastOrDefault()?.NotifyAll();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
                return false;
            }
            finally { view.showDefaultCursor(); }
            return true;
        }
    }
}
