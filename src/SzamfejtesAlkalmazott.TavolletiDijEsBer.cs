/*
 * Computes an employee's pay for one day of absence and the pay for time worked in a settlement
 * range, and adjusts the vocational contribution with its discounts. TavolletiDijEgyNapra sets a
 * daily base from the employment kind and from the wage type that MilyenTDijTipusu picks. It then
 * adds hourly supplement rates that TavolletiDijBerpotlekUtan averages over the six months before
 * the current month, and applies percentage cuts for some absence codes. LedolgozottIdoBere uses
 * the same six-way wage type to add up the wage day by day over the range, clamped to the
 * settlement period. All of these methods read the shared settlement record szDB and its
 * JOGVISZONY.
 */
namespace Ber
{
    using Adatbazis;
    using ClassExtensions;
    using System;
    using System.Linq;

    /// <summary>
    /// Ez szolgál a kalkulációhoz, milyen jogviszony beosztás milyen bruttó bérrel számoljak
    /// Alkalmazottra működik
    /// </summary>
    public partial class SzamfejtesAlkalmazott : Szamfejtes
    {
        /// <summary>
        /// Six wage types, each a monthly or hourly wage combined with the company calendar, an
        /// individual calendar, or ELTEROMUNK set to true. MilyenTDijTipusu picks the type, and it
        /// decides both the divisor for absence pay and the formula for worked-time pay.
        /// </summary>
        private enum TDijTipus
        {
            Haviber_NEMEgyediNaptar1,
            Oraber_NEMEgyediNaptar2,
            Haviber_EgyediNaptar3,
            Oraber_EgyediNaptar4,
            Haviber_NMunkKeret5,
            Oraber_NMunkKeret6
        }

        #region TavolletiDij

