// Stands in for WTComp, LanriNor's native/COM converter of stored pictures (metafiles, bitmaps,
// DXF). Only the bitmap path that NCObjectTypeBase.LoadOTIcons uses is here: load the stored
// image bytes, scale them to a given size and hand them back as PNG, done with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace GalviDex.Base
{
    public class WTComp
    {
        private byte[] data;

        /// <summary>
        /// Makes the converter read the data as bitmaps (BMP, PNG, GIF, JPEG, ICO), the only kind
        /// this stand-in reads.
        /// </summary>
        public void setConfigForBitmaps()
        {
        }

        /// <summary>
        /// The stored picture to convert; null or empty for none.
        /// </summary>
        public void set_bin_data(byte[] binData)
        {
            data = binData;
        }

        /// <summary>
        /// The picture scaled to w x h as PNG bytes; without a picture a transparent w x h image.
        /// PNG is lossless, so quality changes nothing.
        /// </summary>
        public byte[] get_png(int w, int h, int quality)
        {
            using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            using (MemoryStream png = new MemoryStream())
            {
                if (data != null && data.Length > 0)
                    using (MemoryStream src = new MemoryStream(data))
                    using (Image img = Image.FromStream(src))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(img, 0, 0, w, h);
                    }
                bmp.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }
    }
}
