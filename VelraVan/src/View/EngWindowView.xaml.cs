using System.ComponentModel;
using System.Windows;
using VelraVan.ViewModel;

namespace VelraVan.View
{
    /// <summary>
    /// The engineering window over EngWindowViewModel.
    /// </summary>
    public partial class EngWindowView : Window
    {
        public EngWindowView()
        {
            InitializeComponent();
        }

        // The main window keeps this window and shows it again from the menu: a close by the user
        // hides it. The program's Shutdown still ends it.
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        private void VideoSwitching_Click(object sender, RoutedEventArgs e)
        {
            ((EngWindowViewModel)DataContext).SetVideoSwitching();
        }
    }
}
