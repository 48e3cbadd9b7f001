namespace VelraVan.ViewModel
{
    /// <summary>
    /// The tab of the RFID driver's log files.
    /// </summary>
    public class RfidLogFileViewModel : LogFileViewModel
    {
        public RfidLogFileViewModel(string logFileLocation, string filePrefix)
            : base(logFileLocation, filePrefix)
        {
        }

        public string Name
        {
            get { return "RFID Log Files"; }
        }
    }
}
