using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class TabelaDeClassificacaoDeGraosDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Variaveis { get; set; }
        public class Variavel
        {
            public string Nome { get; set; }
            public int Id { get; set; }
        }
    }
}
