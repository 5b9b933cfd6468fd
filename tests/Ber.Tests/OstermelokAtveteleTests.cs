/*
 * Tests the 08 return when agricultural producers are imported from ostermelok.csv, which sits
 * next to the data file. Each test loads a fresh sample and may rewrite its XML or CSV copy. It
 * then opens the main form, runs payroll, exports with the import flag on, and inspects the 2108M
 * sheets as field dictionaries keyed by eazon. The cases cover a producer with no payroll, who
 * gets their own sheet with page 06; an employee, whose amount goes on page 07 of their own sheet;
 * a person with a duplicated record; and malformed CSV lines that are skipped with an error.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Ber.Tests
{
    /// <summary>A 08 bevallás a mezőgazdasági őstermelők átvételével (ostermelok.csv az adatfájl mellett).</summary>
    public class OstermelokAtveteleTests
    {
        private static readonly XNamespace Ns = "http://www.apeh.hu/abev/nyomtatvanyok/2005/01";

        /// <summary>Számfejtés, majd 08 bevallás átvétellel; a 08M lapok mezői eazon szerint.</summary>
        private static List<Dictionary<string, string>> Bevallas08MLapok(FoForm f)
        {
            Program.foForm = f;
            // The payroll result is not asserted here; the tests check Hibak after the export.
            f.Szamfejtes();
            // The last argument, true, turns on the producer import.
            string fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.eredeti, "", false, true);
            return XDocument.Load(fajl).Root.Elements(Ns + "nyomtatvany")
                .Where(ny => (string)ny.Element(Ns + "nyomtatvanyinformacio").Element(Ns + "nyomtatvanyazonosito") == "2108M")
                .Select(ny => ny.Element(Ns + "mezok").Elements(Ns + "mezo").ToDictionary(m => (string)m.Attribute("eazon"), m => m.Value))
                .ToList();
        }

        [Fact]
        public void Atvetel_SzamfejtesNelkuliOstermelo06Lapon_SzamfejtettDolgozoSajat07Lapjan()
        {
            Minta.Betolt();
            using (FoForm f = new FoForm())
            {
                var mLapok = Bevallas08MLapok(f);
                Assert.Empty(f.Hibak);

                // Tarló Erzsébetnek nincs számfejtése: saját 08M, az összeg a 06-os lapon.
                var tarlo = mLapok.Single(m => m["szemely_adoazon_jel"] == "8234567890");
                Assert.Equal("8234567890", tarlo["adoazonosito_jel_06"]);
                Assert.Equal("180000", tarlo["ostermeloi_tev_kif_osszeg"]);
                Assert.Equal("62345678-1-03", tarlo["mg_adoszama"]);
                Assert.False(tarlo.ContainsKey("adoazonosito_jel_07"));

                // Szabó Péter dolgozó: nincs második 08M, az összeg a saját 08M-jének 07-es lapján.
                var szabo = mLapok.Single(m => m["szemely_adoazon_jel"] == "8123456789");
                Assert.Equal("8123456789", szabo["adoazonosito_jel_07"]);
                Assert.Equal("250000", szabo["ostermeloi_tev_kif_osszeg"]);
                Assert.Equal("61234567-1-13", szabo["mg_adoszama"]);
                Assert.Equal("OI123456", szabo["ostermelo_igszam"]);
                Assert.False(szabo.ContainsKey("adoazonosito_jel_06"));
                // Three sheets in all, so the import added no second sheet for the employee.
                Assert.Equal(3, mLapok.Count);
            }
        }

        [Fact]
        public void Atvetel_EgyszerusitettFoglalkoztatottKetSzamfejtese_MindkettoA07Lapon()
        {
            // Szabó Péter egyszerűsített foglalkoztatott (6), márciusi rekordja kétszer szerepel.
            string fajl = Minta.Betolt();
            // The sample XML is edited directly: the relationship's FoglalkozasJellege and its
            // first record's FOGJEL are set to 6, and that record is duplicated. The file is then
            // saved and reloaded.
            XDocument doc = XDocument.Load(fajl);
            XElement jogviszony = doc.Descendants("SZEMELY").Single(s => (string)s.Element("VEZNEV") == "Szabó").Element("JOGVISZONY").Element("JOGVISZONY");
            jogviszony.Element("FoglalkozasJellege").Value = "6";
            XElement rekord = jogviszony.Element("SZAMFEJT").Element("SZAMFEJT");
            rekord.Element("FOGJEL").Value = "6";
            // new XElement(rekord) makes a deep copy, so the duplicate is a separate second record
            // placed right after the first.
            rekord.AddAfterSelf(new XElement(rekord));
            doc.Save(fajl);
            Adatbazis.DB.Betolt(fajl);
            using (FoForm f = new FoForm())
            {
                var szabo = Bevallas08MLapok(f).Single(m => m["szemely_adoazon_jel"] == "8123456789");
                var rekordok = Minta.Szemely("Szabó").JOGVISZONY.Single().SZAMFEJT;
                Assert.Equal(2, rekordok.Count);
                Assert.Equal("250000", szabo["ostermeloi_tev_kif_osszeg"]);
                Assert.Equal("456000", szabo["szocho_adoalap"]);    // 2 * 228000: a második rekord is a 07-es lapra kerül
            }
        }

        [Fact]
        public void HibasSor_AHibakKozeKerulEsKimarad()
        {
            string fajl = Minta.Betolt();
            string csv = Path.Combine(Path.GetDirectoryName(fajl), "ostermelok.csv");
            string[] sorok = File.ReadAllLines(csv);
            // The CSV is rewritten as the header, one valid line, a line whose date has an
            // impossible month, and a new line whose amount has the letter O in place of a zero.
            File.WriteAllLines(csv, new[]
            {
                sorok[0],
                sorok[1],
                sorok[2].Replace("1975-09-30", "1975-13-30"),
                "8345678901;63456789-1-13;OI345678;;1;Kalász;Gábor;Kalász;Gábor;Mező;Ilona;Gyula;1980-01-01;12O000"
            });
            using (FoForm f = new FoForm())
            {
                var mLapok = Bevallas08MLapok(f);
                // Each bad line gives one error that names its line number and the offending text,
                // and the rest of the file is still used.
                Assert.Equal(2, f.Hibak.Count);
                Assert.Contains(f.Hibak, h => h.Contains("3. sora kimaradt") && h.Contains("1975-13-30"));
                Assert.Contains(f.Hibak, h => h.Contains("4. sora kimaradt") && h.Contains("12O000"));
                // Only the two sheets from valid data remain, in this order; the skipped lines add
                // none.
                Assert.Equal(new[] { "8398765432", "8123456789" }, mLapok.Select(m => m["szemely_adoazon_jel"]));
                // Szabó's amount from the untouched CSV line is still imported.
                Assert.Equal("250000", mLapok[1]["ostermeloi_tev_kif_osszeg"]);
            }
        }
    }
}
