using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace WebserviceClients.Rest
{
    /// <summary>
    /// The client of the ERP's web API: GET with the arguments as path segments, POST with the body
    /// as JSON, answers read as JSON. The server's address is the setting EnderecoDoServidor.
    /// </summary>
    public class RestClient
    {
        protected RestClient() { }

        public static string EnderecoDoServidor { get; set; } = ConfigurationManager.AppSettings["EnderecoDoServidor"];

        /// <summary>
        /// The session sent with every call; set by the sign-in.
        /// </summary>
        public static string Sessao { get; set; }

        public static T Get<T>(string path, params object[] args)
        {
            var segmentos = args.Select(a => Uri.EscapeDataString(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty));
            var caminho = string.Join("/", new[] { path }.Concat(segmentos));
            return JsonConvert.DeserializeObject<T>(envia("GET", caminho, null));
        }

        public static void Post(string path, object body) => envia("POST", path, body);

        public static T Post<T>(string path, object body) => JsonConvert.DeserializeObject<T>(envia("POST", path, body));

        static string envia(string metodo, string caminho, object body)
        {
            var request = (HttpWebRequest)WebRequest.Create(EnderecoDoServidor.TrimEnd('/') + "/" + caminho);
            request.Method = metodo;
            request.Headers["Sessao"] = Sessao ?? string.Empty;
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // The server answers a refused request with the reason as the body.
                using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    throw new Exception(reader.ReadToEnd());
            }
        }
    }
}
