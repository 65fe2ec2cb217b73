using System;

namespace GRBase.generico
{
    public partial interface IView
    {
        /// <summary>
        /// Asks for a date that may be left empty; answers null when cancelled or left empty.
        /// </summary>
        DateTime? EditaDataAnulavel(string titulo, DateTime? data);

        /// <summary>
        /// Shows who included, altered or deleted the record, and when.
        /// </summary>
        void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo);
    }
}
