/*
 * Offers the yes/no pair as a new list on each read.
 */
using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        public static class SimNao { public static List<string> Opcoes => new List<string> { "Sim", "Não" }; }
    }
}
