/*
 * Extends IView with bool edits and selectors around one NotaFiscalDeSaidaDTO. Some edits carry a
 * mode flag and some do not. Two selectors return one pedido or one previsao from the input they
 * receive.
 */
using DataTransfer.DTO;
using GRBase.generico;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface INotaFiscalDeSaidaView : IView
    {
        /// <summary>
        /// Receives the item together with the NotaFiscalDeSaidaDTO and an InscricaoEstadualDTO, so
        /// an implementation has the invoice and registration context alongside the item.
        /// </summary>
        bool EditaItem
            (
                NotaFiscalDeSaidaDTO.ItemDTO item,
                NotaFiscalDeSaidaDTO nota,
                InscricaoEstadualDTO inscricaoEstadual,
                bool modoConsulta
            );

        /// <summary>
        /// EditaCliente, EditaRegraDeParcelamento and EditaJustificativa take no mode flag, unlike
        /// the other edits here.
        /// </summary>
        bool EditaCliente(ClienteFornecedorDTO cliente);

        PedidosDeVendaDTO.Pedido SelecionaPedido(PedidosDeVendaDTO pedidos);

        bool EditaRegraDeParcelamento(RegraDeParcelamentoDTO regra);

        bool EditaJustificativa(JustificativaDTO justificativa);

        /// <summary>
        /// Takes the retention list along with a separate decimal base de calculo, which the list
        /// itself does not carry.
        /// </summary>
        bool EditaRetencoes
            (
                List<NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes,
                decimal baseDeCalculoDasRetencoes,
                bool isModoConsulta
            );

        PrevisaoDeContaAReceberDTO SelecionaPrevisao(List<PrevisaoDeContaAReceberDTO> previsoes);

        bool EditaDadosAgropecuarios
            (
                NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios,
                bool isModoConsulta
            );

        bool EditaNaturezaDeOperacao
            (
                NaturezaDeOperacaoDTO natureza,
                bool isModoConsulta
            );
    }
}
