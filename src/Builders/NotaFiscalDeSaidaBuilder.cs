/*
 * Reads an NF-e XML file and turns it into a NotaFiscalDeSaidaDTO. DesserializaNota loads the file
 * and reads the root element's versao attribute. It deserializes the content with the generated
 * classes of that layout (nfe200, nfe310 or nfe400) and passes the resulting infNFe to the
 * matching carregaNota overload. Each overload runs the same pipeline. It rejects non-production
 * notes and resolves the inscrição estadual and natureza de operação from the caller's lists. It
 * then copies the header, duplicatas, volumes and items with their taxes, runs two item business
 * rules, and may set a rural property on every item. The class keeps no state between calls, and
 * every failure surfaces as an exception with a Portuguese message.
 */
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using Infra.TypeExtension;
using nfe200;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using GRValueObjects = Constants.VO;

namespace GarraNo.Builders
{
    /// <summary>
    /// Has no fields, so nothing is carried from one call to the next; each call builds a fresh DTO
    /// from the file and lists it receives.
    /// </summary>
    public class NotaFiscalDeSaidaBuilder
    {
        /// <summary>
        /// Returns the DTO for the note in xmlFileName. The root element must deserialize as the
        /// processed-note wrapper TNfeProc of the detected layout, because every branch reads
        /// NFe.infNFe from it. The two lists are only searched by the chosen overload, never
        /// modified. An unsupported version throws after the file is loaded but before any
        /// deserialization is attempted.
        /// </summary>
        public NotaFiscalDeSaidaDTO DesserializaNota(string xmlFileName, TipoDeNotaFiscalDeSaidaVO tipo, IEnumerable<InscricaoEstadualDTO> inscricoesEstaduais, IEnumerable<NaturezaDeOperacaoDTO> naturezasDeOperacoes)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Null resolver means Load does not fetch any external DTD or entity the file refers
            // to; it must be set before Load to have any effect.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFileName);

            // Root attribute text such as "3.10" picks the layout below. If the attribute is
            // absent, the indexer yields null and reading Value throws NullReferenceException.
            var xmlversao = xmlDoc.DocumentElement.Attributes["versao"].Value;            

            // Writes the loaded document back into memory so the serializer reads it through an
            // XmlTextReader with its own settings, without opening the file a second time.
            MemoryStream mem = new MemoryStream();
            xmlDoc.Save(mem);
            // Save leaves the stream at its end, and Deserialize would find no root element
            // without this rewind to position 0.
            mem.Position = 0;

            XmlTextReader xmlTod = new XmlTextReader(mem);
            // With Prohibit, the reader throws XmlException if the content contains a DTD
            // declaration.
            xmlTod.DtdProcessing = DtdProcessing.Prohibit;

