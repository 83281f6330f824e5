using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InformacniSystemBak.View
{
    public partial class PridaniZakaznika : Page
    {
        /// <summary>
        /// Page for entering a new customer or editing a stored one.
        /// </summary>
        public PridaniZakaznika()
        {
            InitializeComponent();
        }
    }
}
