/*
 * Code-behind of the scanner tab; its one handler casts DataContext to ImageViewModel and calls
 * EditMrz, so the DataContext must be an ImageViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using VelraVan.ViewModel;

namespace VelraVan.View
{
    /// <summary>
    /// The Scanner tab over ImageViewModel.
    /// </summary>
    public partial class ScannerView : UserControl
    {
        public ScannerView()
        {
            InitializeComponent();
        }

        private void EditMrz_Click(object sender, RoutedEventArgs e)
        {
            ((ImageViewModel)DataContext).EditMrz();
        }
    }
}
