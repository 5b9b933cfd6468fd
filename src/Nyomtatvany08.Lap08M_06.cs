/*
 * Builds the "06" sheet of the per-person form in szem for one SZAMFEJT record. It first decides
 * whether the sheet is needed at all. It then collects the dependants that qualify for the sheet
 * and, when any allowance amount is present, writes the allowance totals. Next it lists the
 * qualifying dependants in SZULIDO order, four per page, re-running MLapFejlec for each page.
 * Fields that report KiVanToltve are never overwritten. Missing or out-of-year change dates are
 * reported by adding messages to hibaLista rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Data;
using System.Windows.Forms;
using ClassExtensions;

namespace Ber
{
    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// Returns without touching szem when FOGJEL is EgyszerusitettFoglalkoztatas6 or when the
        /// company's TBj56ATipus is Munkavallalokent2.
        /// </summary>
        private void Lap08M_06(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
                return;
            if (vallalat.TBj56ATipus == Allando.Tbj56A.Munkavallalokent2)
                return;

            SZEMELY szemely = sz.JOGVISZONY.SZEMELY;
            // ToList makes a new list, so the placeholder entries added below never reach
            // szemely.ELTARTOTT.
            List<ELTARTOTT> lista = szemely.ELTARTOTT.ToList();
            // Overlap test with open ends: a null Kezdet counts as MinValue and a null Veg as
            // MaxValue. For example, a null Magzat1Kezdet with a Magzat1Veg before
            // SzamfejtesKezdet adds nothing.
            if (sz.JOGVISZONY.Magzat1Szam > 0 &&
                        (sz.JOGVISZONY.Magzat1Kezdet ?? DateTime.MinValue) <= sz.SzamfejtesVeg &&
                        (sz.JOGVISZONY.Magzat1Veg ?? DateTime.MaxValue) >= sz.SzamfejtesKezdet)
            {
                // Adds Magzat1Szam bare ELTARTOTT entries whose only set value is the Magzat7
                // jogcim. A count of 2 adds two entries.
                for (int i = 0; i < sz.JOGVISZONY.Magzat1Szam; i++)
                {
                    ELTARTOTT uj = new ELTARTOTT();
                    uj.JogosultsagJogcim = Allando.EltartottJogJogcim.Magzat7;
                    lista.Add(uj);
                }
            }
            // The second count is checked on its own and can add entries on top of the first.
            if (sz.JOGVISZONY.Magzat2Szam > 0 &&
                    (sz.JOGVISZONY.Magzat2Kezdet ?? DateTime.MinValue) <= sz.SzamfejtesVeg &&
                    (sz.JOGVISZONY.Magzat2Veg ?? DateTime.MaxValue) >= sz.SzamfejtesKezdet)
            {
                for (int i = 0; i < sz.JOGVISZONY.Magzat2Szam; i++)
                {
                    ELTARTOTT uj = new ELTARTOTT();
                    uj.JogosultsagJogcim = Allando.EltartottJogJogcim.Magzat7;
                    lista.Add(uj);
                }
            }
            // A positive sum means some family allowance was applied in this record. Several later
            // branches test it against zero.
            decimal kedvOsszeg = sz.EltartottKedvezmenyErteke + sz.CsaladiKedvNyugdijjarOsszeg
                                                    + sz.CsaladiKedvPenzbenijarOsszeg
                                                    + sz.CsaladiKedvTermbenijarOsszeg
                                                    + sz.CsaladiKedvTbJarulekOsszeg;
            var szamit = new List<ELTARTOTT>();
            foreach (var el in lista)
            {
                string eltKod = el.ELTKODHonap(Honap, sz.JOGAZON);
                // Magzat7 placeholders are always treated as Kedvezmenyezett1, whatever
                // ELTKODHonap returns for them.
                if (el.JogosultsagJogcim == Allando.EltartottJogJogcim.Magzat7)
                    eltKod = Allando.EltartottTipus.Kedvezmenyezett1;
                // Because && binds tighter than ||, the second clause reads as "code differs from
                // the previous month and Honap is not 1". In January, a NemSzamit0 dependant with
                // no allowance amount can only enter through the Anyak4 branch.
                if ((eltKod != Allando.EltartottTipus.NemSzamit0 && kedvOsszeg > 0)
                        || el.ELTKODHonap(Honap - 1, sz.JOGAZON) != eltKod && Honap != 1)
                    szamit.Add(el);
                else if (sz.Anya4GyermekSZJAKedvOsszegSum > 0 && el.Anyak4Kedvezmenybe == true && el.JogosultsagJogcim != Allando.EltartottJogJogcim.Magzat7)
                    szamit.Add(el);
            }
            // No allowance value, no listed dependant and no Anya4 sum means the sheet is skipped
            // entirely.
            if (sz.EltartottKedvezmenyErteke == 0 && szamit.Count == 0 && sz.Anya4GyermekSZJAKedvOsszegSum == 0)
                return;

            // Page 1's header is written here so the totals below land on page 1. The paging loop
            // writes it again.
            MLapFejlec("06", sz, szem);
            szem.JogviszonySorszam = 1;
            szem["oldalszam_06"].ValueD = 1;
            if (kedvOsszeg != 0)
            {
                szem["csaladi_kedvezemny_megosztas"].Value = sz.JOGVISZONY.CsaladiKedvErvenyesitesModja;
                if (!szem["csaladi_kedvezmeny"].KiVanToltve)
                    szem["csaladi_kedvezmeny"].ValueD = 0;
                if (!szem["csaladi_kedvezmeny_keret"].KiVanToltve)
                {
                    decimal csaladiKedvKeret = 0;
                    // The maximum comes back through the out parameter and is added to the field's
                    // current value.
                    Szamfejtes.CsaladiKedvezmenyMaximuma(out csaladiKedvKeret, sz);
                    szem["csaladi_kedvezmeny_keret"].ValueD += csaladiKedvKeret;
                }
                // Example: with 300000 in osszevont_adoalap_osszes and zero for each deduction,
                // the base is 300000. Only the first three terms are rounded with Kerekit.
                if (!szem["adoeloleg_alapja"].KiVanToltve)
                    szem["adoeloleg_alapja"].ValueD = szem["osszevont_adoalap_osszes"].ValueD.Kerekit()
                                    - szem["Anyak4_kedvezmeny"].ValueD.Kerekit() - szem["csaladi_kedvezmeny"].ValueD.Kerekit()
                                    - szem["elsohazas_kedvezmeny"].ValueD;
                if (!szem["levont_adoeloleg"].KiVanToltve)
                    szem["levont_adoeloleg"].ValueD = 0;
                if (!szem["tenyleges_levont_adoeloleg"].KiVanToltve)
                    szem["tenyleges_levont_adoeloleg"].ValueD = 0;
                // The mode is compared by its string form. The spouse's data is written only for
                // modes other than Nincs1 and OsszegSajatJogv4.
                if (sz.EltartottKedvMegosztasMod.ToString() != Allando.EltartottMegosztasMod.Nincs1
                            && sz.EltartottKedvMegosztasMod.ToString() != Allando.EltartottMegosztasMod.OsszegSajatJogv4)
                {
                    szem["csaladik_hazast_adoazon"].Value = szemely.HazasTAdoazonosito;
                    szem["csaladik_hazast_nev"].Value = (szemely.HazasTVezeteknev + " " + szemely.HazasTUtonev).Trim();
                }
            }
            // The withholding fields are also zeroed when only the Anya4 amount is present and
            // kedvOsszeg was zero.
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                if (!szem["levont_adoeloleg"].KiVanToltve)
                    szem["levont_adoeloleg"].ValueD = 0;
                if (!szem["tenyleges_levont_adoeloleg"].KiVanToltve)
                    szem["tenyleges_levont_adoeloleg"].ValueD = 0;
            }

            bool VanKedvezmenyezett = false;
            // One enumerator is shared by every page, so each dependant in szamit is printed
            // exactly once.
            var enum06 = szamit.OrderBy(el => el.SZULIDO).GetEnumerator();
            // The page count rounds up: 4 dependants give 1 page, 5 give 2, and 0 give none.
            for (int oldalSorszam = 1; oldalSorszam <= (szamit.Count + 3) / 4; oldalSorszam++)
            {
                szem.JogviszonySorszam = oldalSorszam;
                MLapFejlec("06", sz, szem);
                szem["oldalszam_06"].ValueD = oldalSorszam;
                // The slot number 1 to 4 becomes the prefix of the field names on the page.
                for (int elts = 1; elts <= 4; elts++)
                {
                    // When the list runs out, the remaining slots on the last page are left as
                    // they were.
                    if (!enum06.MoveNext())
                        break;
                    var el = enum06.Current;
                    string eltKod = el.ELTKODHonap(Honap, sz.JOGAZON);
                    if (el.JogosultsagJogcim == Allando.EltartottJogJogcim.Magzat7)
                    {
                        eltKod = Allando.EltartottTipus.Kedvezmenyezett1;
                        szem[elts + "_kedvezmeny_tipus"].Value = Allando.GyermekKedvezmenyTipusa.Csaladi_1;
                    }
                    else
                    {
                        // Csaladi_1 is the default. For an Anyak4 dependant it becomes Anyak4_2
                        // when there is no family allowance amount or the code is NemSzamit0, and
                        // Mindketto_3 otherwise.
                        ListBoxDataSource ttip = Allando.GyermekKedvezmenyTipusa.Csaladi_1;
                        if (el.Anyak4Kedvezmenybe == true && sz.VanAnyak4gyermekKedv)
                        {
                            if (kedvOsszeg == 0 || eltKod == Allando.EltartottTipus.NemSzamit0)
                                ttip = Allando.GyermekKedvezmenyTipusa.Anyak4_2;
                            else
                                ttip = Allando.GyermekKedvezmenyTipusa.Mindketto_3;
                        }
                        szem[elts + "_kedvezmeny_tipus"].Value = ttip;
                    }
                    szem[elts + "_csaladik_gyer_adoazon"].Value = el.ADOAZON;
                    szem[elts + "_csaladik_gyer_nev"].Value = Segedeszkoz.TeljesNevEltartott(el, Segedeszkoz.NevTipus.Mostani);
                    // Anyak4_2 rows carry no code. A jogcim is written only for codes other than
                    // NemSzamit0 and Eltartott2, and an empty jogcim falls back to GyermekUtan4.
                    if (szem[elts + "_kedvezmeny_tipus"].Value != Allando.GyermekKedvezmenyTipusa.Anyak4_2)
                    {
                        szem[elts + "_csaladik_gyer_eltkod"].Value = eltKod;
                        if (eltKod != Allando.EltartottTipus.NemSzamit0 && eltKod != Allando.EltartottTipus.Eltartott2)
                            szem[elts + "_csaladik_gyer_jogcim"].Value = el.JogosultsagJogcim.NullOrEmpty() ?
                                            Allando.EltartottJogJogcim.GyermekUtan4 : el.JogosultsagJogcim;
                    }
                    // Birth place and date appear only on Anyak4_2 rows and are blanked on every
                    // other row.
                    if (szem[elts + "_kedvezmeny_tipus"].Value == Allando.GyermekKedvezmenyTipusa.Anyak4_2)
                    {
                        szem[elts + "_csaladik_gyer_szulhely"].Value = el.SZULHELY;
                        szem[elts + "_csaladik_gyer_szulido"].Value = datumforma(el.SZULIDO, false);
                    }
                    else
                    {
                        szem[elts + "_csaladik_gyer_szulhely"].Value = "";
                        szem[elts + "_csaladik_gyer_szulido"].Value = "";
                    }
                    if (szem[elts + "_kedvezmeny_tipus"].Value != Allando.GyermekKedvezmenyTipusa.Anyak4_2)
                    {
                        // A declaration dated in this payroll year and in the month matching
                        // IDOSZAK supplies the change date directly.
                        if (sz.JOGVISZONY.EltartottKedvNyilatBekovDatum != null &&
                            sz.JOGVISZONY.EltartottKedvNyilatDatum != null &&
                            sz.JOGVISZONY.EltartottKedvNyilatDatum.Value.Year == Globalis.SzamfejtesiEvInt &&
                            sz.JOGVISZONY.EltartottKedvNyilatDatum.Value.Month == sz.IDOSZAK)
                        {
                            szem[elts + "_csaladik_gyer_valtozas_datum"].Value = datumforma(sz.JOGVISZONY.EltartottKedvNyilatBekovDatum, false);
                        }
                        else if (Honap != 1 || eltKod == Allando.EltartottTipus.NemSzamit0)
                        {
                            // egyet kivonunk, mert az elozo honapra keres
                            string egyielozohonap = el.ELTKODHonap(Honap - 1, sz.JOGAZON);
                            // Otherwise a change date is required when the code differs from last
                            // month (Magzat7 excluded) or is NemSzamit0. If the date is missing or
                            // falls outside the payroll year, a message goes to hibaLista and the
                            // field stays empty.
                            if ((eltKod != egyielozohonap && el.JogosultsagJogcim != Allando.EltartottJogJogcim.Magzat7) ||
                                    eltKod == Allando.EltartottTipus.NemSzamit0)
                            {
                                if (sz.JOGVISZONY.EltartottKedvNyilatBekovDatum == null)
                                    hibaLista.Add(Segedeszkoz.TeljesNev(sz)
                                            + ":ha az eltartotti minőség változik, akkor a változás bekövetkezésének időpontja kötelezően kitöltendő!");
                                else if (sz.JOGVISZONY.EltartottKedvNyilatBekovDatum.Value.Year != Globalis.SzamfejtesiEvInt)
                                    hibaLista.Add(Segedeszkoz.TeljesNev(sz)
                                            + ":ha az eltartotti minőség változik, akkor a változás bekövetkezésének időpontja a tárgyévbe kell essen!");
                                else
                                    szem[elts + "_csaladik_gyer_valtozas_datum"].Value = datumforma(sz.JOGVISZONY.EltartottKedvNyilatBekovDatum, false);
                            }
                        }
                        // Set by any row that is not Anyak4_2, even when no change date was
                        // written.
                        VanKedvezmenyezett = true;
                    }
                }
            }
            if (VanKedvezmenyezett)
            {
                // Fills the indexer-1 copies of the totals only when they are still empty. This
                // can happen when kedvOsszeg was zero and the block above was skipped.
                if (!szem["csaladi_kedvezemny_megosztas", 1].KiVanToltve)
                    szem["csaladi_kedvezemny_megosztas", 1].Value = sz.JOGVISZONY.CsaladiKedvErvenyesitesModja;
                if (!szem["csaladi_kedvezmeny", 1].KiVanToltve)
                    szem["csaladi_kedvezmeny", 1].ValueD = 0;
                if (!szem["csaladi_kedvezmeny_keret", 1].KiVanToltve)
                    szem["csaladi_kedvezmeny_keret", 1].ValueD = 0;
            }
        }
    }
}
