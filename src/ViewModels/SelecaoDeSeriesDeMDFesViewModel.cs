/*
 * Holds a checkable list of state registrations, each carrying an MDF-e series, and summarizes the
 * checked ones as text. Setting InscricoesEstaduais rebuilds the row wrappers and checks those
 * whose Id is in the last id list set. Setting IdsSelecionados remembers that list and re-checks
 * the existing rows in place. Because both paths apply the remembered ids, the two setters can be
 * called in either order. Each row keeps a reference to this parent so that toggling it raises
 * IdsSelecionados and SeriesSelecionadas here.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using GRBase.viewModel;
using System.Linq;
using Infra.Service;
using Presentation.Infra.Collections;

namespace GarraNo.ViewModels
{
	public class SelecaoDeSeriesDeMDFesViewModel : VmBase
	{
		private IEnumerable<InscricaoEstadualDTO> inscricoesEstaduais;
		/// <summary>
		/// Kept so that rows built later by the InscricoesEstaduais setter start with the right
		/// check state.
		/// </summary>
		private IEnumerable<int> idsInscricoesSelecionadas;

		public bool? IsCheckedComutarMarcacao { get { return null; } set { if (IsCheckedComutarMarcacao == value) return; notify(); } }

		public IEnumerable<InscricaoEstadualDTO> InscricoesEstaduais
		{
			get { return inscricoesEstaduais; }
			set
			{
				if (Equals(inscricoesEstaduais, value)) return;
				inscricoesEstaduais = value;
				notify(n.InscricoesEstaduais);

				// Rows are rebuilt from scratch on every new list, so check states that were
				// toggled but never written back through IdsSelecionados are lost.
				InscricoesEstaduaisVM.ClearAll();

				if (inscricoesEstaduais == null)
				{
					notify(n.SeriesSelecionadas);
					return;
				}

				foreach (var inscricaoEstadual in inscricoesEstaduais)
				{
					var isChecked = idsInscricoesSelecionadas != null && idsInscricoesSelecionadas.Contains(inscricaoEstadual.Id);
					InscricoesEstaduaisVM.Add(new InscricaoEstadualVM(this, inscricaoEstadual, isChecked));
				}

				notify(n.SeriesSelecionadas);
			}
		}

		public IEnumerable<int> IdsSelecionados
		{
			// Computed from the rows on each read, not from the remembered id field.
			get { return InscricoesEstaduaisVM.Where(e => e.IsChecked).Select(e => e.IdInscricaoEstadual).ToList(); }
			set
			{
				if (Equals(IdsSelecionados, value)) return;
				idsInscricoesSelecionadas = value;

				foreach (var inscricao in InscricoesEstaduaisVM)
					inscricao.IsChecked = idsInscricoesSelecionadas != null && idsInscricoesSelecionadas.Contains(inscricao.IdInscricaoEstadual);

				notify();
			}
		}

		public string SeriesSelecionadas
		{
			get
			{
				var series = InscricoesEstaduaisVM
					.Where(e => e.IsChecked)
					.OrderBy(e => e.Serie)
					.Select(e => e.Serie)
					.ToList();

				// For example, with 3 registrations: none or all 3 checked gives "(QUALQUER
				// SÉRIE)", one checked gives its series, and two checked gives "2 SÉRIES".
				if (!series.Any() || series.Count == InscricoesEstaduais.Count())
					return "(QUALQUER SÉRIE)";

				if (series.Count == 1)
					return series.First();

				return $"{series.Count} SÉRIES";
			}
		}

		public void ComutaMarcacao(int indice)
		{
			try
			{
				// An index outside the rows throws, and the empty catch swallows the exception.
				InscricoesEstaduaisVM[indice].IsChecked = !InscricoesEstaduaisVM[indice].IsChecked;
				notify("IdsSelecionados"); notify("SeriesSelecionadas");
			}
			catch
			{
				// Não faz nada... apenas evita que a grid perca o foco...
			}
		}

		public void ComutaMarcacao(InscricaoEstadualVM inscricao)
		{
			try
			{
				inscricao.IsChecked = !inscricao.IsChecked;
				notify("IdsSelecionados"); notify("SeriesSelecionadas");
			}
			// Apenas evita que a grid perca o foco...
			catch { }
		}

		public void ComutaMarcacoes()
		{
			try
			{
				// Checks all rows unless every row is already checked, in which case it unchecks
				// them all. For example, 2 of 5 checked leads to all 5 checked. An empty list
				// makes 0 < 0 false and the loop does nothing.
				var marcar = InscricoesEstaduaisVM.Count(p => p.IsChecked) < InscricoesEstaduaisVM.Count;

				foreach (var inscricao in InscricoesEstaduaisVM)
					inscricao.IsChecked = marcar;

				notify("IdsSelecionados"); notify("SeriesSelecionadas");
			}
			catch
			{
				// Não faz nada... apenas evita que a grid perca o foco...
			}
		}

		public ExtendedObservableCollection<InscricaoEstadualVM> InscricoesEstaduaisVM { get; } = new ExtendedObservableCollection<InscricaoEstadualVM>();

		public class InscricaoEstadualVM : VmBase
		{
			private readonly SelecaoDeSeriesDeMDFesViewModel viewModel;
			private bool isChecked;

			public InscricaoEstadualDTO InscricaoEstadual { get; }

			public bool IsChecked
			{
				get { return isChecked; }
				set
				{
					// The guard keeps the parent notifications below from firing when the value is
					// unchanged.
					if (isChecked == value) return;
					isChecked = value;

					notify(n.IsChecked);
					// The parent's summary and id list depend on every row, so each toggle
					// refreshes them.
					viewModel.Notify("IdsSelecionados");
					viewModel.Notify("SeriesSelecionadas");
				}
			}

			public int IdInscricaoEstadual => InscricaoEstadual.Id;
			public string Serie => InscricaoEstadual.SerieMDFe;
			public string NomeDaEmpresa => InscricaoEstadual.NomeDaEmpresa;
			public string NumeroDaInscricao => InscricaoEstadual.Numero;

			public InscricaoEstadualVM(SelecaoDeSeriesDeMDFesViewModel viewModel, InscricaoEstadualDTO inscricaoEstadual, bool isChecked)
			{
				this.viewModel = viewModel;
				// Sets the field directly, so building a row raises no notifications.
				this.isChecked = isChecked;
				InscricaoEstadual = inscricaoEstadual;
			}
		}

	}
}
