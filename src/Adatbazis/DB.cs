/*
 * Keeps the whole payroll data set in memory as one BerAdatok object, read from and written back
 * to a single XML file. Betolt deserializes the file, remembers its full path and copies the
 * stored year and month into Globalis. It then relinks children to their parents, because those
 * parent references are not written to the XML. Betolt must run before the other members, since
 * TAVOK and the queries dereference Adatok or vallalat directly. SaveDB copies Globalis back into
 * the data and writes the file through a temporary file. The query methods return deferred LINQ
 * sequences over vallalat's people and relations.
 */
using Ber;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Adatbazis
{
    /// <summary>Az adatfájl gyökere: a számfejtési év és hónap, a vállalat mindenestül és a távollét-kódok.</summary>
    [XmlRoot("BerAdatok")]
    public class BerAdatok
    {
        public int SzamfejtesiEv { get; set; }
        public int AktualisHonap { get; set; }
        public VALLAL VALLAL { get; set; }
        public List<TAVOK> TAVOK { get; set; } = new List<TAVOK>();
    }

    /// <summary>Az adatbázis: egy XML fájl, amelyet induláskor betölt és minden mentéskor visszaír.</summary>
    public static class DB
    {
        /// <summary>
        /// One serializer for BerAdatok, shared by loading and saving.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(BerAdatok));

        public static string FajlNev { get; private set; }
        public static BerAdatok Adatok { get; private set; }

        public static VALLAL vallalat
        {
            get { return Adatok == null ? null : Adatok.VALLAL; }
        }

        public static List<TAVOK> TAVOK
        {
            get { return Adatok.TAVOK; }
        }

        public static void Betolt(string fajlNev)
        {
            using (FileStream fs = File.OpenRead(fajlNev))
            {
                Adatok = (BerAdatok)serializer.Deserialize(fs);
            }
            // The full path is stored so that SaveDB writes back to the same file even if the
            // working directory changes after loading.
            FajlNev = Path.GetFullPath(fajlNev);
            Globalis.SzamfejtesiEvInt = Adatok.SzamfejtesiEv;
            Globalis.AktualisHonapInt = Adatok.AktualisHonap;
            // Must follow the deserialization, because the XmlIgnore parent links stay null until
            // this pass sets them.
            KapcsolatokBeallitasa();
        }

        /// <summary>A betöltéskor el nem mentett visszamutató kapcsolatokat állítja be.</summary>
        private static void KapcsolatokBeallitasa()
        {
            // Expects a VALLAL element in the file; without one, vallalat is null and this loop
            // throws.
            foreach (SZEMELY szemely in vallalat.SZEMELY)
            {
                szemely.VALLAL = vallalat;
                foreach (JOGVISZONY j in szemely.JOGVISZONY)
                {
                    j.SZEMELY = szemely;
                    j.SZEMELYAZ = szemely.SZEMELYAZ;
                    foreach (SZAMFEJT sz in j.SZAMFEJT)
                    {
                        sz.JOGVISZONY = j;
                        sz.JOGAZON = j.JOGAZON;
                        foreach (SZTAVOL t in sz.SZTAVOL)
                        {
                            t.SZAMFEJT = sz;
                            // Looks up the absence code in the loaded table. An unknown TAVOKAZ
                            // leaves TAVOK null, and if codes are duplicated the first entry wins.
                            t.TAVOK = Adatok.TAVOK.FirstOrDefault(k => k.TAVOKAZ == t.TAVOKAZ);
                        }
                    }
                }
            }
        }

        public static void SaveDB()
        {
            Adatok.SzamfejtesiEv = Globalis.SzamfejtesiEvInt;
            Adatok.AktualisHonap = Globalis.AktualisHonapInt;
            string ideiglenes = FajlNev + ".tmp";
            // Serializing into the .tmp file first (for example ber.xml.tmp for ber.xml) means a
            // failing Serialize leaves the real file unchanged; only a finished file is copied
            // over it.
            using (FileStream fs = File.Create(ideiglenes))
            {
                serializer.Serialize(fs, Adatok);
            }
            File.Copy(ideiglenes, FajlNev, true);
            File.Delete(ideiglenes);
        }

        public static void SaveDB(bool a, bool b)
        {
            SaveDB();
        }

        public static void SaveDB(bool a, bool b, bool c)
        {
            SaveDB();
        }

        /// <summary>A vállalat jogviszonyai; érvényesek: a számfejtési évben fennállók.</summary>
        public static IEnumerable<JOGVISZONY> Jogviszonyok(bool ervenyesek)
        {
            return Jogviszonyok(null, ervenyesek, 1, 12);
        }

        /// <summary>A vállalat adott típusú jogviszonyai; érvényesek: a tolHonap-igHonap hónapokban fennállók (0, 0: az aktuális hónap).</summary>
        public static IEnumerable<JOGVISZONY> Jogviszonyok(Szamfejtes.Tipus? tipus, bool ervenyesek, short tolHonap, short igHonap)
        {
            if (tolHonap == 0) tolHonap = (short)Globalis.AktualisHonapInt;
            if (igHonap == 0) igHonap = (short)Globalis.AktualisHonapInt;
            DateTime tol = Segedeszkoz.HonapEleje(tolHonap);
            DateTime ig = Segedeszkoz.HonapVege(igHonap);
            List<string> jellegek = Szamfejtes.JellegekTipusbol(tipus);
            // A month of 0 means the current month. A missing BELEPES counts as the earliest date
            // and a missing KILEPES as the latest. A relation qualifies when it starts by ig and
            // ends no earlier than tol, and a null jellegek list keeps every type.
            return vallalat.SZEMELY.SelectMany(s => s.JOGVISZONY)
                .Where(j => jellegek == null || jellegek.Contains(j.FoglalkozasJellege))
                .Where(j => !ervenyesek || ((j.BELEPES ?? DateTime.MinValue) <= ig && (j.KILEPES ?? DateTime.MaxValue) >= tol))
                .OrderBy(j => j.JOGAZON);
        }

        /// <summary>A tolHonap-igHonap hónapok aktuális számfejtései; a hóközieket és a nem aktuálisakat csak kérésre adja.</summary>
        public static IEnumerable<SZAMFEJT> AktualisSzamfejtesek(short tolHonap, short igHonap, bool hokozieketIs, bool nemAktualisakatIs)
        {
            // Both month bounds are inclusive, and 0 is not replaced by the current month here.
            // The result keeps list order and is not sorted.
            return vallalat.SZEMELY.SelectMany(s => s.JOGVISZONY).SelectMany(j => j.SZAMFEJT)
                .Where(sz => sz.IDOSZAK >= tolHonap && sz.IDOSZAK <= igHonap)
                .Where(sz => (hokozieketIs || !sz.HOKOZI) && (nemAktualisakatIs || sz.AKTUALIS));
        }
    }
}
