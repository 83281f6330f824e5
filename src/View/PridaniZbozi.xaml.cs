using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InformacniSystemBak.View
{
    public partial class PridaniZbozi : Page
    {
        /// <summary>
        /// Page for entering new goods or editing stored ones.
        /// </summary>
        public PridaniZbozi()
        {
            InitializeComponent();
        }
    }
}
