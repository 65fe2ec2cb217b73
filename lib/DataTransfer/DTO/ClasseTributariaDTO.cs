namespace DataTransfer.DTO
{
    /// <summary>
    /// A tax class (cClassTrib) of IBS/CBS under one tax situation, with the documents it serves
    /// and whether it allows the regular-taxation pair.
    /// </summary>
    public class ClasseTributariaDTO
    {
        public int Id { get; set; }
        public int IdCST { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public bool IsgCredPresOper { get; set; }
        public bool IsgMonoReten { get; set; }
        public bool IsgMonoRet { get; set; }
        public bool IsgMonoDif { get; set; }
        public bool IsgMonoPadrao { get; set; }
        public bool IsNFe { get; set; }
        public bool IsNFSe { get; set; }
        public bool IsgTribRegular { get; set; }
    }
}
