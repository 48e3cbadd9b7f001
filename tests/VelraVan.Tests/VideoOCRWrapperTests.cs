/*
 * Runs the reader wrapper end to end on document text written to a temporary folder. StartWith
 * writes the text, points VIDEOOCR_DOCUMENT at it and builds the wrapper. A test then subscribes
 * to events, calls InitialiseReader and StartReader in that order, and asserts on what its
 * handlers captured after disposal. The shared configuration turns on the MRZ and bad-decode
 * callbacks; single tests switch on barcodes, validation or colour images before starting, and the
 * last two tests call wrapper helpers directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using Xunit;

namespace VelraVan.Tests
{
    /// <summary>
    /// The reader wrapper over the reader's stand-in (stubs/videoocr.c), which reads the document
    /// file that VIDEOOCR_DOCUMENT names when the reader starts.
    /// </summary>
    public class VideoOCRWrapperTests : IDisposable
    {
        /// <summary>
        /// A two-line passport MRZ of 44 characters per line, also swiped in MsrViewModelTests.
        /// </summary>
        public const string Passport = "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<\nL898902C36UTO7408122F1204159ZE184226B<<<<<10\n";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly TestConfiguration _config = new TestConfiguration { RegisterMrzCallback = true, RegisterBadDecodeCallback = true };

        public VideoOCRWrapperTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Environment variables are process-wide, so they are cleared here to keep one test's
            // document or barcode file from reaching the next.
            Environment.SetEnvironmentVariable("VIDEOOCR_DOCUMENT", null);
            Environment.SetEnvironmentVariable("VIDEOOCR_BARCODES", null);
            Directory.Delete(_folder, true);
        }

        private VideoOCRWrapper StartWith(string document)
        {
            string path = Path.Combine(_folder, "document.txt");
            // A null document leaves no file while the variable still names the path; an empty
            // string writes an empty file. Neither may raise an MRZ event.
            if (document != null)
            {
                File.WriteAllText(path, document);
            }
            Environment.SetEnvironmentVariable("VIDEOOCR_DOCUMENT", path);
            return new VideoOCRWrapper(_config);
        }

        [Fact]
        public void APassportIsDecodedIntoTheMrzEvents()
        {
            MrzData mrz = null;
            AdditionalMrzData checks = null;
            MsrRawData lines = null;
            bool? badDecode = null;
            using (VideoOCRWrapper wrapper = StartWith(Passport))
            {
                // The captured values are asserted only after the using block, with no waiting, so
                // these events must have fired by the time the wrapper is disposed.
                wrapper.MrzDataUpdated += (data, time, additional) => { mrz = data; checks = additional; };
                wrapper.MrzRawDataUpdated += (raw, bad) => { lines = raw; badDecode = bad; };
                Assert.True(wrapper.InitialiseReader());
                Assert.True(wrapper.StartReader());
            }

            Assert.Equal(new[] { "P", "UTO", "L898902C3", "ERIKSSON", "ANNA MARIA", "740812", "120415", "UTO", "F", "ZE184226B" },
                new[] { mrz.Type, mrz.IssuingState, mrz.DocumentNumber, mrz.LastName, mrz.FirstName, mrz.DateOfBirth, mrz.DateOfExpiry, mrz.Nationality, mrz.Gender, mrz.OptionalDataOne });
            Assert.Null(mrz.FailureStatus);
            // Each check digit follows its field in line two: 6 after the document number, 2 after
            // the birth date and 9 after the expiry, with the final 0 as the composite.
            Assert.Equal(new[] { "6", "2", "9", "0" }, new[] { checks.DNChecksum, checks.DOBChecksum, checks.DOEChecksum, checks.CCChecksum });
            Assert.False(checks.DNChecksumFail || checks.DOBChecksumFail || checks.DOEChecksumFail || checks.CCChecksumFail);
            Assert.Equal("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<", lines.LineOneData);
            Assert.Equal("L898902C36UTO7408122F1204159ZE184226B<<<<<10", lines.LineTwoData);
            Assert.False(badDecode);
        }

        [Fact]
        public void AnIdCardWithAWrongCheckDigitReportsTheFailure()
        {
            MrzData mrz = null;
            AdditionalMrzData checks = null;
            // This is the card MRZ with the expiry check digit changed from 9 to 8. The expiry
            // check and the composite check, which covers that digit, must fail, while the others
            // pass.
            using (VideoOCRWrapper wrapper = StartWith("I<UTOD231458907<<<<<<<<<<<<<<<\n7408122F1204158UTO<<<<<<<<<<<6\nERIKSSON<<ANNA<MARIA<<<<<<<<<<\n"))
            {
                wrapper.MrzDataUpdated += (data, time, additional) => { mrz = data; checks = additional; };
                wrapper.InitialiseReader();
                wrapper.StartReader();
            }

            Assert.Equal(new[] { "I", "D23145890", "ERIKSSON", "ANNA MARIA", "UTO" }, new[] { mrz.Type, mrz.DocumentNumber, mrz.LastName, mrz.FirstName, mrz.Nationality });
            Assert.Equal("Date of expiry check digit failed, Composite check digit failed", mrz.FailureStatus);
            Assert.True(checks.DOEChecksumFail && checks.CCChecksumFail);
            Assert.False(checks.DNChecksumFail || checks.DOBChecksumFail);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void WithoutADocumentThereIsNoMrzEvent(string document)
        {
            int events = 0;
            using (VideoOCRWrapper wrapper = StartWith(document))
            {
                wrapper.MrzDataUpdated += (data, time, additional) => events++;
                wrapper.MrzRawDataUpdated += (raw, bad) => events++;
                wrapper.InitialiseReader();
                Assert.True(wrapper.StartReader());
            }
            Assert.Equal(0, events);
        }

        [Fact]
        public void AnUnreadableMrzGoesOutAsABadDecode()
        {
            MsrRawData lines = null;
            bool badDecode = false;
            int decoded = 0;
            // Two lines far shorter than a passport's cannot be decoded: the raw lines still go
            // out flagged bad, and no decoded event follows.
            using (VideoOCRWrapper wrapper = StartWith("P<UTOERIKSSON\nL898902C36\n"))
            {
                wrapper.MrzRawDataUpdated += (raw, bad) => { lines = raw; badDecode = bad; };
                wrapper.MrzDataUpdated += (data, time, additional) => decoded++;
                wrapper.InitialiseReader();
                wrapper.StartReader();
            }
            Assert.True(badDecode);
            Assert.Equal(new[] { "P<UTOERIKSSON", "L898902C36" }, new[] { lines.LineOneData, lines.LineTwoData });
            Assert.Equal(0, decoded);
        }

        [Fact]
        public void EachBarcodeReadBecomesOneHistoryRowOfItsTypeAndText()
        {
            _config.EnableBarCoding = true;
            string barcodes = Path.Combine(_folder, "barcodes.txt");
            // Each line holds a numeric barcode type, a space and the text; type 2 becomes QR and
            // type 1 DATAMATRIX in the history rows.
            File.WriteAllText(barcodes, "2 https://example.org\n1 DM-0001\n");
            Environment.SetEnvironmentVariable("VIDEOOCR_BARCODES", barcodes);
            List<BarCodeInfo> read = null;
            using (VideoOCRWrapper wrapper = StartWith(null))
            {
                wrapper.BarCodeDetailsUpdated += list => read = list;
                wrapper.InitialiseReader();
                wrapper.StartReader();
            }

            int count = 0;
            // Parse takes the barcode list, an empty string and a row counter passed by reference.
            List<MrzHistoryDetails> rows = MrzHistoryDetails.Parse(read, "", ref count);
            Assert.Equal(new[] { "Bar Code QR https://example.org", "Bar Code DATAMATRIX DM-0001" },
                rows.ConvertAll(row => row.Type + " " + row.BarCodeType + " " + row.BarCode));
        }

        [Fact]
        public void TheValidationFieldsOfTheDocumentGoOutInValidationOrder()
        {
            _config.RegisterValidationCallback = true;
            ValidationClass validation = null;
            using (VideoOCRWrapper wrapper = StartWith(Passport))
            {
                wrapper.UpdateValidation += data => validation = data;
                wrapper.InitialiseReader();
                wrapper.StartReader();
            }

            // Fourteen fields are indexed by the Validation_ constants. The MRZ dates 740812 and
            // 120415 come out as 12/08/1974 and 15/04/2012, and the expiry, being past, is
            // Expired. The full name puts the given names before the surname.
            Assert.Equal(14, validation.Count());
            Assert.Equal("Document Number", validation.Data[VideoOCRWrapper.Validation_Number].AuthField);
            Assert.Equal("L898902C3", validation.Data[VideoOCRWrapper.Validation_Number].AuthValue);
            Assert.Equal("ANNA MARIA ERIKSSON", validation.Data[VideoOCRWrapper.Validation_FullName].AuthValue);
            Assert.Equal("12/08/1974", validation.Data[VideoOCRWrapper.Validation_DateOfBirth].AuthValue);
            Assert.Equal("15/04/2012", validation.Data[VideoOCRWrapper.Validation_Expiry].AuthValue);
            Assert.Equal(ExpiryState.Expired, validation.Data[VideoOCRWrapper.Validation_Expiry].ExpiryState);
            Assert.Equal("Passed", validation.Data[VideoOCRWrapper.Validation_Result].AuthValue);
        }

        [Fact]
        public void TheScannerStatusAndTheReaderDetailsComeFromTheReader()
        {
            _config.ColourImage = true;
            List<StatFlags> flags = null;
            using (VideoOCRWrapper wrapper = StartWith(Passport))
            {
                wrapper.StatusUpdated += list => flags = list;
                wrapper.InitialiseReader();
                wrapper.StartReader();
                Assert.True(wrapper.UpdateScannerStatus());

                // The version text must have seven newline-separated lines, with the serial number
                // on the third.
                Assert.Equal("ZENRENEX300", wrapper.GetHardwareType());
                string[] versions = wrapper.GetVersioninfo().Split('\n');
                Assert.Equal(7, versions.Length);
                Assert.Equal("Serial number:\t\tSTANDIN-0001", versions[2]);
            }

            // Fourteen named flags are expected. With a decoded passport and colour images on, the
            // presence, activity, decode and colour flags are set, and bad-decode, UV and RFID are
            // clear.
            Assert.Equal(14, flags.Count);
            Dictionary<string, bool> state = flags.ToDictionary(flag => flag.Name, flag => flag.Flag);
            Assert.True(state["CameraPresent"] && state["Active"] && state["MRZDecoded"] && state["DocumentPresent"] && state["ColourEnabled"]);
            Assert.False(state["BadDecode"] || state["UVEnabled"] || state["RFIDPresent"]);
        }

        [Fact]
        public void InterpretBadMrzNamesEachFailureBitAndIgnoresTheRest()
        {
            using (VideoOCRWrapper wrapper = new VideoOCRWrapper(_config))
            {
                // 0x9001 has three bits set and yields three phrases. 0x0112 also has three set
                // but yields two, so one of its bits maps to no phrase. Zero yields an empty
                // string.
                Assert.Equal("Document number check digit failed, Document not recognised, Invalid number", wrapper.InterpretBadMrz(0x9001));
                Assert.Equal("Date of birth check digit failed, Optional data check digit failed", wrapper.InterpretBadMrz(0x0012 | 0x0100));
                Assert.Equal("", wrapper.InterpretBadMrz(0));
            }
        }

        [Theory]
        [InlineData(ImageFilenameFormat.Default, "ERIKSSON_ANNA MARIA_", "########_##########_")]
        [InlineData(ImageFilenameFormat.ImageFormatWithConfiguredDirAndDateTime, "ERIKSSON_ANNA MARIA_", "########_##########_")]
        [InlineData(ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNo, "L898902C3^ERIKSSON^ANNA MARIA^740812^120415", "#########^########^##########^######^######")]
        [InlineData(ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNoAndNat, "L898902C3^ERIKSSON^ANNA MARIA^740812^120415^UTO", "#########^########^##########^######^######^###")]
        public void CreateFileNameFollowsTheConfiguredFormat(ImageFilenameFormat format, string expected, string expectedObfuscated)
        {
            _config.ImageFilenameFormat = format;
            // Both names carry trailing spaces, which the expected file names show are trimmed.
            MrzData mrz = new MrzData { DocumentNumber = "L898902C3", LastName = "ERIKSSON ", FirstName = "ANNA MARIA ", DateOfBirth = "740812", DateOfExpiry = "120415", Nationality = "UTO" };
            StringBuilder fileName = new StringBuilder();
            StringBuilder obfuscated = new StringBuilder();

            VideoOCRWrapper.CreateFileName(_config, fileName, mrz, obfuscated);

            // Only the two underscore formats end in a timestamp, which cannot be known in
            // advance. It is read from the result, checked for shape and then appended to both
            // expectations.
            if (expected.EndsWith("_"))
            {
                // The date and time follow, unmasked in both names.
                string dateAndTime = fileName.ToString().Substring(expected.Length);
                Assert.Matches(@"^\d{8}_\d{6}$", dateAndTime);
                expected += dateAndTime;
                expectedObfuscated += dateAndTime;
            }
            Assert.Equal(expected, fileName.ToString());
            Assert.Equal(expectedObfuscated, obfuscated.ToString());
        }
    }
}
