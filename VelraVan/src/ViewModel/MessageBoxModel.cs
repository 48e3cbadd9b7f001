/*
 * Holds the title, caption and yes/no flags of a message box for data binding; each setter stores
 * its value and raises a change notification named after the property so bound views refresh.
 */
using RaltaLor.ViewModel;

namespace VelraVan.ViewModel
{
    public class MessageBoxModel : ViewModelBase
    {
        private string _title;
        private string _caption;
        private bool _yes;
        private bool _no;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Yes and No are stored separately; setting one does not change the other.
        /// </summary>
        public bool Yes 
        {
            get
            {
                return _yes;
            }
            set
            {
                _yes = value;
                OnPropertyChanged("Yes");
            }
        }

        public bool No
        {
            get
            {
                return _no;
            }
            set
            {
                _no = value;
                OnPropertyChanged("No");
            }
        }

        #region Constructor

        public MessageBoxModel()
        {
        }

        #endregion
    }
}