        /// <summary>
        /// Visszaadja hogy 1 napra hogy jön ki a távollét
        /// Közfoglalkoztatottra és egyszerűsített foglalkoztatottra más
        /// háziorvos , tgyed nem ezt használja
        /// </summary>
        /// <param name="datum">Melyik napról van szó</param>
        /// <returns></returns>
        public virtual decimal TavolletiDijEgyNapra(DateTime datum, int tavolletAzon)
        {
            // Stays 0 for any absence code that no branch below handles, so unknown codes pay
            // nothing.
            decimal Osszeg = 0;

            // ez nem lehet bejövő paraméter, mert mindig a dátumnak megfelelően határozzuk meg
            decimal NapiMunkaidoOra = NapiMunkaido(datum);

            // A missing monthly or hourly wage at the date counts as 0, so the later arithmetic
            // yields 0 instead of failing.
            decimal Havi = szDB.JOGVISZONY.HaviberIdopontban(datum) ?? 0;
            decimal Ora = szDB.JOGVISZONY.OraberIdopontban(datum) ?? 0;


            // egyszerűsített foglalkoztatottra más van
            if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
            {
                // Only code 17 gets an amount here, the monthly wage over the company workdays:
                // 200000 over 20 workdays gives 10000. The early return also skips the percentage
                // steps at the end of the method.
                if (tavolletAzon == 17)
                {
                    Osszeg = Havi / szDB.MunkanapokSzamaCeges;
                }
                return Osszeg;
            }


            // közfoglalkoztatottra más van
            if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
            {
                if (tavolletAzon == 17)
                {
                    // The average performance wage is added before dividing: (200000 + 40000) / 20
                    // company workdays gives 12000.
                    Osszeg = (Havi + KozfoglalkoztatottAtlagHaviTeljesitmenyber()) / szDB.MunkanapokSzamaCeges;
                }
                else if (tavolletAzon == 22)
                {
                    // Scales with the daily working time: with NapiMunkaidoOra = 8 the factor
                    // is 8 * 5 / 40 = 1, so the result is 1160.
                    Osszeg = 1160m * (NapiMunkaidoOra * 5 / 40);
                }

                // Codes other than 17 and 22 return 0, and this return also skips the percentage
                // steps below.
                return Osszeg;
            }



            // "T" selects the calculated path. Any other value uses the manual hourly rate in the
            // else branch.
            if (szDB.TavolletiDijSzamitasiMod == "T")
            {
                // The type is read twice, first by the switch that sets the daily base and then by
                // the switch that adds supplements.
                var tdijtipus = this.MilyenTDijTipusu();

                // Haviber esetén ez a munkanapok száma a cégesnek vagy a személyesnek
                switch (tdijtipus)
                {
                    case TDijTipus.Haviber_NEMEgyediNaptar1:
                    case TDijTipus.Haviber_EgyediNaptar3:
                    case TDijTipus.Haviber_NMunkKeret5:
                        {
                            // ha mentesül a munkavégzés alól azoknak csak tgyed-ban lehet távollétjük
                            if (tavolletAzon == 18)
                            {
                                // The break leaves the first switch with a base of 0. The second
                                // switch then decides whether supplements are still added.
                                Osszeg = 0;
                                break;
                            }


                            decimal Munkanap;


                            // ha az utolsó munkanap a hónap vége, a következő hónap céges munkanapjaival osztunk
                            if (tavolletAzon == (int)Tav.TavollétEgyébokbólFizetett20)
                            {
                                if (szDB.UtolsoMunkanap != null)
                                {
                                    if (szDB.UtolsoMunkanap.Value == Segedeszkoz.HonapVege(szDB.IDOSZAK))
                                    {
                                        DateTime Tol = szDB.UtolsoMunkanap.Value.AddDays(1);
                                        // If the last workday is the 30th of a 30-day month, Tol
                                        // is the 1st of the next month. Ig moves one month further
                                        // to the 1st of the month after and then back one day, so
                                        // it is the last day of the next month.
                                        DateTime Ig = szDB.UtolsoMunkanap.Value.AddDays(1).AddMonths(1).AddDays(-1);
                                        Munkanap = Szamfejtes.MunkanapokSzamaCegesNaptarbol(Tol, Ig);
                                        goto A;
                                    }
                                }
                            }

                            // With an individual calendar or ELTEROMUNK, BeosztasNelkOrakKezelese
                            // chooses between the company and the personal workday count. The
                            // standard monthly type always uses the company count.
                            if (tdijtipus == TDijTipus.Haviber_EgyediNaptar3 || tdijtipus == TDijTipus.Haviber_NMunkKeret5)
                            {
                                if (szDB.BeosztasNelkOrakKezelese)
                                {
                                    Munkanap = szDB.MunkanapokSzamaCeges;
                                }
                                else
                                {
                                    Munkanap = szDB.MunkanapokSzamaSzemelyes;
                                }
                            }
                            else
                            {
                                Munkanap = szDB.MunkanapokSzamaCeges;
                            }

                        // Join point where both ways of choosing Munkanap meet.
                        A: ;

                            // With zero workdays the base stays 0 and no division happens.
                            if (Munkanap == 0)
                            {
                                break;
                            }

                            // The daily base is the monthly wage over the chosen workdays: 300000
                            // / 20 gives 15000.
                            Osszeg = Havi / Munkanap;

                            break;
                        }

                    // Orabernél a napi alap
                    case TDijTipus.Oraber_NEMEgyediNaptar2:
                    case TDijTipus.Oraber_EgyediNaptar4:
                    case TDijTipus.Oraber_NMunkKeret6:
                        {

                            // Hourly types use the rate times the day's working hours: 2000 × 8
                            // gives 16000.
                            Osszeg = Ora * NapiMunkaidoOra;

                            break;
                        }
                }

                // utólagosan a potlékokat hozzáadjuk
                switch (tdijtipus)
                {
                    case TDijTipus.Haviber_NEMEgyediNaptar1:
                    case TDijTipus.Haviber_EgyediNaptar3:
                    case TDijTipus.Haviber_NMunkKeret5:

                        // Alapban nem jár
                        if (tavolletAzon == 18 && szDB.BerezesiForma != Allando.BerezesiForma.Teljesitmeny3)
                        {
                            // Code 18 on a monthly wage type without performance pay gets no
                            // supplements, so its day amount stays the 0 set in the first switch.
                            break;
                        }

                        // Jumps into the hourly branch so that monthly wage types get the same
                        // supplements.
                        goto case TDijTipus.Oraber_NEMEgyediNaptar2;

                    // Teljesítmény bérezésével is vegyesen fordulnak elő mindezek
                    case TDijTipus.Oraber_NEMEgyediNaptar2:
                    case TDijTipus.Oraber_EgyediNaptar4:
                    case TDijTipus.Oraber_NMunkKeret6:

                        {

                            // Itt nem jár potlék
                            if (tavolletAzon != 22)
                            {

                                // Arra is számolunk potlékokat amit még a programba még nem visznek fel
                                // alap nem jár!
                                decimal MuszakEsEjszakaiPotlek, UgyeletiPotlek, VasarNapiPotlek, EgyebPotlek, TeljesitmenyBer, AlapBerTipus;
                                // Each out value is a rate per hour, or 0 where its threshold was
                                // not met. Multiplying by the day's hours turns it into a daily
                                // amount: a shift rate of 150 with 8 hours adds 1200.
                                this.TavolletiDijBerpotlekUtan(out MuszakEsEjszakaiPotlek, out UgyeletiPotlek, out VasarNapiPotlek, out EgyebPotlek, out TeljesitmenyBer, out AlapBerTipus);

                                Osszeg = Osszeg + NapiMunkaidoOra * MuszakEsEjszakaiPotlek;
                                Osszeg = Osszeg + NapiMunkaidoOra * UgyeletiPotlek;
                                Osszeg = Osszeg + NapiMunkaidoOra * VasarNapiPotlek;
                                Osszeg = Osszeg + NapiMunkaidoOra * EgyebPotlek;
                                Osszeg = Osszeg + NapiMunkaidoOra * TeljesitmenyBer;
                                Osszeg = Osszeg + NapiMunkaidoOra * AlapBerTipus;
                            }
                            break;
                        }
                }
            }
            else
            {
                // Gond a nem oraberesnel van
                // ez csak akkentosjelizetlen nem teljesitmeny berezes esetén számít, havidíjastól
                // nem szabad eldönteni
                if (!szDB.JOGVISZONY.Oraberes && (tavolletAzon == 18 && szDB.BerezesiForma != Allando.BerezesiForma.Teljesitmeny3))
                {
                    Osszeg = 0;
                }
                else
                {
                    // The manual hourly rate times the day's hours: 2500 × 8 gives 20000.
                    Osszeg = szDB.KeziTavolletiDijOrara * NapiMunkaidoOra;
                }
            }



            // The percentage for code 16 applies after the base and the supplements, so it reduces
            // both.
            if (tavolletAzon == 16)
            {
                // közfoglalkoztatottra, egyszerűsített foglalkoztatottra 70%
                if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
                {
                    Osszeg = Osszeg * 70 / 100;
                }
                else if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
                {
                    Osszeg = Osszeg * 70 / 100;
                }
                else
                {
                    // Apprentices and employees with a vocational contract get a flat 70%.
                    if (this.SzakmunkasTanulo() || this.szDB.SzakkepzesiSzerzodes)
                    {
                        Osszeg = Osszeg * 70 / 100;
                    }
                    else
                    {
                        // ezt váltjuk ki a rendszerparaméterből , keres letiltja
                        decimal Szorzo = szDB.BetegszabadsagSzorzo;
                        // The configured multiplier is floored at 70 and then used as a percent:
                        // 60 becomes 70 and gives 0.7, while 80 gives 0.8.
                        if (Szorzo < 70)
                        {
                            Szorzo = 70;
                        }
                        Szorzo = Szorzo / 100;
                        Osszeg = Osszeg * Szorzo;
                    }
                }
            }


            // Code 23 is cut to 70% for every employment kind that reaches this point.
            if (tavolletAzon == 23)
            {
                Osszeg = Osszeg * 70 / 100;
            }

            // távollévő
            return Osszeg;
        }


