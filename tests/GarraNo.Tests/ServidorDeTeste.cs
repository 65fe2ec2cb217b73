using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Domain.selectable;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using WebApi;
using WebserviceClients.Rest;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// Starts the stand-in server on a free loopback port, fresh from dados.json, points the
    /// client's setting at it and signs in the user given; the test runs in pt-BR, as the program
    /// does (Program.Main).
    /// </summary>
    public class ServidorDeTeste : IDisposable
    {
        readonly Servidor servidor;
        readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;

        public ServidorDeTeste(string usuario = "admin")
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var porta = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var endereco = "http://127.0.0.1:" + porta + "/";
            servidor = new Servidor(endereco, Path.Combine(Path.GetDirectoryName(typeof(ServidorDeTeste).Assembly.Location), "dados.json"));
            servidor.Inicia();
            new Thread(servidor.Atende) { IsBackground = true }.Start();
            RestClient.EnderecoDoServidor = endereco;
            Login.Entra(usuario);
            // The local caches hold the previous server's records.
            foreach (var lista in typeof(CacheLocal).GetProperties().Where(p => p.CanWrite))
                lista.SetValue(null, null);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = cultura;
            servidor.Dispose();
        }
    }

    /// <summary>
    /// A view that records what the view model shows and answers its questions as told.
    /// </summary>
    public partial class ViewDeTeste : IView
    {
        public string Mensagem;
        public bool? Fechada;
        public bool Confirmacao = true;
        public Func<ExtendedSelectableList, SelectableItem> Escolha = l => l.Count > 0 ? l[0] : null;

        public void showMessage(Exception ex) => Mensagem = ex.Message;
        public void showMessage(string mensagem) => Mensagem = mensagem;
        public void showInfo(string mensagem) => Mensagem = mensagem;
        public void showWaitCursor() { }
        public void showDefaultCursor() { }
        public bool Confirma(string pergunta) => Confirmacao;
        public void Fecha(bool confirmado) => Fechada = confirmado;
        public SelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens) => Escolha(itens);
        public SelectableItem SelecionaItem(string titulo, string mensagem, ExtendedSelectableList itens, bool exibeId = true, bool ordena = true) => Escolha(itens);
    }

    [CollectionDefinition("Servidor", DisableParallelization = true)]
    public class ColecaoDoServidor { }
}
