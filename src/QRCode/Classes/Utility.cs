/*
 * Device and image helpers shared across the app: picture hub detection, network type lookup, JPEG
 * save and load through isolated storage, rotating and copying WriteableBitmap pixels, random
 * names, vibration and sound loading. The JPEG save without a path picks a ten-letter random name
 * through RandomString and returns it, so callers can find the file again. Rotate and Clone work
 * directly on the Pixels arrays, one int per pixel, and always return a new bitmap.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;

using System.IO;
using System.Diagnostics;

using QRCode.Resources.Strings;

using System.IO.IsolatedStorage;

namespace QRCode.Classes
{
    public static class Utility
    {
 
        /// <summary>
        /// 사진HUB를 사용할수 있으면 true, 아니면 false. 이 함수는 단말기가 사진 HUB를 사용할수 있는지 판단한다.
        /// </summary>
        public static bool TryGetPictureHubAvailable()
        {
            // Saves the still-empty stream to the media library under a fixed name, then reads the
            // first picture's thumbnail. If either call throws, including when the library has no
            // pictures, the result is false.
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    new Microsoft.Xna.Framework.Media.MediaLibrary().SavePicture("ExceptionThrowingImageFileName", stream);
                    var library = new Microsoft.Xna.Framework.Media.MediaLibrary().Pictures;
                    library[0].GetThumbnail();

                    return true;
                }
                catch (Exception e)
                {
                    return false;
                }
                finally
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }


        /// <summary>
        /// 네트워크 인터페이스 필드 확인
        /// </summary>
        public static Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType getNetworkInterface()
        {
            // Returns the current connection type as the phone platform reports it; nothing is
            // cached.
            return Microsoft.Phone.Net.NetworkInformation.NetworkInterface.NetworkInterfaceType;
        }



        /// <summary>
        /// FileMode.Create replaces any existing file at the path. The JPEG keeps the bitmap's full
        /// pixel size, orientation 0 and the given quality, which is 70 by default. Exceptions are
        /// passed on to the caller.
        /// </summary>
        public static void SaveJpegToIsolatedStorage(WriteableBitmap writeableBitmap, string path, int quality = 70)
        {
            try
            {
                using (IsolatedStorageFile userFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (var isoFileStream = new IsolatedStorageFileStream(path, FileMode.Create, userFile))
                    {
                        writeableBitmap.SaveJpeg(isoFileStream, writeableBitmap.PixelWidth, writeableBitmap.PixelHeight, 0, quality);
                        isoFileStream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static string SaveJpegToIsolatedStorage(WriteableBitmap writeableBitmap, int quality = 70)
        {
            // Names are ten upper-case letters with no extension. Nothing checks for an existing
            // file, so a repeated name replaces that file through FileMode.Create.
            string path = RandomString(10);
            SaveJpegToIsolatedStorage(writeableBitmap, path, quality);
            return path;
        }

        /// <summary>
        /// Rotates clockwise into a new bitmap and leaves the source unchanged. Only quarter turns
        /// happen: any angle is first brought into the 0 to 359 range, then rounded up to the next
        /// of 90, 180 or 270, or copied unrotated.
        /// </summary>
        public static WriteableBitmap Rotate(this WriteableBitmap bmp, int angle)
        {
            int w = bmp.PixelWidth;
            int h = bmp.PixelHeight;
            int[] p = bmp.Pixels;
            int len = 0;
            // Example: -90 % 360 is -90, adding 360 gives 270, and % 360 keeps 270. 450 gives 90.
            angle = (angle % 360 + 360) % 360;
            WriteableBitmap target = null;

            // Angles 1 to 90 act as 90, 91 to 180 as 180, and 181 to 270 as 270.
            if (angle > 0 && angle <= 90)
            {
                // The target swaps width and height and is filled row by row. Target row x, column
                // h-1-y gets source pixel (x, y), so the source's bottom-left pixel lands at the
                // top-left.
                target = new WriteableBitmap(h, w);
                int[] tp = target.Pixels;
                for (int x = 0; x < w; x++)
                {
                    for (int y = h - 1; y >= 0; y--)
                    {
                        int sp = y * w + x;
                        tp[len++] = p[sp];

                    }
                }
            }
            else if (angle > 90 && angle <= 180)
            {

                // A half turn keeps the size and copies source pixels in fully reversed order,
                // last pixel first.
                target = new WriteableBitmap(w, h);
                int[] tp = target.Pixels;
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = w - 1; x >= 0; x--)
                    {
                        int sp = y * w + x;
                        tp[len++] = p[sp];
                    }
                }

            }
            else if (angle > 180 && angle <= 270)
            {
                // The target swaps sizes again: target row k is filled from source column w-1-k,
                // read top to bottom.
                target = new WriteableBitmap(h, w);
                int[] tp = target.Pixels;
                for (int x = w - 1; x >= 0; x--)
                {
                    for (int y = 0; y < h; y++)
                    {
                        int sp = y * w + x;
                        tp[len++] = p[sp];
                    }
                }
            }
            else
            {
                // An angle of 0, or one that normalizes to 271 to 359, returns an unrotated copy.
                target = Clone(bmp);
            }

            return target;
        }

        public static WriteableBitmap Clone(this WriteableBitmap bmp)
        {
            WriteableBitmap result = new WriteableBitmap(bmp.PixelWidth, bmp.PixelHeight);
            // BlockCopy counts bytes, so the length is the pixel count times 4, one 32-bit int per
            // pixel.
            Buffer.BlockCopy(bmp.Pixels, 0, result.Pixels, 0, bmp.Pixels.Length * 4);
            return result;
        }

        public static BitmapImage LoadJpegFromIsolatedStorage(string path)
        {
            // Loading is handed entirely to ImageHelper.LoadJpeg with the same path.
            return GALRALIO.Library.Media.Image.ImageHelper.LoadJpeg(path);
        }

        

        public static string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();

            for (int i = 0; i < size; i++)
            {
                char ch;
                // Each character code is 65 plus floor(26 × a value in [0, 1)), so it is 65 to 90,
                // the letters A to Z. For example, NextDouble 0.5 gives 78, which is 'N'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }

            return builder.ToString();
        }


        /// <summary>
        /// 폰 진동 
        /// </summary>
        public static void Vibrate()
        {
            try
            {
                Microsoft.Devices.VibrateController vc = Microsoft.Devices.VibrateController.Default;
                // Vibrates for half a second. Any exception is swallowed, so the caller carries on
                // without vibration.
                vc.Start(TimeSpan.FromMilliseconds(500));
            }
            catch (Exception e)
            {
                e.StackTrace.ToString();
            }

        }

        /// <summary>
        /// Loads a sound file packaged with the app and returns an instance at full volume that is
        /// not yet playing; the caller must call Play. SoundEffect.FromStream reads PCM WAV data
        /// before the stream is closed at the end of the using block.
        /// </summary>
        public static Microsoft.Xna.Framework.Audio.SoundEffectInstance Ring(string path)
        {
            using (var stream = Microsoft.Xna.Framework.TitleContainer.OpenStream(path))
            {
                var se = Microsoft.Xna.Framework.Audio.SoundEffect.FromStream(stream);
                var sei = se.CreateInstance();
                sei.Volume = 1.0f;
                return sei;
            }
        }

    }
}