        /// <summary>
        /// Gyed, szülési és betegszabadság esetén alkalmazott berpótlékok
        /// </summary>
        /// <param name="MuszakEsEjszakaiPotlekUtan"></param>
        /// <param name="UgyeletiPotlekUtan"></param>
        /// <param name="VasarnapiPotlekUtan"></param>
        /// <param name="EgyebPotlekUtan"></param>
        /// <param name="TeljesitmenyberUtan"></param>
        private void TavolletiDijBerpotlekUtan(
            out decimal MuszakEsEjszakaiPotlekUtan,
            out decimal UgyeletiPotlekUtan,
            out decimal VasarnapiPotlekUtan,
            out decimal EgyebPotlekUtan,
            out decimal TeljesitmenyberUtan,
            out decimal AlapberTipusUtan)
        {
            // All outputs start at 0, so every branch below leaves a defined value even when no
            // month has data.
            MuszakEsEjszakaiPotlekUtan = 0;
            UgyeletiPotlekUtan = 0;
            VasarnapiPotlekUtan = 0;
            EgyebPotlekUtan = 0;
            TeljesitmenyberUtan = 0;
            AlapberTipusUtan = 0;

            // hat hónapot vizsgálunk
            DateTime Datum = Segedeszkoz.HonapEleje(honap);

            // The window starts six months before the first day of honap and the loop moves
            // forward one month at a time. For honap in month 7 it covers months 1 to 6, and honap
            // itself is not included.
            Datum = Datum.AddMonths(-6);

            decimal HonapokSzama = 0;
            decimal OraSzom = 0;    // Mennyi a ledolgozott ora, amegyik hónapnál nem volt BEJOgviszony kimarad az éves munkaórákból
            decimal MuszakiEjszakaiPotlekOra = 0;
            decimal MuszakiEjszakaiPotlekOsszeg = 0;
            decimal VasarnapPotlekNap = 0;
            decimal VasarnapPotlekOsszeg = 0;
            int VasarnapokSzama = 0;
            int ledolgozottVasarnapokSzama = 0;
            decimal UgyeletiKeszenletiPotlekOra = 0;
            decimal UgyeletiKeszenletiPotlekOsszeg = 0;
            decimal TeljesitmenyberesOra = 0;
            decimal TeljesitmenyberOsszege = 0;
            decimal EgyebPotlekOsszeg = 0;
            // Worked hours adjusted by paid and unpaid absence hours. The shift and night
            // threshold is measured against this sum, not against OraSzom.
            decimal Tavollet10VONOraelen = 0;

            // Visszamenőleg az elmúlt hónapokat vizsgájuk
            for (int i = 0; i < 6; i++)
            {
                //#32943
                if (this.szDB.Belepes > Datum)
                {
                    // A month is skipped when the entry date falls after its first day, so the
                    // entry month is skipped even if entry was mid-month. Sundays of skipped
                    // months are not counted.
                    Datum = Datum.AddMonths(1);
                    continue;
                }


                // A 6 hónap mindegyikében kiszámítjuk hány napból állt
                // ebben kell vasárnapot keresni
                for (int j = 1; j <= System.DateTime.DaysInMonth(Datum.Year, Datum.Month); j++)
                {
                    if (Segedeszkoz.EzVasarnap(Datum.Year, Datum.Month, j))
                    {
                        VasarnapokSzama++;
                    }
                }

                SZAMFEJT sz = null;


                // Abban az esetben, ha már az éves számfejtésben számfejtve volt az a hónap, akkor az adatok a számfejtésből szedjük
                if (Datum.Year == Globalis.SzamfejtesiEvInt)
                {
                    // Takes the first current, non-HOKOZI settlement with that month number.
                    // Months of other years never match here and fall back to TavolletAdatok.
                    sz = this.szDB.JOGVISZONY.SZAMFEJT.FirstOrDefault(s => s.AKTUALIS && !s.HOKOZI && s.IDOSZAK == Datum.Month);
                }

                // Vissztérünk a vizsgálathoz
                if (sz != null)
                {
                    HonapokSzama++;

                    // Korrigált órát nézzük, mert ez kerül ki bérfelsorolásban, ha nincs korrigálva akkor pedig megegyezik a sima órával
                    OraSzom = OraSzom + (sz.KeziLedolgozottOrakSzama ?? sz.LedolgozottOrakSzama);
                    Tavollet10VONOraelen += sz.KeziLedolgozottOrakSzama ?? sz.LedolgozottOrakSzama;

                    // Adds FizetettTavolletOrakSzama and
                    // NemFizTavOrakAmiMunkanapSzemelyesNaptarban. Subtracts FizUnnOra,
                    // FizKereseptelenTavolOra and FelmentesiIdoreEsoUnnepnapOrakOraberesnek.
                    Tavollet10VONOraelen = Tavollet10VONOraelen + sz.FizetettTavolletOrakSzama - sz.FizUnnOra - sz.FizKereseptelenTavolOra
                                            + sz.NemFizTavOrakAmiMunkanapSzemelyesNaptarban - sz.FelmentesiIdoreEsoUnnepnapOrakOraberesnek;

                    // amikor vasárnap van megnézzük mit dolgoztak
                    for (int j = 1; j <= System.DateTime.DaysInMonth(Datum.Year, Datum.Month); j++)
                    {
                        // NAPTAR holds one character per day at index day minus 1. The length
                        // check stops the read on a calendar string shorter than the month.
                        if (Segedeszkoz.EzVasarnap(Datum.Year, Datum.Month, j)  && j <= sz.NAPTAR.Length)
                        {
                            char c = sz.NAPTAR[j - 1];

                            // Only an "M" on a Sunday counts as a worked Sunday.
                            if (c.ToString() == "M")
                            {
                                ledolgozottVasarnapokSzama++;
                            }
                        }
                    }

                    // Műszakos vagy éjszakai potlék adatok gyűjtése
                    var qum = from b in sz.SZBERPOT
                              where b.TavolletiDijbaSzamit == int.Parse(Allando.BerpotlekTavolletTipus.MuszakEjszakai1)
                              select b;
                    if (qum != null)
                    {
                        // Supplements are matched by their TavolletiDijbaSzamit category. A
                        // missing ORA counts as 0, and KeziOsszeg takes priority over Osszeg.
                        MuszakiEjszakaiPotlekOra = MuszakiEjszakaiPotlekOra + qum.Sum(b => b.ORA ?? 0);
                        MuszakiEjszakaiPotlekOsszeg = MuszakiEjszakaiPotlekOsszeg + qum.Sum(b => b.KeziOsszeg ?? b.Osszeg ?? 0);
                    }

                    // ügyeleti és készenlét
                    var qug = from b in sz.SZBERPOT
                              where b.TavolletiDijbaSzamit == int.Parse(Allando.BerpotlekTavolletTipus.UgyeletKeszenlet2)
                              select b;
                    if (qug != null)
                    {
                        UgyeletiKeszenletiPotlekOra = UgyeletiKeszenletiPotlekOra + qug.Sum(b => b.ORA ?? 0);
                        UgyeletiKeszenletiPotlekOsszeg = UgyeletiKeszenletiPotlekOsszeg + qug.Sum(b => b.KeziOsszeg ?? b.Osszeg ?? 0);
                    }


                    // vasárnapok ahol tudjuk hogy dolgoztak,a  vasárnapi potlékok
                    var qvp = from b in sz.SZBERPOT
                              where b.TavolletiDijbaSzamit == int.Parse(Allando.BerpotlekTavolletTipus.VasarnapiPotlek4)
                              select b;
                    if (qvp != null)
                    {
                        // Nap is summed as nullable, so an empty set gives 0.
                        VasarnapPotlekNap = VasarnapPotlekNap + (qvp.Sum(b => (decimal?)b.Nap) ?? 0);
                        VasarnapPotlekOsszeg = VasarnapPotlekOsszeg + (qvp.Sum(b => b.KeziOsszeg ?? b.Osszeg) ?? 0);
                    }


                    // egyéb
                    var qeg = from b in sz.SZBERPOT
                              where b.TavolletiDijbaSzamit == int.Parse(Allando.BerpotlekTavolletTipus.EgyebPotlek3)
                              select b;
                    if (qeg != null)
                    {
                        EgyebPotlekOsszeg = EgyebPotlekOsszeg + qeg.Sum(b => b.KeziOsszeg ?? b.Osszeg ?? 0);
                    }

                    // If a month has no performance hours, its worked hours (manual first) are
                    // used in their place.
                    TeljesitmenyberesOra = TeljesitmenyberesOra + (sz.TeljesitemenyBeresOra == 0 ? (sz.KeziLedolgozottOrakSzama ?? sz.LedolgozottOrakSzama) : sz.TeljesitemenyBeresOra);
                    TeljesitmenyberOsszege = TeljesitmenyberOsszege + sz.TeljesitmenyBer;
                }
                else
                {
                    // The stored data is keyed by the month's first day. A month found in neither
                    // source adds nothing and does not raise HonapokSzama.
                    TavolletAdatok ta = szDB.JOGVISZONY.TavolletAdatok.FirstOrDefault(t => t.Idoszak == Datum);

                    if (ta != null)
                    {
                        HonapokSzama++;
                        OraSzom = OraSzom + ta.LedolgozottOra;
                        MuszakiEjszakaiPotlekOra = MuszakiEjszakaiPotlekOra + ta.MuszakiEjszakaiPotlekOra;
                        MuszakiEjszakaiPotlekOsszeg = MuszakiEjszakaiPotlekOsszeg + ta.MuszakiEjszakaiPotlekOsszeg;
                        VasarnapPotlekOsszeg = VasarnapPotlekOsszeg + ta.VasarnapPotlekOsszeg;
                        VasarnapPotlekNap = VasarnapPotlekNap + ta.VasarnapPotlekNap;
                        // Stored data has no day calendar, so its Sunday supplement days also
                        // count as worked Sundays.
                        ledolgozottVasarnapokSzama = ledolgozottVasarnapokSzama + (int)ta.VasarnapPotlekNap;
                        UgyeletiKeszenletiPotlekOra = UgyeletiKeszenletiPotlekOra + ta.UgyeletiKeszenletiPotlekOra;
                        UgyeletiKeszenletiPotlekOsszeg = UgyeletiKeszenletiPotlekOsszeg + ta.UgyeletiKeszenletiPotlekOsszeg;
                        TeljesitmenyberesOra = TeljesitmenyberesOra + ta.TeljesitmenyberesOra;
                        TeljesitmenyberOsszege = TeljesitmenyberOsszege + ta.TeljesitmenyberOsszege;
                        EgyebPotlekOsszeg = EgyebPotlekOsszeg + ta.EgyebPotlekOsszeg;
                        // A missing FizetettTavolletOra counts as 0.
                        Tavollet10VONOraelen = Tavollet10VONOraelen + (ta.LedolgozottOra + (ta.FizetettTavolletOra ?? 0));

                    }
                }

                Datum = Datum.AddMonths(1);
            }

            // És akkor számfejtjük a potlékokat
            if (OraSzom != 0 && MuszakiEjszakaiPotlekOra >= Tavollet10VONOraelen * 0.3m)
            {
                MuszakEsEjszakaiPotlekUtan = MuszakiEjszakaiPotlekOsszeg / OraSzom;
            }
            else
            {
                MuszakEsEjszakaiPotlekUtan = 0;
            }

            // OraSzom is tested first, so HonapokSzama is at least 1 when it is used as a divisor.
            // The monthly average must reach 96 hours: 300 hours over 3 months gives 100, which
            // qualifies.
            if (OraSzom != 0 && UgyeletiKeszenletiPotlekOra / HonapokSzama >= 16 * 6)
            {
                UgyeletiPotlekUtan = UgyeletiKeszenletiPotlekOsszeg / OraSzom;
            }
            else
            {
                UgyeletiPotlekUtan = 0;
            }

            if (OraSzom != 0)
            {
                // van egyedi naptár használat
                if (this.EgyediNaptarHasznalata())
                {
                    // With an individual calendar, worked Sundays from NAPTAR are compared with a
                    // third of all Sundays, using integer division. With 26 Sundays the limit is
                    // 8, so at least 9 worked Sundays are needed.
                    if (ledolgozottVasarnapokSzama > VasarnapokSzama / 3)
                    {
                        VasarnapiPotlekUtan = VasarnapPotlekOsszeg / OraSzom;
                    }
                    else
                    {
                        VasarnapiPotlekUtan = 0;
                    }
                }
                else
                {
                    // Without an individual calendar, the Sunday supplement days are compared with
                    // the same integer limit.
                    if (VasarnapPotlekNap > VasarnapokSzama / 3)
                    {
                        VasarnapiPotlekUtan = VasarnapPotlekOsszeg / OraSzom;
                    }
                    else
                    {
                        VasarnapiPotlekUtan = 0;
                    }
                }
            }
            else
            {
                VasarnapiPotlekUtan = 0;
            }

            if (OraSzom != 0)
            {
                // Other supplements have no threshold. Their total is simply spread over the
                // worked hours.
                EgyebPotlekUtan = EgyebPotlekOsszeg / OraSzom;
            }
            else
            {
                EgyebPotlekUtan = 0;
            }

            // Ez alapján osztanak, nem a teljesítmény ora ami alapján számszolnak
            if (TeljesitmenyberesOra != 0 && szDB.BerezesiForma != Allando.BerezesiForma.Ido1)
            {
                // Performance wage per performance hour. This is skipped for the Ido1 pay form,
                // which then gets 0.
                TeljesitmenyberUtan = TeljesitmenyberOsszege / TeljesitmenyberesOra;
            }
            else
            {
                TeljesitmenyberUtan = 0;
            }

            // Unlike the other rates, this one comes from the current settlement's SZBERPOT and
            // not from the six-month window. A null amount counts as 0.
            AlapberTipusUtan = szDB.SZBERPOT.Where(b => b.TavolletiDijbaSzamit == int.Parse(Allando.BerpotlekTavolletTipus.Alapberbe5)).Sum(s => s.KeziOsszeg ?? s.Osszeg) ?? 0;
            // ezt még el kell osztani a havi munkaórák számával
            if (AlapberTipusUtan != 0)
            {
                // The monthly total becomes an hourly rate by dividing by the possible hours of
                // the current month from the company calendar. With zero hours it stays a monthly
                // total.
                decimal haviMunkaido = this.LehetsegesHaviMunkaorakCegesNaptarbol(Segedeszkoz.HonapEleje(), Segedeszkoz.HonapVege());
                if (haviMunkaido != 0)
                {
                    AlapberTipusUtan = AlapberTipusUtan / haviMunkaido;
                }
            }
        }

