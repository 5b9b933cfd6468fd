/*
 * Static and instance helpers for the partial Szamfejtes class. They sum and filter SZTAVOL rows
 * by kind code and day range, and decide against a fixed 161000 threshold whether a proportional
 * calculation applies. They also derive contribution bases and reliefs capped at 322000. Instance
 * methods read and write the szDB record, so values such as CegetTerheloTbJarulekAlap,
 * KIVAKedvAlap or KulfoldiIdoszakJarulekAlap are stored on it as side effects next to the return
 * value. MunkanapokSzamaCegesNaptarbol counts working days, and KulfoldiMunkaEsetenJarulekAlap
 * combines it with TbJarulekAlap to build a base for runs that overlap a period of work abroad.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;
using Ionic.Zip;
using System.Xml.Serialization;
using Microsoft.Win32.TaskScheduler;
using System.ComponentModel.DataAnnotations;
namespace Ber
{
    public abstract partial class Szamfejtes
    {
        /// <summary>
        /// Sums the day counts of SZTAVOL rows whose TAVOKAZ is in a fixed set of fifteen codes,
        /// with a row's KeziNapokSzama overriding its NapokSzama. The ?? 0 makes a null sum count
        /// as zero.
        /// </summary>
        public static decimal KiesoNapokSzama(SZAMFEJT sz)
        {
            return sz.SZTAVOL.Where(t =>
                                            t.TAVOKAZ == 1 ||
                                            t.TAVOKAZ == 2 ||
                                            t.TAVOKAZ == 3 ||
                                            t.TAVOKAZ == 4 ||
                                            t.TAVOKAZ == 7 ||
                                            t.TAVOKAZ == 8 ||
                                            t.TAVOKAZ == 13 ||
                                            t.TAVOKAZ == 14 ||
                                            t.TAVOKAZ == 15 ||
                                            t.TAVOKAZ == 41 ||
                                            t.TAVOKAZ == 42 ||
                                            t.TAVOKAZ == 46 ||
                                            t.TAVOKAZ == 10 ||
                                            t.TAVOKAZ == 47 ||
                                            t.TAVOKAZ == 48).Sum(t => t.KeziNapokSzama ?? t.NapokSzama) ?? 0;
        }

        /// <summary>
        /// Returns true only when the relevant base is below 161000 and a merged working-time
        /// segment of JOGVISZONY within the run has code ReszR. Under RegiTbJSzerintS the base is
        /// NyugdijJarulekAlap, otherwise TbJarulekAlap. Example: base 150000 with a ReszR segment
        /// gives true, while base 161000 gives false whatever the working time.
        /// </summary>
        public static bool AranyosSzolgalatiIdotKellSzamolni(SZAMFEJT sz)
        {
            //Régi TB
            if (Szamfejtes.RegiTbJSzerintS(sz))
            {
                //maximális alap
                if (sz.NyugdijJarulekAlap >= 161000)
                {
                    return false;
                }
                //részmunkaidő van
                else if (Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg).Any(m => m.Kod == Allando.MunkaidoTipus.ReszR))
                {
                    return true;
                }
            }
            //Új TB
            else
            {
                // Same threshold as the other branch, applied to TbJarulekAlap.
                if (sz.TbJarulekAlap >= 161000)
                {
                    return false;
                }
                //részmunkaidő van
                else if (Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg).Any(m => m.Kod == Allando.MunkaidoTipus.ReszR))
                {
                    return true;
                }
            }
            // Reached when the base is under the threshold but no ReszR segment exists.
            return false;
        }

        /// <summary>
        /// Compares a base prorated by BerArany to kezdet..veg against a limit that starts at
        /// 161000 and drops by 161000/30 for each month day outside the range and each unpaid
        /// absence day. The two branches differ only in which base they use.
        /// </summary>
        public static bool VanAranyosSzolgalatiIdoSzamitas(SZAMFEJT sz, DateTime kezdet, DateTime veg)
        {
            bool vanAranyosSzamitas;
            if (Szamfejtes.RegiTbJSzerintS(sz))
            {
                vanAranyosSzamitas = false;
                decimal JarulekAlap = (BerArany(kezdet, veg, sz) * sz.NyugdijJarulekAlap).Kerekit();//Az alap a vizsgált hónap táppénz napjai alapján
                // Unpaid rows count when their TOL..IG day numbers touch kezdet.Day..veg.Day, and
                // each such row adds its whole day count, not just the overlapping days.
                decimal FiktivNapok = sz.SZTAVOL.Where(t => t.FIZETETT == false &&
                                                           t.IG >= kezdet.Day &&
                                                           t.TOL <= veg.Day).Sum(t => t.KeziNapokSzama ?? t.NapokSzama) ?? 0;

                decimal NaptariNapokSzamaVizsgaltHonap = Segedeszkoz.NaptariNapokSzama(Segedeszkoz.HonapEleje(), Segedeszkoz.HonapVege());
                decimal NaptariNapokSzamaArVedettSzolgalati = Segedeszkoz.NaptariNapokSzama(kezdet, veg);

                // Example: a 30-day month, a 20-day range and 2 unpaid days give 161000/30 * 12 =
                // 64400 off, so the limit is 96600.
                decimal levonas = 161000M / 30 * (NaptariNapokSzamaVizsgaltHonap - NaptariNapokSzamaArVedettSzolgalati + FiktivNapok);
                decimal HatarErtek = 161000M - levonas;

                // Strictly below, so a base equal to the limit gives false.
                if (JarulekAlap < HatarErtek)
                {
                    vanAranyosSzamitas = true;
                }
            }
            else
            {
                vanAranyosSzamitas = false;
                // Same calculation as the other branch, with TbJarulekAlap as the base.
                decimal JarulekAlap = (BerArany(kezdet, veg, sz) * sz.TbJarulekAlap).Kerekit();//Az alap a vizsgált hónap táppénz napjai alapján
                decimal FiktivNapok = sz.SZTAVOL.Where(t => t.FIZETETT == false &&
                                                           t.IG >= kezdet.Day &&
                                                           t.TOL <= veg.Day).Sum(t => t.KeziNapokSzama ?? t.NapokSzama) ?? 0;

                decimal NaptariNapokSzamaVizsgaltHonap = Segedeszkoz.NaptariNapokSzama(Segedeszkoz.HonapEleje(), Segedeszkoz.HonapVege());
                decimal NaptariNapokSzamaArVedettSzolgalati = Segedeszkoz.NaptariNapokSzama(kezdet, veg);

                decimal levonas = 161000M / 30 * (NaptariNapokSzamaVizsgaltHonap - NaptariNapokSzamaArVedettSzolgalati + FiktivNapok);
                decimal HatarErtek = 161000M - levonas;

                if (JarulekAlap < HatarErtek)
                {
                    vanAranyosSzamitas = true;
                }
            }

            return vanAranyosSzamitas;
        }

        /// <summary>
        /// Returns true if a SZTAVOL row has TOL or IG outside the run's start and end days, or if
        /// two distinct rows overlap according to Segedeszkoz.VanAtfedesaNapokKozott. The sorted
        /// list is materialised once, so the nested loop walks every pair.
        /// </summary>
        public bool VanTavolletAtfedes()
        {
            var tavolletek = szDB.SZTAVOL.OrderBy(t => t.TOL).ToList();
            foreach (var t in tavolletek)
            {
                // Only day-of-month numbers are compared, so TOL and IG are read as days within
                // the run's month.
                if (t.TOL < szamfejtesKezdet.Day)
                {
                    return true;
                }
                else if (t.TOL > szamfejtesVeg.Day)
                {
                    return true;
                }
                else if (t.IG < szamfejtesKezdet.Day)
                {
                    return true;
                }
                else if (t.IG > szamfejtesVeg.Day)
                {
                    return true;
                }
                else
                {
                    // Pairs are checked in both orders, a row is skipped against itself by
                    // reference, and the first overlap found ends the search.
                    foreach (var q in tavolletek)
                    {
                        if (t != q)
                        {
                            if (Segedeszkoz.VanAtfedesaNapokKozott(t.TOL, t.IG, q.TOL, q.IG))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false and leaves Kedvezmeny untouched unless MegvaltozottMunkakepesseg is set
        /// and its date range touches the run; a null end date counts as open-ended. Otherwise the
        /// relief is the honap percentage from Allando applied to the base capped at 322000, and
        /// the rounded relief, the capped base and the clipped date range are written to szDB.
        /// </summary>
        protected bool SzocHoKedv_MegvaltozottMunkakepesseg(ref decimal Kedvezmeny, decimal SzocHoAdoAlap)
        {
            if (!szDB.MegvaltozottMunkakepesseg)
            {
                return false;
            }
            if (szDB.MegvaltozottMunkakepessegDatumig.HasValue && szDB.MegvaltozottMunkakepessegDatumig < SzamfejtesKezdet)
            {
                return false;
            }
            // A null start date makes this lifted comparison false, so the check passes.
            if (szDB.MegvaltozottMunkakepessegDatumtol > SzamfejtesVeg)
            {
                return false;
            }
            decimal maxAlap = 322000;
            // Example: a base of 400000 is capped at 322000 before the percentage applies, while
            // 200000 is used as is.
            Kedvezmeny = Math.Min(maxAlap, SzocHoAdoAlap) * Allando.SzocHoKedv_MegvaltozottMunkakepKedvSzazalek(honap) / 100;
            // Kedvezmeny itself stays unrounded; only the stored copy is rounded.
            szDB.MegvaltozottMunkakepessegKedvOsszeg = Kedvezmeny.Kerekit();
            szDB.SzochoKedv000SzazAlap = Math.Min(maxAlap, SzocHoAdoAlap).Kerekit();
            // The relief starts at the later of the status start and the run start; a null status
            // start falls back to the run start through DateTime.MinValue.
            szDB.SzochoKedvDatumtol = (szDB.MegvaltozottMunkakepessegDatumtol ?? DateTime.MinValue) > SzamfejtesKezdet
                ? szDB.MegvaltozottMunkakepessegDatumtol.Value
                : SzamfejtesKezdet;
            // Mirrors the start: the earlier of the status end and the run end, with a null end
            // falling back to the run end.
            szDB.SzochoKedvDatumig = (szDB.MegvaltozottMunkakepessegDatumig ?? DateTime.MaxValue) < SzamfejtesVeg
                ? szDB.MegvaltozottMunkakepessegDatumig.Value
                : SzamfejtesVeg;
            return true;
        }

        /// <summary>
        /// Same eligibility checks as the method above. The relief is 1.5 percent of the capped
        /// base, e.g. 400000 gives 322000 * 1.5 / 100 = 4830, and it is returned unrounded; only
        /// the capped base is stored.
        /// </summary>
        protected bool SzakkepzesiHozzajarulas_MegvaltozottMunkakepesseg(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            if (!szDB.MegvaltozottMunkakepesseg)
            {
                return false;
            }
            if (szDB.MegvaltozottMunkakepessegDatumig.HasValue && szDB.MegvaltozottMunkakepessegDatumig < SzamfejtesKezdet)
            {
                return false;
            }
            if (szDB.MegvaltozottMunkakepessegDatumtol > SzamfejtesVeg)
            {
                return false;
            }
            decimal maxAlap = 322000;
            Kedvezmeny = Math.Min(maxAlap, BruttoAlap) * 1.5M / 100;
            szDB.SzakkepzesiJarulekKedvAlap = Math.Min(BruttoAlap, maxAlap).Kerekit();
            return true;
        }

        /// <summary>
        /// Same eligibility checks. The relief is 11 percent of the capped base, rounded before it
        /// is returned and stored: 200000 gives 22000, and 500000 gives 322000 * 11 / 100 = 35420.
        /// </summary>
        protected bool KIVA_MegvaltozottMunkakepesseg(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            if (!szDB.MegvaltozottMunkakepesseg)
            {
                return false;
            }
            if (szDB.MegvaltozottMunkakepessegDatumig.HasValue && szDB.MegvaltozottMunkakepessegDatumig < SzamfejtesKezdet)
            {
                return false;
            }
            if (szDB.MegvaltozottMunkakepessegDatumtol > SzamfejtesVeg)
            {
                return false;
            }
            decimal maxAlap = 322000;
            Kedvezmeny = Math.Min(BruttoAlap, maxAlap) * 11 / 100;
            Kedvezmeny = Kedvezmeny.Kerekit();
            szDB.KIVAMegvaltozottMunkakepessegKedvOsszeg = Kedvezmeny;
            szDB.KIVAKedvAlap = Math.Min(BruttoAlap, maxAlap).Kerekit();
            return true;
        }

        /// <summary>
        /// Runs SzetosztasSzamitas on every SZLEVON row, then saves once after the loop rather than
        /// per row.
        /// </summary>
        protected void LevonasSzetosztas()
        {
            foreach (var levonas in szDB.SZLEVON)
            {
                levonas.SzetosztasSzamitas();
            }
            Adatbazis.DB.SaveDB(true, true, false);
        }

        /// <summary>
        /// Starts from BerJovedelem and may replace it with the manual or computed abroad base. It
        /// then raises the base to minimumAlap less EKHOsJovedelem, and finally zeroes it for any
        /// of several exempt statuses. The amount added by the minimum is recorded in
        /// CegetTerheloTbJarulekAlap.
        /// </summary>
        protected virtual decimal TbJarulekAlap(decimal minimumAlap = 0, bool hasznalKulfoldiJarulekalapot = true)
        {
            decimal alap = BerJovedelem();

            if (hasznalKulfoldiJarulekalapot && szDB.KulfoldonDolgozik)
            {
                // The manual value wins over the computed one, and the base before replacement is
                // kept in KulfoldonDolgozikEredetiJarulekAlap.
                if ((szDB.KeziKulfoldonDolgozikJarulekAlap ?? szDB.KulfoldonDolgozikJarulekAlap).HasValue)
                {
                    szDB.KulfoldonDolgozikEredetiJarulekAlap = alap;
                    alap = (szDB.KeziKulfoldonDolgozikJarulekAlap ?? szDB.KulfoldonDolgozikJarulekAlap).Value;
                }
            }

            // Example: minimumAlap 300000, alap 250000 and EKHOsJovedelem 20000 store 30000 as the
            // employer part and set alap to 280000.
            if (minimumAlap > alap)
            {
                szDB.CegetTerheloTbJarulekAlap = (minimumAlap - alap - szDB.EKHOsJovedelem).HaNegativLegyenNulla();
                alap = (minimumAlap - szDB.EKHOsJovedelem).HaNegativLegyenNulla();
            }
            else
            {
                szDB.CegetTerheloTbJarulekAlap = 0;
            }

            // Each following condition zeroes the base on its own, so their order has no effect on
            // the result.
            if (this.Nyugdijas(false))
            {
                alap = 0;
            }
            if (szDB.IskolaszovetkezetiTag)
            {
                alap = 0;
            }
            if (szDB.HallgatoiMunkaszerzodes)
            {
                alap = 0;
            }
            if (szDB.EgyhaziSzemely)
            {
                alap = 0;
            }
            if (szDB.FejlesztoFoglalkoztatas == true)
            {
                alap = 0;
            }
            if (szDB.NyugdijasSzovetkezetTag == true)
            {
                alap = 0;
            }
            if (TBJ56ASzerint())
            {
                alap = 0;
            }
            if (KulfoldiSZOCHOMentes())
            {
                alap = 0;
            }
            if (szDB.NincsSzochoEsEgyeniJarulek == true && this is SzamfejtesAlkalmazott)
            {
                alap = 0;
            }
            if (SzakmunkasTanulo() && szDB.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3)
            {
                alap = 0;
            }

            // A zeroed base must not leave an employer part behind from the minimum step.
            if (alap == 0)
            {
                szDB.CegetTerheloTbJarulekAlap = 0;
            }
            return alap;
        }

        /// <summary>
        /// 18.5 percent of the given base, unrounded; 100000 gives 18500.
        /// </summary>
        protected decimal TbJarulek(decimal JarulekAlap)
        {
            return JarulekAlap * 18.5M / 100;
        }

        /// <summary>
        /// Counts working days from tol to ig inclusive in three segments. Days before the year
        /// starting at Allando.EvElsoNapja count as weekdays plus ElozoEvekExtraMunkaNap minus
        /// ElozoEvekUnnepNap, days in that year come from the company NAPTAR, and later days use
        /// the KovetkezoEvek lists. A date more than three years either side, or tol after ig,
        /// gives 0.
        /// </summary>
        public static int MunkanapokSzamaCegesNaptarbol(DateTime tol, DateTime ig, bool UnnepnapIsKell = false)
        {
            if (tol > Allando.EvUtolsoNapja.AddYears(3) ||
                tol < Allando.EvElsoNapja.AddYears(-3) ||
                ig > Allando.EvUtolsoNapja.AddYears(3) ||
                ig < Allando.EvElsoNapja.AddYears(-3))
            {
                return 0;
            }
            if (tol > ig)
            {
                return 0;
            }

            int munkanapok = 0;

            // The earlier-years segment ends at ig, or at the previous year's last day if ig
            // reaches into the year.
            DateTime elozoEvekVege = ig;
            if (elozoEvekVege >= Allando.EvElsoNapja)
            {
                elozoEvekVege = Allando.EvUtolsoNapja.AddYears(-1);
            }
            if (tol < Allando.EvElsoNapja)
            {
                for (DateTime nap = tol; nap <= elozoEvekVege; nap = nap.AddDays(1))
                {
                    if (!Allando.ElozoEvekUnnepNap.Contains(nap))
                    {
                        if (Allando.ElozoEvekExtraMunkaNap.Contains(nap) || nap.DayOfWeek != DayOfWeek.Saturday && nap.DayOfWeek != DayOfWeek.Sunday)
                        {
                            munkanapok++;
                        }
                    }
                }
            }

            // The twelve monthly NAPTAR rows are joined into one string with null characters
            // removed, and each day is read at position DayOfYear - 1.
            string naptar = "";
            for (int i = 1; i <= 12; i++)
            {
                naptar += NaptarForm.NaptarStringbe(Adatbazis.DB.vallalat.NAPTAR.FirstOrDefault(n => n.HONAP == i));
            }
            naptar = naptar.Replace("\0", "");

            if (tol <= Allando.EvUtolsoNapja && ig >= Allando.EvElsoNapja)
            {
                DateTime evesVeg = ig;
                if (evesVeg > Allando.EvUtolsoNapja)
                {
                    evesVeg = Allando.EvUtolsoNapja;
                }
                DateTime evesKezdet = tol;
                if (evesKezdet < Allando.EvElsoNapja)
                {
                    evesKezdet = Allando.EvElsoNapja;
                }
                for (int nap = evesKezdet.DayOfYear; nap <= evesVeg.DayOfYear; nap++)
                {
                    // 'M' days count, and 'U' days count too when UnnepnapIsKell is set: a range
                    // with two 'M' days and one 'U' day gives 2, or 3 with the flag.
                    if (naptar[nap - 1].ToString() == "M")
                    {
                        munkanapok++;
                    }
                    if (UnnepnapIsKell)
                    {
                        if (naptar[nap - 1].ToString() == "U")
                        {
                            munkanapok++;
                        }
                    }
                }
            }

            // Later years start at the next year's first day when tol is in or before the year,
            // otherwise at tol.
            DateTime kovetkezoEvekKezdete = tol;
            if (kovetkezoEvekKezdete <= Allando.EvUtolsoNapja)
            {
                kovetkezoEvekKezdete = Allando.EvElsoNapja.AddYears(1);
            }
            if (ig > Allando.EvUtolsoNapja)
            {
                for (DateTime nap = kovetkezoEvekKezdete; nap <= ig; nap = nap.AddDays(1))
                {
                    if (!Allando.KovetkezoEvekUnnepNap.Contains(nap))
                    {
                        if (Allando.KovetkezoEvekExtraMunkaNap.Contains(nap) || nap.DayOfWeek != DayOfWeek.Saturday && nap.DayOfWeek != DayOfWeek.Sunday)
                        {
                            munkanapok++;
                        }
                    }
                }
            }
            return munkanapok;
        }

        /// <summary>
        /// Returns null and clears the three abroad fields when no abroad period overlaps the run.
        /// Otherwise it returns the larger of the ordinary base and the abroad base plus a home
        /// share of AlapBer.
        /// </summary>
        protected decimal? KulfoldiMunkaEsetenJarulekAlap()
        {
            decimal? jarulekAlap = null;
            if (szDB.KulfoldonDolgozik && Segedeszkoz.VanAtfedesazIdoszakokKozott(szamfejtesKezdet, SzamfejtesVeg, szDB.KulfoldonDolgozikKezdet, szDB.KulfoldonDolgozikVeg))
            {
                // The abroad flag is off here so the comparison uses the unreplaced base; the call
                // still writes CegetTerheloTbJarulekAlap.
                decimal eredetiAlap = TbJarulekAlap(0, false).Kerekit();
                int munkanapok = MunkanapokSzamaCegesNaptarbol(szDB.SzamfejtesKezdet, szDB.SzamfejtesVeg);
                // The abroad base starts as 362600 scaled by weekly hours over 40, e.g. HETIMIDO
                // 20 gives 181300.
                szDB.KulfoldiIdoszakJarulekAlap = (362600M * szDB.HETIMIDO / 40).Kerekit();
                decimal hazaiResz = 0;
                // The abroad period starts inside the run, so the home share covers the working
                // days before that start and the abroad base is prorated by calendar days from the
                // start to the run end over the month's days.
                if (szDB.KulfoldonDolgozikKezdet.In(SzamfejtesKezdet, SzamfejtesVeg))
                {
                    if (munkanapok > 0)
                    {
                        // Example: AlapBer 400000, 20 run working days and 11 days up to the start
                        // give 400000 * 10 / 20 = 200000.
                        hazaiResz = (szDB.AlapBer * (MunkanapokSzamaCegesNaptarbol(szDB.SzamfejtesKezdet, szDB.KulfoldonDolgozikKezdet ?? szDB.SzamfejtesVeg) - 1) / munkanapok).HaNegativLegyenNulla().Kerekit();
                    }
                    szDB.KulfoldiIdoszakJarulekAlap = (szDB.KulfoldiIdoszakJarulekAlap.Value * Segedeszkoz.NaptariNapokSzama(szDB.KulfoldonDolgozikKezdet, szDB.SzamfejtesVeg) / Segedeszkoz.NaptariNapokSzama(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK)).Kerekit();
                }
                else if (szDB.KulfoldonDolgozikVeg.In(SzamfejtesKezdet, SzamfejtesVeg))
                {
                    if (munkanapok > 0)
                    {
                        hazaiResz = (szDB.AlapBer * (MunkanapokSzamaCegesNaptarbol(szDB.KulfoldonDolgozikVeg ?? szDB.SzamfejtesKezdet, szDB.SzamfejtesVeg) - 1) / munkanapok).HaNegativLegyenNulla().Kerekit();
                    }
                    szDB.KulfoldiIdoszakJarulekAlap = (szDB.KulfoldiIdoszakJarulekAlap.Value * Segedeszkoz.NaptariNapokSzama(szDB.SzamfejtesKezdet, szDB.KulfoldonDolgozikVeg) / Segedeszkoz.NaptariNapokSzama(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK)).Kerekit();
                }
                // If the abroad period covers the whole run, neither branch runs, so the full
                // abroad base is used with no home share.
                jarulekAlap = Math.Max((szDB.KulfoldiIdoszakJarulekAlap ?? 0) + hazaiResz, eredetiAlap);
            }
            else
            {
                szDB.KeziKulfoldonDolgozikJarulekAlap = null;
                szDB.KulfoldonDolgozikEredetiJarulekAlap = null;
                szDB.KulfoldiIdoszakJarulekAlap = null;
            }
            return jarulekAlap;
        }

    }
}
