using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace WebApi
{
    public partial class Rotas
    {
        const string origemDosAnexosDeContratos = "Contrato de Venda de Grãos";
        const string origemDasPrevisoesDeContratos = "Contrato Grãos";

        /// <summary>
        /// The contracts of a crop year, with what was delivered, in transit (noted, not yet
        /// confirmed), invoiced and received, and the number of attached files.
        /// </summary>
        [Rota("GET", "VendasAPI/ContratosDeVendaDeGraos")]
        public object ContratosDeVendaDeGraos(Pedido pedido)
            => pedido.Argumentos.Length == 4 ? (object)contratosParaApropriacao(pedido) : new ContratosDeVendaDeGraosDTO
            {
                Contratos = Dados.ContratosDeVendaDeGraos.Where(c => c.IdAnoAgricola == pedido.Inteiro(0)).OrderBy(c => c.DataDoContrato).ThenBy(c => c.Numero)
                    .Select(c => new ContratosDeVendaDeGraosDTO.Contrato
                    {
                        Id = c.Id, TimeStamp = c.TimeStamp, DataDoContrato = c.DataDoContrato, Numero = c.Numero, NumeroDoContratoDoCliente = c.NumeroDoContratoDoCliente,
                        Situacao = c.Situacao, Tipo = c.Tipo, Criterio = c.Criterio, ResponsabilidadeDoFrete = c.ResponsabilidadeDoFrete, LocalDeEntrega = c.LocalDeEntrega,
                        Observacoes = c.Observacoes, DispensaFatura = c.DispensaFatura, IdAnoAgricola = c.IdAnoAgricola, NomeDoAnoAgricola = c.NomeDoAnoAgricola,
                        IdEmpresa = c.IdEmpresa, NomeDaEmpresa = c.NomeDaEmpresa, IdUnidadeDeNegocio = c.IdUnidadeDeNegocio, IdCliente = c.IdCliente, NomeDoCliente = c.NomeDoCliente,
                        IdCorretor = c.IdCorretor, NomeDoCorretor = c.NomeDoCorretor, IdItemDeEstoque = c.IdItemDeEstoque, NomeDoItemDeEstoque = c.NomeDoItemDeEstoque,
                        NomeDoProduto = c.NomeDoProduto, PrecoDeVenda = c.PrecoDeVenda, Custos = c.Custos, VolumeNegociado = c.VolumeNegociado,
                        DataDeEntregaInicial = c.Entregas.Select(e => (DateTime?)e.DataInicial).Min(), DataDeEntregaFinal = c.Entregas.Select(e => (DateTime?)e.DataFinal).Max(),
                        DataDeVencimentoInicial = c.Parcelas.Select(p => (DateTime?)p.Data).Min(), DataDeVencimentoFinal = c.Parcelas.Select(p => (DateTime?)p.Data).Max(),
                        VolumeEntregue = c.EntregasRealizadas.Sum(e => e.QuantidadeConfirmada),
                        VolumeEmTransito = c.EntregasRealizadas.Where(e => e.QuantidadeConfirmada == 0).Sum(e => e.QuantidadeNota),
                        VolumeFaturado = c.EntregasRealizadas.Where(e => e.IdFatura != null).Sum(e => e.QuantidadeNota),
                        ValorBrutoFaturado = c.EntregasRealizadas.Where(e => e.IdFatura != null).Sum(e => e.ValorNota),
                        ValorAdiantamentos = c.Recebimentos.Where(r => r.Origem == "Adiantamento").Sum(r => r.Valor),
                        ValorPrincipalRecebido = c.Recebimentos.Where(r => r.Origem != "Adiantamento").Sum(r => r.Valor),
                        NumeroDeArquivos = Dados.DocumentosCompartilhados.Count(d => d.Origem == origemDosAnexosDeContratos && d.IdOrigem == c.Id)
                    }).ToList()
            };

        [Rota("GET", "VendasAPI/ContratoDeVendaDeGraos")]
        public ContratoDeVendaDeGraosDTO ContratoDeVendaDeGraos(Pedido pedido)
            => Dados.Consulta(Dados.ContratosDeVendaDeGraos, c => c.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores a contract. The parties and product must exist, the number be the company's
        /// only one in the crop year, and the deliveries add up to the volume. The editor's totals
        /// row is dropped; the deliveries made and receipts stay as the server has them.
        /// </summary>
        [Rota("POST", "VendasAPI/SalvaContratoDeVendaDeGraos")]
        public IdentificadorDTO SalvaContratoDeVendaDeGraos(Pedido pedido)
        {
            var contrato = pedido.Le<ContratoDeVendaDeGraosDTO>();
            var cliente = Dados.ClientesFornecedores.FirstOrDefault(c => c.Id == contrato.IdCliente && c.IsCliente) ?? throw new RecusaException("Cliente não encontrado!");
            var empresa = Dados.Empresas.FirstOrDefault(e => e.Id == contrato.IdEmpresa) ?? throw new RecusaException("Vendedor não encontrado!");
            var item = Dados.ItensDeEstoque.FirstOrDefault(i => i.Id == contrato.IdItemDeEstoque && i.IdCultura != null) ?? throw new RecusaException("Produto não encontrado!");
            var ano = Dados.AnosAgricolas.FirstOrDefault(a => a.Id == contrato.IdAnoAgricola) ?? throw new RecusaException("Ano agrícola não encontrado!");
            if (Dados.ContratosDeVendaDeGraos.Any(c => c.Id != contrato.Id && c.IdEmpresa == contrato.IdEmpresa && c.IdAnoAgricola == contrato.IdAnoAgricola && c.Numero == contrato.Numero))
                throw new RecusaException("Número de contrato já cadastrado para o vendedor no ano!");
            if (contrato.Entregas.Sum(e => e.Quantidade) != contrato.VolumeNegociado)
                throw new RecusaException("Quantidade das entregas diferente da quantidade contratada!");
            contrato.Parcelas = contrato.Parcelas.Where(p => !p.IsSummary).ToList();
            var corretor = Dados.ClientesFornecedores.FirstOrDefault(c => c.Id == contrato.IdCorretor);
            contrato.NomeDoCliente = cliente.Nome;
            contrato.NomeFantasiaDoCliente = cliente.NomeFantasia;
            contrato.CnpjDoCliente = cliente.CnpjCpf?.Length == 14 ? cliente.CnpjCpf : null;
            contrato.CpfDoCliente = cliente.CnpjCpf?.Length == 11 ? cliente.CnpjCpf : null;
            contrato.EmailNFe = cliente.EmailNFe;
            contrato.NomeDoCorretor = corretor?.Nome;
            contrato.NomeDaEmpresa = empresa.Nome;
            contrato.NomeDaUnidadeDeNegocio = Dados.UnidadesDeNegocio.FirstOrDefault(u => u.Id == contrato.IdUnidadeDeNegocio)?.Nome;
            contrato.NomeDoItemDeEstoque = item.Nome;
            contrato.NomeDoProduto = item.NomeDaCultura;
            contrato.NomeDoAnoAgricola = ano.AnoFormatado;
            var gravado = Dados.ContratosDeVendaDeGraos.FirstOrDefault(c => c.Id == contrato.Id);
            contrato.EntregasRealizadas = gravado?.EntregasRealizadas ?? new List<ContratoDeVendaDeGraosDTO.EntregaRealizada>();
            contrato.Recebimentos = gravado?.Recebimentos ?? new List<ContratoDeVendaDeGraosDTO.Recebimento>();
            return Dados.Salva(Dados.ContratosDeVendaDeGraos, contrato, c => c.Id, (c, id, ts) => { c.Id = id; c.TimeStamp = ts; }, c => c.TimeStamp);
        }

        /// <summary>
        /// Removes a contract and its financial forecasts; one with deliveries made stays.
        /// </summary>
        [Rota("POST", "VendasAPI/ExcluiContratoDeVendaDeGraos")]
        public object ExcluiContratoDeVendaDeGraos(Pedido pedido)
        {
            var id = pedido.Le<int>();
            if (Dados.Consulta(Dados.ContratosDeVendaDeGraos, c => c.Id == id).EntregasRealizadas.Any())
                throw new RecusaException("Contrato com entregas realizadas não pode ser excluído!");
            Dados.Exclui(Dados.ContratosDeVendaDeGraos, c => c.Id == id);
            Dados.ContasAReceber.RemoveAll(c => c.Origem == origemDasPrevisoesDeContratos && c.IdOrigem == id);
            return null;
        }

        /// <summary>
        /// One receivable forecast per instalment, for its due date and estimated value; the
        /// contract's earlier forecasts not yet received are replaced.
        /// </summary>
        [Rota("POST", "VendasAPI/GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos")]
        public object GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos(Pedido pedido)
        {
            var id = pedido.Le<int>();
            var contrato = Dados.Consulta(Dados.ContratosDeVendaDeGraos, c => c.Id == id);
            if (!contrato.Parcelas.Any())
                throw new RecusaException("Contrato sem vencimentos!");
            if (contrato.Parcelas.Any(p => p.ValorEstimado <= 0))
                throw new RecusaException("Vencimento sem valor estimado: fixe o preço antes de gerar as previsões!");
            Dados.ContasAReceber.RemoveAll(c => c.Origem == origemDasPrevisoesDeContratos && c.IdOrigem == id && c.ValorRecebido == 0);
            var parcelas = contrato.Parcelas.OrderBy(p => p.Data).ToList();
            for (int i = 0; i < parcelas.Count; i++)
                Dados.ContasAReceber.Add(new ContaAReceber
                {
                    Id = Dados.ProximoId(Dados.ContasAReceber, c => c.Id),
                    Origem = origemDasPrevisoesDeContratos, IdOrigem = id, IdCliente = contrato.IdCliente, NomeDoCliente = contrato.NomeDoCliente,
                    DataVencimento = parcelas[i].Data, Tipo = "Previsão", NumeroDocumento = contrato.Numero, NumeroParcela = (i + 1) + "/" + parcelas.Count,
                    ValorPrincipal = parcelas[i].ValorEstimado
                });
            return null;
        }

        /// <summary>
        /// The purchase items of the stock item not yet linked to any contract.
        /// </summary>
        [Rota("GET", "VendasAPI/ComprasAVincularAContratosDeVenda")]
        public ComprasAVincularAContratosDeVendasDTO ComprasAVincularAContratosDeVenda(Pedido pedido)
        {
            var vinculados = new HashSet<int>(Dados.ContratosDeVendaDeGraos.SelectMany(c => c.ComprasVinculadas).Select(v => v.IdItemDeOrdem));
            return new ComprasAVincularAContratosDeVendasDTO
            {
                Itens = Dados.ComprasAVincularAContratosDeVenda.Where(i => i.IdItemDeEstoque == pedido.Inteiro(0) && !vinculados.Contains(i.IdItemDeOrdem)).ToList()
            };
        }

        [Rota("GET", "VendasAPI/LocaisDeEntregaDeContratosDeVendaDeGraos")]
        public List<string> LocaisDeEntregaDeContratosDeVendaDeGraos(Pedido pedido)
            => Dados.ContratosDeVendaDeGraos.Select(c => c.LocalDeEntrega).Where(l => !string.IsNullOrWhiteSpace(l)).Distinct().OrderBy(l => l).ToList();
    }
}
