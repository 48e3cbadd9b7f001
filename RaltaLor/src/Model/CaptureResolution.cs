namespace RaltaLor.Model
{
    /// <summary>
    /// Capture resolution passed to the reader driver as a 32-bit int.
    /// </summary>
    public enum CaptureResolution
    {
        eCapture_Scan = 0
    }
}
