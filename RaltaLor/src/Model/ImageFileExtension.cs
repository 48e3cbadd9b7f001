namespace RaltaLor.Model
{
    /// <summary>
    /// File format of submitted images; the member name is the file extension.
    /// </summary>
    public enum ImageFileExtension
    {
        PNG
    }
}
