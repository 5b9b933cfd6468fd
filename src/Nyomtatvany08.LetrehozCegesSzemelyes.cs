/*
 * Fills the 08 return: the company-level 08A header and address fields, the 0103 pages listing
 * employment relations with a labour-market allowance request dated in the period, the 0301 and
 * 0302 self-check pages, and one 08M personal sheet for each person who qualifies. LetrehozCeges
 * and the page methods write into the shared `ceges` dictionary. LetrehozSzemelyes first decides
 * whether a person gets a sheet at all. It then adds the sheet to nyomtatvanyLista and fills it
 * one calculation at a time through LetrehozSzemelyesSzamfejtes, updating person counters back on
 * `ceges`. Both public methods end by returning hibaLista.Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using System.Media;

using ClassExtensions;
using Ionic.Zip;

namespace Ber
{
    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// Lists, three per 0103 page, every employment relation whose labour-market allowance
        /// request flag is set and whose request date falls within KezdoDatum..VegDatum inclusive,
        /// sorted by family name and then given name.
        /// </summary>
        private void Lap08A_01_03(NyomtatvanyElemDictionary ceges)
        {
            // A null request date excludes the relation even when the request flag is set.
            List<JOGVISZONY> munkaeroPiacJV = (from j in Adatbazis.DB.Jogviszonyok(true)
                                               where j.MunkaeroPiacraAdokedvKerelem == true
                                                     && ((j.MunkaeroPiacraGyerKedvKerelemDatum != null) &&
                                                     (j.MunkaeroPiacraGyerKedvKerelemDatum >= this.KezdoDatum
                                                         && j.MunkaeroPiacraGyerKedvKerelemDatum <= this.VegDatum))
                                               orderby j.SZEMELY.VEZNEV, j.SZEMELY.UTONEV
                                               select j).ToList();

            List<JOGVISZONY> munkaeroPiacJV2 = (from j in Adatbazis.DB.Jogviszonyok(true)
                                                where j.MunkaeroPiacraAdokedvKerelem == true
                                                && ((j.MunkaeroPiacraGyerKedvKerelemDatum != null) &&
                                                    (j.MunkaeroPiacraGyerKedvKerelemDatum >= this.KezdoDatum
                                                        && j.MunkaeroPiacraGyerKedvKerelemDatum <= this.VegDatum))
                                                orderby j.SZEMELY.VEZNEV, j.SZEMELY.UTONEV
                                                select j).ToList();

            // Union drops items equal under the default comparer and keeps first-seen order. The
            // single enumerator is shared by all pages, so each page continues where the previous
            // one stopped.
            var jogviszonyEnumerator = munkaeroPiacJV.Union(munkaeroPiacJV2).GetEnumerator();

            // Ceiling division by three: 7 relations give (7+2)/3 = 3 pages, and 6 give 8/3 = 2.
            // With no relations the loop never runs and no 0103 page is written.
            for (int i = 1; i <= (munkaeroPiacJV.Union(munkaeroPiacJV2).Count() + 2) / 3; i++)
            {
                ceges.JogviszonySorszam = i;
                ALapFejlec("0103", ceges);
                ceges["lapszam_0103"].ValueD = i;
                for (int j = 1; j <= 3; j++)
                {
                    // Only the last page can run out early. With 7 relations, page 3 fills slot 1
                    // and then stops, leaving slots 2 and 3 untouched.
                    if (!jogviszonyEnumerator.MoveNext())
                    {
                        break;
                    }
                    var jogviszony = jogviszonyEnumerator.Current;
                    // The suffix j (1 to 3) selects the row slot on the current page, so each
                    // field name maps to one of three person blocks.
                    ceges["adoazon0103_" + j.ToString()].Value = jogviszony.SZEMELY.ADOAZON;
                    ceges["taj0103_" + j.ToString()].Value = jogviszony.SZEMELY.TAJ;
                    ceges["csaladi_titulus0103_" + j.ToString()].Value = jogviszony.SZEMELY.TITULUS;
                    ceges["csaladi_vnev0103_" + j.ToString()].Value = jogviszony.SZEMELY.VEZNEV;
                    ceges["csaladi_knev0103_" + j.ToString()].Value = jogviszony.SZEMELY.UTONEV;
                    ceges["szuletesi_vnev0103_" + j.ToString()].Value = jogviszony.SZEMELY.LVEZNEV;
                    ceges["szuletesi_knev0103_" + j.ToString()].Value = jogviszony.SZEMELY.LUTONEV;
                    ceges["anyja_szuletesi_vnev0103_" + j.ToString()].Value = jogviszony.SZEMELY.AVEZNEV;
                    ceges["anyja_szuletesi_knev0103_" + j.ToString()].Value = jogviszony.SZEMELY.AUTONEV;
                    ceges["szuletesi_hely0103_" + j.ToString()].Value = jogviszony.SZEMELY.SZULHELY;
                    // A missing birth date is passed to datumforma as DateTime.MinValue, not
                    // skipped.
                    ceges["szuletesi_ido0103_" + j.ToString()].Value = datumforma(jogviszony.SZEMELY.SZULIDO ?? DateTime.MinValue, false);
                    ceges["alkmin0103_" + j.ToString()].Value = jogviszony.ALKMINAZON;
                    // Both branches write the same start date. Only the "kerelmezi" mark differs:
                    // "X" when the three-child flag is true, and empty when it is false or null.
                    if (jogviszony.MunkaeroPiacra3GyerKedv == true)
                    {
                        ceges["kedvemzeny_kezdet0103_" + j.ToString()].Value = datumforma(jogviszony.MunkaeroPiacraGyerKedvKerelemDatum ?? DateTime.MinValue, false);
                        ceges["kerelmezi0103_" + j.ToString()].Value = "X";
                    }
                    else
                    {
                        ceges["kedvemzeny_kezdet0103_" + j.ToString()].Value = datumforma(jogviszony.MunkaeroPiacraGyerKedvKerelemDatum ?? DateTime.MinValue, false);
                        ceges["kerelmezi0103_" + j.ToString()].Value = "";
                    }
                }
            }
        }
        /// <summary>
        /// Writes the 0301 header, then copies each stored self-check entry for this month and form
        /// Ny08 into the field named by its Cimke.
        /// </summary>
        private void Lap08A_03_01(NyomtatvanyElemDictionary ceges)
        {
            ALapFejlec("0301", ceges);
            foreach (var onAtalEl in vallalat.OnellenorzesAdatlapAdat.Where(o => o.Idoszak == Honap && o.Nyomtatvany == Allando.NyomtatvanyTipus.Ny08))
            {
                // A numeric value takes precedence. An entry with both values null writes nothing,
                // so the field keeps whatever it held.
                if (onAtalEl.SzamErtek != null)
                {
                    ceges[onAtalEl.Cimke].ValueD = onAtalEl.SzamErtek ?? 0.0M;
                }
                else if (onAtalEl.StringErtek != null)
                {
                    ceges[onAtalEl.Cimke].Value = onAtalEl.StringErtek;
                }
            }

        }
        /// <summary>
        /// Uses the same filter as Lap08A_03_01, so both pages receive the same set of entries,
        /// each written to the field its Cimke names.
        /// </summary>
        private void Lap08A_03_02(NyomtatvanyElemDictionary ceges)
        {
            ALapFejlec("0302", ceges);
            foreach (var onAtalEl in vallalat.OnellenorzesAdatlapAdat.Where(o => o.Idoszak == Honap && o.Nyomtatvany == Allando.NyomtatvanyTipus.Ny08))
            {
                if (onAtalEl.SzamErtek != null)
                {
                    ceges[onAtalEl.Cimke].ValueD = onAtalEl.SzamErtek ?? 0.0M;
                }
                else if (onAtalEl.StringErtek != null)
                {
                    ceges[onAtalEl.Cimke].Value = onAtalEl.StringErtek;
                }
            }

        }
        /// <summary>
        /// Fills the company-level 08A fields: return type, barcode, filer data, name or individual
        /// entrepreneur data, and seat and mailing address.
        /// </summary>
        public new int LetrehozCeges(NyomtatvanyElemDictionary ceges, nyomtatvany ny08A)
        {
            FejlecKitoltes08A(ny08A, false);
            // Correction maps to "H". Self-check and the combined correction-plus-self-check both
            // map to "O". Any other type leaves bevallas_jelleg as it was.
            if (Tipus == BevallasTipus.helyesbites)
            {
                ceges["bevallas_jelleg"].Value = "H";
            }
            else if (Tipus == BevallasTipus.onellenorzes)
            {
                ceges["bevallas_jelleg"].Value = "O";
            }
            else if (Tipus == BevallasTipus.helyesbitesESOnellenorzes)
            {
                ceges["bevallas_jelleg"].Value = "O";
            }
            // The faulty barcode is written only when present, so an ordinary return carries no
            // vonalkod value from here.
            if (HibasVonalkod.NotNullOrEmpty())
            {
                ceges["vonalkod"].Value = HibasVonalkod;
            }
            ceges["bev_tipus"].Value = Adatbazis.DB.vallalat.FELVEG;
            // A null FELSZKOD becomes an empty string instead of failing on ToString.
            ceges["bev_fajta"].Value = Adatbazis.DB.vallalat.FELSZKOD == null ? "" : Adatbazis.DB.vallalat.FELSZKOD.ToString();
            JOGVISZONY egyeniCegFoJogv = Segedeszkoz.EgyeniCegFoJogviszony(vallalat);
            // A main employment relation marks an individual enterprise, filled with the owner's
            // personal name and tax ID. Without one, only the company name is written.
            if (egyeniCegFoJogv != null)
            {
                ceges["egyv_csaladi_titulus"].Value = egyeniCegFoJogv.SZEMELY.TITULUS;
                ceges["egyv_csaladi_vnev"].Value = egyeniCegFoJogv.SZEMELY.VEZNEV;
                ceges["egyv_csaladi_knev"].Value = egyeniCegFoJogv.SZEMELY.UTONEV;
                // The name from after the change (E* fields) is used only when the change date
                // lies inside the period. With a period of 1 to 31 March, a change on 15 March
                // uses the new name, while a change on 10 April or a null date keeps the base
                // name.
                if ((egyeniCegFoJogv.SZEMELY.NEVVALTDATUM ?? DateTime.MinValue) <= this.VegDatum)
                {
                    if ((egyeniCegFoJogv.SZEMELY.NEVVALTDATUM ?? DateTime.MinValue) >= this.KezdoDatum)
                    {
                        ceges["egyv_csaladi_titulus"].Value = egyeniCegFoJogv.SZEMELY.ETITULUS;
                        ceges["egyv_csaladi_vnev"].Value = egyeniCegFoJogv.SZEMELY.EVEZNEV;
                        ceges["egyv_csaladi_knev"].Value = egyeniCegFoJogv.SZEMELY.EUTONEV;
                    }
                }
                ceges["adoazonosito_jel"].Value = Segedeszkoz.EgyeniCegAdoazonosito(vallalat);
                // The family farm registration number is filled only for this enterprise type.
                if (vallalat.VTIPUS == Allando.VallalkozasTipusa.Ostermelo3)
                {
                    ceges["csaladi_gazdalkodas_nyilvantartasi_szam"].Value = egyeniCegFoJogv.CSALGAZD;
                }
            }
            else
            {
                ceges["vallalat_nev"].Value = vallalat.VNEV;
            }
            ceges["adoszam"].Value = vallalat.ADOSZAM;
            ceges["kezdo_datum"].Value = datumforma(this.KezdoDatum, false);
            ceges["veg_datum"].Value = datumforma(this.VegDatum, false);
            ceges["szekhely_iranyitoszam"].Value = vallalat.IRSZAM;
            ceges["szekhely_varos"].Value = vallalat.HELYSEG;
            ceges["szekhely_kozter_nev"].Value = vallalat.UTCA;
            ceges["szekhely_kozter_jelleg"].Value = vallalat.KOZTER;
            ceges["szekhely_hazszam"].Value = vallalat.HAZSZAM;
            ceges["ugyintezo_telefonszama"].Value = vallalat.TELEFON;
            ceges["ugyintezo_neve"].Value = vallalat.UGYINT;
            // Without a separate mailing address, the seat address is copied into the mailing
            // fields, so those fields are filled in both cases.
            if (vallalat.VANLEVCIM == true)
            {
                ceges["levelezesi_iranyitoszam"].Value = vallalat.LIRSZAM;
                ceges["levelezesi_varos"].Value = vallalat.LHELYSEG;
                ceges["levelezesi_kozter_jelleg"].Value = vallalat.LKOZTER;
                ceges["levelezesi_kozter_nev"].Value = vallalat.LUTCA;
                ceges["levelezesi_hazszam"].Value = vallalat.LHAZSZAM;
                ceges["levelezesi_epulet"].Value = vallalat.LEPULET;
                ceges["levelezesi_lepcsohaz"].Value = vallalat.LLEPCSO;
                ceges["levelezesi_emelet"].Value = vallalat.LEMELET;
                ceges["levelezesi_ajto"].Value = vallalat.LAJTO;
            }
            else
            {
                ceges["levelezesi_iranyitoszam"].Value = vallalat.IRSZAM;
                ceges["levelezesi_varos"].Value = vallalat.HELYSEG;
                ceges["levelezesi_kozter_jelleg"].Value = vallalat.KOZTER;
                ceges["levelezesi_kozter_nev"].Value = vallalat.UTCA;
                ceges["levelezesi_hazszam"].Value = vallalat.HAZSZAM;
                ceges["levelezesi_epulet"].Value = vallalat.EPULET;
                ceges["levelezesi_lepcsohaz"].Value = vallalat.LEPCSO;
                ceges["levelezesi_emelet"].Value = vallalat.EMELET;
                ceges["levelezesi_ajto"].Value = vallalat.AJTO;
            }
            ceges["szekhely_epulet"].Value = vallalat.EPULET;
            ceges["szekhely_lepcsohaz"].Value = vallalat.LEPCSO;
            ceges["szekhely_emelet"].Value = vallalat.EMELET;
            ceges["szekhely_ajto"].Value = vallalat.AJTO;
            // The TBJ 56/A field is written only when Szamfejtes.TBJ56ASzerint() holds.
            if (Szamfejtes.TBJ56ASzerint())
            {
                ceges["tbj56a"].Value = vallalat.TBj56ATipus;
            }
            return hibaLista.Count;
        }
        /// <summary>
        /// Builds the 08M sheet for one person from their payroll calculations for Honap, or
        /// returns without a sheet when none of them has anything to report.
        /// </summary>
        public new int LetrehozSzemelyes(SZEMELY szemely, NyomtatvanyElemDictionary ceges)
        {
            var szamf = Szamfejtesek(Szemelyek, Honap, szemely);
            // With no calculations, the method returns before the person is counted or any sheet
            // is created.
            if (szamf == null || szamf.Count() == 0)
            {
                return hibaLista.Count;
            }
            // Skipped when every calculation is a student work contract and the combined tax base
            // plus the mother-of-four allowance sums to zero.
            if (szamf.All(sz => sz.HallgatoiMunkaszerzodes == true) && (szamf.Sum(sz => sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg) == 0.0M))
            {
                return hibaLista.Count;
            }
            // Skipped when every calculation has no social contribution or personal contributions,
            // uses the NemN advance method, and has an empty or null AlkMinAzonosito.
            if (szamf.All(sz => sz.NincsSzochoEsEgyeniJarulek == true && sz.SZJAElolegLevonasModja == Allando.SZJAFizetesModja.NemN
                && (sz.AlkMinAzonosito == null || sz.AlkMinAzonosito == "")))
            {
                return hibaLista.Count;
            }

            // The following checks apply only when every calculation is of type Egyeb5.
            if (!szamf.Any(s => s.FOGJEL
                        != Allando.FoglalkoztatasJellege.Egyeb5))
            {
                // Other-income items count with KeziAdoAlap, falling back to AdoAlap. A zero total
                // with no Osszevon1 item skips the person. No items at all also gives zero and
                // skips.
                if (szamf.SelectMany(s => s.SZEJUT)
                    .Sum(szej => szej.KeziAdoAlap ?? szej.AdoAlap) == 0.0M)
                {
                    if (!szamf.SelectMany(s => s.SZEJUT)
                        .Any(szej => szej.SzamitasiMod
                        == Allando.EgyebjutSzamitasiMod.Osszevon1))
                    {
                        return hibaLista.Count;
                    }
                }

                // Skipped when every other-income item is non-monetary (NemPenzbeli3). This runs
                // even if the zero-base check above passed.
                if (!szamf.SelectMany(s => s.SZEJUT)
                    .Any(szej => szej.SzamitasiMod
                    != Allando.EgyebjutSzamitasiMod.NemPenzbeli3))
                {
                    return hibaLista.Count;
                }
            }
            // Counted only after every skip check has passed, so maganszemelyek_szama matches the
            // number of 08M sheets created here.
            ceges["maganszemelyek_szama"].ValueD++;
            nyomtatvany ny08M = new nyomtatvany();
            // The sheet is added to the list before it is filled. NyomtatvanybaFeltolt later
            // receives it by reference.
            nyomtatvanyLista.Add(ny08M);
            FejlecKitoltes08M(ny08M, false);
            // Row number on the personal sheet. It is not advanced after an
            // EgyszerusitettFoglalkoztatas6 calculation, so the next calculation reuses that row.
            int sorsz = 1;
            int bejelentettMunkavallalokSzama = 0;
            // The personal field set is named from the calculation year plus "08M" and is shared
            // by all of this person's calculations.
            NyomtatvanyElemDictionary ny08M_Dict = new NyomtatvanyElemDictionary(Segedeszkoz.SzamfDatumEv + "08M", this);
            bool nyugdijMellett = false;
            foreach (var szf in szamf)
            {
                // The worker counter is passed by reference, so it accumulates across all of this
                // person's calculations.
                LetrehozSzemelyesSzamfejtes(szf, ny08M_Dict, ceges, sorsz, ny08M, szemely, ref bejelentettMunkavallalokSzama);
                // After each calculation, the pension code fields 8 to 12 are scanned for the
                // three working-beside-pension codes. One match is enough to set the flag.
                for (int j = 8; j <= 12; j++)
                {
                    if (ny08M_Dict["nyugdijkod" + j.ToString()].Value == Allando.NyugdijKod08.Rehabilitacios2011_3
                        || ny08M_Dict["nyugdijkod" + j.ToString()].Value == Allando.NyugdijKod08.NokKedvezmenyes7
                        || ny08M_Dict["nyugdijkod" + j.ToString()].Value == Allando.NyugdijKod08.KorhatertBetoltott8)
                    {
                        nyugdijMellett = true;
                        break;
                    }
                }
                if(szf.FOGJEL != Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
                {
                    sorsz++;
                }
            }
            // The flag is per person, so nyugdij_mellett_fogl_szama grows by at most one, however
            // many calculations matched.
            if (nyugdijMellett)
            {
                ceges["nyugdij_mellett_fogl_szama"].ValueD_Ures++;
            }
            NyomtatvanybaFeltolt(ref ny08M, ref ny08M_Dict, szemely);
            return hibaLista.Count;
        }
    }
}
