using RaltaLor.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace RaltaLor.View
    {
    /// <summary>
    /// Represents a window that let's someone enter a string.
    /// </summary>
    public partial class EnterStringView : Window
        {
        public EnterStringView()
            {
            InitializeComponent();
            }


        /// <summary>
        /// displays the window and populates the passed value with text information
        /// entered by the user.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="caption"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool DoShowDialog(Window owner, string title, string caption, ref string text)
            {
            // The method returns true only when OK set DialogResult. Only then is text
            // overwritten; otherwise the caller's value is left as it was.
            EnterStringView window = new EnterStringView();
            window.Owner = System.Windows.Application.Current.MainWindow;
            EnterStringViewModel model = new EnterStringViewModel();
            model.Title = title;
            model.Caption = caption;
            model.Text = text;
            window.DataContext = model;
            // This replaces the main window assigned above, so the caller's owner wins. A null
            // owner leaves the window without one.
            window.Owner = owner;
            bool result = false;
            if (window.ShowDialog() == true)
                {
                result = true;
                text = model.Text;
                }//CLOSE if

            return result;
            }//CLOSE method


        /// <summary>
        /// called when the OK button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
            {
            // Setting DialogResult closes the window and is the only way DoShowDialog reports
            // success.
            DialogResult = true;
            }


        /// <summary>
        /// called when the textbox is loaded into the view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
            {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
                {
                // Focusing and selecting all of the prefilled text lets the user overwrite it by
                // typing straight away.
                textbox.Focus();
                textbox.SelectAll();
                }
            }//close method

        }//CLOSE class
    }//CLOSE namespace
