/*
 * Holds the fixed code lists for the payroll fields and the values that depend on the payroll
 * year. Each nested class groups the options of one field as static readonly ListBoxDataSource
 * objects, each built from a code string and a label. The date and rate members read
 * Globalis.SzamfejtesiEvInt on every call. They therefore give the right values only after
 * DB.Betolt has set the year, and they follow any later change to it. The year properties split
 * the fixed holiday and moved-workday tables into the years before and after the payroll year.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ber
{
    /// <summary>Kódtárak, kulcsok és a számfejtési évtől függő állandók.</summary>
    public static class Allando
    {
        public static class AdofizetesModja
        {
            public static readonly ListBoxDataSource KIVA5 = new ListBoxDataSource("5", "KIVA szerint");
        }

        /// <summary>
        /// The codes are not contiguous: time wage is 1 and performance wage is 3, so lookups must
        /// not assume a dense range.
        /// </summary>
        public static class BerezesiForma
        {
            public static readonly ListBoxDataSource Ido1 = new ListBoxDataSource("1", "Időbér");
            public static readonly ListBoxDataSource Teljesitmeny3 = new ListBoxDataSource("3", "Teljesítménybér");
        }

        /// <summary>
        /// Codes 1 to 5. The last one marks a supplement counted into the base wage rather than
        /// paid separately.
        /// </summary>
        public static class BerpotlekTavolletTipus
        {
            public static readonly ListBoxDataSource MuszakEjszakai1 = new ListBoxDataSource("1", "Műszak- és éjszakai pótlék");
            public static readonly ListBoxDataSource UgyeletKeszenlet2 = new ListBoxDataSource("2", "Ügyelet, készenlét");
            public static readonly ListBoxDataSource EgyebPotlek3 = new ListBoxDataSource("3", "Egyéb pótlék");
            public static readonly ListBoxDataSource VasarnapiPotlek4 = new ListBoxDataSource("4", "Vasárnapi pótlék");
            public static readonly ListBoxDataSource Alapberbe5 = new ListBoxDataSource("5", "Alapbérbe számít");
        }

        public static class Egyebjut08Sor
        {
            public static readonly ListBoxDataSource Sor_401 = new ListBoxDataSource("401", "08 bevallás 401. sor");
            public static readonly ListBoxDataSource Sor_403 = new ListBoxDataSource("403", "08 bevallás 403. sor");
            public static readonly ListBoxDataSource Sor_404 = new ListBoxDataSource("404", "08 bevallás 404. sor");
            public static readonly ListBoxDataSource Sor_406 = new ListBoxDataSource("406", "08 bevallás 406. sor");
        }

        /// <summary>
        /// The defined codes are 1, 3 and 4, not a continuous range.
        /// </summary>
        public static class EgyebjutSzamitasiMod
        {
            public static readonly ListBoxDataSource Osszevon1 = new ListBoxDataSource("1", "Összevont adóalapba");
            public static readonly ListBoxDataSource NemPenzbeli3 = new ListBoxDataSource("3", "Nem pénzbeli juttatás");
            public static readonly ListBoxDataSource FelszolgalasiDij4 = new ListBoxDataSource("4", "Felszolgálási díj");
        }

        /// <summary>
        /// Codes 2 and 4 select flat-rate tax and KATA as the individual's way of paying personal
        /// income tax.
        /// </summary>
        public static class EgyeniSZJAFizetesModja
        {
            public static readonly ListBoxDataSource Atalanyado2 = new ListBoxDataSource("2", "Átalányadó");
            public static readonly ListBoxDataSource KATA4 = new ListBoxDataSource("4", "KATA");
        }

        /// <summary>
        /// Codes 4, per child, and 7, unborn child, are the entitlement grounds defined here.
        /// </summary>
        public static class EltartottJogJogcim
        {
            public static readonly ListBoxDataSource GyermekUtan4 = new ListBoxDataSource("4", "Gyermek után");
            public static readonly ListBoxDataSource Magzat7 = new ListBoxDataSource("7", "Magzat");
        }

        /// <summary>
        /// Code 1 means the allowance is not shared; code 4 means the amount is taken in the
        /// person's own employment relation.
        /// </summary>
        public static class EltartottMegosztasMod
        {
            public static readonly ListBoxDataSource Nincs1 = new ListBoxDataSource("1", "Nincs megosztás");
            public static readonly ListBoxDataSource OsszegSajatJogv4 = new ListBoxDataSource("4", "Összeg a saját jogviszonyban");
        }

        /// <summary>
        /// Code 0 is the fallback that ELTARTOTT.ELTKODHonap returns when a dependant has no entry
        /// for a month and relation. Code 1 is a beneficiary dependant and code 2 a plain
        /// dependant.
        /// </summary>
        public static class EltartottTipus
        {
            public static readonly ListBoxDataSource NemSzamit0 = new ListBoxDataSource("0", "Nem számít");
            public static readonly ListBoxDataSource Kedvezmenyezett1 = new ListBoxDataSource("1", "Kedvezményezett eltartott");
            public static readonly ListBoxDataSource Eltartott2 = new ListBoxDataSource("2", "Eltartott");
        }

        /// <summary>
        /// Letter codes taken from the label initials: A for transformation, E for the end of
        /// sole-trader activity, S for suspension.
        /// </summary>
        public static class FelszamolasTipus
        {
            public static readonly ListBoxDataSource AtalakulasA = new ListBoxDataSource("A", "Átalakulás");
            public static readonly ListBoxDataSource EgyeniVallalkozoTevMegszuneseE = new ListBoxDataSource("E", "Egyéni vállalkozói tevékenység megszűnése");
            public static readonly ListBoxDataSource SzuneteltetesS = new ListBoxDataSource("S", "Szüneteltetés");
        }

        /// <summary>
        /// Codes 1 to 7 form a continuous range, from primary producer or entrepreneur to
        /// homeworker.
        /// </summary>
        public static class FoglalkoztatasJellege
        {
            public static readonly ListBoxDataSource Ostermelo_Vallalkozo1 = new ListBoxDataSource("1", "Őstermelő, vállalkozó");
            public static readonly ListBoxDataSource Alkalmazott2 = new ListBoxDataSource("2", "Alkalmazott");
            public static readonly ListBoxDataSource SzakmunkasTanulo3 = new ListBoxDataSource("3", "Szakmunkástanuló");
            public static readonly ListBoxDataSource Kozfoglalkoztatott4 = new ListBoxDataSource("4", "Közfoglalkoztatott");
            public static readonly ListBoxDataSource Egyeb5 = new ListBoxDataSource("5", "Egyéb");
            public static readonly ListBoxDataSource EgyszerusitettFoglalkoztatas6 = new ListBoxDataSource("6", "Egyszerűsített foglalkoztatás");
            public static readonly ListBoxDataSource Bedolgozo7 = new ListBoxDataSource("7", "Bedolgozó");
        }

        /// <summary>
        /// Codes 3, 4 and 6 to 9: retirees, tax-exempt foreigners, casual work, the two kinds of
        /// seasonal work and film extras.
        /// </summary>
        public static class FoglalkoztatasModja
        {
            public static readonly ListBoxDataSource Nyugdijas3 = new ListBoxDataSource("3", "Nyugdíjas");
            public static readonly ListBoxDataSource KulfoldiSZMentes4 = new ListBoxDataSource("4", "Külföldi, SZJA-mentes");
            public static readonly ListBoxDataSource Alkalmi6 = new ListBoxDataSource("6", "Alkalmi munka");
            public static readonly ListBoxDataSource MezogazdIdeny7 = new ListBoxDataSource("7", "Mezőgazdasági idénymunka");
            public static readonly ListBoxDataSource TurisztIdeny8 = new ListBoxDataSource("8", "Turisztikai idénymunka");
            public static readonly ListBoxDataSource FilmipariStatiszta9 = new ListBoxDataSource("9", "Filmipari statiszta");
        }

        /// <summary>
        /// Code 3 stands for both allowances together, combining codes 1 and 2.
        /// </summary>
        public static class GyermekKedvezmenyTipusa
        {
            public static readonly ListBoxDataSource Csaladi_1 = new ListBoxDataSource("1", "Családi kedvezmény");
            public static readonly ListBoxDataSource Anyak4_2 = new ListBoxDataSource("2", "Négy vagy több gyermeket nevelő anyák kedvezménye");
            public static readonly ListBoxDataSource Mindketto_3 = new ListBoxDataSource("3", "Mindkettő");
        }

        public static class HazastarsTipus
        {
            public static readonly ListBoxDataSource Nincs0 = new ListBoxDataSource("0", "Nincs");
        }

        public static class JarulekFizAlsoHatarNemAlkOk
        {
            public static readonly ListBoxDataSource GYEDGYES1 = new ListBoxDataSource("1", "GYED, GYES mellett");
        }

        /// <summary>
        /// Codes 2 and 6 carry the same label, so only the code tells them apart; 4 and 5 are the A
        /// and B variants.
        /// </summary>
        public static class KoltsegelszamolasiNyilatkozat
        {
            public static readonly ListBoxDataSource NincsNyil0 = new ListBoxDataSource("0", "Nincs nyilatkozat");
            public static readonly ListBoxDataSource Kolteseghanyad10_1 = new ListBoxDataSource("1", "10% költséghányad");
            public static readonly ListBoxDataSource BizonylatNelkul2 = new ListBoxDataSource("2", "Bizonylat nélkül");
            public static readonly ListBoxDataSource Teteles3 = new ListBoxDataSource("3", "Tételes");
            public static readonly ListBoxDataSource BizNelkulA4 = new ListBoxDataSource("4", "Bizonylat nélkül (A)");
            public static readonly ListBoxDataSource BizNelkulB5 = new ListBoxDataSource("5", "Bizonylat nélkül (B)");
            public static readonly ListBoxDataSource BizNelkul6 = new ListBoxDataSource("6", "Bizonylat nélkül");
        }

        /// <summary>
        /// Code G with this label also appears as MinJarulekAlap.GarantaltMinimalberG, but the two
        /// are separate objects in separate classes.
        /// </summary>
        public static class KotelezoenFizetendoBer
        {
            public static readonly ListBoxDataSource GarantalberminimumG = new ListBoxDataSource("G", "Garantált bérminimum");
        }

        public static class MinJarulekAlap
        {
            public static readonly ListBoxDataSource MinimalberM = new ListBoxDataSource("M", "Minimálbér");
            public static readonly ListBoxDataSource GarantaltMinimalberG = new ListBoxDataSource("G", "Garantált bérminimum");
        }

        /// <summary>
        /// Letter codes R and T, the same values as the T/R TIPUS of MUNKAIDOHIST.
        /// </summary>
        public static class MunkaidoTipus
        {
            public static readonly ListBoxDataSource ReszR = new ListBoxDataSource("R", "Részmunkaidő");
            public static readonly ListBoxDataSource TeljesT = new ListBoxDataSource("T", "Teljes munkaidő");
        }

        public static class NyomtatvanyTipus
        {
            /// <summary>
            /// The code keeps its leading zero, which is one reason the codes are strings and not
            /// numbers.
            /// </summary>
            public static readonly ListBoxDataSource Ny08 = new ListBoxDataSource("08", "08 bevallás");
        }

        /// <summary>
        /// Codes 3, 7 and 8, each a pension status for the 08 return.
        /// </summary>
        public static class NyugdijKod08
        {
            public static readonly ListBoxDataSource Rehabilitacios2011_3 = new ListBoxDataSource("3", "Rehabilitációs ellátás (2011)");
            public static readonly ListBoxDataSource NokKedvezmenyes7 = new ListBoxDataSource("7", "Nők kedvezményes öregségi nyugdíja");
            public static readonly ListBoxDataSource KorhatertBetoltott8 = new ListBoxDataSource("8", "Öregségi nyugdíjkorhatárt betöltött");
        }

        public static class SZJAFizetesModja
        {
            public static readonly ListBoxDataSource NemN = new ListBoxDataSource("N", "Nem");
        }

        /// <summary>
        /// Codes 1 to 3: contributions from the first half-year, from the second half-year, or not
        /// insured.
        /// </summary>
        public static class SzakmunkasTanJarulekFiz
        {
            public static readonly ListBoxDataSource ElsoFelevtol1 = new ListBoxDataSource("1", "Első félévtől");
            public static readonly ListBoxDataSource MasodikFelevtol2 = new ListBoxDataSource("2", "Második félévtől");
            public static readonly ListBoxDataSource NemBiztositott3 = new ListBoxDataSource("3", "Nem biztosított");
        }

        public static class TBKifizetoHely
        {
            public static readonly ListBoxDataSource AltalanosI = new ListBoxDataSource("I", "Általános");
        }

        public static class Tbj56A
        {
            public static readonly ListBoxDataSource Munkavallalokent2 = new ListBoxDataSource("2", "Munkavállalóként");
        }

        public static class TermeszetbeniTipus
        {
            public static readonly ListBoxDataSource SZEPKartya2 = new ListBoxDataSource("2", "SZÉP kártya");
        }

        /// <summary>
        /// Codes 1 to 3: partnership, sole trader, primary producer.
        /// </summary>
        public static class VallalkozasTipusa
        {
            public static readonly ListBoxDataSource Tarsas1 = new ListBoxDataSource("1", "Társas vállalkozás");
            public static readonly ListBoxDataSource Egyeni2 = new ListBoxDataSource("2", "Egyéni vállalkozó");
            public static readonly ListBoxDataSource Ostermelo3 = new ListBoxDataSource("3", "Őstermelő");
        }

        /// <summary>A számfejtési év első napja.</summary>
        public static DateTime EvElsoNapja
        {
            // Midnight of January 1 in the payroll year. The DateTime constructor throws
            // ArgumentOutOfRangeException for a year outside 1 to 9999.
            get { return new DateTime(Globalis.SzamfejtesiEvInt, 1, 1); }
        }

        /// <summary>A számfejtési év utolsó napja.</summary>
        public static DateTime EvUtolsoNapja
        {
            // Midnight at the start of the last day, so a time later that day compares greater.
            // Range checks against it are inclusive only for date-only values.
            get { return new DateTime(Globalis.SzamfejtesiEvInt, 12, 31); }
        }

        /// <summary>Munkaszüneti napok és a hétköznapra áthelyezett pihenőnapok (2018–2023).</summary>
        private static readonly DateTime[] UnnepNapok =
        {
            new DateTime(2018, 1, 1), new DateTime(2018, 3, 15), new DateTime(2018, 3, 16), new DateTime(2018, 3, 30),
            new DateTime(2018, 4, 2), new DateTime(2018, 4, 30), new DateTime(2018, 5, 1), new DateTime(2018, 5, 21),
            new DateTime(2018, 8, 20), new DateTime(2018, 10, 22), new DateTime(2018, 10, 23), new DateTime(2018, 11, 1),
            new DateTime(2018, 11, 2), new DateTime(2018, 12, 24), new DateTime(2018, 12, 25), new DateTime(2018, 12, 26),
            new DateTime(2018, 12, 31),
            new DateTime(2019, 1, 1), new DateTime(2019, 3, 15), new DateTime(2019, 4, 19), new DateTime(2019, 4, 22),
            new DateTime(2019, 5, 1), new DateTime(2019, 6, 10), new DateTime(2019, 8, 19), new DateTime(2019, 8, 20),
            new DateTime(2019, 10, 23), new DateTime(2019, 11, 1), new DateTime(2019, 12, 24), new DateTime(2019, 12, 25),
            new DateTime(2019, 12, 26), new DateTime(2019, 12, 27),
            new DateTime(2020, 1, 1), new DateTime(2020, 3, 15), new DateTime(2020, 4, 10), new DateTime(2020, 4, 13),
            new DateTime(2020, 5, 1), new DateTime(2020, 6, 1), new DateTime(2020, 8, 20), new DateTime(2020, 8, 21),
            new DateTime(2020, 10, 23), new DateTime(2020, 11, 1), new DateTime(2020, 12, 24), new DateTime(2020, 12, 25),
            new DateTime(2020, 12, 26),
            new DateTime(2021, 1, 1), new DateTime(2021, 3, 15), new DateTime(2021, 4, 2), new DateTime(2021, 4, 5),
            new DateTime(2021, 5, 1), new DateTime(2021, 5, 24), new DateTime(2021, 8, 20), new DateTime(2021, 10, 23),
            new DateTime(2021, 11, 1), new DateTime(2021, 12, 24), new DateTime(2021, 12, 25), new DateTime(2021, 12, 26),
            new DateTime(2022, 1, 1), new DateTime(2022, 3, 14), new DateTime(2022, 3, 15), new DateTime(2022, 4, 15),
            new DateTime(2022, 4, 18), new DateTime(2022, 5, 1), new DateTime(2022, 6, 6), new DateTime(2022, 8, 20),
            new DateTime(2022, 10, 23), new DateTime(2022, 10, 31), new DateTime(2022, 11, 1), new DateTime(2022, 12, 25),
            new DateTime(2022, 12, 26),
            new DateTime(2023, 1, 1), new DateTime(2023, 3, 15), new DateTime(2023, 4, 7), new DateTime(2023, 4, 10),
            new DateTime(2023, 5, 1), new DateTime(2023, 5, 29), new DateTime(2023, 8, 20), new DateTime(2023, 10, 23),
            new DateTime(2023, 11, 1), new DateTime(2023, 12, 25), new DateTime(2023, 12, 26),
        };

        /// <summary>Munkanappá tett szombatok (áthelyezett munkanapok, 2018–2023).</summary>
        private static readonly DateTime[] ExtraMunkaNapok =
        {
            new DateTime(2018, 3, 10), new DateTime(2018, 4, 21), new DateTime(2018, 10, 13), new DateTime(2018, 11, 10),
            new DateTime(2018, 12, 1), new DateTime(2018, 12, 15),
            new DateTime(2019, 8, 10), new DateTime(2019, 12, 7), new DateTime(2019, 12, 14),
            new DateTime(2020, 8, 29), new DateTime(2020, 12, 12),
            new DateTime(2021, 12, 11),
            new DateTime(2022, 3, 26), new DateTime(2022, 10, 15),
        };

        public static List<DateTime> ElozoEvekUnnepNap
        {
            // Builds a new list on each call from the table entries of years before the payroll
            // year. Entries of the payroll year itself appear neither here nor in the
            // following-year lists.
            get { return UnnepNapok.Where(d => d.Year < Globalis.SzamfejtesiEvInt).ToList(); }
        }

        public static List<DateTime> ElozoEvekExtraMunkaNap
        {
            // The same year filter over the moved Saturdays; for payroll year 2021 it yields the
            // entries of 2018, 2019 and 2020.
            get { return ExtraMunkaNapok.Where(d => d.Year < Globalis.SzamfejtesiEvInt).ToList(); }
        }

        public static List<DateTime> KovetkezoEvekUnnepNap
        {
            // Years after the payroll year; for payroll year 2023 or later the result is empty,
            // because the table ends with 2023.
            get { return UnnepNapok.Where(d => d.Year > Globalis.SzamfejtesiEvInt).ToList(); }
        }

        public static List<DateTime> KovetkezoEvekExtraMunkaNap
        {
            // For payroll year 2021 this returns the two 2022 entries; from 2022 on it is empty,
            // since no later year is listed.
            get { return ExtraMunkaNapok.Where(d => d.Year > Globalis.SzamfejtesiEvInt).ToList(); }
        }

        /// <summary>Az új Tbj. (2019. évi CXXII. tv.) járulékminimuma 2020. júliustól él; korábbi évben egyik hónapban sem.</summary>
        public static int UjTbjJarulekMinimumHatalybaLepesHonapja
        {
            get
            {
                // For example, 2019 gives 13, 2020 gives 7, and 2021 or later gives 1.
                if (Globalis.SzamfejtesiEvInt < 2020)
                    return 13;
                return Globalis.SzamfejtesiEvInt == 2020 ? 7 : 1;
            }
        }

        /// <summary>A szociális hozzájárulási adó mértéke (%) a számfejtési év adott hónapjában.</summary>
        public static decimal SzocialHozzajarulasiAdoSzazalekH(int honap)
        {
            // Checks the year first, then the month. In 2019 month 6 gives 19.5 and month 7 gives
            // 17.5; in 2020 month 7 gives 15.5; 2021 gives 15.5 all year and 2022 or later gives
            // 13. The month is not range-checked, so any value above 6 counts as the second
            // half-year.
            int ev = Globalis.SzamfejtesiEvInt;
            if (ev < 2019)
                return 19.5m;
            if (ev == 2019)
                return honap <= 6 ? 19.5m : 17.5m;
            if (ev == 2020)
                return honap <= 6 ? 17.5m : 15.5m;
            if (ev == 2021)
                return 15.5m;
            return 13m;
        }

        /// <summary>A béren kívüli juttatás szochó-kulcsa (%): a szochó mértéke.</summary>
        public static decimal SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(int honap)
        {
            // Same rate as SzocialHozzajarulasiAdoSzazalekH for the month, for example 13 for any
            // month from 2022 on.
            return SzocialHozzajarulasiAdoSzazalekH(honap);
        }

        /// <summary>A nem béren kívüli juttatás szochó-kulcsa (%): a szochó mértéke; az 1,18-szoros alapot a hívó képzi.</summary>
        public static decimal SzochjMunkaltatoNEMBerenKivuliAdokulcsSzazalek(int honap)
        {
            // No multiplier is applied here, so the result is the plain rate, for example 17.5 for
            // month 7 of 2019.
            return SzocialHozzajarulasiAdoSzazalekH(honap);
        }

        /// <summary>A megváltozott munkaképességű után járó kedvezmény (%): a teljes szochó a minimálbér kétszereséig.</summary>
        public static decimal SzocHoKedv_MegvaltozottMunkakepKedvSzazalek(int honap)
        {
            // Returns the full rate for the month, for example 19.5 for any month before 2019; the
            // minimum-wage cap is not applied in this method.
            return SzocialHozzajarulasiAdoSzazalekH(honap);
        }
    }
}