        /// <summary>
        /// Visszaadja a céges naptár szerinti lehetséges munkaórák számát az időszakban
        /// </summary>
        /// <param name="kezdet"></param>
        /// <param name="Veg"></param>
        /// <returns></returns>
        private decimal LehetsegesHaviMunkaorakCegesNaptarbol(DateTime kezdet, DateTime Veg)
        {
            decimal ora = 0;
            // Each period returned has an Ertek. Its hours are the company workdays times Ertek /
            // 5: 20 workdays with Ertek 40 give 160.
            var list = Segedeszkoz.OsszefuzMunkaido(this.szDB.JOGVISZONY, kezdet, Veg, true);

            foreach (var item in list)
            {
                ora = ora + (Szamfejtes.MunkanapokSzamaCegesNaptarbol(item.Kezdet, item.Veg)) * (item.Ertek / 5m);
            }
            return ora;
        }
        #endregion


        #region LedolgozottIdoBere

        /// <summary>
        /// Returns the wage for time worked between kezdet and veg. It may also report in
        /// elteroBeosztasKulonbozet how much a pay computed from the company calendar differs from
        /// one computed from the employee's actual days.
        /// </summary>
        protected override decimal LedolgozottIdoBere(out decimal? elteroBeosztasKulonbozet, bool mindigSzamol, DateTime kezdet, DateTime veg)
        {
            elteroBeosztasKulonbozet = null;

            // A manual base wage is returned as is unless mindigSzamol forces the calculation.
            if (!mindigSzamol)
            {
                if (szDB.KeziAlapBer != null)
                {
                    return szDB.KeziAlapBer ?? 0;
                }
            }

            // HOKOZI settlements get no worked-time wage.
            if (szDB.HOKOZI)
            {
                return 0;
            }


            // The range is clamped to the settlement period, so the daily loops never step outside
            // it.
            if (kezdet < szDB.SzamfejtesKezdet)
            {
                kezdet = szDB.SzamfejtesKezdet;
            }

            if (veg > szDB.SzamfejtesVeg)
            {
                veg = szDB.SzamfejtesVeg;
            }

            // Refreshes the unpaid-absence part of the calendar before the wage type is chosen and
            // any day is checked.
            this.NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);

