using System;
using System.Collections.Generic;
using System.Linq;

namespace Ber
{
    /// <summary>
    /// A 08 bevallás összesítő (A) lapjainak havi összegei: a számfejtési év hónapjainak aktuális
    /// számfejtéseiből, kulcsonként. A "g_" kulcsok forintösszegek, a "k_" kulcsok ugyanezek
    /// ezer forintra kerekítve (forintban), a "szakkap_" és "szoch_kedv_" kulcsok nevük szerint.
    /// </summary>
    public class OsszesitoSzamitas
    {
        /// <summary>A szakképzési hozzájárulás mértéke (%).</summary>
        private const decimal SzakkepzesiHozzajarulasSzazalek = 1.5m;

        /// <summary>Forintösszegek: kulcs → egy számfejtés összege (számfejtésenként kerekítve adjuk össze).</summary>
        private static readonly Dictionary<string, Func<SZAMFEJT, decimal>> Forrasok = new Dictionary<string, Func<SZAMFEJT, decimal>>
        {
            // Magánszemélyhez nem köthető SZJA
            { "g_szjaterm", EgyesMeghatarozottJuttatasSzja },
            { "g_term25", BerenKivuliJuttatasSzja },
            { "g_repi", NincsAdat },
            { "g_maskift", NincsAdat },
            { "g_kulfoszt", NincsAdat },
            { "g_femker", NincsAdat },
            { "g_vadongyujt", NincsAdat },
            { "g_kamatjovado", NincsAdat },
            { "g_tarshaz", NincsAdat },
            { "g_kutat_tev_szocho_kedv", NincsAdat },
            { "g_kutat_tev_szocho_kedv_2019", NincsAdat },
            { "g_eho_ossz_adozo", NemPenzbeliJuttatasSzocho },
            { "g_efkh", sz => sz.EgyszerusitettKozteher },

            // Szakképzési hozzájárulás
            { "g_szakkal", SzakkepzesiAlap },
            { "g_szakkepz", SzakkepzesiHozzajarulas },
            { "szakkap_hja_kedv", sz => SzakkepzesiAlap(sz) == 0 ? 0 : sz.SzakkepzesiJarulekKedvAlap },
            { "szakkap_hj_hallgato", NincsAdat },
            { "szakkap_hj_szakmunk", NincsAdat },
            { "szakkap_hj_vizsga", NincsAdat },

            // SZJA
            { "g_szjavont", sz => Szamfejtes.TBJ56ASzerint() ? 0 : sz.SZJAMerteke },
            { "g_szjakula", KulonAdozoJovedelmekSzja },
            { "g_osztelo", sz => sz.NemOsszevonandoOsztalekElolegSZJA },

            // Járulékok, szociális hozzájárulási adó
            { "g_nyualap", sz => sz.NyugdijJarulekAlap },
            { "g_nyujar", sz => sz.NyugdijjJarulekOsszeg + sz.CsaladiKedvNyugdijjarOsszeg },
            { "g_szocho", SzochoOsszeg },
            { "g_szochokn", sz => Szamfejtes.VaneIgenybevettSzochoKedv(sz) ? 0 : SzochoOsszeg(sz) },
            { "g_kckedv", sz => sz.SzochoKedv_KozfoglalkoztatasiKedvOsszeg ?? 0 },
            { "szoch_kedv_anyasagi", sz => sz.GyedetKovetoKedvOsszeg ?? 0 },
            { "szoch_kedv_anyasagi3gy", sz => sz.GyedetKoveto3GYKedvOsszeg ?? 0 },
            { "szoch_kedv_szbad_v", sz => sz.SzabadValZonaKedvOsszeg ?? 0 },
            { "szoch_kedv_doktorjelolt", sz => sz.DoktorjeloltUtaniKedvOsszeg ?? 0 },
            { "szoch_kedv__tartos_allask", sz => sz.TartosAllaskeresoKedvOsszeg ?? 0 },
            { "szoch_kedv_FEOR", sz => sz.FEOR9esKedvezmeny == true ? sz.SzakkepzNemIgenyloMunkKedvOsszeg ?? 0 : 0 },
            { "szoch_kedv_Mgmunk", sz => sz.FEOR9esKedvezmeny == true ? 0 : sz.SzakkepzNemIgenyloMunkKedvOsszeg ?? 0 },
            { "g_egjarmt", sz => sz.TermEgeszsegBiztJarulekOsszeg + sz.CsaladiKedvTermbenijarOsszeg },
            { "g_egjarmp", sz => sz.PenzbeliEgeszsegBiztJarulekOsszeg + sz.CsaladiKedvPenzbenijarOsszeg },
            { "g_egjarmm", sz => sz.MunkaeroPiaciJarulekOsszeg },
            { "g_nyujarm", NincsAdat },
            { "g_nyujarg", sz => ((sz.SZTBEL.Where(tb => tb.NyugdijJarKoteles == true).Sum(tb => (decimal?)tb.ELLATAS) ?? 0) * 10 / 100).Kerekit() },

            // EKHO, EU-szolgálati járadék, TB járulék
            { "g_ekhoegt", sz => sz.EKHOEGTOsszeg + sz.SZEJUT.Sum(e => e.EKHOEGTOsszeg) },
            { "g_ekhofogl", sz => sz.EKHOMunkaadoOsszeg + sz.SZEJUT.Sum(e => e.EKHOMunkaadoOsszeg) },
            { "g_ekhonyug", sz => sz.EKHONyugdijasOssszeg + sz.SZEJUT.Sum(e => e.EKHONyugdijasOssszeg) },
            { "g_ekhomag", sz => sz.EKHOSZJAMaganszemelyOszeg + sz.EKHOTbJarulekMaganszemelyOsszeg + sz.SZEJUT.Sum(e => e.EKHOSZJAMaganszemelyOszeg + e.EKHOTbJarulekMaganszemelyOsszeg) },
            { "g_ekhomag_tb_jarulek", sz => sz.EKHOTbJarulekMaganszemelyOsszeg + sz.SZEJUT.Sum(e => e.EKHOTbJarulekMaganszemelyOsszeg) },
            { "g_euszj_uj", sz => sz.EUSzolgaltatasiJarulekOsszeg ?? 0 },
            { "g_tb_jarulek_osszeg", sz => sz.TbJarulekOsszeg - sz.CegetTerheloTbJarulekOsszeg + sz.CsaladiKedvTbJarulekOsszeg },
            { "g_tb_jarulek_kif_osszeg", sz => sz.CegetTerheloTbJarulekOsszeg + (sz.TBJA56BiztFoglJarulekOsszeg ?? 0) },
        };

