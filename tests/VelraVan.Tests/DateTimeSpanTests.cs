/*
 * Checks two DateTimeSpan helpers: CompareDates gives the same calendar difference in either
 * argument order, and MakeDateTimeFrom4DigitYear reads a day-first date or falls back to a fixed
 * date.
 */
using System;
using RaltaLor.Model;
using Xunit;

namespace VelraVan.Tests
{
    public class DateTimeSpanTests
    {
        [Fact]
        public void CompareDatesGivesTheCalendarDifferenceWhicheverDateComesFirst()
        {
            var earlier = new DateTime(2020, 1, 31, 8, 0, 0);
            var later = new DateTime(2021, 3, 2, 10, 30, 15);

            foreach (var span in new[] { DateTimeSpan.CompareDates(earlier, later), DateTimeSpan.CompareDates(later, earlier) })
            {
                // For both orders the expected result is 1 year, 1 month, 2 days, 2 h 30 min 15 s.
                Assert.Equal(new[] { 1, 1, 2, 2, 30, 15 }, new[] { span.Years, span.Months, span.Days, span.Hours, span.Minutes, span.Seconds });
            }
        }

        [Fact]
        public void AFourDigitYearDateTooShortToReadGivesTheFallbackDate()
        {
            // "12/08/1974" is read day first as 12 August; input too short to read gives 1 January
            // 1970.
            Assert.Equal(new DateTime(1974, 8, 12), DateTimeSpan.MakeDateTimeFrom4DigitYear("12/08/1974"));
            Assert.Equal(new DateTime(1970, 1, 1), DateTimeSpan.MakeDateTimeFrom4DigitYear(""));
        }
    }
}
