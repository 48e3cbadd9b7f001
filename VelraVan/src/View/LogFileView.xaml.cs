/*
 * Click handlers of a log file tab that forward to LogFileViewModel to refresh, open a file, open
 * it in the default viewer, or close one. RfidLogFileViewModel and VideoLogFileViewModel derive
 * from it, so either one satisfies the casts.
 */
using System.Windows;
using System.Windows.Controls;
using VelraVan.ViewModel;

namespace VelraVan.View
{
    /// <summary>
    /// The log files (LogFileViewModel) tab.
    /// </summary>
    public partial class LogFileView : UserControl
    {
        public LogFileView()
        {
            InitializeComponent();
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            ((LogFileViewModel)DataContext).Refresh();
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            ((LogFileViewModel)DataContext).OpenLogFile();
        }

        private void OpenInViewer_Click(object sender, RoutedEventArgs e)
        {
            ((LogFileViewModel)DataContext).OpenLogFileInDefaultViewer();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Close takes the content item that is selected at click time; it is read from the
            // view model and passed back to it unchanged.
            LogFileViewModel model = (LogFileViewModel)DataContext;
            model.CloseLogFile(model.SelectedLogFileContentItem);
        }
    }
}
