/*
 * Declares selectors without extending IView. Two take a container DTO and return a List of its
 * nested entries. The rest take no input and return one DTO or a string. EditaCondutor is the only
 * member taking input that returns a bool.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface IMDFeView
    {
        List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida
            (
                NotasFiscaisDeSaidaDTO notas
            );

        List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes);

        string SelecionaArquivo();

        bool EditaCondutor
            (
                CondutorDTO condutor
            );

        CondutorDTO SelecionaCondutor();

        VeiculoDTO SelecionaVeiculo();

        MunicipioDTO SelecionaMunicipio();
    }
}
