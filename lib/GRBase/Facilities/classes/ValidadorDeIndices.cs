using System;
using System.Collections.Generic;
using System.Linq;

namespace Facilities.classes
{
    /// <summary>
    /// Checks the rows chosen on a list before an operation: at least one, and none past the last
    /// valid index (the totals row, when there is one, stands after it).
    /// </summary>
    public static class ValidadorDeIndices
    {
        public static void Valida(IEnumerable<int> indices, int lastIndex, bool freeIndexAtTheEnd = false)
        {
            var lista = indices?.ToList() ?? new List<int>();
            if (lista.Count == 0 || lista.Any(i => i < 0 || i > lastIndex))
                throw new Exception(lista.Count > 1 ? "Selecione somente registros válidos." : "Selecione um registro válido.");
        }
    }
}
