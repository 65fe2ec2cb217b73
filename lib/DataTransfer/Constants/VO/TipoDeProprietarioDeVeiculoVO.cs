using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>
    /// The MDF-e's kinds of owner of a vehicle that is not the issuer's (tpProp).
    /// </summary>
    public class TipoDeProprietarioDeVeiculoVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static List<TipoDeProprietarioDeVeiculoVO> Tipos() => new List<TipoDeProprietarioDeVeiculoVO>
        {
            new TipoDeProprietarioDeVeiculoVO { Codigo = "0", Nome = "TAC - Agregado" },
            new TipoDeProprietarioDeVeiculoVO { Codigo = "1", Nome = "TAC - Independente" },
            new TipoDeProprietarioDeVeiculoVO { Codigo = "2", Nome = "Outros" },
        };

        public static TipoDeProprietarioDeVeiculoVO Tipo(string codigo) => Tipos().FirstOrDefault(t => t.Codigo == codigo);
    }
}
