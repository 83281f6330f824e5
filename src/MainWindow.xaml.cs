/*
 * Main window code-behind that points the shared Navigator at the frame of the active tab, passes
 * the typed password to the login view model, and handles closing and dragging the window by its
 * header.
 */
using InformacniSystemBak.Services;
using InformacniSystemBak.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace InformacniSystemBak
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Navigator must point at the first frame at startup, so navigation works before any
            // tab is ever switched.
            Navigator.NavigationService = obsahObjednavky.NavigationService;
        }

        private void btnZavrit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A PasswordBox can't be bound, so its password is handed to the login by hand.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginViewModel)DataContext).Heslo = ((PasswordBox)sender).Password;
        }

        private void hlavicka_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, which this handler guarantees.
            this.DragMove();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            // Skips SelectionChanged events whose Source is a Frame, since the routed event also
            // bubbles up from content inside the tabs.
            if (tabControl != null && e.Source.GetType() != typeof(Frame))
            {
                TabItem tabItem = tabControl.SelectedItem as TabItem;
                if (tabItem != null)
                {
                    // Assumes each TabItem's Content is a Frame; otherwise the cast throws.
                    Navigator.NavigationService = ((Frame)tabItem.Content).NavigationService;
                }
            }
        }
    }
}
