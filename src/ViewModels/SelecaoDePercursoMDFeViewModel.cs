/*
 * Lets the user build an ordered route of units from CacheLocal.UnidadesDaFederacao, kept in step
 * with a text of their Sigla codes separated by spaces. The constructor fills UnidadesParaSelecao
 * once. Setting SiglasDasUnidadesDoPercurso rebuilds UnidadesSelecionadas from the text, while
 * IncluiUnidadesSelecionadas and RemoveUnidadesSelecionadas change that list and then rewrite the
 * text. Each list update switches off change events, edits the list, and then calls ResetBindings
 * so bound controls refresh once.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Infra.TypeExtension;
using GRBase.Interfaces;
using GRBase.viewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Type;

namespace GarraNo.ViewModels
{
    public class SelecaoDePercursoMDFeViewModel : VmBase
    {
        private readonly IViewServices view;
        private string siglasDasUnidadesDoPercurso;
        
        /// <summary>
        /// Recomputed from the cache on every read. Entries with Id of 0 or below are left out, and
        /// the rest are sorted by Sigla.
        /// </summary>
        public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao => CacheLocal.UnidadesDaFederacao.Where(u => u.Id > 0).OrderBy(u => u.Sigla).ToList();

        public string SiglasDasUnidadesDoPercurso
        {
            get => siglasDasUnidadesDoPercurso;
            set
            {
                if (string.Equals(siglasDasUnidadesDoPercurso, value)) return;
                siglasDasUnidadesDoPercurso = value;
                Notify(nameof(SiglasDasUnidadesDoPercurso));
                // Typing or assigning the text rebuilds the selected list, so in that direction
                // the text decides the route.
                carregaUnidadesSelecionadas();
            }
        }

        public ExtendedBindingList<UnidadeVM> UnidadesParaSelecao { get; } = new ExtendedBindingList<UnidadeVM>();
        public ExtendedBindingList<UnidadeVM> UnidadesSelecionadas { get; } = new ExtendedBindingList<UnidadeVM>();

        public SelecaoDePercursoMDFeViewModel(IViewServices view)
        {
            this.view = view;
            carregaUnidadesParaSelecao();
        }

        public void IncluiUnidadesSelecionadas(IEnumerable<UnidadeVM> unidadesSelecionadas)
        {
            try
            {
                UnidadesSelecionadas.RaiseListChangedEvents = false;

                // Each chosen unit is wrapped in a new UnidadeVM and appended, even if it is
                // already selected, so a code can appear more than once in the route.
                foreach(var u in unidadesSelecionadas)
                    UnidadesSelecionadas.AddItem(new UnidadeVM(u.Unidade));

                UnidadesSelecionadas.RaiseListChangedEvents = true;
                UnidadesSelecionadas.ResetBindings();

                // Writes the field instead of the property, so the setter's rebuild from text does
                // not run again. An empty list stores null rather than an empty string.
                siglasDasUnidadesDoPercurso = UnidadesSelecionadas.Any() ? UnidadesSelecionadas.Select(u => u.Sigla).ToSeparatedString(" ") : null;
                notify(nameof(SiglasDasUnidadesDoPercurso));
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
        }

        public void RemoveUnidadesSelecionadas(IEnumerable<UnidadeVM> unidadesSelecionadas)
        {
            try
            {
                UnidadesSelecionadas.RaiseListChangedEvents = false;

                // Pass rows taken from UnidadesSelecionadas itself. Inclui stores new UnidadeVM
                // instances and UnidadeVM does not override Equals, so rows from
                // UnidadesParaSelecao are different objects.
                foreach(var u in unidadesSelecionadas)
                    UnidadesSelecionadas.RemoveItem(u);

                UnidadesSelecionadas.RaiseListChangedEvents = true;
                UnidadesSelecionadas.ResetBindings();

                siglasDasUnidadesDoPercurso = UnidadesSelecionadas.Any() ? UnidadesSelecionadas.Select(u => u.Sigla).ToSeparatedString(" ") : null;
                notify(nameof(SiglasDasUnidadesDoPercurso));
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
        }

        /// <summary>
        /// Called only from the constructor and has no try/catch, so an error reading the cache
        /// reaches whoever creates the view model.
        /// </summary>
        private void carregaUnidadesParaSelecao()
        {
            UnidadesParaSelecao.RaiseListChangedEvents = false;
            UnidadesParaSelecao.ClearAll();

            foreach(var u in UnidadesDaFederacao)
                UnidadesParaSelecao.AddItem(new UnidadeVM(u));

            UnidadesParaSelecao.RaiseListChangedEvents = true;
            UnidadesParaSelecao.ResetBindings();
        }

        /// <summary>
        /// Splits the text on single spaces. Codes not found in the selection list are skipped.
        /// Rows already selected are cleared first.
        /// </summary>
        private void carregaUnidadesSelecionadas()
        {
            try
            {
                // For example, "PR SC XX" selects PR and then SC and drops XX. A double space
                // yields an empty code that is dropped the same way.
                var siglas = string.IsNullOrWhiteSpace(SiglasDasUnidadesDoPercurso) ? new List<string>() : SiglasDasUnidadesDoPercurso.Split(' ').ToList();

                UnidadesSelecionadas.RaiseListChangedEvents = false;
                UnidadesSelecionadas.ClearAll();

                foreach(var sigla in siglas)
                {
                    // Lookup goes through UnidadesParaSelecao, so only codes of cached units with
                    // a positive Id can be selected, and the order follows the text.
                    var unidade = UnidadesParaSelecao.FirstOrDefault(u => u.Sigla == sigla);
                    if(unidade != null)
                        UnidadesSelecionadas.AddItem(new UnidadeVM(unidade.Unidade));
                }

                UnidadesSelecionadas.RaiseListChangedEvents = true;
                UnidadesSelecionadas.ResetBindings();
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
        }

        public class UnidadeVM
        {
            public UnidadeDaFederacaoDTO Unidade { get; }

            public int Id => Unidade.Id;
            public string Nome => Unidade.Nome;
            public string Sigla => Unidade.Sigla;

            public UnidadeVM(UnidadeDaFederacaoDTO unidade) => Unidade = unidade;
        }
    }
}
