/*
 * Fills sheet "07" for one payroll record `sz`, adding rounded amounts to the person's element
 * dictionary `szem` and one apprentice tax amount to the company dictionary `ceges`. Some records
 * are turned away at the start. The rest get the sheet header, social contribution tax amounts,
 * and separately taxed income grouped by sheet row code from `SZEJUT`. Farm producer data,
 * EU-related bases and tax-exempt foreign work amounts follow. Most fields use `+=`, so calls for
 * several records of one person add up. `MgOstermelokAtvetele`, `AtvettMgOstermelok` and
 * `AtvettMgAdoazonositok` are shared across calls: a taken-over farm entry is used once and its
 * tax number remembered, so the order in which records arrive matters.
 */
namespace Ber
{
    using ClassExtensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        private void Lap08M_07(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            // Type 6 simplified employment only gets this sheet when farm producer data is being
            // taken over and this tax number is in the taken-over list, or an earlier record of
            // the person has already taken its entry.
            if(sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
            {
                if(!MgOstermelokAtvetele || (AtvettMgOstermelok.Where(o=>o.Adoazonosito == sz.Adoazonosito).Count() == 0 && !AtvettMgAdoazonositok.Contains(sz.Adoazonosito)))
                {
                    return;
                }
            }
            // The whole sheet is skipped when the company's `TBj56ATipus` is `Munkavallalokent2`,
            // before any field or header is touched.
            if (vallalat.TBj56ATipus == Allando.Tbj56A.Munkavallalokent2) return;

            // The sequence number is set on `szem` before it is handed to `MLapFejlec` together
            // with the sheet code "07".
            szem.JogviszonySorszam = 1;
            MLapFejlec("07", sz, szem);

            // The private-person charged base and amount are always added here, and again inside
            // the combined totals below when no allowance was used.
            szem["maganszamely_terhelo_szocho_alap"].ValueD_Ures += sz.SzochjMaganszemelyAlap.Kerekit();
            szem["maganszamely_terhelo_szocho_osszeg"].ValueD_Ures += sz.SzochjMaganszemelyOsszeg.Kerekit();

            // When no allowance was used, the base and amount are each the sum of four terms, each
            // rounded on its own. The result can therefore differ by a unit or so from rounding
            // the raw sum.
            if (!Szamfejtes.VaneIgenybevettSzochoKedv(sz))
            {
                szem["szocho_adoalap"].ValueD_Ures += sz.SzocHoAdoAlap.Kerekit() + sz.SzochjMunkaltatoOsszevonandoAlap.Kerekit() + sz.SzochjMunkaltatoSzakmunkasTanuloAlap.Kerekit() + sz.SzochjMaganszemelyAlap.Kerekit();
                szem["szocho_osszeg"].ValueD_Ures += sz.SzocHoOsszeg.Kerekit() + sz.SzochjMunkaltatoOsszevonandoOsszeg.Kerekit() + sz.SzochjMunkaltatoSzakmunkasTanuloOsszeg.Kerekit() + sz.SzochjMaganszemelyOsszeg.Kerekit();
                if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3)
                {
                    // Only apprentices whose contribution is paid from the first or second
                    // semester take part, and only when the company's tax payment mode is not
                    // `KIVA5`. In that case the main `SzocHoOsszeg` goes both to the person's
                    // apprentice field and to the company-wide total.
                    if (sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.ElsoFelevtol1 || sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.MasodikFelevtol2)
                    {
                        if (vallalat.AdofizetesModja.ToString() != Allando.AdofizetesModja.KIVA5)
                        {
                            szem["szocho_tanuloszer_osszeg"].ValueD += sz.SzocHoOsszeg.Kerekit();
                            ceges["tanulok_szocho_ado"].ValueD += sz.SzocHoOsszeg.Kerekit();
                        }
                    }
                }
            }

            #region Egyéb jövedelem - nem adóbevallás
            // Items are grouped by sheet row code; within each item a non-null manual value
            // replaces the computed one. For example, two "167" items with `OSSZEG`
            // 1000/`KeziOsszeg` 800 and `OSSZEG` 500/no manual value give `Osszeg` 1300. Groups
            // with an empty or null code are dropped.
            var egyebek = sz.SZEJUT.GroupBy(g => new { g.AdatlapSor }, (key, group) => new
            {
                AdatlapSor = key.AdatlapSor,
                Osszeg = group.Sum(g => (g.KeziOsszeg ?? g.OSSZEG)),
                Adoalap = group.Sum(g => (g.KeziAdoAlap ?? g.AdoAlap)),
                SzJA = group.Sum(g => g.SZJAMerteke ?? 0),
            }).Where(g => g.AdatlapSor != "" && g.AdatlapSor != null).ToList();

            #region Osztalék
            decimal osztalekBruttoOsszeg = egyebek.Where(e => e.AdatlapSor == "167").Sum(e => e.Osszeg).Kerekit();
            szem["osztalek_brutto_osszeg"].ValueD_Ures += osztalekBruttoOsszeg;
            // The field total may already hold amounts from earlier calls, so the inner check also
            // requires this record to have its own "167" rows before its tax figures are added.
            if (szem["osztalek_brutto_osszeg"].ValueD != 0)
            {
                if (egyebek.Where(e => e.AdatlapSor == "167").Count() != 0)
                {
                    // The tax figures are record-level sums, not per row. If a record has rows in
                    // several of these categories, the same `NemOsszevonandoSZJA_` amounts are
                    // added to each category's fields.
                    szem["osztalek_SZJA"].ValueD += (sz.NemOsszevonandoSZJA_ + sz.SZJALenemvonhatoOsszeg).Kerekit();
                    // The other dividend advance tax is subtracted only when no non-deductible
                    // code is set. For example, `NemOsszevonandoSZJA_` 15000 and
                    // `EgyebOsztalekElolegAdoja` 3000 with an empty code give 12000 withheld; with
                    // a code set, 15000.
                    decimal egyebNT = string.IsNullOrEmpty(sz.SZJALenemvonhatoKod) ? sz.EgyebOsztalekElolegAdoja.Kerekit() : 0;
                    szem["osztalek_elolegkent_levont_SZJA"].ValueD += sz.NemOsszevonandoSZJA_.Kerekit() - egyebNT;
                    // Current-year advance fields are written only when either value is non-zero;
                    // a null value counts as 0.
                    if (sz.EgyebOsztalekElolegAdojaTargyevi != 0 || sz.EgyebOsztalekElolegAlapjaTargyevi != 0)
                    {
                        szem["osztalekeloleg_osszege_targyevi"].ValueD_Ures += sz.EgyebOsztalekElolegAlapjaTargyevi ?? 0;
                        szem["osztalekeloleg_levont_adoja_targyevi"].ValueD_Ures += sz.EgyebOsztalekElolegAdojaTargyevi ?? 0;
                    }
                }
            }
            #endregion

            #region Privatizációs jövedelem
            // Privatization income is sheet row "168", and the only categories with a separate tax
            // base field are this one and exchange gains.
            szem["privatizacio_brutto_osszeg"].ValueD_Ures += egyebek.Where(e => e.AdatlapSor == "168").Sum(e => e.Osszeg).Kerekit();
            if (szem["privatizacio_brutto_osszeg"].ValueD != 0)
            {
                if (egyebek.Where(e => e.AdatlapSor == "168").Count() != 0)
                {
                    szem["privatizacio_ado_alapja"].ValueD += egyebek.Where(e => e.AdatlapSor == "168").Sum(e => e.Adoalap).Kerekit();
                    szem["privatizacio_ado"].ValueD += (sz.NemOsszevonandoSZJA_ + sz.SZJALenemvonhatoOsszeg).Kerekit();
                    szem["privatizacio_levont_ado"].ValueD += sz.NemOsszevonandoSZJA_.Kerekit();
                }
            }
            #endregion

            #region Vállalkozásból kivont jövedelem
            // Income withdrawn from the enterprise uses row "173" and has no tax base field, only
            // tax and withheld tax.
            szem["vallakozasbol_kivont_brutto_osszeg"].ValueD_Ures += egyebek.Where(e => e.AdatlapSor == "173").Sum(e => e.Osszeg).Kerekit();
            if (szem["vallakozasbol_kivont_brutto_osszeg"].ValueD != 0)
            {
                if (egyebek.Where(e => e.AdatlapSor == "173").Count() != 0)
                {
                    szem["vallakozasbol_kivont_ado"].ValueD += (sz.NemOsszevonandoSZJA_ + sz.SZJALenemvonhatoOsszeg).Kerekit();
                    szem["vallakozasbol_kivont_levont_ado"].ValueD += sz.NemOsszevonandoSZJA_.Kerekit();
                }
            }
            #endregion

            #region Árfolyamnyereség
            // Exchange gains use row "165" and follow the same pattern as privatization.
            szem["arfolyam_nyer_brutto_osszeg"].ValueD_Ures += egyebek.Where(e => e.AdatlapSor == "165").Sum(e => e.Osszeg).Kerekit();
            if (szem["arfolyam_nyer_brutto_osszeg"].ValueD != 0)
            {
                if (egyebek.Where(e => e.AdatlapSor == "165").Count() != 0)
                {
                    szem["arfolyam_nyer_ado_alapja"].ValueD += egyebek.Where(e => e.AdatlapSor == "165").Sum(e => e.Adoalap).Kerekit();
                    szem["arfolyam_nyer_ado"].ValueD += (sz.NemOsszevonandoSZJA_ + sz.SZJALenemvonhatoOsszeg).Kerekit();
                    szem["arfolyam_nyer__levont_ado"].ValueD += sz.NemOsszevonandoSZJA_.Kerekit();
                }
            }
            #endregion

            // Kulon adozo osszegek
            szem["kulon_adozo_osszeg_osszesen"].ValueD_Ures = szem["osztalek_brutto_osszeg"].ValueD + szem["privatizacio_brutto_osszeg"].ValueD + szem["vallakozasbol_kivont_brutto_osszeg"].ValueD + szem["arfolyam_nyer_brutto_osszeg"].ValueD;
            // The totals are assigned, not added, from the accumulated category fields. Each call
            // therefore recomputes them for everything written so far for the person.
            if (szem["kulon_adozo_osszeg_osszesen"].ValueD != 0)
            {
                szem["kulon_adozo_ado_osszesen"].ValueD = szem["osztalek_SZJA"].ValueD + szem["privatizacio_ado"].ValueD +
                        szem["vallakozasbol_kivont_ado"].ValueD + szem["arfolyam_nyer_ado"].ValueD;
                if (szem["privatizacio_brutto_osszeg"].ValueD != 0 || szem["arfolyam_nyer_brutto_osszeg"].ValueD != 0)
                {
                    // The base total is written only when a category that has a base field is
                    // present.
                    szem["kulon_adozo_alap_osszesen"].ValueD = szem["privatizacio_ado_alapja"].ValueD + szem["arfolyam_nyer_ado_alapja"].ValueD;
                }
                szem["kulon_adozo_levont_osszeg_osszesen"].ValueD = szem["osztalek_elolegkent_levont_SZJA"].ValueD + szem["privatizacio_levont_ado"].ValueD +
                    szem["vallakozasbol_kivont_levont_ado"].ValueD + szem["arfolyam_nyer__levont_ado"].ValueD;
            }
            // Ostermeloi tevekenyseg
            szem["ostermeloi_tev_kif_osszeg"].ValueD_Ures += sz.SZEJUT.Where(ej => ej.N08Sor == Allando.Egyebjut08Sor.Sor_401).Sum(ej => ej.KeziOsszeg ?? ej.OSSZEG) ?? 0;
            // Any non-zero farm activity amount, including one from an earlier record, marks
            // reason slot 1 with "1".
            if (szem["ostermeloi_tev_kif_osszeg"].ValueD != 0)
            {
                szem["ostermelo_adoeloleg_levon_elmarad_ok1"].Value = "1";
            }
            else if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5 && sz.SZJALenemvonhatoKod.NotNullOrEmpty())
            {
                // Otherwise, for type 5 records with a non-deductible code, the code goes into the
                // first of seven reason slots not yet filled. If all seven are filled, nothing is
                // written.
                for(int i=1; i<=7; i++)
                {if(!szem["ostermelo_adoeloleg_levon_elmarad_ok" + i].KiVanToltve)
                    {
                        szem["ostermelo_adoeloleg_levon_elmarad_ok" + i].Value = sz.SZJALenemvonhatoKod;
                        break;
                    }
                }
            }
            //== 800-as ablak MgOstermelokAtvetele ==============================================
            if(MgOstermelokAtvetele)
            {
                // A type 6 record that reaches this point finds an entry unless an earlier record
                // of the person has already taken it.
                var atvettMgTalalatok = AtvettMgOstermelok.Where(o=>o.Adoazonosito== sz.Adoazonosito);
                // Only the first matching entry is used. Its amount is added to the farm activity
                // total, so slot 1 can be marked here as well.
                if(atvettMgTalalatok.Count()>0)
                {
                    var atvettMg = atvettMgTalalatok.First();
                    szem["mg_adoszama"].Value = atvettMg.Adoszam;
                    szem["ostermelo_igszam"].Value = atvettMg.OstermeloIgazolvanySzam;
                    szem["csaladi_gazd_nyszam"].Value = atvettMg.CsaladiGazdNyilvSzama;
                    szem["ostermeloi_tev_kif_osszeg"].ValueD_Ures += atvettMg.Osszeg;
                    if (szem["ostermeloi_tev_kif_osszeg"].ValueD != 0)
                    {
                        szem["ostermelo_adoeloleg_levon_elmarad_ok1"].Value = "1";
                    }
                    // The entry is removed and the tax number recorded. A later record of the same
                    // person then finds no entry here but still passes the type 6 check at the top
                    // through `AtvettMgAdoazonositok`.
                    AtvettMgOstermelok.Remove(atvettMgTalalatok.First());
                    AtvettMgAdoazonositok.Add(sz.Adoazonosito);
                }
            }
            //== 800-as ablak MgOstermelokAtvetele ==============================================

