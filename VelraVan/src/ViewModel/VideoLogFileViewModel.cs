namespace VelraVan.ViewModel
{
    /// <summary>
    /// The tab of the document reader driver's log files.
    /// </summary>
    public class VideoLogFileViewModel : LogFileViewModel
    {
        public VideoLogFileViewModel(string logFileLocation, string filePrefix)
            : base(logFileLocation, filePrefix)
        {
        }

        public string Name
        {
            get { return "Video Log Files"; }
        }
    }
}
