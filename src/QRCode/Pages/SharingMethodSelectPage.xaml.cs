/*
 * Lets the user share the current QR content by SMS or email. Each tap handler builds a compose
 * task whose body is the content's ConvertToHumanReadableText and leaves the recipient for the
 * user to fill in. The page follows the result page's tombstoning pattern: it preserves state when
 * left and restores App.QRContent in OnNavigatedTo when that is null. Both handlers depend on this
 * because they dereference App.QRContent directly.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using QRCode.Classes;

namespace QRCode.Pages
{
    public partial class SharingMethodSelectPage : PhoneApplicationPage
    {
        public SharingMethodSelectPage()
        {
            InitializeComponent();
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
                App.QRContent = TombStoningManager.RestoreQRState(State, App.CurrentQRCode);
            }

        }

        /// <summary>
        /// No recipient is set, so the SMS composer opens with only the text filled in.
        /// </summary>
        private void GestureListener_MessagingTap(object sender, GestureEventArgs e)
        {
            var messagingTask = new SmsComposeTask();
            messagingTask.Body = App.QRContent.Content.ConvertToHumanReadableText();
            messagingTask.Show();
        }

        private void GestureListener_EmailTap(object sender, GestureEventArgs e)
        {
            var emailTask = new EmailComposeTask();
            emailTask.Body = App.QRContent.Content.ConvertToHumanReadableText();
            emailTask.Show();
        }
    }
}
