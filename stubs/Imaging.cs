// Stand-in for Silverlight's bitmaps on the phone (System.Windows.Media.Imaging): real JPEG and PNG pictures,
// decoded with StbImageSharp and encoded with StbImageWriteSharp, held as ARGB pixels as the phone does.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        internal int[] Argb = new int[0];

        public int PixelWidth { get; private protected set; }
        public int PixelHeight { get; private protected set; }

        public void SetSource(Stream streamSource)
        {
            var image = ImageResult.FromStream(streamSource, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            PixelWidth = image.Width;
            PixelHeight = image.Height;
            Argb = new int[image.Width * image.Height];
            for (int i = 0; i < Argb.Length; i++)
            {
                var d = image.Data;
                Argb[i] = d[4 * i + 3] << 24 | d[4 * i] << 16 | d[4 * i + 1] << 8 | d[4 * i + 2];
            }
        }
    }

    public class BitmapImage : BitmapSource
    {
        public Uri UriSource { get; set; }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Argb = new int[pixelWidth * pixelHeight];
        }

        public WriteableBitmap(BitmapSource source) : this(source.PixelWidth, source.PixelHeight)
        {
            source.Argb.CopyTo(Argb, 0);
        }

        public int[] Pixels => Argb;
    }

    public static class Extensions
    {
        // The app saves each bitmap at its own size, so width and height are those of the bitmap.
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            var rgb = new byte[bitmap.Pixels.Length * 3];
            for (int i = 0; i < bitmap.Pixels.Length; i++)
            {
                rgb[3 * i] = (byte)(bitmap.Pixels[i] >> 16);
                rgb[3 * i + 1] = (byte)(bitmap.Pixels[i] >> 8);
                rgb[3 * i + 2] = (byte)bitmap.Pixels[i];
            }
            new ImageWriter().WriteJpg(rgb, bitmap.PixelWidth, bitmap.PixelHeight, StbImageWriteSharp.ColorComponents.RedGreenBlue, targetStream, quality);
        }
    }
}
