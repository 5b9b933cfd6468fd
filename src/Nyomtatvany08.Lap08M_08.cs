/*
 * Fills the "08" page fields of a per-person form dictionary (szem) from one payroll record.
 * Lap08M_08 decides whether the page applies, collects the non-insured mark in the
 * "nem_biztositott" field and splits the payroll period into work-time intervals. It calls
 * Lap08M08_Ismetlodo once per interval, passing a running sequence number that becomes
 * szem.JogviszonySorszam and the three-digit "jogviszony_sorszam8" value.
 * Lap08M_08_NemfizetettTavollet writes the numbered unpaid-absence rows for a range and reports
 * whether it wrote any, which the apprentice branch uses to decide whether to write a page.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace Ber
{
    internal partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// Decides whether and how many 08 pages to write, returning early in each case that needs
        /// none; the incoming jogviszonySzama is replaced before any use.
        /// </summary>
        private void Lap08M_08(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            if (sz.EgyhaziSzemely) return;
            if (sz.NyugdijasSzovetkezetTag == true) return;

            // The starting sequence number comes from ElsoSzabadOldal for page "08", not from the
            // caller's argument.
            jogviszonySzama = ElsoSzabadOldal(szem, "08", 1);
            szem.JogviszonySorszam = jogviszonySzama;

            // Apprentice branch: writes at most one page covering the whole payroll period, and
            // only if the person leaves within the period or has unpaid absence; it always
            // returns, so none of the later rules apply.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3)
            {
                // An uninsured apprentice with no filled "szocho_tanuloszer_osszeg" amount gets no
                // page.
                if (sz.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3
                    && !szem["szocho_tanuloszer_osszeg"].KiVanToltve)
                    return;

                bool kiir = false;
                if (sz.Kilepes != null && sz.Kilepes.In(sz.SzamfejtesKezdet, sz.SzamfejtesVeg))
                {
                    kiir = true;
                    szem["mukaviszony_megszunes_datum"].Value = datumforma(sz.Kilepes.Value);
                    szem["aranyos_szolgalati_ido"].Value = "N";
                }

                // Passing true skips absences with code 41; the call writes the absence rows
                // before the header is known to be needed.
                if (Lap08M_08_NemfizetettTavollet(sz, szem, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, true))
                {
                    kiir = true;
                    szem["aranyos_szolgalati_ido"].Value = "N";
                }

                if (kiir)
                {
                    MLapFejlec("08", sz, szem);

                    szem["biztositas_tol_fejlec8"].Value = datumforma(sz.SzamfejtesKezdet);
                    szem["biztositas_ig_fejlec8"].Value = datumforma(sz.SzamfejtesVeg);
                    szem["nyugdijkod8"].Value = sz.AlkMinNyugdijKod ?? "0";
                    szem["alk_minosege_azonosito8"].Value = AlkalmazasMinosegeKod(sz);
                    szem["jogviszony_tol_rovid_fejlec8"].Value = JogviszonyTolRovidFejlec(sz);
                    // D3 pads to three digits, for example 7 becomes "007".
                    szem["jogviszony_sorszam8"].Value = jogviszonySzama.ToString("D3");
                }
                return;
            }

            // A student work contract whose "osszevont_adoalap_berjovedelem" value at index 1 is
            // zero gets no page.
            if (sz.HallgatoiMunkaszerzodes && szem["osszevont_adoalap_berjovedelem",1].ValueD == 0)
            {
                return;
            }

            // Egyeb civil eseten kell foglalkoztatasi jogviszony
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
            {
                // Only the first other-payment item decides the Egyeb case.
                var egyebJut = sz.SZEJUT.FirstOrDefault();
                if (egyebJut != null && egyebJut.SzamitasiMod == Allando.EgyebjutSzamitasiMod.Osszevon1)
                {
                    // For the merged calculation mode, a contribution-liable payment is marked
                    // non-insured only when the answer to the other-income question is false; a
                    // non-liable one is marked only if it has FEOR entries in the period,
                    // otherwise no page is written.
                    if (egyebJut.EgyeniJarulekKoteles)
                    {
                        if (sz.EgyebLeszeMasJovedelmeKerdes == false)
                            szem["nem_biztositott"].Value = "X";
                    }
                    else if (Segedeszkoz.OsszefuzFEOR(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg).Count != 0) szem["nem_biztositott"].Value = "X";
                    else return;
                }
                else
                {
                    if (sz.FejlesztoFoglalkoztatas != true) return;
                }
            }

            // Egyszerusitett foglalkoztatas nem kell 08 bejelentes
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) return;

            // Each of these four conditions can set the non-insured mark; none of the code here
            // clears it.
            if (sz.FOGMOD == Allando.FoglalkoztatasModja.KulfoldiSZMentes4) szem["nem_biztositott"].Value = "X";
            if (sz.TbjszerintNemBiztositott == true) szem["nem_biztositott"].Value = "X";
            if (Szamfejtes.Nyugdijas(sz,false)) szem["nem_biztositott"].Value = "X";
            if (sz.AlkMinAzonosito=="900") szem["nem_biztositott"].Value = "X";

            // Read once after all marks are set and passed to every page written below.
            var NemBiztositott = szem["nem_biztositott"].Value=="X";

            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
                    && sz.FOGMOD == Allando.FoglalkoztatasModja.Nyugdijas3
                    && vallalat.VTIPUS!=Allando.VallalkozasTipusa.Ostermelo3
                    && Segedeszkoz.OsszefuzFEOR(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg).Count == 0
                )
                return;

            // When the last working day falls in the month and year of the period start, every
            // interval becomes a page, and more pages may follow for the rest of the year and the
            // next year.
            if (sz.UtolsoMunkanap != null && sz.UtolsoMunkanap.Value.Month == sz.SzamfejtesKezdet.Month && sz.UtolsoMunkanap.Value.Year == sz.SzamfejtesKezdet.Year)
            {
                var TeljesIdoszakok = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, false);
                int i = 0;
                foreach (var ids in TeljesIdoszakok)
                {
                    Lap08M08_Ismetlodo(sz, szem, jogviszonySzama, ids.Kezdet, ids.Veg, ids.Kod, ids.Ertek, NemBiztositott);
                    jogviszonySzama++;
                    i++;
                }
                // Steps back so the counter equals the last number used; the blocks below
                // pre-increment. Example: start 5 with two intervals writes 5 and 6, the loop
                // leaves 7, this makes it 6, and an extension page gets 7.
                jogviszonySzama--;

                // Exit after the period end: one page from the first day of the next month to
                // December 31, capped by Korabbi with the exit date. The December check keeps
                // Month + 1 a valid month.
                if (sz.Kilepes != null && sz.Kilepes > sz.SzamfejtesVeg && sz.SzamfejtesVeg.Month != 12)
                {
                    jogviszonySzama++;
                    DateTime elsoNap = new DateTime(sz.SzamfejtesVeg.Year, sz.SzamfejtesVeg.Month + 1, 1);
                    DateTime utolsoNap = new DateTime(sz.SzamfejtesVeg.Year, 12, 31);
                    utolsoNap = Segedeszkoz.Korabbi(utolsoNap,sz.Kilepes.Value);
                    Lap08M08_Ismetlodo(sz, szem, jogviszonySzama, elsoNap, utolsoNap, sz.JOGVISZONY.MUNKATR,sz.HETIMIDO, NemBiztositott);
                }

                // Exit in a later year than the payroll year adds a page for the whole next year
                // with the same cap; both this and the block above can run for one record.
                if (sz.Kilepes != null && sz.Kilepes.Value.Year > Globalis.SzamfejtesiEvInt)
                {
                    jogviszonySzama++;
                    DateTime elsoNap = new DateTime(sz.SzamfejtesVeg.Year + 1, 1, 1);
                    DateTime utolsoNap = new DateTime(sz.SzamfejtesVeg.Year + 1, 12, 31);
                    utolsoNap = Segedeszkoz.Korabbi(utolsoNap, sz.Kilepes.Value);
                    Lap08M08_Ismetlodo(sz, szem, jogviszonySzama, elsoNap, utolsoNap, sz.JOGVISZONY.MUNKATR, sz.HETIMIDO, NemBiztositott);
                }

                return;
            }

            // In the usual case at most two intervals are written as pages.
            var Idoszakok = Segedeszkoz.OsszefuzMunkaido(sz.JOGVISZONY, sz.SzamfejtesKezdet, sz.SzamfejtesVeg, false);
            int kiirtIdoszakokSzama = 0;
            foreach (var ids in Idoszakok)
            {
                Lap08M08_Ismetlodo(sz, szem, jogviszonySzama, ids.Kezdet, ids.Veg, ids.Kod, ids.Ertek, NemBiztositott);
                jogviszonySzama++;
                kiirtIdoszakokSzama++;
                if (kiirtIdoszakokSzama == 2) return;
            }
        }
        /// <summary>
        /// Writes one 08 page for the kezdet to veg interval; returns before writing anything when
        /// the EU service contribution relief is set, though the caller still advances its counter.
        /// </summary>
        private void Lap08M08_Ismetlodo(SZAMFEJT sz, NyomtatvanyElemDictionary szem, int jogviszonySzama, DateTime kezdet, DateTime veg, string TeljesResz, decimal HetiMunkaido, bool NemBiztositott)
        {
            if (sz.EUSzolgaltatasiJarulekKedvezmeny != null) return; //EUSzolgaltatasiJarulekKedvezmeny, vagyis EU alatt a 08 nem kuldhető

            // Set before MLapFejlec so the header and the fields below go to this sequence number.
            szem.JogviszonySorszam = jogviszonySzama;

            MLapFejlec("08", sz, szem);
            // Re-applies the mark collected by the caller to this page.
            if (NemBiztositott) szem["nem_biztositott"].Value = "X";

            // Value "1" means the GYED/GYES reason for not applying the minimum contribution base;
            // any other reason gives "2".
            if (Szamfejtes.TipusJellegbol(sz.FOGJEL) == Szamfejtes.Tipus.Alkalmazott && SzamfejtesAlkalmazott.NemKellAlkalmazniMinimumJarulekAlapot(sz))
            {
                if (sz.JOGVISZONY.JarulekFizAlsoHatarNemAlkalmazottOk == Allando.JarulekFizAlsoHatarNemAlkOk.GYEDGYES1)
                    szem["tbj_minjar_nemkellalkalmazni"].Value = "1";
                else
                    szem["tbj_minjar_nemkellalkalmazni"].Value = "2";
            }

            szem["biztositas_tol_fejlec8"].Value = datumforma(kezdet);
            szem["biztositas_ig_fejlec8"].Value = datumforma(veg);
            szem["nyugdijkod8"].Value = sz.AlkMinNyugdijKod ?? "0";
            szem["alk_minosege_azonosito8"].Value = AlkalmazasMinosegeKod(sz);
            szem["jogviszony_tol_rovid_fejlec8"].Value = JogviszonyTolRovidFejlec(sz);
            szem["jogviszony_sorszam8"].Value = jogviszonySzama.ToString("D3");

            // FEOR codes are written unless the record is of the Egyeb type with developmental
            // employment.
            if (!Szamfejtes.JellegekTipusbol(Szamfejtes.Tipus.Egyeb).Contains(sz.FOGJEL) || sz.FejlesztoFoglalkoztatas != true)
            {
                var FEORLista = Segedeszkoz.OsszefuzFEOR(sz.JOGVISZONY, kezdet, veg);

                // Up to three FEOR entries fit on the page; any further entries are not written.
                if (FEORLista.Count > 0)
                {
                    szem["FEOR1kod"].Value = FEORLista[0].Kod;
                    szem["FEOR1tol"].Value = datumforma(FEORLista[0].Kezdet);
                    szem["FEOR1ig"].Value = datumforma(FEORLista[0].Veg);
                }
                if (FEORLista.Count > 1)
                {
                    szem["FEOR2kod"].Value = FEORLista[1].Kod;
                    szem["FEOR2tol"].Value = datumforma(FEORLista[1].Kezdet);
                    szem["FEOR2ig"].Value = datumforma(FEORLista[1].Veg);
                }
                if (FEORLista.Count > 2)
                {
                    szem["FEOR3kod"].Value = FEORLista[2].Kod;
                    szem["FEOR3tol"].Value = datumforma(FEORLista[2].Kezdet);
                    szem["FEOR3ig"].Value = datumforma(FEORLista[2].Veg);
                }
            }

            // Weekly hours go to the full-time slot only for code TeljesT; any other code is
            // treated as part-time.
            if (Szamfejtes.JellegekTipusbol(Szamfejtes.Tipus.Alkalmazott).Contains(sz.FOGJEL) || Szamfejtes.JellegekTipusbol(Szamfejtes.Tipus.Egyszerusitett).Contains(sz.FOGJEL) || (Szamfejtes.JellegekTipusbol(Szamfejtes.Tipus.Egyeb).Contains(sz.FOGJEL) && sz.FejlesztoFoglalkoztatas == true))
            {
                if (TeljesResz == Allando.MunkaidoTipus.TeljesT)
                {
                    szem["heti_munkaido_teljes"].ValueD = HetiMunkaido;
                    szem["heti_munkaido_teljes_tol"].Value = datumforma(kezdet);
                    szem["heti_munkaido_teljes_ig"].Value = datumforma(veg);
                }
                else
                {
                    szem["heti_munkaido_resz"].ValueD = HetiMunkaido;
                    szem["heti_munkaido_resz_tol"].Value = datumforma(kezdet);
                    szem["heti_munkaido_resz_ig"].Value = datumforma(veg);
                }
            }

            // The result is not used here; absences with code 41 are skipped when the record has a
            // vocational training contract.
            Lap08M_08_NemfizetettTavollet(sz, szem, kezdet, veg, sz.SzakkepzesiSzerzodes);

            // Proportional service time defaults to "N" and becomes "I" only for non-full-time
            // work where VanAranyosSzolgalatiIdoSzamitas holds for the interval.
            if (sz.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1 || vallalat.VTIPUS != Allando.VallalkozasTipusa.Tarsas1)
            {
                szem["aranyos_szolgalati_ido"].Value = "N";

                // Developmental employment of the Egyeb type keeps "N".
                if (Szamfejtes.JellegekTipusbol(Szamfejtes.Tipus.Egyeb).Contains(sz.FOGJEL) && sz.FejlesztoFoglalkoztatas == true)
                {
                }
                else
                    if (TeljesResz != Allando.MunkaidoTipus.TeljesT && Szamfejtes.VanAranyosSzolgalatiIdoSzamitas(sz, kezdet, veg)) szem["aranyos_szolgalati_ido"].Value = "I";
            }

            if (sz.Kilepes != null && sz.Kilepes.In(kezdet, veg))
            {
                szem["mukaviszony_megszunes_datum"].Value = datumforma(sz.Kilepes.Value);
            }

            // Overlap test treats a missing bound as open; the written range is then clipped to
            // the page interval, with missing bounds replaced by the year's first or last day
            // before clipping. Example: from March 10 with no end on an April 1 to June 30 page
            // gives April 1 to June 30.
            if (sz.JOGVISZONY.GYEDMelletiMunkavegzes && (sz.JOGVISZONY.GYEDMelletiMunkavegzesDatumTol ?? kezdet) <= veg && (sz.JOGVISZONY.GYEDMelletiMunkavegzesDatumIg ?? veg) >= kezdet)
            {
                szem["GYED_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(kezdet, sz.JOGVISZONY.GYEDMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja));
                szem["GYED_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(veg, sz.JOGVISZONY.GYEDMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja));
            }

            if (sz.JOGVISZONY.GYESMelletiMunkavegzes && (sz.JOGVISZONY.GYESMelletiMunkavegzesDatumTol ?? kezdet) <= veg && (sz.JOGVISZONY.GYESMelletiMunkavegzesDatumIg ?? veg) >= kezdet)
            {
                szem["GYES_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(kezdet, sz.JOGVISZONY.GYESMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja));
                szem["GYES_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(veg, sz.JOGVISZONY.GYESMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja));
            }

            if (sz.JOGVISZONY.OrokdijMelletiMunkavegzes == true && (sz.JOGVISZONY.OrokdijMelletiMunkavegzesDatumTol ?? kezdet) <= veg && (sz.JOGVISZONY.OrokdijMelletiMunkavegzesDatumIg ?? veg) >= kezdet)
            {
                szem["Orokdij_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(kezdet, sz.JOGVISZONY.OrokdijMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja));
                szem["Orokdij_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(veg, sz.JOGVISZONY.OrokdijMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja));
            }

            // A non-insured page never reports proportional service time.
            if (szem["nem_biztositott"].Value=="X") szem["aranyos_szolgalati_ido"].Value = "N";

            // For a sole trader in a Tarsas company the field is cleared to null, overriding any
            // value set above.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1 && vallalat.VTIPUS == Allando.VallalkozasTipusa.Tarsas1)
            {
                szem["aranyos_szolgalati_ido"].Value = null;
            }
        }
        /// <summary>
        /// Writes up to 13 unpaid-absence rows into fields numbered from 1 and returns true if at
        /// least one was written.
        /// </summary>
        private bool Lap08M_08_NemfizetettTavollet(SZAMFEJT sz, NyomtatvanyElemDictionary szem, DateTime kezdet, DateTime veg, bool szakmunkasVSzakkepzes)
        {
            // Filters by day of month only against the range's day numbers, excludes code 42 and
            // orders by start day; rows with a missing start or end day fail the comparisons.
            var tav = sz.SZTAVOL.Where(t => t.FIZETETT == false && t.TOL >= kezdet.Day && t.IG <= veg.Day && t.TAVOKAZ != 42).OrderBy(t => t.TOL);
            int i = 1;
            foreach (var t in tav)
            {
                // Slots run from 1 to 13; the fourteenth absence and later are dropped.
                if (i == 14) break;
                // A skipped code 41 absence does not use up a slot.
                if (szakmunkasVSzakkepzes && t.TAVOKAZ == 41) continue;

                szem["nem_fizetett_kod_" + i.ToString()].Value = t.TAVOK.JOGSZABALY;
                // Dates are rebuilt from the payroll year, the period month IDOSZAK and the stored
                // day.
                szem["nem_fizetett_tol_" + i.ToString()].Value = datumforma(new DateTime(Globalis.SzamfejtesiEvInt , sz.IDOSZAK, t.TOL ?? 0));
                szem["nem_fizetett_ig_"  + i.ToString()].Value = datumforma(new DateTime(Globalis.SzamfejtesiEvInt , sz.IDOSZAK, t.IG ?? 0));
                i++;
            }

            return i>1;
        }
    }
}
