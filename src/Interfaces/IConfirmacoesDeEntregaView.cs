/*
 * Extends IView with three bool-returning edits, each taking a DTO and a bool flag.
 */
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IConfirmacoesDeEntregaView : IView
    {
        bool EditaNota
            (
                NotaFiscalDeSaidaDTO nota,
                bool isModoConsulta
            );

        bool EditaConfirmacaoEntrega
            (
                ConfirmacaoDeEntregaDTO confirmacao,
                bool isModoConsulta
            );

        /// <summary>
        /// The flag is named modoConsulta here; only callers using named arguments depend on that
        /// name.
        /// </summary>
        bool EditaFatura
            (
                FaturaDTO faturaDTO,
                bool modoConsulta
            );
    }
}
