using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using RaltaLor.ViewModel;


namespace RaltaLor.View
    {
    public partial class DestinationApplicationView : UserControl
        {
        /// <summary>
        /// Constructor.  Deal with window initialization.
        /// </summary>
        public DestinationApplicationView()
            {
            InitializeComponent();
            }//CLOSE contructor


        /// <summary>
        /// called when the button is pushed to manually refresh the list
        /// of running devices.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _buttonRefreshRunningApplications_Click(object sender, RoutedEventArgs e)
            {
            // Refreshing running applications reuses the open-documents refresh, so both buttons
            // do the same thing.
            _buttonRefreshOpenDocuments_Click(sender, e);
            }//CLOSE method




        /// <summary>
        /// called when the button is pushed to manually refresh the list
        /// of open documents on the destination app.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _buttonRefreshOpenDocuments_Click(object sender, RoutedEventArgs e)
            {
            // With no DestinationApplicationViewModel as DataContext, the click does nothing.
            DestinationApplicationViewModel model = DataContext as DestinationApplicationViewModel;
            if (model != null)
                model.RefreshOpenDocuments();
            }//CLOSE method
        }//CLOSE class
    }//CLOSE namespace
