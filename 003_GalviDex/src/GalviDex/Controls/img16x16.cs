using System.Drawing;

namespace GalviDex.Controls
{
    /// <summary>
    /// The 16x16 button images. Their pictures are not in the repository: each is a blank
    /// placeholder of that size.
    /// </summary>
    public static class img16x16
    {
        public static Image btnExport
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
