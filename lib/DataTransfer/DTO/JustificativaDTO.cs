using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A justification asked of the user: the question, the rules of its text and the text typed.
    /// </summary>
    public class JustificativaDTO
    {
        public string Titulo { get; set; }
        public string Texto { get; set; }
        public int ComprimentoMinimo { get; set; }
        public int ComprimentoMaximo { get; set; }
        public bool IsTextoObrigatorio { get; set; }
        public bool IsAceitarReturn { get; set; }
        public bool IsValidarAsciiReceitaFederal { get; set; }

        /// <summary>
        /// The fault of the text against the rules, or null when it passes.
        /// </summary>
        public string Valida()
        {
            var texto = Texto?.Trim() ?? string.Empty;
            if (IsTextoObrigatorio && texto.Length == 0)
                return "Informe a justificativa!";
            if (texto.Length > 0 && texto.Length < ComprimentoMinimo)
                return $"A justificativa deve ter no mínimo {ComprimentoMinimo} caracteres!";
            if (ComprimentoMaximo > 0 && texto.Length > ComprimentoMaximo)
                return $"A justificativa deve ter no máximo {ComprimentoMaximo} caracteres!";
            if (IsValidarAsciiReceitaFederal && texto.Length > 0 && texto.Replace("\r", " ").Replace("\n", " ").Any(c => c < ' ' || c > '~'))
                return "A justificativa contém caracteres não aceitos pela Receita Federal!";
            return null;
        }
    }
}
