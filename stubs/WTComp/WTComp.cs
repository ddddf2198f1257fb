// Stands in for WTComp, LanriNor's native/COM converter of stored pictures (metafiles, bitmaps,
// DXF). The bitmap path that NCObjectTypeBase.LoadOTIcons and the mask picker use is real: load
// the stored image bytes, scale them to a given size and hand them back as PNG, done with
// System.Drawing. LanriNor's own metafile format, which PartPic exports to DXF, is not readable
// here: write_dxf writes the frame of the view's geometry (its origin, width and height) as a
// plain DXF drawing.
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

        private IMetafileGeometry view;

        /// <summary>
        /// Makes the converter read the data as the given view of a part picture, placed by the
        /// geometry.
        /// </summary>
        public void set_config_by_view(WTCompViewType viewType, IMetafileGeometry geometry)
        {
            view = geometry;
        }

        /// <summary>
        /// Writes the picture as DXF to dxfFile; configFile is the converter's XML configuration
        /// (layers, colours), of which this stand-in uses nothing.
        /// </summary>
        public void write_dxf(string dxfFile, string configFile, IMetafileGeometry geometry)
        {
            IMetafileGeometry g = geometry ?? view;
            float[][] corners = {
                new[] { g.OriginX, g.OriginY }, new[] { g.OriginX + g.Width, g.OriginY },
                new[] { g.OriginX + g.Width, g.OriginY + g.Height }, new[] { g.OriginX, g.OriginY + g.Height } };
            using (StreamWriter dxf = new StreamWriter(dxfFile))
            {
                dxf.WriteLine("0\nSECTION\n2\nENTITIES");
                for (int i = 0; i < 4; i++)
                    dxf.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "0\nLINE\n8\n0\n10\n{0}\n20\n{1}\n11\n{2}\n21\n{3}",
                        corners[i][0], corners[i][1], corners[(i + 1) % 4][0], corners[(i + 1) % 4][1]));
                dxf.WriteLine("0\nENDSEC\n0\nEOF");
            }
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

    /// <summary>
    /// The views of a part picture the converter writes.
    /// </summary>
    public enum WTCompViewType
    {
        DXF1,
        DXF2,
        PartShape
    }

    /// <summary>
    /// Where a view lies in the drawing: origin, width and height.
    /// </summary>
    public interface IMetafileGeometry
    {
        float OriginX { get; set; }
        float OriginY { get; set; }
        float Width { get; set; }
        float Height { get; set; }
    }
}
