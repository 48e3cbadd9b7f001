/*
 * WPF binding converter that ignores the bound value, target type, parameter and culture, and
 * always displays an empty string.
 */
using System;
using System.Windows.Data;
using RaltaLor.Model;

namespace VelraVan.ViewModel.Convertors
{
    public class HeightMeasureConvertor :IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value pushed back through a two-way binding becomes null.
            return null;
        }
    }
}
