/*
 * Lists NFe number-range voiding records, filters them by text and runs create, edit, view,
 * delete, transmit and XML download on a chosen row. The service's DTOs are kept in inutilizacoes
 * and wrapped one by one in InutilizacaoVM inside the bindable Inutilizacoes list; the wrappers
 * hold the same DTO instances, so changes made by an edit dialog or a transmission appear after
 * ResetBindings. Loading is always recuperaRelatorio (fetch) and then carregaRelatorio (rebuild),
 * both in the constructor and in Atualiza. Actions check user permissions, and records whose
 * status is "Homologada" or "Enviada" are locked against editing, deletion and new transmission.
 */
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    public class InutilizacoesDeNFesViewModel : VmBase
    {
        #region Propriedades e Atributos
        private readonly IInutilizacoesDeNFesView view;

        /// <summary>
        /// Raw DTOs from the last fetch; carregaRelatorio builds the wrappers from this list.
        /// </summary>
        private List<InutilizacaoDeNFesDTO> inutilizacoes;

        /// <summary>
        /// Created on the first load and reused after that; later loads clear and refill this same
        /// instance.
        /// </summary>
        private ExtendedBindingList<InutilizacaoVM> _inutilizacoes;

        private string textoParaBusca;

        public ExtendedBindingList<InutilizacaoVM> Inutilizacoes
        {
            get { return _inutilizacoes; }
            private set
            {
                if (Equals(_inutilizacoes, value))
                    return;

                _inutilizacoes = value;
                notify(nameof(Inutilizacoes));
            }
        }

        /// <summary>
        /// Each change runs the list search at once, so every keystroke bound here starts a new
        /// filter.
        /// </summary>
        public string TextoParaBusca
        {
            get { return textoParaBusca; }
            set
            {
                if (textoParaBusca == value)
                    return;

                textoParaBusca = value;
                notify(nameof(TextoParaBusca));
                pesquisaItens();
            }
        }

        /// <summary>
        /// Permission properties ask Login.PodeAcessar on every read; nothing is cached.
        /// </summary>
        public bool IsInclusaoPermitida
        {
            get { return Login.PodeAcessar(915); }
        }

        public bool IsAlteracaoPermitida
        {
            get { return Login.PodeAcessar(916); }
        }

        public bool IsExclusaoPermitida
        {
            get { return Login.PodeAcessar(917); }
        }

        public bool IsTransmissaoPermitida
        {
            get { return Login.PodeAcessar(918); }
        }
        #endregion

        #region Construtores
        public InutilizacoesDeNFesViewModel(IInutilizacoesDeNFesView view)
        {
            this.view = view;
            
            recuperaRelatorio();
            carregaRelatorio();
        }

        #endregion

        #region Métodos

        public void Ordena(string nomeDaPropriedade)
        {
            Inutilizacoes.Sort(nomeDaPropriedade, ColumnSortOrder.Ascending);
        }

        public void Atualiza()
        {
            recuperaRelatorio();
            carregaRelatorio();
        }

        /// <summary>
        /// A new record starts with today's date and model "55", and it is added to the grid only
        /// when the edit dialog returns true. It is not added to the raw list; Atualiza fetches
        /// again from the service.
        /// </summary>
        public void IncluiInutilizacao()
        {
            try
            {
                if (!IsInclusaoPermitida)
                    return;

                var inutilizacao = new InutilizacaoDeNFesDTO
                {
                    Data = DateTime.Today,
                    ModeloNFe = "55",
                };
                var sucesso = view.EditaInutilizacaoDeNFes(inutilizacao, false);
                if (!sucesso)
                    return;
                Inutilizacoes.AddItem(new InutilizacaoVM(inutilizacao));
                Inutilizacoes.ResetBindings();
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
        /// A user without edit permission, or a record that is already sent or approved, gets the
        /// read-only dialog instead. Otherwise the dialog edits the shared DTO, and ResetBindings
        /// shows the changes.
        /// </summary>
        public void AlteraInutilizacao(int indice)
        {
            try
            {
                if (!IsAlteracaoPermitida)
                {
                    ConsultaInutilizacao(indice);
                    return;
                }

                var inutilizacao = Inutilizacoes[indice].Inutilizacao;
                if (inutilizacao.Situacao == "Homologada" || inutilizacao.Situacao == "Enviada")
                {
                    view.showInfo($"Inutilização já {inutilizacao.Situacao.ToLower()}!");
                    ConsultaInutilizacao(indice);
                    return;
                }
                var sucesso = view.EditaInutilizacaoDeNFes(inutilizacao, false);
                if (!sucesso)
                    return;
                Inutilizacoes.ResetBindings();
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
        /// The service delete runs before the row is removed, so a failure in the service leaves
        /// the grid as it was. There is no separate catch for a bad index here, so it shows up
        /// through showMessage.
        /// </summary>
        public void ExcluiInutilizacao(int indice)
        {
            try
            {
                if (!IsExclusaoPermitida)
                    return;

                var vm = Inutilizacoes[indice];
                var inutilizacao = vm.Inutilizacao;

                if (inutilizacao.Situacao == "Homologada" || inutilizacao.Situacao == "Enviada")
                    throw new Exception($"Inutilização já {inutilizacao.Situacao.ToLower()}!");

                if (!view.Confirma("Confirma a exclusão?"))
                    return;

                view.showWaitCursor();
                Vendas.ExcluiInutilizacaoDeNFes(Login.SessionId, inutilizacao.Id);
                Inutilizacoes.Remove(vm);
                Inutilizacoes.ResetBindings();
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
        /// Opens the dialog in read-only mode; its return value is ignored.
        /// </summary>
        public void ConsultaInutilizacao(int indice)
        {
            try
            {
                var inutilizacao = Inutilizacoes[indice].Inutilizacao;
                view.EditaInutilizacaoDeNFes(inutilizacao, true);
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
        /// Before the connector is used, the method needs a registration that can be found, a
        /// company in the cache and a certificate name on that company. Situation code "102" marks
        /// the record "Homologada" and stores the returned XML on the server. Any other code marks
        /// it "Rejeitada", stores "code - reason" (for example "X - Y") and throws that text, so
        /// the reason is shown through showMessage.
        /// </summary>
        public void TransmiteInutilizacao(int indice)
        {
            try
            {
                if (!IsTransmissaoPermitida)
                    return;

                var inutilizacao = Inutilizacoes[indice].Inutilizacao;
                if (inutilizacao.Situacao == "Homologada" || inutilizacao.Situacao == "Enviada")
                    throw new Exception($"Inutilização já {inutilizacao.Situacao.ToLower()}!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, inutilizacao.IdInscricaoEstadual);
                if (inscricao == null)
                    throw new Exception("Inscrição estadual do emitente não encontrada!");
                var empresa = Facilities.Caches.Cache.EmpresaCache.Consulta(inscricao.IdEmpresa);
                if (empresa == null)
                    throw new Exception("Emitente não cadastrado!");
                if (empresa.NomeCertificadoNFe == null)
                    throw new Exception("Emitente não possui um certificado digital vinculado!");

                var connector = new GRNFe.Conector.NFeConector();
                connector.InicializaComponente(empresa, inscricao);
                var protocolo = connector.TransmiteInutilizacaoDeNotas(inutilizacao);
                // The status is changed on the local DTO before the server call, so the grid
                // reflects it even if the registration call fails.
                if (protocolo.CodigoSituacao == "102")
                {
                    inutilizacao.Situacao = "Homologada";
                    view.showWaitCursor();
                    Vendas.RegistraHomologacaoDeInutilizacaoDeNFes(Login.SessionId, inutilizacao.Id, protocolo.ArquivoXml);
                    view.showInfo("Inutilização homologada!");
                }
                else
                {
                    inutilizacao.Situacao = "Rejeitada";
                    view.showWaitCursor();
                    var motivo = protocolo.CodigoSituacao + " - " + protocolo.Motivo;
                    Vendas.RegistraRejeicaoDeInutilizacaoDeNFes(Login.SessionId, inutilizacao.Id, motivo);
                    throw new Exception(motivo);
                }
                Inutilizacoes.ResetBindings();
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
        /// Works only for approved records. The XML comes from the server before the folder dialog
        /// opens, so a missing file is reported without asking for a folder. The file is named from
        /// the record Id; Id 42 gives "Inutilizacao de NFes 42.xml".
        /// </summary>
        public void BaixaArquivoXml(int indice)
        {
            try
            {
                var inutilizacao = Inutilizacoes[indice].Inutilizacao;
                if (inutilizacao.Situacao != "Homologada")
                {
                    view.showInfo("Para esta operação selecione inutilizações já homologadas!");
                    return;
                }
                view.showWaitCursor();
                var arquivo = Vendas.ConsultaArquivoXmlDeInutilizacaoDeNFes(Login.SessionId, inutilizacao.Id);
                if (arquivo == null)
                    throw new Exception("Arquivo xml não encontrado!");
                // The wait cursor is removed while the folder dialog is open and shown again for
                // the write.
                view.showDefaultCursor();
                var caminho = view.SelecionaPastaParaExportacao();
                if (caminho == null)
                    return;
                view.showWaitCursor();
                var caminhoCompleto = $"{caminho}\\Inutilizacao de NFes {inutilizacao.Id}.xml";
                var xml = new System.Xml.XmlDocument();
                xml.LoadXml(arquivo);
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
        /// List events stay off during the search, and the finally block turns them on again and
        /// resets the bindings, so a failed search still leaves the grid responsive.
        /// </summary>
        private void pesquisaItens()
        {
            try
            {
                view.showWaitCursor();
                Inutilizacoes.RaiseListChangedEvents = false;
                Inutilizacoes.Search(TextoParaBusca, ColumnSortOrder.Ascending);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                Inutilizacoes.RaiseListChangedEvents = true;
                Inutilizacoes.ResetBindings();
                view.showDefaultCursor();
            }
        }

        private void recuperaRelatorio()
        {
            try
            {
                view.showWaitCursor();
                inutilizacoes = Vendas.ListaInutilizacoesDeNFes(Login.SessionId).ToList();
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
        /// Fresh wrappers are built from the raw list with change events turned off, followed by a
        /// single ResetBindings; the private setter announces the list only when it is first
        /// created.
        /// </summary>
        private void carregaRelatorio()
        {
            try
            {
                view.showWaitCursor();
                if (Inutilizacoes == null)
                    Inutilizacoes = new ExtendedBindingList<InutilizacaoVM>();

                Inutilizacoes.RaiseListChangedEvents = false;
                Inutilizacoes.ClearAll();

                foreach (var inutilizacao in inutilizacoes)
                    Inutilizacoes.AddItem(new InutilizacaoVM(inutilizacao));

                Inutilizacoes.RaiseListChangedEvents = true;
                Inutilizacoes.ResetBindings();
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
        /// A read-only pass-through over one DTO; DataEHora and Data both expose the same Data
        /// value as nullable.
        /// </summary>
        public class InutilizacaoVM : VmBase
        {
            public InutilizacaoDeNFesDTO Inutilizacao { get; }

            public DateTime? DataEHora => Inutilizacao.Data;
            public int Id => Inutilizacao.Id;
            public DateTime? Data => Inutilizacao.Data;
            public string NumeroDaInscricaoEstadual => Inutilizacao.NumeroDaInscricaoEstadual;
            public string NomeDaEmpresa => Inutilizacao.NomeDaEmpresa;
            public string CnpjCpf => Inutilizacao.CnpjCpf;
            public string SerieNFe => Inutilizacao.SerieNFe;
            public int NumeroInicialNFe => Inutilizacao.NumeroInicialNFe;
            public int NumeroFinalNFe => Inutilizacao.NumeroFinalNFe;
            public string Situacao => Inutilizacao.Situacao;

            public InutilizacaoVM(InutilizacaoDeNFesDTO inutilizacao)
            {
                this.Inutilizacao = inutilizacao;
            }
        }
        #endregion
    }
}
