using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "VendasAPI/InscricoesEstaduais")]
        public object InscricoesEstaduais(Pedido pedido)
            => pedido.Argumentos.Length == 0
                ? (object)Dados.InscricoesEstaduais.OrderBy(i => i.NomeDaEmpresa).ThenBy(i => i.Nome).ToList()
                : Dados.Consulta(Dados.InscricoesEstaduais, i => i.Id == pedido.Inteiro(0));

        [Rota("POST", "VendasAPI/SalvaInscricaoEstadual")]
        public IdentificadorDTO SalvaInscricaoEstadual(Pedido pedido)
        {
            var inscricao = pedido.Le<InscricaoEstadualDTO>();
            if (Dados.Empresas.All(e => e.Id != inscricao.IdEmpresa))
                throw new RecusaException("Empresa/produtor não encontrado!");
            if (Dados.InscricoesEstaduais.Any(i => i.Id != inscricao.Id && i.IdEmpresa == inscricao.IdEmpresa && i.Numero == inscricao.Numero))
                throw new RecusaException("Inscrição estadual já cadastrada para a empresa!");
            inscricao.NomeDaEmpresa = Dados.Empresas.First(e => e.Id == inscricao.IdEmpresa).Nome;
            return Dados.Salva(Dados.InscricoesEstaduais, inscricao, i => i.Id, (i, id, ts) => { i.Id = id; i.TimeStamp = ts; }, i => i.TimeStamp);
        }

        [Rota("POST", "VendasAPI/ExcluiInscricaoEstadual")]
        public object ExcluiInscricaoEstadual(Pedido pedido)
        {
            var id = pedido.Le<int>();
            Dados.Exclui(Dados.InscricoesEstaduais, i => i.Id == id);
            return null;
        }
    }
}
