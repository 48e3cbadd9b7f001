namespace RaltaLor.Model
{
    /// <summary>
    /// Which application receives template output: the one with focus, a running one, or an
    /// installed one that is started.
    /// </summary>
    public enum DestinationApplicationSelection
    {
        WithFocus,
        Running,
        Installed
    }
}