        /// <summary>Több kulcs összegei: kulcs → a részek kulcsai.</summary>
        private static readonly Dictionary<string, string[]> Osszegek = new Dictionary<string, string[]>
        {
            { "k_szjanmg", new[] { "k_szjaterm", "k_term25", "k_repi", "k_maskift" } },
            { "k_szjamlev", new[] { "k_kulfoszt", "k_femker", "k_vadongyujt", "k_kamatjovado", "k_tarshaz" } },
            { "szakkap_hj_csok_osszes_ker", new[] { "szakkap_hj_hallgato_ker", "szakkap_hj_szakmunk_ker", "szakkap_hj_vizsga_ker" } },
            { "g_szjamag", new[] { "g_szjavont", "g_szjakula", "g_osztelo" } },
            { "g_egal293", new[] { "g_egjarmt", "g_egjarmp", "g_egjarmm" } },
        };

        /// <summary>Ezer forintra kerekített összegek a "k_" kulcsokon kívül: kulcs → a forintösszeg kulcsa.</summary>
        private static readonly Dictionary<string, string> Ezresek = new Dictionary<string, string>
        {
            { "szakkap_hja_kedv_kerek", "szakkap_hja_kedv" },
            { "szakkap_hj_hallgato_ker", "szakkap_hj_hallgato" },
            { "szakkap_hj_szakmunk_ker", "szakkap_hj_szakmunk" },
            { "szakkap_hj_vizsga_ker", "szakkap_hj_vizsga" },
        };

        /// <summary>Létszámok: kulcs → a számfejtés feltétele; a feltételnek megfelelő személyeket számolja.</summary>
        private static readonly Dictionary<string, Func<SZAMFEJT, bool>> Letszamok = new Dictionary<string, Func<SZAMFEJT, bool>>
        {
            { "szakkap_hj_hallgato_fo", sz => sz.HallgatoiMunkaszerzodes },
            { "szakkap_hj_szakmunk_fo", sz => sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 || sz.SzakkepzesiSzerzodes },
            { "szakkap_hj_vizsga_fo", sz => false },
        };

        private List<SZAMFEJT> szamfejtesek;
        private int honap;

        public OsszesitoSzamitas()
        {
        }

