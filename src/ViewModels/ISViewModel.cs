/*
 * Edits the IS tax part of an IbsCbsIsDTO.IsDTO in place: every property reads and writes straight
 * through to the wrapped DTO and raises a change notification only when the value differs. The
 * options for tax situation and tax class come from CacheLocal. Situations are loaded once in the
 * constructor, while classes are filtered by the selected situation and reloaded when it changes.
 * A chosen situation or class is stored as a new DTO built from the cached entry, and changing the
 * situation clears the class. Salva runs validation and returns the result, showing any exception
 * through ViewServices.
 */
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase;
using GRBase.viewModel;
using Presentation.Infra.Collections;

namespace GarraNo.ViewModels
{
    public class ISViewModel : VmBase
    {
        /// <summary>
        /// The caller's DTO is edited directly; there is no separate copy to commit or discard.
        /// </summary>
        private DataTransfer.DTO.IbsCbsIsDTO.IsDTO imposto;
        private ViewServices viewServices = new ViewServices();

        // -------- Listas --------
        public ExtendedObservableCollection<SituacaoTributariaVM> SituacoesTributarias { get; } = new ExtendedObservableCollection<SituacaoTributariaVM>();
        public ExtendedObservableCollection<ClasseTributariaVM> ClassesTributarias { get; } = new ExtendedObservableCollection<ClasseTributariaVM>();

        // -------- Propriedades principais --------
        public int? IdCst
        {
            // IdCst is derived from the stored situation and is null while none is set.
            get { return imposto.SituacaoTributaria?.Id; }
            set
            {
                // Returning on an equal value keeps a repeated assignment from clearing the chosen
                // class.
                if (IdCst == value) return;

                // A null value or an id missing from the cache yields null, which clears the
                // situation.
                var st = CacheLocal.SituacoesTributarias.FirstOrDefault(c => c.Id == value);

                imposto.SituacaoTributaria = st != null
                    ? new SituacaoTributariaDTO
                    {
                        Id = st.Id,
                        Descricao = st.Descricao,
                        Cst = st.Cst,
                        IsIbsCbs = st.IsIbsCbs,
                        IsIbsCbsMono = st.IsIbsCbsMono,
                        IsRed = st.IsRed,
                        IsDif = st.IsDif
                    }
                    : null;

                // The class depends on the situation, so it is dropped on every change; e.g.
                // switching from situation 1 to 2 leaves IdClassTribIS null until a class is
                // picked again.
                imposto.ClasseTributaria = null;

                // Classes are reloaded only when a situation was found; with none, the class list
                // is left as it was.
                if (imposto.SituacaoTributaria != null)
                    carregaClassesTributarias();

                Notify();
                // Notified by name because this setter changed the class as a side effect.
                Notify(nameof(IdClassTribIS));
            }
        }

        public int? IdClassTribIS
        {
            get { return imposto.ClasseTributaria?.Id; }
            set
            {
                if (IdClassTribIS == value) return;

                // Searches the whole class cache, not only the filtered ClassesTributarias; an
                // unknown id or null stores null.
                var classe = CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Id == value);

                // The cached Descricao is stored as the DTO's Nome.
                imposto.ClasseTributaria = classe != null
                    ? new ClasseTributariaDTO
                    {
                        Id = classe.Id,
                        Nome = classe.Descricao,
                        Codigo = classe.Codigo
                    }
                    : null;

                Notify();
            }
        }

        public decimal? ValorBcIs
        {
            get { return imposto.ValorBcIs; }
            // Each of these setters compares the nullable values first, so writing back an equal
            // value, or null over null, raises no notification.
            set { if (ValorBcIs == value) return; imposto.ValorBcIs = value; Notify(); }
        }

        public decimal? AliquotaIs
        {
            get { return imposto.AliquotaIs; }
            set { if (AliquotaIs == value) return; imposto.AliquotaIs = value; Notify(); }
        }

