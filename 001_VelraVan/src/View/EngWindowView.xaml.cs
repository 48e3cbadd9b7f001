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

        private void VideoSwitching_Click(object sender, RoutedEventArgs e)
        {
            ((EngWindowViewModel)DataContext).SetVideoSwitching();
        }
    }
}