        /// <summary>
        /// Összegyűjti a számfejtési év hónapjainak számfejtéseit: a vállalat összes személyéét, vagy csak a
        /// megadott személyekét, illetve a megadott adóazonosító jelű személyét. Csak az aktuális rekordok
        /// számítanak, amelyek HOKOZI jelzője a hokozi értékkel egyezik. A bevallás hónapja az aktuális hónap.
        /// </summary>
        public void Szamol(bool hokozi = false, string adoazonosito = "", List<SZEMELY> szemelyek = null)
        {
            honap = Globalis.AktualisHonapInt;
            szamfejtesek = (szemelyek ?? Adatbazis.DB.vallalat.SZEMELY)
                .Where(s => string.IsNullOrEmpty(adoazonosito) || s.ADOAZON == adoazonosito)
                .SelectMany(s => s.JOGVISZONY)
                .SelectMany(j => j.SZAMFEJT)
                .Where(sz => sz.AKTUALIS && sz.HOKOZI == hokozi && sz.IDOSZAK >= 1 && sz.IDOSZAK <= 12)
                .Where(BevallasraKerul)
                .ToList();
        }

        /// <summary>
        /// A számfejtés a 08 bevallás személyes lapjaira kerül (a Nyomtatvany08.Szamfejtesek szűrése szerint):
        /// kimarad a KATA szerinti, az egyéni vállalkozó és az őstermelő saját (1-es jellegű) jogviszonya (az az 58
        /// bevallásra tartozik), valamint a nem biztosított, SZJA-alap nélküli szakmunkástanuló.
        /// </summary>
        private static bool BevallasraKerul(SZAMFEJT sz)
        {
            if (sz.KATA)
                return false;
            if (sz.VallalatTipus == Allando.VallalkozasTipusa.Egyeni2
                && (sz.EgyeniVallalkozoSZJASzamitasiMod ?? "") == Allando.EgyeniSZJAFizetesModja.KATA4)
                return false;
            if ((sz.VallalatTipus == Allando.VallalkozasTipusa.Egyeni2 || sz.VallalatTipus == Allando.VallalkozasTipusa.Ostermelo3)
                && sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1)
                return false;
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3
                && sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3 && sz.SZJAAlap == 0)
                return false;
            return true;
        }

        /// <summary>
        /// A kulcs összege a megadott hónapban (0: a bevallás hónapja). Ismeretlen kulcsra, vagy ha a
        /// Szamol még nem futott: null.
        /// </summary>
        public decimal? AdatLekerdez(string kulcs, int honap = 0)
        {
            if (szamfejtesek == null) return null;
            if (honap == 0) honap = this.honap;
            return Ertek(kulcs, szamfejtesek.Where(sz => sz.IDOSZAK == honap).ToList());
        }

        private static decimal? Ertek(string kulcs, List<SZAMFEJT> lista)
        {
            Func<SZAMFEJT, decimal> forras;
            if (Forrasok.TryGetValue(kulcs, out forras))
                return lista.Sum(sz => forras(sz).Kerekit());

            string[] reszek;
            if (Osszegek.TryGetValue(kulcs, out reszek))
                return reszek.Sum(r => Ertek(r, lista) ?? 0);

            Func<SZAMFEJT, bool> feltetel;
            if (Letszamok.TryGetValue(kulcs, out feltetel))
                return lista.Where(feltetel).Select(sz => sz.JOGVISZONY.SZEMELY).Distinct().Count();

            string forintKulcs;
            if (!Ezresek.TryGetValue(kulcs, out forintKulcs))
            {
                if (!kulcs.StartsWith("k_")) return null;
                forintKulcs = "g_" + kulcs.Substring(2);
            }
            decimal? forint = Ertek(forintKulcs, lista);
            if (forint == null) return null;
            return Math.Round(forint.Value / 1000, MidpointRounding.AwayFromZero) * 1000;
        }

        /// <summary>Az adatbázisban nem nyilvántartott tétel.</summary>
        private static decimal NincsAdat(SZAMFEJT sz)
        {
            return 0;
        }

        private static IEnumerable<SZEJUT> NemPenzbeliJuttatasok(SZAMFEJT sz)
        {
            return sz.SZEJUT.Where(e => e.SzamitasiMod == Allando.EgyebjutSzamitasiMod.NemPenzbeli3);
        }

