#pragma warning disable 1591

namespace QRCode.Pages {
    
    
    /// <summary>
    /// ReadingPage
    /// </summary>
    public partial class ReadingPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Media.Animation.Storyboard LatticeBackgroundStoryboard;
        
        internal System.Windows.Media.Animation.Storyboard CaptureCompleteStoryboard;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal Microsoft.Phone.CameraVisualizer cameraVisualizer;
        
        internal System.Windows.Controls.Canvas canvas;
        
        internal System.Windows.Shapes.Path path;
        
        internal QRCode.UserControls.SimpleToast simpleToast1;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/QRCode;component/Pages/ReadingPage.xaml", System.UriKind.Relative));
            this.LatticeBackgroundStoryboard = ((System.Windows.Media.Animation.Storyboard)(this.FindName("LatticeBackgroundStoryboard")));
            this.CaptureCompleteStoryboard = ((System.Windows.Media.Animation.Storyboard)(this.FindName("CaptureCompleteStoryboard")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.cameraVisualizer = ((Microsoft.Phone.CameraVisualizer)(this.FindName("cameraVisualizer")));
            this.canvas = ((System.Windows.Controls.Canvas)(this.FindName("canvas")));
            this.path = ((System.Windows.Shapes.Path)(this.FindName("path")));
            this.simpleToast1 = ((QRCode.UserControls.SimpleToast)(this.FindName("simpleToast1")));
        }
    }
}

#pragma warning restore 1591
