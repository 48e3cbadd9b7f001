/*
 * Maps each value of an enum type to a readable label made by splitting its name at capital
 * letters.
 */
namespace RaltaLor.FormatItem
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class EnumItemMap
    {
        public static Dictionary<T, string> Build<T>() where T : struct, IConvertible
        {
            var dict = new Dictionary<T, string>();

            if (!typeof(T).IsEnum) {
                throw new ArgumentException("Error: EnumItemMap.Build<T>() => T must be an enumerated type");
            }

            var e = Enum.GetValues(typeof(T));

            foreach (var x in e)
            {
                // Breaks after a non-capital before a capital, or before a capital followed by a
                // non-capital; for example, RFIDImagePath becomes RFID Image Path, and Trim drops
                // the leading space.
                Regex italicReg = new Regex("(?<=[^A-Z])(?=[A-Z]) | (?=[A-Z][^A-Z])", RegexOptions.IgnorePatternWhitespace);
                dict[(T)x] = italicReg.Replace(x.ToString(), " ").Trim();
            }

            return dict;
        }
    }
}
