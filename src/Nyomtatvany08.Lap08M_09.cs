/*
 * Builds the "09" section of the M sheet for one pay record (SZAMFEJT). It writes per-segment
 * amounts into the person's element dictionary (szem) and adds running totals to the company
 * dictionary (ceges). Lap08M_09 first drops records that get no section, then splits the pay
 * period into one or more segments and calls Lap08M_9_Ismetlodo once per segment with a
 * proportion. AranytSzamol applies that proportion to every amount. The field
 * TobbMunkaidoHonapbanVagyNullasFelmIdo must be set before the segment calls, because AranytSzamol
 * reads it.
 */
using ClassExtensions;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Ber
{
    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// Entry point for one record. The guards return before any element or page number is
        /// touched, so a skipped record leaves szem and ceges unchanged. Records that pass are
        /// split in one of two ways. If UtolsoMunkanap falls in the month and year of
        /// SzamfejtesKezdet, the split follows the TAVOKAZ 20 absence and Kilepes. Otherwise it
        /// follows the merged JOGVISZONY history.
        /// </summary>
        private void Lap08M_09(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {

            if (sz.EgyhaziSzemely && Szamfejtes.Nyugdijas(sz, false)) return;

            if (sz.NyugdijasSzovetkezetTag == true) return;

            if (Szamfejtes.NyugdijasAlkalmazottF(sz)) return;

            if (sz.TbjszerintNemBiztositott == true) return;

            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) return;

            // SzakmunkasTanulo3 records with NemBiztositott3 are skipped only while
            // szocho_tanuloszer_osszeg is still unfilled. Once that element is filled they
            // continue to the section.
            if (
                sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 &&
                sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3 &&
                !szem["szocho_tanuloszer_osszeg"].KiVanToltve) return;

            if (sz.HallgatoiMunkaszerzodes) return;

            if (sz.FOGMOD == Allando.FoglalkoztatasModja.KulfoldiSZMentes4) return;

            // The jogviszonySzama argument is replaced here by the first free "09" page number.
            // Later segments count upward from it.
            jogviszonySzama = ElsoSzabadOldal(szem, "09");

            // For Egyeb5 the section is still written while any contribution base or EU amount is
            // nonzero. It is also written when vanSzabadsag holds, which needs unpaid absence days
            // with zero worked days. For example, 3 unpaid days and 0 worked days with all bases
            // zero still produce a section.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
            {
                bool vanSzabadsag = false;
                if (sz.NemFizTavolletNapokSzama > 0 && sz.LedolgozottNapokSzama == 0) vanSzabadsag = true;
                if (sz.NyugdijJarulekAlap == 0 &&
                    (sz.EUSzolgaltatasiJarulekOsszeg ?? 0) == 0 &&
                    (sz.EUSzolgaltatasiJarulekKedvezmeny ?? 0) == 0 &&
                    sz.TermEgeszsegBiztJarulekAlap == 0 &&
                    sz.PenzbeliEgeszsegBiztJarulekAlap == 0 &&
                    sz.MunkaeroPiaciJarulekAlap == 0 &&
                    !vanSzabadsag)
                    return;
            }


            // This counter sits outside the segment calls, so a record split into several segments
            // still adds exactly one to tanulok_letszama.
            if (sz.AlkMinAzonosito == "46") ceges["tanulok_letszama"].ValueD++;

            if (sz.UtolsoMunkanap != null &&
                sz.UtolsoMunkanap.Value.Month == sz.SzamfejtesKezdet.Month &&
                sz.UtolsoMunkanap.Value.Year == sz.SzamfejtesKezdet.Year)
            {
                // With no TAVOKAZ 20 row, or zero FelmentesiIdoOsszesNapok, the daily average
                // stays 0. felmentiIdeBer is then 0 and the division is avoided.
                SZTAVOL felmenti = sz.SZTAVOL.FirstOrDefault(t => t.TAVOKAZ == 20);
                decimal felmentiBerNapiAtlaga = 0;
                if (felmenti != null && sz.FelmentesiIdoOsszesNapok != 0)
                    felmentiBerNapiAtlaga = (felmenti.KeziOsszeg ?? felmenti.Osszeg ?? 0) / sz.FelmentesiIdoOsszesNapok;

                // Worked example: amount 300000 over 30 FelmentesiIdoOsszesNapok gives 10000 per
                // day. With 10 FelmentesiIdoTargyhoNapok, the 20 days outside the pay month give
                // felmentiIdeBer 200000.
                decimal felmentiIdeBer = felmentiBerNapiAtlaga * (sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok);

                // berArany is the share of the largest contribution base left after removing
                // felmentiIdeBer. With max 500000 and felmentiIdeBer 200000 it is 0.6. A max of 0
                // gives 0.
                decimal max = Math.Max(sz.NyugdijJarulekAlap, sz.TermEgeszsegBiztJarulekAlap);
                max = Math.Max(max, sz.PenzbeliEgeszsegBiztJarulekAlap);
                max = Math.Max(max, sz.MunkaeroPiaciJarulekAlap);
                decimal berArany = max == 0 ? 0 : (max - felmentiIdeBer) / max;

                // The first segment is the last one when there is no Kilepes or Kilepes is within
                // the pay period.
                bool utolso = sz.Kilepes == null || sz.Kilepes <= sz.SzamfejtesVeg;
                // Counts the segments this branch will write. It is 1, plus one for a later
                // segment in the same year, plus one for a segment in the next year. The count is
                // passed to every call.
                int osztottJogviszonyokSzama = 1;
                if (sz.Kilepes != null && sz.Kilepes > sz.SzamfejtesVeg && sz.SzamfejtesVeg.Month != 12)
                    osztottJogviszonyokSzama++;
                if (sz.Kilepes != null && sz.Kilepes.Value.Year > Globalis.SzamfejtesiEvInt) osztottJogviszonyokSzama++;
                // The first segment always covers SzamfejtesKezdet to SzamfejtesVeg with berArany.
                // When it is not the last segment, AranytSzamol gives it value times berArany.
                Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, berArany, utolso, osztottJogviszonyokSzama);
                // masodikArany stays 0 unless the nonzero remaining-days branch below runs. The
                // next-year segment adds it to berArany.
                decimal masodikArany = 0;
                if (sz.Kilepes != null && sz.Kilepes > sz.SzamfejtesVeg && sz.SzamfejtesVeg.Month != 12)
                {
                    jogviszonySzama++;
                    // Month + 1 cannot reach 13, because this block requires SzamfejtesVeg.Month
                    // to be other than 12.
                    DateTime elsoNap = new DateTime(sz.SzamfejtesVeg.Year, sz.SzamfejtesVeg.Month + 1, 1);
                    DateTime utolsoNap = Segedeszkoz.Korabbi(new DateTime(sz.SzamfejtesVeg.Year, 12, 31), sz.Kilepes.Value);
                    // utolso is recomputed for the second segment. It is true when Kilepes is in
                    // the payroll year, meaning no next-year segment follows.
                    utolso = sz.Kilepes == null || sz.Kilepes.Value.Year <= Globalis.SzamfejtesiEvInt;
                    decimal osszesNapok = Szamfejtes.MunkanapokSzamaCegesNaptarbol(elsoNap, utolsoNap);
                    if (sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok != 0)
                    {
                        int hatralevoFelmentesiNapok = sz.FelmentesiIdoOsszesNapok - sz.FelmentesiIdoTargyhoNapok;
                        // Example: 20 company working days, 20 remaining severance days and
                        // berArany 0.6 give masodikArany = 20 / 20 * 0.4 = 0.4.
                        masodikArany = hatralevoFelmentesiNapok == 0 ? 0 : osszesNapok / hatralevoFelmentesiNapok * (1 - berArany);
                        // As the last segment it receives berArany, so AranytSzamol returns the
                        // remainder, value minus round(value * berArany). The two segments then
                        // add up to the full value. When not last, it gets value * masodikArany.
                        if (utolso)
                            Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, elsoNap, utolsoNap, berArany, utolso, osztottJogviszonyokSzama);

                        else
                            Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, elsoNap, utolsoNap, masodikArany, utolso, osztottJogviszonyokSzama);

                    }
                    else
                    {
                        // When no severance days remain outside the pay month, the flag is set.
                        // AranytSzamol then zeroes full-proportion last-segment amounts on segment
                        // numbers other than 1.
                        TobbMunkaidoHonapbanVagyNullasFelmIdo = true;
                        Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, elsoNap, utolsoNap, berArany, utolso, osztottJogviszonyokSzama);
                    }
                }

                // The next-year segment runs from January 1 of the following year. It is always
                // marked last and uses berArany + masodikArany, so it takes the remainder left by
                // the earlier segments.
                if (sz.Kilepes != null && sz.Kilepes.Value.Year > Globalis.SzamfejtesiEvInt)
                {
                    jogviszonySzama++;
                    DateTime elsoNap = new DateTime(sz.SzamfejtesVeg.Year + 1, 1, 1);
                    DateTime utolsoNap = Segedeszkoz.Korabbi(new DateTime(sz.SzamfejtesVeg.Year + 1, 12, 31), sz.Kilepes.Value);
                    Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, elsoNap, utolsoNap, berArany + masodikArany, true, osztottJogviszonyokSzama);
                }
            }
            else
            {
                // Each merged history entry becomes one segment, numbered consecutively from the
                // first free page. An empty list writes no segment.
                List<Segedeszkoz.OsszefuzottHistory> OFLista = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg);
                int index = 0;
                // Set before the loop so every AranytSzamol call in these segments sees whether
                // there is more than one segment.
                TobbMunkaidoHonapbanVagyNullasFelmIdo = OFLista.Count > 1;
                foreach (var of in OFLista)
                {
                    // Only the final entry is last. Its proportion from Szamfejtes.BerArany is
                    // given the remainder treatment in AranytSzamol.
                    bool utolso = index == OFLista.Count() - 1;
                    Lap08M_9_Ismetlodo(sz, szem, ceges, jogviszonySzama, of.Kezdet, of.Veg, Szamfejtes.BerArany(of.Kezdet, of.Veg, sz, utolso), utolso, OFLista.Count);
                    jogviszonySzama++;
                    index++;
                }
            }
        }


        /// <summary>
        /// Splits one amount between segments. A segment that is not last gets ertek * arany,
        /// unrounded. The last segment gets ertek minus the rounded ertek * arany. Example with
        /// 1000 and 0.6: a non-last segment gets 600 and the last gets 400. A proportion of 1
        /// passes the value through unchanged, except in the case handled below.
        /// </summary>
        private decimal AranytSzamol(decimal ertek, decimal arany, bool utolso, int jogviszonySzama)
        {
            if (utolso)
            {
                if (arany == 1)
                {
                    // With a full proportion on the last segment and the flag set, only segment
                    // number 1 keeps the amount. Every other number gets 0, so the total is not
                    // repeated.
                    if (jogviszonySzama != 1 && TobbMunkaidoHonapbanVagyNullasFelmIdo) return 0;
                    return ertek;
                }
                return ertek - (ertek * arany).Kerekit();
            }

            if (arany == 1) return ertek;
            return ertek * arany;
        }

        /// <summary>
        /// Writes one segment of the section. JogviszonySorszam is set first, before any header or
        /// amount. FejlesztoFoglalkoztatas records get only the 0901 block. All others get the 09
        /// block, and the 0901 block only when SZTBEL holds the relevant benefit amounts.
        /// </summary>
        private void Lap08M_9_Ismetlodo(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama, DateTime kezdet, DateTime veg, decimal arany, bool utolso, int osszesOsztottJogviszony)
        {
            szem.JogviszonySorszam = jogviszonySzama;

            if (sz.FejlesztoFoglalkoztatas == true)
            {
                MLapFejlec("0901", sz, szem);
                szem["biztositas_tol_fejlec0901"].Value = datumforma(kezdet);
                szem["biztositas_ig_fejlec0901"].Value = datumforma(veg);
                szem["nyugdijkod0901"].Value = sz.AlkMinNyugdijKod ?? "0";
                szem["alk_minosege_azonosito0901"].Value = AlkalmazasMinosegeKod(sz);
                szem["jogviszony_tol_rovid_fejlec0901"].Value = JogviszonyTolRovidFejlec(sz);
                // The segment number is zero-padded to three digits, so 2 becomes "002".
                szem["jogviszony_sorszam0901"].Value = jogviszonySzama.ToString("D3");
                szem["csalad_jarkedv_igenybevetele_0901"].Value = "N";

                szem["GYET_aplasidij_osszeg"].ValueD_Ures = AranytSzamol(sz.OsszevontAdoAlap, arany, utolso, jogviszonySzama);
                // 10% of NyugdijJarulekAlap, proportioned and then rounded. A base of 200000 gives
                // 20000 for a full proportion.
                szem["ellatas_nyugjar_osszeg"].ValueD_Ures = AranytSzamol(sz.NyugdijJarulekAlap * 10 / 100, arany, utolso, jogviszonySzama).Kerekit();
                szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD = szem["ellatas_nyugjar_osszeg"].ValueD;
            }
            else
            {

                MLapFejlec("09", sz, szem);

                szem["biztositas_tol_fejlec9"].Value = datumforma(kezdet);
                szem["biztositas_ig_fejlec9"].Value = datumforma(veg);
                szem["nyugdijkod9"].Value = sz.AlkMinNyugdijKod ?? "0";
                szem["alk_minosege_azonosito9"].Value = AlkalmazasMinosegeKod(sz);
                szem["jogviszony_tol_rovid_fejlec9"].Value = JogviszonyTolRovidFejlec(sz);
                szem["jogviszony_sorszam9"].Value = jogviszonySzama.ToString("D3");

                // For an hourly JOGVISZONY with several segments, a full-proportion last segment
                // keeps only the headers written above. This return also skips the tanulok totals
                // at the end of the method.
                if (arany == 1 && utolso && sz.JOGVISZONY.Oraberes && osszesOsztottJogviszony > 1)
                {
                    return;
                }
                else
                {
                    // The base is the sum of the four allowance values minus OsszevontAdoAlap. It
                    // is forced to 0 when the three CsaladiKedv contribution amounts add up to 0.
                    decimal cskedvOsszesAlapja = sz.CsaladiKedvSZJAIgenybeNemVett + sz.EltartottKedvezmenyErteke + sz.HazasKedvezmenyErteke + sz.SzemelyiKedvErteke - sz.OsszevontAdoAlap;
                    if (sz.CsaladiKedvNyugdijjarOsszeg + sz.CsaladiKedvPenzbenijarOsszeg + sz.CsaladiKedvTermbenijarOsszeg == 0) cskedvOsszesAlapja = 0;

                    // The flag is "I" only when CsaladiKedvJarulekokbol is set and the base is
                    // positive. Every later cskedv field checks this flag.
                    if (sz.CsaladiKedvJarulekokbol && cskedvOsszesAlapja > 0)
                    {
                        szem["csalad_jarkedv_igenybevetele_09"].Value = "I";
                    }
                    else
                    {
                        szem["csalad_jarkedv_igenybevetele_09"].Value = "N";
                    }

                    // For these AlkMinNyugdijKod values, the base and contribution go to the
                    // nyugellatmanyban field and are proportioned whole. The jutalom is not
                    // handled separately.
                    if (
                        sz.AlkMinNyugdijKod == "1" ||
                        sz.AlkMinNyugdijKod == "2" ||
                        sz.AlkMinNyugdijKod == "3" ||
                        sz.AlkMinNyugdijKod == "6" ||
                        sz.AlkMinNyugdijKod == "7" ||
                        sz.AlkMinNyugdijKod == "8" ||
                        sz.AlkMinNyugdijKod == "9" ||
                        sz.AlkMinNyugdijKod == "10"
                         )
                    {
                        szem["nyugellatmanyban_reszes_nyugdij_jar_alap"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap, arany, utolso, jogviszonySzama);
                        szem["nyugdijjarulek_osszege_09"].ValueD = AranytSzamol(sz.NyugdijjJarulekOsszeg + sz.CsaladiKedvNyugdijjarOsszeg, arany, utolso, jogviszonySzama);
                        if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                        {
                            szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD = AranytSzamol(sz.CsaladiKedvNyugdijjarOsszeg, arany, utolso, jogviszonySzama);
                        }
                    }
                    else
                    {
                        // The jutalom is taken out of the proportioned base and written unscaled
                        // below.
                        szem["nyugdij_jar_alap"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap - sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom, arany, utolso, jogviszonySzama);
                        // For a single full segment all amounts are copied unscaled, with no
                        // proportioning.
                        if (arany == 1 && osszesOsztottJogviszony == 1)
                        {
                            szem["nyugdij_jar_koteles_jutalom"].ValueD_Ures = sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom;
                            szem["nyugdijjarulek_osszege_09"].ValueD = sz.NyugdijjJarulekOsszeg + sz.CsaladiKedvNyugdijjarOsszeg;
                            if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                            {
                                szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD = sz.CsaladiKedvNyugdijjarOsszeg;
                            }
                        }
                        else if (utolso)
                        {
                            szem["nyugdij_jar_koteles_jutalom"].ValueD_Ures = sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom;
                            // In the last segment the jutalom's own contribution is removed before
                            // proportioning and added back afterwards, so it lands on this segment
                            // in full. Example: contribution 20000 with a jutalom share of 1000
                            // and arany 0.6 gives 19000 - 11400 + 1000 = 8600.
                            decimal kotelesJutalomNyugdijJar = Szamfejtes.Nyugdijjarulek(sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom);
                            szem["nyugdijjarulek_osszege_09"].ValueD = AranytSzamol(sz.NyugdijjJarulekOsszeg - kotelesJutalomNyugdijJar + sz.CsaladiKedvNyugdijjarOsszeg, arany, utolso, jogviszonySzama) + kotelesJutalomNyugdijJar;
                            if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                            {
                                szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD = AranytSzamol(sz.CsaladiKedvNyugdijjarOsszeg - kotelesJutalomNyugdijJar, arany, utolso, jogviszonySzama) + kotelesJutalomNyugdijJar;
                            }
                        }
                        else
                        {
                            // Segments that are not last exclude the jutalom contribution
                            // entirely, because the last segment adds it back in full.
                            decimal kotelesJutalomNyugdijJar = Szamfejtes.Nyugdijjarulek(sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom);
                            szem["nyugdijjarulek_osszege_09"].ValueD = AranytSzamol(sz.NyugdijjJarulekOsszeg - kotelesJutalomNyugdijJar + sz.CsaladiKedvNyugdijjarOsszeg, arany, utolso, jogviszonySzama);
                            if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                            {
                                szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD = AranytSzamol(sz.CsaladiKedvNyugdijjarOsszeg - kotelesJutalomNyugdijJar, arany, utolso, jogviszonySzama);
                            }
                        }
                    }

                    // The amount paid is the contribution minus the cskedv part. Both are read
                    // from szem after the branches above.
                    szem["nyugdijjarulek_befiz_osszeg_09"].ValueD = szem["nyugdijjarulek_osszege_09"].ValueD - szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD;


                    // When an EU amount exists, only the two EU fields are written. The health,
                    // labour and cskedv-detail fields in the else branch are left unset for this
                    // segment.
                    if (sz.EUSzolgaltatasiJarulekOsszeg != null)
                    {
                        szem["eu_szolgaltatasi_jarulek"].ValueD = AranytSzamol(sz.EUSzolgaltatasiJarulekOsszeg ?? 0, arany, utolso, jogviszonySzama);
                        szem["eu_szolgaltatasi_jarulek_kedv"].ValueD_Ures = AranytSzamol(sz.EUSzolgaltatasiJarulekKedvezmeny ?? 0, arany, utolso, jogviszonySzama);
                    }
                    else
                    {
                        if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                        {
                            szem["term_egbizt_jar_cskedv_osszeg_09"].ValueD = AranytSzamol(sz.CsaladiKedvTermbenijarOsszeg, arany, utolso, jogviszonySzama);
                            szem["penzbeli_egbizt_jar_cskedv_osszeg_09"].ValueD = AranytSzamol(sz.CsaladiKedvPenzbenijarOsszeg, arany, utolso, jogviszonySzama);

                            szem["csaladi_jarkedv_alapja_09"].ValueD = AranytSzamol(cskedvOsszesAlapja, arany, utolso, jogviszonySzama);
                            // The cskedv amount is 15% of the proportioned base, so 100000 gives
                            // 15000. The key with the inner space is read back under the same
                            // spelling further down.
                            szem["csaladi_jarkedv_osszege _09"].ValueD = AranytSzamol(cskedvOsszesAlapja * 0.15M, arany, utolso, jogviszonySzama);

                            // For Tarsas1 companies with Ostermelo_Vallalkozo1, the actual amount
                            // is the sum of the three cskedv parts. Otherwise it equals the 15%
                            // figure.
                            if (vallalat.VTIPUS == Allando.VallalkozasTipusa.Tarsas1 && sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1)
                            {
                                szem["tarsas_vall_szemelyes_kozremuk_dija"].ValueD_Ures = AranytSzamol(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszegSum, arany, utolso, jogviszonySzama);
                                szem["csaladi_jarkedv_tenyleges_osszeg_09"].ValueD = szem["term_egbizt_jar_cskedv_osszeg_09"].ValueD + szem["penzbeli_egbizt_jar_cskedv_osszeg_09"].ValueD + szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD;
                            }
                            else
                            {
                                szem["csaladi_jarkedv_tenyleges_osszeg_09"].ValueD = szem["csaladi_jarkedv_osszege _09"].ValueD;
                            }
                        }

                        szem["term_egbizt_alap_09"].ValueD = AranytSzamol(sz.TermEgeszsegBiztJarulekAlap, arany, utolso, jogviszonySzama);
                        szem["term_egbizt_jar_befiz_osszeg_09"].ValueD = AranytSzamol(sz.TermEgeszsegBiztJarulekOsszeg, arany, utolso, jogviszonySzama);
                        // The total is the cskedv part plus the paid part, so the cskedv elements
                        // written above must be set first.
                        szem["term_egbizt_osszeg_09"].ValueD = szem["term_egbizt_jar_cskedv_osszeg_09"].ValueD + szem["term_egbizt_jar_befiz_osszeg_09"].ValueD;


                        szem["penzbeli_egbizt_alap_09"].ValueD = AranytSzamol(sz.PenzbeliEgeszsegBiztJarulekAlap, arany, utolso, jogviszonySzama);
                        szem["penzbeli_egbizt_jar_befiz_osszeg_09"].ValueD = AranytSzamol(sz.PenzbeliEgeszsegBiztJarulekOsszeg, arany, utolso, jogviszonySzama);
                        szem["penzbeli_egbizt_osszeg_09"].ValueD = szem["penzbeli_egbizt_jar_cskedv_osszeg_09"].ValueD + szem["penzbeli_egbizt_jar_befiz_osszeg_09"].ValueD;

                        // Code "2" is set either for Nyugdijas3 with Egyeb5, or for an
                        // employee-type record that is pensioned and has a zero amount.
                        if (sz.FOGMOD == Allando.FoglalkoztatasModja.Nyugdijas3 && sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
                            szem["pbeli_egbizt_osszeg_09_elmarad_oka"].Value = "2";

                        if (Szamfejtes.TipusJellegbol(sz.FOGJEL) == Szamfejtes.Tipus.Alkalmazott ||
                            Szamfejtes.TipusJellegbol(sz.FOGJEL) == Szamfejtes.Tipus.EgyszerusitettMez)
                            if (Szamfejtes.Nyugdijas(sz, true) && szem["penzbeli_egbizt_osszeg_09"].ValueD == 0)
                                szem["pbeli_egbizt_osszeg_09_elmarad_oka"].Value = "2";

                        szem["munkaerpiaci_jar_alap"].ValueD_Ures = AranytSzamol(sz.MunkaeroPiaciJarulekAlap, arany, utolso, jogviszonySzama);
                        szem["munkaerpiaci_jar_osszeg"].ValueD_Ures = AranytSzamol(sz.MunkaeroPiaciJarulekOsszeg, arany, utolso, jogviszonySzama);
                    }

                    // These company totals grow by each segment's cskedv parts. With several
                    // segments, the sum of the parts reaches the ceges dictionary.
                    ceges["csaladi_jarkedv_termegb_osszeg_osszesen"].ValueD_Ures += szem["term_egbizt_jar_cskedv_osszeg_09"].ValueD;
                    ceges["csaladi_jarkedv_penzegb_osszeg_osszesen"].ValueD_Ures += szem["penzbeli_egbizt_jar_cskedv_osszeg_09"].ValueD;
                    ceges["csaladi_jarkedv_nyugdij_osszeg_osszesen"].ValueD_Ures += szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD;


                    // The first matching case decides the code. A pensioned employee-type record
                    // with a zero amount gets "4" even when a later "2" case would also match.
                    if ((Szamfejtes.TipusJellegbol(sz.FOGJEL) == Szamfejtes.Tipus.Alkalmazott ||
                        Szamfejtes.TipusJellegbol(sz.FOGJEL) == Szamfejtes.Tipus.EgyszerusitettMez) &&
                        Szamfejtes.Nyugdijas(sz, true) && szem["munkaerpiaci_jar_osszeg"].ValueD == 0)
                    {
                        szem["munkaerpiaci_jar_elmarad_oka"].Value = "4";
                    }
                    else if (sz.EgyhaziSzemely ||
                        sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
                        szem["munkaerpiaci_jar_elmarad_oka"].Value = "2";

                    else if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 && szem["munkaerpiaci_jar_osszeg"].ValueD == 0)
                        szem["munkaerpiaci_jar_elmarad_oka"].Value = "2";

                    //Ez a blokk a végén!! 
                    decimal gyess = sz.SZTBEL.Where(tb => tb.NyugdijJarKoteles == true).Sum(tb => tb.ELLATAS);
                    // gyess sums the NyugdijJarKoteles rows. The other three sums are taken by
                    // KapcsolodoTavolletKod 3, 4 and 13. A row can count in gyess and also in one
                    // of the other three sums.
                    decimal gyedsz = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "3").Sum(tb => tb.ELLATAS);
                    decimal gyessk = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "4").Sum(tb => tb.ELLATAS);
                    decimal aplasido = sz.SZTBEL.Where(tb => tb.KapcsolodoTavolletKod == "13").Sum(tb => tb.ELLATAS);

                    // This block must follow the 09 amounts because it subtracts from
                    // nyugdijjarulek_osszege_09 and nyugdijjarulek_befiz_osszeg_09, which are
                    // written above.
                    if (gyess != 0 || gyedsz != 0 || gyessk != 0 || aplasido != 0)
                    {
                        MLapFejlec("0901", sz, szem);

                        szem["biztositas_tol_fejlec0901"].Value = datumforma(kezdet);
                        szem["biztositas_ig_fejlec0901"].Value = datumforma(veg);
                        szem["nyugdijkod0901"].Value = sz.AlkMinNyugdijKod ?? "0";
                        szem["alk_minosege_azonosito0901"].Value = AlkalmazasMinosegeKod(sz);
                        szem["jogviszony_tol_rovid_fejlec0901"].Value = JogviszonyTolRovidFejlec(sz);
                        szem["jogviszony_sorszam0901"].Value = jogviszonySzama.ToString("D3");

                        if (gyedsz != 0) szem["GYED_osszeg"].ValueD = AranytSzamol(gyedsz, arany, utolso, jogviszonySzama);

                        if (gyessk != 0) szem["GYES_osszeg"].ValueD = AranytSzamol(gyessk, arany, utolso, jogviszonySzama);

                        if (aplasido != 0) szem["GYET_aplasidij_osszeg"].ValueD = AranytSzamol(aplasido, arany, utolso, jogviszonySzama);

                        // 10% of gyess, proportioned and then rounded. The result is subtracted
                        // from the 09 contribution just below.
                        if (gyess != 0) szem["ellatas_nyugjar_osszeg"].ValueD = AranytSzamol(gyess * 10 / 100, arany, utolso, jogviszonySzama).Kerekit();

                        // This overwrites nyugdij_jar_alap with gyess also removed. It is written
                        // even in the AlkMinNyugdijKod branch that did not set this field.
                        szem["nyugdij_jar_alap"].ValueD = AranytSzamol(sz.NyugdijJarulekAlap - sz.NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom - gyess, arany, utolso, jogviszonySzama).Kerekit();
                        szem["nyugdijjarulek_osszege_09"].ValueD -= szem["ellatas_nyugjar_osszeg"].ValueD;

                        // Example: a paid amount of 30000 and a benefit contribution of 20000 give
                        // diff 10000, which leaves 10000 to pay and 20000 payable on the benefit.
                        // With 5000 and 20000, diff is -15000.
                        decimal diff = szem["nyugdijjarulek_befiz_osszeg_09"].ValueD - szem["ellatas_nyugjar_osszeg"].ValueD;
                        if (diff >= 0)
                        {
                            szem["nyugdijjarulek_befiz_osszeg_09"].ValueD -= szem["ellatas_nyugjar_osszeg"].ValueD;
                            szem["ellatas_cskedv_osszes_alapja"].ValueD_Ures = 0;
                            szem["ellatas_cskedv_osszes_osszege"].ValueD_Ures = 0;
                            szem["ellatas_cskedv_nyugjar_osszeg"].ValueD_Ures = 0;
                            szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD = szem["ellatas_nyugjar_osszeg"].ValueD;
                            szem["csalad_jarkedv_igenybevetele_0901"].Value = "N";
                        }
                        else
                        {
                            // In that negative case, the paid amount moves to the benefit, 15000
                            // becomes the cskedv amount, and 100000 becomes its base (15000 /
                            // 0.15).
                            szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD = szem["nyugdijjarulek_befiz_osszeg_09"].ValueD;
                            szem["nyugdijjarulek_befiz_osszeg_09"].ValueD = 0;

                            szem["ellatas_cskedv_nyugjar_osszeg"].ValueD = -1 * diff;
                            szem["ellatas_cskedv_osszes_osszege"].ValueD = -1 * diff;
                            szem["ellatas_cskedv_osszes_alapja"].ValueD = -1 * diff / 0.15M;
                            if (szem["csalad_jarkedv_igenybevetele_09"].Value == "I")
                            {
                                // The covered part is taken off the 09 cskedv amount only when the
                                // 09 flag is "I".
                                szem["nyugdijjarulek_cskedv_osszeg_09"].ValueD -= szem["ellatas_cskedv_nyugjar_osszeg"].ValueD;
                            }
                            szem["csalad_jarkedv_igenybevetele_0901"].Value = "I";
                        }

                        if (vallalat.TBKIFHELY == Allando.TBKifizetoHely.AltalanosI)
                            szem["kifizetohely_0901"].Value = "1";

                    }
                }



                // These totals run once per segment for non-Fejleszto records. They add the 09
                // paid amount and the 0901 payable amount of each segment.
                if (sz.AlkMinAzonosito == "46")
                {
                    ceges["tanulok_nyugjar"].ValueD_Ures += szem["nyugdijjarulek_befiz_osszeg_09"].ValueD + szem["ellatas_fizetendo_nyugjar_osszeg"].ValueD;
                    ceges["tanulok_term_ebjar"].ValueD_Ures += szem["term_egbizt_jar_befiz_osszeg_09"].ValueD;
                    ceges["tanulok_penzbeli_ebjar"].ValueD_Ures += szem["penzbeli_egbizt_jar_befiz_osszeg_09"].ValueD;
                }
            }
        }
    }
}
