/*
 * Event data for a reader action, set once by the constructors; the shorter ones chain to the full
 * one, defaulting to an empty description and a display time of 4000.
 */
namespace RaltaLor.Reader
{
  public class ReaderActionEventArgs : System.EventArgs
  {
    private static readonly int DefaultDisplayTime = 4000;
    public ReaderActionEventArgs() : this(string.Empty)
    {
    }
    public ReaderActionEventArgs(string description) : this(description, DefaultDisplayTime)
    {
    }
    public ReaderActionEventArgs(string description, int displayTime)
    {
      this.Description = description;
      // The value is stored as given, with no range check, so a zero or negative display time
      // passes through unchanged.
      this.DisplayTime = displayTime;
    }
    public string Description
    {
      get;
      private set;
    }
    public int DisplayTime
    {
      get;
      private set;
    }
  }
}
