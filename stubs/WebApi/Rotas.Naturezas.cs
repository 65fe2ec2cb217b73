using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "VendasAPI/NaturezasDeOperacoes")]
        public List<NaturezaDeOperacaoDTO> NaturezasDeOperacoes(Pedido pedido) => Dados.NaturezasDeOperacoes.OrderBy(n => n.Nome).ToList();

        [Rota("GET", "VendasAPI/NaturezaDeOperacao")]
        public NaturezaDeOperacaoDTO NaturezaDeOperacao(Pedido pedido)
            => Dados.Consulta(Dados.NaturezasDeOperacoes, n => n.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores a nature after checking what the editor cannot: a unique name, a known CFOP and
        /// known IBS/CBS situations and classes.
        /// </summary>
        [Rota("POST", "VendasAPI/SalvaNaturezaDeOperacao")]
        public IdentificadorDTO SalvaNaturezaDeOperacao(Pedido pedido)
        {
            var natureza = pedido.Le<NaturezaDeOperacaoDTO>();
            if (string.IsNullOrWhiteSpace(natureza.Nome))
                throw new RecusaException("Nome da natureza de operação não informado!");
            if (Dados.NaturezasDeOperacoes.Any(n => n.Id != natureza.Id && string.Equals(n.Nome.Trim(), natureza.Nome.Trim(), System.StringComparison.CurrentCultureIgnoreCase)))
                throw new RecusaException("Já existe uma natureza de operação com este nome!");
            if (natureza.Cfop != null && Dados.Cfops.All(c => c.Id != natureza.Cfop))
                throw new RecusaException($"CFOP {natureza.Cfop} não cadastrado!");
            foreach (var parametro in natureza.ParametrosIbsCbs ?? new List<NaturezaDeOperacaoDTO.ParametroIbsCbsDTO>())
            {
                if (parametro.SituacaoTributaria == null || Dados.SituacoesTributarias.All(s => s.Id != parametro.SituacaoTributaria.Id))
                    throw new RecusaException("Situação tributária do IBS/CBS não informada ou não cadastrada!");
                if (parametro.ClasseTributaria != null && !Dados.ClassesTributarias.Any(c => c.Id == parametro.ClasseTributaria.Id && c.IdCST == parametro.SituacaoTributaria.Id))
                    throw new RecusaException("Classe tributária do IBS/CBS não pertence à situação tributária!");
            }
            return Dados.Salva(Dados.NaturezasDeOperacoes, natureza, n => n.Id, (n, id, ts) => { n.Id = id; n.TimeStamp = ts; }, n => n.TimeStamp);
        }

        [Rota("POST", "VendasAPI/ExcluiNaturezaDeOperacao")]
        public object ExcluiNaturezaDeOperacao(Pedido pedido)
        {
            var id = pedido.Le<int>();
            Dados.Exclui(Dados.NaturezasDeOperacoes, n => n.Id == id);
            return null;
        }

        [Rota("GET", "FinanceiroAPI/Cfops")]
        public List<CfopDTO> Cfops(Pedido pedido) => Dados.Cfops.OrderBy(c => c.Id).ToList();

        [Rota("GET", "FinanceiroAPI/SituacoesTributarias")]
        public List<SituacaoTributariaDTO> SituacoesTributarias(Pedido pedido) => Dados.SituacoesTributarias;

        [Rota("GET", "FinanceiroAPI/ClassesTributarias")]
        public List<ClasseTributariaDTO> ClassesTributarias(Pedido pedido) => Dados.ClassesTributarias;
    }
}
