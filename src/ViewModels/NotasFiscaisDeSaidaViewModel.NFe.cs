/*
 * Drives the NF-e actions of the outgoing-invoice screen: transmission, DANFE viewing and preview,
 * cancellation, correction letters, XML export, event listing and e-mail delivery. Each public
 * method takes rows by index from Notas and checks their state and the configuration. It then
 * calls the REST API or the vendas services, and may use an NFeConector set up with the emitting
 * company (and often its state registration) to sign XML or send Sefaz events. Every method
 * catches exceptions and shows them through view.showMessage, and its finally block restores the
 * default cursor. Local status changes are written to the row's Nota object and made visible with
 * Notas.ResetBindings.
 */
using DataTransfer.DTO;
using Facilities.classes;
using Facilities.Caches;
using GRBase.viewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using GarraNo.Interfaces;
using WebserviceClients.Services;
using WebserviceClients.Rest;
using Constants.VO;
using GRNFe.Conector;
using Infra.TypeExtension;
using System.Xml;
using Presentation.Infra.Context;
using GRBase.generico;
using Constants;
using FacilitiesVendasServices = WebserviceClients.Services.Vendas;
using Infra.Type;

namespace GarraNo.ViewModels
{
    public partial class NotasFiscaisDeSaidaViewModel : VmBase
    {
        /// <summary>
        /// Transmits the first selected note. The isTransmitindoNFe flag is checked and set on
        /// entry and cleared in the finally block. For a client with overdue receivables it may
        /// request or check an approval instead of transmitting.
        /// </summary>
        public void TransmiteNFe(IEnumerable<int> indices)
        {
            try
            {
                if (isTransmitindoNFe)
                    throw new Exception("Já está transmitindo!");

                isTransmitindoNFe = true;
                // Returning here still runs the finally block, so the flag set just above is
                // cleared again.
                if (!IsEmissaoDeNFeHabilitada)
                    return;

                // Indices are validated before indexing, and only the first index is used even if
                // several were passed.
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                var nota = Notas[indices.First()];

                var emitente = (EmpresaDTO)null;
                var xmlParaTransmissao = (string)null;

                // The overdue-client flow runs only when approval is required and the current user
                // lacks the permission to sell to defaulting clients. Otherwise execution goes
                // straight to the emitter checks.
                if (IsRequerAprovacaoParaVendasAInadimplentes && !IsPossuiPermissaoParaVendaAInadimplente)
                {
                    var cliente = RestClient.Get<ClienteFornecedorDTO>("FinanceiroAPI/ClientesFornecedores/ClienteFornecedor", nota.Nota.IdCliente);

                    if (cliente == null)
                        throw new Exception("Cliente não encontrado!");

                    // A null or empty list of overdue receivables skips the approval flow
                    // entirely.
                    if (cliente.ContasAReceberEmAtraso != null && cliente.ContasAReceberEmAtraso.Any())
                    {
                        view.showWaitCursor();
                        // The note is reloaded from the API. Its Id keys the approval lookup, and
                        // the note feeds any new request.
                        var notaOriginal = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", nota.Id.Value);

                        if (notaOriginal == null)
                            throw new Exception("Nota não encontrada!");

                        view.showWaitCursor();
                        // Fetches the latest approval for the sale-to-defaulting-client operation
                        // on this note. Its state picks one of the outcomes below.
                        var aprovacao = RestClient.Get<AprovacaoDTO>("AdministracaoAPI/Aprovacoes/UltimaAprovacao", OperacaoAAprovarVO.VendaAInadimplente.Codigo, notaOriginal.Id);
                        view.showDefaultCursor();

                        // With no approval or a cancelled one, a new request is built and posted,
                        // and the method returns without transmitting. A null request from
                        // geraSolicitacaoDeVendaAInadimplente posts nothing but still returns.
                        if (aprovacao == null || aprovacao.IsCancelada)
                        {
                            var novaSolicitacao = geraSolicitacaoDeVendaAInadimplente(notaOriginal, cliente);

                            if (novaSolicitacao != null)
                            {
                                view.showWaitCursor();
                                RestClient.Post("VendasAPI/NotasFiscaisDeSaida/SalvaSolicitacaoDeVendaAInadimplente", novaSolicitacao);
                                view.showDefaultCursor();
                            }

                            return;
                        }
                        else if (aprovacao.IsPendente)
                            throw new Exception("O cliente está inadimplente e a operação está pendente de aprovação");
                        else if (aprovacao.IsIndeferida)
                        {
                            // On a rejected approval the user may resend a request, and either
                            // answer ends the method without transmitting. The message shows the
                            // evaluator's name and the evaluation date as dd/MM/yyyy.
                            if (view.Confirma($"O cliente está inadimplente e a operação foi indeferida por {aprovacao.UsuarioAvaliador.Nome} em {aprovacao.DataDaAvaliacao:dd/MM/yyyy}. Deseja enviar uma nova solicitação?"))
                            {
                                var novaSolicitacao = geraSolicitacaoDeVendaAInadimplente(notaOriginal, cliente);

                                if (novaSolicitacao != null)
                                {
                                    view.showWaitCursor();
                                    RestClient.Post("VendasAPI/NotasFiscaisDeSaida/SalvaSolicitacaoDeVendaAInadimplente", novaSolicitacao);
                                    view.showDefaultCursor();
                                }
                            }

                            return;
                        }

                        // Reached only when the approval is not missing, cancelled, pending or
                        // rejected. A non-null message from validaAprovacaoDeVendaAInadimplente
                        // blocks transmission.
                        var mensagemDeErro = validaAprovacaoDeVendaAInadimplente(notaOriginal, aprovacao);

                        if (mensagemDeErro != null)
                            throw new Exception(mensagemDeErro);
                    }
                }

                // The emitter is read from the company cache by the row's IdEmpresa. A linked
                // certificate name is required before any signing step runs.
                emitente = Cache.EmpresaCache.Consulta(nota.IdEmpresa.Value);

                if (emitente == null)
                    throw new Exception("Empresa emitente não encontrada!");

                if (emitente.NomeCertificadoNFe == null)
                    throw new Exception("Emitente não possui um certificado digital vinculado!");

                view.showWaitCursor();
                // The unsigned XML is generated by the API from the note Id. Both branches below
                // sign it locally through NFeConector before it is sent.
                xmlParaTransmissao = RestClient.Post<string>("VendasAPI/NotasFiscaisDeSaida/GeraXmlEnvio", nota.Nota.Id);
                view.showDefaultCursor();

                // This system parameter picks the path. When true, the signed XML is posted to the
                // API, which returns the Sefaz response. Otherwise the client checks the state
                // registration and transmits by itself.
                if (Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("TRANSMITIR_NFE_PELO_SERVIDOR"))
                {
                    // In this branch the connector is initialized with the emitter only, without a
                    // state registration.
                    var conector = new NFeConector();
                    conector.InicializaComponente(emitente);

                    var xmlAssinado = conector.AssinaNFe(xmlParaTransmissao);

                    view.showWaitCursor();

                    var envelope = new EnvelopeArquivoXmlDTO
                    {
                        Id = nota.Nota.Id,
                        ArquivoXml = xmlAssinado
                    };

                    var retornoServidor = RestClient.Post<RetornoSefazDTO>("VendasAPI/NotasFiscaisDeSaida/TransmiteNFe", envelope);

                    view.showDefaultCursor();

                    // IsSucesso false becomes an exception. A successful call can still carry a
                    // rejection, which is handled below.
                    if (!retornoServidor.IsSucesso)
                        throw new Exception($"{retornoServidor.CStat} - {retornoServidor.XMotivo}");

                    // Status 100 is treated as authorization: the row is marked Autorizada, gets
                    // the access key and, if automatic sending is on, is e-mailed with the
                    // returned XML. Any other status marks the row Rejeitada and shows the code
                    // and reason.
                    if (retornoServidor.CStat == "100")
                    {
                        view.showInfo("NFe autorizada pela Sefaz!");
                        nota.Nota.SituacaoNFe = "Autorizada";
                        nota.Nota.ChaveDeAcesso = retornoServidor.ChaveDeAcesso;

                        if (IsEnvioAutomaticoNFe)
                            enviaNFePorEmail(conector, emitente, nota, retornoServidor.ChaveDeAcesso, retornoServidor.ArquivoXml);
                    }
                    else
                    {
                        nota.Nota.SituacaoNFe = "Rejeitada";
                        view.showMessage($"{retornoServidor.CStat} - {retornoServidor.XMotivo}");
                    }
                }
                else
                {
                    // On the client-side path, the state registration must exist and be enabled
                    // for NF-e before the connector is initialized with it.
                    var inscricaoEstadual = FacilitiesVendasServices.ConsultaInscricaoEstadual(Login.SessionId, nota.Nota.IdInscricaoEstadual);

                    if (inscricaoEstadual == null)
                        throw new Exception("Inscrição estadual do emitente não encontrada!");

                    if (!inscricaoEstadual.IsEmissaoDeNFeHabilitada)
                        throw new Exception("Inscrição estadual não habilitada para emissão de NFe!");

                    var conector = new NFeConector();
                    conector.InicializaComponente(emitente, inscricaoEstadual);
                    var xmlAssinado = conector.AssinaNFe(xmlParaTransmissao);

                    view.showWaitCursor();
                    // The wait cursor is left on here, and the finally block restores it after
                    // transmiteNFePelaAplicacaoCliente returns.
                    transmiteNFePelaAplicacaoCliente(conector, nota, emitente, xmlAssinado);
                }
                // Refreshes the bound grid so the local status changes appear. This is skipped
                // when any step above throws.
                Notas.ResetBindings();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
                isTransmitindoNFe = false;
            }
        }

