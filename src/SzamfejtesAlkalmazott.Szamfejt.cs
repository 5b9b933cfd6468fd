using System;
using System.Linq;

namespace Ber
{
    public partial class SzamfejtesAlkalmazott : Szamfejtes
    {
        public SzamfejtesAlkalmazott(SZAMFEJT sz) : base(sz)
        {
        }

        /// <summary>
        /// Nem kell a minimum járulékalapot alkalmazni, ha a GYED, GYES vagy örökdíj melletti munkavégzés érinti
        /// az időszakot, vagy 2, 3, 4 kódú távollét van.
        /// </summary>
        public static bool NemKellAlkalmazniMinimumJarulekAlapot(SZAMFEJT sz)
        {
            JOGVISZONY j = sz.JOGVISZONY;
            return !(AlkalmazniKellMinimumJarAlapot(j.GYEDMelletiMunkavegzes, j.GYEDMelletiMunkavegzesDatumTol, j.GYEDMelletiMunkavegzesDatumIg, sz)
                && AlkalmazniKellMinimumJarAlapot(j.GYESMelletiMunkavegzes, j.GYESMelletiMunkavegzesDatumTol, j.GYESMelletiMunkavegzesDatumIg, sz)
                && AlkalmazniKellMinimumJarAlapot(j.OrokdijMelletiMunkavegzes == true, j.OrokdijMelletiMunkavegzesDatumTol, j.OrokdijMelletiMunkavegzesDatumIg, sz)
                && AlkalmazniKellMinimumJarAlapot(sz));
        }

        /// <summary>
        /// Van-e EKHO szerint adózó jövedelem a rekordon vagy az egyéb juttatásain.
        /// </summary>
        public static bool VanEKHOSzerintAdozoResz(SZAMFEJT sz)
        {
            return sz.EKHOsJovedelem != 0 || sz.SZEJUT.Any(s => s.EKHOsJovedelem != 0);
        }

        /// <summary>
        /// Az előző hat hónap átlagos havi teljesítménybére (a hónapok számfejtéséből, ennek hiányában a tárolt
        /// távolléti adatokból; a belépés előtti és adat nélküli hónapok nem számítanak).
        /// </summary>
        protected decimal KozfoglalkoztatottAtlagHaviTeljesitmenyber()
        {
            decimal osszeg = 0;
            int honapokSzama = 0;
            DateTime datum = new DateTime(Globalis.SzamfejtesiEvInt, honap, 1).AddMonths(-6);
            for (int i = 0; i < 6; i++, datum = datum.AddMonths(1))
            {
                if (szDB.Belepes > datum) continue;
                SZAMFEJT sz = null;
                if (datum.Year == Globalis.SzamfejtesiEvInt)
                    sz = szDB.JOGVISZONY.SZAMFEJT.FirstOrDefault(s => s.AKTUALIS && !s.HOKOZI && s.IDOSZAK == datum.Month);
                if (sz != null)
                {
                    honapokSzama++;
                    osszeg += sz.TeljesitmenyBer;
                }
                else
                {
                    TavolletAdatok ta = szDB.JOGVISZONY.TavolletAdatok.FirstOrDefault(t => t.Idoszak == datum);
                    if (ta != null)
                    {
                        honapokSzama++;
                        osszeg += ta.TeljesitmenyberOsszege;
                    }
                }
            }
            return honapokSzama == 0 ? 0 : osszeg / honapokSzama;
        }

        /// <summary>
        /// Egyedi (személyes) naptár szerint dolgozik-e: a rekord naptára legalább egy napot megad.
        /// </summary>
        protected bool EgyediNaptarHasznalata()
        {
            return !string.IsNullOrEmpty(szDB.NAPTAR) && szDB.NAPTAR.Any(c => "MPVU".IndexOf(c) >= 0);
        }

        /// <summary>
        /// A tol..ig napok közül a munkanapok és ünnepnapok száma a nap típusa naptár szerint.
        /// </summary>
        protected decimal MunkaEsUnnepnapokSzamaTavollethez(int tol, int ig, int tavolletAzon)
        {
            decimal napok = 0;
            for (int i = Math.Max(tol, 1); i <= Math.Min(ig, NaptipusNaptar.MaxNapok); i++)
            {
                if (NaptipusNaptar.Napok[i - 1] == "M" || NaptipusNaptar.Napok[i - 1] == "U")
                    napok += 1;
            }
            return napok;
        }

