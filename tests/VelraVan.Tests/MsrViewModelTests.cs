/*
 * Drives the stripe reader through files in a fresh temporary folder. The constructor points
 * MSR_DEVICE and MSR_SWIPE there and writes the device file, so a reader starts attached. Each
 * test then writes a swipe or deletes the device file, polls with WaitFor until the callback or
 * event has fired, and asserts after the reader is disposed; lists the callbacks fill are guarded
 * by locks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.ViewModel;
using Xunit;

namespace VelraVan.Tests
{
    /// <summary>
    /// The stripe and swipe-MRZ reader through its driver's stand-in (stubs/msr.c): the device is
    /// attached while the MSR_DEVICE file exists, and a swipe is the MSR_SWIPE file appearing.
    /// </summary>
    public class MsrViewModelTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _device;
        private readonly string _swipe;
        /// <summary>
        /// AutomaticStartup is the only setting turned on. Every reader that Reader builds shares
        /// this one wrapper, which Dispose releases before the folder is removed.
        /// </summary>
        private readonly VideoOCRWrapper _wrapper = new VideoOCRWrapper(new TestConfiguration { AutomaticStartup = true });
        private readonly List<string> _devices = new List<string>();

        public MsrViewModelTests()
        {
            Directory.CreateDirectory(_folder);
            _device = Path.Combine(_folder, "device.txt");
            _swipe = Path.Combine(_folder, "swipe.txt");
            Environment.SetEnvironmentVariable("MSR_DEVICE", _device);
            Environment.SetEnvironmentVariable("MSR_SWIPE", _swipe);
            File.WriteAllText(_device, "Swipe Reader 1");
        }

        public void Dispose()
        {
            _wrapper.Dispose();
            Directory.Delete(_folder, true);
        }

        internal static void WaitFor(Func<bool> condition)
        {
            // Polls up to 250 times at 20 ms, about five seconds, then asserts the condition once
            // more, so a timeout fails the test rather than passing silently.
            for (int wait = 0; wait < 250 && !condition(); wait++)
            {
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        private MsrViewModelBase Reader()
        {
            // The device callback is recorded under the list's lock because tests read the list
            // while waiting; a null name is recorded too and marks removal.
            return new MsrViewModelBase(_wrapper, name => { lock (_devices) _devices.Add(name); });
        }

        private void Swipe(string text)
        {
            // The text is written under a temporary name and then moved into place, so the swipe
            // file appears with its full contents rather than partly written.
            File.WriteAllText(_swipe + ".part", text);
            File.Move(_swipe + ".part", _swipe);
        }

        [Fact]
        public void TheDeviceIsNamedWhenItArrivesAndUnnamedWhenItGoes()
        {
            using (MsrViewModelBase reader = Reader())
            {
                Assert.True(reader.Initialised && reader.ReaderEnabled);
                File.Delete(_device);
                // Deleting the device file must add a second callback, with a null name, after the
                // arrival name recorded at start-up.
                WaitFor(() => { lock (_devices) return _devices.Count == 2; });
                Assert.False(reader.ReaderEnabled);
            }
            Assert.Equal(new[] { "Swipe Reader 1", null }, _devices);
        }

        [Fact]
        public void ACardSwipeIsParsedIntoItsFields()
        {
            MsrRawData tracks = null;
            MsrData card = null;
            using (MsrViewModelBase reader = Reader())
            {
                reader.MsrDetailsUpdated += (raw, data) => { tracks = raw; card = data; };
                Swipe(TrackOne + "\n;4111111111111111=2512101123456789?\n" + TrackThree + "\n");
                WaitFor(() => card != null);
                Assert.Equal("MSR", reader.DataType);
            }

            Assert.Equal(new[] { TrackOne, ";4111111111111111=2512101123456789?", TrackThree },
                new[] { tracks.LineOneData, tracks.LineTwoData, tracks.LineThreeData });
            // Tracing track one: 2512 after the second caret gives expiry 12/25, and the next
            // three digits give service code 101. DOE/JOHN.MR becomes MR JOHN DOE. The four digits
            // after the one following the service code give PVV 2345. Discretionary data is the 40
            // characters from index 38 up to the end sentinel.
            Assert.Equal(new[] { "4111111111111111", "MR JOHN DOE", "12/25", "101", "2345", TrackOne.Substring(38, 40) },
                new[] { card.AccountNumber, card.CardHolder, card.ExpiryDate, card.ServiceCode, card.PVV, card.DiscretionaryData });
        }

        // A first track of 79 characters and a third of 107, the longest a card holds.
        private static readonly string TrackOne = "%B4111111111111111^DOE/JOHN.MR^2512101123456789" + new string('0', 31) + "?";
        private static readonly string TrackThree = ";" + new string('0', 105) + "?";

        [Fact]
        public void ASwipeWithoutCardFieldsLeavesThemEmpty()
        {
            MsrData card = null;
            using (MsrViewModelBase reader = Reader())
            {
                reader.MsrDetailsUpdated += (raw, data) => card = data;
                // Both caret-separated fields of track one are empty; the swipe still raises the
                // event, with expiry and holder left null.
                Swipe("%B^^?\n");
                WaitFor(() => card != null);
            }

            Assert.Null(card.ExpiryDate);
            Assert.Null(card.CardHolder);
        }

        [Fact]
        public void AnMrzSwipeIsDecoded()
        {
            MsrRawData lines = null;
            MrzData mrz = null;
            using (MsrViewModelBase reader = Reader())
            {
                reader.MrzDetailsUpdated += (raw, data, time) => { lines = raw; mrz = data; };
                // The passport text shared with VideoOCRWrapperTests is swiped, and the MRZ event
                // is expected to fire with its decoded fields.
                Swipe(VideoOCRWrapperTests.Passport);
                WaitFor(() => mrz != null);
            }

            Assert.Equal("L898902C36UTO7408122F1204159ZE184226B<<<<<10", lines.LineTwoData);
            Assert.Equal(new[] { "P", "L898902C3", "ERIKSSON", "ANNA MARIA", "740812", "UTO" },
                new[] { mrz.Type, mrz.DocumentNumber, mrz.LastName, mrz.FirstName, mrz.DateOfBirth, mrz.Nationality });
            Assert.Null(mrz.FailureStatus);
            // RawMrz is expected to be the two lines joined with no separator.
            Assert.Equal(mrz.LineOne + mrz.LineTwo, mrz.RawMrz);
        }
    }
}
