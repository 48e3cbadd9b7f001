namespace RaltaLor.Model
{
    /// <summary>
    /// Where template output is sent: the selection, the open document and the application.
    /// </summary>
    public interface IDestinationApplication
    {
        DestinationApplicationSelection DestinationApplication { get; set; }
        string SelectedOpenDocument { get; set; }
        bool SelectedOpenDocumentHasFocus { get; set; }
        string ApplicationName { get; set; }
    }
}
