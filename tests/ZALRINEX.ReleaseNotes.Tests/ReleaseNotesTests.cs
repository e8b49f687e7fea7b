/*
 * Tests the release-notes store end to end: authoring a set in memory, saving it under a key,
 * reloading it, and refusing loads that are missing, malformed, tampered with or keyed wrongly.
 * Each test gets its own temporary folder, created in the constructor and deleted in Dispose,
 * since xUnit builds a fresh instance per test. Text builds a three-language entry from a short
 * name. SavedAndLoaded writes three versions out of numeric order and returns a reloaded copy that
 * the reading tests inspect.
 */
using System;
using System.IO;
using DradeRen.ZALRINEX.RealeaseNote;
using Xunit;

namespace DradeRen.ZALRINEX.RealeaseNote.Tests
{
    public class ReleaseNotesTests : IDisposable
    {
        const string Key = "secret";
        /// <summary>
        /// A random folder name keeps concurrently running test instances from sharing notes.xml.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string _file;

        public ReleaseNotesTests()
        {
            Directory.CreateDirectory(_folder);
            _file = Path.Combine(_folder, "notes.xml");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        static TextInLanguage Text(string name)
        {
            return new TextInLanguage(new DataInLanguage("fr " + name, "http://fr/" + name),
                new DataInLanguage("nl " + name, "http://nl/" + name),
                new DataInLanguage("en " + name, "http://en/" + name));
        }

        ReleaseNotes SavedAndLoaded()
        {
            ReleaseNotes notes = new ReleaseNotes();
            notes.NewReleaseNote();
            // The versions are added unordered so that the header's last version must come from a
            // numeric comparison: 4.02.017 < 4.10.001 < 10.00.003.
            notes.AddReleaseNote("4.2.17", Text("a"));
            notes.AddReleaseNote("10.0.3", Text("b"));
            notes.AddReleaseNote("4.10.1", Text("c"));
            notes.SetFiducLicenceAgreement(new DataInLanguage("licence fr", "lf"), new DataInLanguage("licence nl", "ln"), new DataInLanguage("licence en", "le"));
            Assert.True(notes.SaveReleaseNotesFile(Key, _file, true));

            ReleaseNotes loaded = new ReleaseNotes();
            Assert.True(loaded.LoadReleaseNoteFile(_file, Key));
            return loaded;
        }

        [Fact]
        public void AuthoringASet()
        {
            ReleaseNotes notes = new ReleaseNotes();
            // Before NewReleaseNote, adding and updating both fail and the count stays zero.
            Assert.False(notes.AddReleaseNote("1.0.0", Text("x")));
            Assert.False(notes.UpdateReleaseNote("1.0.0", Text("x")));
            Assert.Equal(0, notes.NbrOfReleaseNote());

            notes.NewReleaseNote();
            Assert.True(notes.AddReleaseNote("1.0.0", new DataInLanguage("f1"), new DataInLanguage("n1"), new DataInLanguage("e1")));
            Assert.True(notes.AddReleaseNote("1.1.0", Text("a")));
            // Adding a version that already exists replaces its text instead of duplicating it,
            // which is why the count ends at 3 and "1.0.0" reads "en b".
            Assert.True(notes.AddReleaseNote("1.0.0", Text("b")));
            Assert.True(notes.UpdateReleaseNote("1.1.0", new DataInLanguage("f2"), new DataInLanguage("n2"), new DataInLanguage("e2")));
            // Updating a version that does not exist adds it.
            Assert.True(notes.UpdateReleaseNote("2.0.0", Text("c")));

            Assert.Equal(3, notes.NbrOfReleaseNote());
            Assert.Equal("en b", notes.GetReleaseNoteInLanguage("1.0.0", "e").Description);
            Assert.Equal("n2", notes.GetReleaseNoteInLanguage("1.1.0", "n").Description);
            Assert.Equal("fr c", notes.GetReleaseNoteInLanguage("2.0.0", "f").Description);
        }

        [Fact]
        public void SaveAndLoadUnderAKey()
        {
            ReleaseNotes loaded = SavedAndLoaded();

            Assert.Equal(3, loaded.NbrOfReleaseNote());
            Assert.Equal("nl c", loaded.GetReleaseNoteInLanguage("4.10.1", "n").Description);
            Assert.Equal("http://en/b", loaded.GetReleaseNoteInLanguage("10.0.3", "e").Link);
            Assert.Equal("http://fr/a", loaded.GetReleaseNote("4.2.17").Description.Fr.Link);
            Assert.Equal("licence en", loaded.GetFiducLicenceAgreement().En.Description);
            Assert.Equal("ln", loaded.GetFiducLicenceAgreementInLanguage("n").Link);
            Assert.Equal("10.00.003", loaded.GetFileHeader().LastReleaseNote.GetVersionAsString());
            // The header key is 32 uppercase hexadecimal characters, and only the saving key
            // validates it.
            Assert.Matches("^[0-9A-F]{32}$", loaded.GetFileHeader().Key);
            Assert.True(loaded.CheckFileValidity(Key));
            Assert.False(loaded.CheckFileValidity("other"));

            Assert.True(loaded.SetFiducLicenceAgreement(Text("licence")));
            Assert.Equal("fr licence", loaded.GetFiducLicenceAgreementInLanguage("f").Description);

            string before = File.ReadAllText(_file);
            // With overwrite false and the file present, the save fails and leaves the file's text
            // untouched.
            Assert.False(loaded.SaveReleaseNotesFile(Key, _file, false));
            Assert.Equal(before, File.ReadAllText(_file));
        }

        [Fact]
        public void RefusedLoads()
        {
            SavedAndLoaded();
            ReleaseNotes notes = new ReleaseNotes();
            Assert.False(notes.LoadReleaseNoteFile(Path.Combine(_folder, "missing.xml"), Key));
            Assert.False(notes.LoadReleaseNoteFile("", Key));
            // A wrong key leaves the store unloaded, and editing stays blocked.
            Assert.False(notes.LoadReleaseNoteFile(_file, "other"));
            Assert.False(notes.IsReleaseFileLoaded);
            Assert.False(notes.AddReleaseNote("1.0.0", Text("x")));

            string text = File.ReadAllText(_file);
            Assert.Contains("en b", text);
            // Changing one description in the saved file makes the key check fail, so the load is
            // refused.
            File.WriteAllText(_file, text.Replace("en b", "en B"));
            Assert.False(notes.LoadReleaseNoteFile(_file, Key));

            // Content that is not XML is refused with false rather than an exception.
            File.WriteAllText(_file, "not xml");
            Assert.False(notes.LoadReleaseNoteFile(_file, Key));
        }

        [Fact]
        public void ReadingNotes()
        {
            ReleaseNotes loaded = SavedAndLoaded();

            // Versions come back in insertion order, normalised to the padded form.
            Assert.Equal(new[] { "4.02.017", "10.00.003", "4.10.001" }, loaded.GetReleaseNoteVersions());
            // Positions are 1-based; 0 and one past the count (4 here) both give an empty string.
            Assert.Equal("4.02.017", loaded.GetReleaseNoteVersionItem(1));
            Assert.Equal("4.10.001", loaded.GetReleaseNoteVersionItem(3));
            Assert.Equal("", loaded.GetReleaseNoteVersionItem(0));
            Assert.Equal("", loaded.GetReleaseNoteVersionItem(4));

            Assert.True(loaded.ReleaseNoteExist("4.02.017"));
            Assert.False(loaded.ReleaseNoteExist("5.0.0"));
            // An unknown version yields a default note, version 0.00.000 with empty texts, instead
            // of null.
            Assert.Equal("0.00.000", loaded.GetReleaseNote("5.0.0").Version.GetVersionAsString());
            Assert.Equal("", loaded.GetReleaseNote("5.0.0").Description.En.Description);

            // The language letter is matched without regard to case, and an unknown letter gives
            // an empty description.
            Assert.Equal("fr a", loaded.GetReleaseNoteInLanguage("4.2.17", "F").Description);
            Assert.Equal("nl a", loaded.GetReleaseNoteInLanguage("4.2.17", "n").Description);
            Assert.Equal("en a", loaded.GetReleaseNoteInLanguage("4.2.17", "E").Description);
            Assert.Equal("", loaded.GetReleaseNoteInLanguage("4.2.17", "x").Description);
        }

        [Fact]
        public void VersionStrings()
        {
            ReleaseNotes notes = new ReleaseNotes();
            // The patch field holds three digits, so 364 is kept whole while the minor 0 pads to
            // "00".
            Assert.Equal("9.00.364", notes.FindVersionFromString("9.0.364").GetVersionAsString());
            Assert.Equal("12.00.000", notes.FindVersionFromString("12").GetVersionAsString());
            // Missing parts ("12") and non-numeric parts ("b") both become 0, and an empty string
            // gives 0.00.000.
            Assert.Equal("3.00.005", notes.FindVersionFromString("3.b.5").GetVersionAsString());
            Assert.Equal("0.00.000", notes.FindVersionFromString("").GetVersionAsString());
        }
    }
}
