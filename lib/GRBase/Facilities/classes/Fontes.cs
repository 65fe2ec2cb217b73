using System.Drawing;

namespace Facilities.classes
{
    /// <summary>
    /// The fonts the grids use, in the screens' Tahoma 8.25.
    /// </summary>
    public static class Fontes
    {
        public static Font Bold { get; } = new Font("Tahoma", 8.25F, FontStyle.Bold);
    }
}
