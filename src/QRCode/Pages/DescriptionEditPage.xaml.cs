/*
 * Page for adding or editing the description text of the current App.QRContent. When it loads,
 * text preserved in the page State wins over the record's stored description. OnNavigatedTo
 * rebuilds App.QRContent from State when it is null, and Loaded reads that description. Leaving
 * the page writes both the record and the text box into State. The save button copies the text
 * into the record, updates the history summary whose JpegPath matches the record's bitmap,
 * persists the summary list and goes back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using QRCode.Resources.Strings;
using QRCode.Classes;

namespace QRCode.Pages
{
    public partial class DescriptionEditPage : PhoneApplicationPage
    {
        // 생성자
        public DescriptionEditPage()
        {
            InitializeComponent();
            BuildApplicationBar();
            Loaded += DescriptionEditPage_Loaded;
        }

        private void BuildApplicationTitle()
        {
            // Runs after the text is filled in Loaded, so an empty description gives the "add"
            // title and an existing one gives the "edit" title.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                ApplicationTitle.Text = AppResources.WP_ADD_NOTE;
            }
            else
            {
                ApplicationTitle.Text = AppResources.WP_EDIT_NOTE;
            }
        }

        void DescriptionEditPage_Loaded(object sender, RoutedEventArgs e)
        {
            // A saved empty string counts the same as nothing saved, so the page then falls back
            // to the record's description.
            if (TombStoningManager.RestoreStringState(State, textBox1, string.Empty) != string.Empty)
            {
                textBox1.Text = TombStoningManager.RestoreStringState(State, textBox1, string.Empty);
            }
            else
            {
                textBox1.Text = App.QRContent.ContentDescription;
            }
            BuildApplicationTitle();
            // Puts the caret after the last character before focusing, so typing appends to the
            // text.
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.Focus();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Rebuilds the record from State under the App.CurrentQRCode prefix only when the
            // static is null; otherwise the in-memory record is kept.
            if(App.QRContent == null) App.QRContent = TombStoningManager.RestoreQRState(State, App.CurrentQRCode);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            TombStoningManager.PreserveState(State, App.QRContent, App.CurrentQRCode);
            TombStoningManager.PreserveStringState(State, textBox1);
        }

        private void BuildApplicationBar()
        {
            ApplicationBar = new ApplicationBar();
            var applicationBarIconSaveButton = new ApplicationBarIconButton(new Uri("/Resources/Images/appbar.save.rest.png", UriKind.Relative));
            applicationBarIconSaveButton.Click += applicationBarIconSaveButton_Click;
            applicationBarIconSaveButton.Text = AppResources.WP_SAVE_NORMAL;
            ApplicationBar.Buttons.Add(applicationBarIconSaveButton);
        }

        void applicationBarIconSaveButton_Click(object sender, EventArgs e)
        {
            // State is written before the description is assigned, so the QR description entry
            // keeps the previous value while the "_Text" entry holds the edited text.
            TombStoningManager.PreserveState(State, App.QRContent, App.CurrentQRCode);
            TombStoningManager.PreserveStringState(State, textBox1);

            App.QRContent.ContentDescription = textBox1.Text;

            //ListBox current Save
            foreach (var item in App.QRSummaries)
            {
                // Summaries are matched to the record by exact string equality of the image path.
                // Only the first match is updated and saved, and nothing is written to the file
                // when no summary matches.
                if (item.JpegPath == App.QRContent.ContentBitmap)
                {
                    item.Description = (App.QRContent.ContentDescription);
                    SerializeHelper.SaveCollectionToIsolatedStorage<QRSummary>(App.QRSummaries, "QRSummaries.xml");
                    break;
                }
            }
            // Goes back only when a back entry exists; otherwise the page stays open after saving.
            if(NavigationService.CanGoBack) NavigationService.GoBack();
        }
    }
}