            var tdijtipus = MilyenTDijTipusu();


            // Apprentices with NemBiztositott3 are paid by started weeks rather than by days.
            if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && szDB.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3)
            {

                int HanyHetretSzamolunk = Segedeszkoz.MegkezdettHetekSzamaHonapban(kezdet, veg);
                // A quarter of the monthly wage for each started week: 40000 / 4 × 5 weeks gives
                // 50000.
                decimal SzakmunkasHavidij = szDB.HaviBer / 4 * HanyHetretSzamolunk;
                DateTime HetHetfo = Segedeszkoz.HetEleje(kezdet);

                for (int i = 0; i < HanyHetretSzamolunk; i++)
                {
                    DateTime HetVasarnap = HetHetfo.AddDays(6);
                    // Only absences with TAVOKAZ 41 or 11 reduce the weekly amount. Each one is
                    // checked against every week.
                    foreach (SZTAVOL item in this.szDB.SZTAVOL.Where(t => t.TAVOKAZ == 41 || t.TAVOKAZ == 11))
                    {
                        // TOL and IG are day numbers in the global current year and month. A
                        // missing day becomes the 1st.
                        DateTime TavStart = new DateTime(Globalis.SzamfejtesiEvInt, Globalis.AktualisHonapInt, item.TOL ?? 1);
                        DateTime TavVege = new DateTime(Globalis.SzamfejtesiEvInt, Globalis.AktualisHonapInt, item.IG ?? 1);

                        if (Segedeszkoz.VanAtfedesazIdoszakokKozott(HetHetfo, HetVasarnap, TavStart, TavVege))
                        {

                            //Van tavollet
                            int MunkanapokSzakmMegkezdottHet = Szamfejtes.MunkanapokSzamaCegesNaptarbol(Segedeszkoz.Kesobbi(HetHetfo, kezdet),
                                                                                            Segedeszkoz.Korabbi(HetVasarnap, veg));
                            if (MunkanapokSzakmMegkezdottHet > 0)
                            {

                                int MunkanapokGyed = Szamfejtes.MunkanapokSzamaCegesNaptarbol(Segedeszkoz.Kesobbi(HetHetfo, TavStart),
                                                                                                Segedeszkoz.Korabbi(HetVasarnap, TavVege));

                                decimal Kedvezmeny = 7848.750m;

                                // The fixed amount is scaled by the share of the week's workdays
                                // that the absence covers. With 2 of 4 workdays covered, half of
                                // it is subtracted.
                                Kedvezmeny = Kedvezmeny * MunkanapokGyed / MunkanapokSzakmMegkezdottHet;
                                SzakmunkasHavidij = SzakmunkasHavidij - Kedvezmeny;
                            }


                        }

                    }

                    HetHetfo = HetHetfo.AddDays(7);
                }


                // The weekly result is rounded with Kerekit. The other branches return unrounded
                // sums.
                return SzakmunkasHavidij.Kerekit();
            }
            else if (tdijtipus == TDijTipus.Haviber_NEMEgyediNaptar1)
            {
                decimal Osszeg = 0;

                // Each worked day adds that day's monthly wage over the company workdays, so a
                // mid-month wage change is applied from its date. At 300000 over 20 workdays, each
                // worked day adds 15000.
                for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                {
                    decimal HaviBer = szDB.JOGVISZONY.HaviberIdopontban(i) ?? 0;

                    if (EzLedolgozottNap(i.Day))
                    {
                        Osszeg += HaviBer / szDB.MunkanapokSzamaCeges;
                    }
                }
                return Osszeg;
            }
            else if (tdijtipus == TDijTipus.Oraber_NEMEgyediNaptar2)
            {
                decimal Osszeg = 0;

                for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                {
                    decimal OraBer = szDB.JOGVISZONY.OraberIdopontban(i) ?? 0;

                    // Each day adds the hourly rate valid that day times the hours worked that
                    // day.
                    Osszeg = Osszeg + (OraBer * LedolgozottOrakSzamaNapon(i.Day, true));
                }
                return Osszeg;
            }
            else if (tdijtipus == TDijTipus.Haviber_EgyediNaptar3 || tdijtipus == TDijTipus.Haviber_NMunkKeret5)
            {

                decimal Osszeg;
                decimal Osszeg1;

                //ha havidíjnál nem használunk eltérő munkarendet akkor a lehetséges munkanapok alapján osztunk el
                if (szDB.BeosztasNelkOrakKezelese && szDB.FOGJEL != Allando.FoglalkoztatasJellege.SzakmunkasTanulo3)
                {
                    Osszeg = 0;     //amikor a cégesnek is dolgozni kell
                    Osszeg1 = 0;    //amikor az alkalmazottnak is dolgozni kell

                    for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                    {
                        decimal HaviBer = szDB.JOGVISZONY.HaviberIdopontban(i) ?? 0;
                        if (LehetsegesLedolgozottOrakSzamaNaponCegesNaptarSzerint(i.Day) > 0)
                        {
                            Osszeg += HaviBer / szDB.MunkanapokSzamaCeges;
                        }

                        // This parses as (MunkanapokSzamaSzemelyes == 0) != EzLedolgozottNap. With
                        // a nonzero personal count it adds on worked days. With a zero count it
                        // adds on days that are not worked.
                        if (szDB.MunkanapokSzamaSzemelyes == 0 != EzLedolgozottNap(i.Day))
                        {
                            Osszeg1 += HaviBer / szDB.MunkanapokSzamaCeges;
                        }

                    }

                    // The difference is reported only when the two sums differ. Otherwise it stays
                    // null.
                    if (Osszeg != Osszeg1)
                    {
                        elteroBeosztasKulonbozet = Osszeg - Osszeg1;
                    }
                    return Osszeg;
                }
                //ha havidíjnál használunk eltérő munkarendet akkor a tényleges munkanapok alapján osztunk el
                else
                {
                    Osszeg = 0;
                    // With zero personal workdays the loop is skipped and the method reaches the
                    // final return 0.
                    if (szDB.MunkanapokSzamaSzemelyes != 0)
                    {
                        for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                        {
                            decimal HaviBer = szDB.JOGVISZONY.HaviberIdopontban(i) ?? 0;
                            if (EzLedolgozottNap(i.Day))
                            {
                                Osszeg += HaviBer / szDB.MunkanapokSzamaSzemelyes;
                            }
                        }

                        return Osszeg;
                    }

                }

            }

