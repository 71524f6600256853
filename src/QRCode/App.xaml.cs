/*
 * Holds, as statics, the QR content and history list that the pages share, makes a navigation
 * frame the visual root, and saves the history to QRSummaries.xml in isolated storage from its
 * Closing and Deactivated handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Phone.Controls;
using QRCode.Classes;

namespace QRCode
{
    public partial class App : Application
    {
        // 페이지 사이에서 공유하는 현재 QR 코드와 히스토리
        public static QRContent QRContent { get; set; }
        /// <summary>
        /// Set to an empty collection at start, so it is not null until something assigns another
        /// one.
        /// </summary>
        public static ObservableCollection<QRSummary> QRSummaries { get; set; } = new ObservableCollection<QRSummary>();
        public static bool DeleteMode { get; set; }
        public static string CurrentQRCode { get; } = "CurrentQRCode";
        public static bool IsUsingQRWriter { get; } = true;

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();

            RootFrame = new PhoneApplicationFrame();
            // The frame must be RootVisual, because pages reach their NavigationService through
            // Application.Current.RootVisual.
            RootVisual = RootFrame;
        }

        public static void Quit()
        {
            Current.Terminate();
        }

        // 앱이 끝나거나 비활성화될 때 히스토리를 저장함
        private void Application_Closing(object sender, EventArgs e)
        {
            SerializeHelper.SaveCollectionToIsolatedStorage<QRSummary>(QRSummaries, "QRSummaries.xml");
        }

        private void Application_Deactivated(object sender, EventArgs e)
        {
            SerializeHelper.SaveCollectionToIsolatedStorage<QRSummary>(QRSummaries, "QRSummaries.xml");
        }
    }
}
