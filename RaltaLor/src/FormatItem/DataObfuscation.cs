/*
 * Masks text by replacing each character with a mask character while keeping the length. A caller
 * can supply characters to leave visible. Null or empty input gives an empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace RaltaLor.FormatItem
{
    internal static class DataObfuscation
    {
        #region Static Data

        public static char Character = '*';

        #endregion

        #region Static Methods

        public static string Obfuscate(string input)
        {
            return DataObfuscation.Obfuscate(input, null);
        }

        public static string Obfuscate(string input, List<char> ignore)
        {
            string output = string.Empty;

            if (!string.IsNullOrEmpty(input))
            {
                if (ignore == null || ignore.Count == 0)
                {
                    output = new string(DataObfuscation.Character, input.Length);
                }
                else
                {
                    // When there is an ignore list, each character is tested in turn. For example,
                    // "12-34" with ignore ['-'] gives "**-**".
                    foreach (var character in input)
                    {
                        output += ignore.Contains(character) ? character : '*';
                    }
                }
            }

            return output;
        }

        #endregion
    }
}
