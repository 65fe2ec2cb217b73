namespace Constants
{
    /// <summary>
    /// The process codes of the manifests' actions (Login.PodeAcessar).
    /// </summary>
    public static class PermissoesDeAcesso
    {
        public const int IncluiMDFe = 1064;
        public const int AlteraMDFe = 1065;
        public const int ExcluiMDFe = 1066;
        public const int TransmiteMDFe = 1067;
        public const int CancelaMDFe = 1068;
        public const int EncerraMDFe = 1069;
    }
}