        /// <summary>
        /// Opens the API-generated DANFE PDF of the first selected note. Only Autorizada or
        /// Cancelada notes qualify, and the null check comes first so ToLower in the next message
        /// never runs on null.
        /// </summary>
        public void ConsultaDanfe(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                var nota = Notas[indices.First()];

                if (nota.SituacaoNFe == null)
                    throw new System.Exception("Operação não permitida para nota não transmitida!");

                if (!new List<string>
                {
                    "Autorizada",
                    "Cancelada",
                }.Contains(nota.SituacaoNFe))
                    throw new System.Exception($"Operação não permitida para nota {nota.SituacaoNFe.ToLower()}!");

                view.showWaitCursor();
                var pdf = RestClient.Post<byte[]>("VendasAPI/NotasFiscaisDeSaida/GeraDanfe", nota.Nota.Id);

                // The PDF bytes are written to a file by FileWriter.Write, and the returned path
                // is handed to the view.
                var path = FileWriter.Write(pdf);
                view.showDefaultCursor();
                view.ApresentaDocumentoPdf(path);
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
        /// Shows a DANFE preview. Unlike ConsultaDanfe, this method refuses listed states:
        /// Autorizada, Cancelada and Enviada. A null status passes because Contains returns false,
        /// so ToLower is never reached on null. Example: a note with status Rejeitada passes and
        /// gets a preview.
        /// </summary>
        public void ConsutaDanfePreview(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                var nota = Notas[indices.First()];

                if (new List<string>
                {
                    "Autorizada",
                    "Cancelada",
                    "Enviada"
                }.Contains(nota.SituacaoNFe))
                    throw new System.Exception($"Operação não permitida para nota {nota.SituacaoNFe.ToLower()}!");

                view.showWaitCursor();
                var pdf = RestClient.Post<byte[]>("VendasAPI/NotasFiscaisDeSaida/GeraDanfePreview", nota.Nota.Id);

                var path = FileWriter.Write(pdf);
                view.showDefaultCursor();
                view.ApresentaDocumentoPdf(path);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
                isTransmitindoNFe = false;
            }
        }

