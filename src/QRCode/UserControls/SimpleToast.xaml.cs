/*
 * Toast control that exposes its two text blocks and its storyboard as properties, so a page can
 * set both lines and restart the animation without touching the named elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QRCode.Classes;

namespace QRCode.UserControls
{
    public partial class SimpleToast : UserControl
    {
        public SimpleToast()
        {
            InitializeComponent();
        }

        public string ToastFirstText
        {
            get
            {
                return ToastFirstTextBlock.Text;
            }
            set
            {
                ToastFirstTextBlock.Text = value;
            }
        }

        public string ToastSecondText
        {
            get
            {
                return ToastSecondTextBlock.Text;
            }
            set
            {
                ToastSecondTextBlock.Text = value;
            }
        }

        /// <summary>
        /// The setter is private, so pages can start and stop the storyboard but not replace it.
        /// </summary>
        public Storyboard ToastAnimation
        {
            get
            {
                return ToastStoryboard;
            }
            private set
            {
                ToastStoryboard = value;
            }
        }

    }
}
