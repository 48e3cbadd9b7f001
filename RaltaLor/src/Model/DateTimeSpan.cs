/*
 * Represents a calendar difference as years, months, days and a sub-day remainder, and holds
 * static date helpers: a month count, CompareDates to build a span, three string-to-DateTime
 * parsers and an age calculation. CompareDates steps from the earlier date with AddYears,
 * AddMonths and AddDays, so month lengths and leap days are respected rather than averaged. The
 * parsers return fixed fallback dates for rejected or unparsable input and log caught parse
 * exceptions through the shared static logger.
 */
using NLog;
using System;

namespace RaltaLor.Model
{


	/// <summary>
	/// Immutable once built; a default value has every part zero.
	/// </summary>
	public struct DateTimeSpan
	{
		private readonly int years;
		private readonly int months;
		private readonly int days;
		private readonly int hours;
		private readonly int minutes;
		private readonly int seconds;
		private readonly int milliseconds;

		public DateTimeSpan(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
		{
			this.years = years;
			this.months = months;
			this.days = days;
			this.hours = hours;
			this.minutes = minutes;
			this.seconds = seconds;
			this.milliseconds = milliseconds;
		}

		public int Years
		{
			get { return years; }
		}

		public int Months
		{
			get { return months; }
		}

		public int Days
		{
			get { return days; }
		}

		public int Hours
		{
			get { return hours; }
		}

		public int Minutes
		{
			get { return minutes; }
		}

		public int Seconds
		{
			get { return seconds; }
		}

		public int Milliseconds
		{
			get { return milliseconds; }
		}

        /// <summary>
        /// Return month different betwwen 2 date
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
		public static int MonthDiff(DateTime d1, DateTime d2)
		{
			// Whichever branch runs, the result equals (d1.Year - d2.Year) * 12 + d1.Month -
			// d2.Month, ignoring days; d1 in March and d2 in November of the year before gives 3 +
			// 12 - 11 + 0 = 4, and an earlier d1 gives a negative count.
			int retVal = 0;
			if (d1.Month < d2.Month)
			{
				retVal = d1.Month + 12 - d2.Month;
				retVal += ((d1.Year - 1) - d2.Year) * 12;
			}
			else
			{
				retVal = d1.Month - d2.Month;
				retVal += (d1.Year - d2.Year) * 12;
			}
			return retVal;
		}

        /// <summary>
        /// Compare dates to return absoulute time
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <returns></returns>
		public static DateTimeSpan CompareDates(DateTime date1, DateTime date2)
		{
			// Ordering the pair keeps the span non-negative whichever argument is later.
			if (date2 < date1)
			{
				DateTime temp = date1;
				date1 = date2;
				date2 = temp;
			}

			DateTime current = date1;
			int years = 0;
			int months = 0;
			int days = 0;

			Phase phase = Phase.Years;
			DateTimeSpan span = new DateTimeSpan();

			while (phase != Phase.Done)
			{
				switch (phase)
				{
					case Phase.Years:
						// Each phase re-adds its whole count to the same anchor and keeps the
						// largest count that does not pass date2; 31 Jan 2020 to 1 Mar 2021 gives
						// 1 year (anchor 31 Jan 2021), 1 month (AddMonths clamps to 28 Feb 2021)
						// and 1 day, with a zero remainder.
						if (current.AddYears(years + 1) > date2)
						{
							phase = Phase.Months;
							current = current.AddYears(years);
						}
						else
						{
							years++;
						}
						break;
					case Phase.Months:
						if (current.AddMonths(months + 1) > date2)
						{
							phase = Phase.Days;
							current = current.AddMonths(months);
						}
						else
						{
							months++;
						}
						break;
					case Phase.Days:
						if (current.AddDays(days + 1) > date2)
						{
							current = current.AddDays(days);
							// Adding days + 1 already passed date2, so this remainder is under a
							// day and only its hour, minute, second and millisecond parts are
							// kept.
							var timespan = date2 - current;
							span = new DateTimeSpan(years, months, days, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
							phase = Phase.Done;
						}
						else
						{
							days++;
						}
						break;
				}
			}

			return span;
		}

        /// <param name="ageValue">DOB</param>
        /// <returns></returns>
		public static DateTime MakeDateTimeFrom2DigitYear(string ageValue)
		{
			
			// Expects six digits as YYMMDD; too long or non-digit input gives 1 Jan 1970, while
			// shorter digit strings, including empty, fail in Substring and get the 2015 fallback
			// below.
			if (ageValue.Length > 6)
			{
				return new DateTime(1970, 01, 01);
			}
			foreach (char c in ageValue)
			{
				if (!Char.IsDigit(c))
				{
					return new DateTime(1970, 01, 01);
				}
			}

			string twoDigitYear;
			short yearFromSeed;
			short yearFromCurrent;
			short month;
			short day;
			DateTime DOB;
			try
			{
				// Year two character
				twoDigitYear = ageValue.Substring(0, 2);
				yearFromSeed = Int16.Parse("19" + twoDigitYear);
				yearFromCurrent = Int16.Parse("20" + twoDigitYear);

				// Month two characters
				month = Int16.Parse(ageValue.Substring(2, 2));

				// Day two characters
				day = Int16.Parse(ageValue.Substring(4, 2));

				// 20YY is used unless it lies after the current year, then 19YY; digits equal to
				// the current two-digit year still map to this century.
				if (yearFromCurrent > DateTime.Now.Year)
				{
					DOB = new DateTime(yearFromSeed, month, day);
				}
				else
				{
					DOB = new DateTime(yearFromCurrent, month, day);
				}
			}
			catch (ArgumentNullException e)
			{
				// Parse and construction errors, such as month 13 or day 31 in a 30-day month, are
				// logged and map to 1 Jan 2015, unlike the 1970 shape checks above.
				nlog.Error("MakeDateTime  -ImageviewModel " + e.ToString());
				return new DateTime(2015, 01, 01);
			}
			catch (FormatException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
				return new DateTime(2015, 01, 01);
			}
			catch (OverflowException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
				return new DateTime(2015, 01, 01);
			}
			catch (ArgumentOutOfRangeException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
				return new DateTime(2015, 01, 01);
			}
			
			return DOB;
		}

		public static DateTime MakeDateTimeFromAmericanFormat(string DateStr)
		{
			// Expects MMDDYYYY with no separators; shorter input fails in Substring and, like
			// non-digits or an invalid month or day, is logged and ends at 1970.
			if (DateStr.Length > 8)
			{
				return new DateTime(1970, 01, 01);
			}
			try
			{
				short year = Int16.Parse(DateStr.Substring(4, 4));
				short day = Int16.Parse(DateStr.Substring(2, 2));
				short month = Int16.Parse(DateStr.Substring(0, 2));
				DateTime DOB = new DateTime(year, month, day);
				return DOB;
			}
			catch (ArgumentNullException e)
			{
				nlog.Error("MakeDateTime  -ImageviewModel " + e.ToString());
			}
			catch (FormatException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			catch (OverflowException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			catch (ArgumentOutOfRangeException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			return new DateTime(1970, 01, 01);
		}

		public static DateTime MakeDateTimeFrom4DigitYear(string DateStr)
		{
			// Expects DD/MM/YYYY, day first; a longer input, or one too short for the slashes,
			// gives the fallback date.
			if (DateStr.Length > 10 || DateStr.Length < 6)
			{
				return new DateTime(1970, 01, 01);
			}
			if (DateStr[2] != '/' || DateStr[5] != '/')
			{
				return new DateTime(1970, 01, 01);
			}
			try
			{
				// Substring(6, 4) needs exactly 10 characters, so 6 to 9 character inputs that
				// pass the slash checks are caught and return 1970.
				short year = Int16.Parse(DateStr.Substring(6, 4));
				short month = Int16.Parse(DateStr.Substring(3, 2));
				short day = Int16.Parse(DateStr.Substring(0, 2));
				DateTime DOB = new DateTime(year, month, day);
				return DOB;
			}
			catch (ArgumentNullException e)
			{
				nlog.Error("MakeDateTime  -ImageviewModel " + e.ToString());
			}
			catch (FormatException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			catch (OverflowException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			catch (ArgumentOutOfRangeException e)
			{
				nlog.Error("MakeDateTime -ImageviewModel " + e.ToString());
			}
			return new DateTime(1970, 01, 01);
		}

        /// <summary>
        /// Based on DOB calculate patient Age
        /// </summary>
        /// <param name="dateOfBirth"></param>
        /// <returns></returns>
		public static string CalculateAge(DateTime dateOfBirth)
		{
			// An unset date of birth, default(DateTime), has no age.
			if(dateOfBirth == default(DateTime))
			{
				return "";
			}
			// AddYears clamps 29 February to 28 February in non-leap years, so someone born on a
			// leap day gains a year on 28 February.
			int ageYear = DateTime.Now.Year - dateOfBirth.Year;

			// One year less until this year's birthday.
			if (DateTime.Now.Date < dateOfBirth.Date.AddYears(ageYear))
				ageYear = ageYear - 1;

			return ageYear.ToString();
		}
		static Logger nlog = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Drives CompareDates in the fixed order Years, Months, Days, Done.
		/// </summary>
		private enum Phase
		{
			Years,
			Months,
			Days,
			Done
		}
	}
}