        public decimal? AliquotaIsEspecifica
        {
            get { return imposto.AliquotaIsEspecifica; }
            set { if (AliquotaIsEspecifica == value) return; imposto.AliquotaIsEspecifica = value; Notify(); }
        }

        public string UTribIs
        {
            get { return imposto.UTribIs; }
            set { if (UTribIs == value) return; imposto.UTribIs = value; Notify(); }
        }

        public decimal? QuantidadeTributavelIs
        {
            get { return imposto.QuantidadeTributavelIs; }
            set { if (QuantidadeTributavelIs == value) return; imposto.QuantidadeTributavelIs = value; Notify(); }
        }

        public decimal? ValorIs
        {
            get { return imposto.ValorIs; }
            set { if (ValorIs == value) return; imposto.ValorIs = value; Notify(); }
        }

        // -------- Construtor --------
        public ISViewModel(DataTransfer.DTO.IbsCbsIsDTO.IsDTO imposto)
        {
            this.imposto = imposto;

            // Situations do not depend on the DTO and are always loaded; classes are loaded only
            // when the DTO already carries a situation, so an existing class choice has matching
            // options.
            carregaSituacoesTributarias();

            if (imposto.SituacaoTributaria != null)
                carregaClassesTributarias();
        }

        // -------- Lógica de tela --------
        public bool Salva()
        {
            try
            {
                // Returns true only when HasErrors is false after validaFormulario runs; any
                // exception is shown and turned into false.
                validaFormulario();
                if (HasErrors) return false;

                return true;
            }
            catch (System.Exception e)
            {
                viewServices.ShowError(e);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void carregaSituacoesTributarias()
        {
            try
            {
                viewServices.ShowWaitCursor();

                // Sorted by Cst for display; ToList materializes the query before Replace swaps
                // the collection contents.
                var situacoes = CacheLocal.SituacoesTributarias
                    .OrderBy(s => s.Cst)
                    .Select(s => new SituacaoTributariaVM(s));

                SituacoesTributarias.Replace(situacoes.ToList());
            }
            catch (System.Exception e)
            {
                viewServices.ShowError(e);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void carregaClassesTributarias()
        {
            try
            {
                viewServices.ShowWaitCursor();

                // Filters by the current IdCst, which the setter has already stored before calling
                // here, then orders by Codigo.
                var classes = CacheLocal.ClassesTributarias
                    .Where(c => c.IdCST == IdCst)
                    .OrderBy(c => c.Codigo)
                    .Select(c => new ClasseTributariaVM(c));

                ClassesTributarias.Replace(classes.ToList());
            }
            catch (System.Exception e)
            {
                viewServices.ShowError(e);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void validaFormulario()
        {
        }



        // -------- SubViewModels --------
        public class SituacaoTributariaVM : VmBase
        {
            /// <summary>
            /// Wraps a cached situation DTO; its Id is the value IdCst looks up.
            /// </summary>
            public DataTransfer.DTO.SituacaoTributariaDTO Situacao { get; }
            public int Id => Situacao.Id;
            /// <summary>
            /// Display text joins code and description; e.g. Cst 10 and Descricao "Abc" give "10 -
            /// Abc".
            /// </summary>
            public string CodigoEDescricao => $"{Situacao.Cst} - {Situacao.Descricao}";

            public SituacaoTributariaVM(DataTransfer.DTO.SituacaoTributariaDTO situacao)
            {
                Situacao = situacao;
            }
        }

        public class ClasseTributariaVM : VmBase
        {
            public DataTransfer.DTO.ClasseTributariaDTO Classe { get; }
            public int Id => Classe.Id;
            /// <summary>
            /// Built from Codigo and Nome, e.g. Codigo 5 with Nome "Xyz" gives "5 - Xyz".
            /// </summary>
            public string CodigoENome => $"{Classe.Codigo} - {Classe.Nome}";

            public ClasseTributariaVM(DataTransfer.DTO.ClasseTributariaDTO classe)
            {
                Classe = classe;
            }
        }
    }
}