            szem["osztalekeloleg_osszege"].ValueD_Ures += sz.NemOsszevonandoOsztalekElolegOsszeg.Kerekit();
            // The non-aggregated dividend advance and its tax are added for every record that
            // reaches this point, independent of the row "167" check above.
            szem["osztalekeloleg_levont_adoja"].ValueD_Ures += sz.NemOsszevonandoOsztalekElolegSZJA.Kerekit();

            //== EU ablak =======================================================================

            var egyebekEU = sz.SZEJUT.GroupBy(g => new { g.N08Sor }, (key, group) => new
            {
                N08Sor = key.N08Sor,
                Osszeg = group.Sum(g => (g.KeziOsszeg ?? g.OSSZEG)),
                AdoAlap = group.Sum(g => (g.KeziAdoAlap ?? g.AdoAlap)),
            }).Where(g => g.N08Sor != "" && g.N08Sor != null).ToList();

            //== 870-es ablak ===================================================================
            szem["EU_szemely_tiszteletdij"].ValueD_Ures += egyebekEU.Where(e => e.N08Sor == Allando.Egyebjut08Sor.Sor_404).Sum(e => e.AdoAlap) ?? 0;
            //== 870-es ablak ===================================================================
            szem["EU_szemely_ingatlan"].ValueD_Ures     += egyebekEU.Where(e => e.N08Sor == Allando.Egyebjut08Sor.Sor_406).Sum(e => e.AdoAlap) ?? 0;
            //== 870-es ablak ===================================================================
            szem["EU_mastagallam_jovedelem"].ValueD_Ures += egyebekEU.Where(e => e.N08Sor == Allando.Egyebjut08Sor.Sor_403).Sum(e => e.AdoAlap) ?? 0;

            //== EU ablak =======================================================================
            #endregion

            //== 900-as ablak KulfoldonDolgozikAdomentesOsszeg ==================================
            if (sz.KulfoldonDolgozik)
            {
                // The foreign work exempt amount counts only when the record is flagged as working
                // abroad and the amount is set.
                if (sz.KulfoldonDolgozikAdomentesOsszeg != null)
                {
                    szem["kulf_dolgozik_adomentes_osszeg"].ValueD += sz.KulfoldonDolgozikAdomentesOsszeg.Kerekit();
                }

            }
            // Row "57" items are added to the same exempt field whether or not the record is
            // flagged as working abroad, using the manual value where present.
            decimal? Korlatosadomentes = sz.SZEJUT.Where(e => e.AdatlapSor == "57").Sum(e => e.KeziOsszeg ?? e.OSSZEG);
            if (Korlatosadomentes != null)
            {
                if (Korlatosadomentes != 0)
                {
                    szem["kulf_dolgozik_adomentes_osszeg"].ValueD += Korlatosadomentes.Kerekit();
                }

            }
            //== 900-as ablak KulfoldonDolgozikAdomentesOsszeg ==================================
        }
    }
}
