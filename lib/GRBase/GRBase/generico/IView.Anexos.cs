namespace GRBase.generico
{
    public partial interface IView
    {
        /// <summary>
        /// Lists the files attached to a document and opens the one chosen.
        /// </summary>
        void ConsultaDocumentosVinculados(string titulo, string origem, int idOrigem);
    }
}
