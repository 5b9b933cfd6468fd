/*
 * Runs the payroll menu action end to end on the sample March data and checks the figures it
 * writes back onto the records. Each test reloads the sample with Minta.Betolt, optionally edits a
 * person or a March record, and then runs FoForm.Szamfejtes through Futtat. The tests read its
 * return value as the number of records computed and FoForm.Hibak as the per-person error
 * messages. The expected amounts are traced from the sample: a 300000 monthly wage over 22 company
 * workdays, a 1500 hourly rate, and whole-forint results.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Ber.Tests
{
    /// <summary>A Számfejtés menüpont útja: FoForm.Szamfejtes() a minta márciusára.</summary>
    public class SzamfejtesFutasTests
    {
        private static int Futtat(FoForm f)
        {
            // The form is stored in the shared static Program.foForm before running, so every test
            // overwrites the same global.
            Program.foForm = f;
            return f.Szamfejtes();
        }

        [Fact]
        public void Szamfejtes_BerJarulekTavollet_EsAFajlbaMenti()
        {
            // The returned path is kept so the saved file can be reloaded at the end to check that
            // the results were persisted.
            string fajl = Minta.Betolt();
            using (FoForm f = new FoForm())
            {
                Assert.Equal(2, Futtat(f));   // a vállalkozó saját jogviszonyát nem számfejti
                Assert.Empty(f.Hibak);
            }
            // Nagy Éva: 22 munkanap, szabadság 8–10. (3 nap), betegszabadság 22–23. (2 nap);
            // napi távolléti díj 300000/22 + 8 * 90000/944 = 14399.0755.
            SZAMFEJT nagy = Minta.Marciusi("Nagy");
            // The daily rate is 14399.0755, so 3 days give 43197.23, stored as whole forints.
            Assert.Equal(43197m, nagy.SZTAVOL.Single(t => t.TAVOKAZ == 17).Osszeg);   // 3 nap
            // 2 * 14399.0755 * 0.7 = 20158.7, which gives 20159.
            Assert.Equal(20159m, nagy.BetegSzabEllatasDija);                           // 2 nap * 70%
            // 300000 * 17 / 22 = 231818.18.
            Assert.Equal(231818m, nagy.AlapBer);                                       // 17 ledolgozott nap
            // 231818 + 43197 + 15000 = 290015; the sick-leave pay is left out here and added only
            // to the contribution base.
            Assert.Equal(290015m, nagy.OsszesBer);                                     // + szabadság + 15000 pótlék
            Assert.Equal(310174m, nagy.TbJarulekAlap);                                 // + betegszabadság
            // 310174 * 0.185 = 57382.19.
            Assert.Equal(57382m, nagy.TbJarulekOsszeg);                                // 18,5%
            // Zero because the base is above the 48300 minimum that the low-base test triggers.
            Assert.Equal(0m, nagy.CegetTerheloTbJarulekAlap);
            Assert.Equal(310174m, nagy.OsszevontAdoAlap);                              // a bérjövedelem
            Assert.Equal(243504m, nagy.SZJAAlap);                                      // - 66670 családi kedvezmény
            // 243504 * 0.15 = 36525.6, which gives 36526.
            Assert.Equal(36526m, nagy.SZJAMerteke);                                    // 15%
            Assert.Equal(310174m, nagy.SzocHoAdoAlap);
            // 310174 * 0.155 = 48076.97.
            Assert.Equal(48077m, nagy.SzocHoOsszeg);                                   // 15,5%

            // Szabó Péter: 1500 Ft/óra, 22 munkanapból 29–31. fizetés nélküli: 19 nap * 8 óra.
            SZAMFEJT szabo = Minta.Marciusi("Szabó");
            Assert.Equal(3m, szabo.NemFizTavolletNapokSzama);
            Assert.Equal(152m, szabo.LedolgozottOrakSzama);
            Assert.Equal(228000m, szabo.OsszesBer);
            Assert.Equal(228000m, szabo.TbJarulekAlap);
            // 152 * 1500 = 228000, and 228000 * 0.185 = 42180.
            Assert.Equal(42180m, szabo.TbJarulekOsszeg);

            // Reloading the saved file replaces the in-memory data, so the next two checks read
            // what was written to disk.
            Adatbazis.DB.Betolt(fajl);
            Assert.Equal(290015m, Minta.Marciusi("Nagy").OsszesBer);
            Assert.Equal(57382m, Minta.Marciusi("Nagy").TbJarulekOsszeg);
        }

        [Fact]
        public void Szamfejtes_CegesNaptarNelkul_HibaANevvel_ATobbiLefut()
        {
            Minta.Betolt();
            // Szabó gets an employer whose calendar list is empty, so only his computation fails.
            Minta.Szemely("Szabó").VALLAL = new VALLAL { NAPTAR = new List<NAPTAR>() };
            using (FoForm f = new FoForm())
            {
                Assert.Equal(1, Futtat(f));
                // The error carries the person's full name in front of the bare message that
                // SzamfejtesTests expects from the calendar step.
                Assert.Equal(new[] { "Szabó Péter: Nincs céges naptár!" }, f.Hibak);
            }
            // Nagy is still computed despite Szabó's failure.
            Assert.Equal(290015m, Minta.Marciusi("Nagy").OsszesBer);
        }

        [Fact]
        public void Szamfejtes_AlacsonyAlap_MinimumJarulekAlapraEmelve_AKulonbozetCegetTerheli()
        {
            Minta.Betolt();
            Minta.Szemely("Szabó").JOGVISZONY.Single().BERHIST.Single().ORABER = 100;
            // The new rate is set both in the wage history and on the March record.
            Minta.Marciusi("Szabó").OraBer = 100;
            // Szakmunkástanulóra (a 08-as bevallás szerint) nem vonatkozik a minimum.
            SZAMFEJT tanulo = Minta.Marciusi("Nagy");
            tanulo.FOGJEL = "3";
            tanulo.SZBERPOT.Clear();
            // The 30000 monthly wage and the cleared supplements keep the apprentice's base well
            // below the minimum.
            Minta.Szemely("Nagy").JOGVISZONY.Single().BERHIST.Single().HAVIBER = 30000;
            using (FoForm f = new FoForm())
            {
                Assert.Equal(2, Futtat(f));
            }
            SZAMFEJT szabo = Minta.Marciusi("Szabó");
            Assert.Equal(15200m, szabo.OsszesBer);                      // 152 óra * 100
            Assert.Equal(48300m, szabo.TbJarulekAlap);                  // a minimum (a 10-es kód nem arányosít)
            Assert.Equal(33100m, szabo.CegetTerheloTbJarulekAlap);      // 48300 - 15200
            // 48300 * 0.185 = 8935.5, which gives 8936; 33100 * 0.185 = 6123.5, which gives 6124.
            Assert.Equal(8936m, szabo.TbJarulekOsszeg);                 // 48300 * 18,5%
            Assert.Equal(6124m, szabo.CegetTerheloTbJarulekOsszeg);     // 33100 * 18,5%
            // The apprentice's base stays below 48300, so it was not raised.
            Assert.InRange(tanulo.TbJarulekAlap, 1m, 48299m);
            Assert.Equal(0m, tanulo.CegetTerheloTbJarulekAlap);
        }

        [Fact]
        public void Szamfejtes_MegvaltozottMunkakepesseg_KIVASCegnelKIVAKedvezmeny_MasholSzocho()
        {
            Minta.Betolt();
            SZAMFEJT kivas = Minta.Marciusi("Nagy");
            SZAMFEJT szochos = Minta.Marciusi("Szabó");
            foreach (SZAMFEJT sz in new[] { kivas, szochos })
            {
                sz.MegvaltozottMunkakepesseg = true;
                // The same 400000 is added to both records, so each one's wage income ends up
                // above the 322000 cap that the allowances use.
                sz.NemRendszeresJovedelemDijaTbJarKoteles = 400000;   // a bérjövedelem így 322000 fölött van
            }
            // Adopting payment mode 5 moves Nagy onto the KIVA branch; Szabó stays on social
            // contribution tax.
            kivas.VallalatAdofizetesModja = 5;
            using (FoForm f = new FoForm())
            {
                Assert.Equal(2, Futtat(f));
            }
            Assert.Equal(35420m, kivas.KIVAMegvaltozottMunkakepessegKedvOsszeg);   // 322000 * 11%
            Assert.Null(kivas.MegvaltozottMunkakepessegKedvOsszeg);
            Assert.Equal(49910m, szochos.MegvaltozottMunkakepessegKedvOsszeg);     // 322000 * 15,5%
            Assert.Equal(322000m, szochos.SzochoKedv000SzazAlap);
            Assert.Null(szochos.KIVAMegvaltozottMunkakepessegKedvOsszeg);
            Assert.Equal(0m, kivas.SzocHoAdoAlap);                                   // KIVA áll a helyén
            // Szabó's wage income is 228000 + 400000 = 628000; 628000 * 0.155 = 97340, and 97340 -
            // 49910 = 47430.
            Assert.Equal(47430m, szochos.SzocHoOsszeg);                             // 628000 * 15,5% - 49910
        }

        [Fact]
        public void Szamfejtes_FizetettTavolletKezdonapNelkul_AHonapElejetolSzamol()
        {
            Minta.Betolt();
            SZTAVOL szabadsag = Minta.Marciusi("Nagy").SZTAVOL.Single(t => t.TAVOKAZ == 17);
            // With no start day and an end day of 3, the leave covers March 1–3, which are all
            // three workdays, so the amount matches the original 3-day leave.
            szabadsag.TOL = null;
            szabadsag.IG = 3;
            using (FoForm f = new FoForm())
            {
                Assert.Equal(2, Futtat(f));
                Assert.Empty(f.Hibak);
            }
            Assert.Equal(3m, szabadsag.NapokSzama);      // 1–3.
            Assert.Equal(43197m, szabadsag.Osszeg);
        }

        [Fact]
        public void Szamfejtes_NyugdijasAlkalmazott_SzjaVanSzochoNincs()
        {
            Minta.Betolt();
            SZAMFEJT nyugdijas = Minta.Marciusi("Szabó");
            // Only Szabó's employment mode changes, so Nagy's 48077 shows the run is otherwise
            // unaffected.
            nyugdijas.FOGMOD = "3";   // nyugdíjas foglalkoztatási mód
            using (FoForm f = new FoForm())
            {
                Assert.Equal(2, Futtat(f));
            }
            Assert.Equal(228000m, nyugdijas.OsszevontAdoAlap);
            // 228000 * 0.15 = 34200; the tax base is unchanged while the social contribution tax
            // drops to zero.
            Assert.Equal(34200m, nyugdijas.SZJAMerteke);
            Assert.Equal(0m, nyugdijas.SzocHoAdoAlap);
            Assert.Equal(0m, nyugdijas.SzocHoOsszeg);
            Assert.Equal(48077m, Minta.Marciusi("Nagy").SzocHoOsszeg);
        }
    }
}
