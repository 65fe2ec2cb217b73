using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/ContasDeEmail")]
        public List<ContaDeEmailDTO> ContasDeEmail(Pedido pedido) => Dados.ContasDeEmail;

        [Rota("GET", "AdministracaoAPI/ModelosDeEmail")]
        public List<ModeloDeEmailDTO> ModelosDeEmail(Pedido pedido) => Dados.ModelosDeEmail;

        /// <summary>
        /// The template of a kind of document (NFe, CTe...) for a company; none: null.
        /// </summary>
        [Rota("GET", "AdministracaoAPI/ModelosDeEmail/Modelo")]
        public ModeloDeEmailDTO ModeloDeEmail(Pedido pedido)
            => Dados.ModelosDeEmail.FirstOrDefault(m => m.Tipo == pedido.Argumentos[0] && m.IdEmpresa == pedido.Inteiro(1));

        /// <summary>
        /// Stores a template; a company has one template of each kind, so a new one replaces it.
        /// </summary>
        [Rota("POST", "AdministracaoAPI/ModelosDeEmail/Salva")]
        public IdentificadorDTO SalvaModeloDeEmail(Pedido pedido)
        {
            var modelo = pedido.Le<ModeloDeEmailDTO>();
            if (string.IsNullOrWhiteSpace(modelo.Assunto) || string.IsNullOrWhiteSpace(modelo.Texto))
                throw new RecusaException("Assunto e texto do modelo de e-mail são obrigatórios!");
            var anterior = Dados.ModelosDeEmail.FirstOrDefault(m => m.Tipo == modelo.Tipo && m.IdEmpresa == modelo.IdEmpresa);
            if (anterior != null)
                Dados.ModelosDeEmail.Remove(anterior);
            modelo.Id = anterior?.Id ?? Dados.ProximoId(Dados.ModelosDeEmail, m => m.Id);
            Dados.ModelosDeEmail.Add(modelo);
            return new IdentificadorDTO { Id = modelo.Id };
        }
    }
}
