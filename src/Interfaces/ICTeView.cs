/*
 * Declares five members a view must supply: three bool-returning edits that each take a DTO, one
 * with extra calculation parameters, and two parameterless selectors returning a string and a
 * MunicipioDTO.
 */
using DataTransfer.DTO;
using static DataTransfer.DTO.IbsCbsIsDTO;
using GRIbsCbs.CalculadoraIbsCbs;

namespace GarraNo.Interfaces
{
    public interface ICTeView
    {
        bool EditaNaturezaDeOperacao
            (
                NaturezaDeOperacaoDTO natureza,
                bool isModoConsulta
            );

        bool EditaCliente
            (
                ClienteFornecedorDTO clilente,
                bool isModoConsulta
            );

        string SelecionaArquivoXml();

        MunicipioDTO SelecionaMunicipio();

        /// <summary>
        /// IbsCbsDTO resolves through the using static import of IbsCbsIsDTO, which brings its
        /// nested types into scope.
        /// </summary>
        bool EditaIbsCbs
            (
                IbsCbsDTO imposto,
                ParametrosCalculoDTO parametrosCalculo,
                bool isModoConsulta
            );
    }
}
