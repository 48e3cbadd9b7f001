using RaltaLor.DataAccess;

namespace RaltaLor.ViewModel
{
    /// <summary>
    /// View model of FormatItemImagePathConfigurationView: the folder an image path item saves to,
    /// and the configuration whose images folder is the default.
    /// </summary>
    public class FormatItemImagePathConfigurationViewModel : ViewModelBase
    {
        private string _imageFolder;

        public string ImageFolder
        {
            get { return _imageFolder; }
            set
            {
                _imageFolder = value;
                OnPropertyChanged("ImageFolder");
            }
        }

        public IConfigurableData ConfigurationData { get; set; }
    }
}
