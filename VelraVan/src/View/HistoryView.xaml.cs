using System.Windows;
using System.Windows.Controls;

namespace VelraVan.View
{
    /// <summary>
    /// The History (HistoryViewModel) tab.
    /// </summary>
    public partial class HistoryView : UserControl
    {
        public HistoryView()
        {
            InitializeComponent();
        }
    }
}
