using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for Pokladna.xaml
    /// </summary>
    public partial class Pokladna : Page
    {
        /// <summary>
        /// Page with markup only; no code-behind logic.
        /// </summary>
        public Pokladna()
        {
            InitializeComponent();
        }
    }
}
