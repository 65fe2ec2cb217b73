using System.Drawing;

namespace Presentation.Infra.Images
{
    /// <summary>
    /// A blank image for the image cells that have nothing to show.
    /// </summary>
    public static class TransparentBitmap
    {
        public static Bitmap Bitmap { get; } = new Bitmap(1, 1);
    }
}
