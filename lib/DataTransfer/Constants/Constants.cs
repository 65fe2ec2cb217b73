/*
 * Gathers small option lists for the NF-e, MDF-e and CT-e environments and modes, the NF-e
 * processing mode and the EFD profile. Each property builds a new List<string> on every read, so a
 * caller that edits its copy leaves the next caller's list untouched.
 */
using System.Collections.Generic;

namespace Constants
{
    /// <summary>
    /// The fixed lists of options that the screens offer.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// The NF-e, MDF-e and CT-e environment lists hold the same two values in the same order,
        /// but each lives in its own class.
        /// </summary>
        public static class AmbientesNFe { public static List<string> Ambientes => new List<string> { "Produção", "Homologação" }; }
        public static class AmbientesMDFe { public static List<string> Ambientes => new List<string> { "Produção", "Homologação" }; }
        public static class AmbientesCTe { public static List<string> Ambientes => new List<string> { "Produção", "Homologação" }; }
        public static class ModosNFe { public static List<string> Modos => new List<string> { "Normal", "Contingência" }; }
        public static class ModosCTe { public static List<string> Modos => new List<string> { "Normal", "Contingência" }; }
        /// <summary>
        /// Three options, the last for when neither asynchronous nor synchronous processing
        /// applies.
        /// </summary>
        public static class ModosDeProcessamentoNFe { public static List<string> Modos => new List<string> { "Assíncrono", "Síncrono", "Não se aplica" }; }
        /// <summary>
        /// Profile letters as plain strings, "A" to "C".
        /// </summary>
        public static class PerfisEFD { public static List<string> Perfis => new List<string> { "A", "B", "C" }; }
    }
}
