using System.Windows;

namespace VelraVan
{
    /// <summary>
    /// The program: starts with MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
