/*
 * An FEditaRegistro over a ModeloDeEmailDTO. The inherited property grid edits the template's
 * fields, a combo above it picks the sending account, and a label lists the names of the variables
 * the text may use. Valida does more than check: pressing OK posts the template through RestClient
 * to the templates' save route and stores the returned id. A failure is shown and keeps the dialog
 * open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using WebserviceClients.Rest;

namespace GRBase.email
{
    /// <summary>
    /// The e-mail template editor of the base module, in its plainest form: the sending account,
    /// subject and text (which may name the variables listed); OK saves the template.
    /// </summary>
    public class ModeloDeEmailView : FEditaRegistro
    {
        readonly ModeloDeEmailDTO modelo;

        public ModeloDeEmailView(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis)
            : base("Modelo de e-mail", modelo, false)
        {
            this.modelo = modelo;
            var conta = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descricao", ValueMember = "Id", DataSource = contasDeEmail };
            // A SelectedValue that is not an int, as while the combo has no selection, sets
            // IdConta to 0.
            conta.SelectedValueChanged += (s, e) => modelo.IdConta = conta.SelectedValue as int? ?? 0;
            // This runs on Load, once the combo is bound. An IdConta of 0 picks the first account,
            // or 0 when there is none, and the handler above writes that choice back into IdConta.
            Load += (s, e) => conta.SelectedValue = modelo.IdConta != 0 ? modelo.IdConta : contasDeEmail.FirstOrDefault()?.Id ?? 0;
            Controls.Add(conta);
            Controls.Add(new Label { Dock = DockStyle.Top, AutoSize = true, Text = "Variáveis: " + string.Join(", ", variaveis.Select(v => v.Nome)) });
        }

        protected override bool Valida()
        {
            try
            {
                modelo.Id = RestClient.Post<IdentificadorDTO>("AdministracaoAPI/ModelosDeEmail/Salva", modelo).Id;
                return true;
            }
            catch (System.Exception ex)
            {
                showMessage(ex);
                return false;
            }
        }
    }
}
