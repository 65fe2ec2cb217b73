using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The kind of a sale note: a plain note (billed later, after the delivery is confirmed) or a
    /// note-invoice (nota fiscal fatura, with its own instalments).
    /// </summary>
    public class TipoDeNotaFiscalDeSaidaVO
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeNotaFiscalDeSaidaVO NotaFiscal => new TipoDeNotaFiscalDeSaidaVO { Id = 1, Nome = "Nota fiscal" };
        public static TipoDeNotaFiscalDeSaidaVO NotaFiscalFatura => new TipoDeNotaFiscalDeSaidaVO { Id = 2, Nome = "Nota fiscal fatura" };

        public static List<TipoDeNotaFiscalDeSaidaVO> Tipos() => new List<TipoDeNotaFiscalDeSaidaVO> { NotaFiscal, NotaFiscalFatura };

        public override bool Equals(object obj) => obj is TipoDeNotaFiscalDeSaidaVO outro && outro.Id == Id;
        public override int GetHashCode() => Id;
        public static bool operator ==(TipoDeNotaFiscalDeSaidaVO a, TipoDeNotaFiscalDeSaidaVO b) => Equals(a, null) ? Equals(b, null) : a.Equals(b);
        public static bool operator !=(TipoDeNotaFiscalDeSaidaVO a, TipoDeNotaFiscalDeSaidaVO b) => !(a == b);
        public override string ToString() => Nome;
    }
}