        /// <summary>
        /// Cancels the first selected note at Sefaz using a justification the user types. It then
        /// records the cancellation event through the API and marks the row Cancelada.
        /// </summary>
        public void CancelaNFe(IEnumerable<int> indices)
        {
            try
            {
                if (!IsCancelamentoDeNFeHabilitado)
                    return;

                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                var nota = Notas[indices.First()];
                // The checks below use the note reloaded from the API, not the grid row, so status
                // and invoice link reflect the server.
                var notaOriginal = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", nota.Id.Value);

                if (notaOriginal == null)
                    throw new System.Exception("Nota fiscal não encontrada!");

                if (notaOriginal.SituacaoNFe == null)
                    throw new System.Exception("Nota não transmitida à Sefaz!");

                if (notaOriginal.SituacaoNFe != "Autorizada")
                    throw new System.Exception($"Operação não permitida para nota {notaOriginal.SituacaoNFe.ToLower()}!");

                // A note linked to an invoice (IdFatura set) cannot be cancelled here.
                if (notaOriginal.IdFatura != null)
                    throw new System.Exception("Operação não permitida para nota fiscal constante em fatura!");

                var emitente = Cache.EmpresaCache.Consulta(nota.IdEmpresa.Value);

                if (emitente == null)
                    throw new System.Exception("Emitente não cadastrado!");

                if (emitente.EnderecoDaSede == null)
                    throw new System.Exception("Endereço sede do emitente não definido!");

                // The emitter needs a head-office address and a defined tax regime before the
                // connector is set up.
                if (emitente.CodigoRegimeTributario == RegimeTributarioVO.NaoDefinido.Codigo)
                    throw new System.Exception("Regime tributário do emitente não definido!");

                var inscEstadual = FacilitiesVendasServices.ConsultaInscricaoEstadual(Login.SessionId, nota.Nota.IdInscricaoEstadual);

                if (inscEstadual == null)
                    throw new System.Exception("Inscrição estadual não encontrada!");

                // A null justification means the dialog was dismissed, and the method ends
                // silently. Line breaks become spaces and the text is trimmed, so "a\r\nb" becomes
                // "a  b" with two spaces.
                var justificativa = view.EditaJustificativaDeCancelamentoDeNFe();

                if (justificativa == null)
                    return;
                else
                    justificativa = justificativa.Replace("\n", " ").Replace("\r", " ").Trim();

                if (emitente.NomeCertificadoNFe == null)
                    throw new System.Exception("Emitente não possui um certificado digital vinculado!");

                view.showWaitCursor();

                var conector = new NFeConector();
                conector.InicializaComponente(emitente, inscEstadual);

                // The protocol to cancel comes from the note's event with status 100, the code the
                // transmission path treats as authorization. Without such an event the
                // cancellation is refused.
                var eventoSelecionado = notaOriginal.Eventos.FirstOrDefault(e => e.CodigoSituacao == "100");

                if (eventoSelecionado == null)
                    throw new System.Exception("Autorização de uso da nota fiscal não encontrada!");

                var retornoEvento = conector.CancelaNota(notaOriginal.ChaveDeAcesso, eventoSelecionado.NumeroProtocolo, justificativa);

                // The response is checked at two levels. The batch result must be 128, or it
                // becomes an exception; then the first event result decides. Status 135 registers
                // the cancellation, and any other code is only shown while the row keeps its
                // status.
                if (retornoEvento.cStat != "128")
                    throw new System.Exception($"{retornoEvento.cStat} - {retornoEvento.xMotivo}");

                if (retornoEvento.retEvento == null || !retornoEvento.retEvento.Any())
                    throw new System.Exception($"Nenhum retorno do evento!");

                var retornoDoEvento = retornoEvento.retEvento[0].infEvento;

                if (retornoDoEvento.cStat != "135")
                    view.showMessage($"{retornoDoEvento.cStat} - {retornoDoEvento.xMotivo}");
                else
                {
                    // DataEHora is the local clock time. This event sets no protocol number and no
                    // XML.
                    var novoEvento = new NotaFiscalDeSaidaDTO.EventoDTO
                    {
                        CodigoSituacao = retornoDoEvento.cStat,
                        DataEHora = DateTime.Now,
                        IdNota = notaOriginal.Id,
                        NomeEvento = "Cancelamento"
                    };

                    view.showWaitCursor();
                    RestClient.Post("VendasAPI/NotasFiscaisDeSaida/RegistraCancelamentoDeNFe", novoEvento);
                    // The row changes only after the API call returns. If
                    // RegistraCancelamentoDeNFe throws, the row keeps Autorizada.
                    nota.Nota.SituacaoNFe = "Cancelada";
                }

                Notas.ResetBindings();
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
        /// Exports the XML of each selected note into a folder the user picks, one file per note
        /// named by access key plus -nfe.xml. Several notes may be selected. An
        /// ArgumentOutOfRangeException ends the method without any message.
        /// </summary>
        public void BaixaArquivosXml(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);
                var notas = indices.Select(i => Notas[i]).ToList();

                // A single non-authorized note aborts the whole export before anything is fetched
                // or written.
                if (notas.Any(n => n.SituacaoNFe == null || n.SituacaoNFe != "Autorizada"))
                    throw new System.Exception("Operação não permitidas para notas não autorizadas!");

                view.showWaitCursor();
                // A note without an Id contributes 0 through GetValueOrDefault.
                var idsDasNotas = notas.Select(n => n.Id.GetValueOrDefault()).ToArray();
                var arquivoXml = FacilitiesVendasServices.ListaArquivosXmlDeNotasFiscaisDeSaida(Login.SessionId, idsDasNotas);

                if (arquivoXml == null)
                    throw new System.Exception($"Arquivos xml não encontrado!");

                view.showDefaultCursor();
                // The folder dialog opens only after the XMLs are fetched. A null result means the
                // user cancelled, and nothing is written.
                var pasta = view.SelecionaPastaParaExportacao();

                if (pasta == null)
                    return;

                view.showWaitCursor();

                foreach (var arquivo in arquivoXml.Notas)
                {
                    var nomeArquivo = $"{arquivo.ChaveDeAcesso}-nfe.xml";
                    FileWriter.Write(arquivo.ArquivoXml.ToMemoryStream(), $"{pasta}\\\\", nomeArquivo);
                }
            }
            catch (ArgumentOutOfRangeException) { }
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
        /// Sends a correction letter for the first selected authorized note, records it as an event
        /// and opens its PDF.
        /// </summary>
        public void EmiteCartaDeCorrecao(IEnumerable<int> indices)
        {
            try
            {
                if (!IsEmissaoDeNFeHabilitada)
                    return;

                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1, true);
                var nota = Notas[indices.First()];

                if (nota.SituacaoNFe == null)
                    throw new System.Exception("Nota não transmitida à Sefaz!");

                if (nota.SituacaoNFe != "Autorizada")
                    throw new System.Exception($"Operação não permitida para nota {nota.SituacaoNFe.ToLower()}!");

                // As with the cancellation justification, null ends the method silently, line
                // breaks become spaces and the text is trimmed.
                var textoCorrecao = view.EditaTextoDeCartaDeCorrecaoDeNFe();

                if (textoCorrecao == null)
                    return;
                else
                    textoCorrecao = textoCorrecao.Replace("\n", " ").Replace("\r", " ").Trim();

                view.showWaitCursor();
                var notaOriginal = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", nota.Id.Value);
                view.showDefaultCursor();

                if (notaOriginal == null)
                    throw new System.Exception("Nota não encontrada!");

                var emitente = Cache.EmpresaCache.Consulta(nota.IdEmpresa.Value);

                if (emitente == null)
                    throw new System.Exception("Emitente não cadastrado!");

                if (notaOriginal.IdInscricaoEstadual == null)
                    throw new System.Exception("Inscrição estadual do emitente não informada!");

                var inscEstadual = FacilitiesVendasServices.ConsultaInscricaoEstadual(Login.SessionId, notaOriginal.IdInscricaoEstadual.Value);

                if (inscEstadual == null)
                    throw new System.Exception("Inscrição estadual do emitente não encontrada!");

                if (emitente.NomeCertificadoNFe == null)
                    throw new System.Exception("Emitente não possui um certificado digital vinculado!");

                view.showWaitCursor();
                
                var conector = new NFeConector();
                conector.InicializaComponente(emitente, inscEstadual);
                // The event sequence number is one more than the count of earlier events whose
                // name contains "Carta de correção". Example: two earlier letters give 3. The
                // event name registered below contains that phrase, so each recorded letter raises
                // the next number.
                var nSeqEvento = notaOriginal.Eventos.Where(e => e.NomeEvento.Contains("Carta de correção")).Count() + 1;
                // The state's IBGE code is read through the registration's address, municipality
                // and federative unit.
                var protocoloCarta = conector.EnviaCartaDeCorrecao(notaOriginal.ChaveDeAcesso, textoCorrecao, inscEstadual.Endereco.Municipio.UnidadeDaFederacao.CodigoIbge, nSeqEvento);

                // Only status 135 counts as accepted. Any other status fails with the returned
                // reason.
                if (protocoloCarta.CodigoSituacao != "135")
                    throw new System.Exception($"Carta rejeitada. Motivo: {protocoloCarta.Motivo}");

                // The event XML is loaded from a fixed path under Context.CaminhoArquivosNFe,
                // named by access key plus -cce.xml. XmlDocument.Load throws if that file does not
                // exist.
                var caminho = Context.CaminhoArquivosNFe + "\\XmlDestinatario\\" + notaOriginal.ChaveDeAcesso + "-cce.xml";
                var arquivoXmlCce = new XmlDocument();
                arquivoXmlCce.Load(caminho);
                var novoEvento = new NotaFiscalDeSaidaDTO.EventoDTO
                {
                    ArquivoXml = arquivoXmlCce.InnerXml,
                    CodigoSituacao = protocoloCarta.CodigoSituacao,
                    DataEHora = DateTime.Now,
                    IdNota = notaOriginal.Id,
                    NomeEvento = "Carta de correção registrada e vinculada à NF-e",
                    NumeroProtocolo = protocoloCarta.NumeroProtocolo
                };

                view.showWaitCursor();
                // Registration goes through the vendas service with the session id, and the PDF is
                // generated from the same XML afterwards.
                FacilitiesVendasServices.RegistraCartaDeCorrecaoDeNFe(Login.SessionId, novoEvento);
                view.showDefaultCursor();
                var path = conector.GeraCceEmPdf(arquivoXmlCce.InnerXml);
                
                view.ApresentaDocumentoPdf(path);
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
        /// Loads the first selected note from the API and passes it to the view's event list.
        /// </summary>
        public void ConsultaEventos(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);
                var nota = indices.Select(i => Notas[i]).FirstOrDefault();

                view.showWaitCursor();
                var notaOriginal = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", nota.Id.Value);
                view.showDefaultCursor();

                if (notaOriginal == null)
                    throw new Exception("Nota fiscal não encontrada!");

                view.ConsultaEventos(notaOriginal);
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
        /// E-mails the XML and DANFE of each selected authorized note, then records the sending for
        /// all of them.
        /// </summary>
        public void EnviaNotasPorEmail(IEnumerable<int> indices)
        {
            try
            {
                if (!IsEnvioPorEmailHabilitado)
                    return;

                ValidadorDeIndices.Valida(indices, Notas.LastIndex - 1);
                var notas = indices.Select(i => Notas[i].Nota);

                // A single note that is not Autorizada blocks the whole batch before the
                // confirmation prompt.
                if (notas.Any(n => n.SituacaoNFe != "Autorizada"))
                    throw new System.Exception("Operação não permitida para notas fiscais não autorizadas pela Sefaz!");

                if (!view.Confirma("Confirma o envio?"))
                    return;

                var idsDasNotas = notas.Select(n => n.Id).ToArray();
                var arquivoXml = FacilitiesVendasServices.ListaArquivosXmlDeNotasFiscaisDeSaida(Login.SessionId, idsDasNotas);
                // XMLs are keyed by note Id, and ToDictionary throws if the service returns two
                // entries for the same Id.
                var mapArquivoXml = arquivoXml.Notas.ToDictionary(n => n.IdNota);
                var mapNotaXPar = new Dictionary<int, Par>();

                // The first pass writes the XML file and builds the DANFE PDF for each note. A
                // missing registration, company or XML therefore aborts before any e-mail is sent.
                // Selecting the same row twice makes Add throw on the repeated Id.
                foreach (var nota in notas)
                {
                    // The registration comes from CacheLocal and must be active. The emitter is
                    // found through the registration's IdEmpresa, not the row's.
                    var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual && i.Ativa);

                    if (inscricaoEstadual == null)
                        throw new System.Exception($"Inscrição estadual não encontrada!");

                    var emitente = Cache.EmpresaCache.Consulta(inscricaoEstadual.IdEmpresa);

                    if (emitente == null)
                        throw new Exception("Empresa não encontrada!");

                    if (!mapArquivoXml.ContainsKey(nota.Id))
                        throw new System.Exception($"Arquivo xml da nota {nota.NumeroNotaFiscal} não encontrado!");

                    var arquivo = mapArquivoXml[nota.Id];
                    var xml = arquivo.ArquivoXml;
                    var caminhoDoXml = FileWriter.Write(xml.ToMemoryStream(), nota.ChaveDeAcesso + ".xml");

                    var conector = new NFeConector();
                    conector.InicializaComponente(inscricaoEstadual);
                    // The DANFE includes the emitter's logo. Here the connector is initialized
                    // with the registration only.
                    var caminoDanfe = conector.GeraDanfeEmPdf(xml, nota.ChaveDeAcesso, emitente.Logotipo);
                    mapNotaXPar.Add(nota.Id, new Par(caminhoDoXml, caminoDanfe));
                }

                // The second pass sends each note using the paths stored in Par: Objeto1 holds the
                // XML path and Objeto2 the DANFE path.
                foreach (var nota in notas)
                {
                    var par = mapNotaXPar[nota.Id];
                    var caminhoXml = par.Objeto1 as string;
                    var caminhoDanfe = par.Objeto2 as string;

                    enviaNFePorEmail(nota, caminhoXml, caminhoDanfe);
                }

                view.showWaitCursor();
                // The sending is recorded once for all Ids after the loop, so an exception inside
                // the loop skips this step.
                FacilitiesVendasServices.RegistraEnvioDeNFesPorEmail(Login.SessionId, idsDasNotas);
                view.showInfo("Concluído!");
            }
            catch (ArgumentOutOfRangeException) { }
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
