/*
 * Backs the details tab: a bindable collection of bitmap images refilled from the VideoOCRWrapper,
 * the frame currently shown, and a command that opens the configured images folder in the shell.
 * PopulateMyBitmapImages clears and refills the collection on the caller's thread, while
 * ClearMyBitmapImages marshals its clear onto the WPF dispatcher. Disposing also empties the
 * collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using RaltaLor.DataAccess;
using System.Windows.Input;
using RaltaLor.Model;
using RaltaLor.ViewModel;

namespace VelraVan.ViewModel
{
    internal sealed class DetailedImagesViewModel : ViewModelBase
    {
        private readonly VideoOCRWrapper _videoOCRWrapper;

        private ObservableCollection<BitmapImageData> _myBitmapImages;
        // Shows the frame on the details tab
        private BitmapImageData _mediaFrame;
        private RelayCommand _bBrowseDetailCommand;

        public DetailedImagesViewModel(VideoOCRWrapper videoOCRWrapper)
        {
            if (videoOCRWrapper == null)
            {
                // A null wrapper is rejected at construction, so the members below use it without
                // further checks.
                throw new ArgumentNullException("VideoOCRWrapper");
            }
            _videoOCRWrapper = videoOCRWrapper;
            _myBitmapImages = new ObservableCollection<BitmapImageData>();
        }

        public String Name
        {
            get { return VelraVan.Properties.Resources.Main_Tab2; }
        }

        public ObservableCollection<BitmapImageData> Photos
        {
            get 
            {
                return _myBitmapImages;
            }
            set 
            { 
                _myBitmapImages = value;
                OnPropertyChanged("Photos");
            }
        }

        public void PopulateMyBitmapImages()
        {
            // The same collection instance is cleared and refilled, so views bound to Photos keep
            // their binding and see the item changes; the Photos setter instead swaps the instance
            // and raises a notification.
            _myBitmapImages.Clear();
            foreach(RaltaLor.Model.BitmapImageData bitmapImage in _videoOCRWrapper.GetMyBitmapImages())
            {
                    _myBitmapImages.Add(bitmapImage);
            }
        }

        //  Details Tab
        public BitmapImageData MediaFrame
        {
            // Returns the frame to display on details tab
            get
            {
                return _mediaFrame;
            }
            set
            {
                // No notification is raised when an equal frame is assigned again.
                if (_mediaFrame != value)
                {
                    _mediaFrame = value;
                    OnPropertyChanged("MediaFrame");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The collection is cleared and the base Dispose called only while _disposed is still
            // false.
            if (!_disposed)
            {
                _myBitmapImages.Clear();
                base.Dispose(disposing);
            }
        }
        public void ClearMyBitmapImages()
        {
            // Without a running WPF Application nothing is cleared; Invoke is synchronous, so the
            // collection is already empty when this returns.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(
                                    new Action(() =>
                                    {
                                        _myBitmapImages.Clear();
                                    }));
            }
        }

        public ICommand bBrowseDetailCommand
        {
            get
            {
                if (_bBrowseDetailCommand == null)
                {
                    _bBrowseDetailCommand = new RelayCommand(
                        param => BrowseDetailCommandExecute(),
                        param => BrowseDetailCanExecute
                        );
                }
                return _bBrowseDetailCommand;
            }
        }

        private void BrowseDetailCommandExecute()
        {
            // The folder is read from the wrapper's configuration at click time; a start failure
            // is shown in a message box.
            var folderPath = _videoOCRWrapper.GetConfiguration().LocationOfMultipleImages;
            try
            {
                using (var p = new System.Diagnostics.Process { StartInfo = { FileName = folderPath } })
                    p.Start();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
        }
        private bool BrowseDetailCanExecute
        {
            get { return true; }
        }
    }
}
