using System.Windows;
using System.Windows.Controls;

namespace VelraVan.View
{
    /// <summary>
    /// The details (DetailedImagesViewModel) tab.
    /// </summary>
    public partial class DetailsView : UserControl
    {
        public DetailsView()
        {
            InitializeComponent();
        }
    }
}
