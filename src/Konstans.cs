using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ber.Konstans
{
    /// <summary>Ország: az állampolgárság tárolt kódja, ISO 3166 kódja és neve.</summary>
    public class Orszag
    {
        public string OrszagAzon { get; set; }
        public string ISO3166 { get; set; }
        public string Nev { get; set; }
    }

    /// <summary>Az adatfájl mellett álló CSV kódtárak beolvasása.</summary>
    public static class CSVReader
    {
        private static List<Orszag> orszagok;

        /// <summary>Az országok az adatfájl könyvtárában lévő orszagok.csv-ből (első használatkor olvassa be).</summary>
        public static IEnumerable<Orszag> Orszag
        {
            get
            {
                if (orszagok == null)
                {
                    string fajl = Path.Combine(Path.GetDirectoryName(Adatbazis.DB.FajlNev) ?? "", "orszagok.csv");
                    orszagok = File.ReadAllLines(fajl)
                        .Skip(1)
                        .Where(s => s.Trim() != "")
                        .Select(s => s.Split(';'))
                        .Select(m => new Orszag { OrszagAzon = m[0].Trim(), ISO3166 = m[1].Trim(), Nev = m[2].Trim() })
                        .ToList();
                }
                return orszagok;
            }
        }
    }
}
