namespace Facilities.classes
{
    /// <summary>
    /// The process codes (Login.PodeAcessar) of the CT-e jobs.
    /// </summary>
    public enum Operacoes
    {
        IncluirCTes = 1301,
        AlterarCTes = 1302,
        ExcluirCTes = 1303,
        TransmitirCTes = 1304,
        CancelarCTes = 1305,
        EnviarCTesPorEmail = 1306,
        AlterarParametrosDeEmailParaCTes = 1307
    }
}
