using System;
using System.Collections.Generic;
using System.Linq;

namespace Ber
{
    /// <summary>
    /// A számfejtés naptárai: a nap típusa, a fizetett és a nem fizetett távollétek.
    /// </summary>
    public enum SzamfejtesNaptar
    {
        Naptipus,
        FizetettTavollet,
        NemFizetettTavollet
    }

    /// <summary>
    /// Távollét-kódok (SZTAVOL.TAVOKAZ).
    /// </summary>
    public enum Tav
    {
        TavollétEgyébokbólFizetett20 = 20
    }

    /// <summary>
    /// Egy hónap napjai (0-tól indexelve), naponként egy kód; "" = nincs bejegyzés.
    /// </summary>
    public class Naptar
    {
        public int MaxNapok { get; private set; }
        public string[] Napok { get; private set; }

        public Naptar(int maxNapok)
        {
            MaxNapok = maxNapok;
            Napok = Enumerable.Repeat("", maxNapok).ToArray();
        }
    }

    public abstract partial class Szamfejtes
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Szamfejtes));

        public static readonly List<string> VallalkozoJellegek = new List<string>
        {
            Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
        };

        public static readonly List<string> AlkalmazottJellegek = new List<string>
        {
            Allando.FoglalkoztatasJellege.Alkalmazott2,
            Allando.FoglalkoztatasJellege.Bedolgozo7,
            Allando.FoglalkoztatasJellege.SzakmunkasTanulo3,
            Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4
        };

        public static readonly List<string> EgyebJellegek = new List<string>
        {
            Allando.FoglalkoztatasJellege.Egyeb5
        };

        public static readonly List<string> EgyszerusitettJellegek = new List<string>
        {
            Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6
        };

        /// <summary>
        /// A számfejtett rekord.
        /// </summary>
        protected SZAMFEJT szDB;

        /// <summary>
        /// A számfejtés hónapja (SZAMFEJT.IDOSZAK).
        /// </summary>
        protected short honap;

        protected DateTime szamfejtesKezdet;
        protected DateTime szamfejtesVeg;

        /// <summary>
        /// A számfejtési időszak első napja.
        /// </summary>
        public DateTime SzamfejtesKezdet
        {
            get { return szamfejtesKezdet; }
        }

        /// <summary>
        /// A számfejtési időszak utolsó napja.
        /// </summary>
        public DateTime SzamfejtesVeg
        {
            get { return szamfejtesVeg; }
        }

        /// <summary>
        /// A nap típusa (M munkanap, P pihenőnap, V vasárnap, U ünnepnap); az időszakon kívüli nap üres.
        /// </summary>
        protected Naptar NaptipusNaptar;

        /// <summary>
        /// A fizetett távollétek napjai a távollét rövid kódjával (pl. FELM).
        /// </summary>
        protected Naptar FizetettTavolletNaptar;

        /// <summary>
        /// A nem fizetett távollétek napjai a távollét rövid kódjával.
        /// </summary>
        protected Naptar NemFizetettTavolletNaptar;

        protected Szamfejtes(SZAMFEJT sz)
        {
            szDB = sz;
            honap = sz.IDOSZAK;
            szamfejtesKezdet = sz.SzamfejtesKezdet;
            szamfejtesVeg = sz.SzamfejtesVeg;

            int napok = DateTime.DaysInMonth(Globalis.SzamfejtesiEvInt, honap);
            NaptipusNaptar = new Naptar(napok);
            FizetettTavolletNaptar = new Naptar(napok);
            NemFizetettTavolletNaptar = new Naptar(napok);
            NaptarFrissit(SzamfejtesNaptar.FizetettTavollet, -1);
            NaptarFrissit(SzamfejtesNaptar.NemFizetettTavollet, -1);
        }

        /// <summary>
        /// Újraépíti a nap típusa naptárat, és ha távollét-naptárt kérnek, azt is.
        /// </summary>
        /// <param name="naptar">a frissítendő naptár</param>
        /// <param name="nap">a frissítendő nap (1-től); -1: az egész hónap</param>
        protected void NaptarFrissit(SzamfejtesNaptar naptar, int nap)
        {
            int tol = nap < 0 ? 1 : nap;
            int ig = nap < 0 ? NaptipusNaptar.MaxNapok : nap;

            // Nap típusa: a személyes naptár M/P/V/U betűje, egyébként ("0" vagy hiányzó nap) a céges naptáré.
            string ceges = NaptarForm.NaptarStringbe(szDB.JOGVISZONY.SZEMELY.VALLAL.NAPTAR.FirstOrDefault(n => n.HONAP == honap));
            string szemelyes = szDB.NAPTAR ?? "";
            for (int d = tol; d <= ig; d++)
            {
                DateTime datum = new DateTime(Globalis.SzamfejtesiEvInt, honap, d);
                string tipus = "";
                if (datum >= szamfejtesKezdet.Date && datum <= szamfejtesVeg.Date)
                {
                    if (d <= szemelyes.Length && "MPVU".IndexOf(szemelyes[d - 1]) >= 0)
                        tipus = szemelyes[d - 1].ToString();
                    else if (d <= ceges.Length && "MPVU".IndexOf(ceges[d - 1]) >= 0)
                        tipus = ceges[d - 1].ToString();
                }
                NaptipusNaptar.Napok[d - 1] = tipus;
            }

            if (naptar == SzamfejtesNaptar.Naptipus) return;

            // Távollét-naptár: a TOL..IG napokra a távollét rövid kódja, ennek hiányában az azonosítója.
            bool fizetett = naptar == SzamfejtesNaptar.FizetettTavollet;
            Naptar tavNaptar = fizetett ? FizetettTavolletNaptar : NemFizetettTavolletNaptar;
            for (int d = tol; d <= ig; d++)
                tavNaptar.Napok[d - 1] = "";
            foreach (SZTAVOL t in szDB.SZTAVOL.Where(t => t.FIZETETT == fizetett))
            {
                string kod = t.TAVOK != null && !string.IsNullOrEmpty(t.TAVOK.ROVIDNEV) ? t.TAVOK.ROVIDNEV : t.TAVOKAZ.ToString();
                for (int d = Math.Max(t.TOL ?? 1, tol); d <= Math.Min(t.IG ?? 0, ig); d++)
                    tavNaptar.Napok[d - 1] = kod;
            }
        }

        /// <summary>
        /// Napi munkaidő órában: a munkaidő-történet adott napon érvényes heti óraszámának ötöde; alapértelmezés
        /// a számfejtési időszak első napja, munkaidő-történet nélkül 8.
        /// </summary>
        protected decimal NapiMunkaido(DateTime? datum = null)
        {
            DateTime nap = datum ?? szamfejtesKezdet;
            MUNKAIDOHIST m = szDB.JOGVISZONY.MUNKAIDOHIST.Where(h => h.DATUM <= nap).OrderByDescending(h => h.DATUM).FirstOrDefault();
            if (m == null) return 8;
            return m.HETIORA / 5;
        }

        /// <summary>
        /// A pénzbeli bér (SZAMFEJT.OsszesBer), a betegszabadság és a járulékköteles egyéb jövedelmek nélkül.
        /// </summary>
        protected decimal OsszesBer()
        {
            return szDB.OsszesBer;
        }

        /// <summary>
        /// A hónap bérjövedelme: a TB járulékalap a minimum és a jogállás szerinti kizárások előtt.
        /// </summary>
        protected decimal BerJovedelem()
        {
            return OsszesBer() + szDB.BetegSzabEllatasDija + szDB.BetegszabadsagKorrekcioPenz + szDB.NemRendszeresJovedelemDijaTbJarKoteles + szDB.EgyebJuttatasokDijaAdoAlapEgyeniJarulekKoteles + szDB.TbJarulekAlapFelszDij - szDB.EKHOsJovedelem;
        }

        /// <summary>
        /// A nyugdíjjárulék-köteles TB ellátások összege.
        /// </summary>
        protected decimal TBEllatasokNyugdijJarulekAlap()
        {
            return szDB.SZTBEL.Where(e => e.NyugdijJarKoteles == true).Sum(e => e.ELLATAS);
        }

        /// <summary>
        /// Nyugdíjas-e a foglalkoztatott (lásd a statikus változatot).
        /// </summary>
        public bool Nyugdijas(bool nyugdijKodSzerintIs)
        {
            return Nyugdijas(szDB, nyugdijKodSzerintIs);
        }

        /// <summary>
        /// Nyugdíjas-e a foglalkoztatott: a foglalkoztatás módja nyugdíjas; ha nyugdijKodSzerintIs, akkor akkor is,
        /// ha a 08-as nyugdíjas kódja ellátásban részesülőt jelöl (1, 2, 3, 6-10).
        /// </summary>
        public static bool Nyugdijas(SZAMFEJT sz, bool nyugdijKodSzerintIs = false)
        {
            if (sz.FOGMOD == Allando.FoglalkoztatasModja.Nyugdijas3) return true;
            if (nyugdijKodSzerintIs)
            {
                string[] ellatasKodok = { "1", "2", "3", "6", "7", "8", "9", "10" };
                if (ellatasKodok.Contains(sz.AlkMinNyugdijKod)) return true;
            }
            return false;
        }

        /// <summary>
        /// Nyugdíjas alkalmazott-e a számfejtés foglalkoztatottja.
        /// </summary>
        protected bool NyugdijasAlkalmazott
        {
            get { return NyugdijasAlkalmazottF(szDB); }
        }

        /// <summary>
        /// Nyugdíjas alkalmazott: alkalmazotti jellegű foglalkoztatás nyugdíjas foglalkoztatási móddal.
        /// </summary>
        public static bool NyugdijasAlkalmazottF(SZAMFEJT sz)
        {
            return AlkalmazottJellegek.Contains(sz.FOGJEL) && Nyugdijas(sz);
        }

        /// <summary>
        /// A novemberi koronavírus-mentesség érinti-e a rekordot: novemberben, ha a rekordon a mentesség egyéni
        /// érvényesítéséről nyilatkoztak (KoronaAlkalmazottNovEgyenilegNemErvenyesit ki van töltve).
        /// </summary>
        protected bool KoronaMentessegAlkalmazottNov
        {
            get { return honap == 11 && szDB.KoronaAlkalmazottNovEgyenilegNemErvenyesit != null; }
        }

        /// <summary>
        /// A Tbj. 56/A. § szerinti foglalkoztató-e a vállalat (van 56/A típusa).
        /// </summary>
        public static bool TBJ56ASzerint()
        {
            return Adatbazis.DB.vallalat != null && !string.IsNullOrEmpty(Adatbazis.DB.vallalat.TBj56ATipus);
        }

        /// <summary>
        /// A régi Tbj. szerint számfejtendő-e a rekord.
        /// </summary>
        public static bool RegiTbJSzerintS(SZAMFEJT sz)
        {
            return sz.RegiTbjSzerint == true;
        }

        /// <summary>
        /// A kezdet..veg szakaszra eső rész aránya a hónap ledolgozott idejének béréből (alkalmazottnál; egyébként,
        /// és ha a hónapra nincs bér, a naptári napok aránya). Az utolsó szakasznak a többi szakasz arányát adja
        /// (1 - saját arány), mert a szakaszolás az utolsó szakaszra a maradékot teszi.
        /// </summary>
        public static decimal BerArany(DateTime kezdet, DateTime veg, SZAMFEJT sz, bool utolso = false)
        {
            decimal arany = 0;
            decimal osszes = 0;
            if (AlkalmazottJellegek.Contains(sz.FOGJEL))
            {
                Szamfejtes szamfejtes = new SzamfejtesAlkalmazott(sz);
                decimal? kulonbozet;
                osszes = szamfejtes.LedolgozottIdoBere(out kulonbozet, true, sz.SzamfejtesKezdet, sz.SzamfejtesVeg);
                if (osszes != 0)
                    arany = szamfejtes.LedolgozottIdoBere(out kulonbozet, true, kezdet, veg) / osszes;
            }
            if (osszes == 0)
            {
                decimal idoszakNapjai = Segedeszkoz.NaptariNapokSzama(sz.SzamfejtesKezdet, sz.SzamfejtesVeg);
                arany = idoszakNapjai == 0 ? 1 : Segedeszkoz.NaptariNapokSzama(Segedeszkoz.Kesobbi(kezdet, sz.SzamfejtesKezdet), Segedeszkoz.Korabbi(veg, sz.SzamfejtesVeg)) / idoszakNapjai;
            }
            return utolso ? 1 - arany : arany;
        }

        /// <summary>
        /// A családi kedvezmény kerete: a családi kedvezményből az adóalapnál érvényesített és az ott igénybe nem vett rész.
        /// </summary>
        public static void CsaladiKedvezmenyMaximuma(out decimal maximum, SZAMFEJT sz)
        {
            maximum = sz.EltartottKedvezmenyErteke + sz.CsaladiKedvSZJAIgenybeNemVett;
        }

        /// <summary>
        /// A kezdet..veg közötti ledolgozott idő bére; mindigSzamol nélkül a kézi alapbér, ha meg van adva.
        /// </summary>
        protected abstract decimal LedolgozottIdoBere(out decimal? elteroBeosztasKulonbozet, bool mindigSzamol, DateTime kezdet, DateTime veg);

        /// <summary>
        /// Szakképzési hozzájárulás: a szociális hozzájárulási adó alapjának 1,5%-a, kedvezmény nélkül.
        /// Alap nélkül null (nincs kötelezettség).
        /// </summary>
        protected virtual decimal? SzakkepzesiHozzajarulas(out decimal? Alap, out decimal? Kedvezmeny, decimal SzocHoAdoAlap, decimal SzocHoBruttoAdoalap)
        {
            Kedvezmeny = null;
            if (SzocHoAdoAlap == 0)
            {
                Alap = null;
                return null;
            }
            Alap = SzocHoAdoAlap;
            return SzocHoAdoAlap * 1.5M / 100;
        }

        /// <summary>
        /// A szakképzési hozzájárulás kedvezménye, ha a rekordon az adott kedvezmény érvényesül: a legfeljebb
        /// 322000 Ft-os alap 1,5%-a, mint a SzakkepzesiHozzajarulas_MegvaltozottMunkakepesseg-ben.
        /// </summary>
        private bool SzakkepzesiKedvezmeny(decimal? kedvezmenyOsszeg, ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            if (kedvezmenyOsszeg == null)
            {
                return false;
            }
            decimal maxAlap = 322000;
            Kedvezmeny = Math.Min(maxAlap, BruttoAlap) * 1.5M / 100;
            szDB.SzakkepzesiJarulekKedvAlap = Math.Min(BruttoAlap, maxAlap).Kerekit();
            return true;
        }

        protected bool SzakkepzesiHozzajarulas_TartosAllaskeresoKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.TartosAllaskeresoKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_GyedetKovetoKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.GyedetKovetoKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_GyedetKoveto3GYKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.GyedetKoveto3GYKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_SzabadValZonaKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.SzabadValZonaKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_KutatokUtaniKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.KutatokUtaniKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_VedettKoruKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.VedettKoruKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_MunkaeroPiacraKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.MunkaeroPiacraKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }

        protected bool SzakkepzesiHozzajarulas_MunkaeroPiacra3GyerKedv(ref decimal? Kedvezmeny, decimal BruttoAlap)
        {
            return SzakkepzesiKedvezmeny(szDB.MunkaeroPiacra3GyerKedvOsszeg, ref Kedvezmeny, BruttoAlap);
        }
    }
}
