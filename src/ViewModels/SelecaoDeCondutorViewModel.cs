/*
 * Lists active drivers from the local cache so the user can pick one, wrapping each DTO in a
 * CondutorVM row. The view supplies the selection as a list, and only its first item counts as the
 * selected driver. Adding and editing hand the form to a caller-supplied function that returns
 * whether the user confirmed. A new driver is appended to both the grid collection and the cache,
 * while an edit reloads the driver from the service and copies it into the existing row.
 * Refreshing nulls the cache and reloads the rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase;
using GRBase.viewModel;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using WebserviceClients;

namespace GarraNo.ViewModels
{
	public class SelecaoDeCondutorViewModel : VmBase
	{
		private readonly ViewServices view;

		private List<CondutorVM> _condutoresSelecionados;

		/// <summary>
		/// Always reads null and stores nothing. Assigning true or false only raises a
		/// notification, which makes the binding read null again, while assigning null returns at
		/// the guard.
		/// </summary>
		public bool? IsCheckedComutarMarcacao { get { return null; } set { if (IsCheckedComutarMarcacao == value) return; notify(); } }
		public List<CondutorVM> CondutoresSelecionados
		{
			get { return _condutoresSelecionados; }
			set
			{
				if (Equals(_condutoresSelecionados, value)) return;
				_condutoresSelecionados = value;
				notify(n.CondutorSelecionado);
				notify(n.CondutoresSelecionados);
			}
		}

		/// <summary>
		/// With multi-row selection, the first row in the list is the one the other methods act on.
		/// </summary>
		public CondutorVM CondutorSelecionado => CondutoresSelecionados?.FirstOrDefault();

		public ExtendedObservableCollection<CondutorVM> Condutores { get; } = new ExtendedObservableCollection<CondutorVM>();

		public SelecaoDeCondutorViewModel(ViewServices view)
		{
			this.view = view;
			carregaCondutores();
		}

		public bool AplicaSelecao()
		{
			try
			{
				// Throwing sends the empty-selection case through the same ShowError path as real
				// failures.
				if (CondutorSelecionado == null) throw new Exception("Nenhum condutor selecionado!");
				return true;
			}
			catch (Exception e)
			{
				view.ShowError(e);
				return false;
			}
		}

		public bool IncluiCondutor(Func<CondutorDTO, bool> editaCondutor)
		{
			try
			{
				// A new driver starts active so that it passes the IsAtivo filter in
				// carregaCondutores.
				var condutor = new CondutorDTO() { IsAtivo = true };

				if (!editaCondutor(condutor)) return false;

				Condutores.AddItem(new CondutorVM(condutor));

				// Adding to the cache as well keeps the driver listed when the rows are rebuilt
				// from the cache later.
				CacheLocal.Condutores.Add(condutor);
				return true;
			}
			catch (Exception e)
			{
				view.ShowError(e);
				return false;
			}
		}

		public void AlteraCondutor(Func<CondutorDTO, bool> editaCondutor)
		{
			try
			{
				if (CondutorSelecionado == null) throw new Exception("Nenhum condutor selecionado");

				view.ShowWaitCursor();
				// Loads a fresh copy from the service and edits that copy, so cancelling the form
				// leaves the row's DTO untouched.
				var condutor = Services.Vendas.ConsultaCondutor(Login.SessionId, CondutorSelecionado.Id);
				view.ShowDefaultCursor();

				if (condutor == null) throw new Exception("Condutor não encontrado!");

				if (!editaCondutor(condutor)) return;

				// Copia receives the edited DTO and the row's DTO, and NotifyAll then makes the
				// row's bound properties read their values again.
				CondutorDTO.Copia(condutor, CondutorSelecionado.Condutor);
				CondutorSelecionado.NotifyAll();
			}
			catch (Exception e)
			{
				view.ShowError(e);
			}
		}

		public void AtualizaCondutores()
		{
			try
			{
				// Nulls the cached list before carregaCondutores reads CacheLocal.Condutores
				// again.
				CacheLocal.Condutores = null;
				carregaCondutores();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
			finally
			{
				view.ShowDefaultCursor();
			}
		}

		private void carregaCondutores()
		{
			// Inactive drivers are filtered out here, so they never appear as rows.
			var condutores = CacheLocal.Condutores.Where(v => v.IsAtivo).ToList();

			Condutores.ClearAll();

			foreach (var item in condutores)
				Condutores.Add(new CondutorVM(item));
		}

		public class CondutorVM : VmBase
		{
			public CondutorDTO Condutor { get; }

			public int Id => Condutor.Id;
			public string Nome => Condutor.Nome;
			public string Cpf => Condutor.Cpf.FormataCnpjCpf();

			/// <summary>
			/// Only the exact eleven-zero string is flagged. CorCpf turns red whenever this text is
			/// not null.
			/// </summary>
			public string TextoAlertaCpf => Condutor.Cpf == "00000000000" ? "CPF inválido" : null;
			public Brush CorCpf => TextoAlertaCpf == null ? Brushes.Black : Brushes.Red;

			public CondutorVM(CondutorDTO condutor)
			{
				Condutor = condutor;
			}
		}
	}
}
