using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Facilities.classes
{
    /// <summary>
    /// Writes the files made for the user (exports, PDFs) to the folder of the setting
    /// PastaDeArquivos, and opens them with the system's default program when there is one.
    /// </summary>
    public static class FileWriter
    {
        public static string Pasta => string.IsNullOrEmpty(ConfigurationManager.AppSettings["PastaDeArquivos"]) ? Path.Combine(Path.GetTempPath(), "GarraNo") : ConfigurationManager.AppSettings["PastaDeArquivos"];

        public static string Write(byte[] conteudo, string pasta = null, string nome = null) => Write(new MemoryStream(conteudo), pasta, nome);

        public static string Write(MemoryStream conteudo) => Write(conteudo, null, null);

        /// <summary>
        /// The file of the name given, in the folder of the setting.
        /// </summary>
        public static string Write(MemoryStream conteudo, string nome) => Write(conteudo, null, nome);

        public static string Write(MemoryStream conteudo, string pasta, string nome)
        {
            pasta = pasta ?? Pasta;
            Directory.CreateDirectory(pasta);
            var caminho = Path.Combine(pasta, nome ?? DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".pdf");
            File.WriteAllBytes(caminho, conteudo.ToArray());
            return caminho;
        }

        public static void Abre(string caminho)
        {
            try
            {
                if (ConfigurationManager.AppSettings["AbreArquivos"] != "false")
                    Process.Start(new ProcessStartInfo(caminho) { UseShellExecute = true });
            }
            catch (Exception)
            {
                // No program opens this kind of file here: the file stays in the folder.
            }
        }
    }
}
