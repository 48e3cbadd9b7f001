/*
 * Click handlers of the ePassport tab, each forwarding to one ePassportViewModel method: setting
 * the CAN number, entering or reloading an MRZ, opening the certificate database, and importing
 * certificates, a master list or a revocation list. The view keeps no state of its own, and every
 * handler casts DataContext, so it must be an ePassportViewModel whenever a button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using VelraVan.ViewModel;

namespace VelraVan.View
{
    /// <summary>
    /// The ePassport (ePassportViewModel) tab.
    /// </summary>
    public partial class EPassportView : UserControl
    {
        public EPassportView()
        {
            InitializeComponent();
        }

        private void SetCanNumber_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).SetCanNumber();
        }

        private void EnterMrz_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).EnterMRZ();
        }

        private void LoadPreviousMrz_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).LoadPreviousMRZ();
        }

        private void OpenCertificateDatabase_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).OpenCertificateDatabase();
        }

        /// <summary>
        /// The three import handlers differ only in which view model import method they call.
        /// </summary>
        private void ImportCertificates_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).ImportCertificates();
        }

        private void ImportMasterList_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).ImportMasterList();
        }

        private void ImportRevocationList_Click(object sender, RoutedEventArgs e)
        {
            ((ePassportViewModel)DataContext).ImportRevocationList();
        }
    }
}
