namespace Presentation.Infra.Context
{
    /// <summary>
    /// What the program tells about itself to the screens and exports.
    /// </summary>
    public static class Context
    {
        public static string NomeDoAplicativo { get; set; } = "GarraNo";

        /// <summary>
        /// The folder of the NF-e files that the NF-e library writes (sent and received XML).
        /// </summary>
        public static string CaminhoArquivosNFe => System.IO.Path.Combine(Facilities.classes.FileWriter.Pasta, "NFe");
        public static string CurrentVersion => typeof(Context).Assembly.GetName().Version.ToString();
    }
}
