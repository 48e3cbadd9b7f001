/*
 * Holds what an about view shows: a product name, an icon and a list of component name and version
 * pairs. Product, Icon and ComponentVersions announce a replaced value through OnPropertyChanged.
 * Changes inside the list are announced by the ObservableCollection itself, so callers can fill it
 * entry by entry with AddVersionInfo.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace RaltaLor.ViewModel
{
    public class AboutViewModel : ViewModelBase
    {
        private string _product;
        private ImageSource _icon;
        private ObservableCollection<ComponentVersionInfo> _componentVersions;

        public AboutViewModel()
        {
            // Created in the constructor so ClearVersions and AddVersionInfo can be called right
            // after construction without a null check.
            _componentVersions = new ObservableCollection<ComponentVersionInfo>();            
        }

        public string Product
        {
            get { return _product; }
            set
            {
                _product = value;
                OnPropertyChanged("Product");
            }
        }

        public ImageSource Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public void ClearVersions()
        {
            ComponentVersions.Clear();
        }

        /// <summary>
        /// Updates the first entry whose Name matches instead of adding a duplicate. The entry
        /// raises no change notification of its own, so it is replaced in ComponentVersions,
        /// which announces the replacement.
        /// </summary>
        public void AddVersionInfo(string name, string version)
        {
            // Names are compared with ordinal, case-sensitive string equality, so "Core" and
            // "core" become two separate entries.
            foreach(var componentName in ComponentVersions)
            {
                if (componentName.Name == name)
                {
                    // The method returns right after this assignment, so the foreach never moves
                    // on over a collection it has just changed.
                    ComponentVersions[ComponentVersions.IndexOf(componentName)] = new ComponentVersionInfo() { Name = name, Version = version };
                    return;
                }
            }
            
            var versionInfo = new ComponentVersionInfo()
            {
                Name = name,
                Version = version
            };
            ComponentVersions.Add(versionInfo);            
        }

        public ObservableCollection<ComponentVersionInfo> ComponentVersions
        {
            get { return _componentVersions; }
            set
            {
                _componentVersions = value;
                OnPropertyChanged("ComponentVersions");
            }
        }
    }

    public class ComponentVersionInfo
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }

}
