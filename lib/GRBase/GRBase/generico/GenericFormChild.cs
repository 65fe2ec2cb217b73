using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Domain.selectable;
using Presentation.Infra.Context;

namespace GRBase.generico
{
    /// <summary>
    /// Base of the screens opened from the main window: the IView messages, cursors and common
    /// dialogs, and the hooks that each screen overrides to bind its data and permissions.
    /// </summary>
    public partial class GenericFormChild : Form, IView
    {
        public virtual void AtribuiPermissoes() { }
        public virtual void AtribuiDataSources() { }
        public virtual void AtribuiDataBindings() { }

        /// <summary>
        /// Under Mono a Binding does not listen to INotifyPropertyChanged of its source (a plain
        /// object, or the current item of a BindingSource): once the screen is loaded, a source
        /// that raises PropertyChanged of a bound property (or of an empty name) has all its
        /// bindings read again, as its binding manager does on .NET, except one that is writing
        /// its control's value into the source. On .NET the bindings do it themselves.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Type.GetType("Mono.Runtime") == null)
                return;
            var ligacoes = Ligacoes(this).ToList();
            var gravando = new HashSet<Binding>();
            foreach (var ligacao in ligacoes)
            {
                ligacao.Parse += (s, a) => { if (ligacao.FormattingEnabled) gravando.Add(ligacao); };
                ligacao.BindingComplete += (s, a) => { if (a.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate) gravando.Remove(ligacao); };
            }
            foreach (var fonte in ligacoes.Select(Fonte).OfType<INotifyPropertyChanged>().Distinct())
                fonte.PropertyChanged += (s, a) =>
                {
                    var daFonte = ligacoes.Where(l => Fonte(l) == s).ToList();
                    if (string.IsNullOrEmpty(a.PropertyName) || daFonte.Any(l => l.BindingMemberInfo.BindingField == a.PropertyName))
                        foreach (var ligacao in daFonte.Where(l => !gravando.Contains(l)))
                            ligacao.ReadValue();
                };
        }

        static IEnumerable<Binding> Ligacoes(Control controle)
            => controle.DataBindings.Cast<Binding>().Concat(controle.Controls.Cast<Control>().SelectMany(Ligacoes));

        static object Fonte(Binding ligacao) => ligacao.BindingManagerBase?.Count > 0 ? ligacao.BindingManagerBase.Current : null;

        public void showMessage(Exception ex) => showMessage(ex.Message);

        public void showMessage(string mensagem)
        {
            showDefaultCursor();
            MessageBox.Show(this, mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void showInfo(string mensagem)
        {
            showDefaultCursor();
            MessageBox.Show(this, mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void showWaitCursor() => Cursor.Current = Cursors.WaitCursor;

        public void showDefaultCursor() => Cursor.Current = Cursors.Default;

        public bool Confirma(string pergunta)
            => MessageBox.Show(this, pergunta, Context.NomeDoAplicativo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        public void Fecha(bool confirmado)
        {
            DialogResult = confirmado ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        public SelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens) => SelecionaItem(titulo, null, itens);

        public SelectableItem SelecionaItem(string titulo, string mensagem, ExtendedSelectableList itens, bool exibeId = true, bool ordena = true)
        {
            var opcoes = ordena ? itens.OrderBy(i => i.Caption).ToList() : itens.ToList();
            using (var dialogo = new FSelecionaItem(titulo, mensagem, opcoes, exibeId))
                return dialogo.ShowDialog(this) == DialogResult.OK ? dialogo.ItemSelecionado : null;
        }
    }
}
