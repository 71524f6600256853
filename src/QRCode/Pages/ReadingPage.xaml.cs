/*
 * Drives a live QR scan screen. Each time the page is shown it starts a camera preview. Once the
 * camera is ready, it loops, grabbing frames into a shared bitmap and handing them to the reader
 * until the ReadComplete flag turns true. A decoded result can come from the live reader or from a
 * photo picked through the Open button. Either way it is parsed, saved as a JPEG plus an XML
 * record under one random name, and put at the front of the shared summary list. The page then
 * plays sound, animation and vibration and moves to the result page. UI work from camera and
 * reader callbacks is queued through the Dispatcher.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using Microsoft.Phone;
using Microsoft.Phone.Shell;
using GALRALIO.Library.Common.QRCode;
using System.Windows.Navigation;
using QRCode.Classes;
using System.Globalization;
using Microsoft.Xna.Framework.Audio;
using QRCode.Resources.Strings;
using System.Windows.Controls;
using Microsoft.Phone.Tasks;
using System.Windows.Media.Imaging;
namespace QRCode.Pages
{
    public partial class ReadingPage : PhoneApplicationPage
    {
        /// <summary>
        /// Recreated in every BeginRead. The completion handler and both app bar buttons detach
        /// camera_Initialized from it and dispose it.
        /// </summary>
        PhotoCamera camera;
        SimpleQRReader simpleQRReader;
        /// <summary>
        /// Frame buffer of 640 by 480 pixels, refilled by each pass of the scan loop and handed to
        /// the reader. It is dropped once a live result or the History button ends scanning.
        /// </summary>
        WriteableBitmap ReadWriteableBitmap;
        /// <summary>
        /// Guard for the scan loop in camera_Initialized. It stays false while scanning; a result,
        /// the History button or the Open button sets it true to end the loop.
        /// </summary>
        bool ReadComplete = false;
        /// <summary>
        /// Read in camera_Initialized: while it is false and no debugger is attached, the camera is
        /// released and the app quits.
        /// </summary>
        bool isLGDevice = false;
        /// <summary>
        /// Created once per page instance and played after each successful read, whether live or
        /// from a chosen photo.
        /// </summary>
        SoundEffectInstance beep;
        SolidColorBrush PhoneAccentBrush = Application.Current.Resources["PhoneAccentBrush"] as SolidColorBrush;
        SolidColorBrush PhoneForegroundBrush = Application.Current.Resources["PhoneForegroundBrush"] as SolidColorBrush;

        public ReadingPage()
        {
            InitializeComponent();

            simpleToast1.ToastFirstText = AppResources.WP_QR_INSTRUCTION_GUIDE_NORMAL;
            simpleToast1.ToastSecondText = AppResources.WP_NOW_SCANNING_NORMAL;

            // Replaces the app-wide summary list with the one stored in QRSummaries.xml, so new
            // results are inserted ahead of the saved history.
            App.QRSummaries.Clear();
            App.QRSummaries = SerializeHelper.LoadCollectionFromIsolatedStorage<QRSummary>("QRSummaries.xml");

            if (beep == null)
            {
                beep = Utility.Ring(@"Resources/Waves/camera_wav.wav");
            }

            // ApplicationBar(하단 메뉴) 구성
            BuildApplicationBar();
        }

        /// <summary>
        /// Scanning restarts on every navigation to this page, including coming back from other
        /// pages. Any failure leaves the page without a running scan and is ignored.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                // 자동으로 QR코드 인식을 시작함
                BeginRead();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both storyboards are stopped and begun again so their animations replay from the start.
        /// The four steps are queued on the Dispatcher and run in this order.
        /// </summary>
        private void BeginRead()
        {
            try
            {
                // 레이아웃 갱신 시작
                Dispatcher.BeginInvoke(() =>
                {
                    LatticeBackgroundStoryboard.Stop();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    LatticeBackgroundStoryboard.Begin();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    simpleToast1.ToastAnimation.Stop();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    simpleToast1.ToastAnimation.Begin();
                });

                // Reset before the new camera exists, so the loop started by its Initialized event
                // runs.
                ReadComplete = false;
                camera = null;

                camera = new PhotoCamera();
                ReadWriteableBitmap = new WriteableBitmap(640, 480);

                // The handler is attached before the camera is set as the preview source, so it is
                // already listening when Initialized is raised.
                camera.Initialized += new EventHandler(camera_Initialized);
                cameraVisualizer.SetSource(camera);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs once the camera is ready and does not return until ReadComplete turns true, so
        /// scanning occupies the thread that raised Initialized for the whole session. Any
        /// exception ends the loop silently.
        /// </summary>
        void camera_Initialized(object sender, EventArgs e)
        {
            try
            {
                // QR 인식 엔진 초기화
                simpleQRReader = new SimpleQRReader();
                // A new reader is created for each camera session. Its completion handler is
                // detached again by the completion handler itself and by the History button.
                simpleQRReader.QRReadCompleted += new SimpleQRReader.QRReadCompleteHandler(simpleQRReader_QRReadCompleted);

                // 카메라는 자동으로 플래시 모드를 사용함
                camera.FlashMode = FlashMode.Auto;

                try
                {
                    // SELSALIO 장비 확인
                    isLGDevice = true;
                }
                catch (Exception) { }
                finally
                {
                    // The quit path runs on the UI thread. The camera is disposed and both
                    // references cleared before the message box and App.Quit.
                    if (isLGDevice == false && Debugger.IsAttached == false)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            this.camera.Dispose();
                            this.camera = null;
                            this.cameraVisualizer = null;

                            MessageBox.Show("This is not SELSALIO device");

                            App.Quit();
                        });
                    }
                }

                // Each pass focuses, copies the current preview frame into the shared bitmap and
                // starts an asynchronous decode. The loop does not wait for a decode to finish, so
                // several can be in flight until one reports success.
                while (ReadComplete == false)
                {
                    // QR 코드를 인식할 때 까지 계속 영상 획득을 반복함
                    camera.Focus();
                    camera.GetCurrentFrame(ReadWriteableBitmap);
                    simpleQRReader.QRReadAsync(ReadWriteableBitmap);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Called by the reader when a frame decodes. ReadComplete is set first so the scan loop
        /// stops at its next check; the rest saves the result and leaves the page.
        /// </summary>
        void simpleQRReader_QRReadCompleted(object sender, QRReadCompleteEventArgs e)
        {
            try
            {
                ReadComplete = true;

                Dispatcher.BeginInvoke(() =>
                {
                    LatticeBackgroundStoryboard.Stop();
                });

                // One random 20-character name ties the image to its record: a name X gives X.jpeg
                // and X.xml, and both paths go into the summary entry.
                string randomFileName = Utility.RandomString(20);
                string jpegPath = randomFileName + ".jpeg";
                string xmlPath = randomFileName + ".xml";
                BarcodeContent barcodeContent = BarcodeContent.ParseBarcode(e.ResultString);
                // Invariant culture keeps the stored timestamp format the same whatever the
                // phone's region settings.
                string datetimeString = DateTime.Now.ToString(CultureInfo.InvariantCulture);

                // Dispatcher items queued here run in order, so App.QRContent is assigned before
                // the later steps that save it and read its type.
                Dispatcher.BeginInvoke(() =>
                {
                    App.QRContent = new QRContent(jpegPath, string.Empty, datetimeString, barcodeContent);
                });

                Dispatcher.BeginInvoke(() =>
                {
                    Utility.SaveJpegToIsolatedStorage(e.ResultWriteableBitmap, jpegPath, 70);
                });

                Dispatcher.BeginInvoke(() =>
                {
                    QRContent.Save(App.QRContent, xmlPath);
                });

                Dispatcher.BeginInvoke(() =>
                {
                    // Inserted at index 0 so the newest scan heads the list.
                    App.QRSummaries.Insert(0, new QRSummary(jpegPath, xmlPath, string.Empty, App.QRContent.Content.Type.ToString(), datetimeString, GetSummaryString(barcodeContent)));
                });

                // Both handlers are detached before the camera is disposed, so neither event calls
                // back into this page after the camera is released.
                simpleQRReader.QRReadCompleted -= simpleQRReader_QRReadCompleted;
                camera.Initialized -= camera_Initialized;

                camera.CancelFocus();
                camera.Dispose();

                simpleQRReader = null;
                ReadWriteableBitmap = null;

                // Feedback and navigation are queued after the saves, so the result page is
                // reached only once App.QRContent and the summary list are updated.
                Dispatcher.BeginInvoke(() =>
                {
                    beep.Play();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    CaptureCompleteStoryboard.Begin();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    Utility.Vibrate();
                });

                Dispatcher.BeginInvoke(() =>
                {
                    // QR 결과 출력 페이지로 이동
                    this.NavigationService.Navigate(new Uri("/Pages/ResultPage_ListBox.xaml", UriKind.Relative));
                });

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Picks the text shown for a history entry from the field that matters for each barcode
        /// type. For example, an SMS to 123 saying hi gives "123\nhi". Types not listed fall back
        /// to a generic localized text label.
        /// </summary>
        private string GetSummaryString(BarcodeContent barcodeContent)
        {
            if (barcodeContent.Type == BarcodeContent.BarcodeType.EMAIL)
            {
                return barcodeContent.EMail;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.GEO)
            {
                return barcodeContent.Geo;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.ICAL)
            {
                return barcodeContent.ICAL.Summary;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.MMS)
            {
                return string.Format("{0}\n{1}", barcodeContent.MMS_Recipient, barcodeContent.MMS);
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.SMS)
            {
                return string.Format("{0}\n{1}", barcodeContent.SMS_Recipient, barcodeContent.SMS);
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.TEL)
            {
                return barcodeContent.Telephone;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.TEXT)
            {
                return barcodeContent.Text;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.URL)
            {
                return barcodeContent.URL;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.VCARD)
            {
                return barcodeContent.VCARD.N;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.WIFI)
            {
                return barcodeContent.Wifi.SSID;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.YOUTUBE)
            {
                return barcodeContent.YouTube;
            }
            else if (barcodeContent.Type == BarcodeContent.BarcodeType.ZUNE)
            {
                // A Zune code with no text gets the localized Zune label followed by its content
                // type and a trailing space.
                if (string.IsNullOrEmpty(barcodeContent.Text))
                {
                    return string.Format("{0} {1} ", AppResources.WP_ZUNE_NORMAL, barcodeContent.Zune.ContentType);
                }
                else
                {
                    return barcodeContent.Text;
                }
            }
            else
            {
                return AppResources.WP_TEXT_CONTENT_NORMAL;
            }
        }

        /// <summary>
        /// Decodes a QR code from a photo picked through the Open button using ZXing: RGB
        /// luminance, hybrid binarization, then QRCodeReader. A failed or empty pick returns
        /// without any message.
        /// </summary>
        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            try
            {
                if (e.Error != null || e.ChosenPhoto == null)
                {
                    return;
                }
                else
                {
                    BitmapImage imageSource = new BitmapImage();
                    imageSource.SetSource(e.ChosenPhoto);
                    // The photo stream is disposed once the BitmapImage has read it; the later
                    // steps work on the WriteableBitmap copy.
                    e.ChosenPhoto.Dispose();

                    WriteableBitmap photoChosenWriteableBitmap = new WriteableBitmap(imageSource);

                    RGBLuminanceSource luminance = new RGBLuminanceSource(photoChosenWriteableBitmap, photoChosenWriteableBitmap.PixelWidth, photoChosenWriteableBitmap.PixelHeight);
                    com.google.zxing.common.HybridBinarizer binarizer = new com.google.zxing.common.HybridBinarizer(luminance);
                    com.google.zxing.BinaryBitmap binaryBitmap = new com.google.zxing.BinaryBitmap(binarizer);

                    try
                    {
                        ReadComplete = true;

                        com.google.zxing.qrcode.QRCodeReader qrReader = new com.google.zxing.qrcode.QRCodeReader();
                        // decode throws when no QR code is found. That falls to the inner catch,
                        // which shows the invalid-image message and saves nothing.
                        string decodeString = qrReader.decode(binaryBitmap).Text;

                        Dispatcher.BeginInvoke(() =>
                        {
                            LatticeBackgroundStoryboard.Stop();
                        });

                        string randomFileName = Utility.RandomString(20);
                        string jpegPath = randomFileName + ".jpeg";
                        string xmlPath = randomFileName + ".xml";
                        BarcodeContent barcodeContent = BarcodeContent.ParseBarcode(decodeString);
                        string datetimeString = DateTime.Now.ToString(CultureInfo.InvariantCulture);

                        Dispatcher.BeginInvoke(() =>
                        {
                            // The stored JPEG is the chosen photo passed through Utility.Rotate
                            // with 270, not the bitmap as decoded.
                            Utility.SaveJpegToIsolatedStorage(Utility.Rotate(photoChosenWriteableBitmap, 270), jpegPath, 70);
                        });

                        // Same queued record, save and navigate sequence as the live reader,
                        // without camera cleanup because the Open button already disposed the
                        // camera.
                        Dispatcher.BeginInvoke(() =>
                        {
                            App.QRContent = new QRContent(jpegPath, string.Empty, datetimeString, barcodeContent);
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            QRContent.Save(App.QRContent, xmlPath);
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            App.QRSummaries.Insert(0, new QRSummary(jpegPath, xmlPath, string.Empty, App.QRContent.Content.Type.ToString(), datetimeString, GetSummaryString(barcodeContent)));
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            beep.Play();
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            CaptureCompleteStoryboard.Begin();
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            Utility.Vibrate();
                        });

                        Dispatcher.BeginInvoke(() =>
                        {
                            // QR 결과 출력 페이지로 이동
                            this.NavigationService.Navigate(new Uri("/Pages/ResultPage_ListBox.xaml", UriKind.Relative));
                        });
                    }
                    catch (Exception)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            MessageBox.Show(AppResources.WP_INVALID_IMAGE_SOURCE_NORMAL);
                        });
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds two buttons with localized labels: Open picks a saved photo to decode, and
        /// History shows past scans.
        /// </summary>
        private void BuildApplicationBar()
        {
            // ApplicationBar 할당
            this.ApplicationBar = new ApplicationBar();

            // IconButton의 경로를 생성함
            var OpenButtonUri = new Uri("/Resources/Images/appbar.feature.search.rest.png", UriKind.Relative);
            var HistoryButtonUri = new Uri("/Resources/Images/appbar.history.rest.png", UriKind.Relative);

            // OpenButton 구성
            var applicationBarIconOpenButton = new ApplicationBarIconButton(OpenButtonUri);
            applicationBarIconOpenButton.Click += applicationBarIconOpenButton_Click;
            applicationBarIconOpenButton.Text = AppResources.WP_OPEN_NORMAL;
            this.ApplicationBar.Buttons.Add(applicationBarIconOpenButton);

            // HistoryButton 구성
            var applicationBarIconHistoryButton = new ApplicationBarIconButton(HistoryButtonUri);
            applicationBarIconHistoryButton.Click += applicationBarIconHistoryButton_Click;
            applicationBarIconHistoryButton.Text = AppResources.WP_HISTORY_NORMAL;
            this.ApplicationBar.Buttons.Add(applicationBarIconHistoryButton);
        }

        /// <summary>
        /// Acts only when the summary list exists. It stops the scan loop, detaches and disposes
        /// the reader and camera, then moves to the history page. The reader null check covers a
        /// click before the camera has initialized, when no reader exists yet.
        /// </summary>
        private void applicationBarIconHistoryButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (App.QRSummaries != null)
                {
                    ReadComplete = true;

                    if (simpleQRReader != null) simpleQRReader.QRReadCompleted -= simpleQRReader_QRReadCompleted;
                    camera.Initialized -= camera_Initialized;

                    camera.CancelFocus();
                    camera.Dispose();

                    simpleQRReader = null;
                    ReadWriteableBitmap = null;

                    Dispatcher.BeginInvoke(() =>
                    {
                        this.NavigationService.Navigate(new Uri("/Pages/HistoryPage.xaml", UriKind.Relative));
                    });
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Stops live scanning and releases the camera before showing the photo picker. ShowCamera
        /// set to false limits the picker to existing photos, and the pick arrives in
        /// photoChooserTask_Completed.
        /// </summary>
        private void applicationBarIconOpenButton_Click(object sender, EventArgs e)
        {
            ReadComplete = true;
            camera.Initialized -= camera_Initialized;
            camera.Dispose();
            PhotoChooserTask photoChooserTask = new PhotoChooserTask();
            photoChooserTask.ShowCamera = false;
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);
            photoChooserTask.Show();
        }
    }
}
