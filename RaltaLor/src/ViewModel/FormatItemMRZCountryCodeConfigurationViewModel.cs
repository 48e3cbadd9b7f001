namespace RaltaLor.ViewModel
{
    /// <summary>
    /// View model of FormatItemMRZCountryCodeConfigurationView: whether a country code is output as
    /// the country name.
    /// </summary>
    public class FormatItemMRZCountryCodeConfigurationViewModel : ViewModelBase
    {
        private bool _showCountryName;

        public bool ShowCountryName
        {
            get { return _showCountryName; }
            set
            {
                _showCountryName = value;
                OnPropertyChanged("ShowCountryName");
            }
        }
    }
}
