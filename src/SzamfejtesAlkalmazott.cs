/*
 * Works out payroll quantities for one employee and one month. These are the minimum contribution
 * base, working-day and holiday counts, unpaid and paid absence days, and worked days and hours.
 * It also prices hourly rates for supplements and paid absences. Most methods read the current
 * payroll record szDB and three per-day string calendars: NaptipusNaptar for day type, and
 * FizetettTavolletNaptar and NemFizetettTavolletNaptar for paid and unpaid absence. Each calendar
 * is indexed from 0 for the 1st of the month. Many methods first call NaptarFrissit on the absence
 * calendars so the arrays match the current absence records before scanning. Results go back into
 * szDB fields or into the SZTAVOL absence records.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Ber;
using ClassExtensions;

namespace Ber
{
    public partial class SzamfejtesAlkalmazott:Szamfejtes
    {
        /// <summary>
        /// Returns 0 when any of the early exits applies. If the last working day lies in the
        /// period and an exit date is set, the current month's time-proportional minimum is
        /// extended month by month up to the exit date. Otherwise only the current month's
        /// proportional minimum is returned.
        /// </summary>
        private decimal JarulekAlapMinimum()
        {
            decimal mini = 0;
            if (NemKellAlkalmazniMinimumJarulekAlapot(szDB)) return mini;
            if (szDB.JOGVISZONY.SZEMELY.Diak) return mini;
            if (szDB.HOKOZI) return mini;
            // A last working day before the period start means no minimum at all for this month.
            if (szDB.UtolsoMunkanap < szDB.SzamfejtesKezdet) return mini;
            if (szDB.UtolsoMunkanap.In(szDB.SzamfejtesKezdet, szDB.SzamfejtesVeg)
                && szDB.Kilepes != null)
            {
                // Passing 0 as the floor makes this the plain time-proportional minimum for the
                // current month.
                mini = Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(mini);

                // kov..kovVeg spans the calendar month after IDOSZAK. Each loop turn adds one
                // month and then moves both bounds forward a month, so kovVeg is always the month
                // end.
                DateTime kov = Segedeszkoz.HonapVege(szDB.IDOSZAK).AddDays(1);
                DateTime kovVeg = kov.AddMonths(1).AddDays(-1);
                while (kov <= szDB.Kilepes)
                {
                    // A month covered up to its last day adds the full 48300. A partial last month
                    // adds the rounded 1610 per day counted by NaptariNapokSzama, for example 10
                    // days adds 16100.
                    if (szDB.Kilepes >= kovVeg) mini = mini + 48300m;
                    else
                    {
                        decimal ntsz = Segedeszkoz.NaptariNapokSzama(kov, Segedeszkoz.Korabbi(kovVeg, szDB.Kilepes.Value));
                        mini += 1610m.Kerekit() * ntsz;
                    }
                    kov = kov.AddMonths(1);
                    kovVeg = kov.AddMonths(1).AddDays(-1);
                }
            }
            else mini = Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(mini);
            return mini;
        }
        /// <summary>
        /// Returns true when hasznal is false, or when the kezdet..veg range lies wholly after or
        /// wholly before the payroll period. Open ends are filled from the period bounds. Returns
        /// false when the range overlaps the period.
        /// </summary>
        private static bool AlkalmazniKellMinimumJarAlapot(bool hasznal, DateTime? kezdet, DateTime? veg, SZAMFEJT sz)
        {
            if (!hasznal) return true;
            if ((kezdet ?? sz.SzamfejtesKezdet) > sz.SzamfejtesVeg) return true;
            if ((veg ?? sz.SzamfejtesVeg) < sz.SzamfejtesKezdet) return true;
            return false;
        }
        private static bool AlkalmazniKellMinimumJarAlapot(SZAMFEJT sz)
        {
            // False as soon as any absence record has TAVOKAZ 2, 3 or 4; true otherwise, including
            // when there are no absence records.
            if (sz.SZTAVOL.Any(szt => szt.TAVOKAZ == 2 || szt.TAVOKAZ == 3 || szt.TAVOKAZ == 4)) return false;
            return true;
        }
        /// <summary>
        /// Starts from 48300 and, only when there is absence, scales it by the days left in the
        /// month. The absence is unpaid records except TAVOKAZ 2 and 10, with the manual day count
        /// preferred, plus KiesoNapokSzama. The larger of this value and alap is returned.
        /// </summary>
        private decimal Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(decimal alap)
        {
            decimal mini = 48300m;
            if (!NincsTavollet())
            {
                // Records whose manual and computed day counts are both null add nothing, because
                // Sum over nullable values skips nulls.
                decimal tavolletNap = szDB.SZTAVOL.Where(s => s.FIZETETT == false
                                                  && s.TAVOKAZ != 2
                                                  && s.TAVOKAZ != 10).Sum(s => (decimal?)(s.KeziNapokSzama ?? s.NapokSzama)) ?? 0;
                tavolletNap += KiesoNapokSzama();
                // With zero absence days the full 48300 is kept whatever the month length. The
                // 30-day divisor and the real month length only apply once days are missing.
                if (tavolletNap != 0)
                {
                    // Example for a 31-day month with 5 absence days: 48300 / 30 * (31 - 5) = 1610
                    // * 26 = 41860. A large absence count can push this below zero, but the
                    // Math.Max with alap keeps the result at least alap.
                    mini = mini / 30 * (Segedeszkoz.HonapVege(honap).Day - tavolletNap);
                }
            }
            return Math.Max(alap, mini);
        }
        /// <summary>
        /// Counts working (M) and holiday (U) days, taking each day's type from NaptipusNaptar
        /// unless it holds "0". For those days the company calendar letter for the same day is
        /// used. Throws if the employer has no calendar for the month.
        /// </summary>
        public void MunkaEsUnnepnapokSzemelyesNaptarbol()
        {
            NaptarFrissit(SzamfejtesNaptar.FizetettTavollet, -1);
            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
            NAPTAR n = szDB.JOGVISZONY.SZEMELY.VALLAL.NAPTAR.FirstOrDefault(nn => nn.HONAP == honap);
            if (n == null) throw new Exception("Nincs céges naptár!");
            string tt = NaptarForm.NaptarStringbe(n);
            int munkaEsUnnep = 0;
            int unnep = 0;
            int munkaesUnnepTavolletteNemSzamito = 0;
            string c;
            // The loop bound comes from NaptipusNaptar.MaxNapok and tt is indexed with the same i,
            // so the company calendar string must be at least that long.
            for (int i = 0; i < NaptipusNaptar.MaxNapok; i++)
            {
                if (NaptipusNaptar.Napok[i] == "0") c = tt[i].ToString(); else c = NaptipusNaptar.Napok[i];
                if (c == "M" || c == "U")
                {
                    munkaEsUnnep++;
                    if (c == "U") unnep++;
                    // Days that fell back to the company calendar are counted separately, so the
                    // vocational-training case below can take them off again.
                    if (NaptipusNaptar.Napok[i] == "0") munkaesUnnepTavolletteNemSzamito++;
                }
            }
            szDB.MunkaEsUnnepnapokSzamaSzemelyes = munkaEsUnnep;
            var t = MilyenTDijTipusu();
            // For these three hourly pay types holidays stay in the working-day count; for other
            // types they are removed.
            if (t == TDijTipus.Oraber_EgyediNaptar4 || t == TDijTipus.Oraber_NEMEgyediNaptar2 || t == TDijTipus.Oraber_NMunkKeret6)
                szDB.MunkanapokSzamaSzemelyes = munkaEsUnnep;
            else
            {
                szDB.MunkanapokSzamaSzemelyes = munkaEsUnnep - unnep;
                // The holiday count is also removed from the fallback-day count so both figures
                // are on the same basis before the training adjustment.
                munkaesUnnepTavolletteNemSzamito -= unnep;
            }
            //szakképzési szerződéses eset
            if ((szDB.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && szDB.SzakmTanJarulekFizMod != Allando.SzakmunkasTanJarulekFiz.NemBiztositott3) || szDB.SzakkepzesiSzerzodes)
                if (szDB.SzakmKiesoMunkanapSzama != null)
                {
                    // Adds the training lost workdays, then subtracts the fallback-day count.
                    // Example: 20 days, 3 lost days and 2 fallback days give 21.
                    szDB.MunkanapokSzamaSzemelyes += szDB.SzakmKiesoMunkanapSzama ?? 0;
                    szDB.MunkanapokSzamaSzemelyes -= munkaesUnnepTavolletteNemSzamito;
                }
        }
        /// <summary>
        /// Same counting as the personal version but only from the company calendar string, over
        /// its full length. Holidays stay in MunkanapokSzamaCeges for the three hourly types and
        /// for public-work employees with KozfoglMunkszunDijazas true; otherwise they are
        /// subtracted.
        /// </summary>
        public void MunkaEsUnnepnapokCegesNaptarbol()
        {
            NAPTAR n = szDB.JOGVISZONY.SZEMELY.VALLAL.NAPTAR.FirstOrDefault(nn => nn.HONAP == honap);
            if (n == null) throw new Exception("Nincs céges naptár!");
            string tt = NaptarForm.NaptarStringbe(n);
            int munkaEsUnnep = 0;
            int unnep = 0;
            for (int i = 0; i < tt.Length; i++)
            {
                if (tt[i].ToString() == "M" || tt[i].ToString() == "U")
                {
                    munkaEsUnnep++;
                    if (tt[i].ToString() == "U") unnep++;
                }
            }
            szDB.MunkaEsUnnepnapokSzamaCeges = munkaEsUnnep;
            var t = MilyenTDijTipusu();
            if (t == TDijTipus.Oraber_EgyediNaptar4 || t == TDijTipus.Oraber_NEMEgyediNaptar2 || t == TDijTipus.Oraber_NMunkKeret6
                || (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4))
            {
                szDB.MunkanapokSzamaCeges = munkaEsUnnep;
                return;
            }
            szDB.MunkanapokSzamaCeges = munkaEsUnnep - unnep;
        }
        /// <summary>
        /// a szamfejtéstől függetlenül meghatározza a munkanapok számát a cglnaptár alapján az adott hónapban
        /// </summary>
        /// <param name="Honap">a hónap amire igaz</param>
        /// <returns>a munkanapok számával tér vissza</returns>
        public static decimal MunkaEsUnnepnapokCegesNaptarbol(int Honap)
        {
            // Works without a payroll record by using the globally loaded company. Returns 0 when
            // there is no company or no calendar for Honap. The returned value includes holiday
            // days.
            if (Adatbazis.DB.vallalat == null) return 0;

            NAPTAR n = Adatbazis.DB.vallalat.NAPTAR.FirstOrDefault(nn => nn.HONAP == Honap);
            if (n == null) return 0;
            string tt = NaptarForm.NaptarStringbe(n);
            int munkaEsUnnep = 0;
            int unnep = 0;
            for (int i = 0; i < tt.Length; i++)
            {
                if (tt[i].ToString() == "M" || tt[i].ToString() == "U")
                {
                    munkaEsUnnep++;
                    if (tt[i].ToString() == "U") unnep++;
                }
            }
            return munkaEsUnnep;
        }
        /// <summary>
        /// Counts every day whose entry in the freshly refreshed unpaid-absence calendar is
        /// non-empty.
        /// </summary>
        protected int NemFizetettTavolletNapokSzama()
        {
            int ss = 0;
            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
            for (int i = 0; i < NemFizetettTavolletNaptar.MaxNapok; i++)
                if (NemFizetettTavolletNaptar.Napok[i] != "") ss++;
            return ss;
        }
        /// <summary>
        /// Clamps tol and ig to the payroll period, then counts non-empty unpaid-absence days
        /// between their day-of-month values inclusive. Only Day is used, so both dates must fall
        /// in the payroll month. Example: tol on the 10th and ig on the 12th checks indexes 9 to
        /// 11, so at most 3 days.
        /// </summary>
        protected int NemFizetettTavolletNapokSzama(DateTime tol, DateTime ig)
        {
            tol = Segedeszkoz.Kesobbi(SzamfejtesKezdet, tol);
            ig = Segedeszkoz.Korabbi(SzamfejtesVeg, ig);
            int ss = 0;
            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
            for (int i = tol.Day - 1; i <= ig.Day - 1; i++)
                if (NemFizetettTavolletNaptar.Napok[i] != "") ss++;
            return ss;
        }
        /// <summary>
        /// Counts only unpaid absence days that the day-type calendar marks as a working day or a
        /// holiday.
        /// </summary>
        protected int NemFizetettTavolletNapokSzamaAmiMunkanapEsUnnSzemelyesNaptarban()
        {
            int ss = 0;
            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
            for (int i = 0; i < NemFizetettTavolletNaptar.MaxNapok; i++)
                if (NemFizetettTavolletNaptar.Napok[i] != "")
                    if (NaptipusNaptar.Napok[i] == "M"
                        || NaptipusNaptar.Napok[i] == "U") ss++;
            return ss;
        }
        /// <summary>
        /// visszaadja a felmentéses időre s munkaszüneti napokra eső napok számát.
        /// Azért csak munszünetet nézünk, mert eddig ezt sem ítélték el a bíróságok, szóval nem forog veszélyben a 100%
        /// </summary>
        protected int FelmentesiIdoreEsoUnnepnapok()
        {
            int ss = 0;
            NaptarFrissit(SzamfejtesNaptar.FizetettTavollet, -1);
            for (int i = 0; i < FizetettTavolletNaptar.MaxNapok; i++)
                if (FizetettTavolletNaptar.Napok[i] == "FELM"
                    && NaptipusNaptar.Napok[i] == "U")
                    ss += 1;
            return ss;
        }
        /// <summary>
        /// Hour version of FelmentesiIdoreEsoUnnepnapok: for each FELM day that is a U day it adds
        /// NapiMunkaido. The date is built from the payroll year, IDOSZAK as month and the 1-based
        /// day.
        /// </summary>
        protected decimal FelmentesiIdoreEsoUnnepnapokOrai
        {
            get
            {
                decimal o = 0;
                NaptarFrissit(SzamfejtesNaptar.FizetettTavollet, -1);
                for (int i = 0; i < FizetettTavolletNaptar.MaxNapok; i++)
                    if (FizetettTavolletNaptar.Napok[i] == "FELM"
                        && NaptipusNaptar.Napok[i] == "U")
                        o += NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, i + 1));
                return o;
            }
        }
        /// <summary>
        /// Sums day counts of paid absence records with TOL other than 0, optionally for a single
        /// TAVOKAZ and optionally skipping TAVOKAZ 18. With TolIgbolSzamol the days are recounted
        /// from TOL..IG by MunkaEsUnnepnapokSzamaTavollethez, with a missing TOL and IG becoming 1
        /// and 0. Otherwise the manual count is preferred over NapokSzama, and null counts add 0.
        /// </summary>
        public decimal FizetettTavolletNapokSzama(int? Azonosito, bool TolIgbolSzamol = false, bool UnnepnapNemKell = false)
        {
            decimal d = 0;
            foreach (SZTAVOL s in szDB.SZTAVOL.Where(t => t.FIZETETT == true && t.TOL != 0))
            {
                if (Azonosito != null && s.TAVOKAZ != Azonosito) continue;
                if (UnnepnapNemKell && s.TAVOKAZ == 18) continue;
                if (TolIgbolSzamol) d += MunkaEsUnnepnapokSzamaTavollethez(s.TOL ?? 1, s.IG ?? 0, s.TAVOKAZ);
                else d += s.KeziNapokSzama ?? s.NapokSzama ?? 0;
            }
            return d;
        }
        public void FizetettTavolletOsszegekSzamitasa()
        {
            // Recomputes days, hours and amount in place for every paid absence record through
            // TavolletNapOraDijSzamitas.
            foreach (SZTAVOL s in szDB.SZTAVOL.Where(t => t.FIZETETT == true))
            {
                TavolletNapOraDijSzamitas(s);
            }
        }
        /// <summary>
        /// kiszámítja a fizetett távollét napokat és órákat
        /// </summary>
        /// <param name="dij">a fizetett távollét díja</param>
        ///  <param name="betegSzabadsagDij">a fizetett távollét idejére fizetett beteg szabadság</param>
        protected void FizetettTavolletOsszesites(out decimal dij, out decimal betegSzabadsagDij)
        {
            // The manual amount wins over the computed one. TAVOKAZ 16 records go to
            // betegSzabadsagDij and all other paid records to dij; records with both amounts null
            // add nothing.
            dij = szDB.SZTAVOL.Where(szt => szt.FIZETETT == true && szt.TAVOKAZ != 16).Sum(szt => szt.KeziOsszeg ?? szt.Osszeg) ?? 0;
            betegSzabadsagDij = szDB.SZTAVOL.Where(szt => szt.FIZETETT == true && szt.TAVOKAZ == 16).Sum(szt => szt.KeziOsszeg ?? szt.Osszeg) ?? 0;
        }
        /// <summary>
        /// The 1-based day is turned into an index. Normally a day counts as worked only if it has
        /// no unpaid or paid absence and is M. For public-work employees with
        /// KozfoglMunkszunDijazas true, a paid FÜNN day also counts, whether or not it is M.
        /// </summary>
        protected virtual bool EzLedolgozottNap(int honapNapja)
        {
            honapNapja--;
            if (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
            {
                if (NemFizetettTavolletNaptar.Napok[honapNapja] == "" && (FizetettTavolletNaptar.Napok[honapNapja] == "" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN") && (NaptipusNaptar.Napok[honapNapja] == "M" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN"))
                    return true;
            }
            else if (NemFizetettTavolletNaptar.Napok[honapNapja] == "" && FizetettTavolletNaptar.Napok[honapNapja] == "" && NaptipusNaptar.Napok[honapNapja] == "M")
                    return true;
            return false;
        }
        /// <summary>
        /// Lekéri a céges naptárba levő lehetséges ledolgozott órák számát az aktuális napon
        /// </summary>
        /// <param name="honapNapja">a hónap azon napja, mely napon vizsgálunk</param>
        protected virtual decimal LehetsegesLedolgozottOrakSzamaNaponCegesNaptarSzerint(int honapNapja)
        {
            // Reads the day type from the company calendar string, not NaptipusNaptar, and returns
            // that day's NapiMunkaido when the day qualifies, else 0. In the normal case a FÜNN
            // paid absence does not block the day, but only M days qualify.
            string tt = NaptarForm.NaptarStringbe(szDB.JOGVISZONY.SZEMELY.VALLAL.NAPTAR.FirstOrDefault(nn => nn.HONAP == honap));
            honapNapja--;
            if (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
            {
                if (NemFizetettTavolletNaptar.Napok[honapNapja] == "" && (FizetettTavolletNaptar.Napok[honapNapja] == "" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN"))
                    if (tt[honapNapja].ToString() == "M" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN")
                        return NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, honapNapja + 1));
            }
            else if (NemFizetettTavolletNaptar.Napok[honapNapja] == "")
                    if (FizetettTavolletNaptar.Napok[honapNapja] == "" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN")
                        if (tt[honapNapja].ToString() == "M")
                        return NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, honapNapja + 1));
            return 0;
        }

        /// <summary>
        /// A manual worked-day count wins unless mindigSzamol is set; it is cast to int. Otherwise
        /// every day up to MaxNapok is tested with the same rule as EzLedolgozottNap.
        /// </summary>
        protected virtual decimal LedolgozottNapokSzama(bool mindigSzamol = false)
        {
            if (!mindigSzamol && szDB.KeziLedolgozottNapokSzama != null)
                return (int)(szDB.KeziLedolgozottNapokSzama ?? 0);

            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
            int ss = 0;
            for (int i = 0; i < FizetettTavolletNaptar.MaxNapok; i++)
            {
                if (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
                {
                    if (NemFizetettTavolletNaptar.Napok[i] == "" && (FizetettTavolletNaptar.Napok[i] == "" || FizetettTavolletNaptar.Napok[i] == "FÜNN") && (NaptipusNaptar.Napok[i] == "M" || FizetettTavolletNaptar.Napok[i] == "FÜNN"))
                        ss += 1;
                }
                else if (NemFizetettTavolletNaptar.Napok[i] == "" && FizetettTavolletNaptar.Napok[i] == "" && NaptipusNaptar.Napok[i] == "M")
                    ss += 1;
            }
            return ss;
        }

        /// <summary>
        /// Manual hours win unless mindigSzamol is set. With an NORA record, the result is the sum
        /// of its public properties N1..N31 read by reflection; missing properties and null values
        /// add 0. Otherwise the worked-day rule is applied per day over the working-time history
        /// segments.
        /// </summary>
        protected virtual decimal LedolgozottOrakSzama(bool mindigSzamol = false)
        {
            decimal d = 0;
            if (!mindigSzamol && szDB.KeziLedolgozottOrakSzama != null) return szDB.KeziLedolgozottOrakSzama ?? 0;
            if (szDB.NORA != null)
            {
                var properties = typeof(NORA).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                for (int i = 0; i < 31; i++)
                {
                    PropertyInfo no = properties.FirstOrDefault(p => p.Name == "N" + (i + 1));
                    if (no != null)
                    {
                        d += (decimal?)no.GetValue(szDB.NORA, null) ?? 0;
                    }
                }
            }
            else
            {
                NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
                // Each segment covers day indexes Kezdet.Day-1 through Veg.Day-1, so segments must
                // lie inside the payroll month. Each worked day adds a fifth of the segment's
                // Ertek, for example Ertek 40 adds 8 per day.
                foreach (Segedeszkoz.OsszefuzottHistory o in Segedeszkoz.OsszefuzMunkaido(szDB.JOGVISZONY, SzamfejtesKezdet, SzamfejtesVeg))
                    for (int i = o.Kezdet.Day - 1; i < o.Veg.Day; i++)
                    {
                        if (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
                        {
                            if (NemFizetettTavolletNaptar.Napok[i] == "" && (FizetettTavolletNaptar.Napok[i] == "" || FizetettTavolletNaptar.Napok[i] == "FÜNN") && (NaptipusNaptar.Napok[i] == "M" || FizetettTavolletNaptar.Napok[i] == "FÜNN"))
                                d += o.Ertek / 5;
                        }
                        else if (NemFizetettTavolletNaptar.Napok[i] == "" && FizetettTavolletNaptar.Napok[i] == "" && NaptipusNaptar.Napok[i] == "M")
                            d += o.Ertek / 5;
                    }
            }
            return d;
        }
        /// <summary>
        /// With an NORA record and egyediNaptarSzamit set, the property N plus the 1-based day is
        /// returned directly. Otherwise the day becomes an index and the worked-day rule decides
        /// whether that date's NapiMunkaido is returned.
        /// </summary>
        protected virtual decimal LedolgozottOrakSzamaNapon(int honapNapja, bool egyediNaptarSzamit)
        {
            decimal d = 0;
            if (szDB.NORA != null & egyediNaptarSzamit)
            {
                var properties = typeof(NORA).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo no = properties.FirstOrDefault(p => p.Name == "N" + honapNapja);
                if (no != null)
                {
                    d += (decimal?)no.GetValue(szDB.NORA, null) ?? 0;
                }
            }
            else
            {
                honapNapja--;
                if (szDB.KozfoglMunkszunDijazas == true && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
                {
                    if (NemFizetettTavolletNaptar.Napok[honapNapja] == "" && (FizetettTavolletNaptar.Napok[honapNapja] == "" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN") && (NaptipusNaptar.Napok[honapNapja] == "M" || FizetettTavolletNaptar.Napok[honapNapja] == "FÜNN"))
                        d += NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, honapNapja + 1));
                }
                else if (NemFizetettTavolletNaptar.Napok[honapNapja] == "" && FizetettTavolletNaptar.Napok[honapNapja] == "" && NaptipusNaptar.Napok[honapNapja] == "M")
                    d += NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, honapNapja + 1));
            }
            return d;
        }
        /// <summary>
        /// Szorzo is a percentage, so 150 gives 1.5. A stored OraBer above 0 is used unchanged.
        /// Otherwise the base is the monthly wage at the period end plus the supplements flagged
        /// TulorabaSzamit. The rate is then base / 174 * 40 / HETIMIDO, or 0 when HETIMIDO is 0,
        /// and it is rounded to 2 decimals.
        /// </summary>
        public decimal OraberBerpotlekhoz(short Szorzo, bool Tulora100AlattAltMunkarend)
        {
            decimal mSzorzo = (decimal)Szorzo / 100;
            decimal d = 0;
            if (szDB.OraBer > 0)
                d = szDB.OraBer;
            else
            {
                // First() needs at least one wage history entry at SzamfejtesVeg.
                decimal haviBer = Segedeszkoz.OsszefuzBer(szDB.JOGVISZONY, SzamfejtesVeg, SzamfejtesVeg).First().Ertek;
                decimal tulorabaSzamitoPotlek = szDB.SZBERPOT.Where(szb => szb.TulorabaSzamit).Sum(szb => szb.Osszeg) ?? 0;
                decimal haviAlap = haviBer + tulorabaSzamitoPotlek;
                // Blends the month's own hourly rate with the standard rate as (eleji + vegi * (m
                // - 1)) / m. The own rate is base over company working days times daily hours.
                // Example: eleji 1000, vegi 1100 and Szorzo 150 give 1550 / 1.5 = 1033.33.
                // MunkanapokSzamaCeges must already be set and non-zero, for instance by
                // MunkaEsUnnepnapokCegesNaptarbol.
                if (Tulora100AlattAltMunkarend)
                {
                    if (szDB.HETIMIDO == 0)
                        d = 0;
                    else
                    {
                        decimal eleji = haviAlap / (szDB.MunkanapokSzamaCeges * NapiMunkaido());
                        decimal vegi = haviAlap / 174m * 40m / szDB.HETIMIDO;
                        if (mSzorzo <= 1) d = eleji;
                        else d = (eleji + vegi * (mSzorzo - 1)) / mSzorzo;
                    }
                }
                else if (szDB.HETIMIDO == 0) d = 0;
                else d = haviAlap / 174m * 40m / szDB.HETIMIDO;
            }
            
            return Math.Round(d, 2);
        }

        public virtual decimal SzabadsagDija(decimal napokSzama)
        {
            // Prices the days at the one-day absence pay for code 17 at the period end. Fractional
            // day counts scale linearly.
            return TavolletiDijEgyNapra(szDB.SzamfejtesVeg, 17) * napokSzama;
        }

        /// <summary>
        /// tavolletnapok, tavolletorak, tavolletosszeg feltöltése
        /// </summary>
        /// <param name="tavollet">a távollét rekord</param>
        public virtual void TavolletNapOraDijSzamitas(SZTAVOL tavollet)
        {
            // When UTMUNKNAP is set, code 20 records keep their previous days, hours and amount.
            if (tavollet.TAVOKAZ == (int)Tav.TavollétEgyébokbólFizetett20)
            {
                if (szDB.JOGVISZONY.UTMUNKNAP != null)
                    return; //ilyenkor univerzálisnál más jogcímen kell szerepelniük a kifizetéseknek
            }
            decimal mNap = 0;
            decimal mOra = 0;
            decimal mOsszeg = 0;
            // Only working days and holidays inside TOL..IG add days, hours and pay; TOL and IG
            // are 1-based days of the payroll month, and a missing TOL starts at the 1st.
            for (int i = tavollet.TOL ?? 1; i <= tavollet.IG; i++)
            {
                if (NaptipusNaptar.Napok[i - 1] == "M" || NaptipusNaptar.Napok[i - 1] == "U")
                {
                    mNap += 1;
                    mOra += NapiMunkaido(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, i));
                    mOsszeg += TavolletiDijEgyNapra(new DateTime(Globalis.SzamfejtesiEvInt, szDB.IDOSZAK, i), tavollet.TAVOKAZ);
                }
            }
            // Results overwrite the record's NapokSzama, OrakSzama and Osszeg. Only the amount is
            // rounded with Kerekit, and only after the unrounded daily amounts are summed.
            tavollet.NapokSzama = mNap;
            tavollet.OrakSzama = mOra;
            tavollet.Osszeg = mOsszeg.Kerekit();
        }

    }
}
