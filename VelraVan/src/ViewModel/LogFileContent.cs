/*
 * Pairs a log file's name with its text content.
 */
using RaltaLor.ViewModel;
using NLog.Common;
using NLog.Targets;


namespace VelraVan.ViewModel
{
    public class LogFileContent
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }


}
