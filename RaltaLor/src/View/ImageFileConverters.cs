/*
 * Four WPF converters turn image file extension and filename format enum values into display
 * strings through EnumMemberNameConverter. The single-value converters work both ways, so a
 * selected string maps back to its enum member. The list converters build a new string collection
 * for use as an item source and refuse conversion back.
 */
using System;
using System.Windows.Data;
using RaltaLor.Model;
using System.Collections.ObjectModel;
using System.Linq;

namespace RaltaLor.View
{
    [ValueConversion(typeof(ImageFileExtension), typeof(string))]
    class ImageFileExtensionConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so null or a value of another type throws instead of
            // returning null.
            return EnumMemberNameConverter<ImageFileExtension>.EnumMemberToString((ImageFileExtension)value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as cast turns any non-string value into null before the lookup.
            return EnumMemberNameConverter<ImageFileExtension>.StringToEnumMember(value as string);
        }
    }


    [ValueConversion(typeof(ObservableCollection<ImageFileExtension>), typeof(ObservableCollection<string>))]
    class ImageFileExtensionListConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other input type, null included, gives null instead of an error.
            ObservableCollection<ImageFileExtension> c = value as ObservableCollection<ImageFileExtension>;
            if (c == null) return null;
            // The result is a separate collection copied in source order, so items added to the
            // source later do not show up in it until the binding converts again.
            return new ObservableCollection<string>((from n in c select EnumMemberNameConverter<ImageFileExtension>.EnumMemberToString(n)).ToList());

        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // These lists are display-only, so any write back throws.
            throw new Exception();
        }
    }


    [ValueConversion(typeof(ImageFilenameFormat), typeof(string))]
    class ImageFileNameFormatConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Same unboxing rule as the extension converter: null or a value of another type
            // throws.
            return EnumMemberNameConverter<ImageFilenameFormat>.EnumMemberToString((ImageFilenameFormat)value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EnumMemberNameConverter<ImageFilenameFormat>.StringToEnumMember(value as string);
        }
    }


    [ValueConversion(typeof(ObservableCollection<ImageFilenameFormat>), typeof(ObservableCollection<string>))]
    class ImageFileNameFormatListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a different collection type gives null.
            ObservableCollection<ImageFilenameFormat> c = value as ObservableCollection<ImageFilenameFormat>;
            if (c == null)
                return null;

            return new ObservableCollection<string>((from n in c select EnumMemberNameConverter<ImageFilenameFormat>.EnumMemberToString(n)).ToList());

        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception();
        }
    }
}
