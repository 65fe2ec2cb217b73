using System.IO;
using System.Net;
using System.Text;
using WebserviceClients.Rest;

namespace GRIbsCbs.CalculadoraIbsCbs
{
    public class CalculadoraIbsCbs
    {
        /// <summary>
        /// The client as the item editor names it (CalculadoraIbsCbs.CalculadoraRestClient).
        /// </summary>
        public class CalculadoraRestClient : GRIbsCbs.CalculadoraIbsCbs.CalculadoraRestClient { }
    }

    /// <summary>
    /// The client of the IBS/CBS calculator (calculadora/...), served at the ERP's address. A
    /// refusal is not thrown: it comes back with IsSucesso false and the error's JSON as Dados.
    /// </summary>
    public class CalculadoraRestClient
    {
        public class Resposta
        {
            public bool IsSucesso { get; set; }
            public string Dados { get; set; }
        }

        public static Resposta Post(string path, string json)
        {
            var request = (HttpWebRequest)WebRequest.Create(RestClient.EnderecoDoServidor.TrimEnd('/') + "/" + path);
            request.Method = "POST";
            request.Headers["Sessao"] = RestClient.Sessao ?? string.Empty;
            request.ContentType = "application/json; charset=utf-8";
            var bytes = Encoding.UTF8.GetBytes(json);
            using (var stream = request.GetRequestStream())
                stream.Write(bytes, 0, bytes.Length);
            try
            {
                using (var response = request.GetResponse())
                    return new Resposta { IsSucesso = true, Dados = le(response) };
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return new Resposta { IsSucesso = false, Dados = le(ex.Response) };
            }
        }

        static string le(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
