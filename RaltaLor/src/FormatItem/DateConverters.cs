namespace RaltaLor.FormatItem {
    using NLog;
    using System;

    public static class DateConverters {

        #region Private Fields
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Static Methods
        /// <summary>
        /// Normalises the year in a DOB, expiry, or issue date.
        /// Note that the year, as supplied, must
        /// be in the range 00-99 (2-digit)
        /// 
        /// We assume that DOB is not less than 100 years ago, and
        /// there are no issue dates, or DOBs 
        /// </summary>
        public static int NormaliseYear(int year, bool dob) {
            // Adds a century to a two-digit year. For a DOB, 30 becomes 1930 if 2030 is after the
            // current year, otherwise 2030. Non-DOB years always become 20xx.
            int normalisedYear = year;

            if (dob) {
                if ((2000 + year) > DateTime.Now.Year)
                    normalisedYear += 1900;
                else
                    normalisedYear += 2000;
            }
            else {
                normalisedYear += 2000;
            }
            return normalisedYear;
        }

        /// <summary>
        /// Takes a string containing yymmdd and returns a string containing the date in the given format
        /// </summary>
        public static string YYMMDDToDateString(string text, string format, bool dob) {

            string str = String.Empty;

            if (!String.IsNullOrEmpty(text)) {
                if (text.Length == 6) {
                    try {
                        int year = System.Convert.ToInt32(text.Substring(0, 2));
                        int month = System.Convert.ToInt32(text.Substring(2, 2));
                        int day = System.Convert.ToInt32(text.Substring(4, 2));

                        // Building the date with a 20xx year first checks month and day, including
                        // 29 February, before any century shift.
                        DateTime dt = new DateTime(2000 + year, month, day);
                        // The century is adjusted only for four-digit-year formats; two-digit
                        // output looks the same in either century.
                        if (!String.IsNullOrEmpty(format) && format.Contains("yyyy"))
                            dt = dt.AddYears(NormaliseYear(year, dob) - 2000 - year);

                        // If format is empty, default to European format
                        if (String.IsNullOrEmpty(format))
                            format = "dd MMM yy";
                        str = dt.ToString(format);
                    }
                    catch (Exception Exc) {
                        // On failure the error is logged and an empty string is returned.
                        _logger.Error("Date conversion failed for \"{0}\"", text, Exc);
                    }
                }
                else {
                    _logger.Error("\"{0}\" is not a valid YYMMDD date", text);
                }
            }
            return str;
        }

        /// <summary>
        /// Parses ddMMyyyy, for example "25122020" gives 25 Dec 2020. Empty input gives
        /// DateTime.MinValue, any other length gives today, and bad digits or an invalid date
        /// throw.
        /// </summary>
        public static DateTime DDMMYYYYConversion(string date) {
            if (String.IsNullOrEmpty(date)) {
                return new DateTime();
            }
            if (date.Length == 8) {
                int day = System.Convert.ToInt32(date.Substring(0, 2));
                int month = System.Convert.ToInt32(date.Substring(2, 2));
                int year = System.Convert.ToInt32(date.Substring(4, 4));

                return new DateTime(year, month, day);
            }

            return DateTime.Today;
        }

        public static string DDMMYYYYConversion(DateTime date) {
            // Formats back to ddMMyyyy, the inverse of the string overload.
            return date.Day.ToString("00") + date.Month.ToString("00") + date.Year.ToString("0000");
        }
        #endregion
    }
}
