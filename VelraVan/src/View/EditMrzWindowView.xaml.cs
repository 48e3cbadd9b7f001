using System.Windows;
using VelraVan.ViewModel;

namespace VelraVan.View
{
    /// <summary>
    /// Lets the MRZ lines be corrected by hand; OK gives them to the reader.
    /// </summary>
    public partial class EditMrzWindowView : Window
    {
        public EditMrzWindowView()
        {
            InitializeComponent();
        }

        private void EnterMrz_Click(object sender, RoutedEventArgs e)
        {
            ((EditMrzWindowViewModel)DataContext).EnterMRZ();
            DialogResult = true;
        }
    }
}
