// Stand-in for com.google.zxing, the old C# port of ZXing that the app names, which no registry serves:
// just its called members, handing on to ZXing.Net 0.16.11, which does the decoding. ZXing.Net's
// BinaryBitmap and HybridBinarizer are sealed, so the classes of those names here each hold one.
using System;

namespace com.google.zxing
{
    public abstract class LuminanceSource : ZXing.LuminanceSource
    {
        protected LuminanceSource(int width, int height) : base(width, height) { }
    }

    public sealed class BinaryBitmap
    {
        internal readonly ZXing.BinaryBitmap Bitmap;

        /// <summary>
        /// This stub accepts only a HybridBinarizer, unlike ZXing, which takes any Binarizer.
        /// </summary>
        public BinaryBitmap(common.HybridBinarizer binarizer) { Bitmap = new ZXing.BinaryBitmap(binarizer.Binarizer); }
    }

    public class ReaderException : Exception
    {
        public ReaderException(string message) : base(message) { }
    }
}

namespace com.google.zxing.common
{
    public sealed class HybridBinarizer
    {
        internal readonly ZXing.Common.HybridBinarizer Binarizer;

        public HybridBinarizer(LuminanceSource source) { Binarizer = new ZXing.Common.HybridBinarizer(source); }
    }
}

namespace com.google.zxing.qrcode
{
    public class QRCodeReader
    {
        // As the old port, it throws where the picture holds no QR code.
        public ZXing.Result decode(BinaryBitmap image) =>
            new ZXing.QrCode.QRCodeReader().decode(image.Bitmap) ?? throw new ReaderException("no QR code found");
    }
}
