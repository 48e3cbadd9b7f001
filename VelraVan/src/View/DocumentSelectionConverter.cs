/*
 * Translates between the view model's selected document type and an integer for WPF data binding,
 * in both directions. Convert maps each enumeration member to a fixed number from 0 to 7, and
 * ConvertBack maps those numbers back to the same members, so the two tables must be edited
 * together. None and Passport both map to 0, and 0 converts back to Passport.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VelraVan.View
{
    class DocumentSelectionConverter : IValueConverter
    {
        /// <summary>
        /// Unboxes value as the enumeration, so a null or a value of another type throws rather
        /// than falling to the default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays 0 for any enumeration value not listed below, for example a number cast to the
            // enum that has no named member.
            int result = 0;
            switch ((VelraVan.ViewModel.ImageViewModel.SelectedDocumentType)value)
            {
                // None shares 0 with Passport, so the integer side cannot tell them apart.
                case ViewModel.ImageViewModel.SelectedDocumentType.None:
                    result = 0;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.Passport:
                    result = 0;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.IDCard:
                    result = 1;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.DrivingLicence:
                    result = 2;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.BankCard:
                    result = 3;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.SwipeCard:
                    result = 4;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.SmartCard:
                    result = 5;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.SpecialBarcode:
                    result = 6;
                    break;
                case ViewModel.ImageViewModel.SelectedDocumentType.SpecialBarcodeExtra:
                    result = 7;
                    break;
            }

            // The result is always a boxed int; targetType, parameter and culture are not used.
            return result;
        }

        /// <summary>
        /// Expects a boxed int; unboxing null or any other type throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Kept for integers outside 0 to 7, such as -1 or 8, which therefore come back as
            // None.
            VelraVan.ViewModel.ImageViewModel.SelectedDocumentType result = ViewModel.ImageViewModel.SelectedDocumentType.None;
            switch ((int)value)
            {
                case 0:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.Passport;
                    break;
                case 1:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.IDCard;
                    break;
                case 2:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.DrivingLicence;
                    break;
                case 3:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.BankCard;
                    break;
                case 4:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.SwipeCard;
                    break;
                case 5:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.SmartCard;
                    break;
                case 6:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.SpecialBarcode;
                    break;
                case 7:
                    result = ViewModel.ImageViewModel.SelectedDocumentType.SpecialBarcodeExtra;
                    break;
            }

            return result;
        }
    }
}
