using RaltaLor.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace RaltaLor.View
    {
    public partial class FormatItemImagePathConfigurationView : Window
        {
        public FormatItemImagePathConfigurationView()
            {
            InitializeComponent();
            }

        /// <summary>
        /// handles the OK button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
            {
            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return true, so the caller can tell OK from a cancel or close.
            DialogResult = true;
            }


        /// <summary>
        /// focus and select the image file name when it is loaded into the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
            {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
                {
                // Focusing and selecting all of the loaded text means the first keystroke replaces
                // the whole file name instead of appending to it.
                textbox.Focus();
                textbox.SelectAll();
                }
            }//close method



        /// <summary>
        /// handles the browse button for the image folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
            {
            FormatItemImagePathConfigurationViewModel model = DataContext as FormatItemImagePathConfigurationViewModel;
            if (model != null)
                {
                System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog();
                // The browser opens at the current folder. On cancel, ImageFolder keeps its
                // previous value.
                browser.SelectedPath = model.ImageFolder;
                browser.Description = "Please select the folder where Scan && Fill should store this image.";
                browser.ShowNewFolderButton = true;
                if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    model.ImageFolder = browser.SelectedPath;

                // Focus moves back to the OK button whether or not a folder was picked.
                this.okButton.Focus();
                }

            }//CLOSE method



        /// <summary>
        /// handles the "use default" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UseDefaultButton_Click(object sender, RoutedEventArgs e)
            {
            FormatItemImagePathConfigurationViewModel model = DataContext as FormatItemImagePathConfigurationViewModel;
            if (model != null)
                {
                // This replaces the folder set for this item with the configured images folder.
                model.ImageFolder = model.ConfigurationData.ImagesFolder;
                }
            }//CLOSE method

        }//CLOSE class
    }//CLOSE namespace
