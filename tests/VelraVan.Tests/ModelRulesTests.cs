/*
 * Checks model rules without any reader attached: the expiry state a validation field's date
 * gives, how the validation view model maps validation positions to properties, how raw MRZ text
 * is split into lines and decoded by position, and how licence barcode fields become names and
 * split dates. Each test builds its input in memory and asserts on the resulting properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using VelraVan.ViewModel;
using Xunit;

namespace VelraVan.Tests
{
    public class ModelRulesTests
    {
        [Theory]
        [InlineData(-1, ExpiryState.Expired)]
        [InlineData(0, ExpiryState.Expired)]
        [InlineData(1, ExpiryState.CloseToExpiryDate)]
        [InlineData(5, ExpiryState.CloseToExpiryDate)]
        [InlineData(6, ExpiryState.Good)]
        public void AnExpiryDateIsExpiredThisMonthAndCloseForFiveMonths(int monthsAhead, ExpiryState expected)
        {
            // The date is written with the invariant culture in day/month/year form, so the
            // outcome does not depend on the machine's culture. The cases show that today or a
            // month back is Expired, one to five months ahead is CloseToExpiryDate and six months
            // ahead is Good.
            string expiry = DateTime.Now.AddMonths(monthsAhead).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            Assert.Equal(expected, new ValidationData(10, "Expiry Date", expiry).ExpiryState);
        }

        [Fact]
        public void AValidationResultFillsTheFieldAtEachPosition()
        {
            ValidationClass result = new ValidationClass();
            // Each position from Validation_Type to Validation_Result gets a value carrying its
            // own number, so a wrong value names the position it was read from; positions 7, 8 and
            // 9 must reach PlaceOfBirth, Nationality and DocumentNumber.
            for (int position = VideoOCRWrapper.Validation_Type; position <= VideoOCRWrapper.Validation_Result; position++)
            {
                result.Data.Add(new ValidationData(position, "Field", "Value " + position));
            }
            ValidationViewModel view = new ValidationViewModel();

            view.ValidationUpdateEvent(result);

            Assert.Equal(new[] { "Value 7", "Value 8", "Value 9" }, new[] { view.PlaceOfBirth, view.Nationality, view.DocumentNumber });
        }

        [Fact]
        public void OnlyAReadableExpiryDateHasAnExpiryState()
        {
            string lastYear = DateTime.Now.AddYears(-1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            // Two dates stay Good even though both lie in the past: one not in day/month/year
            // form, and one readable date on a field with another position and name.
            Assert.Equal(ExpiryState.Good, new ValidationData(10, "Expiry Date", "2019-01-01").ExpiryState);
            Assert.Equal(ExpiryState.Good, new ValidationData(6, "Date Of Birth", lastYear).ExpiryState);
        }

        [Theory]
        [InlineData("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<L898902C36UTO7408122F1204159ZE184226B<<<<<10", "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<", "L898902C36UTO7408122F1204159ZE184226B<<<<<10", null)]
        [InlineData("I<UTOD231458907<<<<<<<<<<<<<<<7408122F1204159UTO<<<<<<<<<<<6ERIKSSON<<ANNA<MARIA<<<<<<<<<<", "I<UTOD231458907<<<<<<<<<<<<<<<", "7408122F1204159UTO<<<<<<<<<<<6", "ERIKSSON<<ANNA<MARIA<<<<<<<<<<")]
        [InlineData("ONE\nTWO\nTHREE", "ONE", "TWO", "THREE")]
        [InlineData("NOT AN MRZ", "NOT AN MRZ", null, null)]
        public void RawMrzTextIsSplitIntoItsLines(string raw, string one, string two, string three)
        {
            // The 88-character passport text splits into two 44-character lines and the
            // 90-character card text into three of 30. Newline-separated text splits at each
            // newline. Text matching none of these stays whole in line one, with the other lines
            // null.
            MsrRawData lines = MsrRawData.Decode(raw);

            Assert.Equal(new[] { one, two, three }, new[] { lines.LineOneData, lines.LineTwoData, lines.LineThreeData });
        }

        [Fact]
        public void AnIdCardMrzIsDecodedByPositionAndItsCountriesNamed()
        {
            // The decoder is found by name through reflection and invoked as a static method, so
            // renaming or moving it fails this test at run time with a null reference rather than
            // at compile time.
            MethodInfo decode = typeof(MrzData).Assembly.GetType("RaltaLor.Model.MrzDecoder").GetMethod("Decode");
            MrzData card = (MrzData)decode.Invoke(null, new object[] { "I<UTOD231458907<<<<<<<<<<<<<<<7408122F1204159UTO<<<<<<<<<<<6ERIKSSON<<ANNA<MARIA<<<<<<<<<<" });

            // The 90 characters are read as three 30-character lines. The document number follows
            // the type and issuer in line one; birth date, sex, expiry and nationality sit at
            // fixed places in line two; and the surname opens line three.
            Assert.Equal(new[] { "D23145890", "740812", "F", "120415", "UTO", "ERIKSSON" },
                new[] { card.DocumentNumber, card.DateOfBirth, card.Gender, card.DateOfExpiry, card.Nationality, card.LastName });
            Assert.Equal(new[] { "Brunei Darussalam", "British Indian Ocean Territory", "Madagascar" },
                new[] { "BRN", "IOT", "MDG" }.Select(code => CountryCodes.CountryCodeToNameMap[code]));
        }

        [Fact]
        public void LicenceBarcodeFieldsAreReadByTheirParserType()
        {
            // The expected dates use English month abbreviations, so the thread culture is
            // switched to invariant and restored in finally, even when an assertion throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                AamvaData data = new AamvaData(new List<BarCodeParserData>
                {
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.DocumentType, "Document Type", "DL"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.Surname, "Family Name", "PUBLIC"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.FirstNames, "Name", "JOHN QUINCY"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.DateOfBirth, "Date Of Birth", "03141985"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.ExpiryDate, "Expiry Date", "20300630"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.IssueDate, "Issue Date", "2020"),
                    new BarCodeParserData((int)PDF417_AAMVA_DataType.Jurisdiction, "Jurisdiction", "VA"),
                    new BarCodeParserData(15, "AAMVA version", "08")
                });

                Assert.Equal(new[] { "DL", "PUBLIC", "JOHN QUINCY", "VA" }, new[] { data.DocumentType, data.LastNames, data.FirstNames, data.Jurisdiction });
                // The birth date arrives as month, day, year (03141985) and the expiry as year,
                // month, day (20300630). Both come out as day-month name-year, with day, month and
                // year also split out.
                Assert.Equal(new[] { "14-Mar-1985", "14", "03", "1985" }, new[] { data.DOB, data.DOBDay, data.DOBMonth, data.DOBYear });
                Assert.Equal(new[] { "30-Jun-2030", "30", "06", "2030" }, new[] { data.Expiry, data.ExpiryDay, data.ExpiryMonth, data.ExpiryYear });
                // A four-digit issue date is kept as given, and each of its parts becomes a dash.
                Assert.Equal(new[] { "2020", "-", "-", "-" }, new[] { data.IssueDate, data.IssueDateDay, data.IssueDateMonth, data.IssueDateYear });
                // With no fields at all, the document type falls back to Bar Code.
                Assert.Equal("Bar Code", new AamvaData(new List<BarCodeParserData>()).DocumentType);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
