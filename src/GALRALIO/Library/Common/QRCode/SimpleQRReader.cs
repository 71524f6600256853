/*
 * Looks for a QR code in a bitmap on the calling thread: RGBLuminanceSource turns its pixels into
 * grey bytes, ZXing's hybrid binarizer makes them black and white, and QRCodeReader decodes them.
 * Only a successful decode raises QRReadCompleted, before QRReadAsync returns, with the text and
 * the same bitmap.
 */
using System;
using System.Windows.Media.Imaging;
using com.google.zxing;
using com.google.zxing.common;
using com.google.zxing.qrcode;

namespace GALRALIO.Library.Common.QRCode
{
    public class QRReadCompleteEventArgs : EventArgs
    {
        public QRReadCompleteEventArgs(string resultString, WriteableBitmap resultWriteableBitmap)
        {
            this.ResultString = resultString;
            this.ResultWriteableBitmap = resultWriteableBitmap;
        }

        public string ResultString { get; private set; }
        public WriteableBitmap ResultWriteableBitmap { get; private set; }
    }

    public class SimpleQRReader
    {
        public delegate void QRReadCompleteHandler(object sender, QRReadCompleteEventArgs e);

        public event QRReadCompleteHandler QRReadCompleted;

        /// <summary>
        /// 영상에서 QR 코드를 찾음. 찾은 경우에만 QRReadCompleted가 발생함.
        /// </summary>
        public void QRReadAsync(WriteableBitmap writeableBitmap)
        {
            RGBLuminanceSource luminance = new RGBLuminanceSource(writeableBitmap, writeableBitmap.PixelWidth, writeableBitmap.PixelHeight);
            BinaryBitmap binaryBitmap = new BinaryBitmap(new HybridBinarizer(luminance));

            string resultString;
            try
            {
                resultString = new QRCodeReader().decode(binaryBitmap).Text;
            }
            catch (ReaderException)
            {
                // Only ReaderException, which ZXing throws when no code is found or read, is
                // swallowed; any other exception from the decoder reaches the caller.
                return;
            }

            // With no handler attached, the decoded text is dropped.
            if (QRReadCompleted != null)
            {
                QRReadCompleted(this, new QRReadCompleteEventArgs(resultString, writeableBitmap));
            }
        }
    }
}
