/*
 * Presents one conductor record for editing or read-only viewing, writing every property change
 * straight into the wrapped CondutorDTO. Setting Nome or Cpf revalidates that field at once. Each
 * validation that passes the local checks asks the sales web service whether another conductor
 * already holds the value. Salva reruns both validations and stops while any error remains;
 * otherwise it saves the DTO and copies the returned Id and TimeStamp back into it. The mode,
 * button and alert strings are derived for binding and refresh through the notifications their
 * sources raise.
 */
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using DataTransfer.DTO;
using Infra.Service;
using Infra.TypeExtension;
using System;

namespace GarraNo.ViewModels
{
    public class CondutorViewModel : VmBase
    {
        private bool isModoConsulta;
        private readonly IViewServices viewServices;
        private readonly CondutorDTO condutor;

        /// <summary>
        /// Setting the mode also notifies the save-button visibility and the cancel label, because
        /// both are computed from it and have no setter of their own.
        /// </summary>
        public bool IsModoConsulta { get => isModoConsulta; set { if (isModoConsulta == value) return; isModoConsulta = value; notify(() => VisibilidadeDoBotaoSalvar); notify(() => RotuloDoBotaoCancelar); notify(() => IsModoConsulta); } }
        public string VisibilidadeDoBotaoSalvar => IsModoConsulta ? "Collapsed" : "Visible";
        public string VisibilidadeAlertaDoCpf => condutor.Cpf == "00000000000" ? "Visible" : "Collapsed";
        public string RotuloDoBotaoCancelar => IsModoConsulta ? "FECHAR" : "CANCELAR";

        public bool IsAtivo { get => condutor.IsAtivo; set { if (IsAtivo == value) return; condutor.IsAtivo = value; notify(() => IsAtivo); } }
        /// <summary>
        /// Empty input is stored as null and other input is trimmed, so typing "  Ana " stores
        /// "Ana"; the early-return comparison is made against the stored value before trimming.
        /// </summary>
        public string Nome { get => condutor.Nome; set { if (string.Equals(Nome, value, StringComparison.Ordinal)) return; condutor.Nome = string.IsNullOrEmpty(value)? null : value.Trim(); validaNome(); notify(() => Nome); } }
        /// <summary>
        /// The getter shows the stored digits formatted and the setter stores them unformatted, so
        /// the comparison is between formatted forms; the alert visibility is notified too because
        /// it depends on the stored CPF.
        /// </summary>
        public string Cpf { get => condutor.Cpf.FormataCnpjCpf(); set { if (string.Equals(Cpf, value, StringComparison.Ordinal)) return; condutor.Cpf = value.DesformataCnpjCpf(); validaCpf(); notify(() => VisibilidadeAlertaDoCpf); notify(() => Cpf); } }

        public CondutorViewModel(IViewServices viewServices, CondutorDTO condutor, bool isModoConsulta)
        {
            this.viewServices = viewServices;
            this.condutor = condutor;
            // Assigned through the property rather than the field so its dependent notifications
            // fire.
            IsModoConsulta = isModoConsulta;
            viewServices.ShowDefaultCursor();
        }
        public bool Salva()
        {
            try
            {
                validaFormulario();
                if (HasErrors)
                    return false;
                
                viewServices.ShowWaitCursor();
                var id = WebserviceClients.Services.Vendas.SalvaCondutor(Facilities.classes.Login.SessionId, condutor);
                // The DTO keeps the Id and TimeStamp the service returned; the Id is what
                // validaNome and validaCpf use to tell this conductor apart from others.
                condutor.Id = id.Id;
                condutor.TimeStamp = id.TimeStamp;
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

        private void validaFormulario()
        {
            // Clears all errors before rerunning both validators, so stale entries for either
            // field cannot remain.
            errors.Clear();
            validaNome();
            validaCpf();
        }
        private void validaNome()
        {
            // Each check returns on its first failure, so Nome carries at most one error, tested
            // in the order required, allowed characters, then uniqueness.
            RemoveErrors(nameof(Nome));
            if (string.IsNullOrWhiteSpace(condutor.Nome))
            {
                AddError(nameof(Nome), "Informação obrigatória");
                RaiseErrorsChanged(nameof(Nome));
                return;
            }

            if(!condutor.Nome.IsAsciiReceitaFederal())
            {
                AddError(nameof(Nome), "Contém caracteres não permitidos");
                RaiseErrorsChanged(nameof(Nome));
                return;
            }

            var resultado = WebserviceClients.Services.Vendas.ConsultaCondutorPeloNome(Facilities.classes.Login.SessionId, condutor.Nome);

            // A match carrying this conductor's own Id is the record being edited and passes; a
            // match with any other Id is reported as a duplicate.
            if(resultado != null && resultado.Id != condutor.Id)
            {
                AddError(nameof(Nome), "Nome já utilizado");
                RaiseErrorsChanged(nameof(Nome));
            }
        }
        private void validaCpf()
        {
            RemoveErrors(nameof(Cpf));
            // When the stored CPF equals the literal also compared in VisibilidadeAlertaDoCpf, no
            // check runs and no error is added; the alert is shown instead.
            if (condutor.Cpf == "00000000000")
                return;

            if (string.IsNullOrWhiteSpace(condutor.Cpf))
            {
                AddError(nameof(Cpf), "Informação obrigatória");
                RaiseErrorsChanged(nameof(Cpf));
                return;
            }

            // Checks run from cheapest to costliest: digits only, then the checksum validator, and
            // only a valid number reaches the web service lookup.
            if(!condutor.Cpf.IsPositiveInt())
            {
                AddError(nameof(Cpf), "Informe apenas números");
                RaiseErrorsChanged(nameof(Cpf));
                return;
            }

            if(!ValidadorDeCpf.Valida(condutor.Cpf))
            {
                AddError(nameof(Cpf), "Número inválido");
                RaiseErrorsChanged(nameof(Cpf));
                return;
            }

            var resultado = WebserviceClients.Services.Vendas.ConsultaCondutorPeloCpf(Facilities.classes.Login.SessionId, condutor.Cpf);
            if(resultado != null && resultado.Id != condutor.Id)
            {
                AddError(nameof(Cpf), "Cpf já utilizado");
                RaiseErrorsChanged(nameof(Cpf));
            }
        }
    }
}
