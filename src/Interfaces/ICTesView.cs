/*
 * Declares a view contract, not derived from IView, that mixes three kinds of member. Some
 * selectors take a candidate list plus an int id and return one DTO. Bool-returning edits take a
 * DTO. Parameterless members return a string.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.selectable;

namespace GarraNo.Interfaces
{
    public interface ICTesView
    {
        EmpresaDTO SelecionaEmpresa
           (
               List<EmpresaDTO> empresas,
               int idEmpresaInicial
           );

        InscricaoEstadualDTO SelecionaInscricaoEstadual
            (
                List<InscricaoEstadualDTO> inscricoes,
                int idInscricaoInicial
            );

        bool EditaCTe
            (
                CTeDTO cte
            );

        /// <summary>
        /// Typed as object, so a caller must cast or type-test the result before using anything
        /// beyond object members.
        /// </summary>
        object ApresentaPdf
            (
                string fileName
            );

        bool EditaJustificativa
            (
                JustificativaDTO justificativa
            );

        string SelecionaArquivosXml();

        SelectableItem SelecionaItem
            (
                string titulo,
                ExtendedSelectableList opcoes
            );

        /// <summary>
        /// Same signature as EditaModeloDeEmail in INotasFiscaisDeSaidaView, so one class can
        /// satisfy both with a single method.
        /// </summary>
        bool EditaModeloDeEmail
            (
                List<ContaDeEmailDTO> contasDeEmail,
                ModeloDeEmailDTO modelo,
                List<Constants.Constants.Variavel> variaveis
            );

        string SelecionaPasta();
    }
}
