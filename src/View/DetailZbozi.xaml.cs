using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for DetailZbozi.xaml
    /// </summary>
    public partial class DetailZbozi : Page
    {
        /// <summary>
        /// Goods detail page; DataContext is set by the caller.
        /// </summary>
        public DetailZbozi()
        {
            InitializeComponent();
        }
    }
}
