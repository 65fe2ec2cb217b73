// The XmlSerializer classes of the NF-e layout 2.00 (leiauteNFe_v2.00.xsd; an authorised NF-e, nfeProc),
// as xsd.exe names them, in their plainest form: only the elements and attributes that
// NotaFiscalDeSaidaBuilder and ClienteBuilder read. The serializer skips the other elements.
using System.Xml.Serialization;

namespace nfe200
{
    /// <summary>
    /// XmlSerializer built for TNfeProc accepts only a root element named nfeProc in this
    /// namespace, so a file whose root is a bare NFe element makes Deserialize throw
    /// InvalidOperationException. IsNullable = false matters only when writing, where a null root
    /// is not emitted as an xsi:nil element.
    /// </summary>
    [XmlRoot("nfeProc", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TNfeProc { public TNFe NFe; }

    /// <summary>
    /// A field's name is the element name it matches. If NFe or infNFe is renamed without adding an
    /// XmlElement attribute, the element no longer matches, and the field silently stays null
    /// instead of raising an error.
    /// </summary>
    public class TNFe { public TNFeInfNFe infNFe; }

    /// <summary>
    /// This is the hub that readers walk: ide, emit, dest, det, transp and cobr. Any of these that
    /// is absent from the document leaves its field null, so a reader checks each one before
    /// descending into it.
    /// </summary>
    public class TNFeInfNFe
    {
        public TNFeInfNFeIde ide;
        public TNFeInfNFeEmit emit;
        public TNFeInfNFeDest dest;
        /// <summary>
        /// XmlElement("det") on an array flattens it, so each det element directly under infNFe
        /// becomes one entry, in document order. Without the attribute, the serializer would look
        /// for a single det wrapper holding TNFeInfNFeDet children and would read no item lines
        /// from a real document.
        /// </summary>
        [XmlElement("det")] public TNFeInfNFeDet[] det;
        public TNFeInfNFeTransp transp;
        public TNFeInfNFeCobr cobr;
        /// <summary>
        /// Filled from the Id attribute on the infNFe element itself, not from a child element, and
        /// kept exactly as written.
        /// </summary>
        [XmlAttribute] public string Id;
    }

    /// <summary>
    /// The ide values are kept as text and are not checked during reading. As strings, nNF and
    /// serie keep any leading zeros, and the caller converts them itself.
    /// </summary>
    public class TNFeInfNFeIde
    {
        public string natOp;
        public string serie;
        public string nNF;
        /// <summary>
        /// dEmi and dSaiEnt are the element names of this layout. A 3.10 document names them dhEmi
        /// and dhSaiEnt, so reading one with these classes leaves both fields null without any
        /// error; the nfe310 set maps those names instead.
        /// </summary>
        public string dEmi;
        public string dSaiEnt;
        /// <summary>
        /// tpNF and tpAmb are enums, so a value text that is not listed makes the whole Deserialize
        /// call throw. An absent element leaves the field at its default member (Item0 for tpNF,
        /// Item1 for tpAmb), which cannot be told apart from an element that was present with that
        /// value.
        /// </summary>
        public TNFeInfNFeIdeTpNF tpNF;
        public TAmb tpAmb;
    }

    /// <summary>
    /// XmlEnum maps the element text to a member, so "0" reads as Item0 and "1" as Item1. Casting
    /// gives 0 and 1, which match the text only because of the members' order.
    /// </summary>
    public enum TNFeInfNFeIdeTpNF { [XmlEnum("0")] Item0, [XmlEnum("1")] Item1 }

    /// <summary>
    /// Here a cast does not give the text: (int)TAmb.Item1 is 0 and (int)TAmb.Item2 is 1. A caller
    /// comparing against the document's digit should compare members, not integers.
    /// </summary>
    public enum TAmb { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    /// <summary>
    /// The issuer's tax id lands in Item whether the document carries a CNPJ or a CPF element, and
    /// ItemElementName records which of the two it was.
    /// </summary>
    public class TNFeInfNFeEmit
    {
        /// <summary>
        /// XmlChoiceIdentifier ties the two element names to ItemElementName. On reading, the
        /// serializer stores the text in Item and sets ItemElementName to the enum member with the
        /// same name, so a CPF element yields ItemChoiceType2.CPF. On writing, ItemElementName
        /// decides the element name, so both fields must be set together.
        /// </summary>
        [XmlElement("CNPJ", typeof(string)), XmlElement("CPF", typeof(string)), XmlChoiceIdentifier("ItemElementName")]
        public string Item;
        /// <summary>
        /// XmlIgnore stops this field from being matched as an element of its own; it is filled
        /// only through the choice on Item.
        /// </summary>
        [XmlIgnore] public ItemChoiceType2 ItemElementName;
        public string xNome;
        /// <summary>
        /// Read as text; null when the element is absent.
        /// </summary>
        public string IE;
    }

    /// <summary>
    /// The member names must equal the XmlElement names on Item exactly. If CNPJ or CPF is renamed
    /// here, building the serializer fails with InvalidOperationException because an element has no
    /// matching choice value.
    /// </summary>
    public enum ItemChoiceType2 { CNPJ, CPF }

    /// <summary>
    /// Uses the same choice mechanism as emit, with its own enum. In this layout only CNPJ or CPF
    /// can identify the recipient; the nfe310 set adds idEstrangeiro as a third choice.
    /// </summary>
    public class TNFeInfNFeDest
    {
        [XmlElement("CNPJ", typeof(string)), XmlElement("CPF", typeof(string)), XmlChoiceIdentifier("ItemElementName")]
        public string Item;
        [XmlIgnore] public ItemChoiceType3 ItemElementName;
        public string xNome;
        /// <summary>
        /// Null when the document has no enderDest element, so address reads must guard it before
        /// touching its parts.
        /// </summary>
        public TEndereco enderDest;
        public string IE;
    }

    /// <summary>
    /// This is a separate enum from ItemChoiceType2 even though the members are the same, so a
    /// value of one cannot be assigned to the other without a cast.
    /// </summary>
    public enum ItemChoiceType3 { CNPJ, CPF }

    /// <summary>
    /// Address parts are kept as text, so cMun and CEP keep leading zeros that a numeric type would
    /// drop. Any part that is missing from the document is null.
    /// </summary>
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

    /// <summary>
    /// One instance per det element, that is, per item line of the invoice: prod carries the goods
    /// data of the line and imposto carries that line's taxes.
    /// </summary>
    public class TNFeInfNFeDet
    {
        public TNFeInfNFeDetProd prod;
        public TNFeInfNFeDetImposto imposto;
    }

    /// <summary>
    /// Quantities and amounts stay as element text, such as "10.0000" for qCom. The text uses a dot
    /// as its decimal separator, so under pt-BR a plain decimal.Parse reads "10.0000" as 100000;
    /// parsing with CultureInfo.InvariantCulture avoids that.
    /// </summary>
    public class TNFeInfNFeDetProd
    {
        public string cProd;
        public string xProd;
        /// <summary>
        /// CFOP is the only enum in prod. A code that TCfop does not list makes the whole
        /// Deserialize call throw InvalidOperationException, not just leave this field unset.
        /// </summary>
        public TCfop CFOP;
        public string uCom;
        public string qCom;
        public string vUnCom;
        public string vProd;
        /// <summary>
        /// vFrete, vSeg, vDesc and vOutro may be absent and are then null, so any sum over them has
        /// to turn null into zero itself.
        /// </summary>
        public string vFrete;
        public string vSeg;
        public string vDesc;
        public string vOutro;
    }

    /// <summary>
    /// The CFOP codes that the schema admits.
    /// </summary>
    public enum TCfop
    {
        /// <summary>
        /// An enum member's integer is its position, not the code: (int)TCfop.Item1101 is 0 and
        /// (int)TCfop.Item1102 is 1. To get the code, read the XmlEnum name or strip "Item" from
        /// ToString(), so Item5102 gives "5102". Inserting a member shifts the integer of every
        /// member after it.
        /// </summary>
        [XmlEnum("1101")] Item1101, [XmlEnum("1102")] Item1102, [XmlEnum("1111")] Item1111, [XmlEnum("1113")] Item1113,
        [XmlEnum("1116")] Item1116, [XmlEnum("1117")] Item1117, [XmlEnum("1118")] Item1118, [XmlEnum("1120")] Item1120,
        [XmlEnum("1121")] Item1121, [XmlEnum("1122")] Item1122, [XmlEnum("1124")] Item1124, [XmlEnum("1125")] Item1125,
        [XmlEnum("1126")] Item1126, [XmlEnum("1128")] Item1128, [XmlEnum("1151")] Item1151, [XmlEnum("1152")] Item1152,
        [XmlEnum("1153")] Item1153, [XmlEnum("1154")] Item1154, [XmlEnum("1201")] Item1201, [XmlEnum("1202")] Item1202,
        [XmlEnum("1203")] Item1203, [XmlEnum("1204")] Item1204, [XmlEnum("1205")] Item1205, [XmlEnum("1206")] Item1206,
        [XmlEnum("1207")] Item1207, [XmlEnum("1208")] Item1208, [XmlEnum("1209")] Item1209, [XmlEnum("1251")] Item1251,
        [XmlEnum("1252")] Item1252, [XmlEnum("1253")] Item1253, [XmlEnum("1254")] Item1254, [XmlEnum("1255")] Item1255,
        [XmlEnum("1256")] Item1256, [XmlEnum("1257")] Item1257, [XmlEnum("1301")] Item1301, [XmlEnum("1302")] Item1302,
        [XmlEnum("1303")] Item1303, [XmlEnum("1304")] Item1304, [XmlEnum("1305")] Item1305, [XmlEnum("1306")] Item1306,
        [XmlEnum("1351")] Item1351, [XmlEnum("1352")] Item1352, [XmlEnum("1353")] Item1353, [XmlEnum("1354")] Item1354,
        [XmlEnum("1355")] Item1355, [XmlEnum("1356")] Item1356, [XmlEnum("1360")] Item1360, [XmlEnum("1401")] Item1401,
        [XmlEnum("1403")] Item1403, [XmlEnum("1406")] Item1406, [XmlEnum("1407")] Item1407, [XmlEnum("1408")] Item1408,
        [XmlEnum("1409")] Item1409, [XmlEnum("1410")] Item1410, [XmlEnum("1411")] Item1411, [XmlEnum("1414")] Item1414,
        [XmlEnum("1415")] Item1415, [XmlEnum("1451")] Item1451, [XmlEnum("1452")] Item1452, [XmlEnum("1501")] Item1501,
        [XmlEnum("1503")] Item1503, [XmlEnum("1504")] Item1504, [XmlEnum("1505")] Item1505, [XmlEnum("1506")] Item1506,
        [XmlEnum("1551")] Item1551, [XmlEnum("1552")] Item1552, [XmlEnum("1553")] Item1553, [XmlEnum("1554")] Item1554,
        [XmlEnum("1555")] Item1555, [XmlEnum("1556")] Item1556, [XmlEnum("1557")] Item1557, [XmlEnum("1601")] Item1601,
        [XmlEnum("1602")] Item1602, [XmlEnum("1603")] Item1603, [XmlEnum("1604")] Item1604, [XmlEnum("1605")] Item1605,
        [XmlEnum("1651")] Item1651, [XmlEnum("1652")] Item1652, [XmlEnum("1653")] Item1653, [XmlEnum("1658")] Item1658,
        [XmlEnum("1659")] Item1659, [XmlEnum("1660")] Item1660, [XmlEnum("1661")] Item1661, [XmlEnum("1662")] Item1662,
        [XmlEnum("1663")] Item1663, [XmlEnum("1664")] Item1664, [XmlEnum("1901")] Item1901, [XmlEnum("1902")] Item1902,
        [XmlEnum("1903")] Item1903, [XmlEnum("1904")] Item1904, [XmlEnum("1905")] Item1905, [XmlEnum("1906")] Item1906,
        [XmlEnum("1907")] Item1907, [XmlEnum("1908")] Item1908, [XmlEnum("1909")] Item1909, [XmlEnum("1910")] Item1910,
        [XmlEnum("1911")] Item1911, [XmlEnum("1912")] Item1912, [XmlEnum("1913")] Item1913, [XmlEnum("1914")] Item1914,
        [XmlEnum("1915")] Item1915, [XmlEnum("1916")] Item1916, [XmlEnum("1917")] Item1917, [XmlEnum("1918")] Item1918,
        [XmlEnum("1919")] Item1919, [XmlEnum("1920")] Item1920, [XmlEnum("1921")] Item1921, [XmlEnum("1922")] Item1922,
        [XmlEnum("1923")] Item1923, [XmlEnum("1924")] Item1924, [XmlEnum("1925")] Item1925, [XmlEnum("1926")] Item1926,
        [XmlEnum("1931")] Item1931, [XmlEnum("1932")] Item1932, [XmlEnum("1933")] Item1933, [XmlEnum("1934")] Item1934,
        [XmlEnum("1949")] Item1949, [XmlEnum("2101")] Item2101, [XmlEnum("2102")] Item2102, [XmlEnum("2111")] Item2111,
        [XmlEnum("2113")] Item2113, [XmlEnum("2116")] Item2116, [XmlEnum("2117")] Item2117, [XmlEnum("2118")] Item2118,
        [XmlEnum("2120")] Item2120, [XmlEnum("2121")] Item2121, [XmlEnum("2122")] Item2122, [XmlEnum("2124")] Item2124,
        [XmlEnum("2125")] Item2125, [XmlEnum("2126")] Item2126, [XmlEnum("2128")] Item2128, [XmlEnum("2151")] Item2151,
        [XmlEnum("2152")] Item2152, [XmlEnum("2153")] Item2153, [XmlEnum("2154")] Item2154, [XmlEnum("2201")] Item2201,
        [XmlEnum("2202")] Item2202, [XmlEnum("2203")] Item2203, [XmlEnum("2204")] Item2204, [XmlEnum("2205")] Item2205,
        [XmlEnum("2206")] Item2206, [XmlEnum("2207")] Item2207, [XmlEnum("2208")] Item2208, [XmlEnum("2209")] Item2209,
        [XmlEnum("2251")] Item2251, [XmlEnum("2252")] Item2252, [XmlEnum("2253")] Item2253, [XmlEnum("2254")] Item2254,
        [XmlEnum("2255")] Item2255, [XmlEnum("2256")] Item2256, [XmlEnum("2257")] Item2257, [XmlEnum("2301")] Item2301,
        [XmlEnum("2302")] Item2302, [XmlEnum("2303")] Item2303, [XmlEnum("2304")] Item2304, [XmlEnum("2305")] Item2305,
        [XmlEnum("2306")] Item2306, [XmlEnum("2351")] Item2351, [XmlEnum("2352")] Item2352, [XmlEnum("2353")] Item2353,
        [XmlEnum("2354")] Item2354, [XmlEnum("2355")] Item2355, [XmlEnum("2356")] Item2356, [XmlEnum("2401")] Item2401,
        [XmlEnum("2403")] Item2403, [XmlEnum("2406")] Item2406, [XmlEnum("2407")] Item2407, [XmlEnum("2408")] Item2408,
        [XmlEnum("2409")] Item2409, [XmlEnum("2410")] Item2410, [XmlEnum("2411")] Item2411, [XmlEnum("2414")] Item2414,
        [XmlEnum("2415")] Item2415, [XmlEnum("2501")] Item2501, [XmlEnum("2503")] Item2503, [XmlEnum("2504")] Item2504,
        [XmlEnum("2505")] Item2505, [XmlEnum("2506")] Item2506, [XmlEnum("2551")] Item2551, [XmlEnum("2552")] Item2552,
        [XmlEnum("2553")] Item2553, [XmlEnum("2554")] Item2554, [XmlEnum("2555")] Item2555, [XmlEnum("2556")] Item2556,
        [XmlEnum("2557")] Item2557, [XmlEnum("2603")] Item2603, [XmlEnum("2651")] Item2651, [XmlEnum("2652")] Item2652,
        [XmlEnum("2653")] Item2653, [XmlEnum("2658")] Item2658, [XmlEnum("2659")] Item2659, [XmlEnum("2660")] Item2660,
        [XmlEnum("2661")] Item2661, [XmlEnum("2662")] Item2662, [XmlEnum("2663")] Item2663, [XmlEnum("2664")] Item2664,
        [XmlEnum("2901")] Item2901, [XmlEnum("2902")] Item2902, [XmlEnum("2903")] Item2903, [XmlEnum("2904")] Item2904,
        [XmlEnum("2905")] Item2905, [XmlEnum("2906")] Item2906, [XmlEnum("2907")] Item2907, [XmlEnum("2908")] Item2908,
        [XmlEnum("2909")] Item2909, [XmlEnum("2910")] Item2910, [XmlEnum("2911")] Item2911, [XmlEnum("2912")] Item2912,
        [XmlEnum("2913")] Item2913, [XmlEnum("2914")] Item2914, [XmlEnum("2915")] Item2915, [XmlEnum("2916")] Item2916,
        [XmlEnum("2917")] Item2917, [XmlEnum("2918")] Item2918, [XmlEnum("2919")] Item2919, [XmlEnum("2920")] Item2920,
        [XmlEnum("2921")] Item2921, [XmlEnum("2922")] Item2922, [XmlEnum("2923")] Item2923, [XmlEnum("2924")] Item2924,
        [XmlEnum("2925")] Item2925, [XmlEnum("2931")] Item2931, [XmlEnum("2932")] Item2932, [XmlEnum("2933")] Item2933,
        [XmlEnum("2934")] Item2934, [XmlEnum("2949")] Item2949, [XmlEnum("3101")] Item3101, [XmlEnum("3102")] Item3102,
        [XmlEnum("3126")] Item3126, [XmlEnum("3127")] Item3127, [XmlEnum("3128")] Item3128, [XmlEnum("3201")] Item3201,
        [XmlEnum("3202")] Item3202, [XmlEnum("3205")] Item3205, [XmlEnum("3206")] Item3206, [XmlEnum("3207")] Item3207,
        [XmlEnum("3211")] Item3211, [XmlEnum("3251")] Item3251, [XmlEnum("3301")] Item3301, [XmlEnum("3351")] Item3351,
        [XmlEnum("3352")] Item3352, [XmlEnum("3353")] Item3353, [XmlEnum("3354")] Item3354, [XmlEnum("3355")] Item3355,
        [XmlEnum("3356")] Item3356, [XmlEnum("3503")] Item3503, [XmlEnum("3551")] Item3551, [XmlEnum("3553")] Item3553,
        [XmlEnum("3556")] Item3556, [XmlEnum("3651")] Item3651, [XmlEnum("3652")] Item3652, [XmlEnum("3653")] Item3653,
        [XmlEnum("3930")] Item3930, [XmlEnum("3949")] Item3949, [XmlEnum("5101")] Item5101, [XmlEnum("5102")] Item5102,
        [XmlEnum("5103")] Item5103, [XmlEnum("5104")] Item5104, [XmlEnum("5105")] Item5105, [XmlEnum("5106")] Item5106,
        [XmlEnum("5109")] Item5109, [XmlEnum("5110")] Item5110, [XmlEnum("5111")] Item5111, [XmlEnum("5112")] Item5112,
        [XmlEnum("5113")] Item5113, [XmlEnum("5114")] Item5114, [XmlEnum("5115")] Item5115, [XmlEnum("5116")] Item5116,
        [XmlEnum("5117")] Item5117, [XmlEnum("5118")] Item5118, [XmlEnum("5119")] Item5119, [XmlEnum("5120")] Item5120,
        [XmlEnum("5122")] Item5122, [XmlEnum("5123")] Item5123, [XmlEnum("5124")] Item5124, [XmlEnum("5125")] Item5125,
        [XmlEnum("5151")] Item5151, [XmlEnum("5152")] Item5152, [XmlEnum("5153")] Item5153, [XmlEnum("5155")] Item5155,
        [XmlEnum("5156")] Item5156, [XmlEnum("5201")] Item5201, [XmlEnum("5202")] Item5202, [XmlEnum("5205")] Item5205,
        [XmlEnum("5206")] Item5206, [XmlEnum("5207")] Item5207, [XmlEnum("5208")] Item5208, [XmlEnum("5209")] Item5209,
        [XmlEnum("5210")] Item5210, [XmlEnum("5251")] Item5251, [XmlEnum("5252")] Item5252, [XmlEnum("5253")] Item5253,
        [XmlEnum("5254")] Item5254, [XmlEnum("5255")] Item5255, [XmlEnum("5256")] Item5256, [XmlEnum("5257")] Item5257,
        [XmlEnum("5258")] Item5258, [XmlEnum("5401")] Item5401, [XmlEnum("5402")] Item5402, [XmlEnum("5403")] Item5403,
        [XmlEnum("5405")] Item5405, [XmlEnum("5408")] Item5408, [XmlEnum("5409")] Item5409, [XmlEnum("5410")] Item5410,
        [XmlEnum("5411")] Item5411, [XmlEnum("5412")] Item5412, [XmlEnum("5413")] Item5413, [XmlEnum("5414")] Item5414,
        [XmlEnum("5415")] Item5415, [XmlEnum("5451")] Item5451, [XmlEnum("5501")] Item5501, [XmlEnum("5502")] Item5502,
        [XmlEnum("5503")] Item5503, [XmlEnum("5504")] Item5504, [XmlEnum("5505")] Item5505, [XmlEnum("5551")] Item5551,
        [XmlEnum("5552")] Item5552, [XmlEnum("5553")] Item5553, [XmlEnum("5554")] Item5554, [XmlEnum("5555")] Item5555,
        [XmlEnum("5556")] Item5556, [XmlEnum("5557")] Item5557, [XmlEnum("5601")] Item5601, [XmlEnum("5602")] Item5602,
        [XmlEnum("5603")] Item5603, [XmlEnum("5605")] Item5605, [XmlEnum("5606")] Item5606, [XmlEnum("5651")] Item5651,
        [XmlEnum("5652")] Item5652, [XmlEnum("5653")] Item5653, [XmlEnum("5654")] Item5654, [XmlEnum("5655")] Item5655,
        [XmlEnum("5656")] Item5656, [XmlEnum("5657")] Item5657, [XmlEnum("5658")] Item5658, [XmlEnum("5659")] Item5659,
        [XmlEnum("5660")] Item5660, [XmlEnum("5661")] Item5661, [XmlEnum("5662")] Item5662, [XmlEnum("5663")] Item5663,
        [XmlEnum("5664")] Item5664, [XmlEnum("5665")] Item5665, [XmlEnum("5666")] Item5666, [XmlEnum("5667")] Item5667,
        [XmlEnum("5901")] Item5901, [XmlEnum("5902")] Item5902, [XmlEnum("5903")] Item5903, [XmlEnum("5904")] Item5904,
        [XmlEnum("5905")] Item5905, [XmlEnum("5906")] Item5906, [XmlEnum("5907")] Item5907, [XmlEnum("5908")] Item5908,
        [XmlEnum("5909")] Item5909, [XmlEnum("5910")] Item5910, [XmlEnum("5911")] Item5911, [XmlEnum("5912")] Item5912,
        [XmlEnum("5913")] Item5913, [XmlEnum("5914")] Item5914, [XmlEnum("5915")] Item5915, [XmlEnum("5916")] Item5916,
        [XmlEnum("5917")] Item5917, [XmlEnum("5918")] Item5918, [XmlEnum("5919")] Item5919, [XmlEnum("5920")] Item5920,
        [XmlEnum("5921")] Item5921, [XmlEnum("5922")] Item5922, [XmlEnum("5923")] Item5923, [XmlEnum("5924")] Item5924,
        [XmlEnum("5925")] Item5925, [XmlEnum("5926")] Item5926, [XmlEnum("5927")] Item5927, [XmlEnum("5928")] Item5928,
        [XmlEnum("5929")] Item5929, [XmlEnum("5931")] Item5931, [XmlEnum("5932")] Item5932, [XmlEnum("5933")] Item5933,
        [XmlEnum("5934")] Item5934, [XmlEnum("5949")] Item5949, [XmlEnum("6101")] Item6101, [XmlEnum("6102")] Item6102,
        [XmlEnum("6103")] Item6103, [XmlEnum("6104")] Item6104, [XmlEnum("6105")] Item6105, [XmlEnum("6106")] Item6106,
        [XmlEnum("6107")] Item6107, [XmlEnum("6108")] Item6108, [XmlEnum("6109")] Item6109, [XmlEnum("6110")] Item6110,
        [XmlEnum("6111")] Item6111, [XmlEnum("6112")] Item6112, [XmlEnum("6113")] Item6113, [XmlEnum("6114")] Item6114,
        [XmlEnum("6115")] Item6115, [XmlEnum("6116")] Item6116, [XmlEnum("6117")] Item6117, [XmlEnum("6118")] Item6118,
        [XmlEnum("6119")] Item6119, [XmlEnum("6120")] Item6120, [XmlEnum("6122")] Item6122, [XmlEnum("6123")] Item6123,
        [XmlEnum("6124")] Item6124, [XmlEnum("6125")] Item6125, [XmlEnum("6151")] Item6151, [XmlEnum("6152")] Item6152,
        [XmlEnum("6153")] Item6153, [XmlEnum("6155")] Item6155, [XmlEnum("6156")] Item6156, [XmlEnum("6201")] Item6201,
        [XmlEnum("6202")] Item6202, [XmlEnum("6205")] Item6205, [XmlEnum("6206")] Item6206, [XmlEnum("6207")] Item6207,
        [XmlEnum("6208")] Item6208, [XmlEnum("6209")] Item6209, [XmlEnum("6210")] Item6210, [XmlEnum("6251")] Item6251,
        [XmlEnum("6252")] Item6252, [XmlEnum("6253")] Item6253, [XmlEnum("6254")] Item6254, [XmlEnum("6255")] Item6255,
        [XmlEnum("6256")] Item6256, [XmlEnum("6257")] Item6257, [XmlEnum("6258")] Item6258, [XmlEnum("6401")] Item6401,
        [XmlEnum("6402")] Item6402, [XmlEnum("6403")] Item6403, [XmlEnum("6404")] Item6404, [XmlEnum("6408")] Item6408,
        [XmlEnum("6409")] Item6409, [XmlEnum("6410")] Item6410, [XmlEnum("6411")] Item6411, [XmlEnum("6412")] Item6412,
        [XmlEnum("6413")] Item6413, [XmlEnum("6414")] Item6414, [XmlEnum("6415")] Item6415, [XmlEnum("6501")] Item6501,
        [XmlEnum("6502")] Item6502, [XmlEnum("6503")] Item6503, [XmlEnum("6504")] Item6504, [XmlEnum("6505")] Item6505,
        [XmlEnum("6551")] Item6551, [XmlEnum("6552")] Item6552, [XmlEnum("6553")] Item6553, [XmlEnum("6554")] Item6554,
        [XmlEnum("6555")] Item6555, [XmlEnum("6556")] Item6556, [XmlEnum("6557")] Item6557, [XmlEnum("6603")] Item6603,
        [XmlEnum("6651")] Item6651, [XmlEnum("6652")] Item6652, [XmlEnum("6653")] Item6653, [XmlEnum("6654")] Item6654,
        [XmlEnum("6655")] Item6655, [XmlEnum("6656")] Item6656, [XmlEnum("6657")] Item6657, [XmlEnum("6658")] Item6658,
        [XmlEnum("6659")] Item6659, [XmlEnum("6660")] Item6660, [XmlEnum("6661")] Item6661, [XmlEnum("6662")] Item6662,
        [XmlEnum("6663")] Item6663, [XmlEnum("6664")] Item6664, [XmlEnum("6665")] Item6665, [XmlEnum("6666")] Item6666,
        [XmlEnum("6667")] Item6667, [XmlEnum("6901")] Item6901, [XmlEnum("6902")] Item6902, [XmlEnum("6903")] Item6903,
        [XmlEnum("6904")] Item6904, [XmlEnum("6905")] Item6905, [XmlEnum("6906")] Item6906, [XmlEnum("6907")] Item6907,
        [XmlEnum("6908")] Item6908, [XmlEnum("6909")] Item6909, [XmlEnum("6910")] Item6910, [XmlEnum("6911")] Item6911,
        [XmlEnum("6912")] Item6912, [XmlEnum("6913")] Item6913, [XmlEnum("6914")] Item6914, [XmlEnum("6915")] Item6915,
        [XmlEnum("6916")] Item6916, [XmlEnum("6917")] Item6917, [XmlEnum("6918")] Item6918, [XmlEnum("6919")] Item6919,
        [XmlEnum("6920")] Item6920, [XmlEnum("6921")] Item6921, [XmlEnum("6922")] Item6922, [XmlEnum("6923")] Item6923,
        [XmlEnum("6924")] Item6924, [XmlEnum("6925")] Item6925, [XmlEnum("6929")] Item6929, [XmlEnum("6931")] Item6931,
        [XmlEnum("6932")] Item6932, [XmlEnum("6933")] Item6933, [XmlEnum("6934")] Item6934, [XmlEnum("6949")] Item6949,
        [XmlEnum("7101")] Item7101, [XmlEnum("7102")] Item7102, [XmlEnum("7105")] Item7105, [XmlEnum("7106")] Item7106,
        [XmlEnum("7127")] Item7127, [XmlEnum("7201")] Item7201, [XmlEnum("7202")] Item7202, [XmlEnum("7205")] Item7205,
        [XmlEnum("7206")] Item7206, [XmlEnum("7207")] Item7207, [XmlEnum("7210")] Item7210, [XmlEnum("7211")] Item7211,
        [XmlEnum("7251")] Item7251, [XmlEnum("7501")] Item7501, [XmlEnum("7551")] Item7551, [XmlEnum("7553")] Item7553,
        [XmlEnum("7556")] Item7556, [XmlEnum("7651")] Item7651, [XmlEnum("7654")] Item7654, [XmlEnum("7667")] Item7667,
        /// <summary>
        /// Adding a code takes both a new member and its XmlEnum text; the member name alone is not
        /// what the serializer matches.
        /// </summary>
        [XmlEnum("7930")] Item7930, [XmlEnum("7949")] Item7949,
    }

    public class TNFeInfNFeDetImposto
    {
        /// <summary>
        /// ICMS and IPI are declared on the same member, so both land in this one array in document
        /// order. A reader picks entries by type (TNFeInfNFeDetImpostoICMS or
        /// TNFeInfNFeDetImpostoIPI), and a line without an IPI element simply has no IPI entry.
        /// </summary>
        [XmlElement("ICMS", typeof(TNFeInfNFeDetImpostoICMS)), XmlElement("IPI", typeof(TNFeInfNFeDetImpostoIPI))]
        public object[] Items;
        /// <summary>
        /// PIS, PISST, COFINS and COFINSST are plain fields, each null when its element is absent.
        /// </summary>
        public TNFeInfNFeDetImpostoPIS PIS;
        public TNFeInfNFeDetImpostoPISST PISST;
        public TNFeInfNFeDetImpostoCOFINS COFINS;
        public TNFeInfNFeDetImpostoCOFINSST COFINSST;
    }

    /// <summary>
    /// Item holds a single object, and its class tells which ICMS group the line carries. The class
    /// is chosen from the child element's name, so an ICMS00 element yields a
    /// TNFeInfNFeDetImpostoICMSICMS00, and readers switch on the type.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMS
    {
        [XmlElement("ICMS00", typeof(TNFeInfNFeDetImpostoICMSICMS00)), XmlElement("ICMS10", typeof(TNFeInfNFeDetImpostoICMSICMS10)), XmlElement("ICMS20", typeof(TNFeInfNFeDetImpostoICMSICMS20)), XmlElement("ICMS30", typeof(TNFeInfNFeDetImpostoICMSICMS30)), XmlElement("ICMS40", typeof(TNFeInfNFeDetImpostoICMSICMS40)), XmlElement("ICMS51", typeof(TNFeInfNFeDetImpostoICMSICMS51)),
         XmlElement("ICMS60", typeof(TNFeInfNFeDetImpostoICMSICMS60)), XmlElement("ICMS70", typeof(TNFeInfNFeDetImpostoICMSICMS70)), XmlElement("ICMS90", typeof(TNFeInfNFeDetImpostoICMSICMS90)), XmlElement("ICMSPart", typeof(TNFeInfNFeDetImpostoICMSICMSPart)), XmlElement("ICMSST", typeof(TNFeInfNFeDetImpostoICMSICMSST)), XmlElement("ICMSSN101", typeof(TNFeInfNFeDetImpostoICMSICMSSN101)),
         XmlElement("ICMSSN102", typeof(TNFeInfNFeDetImpostoICMSICMSSN102)), XmlElement("ICMSSN201", typeof(TNFeInfNFeDetImpostoICMSICMSSN201)), XmlElement("ICMSSN202", typeof(TNFeInfNFeDetImpostoICMSICMSSN202)), XmlElement("ICMSSN500", typeof(TNFeInfNFeDetImpostoICMSICMSSN500)), XmlElement("ICMSSN900", typeof(TNFeInfNFeDetImpostoICMSICMSSN900))]
        public object Item;
    }

    /// <summary>
    /// Each group class maps only the amounts that are read, kept as text in the same dot-decimal
    /// form as prod's values.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMSICMS00 { public string vICMS; }
    public class TNFeInfNFeDetImpostoICMSICMS10 { public string vICMS; public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMS20 { public string vICMS; }
    /// <summary>
    /// This group maps vICMSST but no vICMS, so a reader that reads vICMS for every group has to
    /// special-case it.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMSICMS30 { public string vICMSST; }
    /// <summary>
    /// An empty class still carries information: an ICMS40 element yields an instance of this type,
    /// so the group is known even though no value is read from it. The same holds for the other
    /// empty group classes.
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
    /// <summary>
    /// The SN201 and SN202 groups map only vICMSST.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMSICMSSN201 { public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSSN202 { public string vICMSST; }
    public class TNFeInfNFeDetImpostoICMSICMSSN500 { }
    /// <summary>
    /// SN900 maps both amounts; either one is null when its element is absent.
    /// </summary>
    public class TNFeInfNFeDetImpostoICMSICMSSN900 { public string vICMS; public string vICMSST; }

    public class TNFeInfNFeDetImpostoIPI
    {
        /// <summary>
        /// Holds one of two classes: IPINT gives an empty marker object, and IPITrib carries vIPI.
        /// </summary>
        [XmlElement("IPINT", typeof(TNFeInfNFeDetImpostoIPIIPINT)), XmlElement("IPITrib", typeof(TNFeInfNFeDetImpostoIPIIPITrib))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoIPIIPINT { }
    /// <summary>
    /// Null when the IPITrib element has no vIPI.
    /// </summary>
    public class TNFeInfNFeDetImpostoIPIIPITrib { public string vIPI; }

    public class TNFeInfNFeDetImpostoPIS
    {
        /// <summary>
        /// Holds one of four group classes picked by element name. PISNT is empty, so for that case
        /// only the type is informative.
        /// </summary>
        [XmlElement("PISAliq", typeof(TNFeInfNFeDetImpostoPISPISAliq)), XmlElement("PISNT", typeof(TNFeInfNFeDetImpostoPISPISNT)), XmlElement("PISOutr", typeof(TNFeInfNFeDetImpostoPISPISOutr)), XmlElement("PISQtde", typeof(TNFeInfNFeDetImpostoPISPISQtde))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoPISPISAliq { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISQtde { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISOutr { public string vPIS; }
    public class TNFeInfNFeDetImpostoPISPISNT { }
    /// <summary>
    /// Not a choice: vPIS sits directly on PISST, whereas under PIS it lies one level down, inside
    /// Item.
    /// </summary>
    public class TNFeInfNFeDetImpostoPISST { public string vPIS; }

    public class TNFeInfNFeDetImpostoCOFINS
    {
        /// <summary>
        /// Same shape as PIS: one of four group classes, and COFINSNT carries no value.
        /// </summary>
        [XmlElement("COFINSAliq", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSAliq)), XmlElement("COFINSNT", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSNT)), XmlElement("COFINSOutr", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSOutr)), XmlElement("COFINSQtde", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSQtde))]
        public object Item;
    }

    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliq { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSQtde { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSOutr { public string vCOFINS; }
    public class TNFeInfNFeDetImpostoCOFINSCOFINSNT { }
    /// <summary>
    /// Like PISST, vCOFINS sits directly on this class.
    /// </summary>
    public class TNFeInfNFeDetImpostoCOFINSST { public string vCOFINS; }

    /// <summary>
    /// Flattened like det, so each vol element becomes one entry. The transp field itself is null
    /// when the document has no transp element.
    /// </summary>
    public class TNFeInfNFeTransp { [XmlElement("vol")] public TNFeInfNFeTranspVol[] vol; }

    public class TNFeInfNFeTranspVol
    {
        /// <summary>
        /// qVol, pesoL and pesoB are text; the weights use the dot decimal form, so they need
        /// invariant-culture parsing.
        /// </summary>
        public string qVol;
        public string esp;
        public string pesoL;
        public string pesoB;
    }

    /// <summary>
    /// Flattened like det, so each dup element under cobr is one entry, in document order.
    /// </summary>
    public class TNFeInfNFeCobr { [XmlElement("dup")] public TNFeInfNFeCobrDup[] dup; }

    public class TNFeInfNFeCobrDup
    {
        public string nDup;
        /// <summary>
        /// dVenc is the document's date text; it is not parsed here.
        /// </summary>
        public string dVenc;
        public string vDup;
    }
}
