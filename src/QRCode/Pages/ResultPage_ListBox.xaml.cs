/*
 * Shows one QR code result: an image loaded from isolated storage and a list of the content's
 * fields, where tapping a field launches the matching phone task such as a call, SMS, email,
 * browser or marketplace page. Shared state lives in App.QRContent and App.CurrentQRCode.
 * TombStoningManager saves that state when the page is left and restores it on return when
 * App.QRContent is null, which must happen before any binding because the later code dereferences
 * App.QRContent without checks. The application bar is built in code: a share button opens
 * SharingMethodSelectPage, and a menu item saves the QR image to the media library.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using QRCode.Resources.Strings;
using Microsoft.Phone.Tasks;
using QRCode.Classes;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.IO.IsolatedStorage;
using GALRALIO.Library.Common.QRCode;

namespace QRCode.Pages
{
    public partial class ResultPage_ListBox : PhoneApplicationPage
    {
        public ResultPage_ListBox()
        {
            InitializeComponent();

            // The bar is built after InitializeComponent. Its labels come from AppResources, so
            // they follow the resource strings instead of fixed text.
            BuildApplicationBar();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // 처리해야 할 세부 데이터가 남아 있는 경우, 세부 데이터를 영구적으로 저장  
            TombStoningManager.PreserveState(State, App.QRContent, App.CurrentQRCode);
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);


            // Tombstoning Support
            if (App.QRContent == null)
            {
                // RestoreQRState rebuilds the content from this page's State dictionary and
                // App.CurrentQRCode. Every line below assumes it returns a non-null object.
                App.QRContent = TombStoningManager.RestoreQRState(State, App.CurrentQRCode);
            }


            // Assigning the same instance to a dependency property raises no change, so clearing
            // it to null first makes the bindings refresh. This matters when returning from
            // DescriptionEditPage with the same App.QRContent object.
            DataContext = null;
            DataContext = App.QRContent;

            // ContentBitmap holds an isolated-storage file name, not image data. The save handler
            // opens the same name when it copies the existing image.
            ResultImage.Source = Utility.LoadJpegFromIsolatedStorage(App.QRContent.ContentBitmap);


            // The source is reset and a new collection is built on every visit, so the list always
            // reflects the current Content.
            ResultListBox.ItemsSource = null;
            ResultListBox.ItemsSource = App.QRContent.Content.ConvertToObservableCollection();
        }

        /// <summary>
        /// ButtonDescription_Click and DescriptionGestureListener_Tap both navigate to the same
        /// description editor.
        /// </summary>
        private void ButtonDescription_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/DescriptionEditPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Wired to the share icon button in BuildApplicationBar.
        /// </summary>
        private void applicationBarShareIconButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/SharingMethodSelectPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Saves the QR image to the phone's media library under a time-based name.
        /// App.IsUsingQRWriter chooses between two sources: a freshly rendered image from
        /// SimpleQRWriter, or a copy of the JPEG already stored under ContentBitmap.
        /// </summary>
        private void applicationBarMenuItem_Click(object sender, EventArgs e)
        {
            // The name has no separators. The month abbreviation and AM/PM designator come from
            // the current culture, so two saves within the same second get the same name.
            string jpegFileName = String.Format("{0:MMMdyyyyhmsstt}.jpg", DateTime.Now);
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (App.IsUsingQRWriter)
                    {
                        string TemporaryFileName = "TempQRCodeJpeg.jpeg";

                        SimpleQRWriter temporaryQRWriter = new SimpleQRWriter();
                        // This handler runs when rendering finishes. It writes the bitmap to a
                        // fixed temporary file, reopens that file as a stream for SavePicture, and
                        // then deletes it. The success message is shown only from here, not when
                        // QRWriteAsync returns.
                        temporaryQRWriter.QRWriteCompleted +=
                            delegate(object QRWriteCompleteEventArgsSender, QRWriteCompleteEventArgs QRWriteCompleteEventArgsE)
                        {
                            Utility.SaveJpegToIsolatedStorage(QRWriteCompleteEventArgsE.ResultWriteableBitmap, TemporaryFileName);

                            using (IsolatedStorageFileStream isolatedStorageFileStreamForTemporaryFile = isoStore.OpenFile(TemporaryFileName, FileMode.OpenOrCreate))
                            {
                                MediaLibrary library = new MediaLibrary();
                                library.SavePicture(jpegFileName, isolatedStorageFileStreamForTemporaryFile);

                                isolatedStorageFileStreamForTemporaryFile.Close();
                            }

                            // The delete comes after the stream's using block so the file is no
                            // longer open when it is removed.
                            isoStore.DeleteFile(TemporaryFileName);

                            // The message box goes through the Dispatcher so it is shown on the UI
                            // thread.
                            Dispatcher.BeginInvoke(() => MessageBox.Show(AppResources.WP_IMAGE_SAVED_NORMAL));
                        };
                        // QRWriteAsync renders OriginalString, and the result arrives through
                        // QRWriteCompleted. The try/catch around this call covers only exceptions
                        // raised while this method is still running.
                        temporaryQRWriter.QRWriteAsync(App.QRContent.Content.OriginalString);
                    }
                    else
                    {
                        // use QRCode's created image
                        using (IsolatedStorageFileStream fileStream = isoStore.OpenFile(App.QRContent.ContentBitmap, FileMode.OpenOrCreate))
                        {
                            // This branch uses the image file named by ContentBitmap as it is,
                            // with no re-rendering.
                            MediaLibrary library = new MediaLibrary();

                            library.SavePicture(jpegFileName, fileStream);

                            fileStream.Close();

                            Dispatcher.BeginInvoke(() => MessageBox.Show(AppResources.WP_IMAGE_SAVED_NORMAL));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in either branch ends here and shows the save-failed message.
                Dispatcher.BeginInvoke(() => MessageBox.Show(AppResources.WP_IMAGE_SAVE_FAILED_NORMAL));
            }
        }

        /// <summary>
        /// The sender must be a StackPanel whose Tag holds a ResultBarcodeContent. Any other sender
        /// makes item null, and the switch then throws. The tapped item supplies only the type;
        /// phone numbers, addresses and text are read from App.QRContent.Content.
        /// </summary>
        private void GestureListener_Tap(object sender, GestureEventArgs e)
        {
            var item = (sender as StackPanel).Tag as ResultBarcodeContent;

            PhoneCallTask phoneCallTask = null;
            EmailComposeTask emailComposeTask = null;
            WebBrowserTask webBrowserTask = null;
            SmsComposeTask smsComposeTask = null;
            MarketplaceDetailTask marketplaceDetailTask = null;

            // BarcodeContentType chooses the action. For VCARD, BarcodeContentDetailType chooses
            // which vCard field is used. A type with no case does nothing.
            switch (item.BarcodeContentType)
            {
                case BarcodeContent.BarcodeType.VCARD:

                    // A vCard phone number is dialled with no confirmation prompt. The vibration
                    // is queued on the Dispatcher while the call task is shown at once.
                    if (item.BarcodeContentDetailType == BarcodeContent.BarcodeType.TEL)
                    {
                        phoneCallTask = new PhoneCallTask();
                        phoneCallTask.PhoneNumber = App.QRContent.Content.VCARD.TEL;

                        Dispatcher.BeginInvoke(() => Utility.Vibrate());
                        phoneCallTask.Show();
                    }
                    else if (item.BarcodeContentDetailType == BarcodeContent.BarcodeType.SMS)
                    {
                        // The vCard SMS and MMS branches behave the same. Both use SmsComposeTask,
                        // address it to VCARD.TEL only when that is non-empty, and leave the body
                        // unset.
                        smsComposeTask = new SmsComposeTask();

                        if (string.IsNullOrEmpty(App.QRContent.Content.VCARD.TEL) == false)
                        {
                            smsComposeTask.To = App.QRContent.Content.VCARD.TEL;
                        }

                        // When no recipient was set, the prompt shows the question with an empty
                        // address.
                        MessageBoxResult resultSms = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_TEXT_NORMAL, smsComposeTask.To), AppResources.WP_PHONE_NORMAL, MessageBoxButton.OKCancel);
                        if (resultSms == MessageBoxResult.OK)
                        {
                            smsComposeTask.Show();
                        }
                    }
                    else if (item.BarcodeContentDetailType == BarcodeContent.BarcodeType.MMS)
                    {
                        smsComposeTask = new SmsComposeTask();

                        if (string.IsNullOrEmpty(App.QRContent.Content.VCARD.TEL) == false)
                        {
                            smsComposeTask.To = App.QRContent.Content.VCARD.TEL;
                        }

                        MessageBoxResult result = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_TEXT_NORMAL, smsComposeTask.To), AppResources.WP_PHONE_NORMAL, MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            smsComposeTask.Show();
                        }
                    }
                    else if (item.BarcodeContentDetailType == BarcodeContent.BarcodeType.EMAIL)
                    {
                        // The email is addressed to VCARD.EMAIL with no emptiness check, unlike
                        // the SMS branches.
                        emailComposeTask = new EmailComposeTask();

                        emailComposeTask.To = App.QRContent.Content.VCARD.EMAIL;

                        MessageBoxResult result = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_SEND_NORMAL, emailComposeTask.To), AppResources.WP_E_MAIL_NORMAL, MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            emailComposeTask.Show();
                        }
                    }
                    else if (item.BarcodeContentDetailType == BarcodeContent.BarcodeType.URL)
                    {
                        // The vCard URL is opened in the browser only after the user confirms.
                        webBrowserTask = new WebBrowserTask();

                        webBrowserTask.URL = App.QRContent.Content.VCARD.URL;
                        MessageBoxResult result = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_ACCESS_NORMAL, webBrowserTask.URL), AppResources.WP_WEB_NORMAL, MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            webBrowserTask.Show();
                        }
                    }
                    break;

                case BarcodeContent.BarcodeType.TEL:
                    // A plain phone number is dialled without asking, just like the vCard TEL
                    // branch.
                    phoneCallTask = new PhoneCallTask();
                    phoneCallTask.PhoneNumber = App.QRContent.Content.Telephone;

                    Dispatcher.BeginInvoke(() => Utility.Vibrate());
                    phoneCallTask.Show();
                    break;

                case BarcodeContent.BarcodeType.EMAIL:
                    emailComposeTask = new EmailComposeTask();

                    emailComposeTask.To = App.QRContent.Content.EMail;

                    MessageBoxResult resultMail = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_SEND_NORMAL, emailComposeTask.To), AppResources.WP_E_MAIL_NORMAL, MessageBoxButton.OKCancel);
                    if (resultMail == MessageBoxResult.OK)
                    {
                        emailComposeTask.Show();
                    }
                    break;

                case BarcodeContent.BarcodeType.MMS:
                    // MMS content is sent through SmsComposeTask. The recipient and body are each
                    // set only when non-empty, so either may stay unset.
                    smsComposeTask = new SmsComposeTask();

                    if (string.IsNullOrEmpty(App.QRContent.Content.MMS_Recipient) == false)
                    {
                        smsComposeTask.To = App.QRContent.Content.MMS_Recipient;
                    }

                    if (string.IsNullOrEmpty(App.QRContent.Content.MMS) == false)
                    {
                        smsComposeTask.Body = App.QRContent.Content.MMS;
                    }

                    MessageBoxResult resultMMS = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_TEXT_NORMAL, smsComposeTask.To), AppResources.WP_PHONE_NORMAL, MessageBoxButton.OKCancel);
                    if (resultMMS == MessageBoxResult.OK)
                    {
                        smsComposeTask.Show();
                    }
                    break;

                case BarcodeContent.BarcodeType.SMS:
                    // SMS recipient and body follow the same set-only-if-non-empty rule as MMS.
                    smsComposeTask = new SmsComposeTask();

                    if (string.IsNullOrEmpty(App.QRContent.Content.SMS_Recipient) == false)
                    {
                        smsComposeTask.To = App.QRContent.Content.SMS_Recipient;
                    }
                    if (string.IsNullOrEmpty(App.QRContent.Content.SMS) == false)
                    {
                        smsComposeTask.Body = App.QRContent.Content.SMS;
                    }

                    MessageBoxResult resultTEXT = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_TEXT_NORMAL, smsComposeTask.To), AppResources.WP_PHONE_NORMAL, MessageBoxButton.OKCancel);
                    if (resultTEXT == MessageBoxResult.OK)
                    {
                        smsComposeTask.Show();
                    }
                    break;


                case BarcodeContent.BarcodeType.URL:
                    // The URL is shown in the prompt, and the browser opens only on OK.
                    webBrowserTask = new WebBrowserTask();

                    webBrowserTask.URL = App.QRContent.Content.URL;
                    MessageBoxResult result1 = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_ACCESS_NORMAL, webBrowserTask.URL), AppResources.WP_WEB_NORMAL, MessageBoxButton.OKCancel);
                    if (result1 == MessageBoxResult.OK)
                    {
                        webBrowserTask.URL = App.QRContent.Content.URL;
                        webBrowserTask.Show();
                    }
                    break;

                case BarcodeContent.BarcodeType.ZUNE:
                    marketplaceDetailTask = new MarketplaceDetailTask();

                    // The type is found by comparing Zune.ContentType with the localized
                    // WP_APPLICATION_NORMAL string. Any other value, including null, is treated as
                    // music.
                    marketplaceDetailTask.ContentType = App.QRContent.Content.Zune.ContentType == AppResources.WP_APPLICATION_NORMAL ? MarketplaceContentType.Applications : MarketplaceContentType.Music;
                    // Applications open the marketplace detail page for ContentIdentifier. For
                    // music, ContentIdentifier is opened as a browser URL instead.
                    if (marketplaceDetailTask.ContentType == MarketplaceContentType.Applications)
                    {
                        MessageBoxResult result2 = MessageBox.Show(AppResources.WP_ACCESS_NORMAL, AppResources.WP_MARKETPLACE_NORMAL, MessageBoxButton.OKCancel);
                        if (result2 == MessageBoxResult.OK)
                        {
                            marketplaceDetailTask.ContentIdentifier = App.QRContent.Content.Zune.ContentIdentifier;
                            marketplaceDetailTask.Show();
                        }
                    }
                    else
                    {
                        MessageBoxResult result2 = MessageBox.Show(AppResources.WP_ACCESS_NORMAL, AppResources.WP_MARKETPLACE_NORMAL, MessageBoxButton.OKCancel);
                        if (result2 == MessageBoxResult.OK)
                        {
                            webBrowserTask = new WebBrowserTask();

                            webBrowserTask.URL = App.QRContent.Content.Zune.ContentIdentifier;
                            webBrowserTask.Show();
                        }
                    }
                    break;

                case BarcodeContent.BarcodeType.YOUTUBE:
                    webBrowserTask = new WebBrowserTask();

                    webBrowserTask.URL = App.QRContent.Content.YouTube.ToLower().Replace(@"youtube://", @"http://");
                    MessageBoxResult resultYoutube = MessageBox.Show(string.Format("{0} {1}?", AppResources.WP_ACCESS_NORMAL, webBrowserTask.URL), AppResources.WP_YOUTUBE_NORMAL, MessageBoxButton.OKCancel);
                    if (resultYoutube == MessageBoxResult.OK)
                    {
                        webBrowserTask.Show();
                    }
                    break;
            }

        }

        /// <summary>
        /// This reaches the same editor as ButtonDescription_Click.
        /// </summary>
        private void DescriptionGestureListener_Tap(object sender, GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/DescriptionEditPage.xaml", UriKind.Relative));
        }

        #region Building ApplicationBar

        /// <summary>
        /// Called once from the constructor. It replaces any existing ApplicationBar with one share
        /// icon button and one save-picture menu item.
        /// </summary>
        private void BuildApplicationBar()
        {
            ApplicationBar = new ApplicationBar();

            // Share Button
            ApplicationBarIconButton applicationBarShareIconButton = new ApplicationBarIconButton(new Uri("/Resources/Images/appbar.share.rest.png", UriKind.Relative));
            applicationBarShareIconButton.Click += new EventHandler(applicationBarShareIconButton_Click);
            applicationBarShareIconButton.Text = AppResources.WP_SHARE_NORMAL;
            ApplicationBar.Buttons.Add(applicationBarShareIconButton);

            // Save image
            ApplicationBarMenuItem applicationBarMenuItem = new ApplicationBarMenuItem(AppResources.WP_SAVE_PICTURE_NORMAL);
            applicationBarMenuItem.Click += new EventHandler(applicationBarMenuItem_Click);
            ApplicationBar.MenuItems.Add(applicationBarMenuItem);
        }
        #endregion
    }
}
