using System.Collections.Generic;

namespace WebApi
{
    /// <summary>
    /// What the SEFAZ stand-in has received of NF-es: the notes authorised and the ranges of
    /// numbers voided.
    /// </summary>
    public partial class Dados
    {
        public List<NFeNaSefaz> NFesNaSefaz { get; set; } = new List<NFeNaSefaz>();
        public List<InutilizacaoNaSefaz> InutilizacoesNaSefaz { get; set; } = new List<InutilizacaoNaSefaz>();
    }

    /// <summary>
    /// An NF-e as SEFAZ keeps it: key, issuer, series and number, protocol, situation and the
    /// sequences of its correction letters.
    /// </summary>
    public class NFeNaSefaz
    {
        public string ChaveDeAcesso { get; set; }
        public string CnpjCpfDoEmitente { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public string NumeroProtocolo { get; set; }
        public bool IsCancelado { get; set; }
        public List<int> SequenciasDeCartasDeCorrecao { get; set; } = new List<int>();
        public string Xml { get; set; }
    }

    public class InutilizacaoNaSefaz
    {
        public string CnpjCpf { get; set; }
        public string Serie { get; set; }
        public int NumeroInicial { get; set; }
        public int NumeroFinal { get; set; }
    }
}
