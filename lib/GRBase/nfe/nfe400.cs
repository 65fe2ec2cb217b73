// The classes of the NF-e layout 4.00 (the XML of a processed NF-e, nfeProc), as xsd.exe
// generates them from SEFAZ's schemas: here only the elements that the module reads.
using System;
using System.Xml.Serialization;

namespace nfe400
{
    public class TNfeProc
    {
    }

    public class TNFeInfNFe
    {
        public string det { get; set; }
        public TNFeInfNFeTransp transp { get; set; }
        public TNFeInfNFeCobr cobr { get; set; }
        public string Id { get; set; }
        public TNFeInfNFeDest dest { get; set; }
        public TNFeInfNFeEmit emit { get; set; }
        public TNFeInfNFeIde ide { get; set; }
    }

    public class TNFeInfNFeDest
    {
        public string IE { get; set; }
        public TEndereco enderDest { get; set; }
        public string xNome { get; set; }
        public string Item { get; set; }
        public string ItemElementName { get; set; }
    }

    public class ItemChoiceType3
    {
        public string CNPJ { get; set; }
    }

    public class TNFeInfNFeDetImpostoPISPISAliq
    {
        public string vPIS { get; set; }
    }

    public class TNFeInfNFeDetImpostoPISPISQtde
    {
        public string vPIS { get; set; }
    }

    public class TNFeInfNFeDetImpostoPISPISNT
    {
    }

    public class TNFeInfNFeDetImpostoPISPISOutr
    {
        public string vPIS { get; set; }
    }

    public class TNFeInfNFeDetImpostoPISST
    {
        public string vPIS { get; set; }
    }

    public class TNFeInfNFeDetImpostoCOFINS
    {
        public string Item { get; set; }
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliq
    {
        public string vCOFINS { get; set; }
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSQtde
    {
        public string vCOFINS { get; set; }
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSNT
    {
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSOutr
    {
        public string vCOFINS { get; set; }
    }

    public class TNFeInfNFeDetImpostoCOFINSST
    {
        public string vCOFINS { get; set; }
    }

    public class TAmb
    {
        public string Item1 { get; set; }
    }

    public class TNFeInfNFeIdeTpNF
    {
        public string Item0 { get; set; }
    }

    public class TNFeInfNFeCobrDup
    {
        public string vDup { get; set; }
        public string nDup { get; set; }
        public string dVenc { get; set; }
    }

    public class TNFeInfNFeTranspVol
    {
        public string pesoL { get; set; }
        public string pesoB { get; set; }
        public string esp { get; set; }
        public string qVol { get; set; }
    }

    public class TNFeInfNFeDet
    {
        public TNFeInfNFeDetProd prod { get; set; }
        public TNFeInfNFeDetImposto imposto { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMS
    {
        public string Item { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS00
    {
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS10
    {
        public string vICMSST { get; set; }
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS20
    {
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS30
    {
        public string vICMSST { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS40
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMS51
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMS60
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMS70
    {
        public string vICMSST { get; set; }
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMS90
    {
        public string vICMSST { get; set; }
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMSPart
    {
        public string vICMSST { get; set; }
        public string vICMS { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMSST
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN101
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN102
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN201
    {
        public string vICMSST { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN202
    {
        public string vICMSST { get; set; }
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN500
    {
    }

    public class TNFeInfNFeDetImpostoICMSICMSSN900
    {
        public string vICMSST { get; set; }
        public string vICMS { get; set; }
    }

    public class TIpi
    {
        public string Item { get; set; }
    }

    public class TIpiIPITrib
    {
        public string vIPI { get; set; }
    }

    public class TIpiIPINT
    {
    }

    public class TNFeInfNFeDetImpostoPIS
    {
        public string Item { get; set; }
    }

    public class FormatadorDeTelefone
    {
    }

    public class TNFeInfNFeCobr
    {
        public string dup { get; set; }
    }

    public class TNFeInfNFeEmit
    {
        public string xNome { get; set; }
        public string Item { get; set; }
        public string IE { get; set; }
    }

    public class TEndereco
    {
        public string fone { get; set; }
        public string CEP { get; set; }
        public string xBairro { get; set; }
        public string xCpl { get; set; }
        public string nro { get; set; }
        public string xLgr { get; set; }
    }

    public class TNFeInfNFeIde
    {
        public string nNF { get; set; }
        public string dhSaiEnt { get; set; }
        public string dhEmi { get; set; }
        public string tpNF { get; set; }
        public string natOp { get; set; }
        public string serie { get; set; }
        public string tpAmb { get; set; }
    }

    public class TNFeInfNFeDetImposto
    {
        public string PIS { get; set; }
        public string Items { get; set; }
        public string COFINSST { get; set; }
        public string COFINS { get; set; }
        public string PISST { get; set; }
    }

    public class TNFeInfNFeDetProd
    {
        public string CFOP { get; set; }
        public string vDesc { get; set; }
        public string vOutro { get; set; }
        public string vSeg { get; set; }
        public string vFrete { get; set; }
        public string vProd { get; set; }
        public string vUnCom { get; set; }
        public string qCom { get; set; }
        public string uCom { get; set; }
        public string xProd { get; set; }
        public string cProd { get; set; }
    }

    public class TNFeInfNFeTransp
    {
        public string vol { get; set; }
    }

}
