using System.Windows;
using System.Windows.Controls;
using RaltaLor.ViewModel;
using System.Globalization;
using RaltaLor.Model;
using RaltaLor.FormatItem;

namespace RaltaLor.View
    {
    /// <summary>
    /// represents a window that allows a user to configure the format option for an MRZ Country Code.
    /// </summary>
    public partial class FormatItemMRZCountryCodeConfigurationView : Window
        {
        public FormatItemMRZCountryCodeConfigurationView()
            {
            InitializeComponent();
            }


        /// <summary>
        /// called when the OK button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
            {
            DialogResult = true;
            }


        /// <summary>
        /// called when the combobox selection changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            // The preview is rebuilt on every selection change and is left unchanged while the
            // DataContext is not this view model.
            FormatItemMRZCountryCodeConfigurationViewModel model = DataContext as FormatItemMRZCountryCodeConfigurationViewModel;
            if (model != null)
                {
                RegionInfo deviceregion = RegionInfo.CurrentRegion;
                // Only ShowCountryName comes from the model. The data type, flag and format are
                // fixed here so the sample changes only with that option.
                FormatItemMRZ format = new FormatItemMRZ(MrzDataType.Nationality, false, MRZFormat.Unformatted);
                MrzData testdata = new MrzData();
                // The sample nationality is this machine's current-culture region, so the preview
                // shows the user's own country.
                testdata.Nationality = deviceregion.ThreeLetterISORegionName;
                format.OutputCountryName = model.ShowCountryName;
                _labelExample.Content = format.GetFormattedValue(testdata);
                }
            }//CLOSE method

        }//CLOSE class
    }
