// The XmlSerializer classes of the NF-e layout 4.00 (leiauteNFe_v4.00.xsd; an authorised NF-e, nfeProc),
// as xsd.exe names them, in their plainest form: only the elements and attributes that
// NotaFiscalDeSaidaBuilder and ClienteBuilder read. The serializer skips the other elements.
using System.Xml.Serialization;

namespace nfe400
{
    /// <summary>
    /// Binds the root nfeProc element in the declared namespace. XmlSerializer.Deserialize throws
    /// InvalidOperationException when the document's root has another name or namespace, so the
    /// wrapper NFe chain is read only from a document whose root is nfeProc.
    /// </summary>
    [XmlRoot("nfeProc", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TNfeProc { public TNFe NFe; }

    public class TNFe { public TNFeInfNFe infNFe; }

    /// <summary>
    /// Each field is matched to a child element of the same name, and Id to an attribute, so
    /// renaming a field changes what it reads. An element that is absent leaves its field null.
    /// </summary>
    public class TNFeInfNFe
    {
        public TNFeInfNFeIde ide;
        public TNFeInfNFeEmit emit;
        public TNFeInfNFeDest dest;
        /// <summary>
        /// Without a wrapper element, every det under infNFe becomes one entry of this array, in
        /// document order.
        /// </summary>
        [XmlElement("det")] public TNFeInfNFeDet[] det;
        public TNFeInfNFeTransp transp;
        public TNFeInfNFeCobr cobr;
        [XmlAttribute] public string Id;
    }

    /// <summary>
    /// Dates and amounts stay as the raw text of the XML. No culture or offset conversion happens
    /// here, so each reader parses them itself.
    /// </summary>
    public class TNFeInfNFeIde
    {
        public string natOp;
        public string serie;
        public string nNF;
        public string dhEmi;
        public string dhSaiEnt;
        /// <summary>
        /// The text "0" reads as Item0 and "1" as Item1, and any other text makes deserialization
        /// throw. When the element is absent the field keeps its default, Item0, which cannot be
        /// told apart from an explicit "0".
        /// </summary>
        public TNFeInfNFeIdeTpNF tpNF;
        public TAmb tpAmb;
    }

    public enum TNFeInfNFeIdeTpNF { [XmlEnum("0")] Item0, [XmlEnum("1")] Item1 }

    /// <summary>
    /// TAmb works the same way: "1" maps to Item1 and "2" to Item2. An absent tpAmb reads as Item1.
    /// </summary>
    public enum TAmb { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public class TNFeInfNFeEmit
    {
        /// <summary>
        /// Whichever of CNPJ or CPF is present is stored in Item, and the serializer records which
        /// one in ItemElementName.
        /// </summary>
        [XmlElement("CNPJ", typeof(string)), XmlElement("CPF", typeof(string)), XmlChoiceIdentifier("ItemElementName")]
        public string Item;
        /// <summary>
        /// XmlIgnore keeps this from being read as an element of its own. The serializer fills it
        /// through the choice identifier named on Item.
        /// </summary>
        [XmlIgnore] public ItemChoiceType2 ItemElementName;
        public string xNome;
        public string IE;
    }

    /// <summary>
    /// The member names must match the element names exactly, since that is how the choice
    /// identifier maps CNPJ and CPF to a value.
    /// </summary>
    public enum ItemChoiceType2 { CNPJ, CPF }

    public class TNFeInfNFeDest
    {
        /// <summary>
        /// Same pattern as the emitter, with idEstrangeiro as a third choice. ItemChoiceType3 has
        /// to list all three names.
        /// </summary>
        [XmlElement("CNPJ", typeof(string)), XmlElement("CPF", typeof(string)), XmlElement("idEstrangeiro", typeof(string)), XmlChoiceIdentifier("ItemElementName")]
        public string Item;
        [XmlIgnore] public ItemChoiceType3 ItemElementName;
        public string xNome;
        public TEndereco enderDest;
        public string IE;
    }

    public enum ItemChoiceType3 { CNPJ, CPF, idEstrangeiro }

    public class TEndereco
    {
        public string xLgr;
        public string nro;
        public string xCpl;
        public string xBairro;
        public string cMun;
        public string CEP;
        public string fone;
    }

    public class TNFeInfNFeDet
    {
        public TNFeInfNFeDetProd prod;
        public TNFeInfNFeDetImposto imposto;
    }

    public class TNFeInfNFeDetProd
    {
        public string cProd;
        public string xProd;
        public string CFOP;
        public string uCom;
        public string qCom;
        public string vUnCom;
        public string vProd;
        public string vFrete;
        public string vSeg;
        public string vDesc;
        public string vOutro;
    }

    public class TNFeInfNFeDetImposto
    {
        /// <summary>
        /// Holds the ICMS and IPI groups in document order, each typed by its element name. A
        /// reader tells them apart by testing each entry's type.
        /// </summary>
        [XmlElement("ICMS", typeof(TNFeInfNFeDetImpostoICMS)), XmlElement("IPI", typeof(TIpi))]
        public object[] Items;
        public TNFeInfNFeDetImpostoPIS PIS;
        public TNFeInfNFeDetImpostoPISST PISST;
        public TNFeInfNFeDetImpostoCOFINS COFINS;
        public TNFeInfNFeDetImpostoCOFINSST COFINSST;
    }

    public class TNFeInfNFeDetImpostoICMS
    {
        /// <summary>
        /// Item receives exactly one ICMS group, and the class is chosen by the element's name. An
        /// ICMS element with no child this list names does not bind to any of these classes.
        /// </summary>
        [XmlElement("ICMS00", typeof(TNFeInfNFeDetImpostoICMSICMS00)), XmlElement("ICMS10", typeof(TNFeInfNFeDetImpostoICMSICMS10)), XmlElement("ICMS20", typeof(TNFeInfNFeDetImpostoICMSICMS20)), XmlElement("ICMS30", typeof(TNFeInfNFeDetImpostoICMSICMS30)), XmlElement("ICMS40", typeof(TNFeInfNFeDetImpostoICMSICMS40)), XmlElement("ICMS51", typeof(TNFeInfNFeDetImpostoICMSICMS51)),
         XmlElement("ICMS60", typeof(TNFeInfNFeDetImpostoICMSICMS60)), XmlElement("ICMS70", typeof(TNFeInfNFeDetImpostoICMSICMS70)), XmlElement("ICMS90", typeof(TNFeInfNFeDetImpostoICMSICMS90)), XmlElement("ICMSPart", typeof(TNFeInfNFeDetImpostoICMSICMSPart)), XmlElement("ICMSST", typeof(TNFeInfNFeDetImpostoICMSICMSST)), XmlElement("ICMSSN101", typeof(TNFeInfNFeDetImpostoICMSICMSSN101)),
         XmlElement("ICMSSN102", typeof(TNFeInfNFeDetImpostoICMSICMSSN102)), XmlElement("ICMSSN201", typeof(TNFeInfNFeDetImpostoICMSICMSSN201)), XmlElement("ICMSSN202", typeof(TNFeInfNFeDetImpostoICMSICMSSN202)), XmlElement("ICMSSN500", typeof(TNFeInfNFeDetImpostoICMSICMSSN500)), XmlElement("ICMSSN900", typeof(TNFeInfNFeDetImpostoICMSICMSSN900))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoICMSICMS00 { public string vICMS; }
    public class TNFeInfNFeDetImpostoICMSICMS10 { public string vICMS; public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMS20 { public string vICMS; }
    public class TNFeInfNFeDetImpostoICMSICMS30 { public string vICMSST; }
    /// <summary>
    /// The groups without fields (40, 51, 60, ST, SN101, SN102, SN500) still bind, so the choice
    /// deserializes, but they carry no amount.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMSICMS40 { }
    public class TNFeInfNFeDetImpostoICMSICMS51 { }
    public class TNFeInfNFeDetImpostoICMSICMS60 { }
    public class TNFeInfNFeDetImpostoICMSICMS70 { public string vICMS; public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMS90 { public string vICMS; public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSPart { public string vICMS; public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSST { }
    public class TNFeInfNFeDetImpostoICMSICMSSN101 { }
    public class TNFeInfNFeDetImpostoICMSICMSSN102 { }
    public class TNFeInfNFeDetImpostoICMSICMSSN201 { public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSSN202 { public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSSN500 { }
    public class TNFeInfNFeDetImpostoICMSICMSSN900 { public string vICMS; public string vICMSST; }

    public class TIpi
    {
        /// <summary>
        /// The IPI choice follows the same pattern: IPINT binds to an empty class, and only IPITrib
        /// carries vIPI.
        /// </summary>
        [XmlElement("IPINT", typeof(TIpiIPINT)), XmlElement("IPITrib", typeof(TIpiIPITrib))]
        public object Item;
    }

    public class TIpiIPINT { }
    public class TIpiIPITrib { public string vIPI; }

    public class TNFeInfNFeDetImpostoPIS
    {
        /// <summary>
        /// Exactly one PIS variant is kept. Aliq, Qtde and Outr each expose vPIS, and NT carries
        /// nothing.
        /// </summary>
        [XmlElement("PISAliq", typeof(TNFeInfNFeDetImpostoPISPISAliq)), XmlElement("PISNT", typeof(TNFeInfNFeDetImpostoPISPISNT)), XmlElement("PISOutr", typeof(TNFeInfNFeDetImpostoPISPISOutr)), XmlElement("PISQtde", typeof(TNFeInfNFeDetImpostoPISPISQtde))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoPISPISAliq { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISQtde { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISOutr { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISNT { }
    /// <summary>
    /// PISST is a plain element, not a choice, so its vPIS is read directly.
    /// </summary>
    public class TNFeInfNFeDetImpostoPISST { public string vPIS; }

    public class TNFeInfNFeDetImpostoCOFINS
    {
        /// <summary>
        /// COFINS mirrors PIS, with vCOFINS in every variant except NT.
        /// </summary>
        [XmlElement("COFINSAliq", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSAliq)), XmlElement("COFINSNT", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSNT)), XmlElement("COFINSOutr", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSOutr)), XmlElement("COFINSQtde", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSQtde))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliq { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSQtde { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSOutr { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSNT { }
    public class TNFeInfNFeDetImpostoCOFINSST { public string vCOFINS; }

    /// <summary>
    /// Each vol under transp is one entry here, with no wrapper element.
    /// </summary>
    public class TNFeInfNFeTransp { [XmlElement("vol")] public TNFeInfNFeTranspVol[] vol; }

    public class TNFeInfNFeTranspVol
    {
        public string qVol;
        public string esp;
        public string pesoL;
        public string pesoB;
    }

    /// <summary>
    /// Each dup under cobr is one installment here. dVenc and vDup stay text.
    /// </summary>
    public class TNFeInfNFeCobr { [XmlElement("dup")] public TNFeInfNFeCobrDup[] dup; }

    public class TNFeInfNFeCobrDup
    {
        public string nDup;
        public string dVenc;
        public string vDup;
    }
}
