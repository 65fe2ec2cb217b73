/*
 * Holds a vehicle owner's record. The two Is properties read Natureza against the shared
 * constants, and Copia writes one instance's values onto another, existing one.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// The owner of a vehicle that is not the company's (MDF-e): a person (CPF) or a company
    /// (CNPJ), by Natureza (Constants.NaturezaDePessoa).
    /// </summary>
    public class ProprietarioDeVeiculoDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Natureza { get; set; }
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public string TipoDeProprietario { get; set; }
        public string Rntrc { get; set; }
        public string InscricaoEstadual { get; set; }
        public int IdUnidadeDaFederacao { get; set; }
        public string SiglaDaUnidadeDaFederacao { get; set; }
        public bool IsAtivo { get; set; }
        public string TimeStamp { get; set; }

        /// <summary>
        /// Both checks are false when Natureza is null or holds any other value, so an owner can be
        /// neither a person nor a company.
        /// </summary>
        public bool IsPessoaFisica => Natureza == Constants.Constants.NaturezaDePessoa.Fisica;

        public bool IsPessoaJuridica => Natureza == Constants.Constants.NaturezaDePessoa.Juridica;

        /// <summary>
        /// Copies each of the twelve settable properties one by one into destino, so anything that
        /// holds a reference to destino sees the new values. A property added to the class is not
        /// copied unless a line is added here. A null origem or destino throws
        /// NullReferenceException.
        /// </summary>
        public static void Copia(ProprietarioDeVeiculoDTO origem, ProprietarioDeVeiculoDTO destino)
        {
            destino.Id = origem.Id;
            destino.Nome = origem.Nome;
            destino.Natureza = origem.Natureza;
            destino.Cpf = origem.Cpf;
            destino.Cnpj = origem.Cnpj;
            destino.TipoDeProprietario = origem.TipoDeProprietario;
            destino.Rntrc = origem.Rntrc;
            destino.InscricaoEstadual = origem.InscricaoEstadual;
            destino.IdUnidadeDaFederacao = origem.IdUnidadeDaFederacao;
            destino.SiglaDaUnidadeDaFederacao = origem.SiglaDaUnidadeDaFederacao;
            destino.IsAtivo = origem.IsAtivo;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
