namespace DataTransfer.DTO
{
    /// <summary>
    /// A vehicle (tractor or trailer) of the MDF-e, with its owner and state of registration.
    /// TipoDeRodado and TipoDeCarroceria hold the MDF-e codes (TipoDeRodadoVO, TipoDeCarroceriaVO).
    /// </summary>
    public class VeiculoDTO
    {
        public int Id { get; set; }
        public string Placa { get; set; }
        public int IdUnidadeDaFederacao { get; set; }
        public string SiglaDaUF { get; set; }
        public string Renavam { get; set; }
        public int Tara { get; set; }
        public int? CapacidadeKg { get; set; }
        public int? CapacidadeM3 { get; set; }
        public string TipoDeRodado { get; set; }
        public string TipoDeCarroceria { get; set; }
        public bool IsVeiculoDeTracao { get; set; }
        public int? IdProprietario { get; set; }
        public string NomeDoProprietario { get; set; }
        public bool IsAtivo { get; set; }
        public string TimeStamp { get; set; }

        /// <summary>
        /// Wheel type "03": a tractor unit, which carries no body of its own.
        /// </summary>
        /// <summary>
        /// The plate as the documents write it, without the dash.
        /// </summary>
        public string PlacaSemFormatacao => Placa?.Replace("-", string.Empty);

        public bool IsCavaloMecanico => TipoDeRodado == "03";

        /// <summary>
        /// Any body type but "00" (not applicable).
        /// </summary>
        public bool IsPossuiCarroceria => !string.IsNullOrEmpty(TipoDeCarroceria) && TipoDeCarroceria != "00";

        public static void Copia(VeiculoDTO origem, VeiculoDTO destino)
        {
            destino.Id = origem.Id;
            destino.Placa = origem.Placa;
            destino.IdUnidadeDaFederacao = origem.IdUnidadeDaFederacao;
            destino.SiglaDaUF = origem.SiglaDaUF;
            destino.Renavam = origem.Renavam;
            destino.Tara = origem.Tara;
            destino.CapacidadeKg = origem.CapacidadeKg;
            destino.CapacidadeM3 = origem.CapacidadeM3;
            destino.TipoDeRodado = origem.TipoDeRodado;
            destino.TipoDeCarroceria = origem.TipoDeCarroceria;
            destino.IsVeiculoDeTracao = origem.IsVeiculoDeTracao;
            destino.IdProprietario = origem.IdProprietario;
            destino.NomeDoProprietario = origem.NomeDoProprietario;
            destino.IsAtivo = origem.IsAtivo;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