            else if (tdijtipus == TDijTipus.Oraber_EgyediNaptar4 || tdijtipus == TDijTipus.Oraber_NMunkKeret6)
            {
                decimal Osszeg;
                decimal Osszeg2;

                //ha havidíjnál nem használunk eltérő munkarendet akkor a lehetséges munkanapok alapján osztunk el
                if (szDB.BeosztasNelkOrakKezelese)
                {
                    Osszeg = 0;
                    Osszeg2 = 0;
                    for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                    {
                        decimal OraBer = szDB.JOGVISZONY.OraberIdopontban(i) ?? 0;
                        Osszeg += OraBer * LehetsegesLedolgozottOrakSzamaNaponCegesNaptarSzerint(i.Day);
                        Osszeg2 = Osszeg2 + (OraBer * LedolgozottOrakSzamaNapon(i.Day, true));
                    }
                    if (Osszeg != Osszeg2)
                    {
                        elteroBeosztasKulonbozet = Osszeg - Osszeg2;
                    }
                }
                else
                {
                    Osszeg = 0;
                    for (DateTime i = kezdet; i <= veg; i = i.AddDays(1))
                    {
                        decimal OraBer = szDB.JOGVISZONY.OraberIdopontban(i) ?? 0;
                        Osszeg = Osszeg + (OraBer * LedolgozottOrakSzamaNapon(i.Day, true));
                    }
                }

                return Osszeg;
            }


