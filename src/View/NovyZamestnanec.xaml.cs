using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for NovyZamestnanec.xaml
    /// </summary>
    public partial class NovyZamestnanec : Page
    {
        /// <summary>
        /// Employee form page; DataContext is set by the caller.
        /// </summary>
        public NovyZamestnanec()
        {
            InitializeComponent();
        }
    }
}
