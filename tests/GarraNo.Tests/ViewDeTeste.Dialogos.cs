using System;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        /// <summary>
        /// The date the user types in the date prompt; null cancels it. The log dialog records
        /// the table and record it was asked for.
        /// </summary>
        public DateTime? Data;
        public string Historico;

        public DateTime? EditaDataAnulavel(string titulo, DateTime? data) => Data;
        public void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo) => Historico = tabela + " " + id;
    }
}
