// Stand-in for the ERP's web API, a server that can't be had here: an HttpListener on the address
// given as the first argument (e.g. http://127.0.0.1:5080/), answering the routes that the
// client calls, with its records kept in memory from dados.json.
using System;
using System.IO;

namespace WebApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var endereco = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var dados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados.json");
            using (var servidor = new Servidor(endereco, dados))
            {
                servidor.Inicia();
                Console.WriteLine("WebApi: " + endereco);
                servidor.Atende();
            }
        }
    }
}
