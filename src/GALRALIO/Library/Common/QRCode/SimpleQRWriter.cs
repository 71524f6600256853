/*
 * Draws the QR code for a string on the calling thread: ZXing encodes it into a module matrix
 * requested at 400 by 400. Each set cell becomes an opaque black pixel and each clear cell an
 * opaque white one, and QRWriteCompleted then hands the bitmap to its handlers.
 */
using System;
using System.Windows.Media.Imaging;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace GALRALIO.Library.Common.QRCode
{
    public class QRWriteCompleteEventArgs : EventArgs
    {
        public QRWriteCompleteEventArgs(WriteableBitmap resultWriteableBitmap)
        {
            this.ResultWriteableBitmap = resultWriteableBitmap;
        }

        public WriteableBitmap ResultWriteableBitmap { get; private set; }
    }

    public class SimpleQRWriter
    {
        private const int QRImageSize = 400;

        public delegate void QRWriteCompleteHandler(object sender, QRWriteCompleteEventArgs e);

        public event QRWriteCompleteHandler QRWriteCompleted;

        /// <summary>
        /// 내용의 QR 코드를 그림. 반환하기 전에 QRWriteCompleted가 발생함. 빈 내용은 예외를 던짐.
        /// </summary>
        public void QRWriteAsync(string content)
        {
            BitMatrix bitMatrix = new QRCodeWriter().encode(content, BarcodeFormat.QR_CODE, QRImageSize, QRImageSize);
            WriteableBitmap writeableBitmap = new WriteableBitmap(bitMatrix.Width, bitMatrix.Height);

            for (int y = 0; y < bitMatrix.Height; y++)
            {
                for (int x = 0; x < bitMatrix.Width; x++)
                {
                    // Pixels is row-major: in a 400-wide matrix, the cell x=3, y=2 lands at
                    // 2*400+3 = 803. unchecked lets 0xFF000000, which is above int.MaxValue,
                    // become a negative int.
                    writeableBitmap.Pixels[y * bitMatrix.Width + x] = bitMatrix[x, y] ? unchecked((int)0xFF000000) : unchecked((int)0xFFFFFFFF);
                }
            }

            if (QRWriteCompleted != null)
            {
                QRWriteCompleted(this, new QRWriteCompleteEventArgs(writeableBitmap));
            }
        }
    }
}
