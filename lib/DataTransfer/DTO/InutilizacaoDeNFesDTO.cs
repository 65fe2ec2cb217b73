using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A request to void (inutilizar) a range of NF-e numbers of a state registration's series,
    /// with its justification and the situation SEFAZ gave it.
    /// </summary>
    public class InutilizacaoDeNFesDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public DateTime Data { get; set; }
        public string ModeloNFe { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string NumeroDaInscricaoEstadual { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string CnpjCpf { get; set; }
        public string SerieNFe { get; set; }
        public int NumeroInicialNFe { get; set; }
        public int NumeroFinalNFe { get; set; }
        public string Justificativa { get; set; }
        public string Situacao { get; set; }
    }
}
