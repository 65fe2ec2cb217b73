using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The herd movements and their links to sale notes.
    /// </summary>
    public partial class Rotas
    {
        static MovimentosDeRebanhoDTO.Movimento resumo(Dados.MovimentoDeRebanho m)
            => new MovimentosDeRebanhoDTO.Movimento { Id = m.Id, IdMovimento = m.Id, Data = m.Data, Descricao = $"{m.NumeroDocumento} - {m.Descricao}" };

        [Rota("GET", "PecuariaAPI/MovimentosDeRebanho/DaNotaDeSaida")]
        public List<MovimentosDeRebanhoDTO.Movimento> MovimentosDeRebanhoDaNotaDeSaida(Pedido pedido)
            => Dados.MovimentosDeRebanho.Where(m => m.IdNotaDeSaida == pedido.Inteiro(0)).OrderBy(m => m.Data).Select(resumo).ToList();

        /// <summary>
        /// The movements of the nature given, dated within the period, not linked to a note.
        /// </summary>
        [Rota("GET", "PecuariaAPI/MovimentosDeRebanho/SemNota")]
        public List<MovimentosDeRebanhoDTO.Movimento> MovimentosDeRebanhoSemNota(Pedido pedido)
        {
            DateTime inicio = DateTime.ParseExact(pedido.Argumentos[1], "yyyy-MM-dd", CultureInfo.InvariantCulture), fim = DateTime.ParseExact(pedido.Argumentos[2], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            return Dados.MovimentosDeRebanho.Where(m => m.Natureza == pedido.Argumentos[0] && m.IdNotaDeSaida == null && m.Data.Date >= inicio && m.Data.Date <= fim)
                .OrderBy(m => m.Data).Select(resumo).ToList();
        }

        [Rota("GET", "PecuariaAPI/MovimentosDeRebanho/Movimento")]
        public MovimentoDeRebanhoDTO MovimentoDeRebanho(Pedido pedido)
        {
            var m = Dados.Consulta(Dados.MovimentosDeRebanho, x => x.Id == pedido.Inteiro(0));
            return new MovimentoDeRebanhoDTO { Id = m.Id, IdNotaFiscalDeSaida = m.IdNotaDeSaida, NumeroDocumento = m.NumeroDocumento, UnidadeDoPreco = m.UnidadeDoPreco, Itens = new List<MovimentoDeRebanhoDTO.Item>() };
        }

        /// <summary>
        /// Stores a movement's document number and price unit. A new one is made from a sale note:
        /// the note's outbound movement, dated on its exit date and linked to it.
        /// </summary>
        [Rota("POST", "PecuariaAPI/MovimentosDeRebanho/Salva")]
        public IdentificadorDTO SalvaMovimentoDeRebanho(Pedido pedido)
        {
            var movimento = pedido.Le<MovimentoDeRebanhoDTO>();
            var m = movimento.Id == 0 ? null : Dados.Consulta(Dados.MovimentosDeRebanho, x => x.Id == movimento.Id);
            if (m == null)
            {
                var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == movimento.IdNotaFiscalDeSaida);
                m = new Dados.MovimentoDeRebanho { Id = Dados.ProximoId(Dados.MovimentosDeRebanho, x => x.Id), Data = nota.DataDeSaida, Natureza = "Saída", Descricao = $"Venda a {nota.NomeDoCliente}", IdNotaDeSaida = nota.Id };
                Dados.MovimentosDeRebanho.Add(m);
            }
            m.NumeroDocumento = movimento.NumeroDocumento;
            m.UnidadeDoPreco = movimento.UnidadeDoPreco;
            return new IdentificadorDTO { Id = m.Id };
        }

        /// <summary>
        /// Links a movement to a sale note; one already linked, or not an outbound movement, is refused.
        /// </summary>
        [Rota("POST", "PecuariaAPI/MovimentosDeRebanho/Vincula")]
        public object VinculaMovimentoDeRebanho(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            var movimento = Dados.Consulta(Dados.MovimentosDeRebanho, m => m.Id == ids[0]);
            Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == ids[1]);
            if (movimento.Natureza != "Saída")
                throw new RecusaException("Somente movimentos de saída podem ser vinculados a notas de saída!");
            if (movimento.IdNotaDeSaida != null)
                throw new RecusaException("O movimento já está vinculado a uma nota!");
            movimento.IdNotaDeSaida = ids[1];
            return null;
        }

        [Rota("POST", "PecuariaAPI/MovimentosDeRebanho/Desvincula")]
        public object DesvinculaMovimentoDeRebanho(Pedido pedido)
        {
            var id = pedido.Le<int>();
            Dados.Consulta(Dados.MovimentosDeRebanho, m => m.Id == id).IdNotaDeSaida = null;
            return null;
        }
    }
}
