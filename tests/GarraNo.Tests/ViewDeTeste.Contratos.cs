using System;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        /// <summary>
        /// The answer to a weekend due date: the date to keep, or null to cancel.
        /// </summary>
        public Func<DateTime, DateTime?> AjusteDeVencimento = d => d;

        public DateTime? AjustaDataDeVencimento(DateTime data) => AjusteDeVencimento(data);
        public void ConsultaDocumentosVinculados(string titulo, string origem, int idOrigem) { }
    }
}
