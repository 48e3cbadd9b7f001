/*
 * Binding converter whose Convert always yields an empty string, whatever value, target type or
 * culture arrives.
 */
using System;
using System.Windows.Data;
using RaltaLor.Model;

namespace VelraVan.ViewModel.Convertors
{
    public class WeightMeasureConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverse conversion discards the edited value and returns null.
            return null;
        }
    }
}
