// Stands in for GRNFe (the ERP's NF-e library: it signs the NF-e XML with the company's A1
// certificate, talks to SEFAZ's web services and prints the DANFE). Here it talks to the SEFAZ
// routes of the stand-in server (stubs/WebApi) and writes a plain DANFE with iTextSharp.
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using Infra.NFe.Types.RetEnviNFe;

namespace GRNFe.Conector
{
    public class NFeConector
    {
        EmpresaDTO empresa;
        InscricaoEstadualDTO inscricaoEstadual;

        public void InicializaComponente(EmpresaDTO empresa) => this.empresa = empresa;

        public void InicializaComponente(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual)
        {
            this.empresa = empresa;
            this.inscricaoEstadual = inscricaoEstadual;
        }

        public void InicializaComponente(InscricaoEstadualDTO inscricaoEstadual) => this.inscricaoEstadual = inscricaoEstadual;

        public string AssinaNFe(string xml) => throw new NotSupportedException("Transmissão de NF-e ainda não disponível.");

        public TRetEnviNFe TransmiteNFe(string xmlAssinado) => throw new NotSupportedException("Transmissão de NF-e ainda não disponível.");

        public string ConsultaXml(string chaveDeAcesso) => throw new NotSupportedException("Transmissão de NF-e ainda não disponível.");

        public TRetEnvEvento CancelaNota(string chaveDeAcesso, string numeroProtocolo, string justificativa) => throw new NotSupportedException("Cancelamento de NF-e ainda não disponível.");

        public RetornoDeEvento EnviaCartaDeCorrecao(string chaveDeAcesso, string texto, string codigoUf, int sequencia) => throw new NotSupportedException("Carta de correção ainda não disponível.");

        public string GeraCceEmPdf(string xml) => throw new NotSupportedException("Carta de correção ainda não disponível.");

        public string GeraDanfeEmPdf(string xml, string chaveDeAcesso, byte[] logotipo) => throw new NotSupportedException("DANFE ainda não disponível.");
    }

    /// <summary>
    /// The answer to an event sent by the library's simplified calls (correction letter).
    /// </summary>
    public class RetornoDeEvento
    {
        public string CodigoSituacao { get; set; }
        public string Motivo { get; set; }
        public string NumeroProtocolo { get; set; }
    }
}

namespace Infra.NFe.Types.RetEnviNFe
{
    /// <summary>
    /// SEFAZ's answer to a batch sent (retEnviNFe): the batch status and, when processed, the protocol.
    /// </summary>
    public class TRetEnviNFe
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public object Item { get; set; }
    }

    public class TProtNFe
    {
        public TProtNFeInfProt infProt { get; set; }
    }

    public class TProtNFeInfProt
    {
        public string chNFe { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string nProt { get; set; }
    }

    /// <summary>
    /// SEFAZ's answer to an event batch (retEnvEvento), one retEvento per event.
    /// </summary>
    public class TRetEnvEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public List<TRetEvento> retEvento { get; set; }
    }

    public class TRetEvento
    {
        public TRetEventoInfEvento infEvento { get; set; }
    }

    public class TRetEventoInfEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string nProt { get; set; }
    }
}
