/*
 * Edits a vehicle owner held in a DTO passed in by the caller: every property setter writes
 * straight into that DTO, runs the matching field check and raises change notifications. Each
 * check clears and then re-adds errors for one field in the base class error store. The name, CPF
 * and CNPJ checks also call the sales web service to reject a value already used by an owner with
 * a different Id. Salva reruns all checks from an empty error store, stops if any error remains,
 * then sends the DTO to the service and copies back the returned Id and TimeStamp. Consult mode
 * hides the save button and relabels the cancel button.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Constants;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.Interfaces;
using GRBase.viewModel;
using Infra.Service;
using Infra.TypeExtension;
using WebserviceClients;

namespace GarraNo.ViewModels
{
	public class ProprietarioDeVeiculoViewModel : VmBase
	{
		private readonly IViewServices viewServices;
		/// <summary>
		/// No separate copy is kept, so edits made through the setters are visible in the caller's
		/// DTO whether or not Salva is ever called or succeeds.
		/// </summary>
		private readonly ProprietarioDeVeiculoDTO proprietario;

		private bool _isModoConsulta;

		public bool IsModoConsulta
		{
			get { return _isModoConsulta; }
			set
			{
				// The guard means the three notifications below fire only on a real change; the
				// two derived properties are notified because they read this flag.
				if (_isModoConsulta == value) return;
				_isModoConsulta = value;

				notify(n.VisibilidadeDoBotaoSalvar);
				notify(n.RotuloDoBotaoCancelar);
				notify(n.IsModoConsulta);
			}
		}

		public string VisibilidadeDoCpf => proprietario.IsPessoaFisica ? "Visible" : "Collapsed";

		public string VisibilidadeDoCnpj => proprietario.IsPessoaJuridica ? "Visible" : "Collapsed";

		public string VisibilidadeDoBotaoSalvar => IsModoConsulta ? "Collapsed" : "Visible";

		public string RotuloDoBotaoCancelar => IsModoConsulta ? "FECHAR" : "CANCELAR";

		public List<string> Naturezas => Constants.Constants.NaturezaDePessoa.Naturezas;

		public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao
		{
			get
			{
				// Built anew on each read. Only entries with Id above 1 are offered, sorted by
				// Sigla. IdUnidadeDaFederacao looks up its Sigla in this same filtered list.
				return CacheLocal.UnidadesDaFederacao
					.Where(u => u.Id > 1)
					.OrderBy(u => u.Sigla)
					.ToList();
			}
		}

		public List<TipoDeProprietarioDeVeiculoVO> TiposDeProprietarios => TipoDeProprietarioDeVeiculoVO.Tipos().OrderBy(t => t.Nome).ToList();

		public bool IsAtivo
		{
			get { return proprietario.IsAtivo; }
			set
			{
				if (IsAtivo == value) return;

				proprietario.IsAtivo = value;
				notify(n.IsAtivo);
			}
		}

		public string Nome
		{
			get { return proprietario.Nome; }
			set
			{
				// The comparison runs before trimming. For example, "  Ana " differs from a stored
				// "Ana", so it is stored as "Ana". Null or "" is stored as null, while "   " is
				// not empty and is stored as "" after Trim, which validaNome then reports as
				// required.
				if (string.Equals(Nome, value, StringComparison.Ordinal)) return;

				proprietario.Nome = string.IsNullOrEmpty(value) ? null : value.Trim();
				// Because validaNome may query the service for duplicates, each accepted change to
				// the name can cost a service call.
				validaNome();

				notify(n.Nome);
			}
		}

		public string Natureza
		{
			get { return proprietario.Natureza; }
			set
			{
				if (string.Equals(Natureza, value, StringComparison.Ordinal)) return;

				proprietario.Natureza = value;
				// Switching nature drops the document number of the other kind, so a CPF does not
				// linger on a company and vice versa. If the new value is neither kind, both
				// numbers are cleared.
				proprietario.Cpf = proprietario.IsPessoaFisica ? proprietario.Cpf : null;
				proprietario.Cnpj = proprietario.IsPessoaJuridica ? proprietario.Cnpj : null;

				validaNatureza();

				// These two visibilities read IsPessoaFisica and IsPessoaJuridica, which change
				// with Natureza.
				notify("VisibilidadeDoCpf");
				notify("VisibilidadeDoCnpj");
				notify(n.Natureza);
			}
		}

		public string Cpf
		{
			// The binding sees the FormataCnpjCpf form while the DTO keeps the output of
			// DesformataCnpjCpf. The setter's guard compares against the formatted form, so
			// posting back the displayed text changes nothing.
			get { return proprietario.Cpf.FormataCnpjCpf(); }
			set
			{
				if (string.Equals(Cpf, value, StringComparison.Ordinal)) return;

				proprietario.Cpf = value.DesformataCnpjCpf();
				validaCpf();

				notify(n.Cpf);
			}
		}

		public string Cnpj
		{
			get { return proprietario.Cnpj.FormataCnpjCpf(); }
			set
			{
				if (string.Equals(Cnpj, value, StringComparison.Ordinal))
					return;

				proprietario.Cnpj = value.DesformataCnpjCpf();

				validaCnpj();

				notify(n.Cnpj);
			}
		}

		public string TipoDeProprietario
		{
			get { return proprietario.TipoDeProprietario; }
			set
			{
				if (string.Equals(TipoDeProprietario, value, StringComparison.Ordinal)) return;

				proprietario.TipoDeProprietario = value;

				validaTipoDeProprietario();

				notify(n.TipoDeProprietario);
			}
		}

		public string Rntrc
		{
			get { return proprietario.Rntrc; }
			set
			{
				if (string.Equals(Rntrc, value, StringComparison.Ordinal)) return;

				proprietario.Rntrc = value;

				validaRntrc();

				notify(n.Rntrc);
			}
		}

		public string InscricaoEstadual
		{
			get { return proprietario.InscricaoEstadual; }
			set
			{
				if (string.Equals(InscricaoEstadual, value, StringComparison.Ordinal)) return;

				proprietario.InscricaoEstadual = value;

				validaInscricaoEstadual();

				notify(n.InscricaoEstadual);
			}
		}

		public int IdUnidadeDaFederacao
		{
			get { return proprietario.IdUnidadeDaFederacao; }
			set
			{
				if (IdUnidadeDaFederacao == value) return;

				// The lookup uses the filtered list, so an Id of 1 or below, or one not in the
				// cache, is still stored but leaves the Sigla null.
				var unidadeDaFederacao = UnidadesDaFederacao.FirstOrDefault(u => u.Id == value);
				proprietario.IdUnidadeDaFederacao = value;
				proprietario.SiglaDaUnidadeDaFederacao = unidadeDaFederacao?.Sigla;

				validaUnidadeDaFederacao();

				notify(n.IdUnidadeDaFederacao);
			}
		}


		public ProprietarioDeVeiculoViewModel(IViewServices viewServices, ProprietarioDeVeiculoDTO proprietario, bool isModoConsulta)
		{
			this.viewServices = viewServices;
			this.proprietario = proprietario;
			// Assigned through the property so the button visibility and label notifications fire
			// for the initial mode.
			this.IsModoConsulta = isModoConsulta;

			viewServices.ShowDefaultCursor();
		}

		/// <summary>
		/// Returns true only when validation passed and the service call returned. Exceptions from
		/// the validators' own service lookups are also caught here and shown. The finally block
		/// restores the cursor on every exit, including the early return.
		/// </summary>
		public bool Salva()
		{
			try
			{
				validaFormulario();

				if (HasErrors)
					return false;

				viewServices.ShowWaitCursor();
				var resultado = Services.Vendas.SalvaProprietarioDeVeiculo(Login.SessionId, proprietario);

				proprietario.Id = resultado.Id;
				proprietario.TimeStamp = resultado.TimeStamp;
				return true;
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
				return false;
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		private void validaFormulario()
		{
			// Clearing everything first stops errors on fields that are skipped this pass from
			// blocking the save through HasErrors. For example, a stale Cpf error would otherwise
			// remain after switching to a company.
			errors.Clear();

			validaNome();
			validaNatureza();

			// Only the document that matches the nature is checked. When neither flag is set, no
			// document is required.
			if (proprietario.IsPessoaFisica)
				validaCpf();
			else if (proprietario.IsPessoaJuridica)
				validaCnpj();

			validaTipoDeProprietario();
			validaRntrc();
			validaInscricaoEstadual();
			validaUnidadeDaFederacao();
		}

		/// <summary>
		/// Like the other validators, this removes the field's old errors and then adds at most
		/// one. Local checks run first, and the duplicate lookup on the service happens only when
		/// the name passes them.
		/// </summary>
		private void validaNome()
		{
			RemoveErrors("Nome");

			if (string.IsNullOrWhiteSpace(proprietario.Nome))
			{
				AddError("Nome", "Informação obrigatória");
				RaiseErrorsChanged("Nome");
			}
			else if (!proprietario.Nome.IsAsciiReceitaFederal())
			{
				AddError("Nome", "Contém caracteres não permitidos");
				RaiseErrorsChanged("Nome");
			}
			else
			{
				var proprietarioExistente = Services.Vendas.ConsultaProprietarioDeVeiculoPeloNome(Login.SessionId, proprietario.Nome.ToUpper().Trim());
				// A match with the same Id is this owner itself, so editing an existing owner
				// without renaming it is not flagged.
				if (proprietarioExistente != null && proprietarioExistente.Id != proprietario.Id)
				{
					AddError("Nome", "Nome já utilizado");
					RaiseErrorsChanged("Nome");
				}
			}
		}

		private void validaNatureza()
		{
			RemoveErrors("Natureza");

			if (string.IsNullOrWhiteSpace(proprietario.Natureza))
			{
				AddError("Natureza", "Informação obrigatória");
				RaiseErrorsChanged("Natureza");
			}
		}

		private void validaCpf()
		{
			RemoveErrors("Cpf");

			if (string.IsNullOrWhiteSpace(proprietario.Cpf))
			{
				AddError("Cpf", "Informação obrigatória");
				RaiseErrorsChanged("Cpf");
			}
			else if (!proprietario.Cpf.IsPositiveInt())
			{
				AddError("Cpf", "Informe apenas números");
				RaiseErrorsChanged("Cpf");
			}
			else if (!ValidadorDeCpf.Valida(proprietario.Cpf))
			{
				AddError("Cpf", "Número inválido");
				RaiseErrorsChanged("Cpf");
			}
			else
			{
				var proprietarioExistente = Services.Vendas.ConsultaProprietarioDeVeiculoPeloCpf(Login.SessionId, proprietario.Cpf);
				if (proprietarioExistente != null && proprietarioExistente.Id != proprietario.Id)
				{
					AddError("Cpf", "Cpf já utilizado");
					RaiseErrorsChanged("Cpf");
				}
			}
		}

		private void validaCnpj()
		{
			RemoveErrors("Cnpj");

			if (string.IsNullOrWhiteSpace(proprietario.Cnpj))
			{
				AddError("Cnpj", "Informação obrigatória");
				RaiseErrorsChanged("Cnpj");
			}
			else if (!ValidadorDeCnpj.Valida(proprietario.Cnpj))
			{
				AddError("Cnpj", "Número inválido");
				RaiseErrorsChanged("Cnpj");
			}
			else
			{
				var proprietarioExistente = Services.Vendas.ConsultaProprietarioDeVeiculoPeloCnpj(Login.SessionId, proprietario.Cnpj);
				if (proprietarioExistente != null && proprietarioExistente.Id != proprietario.Id)
				{
					AddError("Cnpj", "Cnpj já utilizado");
					RaiseErrorsChanged("Cnpj");
				}
			}
		}

		private void validaTipoDeProprietario()
		{
			RemoveErrors("TipoDeProprietario");

			if (string.IsNullOrWhiteSpace(proprietario.TipoDeProprietario))
			{
				AddError("TipoDeProprietario", "Informação obrigatória");
				RaiseErrorsChanged("TipoDeProprietario");
			}
		}

		private void validaRntrc()
		{
			RemoveErrors("Rntrc");

			// RNTRC is optional: empty or blank leaves no error. When filled, "1234567" is numeric
			// but has 7 characters, so it fails with the 8-digit message.
			if (string.IsNullOrWhiteSpace(proprietario.Rntrc)) return;

			if (!proprietario.Rntrc.IsPositiveInt())
			{
				AddError("Rntrc", "Informe apenas números");
				RaiseErrorsChanged("Rntrc");
			}
			else if (proprietario.Rntrc.Length != 8)
			{
				AddError("Rntrc", "Deve conter 8 dígitos");
				RaiseErrorsChanged("Rntrc");
			}
		}

		private void validaInscricaoEstadual()
		{
			RemoveErrors("InscricaoEstadual");

			if (string.IsNullOrWhiteSpace(proprietario.InscricaoEstadual))
			{
				AddError("InscricaoEstadual", "Informação obrigatória");
				RaiseErrorsChanged("InscricaoEstadual");
			}
			else if (!proprietario.InscricaoEstadual.IsPositiveInt())
			{
				AddError("InscricaoEstadual", "Informe apenas números");
				RaiseErrorsChanged("InscricaoEstadual");
			}
		}

		private void validaUnidadeDaFederacao()
		{
			RemoveErrors("IdUnidadeDaFederacao");

			// Zero is the int default and means no state has been chosen.
			if (proprietario.IdUnidadeDaFederacao == default(int))
			{
				AddError("IdUnidadeDaFederacao", "Informação obrigatória");
				RaiseErrorsChanged("IdUnidadeDaFederacao");
			}
		}
	}
}
