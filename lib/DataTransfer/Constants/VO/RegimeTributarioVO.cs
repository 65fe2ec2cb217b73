namespace Constants.VO
{
    /// <summary>
    /// The issuer's tax regime (CRT of the NF-e): 1 Simples Nacional, 2 Simples Nacional with the
    /// gross revenue over the limit, 3 normal regime.
    /// </summary>
    public class RegimeTributarioVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static RegimeTributarioVO NaoDefinido => new RegimeTributarioVO { Codigo = null, Nome = "Não definido" };
        public static RegimeTributarioVO SimplesNacional => new RegimeTributarioVO { Codigo = "1", Nome = "Simples Nacional" };
        public static RegimeTributarioVO SimplesNacionalComExcecao => new RegimeTributarioVO { Codigo = "2", Nome = "Simples Nacional - excesso de sublimite de receita bruta" };
        public static RegimeTributarioVO RegimeNormal => new RegimeTributarioVO { Codigo = "3", Nome = "Regime normal" };
    }
}
