using DataTransfer.DTO;
using GRBase.generico;

namespace GRBase.cadastro.Views
{
    /// <summary>
    /// The customer/supplier register's editor (of the ERP's base module), in its plainest form.
    /// </summary>
    public class ClienteFornecedorView : FEditaRegistro
    {
        public ClienteFornecedorView(ClienteFornecedorDTO cliente, bool isModoConsulta)
            : base("Cliente/fornecedor", cliente, isModoConsulta) { }
    }
}
