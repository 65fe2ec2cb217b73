using System.Linq;
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeEntradaDTO
    {
        public List<Nota> Notas { get; set; } = new List<Nota>();
        public List<Pessoa> Fornecedores { get; set; } = new List<Pessoa>();

        /// <summary>
        /// Suppliers come once each; this gives their names to the notes.
        /// </summary>
        public void Denormaliza()
        {
            foreach (var nota in Notas)
                nota.NomeDoFornecedor = Fornecedores.FirstOrDefault(f => f.Id == nota.IdFornecedor)?.Nome ?? nota.NomeDoFornecedor;
        }

        public class Pessoa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
        public class Nota
        {
            public decimal ValorLiquido { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public int Id { get; set; }
        }
    }
}