            // Exact string comparison: "4.00" matches, but "4.0" or "4" falls through to the
            // default branch and throws.
            switch (xmlversao)
            {
                case "2.00":
                    // The unqualified names come from the nfe200 using directive, so this branch
                    // is the 2.00 layout; the later branches qualify their types with the
                    // namespace explicitly.
                    XmlSerializer serializer = new XmlSerializer(typeof(TNfeProc));
                    // Only infNFe is handed on. Nothing else in the deserialized wrapper reaches
                    // the DTO.
                    TNFeInfNFe nfe = ((TNfeProc)serializer.Deserialize(xmlTod)).NFe.infNFe;

                    // The compile-time type of nfe selects the 2.00 overload of carregaNota; the
                    // 3.10 and 4.00 branches rely on the same overload resolution.
                    return carregaNota(nfe, tipo, inscricoesEstaduais, naturezasDeOperacoes);
                case "3.10":
                    XmlSerializer serializer310 = new XmlSerializer(typeof(nfe310.TNfeProc));
                    // The local is named like the namespace, but the namespace-qualified type on
                    // the left is still resolved as the namespace.
                    nfe310.TNFeInfNFe nfe310 = ((nfe310.TNfeProc)serializer310.Deserialize(xmlTod)).NFe.infNFe;

                    return carregaNota(nfe310, tipo, inscricoesEstaduais, naturezasDeOperacoes);
                case "4.00":
                    XmlSerializer serializer400 = new XmlSerializer(typeof(nfe400.TNfeProc));
                    nfe400.TNFeInfNFe nfe400 = ((nfe400.TNfeProc)serializer400.Deserialize(xmlTod)).NFe.infNFe;

                    return carregaNota(nfe400, tipo, inscricoesEstaduais, naturezasDeOperacoes);
                default:
                    // Carries the unrecognized version text in the message, so the caller can show
                    // which layout was found.
                    throw new Exception("XML versão " + xmlversao + " não suportada!");                    
            }            
        }

        
        /// <summary>
        /// Maps a 2.00 infNFe. The three checks run first, in a fixed order: environment, then
        /// inscrição estadual, then natureza de operação. If any check fails the method throws
        /// before a DTO exists, so a half-filled result is never returned. After the checks it
        /// fills the header, then duplicatas, volumes and items, and finally the optional
        /// rural-property assignment.
        /// </summary>
        private NotaFiscalDeSaidaDTO carregaNota(TNFeInfNFe nfe, TipoDeNotaFiscalDeSaidaVO tipo, IEnumerable<InscricaoEstadualDTO> inscricoesEstaduais, IEnumerable<NaturezaDeOperacaoDTO> naturezasDeOperacoes)
        {
            // In the NF-e schema tpAmb 1 is the production environment, and TAmb.Item1 is that
            // value. A note with any other tpAmb, the test environment named in the message, is
            // refused.
            if (nfe.ide.tpAmb != TAmb.Item1)
                throw new Exception("Nota fiscal emitida em ambiente de homologação não pode ser importada!");
                        
            // An entry matches only when its Numero, after RemoveNonNumericChars, equals the
            // emitter IE exactly as written in the XML, and its SerieNF equals the note's serie.
            // If several entries match, the first in list order wins. An empty list always throws.
            var inscricaoEstadual = inscricoesEstaduais.FirstOrDefault(i => i.Numero.RemoveNonNumericChars() == nfe.emit.IE && i.SerieNF == nfe.ide.serie);
            if (inscricaoEstadual == null)
                throw new Exception("Inscrição estadual " + nfe.emit.IE + " não encontrada ou série cadastrada para a inscrição é diferente da que consta na nota!");

            // Both sides are trimmed and upper-cased before comparing, so " Venda " in the XML
            // matches a registered "VENDA". Inner spaces and accents must still agree, and the
            // first matching entry wins.
            var naturezaDeOperacao = naturezasDeOperacoes.FirstOrDefault(n => n.Descricao.Trim().ToUpper() == nfe.ide.natOp.Trim().ToUpper());
            if (naturezaDeOperacao == null)
                throw new Exception("Natureza de operação " + nfe.ide.natOp + " não encontrada!");

            // tpNF Item0 maps to Entrada; any other value maps to Saída. A missing dSaiEnt makes
            // DataDeSaida equal the emission date. nNF loses its dots, so "1.234" becomes "1234".
            // ChaveDeAcesso takes 44 characters from index 3 of the Id, which drops the
            // three-letter "NFe" prefix the schema puts before the 44-digit key. An Id shorter
            // than 47 characters throws ArgumentOutOfRangeException. The Tipo assigned here is
            // replaced right after.
            NotaFiscalDeSaidaDTO nfeSaida = new NotaFiscalDeSaidaDTO
            {
                Tipo = tipo,
                TipoDeNotaFiscal = nfe.ide.tpNF == TNFeInfNFeIdeTpNF.Item0 ? TipoDeNotaFiscalVO.Entrada.Id : TipoDeNotaFiscalVO.Saida.Id,
                DataDeEmissao = Convert.ToDateTime(nfe.ide.dEmi),
                DataDeSaida = nfe.ide.dSaiEnt == null ? Convert.ToDateTime(nfe.ide.dEmi) : Convert.ToDateTime(nfe.ide.dSaiEnt),
                NumeroNotaFiscal = nfe.ide.nNF.Replace(".", ""),
                SerieNotaFiscal = nfe.ide.serie,

                CnpjCpfDaEmpresa = nfe.emit.Item,
                NumeroDaInscricaoEstadual = Convert.ToString(nfe.emit.IE).RemoveNonNumericChars(),
                NomeDaEmpresa = nfe.emit.xNome,

                CnpjCpfDoCliente = nfe.dest.Item,
                NomeDoCliente = nfe.dest.xNome,
                NumeroDaInscricaoEstadualDoCliente = nfe.dest.IE,

                ChaveDeAcesso = nfe.Id.Substring(3, 44),

                IdNaturezaDeOperacao = naturezaDeOperacao.Id,
                NaturezaDeOperacao = naturezaDeOperacao,

                IdInscricaoEstadual = inscricaoEstadual.Id,
                DescricaoDaInscricaoEstadual = inscricaoEstadual.Descricao,
            };
                       

            // Duplicatas
            int qtDup = nfe.cobr == null || nfe.cobr.dup == null ? 0 : nfe.cobr.dup.Length;
            // qtDup counts the dup entries and is 0 when cobr or dup is missing. Zero duplicatas
            // gives NotaFiscal, one or more gives NotaFiscalFatura. The tipo received as a
            // parameter is therefore always replaced by this choice.
            nfeSaida.Tipo = qtDup == 0 ? TipoDeNotaFiscalDeSaidaVO.NotaFiscal : TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura;
            // Produces one DuplicataDTO per dup entry, keeping the XML order.
            for (int i = 0; i < qtDup; i++)
            {
                nfe200.TNFeInfNFeCobrDup tnfeCobrDup = nfe.cobr.dup[i];
                // A missing dVenc falls back to the note's emission date. A missing nDup becomes
                // an empty string, and a present one goes through LimitLength(10). A missing vDup
                // becomes 0. Convert.ToDecimal parses with the current culture; swapping the dot
                // for a comma suits a culture whose decimal separator is a comma, where "150.75"
                // becomes "150,75" and parses as 150.75.
                var dupli = new NotaFiscalDeSaidaDTO.DuplicataDTO()
                {
                    DataVencimento = tnfeCobrDup.dVenc == null ? nfeSaida.DataDeEmissao : Convert.ToDateTime(tnfeCobrDup.dVenc),
                    NumeroParcela = tnfeCobrDup.nDup == null ? string.Empty : tnfeCobrDup.nDup.LimitLength(10),
                    Valor = tnfeCobrDup.vDup == null ? 0 : Convert.ToDecimal(tnfeCobrDup.vDup.Replace(".", ","))
                };
                // Add is called on Duplicatas directly, so a newly created DTO must already hold
                // that collection.
                nfeSaida.Duplicatas.Add(dupli);
            }

            // Volumes
            {
                // The extra braces only limit the scope of qtVolumes. As with duplicatas, a
                // missing transp or vol gives a count of 0 and no volumes.
                int qtVolumes = nfe.transp == null || nfe.transp.vol == null ? 0 : nfe.transp.vol.Length;
                for (int i = 0; i < qtVolumes; i++)
                {
                    nfe200.TNFeInfNFeTranspVol tnfeVol = nfe.transp.vol[i];
                    // Here missing values stay null rather than becoming 0, so "not informed"
                    // remains distinct from zero. qVol is converted with Convert.ToInt32 and no
                    // separator swap, so "3" gives 3. Both weights use the same dot-to-comma
                    // parsing as the amounts.
                    var volume = new NotaFiscalDeSaidaDTO.VolumeDTO()
                    {
                        Quantidade = tnfeVol.qVol == null ? (int?)null : Convert.ToInt32(tnfeVol.qVol),
                        Especie = tnfeVol.esp,
                        PesoBruto = tnfeVol.pesoB == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoB.Replace(".", ",")),
                        PesoLiquido = tnfeVol.pesoL == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoL.Replace(".", ","))
                    };
                    // The Volumes collection must exist on a fresh DTO as well.
                    nfeSaida.Volumes.Add(volume);
                }
            }

            // Itens
            foreach (nfe200.TNFeInfNFeDet det in nfe.det)
            {
                // One ItemDTO is built per det, in XML order; foreach throws if det is null. qCom,
                // vUnCom and vProd are read without null checks, so a missing one throws at
                // Replace. ValorUnitario is rounded to 4 decimals with Math.Round's default
                // round-half-to-even, so "10.123456" gives 10.1235 and "0.12345" gives 0.1234. The
                // optional freight, insurance, other and discount amounts default to 0. Generated
                // enum names carry an "Item" prefix, as TAmb.Item1 shows, so CFOP text like
                // "Item5102" becomes 5102 through Substring(4, 4).
                var item = new NotaFiscalDeSaidaDTO.ItemDTO()
                {
                    ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO
                    {
                        Referencia = det.prod.cProd
                    },
                    Especificacoes = det.prod.xProd,
                    AbreviaturaDaUnidadeDeMedida = det.prod.uCom,
                    Quantidade = Convert.ToDecimal(det.prod.qCom.Replace(".", ",")),
                    ValorUnitario = Math.Round(Convert.ToDecimal(det.prod.vUnCom.Replace(".", ",")), 4),
                    ValorTotal = Convert.ToDecimal(det.prod.vProd.Replace(".", ",")),

                    ValorFrete = det.prod.vFrete == null ? 0 : Convert.ToDecimal(det.prod.vFrete.Replace(".", ",")),
                    ValorSeguro = det.prod.vSeg == null ? 0 : Convert.ToDecimal(det.prod.vSeg.Replace(".", ",")),
                    ValorOutrasDespesas = det.prod.vOutro == null ? 0 : Convert.ToDecimal(det.prod.vOutro.Replace(".", ",")),
                    ValorDesconto = det.prod.vDesc == null ? 0 : Convert.ToDecimal(det.prod.vDesc.Replace(".", ",")),
                    CfopSaida = Convert.ToInt32(det.prod.CFOP.ToString().Substring(4, 4))
                };

                // Impostos
                foreach (object o in det.imposto.Items)
                {
                    // Items holds the tax groups as plain objects. Only exact ICMS and IPI types
                    // are picked out; any other object in the array is skipped. PIS and COFINS are
                    // read from their own properties after this loop.
                    if (o.GetType() == typeof(TNFeInfNFeDetImpostoICMS))
                    {
                        // The cast cannot yield null here, because the exact type was checked on
                        // the line above.
                        TNFeInfNFeDetImpostoICMS tnfeDetImpostoICMS = o as TNFeInfNFeDetImpostoICMS;

                        // The ICMS wrapper's Item holds one situation group. The checks below are
                        // separate ifs, but GetType returns a single type, so at most one can
                        // match. Whatever a matched group does not assign keeps its earlier value
                        // on the item, and a group type not listed leaves both ICMS fields as they
                        // were.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS00))
                        {
                            TNFeInfNFeDetImpostoICMSICMS00 det_imposto_ICMS_00 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS00;

                            // ConvertToDecimal turns the schema's decimal text into the item's
                            // amount.
                            item.ValorIcms = det_imposto_ICMS_00.vICMS.ConvertToDecimal();
                        }

                        // Group 10 carries both the own ICMS value and the ST value, so both
                        // fields are filled.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS10))
                        {
                            TNFeInfNFeDetImpostoICMSICMS10 det_imposto_ICMS_10 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS10;

                            item.ValorIcms = det_imposto_ICMS_10.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_10.vICMSST.ConvertToDecimal();
                        }

                        // Group 20 only fills the own ICMS value; ValorIcmsSt is not touched.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS20))
                        {
                            TNFeInfNFeDetImpostoICMSICMS20 det_imposto_ICMS_20 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS20;
                            item.ValorIcms = det_imposto_ICMS_20.vICMS.ConvertToDecimal();
                        }

                        // Group 30 only fills ValorIcmsSt; ValorIcms keeps whatever it had.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS30))
                        {
                            TNFeInfNFeDetImpostoICMSICMS30 det_imposto_ICMS_30 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS30;

                            item.ValorIcmsSt = det_imposto_ICMS_30.vICMSST.ConvertToDecimal();
                        }

                        // Group 40 sets the own ICMS to 0 without reading any field from the
                        // group, and leaves the ST value alone.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS40))
                        {
                            item.ValorIcms = 0;
                        }

                        // Group 51 is treated like 40: own ICMS forced to 0, nothing read.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS51))
                        {
                            item.ValorIcms = 0;
                        }

                        // Group 60 zeroes only ValorIcms; none of its fields are copied.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS60))
                        {
                            item.ValorIcms = 0;
                        }

                        // Group 70 fills both values, like 10 and 90.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS70))
                        {
                            TNFeInfNFeDetImpostoICMSICMS70 det_imposto_ICMS_70 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS70;

                            item.ValorIcms = det_imposto_ICMS_70.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_70.vICMSST.ConvertToDecimal();
                        }

                        // Group 90 fills both values from vICMS and vICMSST.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMS90))
                        {
                            TNFeInfNFeDetImpostoICMSICMS90 det_imposto_ICMS_90 = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMS90;

                            item.ValorIcms = det_imposto_ICMS_90.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_90.vICMSST.ConvertToDecimal();
                        }

                        // The Part group also fills both the own and the ST value.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSPart))
                        {
                            TNFeInfNFeDetImpostoICMSICMSPart det_imposto_ICMS_Part = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMSPart;

                            item.ValorIcms = det_imposto_ICMS_Part.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_Part.vICMSST.ConvertToDecimal();
                        }

                        // The ICMSST group only zeroes ValorIcms; its own fields are not read, so
                        // ValorIcmsSt stays as it was.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSST))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN101 forces ValorIcms to 0 and reads nothing from the group.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN101))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN102 is handled the same way as SN101.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN102))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN201 fills only the ST value; ValorIcms is left untouched.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN201))
                        {
                            TNFeInfNFeDetImpostoICMSICMSSN201 icms = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMSSN201;

                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        // SN202 mirrors SN201, filling only ValorIcmsSt.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN202))
                        {
                            TNFeInfNFeDetImpostoICMSICMSSN202 icms = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMSSN202;

                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        // SN500 only zeroes ValorIcms.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN500))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN900 is the one simplified-regime group here that fills both values.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(TNFeInfNFeDetImpostoICMSICMSSN900))
                        {
                            TNFeInfNFeDetImpostoICMSICMSSN900 icms = tnfeDetImpostoICMS.Item as TNFeInfNFeDetImpostoICMSICMSSN900;

                            item.ValorIcms = icms.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }
                    }

                    // In the 2.00 layout the IPI group is a det-specific class, whereas 3.10 and
                    // 4.00 use a shared TIpi type.
                    if (o.GetType() == typeof(TNFeInfNFeDetImpostoIPI))
                    {
                        TNFeInfNFeDetImpostoIPI tnfeDetImpostoIPI = o as TNFeInfNFeDetImpostoIPI;

                        // IPITrib supplies vIPI and IPINT forces 0. Any other Item type leaves
                        // ValorIpi unchanged.
                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(TNFeInfNFeDetImpostoIPIIPITrib))
                        {
                            TNFeInfNFeDetImpostoIPIIPITrib tnfeIpiNT = tnfeDetImpostoIPI.Item as TNFeInfNFeDetImpostoIPIIPITrib;
                            item.ValorIpi = tnfeIpiNT.vIPI.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(TNFeInfNFeDetImpostoIPIIPINT))
                        {
                            item.ValorIpi = 0;
                        }
                    }
                }

                // PIS comes from a dedicated property, not from Items. When it is null, no PIS
                // field on the item is assigned.
                TNFeInfNFeDetImpostoPIS tnfeDetImpostoPIS = det.imposto.PIS;
                if (tnfeDetImpostoPIS != null)
                {
                    // Aliq, Qtde and Outr each carry a vPIS amount that is copied as is; only NT
                    // forces 0.
                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(TNFeInfNFeDetImpostoPISPISAliq))
                    {
                        TNFeInfNFeDetImpostoPISPISAliq pisAliq = tnfeDetImpostoPIS.Item as TNFeInfNFeDetImpostoPISPISAliq;
                        item.ValorPis = pisAliq.vPIS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(TNFeInfNFeDetImpostoPISPISQtde))
                    {
                        TNFeInfNFeDetImpostoPISPISQtde pisQtde = tnfeDetImpostoPIS.Item as TNFeInfNFeDetImpostoPISPISQtde;
                        item.ValorPis = pisQtde.vPIS.ConvertToDecimal();
                    }

                    // NT carries no amount, so ValorPis is set to 0 explicitly.
                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(TNFeInfNFeDetImpostoPISPISNT))
                    {
                        item.ValorPis = 0;
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(TNFeInfNFeDetImpostoPISPISOutr))
                    {
                        TNFeInfNFeDetImpostoPISPISOutr pisOutr = tnfeDetImpostoPIS.Item as TNFeInfNFeDetImpostoPISPISOutr;
                        item.ValorPis = pisOutr.vPIS.ConvertToDecimal();
                    }
                }

                // PISST has no situation subtypes; when present, its single vPIS goes to
                // ValorPisSt.
                TNFeInfNFeDetImpostoPISST tnfeDetImpostoPISST = det.imposto.PISST;
                if (tnfeDetImpostoPISST != null)
                {
                    item.ValorPisSt = tnfeDetImpostoPISST.vPIS.ConvertToDecimal();
                }


                // COFINS follows the same shape as PIS: a dedicated property, and nothing assigned
                // when it is null.
                TNFeInfNFeDetImpostoCOFINS tnfeDetImpostoCofins = det.imposto.COFINS;
                if (tnfeDetImpostoCofins != null)
                {
                    // Aliq, Qtde and Outr copy vCOFINS; NT sets 0; any other subtype leaves
                    // ValorCofins unchanged.
                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(TNFeInfNFeDetImpostoCOFINSCOFINSAliq))
                    {
                        TNFeInfNFeDetImpostoCOFINSCOFINSAliq cofinsAliq = tnfeDetImpostoCofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSAliq;
                        item.ValorCofins = cofinsAliq.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(TNFeInfNFeDetImpostoCOFINSCOFINSQtde))
                    {
                        TNFeInfNFeDetImpostoCOFINSCOFINSQtde cofinsQtde = tnfeDetImpostoCofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSQtde;
                        item.ValorCofins = cofinsQtde.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(TNFeInfNFeDetImpostoCOFINSCOFINSNT))
                    {
                        item.ValorCofins = 0;
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(TNFeInfNFeDetImpostoCOFINSCOFINSOutr))
                    {
                        TNFeInfNFeDetImpostoCOFINSCOFINSOutr cofinsOutr = tnfeDetImpostoCofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSOutr;
                        item.ValorCofins = cofinsOutr.vCOFINS.ConvertToDecimal();
                    }
                }

                // When COFINSST is present, its vCOFINS becomes ValorCofinsSt.
                TNFeInfNFeDetImpostoCOFINSST tnfeDetImpostoCofinsST = det.imposto.COFINSST;
                if (tnfeDetImpostoCofinsST != null)
                {
                    item.ValorCofinsSt = tnfeDetImpostoCofinsST.vCOFINS.ConvertToDecimal();
                }

                // The rules run only after every price and tax field of the item has been
                // assigned, so they see the final values. The acréscimos/descontos rule is called
                // before the valor líquido rule.
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(item);

                // The item joins the note only after both rules have run.
                nfeSaida.Itens.Add(item);
            }

            // The system parameter is checked once per note, after every item exists. When it is
            // false, IdImovelRural is left exactly as the item was built.
            if (Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IRPF_ATIVADO"))
            {
                foreach (var item in nfeSaida.Itens)
                {
                    // Every item gets the principal property of the matched inscrição estadual;
                    // there is no per-item choice.
                    item.IdImovelRural = inscricaoEstadual.IdImovelPrincipal;
                }
            }

            // Returns the fully built DTO; every rejection path threw earlier, so this is the only
            // way out with a result.
            return nfeSaida;
        }

        /// <summary>
        /// Maps a 3.10 infNFe with the same steps and checks as the 2.00 overload. It differs in
        /// the emission and exit timestamps (dhEmi and dhSaiEnt, reduced to the day) and in reading
        /// IPI through the shared TIpi type.
        /// </summary>
        private NotaFiscalDeSaidaDTO carregaNota(nfe310.TNFeInfNFe nfe, TipoDeNotaFiscalDeSaidaVO tipo, IEnumerable<InscricaoEstadualDTO> inscricoesEstaduais, IEnumerable<NaturezaDeOperacaoDTO> naturezasDeOperacoes)
        {
            // The production check uses this layout's own TAmb enum; the nfe200 TAmb is a
            // different type and cannot be compared here.
            if (nfe.ide.tpAmb != nfe310.TAmb.Item1)
                throw new Exception("Nota fiscal emitida em ambiente de homologação não pode ser importada!");

            // Same IE-and-serie match as in the other overloads. A correct IE registered with
            // another serie also fails and produces the same message.
            var inscricaoEstadual = inscricoesEstaduais.FirstOrDefault(i => i.Numero.RemoveNonNumericChars() == nfe.emit.IE && i.SerieNF == nfe.ide.serie);
            if (inscricaoEstadual == null)
                throw new Exception("Inscrição estadual " + nfe.emit.IE + " não encontrada ou série cadastrada para a inscrição é diferente da que consta na nota!");

            // The natureza de operação text is matched trimmed and upper-cased, and the first hit
            // wins.
            var naturezaDeOperacao = naturezasDeOperacoes.FirstOrDefault(n => n.Descricao.Trim().ToUpper() == nfe.ide.natOp.Trim().ToUpper());
            if (naturezaDeOperacao == null)
                throw new Exception("Natureza de operação " + nfe.ide.natOp + " não encontrada!");

            // dhEmi and dhSaiEnt are date-times, and .Date keeps only the day at midnight, so
            // stored dates match those from 2.00 notes. Text that carries a UTC offset is
            // converted to local time by Convert.ToDateTime before .Date is taken. When dhSaiEnt
            // is missing, the exit date repeats the emission day.
            NotaFiscalDeSaidaDTO nfeSaida = new NotaFiscalDeSaidaDTO
            {
                Tipo = tipo,
                TipoDeNotaFiscal = nfe.ide.tpNF == nfe310.TNFeInfNFeIdeTpNF.Item0 ? TipoDeNotaFiscalVO.Entrada.Id : TipoDeNotaFiscalVO.Saida.Id,
                DataDeEmissao = Convert.ToDateTime(nfe.ide.dhEmi).Date,
                DataDeSaida = nfe.ide.dhSaiEnt == null ? Convert.ToDateTime(nfe.ide.dhEmi).Date : Convert.ToDateTime(nfe.ide.dhSaiEnt).Date,
                NumeroNotaFiscal = nfe.ide.nNF.Replace(".", ""),
                SerieNotaFiscal = nfe.ide.serie,

                CnpjCpfDaEmpresa = nfe.emit.Item,
                NumeroDaInscricaoEstadual = Convert.ToString(nfe.emit.IE).RemoveNonNumericChars(),
                NomeDaEmpresa = nfe.emit.xNome,

                CnpjCpfDoCliente = nfe.dest.Item,
                NomeDoCliente = nfe.dest.xNome,
                NumeroDaInscricaoEstadualDoCliente = nfe.dest.IE,

                ChaveDeAcesso = nfe.Id.Substring(3, 44),

                IdNaturezaDeOperacao = naturezaDeOperacao.Id,
                NaturezaDeOperacao = naturezaDeOperacao,

                IdInscricaoEstadual = inscricaoEstadual.Id,
                DescricaoDaInscricaoEstadual = inscricaoEstadual.Descricao,
            };

            // Duplicatas
            int qtDup = nfe.cobr == null || nfe.cobr.dup == null ? 0 : nfe.cobr.dup.Length;
            // As in 2.00, the Tipo picked from the duplicata count replaces the tipo parameter.
            nfeSaida.Tipo = qtDup == 0 ? TipoDeNotaFiscalDeSaidaVO.NotaFiscal : TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura;
            for (int i = 0; i < qtDup; i++)
            {
                nfe310.TNFeInfNFeCobrDup tnfeCobrDup = nfe.cobr.dup[i];
                // A missing dVenc falls back to DataDeEmissao, which in this layout is already
                // reduced to the day.
                var dupli = new NotaFiscalDeSaidaDTO.DuplicataDTO()
                {
                    DataVencimento = tnfeCobrDup.dVenc == null ? nfeSaida.DataDeEmissao : Convert.ToDateTime(tnfeCobrDup.dVenc),
                    NumeroParcela = tnfeCobrDup.nDup == null ? string.Empty : tnfeCobrDup.nDup.LimitLength(10),
                    Valor = tnfeCobrDup.vDup == null ? 0 : Convert.ToDecimal(tnfeCobrDup.vDup.Replace(".", ","))
                };
                nfeSaida.Duplicatas.Add(dupli);
            }

            // Volumes
            {
                // A missing transp or vol gives zero volumes, not an error.
                int qtVolumes = nfe.transp == null || nfe.transp.vol == null ? 0 : nfe.transp.vol.Length;
                for (int i = 0; i < qtVolumes; i++)
                {
                    nfe310.TNFeInfNFeTranspVol tnfeVol = nfe.transp.vol[i];
                    // Missing quantity and weights stay null, so they remain distinct from zero.
                    var volume = new NotaFiscalDeSaidaDTO.VolumeDTO()
                    {
                        Quantidade = tnfeVol.qVol == null ? (int?)null : Convert.ToInt32(tnfeVol.qVol),
                        Especie = tnfeVol.esp,
                        PesoBruto = tnfeVol.pesoB == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoB.Replace(".", ",")),
                        PesoLiquido = tnfeVol.pesoL == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoL.Replace(".", ","))
                    };
                    nfeSaida.Volumes.Add(volume);
                }
            }

            // Itens
            foreach (nfe310.TNFeInfNFeDet det in nfe.det)
            {
                // Same field rules as in 2.00, including the 4-decimal, round-half-to-even
                // ValorUnitario. CFOP still comes from an enum name such as "Item6102", and
                // Substring(4, 4) turns it into 6102.
                var item = new NotaFiscalDeSaidaDTO.ItemDTO()
                {
                    ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO
                    {
                        Referencia = det.prod.cProd
                    },
                    Especificacoes = det.prod.xProd,
                    AbreviaturaDaUnidadeDeMedida = det.prod.uCom,
                    Quantidade = Convert.ToDecimal(det.prod.qCom.Replace(".", ",")),
                    ValorUnitario = Math.Round(Convert.ToDecimal(det.prod.vUnCom.Replace(".", ",")), 4),
                    ValorTotal = Convert.ToDecimal(det.prod.vProd.Replace(".", ",")),
                    ValorFrete = det.prod.vFrete == null ? 0 : Convert.ToDecimal(det.prod.vFrete.Replace(".", ",")),
                    ValorSeguro = det.prod.vSeg == null ? 0 : Convert.ToDecimal(det.prod.vSeg.Replace(".", ",")),
                    ValorOutrasDespesas = det.prod.vOutro == null ? 0 : Convert.ToDecimal(det.prod.vOutro.Replace(".", ",")),
                    ValorDesconto = det.prod.vDesc == null ? 0 : Convert.ToDecimal(det.prod.vDesc.Replace(".", ",")),
                    CfopSaida = Convert.ToInt32(det.prod.CFOP.ToString().Substring(4, 4))
                };

                // Impostos
                foreach (object o in det.imposto.Items)
                {
                    // Only the 3.10 ICMS and TIpi types are recognized; any other object in Items
                    // is passed over.
                    if (o.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMS))
                    {
                        nfe310.TNFeInfNFeDetImpostoICMS tnfeDetImpostoICMS = o as nfe310.TNFeInfNFeDetImpostoICMS;

                        // As in 2.00, at most one situation group matches, and any field the
                        // matched group does not assign keeps its earlier value.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS00))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS00 det_imposto_ICMS_00 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS00;
                            item.ValorIcms = det_imposto_ICMS_00.vICMS.ConvertToDecimal();
                        }

                        // Group 10 fills both the own and the ST amount.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS10))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS10 det_imposto_ICMS_10 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS10;
                            item.ValorIcms = det_imposto_ICMS_10.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_10.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS20))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS20 det_imposto_ICMS_20 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS20;
                            item.ValorIcms = det_imposto_ICMS_20.vICMS.ConvertToDecimal();
                        }

                        // Group 30 carries only ST, so only ValorIcmsSt changes.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS30))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS30 det_imposto_ICMS_30 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS30;
                            item.ValorIcmsSt = det_imposto_ICMS_30.vICMSST.ConvertToDecimal();
                        }

                        // Groups 40, 51 and 60 each zero the own ICMS without reading the group
                        // and leave ST as it was.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS40))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS51))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS60))
                        {
                            item.ValorIcms = 0;
                        }

                        // Group 70 fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS70))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS70 det_imposto_ICMS_70 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS70;
                            item.ValorIcms = det_imposto_ICMS_70.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_70.vICMSST.ConvertToDecimal();
                        }

                        // Group 90 fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMS90))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMS90 det_imposto_ICMS_90 = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMS90;
                            item.ValorIcms = det_imposto_ICMS_90.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_90.vICMSST.ConvertToDecimal();
                        }

                        // The Part group fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSPart))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMSPart det_imposto_ICMS_Part = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMSPart;
                            item.ValorIcms = det_imposto_ICMS_Part.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_Part.vICMSST.ConvertToDecimal();
                        }

                        // ICMSST only zeroes ValorIcms.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSST))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN101 and SN102 both zero ValorIcms without reading any field.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN101))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN102))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN201 and SN202 fill only the ST amount.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN201))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMSSN201 icms = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMSSN201;
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN202))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMSSN202 icms = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMSSN202;
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        // SN500 zeroes the own ICMS.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN500))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN900 fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoICMSICMSSN900))
                        {
                            nfe310.TNFeInfNFeDetImpostoICMSICMSSN900 icms = tnfeDetImpostoICMS.Item as nfe310.TNFeInfNFeDetImpostoICMSICMSSN900;
                            item.ValorIcms = icms.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }
                    }

                    // The 3.10 layout types IPI as TIpi rather than a det-specific class, so the
                    // check names that type.
                    if (o.GetType() == typeof(nfe310.TIpi))
                    {
                        nfe310.TIpi tnfeDetImpostoIPI = o as nfe310.TIpi;

                        // IPITrib gives vIPI and IPINT gives 0; any other content leaves ValorIpi
                        // as it was.
                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(nfe310.TIpiIPITrib))
                        {
                            nfe310.TIpiIPITrib tnfeIpiNT = tnfeDetImpostoIPI.Item as nfe310.TIpiIPITrib;
                            item.ValorIpi = tnfeIpiNT.vIPI.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(nfe310.TIpiIPINT))
                        {
                            item.ValorIpi = 0;
                        }
                    }
                }

                // PIS is read outside the Items loop; a null group means ValorPis is not assigned.
                nfe310.TNFeInfNFeDetImpostoPIS tnfeDetImpostoPIS = det.imposto.PIS;
                if (tnfeDetImpostoPIS != null)
                {
                    // Aliq, Qtde and Outr copy vPIS; NT sets 0.
                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoPISPISAliq))
                    {
                        nfe310.TNFeInfNFeDetImpostoPISPISAliq pisAliq = tnfeDetImpostoPIS.Item as nfe310.TNFeInfNFeDetImpostoPISPISAliq;
                        item.ValorPis = pisAliq.vPIS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoPISPISQtde))
                    {
                        nfe310.TNFeInfNFeDetImpostoPISPISQtde pisQtde = tnfeDetImpostoPIS.Item as nfe310.TNFeInfNFeDetImpostoPISPISQtde;
                        item.ValorPis = pisQtde.vPIS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoPISPISNT))
                    {
                        item.ValorPis = 0;
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoPISPISOutr))
                    {
                        nfe310.TNFeInfNFeDetImpostoPISPISOutr pisOutr = tnfeDetImpostoPIS.Item as nfe310.TNFeInfNFeDetImpostoPISPISOutr;
                        item.ValorPis = pisOutr.vPIS.ConvertToDecimal();
                    }
                }

                // PISST has a single amount and no subtypes.
                nfe310.TNFeInfNFeDetImpostoPISST tnfeDetImpostoPISST = det.imposto.PISST;
                if (tnfeDetImpostoPISST != null)
                {
                    item.ValorPisSt = tnfeDetImpostoPISST.vPIS.ConvertToDecimal();
                }


                // COFINS mirrors the PIS handling, subtype by subtype.
                nfe310.TNFeInfNFeDetImpostoCOFINS tnfeDetImpostoCofins = det.imposto.COFINS;
                if (tnfeDetImpostoCofins != null)
                {
                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSAliq))
                    {
                        nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSAliq cofinsAliq = tnfeDetImpostoCofins.Item as nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSAliq;
                        item.ValorCofins = cofinsAliq.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSQtde))
                    {
                        nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSQtde cofinsQtde = tnfeDetImpostoCofins.Item as nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSQtde;
                        item.ValorCofins = cofinsQtde.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSNT))
                    {
                        item.ValorCofins = 0;
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSOutr))
                    {
                        nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSOutr cofinsOutr = tnfeDetImpostoCofins.Item as nfe310.TNFeInfNFeDetImpostoCOFINSCOFINSOutr;
                        item.ValorCofins = cofinsOutr.vCOFINS.ConvertToDecimal();
                    }
                }

                // COFINSST has a single vCOFINS amount.
                nfe310.TNFeInfNFeDetImpostoCOFINSST tnfeDetImpostoCofinsST = det.imposto.COFINSST;
                if (tnfeDetImpostoCofinsST != null)
                {
                    item.ValorCofinsSt = tnfeDetImpostoCofinsST.vCOFINS.ConvertToDecimal();
                }

                // Both rules run on the finished item, in the same order as the 2.00 overload.
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(item);

                

                // The item is added once both rules have run.
                nfeSaida.Itens.Add(item);
            }

            // The same optional rural-property step as 2.00, evaluated after all items are in the
            // list.
            if (Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IRPF_ATIVADO"))
            {
                foreach (var item in nfeSaida.Itens)
                {
                    // Every item receives the principal property of the matched IE.
                    item.IdImovelRural = inscricaoEstadual.IdImovelPrincipal;
                }
            }

            // Returns the assembled DTO.
            return nfeSaida;
        }

        /// <summary>
        /// Maps a 4.00 infNFe with the same checks and steps as the 3.10 overload. Two things
        /// differ: CFOP is converted without stripping a name prefix, and each item is added to
        /// Itens before its two business rules are called.
        /// </summary>
        private NotaFiscalDeSaidaDTO carregaNota(nfe400.TNFeInfNFe nfe, TipoDeNotaFiscalDeSaidaVO tipo, IEnumerable<InscricaoEstadualDTO> inscricoesEstaduais, IEnumerable<NaturezaDeOperacaoDTO> naturezasDeOperacoes)
        {
            // The production check uses the 4.00 TAmb enum.
            if (nfe.ide.tpAmb != nfe400.TAmb.Item1)
                throw new Exception("Nota fiscal emitida em ambiente de homologação não pode ser importada!");

            // An IE matches only together with the serie, and the first match wins.
            var inscricaoEstadual = inscricoesEstaduais.FirstOrDefault(i => i.Numero.RemoveNonNumericChars() == nfe.emit.IE && i.SerieNF == nfe.ide.serie);
            if (inscricaoEstadual == null)
                throw new Exception("Inscrição estadual " + nfe.emit.IE + " não encontrada ou série cadastrada para a inscrição é diferente da que consta na nota!");

            // The natureza de operação text is matched trimmed and upper-cased.
            var naturezaDeOperacao = naturezasDeOperacoes.FirstOrDefault(n => n.Descricao.Trim().ToUpper() == nfe.ide.natOp.Trim().ToUpper());
            if (naturezaDeOperacao == null)
                throw new Exception("Natureza de operação " + nfe.ide.natOp + " não encontrada!");

            // The timestamps are reduced to the day as in 3.10. Dots are removed from the number,
            // and the 44-character key is taken after the three-letter Id prefix.
            NotaFiscalDeSaidaDTO nfeSaida = new NotaFiscalDeSaidaDTO
            {
                Tipo = tipo,
                TipoDeNotaFiscal = nfe.ide.tpNF == nfe400.TNFeInfNFeIdeTpNF.Item0 ? TipoDeNotaFiscalVO.Entrada.Id : TipoDeNotaFiscalVO.Saida.Id,
                DataDeEmissao = Convert.ToDateTime(nfe.ide.dhEmi).Date,
                DataDeSaida = nfe.ide.dhSaiEnt == null ? Convert.ToDateTime(nfe.ide.dhEmi).Date : Convert.ToDateTime(nfe.ide.dhSaiEnt).Date,
                NumeroNotaFiscal = nfe.ide.nNF.Replace(".", ""),
                SerieNotaFiscal = nfe.ide.serie,

                CnpjCpfDaEmpresa = nfe.emit.Item,
                NumeroDaInscricaoEstadual = Convert.ToString(nfe.emit.IE).RemoveNonNumericChars(),
                NomeDaEmpresa = nfe.emit.xNome,

                CnpjCpfDoCliente = nfe.dest.Item,
                NomeDoCliente = nfe.dest.xNome,
                NumeroDaInscricaoEstadualDoCliente = nfe.dest.IE,

                ChaveDeAcesso = nfe.Id.Substring(3, 44),

                IdNaturezaDeOperacao = naturezaDeOperacao.Id,
                NaturezaDeOperacao = naturezaDeOperacao,

                IdInscricaoEstadual = inscricaoEstadual.Id,
                DescricaoDaInscricaoEstadual = inscricaoEstadual.Descricao,
            };

            // Duplicatas
            int qtDup = nfe.cobr == null || nfe.cobr.dup == null ? 0 : nfe.cobr.dup.Length;
            // Zero duplicatas gives NotaFiscal and any other count gives NotaFiscalFatura,
            // whatever tipo was passed in.
            nfeSaida.Tipo = qtDup == 0 ? TipoDeNotaFiscalDeSaidaVO.NotaFiscal : TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura;
            for (int i = 0; i < qtDup; i++)
            {
                nfe400.TNFeInfNFeCobrDup tnfeCobrDup = nfe.cobr.dup[i];
                // A missing due date uses the emission day, a missing amount gives 0, and the
                // installment number is cut by LimitLength(10).
                var dupli = new NotaFiscalDeSaidaDTO.DuplicataDTO()
                {
                    DataVencimento = tnfeCobrDup.dVenc == null ? nfeSaida.DataDeEmissao : Convert.ToDateTime(tnfeCobrDup.dVenc),
                    NumeroParcela = tnfeCobrDup.nDup == null ? string.Empty : tnfeCobrDup.nDup.LimitLength(10),
                    Valor = tnfeCobrDup.vDup == null ? 0 : Convert.ToDecimal(tnfeCobrDup.vDup.Replace(".", ","))
                };
                nfeSaida.Duplicatas.Add(dupli);
            }

            // Volumes
            {
                // A missing transp or vol yields no volumes.
                int qtVolumes = nfe.transp == null || nfe.transp.vol == null ? 0 : nfe.transp.vol.Length;
                for (int i = 0; i < qtVolumes; i++)
                {
                    nfe400.TNFeInfNFeTranspVol tnfeVol = nfe.transp.vol[i];
                    // The optional quantity and weights remain null when absent.
                    var volume = new NotaFiscalDeSaidaDTO.VolumeDTO()
                    {
                        Quantidade = tnfeVol.qVol == null ? (int?)null : Convert.ToInt32(tnfeVol.qVol),
                        Especie = tnfeVol.esp,
                        PesoBruto = tnfeVol.pesoB == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoB.Replace(".", ",")),
                        PesoLiquido = tnfeVol.pesoL == null ? (decimal?)null : Convert.ToDecimal(tnfeVol.pesoL.Replace(".", ","))
                    };
                    nfeSaida.Volumes.Add(volume);
                }
            }

            // Itens
            foreach (nfe400.TNFeInfNFeDet det in nfe.det)
            {
                // Same parsing and rounding as the older layouts, except CfopSaida. Here CFOP goes
                // straight to Convert.ToInt32, without the Substring(4, 4) prefix stripping used
                // for 2.00 and 3.10.
                var item = new NotaFiscalDeSaidaDTO.ItemDTO()
                {
                    ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO
                    {
                        Referencia = det.prod.cProd
                    },
                    Especificacoes = det.prod.xProd,
                    AbreviaturaDaUnidadeDeMedida = det.prod.uCom,
                    Quantidade = Convert.ToDecimal(det.prod.qCom.Replace(".", ",")),
                    ValorUnitario = Math.Round(Convert.ToDecimal(det.prod.vUnCom.Replace(".", ",")), 4),
                    ValorTotal = Convert.ToDecimal(det.prod.vProd.Replace(".", ",")),
                    ValorFrete = det.prod.vFrete == null ? 0 : Convert.ToDecimal(det.prod.vFrete.Replace(".", ",")),
                    ValorSeguro = det.prod.vSeg == null ? 0 : Convert.ToDecimal(det.prod.vSeg.Replace(".", ",")),
                    ValorOutrasDespesas = det.prod.vOutro == null ? 0 : Convert.ToDecimal(det.prod.vOutro.Replace(".", ",")),
                    ValorDesconto = det.prod.vDesc == null ? 0 : Convert.ToDecimal(det.prod.vDesc.Replace(".", ",")),
                    CfopSaida = Convert.ToInt32(det.prod.CFOP)
                };

                // Impostos
                foreach (object o in det.imposto.Items)
                {
                    // Exact-type dispatch on the 4.00 ICMS wrapper; non-ICMS, non-IPI objects are
                    // ignored.
                    if (o.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMS))
                    {
                        nfe400.TNFeInfNFeDetImpostoICMS tnfeDetImpostoICMS = o as nfe400.TNFeInfNFeDetImpostoICMS;

                        // One situation group at most matches; fields the matched group does not
                        // assign keep their earlier value.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS00))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS00 det_imposto_ICMS_00 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS00;
                            item.ValorIcms = det_imposto_ICMS_00.vICMS.ConvertToDecimal();
                        }

                        // Group 10 fills both the own and the ST amount.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS10))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS10 det_imposto_ICMS_10 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS10;
                            item.ValorIcms = det_imposto_ICMS_10.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_10.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS20))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS20 det_imposto_ICMS_20 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS20;
                            item.ValorIcms = det_imposto_ICMS_20.vICMS.ConvertToDecimal();
                        }

                        // Group 30 fills only the ST amount.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS30))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS30 det_imposto_ICMS_30 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS30;
                            item.ValorIcmsSt = det_imposto_ICMS_30.vICMSST.ConvertToDecimal();
                        }

                        // Groups 40, 51 and 60 zero the own ICMS and leave ST as it was.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS40))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS51))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS60))
                        {
                            item.ValorIcms = 0;
                        }

                        // Groups 70 and 90 both fill the own and the ST amount.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS70))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS70 det_imposto_ICMS_70 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS70;
                            item.ValorIcms = det_imposto_ICMS_70.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_70.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMS90))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMS90 det_imposto_ICMS_90 = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMS90;
                            item.ValorIcms = det_imposto_ICMS_90.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_90.vICMSST.ConvertToDecimal();
                        }

                        // The Part group fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSPart))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMSPart det_imposto_ICMS_Part = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMSPart;
                            item.ValorIcms = det_imposto_ICMS_Part.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = det_imposto_ICMS_Part.vICMSST.ConvertToDecimal();
                        }

                        // ICMSST only zeroes the own value.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSST))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN101, SN102 and SN500 zero the own ICMS without reading any field.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN101))
                        {
                            item.ValorIcms = 0;
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN102))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN201 and SN202 fill only ValorIcmsSt.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN201))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMSSN201 icms = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMSSN201;
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN202))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMSSN202 icms = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMSSN202;
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN500))
                        {
                            item.ValorIcms = 0;
                        }

                        // SN900 fills both amounts.
                        if (tnfeDetImpostoICMS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoICMSICMSSN900))
                        {
                            nfe400.TNFeInfNFeDetImpostoICMSICMSSN900 icms = tnfeDetImpostoICMS.Item as nfe400.TNFeInfNFeDetImpostoICMSICMSSN900;
                            item.ValorIcms = icms.vICMS.ConvertToDecimal();
                            item.ValorIcmsSt = icms.vICMSST.ConvertToDecimal();
                        }
                    }

                    // IPI arrives as the shared 4.00 TIpi type.
                    if (o.GetType() == typeof(nfe400.TIpi))
                    {
                        nfe400.TIpi tnfeDetImpostoIPI = o as nfe400.TIpi;

                        // IPITrib gives vIPI and IPINT gives 0; any other content leaves ValorIpi
                        // unchanged.
                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(nfe400.TIpiIPITrib))
                        {
                            nfe400.TIpiIPITrib tnfeIpiNT = tnfeDetImpostoIPI.Item as nfe400.TIpiIPITrib;
                            item.ValorIpi = tnfeIpiNT.vIPI.ConvertToDecimal();
                        }

                        if (tnfeDetImpostoIPI.Item.GetType() == typeof(nfe400.TIpiIPINT))
                        {
                            item.ValorIpi = 0;
                        }
                    }
                }

                // PIS comes from its own property; null means no PIS field is assigned.
                nfe400.TNFeInfNFeDetImpostoPIS tnfeDetImpostoPIS = det.imposto.PIS;
                if (tnfeDetImpostoPIS != null)
                {
                    // Aliq, Qtde and Outr copy vPIS; NT sets 0.
                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoPISPISAliq))
                    {
                        nfe400.TNFeInfNFeDetImpostoPISPISAliq pisAliq = tnfeDetImpostoPIS.Item as nfe400.TNFeInfNFeDetImpostoPISPISAliq;
                        item.ValorPis = pisAliq.vPIS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoPISPISQtde))
                    {
                        nfe400.TNFeInfNFeDetImpostoPISPISQtde pisQtde = tnfeDetImpostoPIS.Item as nfe400.TNFeInfNFeDetImpostoPISPISQtde;
                        item.ValorPis = pisQtde.vPIS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoPISPISNT))
                    {
                        item.ValorPis = 0;
                    }

                    if (tnfeDetImpostoPIS.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoPISPISOutr))
                    {
                        nfe400.TNFeInfNFeDetImpostoPISPISOutr pisOutr = tnfeDetImpostoPIS.Item as nfe400.TNFeInfNFeDetImpostoPISPISOutr;
                        item.ValorPis = pisOutr.vPIS.ConvertToDecimal();
                    }
                }

                // PISST, when present, supplies ValorPisSt.
                nfe400.TNFeInfNFeDetImpostoPISST tnfeDetImpostoPISST = det.imposto.PISST;
                if (tnfeDetImpostoPISST != null)
                {
                    item.ValorPisSt = tnfeDetImpostoPISST.vPIS.ConvertToDecimal();
                }


                // COFINS subtypes are handled like PIS: amounts copied, and NT set to 0.
                nfe400.TNFeInfNFeDetImpostoCOFINS tnfeDetImpostoCofins = det.imposto.COFINS;
                if (tnfeDetImpostoCofins != null)
                {
                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSAliq))
                    {
                        nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSAliq cofinsAliq = tnfeDetImpostoCofins.Item as nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSAliq;
                        item.ValorCofins = cofinsAliq.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSQtde))
                    {
                        nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSQtde cofinsQtde = tnfeDetImpostoCofins.Item as nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSQtde;
                        item.ValorCofins = cofinsQtde.vCOFINS.ConvertToDecimal();
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSNT))
                    {
                        item.ValorCofins = 0;
                    }

                    if (tnfeDetImpostoCofins.Item.GetType() == typeof(nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSOutr))
                    {
                        nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSOutr cofinsOutr = tnfeDetImpostoCofins.Item as nfe400.TNFeInfNFeDetImpostoCOFINSCOFINSOutr;
                        item.ValorCofins = cofinsOutr.vCOFINS.ConvertToDecimal();
                    }
                }

                // COFINSST, when present, supplies ValorCofinsSt.
                nfe400.TNFeInfNFeDetImpostoCOFINSST tnfeDetImpostoCofinsST = det.imposto.COFINSST;
                if (tnfeDetImpostoCofinsST != null)
                {
                    item.ValorCofinsSt = tnfeDetImpostoCofinsST.vCOFINS.ConvertToDecimal();
                }

                // In this overload the item goes into Itens before the two business rules are
                // called, not after them.
                nfeSaida.Itens.Add(item);

                // The acréscimos/descontos rule runs before the valor líquido rule, once all tax
                // fields are set.
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorAcrescimosEDescontos(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaValorLiquido(item);
            }

            // The rural-property step runs after every item has been processed.
            if (Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IRPF_ATIVADO"))
            {
                foreach (var item in nfeSaida.Itens)
                {
                    // Each item gets the principal property of the matched inscrição estadual.
                    item.IdImovelRural = inscricaoEstadual.IdImovelPrincipal;
                }
            }

            // Returns the DTO built from the 4.00 note.
            return nfeSaida;
        }
    }
}
