/*
 * Gives each test its own copy of the sample data. AdatKonyvtar walks up from the test binaries to
 * the first folder that has data/minta.xml. Betolt copies every file from there into a new,
 * uniquely named temporary folder and loads minta.xml into the global Adatbazis.DB. The lookups
 * then find people and March records in that loaded data. Parallel test runs are switched off for
 * the whole assembly because all tests share that global database.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ber.Tests
{
    /// <summary>A minta adatfájlt (és a mellette lévő fájlokat) egy ideiglenes könyvtárba másolja, és betölti.</summary>
    public static class Minta
    {
        public static string AdatKonyvtar
        {
            get
            {
                string d = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(d, "data")) || !File.Exists(Path.Combine(d, "data", "minta.xml")))
                {
                    // If no ancestor folder has the file, GetDirectoryName finally returns null
                    // and the next Path.Combine throws.
                    d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
                }
                return Path.Combine(d, "data");
            }
        }

        public static string Betolt()
        {
            // A new folder for each load keeps one test's saves and CSV edits away from the next
            // test.
            string cel = Path.Combine(Path.GetTempPath(), "ber_teszt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cel);
            foreach (string f in Directory.GetFiles(AdatKonyvtar))
            {
                File.Copy(f, Path.Combine(cel, Path.GetFileName(f)));
            }
            string fajl = Path.Combine(cel, "minta.xml");
            Adatbazis.DB.Betolt(fajl);
            return fajl;
        }

        public static SZEMELY Szemely(string vezeteknev)
        {
            return Adatbazis.DB.vallalat.SZEMELY.Single(s => s.VEZNEV == vezeteknev);
        }

        public static SZAMFEJT Marciusi(string vezeteknev)
        {
            // Single needs exactly one current, non-interim March record across all of the
            // person's relationships.
            return Szemely(vezeteknev).JOGVISZONY.SelectMany(j => j.SZAMFEJT).Single(s => s.IDOSZAK == 3 && s.AKTUALIS && !s.HOKOZI);
        }
    }
}
