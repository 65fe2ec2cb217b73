using DataTransfer.DTO;

namespace GRGraos.Service
{
    public class ClassificacaoDeProdutoService
    {
        readonly TabelaDeClassificacaoDeGraosDTO tabela;
        readonly ConfirmacaoDeEntregaDTO.Classificacao classificacao;

        public ClassificacaoDeProdutoService(TabelaDeClassificacaoDeGraosDTO tabela, ConfirmacaoDeEntregaDTO.Classificacao classificacao)
        {
            this.tabela = tabela;
            this.classificacao = classificacao;
        }

        public void CalculaDescontos() { }
    }
}
