using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebApi
{
    /// <summary>
    /// Sales orders: the two lists (a row per order, and a row per item for the sales by order
    /// report), the order by id and by company and number, save and delete.
    /// </summary>
    public partial class Rotas
    {
        [Rota("POST", "VendasAPI/ListaPedidosDeVenda")]
        public PedidosDeVendaDTO ListaPedidosDeVenda(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDePedidosDeVendaDTO>();
            var pedidos = pedidosDoFiltro(filtro.Periodo, filtro.IsIncluirQualquerEmpresa, filtro.IdsEmpresas, filtro.IsIncluirQualquerCliente, filtro.IdsClientes).ToList();
            return new PedidosDeVendaDTO
            {
                Pedidos = pedidos.Select(p => new PedidosDeVendaDTO.Pedido
                {
                    IdPedido = p.Id, NumeroDoPedido = p.NumeroDoPedido, DataDeEmissao = p.DataDeEmissao,
                    IdEmpresa = p.InfoEmpresa.Id, IdCliente = p.InfoCliente.Id, ValorTotal = p.Itens.Sum(i => i.Valor)
                }).ToList(),
                Empresas = pedidos.GroupBy(p => p.InfoEmpresa.Id).Select(g => new PedidosDeVendaDTO.Empresa { Id = g.Key, Nome = g.First().InfoEmpresa.Nome }).ToList(),
                Clientes = pedidos.GroupBy(p => p.InfoCliente.Id).Select(g => new PedidosDeVendaDTO.Cliente { Id = g.Key, Nome = g.First().InfoCliente.Nome }).ToList()
            };
        }

        [Rota("POST", "VendasAPI/ListaVendasPorPedido")]
        public VendasPorPedidoDTO ListaVendasPorPedido(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDeVendasPorPedidoDTO>();
            var itens = filtro.IsIncluirQualquerItemDeEstoque ? null : filtro.IdsItensDeEstoque?.ToList();
            var pedidos = pedidosDoFiltro(filtro.Periodo, filtro.IsIncluirQualquerEmpresa, filtro.IdsEmpresas, filtro.IsIncluirQualquerCliente, filtro.IdsClientes)
                .Where(p => itens == null || p.Itens.Any(i => itens.Contains(i.InfoItemDeEstoque.Id))).ToList();
            return new VendasPorPedidoDTO
            {
                Pedidos = pedidos.SelectMany(p => p.Itens.Where(i => itens == null || itens.Contains(i.InfoItemDeEstoque.Id)).Select(i => new VendasPorPedidoDTO.PedidoDTO
                {
                    IdPedido = p.Id, NumeroDoPedido = p.NumeroDoPedido, DataDeEmissao = p.DataDeEmissao, IdEmpresa = p.InfoEmpresa.Id, IdCliente = p.InfoCliente.Id,
                    ItemDeEstoque = new VendasPorPedidoDTO.ItemDeEstoqueDTO { Id = i.InfoItemDeEstoque.Id, Nome = i.InfoItemDeEstoque.Nome },
                    UnidadeDeMedida = new VendasPorPedidoDTO.UnidadeDeMedidaDTO { Abreviatura = i.InfoItemDeEstoque.InfoUnidadeDeMedida?.Abreviatura },
                    Quantidade = i.Quantidade, PrecoUnitario = i.PrecoUnitario, ValorTotal = i.Valor,
                    ContaAReceber = contaAReceberDoPedido(p.Id)
                })).ToList(),
                Empresas = pedidos.GroupBy(p => p.InfoEmpresa.Id).Select(g => new VendasPorPedidoDTO.EmpresaDTO { Id = g.Key, Nome = g.First().InfoEmpresa.Nome }).ToList(),
                Clientes = pedidos.GroupBy(p => p.InfoCliente.Id).Select(g => new VendasPorPedidoDTO.ClienteDTO { Id = g.Key, Nome = g.First().InfoCliente.Nome }).ToList()
            };
        }

        /// <summary>
        /// The order's forecasts taken together: how many instalments, their principal and what
        /// was received of it; null when the order has none.
        /// </summary>
        VendasPorPedidoDTO.ContaAReceberDTO contaAReceberDoPedido(int idPedido)
        {
            var contas = Dados.ContasAReceber.Where(c => c.Origem == "Pedido de Venda" && c.IdOrigem == idPedido).ToList();
            return contas.Count == 0 ? null : new VendasPorPedidoDTO.ContaAReceberDTO
            {
                NumeroParcela = contas.Count + (contas.Count == 1 ? " parcela" : " parcelas"),
                ValorPrincipal = contas.Sum(c => c.ValorPrincipal),
                ValorPrincipalRecebido = contas.Sum(c => c.ValorRecebido)
            };
        }

        IEnumerable<PedidoDeVendaDTO> pedidosDoFiltro(BasicPeriodoDTO periodo, bool qualquerEmpresa, IEnumerable<int> empresas, bool qualquerCliente, IEnumerable<int> clientes)
            => Dados.PedidosDeVenda
                .Where(p => p.DataDeEmissao >= periodo.DataInicial.Date && p.DataDeEmissao <= periodo.DataFinal.Date)
                .Where(p => qualquerEmpresa || empresas.Contains(p.InfoEmpresa.Id))
                .Where(p => qualquerCliente || clientes.Contains(p.InfoCliente.Id))
                .OrderBy(p => p.DataDeEmissao).ThenBy(p => p.Id);

        [Rota("GET", "VendasAPI/PedidosDeVenda/Pedido")]
        public PedidoDeVendaDTO PedidoDeVenda(Pedido pedido) => Dados.Consulta(Dados.PedidosDeVenda, p => p.Id == pedido.Inteiro(0));

        [Rota("GET", "VendasAPI/PedidosDeVenda/PedidoDaEmpresaENumero")]
        public PedidoDeVendaDTO PedidoDaEmpresaENumero(Pedido pedido)
            => Dados.PedidosDeVenda.FirstOrDefault(p => p.InfoEmpresa.Id == pedido.Inteiro(0) && p.NumeroDoPedido == pedido.Argumentos[1]);

        [Rota("POST", "VendasAPI/SalvaPedidoDeVenda")]
        public IdentificadorDTO SalvaPedidoDeVenda(Pedido pedido)
        {
            var venda = pedido.Le<PedidoDeVendaDTO>();
            if (Dados.Empresas.All(e => e.Id != venda.InfoEmpresa?.Id))
                throw new RecusaException("Empresa não encontrada!");
            if (venda.DataDeEmissao == DateTime.MinValue)
                throw new RecusaException("Data de emissão não informada!");
            if (venda.Itens == null || venda.Itens.Count == 0)
                throw new RecusaException("Pedido sem itens!");
            if (!string.IsNullOrWhiteSpace(venda.NumeroDoPedido)
                && Dados.PedidosDeVenda.Any(p => p.Id != venda.Id && p.InfoEmpresa.Id == venda.InfoEmpresa.Id && p.NumeroDoPedido == venda.NumeroDoPedido))
                throw new RecusaException("Número do pedido já utilizado na empresa!");
            venda.InfoEmpresa.Nome = Dados.Empresas.First(e => e.Id == venda.InfoEmpresa.Id).Nome;
            return Dados.Salva(Dados.PedidosDeVenda, venda, p => p.Id, (p, id, ts) => { p.Id = id; p.TimeStamp = ts; }, p => p.TimeStamp);
        }

        [Rota("POST", "VendasAPI/ExcluiPedidosDeVenda")]
        public object ExcluiPedidosDeVenda(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            Dados.Exclui(Dados.PedidosDeVenda, p => ids.Contains(p.Id));
            return null;
        }
    
        [Rota("GET", "ComprasAPI/LocaisDeArmazenagem")]
        public List<LocalDeArmazenagemDTO> LocaisDeArmazenagem(Pedido pedido) => Dados.LocaisDeArmazenagem.Where(l => l.Ativo).OrderBy(l => l.Nome).ToList();

        [Rota("GET", "PlanejamentoAgricolaAPI/LavourasAtivasDaCultura")]
        public List<LavouraProxy> LavourasAtivasDaCultura(Pedido pedido)
            => Dados.Lavouras.Where(l => l.Ativa && l.IdCultura == pedido.Inteiro(0)).OrderBy(l => l.NomeDaFazenda).ThenBy(l => l.CodigoDoTalhao).ToList();
    }
}
