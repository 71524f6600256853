/*
 * Turns a phone bitmap into the grey bytes that ZXing reads: the constructor computes one byte per
 * pixel once, then getRow copies out one row and Matrix hands over all of them.
 */
using System;
using System.Windows.Media.Imaging;

namespace GALRALIO.Library.Common.QRCode
{
    /// <summary>
    /// WriteableBitmap의 밝기 값 (ARGB 픽셀에서 계산)
    /// </summary>
    public class RGBLuminanceSource : com.google.zxing.LuminanceSource
    {
        private readonly byte[] luminances;

        public RGBLuminanceSource(WriteableBitmap writeableBitmap, int width, int height)
            : base(width, height)
        {
            int[] pixels = writeableBitmap.Pixels;
            luminances = new byte[width * height];

            for (int i = 0; i < luminances.Length; i++)
            {
                int red = (pixels[i] >> 16) & 0xFF;
                int green = (pixels[i] >> 8) & 0xFF;
                int blue = pixels[i] & 0xFF;
                // Green counts twice and alpha is dropped: red 0xFFFF0000 gives (255+0+0)/4 = 63,
                // and white gives 1020/4 = 255.
                luminances[i] = (byte)((red + 2 * green + blue) / 4);
            }
        }

        public override byte[] getRow(int y, byte[] row)
        {
            // A null or short buffer is replaced, so callers must use the returned array.
            if (row == null || row.Length < Width)
            {
                row = new byte[Width];
            }

            Array.Copy(luminances, y * Width, row, 0, Width);
            return row;
        }

        public override byte[] Matrix
        {
            get { return luminances; }
        }
    }
}
