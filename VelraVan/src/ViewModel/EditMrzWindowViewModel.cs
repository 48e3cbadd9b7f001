/*
 * Holds the three MRZ text lines edited in a window and, when EnterMRZ is called, hands them to
 * the VideoOCRWrapper's SetMrzData in line order. Each line starts null and raises a change
 * notification when set.
 */
using RaltaLor.ViewModel;
using RaltaLor.DataAccess;

namespace VelraVan.ViewModel
{
    public class EditMrzWindowViewModel : ViewModelBase
    {
        private VideoOCRWrapper _videoOCRWrapper;
        private string _lineOneData;
        private string _lineTwoData;
        private string _lineThreeData;
       
        public EditMrzWindowViewModel(VideoOCRWrapper videoOCRWrapper)
        {
            _videoOCRWrapper = videoOCRWrapper;
        }

        public string LineOneData
        {
            get { return _lineOneData; }
            set
            {
                _lineOneData = value;
                OnPropertyChanged("LineOneData");
            }
        }

        public string LineTwoData
        {
            get { return _lineTwoData; }
            set
            {
                _lineTwoData = value;
                OnPropertyChanged("LineTwoData");
            }
        }
        public string LineThreeData
        {
            get { return _lineThreeData; }
            set
            {
                _lineThreeData = value;
                OnPropertyChanged("LineThreeData");
            }
        }

        public void EnterMRZ()
        {           
            // The lines are passed as they stand, including null for any line never set; nothing
            // is trimmed or checked here.
            _videoOCRWrapper.SetMrzData(LineOneData, LineTwoData, LineThreeData);
        }
    }
}
