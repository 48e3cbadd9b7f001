/*
 * Window whose constructor attaches a Closing handler that cancels every close request, so closing
 * through the title bar or Close() leaves the window open.
 */
using System.Windows;
using System.Windows.Controls;


namespace VelraVan.View
{
    /// <summary>
    /// Interaction logic for InputDialogView.xaml
    /// </summary>
    public partial class InputDialogView : Window
    {
        public InputDialogView()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(MyWindow_Closing);
        }
        private void MyWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
