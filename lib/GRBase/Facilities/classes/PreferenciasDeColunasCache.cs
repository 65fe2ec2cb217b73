using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes
{
    /// <summary>
    /// The columns that the user hid on each screen, kept as a preference named after the screen.
    /// </summary>
    public static partial class PreferenciasDeColunasCache
    {
        static string chave(string nomeDoFormulario) => "ColunasOcultas." + nomeDoFormulario;

        public static void AplicaPreferencias(string nomeDoFormulario, DataGridViewColumnCollection colunas)
        {
            var ocultas = (Login.GetPreferencia(chave(nomeDoFormulario)) ?? string.Empty).Split(',');
            foreach (DataGridViewColumn coluna in colunas)
                coluna.Visible = !ocultas.Contains(coluna.Name);
        }

        public static void Salva(string nomeDoFormulario, DataGridViewColumnCollection colunas)
        {
            var ocultas = colunas.Cast<DataGridViewColumn>().Where(c => !c.Visible).Select(c => c.Name);
            Login.SetPreferencia(chave(nomeDoFormulario), string.Join(",", ocultas));
        }
    }
}
