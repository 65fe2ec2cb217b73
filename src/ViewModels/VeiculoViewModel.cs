/*
 * Edits a VeiculoDTO in place through bindable properties: each setter skips unchanged values,
 * writes into the DTO, runs that field's validation and raises notifications for itself and for
 * any display property derived from it. The owner list is built from the active entries of
 * CacheLocal.ProprietariosDeVeiculos, and the owner methods keep that list, the cache and
 * IdProprietario consistent, taking an editor callback that returns whether the user confirmed.
 * Salva re-runs every validation and calls Services.Vendas only when no errors remain, writing the
 * returned Id and TimeStamp back into the DTO. Placa and Renavam validation query the service for
 * duplicates, so changing either field makes a remote call.
 */
namespace GarraNo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Constants.VO;
    using DataTransfer.DTO;
    using Facilities.Caches;
    using Facilities.classes;
    using GRBase.viewModel;
    using GRBase;
    using GRBase.Interfaces;
    using Infra.Service;
    using Infra.TypeExtension;
    using Presentation.Infra.Collections;
    using WebserviceClients;

    public class VeiculoViewModel : VmBase
    {
        private readonly IViewServices viewServices;
        private readonly VeiculoDTO veiculo;
        private bool isModoConsulta;

        public bool IsModoConsulta
        {
            get { return this.isModoConsulta; }
            set
            {
                if (this.isModoConsulta == value)
                    return;
                // The save button visibility and the cancel label are derived from this flag, so
                // both are notified along with it.
                this.isModoConsulta = value;
                this.notify(gn.VisibilidadeDoBotaoSalvar);
                this.notify(gn.RotuloDoBotaoCancelar);
                this.notify(gn.IsModoConsulta);
            }
        }

        /// <summary>
        /// Returns visibility names as strings for the view to bind to; in consultation mode the
        /// save button is hidden.
        /// </summary>
        public string VisibilidadeDoBotaoSalvar => this.IsModoConsulta ? "Collapsed" : "Visible";

        public string VisibilidadeTipoDeRodado => this.veiculo.IsVeiculoDeTracao ? "Visible" : "Collapsed";

        /// <summary>
        /// The alert is shown for as long as no owner is linked to the vehicle.
        /// </summary>
        public string VisibilidadeAlertaProprietario => this.veiculo.IdProprietario == null ? "Visible" : "Collapsed";

        public string RotuloDoBotaoCancelar => this.IsModoConsulta ? "FECHAR" : "CANCELAR";

        public ExtendedObservableCollection<ProprietarioVM> Proprietarios { get; } = new ExtendedObservableCollection<ProprietarioVM>();

        /// <summary>
        /// Entries with Id 1 or lower are excluded, and the rest are sorted by Sigla; a new list is
        /// built on each read.
        /// </summary>
        public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao => CacheLocal.UnidadesDaFederacao.Where(u => u.Id > 1).OrderBy(u => u.Sigla).ToList();

        public List<TipoDeRodadoVO> TiposDeRodados => TipoDeRodadoVO.Tipos().OrderBy(t => t.Nome).ToList();

        public List<TipoDeCarroceriaVO> TiposDeCarrocerias => TipoDeCarroceriaVO.Tipos().OrderBy(t => t.Nome).ToList();

        public bool IsAtivo
        {
            get { return this.veiculo.IsAtivo; }
            set
            {
                if (this.IsAtivo == value)
                    return;
                this.veiculo.IsAtivo = value;
                this.notify(gn.IsAtivo);
            }
        }

        public bool IsVeiculoDeTracao
        {
            get { return this.veiculo.IsVeiculoDeTracao; }
            set
            {
                if (this.IsVeiculoDeTracao == value)
                    return;
                this.veiculo.IsVeiculoDeTracao = value;
                // When the vehicle stops being a traction vehicle, its wheel type is cleared
                // directly in the DTO. This bypasses the TipoDeRodado setter and its validation,
                // and keeps a hidden, unchecked value from being saved, because validaFormulario
                // checks TipoDeRodado only for traction vehicles.
                if (!this.veiculo.IsVeiculoDeTracao)
                {
                    this.veiculo.TipoDeRodado = null;
                    this.notify(nameof(TipoDeRodado));
                }
                this.notify(gn.VisibilidadeTipoDeRodado);
                this.notify(gn.IsVeiculoDeTracao);
            }
        }

        public string Placa
        {
            get { return this.veiculo.Placa; }
            set
            {
                // The comparison is against the stored, already formatted plate, so input that
                // differs only in formatting still passes this check and is formatted again before
                // it is stored.
                if (string.Equals(this.Placa, value, StringComparison.Ordinal))
                    return;
                this.veiculo.Placa = FormatadorDePlacaDeVeiculo.Format(value);
                // Validation runs on the formatted plate and uses the UF currently stored, because
                // the duplicate lookup is keyed by plate and UF.
                this.validaPlaca();
                this.notify(gn.Placa);
            }
        }

        public int? IdProprietario
        {
            get { return this.veiculo.IdProprietario; }
            set
            {
                if (this.IdProprietario == value)
                    return;
                // The name is taken from the loaded Proprietarios list; an id that is not in the
                // list, or null, leaves NomeDoProprietario null.
                var proprietario = value == null ? null : this.Proprietarios.FirstOrDefault(c => c.Id == value);
                this.veiculo.IdProprietario = value;
                this.veiculo.NomeDoProprietario = proprietario?.Nome;
                this.notify(gn.VisibilidadeAlertaProprietario);
                this.notify(gn.IdProprietario);
            }
        }

        public int IdUnidadeDaFederacao
        {
            get { return this.veiculo.IdUnidadeDaFederacao; }
            set
            {
                if (this.IdUnidadeDaFederacao == value)
                    return;
                this.veiculo.IdUnidadeDaFederacao = value;
                // The sigla is resolved from the filtered UnidadesDaFederacao list, so an Id that
                // is not in that list stores a null SiglaDaUF.
                this.veiculo.SiglaDaUF = this.UnidadesDaFederacao.FirstOrDefault(u => u.Id == this.veiculo.IdUnidadeDaFederacao)?.Sigla;
                this.validaUnidadeDaFederacao();
                this.notify(gn.IdUnidadeDaFederacao);
            }
        }

        public string Renavam
        {
            get { return this.veiculo.Renavam; }
            set
            {
                if (string.Equals(this.Renavam, value, StringComparison.Ordinal))
                    return;
                // Unlike Placa, Renavam is stored exactly as typed, with no formatting.
                this.veiculo.Renavam = value;
                this.validaRenavam();
                this.notify(gn.Renavam);
            }
        }

        public int Tara
        {
            get { return this.veiculo.Tara; }
            set
            {
                if (this.Tara == value)
                    return;
                this.veiculo.Tara = value;
                this.validaTara();
                this.notify(gn.Tara);
            }
        }

        public int? CapacidadeKg
        {
            get { return this.veiculo.CapacidadeKg; }
            set
            {
                if (this.CapacidadeKg == value)
                    return;
                // The capacity fields have no validation and accept null, zero or any other value.
                this.veiculo.CapacidadeKg = value;
                this.notify(gn.CapacidadeKg);
            }
        }

        public int? CapacidadeM3
        {
            get { return this.veiculo.CapacidadeM3; }
            set
            {
                if (this.CapacidadeM3 == value)
                    return;
                this.veiculo.CapacidadeM3 = value;
                this.notify(gn.CapacidadeM3);
            }
        }

        public string TipoDeRodado
        {
            get { return this.veiculo.TipoDeRodado; }
            set
            {
                if (string.Equals(this.TipoDeRodado, value, StringComparison.Ordinal))
                    return;
                this.veiculo.TipoDeRodado = value;
                this.validaTipoDeRodado();
                this.notify(gn.TipoDeRodado);
            }
        }

        public string TipoDeCarroceria
        {
            get { return this.veiculo.TipoDeCarroceria; }
            set
            {
                if (string.Equals(this.TipoDeCarroceria, value, StringComparison.Ordinal))
                    return;
                this.veiculo.TipoDeCarroceria = value;
                this.validaTipoDeCarroceria();
                this.notify(gn.TipoDeCarroceria);
            }
        }

        public VeiculoViewModel(IViewServices viewServices, VeiculoDTO veiculo, bool isModoConsulta)
        {
            this.viewServices = viewServices;
            this.veiculo = veiculo;
            // Setting this through the property rather than the field raises the button
            // notifications at construction time.
            this.IsModoConsulta = isModoConsulta;
            this.carregaProprietarios();
        }

        /// <summary>
        /// The new owner starts active, and nothing changes if the editor returns false. On
        /// confirm, the owner is added to the visible list before IdProprietario is set, so the
        /// setter can find it there and fill NomeDoProprietario, and it is then added to the cache
        /// so that later reloads include it.
        /// </summary>
        public void IncluiProprietario(Func<ProprietarioDeVeiculoDTO, bool> editaProprietario)
        {
            try
            {
                ProprietarioDeVeiculoDTO proprietario = new ProprietarioDeVeiculoDTO { IsAtivo = true };
                if (!editaProprietario(proprietario))
                    return;

                this.Proprietarios.AddItem(new ProprietarioVM(proprietario));
                this.IdProprietario = proprietario.Id;
                CacheLocal.ProprietariosDeVeiculos.Add(proprietario);
            }
            catch (Exception e)
            {
                this.viewServices.ShowError(e);
            }
            finally
            {
                this.viewServices.ShowDefaultCursor();
            }
        }

        public void AlteraProprietario(Func<ProprietarioDeVeiculoDTO, bool> editaProprietario)
        {
            try
            {
                // Editing requires an owner that is already linked; the message reaches the user
                // through the catch below.
                if (!this.veiculo.IdProprietario.HasValue)
                    throw new Exception("Proprietário ainda não atribuído!");

                this.viewServices.ShowWaitCursor();
                // A fresh copy of the owner is fetched from the service, and the editor works on
                // that copy rather than on the cached object.
                ProprietarioDeVeiculoDTO proprietario = Services.Vendas.ConsultaProprietarioDeVeiculo(Login.SessionId, this.veiculo.IdProprietario.Value);
                this.viewServices.ShowDefaultCursor();
                if (proprietario == null)
                    throw new Exception("Proprietário não encontrado!");

                if (!editaProprietario(proprietario))
                    return;

                // If the owner is not in the visible list, for example because it is inactive and
                // filtered out, the edited values are not copied locally.
                ProprietarioVM proprietarioVM = this.Proprietarios.FirstOrDefault(p => p.Id == this.veiculo.IdProprietario);
                if (proprietarioVM == null)
                    return;

                ProprietarioDeVeiculoDTO.Copia(proprietario, proprietarioVM.Proprietario);
                this.notify("Nome");
                this.notify("Descricao");

                // Passing through 0 forces IdProprietario past its equality check, so the setter
                // runs again, re-reads the updated name and raises its notifications.
                int? id = this.veiculo.IdProprietario;
                this.IdProprietario = 0;
                this.IdProprietario = id;
            }
            catch (Exception e)
            {
                this.viewServices.ShowError(e);
            }
            finally
            {
                this.viewServices.ShowDefaultCursor();
            }
        }

        public void AtualizaProprietarios()
        {
            try
            {
                // The current id is saved and the cache is set to null before the list is reloaded
                // from it. IdProprietario is reset to 0 and then restored, so the setter runs
                // against the reloaded list and picks up the owner's current name.
                int? id = this.veiculo.IdProprietario;
                CacheLocal.ProprietariosDeVeiculos = null;
                this.IdProprietario = 0;
                this.carregaProprietarios();
                this.IdProprietario = id;
            }
            catch (Exception e)
            {
                this.viewServices.ShowError(e);
            }
            finally
            {
                this.viewServices.ShowDefaultCursor();
            }
        }

        public void DesvinculaProprietario()
        {
            try
            {
                // Clearing the id also clears NomeDoProprietario in the setter and makes the
                // no-owner alert visible.
                this.IdProprietario = null;
                this.notify("Nome");
                this.notify("Descricao");
            }
            catch (Exception e)
            {
                this.viewServices.ShowError(e);
            }
            finally
            {
                this.viewServices.ShowDefaultCursor();
            }
        }

        public bool Salva()
        {
            try
            {
                // Every check runs on each save, including the remote duplicate lookups for Placa
                // and Renavam; the save is refused if any error remains.
                this.validaFormulario();
                if (this.HasErrors)
                    return false;

                this.viewServices.ShowWaitCursor();
                IdentificadorDTO identificador = Services.Vendas.SalvaVeiculo(Login.SessionId, this.veiculo);
                // Once saved, the DTO carries the server-assigned Id and TimeStamp, and the
                // duplicate checks then compare against this Id.
                this.veiculo.Id = identificador.Id;
                this.veiculo.TimeStamp = identificador.TimeStamp;
                return true;
            }
            catch (Exception e)
            {
                this.viewServices.ShowError(e);
                return false;
            }
            finally
            {
                this.viewServices.ShowDefaultCursor();
            }
        }

        private void carregaProprietarios()
        {
            this.Proprietarios.ClearAll();
            // Only active owners are listed, sorted by name; the ToList snapshot is wrapped one
            // item at a time.
            foreach (ProprietarioDeVeiculoDTO proprietario in CacheLocal.ProprietariosDeVeiculos.Where(p => p.IsAtivo).OrderBy(p => p.Nome).ToList())
                this.Proprietarios.AddItem(new ProprietarioVM(proprietario));
        }

        private void validaFormulario()
        {
            // Clearing every error first ensures errors for fields that are no longer checked,
            // such as TipoDeRodado on a vehicle that is not a traction vehicle, do not remain.
            this.errors.Clear();
            this.validaPlaca();
            this.validaUnidadeDaFederacao();
            this.validaRenavam();
            this.validaTara();
            if (this.veiculo.IsVeiculoDeTracao)
                this.validaTipoDeRodado();
            this.validaTipoDeCarroceria();
        }

        private void validaPlaca()
        {
            // Each field check removes that field's previous errors first, so a corrected value
            // clears its message.
            this.RemoveErrors(nameof(Placa));
            try
            {
                // An invalid plate throws, and its message becomes the Placa error, so the
                // duplicate lookup runs only for a well-formed plate. A failure in the service
                // call is also reported as a Placa error.
                ValidadorDePlacaDeVeiculo.Valida(this.veiculo.Placa, true);
                VeiculoDTO veiculo = Services.Vendas.ConsultaVeiculoPelaPlacaUF(Login.SessionId, this.veiculo.Placa, this.veiculo.IdUnidadeDaFederacao);
                // A match with the same Id is this vehicle itself, so re-saving an existing
                // vehicle does not flag its own plate.
                if (veiculo != null && veiculo.Id != this.veiculo.Id)
                {
                    this.AddError(nameof(Placa), "Placa já utilizada");
                    this.RaiseErrorsChanged(nameof(Placa));
                }
            }
            catch (Exception e)
            {
                this.AddError(nameof(Placa), e.Message);
                this.RaiseErrorsChanged(nameof(Placa));
            }
        }

        private void validaUnidadeDaFederacao()
        {
            this.RemoveErrors(nameof(IdUnidadeDaFederacao));
            // 0 is the int default and is treated here as "no UF chosen".
            if (this.veiculo.IdUnidadeDaFederacao == 0)
            {
                this.AddError(nameof(IdUnidadeDaFederacao), "Informação obrigatória");
                this.RaiseErrorsChanged(nameof(IdUnidadeDaFederacao));
            }
        }

        private void validaRenavam()
        {
            this.RemoveErrors(nameof(Renavam));
            // Renavam is optional: a blank value passes with no error.
            if (string.IsNullOrWhiteSpace(this.veiculo.Renavam))
                return;

            // Checks run in order and stop at the first failure: for example, "1234567890A" fails
            // the digit check, "1234567890" has 10 digits and fails the length check, and only an
            // 11-digit value reaches the duplicate lookup.
            if (!this.veiculo.Renavam.IsPositiveInt())
            {
                this.AddError(nameof(Renavam), "Informe apenas números");
                this.RaiseErrorsChanged(nameof(Renavam));
                return;
            }

            if (this.veiculo.Renavam.Length != 11)
            {
                this.AddError(nameof(Renavam), "Deve conter 11 dígitos");
                this.RaiseErrorsChanged(nameof(Renavam));
                return;
            }

            VeiculoDTO veiculo = Services.Vendas.ConsultaVeiculoPeloRenavam(Login.SessionId, this.veiculo.Renavam);
            if (veiculo != null && veiculo.Id != this.veiculo.Id)
            {
                this.AddError(nameof(Renavam), "Renavam já utilizado");
                this.RaiseErrorsChanged(nameof(Renavam));
            }
        }

        private void validaTara()
        {
            this.RemoveErrors(nameof(Tara));
            // Zero is reported as missing and a negative value as invalid, so only positive
            // weights pass.
            if (this.veiculo.Tara == 0)
            {
                this.AddError(nameof(Tara), "Informação obrigatória");
                this.RaiseErrorsChanged(nameof(Tara));
                return;
            }

            if (this.veiculo.Tara < 0)
            {
                this.AddError(nameof(Tara), "Informe um valor positivo");
                this.RaiseErrorsChanged(nameof(Tara));
            }
        }

        private void validaTipoDeRodado()
        {
            this.RemoveErrors(nameof(TipoDeRodado));
            if (string.IsNullOrWhiteSpace(this.veiculo.TipoDeRodado))
            {
                this.AddError(nameof(TipoDeRodado), "Informação obrigatória");
                this.RaiseErrorsChanged(nameof(TipoDeRodado));
            }
        }

        private void validaTipoDeCarroceria()
        {
            this.RemoveErrors(nameof(TipoDeCarroceria));
            if (string.IsNullOrWhiteSpace(this.veiculo.TipoDeCarroceria))
            {
                this.AddError(nameof(TipoDeCarroceria), "Informação obrigatória");
                this.RaiseErrorsChanged(nameof(TipoDeCarroceria));
                return;
            }

            // The conflict error is raised only when all three flags are set, and only after a
            // carroceria type has been chosen.
            if (this.veiculo.IsVeiculoDeTracao && this.veiculo.IsCavaloMecanico && this.veiculo.IsPossuiCarroceria)
            {
                this.AddError(nameof(TipoDeCarroceria), "Incompatível com cavalo mecânico");
                this.RaiseErrorsChanged(nameof(TipoDeCarroceria));
            }
        }

        public class ProprietarioVM : VmBase
        {
            public ProprietarioDeVeiculoDTO Proprietario { get; }

            public int Id => this.Proprietario.Id;

            public string Nome => this.Proprietario.Nome;

            /// <summary>
            /// Shows the name followed by " - " and the formatted CNPJ for a legal entity, or the
            /// formatted CPF otherwise.
            /// </summary>
            public string Descricao => this.Proprietario.Nome + " - " + (this.Proprietario.IsPessoaJuridica ? this.Proprietario.Cnpj : this.Proprietario.Cpf).FormataCnpjCpf();

            public ProprietarioVM(ProprietarioDeVeiculoDTO proprietario)
            {
                this.Proprietario = proprietario;
            }
        }
    }
}
