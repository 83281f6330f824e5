using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InformacniSystemBak.View
{
    public partial class PridaniZbozi : Page
    {
        /// <summary>
        /// Page for entering new goods; its markup holds no controls yet.
        /// </summary>
        public PridaniZbozi()
        {
            InitializeComponent();
        }
    }
}
