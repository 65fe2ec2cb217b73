/*
 * Carries a stock item: code, name, NCM and GTIN, its group, type and unit, lot and requisition
 * flags, and fuel data.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A stock item; a grain has the crop (culture) it comes from.
    /// </summary>
    public class ItemDeEstoqueDTO
    {
        /// <summary>
        /// There are two unit ids: the nullable IdUnidadeDeMedida, and IdUnidade, which comes with
        /// the Unidade object.
        /// </summary>
        public int? IdUnidadeDeMedida { get; set; }
        public bool IsIncideIS { get; set; }
        public InfoCombustivelDTO InfoCombustivel { get; set; }
        public bool ControlarEstoquePorLote { get; set; }
        public GrupoDTO Grupo { get; set; }
        public string OrigemMercadoria { get; set; }
        /// <summary>
        /// The type appears both as the Tipo value object and as IdTipo, and nothing here keeps the
        /// two in step.
        /// </summary>
        public Constants.VO.TipoDeEstoqueVO Tipo { get; set; }
        public string Codigo { get; set; }
        public bool ExigeRequisicao { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string CodigoNcm { get; set; }
        public string Gtin { get; set; }
        public int IdGrupo { get; set; }
        public int? IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        public bool Ativo { get; set; }
        public int IdTipo { get; set; }
        public int IdUnidade { get; set; }
        public UnidadeDeMedidaDTO Unidade { get; set; }

        /// <summary>
        /// Holds only the group's ledger account; the group's own id is the item's IdGrupo.
        /// </summary>
        public class GrupoDTO
        {
            public int? IdContaContabil { get; set; }
        }

        public class InfoCombustivelDTO
        {
            public string NomeAnp { get; set; }
            public string CodigoAnp { get; set; }
            public decimal AliquotaIcmsAdRem { get; set; }
        }
    }
}