            // Reached when no branch returned, for example a monthly individual-calendar type with
            // zero personal workdays.
            return 0;

        }

        /// <summary>
        /// Milyen tdíjtipusról van szó.
        /// </summary>
        /// <returns></returns>
        private TDijTipus MilyenTDijTipusu()
        {
            // Performance pay is treated as hourly even when the job has a monthly wage.
            if (szDB.JOGVISZONY.Oraberes || szDB.BerezesiForma == Allando.BerezesiForma.Teljesitmeny3)
            {
                // ELTEROMUNK true takes precedence over the calendar check. A null value counts as
                // false.
                if (szDB.ELTEROMUNK == true)
                {
                    return TDijTipus.Oraber_NMunkKeret6;
                }
                return this.EgyediNaptarHasznalata() ? TDijTipus.Oraber_EgyediNaptar4 : TDijTipus.Oraber_NEMEgyediNaptar2;
            }
            else
            {
                if (szDB.ELTEROMUNK == true)
                {
                    return TDijTipus.Haviber_NMunkKeret5;
                }
                return this.EgyediNaptarHasznalata() ? TDijTipus.Haviber_EgyediNaptar3 : TDijTipus.Haviber_NEMEgyediNaptar1;
            }
        }
        #endregion


        /// <summary>
        /// Starts from the base-class contribution, zeroes it for exempt employees, and subtracts
        /// the discounts that the helper methods add up into Kedvezmeny.
        /// </summary>
        protected override decimal? SzakkepzesiHozzajarulas(out decimal? Alap, out decimal? Kedvezmeny, decimal SzocHoAdoAlap, decimal SzocHoBruttoAdoalap)
        {
            // The base result is rounded before anything else. A null result means no basis and is
            // kept for the check below.
            decimal? Eredmeny = base.SzakkepzesiHozzajarulas(out Alap, out Kedvezmeny, SzocHoAdoAlap, SzocHoBruttoAdoalap).KerekitNull();

            // These flags zero the result, the basis and the discount, whatever the base computed.
            if (szDB.NincsSzochoEsEgyeniJarulek == true || this.NyugdijasAlkalmazott)
            {
                Alap = 0;
                Kedvezmeny = 0;
                Eredmeny = 0;
                return Eredmeny;
            }
            else if (szDB.FejlesztoFoglalkoztatas == true || szDB.NyugdijasSzovetkezetTag == true)
            {
                Alap = 0;
                Kedvezmeny = 0;
                Eredmeny = 0;
                return Eredmeny;
            }


            if (!Eredmeny.HasValue)
            {
                // On a null result, Alap and Kedvezmeny keep the values the base class set.
                return Eredmeny; // nem volt alapja a számoláshoz, null -> nem volt jogosultság
            }

            // The discount basis is the gross base times the company ratio: 400000 with a ratio of
            // 0.5 gives 200000.
            decimal AlapArany = SzocHoBruttoAdoalap * DB.vallalat.SzakkepzesiAlapAranya;

            int TobbKedvezmeny = 0;

            // a kedvezményeket a bruttó adóalap szakképzési arányából számolják
            if (this.SzakkepzesiHozzajarulas_TartosAllaskeresoKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_GyedetKovetoKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }


            // Itt Gyedet követő kedvezmény a 3 gyerekes dolgozó számára 
            if (this.SzakkepzesiHozzajarulas_GyedetKoveto3GYKedv(ref Kedvezmeny, AlapArany)) 
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_SzabadValZonaKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_MegvaltozottMunkakepesseg(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_KutatokUtaniKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_VedettKoruKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_MunkaeroPiacraKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            if (this.SzakkepzesiHozzajarulas_MunkaeroPiacra3GyerKedv(ref Kedvezmeny, AlapArany))
            {
                TobbKedvezmeny++;
            }

            // More than one discount only logs an error, and all of them are still subtracted.
            if (TobbKedvezmeny > 1)
            {
                log.Error("Egymást kizáró szakképzési hozzájárulási kedvezmények igénybevétele!");
            }

            // A null discount counts as 0, and the final amount is rounded.
            return (Eredmeny - (Kedvezmeny ?? 0)).Kerekit();
        }


    }
}
