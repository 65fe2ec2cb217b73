/*
 * Holds the fixed texts for grain sale contracts: the two contract types, the contract situations
 * and the weight and classification criteria.
 */
using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        public static class TipoDeContratoDeVendaDeGraos
        {
            public const string PrecoAFixar = "PREÇO A FIXAR";
            public const string PrecoFixo = "PREÇO FIXO";
        }

        /// <summary>
        /// Each read returns a new list with these four names in this order.
        /// </summary>
        public static class SituacoesDeContratosDeVendaDeGraos { public static List<string> Situacoes => new List<string> { "Aguardando", "Em andamento", "Concluído", "Cancelado" }; }
        public static class CriteriosDePesoEClassificacaoDeContratos { public static List<string> Criterios => new List<string> { "ORIGEM", "DESTINO" }; }
    }
}
