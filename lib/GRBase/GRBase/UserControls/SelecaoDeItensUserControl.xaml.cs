/*
 * One shared XAML control shows the options to tick. Each subclass creates its own view model and
 * sets it as DataContext, so the shared XAML binds to that model. The ViewModel property lets the
 * screen give it its items and read or set the ids ticked.
 */
using System.Windows.Controls;

namespace GRBase.UserControls
{
    /// <summary>
    /// The list of options to tick of the filters' popups; each control below gives it its model.
    /// </summary>
    public partial class SelecaoDeItensUserControl : UserControl
    {
        public SelecaoDeItensUserControl()
        {
            InitializeComponent();
        }
    }

    public class SelecaoDeEmpresasUserControl : SelecaoDeItensUserControl
    {
        public SelecaoDeEmpresasViewModel ViewModel { get; } = new SelecaoDeEmpresasViewModel();

        /// <summary>
        /// The property initializer runs before this constructor body, so the model already exists
        /// when it becomes the DataContext.
        /// </summary>
        public SelecaoDeEmpresasUserControl() { DataContext = ViewModel; }
    }

    public class SelecaoDeClientesFornecedoresUserControl : SelecaoDeItensUserControl
    {
        public SelecaoDeClientesFornecedoresViewModel ViewModel { get; } = new SelecaoDeClientesFornecedoresViewModel();

        public SelecaoDeClientesFornecedoresUserControl() { DataContext = ViewModel; }
    }

    public class SelecaoDeItensDeEstoqueUserControl : SelecaoDeItensUserControl
    {
        public SelecaoDeItensDeEstoqueViewModel ViewModel { get; } = new SelecaoDeItensDeEstoqueViewModel();

        public SelecaoDeItensDeEstoqueUserControl() { DataContext = ViewModel; }
    }
}
