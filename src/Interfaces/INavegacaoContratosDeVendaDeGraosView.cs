/*
 * Extends IView with one void, parameterless member, one string selector, and five bool edits that
 * each end with isModoConsulta. Four edits take DTOs; the romaneio edit takes a Domain.entity
 * object and a decimal.
 */
using DataTransfer.DTO;
using Domain.entity;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface INavegacaoContratosDeVendaDeGraosView : IView
    {
        /// <summary>
        /// The only void member here; it takes no input and returns nothing, so callers get no
        /// result from it.
        /// </summary>
        void CarregaArvore();

        bool EditaContrato
            (
                ContratoDeVendaDeGraosDTO contrato,
                bool isModoConsulta
            );

        string SelecionaPasta();

        /// <summary>
        /// Takes a Romaneio entity and a decimal tolerancia, unlike EditaRomaneio in
        /// IItemDeNotaFiscalDeSaidaView, which takes a ClassificacaoDeProdutoDTO.
        /// </summary>
        bool EditaRomaneio
            (
                Romaneio romaneio,
                decimal tolerancia,
                bool isModoConsulta
            );

        bool EditaNotaFiscal
            (
                NotaFiscalDeSaidaDTO nota,
                bool isModoConsulta
            );

        bool EditaFatura
            (
                FaturaDTO faturaDTO,
                bool isModoConsulta
            );

        bool EditaConfirmacaoDeEntrega
            (
                ConfirmacaoDeEntregaDTO confirmacao,
                bool isModoConsulta
            );
    }
}