        /// <summary>
        /// A hónap számfejtése: naptárak, napok és órák, fizetett távollétek, ledolgozott idő bére, összes bér,
        /// járulékalapok és járulékok, szja, kedvezmények, szakképzési hozzájárulás, nem pénzbeli juttatások
        /// terhei, végül a levonások szétosztása (ez ment).
        /// </summary>
        public void Szamfejt()
        {
            // Napok (a naptárakat a konstruktor építi fel)
            MunkaEsUnnepnapokCegesNaptarbol();
            MunkaEsUnnepnapokSzemelyesNaptarbol();
            szDB.NemFizTavolletNapokSzama = NemFizetettTavolletNapokSzama();
            szDB.LedolgozottNapokSzama = LedolgozottNapokSzama(true);
            szDB.LedolgozottOrakSzama = LedolgozottOrakSzama(true);
            if (szDB.JOGVISZONY.Oraberes)
                szDB.FelmentesiIdoreEsoUnnepnapOrakOraberesnek = FelmentesiIdoreEsoUnnepnapokOrai;

            // Fizetett távollétek
            FizetettTavolletOsszegekSzamitasa();
            decimal tavolletDij, betegSzabadsagDij;
            FizetettTavolletOsszesites(out tavolletDij, out betegSzabadsagDij);
            szDB.BetegSzabEllatasDija = betegSzabadsagDij;

            // Ledolgozott idő bére és az összes bér: alapbér (a kézi, ha van), fizetett távollétek, bérpótlékok
            decimal? elteroBeosztasKulonbozet;
            szDB.AlapBer = LedolgozottIdoBere(out elteroBeosztasKulonbozet, true, SzamfejtesKezdet, SzamfejtesVeg).Kerekit();
            szDB.OsszesBer = (szDB.KeziAlapBer ?? szDB.AlapBer) + tavolletDij + (szDB.SZBERPOT.Sum(b => b.KeziOsszeg ?? b.Osszeg) ?? 0);

            // Felszolgálási díj utáni járulék (a TB járulékalap része)
            szDB.TbJarulekAlapFelszDij = FelszolgalasiDijTbJarulekAlap().Kerekit();
            szDB.TbJarulekOsszegFelszDij = FelszolgalasiDijTbJarulekOsszeg(szDB.TbJarulekAlapFelszDij);

            // Járulékok
            if (RegiTbJSzerintS(szDB))
            {
                szDB.NyugdijJarulekAlap = NyugdijjarulekAlap().Kerekit();
                szDB.NyugdijjJarulekOsszeg = Nyugdijjarulek(szDB.NyugdijJarulekAlap).Kerekit();
                szDB.PenzbeliEgeszsegBiztJarulekAlap = PenzEgeszsegBiztJarulekAlap().Kerekit();
            }
            else
            {
                szDB.KulfoldonDolgozikJarulekAlap = KulfoldiMunkaEsetenJarulekAlap();
                // A minimum járulékalap a hatálybalépés hónapjától, a 08-as bevallás szerint nem a szakmunkástanulóra
                // és nem a 41-es biztosítási jogviszonyra.
                bool minimumAlkalmazando = szDB.IDOSZAK >= Allando.UjTbjJarulekMinimumHatalybaLepesHonapja
                    && szDB.FOGJEL != Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && szDB.AlkMinAzonosito != "41";
                decimal minimumAlap = minimumAlkalmazando ? JarulekAlapMinimum() : 0;
                szDB.TbJarulekAlap = TbJarulekAlap(minimumAlap).Kerekit();
                szDB.TbJarulekOsszeg = TbJarulek(szDB.TbJarulekAlap).Kerekit();
                szDB.CegetTerheloTbJarulekOsszeg = TbJarulek(szDB.CegetTerheloTbJarulekAlap).Kerekit();
                szDB.NyugdijJarulekAlap = NyugdijjarulekAlapUjTbj().Kerekit();
                szDB.NyugdijjJarulekOsszeg = NyugdijjarulekUjTbj(szDB.NyugdijJarulekAlap).Kerekit();
            }

            // Személyi jövedelemadó: a hónap bérjövedelméből, a családi és az első házasok kedvezményével csökkentve
            szDB.OsszevontAdoAlap = BerJovedelem().Kerekit();
            szDB.SZJAAlap = (szDB.OsszevontAdoAlap - szDB.EltartottKedvezmenyErteke - szDB.HazasKedvezmenyErteke).HaNegativLegyenNulla();
            szDB.SZJAMerteke = SZJA(szDB.SZJAAlap).Kerekit();

            // Szociális hozzájárulási adó a bérjövedelemből; nincs, ahol KIVA áll a helyén, ahol külföldi mentesség van,
            // és ahol a szakképzési hozzájárulás alapja is nulla.
            bool nincsSzocho = KIVASzerintAdozik() || KulfoldiSZOCHOMentes() || szDB.NincsSzochoEsEgyeniJarulek == true
                || NyugdijasAlkalmazott || szDB.FejlesztoFoglalkoztatas == true || szDB.NyugdijasSzovetkezetTag == true;
            szDB.SzocHoAdoAlap = nincsSzocho ? 0 : szDB.OsszevontAdoAlap;

            // Kedvezmények és szakképzési hozzájárulás
            // KIVA szerint adózó cégnél szochó helyett KIVA van, így a kedvezmény is a KIVA-é.
            decimal szochoKedvezmeny = 0;
            if (KIVASzerintAdozik())
            {
                decimal? kivaKedvezmeny = null;
                KIVA_MegvaltozottMunkakepesseg(ref kivaKedvezmeny, szDB.OsszevontAdoAlap);
            }
            else
                SzocHoKedv_MegvaltozottMunkakepesseg(ref szochoKedvezmeny, szDB.SzocHoAdoAlap);
            szDB.SzocHoOsszeg = (szDB.SzocHoAdoAlap * Allando.SzocialHozzajarulasiAdoSzazalekH(honap) / 100 - szochoKedvezmeny).Kerekit();
            decimal? szakkepzesiAlap, szakkepzesiKedvezmeny;
            SzakkepzesiHozzajarulas(out szakkepzesiAlap, out szakkepzesiKedvezmeny, szDB.SzocHoAdoAlap, szDB.SzocHoAdoAlap);

            // Nem pénzbeli juttatások terhei (a Korona-mezőket a metódus tölti)
            decimal szjaBerenKivuli, szochoBerenKivuli, kivaBerenKivuli, szochoBerenKivuliAlap;
            decimal szjaNemBerenKivuli, szochoNemBerenKivuli, kivaNemBerenKivuli, szochoNemBerenKivuliAlap;
            NemPenzbeliJutJarulek(out szjaBerenKivuli, out szochoBerenKivuli, out kivaBerenKivuli, out szochoBerenKivuliAlap,
                                  out szjaNemBerenKivuli, out szochoNemBerenKivuli, out kivaNemBerenKivuli, out szochoNemBerenKivuliAlap);

            LevonasSzetosztas();
        }
    }
}
