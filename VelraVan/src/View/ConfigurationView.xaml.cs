/*
 * Code-behind of the configuration tab; its only handler casts DataContext to
 * ConfigurationViewModel and asks it to open the PDF folder.
 */
using System.Windows;
using System.Windows.Controls;
using VelraVan.ViewModel;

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

        private void OpenPDFFolder_Click(object sender, RoutedEventArgs e)
        {
            ((ConfigurationViewModel)DataContext).OpenPDFFolder();
        }
    }
}
