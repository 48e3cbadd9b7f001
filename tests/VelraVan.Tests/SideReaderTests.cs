/*
 * Checks that the smart-card view model reports a card's arrival and removal. The constructor
 * points SMARTCARD_CARD at a unique temporary path. The test creates that file with the card kind
 * on its first line and the answer-to-reset in hex on its second, then deletes it, waiting for one
 * report after each step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RaltaLor.Model;
using VelraVan.ViewModel;
using Xunit;

namespace VelraVan.Tests
{
    /// <summary>
    /// The smart-card reader through its driver's stand-in (stubs/sc.c): a card is in while the
    /// SMARTCARD_CARD file exists.
    /// </summary>
    public class SmartCardViewModelTests : IDisposable
    {
        private readonly string _card = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".card");

        public SmartCardViewModelTests()
        {
            Environment.SetEnvironmentVariable("SMARTCARD_CARD", _card);
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already gone, as it is after the test
            // removes it.
            File.Delete(_card);
        }

        [Fact]
        public void ACardPutInAndTakenOutIsReportedWithItsAnswerToReset()
        {
            List<KeyValuePair<DeviceCardType, string>> reports = new List<KeyValuePair<DeviceCardType, string>>();
            using (SmartCardViewModel smartCard = new SmartCardViewModel())
            {
                smartCard.SmartCardDetailsUpdated += (type, atr) => { lock (reports) reports.Add(new KeyValuePair<DeviceCardType, string>(type, atr)); };
                // The file is written under a temporary name and then moved, so it appears
                // complete.
                File.WriteAllText(_card + ".part", "CONTACT\n3B8F8001804F0CA000000306030001000000006A\n");
                File.Move(_card + ".part", _card);
                MsrViewModelTests.WaitFor(() => { lock (reports) return reports.Count == 1; });
                File.Delete(_card);
                MsrViewModelTests.WaitFor(() => { lock (reports) return reports.Count == 2; });
            }

            Assert.Equal(DeviceCardType.CONTACT, reports[0].Key);
            // The hex comes back as space-separated byte pairs; removal reports NONE with an empty
            // string.
            Assert.Equal("3B 8F 80 01 80 4F 0C A0 00 00 03 06 03 00 01 00 00 00 00 6A", reports[0].Value);
            Assert.Equal(DeviceCardType.NONE, reports[1].Key);
            Assert.Equal("", reports[1].Value);
        }
    }
}
