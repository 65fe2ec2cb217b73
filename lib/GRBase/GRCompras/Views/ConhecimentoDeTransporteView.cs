using System;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using WebserviceClients.Services;

namespace GRCompras.Views
{
    /// <summary>
    /// The freight bill (conhecimento de transporte) editor of the purchases module, in its plainest form.
    /// OK saves the document (its values are computed again by the server) and copies the saved
    /// document's values into the DTO.
    /// </summary>
    public class ConhecimentoDeTransporteView : FEditaRegistro
    {
        readonly ConhecimentoDeTransporteDTO conhecimento;

        public ConhecimentoDeTransporteView(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta)
            : base("Conhecimento de transporte", conhecimento, isModoConsulta)
        {
            this.conhecimento = conhecimento;
        }

        protected override bool Valida()
        {
            try
            {
                var salvo = Compras.SalvaConhecimentoDeTransporte(Login.SessionId, conhecimento);
                ConhecimentoDeTransporteDTO.Copia(Compras.ConsultaConhecimentoDeTransporte(Login.SessionId, salvo.Id), conhecimento);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
