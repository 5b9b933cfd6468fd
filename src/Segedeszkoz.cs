using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ber
{
    /// <summary>Dátum-, név- és szöveg-segédfüggvények.</summary>
    public static class Segedeszkoz
    {
        /// <summary>Egy történeti (munkaidő, FEOR, bér) szakasz: Kezdet..Veg között érvényes Kod és Ertek.</summary>
        public class OsszefuzottHistory
        {
            public DateTime Kezdet { get; set; }
            public DateTime Veg { get; set; }
            public string Kod { get; set; }
            public decimal Ertek { get; set; }
        }

        /// <summary>Melyik név kell (a személy mostani neve).</summary>
        public enum NevTipus
        {
            Mostani
        }

        /// <summary>Negyedév: első és utolsó napja, és hogy a vizsgált hónap a negyedév utolsó hónapja-e.</summary>
        public class Negyedev
        {
            public DateTime Kezdet { get; set; }
            public DateTime Veg { get; set; }
            public bool NegyedevUtolsoHonapja { get; set; }
        }

        /// <summary>A számfejtési év utolsó két számjegye (a nyomtatványazonosítók eleje, pl. "21").</summary>
        public static string SzamfDatumEv
        {
            get { return (Globalis.SzamfejtesiEvInt % 100).ToString("D2"); }
        }

        /// <summary>Nyitott időszak végének helyettesítő dátuma.</summary>
        public static DateTime TavoliJovo
        {
            get { return new DateTime(9999, 1, 1); }
        }

        public static string Right(string s, int n)
        {
            if (s == null)
                return null;
            return s.Length <= n ? s : s.Substring(s.Length - n);
        }

        /// <summary>
        /// Egyéni vállalkozónál és őstermelőnél a tulajdonos saját (Ostermelo_Vallalkozo1) jogviszonya, amely a hónapban él;
        /// honap: 0 a számfejtési év bármely hónapja, üres az aktuális hónap. Társas vállalkozásnál vagy ha nincs ilyen: null.
        /// </summary>
        public static JOGVISZONY EgyeniCegFoJogviszony(VALLAL v, int? honap = null)
        {
            if (v == null || v.VTIPUS == Allando.VallalkozasTipusa.Tarsas1)
                return null;
            int h = honap ?? Globalis.AktualisHonapInt;
            DateTime tol = h == 0 ? Allando.EvElsoNapja : HonapEleje(h);
            DateTime ig = h == 0 ? Allando.EvUtolsoNapja : HonapVege(h);
            return v.SZEMELY
                .SelectMany(s => s.JOGVISZONY)
                .Where(j => j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
                    && VanAtfedesazIdoszakokKozott(j.BELEPES, j.KILEPES, tol, ig))
                .OrderByDescending(j => j.BELEPES)
                .FirstOrDefault();
        }

        /// <summary>Az egyéni cég tulajdonosának adóazonosító jele (a számfejtési évben élő jogviszonyából); ha nincs ilyen: üres.</summary>
        public static string EgyeniCegAdoazonosito(VALLAL v)
        {
            JOGVISZONY j = EgyeniCegFoJogviszony(v, 0);
            return j == null ? "" : j.SZEMELY.ADOAZON;
        }

        public static string TeljesNev(SZEMELY sz, NevTipus t)
        {
            return NevOsszefuz(sz.TITULUS, sz.VEZNEV, sz.UTONEV);
        }

        public static string TeljesNev(SZAMFEJT sz)
        {
            return TeljesNev(sz.JOGVISZONY.SZEMELY, NevTipus.Mostani);
        }

        public static string TeljesNevEltartott(ELTARTOTT e, NevTipus t)
        {
            return NevOsszefuz(null, e.VEZNEV, e.UTONEV);
        }

        private static string NevOsszefuz(params string[] reszek)
        {
            return string.Join(" ", reszek.Where(r => !string.IsNullOrWhiteSpace(r)).Select(r => r.Trim()));
        }

        /// <summary>Szövegből számot olvas (szóközök nélkül, pont a tizedesjel); üres szöveg: 0.</summary>
        public static decimal toDecimal(string s)
        {
            s = (s ?? "").Replace(" ", "");
            return s == "" ? 0 : decimal.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A munkaidő-történet szakaszai a [tol, ig] időszakban: Kod a munkaidő típusa (T/R), Ertek a heti óraszám.
        /// jogviszonyraSzukit: az időszakot a jogviszony kezdetére és végére is szűkíti.
        /// </summary>
        public static List<OsszefuzottHistory> OsszefuzMunkaido(JOGVISZONY j, DateTime tol, DateTime ig, bool jogviszonyraSzukit = true)
        {
            if (jogviszonyraSzukit)
            {
                tol = Kesobbi(tol, j.BELEPES ?? tol);
                ig = Korabbi(ig, j.KILEPES ?? ig);
            }
            return Osszefuz(j.MUNKAIDOHIST.Select(m => new OsszefuzottHistory { Kezdet = m.DATUM, Kod = m.TIPUS, Ertek = m.HETIORA }), tol, ig);
        }

        /// <summary>A FEOR-történet szakaszai a [tol, ig] időszakban: Kod a FEOR kód.</summary>
        public static List<OsszefuzottHistory> OsszefuzFEOR(JOGVISZONY j, DateTime tol, DateTime ig)
        {
            return Osszefuz(j.FEORHIST.Select(f => new OsszefuzottHistory { Kezdet = f.DATUM, Kod = f.FEOR }), tol, ig);
        }

        /// <summary>A bértörténet szakaszai a [tol, ig] időszakban: Ertek a havibér.</summary>
        public static IEnumerable<OsszefuzottHistory> OsszefuzBer(JOGVISZONY j, DateTime tol, DateTime ig)
        {
            return Osszefuz(j.BERHIST.Select(b => new OsszefuzottHistory { Kezdet = b.DATUM, Ertek = b.HAVIBER ?? 0 }), tol, ig);
        }

        /// <summary>
        /// Az időrendbe tett bejegyzésekből (mindegyik a következőig érvényes) a [tol, ig]-re vágott szakaszokat képzi;
        /// az egymást követő azonos Kod és Ertek bejegyzéseket egy szakaszba vonja.
        /// </summary>
        private static List<OsszefuzottHistory> Osszefuz(IEnumerable<OsszefuzottHistory> bejegyzesek, DateTime tol, DateTime ig)
        {
            List<OsszefuzottHistory> rendezett = bejegyzesek.OrderBy(b => b.Kezdet).ToList();
            List<OsszefuzottHistory> eredmeny = new List<OsszefuzottHistory>();
            for (int i = 0; i < rendezett.Count; i++)
            {
                DateTime kezdet = Kesobbi(rendezett[i].Kezdet, tol);
                DateTime veg = i + 1 < rendezett.Count ? Korabbi(rendezett[i + 1].Kezdet.AddDays(-1), ig) : ig;
                if (kezdet > veg)
                    continue;
                OsszefuzottHistory utolso = eredmeny.LastOrDefault();
                if (utolso != null && utolso.Kod == rendezett[i].Kod && utolso.Ertek == rendezett[i].Ertek)
                {
                    utolso.Veg = veg;
                }
                else
                {
                    eredmeny.Add(new OsszefuzottHistory { Kezdet = kezdet, Veg = veg, Kod = rendezett[i].Kod, Ertek = rendezett[i].Ertek });
                }
            }
            return eredmeny;
        }

        /// <summary>A naptári napok száma tol és ig között, mindkét napot beleértve; hiányzó dátumnál 0.</summary>
        public static int NaptariNapokSzama(DateTime? tol, DateTime? ig)
        {
            if (!tol.HasValue || !ig.HasValue)
                return 0;
            return (int)(ig.Value.Date - tol.Value.Date).TotalDays + 1;
        }

        /// <summary>A hónap napjainak száma.</summary>
        public static int NaptariNapokSzama(int ev, int honap)
        {
            return DateTime.DaysInMonth(ev, honap);
        }

        /// <summary>A számfejtési év hónapjának első napja; hónap nélkül az aktuális hónapé.</summary>
        public static DateTime HonapEleje(int? honap = null)
        {
            return new DateTime(Globalis.SzamfejtesiEvInt, honap ?? Globalis.AktualisHonapInt, 1);
        }

        /// <summary>A számfejtési év hónapjának utolsó napja; hónap nélkül az aktuális hónapé.</summary>
        public static DateTime HonapVege(int? honap = null)
        {
            return HonapEleje(honap).AddMonths(1).AddDays(-1);
        }

        public static DateTime Kesobbi(DateTime a, DateTime b)
        {
            return a > b ? a : b;
        }

        public static DateTime Korabbi(DateTime a, DateTime b)
        {
            return a < b ? a : b;
        }

        public static bool EzVasarnap(int ev, int ho, int nap)
        {
            return new DateTime(ev, ho, nap).DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>A hét (hétfőtől vasárnapig) első napja.</summary>
        public static DateTime HetEleje(DateTime datum)
        {
            return datum.Date.AddDays(-(((int)datum.DayOfWeek + 6) % 7));
        }

        /// <summary>Hány (hétfővel kezdődő) hét érinti a tol..ig időszakot.</summary>
        public static int MegkezdettHetekSzamaHonapban(DateTime tol, DateTime ig)
        {
            return (int)(HetEleje(ig) - HetEleje(tol)).TotalDays / 7 + 1;
        }

        /// <summary>Van-e közös napja a két időszaknak; üres kezdet vagy vég nyitott.</summary>
        public static bool VanAtfedesazIdoszakokKozott(DateTime? tol1, DateTime? ig1, DateTime? tol2, DateTime? ig2)
        {
            return (tol1 ?? DateTime.MinValue) <= (ig2 ?? DateTime.MaxValue) && (tol2 ?? DateTime.MinValue) <= (ig1 ?? DateTime.MaxValue);
        }

        /// <summary>Van-e közös napja a hónap két napintervallumának; üres kezdet vagy vég nyitott.</summary>
        public static bool VanAtfedesaNapokKozott(int? tol1, int? ig1, int? tol2, int? ig2)
        {
            return (tol1 ?? int.MinValue) <= (ig2 ?? int.MaxValue) && (tol2 ?? int.MinValue) <= (ig1 ?? int.MaxValue);
        }

        /// <summary>
        /// A datum negyedéve (negyedev 0), vagy a datum évének megadott (1-4.) negyedéve.
        /// teljesNegyedev: a vég a negyedév utolsó napja, különben a datum hónapjának utolsó napja.
        /// </summary>
        public static Negyedev NegyedEvKiszamol(int negyedev, DateTime datum, bool teljesNegyedev)
        {
            int n = negyedev == 0 ? (datum.Month - 1) / 3 + 1 : negyedev;
            DateTime kezdet = new DateTime(datum.Year, n * 3 - 2, 1);
            DateTime honapVege = new DateTime(datum.Year, datum.Month, 1).AddMonths(1).AddDays(-1);
            return new Negyedev
            {
                Kezdet = kezdet,
                Veg = teljesNegyedev ? kezdet.AddMonths(3).AddDays(-1) : honapVege,
                NegyedevUtolsoHonapja = datum.Month == n * 3
            };
        }
    }
}