        /// <summary>Egyes meghatározott juttatások kifizetőt terhelő SZJA-ja: az adóalap 118%-ának 15%-a.</summary>
        private static decimal EgyesMeghatarozottJuttatasSzja(SZAMFEJT sz)
        {
            return NemPenzbeliJuttatasok(sz).Sum(e => (e.KeziAdoAlap ?? e.AdoAlap ?? 0) * 118 / 100 * 15 / 100);
        }

        /// <summary>Béren kívüli juttatások kifizetőt terhelő SZJA-ja: az összeg 15%-a.</summary>
        private static decimal BerenKivuliJuttatasSzja(SZAMFEJT sz)
        {
            return NemPenzbeliJuttatasok(sz).Sum(e => (e.KeziBerenKivuliOsszeg ?? e.BerenKivuliOsszeg) * 15 / 100);
        }

        /// <summary>
        /// A nem pénzbeli juttatások kifizetőt terhelő szociális hozzájárulási adója. KIVA szerint adózó
        /// vállalatnál nincs; a Korona-mentességgel és SZÉP-kártya kedvezménnyel mentesített rész kimarad.
        /// </summary>
        private static decimal NemPenzbeliJuttatasSzocho(SZAMFEJT sz)
        {
            if (sz.VallalatAdofizetesModja.ToString() == Allando.AdofizetesModja.KIVA5) return 0;
            if ((sz.KoronaSzochjMunkaltatoBerenKivuliOsszeg ?? 0) != 0 || (sz.KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg ?? 0) != 0) return 0;
            decimal osszeg = 0;
            foreach (SZEJUT e in NemPenzbeliJuttatasok(sz))
            {
                if (!(sz.KoronaSZEPkartyaKedv == true && e.TermeszetbeniTipus == Allando.TermeszetbeniTipus.SZEPKartya2))
                    osszeg += (e.KeziBerenKivuliOsszeg ?? e.BerenKivuliOsszeg) * Allando.SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(sz.IDOSZAK) / 100;
                osszeg += (e.KeziAdoAlap ?? e.AdoAlap ?? 0) * 118 / 100 * Allando.SzochjMunkaltatoNEMBerenKivuliAdokulcsSzazalek(sz.IDOSZAK) / 100;
            }
            return osszeg;
        }

        /// <summary>A külön adózó jövedelmek (165, 167, 168, 173. sor) SZJA-ja, ahogy a 08M 07 lap jelenti.</summary>
        private static decimal KulonAdozoJovedelmekSzja(SZAMFEJT sz)
        {
            string[] sorok = { "165", "167", "168", "173" };
            if (!sz.SZEJUT.Any(e => sorok.Contains(e.AdatlapSor))) return 0;
            return (sz.NemOsszevonandoSZJA_ + sz.SZJALenemvonhatoOsszeg).Kerekit();
        }

        /// <summary>A szociális hozzájárulási adó részei tételenként kerekítve, ahogy a 08M 07 lap jelenti.</summary>
        private static decimal SzochoOsszeg(SZAMFEJT sz)
        {
            return sz.SzocHoOsszeg.Kerekit() + sz.SzochjMunkaltatoOsszevonandoOsszeg.Kerekit()
                + sz.SzochjMunkaltatoSzakmunkasTanuloOsszeg.Kerekit() + sz.SzochjMaganszemelyOsszeg.Kerekit();
        }

        /// <summary>
        /// A szakképzési hozzájárulás alapja: a szociális hozzájárulási adó alapja; nincs, ahol a számfejtés
        /// (SzamfejtesAlkalmazott.SzakkepzesiHozzajarulas) nullára állítja.
        /// </summary>
        private static decimal SzakkepzesiAlap(SZAMFEJT sz)
        {
            if (sz.NincsSzochoEsEgyeniJarulek == true || Szamfejtes.NyugdijasAlkalmazottF(sz)
                || sz.FejlesztoFoglalkoztatas == true || sz.NyugdijasSzovetkezetTag == true)
                return 0;
            return sz.SzocHoAdoAlap;
        }

        /// <summary>A fizetendő szakképzési hozzájárulás: az alap 1,5%-a, csökkentve a kedvezményes alap 1,5%-ával.</summary>
        private static decimal SzakkepzesiHozzajarulas(SZAMFEJT sz)
        {
            decimal alap = SzakkepzesiAlap(sz);
            if (alap == 0) return 0;
            return ((alap * SzakkepzesiHozzajarulasSzazalek / 100).Kerekit()
                - sz.SzakkepzesiJarulekKedvAlap * SzakkepzesiHozzajarulasSzazalek / 100).Kerekit();
        }
    }
}
