/*
 * Lists the log files in one folder whose names start with a prefix and opens chosen ones as text
 * tabs. Refresh fills LogFileItems from the directory. OpenLogFile reads a file into a
 * LogFileContent, adds it to LogFileContentItems and selects it, and CloseLogFile removes it
 * again. The parameterless open methods act on SelectedFileInfo, which the view sets. Dispose
 * empties the open contents on the application dispatcher.
 */
using RaltaLor.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace VelraVan.ViewModel
{
    public class LogFileViewModel : ViewModelBase
    {
        private string _logFileLocation;
        /// <summary>
        /// Starts at 100, but the constructor sets 200 through the property, so bindings see 200.
        /// </summary>
        private GridLength _fileListRowHeight = new GridLength(100);
        private string _logFilePrefix;

        /// <summary>
        /// Backs SelectedFileInfo.
        /// </summary>
        public FileInfo _selectedFileInfo;
        private ObservableCollection<FileInfo> _logFileItems;
        private ObservableCollection<LogFileContent> _logFileContentItems;
        private LogFileContent _selectedLogFileContentItem;

        public LogFileViewModel(string logFileLocation, string filePrefix)
        {
            this.FileListRowHeight = new GridLength(200);
            this.Initialise(logFileLocation, filePrefix);
        }

        ~LogFileViewModel()
        {
            // Runs from the finalizer with disposing false, and still reaches the dispatcher call
            // below.
            this.Dispose(false);
        }

        private void Initialise(string logFileLocation, string logFilePrefix)
        {
            this.SelectedFileInfo = null;
            // Order matters: the content collection, location and prefix must exist before
            // Refresh, which reads both strings to query the directory.
            this._logFileContentItems = new ObservableCollection<LogFileContent>();
            this.LogFileLocation = logFileLocation;
            this.LogFilePrefix = logFilePrefix;
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (Application.Current != null)
                {
                    // Invoke waits for the dispatcher, so the collection is cleared and released
                    // before base.Dispose runs. Without a current Application it is left
                    // untouched.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        if (this.LogFileContentItems != null)
                        {
                            this.LogFileContentItems.Clear();
                            this.LogFileContentItems = null;
                        }
                    }));
                }
                base.Dispose(disposing);
            }
        }

        #region Properties

        public GridLength FileListRowHeight
        {
            get
            {
                return this._fileListRowHeight;
            }
            set
            {
                this._fileListRowHeight = value;
                this.OnPropertyChanged("FileListRowHeight");
            }
        }

        public string LogFileLocation
        {
            get
            {
                return this._logFileLocation;
            }
            set
            {
                this._logFileLocation = value;
                this.OnPropertyChanged("LogFileLocation");
            }
        }

        public string LogFilePrefix
        {
            get
            {
                return this._logFilePrefix;
            }
            set
            {
                this._logFilePrefix = value;
                this.OnPropertyChanged("LogFilePrefix");
            }
        }

        public FileInfo SelectedFileInfo
        {
            get
            {
                return this._selectedFileInfo;
            }
            // Raises no change notification, unlike the other setters.
            set
            {
                this._selectedFileInfo = value;
            }
        }

        public ObservableCollection<FileInfo> LogFileItems
        {
            get
            {
                return this._logFileItems;
            }
            set
            {
                this._logFileItems = value;
                this.OnPropertyChanged("LogFileItems");
            }
        }

        public ObservableCollection<LogFileContent> LogFileContentItems
        {
            get
            {
                return this._logFileContentItems;
            }
            set
            {
                this._logFileContentItems = value;
                this.OnPropertyChanged("LogFileContentItems");
            }
        }

        public LogFileContent SelectedLogFileContentItem
        {
            get
            {
                return this._selectedLogFileContentItem;
            }
            set
            {
                this._selectedLogFileContentItem = value;
                this.OnPropertyChanged("SelectedLogFileContentItem");
            }
        }
        #endregion

        public void OpenLogFile(FileInfo fileInfo)
        {
            // The limit is in bytes: a file of 1,500,001 bytes gets the message and opens no tab,
            // while one of exactly 1,500,000 is read.
            long logFileMaxSize = 1500000;
            if (fileInfo.Length > logFileMaxSize)
            {
                System.Windows.Forms.MessageBox.Show("The file is too large to view in the tab control. Please use an external file viewer.",
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            }
            else
            {
                try
                {
                    // Check to see if it already is open.
                    foreach (LogFileContent itm in this.LogFileContentItems)
                    {
                        // Matching is by file name only, not full path. A name that is already
                        // open returns at once and does not change the selected tab.
                        if (itm.Name == fileInfo.Name) return;
                    }

                    LogFileContent logFileContent = new LogFileContent();
                    logFileContent.Name = fileInfo.Name;
                    // Reads the whole file into memory. A read failure goes to the catch below, so
                    // no tab is added.
                    logFileContent.Content = File.ReadAllText(fileInfo.FullName);
                    this.LogFileContentItems.Add(logFileContent);
                    this.SelectedLogFileContentItem = logFileContent;
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to open file: " + e.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Takes the LogFileContent instance to close. Remove returns false for an item not in the
        /// list, and any exception is swallowed, so the caller never sees a failure.
        /// </summary>
        public void CloseLogFile(LogFileContent item)
        {
            try
            {
                LogFileContentItems.Remove(item);
            }
            catch (Exception)
            {

            }
        }

        public void Refresh()
        {
            // This constructor runs outside the try, so an exception from it leaves Refresh, and
            // the view model's constructor, to the caller.
            DirectoryInfo _directoryInfo = new DirectoryInfo(this.LogFileLocation);

            try
            {
                // With prefix "app" this matches "app.log" and "app_1.log". A missing folder
                // throws here and the catch yields an empty list.
                FileInfo[] _files = _directoryInfo.GetFiles(this.LogFilePrefix + "*.log");

                // Replaces the whole collection and raises a change, so the view rebinds. Open
                // tabs are not affected.
                this.LogFileItems = new ObservableCollection<FileInfo>(_files.ToList());
            }
            catch(Exception)
            {
                this.LogFileItems = new ObservableCollection<FileInfo>();
            }
        }

        public void OpenLogFile()
        {
            // With nothing selected this is a no-op.
            if (this.SelectedFileInfo == null) return;
            this.OpenLogFile(this.SelectedFileInfo);
        }

        public void OpenLogFileInDefaultViewer()
        {
            if (this.SelectedFileInfo == null) return;
            // Hands the full path to Process.Start so the system's associated program opens it.
            // The size limit above does not apply here.
            System.Diagnostics.Process.Start(this.SelectedFileInfo.FullName);
        }
    }
}
