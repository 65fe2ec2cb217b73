/*
 * Shows the events recorded for one outgoing invoice and lets the user act on a chosen event by
 * its index in the list. The constructor copies each event of the given invoice into an EventoVM
 * inside the bindable Eventos list. Each later action reads that list: one writes the event XML to
 * a temp file and opens it, one renders a PDF through the NFe connector, and one saves the XML to
 * a folder the user picks. Errors go to the view as messages, and an out-of-range index is ignored
 * without any message.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using System;
using System.Diagnostics;
using System.Xml;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    public class EventosDeNotaFiscalDeSaidaViewModel : VmBase
    {
        #region Propriedades e Atributos
        private readonly IEventosDeNotaFiscalDeSaidaView view;
        private readonly NotaFiscalDeSaidaDTO nota;

        public string Titulo
        {
            get
            {
                return "124 - Eventos da NFe " + nota.NumeroNotaFiscal;
            }
        }

        public ExtendedBindingList<EventoVM> Eventos { get; } = new ExtendedBindingList<EventoVM>();
        #endregion

        #region Construtores
        /// <summary>
        /// Loads the events right away, so the invoice's Eventos collection must be ready when the
        /// view model is built.
        /// </summary>
        public EventosDeNotaFiscalDeSaidaViewModel(IEventosDeNotaFiscalDeSaidaView view, NotaFiscalDeSaidaDTO nota)
        {
            this.view = view;
            this.nota = nota;

            carregaEventos();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Writes the event XML to the user's temp folder as "&lt;access key&gt;-evento.xml" and
        /// hands that path to Process.Start. Every event of the same invoice uses that one file
        /// name, so opening a second event overwrites the first file.
        /// </summary>
        public void VisualizaXml(int indice)
        {
            try
            {
                var vm = Eventos[indice];
                if (string.IsNullOrWhiteSpace(vm.Evento.ArquivoXml))
                {
                    view.showInfo("Não há um arquivo xml disponível para este evento!");
                    return;
                }
                view.showWaitCursor();
                var tempPath = System.IO.Path.GetTempPath();
                var arquivo = nota.ChaveDeAcesso + "-evento.xml";
                var caminho = tempPath + "\\" + arquivo;
                // The text is parsed and saved again instead of being written as it is, so
                // malformed XML raises an exception here that is shown through showMessage.
                var xml = new XmlDocument();
                xml.LoadXml(vm.Evento.ArquivoXml);
                xml.Save(caminho);
                // The cursor is restored before the external program starts; the finally block
                // restores it again on the paths that fail.
                view.showDefaultCursor();
                Process.Start(caminho);
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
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
        /// Works only for invoices whose status is exactly "Autorizada" and only for the
        /// correction-letter event named below, matched by the exact text. The issuing company and
        /// the state registration are looked up first, because the connector needs both before it
        /// can build the PDF.
        /// </summary>
        public void VisualizaPdf(int indice)
        {
            try
            {
                if (nota.SituacaoNFe != "Autorizada")
                    throw new Exception($"Operação não permitida para nota {nota.SituacaoNFe.ToLower()}!");

                var vm = Eventos[indice];
                if (vm.NomeEvento != "Carta de correção registrada e vinculada à NF-e")
                {
                    view.showInfo("Operação não disponível para este tipo de evento!");
                    return;
                }
                // If IdInscricaoEstadual has no value, .Value throws; the general catch shows that
                // as a message.
                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, nota.IdInscricaoEstadual.Value);
                if (inscricao == null)
                    throw new Exception("Inscrição estadual não encontrada!");
                var empresa = Cache.EmpresaCache.Consulta(inscricao.IdEmpresa);
                view.showWaitCursor();
                var connector = new GRNFe.Conector.NFeConector();
                connector.InicializaComponente(empresa, inscricao);
                var caminho = connector.GeraCceEmPdf(vm.Evento.ArquivoXml);
                view.ApresentaDocumentoPdf(caminho);
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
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
        /// Like VisualizaXml, but the file goes to a folder the user chooses; a null folder means
        /// the user cancelled, and nothing is written.
        /// </summary>
        public void BaixaXml(int indice)
        {
            try
            {
                var vm = Eventos[indice];
                if (string.IsNullOrWhiteSpace(vm.Evento.ArquivoXml))
                {
                    view.showInfo("Não há um arquivo xml disponível para este evento!");
                    return;
                }
                var caminho = view.SelecionaPastaParaExportacao();
                if (caminho == null)
                    return;
                view.showWaitCursor();
                var caminhoCompleto = caminho + "\\" + nota.ChaveDeAcesso + "-evento.xml";
                var xml = new XmlDocument();
                xml.LoadXml(vm.Evento.ArquivoXml);
                xml.Save(caminhoCompleto);
                view.showDefaultCursor();
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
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

        #region Métodos Privados

        /// <summary>
        /// List change events are turned off while items are added, so bound controls get a single
        /// ResetBindings instead of one notice per event.
        /// </summary>
        private void carregaEventos()
        {
            try
            {
                view.showWaitCursor();
                Eventos.ClearAll();
                Eventos.RaiseListChangedEvents = false;
                foreach (var evento in nota.Eventos)
                    Eventos.AddItem(new EventoVM(evento));
                Eventos.RaiseListChangedEvents = true;
                Eventos.ResetBindings();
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

        #region Sub Classe
        /// <summary>
        /// Wraps one event DTO; its read-only properties read straight from Evento, so they have no
        /// state of their own.
        /// </summary>
        public class EventoVM : VmBase
        {
            private NotaFiscalDeSaidaDTO.EventoDTO _evento;

            public NotaFiscalDeSaidaDTO.EventoDTO Evento
            {
                get { return _evento; }
                set
                {
                    // Replacing Evento raises a change notice for every derived property, since
                    // each of them reads through it; setting the same instance again raises
                    // nothing.
                    if (Equals(_evento, value))
                        return;

                    _evento = value;

                    notify(nameof(Id));
                    notify(nameof(DataEHora));
                    notify(nameof(NumeroProtocolo));
                    notify(nameof(CodigoSituacao));
                    notify(nameof(NomeEvento));
                    notify(nameof(Evento));
                }
            }

            public int Id => Evento.Id;
            public DateTime DataEHora => Evento.DataEHora;
            public string NumeroProtocolo => Evento.NumeroProtocolo;
            public string CodigoSituacao => Evento.CodigoSituacao;
            public string NomeEvento => Evento.NomeEvento;

            public EventoVM(NotaFiscalDeSaidaDTO.EventoDTO evento)
            {
                this.Evento = evento;
            }
        }
        #endregion
    }
}
