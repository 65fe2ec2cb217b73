namespace Presentation.Infra.Context
{
    /// <summary>
    /// What the program tells about itself to the screens and exports.
    /// </summary>
    public static class Context
    {
        public static string NomeDoAplicativo { get; set; } = "GarraNo";
        public static string CurrentVersion => typeof(Context).Assembly.GetName().Version.ToString();
    }
}
