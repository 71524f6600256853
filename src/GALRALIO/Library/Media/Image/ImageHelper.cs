/*
 * Reads a picture file from the application's isolated store into a BitmapImage, giving null when
 * the path is null or empty or when no such file exists.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;

namespace GALRALIO.Library.Media.Image
{
    public static class ImageHelper
    {
        /// <summary>
        /// Isolated storage의 사진 파일을 읽음. 파일이 없으면 null.
        /// </summary>
        public static BitmapImage LoadJpeg(string path)
        {
            using (IsolatedStorageFile userFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (string.IsNullOrEmpty(path) || userFile.FileExists(path) == false)
                {
                    return null;
                }

                using (IsolatedStorageFileStream fileStream = userFile.OpenFile(path, FileMode.Open, FileAccess.Read))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    // SetSource decodes the whole stream at once, so the bitmap stays usable after
                    // the stream and the store are disposed.
                    bitmapImage.SetSource(fileStream);
                    return bitmapImage;
                }
            }
        }
    }
}
