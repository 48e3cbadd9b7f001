using System.Windows;
using VelraVan.Model;

namespace VelraVan.View
{
    /// <summary>
    /// Asks for a comment on the document read; its DataContext is the DocumentDataStore.
    /// </summary>
    public partial class InputCommentView : Window
    {
        public InputCommentView()
        {
            InitializeComponent();
        }

        private void Okay_Click(object sender, RoutedEventArgs e)
        {
            ((DocumentDataStore)DataContext).UserComment_Okay();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ((DocumentDataStore)DataContext).UserComment_Cancel();
        }
    }
}
