#pragma warning disable 1591

namespace QRCode.Pages {
    
    
    /// <summary>
    /// ResultPage_ListBox
    /// </summary>
    public partial class ResultPage_ListBox : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.Image ResultImage;
        
        internal System.Windows.Media.CompositeTransform ImageCompositeTransform;
        
        internal System.Windows.Controls.ListBox ResultListBox;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/QRCode;component/Pages/ResultPage_ListBox.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.ResultImage = ((System.Windows.Controls.Image)(this.FindName("ResultImage")));
            this.ImageCompositeTransform = ((System.Windows.Media.CompositeTransform)(this.FindName("ImageCompositeTransform")));
            this.ResultListBox = ((System.Windows.Controls.ListBox)(this.FindName("ResultListBox")));
        }
    }
}

#pragma warning restore 1591
