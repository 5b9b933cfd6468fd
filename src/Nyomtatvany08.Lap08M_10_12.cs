/*
 * Fills the personal M-sheet pages 10, 11 and 12 of form 08 from one payroll record (SZAMFEJT)
 * into the per-person element dictionary. Pages 10 and 11 split the period into working-time
 * slices from Segedeszkoz.OsszefuzMunkaido. Each slice gets its own relationship sequence number
 * and its own page, with amounts scaled through AranytSzamol by the slice's BerArany share. Page
 * 12 is only for simplified employment, which pages 10 and 11 skip. Those records fill numbered
 * slots, sixteen per page, and the page totals grow through the caller's ref counter. Every page
 * header comes from MLapFejlec, which reads the shared vallalat and aktualisSzemely fields, so
 * those must be set before any page is written.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ClassExtensions;
using System.ComponentModel.Design;

namespace Ber
{
    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        void Lap08M_10(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            // Simplified employment goes to page 12 instead, and a relationship whose last working
            // day falls before the period start produces no page.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) return;
            if (sz.UtolsoMunkanap != null && sz.UtolsoMunkanap < sz.SzamfejtesKezdet) return;

            // The incoming jogviszonySzama is replaced here: the first sequence number comes from
            // ElsoSzabadOldal for page "10" with 1 as its start argument, and each slice then
            // takes the next number.
            jogviszonySzama = ElsoSzabadOldal(szem, "10", 1);
            // Page 10 is written only when VanEKHOSzerintAdozoResz reports an EKHO-taxed part for
            // this record.
            if (SzamfejtesAlkalmazott.VanEKHOSzerintAdozoResz(sz))
            {
                var nyilvantartasokelemei = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, false); //munkaidő
                int i = 0;
                // The shared flag TobbMunkaidoHonapbanVagyNullasFelmIdo becomes true whenever the
                // period splits into two or more working-time slices, and false for a single
                // slice.
                TobbMunkaidoHonapbanVagyNullasFelmIdo = nyilvantartasokelemei.Count > 1;
                foreach (var nyilvElem in nyilvantartasokelemei) //ha több nyilvantartáshozis kell alapjontabbansem valtoik
                {
                    // Only the final slice is marked utolso; the flag goes both to BerArany and to
                    // every AranytSzamol call on that slice.
                    var utolso = (i == nyilvantartasokelemei.Count() - 1);
                    Lap08M_10_Ismetlodo(sz, szem, ceges, jogviszonySzama, nyilvElem.Kezdet, nyilvElem.Veg, Szamfejtes.BerArany(nyilvElem.Kezdet, nyilvElem.Veg, sz, utolso), utolso); //összefüzött szűrt idő ez kell!
                    jogviszonySzama++;
                    i++;
                }

            }
        }
        void Lap08M_10_Ismetlodo(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama,DateTime kezdet, DateTime veg, decimal arany, bool utolso)
        {

            // The dictionary's JogviszonySorszam is set before any field is written, so the writes
            // below are tied to this slice's sequence number.
            szem.JogviszonySorszam = jogviszonySzama;

            MLapFejlec("10", sz, szem);
            szem["biztositas_tol_fejlec10"].Value = datumforma(kezdet, false);
            szem["biztositas_ig_fejlec10"].Value = datumforma(veg, false);
            szem["nyugdijkod10"].Value = sz.AlkMinNyugdijKod ?? "0";
            szem["alk_minosege_azonosito10"].Value = AlkalmazasMinosegeKod(sz);
            szem["jogviszony_tol_rovid_fejlec10"].Value = JogviszonyTolRovidFejlec(sz);
            // "D3" zero-pads the sequence to three digits, for example 7 becomes "007".
            szem["jogviszony_sorszam10"].Value = jogviszonySzama.ToString("D3");

            // A missing EKHOFelsoHatara counts as 60000000 and gives code "1"; a value matching
            // none of the three listed limits leaves ekho_ertekhatar_10 unset.
            var evesertekhatar = sz.EKHOFelsoHatara ?? 60000000;
            if (evesertekhatar == 60000000)
                szem["ekho_ertekhatar_10"].Value = "1";
            else if (evesertekhatar == 250000000)
                szem["ekho_ertekhatar_10"].Value = "2";
            else if (evesertekhatar == 500000000)
                szem["ekho_ertekhatar_10"].Value = "3";

            // Each EKHO amount is the record's own value plus the matching values summed over its
            // SZEJUT entries, then scaled to this slice. This income figure is reused in every
            // contribution row below.
            var EKHOsJovedelemLapon = AranytSzamol(sz.EKHOsJovedelem + (sz.SZEJUT.Sum(s => (decimal?)s.EKHOsJovedelem) ?? 0), arany, utolso, jogviszonySzama);
            var EKHO_EGT_osszeg_lapon = AranytSzamol(sz.EKHOEGTOsszeg + (sz.SZEJUT.Sum(s => (decimal?)s.EKHOEGTOsszeg) ?? 0), arany, utolso, jogviszonySzama);
            // A contribution row is written only when its scaled amount is nonzero, and then the
            // same EKHO income goes into that row's income field.
            if (EKHO_EGT_osszeg_lapon != 0)
            {
                szem["EKHO_EGT_jovedelem"].ValueD = EKHOsJovedelemLapon;
                szem["EKHO_EGT_osszeg"].ValueD = EKHO_EGT_osszeg_lapon;
            }
            var EKHO_munkaado_osszeg_lapon = AranytSzamol(sz.EKHOMunkaadoOsszeg + (sz.SZEJUT.Sum(s => (decimal?)s.EKHOMunkaadoOsszeg) ?? 0), arany, utolso, jogviszonySzama);
            if (EKHO_munkaado_osszeg_lapon != 0)
            {
                szem["EKHO_munkaado_jovedelem"].ValueD = EKHOsJovedelemLapon;
                szem["EKHO_munkaado_osszeg"].ValueD = EKHO_munkaado_osszeg_lapon;
            }
            var EKHO_nyugdijas_osszeg_lapon = AranytSzamol(sz.EKHONyugdijasOssszeg + (sz.SZEJUT.Sum(s => (decimal?)s.EKHONyugdijasOssszeg) ?? 0), arany, utolso, jogviszonySzama);
            if(EKHO_nyugdijas_osszeg_lapon!=0)
            {
                szem["EKHO_nyugdijas_jovedelem"].ValueD = EKHOsJovedelemLapon;
                szem["EKHO_nyugdijas_osszeg"].ValueD = EKHO_nyugdijas_osszeg_lapon;
            }

            var EKHO_maganszemely_SZJA_osszeg_lapon = AranytSzamol(sz.EKHOSZJAMaganszemelyOszeg + (sz.SZEJUT.Sum(s => (decimal?)s.EKHOSZJAMaganszemelyOszeg) ?? 0), arany, utolso, jogviszonySzama);
            var EKHO_maganszemely_tbj_osszeg_lapon = AranytSzamol(sz.EKHOTbJarulekMaganszemelyOsszeg + (sz.SZEJUT.Sum(s => (decimal?)s.EKHOTbJarulekMaganszemelyOsszeg) ?? 0), arany, utolso, jogviszonySzama);

            // The private-person row shows the SZJA and the TB contribution parts together as one
            // sum, and each part separately as well. The row is written only if that sum is
            // nonzero.
            decimal EKHO_maganszemely_osszeg_lapon = EKHO_maganszemely_SZJA_osszeg_lapon
                + EKHO_maganszemely_tbj_osszeg_lapon;
            if (EKHO_maganszemely_osszeg_lapon != 0)
            {
                szem["EKHO_maganszemely_jovedelem"].ValueD = EKHOsJovedelemLapon;
                szem["EKHO_maganszemely_osszeg"].ValueD = EKHO_maganszemely_osszeg_lapon;
                szem["EKHO_maganszemely_SZJA_osszeg"].ValueD = EKHO_maganszemely_SZJA_osszeg_lapon;
                szem["EKHO_maganszemely_tbj_osszeg"].ValueD = EKHO_maganszemely_tbj_osszeg_lapon;
            }
            // An explicit empty string is written when the flag is false, so the field is always
            // assigned.
            szem["ekho_tv_3_jelolese"].Value = sz.EKHOsKozteherTeljesites ? "X" : "";

            // For a professional sportsman the EKHO income goes into the employer row even when
            // the employer amount was zero and that row was skipped above.
            if (sz.EKHOHivatasosSportolo == true)
            {
                szem["sportoló_jelölése_10"].Value = "X";

                if (EKHOsJovedelemLapon != 0)
                {
                    szem["EKHO_munkaado_jovedelem"].ValueD = EKHOsJovedelemLapon;
                }
            }
            

        }

        /// <summary>
        /// Same slicing as page 10, except that the starting number passes the caller's
        /// jogviszonySzama to ElsoSzabadOldal, and pensioner employees are skipped as well.
        /// </summary>
        void Lap08M_11(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) return;
            if (sz.UtolsoMunkanap != null && sz.UtolsoMunkanap < sz.SzamfejtesKezdet) return;
            if (Szamfejtes.NyugdijasAlkalmazottF(sz)) return;
            jogviszonySzama = ElsoSzabadOldal(szem, "11", jogviszonySzama); 
            List<Segedeszkoz.OsszefuzottHistory> nyilvantartasokelemei = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, false);
            int i = 0;
            TobbMunkaidoHonapbanVagyNullasFelmIdo = nyilvantartasokelemei.Count > 1;
            foreach (var nyilvElem in nyilvantartasokelemei) //ha több nyilvantartáshozis kell alapjontabbansem valtoik
            {
                var utolso = (i == nyilvantartasokelemei.Count()-1);
                Lap08M_11_Ismetlodo(sz, szem, jogviszonySzama,  nyilvElem.Kezdet, nyilvElem.Veg, Szamfejtes.BerArany( nyilvElem.Kezdet, nyilvElem.Veg, sz, utolso), utolso); //összefüzött szűrt idő ez kell!
                jogviszonySzama++;
                i++;
            }
        }
        void Lap08M_11_Ismetlodo(SZAMFEJT sz, NyomtatvanyElemDictionary szem, int jogviszonySzama, DateTime kezdet,DateTime veg, decimal arany,bool utolso)
        {
            {
                szem.JogviszonySorszam = jogviszonySzama;

                // The full-period SZOCHO base is read once and scaled separately at each use with
                // this slice's share.
                decimal szochoAdoAlap = sz.SzocHoAdoAlap;
                // Nothing is written on page 11, not even the header, unless
                // VaneIgenybevettSzochoKedv reports an allowance taken.
                if (Szamfejtes.VaneIgenybevettSzochoKedv(sz))
                {
                    MLapFejlec("11", sz, szem);
                    szem["biztositas_tol_fejlec11"].Value = datumforma(kezdet, false);
                    szem["biztositas_ig_fejlec11"].Value = datumforma(veg, false);
                    szem["nyugdijkod11"].Value = sz.AlkMinNyugdijKod ?? "0";
                    szem["alk_minosege_azonosito11"].Value = AlkalmazasMinosegeKod(sz);
                    szem["jogviszony_tol_rovid_fejlec11"].Value = JogviszonyTolRovidFejlec(sz);
                    szem["jogviszony_sorszam11"].Value = jogviszonySzama.ToString("D3");
                    // Any of these four allowance amounts sends the values to the "_jav" field
                    // set; every other case fills the plain field set.
                    if (sz.TartosAllaskeresoKedvOsszeg != null || sz.GyedetKovetoKedvOsszeg != null || sz.GyedetKoveto3GYKedvOsszeg != null || sz.SzabadValZonaKedvOsszeg != null)
                    {
                        // The allowance interval is clipped to the slice: for example, an
                        // allowance starting on the 10th within a slice starting on the 1st prints
                        // the 10th. SzochoKedvDatumtol and SzochoKedvDatumig are read with .Value,
                        // so they must be set here.
                        szem["szocho_kedvezmeny_kezdet_jav"].Value = datumforma(sz.SzochoKedvDatumtol.Value > kezdet ? sz.SzochoKedvDatumtol.Value : kezdet, false);
                        szem["szocho_kedvezmeny_veg_jav"].Value = datumforma(sz.SzochoKedvDatumig.Value < veg ? sz.SzochoKedvDatumig.Value : veg, false);
                        szem["szocho_adoalap_kedv_jav"].ValueD = AranytSzamol(szochoAdoAlap, arany, utolso, jogviszonySzama);
                        // The full SZOCHO amount is the base times the period rate from
                        // SzocialHozzajarulasiAdoSzazalekH(IDOSZAK) divided by 100, then scaled to
                        // the slice.
                        szem["szocho_osszeg_kedv_jav"].ValueD = AranytSzamol(szochoAdoAlap * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m, arany, utolso, jogviszonySzama);
                        if (sz.SzochoKedv000SzazAlap != null)
                        {
                            szem["szocho_22szaz_kedv_alap_jav"].ValueD = AranytSzamol(sz.SzochoKedv000SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // In this branch the allowance amount uses a fixed 19.5 percent
                            // multiplier, not the period rate.
                            szem["szocho_22szaz_kedv_osszeg_jav"].ValueD = AranytSzamol((sz.SzochoKedv000SzazAlap ?? 0m) * 19.5m / 100, arany, utolso, jogviszonySzama);
                            // The allowance amount is capped at the full SZOCHO amount computed
                            // for the slice.
                            if (szem["szocho_osszeg_kedv_jav"].ValueD < szem["szocho_22szaz_kedv_osszeg_jav"].ValueD) szem["szocho_22szaz_kedv_osszeg_jav"].ValueD = szem["szocho_osszeg_kedv_jav"].ValueD;
                            szem["szocho_000szaz_kotelez_alap_jav"].ValueD = AranytSzamol(sz.SzochoKedv000SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // The payable amount on the fully relieved base is always written as
                            // zero.
                            szem["szocho_000szaz_kotelez_osszeg_jav"].ValueD = 0;
                        }

                        if (sz.SzochoKedv050SzazAlap != null)
                        {
                            szem["szocho_110szaz_kedv_alap_jav"].ValueD = AranytSzamol(sz.SzochoKedv050SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // Half of the fixed 19.5 percent is used: a base of 100000 gives
                            // 100000 * 19.5 / 100 / 2 = 9750 before scaling.
                            szem["szocho_110szaz_kedv_osszeg_jav"].ValueD = AranytSzamol((sz.SzochoKedv050SzazAlap ?? 0m) * 19.5m / 100 / 2, arany, utolso, jogviszonySzama);

                            szem["szocho_110szaz_kotelez_alap_jav"].ValueD = AranytSzamol(sz.SzochoKedv050SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // The payable part is the rounded full-rate amount minus the rounded
                            // half-allowance amount, with the difference then scaled. Rounding
                            // each term before subtracting keeps the two printed parts consistent.
                            szem["szocho_110szaz_kotelez_osszeg_jav"].ValueD = AranytSzamol(((sz.SzochoKedv050SzazAlap ?? 0m) * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m).Kerekit() -
                                ((sz.SzochoKedv050SzazAlap ?? 0m) * 19.5m / 100 / 2).Kerekit(), arany, utolso, jogviszonySzama);
                        }
                        // The remainder base, meaning the base minus the half-relieved base, is
                        // derived only when the half-relieved base field counts as filled.
                        if (szem["szocho_110szaz_kedv_alap_jav"].KiVanToltve)
                        {
                            szem["szocho_figy_nem_vehet_alap_jav"].ValueD = szem["szocho_adoalap_kedv_jav"].ValueD - szem["szocho_110szaz_kedv_alap_jav"].ValueD;
                        }
                        if (szem["szocho_110szaz_kedv_osszeg_jav"].KiVanToltve)
                        {
                            // With the half-allowance present, both its allowance and its payable
                            // amount are subtracted from the full amount. Otherwise only the fully
                            // relieved allowance amount is subtracted.
                            szem["szocho_figy_nem_vehet_osszeg_jav"].ValueD = szem["szocho_osszeg_kedv_jav"].ValueD - szem["szocho_110szaz_kedv_osszeg_jav"].ValueD - szem["szocho_110szaz_kotelez_osszeg_jav"].ValueD;
                        }
                        else
                        {
                            szem["szocho_figy_nem_vehet_osszeg_jav"].ValueD = szem["szocho_osszeg_kedv_jav"].ValueD - szem["szocho_22szaz_kedv_osszeg_jav"].ValueD;
                        }
                    }
                    else
                    {
                        szem["szocho_kedvezmeny_kezdet"].Value = datumforma(sz.SzochoKedvDatumtol.Value > kezdet ? sz.SzochoKedvDatumtol.Value : kezdet, false);
                        szem["szocho_kedvezmeny_veg"].Value = datumforma(sz.SzochoKedvDatumig.Value < veg ? sz.SzochoKedvDatumig.Value : veg, false);
                        szem["szocho_adoalap_kedv"].ValueD = AranytSzamol(szochoAdoAlap, arany, utolso, jogviszonySzama);
                        szem["szocho_osszeg_kedv"].ValueD = AranytSzamol(szochoAdoAlap * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m, arany, utolso, jogviszonySzama);
                        if (sz.SzochoKedv000SzazAlap != null)
                        {
                            szem["szocho_22szaz_kedv_alap"].ValueD = AranytSzamol(sz.SzochoKedv000SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // Unlike the "_jav" branch, these allowance amounts use the period
                            // rate from SzocialHozzajarulasiAdoSzazalekH.
                            szem["szocho_22szaz_kedv_osszeg"].ValueD = AranytSzamol((sz.SzochoKedv000SzazAlap ?? 0m)* Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m, arany, utolso, jogviszonySzama);
                            szem["szocho_000szaz_kotelez_alap"].ValueD = AranytSzamol(sz.SzochoKedv000SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            szem["szocho_000szaz_kotelez_osszeg"].ValueD = 0;
                        }

                        if (sz.SzochoKedv050SzazAlap!=null)
                        {
                            szem["szocho_110szaz_kedv_alap"].ValueD = AranytSzamol(sz.SzochoKedv050SzazAlap??0m, arany, utolso, jogviszonySzama);
                            szem["szocho_110szaz_kedv_osszeg"].ValueD = AranytSzamol((sz.SzochoKedv050SzazAlap ?? 0m) * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m/2, arany, utolso, jogviszonySzama);

                            szem["szocho_110szaz_kotelez_alap"].ValueD = AranytSzamol(sz.SzochoKedv050SzazAlap ?? 0m, arany, utolso, jogviszonySzama);
                            // Payable equals the rounded full-rate amount minus the rounded
                            // half-rate amount, giving roughly the other half of the tax on that
                            // base.
                            szem["szocho_110szaz_kotelez_osszeg"].ValueD = AranytSzamol(((sz.SzochoKedv050SzazAlap??0m) * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m).Kerekit()-
                                ((sz.SzochoKedv050SzazAlap ?? 0m) * Allando.SzocialHozzajarulasiAdoSzazalekH(sz.IDOSZAK) / 100m / 2).Kerekit(),arany,utolso,jogviszonySzama);
                        }
                        // Each base is scaled and rounded before subtraction: the remainder equals
                        // the total base minus the fully relieved base minus the half-relieved
                        // base. A missing allowance base counts as 0.
                        szem["szocho_figy_nem_vehet_alap"].ValueD = AranytSzamol(szochoAdoAlap, arany, utolso, jogviszonySzama).Kerekit() - AranytSzamol(sz.SzochoKedv000SzazAlap ?? 0m, arany, utolso, jogviszonySzama).Kerekit() - AranytSzamol(sz.SzochoKedv050SzazAlap ?? 0m, arany, utolso, jogviszonySzama).Kerekit();
                        // The rounded SZOCHO total, once scaled, has subtracted from it the
                        // rounded payable parts held in the three kotelez fields and the
                        // szocho_osszeg field as they stand on this page.
                        szem["szocho_figy_nem_vehet_osszeg"].ValueD = AranytSzamol(sz.SzocHoOsszeg.Kerekit(), arany, utolso, jogviszonySzama) - (szem["szocho_000szaz_kotelez_osszeg"].ValueD.Kerekit() + szem["szocho_110szaz_kotelez_osszeg"].ValueD.Kerekit() + szem["szocho_150szaz_kotelez_osszeg"].ValueD.Kerekit()) - szem["szocho_osszeg"].ValueD.Kerekit();
                    }

                    // The first non-null allowance in this order decides the code, so the order
                    // sets priority when several are present. GyedetKovetoKedvOsszeg and
                    // GyedetKoveto3GYKedvOsszeg both yield "10".
                    if (sz.SzochoKedv_KozfoglalkoztatasiKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "23";
                    else if (sz.MegvaltozottMunkakepessegKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "22";
                    else if (sz.TartosAllaskeresoKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "09";
                    else if (sz.GyedetKovetoKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "10";
                    else if (sz.SzabadValZonaKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "11";
                    else if (sz.KutatokUtaniKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "24";
                    else if (sz.DoktorjeloltUtaniKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "25";
                    else if (sz.GyedetKoveto3GYKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "10";
                    else if (sz.VedettKoruKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "17";
                    else if (sz.MunkaeroPiacraKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "20";
                    else if (sz.MunkaeroPiacra3GyerKedvOsszeg != null) szem["szocho_adokedvezmeny"].Value = "21";
                    else if (sz.SzakkepzNemIgenyloMunkKedvOsszeg != null)
                    {
                        // The SzakkepzNemIgenyloMunkKedvOsszeg allowance yields one of two codes
                        // depending on whether FEOR9esKedvezmeny is true.
                        if (sz.FEOR9esKedvezmeny == true) szem["szocho_adokedvezmeny"].Value = "18";
                        else szem["szocho_adokedvezmeny"].Value = "19";
                    }
                }
            }
        }


        /// <summary>
        /// Only simplified-employment records write here. The ref counter is the running slot index
        /// across all such records of the person, and each call uses one slot.
        /// </summary>
        void Lap08M_12(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama, ref int egyszerusitettJogviszonySzam)
        {
            if (sz.FOGJEL != Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) return;

            // Each page holds sixteen slots: a counter of 17 gives page 2 and slot 1, so the field
            // suffix r is "_01".
            int lapszam = egyszerusitettJogviszonySzam / 16 + 1;
            int jogvszam = egyszerusitettJogviszonySzam % 16;
            string r = '_' + jogvszam.ToString("D2");

            // Here JogviszonySorszam carries the page number, not a relationship number, so all
            // sixteen slots of a page share one dictionary page.
            szem.JogviszonySorszam = lapszam;
            // The header and fixed identifier fields are written only when the first slot of a
            // page is filled.
            if (jogvszam == 0)
            {
                MLapFejlec("12", sz, szem);
                szem["nyugdijkod12"].Value = sz.AlkMinNyugdijKod ?? "0";
                szem["alk_minosege_azonosito12"].Value = "60";
                szem["jogviszony_tol_rovid_fejlec12"].Value = "000000";
                szem["jogviszony_sorszam12"].Value = "000";
                szem["cegyszfog_masik_allamban_biztositott"].Value = sz.MasikTagallambanBiztositott == true ? "X" : "";
            }
            // Only these four employment modes set a type code; any other FOGMOD leaves the slot's
            // egyszfog_jellege field unset.
            if (sz.FOGMOD == Allando.FoglalkoztatasModja.Alkalmi6)
            {
                szem["egyszfog_jellege" + r].Value = "06";
            }
            else if (sz.FOGMOD == Allando.FoglalkoztatasModja.MezogazdIdeny7)
            {
                szem["egyszfog_jellege" + r].Value = "03";
            }
            else if (sz.FOGMOD == Allando.FoglalkoztatasModja.TurisztIdeny8)
            {
                szem["egyszfog_jellege" + r].Value = "05";
            }
            else if (sz.FOGMOD == Allando.FoglalkoztatasModja.FilmipariStatiszta9)
            {
                szem["egyszfog_jellege" + r].Value = "07";
            }
            // Dates here use datumforma's true variant, whereas the page 10 and 11 headers pass
            // false.
            szem["egyszfog_tol" + r].Value = datumforma(sz.SzamfejtesKezdet, true);
            szem["egyszfog_ig" + r].Value = datumforma(sz.SzamfejtesVeg, true);

            // A manually entered day count takes precedence over the computed
            // LedolgozottNapokSzama.
            szem["egyszfog_napok" + r].ValueD = (sz.KeziLedolgozottNapokSzama ?? sz.LedolgozottNapokSzama).Kerekit();
            // The net amount is the sum of five pay components, rounded once after adding them up.
            szem["egyszfog_netto_osszeg" + r].ValueD = (
                    sz.OsszesBer
                    + sz.BetegszabadsagKorrekcioPenz
                    + sz.BetegSzabEllatasDija
                    + sz.EgyebJuttatasokDijaAdoAlap
                    + sz.NemRendszeresJovedelemDija
                ).Kerekit();
            szem["egyszfog_kozteher_osszeg" + r].ValueD = (sz.EgyszerusitettKozteher).Kerekit();
            // The guaranteed-minimum flag is left unset for the FilmipariStatiszta9 mode; all
            // other modes get "I" or "N".
            if (sz.FOGMOD != Allando.FoglalkoztatasModja.FilmipariStatiszta9)
            {
                szem["egyszfog_kozteher_garmin" + r].Value = sz.EgyszKotelezoenFizBer == Allando.KotelezoenFizetendoBer.GarantalberminimumG ? "I" : "N";
            }
            // The page totals are added to, not assigned, so each slot's rounded net and levy
            // amounts build up in the totals of the page they share.
            szem["egyszfog_netto_osszeg_osszesen"].ValueD += (
                    sz.OsszesBer
                    + sz.BetegszabadsagKorrekcioPenz
                    + sz.BetegSzabEllatasDija
                    + sz.EgyebJuttatasokDijaAdoAlap
                    + sz.NemRendszeresJovedelemDija
                ).Kerekit();
            szem["egyszfog_kozteher_osszeg_osszesen"].ValueD += (sz.EgyszerusitettKozteher).Kerekit();
            // The counter advances only after the slot is written, so the next simplified record
            // takes the following slot and moves to a new page after sixteen.
            egyszerusitettJogviszonySzam++;
        }
        /// <summary>
        /// Writes the employer tax number and identifier from vallalat, and the person's tax ID,
        /// title and names from aktualisSzemely. The field names are suffixed with the page number,
        /// so the same method serves pages 10, 11 and 12.
        /// </summary>
        private void MLapFejlec(string lapSzam, SZAMFEJT sz, NyomtatvanyElemDictionary szem)
        {
            szem["adozo_adoszam_" + lapSzam].Value = vallalat.ADOSZAM;
            szem["adozo_adoazonosito_jel_" + lapSzam].Value = Segedeszkoz.EgyeniCegAdoazonosito(vallalat);
            szem["adoazonosito_jel_" + lapSzam].Value = aktualisSzemely.ADOAZON;
            szem["csaladi_titulus_" + lapSzam].Value = aktualisSzemely.TITULUS;
            szem["csaladi_vnev_" + lapSzam].Value = aktualisSzemely.VEZNEV;
            szem["csaladi_knev_" + lapSzam].Value = aktualisSzemely.UTONEV;
        }
        /// <summary>
        /// The company name is written only when nevIsKell is true.
        /// </summary>
        private void ALapFejlec(string lapSzam, NyomtatvanyElemDictionary ceges, bool nevIsKell = false)
        {
            // These are company-level fields in the ceges dictionary. Their keys put the page
            // number after "adoszam_" and "adoazonosito_jel_", without the "adozo_" prefix that
            // MLapFejlec uses.
            ceges["adoszam_" + lapSzam].Value = vallalat.ADOSZAM;
            ceges["adoazonosito_jel_" + lapSzam].Value = Segedeszkoz.EgyeniCegAdoazonosito(vallalat);
            if (nevIsKell) ceges["nev_" + lapSzam].Value = vallalat.VNEV;
        }
    }
}
