/*
 * Fills the monthly social-security pages "0901" and "0902" of one person's declaration from a
 * payroll record. Lap08M_09UjTbj first drops people who get no such page. It then splits the month
 * into reporting periods: a mid-month leaver whose release period runs on may get the month, the
 * rest of the year and the next year; anyone else gets one period per working-time segment. It
 * calls Lap08M_9UjTbj_Ismetlodo once per period with a share ratio, and that method writes header
 * and contribution fields, passing amounts through AranytSzamol, before calling Lap08M_902UjTbj
 * for benefit-related fields. Company totals in the ceges dictionary use ++ and +=, so they build
 * up over every call made with the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClassExtensions;

namespace Ber
{
    partial class Nyomtatvany08 :NyomtatvanyAlap
    {

        List<SZEMELY> Szemelyek;
        List<SZEMELY> OsszesSzemelyek;
        VALLAL vallalat;
        SZEMELY aktualisSzemely;

        private List<MgOStermelokAtvetele.Ostermelo> AtvettMgOstermelok;
        private List<string> AtvettMgAdoazonositok = new List<string>();
        /// <summary>
        /// Set to true on the mid-month path when the release period has no days past the
        /// settlement month; on the segment path it is assigned true or false by whether more than
        /// one segment exists.
        /// </summary>
        private bool TobbMunkaidoHonapbanVagyNullasFelmIdo;
        private DateTime KezdoDatum;
        private DateTime VegDatum;
        private int Honap;
        private string HibasVonalkod;
        private bool TJeloles;
        private bool MgOstermelokAtvetele;
        private MgOStermelokAtvetele.AtvetelTipus MgOstermelokAtvetelTipus;

        /// <summary>
        /// Each check below returns before any field is written, so an excluded person gets no 0902
        /// page and is not counted in the company totals. The jogviszonySzama argument is replaced
        /// by ElsoSzabadOldal's result before it is used, so the caller's value has no effect.
        /// </summary>
        private void Lap08M_09UjTbj(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            if (szem["nem_biztositott"].Value == "X")
            {
                return;
            }
            if (sz.EgyhaziSzemely && Szamfejtes.Nyugdijas(sz,false))
            {
                return;
            }
            if (sz.NyugdijasSzovetkezetTag == true)
            {
                return;
            }
            if (Szamfejtes.NyugdijasAlkalmazottF(sz) &&  sz.TbJarulekAlapFelszDij == 0)
            {
                return;
            }
            if (sz.TbjszerintNemBiztositott == true)
            {
                return;
            }
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
            {
                return;
            }
            // Apprentices with the not-insured payment mode are skipped only while no
            // scholarship-based social contribution amount is filled in on their page.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3 && !szem["szocho_tanuloszer_osszeg"].KiVanToltve)
            {
                return;
            }
            if (sz.HallgatoiMunkaszerzodes)
            {
                return;
            }
            if (sz.FOGMOD == Allando.FoglalkoztatasModja.KulfoldiSZMentes4)
            {
                return;
            }
            jogviszonySzama = this.ElsoSzabadOldal(szem, "09", 1);
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
            {
                // A month with unpaid absence days and no worked days still gets a page in the
                // Egyeb5 case, even when every base below is zero.
                bool csakNemFizetettTavollet = false;
                if (sz.NemFizTavolletNapokSzama > 0 && sz.LedolgozottNapokSzama == 0)
                {
                    csakNemFizetettTavollet = true;
                }
                if (sz.NyugdijJarulekAlap == 0 && sz.TbJarulekAlapFelszDij==0
                    && (sz.EUSzolgaltatasiJarulekOsszeg ?? 0) == 0 && (sz.EUSzolgaltatasiJarulekKedvezmeny ?? 0) == 0
                    && sz.TbJarulekAlap == 0 && !csakNemFizetettTavollet)
                    return;
            }
            // Counted once per payroll record, before any splitting into periods, so a split
            // record still adds one to the headcount.
            if (sz.AlkMinAzonosito=="46")
            {
                ceges["tanulok_letszama"].ValueD++;
            }
            
            // Taken when the last working day falls in the settlement month and year; the person
            // then works no more days here, but the record may still carry release-period pay.
            if (sz.UtolsoMunkanap != null && sz.UtolsoMunkanap.Value.Month == sz.SzamfejtesKezdet.Month && sz.UtolsoMunkanap.Value.Year == sz.SzamfejtesKezdet.Year) //Hó közben léptek ki
            {
                
                decimal arany=0;
                // When no base is borne by the company, the ratio keeps the part of the base that
                // does not come from release-time pay paid for days after this month.
                if (sz.CegetTerheloTbJarulekAlap == 0)
                {
                    SZTAVOL tav20 = sz.SZTAVOL.FirstOrDefault(t => t.TAVOKAZ == 20);
                    decimal bertamNapi = 0;
                    if (tav20 != null && sz.FelmentesiIdoOsszesNapok != 0)
                    {
                        // The hand-entered amount of absence code 20 wins over the computed one;
                        // without that absence, or with zero release days, the daily rate stays 0
                        // and so does the deduction.
                        bertamNapi = (tav20.KeziOsszeg ?? tav20.Osszeg ?? 0) /sz.FelmentesiIdoOsszesNapok;
                    }
                    decimal bertamHoAlatt = bertamNapi*(sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok);
                    decimal ber = sz.TbJarulekAlap;

                    // Example: TbJarulekAlap 300000, absence-20 amount 200000 over 20 release
                    // days, 5 of them in this month: 10000 a day for 15 later days gives 150000,
                    // and (300000 - 150000) / 300000 = 0.5.
                    arany = ber == 0 ? 0 : (ber - bertamHoAlatt) / ber;
                }
                else
                {

                    // Calendar days from the period start to the earlier of the exit date (the
                    // period end when there is none) and the period end.
                    decimal napokSzama = Segedeszkoz.NaptariNapokSzama(sz.SzamfejtesKezdet, Segedeszkoz.Korabbi(sz.Kilepes ?? sz.SzamfejtesVeg, sz.SzamfejtesVeg));
                    // When those days equal the full month's calendar days, a fixed amount over
                    // TbJarulekAlap gives the ratio; otherwise it is the covered days over the
                    // days up to the exit date.
                    if (napokSzama == Segedeszkoz.NaptariNapokSzama(Globalis.SzamfejtesiEvInt, sz.IDOSZAK))
                       arany = sz.TbJarulekAlap == 0 ? 0 : 48300.0m / sz.TbJarulekAlap;
                    else
                    {
                        decimal kilepesigNapok = Segedeszkoz.NaptariNapokSzama(sz.SzamfejtesKezdet, sz.Kilepes);
                        arany = kilepesigNapok == 0 ? 0 : (napokSzama / kilepesigNapok);
                    }


                }
                // True when there is no exit date or the exit falls on or before the period end.
                bool utolso = ((sz.Kilepes == null || sz.Kilepes <= sz.SzamfejtesVeg));
                // Counts the periods reported for this record. Example: settlement month June with
                // exit the next March gives 1 + 1 (rest of year) + 1 (next year) = 3.
                int osszesOsztottJogviszony =1;
                if (sz.Kilepes != null && sz.Kilepes > sz.SzamfejtesVeg && sz.SzamfejtesVeg.Month != 12)
                    osszesOsztottJogviszony++;
                if (sz.Kilepes != null && sz.Kilepes.Value.Year > Globalis.SzamfejtesiEvInt)
                    osszesOsztottJogviszony++;
                Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, arany, utolso, osszesOsztottJogviszony);
                decimal arany2 = 0;

                // The month-12 check also keeps Month + 1 below 13 for the DateTime built next.
                if (sz.Kilepes != null && sz.Kilepes > sz.SzamfejtesVeg && sz.SzamfejtesVeg.Month != 12)
                {
                    jogviszonySzama++;
                    DateTime kezdet = new DateTime(sz.SzamfejtesVeg.Year, sz.SzamfejtesVeg.Month + 1, 1);
                    DateTime veg = new DateTime(sz.SzamfejtesVeg.Year, 12, 31);
                    // The rest-of-year period ends at the exit date when that comes before 31
                    // December.
                    veg = Segedeszkoz.Korabbi(veg, sz.Kilepes.Value);
                    utolso = (sz.Kilepes == null || sz.Kilepes.Value.Year <= Globalis.SzamfejtesiEvInt);
                    // Working days from the company calendar, used as the share of release days
                    // falling in this rest-of-year period.
                    decimal osszesN = Szamfejtes.MunkanapokSzamaCegesNaptarbol(kezdet, veg, false);
                    if (sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok != 0)
                    {
                        // Example: 15 company working days over 15 release days left after the
                        // month, with arany 0.5, gives 1 × (1 - 0.5) = 0.5.
                        arany2 = ((osszesN / (sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok)) *(1-arany));
                        // When the exit is within the settlement year this page is the last and
                        // keeps arany; otherwise the next-year page follows and this one gets
                        // arany2.
                        if (utolso)
                            Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, kezdet, veg, arany, utolso, osszesOsztottJogviszony);
                        else
                            Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, kezdet, veg,arany2, utolso, osszesOsztottJogviszony);
                       
                    }
                    else
                    {
                        // With no release days past the month, the ratio would divide by zero, so
                        // the month's ratio is reused and the flag records this case.
                        TobbMunkaidoHonapbanVagyNullasFelmIdo = true;
                        Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, kezdet, veg, arany, utolso, osszesOsztottJogviszony);
                    }
                }
                if (sz.Kilepes != null && sz.Kilepes.Value.Year > Globalis.SzamfejtesiEvInt)
                {
                    jogviszonySzama++;
                    DateTime kezdet = new DateTime(sz.SzamfejtesVeg.Year+1, 1, 1);
                    DateTime veg = new DateTime(sz.SzamfejtesVeg.Year+1, 12, 31);
                    veg = Segedeszkoz.Korabbi(veg, sz.Kilepes.Value);
                    // The next-year period is always last and gets the ratio left after the two
                    // earlier periods.
                    Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, kezdet, veg, arany+arany2, true, osszesOsztottJogviszony);
                }
            }
            else
            {
                // Not a mid-month leaver: the month is cut where the working-time history changes,
                // one period per segment.
                List<Segedeszkoz.OsszefuzottHistory> LehetsegesJogviszonyok = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg,false);
                int i = 0;
                TobbMunkaidoHonapbanVagyNullasFelmIdo = (LehetsegesJogviszonyok.Count > 1);
                foreach (var item in LehetsegesJogviszonyok)
                {
                    bool utolso = (i == LehetsegesJogviszonyok.Count() - 1);
                    // Each segment gets its own ratio from BerArany, which also learns whether the
                    // segment is the last one.
                    Lap08M_9UjTbj_Ismetlodo(sz, szem, ceges, jogviszonySzama, item.Kezdet, item.Veg, Szamfejtes.BerArany(item.Kezdet, item.Veg, sz, utolso), utolso, LehetsegesJogviszonyok.Count());
                    // The increment does not reach Lap08M_9UjTbj_Ismetlodo, which picks its own
                    // page number from the first free 0902 page.
                    jogviszonySzama++;
                    i++;
                }
            }
            
        }

        /// <summary>
        /// Writes one period's page. Development employment fills only the 0901 benefit page; every
        /// other kind fills 0902, then the benefit page and the student totals.
        /// </summary>
        private void Lap08M_9UjTbj_Ismetlodo(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges,  int jogviszonySzama, DateTime kezdet, DateTime veg, decimal arany, bool utolso,int osszesOsztottJogviszony)
        {
            // The page number comes from the first free 0902 page, not from the argument, and is
            // stored on the person's dictionary.
            jogviszonySzama = this.ElsoSzabadOldal(szem, "0902", 1);
            szem.JogviszonySorszam = jogviszonySzama;
           
            if (sz.FejlesztoFoglalkoztatas==true)
            {
                MLapFejlec("0901", sz, szem);
                
               

                szem["biztositas_tol_fejlec0901"].Value = datumforma(kezdet);
                szem["biztositas_ig_fejlec0901"].Value = datumforma(veg);
                szem["nyugdijkod0901"].Value = sz.AlkMinNyugdijKod ?? "0";
                szem["alk_minosege_azonosito0901"].Value = AlkalmazasMinosegeKod(sz);
                szem["jogviszony_tol_rovid_fejlec0901"].Value = JogviszonyTolRovidFejlec(sz);
                szem["jogviszony_sorszam0901"].Value=jogviszonySzama.ToString("D3");
                szem["csalad_jarkedv_igenybevetele_0901"].Value = "N";

                // For development employment the combined tax base is written into the care-fee
                // field, with a 10 percent pension contribution on the pension base.
                szem["GYET_aplasidij_osszeg"].ValueD_Ures = AranytSzamol(sz.OsszevontAdoAlap,arany,utolso,jogviszonySzama);
                // The 10 percent is taken before AranytSzamol and rounding after it; the payable
                // amount is then set equal to it.
                szem["ellatas_nyugjar_osszeg"].ValueD_Ures = (AranytSzamol(sz.NyugdijJarulekAlap * 10 / 100,arany,utolso,jogviszonySzama)).Kerekit();
                szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD = szem["ellatas_nyugjar_osszeg"].ValueD;

                
            }
            else
            {
                MLapFejlec("0902", sz, szem);

                szem["biztositas_tol_fejlec_0902"].Value = datumforma(kezdet);
                szem["biztositas_ig_fejlec_0902"].Value = datumforma(veg);
                szem["nyugdijkod_0902"].Value = sz.AlkMinNyugdijKod??"0";
                szem["alk_minosege_azonosito_0902"].Value = AlkalmazasMinosegeKod(sz);
                szem["jogviszony_tol_rovid_fejlec_0902"].Value = JogviszonyTolRovidFejlec(sz);
                szem["jogviszony_sorszam_0902"].Value = jogviszonySzama.ToString("D3");

                // A last hourly-wage period whose ratio is exactly 1 in a split month returns
                // after the header, so no amounts, benefit page or student totals are written for
                // it.
                if (arany==1 &&( utolso&& sz.JOGVISZONY.Oraberes && osszesOsztottJogviszony>1))
                    return;
                // Family allowance still open after the tax: unused SZJA allowance plus dependant,
                // marriage and personal allowances, minus the combined tax base. Example: 200000 +
                // 50000 + 0 + 0 - 180000 = 70000.
                decimal csaladiKedvJogosult = sz.CsaladiKedvSZJAIgenybeNemVett + sz.EltartottKedvezmenyErteke + sz.HazasKedvezmenyErteke + sz.SzemelyiKedvErteke - sz.OsszevontAdoAlap;
                // When no family allowance was taken from the pension or TB contributions, nothing
                // is claimed from contributions on this page.
                if ((sz.CsaladiKedvNyugdijjarOsszeg + sz.CsaladiKedvTbJarulekOsszeg) == 0)
                {
                    csaladiKedvJogosult = 0;
                }
                if (sz.CsaladiKedvJarulekokbol && csaladiKedvJogosult>0)
                {
                    szem["csalad_jarkedv_igenybevetele_0902"].Value = "I";
                }
                else
                {
                    szem["csalad_jarkedv_igenybevetele_0902"].Value = "N";
                }

                // In the Munkavallalokent2 case only the company-borne TB fields are filled, from
                // the TBJA56 base and amount.
                if (this.vallalat.TBj56ATipus==Allando.Tbj56A.Munkavallalokent2)
                {
                    // Pension codes other than 0, 4, 5 and 11 go to the pension-receiving base
                    // field; these four use the ordinary base with the TB-liable bonus shown
                    // separately.
                    if (sz.AlkMinNyugdijKod != "0" && sz.AlkMinNyugdijKod != "4" && sz.AlkMinNyugdijKod != "5" && sz.AlkMinNyugdijKod != "11")
                    {
                        szem["nyugellatmanyban_reszes_tb_jar_alap_ceget_0902"].ValueD = AranytSzamol((sz.TBJA56BiztFoglJarulekAlap ??  0),arany,utolso,jogviszonySzama);
                    }
                    else
                    {
                        szem["tbj_alap_ceget_0902"].ValueD = AranytSzamol((sz.TBJA56BiztFoglJarulekAlap ??  0) - sz.NemRendszeresJovedelemDijaTbJarKotelesJutalom,arany,utolso,jogviszonySzama);
                        szem["tbj_koteles_jutalom_ceget_0902"].ValueD_Ures = AranytSzamol(sz.NemRendszeresJovedelemDijaTbJarKotelesJutalom,arany,utolso,jogviszonySzama);
                    }
                    szem["tbjarulek_osszege_ceget_0902"].ValueD = AranytSzamol((sz.TBJA56BiztFoglJarulekOsszeg ?? 0),arany,utolso,jogviszonySzama);
                }
                else
                {
                    // EU service contribution fields are written only when an amount exists, even
                    // a zero one; a null leaves them untouched.
                    if (sz.EUSzolgaltatasiJarulekOsszeg != null)
                    {
                        szem["eu_szolgaltatasi_jarulek_0902"].ValueD=AranytSzamol((sz.EUSzolgaltatasiJarulekOsszeg ?? 0),arany,utolso,jogviszonySzama);
                        szem["eu_szolgaltatasi_jarulek_kedv_0902"].ValueD_Ures = AranytSzamol((sz.EUSzolgaltatasiJarulekKedvezmeny ?? 0),arany,utolso,jogviszonySzama);
                    }
                    
                    

                    
                    // Social cooperative members and church persons report a pension contribution
                    // base and amount instead of the TB contribution fields.
                    if (sz.SzocSzovetkezetTagja || sz.EgyhaziSzemely)
                    {
                        
                        if (sz.AlkMinNyugdijKod != "0" && sz.AlkMinNyugdijKod != "4" && sz.AlkMinNyugdijKod != "5" && sz.AlkMinNyugdijKod != "11")
                        {
                            szem["nyugellatmanyban_reszes_nyugdij_jar_alap_0902"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap,arany,utolso,jogviszonySzama);
                        }
                        else if (sz.EgyhaziSzemely)
                        {
                            szem["nyugdij_jar_alap_0902"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap,arany,utolso,jogviszonySzama);
                        }
                        else
                        {
                            szem["nyugdij_jar_alap_0902"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap - sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom,arany,utolso,jogviszonySzama);
                            szem["nyugdij_jar_koteles_jutalom_0902"].ValueD_Ures = AranytSzamol(sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom,arany,utolso,jogviszonySzama);
                        }

                        // The amount adds back the pension part of the family allowance, so it
                        // shows the contribution before that allowance.
                        szem["nyugdijjarulek_osszege_0902"].ValueD = AranytSzamol(sz.NyugdijjJarulekOsszeg + sz.CsaladiKedvNyugdijjarOsszeg,arany,utolso,jogviszonySzama);
                    }
                    else
                    {
                        // The service-fee base and amount are written first because the base and
                        // amount lines below subtract these fields.
                        szem["felsz_dij_tbjar_alap_0902"].ValueD_Ures = AranytSzamol(sz.TbJarulekAlapFelszDij,arany,utolso,jogviszonySzama);
                        szem["felsz_dij_tbjar_osszeg_0902"].ValueD_Ures = AranytSzamol(sz.TbJarulekOsszegFelszDij,arany,utolso,jogviszonySzama);
                        if (sz.AlkMinNyugdijKod != "0" && sz.AlkMinNyugdijKod != "4" && sz.AlkMinNyugdijKod != "5" && sz.AlkMinNyugdijKod != "11")
                        {
                            szem["nyugellatmanyban_reszes_tb_jar_alap_0902"].ValueD = AranytSzamol(sz.TbJarulekAlap - sz.CegetTerheloTbJarulekAlap,arany,utolso,jogviszonySzama) - szem["felsz_dij_tbjar_alap_0902"].ValueD;
                            szem["nyugellatmanyban_reszes_tb_jar_alap_ceget_0902"].ValueD = AranytSzamol(sz.CegetTerheloTbJarulekAlap,arany,utolso,jogviszonySzama);
                        }
                        else
                        {
                            szem["tbj_alap_0902"].ValueD = AranytSzamol(sz.TbJarulekAlap - sz.CegetTerheloTbJarulekAlap - sz.NemRendszeresJovedelemDijaTbJarKotelesJutalom,arany,utolso,jogviszonySzama) - szem["felsz_dij_tbjar_alap_0902"].ValueD;
                            szem["tbj_koteles_jutalom_0902"].ValueD_Ures = AranytSzamol(sz.NemRendszeresJovedelemDijaTbJarKotelesJutalom,arany,utolso,jogviszonySzama);
                            szem["tbj_alap_ceget_0902"].ValueD = AranytSzamol(sz.CegetTerheloTbJarulekAlap,arany,utolso,jogviszonySzama);
                        }
                        // Adds back the TB part of the family allowance and removes the
                        // company-borne part and the service-fee amount.
                        szem["tbjarulek_osszege_0902"].ValueD = AranytSzamol(sz.TbJarulekOsszeg - sz.CegetTerheloTbJarulekOsszeg + sz.CsaladiKedvTbJarulekOsszeg,arany,utolso,jogviszonySzama)- szem["felsz_dij_tbjar_osszeg_0902"].ValueD;
                        szem["tbjarulek_osszege_ceget_0902"].ValueD = AranytSzamol(sz.CegetTerheloTbJarulekOsszeg,arany,utolso,jogviszonySzama);
                        
                        // Depends on the "I" written earlier in this call.
                        if (szem["csalad_jarkedv_igenybevetele_0902"].Value=="I")
                        {
                            szem["csaladi_jarkedv_alapja_0902"].ValueD = AranytSzamol((csaladiKedvJogosult) ,arany,utolso,jogviszonySzama);
                            // The 15 percent is applied to the open allowance before AranytSzamol,
                            // with no separate rounding.
                            szem["csaladi_jarkedv_osszege_0902"].ValueD =  AranytSzamol((csaladiKedvJogosult) * 0.15m,arany,utolso,jogviszonySzama);
                            if (vallalat.VTIPUS == Allando.VallalkozasTipusa.Tarsas1 && sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1)
                            {
                                szem["tarsas_vall_szemelyes_kozremuk_dija_0902"].ValueD_Ures = AranytSzamol(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszegSum,arany,utolso,jogviszonySzama);
                                // For partnership members of the Ostermelo_Vallalkozo1 kind the
                                // allowance is capped at 18.5 percent of their share of personal
                                // work fee, rounded.
                                szem["csaladi_jarkedv_tenyleges_osszeg_0902"].ValueD =Math.Min(szem["csaladi_jarkedv_osszege_0902"].ValueD,((szem["tarsas_vall_szemelyes_kozremuk_dija_0902"].ValueD * 18.5m/100).Kerekit()));
                            }
                            else
                            {
                                szem["csaladi_jarkedv_tenyleges_osszeg_0902"].ValueD = szem["csaladi_jarkedv_osszege_0902"].ValueD;
                            }
                            szem["tbjarulek_cskedv_osszeg_0902"].ValueD = AranytSzamol(sz.CsaladiKedvTbJarulekOsszeg,arany,utolso,jogviszonySzama);
                        }
                        
                        szem["tbj_befiz_osszeg_0902"].ValueD = szem["tbjarulek_osszege_0902"].ValueD + szem["felsz_dij_tbjar_osszeg_0902"].ValueD - szem["tbjarulek_cskedv_osszeg_0902"].ValueD;
                        // The summed base for the minimum contribution check is written only from
                        // the effective month on, when not marked as exempt, and not for
                        // Ostermelo_Vallalkozo1, apprentices or AlkMinAzonosito "41".
                        if (sz.IDOSZAK >= Allando.UjTbjJarulekMinimumHatalybaLepesHonapja && !szem["tbj_minjar_nemkellalkalmazni"].KiVanToltve && sz.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1 && sz.FOGJEL!=Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && sz.AlkMinAzonosito!="41")
                        {
                            szem["tbj_osszesitett_alap_0902"].ValueD = szem["tbj_alap_0902"].ValueD + szem["tbj_koteles_jutalom_0902"].ValueD +szem["nyugellatmanyban_reszes_tb_jar_alap_0902"].ValueD + szem["felsz_dij_tbjar_alap_0902"].ValueD;
                        }
                    }
                    // Added on every non-Munkavallalokent2 call, so each period's family-allowance
                    // TB amount goes into the company total.
                    ceges["csaladi_jarkedv_tbjarulek_osszeg_osszesen"].ValueD_Ures += szem["tbjarulek_cskedv_osszeg_0902"].ValueD;
                }
                // Benefit-related fields go on the 0901 page with the same period, ratio and
                // last-period flag.
                Lap08M_902UjTbj(sz,szem,ceges,jogviszonySzama,kezdet,veg,arany,utolso);

                // For AlkMinAzonosito "46" the person's paid pension, benefit pension and health
                // contributions are added to the company's student totals.
                if (sz.AlkMinAzonosito=="46")
                {
                    ceges["tanulok_nyugjar"].ValueD_Ures += szem["nyugdijjarulek_befiz_osszeg_09"].ValueD +szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD;
                    ceges["tanulok_term_ebjar"].ValueD_Ures += szem["term_egbizt_jar_befiz_osszeg_09"].ValueD;
                    ceges["tanulok_penzbeli_ebjar"].ValueD_Ures += szem["penzbeli_egbizt_jar_befiz_osszeg_09"].ValueD;
                }
            }
            

        }

        /// <summary>
        /// Writes the 0901 page only when the record holds pension-liable benefits or benefits tied
        /// to absence codes "3", "4" or "13"; otherwise it does nothing.
        /// </summary>
        private void Lap08M_902UjTbj(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama, DateTime kezdet, DateTime veg,decimal arany, bool utolso)
        {
            
            //Ellátásban részesülőkkal kapcsolatos

            decimal nyugdijKotelesEllatas = sz.SZTBEL.Where(tb => tb.NyugdijJarKoteles == true).Sum(tb => (decimal?)tb.ELLATAS) ?? 0;

            // Summing as decimal? with ?? 0 gives 0 when no benefit row matches, so the test below
            // works on an empty list.
            decimal gyedOsszeg = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "3").Sum(tb => (decimal?)tb.ELLATAS) ?? 0;

            decimal gyesOsszeg = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "4").Sum(tb => (decimal?)tb.ELLATAS) ?? 0;

            decimal gyetApolasiDijOsszeg = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "13").Sum(tb => (decimal?)tb.ELLATAS) ?? 0;
            if (nyugdijKotelesEllatas !=0 || gyedOsszeg !=0 || gyesOsszeg !=0 || gyetApolasiDijOsszeg != 0)
            {
                MLapFejlec("0901", sz, szem);
               

                szem["biztositas_tol_fejlec0901"].Value = datumforma(kezdet);
                szem["biztositas_ig_fejlec0901"].Value = datumforma(veg);
                szem["nyugdijkod0901"].Value = sz.AlkMinNyugdijKod??"0";
                szem["alk_minosege_azonosito0901"].Value = AlkalmazasMinosegeKod(sz);
                szem["jogviszony_tol_rovid_fejlec0901"].Value = JogviszonyTolRovidFejlec(sz);
                szem["jogviszony_sorszam0901"].Value=jogviszonySzama.ToString("D3");
                if (gyedOsszeg != 0)
                {
                    szem["GYED_osszeg"].ValueD = AranytSzamol(gyedOsszeg,arany,utolso,jogviszonySzama);
                }
                if (gyesOsszeg !=0)
                {
                    szem["GYES_osszeg"].ValueD = AranytSzamol(gyesOsszeg,arany,utolso,jogviszonySzama);
                }
                if (gyetApolasiDijOsszeg != 0)
                {
                    szem["GYET_aplasidij_osszeg"].ValueD = AranytSzamol(gyetApolasiDijOsszeg,arany,utolso,jogviszonySzama);
                }
                // The 10 percent pension contribution is rounded before AranytSzamol and again
                // after it.
                szem["ellatas_nyugjar_osszeg"].ValueD = (AranytSzamol((nyugdijKotelesEllatas * 10 / 100).Kerekit(),arany,utolso,jogviszonySzama)).Kerekit();
                // Unlike the 0902 page, this subtracts the base already used for the
                // TB-contribution allowance. Example: a 15000 TB allowance over 0.15 removes
                // 100000 from the open base.
                decimal cskedvOsszeg = sz.CsaladiKedvSZJAIgenybeNemVett - (sz.CsaladiKedvTbJarulekOsszeg/0.15m).Kerekit() + sz.EltartottKedvezmenyErteke + sz.HazasKedvezmenyErteke + sz.SzemelyiKedvErteke - sz.OsszevontAdoAlap;
                if (sz.CsaladiKedvJarulekokbol && cskedvOsszeg > 0)
                {
                    szem["csalad_jarkedv_igenybevetele_0901"].Value = "I";
                    szem["ellatas_cskedv_osszes_alapja"].ValueD = AranytSzamol(cskedvOsszeg,arany,utolso,jogviszonySzama);
                    // The 15 percent is rounded before AranytSzamol.
                    szem["ellatas_cskedv_osszes_osszege"].ValueD = AranytSzamol((cskedvOsszeg * 0.15m).Kerekit(),arany,utolso,jogviszonySzama);
                    szem["ellatas_cskedv_nyugjar_osszeg"].ValueD_Ures = AranytSzamol(sz.CsaladiKedvNyugdijjarOsszeg,arany,utolso,jogviszonySzama);
                    // The company total grows only when the allowance is claimed on this page.
                    ceges["csaladi_jarkedv_nyugdij_osszeg_osszesen"].ValueD_Ures += szem["ellatas_cskedv_nyugjar_osszeg"].ValueD;
                }
                else
                {
                    szem["csalad_jarkedv_igenybevetele_0901"].Value = "N";
                }
                // Payable pension on benefits is the contribution minus the pension part of the
                // family allowance.
                szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD = szem["ellatas_nyugjar_osszeg"].ValueD - szem["ellatas_cskedv_nyugjar_osszeg"].ValueD;
                // The payer-site field is filled only for the AltalanosI payer type; otherwise it
                // is left as it was.
                if (vallalat.TBKIFHELY==Allando.TBKifizetoHely.AltalanosI)
                {
                    szem["kifizetohely_0901"].Value = "1";
                }
                
            }
        }
    }
}
