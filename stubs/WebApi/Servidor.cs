using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace WebApi
{
    /// <summary>
    /// Marks a method of Rotas as the handler of a method and path; the segments after the path
    /// are the call's arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RotaAttribute : Attribute
    {
        public string Metodo { get; }
        public string Caminho { get; }
        public RotaAttribute(string metodo, string caminho) { Metodo = metodo; Caminho = caminho; }
    }

    /// <summary>
    /// A refusal with its reason, answered as 400.
    /// </summary>
    public class RecusaException : Exception
    {
        public RecusaException(string motivo) : base(motivo) { }
    }

    public class Pedido
    {
        public string[] Argumentos { get; set; }
        public string Corpo { get; set; }
        public Usuario Usuario { get; set; }

        public T Le<T>() => JsonConvert.DeserializeObject<T>(Corpo);
        public int Inteiro(int indice) => int.Parse(Argumentos[indice]);
    }

    /// <summary>
    /// Serves the routes of Rotas on an HttpListener, one request at a time.
    /// </summary>
    public class Servidor : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Rotas rotas;
        readonly List<(RotaAttribute rota, MethodInfo metodo)> tabela;

        public Servidor(string endereco, string arquivoDeDados)
        {
            listener.Prefixes.Add(endereco.EndsWith("/") ? endereco : endereco + "/");
            // dados.json holds the first records; each dados.*.json beside it adds the records of
            // one area of the ERP.
            var dados = JsonConvert.DeserializeObject<Dados>(File.ReadAllText(arquivoDeDados));
            foreach (var arquivo in Directory.GetFiles(Path.GetDirectoryName(arquivoDeDados), "dados.*.json").OrderBy(a => a))
                JsonConvert.PopulateObject(File.ReadAllText(arquivo), dados);
            rotas = new Rotas(dados);
            tabela = typeof(Rotas).GetMethods()
                .SelectMany(m => m.GetCustomAttributes<RotaAttribute>().Select(r => (r, m)))
                .OrderByDescending(t => t.r.Caminho.Length).ToList();
        }

        public void Inicia() => listener.Start();

        public void Atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Responde(contexto);
            }
        }

        void Responde(HttpListenerContext contexto)
        {
            int codigo = 200;
            string resposta;
            try
            {
                resposta = JsonConvert.SerializeObject(Executa(contexto.Request));
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                (codigo, resposta) = falha(ex.InnerException);
            }
            catch (Exception ex)
            {
                (codigo, resposta) = falha(ex);
            }
            var bytes = Encoding.UTF8.GetBytes(resposta);
            contexto.Response.StatusCode = codigo;
            contexto.Response.ContentType = "application/json; charset=utf-8";
            contexto.Response.ContentLength64 = bytes.Length;
            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            contexto.Response.Close();
        }

        static (int, string) falha(Exception ex) => (ex is RecusaException ? 400 : 500, ex.Message);

        object Executa(HttpListenerRequest request)
        {
            // Split before unescaping, so that an argument holding a slash (a date) stays one segment.
            var caminho = request.RawUrl.Split('?')[0].Trim('/');
            string corpo;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                corpo = reader.ReadToEnd();
            foreach (var (rota, metodo) in tabela)
            {
                if (rota.Metodo != request.HttpMethod)
                    continue;
                if (caminho != rota.Caminho && !caminho.StartsWith(rota.Caminho + "/"))
                    continue;
                var resto = caminho.Substring(rota.Caminho.Length).Trim('/');
                var pedido = new Pedido
                {
                    Argumentos = resto.Length == 0 ? new string[0] : resto.Split('/').Select(Uri.UnescapeDataString).ToArray(),
                    Corpo = corpo,
                    Usuario = rotas.Dados.Sessoes.TryGetValue(request.Headers["Sessao"] ?? string.Empty, out var usuario) ? usuario : null
                };
                if (pedido.Usuario == null && metodo.Name != nameof(Rotas.Entra))
                    throw new RecusaException("Sessão inválida.");
                return metodo.Invoke(rotas, new object[] { pedido });
            }
            throw new RecusaException("Rota desconhecida: " + request.HttpMethod + " " + caminho);
        }

        public void Dispose() => listener.Close();
    }
}
