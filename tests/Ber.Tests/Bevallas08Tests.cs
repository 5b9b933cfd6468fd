/*
 * Tests the 08 return from start to finish. Each test loads a fresh copy of the sample data, opens
 * the main form, runs payroll for the sample month and calls Bevallas08, then reads the written
 * XML back. The helpers pick the top-level nyomtatvany elements by form identifier (2108A summary,
 * 2108M per-person sheets) and read mezo values by their eazon attribute, so assertions can
 * compare the exported fields with the stored SZAMFEJT records. Program.foForm and Adatbazis.DB
 * are global state shared across tests, so tests that edit data do it after Szamfejtve and before
 * exporting.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Ber.Tests
{
    public class Bevallas08Tests
    {
        /// <summary>
        /// Every element in the exported form XML is in this namespace, so a lookup that leaves out
        /// N finds nothing.
        /// </summary>
        private static readonly XNamespace N = "http://www.apeh.hu/abev/nyomtatvanyok/2005/01";

        /// <summary>Betölti a mintát, megnyitja a főablakot, és számfejti a márciust.</summary>
        private static FoForm Szamfejtve()
        {
            Minta.Betolt();
            FoForm f = new FoForm();
            // The static is assigned on every call because the form is created again in each test.
            Program.foForm = f;
            // Szamfejtes must return 2 for the sample month and leave Hibak empty, so a broken
            // payroll fails the test before any export runs.
            Assert.Equal(2, f.Szamfejtes());
            Assert.Empty(f.Hibak);
            return f;
        }

        private static void Kijelol(FoForm f, params string[] vezeteknevek)
        {
            // Checks exactly the items whose person has one of the given surnames and unchecks all
            // the others, so the selection passed to the export is fully fixed; with no arguments
            // every item is unchecked.
            for (int i = 0; i < f.szemelyLista.Items.Count; i++)
                f.szemelyLista.SetItemChecked(i, vezeteknevek.Contains(((FoForm.SzemelyElem)f.szemelyLista.Items[i]).Szemely.VEZNEV));
        }

        private static List<XElement> Nyomtatvanyok(string fajl, string azonosito)
        {
            // Element returns null when a form has no information block, and the chained call then
            // throws, so malformed forms fail loudly instead of being skipped.
            return XDocument.Load(fajl).Root.Elements(N + "nyomtatvany")
                .Where(ny => ny.Element(N + "nyomtatvanyinformacio").Element(N + "nyomtatvanyazonosito").Value == azonosito).ToList();
        }

        private static string Mezo(XElement ny, string eazon)
        {
            // Returns null when the field was not written at all; SingleOrDefault throws if the
            // same eazon appears twice, so a duplicated field also fails the test.
            return ny.Element(N + "mezok").Elements(N + "mezo").Where(m => (string)m.Attribute("eazon") == eazon).Select(m => m.Value).SingleOrDefault();
        }

        private static decimal Szam(XElement ny, string eazon)
        {
            // A missing field counts as zero, so Szam cannot tell an absent field from a written
            // 0; use Mezo when absence matters. Invariant culture keeps the machine's locale from
            // changing how the number is parsed.
            return decimal.Parse(Mezo(ny, eazon) ?? "0", CultureInfo.InvariantCulture);
        }

        private static XElement MLap(List<XElement> mLapok, string vezeteknev)
        {
            string adoazon = Minta.Szemely(vezeteknev).ADOAZON;
            // Matches the tax id of the sheet's only munkavallalo element against the sample
            // person's ADOAZON; Single throws if no sheet or more than one sheet matches.
            return mLapok.Single(m => m.Descendants(N + "munkavallalo").Single().Element(N + "adoazonosito").Value == adoazon);
        }

        [Fact]
        public void EredetiBevallas_08AOsszegeiA08MSorokbol_09LapASzamfejtesbol()
        {
            using (FoForm f = Szamfejtve())
            {
                string fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.eredeti, "", false, false);
                Assert.Empty(f.Hibak);
                Assert.Equal("2108_03.xml", Path.GetFileName(fajl));
                XElement a = Nyomtatvanyok(fajl, "2108A").Single();
                List<XElement> m = Nyomtatvanyok(fajl, "2108M");

                // A tulajdonos saját (1-es jellegű) jogviszonya az 58-ra tartozik: 08M csak a két alkalmazottnak jár.
                Assert.Equal(2, m.Count);
                // The header's person count must equal the number of 2108M sheets.
                Assert.Equal(2, Szam(a, "maganszemelyek_szama"));
                var alkalmazottak = new[] { "Nagy", "Szabó" };
                // The records are in the same order as the names, and the TbJarulekAlap sequence
                // check at the end relies on that order.
                SZAMFEJT[] rekordok = alkalmazottak.Select(Minta.Marciusi).ToArray();

                // 08A összesen = a 08M sorok összege = a rekordok összege (a tulajdonos rekordja nélkül).
                Assert.Equal(70726, Szam(a, "osszevont_levont_adoeloleg"));
                Assert.Equal(m.Sum(l => Szam(l, "tenyleges_levont_adoeloleg")), Szam(a, "osszevont_levont_adoeloleg"));
                Assert.Equal(rekordok.Sum(sz => sz.SZJAMerteke), Szam(a, "osszevont_levont_adoeloleg"));
                // The insured contribution total is also reported in thousands: 99562 shows up as
                // 100 in the next field.
                Assert.Equal(99562, Szam(a, "tbj_biztositott_osszeg_osszesen"));
                Assert.Equal(m.Sum(l => Szam(l, "tbjarulek_osszege_0902")), Szam(a, "tbj_biztositott_osszeg_osszesen"));
                Assert.Equal(100, Szam(a, "tbj_biztositott_osszesen_ezer"));
                Assert.Equal(83417, Szam(a, "szocho_ado_osseg_osszesen"));                 // 48077 + 35340
                Assert.Equal(m.Sum(l => Szam(l, "szocho_osszeg")), Szam(a, "szocho_ado_osseg_osszesen"));
                Assert.Equal(538, Szam(a, "szakkepzesi_hozz_alap_ezer_osszes"));          // a szocho alapok ezrei
                // 538 thousand × 1.5% = 8.07 thousand, which is written as 8.
                Assert.Equal(8, Szam(a, "szakkepzesi_hozz_ezer_osszes"));                 // 1,5%

                // 09 lap: a járulékalap és a járulék a számfejtés szerint, a nem nyugdíjas mezőkben.
                foreach (string nev in alkalmazottak)
                {
                    XElement l = MLap(m, nev);
                    SZAMFEJT sz = Minta.Marciusi(nev);
                    // The insurance period header spans the whole sample month for both employees.
                    Assert.Equal("20210301", Mezo(l, "biztositas_tol_fejlec_0902"));
                    Assert.Equal("20210331", Mezo(l, "biztositas_ig_fejlec_0902"));
                    Assert.Equal("0", Mezo(l, "nyugdijkod_0902"));
                    Assert.Equal(sz.TbJarulekAlap, Szam(l, "tbj_alap_0902"));
                    Assert.Equal(sz.OsszevontAdoAlap, Szam(l, "osszevont_adoalap_berjovedelem"));
                    Assert.Equal(sz.TbJarulekOsszeg, Szam(l, "tbjarulek_osszege_0902"));
                    // The paid amount and the levied amount both equal the record's
                    // TbJarulekOsszeg.
                    Assert.Equal(sz.TbJarulekOsszeg, Szam(l, "tbj_befiz_osszeg_0902"));
                    Assert.Null(Mezo(l, "nyugellatmanyban_reszes_tb_jar_alap_0902"));
                }
                // Fixing the two bases to exact values catches changes in the payroll itself, not
                // just in the export; 310174 is also the base used in the family allowance
                // expectation below.
                Assert.Equal(new[] { 310174m, 228000m }, rekordok.Select(sz => sz.TbJarulekAlap));
            }
        }

        [Fact]
        public void MunkaeroPiacraKerelem_KetDolgozo_Egy0103Lapon()
        {
            using (FoForm f = Szamfejtve())
            {
                foreach (string nev in new[] { "Nagy", "Szabó" })
                {
                    JOGVISZONY j = Minta.Szemely(nev).JOGVISZONY.Single();
                    // Setting the request flag and date on both employees puts each of them into
                    // the 0103 block of the 2108A.
                    j.MunkaeroPiacraAdokedvKerelem = true;
                    j.MunkaeroPiacraGyerKedvKerelemDatum = new System.DateTime(2021, 3, 5);
                }
                XElement a = Nyomtatvanyok(f.Bevallas08(NyomtatvanyAlap.BevallasTipus.eredeti, "", false, false), "2108A").Single();
                Assert.Equal("1", Mezo(a, "lapszam_0103"));
                // No field with the #2 suffix is written, so both employees fit on a single page,
                // in slots _1 and _2.
                Assert.Null(Mezo(a, "lapszam_0103#2"));
                Assert.Equal(Minta.Szemely("Nagy").ADOAZON, Mezo(a, "adoazon0103_1"));
                Assert.Equal(Minta.Szemely("Szabó").ADOAZON, Mezo(a, "adoazon0103_2"));
            }
        }

        [Fact]
        public void NyugdijjarulekKotelesEllatas_CsaladiJarulekkedvezmeny_08ANyugdijOsszesenAFelhasznalt()
        {
            using (FoForm f = Szamfejtve())
            {
                SZAMFEJT sz = Minta.Marciusi("Nagy");
                // The March record is edited after payroll, and the export then reports these
                // stored values.
                sz.SZTBEL.Add(new SZTBEL { ELLATAS = 100000, NyugdijJarKoteles = true });
                sz.CsaladiKedvJarulekokbol = true;
                sz.CsaladiKedvSZJAIgenybeNemVett = 300000;
                sz.CsaladiKedvNyugdijjarOsszeg = 1000;
                string fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.eredeti, "", false, false);
                XElement a = Nyomtatvanyok(fajl, "2108A").Single();
                XElement m = MLap(Nyomtatvanyok(fajl, "2108M"), "Nagy");
                // 300000 + 66670 − 310174 = 56496, and 56496 × 15% = 8474.4, which is written as
                // 8474.
                Assert.Equal(8474, Szam(m, "ellatas_cskedv_osszes_osszege"));     // (300000 + 66670 - 310174) * 15%
                Assert.Equal(1000, Szam(m, "ellatas_cskedv_nyugjar_osszeg"));      // ebből a nyugdíjjárulékra felhasznált
                // Only the 1000 used against pension contribution goes to both the sheet and the
                // 2108A total.
                Assert.Equal(1000, Szam(a, "csaladi_jarkedv_nyugdij_osszeg_osszesen"));
            }
        }

        [Fact]
        public void Helyesbites_EgySzemelyre_TJelolessel_EsAnelkul()
        {
            using (FoForm f = Szamfejtve())
            {
                // Only Nagy is selected, so the correction covers one person.
                Kijelol(f, "Nagy");
                // Here the fourth argument is true, which gives the T mark on the sheet; the
                // second call below passes false for comparison.
                string fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.helyesbites, "2108A123456789", true, false);
                Assert.Empty(f.Hibak);
                XElement a = Nyomtatvanyok(fajl, "2108A").Single();
                XElement m = Nyomtatvanyok(fajl, "2108M").Single();
                Assert.Equal("H", Mezo(a, "bevallas_jelleg"));
                Assert.Equal("2108A123456789", Mezo(a, "vonalkod"));
                Assert.Equal(1, Szam(a, "maganszemelyek_szama"));
                // With the T mark, the 2108A has no summed tax advance and the sheet has no
                // contribution amount.
                Assert.Null(Mezo(a, "osszevont_levont_adoeloleg"));
                Assert.Equal(Minta.Szemely("Nagy").ADOAZON, Mezo(m, "szemely_adoazon_jel"));
                Assert.Equal("H", Mezo(m, "jelolje_helyesbites"));
                Assert.Equal("T", Mezo(m, "TJeloles"));
                Assert.Null(Mezo(m, "tbjarulek_osszege_0902"));

                // T jelölés nélkül a 08A összesítői csak a kijelölt személyt tartalmazzák.
                fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.helyesbites, "2108A123456789", false, false);
                a = Nyomtatvanyok(fajl, "2108A").Single();
                m = Nyomtatvanyok(fajl, "2108M").Single();
                SZAMFEJT sz = Minta.Marciusi("Nagy");
                Assert.Null(Mezo(m, "TJeloles"));
                // Without the T mark, the 2108A totals come from the selected person's record
                // alone.
                Assert.Equal(sz.SZJAMerteke, Szam(a, "osszevont_levont_adoeloleg"));
                Assert.Equal(sz.TbJarulekOsszeg, Szam(a, "tbj_biztositott_osszeg_osszesen"));
                Assert.Equal(sz.TbJarulekOsszeg, Szam(m, "tbjarulek_osszege_0902"));
            }
        }

        [Fact]
        public void Onellenorzes_ATaroltOnellenorzesiAdatokkal()
        {
            using (FoForm f = Szamfejtve())
            {
                // The stored self-revision entries are keyed by label, month and form; only
                // entries for month 3 and form 08 should reach the export.
                var adatok = Adatbazis.DB.vallalat.OnellenorzesAdatlapAdat;
                adatok.Add(new OnellenorzesAdatlapAdat { Cimke = "onell_potlek_osszeg", Idoszak = 3, Nyomtatvany = "08", SzamErtek = 1234 });
                adatok.Add(new OnellenorzesAdatlapAdat { Cimke = "onell_indok", Idoszak = 3, Nyomtatvany = "08", StringErtek = "X" });
                // The next two entries are controls: one is for another month and one for form 58,
                // and neither may appear.
                adatok.Add(new OnellenorzesAdatlapAdat { Cimke = "februari", Idoszak = 2, Nyomtatvany = "08", SzamErtek = 5 });
                adatok.Add(new OnellenorzesAdatlapAdat { Cimke = "bevallas58", Idoszak = 3, Nyomtatvany = "58", SzamErtek = 6 });

                string fajl = f.Bevallas08(NyomtatvanyAlap.BevallasTipus.onellenorzes, "", false, false);
                Assert.Empty(f.Hibak);
                XElement a = Nyomtatvanyok(fajl, "2108A").Single();
                // A self-revision return consists of the 2108A alone, with no 2108M sheets.
                Assert.Empty(Nyomtatvanyok(fajl, "2108M"));
                Assert.Equal("O", Mezo(a, "bevallas_jelleg"));
                Assert.Equal("1234", Mezo(a, "onell_potlek_osszeg"));
                Assert.Equal("X", Mezo(a, "onell_indok"));
                Assert.Null(Mezo(a, "februari"));
                Assert.Null(Mezo(a, "bevallas58"));
                // The company name field comes from the loaded company's VNEV.
                Assert.Equal(Adatbazis.DB.vallalat.VNEV, Mezo(a, "nev_0303"));
                Assert.Null(Mezo(a, "osszevont_levont_adoeloleg"));
            }
        }

        [Fact]
        public void KetCegSzemelyei_NemKeszulBevallas()
        {
            using (FoForm f = Szamfejtve())
            {
                // Moving one person to another company makes the selection span two companies, so
                // the export returns null with exactly one error.
                Minta.Szemely("Szabó").VALLAL = new VALLAL { VNEV = "Másik Kft.", ADOSZAM = "87654321-2-41" };
                Assert.Null(f.Bevallas08(NyomtatvanyAlap.BevallasTipus.eredeti, "", false, false));
                Assert.Equal(new[] { "A dolgozók halmaza több céghez tartozik!" }, f.Hibak);
            }
        }

        [Fact]
        public void KetHonapotAtfogoIdoszak_NemKeszulBevallas()
        {
            using (FoForm f = Szamfejtve())
            {
                // A főablak mindig egy hónapot ad; a 08-as nyomtatvány osztálya belső, ezért reflexióval készül.
                System.Type tipus = typeof(FoForm).Assembly.GetType("Ber.Nyomtatvany08");
                // The constructor arguments are positional: the selected people, a period that
                // spans two months, the return type, the barcode, two flags, the producer import
                // type and a null last argument.
                var ny = (NyomtatvanyAlap)System.Activator.CreateInstance(tipus, f.KijeloltSzemelyek, new System.DateTime(2021, 3, 1),
                    new System.DateTime(2021, 4, 30), NyomtatvanyAlap.BevallasTipus.eredeti, "", false, false,
                    MgOStermelokAtvetele.AtvetelTipus.DOS, null);
                // Letrehoz returns 1 here; the test ties that value to the single period error and
                // an empty form list.
                Assert.Equal(1, ny.Letrehoz());
                Assert.Equal(new[] { "Az időszak határainak egy hónapon belül kell lenniük!" }, ny.hibaLista);
                Assert.Empty(ny.nyomtatvanyLista);
            }
        }
    }
}
