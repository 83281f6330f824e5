/*
 * Page code-behind whose only handler shows the vyhledavani panel when hledaniLupa is clicked.
 */
using InformacniSystemBak.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace InformacniSystemBak.View
{
    public partial class ZamestnanciView : Page
    {
        public ZamestnanciView()
        {
            InitializeComponent();
        }

        private void hledaniLupa_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Nothing in this class hides the panel again.
            vyhledavani.Visibility = Visibility.Visible;
        }
    }
}
