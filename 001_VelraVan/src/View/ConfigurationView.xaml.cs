using System.Windows;
using System.Windows.Controls;

namespace VelraVan.View
{
    /// <summary>
    /// The Configuration (ConfigurationViewModel) tab.
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        public ConfigurationView()
        {
            InitializeComponent();
        }
    }
}
