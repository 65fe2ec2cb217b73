using System;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Builders;
using GRCTe.CTe;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class CTesTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        static readonly EmpresaDTO empresa = new EmpresaDTO { Id = 1, RazaoSocial = "Agropecuária Santa Luzia Ltda", CnpjCpf = "11222333000181", NumeroCertificadoCTe = "A1" };

        /// <summary>
        /// A CT-e of registration 1 with a sender, a recipient, one component of value and the
        /// documents given, saved on the server.
        /// </summary>
        static CTeDTO salvo(params string[] chavesDeNFes)
        {
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, ProdutoPredominante = "Soja em grão" });
            cte.Remetente = new CTeDTO.ParteDTO { Id = 1, Nome = "Trading Grãos do Cerrado S.A.", Cnpj = "11444777000161" };
            cte.Destinatario = new CTeDTO.ParteDTO { Id = 2, Nome = "Cooperativa Agroindustrial Vale Verde", Cnpj = "45997418000153" };
            cte.MunicipioFim = new CTeDTO.MunicipioDTO { Id = 4104808, Nome = "Cascavel", CodigoIbge = "4104808", UnidadeDaFederacao = new CTeDTO.UnidadeDaFederacaoDTO { Sigla = "PR", CodigoIbge = "41" } };
            cte.ValoresDaPrestacaoDeServico.Componentes.Add(new CTeDTO.ComponenteDTO { Nome = "Frete peso", Valor = 3500 });
            cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico = cte.ValoresDaPrestacaoDeServico.ValorAReceber = 3500;
            cte.NFes.AddRange(chavesDeNFes.Select(c => new CTeDTO.NFeDTO { ChaveDeAcesso = c }));
            var identificador = RestClient.Post<IdentificadorDTO>("VendasAPI/CTes", cte);
            return RestClient.Get<CTeDTO>("VendasAPI/CTes", identificador.Id);
        }

        static string chaveDeNFe(int numero) { var semDigito = "5125031122233300018155001" + numero.ToString("000000000") + "100000001"; return semDigito + CTeBuilder.DigitoVerificador(semDigito); }

        static string transmite(CTeDTO cte) => new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).Transmite(null, null).Envio.CStat;

        [Fact]
        public void NovoCTeTrazSerieNaturezaEMunicipioDaInscricaoEServidorNumera()
        {
            var inscricao = Vendas.ConsultaInscricaoEstadual(null, 1);
            var cte = new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, TipoDeTomador = 3 });
            Assert.Equal(("1", 5101, "Venda de produção", "00", 12m, 3), (cte.Identificacao.SerieDoCTe, cte.Identificacao.Cfop.Value, cte.Identificacao.NaturezaDaOperacao, cte.Icms.Cst, cte.Icms.Aliquota, cte.TipoDeTomador));
            Assert.Equal(("Sorriso", "MT"), (cte.MunicipioInicio.Nome, cte.MunicipioInicio.UnidadeDaFederacao.Sigla));
            Assert.Null(new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 3 }).IdNaturezaDeOperacao);

            Assert.Equal("1", salvo(chaveDeNFe(1)).Identificacao.NumeroDoCTe);
            Assert.Equal("2", salvo(chaveDeNFe(2)).Identificacao.NumeroDoCTe);
        }

        [Fact]
        public void SefazRecusaChaveDocumentosPartesEDuplicidade()
        {
            var cte = salvo();
            Assert.Equal("225", transmite(cte));
            cte.NFes.Add(new CTeDTO.NFeDTO { ChaveDeAcesso = chaveDeNFe(7).Substring(0, 43) + "0" });
            Assert.Equal("662", transmite(cte));
            cte.NFes[0].ChaveDeAcesso = chaveDeNFe(7);
            cte.Destinatario.Cnpj = "45997418000154";
            Assert.Equal("207", transmite(cte));
            cte.Destinatario.Cnpj = "45997418000153";

            var xml = new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).GeraXml(empresa, null, null, null);
            var adulterado = File.ReadAllText(xml).Replace("<nCT>" + cte.Identificacao.NumeroDoCTe + "<", "<nCT>99<");
            Assert.Equal("236", RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Autorizacao", new SefazCTeDTO.PedidoDTO { Xml = adulterado }).CStat);

            Assert.Equal("100", transmite(cte));
            Assert.Equal("204", transmite(cte));
        }
    }
}
