/*
 * Checks single payroll helpers directly on the sample records instead of through the form. Most
 * tests wrap a March record in a SzamfejtesAlkalmazott via the Szamfejtes helper, which fills in
 * the company workdays before any rate is derived. They then call the daily absence rate, the
 * absence day and amount computation, and the hourly rate used for supplements. Two tests use the
 * static helpers on Ber.Szamfejtes for counting workdays across a date range and for deciding KATA
 * taxation.
 */
using System;
using System.Linq;
using Xunit;

namespace Ber.Tests
{
    /// <summary>A számfejtés szabályai a minta rekordjain, a valódi naptárakkal (ahogy a FoForm.Szamfejtes létrehozza).</summary>
    public class SzamfejtesTests
    {
        /// <summary>A hónap céges munkanapjait kiszámolja, ahogy a Szamfejt() teszi a távolléti díj előtt.</summary>
        private static SzamfejtesAlkalmazott Szamfejtes(string vezeteknev)
        {
            SzamfejtesAlkalmazott s = new SzamfejtesAlkalmazott(Minta.Marciusi(vezeteknev));
            // The 300000 / 22 daily wage share used below depends on the 22 March workdays counted
            // here.
            s.MunkaEsUnnepnapokCegesNaptarbol();
            return s;
        }

        [Fact]
        public void TavolletiDijEgyNapra_HavibereslOraberes_BetegszabadsagLegalabb70Szazalek()
        {
            Minta.Betolt();
            // Havibér 300000 / 22 céges munkanap + napi 8 óra * a 2020. szept.–2021. febr. egyéb pótléka (90000 / 944 óra).
            SZAMFEJT nagy = Minta.Marciusi("Nagy");
            SzamfejtesAlkalmazott n = Szamfejtes("Nagy");
            DateTime nap = new DateTime(2021, 3, 22);
            // Code 17 gets the full rate: 13636.3636 + 762.7119 = 14399.0755.
            Assert.Equal(14399.08m, Math.Round(n.TavolletiDijEgyNapra(nap, 17), 2));
            nagy.BetegszabadsagSzorzo = 50;
            // Code 16 is sick leave; a 50 multiplier is raised to the 70% floor, 14399.0755 * 0.7
            // = 10079.35.
            Assert.Equal(10079.35m, Math.Round(n.TavolletiDijEgyNapra(nap, 16), 2));
            nagy.BetegszabadsagSzorzo = 80;
            // A multiplier above 70% is applied as given: 14399.0755 * 0.8 = 11519.26.
            Assert.Equal(11519.26m, Math.Round(n.TavolletiDijEgyNapra(nap, 16), 2));

            // Órabér 1500 * 8 óra, hat hónapos pótlékadat nélkül; a betegszabadság szorzója nincs megadva (0 -> 70%).
            SzamfejtesAlkalmazott sz = Szamfejtes("Szabó");
            Assert.Equal(12000m, sz.TavolletiDijEgyNapra(nap, 17));
            // 12000 * 0.7 = 8400.
            Assert.Equal(8400m, sz.TavolletiDijEgyNapra(nap, 16));
        }

        [Fact]
        public void TavolletNapOraDijSzamitas_MunkanapotEsUnnepnapotSzamol()
        {
            Minta.Betolt();
            SZTAVOL szabadsag = Minta.Marciusi("Nagy").SZTAVOL.Single(t => t.TAVOKAZ == 17);
            szabadsag.TOL = 12;   // 12. M, 13. P, 14. V, 15. U, 16. M
            szabadsag.IG = 16;
            Szamfejtes("Nagy").TavolletNapOraDijSzamitas(szabadsag);
            // Of the three days counted, the 12th and 16th are workdays and the 15th is a holiday;
            // the weekend days are skipped.
            Assert.Equal(3m, szabadsag.NapokSzama);
            // The total is 3 * 8 = 24 hours.
            Assert.Equal(24m, szabadsag.OrakSzama);
            Assert.Equal(43197m, szabadsag.Osszeg);   // 3 * 14399.0755
        }

        [Fact]
        public void MunkanapokSzamaCegesNaptarbol_KovetkezoEvbeAtnyulo()
        {
            Minta.Betolt();
            // 2021.12.30–31 a céges naptárból: 2; 2022 január: 21, február: 20, március 1–26: 19 hétköznap
            // - márc. 14., 15. ünnep + márc. 26. (szombat) munkanap = 18.
            Assert.Equal(61, Ber.Szamfejtes.MunkanapokSzamaCegesNaptarbol(new DateTime(2021, 12, 30), new DateTime(2022, 3, 26)));
        }

        [Fact]
        public void OraberBerpotlekhoz_TaroltOraberVagyHaviberbolTuloraPotlekkal()
        {
            Minta.Betolt();
            // A stored hourly rate is returned as it is, whatever the flag.
            Assert.Equal(1500m, Szamfejtes("Szabó").OraberBerpotlekhoz(150, true));

            // Flagging the single supplement adds its 15000 to the monthly wage used for the rate.
            Minta.Marciusi("Nagy").SZBERPOT.Single().TulorabaSzamit = true;
            SzamfejtesAlkalmazott n = Szamfejtes("Nagy");
            // (300000 + 15000) / 174 * 40 / 40
            Assert.Equal(1810.34m, n.OraberBerpotlekhoz(150, false));
            // (315000 / (22 * 8) + 1810.3448 * 0.5) / 1.5
            Assert.Equal(1796.63m, n.OraberBerpotlekhoz(150, true));
        }

        [Fact]
        public void KATASzerintAdozik_TulajdonosnalAzSzjaModja_MasnalAJelzo()
        {
            Minta.Betolt();
            SZAMFEJT tulajdonos = Minta.Marciusi("Kovács");
            tulajdonos.EgyeniVallalkozoSZJASzamitasiMod = "4";
            Assert.True(Ber.Szamfejtes.KATASzerintAdozik(tulajdonos));
            tulajdonos.EgyeniVallalkozoSZJASzamitasiMod = "2";
            tulajdonos.KATA = true;
            // For an owner, the KATA flag alone does not decide the result; the SZJA computation
            // mode does.
            Assert.False(Ber.Szamfejtes.KATASzerintAdozik(tulajdonos));
            tulajdonos.VallalatTipus = "1";   // társas vállalkozás tagja: a KATA jelző dönt
            // Once company type is set to "1", the flag is decisive.
            Assert.True(Ber.Szamfejtes.KATASzerintAdozik(tulajdonos));

            SZAMFEJT alkalmazott = Minta.Marciusi("Nagy");
            alkalmazott.KATA = true;
            // An employee's KATA flag is ignored.
            Assert.False(Ber.Szamfejtes.KATASzerintAdozik(alkalmazott));
        }

        [Fact]
        public void SzemelyesNaptar_CegesNaptarNelkul_Hiba()
        {
            Minta.Betolt();
            // Removing March from the company calendar makes the personal calendar step throw a
            // plain Exception with no person name.
            Adatbazis.DB.vallalat.NAPTAR.RemoveAll(n => n.HONAP == 3);
            SzamfejtesAlkalmazott s = new SzamfejtesAlkalmazott(Minta.Marciusi("Nagy"));
            Exception e = Assert.Throws<Exception>(() => s.MunkaEsUnnepnapokSzemelyesNaptarbol());
            Assert.Equal("Nincs céges naptár!", e.Message);
        }
    }
}
