using System.Windows.Controls;
using System.Windows.Navigation;

namespace InformacniSystemBak
{
    /// <summary>
    /// Opens pages in the frame of the visible tab.
    /// </summary>
    public class Navigator
    {
        public static Navigator Instance { get; } = new Navigator();

        /// <summary>
        /// The frame of the visible tab; MainWindow sets it.
        /// </summary>
        public static NavigationService NavigationService { get; set; }

        public void Navigate(object viewModel, Page page)
        {
            NavigationService.Navigate(page);
        }

        /// <summary>
        /// Returns to the previous page, so the list's own view model stays; without one the given
        /// page opens.
        /// </summary>
        public void GoBack(Page page)
        {
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
            else
                NavigationService.Navigate(page);
        }
    }
}
