/*
 * Declares a view contract, not derived from IView. Company and registration selectors take a list
 * and an int id. Three multi-selectors take a container DTO and return a List of its nested
 * entries. Bool edits take a DTO. Other members return an object, a nullable date or a driver.
 */
using DataTransfer.DTO;
using System;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface IMDFesView
    {
        /// <summary>
        /// Same signature as SelecionaEmpresa in ICTesView.
        /// </summary>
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

        List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida
            (
                NotasFiscaisDeSaidaDTO notas
            );

        List<NotasFiscaisDeEntradaDTO.Nota> SelecionaNotasFiscaisDeEntrada
            (
                NotasFiscaisDeEntradaDTO notas
            );

        List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes);

        bool EditaMDFe(MDFeDTO mdfe);

        /// <summary>
        /// Typed as object, so callers must cast the result to use it.
        /// </summary>
        object ApresentaPdf(string fileName);

        bool EditaJustificativa(JustificativaDTO justificativa);

        /// <summary>
        /// Nullable return lets an implementation return null, so a caller must test HasValue
        /// before reading the date.
        /// </summary>
        DateTime? EditaData(DateTime data);

        CondutorDTO SelecionaCondutor();

    }
}
