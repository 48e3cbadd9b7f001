/*
 * Compares two format items for equal configuration. Shared properties are compared first. Only
 * when formatItem is one of the listed concrete types are that type's own settings compared as
 * well. Types outside the list, such as Time or Text, are judged on the shared properties alone,
 * so two Time items that differ only in Separator compare equal. A null on either side gives
 * false, even when both are null.
 */
using System;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
  public static class IFormatItemExtensionMethods
  {
    #region Public Methods
    /// <summary>
    /// The extra checks are chosen by formatItem's runtime type alone, and arg is cast to that same
    /// type. This relies on the earlier Type comparison having matched the two classes.
    /// </summary>
    public static bool Compare(this IFormatItem formatItem, IFormatItem arg)
    {
      //By default not equal unless proven equal
      bool result = false;
      
      //Check if passed valid object
      if ((formatItem != null) && (arg != null))
      {
        //basic stuff that's in all format items
        result = (formatItem.Type == arg.Type) &&
                 (formatItem.Format == arg.Format) &&
                 (formatItem.Description == arg.Description) &&
                 (formatItem.Level == arg.Level) &&
                 (formatItem.Value == arg.Value);

        //Further check if basic is ok
        if (result)
        {
          //What type of format item is it?
          if (formatItem is FormatItemAAMVA)
          {
            // AAMVA items must also match on data type, date format and date separator.
            result = ((result) &&
              (((FormatItemAAMVA)formatItem).DataType == ((FormatItemAAMVA)arg).DataType) && 
              (((FormatItemAAMVA)formatItem).DateFormat == ((FormatItemAAMVA)arg).DateFormat) && 
              (((FormatItemAAMVA)formatItem).DateSeparator == ((FormatItemAAMVA)arg).DateSeparator));
          }
          else if (formatItem is FormatItemBarCodeContent)
          {
            result = ((result) &&
              (((FormatItemBarCodeContent)formatItem).Item == ((FormatItemBarCodeContent)arg).Item ));
          }
          else if (formatItem is FormatItemBarCodeInfo)
          {
            result = ((result) &&
              (((FormatItemBarCodeInfo)formatItem).Item == ((FormatItemBarCodeInfo)arg).Item ));
          }
          else if (formatItem is FormatItemBarCodeType)
          {
            result = ((result) &&
              (((FormatItemBarCodeType)formatItem).Item == ((FormatItemBarCodeType)arg).Item ));
          }
          else if (formatItem is FormatItemDate)
          {
            // Date items add only a Separator check to the shared fields.
            result = ((result) &&
              (((FormatItemDate)formatItem).Separator == ((FormatItemDate)arg).Separator ));
          }
          else if (formatItem is FormatItemImagePath)
          {
            result = ((result) &&
              (((FormatItemImagePath)formatItem).FolderPath == ((FormatItemImagePath)arg).FolderPath ));
          }
          else if (formatItem is FormatItemKeyPress)
          {
            // Key presses match only when all four modifier flags, the key code and the key count
            // agree; Ctrl+Tab with a count of 1 differs from a count of 2.
            result = ((result) &&
              (((FormatItemKeyPress)formatItem).Alt == ((FormatItemKeyPress)arg).Alt) && 
              (((FormatItemKeyPress)formatItem).Control == ((FormatItemKeyPress)arg).Control) && 
              (((FormatItemKeyPress)formatItem).Shift == ((FormatItemKeyPress)arg).Shift) && 
              (((FormatItemKeyPress)formatItem).Windows == ((FormatItemKeyPress)arg).Windows) && 
              (((FormatItemKeyPress)formatItem).KeyCode == ((FormatItemKeyPress)arg).KeyCode) && 
              (((FormatItemKeyPress)formatItem).KeyCount == ((FormatItemKeyPress)arg).KeyCount));
          }
          else if (formatItem is FormatItemMRZ)
          {
            // MRZ items add six more property checks on top of the shared ones.
            result = ((result) &&
              (((FormatItemMRZ)formatItem).DataType == ((FormatItemMRZ)arg).DataType) && 
              (((FormatItemMRZ)formatItem).DateFormat == ((FormatItemMRZ)arg).DateFormat) &&
              (((FormatItemMRZ)formatItem).DateSeparator == ((FormatItemMRZ)arg).DateSeparator) &&
              (((FormatItemMRZ)formatItem).IsRFID == ((FormatItemMRZ)arg).IsRFID) &&
              (((FormatItemMRZ)formatItem).MRZFormat == ((FormatItemMRZ)arg).MRZFormat) &&
              (((FormatItemMRZ)formatItem).OutputCountryName == ((FormatItemMRZ)arg).OutputCountryName));
          }
        }
      }

      // Example: two Text items with Value "ABC" at Level 0 and Level 1 return false, since Level
      // is part of the shared test.
      return result;
    }
    #endregion
  }
}
