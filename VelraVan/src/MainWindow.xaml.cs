using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VelraVan.ViewModel;

namespace VelraVan
{
    /// <summary>
    /// The main window: its MainWindowViewModel is started when the window is loaded and shut
    /// down when it closes.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private static void Run(ICommand command)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Run(((MainWindowViewModel)DataContext).InitializeViewModelCommand);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Run(((MainWindowViewModel)DataContext).CloseWindowCommand);
        }
    }
}
