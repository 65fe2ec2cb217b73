/*
 * Edits one NFe number-range voiding (inutilização) record and saves it to the sales service. The
 * view model reads and writes straight into the DTO it was given, so the caller sees every change,
 * including the Id and TimeStamp set after saving. Choosing a state registration fills in the
 * series, the company and its tax id from a lazily loaded list of registrations. Salva first runs
 * valida, which gathers every rule that fails into one exception; the save happens only when there
 * are no failures.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    public class InutilizacaoDeNFesViewModel : VmBase
    {
        #region Atributos
        private readonly IView view;
        private readonly InutilizacaoDeNFesDTO inutilizacao;
        private List<InscricaoEstadualDTO> inscricoesEstaduais;
        private InscricaoEstadualDTO inscricaoEstadual;
        #endregion

        #region Propriedades
        public DateTime Data => inutilizacao.Data;
        /// <summary>
        /// Setting a new id clears the cached registration first, so the InscricaoEstadual getter
        /// searches again with the new id. For an id that is not in the list, the number, series,
        /// name and CNPJ/CPF become null and IdEmpresa becomes 0.
        /// </summary>
        public int IdInscricaoEstadual
        {
            get { return inutilizacao.IdInscricaoEstadual; }
            set
            {
                if (IdInscricaoEstadual == value)
                    return;

                inutilizacao.IdInscricaoEstadual = value;
                inscricaoEstadual = null;
                inutilizacao.NumeroDaInscricaoEstadual = InscricaoEstadual?.Numero;
                inutilizacao.SerieNFe = InscricaoEstadual?.SerieNF;
                inutilizacao.IdEmpresa = InscricaoEstadual == null ? 0 : InscricaoEstadual.IdEmpresa;
                inutilizacao.NomeDaEmpresa = Empresa?.RazaoSocial;
                inutilizacao.CnpjCpf = Empresa?.CnpjCpf;
                // SerieNFe reads from the DTO, so it must be announced by hand after the series is
                // copied.
                notify("SerieNFe");
                notify(nameof(IdInscricaoEstadual));
            }
        }

        public string SerieNFe => inutilizacao.SerieNFe;
        public int NumeroInicialNFe
        {
            get { return inutilizacao.NumeroInicialNFe; }
            set
            {
                if (NumeroInicialNFe == value)
                    return;

                inutilizacao.NumeroInicialNFe = value;
                notify(nameof(NumeroInicialNFe));
            }
        }

        public int NumeroFinalNFe
        {
            get { return inutilizacao.NumeroFinalNFe; }
            set
            {
                if (NumeroFinalNFe == value)
                    return;

                inutilizacao.NumeroFinalNFe = value;
                notify(nameof(NumeroFinalNFe));
            }
        }

        public string Justificativa
        {
            get { return inutilizacao.Justificativa; }
            set
            {
                if (string.Equals(Justificativa, value)) 
                    return;

                inutilizacao.Justificativa = value;
                // NumeroDeCaracteres is derived from Justificativa, so the counter shown in the
                // view is refreshed together with it.
                notify("NumeroDeCaracteres");
                notify(nameof(Justificativa));
            }
        }

        public bool IsModoConsulta { get; }
        /// <summary>
        /// Counts the trimmed text and formats it with the culture's group separator: "  abc  "
        /// gives "3", null gives "0", and 1234 characters give "1,234" under an English culture.
        /// </summary>
        public string NumeroDeCaracteres => inutilizacao.Justificativa?.Trim().Length.ToString("#,##0") ?? "0";

        /// <summary>
        /// Caches the match for the current id; the IdInscricaoEstadual setter clears the cache
        /// when the id changes.
        /// </summary>
        public InscricaoEstadualDTO InscricaoEstadual
        {
            get
            {
                if (inscricaoEstadual != null)
                    return inscricaoEstadual;

                inscricaoEstadual =
                    InscricoesEstaduais.FirstOrDefault(i => i.Id == inutilizacao.IdInscricaoEstadual);
                return inscricaoEstadual;
            }
        }

        /// <summary>
        /// Not cached: each read looks the company up again in EmpresaCache using the
        /// registration's IdEmpresa.
        /// </summary>
        public EmpresaDTO Empresa
        {
            get
            {
                if (InscricaoEstadual != null)
                    return Cache.EmpresaCache.Consulta(InscricaoEstadual.IdEmpresa);
                return null;
            }
        }

        /// <summary>
        /// Fetched once from the service, keeping only active registrations with NFe issuing
        /// enabled, ordered by company name and then by number. If the fetch fails, an empty list
        /// is returned but not stored, so the next read tries again.
        /// </summary>
        public List<InscricaoEstadualDTO> InscricoesEstaduais
        {
            get
            {
                try
                {
                    if (inscricoesEstaduais != null)
                        return inscricoesEstaduais;

                    view.showWaitCursor();
                    inscricoesEstaduais = Vendas.ListaInscricoesEstaduais(Login.SessionId)
                        .Where(i => i.Ativa && i.IsEmissaoDeNFeHabilitada)
                        .OrderBy(i => i.NomeDaEmpresa)
                        .ThenBy(i => i.Numero)
                        .ToList();
                    return inscricoesEstaduais;
                }
                catch (Exception ex)
                {
                    view.showMessage(ex);
                    return new List<InscricaoEstadualDTO>();
                }
                finally
                {
                    view.showDefaultCursor();
                }
            }
        }
        #endregion

        #region Construtores
        public InutilizacaoDeNFesViewModel(IView view, InutilizacaoDeNFesDTO inutilizacao, bool isModoConsulta)
        {
            this.view = view;
            this.inutilizacao = inutilizacao;
            this.IsModoConsulta = isModoConsulta;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// If validation or the service call throws, the message is shown and the view stays open;
        /// only a successful save copies the new Id and TimeStamp back and closes the view with
        /// true.
        /// </summary>
        public void Salva()
        {
            try
            {
                valida();

                view.showWaitCursor();
                var identificador = Vendas.SalvaInutilizacaoDeNFes(Login.SessionId, inutilizacao);
                inutilizacao.Id = identificador.Id;
                inutilizacao.TimeStamp = identificador.TimeStamp;
                view.Fecha(true);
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
        /// Collects every failed rule instead of stopping at the first one. Both numbers must be
        /// positive, and their order is checked only when both are valid. The justification must
        /// have 15 to 255 characters after trimming: "   " passes the empty check but fails the
        /// 15-character minimum.
        /// </summary>
        private void valida()
        {
            var msg = new StringBuilder();
            if (inutilizacao.IdInscricaoEstadual == 0)
                msg.AppendLine("Inscrição estadual não informada!");
            var numeroInicialValido = inutilizacao.NumeroInicialNFe > 0;
            if (!numeroInicialValido)
                msg.AppendLine("Número inicial não informado!");
            var numeroFinalValido = inutilizacao.NumeroFinalNFe > 0;
            if (!numeroFinalValido)
                msg.AppendLine("Número final não informado!");
            if (numeroInicialValido && numeroFinalValido &&
                inutilizacao.NumeroInicialNFe > inutilizacao.NumeroFinalNFe)
                msg.AppendLine("Número inicial maior que número final!");
            var informaJustificativa = !string.IsNullOrEmpty(inutilizacao.Justificativa);
            if (!informaJustificativa)
                msg.AppendLine("Justificativa não informada!");
            if (informaJustificativa && inutilizacao.Justificativa.Trim().Length < 15)
                msg.AppendLine("A justificativa deve conter pelo menos 15 caracteres!");
            if (informaJustificativa && inutilizacao.Justificativa.Trim().Length > 255)
                msg.AppendLine("A justificativa deve conter no máximo 255 caracteres!");

            if (msg.Length > 0)
                throw new Exception(msg.ToString());
        }
        #endregion
    }
}
