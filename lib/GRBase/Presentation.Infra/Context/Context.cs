namespace Presentation.Infra.Context
{
    /// <summary>
    /// What the program tells about itself to the screens and exports.
    /// </summary>
    public static class Context
    {
        public static string NomeDoAplicativo { get; set; } = "GarraNo";
        public static string CurrentVersion => typeof(Context).Assembly.GetName().Version.ToString();

        /// <summary>
        /// Where the NF-e library keeps the files it receives (the correction letters under
        /// XmlDestinatario): NFe in the folder of the files made for the user.
        /// </summary>
        public static string CaminhoArquivosNFe => System.IO.Path.Combine(Facilities.classes.FileWriter.Pasta, "NFe");
    }
}
