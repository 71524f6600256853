#pragma warning disable 1591

namespace QRCode.UserControls {
    
    
    /// <summary>
    /// SimpleToast
    /// </summary>
    public partial class SimpleToast : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard ToastStoryboard;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock ToastSecondTextBlock;
        
        internal System.Windows.Controls.TextBlock ToastFirstTextBlock;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/QRCode;component/UserControls/SimpleToast.xaml", System.UriKind.Relative));
            this.ToastStoryboard = ((System.Windows.Media.Animation.Storyboard)(this.FindName("ToastStoryboard")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ToastSecondTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("ToastSecondTextBlock")));
            this.ToastFirstTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("ToastFirstTextBlock")));
        }
    }
}

#pragma warning restore 1591
