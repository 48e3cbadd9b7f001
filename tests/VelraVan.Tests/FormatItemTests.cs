/*
 * Runs format items against fixed read data: a two-line passport MRZ, licence barcode fields,
 * stripe tracks, and a smart card type with its ATR. Most checks compare the plain output with the
 * masked output, in which personal characters become asterisks. Templates round-trip both through
 * the TemplateManager singleton, pointed at a fresh temp folder, and through Template's own XML
 * methods. The helpers build new objects on every call, so no test sees items that another test
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using RaltaLor.FormatItem;
using RaltaLor.Model;
using Xunit;

namespace VelraVan.Tests
{
    /// <summary>
    /// The output template engine: templates saved and loaded by TemplateManager, and the items
    /// that turn read data into text.
    /// </summary>
    public class FormatItemTests
    {
        /// <summary>
        /// Nationality is set to GBR while the MRZ line shows another code, and the tests expect
        /// GBR, so the items read these properties rather than the lines.
        /// </summary>
        private static MrzData Passport()
        {
            return new MrzData("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<", "L898902C36UTO7408122F1204159ZE184226B<<<<<10", "")
            {
                Type = "P", IssuingState = "UTO", DocumentNumber = "L898902C3", LastName = "ERIKSSON", FirstName = "ANNA MARIA",
                Nationality = "GBR", DateOfBirth = "740812", DateOfExpiry = "120415", Gender = "F"
            };
        }

        /// <summary>
        /// A flat condition block (If, true text, Else, false text, EndIf) followed by a key press
        /// at index 6.
        /// </summary>
        private static List<IFormatItem> ConditionalItems()
        {
            return new List<IFormatItem>
            {
                new FormatItemText { Value = "Name: " },
                new FormatItemConditionalIf { LHS = new FormatItemMRZ(MrzDataType.Nationality, false) { OutputCountryName = true }, ComparisonOperator = "=", RHS = "UTO" },
                new FormatItemText { Value = "local" },
                new FormatItemConditionalElse(),
                new FormatItemText { Value = "foreign" },
                new FormatItemConditionalEndIf(),
                new FormatItemKeyPress(Keys.Tab) { KeyCount = 2, Control = true }
            };
        }

        [Fact]
        public void ATemplateSavedByNameLoadsBackWithTheSameItems()
        {
            TemplateManager.ProductName = "VelraVan.Tests";
            TemplateManager manager = TemplateManager.Instance();
            // A GUID-named folder under the temp path keeps each run separate; the finally block
            // deletes it together with its contents.
            manager.TemplateFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Template template = new Template { Name = "Passport", DestinationApplication = DestinationApplicationSelection.Running, SelectedOpenDocument = "Notes", SelectedOpenDocumentHasFocus = true };
            template.Format.Add(new FormatItemMRZ(MrzDataType.DateOfBirth, true) { DateFormat = "dd/MM/yyyy", DateSeparator = "-" });
            template.Format.Add(new FormatItemMRZ(MrzDataType.RawMRZ, false, MRZFormat.CR));
            template.Format.Add(new FormatItemDate { Value = FormatItemDate.FormatStrings[2], Separator = "." });
            template.Format.AddRange(ConditionalItems());
            template.Format.Add(new FormatItemMRZ(MrzDataType.IssuingState, false));

            try
            {
                Assert.True(manager.SaveTemplate(template));
                Assert.Contains("Passport", manager.TemplateNames);
                Template loaded = manager.LoadTemplate("Passport");

                Assert.Equal(template.Format.Count, loaded.Format.Count);
                for (int index = 0; index < template.Format.Count; index++)
                {
                    // Each loaded item must Compare equal to the saved item at the same position;
                    // a failure message names its index and description.
                    Assert.True(template.Format[index].Compare(loaded.Format[index]), "item " + index + ": " + template.Format[index].Description);
                }
                // Index 4 is the If: three items come before ConditionalItems, and the If is that
                // list's second item (3 + 1).
                FormatItemConditionalIf condition = (FormatItemConditionalIf)loaded.Format[4];
                Assert.True(((FormatItemConditionalIf)template.Format[4]).LHS.Compare(condition.LHS));
                Assert.Equal(new[] { "=", "UTO" }, new[] { condition.ComparisonOperator, condition.RHS });
                Assert.Equal(new object[] { DestinationApplicationSelection.Running, "Notes", true },
                    new object[] { loaded.DestinationApplication, loaded.SelectedOpenDocument, loaded.SelectedOpenDocumentHasFocus });
            }
            finally
            {
                Directory.Delete(manager.TemplateFolder, true);
            }
        }

        [Fact]
        public void MrzItemsFormatTheirFieldAndMaskPersonalData()
        {
            MrzData mrz = Passport();

            Assert.Equal("ANNA MARIA", new FormatItemMRZ(MrzDataType.FirstNames, false).GetFormattedValue(mrz));
            // Masking turns each letter into an asterisk but keeps the space, so names of four and
            // five letters give four and five stars.
            Assert.Equal("**** *****", new FormatItemMRZ(MrzDataType.FirstNames, false).GetFormattedValue(mrz, true));
            Assert.Equal("MARIA", new FormatItemMRZ(MrzDataType.SecondFirstName, false).GetFormattedValue(mrz));
            // The birth date 740812 comes out as 12-08-1974 with this pattern; when masked, only
            // the hyphens remain.
            Assert.Equal("12-08-1974", new FormatItemMRZ(MrzDataType.DateOfBirth, false) { DateFormat = "dd-MM-yyyy" }.GetFormattedValue(mrz));
            Assert.Equal("**-**-****", new FormatItemMRZ(MrzDataType.DateOfBirth, false) { DateFormat = "dd-MM-yyyy" }.GetFormattedValue(mrz, true));
            Assert.Equal("2012", new FormatItemMRZ(MrzDataType.DateOfExpiryYear, false) { DateFormat = "yyyy" }.GetFormattedValue(mrz));
            // The country name is given only when OutputCountryName is set; otherwise the
            // three-letter code passes through.
            Assert.Equal("United Kingdom", new FormatItemMRZ(MrzDataType.Nationality, false) { OutputCountryName = true }.GetFormattedValue(mrz));
            Assert.Equal("GBR", new FormatItemMRZ(MrzDataType.Nationality, false).GetFormattedValue(mrz));
        }

        /// <summary>
        /// Unformatted joins both lines; LF ends each line with a newline; CR puts one carriage
        /// return after the last line only.
        /// </summary>
        [Theory]
        [InlineData(MRZFormat.Unformatted, "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<L898902C36UTO7408122F1204159ZE184226B<<<<<10")]
        [InlineData(MRZFormat.LF, "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<\nL898902C36UTO7408122F1204159ZE184226B<<<<<10\n")]
        [InlineData(MRZFormat.CR, "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<L898902C36UTO7408122F1204159ZE184226B<<<<<10\r")]
        public void TheEntireMrzTakesTheChosenLineEndings(MRZFormat format, string expected)
        {
            FormatItemMRZ item = new FormatItemMRZ(MrzDataType.RawMRZ, false, format);

            Assert.Equal(expected, item.GetFormattedValue(Passport()));
            // Masking replaces every character except '<', CR and LF with '*', so fillers and line
            // endings survive.
            Assert.Equal(Regex.Replace(expected, "[^<\r\n]", "*"), item.GetFormattedValue(Passport(), true));
        }

        [Fact]
        public void DatePartItemsGiveTheirPartAndDatesTheirSeparator()
        {
            AamvaData licence = new AamvaData(new List<BarCodeParserData> { new BarCodeParserData((int)PDF417_AAMVA_DataType.DateOfBirth, "Date Of Birth", "19850314") });

            // Date parts come without padding: day 12, month 8 rather than 08, and two-digit year
            // 74; the licence date 19850314 gives 14, 3 and 85.
            Assert.Equal(new[] { "12", "8", "74" }, new[] { MrzDataType.DateOfBirthDay, MrzDataType.DateOfBirthMonth, MrzDataType.DateOfBirthYear }
                .Select(part => new FormatItemMRZ(part, false).GetFormattedValue(Passport())));
            Assert.Equal(new[] { "14", "3", "85" }, new[] { PDF417_AAMVA_DataType.DateOfBirthDay, PDF417_AAMVA_DataType.DateOfBirthMonth, PDF417_AAMVA_DataType.DateOfBirthYear }
                .Select(part => new FormatItemAAMVA(part).GetFormattedValue(licence)));
            // The separator replaces the slashes of the pattern, so today is expected in
            // dd-MM-yyyy form.
            Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture), new FormatItemDate { Value = "dd/MM/yyyy", Separator = "-" }.GetFormattedValue());
        }

        [Fact]
        public void TemplateRegionsLoadOnceOnAnyLocaleAndCopiedItemsKeepTheirSettings()
        {
            Template template = new Template();
            template.Regions.Add(new Region("Number", "R1", new System.Drawing.RectangleF(74.25f, 368.5f, 666f, 18.75f)));
            template.Format.Add(new FormatItemExtractedText { Id = "R1", Region = template.Regions[0], RegularExpression = @"No:(\d+)" });
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            XmlDocument saved;
            try
            {
                // German culture writes decimals with a comma, so saving under it tests that the
                // fractional outline loads back; finally restores the culture for other tests.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                saved = template.SaveToXmlDocument();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Template loaded = new Template();
            loaded.LoadFromXmlDocument("Numbers", saved);
            // Loading twice into one Template must still leave a single region and a single item,
            // so a load does not add to earlier contents.
            loaded.LoadFromXmlDocument("Numbers", saved);

            Assert.Equal(template.Regions[0].Outline, Assert.Single(loaded.Regions).Outline);
            IFormatItem copy = Assert.Single(loaded.Format).Clone();
            // The clone keeps its region id and pattern, so No:(\d+) applied to No:123 yields 123.
            Assert.Equal("123", ((FormatItemExtractedText)copy).GetFormattedValue(new List<ExtractedTextDetails> { new ExtractedTextDetails { Id = "R1", Text = "No:123" } }));
            Assert.Equal("Licence", ((FormatItemBarCodeInfo)new FormatItemBarCodeInfo { Item = "Licence" }.Clone()).Item);
        }

        [Fact]
        public void StripeItemsFormatTheCardAndMaskTheAccount()
        {
            MsrRawData tracks = new MsrRawData { LineOneData = "%B4111111111111111^DOE/JOHN^2512101?", LineTwoData = ";4111111111111111=2512101?" };
            MsrData card = new MsrData { AccountNumber = "4111111111111111", CardHolder = "JOHN DOE", ExpiryDate = "12/25", ServiceCode = "101" };

            Assert.Equal("4111111111111111", new FormatItemMSR(MsrDataType.AccountNumber).GetFormattedValue(tracks, card));
            // The account number is masked in full, sixteen digits to sixteen stars, while the
            // expiry date stays readable even with masking on.
            Assert.Equal("****************", new FormatItemMSR(MsrDataType.AccountNumber).GetFormattedValue(tracks, card, true));
            Assert.Equal("12/25", new FormatItemMSR(MsrDataType.ExpiryDate).GetFormattedValue(tracks, card, true));
            // Raw output joins track one and track two with nothing between them.
            Assert.Equal(tracks.LineOneData + tracks.LineTwoData, new FormatItemMSR(MsrDataType.RawMSR).GetFormattedValue(tracks, card));
            // With no parsed card, a field gives an empty string.
            Assert.Equal("", new FormatItemMSR(MsrDataType.CardHolder).GetFormattedValue(tracks, null));
        }

        [Fact]
        public void LicenceAndSmartCardItemsFormatTheirData()
        {
            AamvaData licence = new AamvaData(new List<BarCodeParserData>
            {
                new BarCodeParserData((int)PDF417_AAMVA_DataType.Surname, "Family Name", "PUBLIC"),
                new BarCodeParserData((int)PDF417_AAMVA_DataType.DateOfBirth, "Date Of Birth", "19850314")
            });

            Assert.Equal("PUBLIC", new FormatItemAAMVA(PDF417_AAMVA_DataType.Surname).GetFormattedValue(licence));
            Assert.Equal("******", new FormatItemAAMVA(PDF417_AAMVA_DataType.Surname).GetFormattedValue(licence, true));
            Assert.Equal("19850314", new FormatItemAAMVA(PDF417_AAMVA_DataType.DateOfBirth) { DateFormat = "yyyyMMdd" }.GetFormattedValue(licence));
            Assert.Equal("Contactless", new FormatItemSmartCard(SmartCardDataType.CardType).GetFormattedValue(DeviceCardType.CONTACTLESS, "3B8F"));
            Assert.Equal("3B8F", new FormatItemSmartCard(SmartCardDataType.ATR).GetFormattedValue(DeviceCardType.CONTACT, "3B8F"));
            // Two presses of Tab with Control set give ^{Tab} twice, since ^ stands for Control in
            // SendKeys notation.
            Assert.Equal("^{Tab}^{Tab}", ((FormatItemKeyPress)ConditionalItems()[6]).GetFormattedValue());
        }

        [Fact]
        public void TheTreeSplitsAConditionIntoItsTwoBranches()
        {
            Template template = new Template();
            template.Format.AddRange(ConditionalItems());
            DataParser parser = new DataParser();

            Assert.True(parser.CreateTree(template));

            // _tree is private and is read by reflection, so renaming that field breaks this test.
            List<FormatItemTreeNode> tree = (List<FormatItemTreeNode>)typeof(DataParser).GetField("_tree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(parser);
            // The top level holds three nodes, because Else, EndIf and both branch texts sit under
            // the If.
            Assert.Equal(new[] { "Text", "If", "KeyPress" }, tree.ConvertAll(node => node.FormatItem.Type));
            Assert.Equal("local", Assert.Single(tree[1].TrueNodes).FormatItem.Value);
            Assert.Equal("foreign", Assert.Single(tree[1].FalseNodes).FormatItem.Value);
            // A node that is not a condition has null branches, not empty lists.
            Assert.Null(tree[0].TrueNodes);
        }
    }
}
