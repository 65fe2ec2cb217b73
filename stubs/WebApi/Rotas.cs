using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The routes of the web API; each area of the ERP keeps its routes in a file of its own.
    /// </summary>
    public partial class Rotas
    {
        public Dados Dados { get; }

        public Rotas(Dados dados) { Dados = dados; }

        [Rota("POST", "AdministracaoAPI/Sessoes")]
        public SessaoDTO Entra(Pedido pedido)
        {
            var nome = pedido.Le<string>();
            var usuario = Dados.Usuarios.FirstOrDefault(u => string.Equals(u.Nome, nome, StringComparison.OrdinalIgnoreCase))
                ?? throw new RecusaException("Usuário desconhecido: " + nome);
            var sessao = Guid.NewGuid().ToString("N");
            Dados.Sessoes[sessao] = usuario;
            return new SessaoDTO { SessionId = sessao, NomeDoUsuario = usuario.Nome, Processos = usuario.Processos, Preferencias = usuario.Preferencias };
        }

        [Rota("POST", "AdministracaoAPI/Preferencias")]
        public object SalvaPreferencia(Pedido pedido)
        {
            var preferencia = pedido.Le<KeyValuePair<string, string>>();
            pedido.Usuario.Preferencias[preferencia.Key] = preferencia.Value;
            return null;
        }

        [Rota("GET", "AdministracaoAPI/Empresas")]
        public List<EmpresaDTO> ListaEmpresas(Pedido pedido) => Dados.Empresas;

        [Rota("GET", "FinanceiroAPI/EnderecosDeEmpresa")]
        public List<EnderecoDeEmpresaDTO> ListaEnderecosDeEmpresa(Pedido pedido)
            => Dados.EnderecosDeEmpresas.Where(e => e.IdEmpresa == pedido.Inteiro(0)).ToList();

        [Rota("GET", "FinanceiroAPI/Contabilistas")]
        public List<ContabilistaDTO> ListaContabilistas(Pedido pedido) => Dados.Contabilistas;
    }
}
