/*
 * Extends IView with the largest member set in this group. It has bool edits and presentations of
 * DTOs, an out-parameter selector, and list selectors returning one entry. Several members return
 * a string, one of them taking a message. One member is void and takes a nota.
 */
using DataTransfer.DTO;
using GRBase.generico;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface INotasFiscaisDeSaidaView : IView
    {
        bool ApresentaNota
            (
                NotaFiscalDeSaidaDTO nota,
                bool isModoConsulta
            );

        /// <summary>
        /// Returns bool and also hands a NotaFiscalDeCompraDTO back through out. Every
        /// implementation must assign nota on each return path, even when it returns false.
        /// </summary>
        bool SelecionaNotaDeCompra(out NotaFiscalDeCompraDTO nota);

        bool ApresentaFatura
            (
                FaturaDTO faturaDTO,
                bool isModoConsulta
            );

        bool EditaConfirmacaoEntrega
            (
                ConfirmacaoDeEntregaDTO confirmacao,
                bool isModoConsulta
            );

        UnidadeDeMedidaDTO SelecionaUnidade(List<UnidadeDeMedidaDTO> unidades);

        bool EditaCliente(ClienteFornecedorDTO cliente);

        /// <summary>
        /// Takes a string and returns a string, the only member here with that shape.
        /// </summary>
        string ExibeMensagemDeUnidadeNaoCadastrada(string mensagem);

        /// <summary>
        /// Both the return and the list element are the nested Movimento type, written with its
        /// full namespace path.
        /// </summary>
        DataTransfer.DTO.MovimentosDeRebanhoDTO.Movimento SelecionaMovimentoDeRebanho(List<DataTransfer.DTO.MovimentosDeRebanhoDTO.Movimento> movimentos);

        bool EditaMovimentoDeRebanho
            (
                MovimentoDeRebanhoDTO movimento,
                bool isModoConsulta
            );

        string SelecionaPastaParaExportacao();

        /// <summary>
        /// This member and the next take no input and return a string.
        /// </summary>
        string EditaJustificativaDeCancelamentoDeNFe();

        string EditaTextoDeCartaDeCorrecaoDeNFe();

        /// <summary>
        /// Void, so any result of working with the nota must show up through the DTO or elsewhere.
        /// </summary>
        void ConsultaEventos
            (
                NotaFiscalDeSaidaDTO nota
            );

        /// <summary>
        /// Same signature as EditaModeloDeEmail in ICTesView.
        /// </summary>
        bool EditaModeloDeEmail
            (
                List<ContaDeEmailDTO> contasDeEmail,
                ModeloDeEmailDTO modelo,
                List<Constants.Constants.Variavel> variaveis
            );

        bool EditaConhecimentoDeTransporte
            (
                ConhecimentoDeTransporteDTO conhecimento,
                bool isEmbutido,
                bool isModoConsulta
            );

        /// <summary>
        /// The only EditaJustificativa in this interface; it takes the DTO alone, with no mode
        /// flag.
        /// </summary>
        bool EditaJustificativa
            (
                JustificativaDTO justificativa
            );
    }
}
