/*
 * Builds a release-notes set with three versions, each in French, Dutch and English, plus a
 * licence agreement, saves it to the file named by the first argument under the key given as the
 * second, then reloads it. It prints the English text of each version, the licence, and the last
 * version, and finally tries a load with an altered key. NewReleaseNote must run before any
 * AddReleaseNote, because adding to a set that was never started fails.
 */
using System;
using DradeRen.ZALRINEX.RealeaseNote;

namespace DradeRen.ZALRINEX.RealeaseNote.Example
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: ReleaseNotesExample <file> <key>");
                return 1;
            }

            ReleaseNotes notes = new ReleaseNotes();
            notes.NewReleaseNote();
            // Each DataInLanguage is passed in the order French, Dutch, English, and that is the
            // order the "f", "n" and "e" language letters later select.
            notes.AddReleaseNote("1.0.0", new DataInLanguage("Première version", "https://example.com/fr/1.0"),
                new DataInLanguage("Eerste versie", "https://example.com/nl/1.0"),
                new DataInLanguage("First version", "https://example.com/en/1.0"));
            notes.AddReleaseNote("1.1.0", new DataInLanguage("Export PDF", "https://example.com/fr/1.1"),
                new DataInLanguage("PDF-export", "https://example.com/nl/1.1"),
                new DataInLanguage("PDF export", "https://example.com/en/1.1"));
            notes.SetFiducLicenceAgreement(new DataInLanguage("Contrat de licence"), new DataInLanguage("Licentieovereenkomst"), new DataInLanguage("Licence agreement"));
            // The key comes first and the path second, the reverse of LoadReleaseNoteFile; true
            // lets an existing file be replaced, while false makes the save refuse one.
            if (notes.SaveReleaseNotesFile(args[1], args[0], true) == false)
            {
                Console.WriteLine("could not save " + args[0]);
                return 1;
            }

            ReleaseNotes loaded = new ReleaseNotes();
            if (loaded.LoadReleaseNoteFile(args[0], args[1]) == false)
            {
                Console.WriteLine("could not load " + args[0]);
                return 1;
            }

            foreach (string version in loaded.GetReleaseNoteVersions())
            {
                // "e" picks the English text; a letter that matches no language gives an empty
                // description rather than null.
                DataInLanguage en = loaded.GetReleaseNoteInLanguage(version, "e");
                Console.WriteLine("{0}: {1} ({2})", version, en.Description, en.Link);
            }
            Console.WriteLine("Licence: " + loaded.GetFiducLicenceAgreementInLanguage("e").Description);
            // Versions print padded as major.mm.ppp, so "1.1.0" shows as "1.01.000", the highest
            // version in this set.
            Console.WriteLine("Last version: " + loaded.GetFileHeader().LastReleaseNote.GetVersionAsString());
            // Appending "x" changes the key, and a load under a key other than the one saved with
            // is refused, so this line is expected to print "refused".
            Console.WriteLine("Load with another key: " + (new ReleaseNotes().LoadReleaseNoteFile(args[0], args[1] + "x") ? "accepted" : "refused"));
            return 0;
        }
    }
}
