/*
 * Tests that ePassportViewModel saves entered MRZ entries to a history file in the user's Personal
 * folder, keeps no more than the configured count, and reloads them in a new instance. The
 * constructor moves any existing history aside and Dispose deletes the test file and puts the
 * original back.
 */
using System;
using System.IO;
using System.Linq;
using RaltaLor.DataAccess;
using VelraVan.ViewModel;
using Xunit;

namespace VelraVan.Tests
{
    /// <summary>
    /// The MRZ history that the ePassport tab keeps in the user's documents; a history already
    /// there is put back afterwards.
    /// </summary>
    public class ePassportViewModelTests : IDisposable
    {
        private readonly string _history = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My SydeVan Data", "PreviousMRZItems.txt");
        private readonly TestConfiguration _config = new TestConfiguration { MrzHistoryCountEnabled = true, MrzHistoryCount = 2 };
        private readonly VideoOCRWrapper _wrapper;

        public ePassportViewModelTests()
        {
            _wrapper = new VideoOCRWrapper(_config);
            if (File.Exists(_history))
            {
                // Moving it aside makes each test start with no history.
                File.Move(_history, _history + ".kept");
            }
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent.
            File.Delete(_history);
            if (File.Exists(_history + ".kept"))
            {
                File.Move(_history + ".kept", _history);
            }
            _wrapper.Dispose();
        }

        [Fact]
        public void EnteredMrzsAreKeptUpToTheConfiguredCountForTheNextSession()
        {
            using (ePassportViewModel passport = new ePassportViewModel(_config, _wrapper))
            {
                foreach (string number in new[] { "1", "2", "3" })
                {
                    passport.LineOneData = "LINE ONE " + number;
                    passport.LineTwoData = "LINE TWO " + number;
                    passport.LineThreeData = "";
                    // With MrzHistoryCount at 2, three entries should leave only the newest two,
                    // "2" and "3".
                    passport.EnterMRZ();
                }
                Assert.Equal(2, passport.PreviousMRZItems.Count);
            }
            // The test expects the next instance to skip this malformed line, since only two items
            // load.
            File.AppendAllText(_history, "NOT,AN,MRZ,ENTRY\n");
            // Raising the cap to 5 shows the two loaded items come from what the file holds, not
            // from the cap.
            _config.MrzHistoryCount = 5;

            using (ePassportViewModel passport = new ePassportViewModel(_config, _wrapper))
            {
                Assert.Equal(new[] { "LINE ONE 2", "LINE ONE 3" }, passport.PreviousMRZItems.Select(item => item.LineOneData));
                // The oldest kept entry, "2", is expected to be selected after loading.
                Assert.Equal("LINE TWO 2", passport.SelectedMrzItem.LineTwoData);
                passport.LoadPreviousMRZ();
                Assert.Equal("LINE ONE 2", passport.LineOneData);
            }
        }
    }
}
