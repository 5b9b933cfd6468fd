/*
 * Fills the personal sheet of form 08 for one payroll record. It writes the period dates, the
 * employer's tax data, agricultural producer data and the employee's identity and name history,
 * then sets the correction flags. It then calls the Lap08M_* methods in a fixed order and marks
 * foreign residency if any EU income field is filled. Employee data comes from the aktualisSzemely
 * field, not from the szemely parameter. Every exit returns the current size of hibaLista.
 */
using Ber.Konstans;
using ClassExtensions;
using System;
using System.Linq;

namespace Ber
{
    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        #region Szemelyes-nyomtatvany

        /// <summary>
        /// Itt hozzuk létre a 08-SZEMÉLYES bérelszámolás nyomtatványt
        /// </summary>
        public int LetrehozSzemelyesSzamfejtes(
            SZAMFEJT sz,
            NyomtatvanyElemDictionary szem,
            NyomtatvanyElemDictionary ceges,
            int jogviszonySzama,
            nyomtatvany ny08M,
            SZEMELY szemely,
            ref int egyszerusitettJogviszonySzam)
        {
            szem.JogviszonySorszam = 1;

            // Bevallási időszak kezdő és végdátuma
            szem["kezdo_datum"].Value = datumforma(KezdoDatum, false);
            szem["veg_datum"].Value = datumforma(VegDatum, false);

            // Munkáltatói (adóalanyi) adatok
            szem["adoszam"].Value = vallalat.ADOSZAM;

            // Ellenőrizzük, hogy egyéni vállapkozónál rögzítésre kerültek-e a tulajdonosi adatok
            JOGVISZONY egyeniCegFoJogv = Segedeszkoz.EgyeniCegFoJogviszony(vallalat, 0);
            // When a main employment relationship of an individual entrepreneur is found, only the
            // owner's tax ID and names are written. Otherwise only the company name is written, so
            // the two sets of fields are never both filled.
            if (egyeniCegFoJogv != null)
            {
                szem["adozo_adoazonosito_jel"].Value = egyeniCegFoJogv.SZEMELY.ADOAZON;
                szem["adozo_csaladi_titulus"].Value = egyeniCegFoJogv.SZEMELY.TITULUS;
                szem["adozo_csaladi_vnev"].Value = egyeniCegFoJogv.SZEMELY.VEZNEV;
                szem["adozo_csaladi_knev"].Value = egyeniCegFoJogv.SZEMELY.UTONEV;
            }
            else
            {
                szem["vallalat_nev"].Value = vallalat.VNEV;
            }

            if (vallalat.VTIPUS == Allando.VallalkozasTipusa.Ostermelo3)
            {
                szem["ostermelo_igszam"].Value = sz.JOGVISZONY.OSTERMIG;
            }

            SZEJUT SzeJut;
            // Only the first SZEJUT entry is examined. If it maps to row 401, the producer tax
            // number, registration number and family farm number are copied, and the registration
            // number may overwrite the value set for Ostermelo3.
            if (sz.JOGVISZONY.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Egyeb5)
            {
                SzeJut = sz.SZEJUT.FirstOrDefault();
                if (SzeJut != null)
                    if (SzeJut.N08Sor == Allando.Egyebjut08Sor.Sor_401) {
                        szem["mg_adoszama"].Value = sz.JOGVISZONY.MGADOSZ;
                        szem["ostermelo_igszam"].Value = sz.JOGVISZONY.OSTERMIG;
                        szem["csaladi_gazd_nyszam"].Value = sz.JOGVISZONY.CSALGAZD;
                    }
            }

            // Bérezett dolgozó adatai
            szem["szemely_adoazon_jel"].Value = aktualisSzemely.ADOAZON;
            // NEME is a nullable bool: true becomes "1", false becomes "2", and null leaves the
            // field unset.
            if (aktualisSzemely.NEME != null)
                szem["neme"].Value = aktualisSzemely.NEME == true ? "1" : "2";
            // The country is looked up by citizenship code. If none matches, citizenship stays
            // empty, and the same orszag is reused for the foreign-residency state at the end.
            Konstans.Orszag orszag = CSVReader.Orszag.FirstOrDefault(o => o.OrszagAzon == aktualisSzemely.ALLAMPOLG);
            if (orszag != null)
                szem["allampolgarsag"].Value = orszag.ISO3166;
            szem["csaladi_titulus"].Value = aktualisSzemely.TITULUS;
            szem["csaladi_vnev"].Value = aktualisSzemely.VEZNEV;
            szem["csaladi_knev"].Value = aktualisSzemely.UTONEV;
            // A missing name-change date becomes DateTime.MinValue, which falls before KezdoDatum
            // in practice. Previous names are therefore written only when a real change date lies
            // within the period, with both ends inclusive.
            if ((aktualisSzemely.NEVVALTDATUM ?? DateTime.MinValue) <= this.VegDatum && (aktualisSzemely.NEVVALTDATUM ?? DateTime.MinValue) >= this.KezdoDatum)
            {
                szem["elozo_titulus"].Value = aktualisSzemely.ETITULUS;
                szem["elozo_vnev"].Value = aktualisSzemely.EVEZNEV;
                szem["elozo_knev"].Value = aktualisSzemely.EUTONEV;
            }
            // Both stored birth names must be present to be used. If either is empty, the current
            // surname and given name are written as the birth name.
            if (aktualisSzemely.LVEZNEV.NullOrEmpty() || aktualisSzemely.LUTONEV.NullOrEmpty()) // Ha nincs az egyiknek tartalma, akkor nincs mit tenni
            {
                szem["szuletesi_vnev"].Value = aktualisSzemely.VEZNEV;
                szem["szuletesi_knev"].Value = aktualisSzemely.UTONEV;
            }
            else
            {
                szem["szuletesi_vnev"].Value = aktualisSzemely.LVEZNEV;
                szem["szuletesi_knev"].Value = aktualisSzemely.LUTONEV;
            }
            szem["anyja_szuletesi_vnev"].Value = aktualisSzemely.AVEZNEV;
            szem["anyja_szuletesi_knev"].Value = aktualisSzemely.AUTONEV;
            szem["szuletesi_hely"].Value = aktualisSzemely.SZULHELY;
            szem["tajszam"].Value = aktualisSzemely.TAJ;
            // A missing birth date is formatted as DateTime.MinValue rather than left empty.
            szem["szuletesi_ido"].Value = datumforma(aktualisSzemely.SZULIDO != null ? aktualisSzemely.SZULIDO.Value : DateTime.MinValue, false);

            // For a plain correction with TJeloles set, the method marks "T" and returns at once.
            // This skips secondary-job data, the Tbj flag and every page method. A self-revision
            // sets no flag, and a combined correction and self-revision sets "H".
            if (Tipus == NyomtatvanyAlap.BevallasTipus.helyesbites)
            {
                szem["jelolje_helyesbites"].Value = "H";
                if (TJeloles == true)
                {
                    szem["TJeloles"].Value = "T";
                    return hibaLista.Count;
                }
            }
            else if (Tipus != NyomtatvanyAlap.BevallasTipus.onellenorzes)
            {
                if (Tipus == NyomtatvanyAlap.BevallasTipus.helyesbitesESOnellenorzes)
                    szem["jelolje_helyesbites"].Value = "H";
            }

            // Ha van másodállás bejelentve
            if (sz.JOGVISZONY.MASHOLTAG == true)
            {
                szem["tarsas_vallalk_adoszam"].Value = sz.JOGVISZONY.MASHOLASZ;
                szem["tarsas_vallalk_nev"].Value = sz.JOGVISZONY.MASHOLNEV;
            }

            // 56.§-os Tbj (M00)
            if (Szamfejtes.TBJ56ASzerint())
                szem["Tbj_56_M"].Value = "X";

            // The page methods run in page order and share the same szem and ceges dictionaries.
            // RegiTbjSzerint selects which page 09 variant runs, and Lap08M_12 may change
            // egyszerusitettJogviszonySzam through the ref argument.
            Lap08M_04_05(sz, szem, ceges, jogviszonySzama);
            Lap08M_06(sz, szem, ceges, jogviszonySzama);
            Lap08M_07(sz, szem, ceges, jogviszonySzama);
            Lap08M_08(sz, szem, ceges, jogviszonySzama);
            if (sz.RegiTbjSzerint == true)
                Lap08M_09(sz, szem, ceges, jogviszonySzama);
            else
                Lap08M_09UjTbj(sz, szem, ceges, jogviszonySzama);
            Lap08M_10(sz, szem, ceges, jogviszonySzama);
            Lap08M_11(sz, szem, ceges, jogviszonySzama);
            Lap08M_12(sz, szem, ceges, jogviszonySzama, ref egyszerusitettJogviszonySzam);

            // Ha van legalább 1 ilyen kitöltött mező, akkor 08 nyomtatványok "F" lapjának kitöltése
            if (szem["EU_szemely_tiszteletdij"].KiVanToltve ||
                szem["EU_szemely_ingatlan"].KiVanToltve ||
                szem["EU_mastagallam_jovedelem"].KiVanToltve)
            {
                // This check runs only after the page methods, because they are what fill the EU
                // income fields it tests.
                szem["kulfoldi_illetekessegu"].Value = "X";
                if (orszag != null)
                    szem["kulfoldi_illetekessegu_allam"].Value = orszag.ISO3166;
            }

            return hibaLista.Count;
        }

        #endregion
    }
}
