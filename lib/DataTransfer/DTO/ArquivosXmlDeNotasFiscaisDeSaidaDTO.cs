using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The authorised XML files of the notes asked for.
    /// </summary>
    public class ArquivosXmlDeNotasFiscaisDeSaidaDTO
    {
        public List<Nota> Notas { get; set; } = new List<Nota>();

        public class Nota
        {
            public int? IdNota { get; set; }
            public int Id { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string ArquivoXml { get; set; }
        }
    }
}
