/*
 * Lets the user pick where output is sent: an installed application by name, a running window
 * chosen by its title, or whichever window has focus. Every choice is stored on the
 * IDestinationApplication object that the properties wrap. RefreshOpenDocuments takes a snapshot
 * of the processes that have a titled main window and builds sorted lists of titles and process
 * names, and the two list getters run it on first read. Choosing a title or a destination mode
 * checks again whether the title belongs to a web browser. For a browser the must-have-focus flag
 * is forced on and its checkbox is disabled. CheckForUnsavedChanges compares the current choice
 * with a cached copy of the saved settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using NLog;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.FormatItem;

namespace RaltaLor.ViewModel
{
    public class DestinationApplicationViewModel : ViewModelBase
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();                        
        protected DestinationApplicationCachedSettings _original;
        private ObservableCollection<string> _runningApplications;
        private ObservableCollection<string> _openDocuments;
        private bool _enableFocusSelection;
        private bool _hasUnsavedChanges;


        /// <summary>
        /// Must be assigned before any property other than EnableFocusSelection and
        /// HasUnsavedChanges is read or set, since all the others dereference it, including the
        /// list getters through RefreshOpenDocuments.
        /// </summary>
        public IDestinationApplication IDestinationApplication { get; set; }
        //key="Open document name" value=hWnd
        private Dictionary<string, IntPtr> _targetApplicationWindowHandles = new Dictionary<string, IntPtr>();
                
        public DestinationApplicationViewModel()
        {
            _original = null;            
            HasUnsavedChanges = false;            
        }

        /// <summary>
        /// Shares its backing value with SelectedRunningApplication, but each property raises only
        /// its own change notification.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return IDestinationApplication.ApplicationName;
            }
            set
            {
                IDestinationApplication.ApplicationName = value;
                OnPropertyChanged("ApplicationName");
            }
        }

        public void RefreshOpenDocuments()
        {            
            // The fields are replaced first so that reading RunningApplications further down,
            // whose getter calls this method while its field is null, does not recurse.
            _runningApplications = new ObservableCollection<string>();
            _openDocuments = new ObservableCollection<string>();
            _targetApplicationWindowHandles = new Dictionary<string, IntPtr>();
            // Read before the lists change so the previous choice can be restored after the
            // refresh.
            var currentSelection = SelectedOpenDocument;
            var processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                // Only processes with a non-empty main window title are listed. When several share
                // a title, the first process found supplies the handle and the process name.
                if (!String.IsNullOrEmpty(p.MainWindowTitle))
                {
                    if (!_openDocuments.Contains(p.MainWindowTitle))
                    {
                        _openDocuments.Add(p.MainWindowTitle);
                        _targetApplicationWindowHandles[p.MainWindowTitle] = p.MainWindowHandle;
                        _runningApplications.Add(p.ProcessName);
                    }
                }                
            }
            // A saved title whose window is now closed is kept in the list so the selection is not
            // lost. It also means the first branch below is taken whenever the old selection is
            // non-empty.
            if (!String.IsNullOrEmpty(currentSelection) && !_openDocuments.Contains(currentSelection))
            {
                _openDocuments.Add(currentSelection);
            }
            // Replaces _openDocuments with an alphabetically sorted copy, so the fallback below
            // takes the first title in sort order: titles "Zeta" and "Alpha" give "Alpha".
            OpenDocuments = new ObservableCollection<string>(from n in _openDocuments orderby n select n);
            if (_openDocuments.Contains(currentSelection))
            {
                SelectedOpenDocument = currentSelection;                           
            }
            else if (_openDocuments.Count > 0)
            {
                // Reached only when there was no previous selection and at least one titled window
                // exists.
                SelectedOpenDocument = _openDocuments[0];
            }

            // Keeps the stored application name selectable even when no process with that name is
            // running.
            if (!_runningApplications.Contains(SelectedRunningApplication))
            {
                _runningApplications.Add(SelectedRunningApplication);
            }
            // Distinct removes repeated process names, such as two windows of the same program
            // with different titles, before sorting.
            RunningApplications = new ObservableCollection<string>(from n in RunningApplications.Distinct() orderby n select n);
        }

        

        public ObservableCollection<string> RunningApplications
        {
            get 
            {
                // Filled on first read, which enumerates all processes on the machine.
                if (_runningApplications == null)
                {                    
                    RefreshOpenDocuments();
                }
                return _runningApplications;
            }
            set
            {
                _runningApplications = value;
                OnPropertyChanged("RunningApplications");
            }
        }

        public string SelectedRunningApplication
        {
            get
            {
                return IDestinationApplication.ApplicationName;
            }
            set
            {
                IDestinationApplication.ApplicationName = value;
                OnPropertyChanged("SelectedRunningApplication");
            }
        }

        public ObservableCollection<string> OpenDocuments
        {
            get 
            {
                if (_openDocuments == null)
                {
                    RefreshOpenDocuments();
                }
                return _openDocuments; 
            }
            set
            {
                _openDocuments = value;
                OnPropertyChanged("OpenDocuments");
            }
        }

        public string SelectedOpenDocument
        {
            get
            {
                return IDestinationApplication.SelectedOpenDocument;
            }
            set
            {
                // The new title is stored before the browser check, because that check looks the
                // window up by this title.
                IDestinationApplication.SelectedOpenDocument = value;
                OnPropertyChanged("SelectedOpenDocument");
                //If it's a web browser, don't accept unchecked "window should have focus"
                if (SelectedOpenDocumentIsWebBrowser)
                {
                    // Goes through the property setter so the forced value is also announced to
                    // the view.
                    SelectedOpenDocumentHasFocus = true;
                }

                SetEnableFocusSelection();            
            }
        }

        public bool SelectedOpenDocumentHasFocus
        {
            get
            {
                return IDestinationApplication.SelectedOpenDocumentHasFocus;
            }
            // For a browser target a false value is ignored and the flag stays true. The
            // notification is raised either way, so a bound checkbox shows the kept value.
            set
            {
                //If it's a web browser, don't accept unchecked "window should have focus"
                if (SelectedOpenDocumentIsWebBrowser)
                {
                    IDestinationApplication.SelectedOpenDocumentHasFocus = true;
                }
                else
                {
                    IDestinationApplication.SelectedOpenDocumentHasFocus = value;
                }               

                OnPropertyChanged("SelectedOpenDocumentHasFocus");
            }
        }

        public DestinationApplicationSelection DestinationApplication
        {
            get
            {
                return IDestinationApplication.DestinationApplication;
            }
            set
            {
                IDestinationApplication.DestinationApplication = value;
                OnPropertyChanged("DestinationApplication");
                // Focus selection depends on the mode as well as the title, so changing the mode
                // re-evaluates it.
                SetEnableFocusSelection();
            }
        }


        public bool EnableFocusSelection
        {
            get
            {                
                return _enableFocusSelection;
            }
            set
            {
                _enableFocusSelection = value;
                OnPropertyChanged("EnableFocusSelection");
            }
        }

        public bool HasUnsavedChanges
        {
            get
            {                
                return _hasUnsavedChanges;
            }
            set
            {
                _hasUnsavedChanges = value;
                OnPropertyChanged("HasUnsavedChanges");
            }
        }        


        /// <summary>
        /// Compares only the fields that matter for the current mode: Installed checks the
        /// application name, Running checks the window title and the focus flag, and WithFocus
        /// checks only the mode itself. Until _original holds saved settings nothing is compared
        /// and HasUnsavedChanges keeps its value. A mode outside these three also leaves it
        /// unchanged.
        /// </summary>
        public virtual void CheckForUnsavedChanges()
        {
            if (_original == null)
            {
                return;
            }
            switch (DestinationApplication)
            {
                case DestinationApplicationSelection.Installed:
                    HasUnsavedChanges = _original.DestinationApplication != DestinationApplication || _original.ApplicationName != ApplicationName;
                    break;
                case DestinationApplicationSelection.Running:
                    HasUnsavedChanges = _original.DestinationApplication != DestinationApplication 
                        || _original.SelectedOpenDocument != SelectedOpenDocument || _original.SelectedOpenDocumentHasFocus != SelectedOpenDocumentHasFocus;
                    break;
                case DestinationApplicationSelection.WithFocus:
                    HasUnsavedChanges = _original.DestinationApplication != DestinationApplication;
                    break;
            }
        }

        private bool SelectedOpenDocumentIsWebBrowser
        {
            get
            {
                bool isWebBrowser = false;
                //First check for a known window class.
                //If the class can't be determined, there are 2 possibilities:
                //1.) The window handle could not be established; in this case use the window title and
                //guess(ugh) based on the ending text in the stane - most will end with the name of the web browser
                //2.) The window is not a web browser                
                IntPtr hWndTarget = Win32Imports.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, SelectedOpenDocument);
                
                // FindWindowEx with zero parent and zero child-after searches top-level windows
                // for an exact title match, and returns zero when no such window exists.
                if (hWndTarget != IntPtr.Zero)
                {
                    //hWnd is available - check the the window class
                    StringBuilder sb = new StringBuilder(256);
                    // GetClassName returns the number of characters copied, so zero means the
                    // class could not be read and the window counts as not a browser.
                    if (Win32Imports.GetClassName(hWndTarget, sb, 256) > 0)
                    {
                        string wClassName = sb.ToString();
                        // Each class name comparison ignores case.
                        if (string.Compare(wClassName,"Chrome_WidgetWin_1",true)==0 || //Chrome browser
                            string.Compare(wClassName,"MozillaWindowClass",true)==0 || //Firefox browser
                            string.Compare(wClassName,"ApplicationFrameWindow",true)==0 || //Edge browser
                            string.Compare(wClassName, "IEFrame",true)==0 || //IE11
                            string.Compare(wClassName, "{1C03B488-033B-4a81-97F8-754559640193}",true)==0)//IE versions prior to 11 document window class - see https://support.microsoft.com/en-us/kb/239114
                        {
                            _logger.Trace("\"{0}\" identified as a web browser due to a window class of {1}", SelectedOpenDocument, wClassName);
                            isWebBrowser = true;
                        }
                    }
                }
                else
                {
                    //no hWnd - check suffix of target application window/open document name
                    if (SelectedOpenDocument.EndsWith(" - Opera") || SelectedOpenDocument.EndsWith(" - Google Chrome") ||
                        SelectedOpenDocument.EndsWith(" - Microsoft Edge") || 
                        SelectedOpenDocument.EndsWith(" - Internet Explorer"))
                    {
                        // The suffix checks above are case-sensitive. The logged suffix starts one
                        // character before the last hyphen: for "News - Google Chrome" that is " -
                        // Google Chrome".
                        _logger.Trace("No window handle found for \"{0}\" but the window was identified as a web browser due to suffix \"{1}\"", 
                            SelectedOpenDocument,SelectedOpenDocument.Substring(SelectedOpenDocument.LastIndexOf('-')-1));
                        isWebBrowser = true;
                    }
                }
                return isWebBrowser;
            }
        }

        /// <summary>
        /// The result depends on both the mode and the selected title, so it is recomputed after
        /// either changes.
        /// </summary>
        private void SetEnableFocusSelection()
        {
            //If it's a web browser, don't allow unchecked "window should have focus"
            EnableFocusSelection = 
                DestinationApplication == DestinationApplicationSelection.Running && !SelectedOpenDocumentIsWebBrowser;                
        }
    }
}
