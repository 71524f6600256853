/*
 * History page that lists App.QRSummaries and switches between browse mode and delete mode
 * according to App.DeleteMode. Each mode has its own item template and its own set of application
 * bar buttons, and MakeProperApplicationBarIconButtons rebuilds both on every switch. In browse
 * mode, tapping an item loads its QR record into App.QRContent and opens the result page. In
 * delete mode, tapping an item toggles its checkbox, and the done button deletes the selected
 * items' files and summaries. Leaving the page always returns it to browse mode.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Controls;
using QRCode.Classes;
using System.Collections.Generic;
using System.Windows.Navigation;
using QRCode.Resources.Strings;
using Microsoft.Phone.Shell;

namespace QRCode.Pages
{
    public partial class HistoryPage : PhoneApplicationPage
    {
        /// <summary>
        /// Taken from the page resources in Loaded, so they are null until the page has loaded. The
        /// mode switch assigns them to the list.
        /// </summary>
        private DataTemplate CheckBoxViewDataTemplate;
        private DataTemplate CheckBoxHideDataTemplate;
        public HistoryPage()
        {
            InitializeComponent();
            Loaded += HistoryPage_Loaded;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Resets the shared flag so that coming back shows browse mode with no selection.
            App.DeleteMode = false;
            historyListBox.SelectedIndex = -1;
            base.OnNavigatedFrom(e);
        }

        void HistoryPage_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBoxViewDataTemplate = Resources["CheckBoxViewDataTemplate"] as DataTemplate;
            CheckBoxHideDataTemplate = Resources["CheckBoxHideDataTemplate"] as DataTemplate;
            MakeProperApplicationBarIconButtons(App.DeleteMode);
            // Clearing ItemsSource first forces the list to rebind even when the same collection
            // instance is assigned again.
            historyListBox.ItemsSource = null;
            historyListBox.ItemsSource = App.QRSummaries;
        }

        private void GestureListener_Tap(object sender, GestureEventArgs e)
        {
            try
            {
                if (App.DeleteMode == false)
                {
                    // The tapped element's DataContext is the bound QRSummary.
                    QRSummary listBoxItem = (sender as Border).DataContext as QRSummary;

                    // The saved XML file supplies the barcode content. The image path, description
                    // and timestamp come from the summary instead.
                    App.QRContent = QRContent.Load(listBoxItem.XmlPath);
                    App.QRContent.ContentBitmap = listBoxItem.JpegPath;
                    App.QRContent.ContentDescription = listBoxItem.Description;
                    App.QRContent.ContentDateTime = listBoxItem.DateTimeString;
                    // The navigation is queued on the dispatcher, so it runs after the tap handler
                    // has finished.
                    Dispatcher.BeginInvoke(() => { NavigationService.Navigate(new Uri("/Pages/ResultPage_ListBox.xaml", UriKind.Relative)); });
                }
                else
                {
                    Border itemBorder = sender as Border;
                    StackPanel itemPanel = itemBorder.Child as StackPanel;
                    // Depends on the delete-mode template's layout: the Border's child is a
                    // StackPanel, and its first child is the CheckBox.
                    CheckBox checkBox = (itemPanel.Children[0] as CheckBox);
                    // Any exception in either branch, such as a null cast, is caught and ignored,
                    // so the tap then does nothing.
                    checkBox.IsChecked = !(checkBox.IsChecked);
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Clears the bar's buttons before adding new ones, so repeated switches do not pile up
        /// buttons. Each button handler sets App.DeleteMode and calls this method again to rebuild
        /// the template and bar for the new mode.
        /// </summary>
        private void MakeProperApplicationBarIconButtons(bool isDeleteMode)
        {
            if (isDeleteMode)
            {
                // Captured by the done handler and created fresh on each entry to delete mode, so
                // it starts false every time.
                bool alertReserved = false;
                historyListBox.ItemTemplate = CheckBoxViewDataTemplate;
                ApplicationBar.Buttons.Clear();
                var deleteSelectedItemsBarIconButton = new ApplicationBarIconButton();
                deleteSelectedItemsBarIconButton.Click += (sender, e) =>
                                                              {
                                                                  // For each selected summary, both its image file and
                                                                  // its XML file are removed from isolated storage
                                                                  // before the summary leaves the in-memory list.
                                                                  foreach (var selectedItem in historyListBox.SelectedItems)
                                                                  {
                                                                      if (selectedItem is QRSummary)
                                                                      {
                                                                          var selectedQRSummary = selectedItem as QRSummary;
                                                                          System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(selectedQRSummary.JpegPath);
                                                                          System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(selectedQRSummary.XmlPath);
                                                                          var succeedRemoveQRSummaryItem = App.QRSummaries.Remove(selectedQRSummary);
                                                                          if (succeedRemoveQRSummaryItem)
                                                                          {
                                                                              // Only a removal that succeeded sets the flag, so
                                                                              // the confirmation shows only when at least one item
                                                                              // was actually removed.
                                                                              alertReserved = true;
                                                                          }
                                                                      }
                                                                  }
                                                                  
                                                                  // Rebinding refreshes the list after the removals,
                                                                  // and the following lines switch back to browse
                                                                  // mode.
                                                                  historyListBox.ItemsSource = null;
                                                                  historyListBox.ItemsSource = App.QRSummaries;

                                                                  App.DeleteMode = false;
                                                                  MakeProperApplicationBarIconButtons(App.DeleteMode);
                                                                  if (alertReserved)
                                                                  {
                                                                      // The message box is queued on the dispatcher, so it
                                                                      // appears after the bar and template have been
                                                                      // rebuilt.
                                                                      Dispatcher.BeginInvoke(() =>
                                                                      {
                                                                          MessageBox.Show(AppResources.WP_DELETED_NORMAL);
                                                                      });
                                                                  }
                                                              };
                var cancelSelectedItemsButton = new ApplicationBarIconButton();
                // Cancel only leaves delete mode; no files or summaries are touched.
                cancelSelectedItemsButton.Click += (sender2, e2) =>
                                                        {
                                                            App.DeleteMode = false;
                                                            MakeProperApplicationBarIconButtons(App.DeleteMode);
                                                        };
                deleteSelectedItemsBarIconButton.IconUri = new Uri("/Resources/Images/appbar.check.rest.png", UriKind.Relative);
                deleteSelectedItemsBarIconButton.Text = AppResources.WP_DONE_NORMAL;
                cancelSelectedItemsButton.IconUri = new Uri("/Resources/Images/appbar.cancel.rest.png", UriKind.Relative);
                cancelSelectedItemsButton.Text = AppResources.WP_CANCEL_NORMAL;
                ApplicationBar.Buttons.Add(deleteSelectedItemsBarIconButton);
                ApplicationBar.Buttons.Add(cancelSelectedItemsButton);
            }
            else
            {
                historyListBox.ItemTemplate = CheckBoxHideDataTemplate;
                ApplicationBar.Buttons.Clear();

                var deleteButton = new ApplicationBarIconButton();
                // Entering delete mode only swaps the template and buttons; nothing is selected
                // yet.
                deleteButton.Click += (sender, e) =>
                                          {
                                              App.DeleteMode = true;
                                              MakeProperApplicationBarIconButtons(App.DeleteMode);
                                          };
                deleteButton.IconUri = new Uri("/Resources/Images/appbar.delete.rest.png", UriKind.Relative);
                deleteButton.Text = AppResources.WP_DELETE_NORMAL;
                ApplicationBar.Buttons.Add(deleteButton);
            }
        }
    }
}
