namespace RaltaLor.ViewModel
{
    /// <summary>
    /// View model of EnterStringView: the window title, the caption over the text box, and the text.
    /// </summary>
    public class EnterStringViewModel : ViewModelBase
    {
        private string _title;
        private string _caption;
        private string _text;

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

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
    }
}
