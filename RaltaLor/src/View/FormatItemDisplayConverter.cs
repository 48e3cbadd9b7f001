/*
 * Turns a format item into the one-line text a WPF binding shows for it, picking a prefix and
 * layout from the item's concrete type. In long form each line is indented four spaces per nesting
 * level and tagged TEXT, FIELD, KEY or DATA. Passing "ShortForm" as the converter parameter drops
 * both the indent and the tag. IF items call Convert on their left-hand item in short form to
 * embed it, then show the operator and the right-hand value, with dates, ages and validity periods
 * shown in their own way. Conversion works only toward string.
 */
using System;
using System.Windows.Data;
using RaltaLor.FormatItem;
using System.Text;

namespace RaltaLor.View
{
    [ValueConversion(typeof(IFormatItem), typeof(string))]
    public class FormatItemDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            // Both guards throw NotSupportedException, so a null value or a non-string target
            // fails instead of showing blank text.
            if (targetType != typeof(string)) throw new NotSupportedException();

            IFormatItem fi = value as IFormatItem;
            if (fi == null) throw new NotSupportedException();

            StringBuilder stringOut = new StringBuilder();

            // System.Convert is qualified because this class's own Convert method would hide it; a
            // null parameter becomes an empty string, so only the exact text "ShortForm" selects
            // short form.
            bool shortForm = System.Convert.ToString(parameter) == "ShortForm";
            if (!shortForm)
            {
                // Four spaces per level, so Level 2 gives eight spaces; Level 0 or less adds none.
                for (int i = 0; i < fi.Level; ++i)
                    stringOut.Append("    ");
            }

            // Type tests run in this order and the first match decides the layout; an item
            // matching none of them falls through to the generic branch at the end.
            if (fi as FormatItemText != null)
            {
                if (!shortForm)
                    stringOut.Append("TEXT ");
                stringOut.Append("\"");
                stringOut.Append(fi.Value);
                stringOut.Append("\"");
            }
            else if (fi as FormatItemFieldCode != null || fi as FormatItemDate != null || fi as FormatItemTime != null)
            {
                if (!shortForm)
                    stringOut.Append("FIELD ");
                stringOut.Append(fi.Description);
            }
            else if (fi as FormatItemKeyPress != null)
            {
                FormatItemKeyPress keyFi = fi as FormatItemKeyPress;
                if (!shortForm)
                    stringOut.Append("KEY ");
                stringOut.Append(keyFi.Description);
                // A count of 1 gets no multiplier; in long form at Level 0, KeyCount 3 gives "KEY
                // <Description> x 3".
                if (keyFi.KeyCount > 1)
                    stringOut.Append(string.Format(" x {0}", keyFi.KeyCount));
            }
            else if (fi as FormatItemMRZ != null
                || fi as FormatItemMSR != null
                || fi as FormatItemSmartCard != null
                || (fi as FormatItemBarCodeInfo) != null
                || (fi as FormatItemBarCodeType) != null
                || (fi as FormatItemBarCodeContent) != null
                || (fi as FormatItemAAMVA) != null)
            {
                if (!shortForm)
                    stringOut.Append("DATA ");
                // Barcode type and content items get a "Barcode" label and smart card items get
                // "SC"; every other data item, barcode info included, shows its Type before the
                // Description.
                if ((fi as FormatItemBarCodeType) != null || (fi as FormatItemBarCodeContent) != null)
                {
                    stringOut.Append("Barcode ");
                    stringOut.Append(fi.Description);
                }
                else
                    if (fi as FormatItemSmartCard != null)
                   {
                       stringOut.Append("SC ");
                       stringOut.Append(fi.Description);
                   }
                else
                   {
                       // Only an MRZ item with IsRFID set gets the extra "RFID " label ahead of
                       // its Type.
                       if (((fi as FormatItemMRZ) != null) && (fi as FormatItemMRZ).IsRFID)
                           stringOut.Append("RFID ");
                       stringOut.Append(fi.Type);
                       stringOut.Append(" ");
                       stringOut.Append(fi.Description);
                   }
            }

            // display the nice version IF LHS == RHS
            else if (fi as FormatItemConditionalIf != null)
            {
                FormatItemConditionalIf ifItem = fi as FormatItemConditionalIf;
                // The IF label, like ELSE, END IF and the image DATA label below, is written in
                // short form too; only the indent is dropped.
                stringOut.Append("IF ");
                if (ifItem.LHS != null)
                {
                    stringOut.Append(" '");
                    // The recursive call with "ShortForm" renders the left-hand item with no
                    // indent or type tag, and Trim strips edge spaces before it is quoted.
                    stringOut.Append((Convert(ifItem.LHS, typeof(string), "ShortForm", culture) as string).Trim());
                    stringOut.Append("' ");
                }
                else
                {
                    stringOut.Append(" '?' ");
                }
                stringOut.Append(ifItem.ComparisonOperator);
                // The date layouts apply only when the left-hand item exists and its Format is
                // Date; in every other case RHS is quoted as it stands.
                if (ifItem.LHS != null && ifItem.LHS.Format == ValueFormat.Date)
                {
                    string rhs = ifItem.RHS;
                    if (string.IsNullOrEmpty(rhs))
                    {
                        rhs = "-";
                    }
                    if (!string.IsNullOrEmpty(ifItem.RHS))
                    {
                        // Age and validity operators treat RHS as a count: RHS "18" with "Check
                        // Age >=" appends " 18 Years". Other date operators parse RHS as a
                        // day-month-year date and show it as a short date.
                        if (ifItem.ComparisonOperator=="Check Age >=" || ifItem.ComparisonOperator=="Check Age <")
                        {
                            stringOut.Append(" ");
                            stringOut.Append(rhs);
                            stringOut.Append(" Years");
                        }
                        else
                            if (ifItem.ComparisonOperator == "Check Validity >=" || ifItem.ComparisonOperator == "Check Validity <")
                            {
                                stringOut.Append(" ");
                                stringOut.Append(rhs);
                                stringOut.Append(" Months");
                            }
                        else
                        {
                            stringOut.Append(" \"");
                            if (string.IsNullOrEmpty(ifItem.RHS))
                            {
                                stringOut.Append("-");
                            }
                            else
                            {
                                stringOut.Append(DateConverters.DDMMYYYYConversion(ifItem.RHS).ToShortDateString());
                            }

                            stringOut.Append("\"");
                        }
                    }
                    else
                    {
                        // An empty RHS on a date comparison is shown as a comparison against the
                        // current date.
                        stringOut.Append(" '");
                        stringOut.Append(" Current Date");
                        stringOut.Append("'");
                    }

                }
                else
                {
                    stringOut.Append(" \"");
                    // A null or empty RHS still prints an empty pair of quotes.
                    if (!string.IsNullOrEmpty(ifItem.RHS))
                        stringOut.Append(ifItem.RHS);
                    stringOut.Append("\"");
                }
            }
            else if (fi as FormatItemConditionalElse != null)
            {
                stringOut.Append("ELSE");
            }
            else if (fi as FormatItemConditionalEndIf != null)
            {
                stringOut.Append("END IF");
            }
            else if (fi as FormatItemImage != null)
            {
                stringOut.Append("DATA ");
                stringOut.Append(fi.Description);
            }
            else // all others are a straight output of the item
            {
                stringOut.Append(fi.Type);
                stringOut.Append(" ");
                stringOut.Append(fi.Description);
            }
            return stringOut.ToString();
        }

        /// <summary>
        /// Display is one-way; a binding that writes a value back gets NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
