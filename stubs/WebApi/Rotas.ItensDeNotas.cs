using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebApi
{
    /// <summary>
    /// The lists the item editor of the sale notes reads on opening.
    /// </summary>
    public partial class Rotas
    {
        /// <summary>
        /// The grain contracts of the item, client and crop year (when given) still open for
        /// delivery, with what is left to deliver.
        /// </summary>
        [Rota("GET", "VendasAPI/ContratosComEntregaAutorizada")]
        public object ContratosComEntregaAutorizada(Pedido pedido)
            => Dados.ContratosDeVendaDeGraos
                .Where(c => c.IdItemDeEstoque == pedido.Inteiro(0) && c.IdCliente == pedido.Inteiro(1) && c.Situacao != "Concluído")
                .Where(c => pedido.Argumentos.Length < 3 || pedido.Argumentos[2] == "" || c.IdAnoAgricola == pedido.Inteiro(2))
                .Select(c => new ContratoDeVendaDeGraosProxy
                {
                    IdContrato = c.Id, Numero = c.Numero, NumeroDoContratoDoCliente = c.NumeroDoContratoDoCliente, Descricao = $"{c.Numero} - {c.NomeDoProduto}",
                    SaldoAEntregar = c.VolumeNegociado - c.EntregasRealizadas.Sum(e => e.QuantidadeNota)
                }).ToList();

        [Rota("GET", "VendasAPI/ContratosDeServicosAtivos")]
        public object ContratosDeServicosAtivos(Pedido pedido) => Dados.ContratosDeServicos;

        [Rota("GET", "ImobilizadoAPI/ImoveisRurais")]
        public object ImoveisRurais(Pedido pedido) => new ImoveisRuraisDTO { Itens = Dados.ImoveisRurais };
    }
}
