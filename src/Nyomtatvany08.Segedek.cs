/*
 * Helpers for the 08 return: they pick which monthly payroll records (SZAMFEJT) and employment
 * relationships go on the form, convert cost-accounting declaration codes and dates into form
 * values, and fill the M sheets of taken-over agricultural primary producers (Ostermelo).
 * Szamfejtesek and JogviszonyokNyomtatvanyon apply largely the same exclusion rules, one to
 * in-memory person data and one to a database query. MgOstermelokEgyebJogviszonyainakAtvetele
 * drives the producer pages: for each producer it creates a form, fills the front page, adds the
 * 06 sheet unless TJeloles is set, and then loads the result. The fill methods read shared
 * instance state such as vallalat, KezdoDatum, VegDatum, Tipus, TJeloles and hibaLista.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MgOStermelokAtvetele;

namespace Ber
{
    internal partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// One logger per declaring type, shared by every instance.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Takes the relationships of the given szemely, or of all szemelyek when it is null. It
        /// filters them and their payroll records, then keeps the current, non-intra-month records
        /// of month honap. Returns null only when the filtered relationship sequence is null.
        /// </summary>
        private IEnumerable<SZAMFEJT> Szamfejtesek(List<SZEMELY> szemelyek, int honap, SZEMELY szemely = null)
        {
            IEnumerable<SZAMFEJT> szamfejtesek = null;
            IEnumerable<JOGVISZONY> jogviszonyok = null;
            if (szemely != null)
            {
                jogviszonyok = szemely.JOGVISZONY;
            }
            else
            {
                jogviszonyok = szemelyek.SelectMany(s => s.JOGVISZONY);
            }
            // Keeps only relationships whose kind is one of the seven listed employment kinds.
            jogviszonyok = jogviszonyok.Where(j => j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
                || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Alkalmazott2 || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3
                || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4 || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Egyeb5
                || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Bedolgozo7 || j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6);
            if (jogviszonyok != null)
            {
                // Removes records of individual entrepreneurs taxed as KATA4, records flagged
                // KATA, and intra-month (HOKOZI) records. A null SZJA mode is compared as "", so
                // it never counts as KATA4.
                IEnumerable<SZAMFEJT> szamfejt =
                    jogviszonyok.SelectMany(j => j.SZAMFEJT).Where(
                        j =>
                        ((j.EgyeniVallalkozoSZJASzamitasiMod ?? "") != Allando.EgyeniSZJAFizetesModja.KATA4
                        || j.VallalatTipus != Allando.VallalkozasTipusa.Egyeni2)
                        && j.KATA == false
                        && j.HOKOZI == false
                        );
                // Drops an individual entrepreneur's own relationship of kind
                // Ostermelo_Vallalkozo1.
                szamfejt =
                    szamfejt.Where(
                        j =>
                        j.VallalatTipus != Allando.VallalkozasTipusa.Egyeni2
                        || j.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
                        );
                // Same rule for a primary-producer company: its own Ostermelo_Vallalkozo1 records
                // are dropped.
                szamfejt =
                    szamfejt.Where(
                        j =>
                        j.VallalatTipus != Allando.VallalkozasTipusa.Ostermelo3
                        || j.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1
                        );
                // An uninsured apprentice with a zero SZJA base is dropped. Example:
                // SzakmunkasTanulo3, NemBiztositott3 and SZJAAlap 0 is removed, but the same
                // record with SZJAAlap 5000 stays.
                szamfejt =
                    szamfejt.Where(
                        sz =>
                        sz.FOGJEL != Allando.FoglalkoztatasJellege.SzakmunkasTanulo3
                        || sz.SzakmTanJarulekFizMod != Allando.SzakmunkasTanJarulekFiz.NemBiztositott3
                        || sz.SZJAAlap != 0
                        );
                if (szamfejt != null)
                {
                    // For all persons, records are ordered by person identifier and then by
                    // employment kind.
                    if (szemely == null)
                        szamfejtesek = (szamfejt.Where(s => s.IDOSZAK == honap && s.AKTUALIS && s.HOKOZI == false).OrderBy(s => s.JOGVISZONY.SZEMELYAZ).ThenBy(s => s.FOGJEL));
                    else
                    {
                        // For one person, employees, public workers and home workers come first,
                        // ordered by kind and then by entry date.
                        szamfejtesek = szamfejt.Where(s => s.IDOSZAK == honap && s.AKTUALIS && s.HOKOZI == false).
                            Where(s => s.FOGJEL == Allando.FoglalkoztatasJellege.Alkalmazott2
                                   || s.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4
                                   || s.FOGJEL == Allando.FoglalkoztatasJellege.Bedolgozo7
                                   ).
                                   OrderBy(s => s.FOGJEL).ThenBy(s => s.Belepes);
                        // Union yields the first group and then the remaining kinds in their own
                        // order. It also drops any record already yielded, so the first group
                        // keeps its place at the front.
                        szamfejtesek = szamfejtesek.Union(szamfejt.Where(s => s.IDOSZAK == honap && s.AKTUALIS && s.HOKOZI == false).
                                                Where(s => s.FOGJEL != Allando.FoglalkoztatasJellege.Alkalmazott2 &&
                                                        s.FOGJEL != Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4 &&
                                                        s.FOGJEL != Allando.FoglalkoztatasJellege.Bedolgozo7).
                                                OrderBy(s => s.FOGJEL).ThenBy(s => s.Belepes));
                    }
                }
            }
            return szamfejtesek;
        }

        /// <summary>
        /// Static variant that queries the current payroll records for the single-month range
        /// honap..honap. It applies the KATA, producer and apprentice filters and returns each
        /// record's relationship. There is no HOKOZI filter here, and KATA is tested as != true, so
        /// a null flag is kept. A relationship with several matching records appears once per
        /// record.
        /// </summary>
        public static IEnumerable<JOGVISZONY> JogviszonyokNyomtatvanyon(int honap)
        {
            return
            Adatbazis.DB.AktualisSzamfejtesek((short)honap, (short)honap, false, false)
                    .Where(j =>
                        ((j.EgyeniVallalkozoSZJASzamitasiMod ?? "") != Allando.EgyeniSZJAFizetesModja.KATA4
                        || j.VallalatTipus != Allando.VallalkozasTipusa.Egyeni2)
                        && j.KATA != true)
                    .Where(j =>
                        j.VallalatTipus != Allando.VallalkozasTipusa.Egyeni2
                        || j.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1)
                    .Where(j =>
                        j.VallalatTipus != Allando.VallalkozasTipusa.Ostermelo3
                        || j.FOGJEL != Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1)
                    .Where(sz =>
                        sz.FOGJEL != Allando.FoglalkoztatasJellege.SzakmunkasTanulo3
                        || sz.SzakmTanJarulekFizMod != Allando.SzakmunkasTanJarulekFiz.NemBiztositott3
                        || sz.SZJAAlap != 0
                                   )
                                        .Select(sz => sz.JOGVISZONY);
        }

        /// <summary>
        /// Maps a stored declaration code to the value printed on form row sor, where rows 5 and 9
        /// are treated specially. Examples: BizNelkulA4 gives "1" on row 5 and "2" on any other
        /// row. Kolteseghanyad10_1 shows only on row 9. BizonylatNelkul2 turns into "3" on row 5.
        /// An unrecognised code gives "".
        /// </summary>
        private string KoltsegelszNyilatkozatKod(string AdatbazisKod, int sor)
        {
            string tmp = "";

            if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.NincsNyil0)
            {
                // With no declaration, row 5 stays blank while other rows repeat the code.
                if (sor == 5) tmp = "";
                else tmp = AdatbazisKod;
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.Kolteseghanyad10_1)
            {
                if (sor == 9) tmp = AdatbazisKod;
                else tmp = "";
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.BizonylatNelkul2)
            {
                if (sor == 5) tmp = "3";
                else tmp = AdatbazisKod;
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.Teteles3)
            {
                if (sor == 5) tmp = "";
                else tmp = AdatbazisKod;
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.BizNelkulA4)
            {
                if (sor == 5) tmp = "1";
                else tmp = "2";
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.BizNelkulB5)
            {
                // BizNelkulB5 and BizNelkul6 give "2" on every row.
                tmp = "2";
            }
            else if (AdatbazisKod == Allando.KoltsegelszamolasiNyilatkozat.BizNelkul6)
            {
                tmp = "2";
            }

            return tmp;
        }
        /// <summary>
        /// Builds a short header date: the last six characters of the formatted date.
        /// </summary>
        private string JogviszonyTolRovidFejlec(SZAMFEJT sz)
        {
            string ret = "";
            // For Egyeb5 records without regular income, the payroll start date is used instead of
            // the entry date. A null RendszeresJovedelem counts as not regular.
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Egyeb5)
            {
                if (sz.JOGVISZONY.RendszeresJovedelem == true)
                    ret = Segedeszkoz.Right(datumforma(sz.Belepes, false), 6);
                else
                    ret = Segedeszkoz.Right(datumforma(sz.SzamfejtesKezdet, false), 6);
            }
            else ret = Segedeszkoz.Right(datumforma(sz.Belepes, false), 6);
            return ret;
        }

        public void MgOstermelokEgyebJogviszonyainakAtvetele(NyomtatvanyElemDictionary ceges)
        {
            // One M form per taken-over producer. Each pass raises the company's private-person
            // count by one.
            foreach (Ostermelo ostermelo in AtvettMgOstermelok)
            {
                ceges["maganszemelyek_szama"].ValueD++;

                nyomtatvany ny08M = new nyomtatvany();
                // The form is added to the list before it is filled, so a form stays listed even
                // if a later fill step throws.
                nyomtatvanyLista.Add(ny08M);

                FejlecKitoltes08M(ny08M, false, ostermelo.CsaladiVezetekNev, ostermelo.CsaladiUtoNev, ostermelo.Adoazonosito);

                // The element dictionary is keyed by payroll year plus "08M", which selects that
                // year's field layout.
                string kod = Segedeszkoz.SzamfDatumEv + "08M";
                NyomtatvanyElemDictionary szem = new NyomtatvanyElemDictionary(kod, this);

                MgOStermeloAtvetelMElolap(ostermelo, szem, 1, ny08M);
                // With TJeloles set, the front page carries only the T mark, so the 06 sheet is
                // skipped.
                if (TJeloles == false)
                {
                    MgOStermeloAtvetelM_06(ostermelo, szem, ceges, 1);
                }

                // Loading happens last, after both pages have written into szem.
                NyomtatvanybaFeltolt(ref ny08M, ref szem, null, false);
            }
        }

        /// <summary>
        /// Fills the M front page for one producer and returns the error count gathered so far in
        /// hibaLista.
        /// </summary>
        public int MgOStermeloAtvetelMElolap(Ostermelo ostermelo, NyomtatvanyElemDictionary szem, int jogviszonySzama, nyomtatvany ny08M)
        {
            szem.JogviszonySorszam = 1;

            szem["kezdo_datum"].Value = datumforma(KezdoDatum, false);
            szem["veg_datum"].Value = datumforma(VegDatum, false);

            szem["adoszam"].Value = vallalat.ADOSZAM;
            // If the company has a main relationship of a private person, that person is shown as
            // the filer. Otherwise the company name is used.
            JOGVISZONY jv =Segedeszkoz.EgyeniCegFoJogviszony(vallalat, 0);
            if (jv != null)
            {
                szem["adozo_adoazonosito_jel"].Value = jv.SZEMELY.ADOAZON;
                szem["adozo_csaladi_titulus"].Value = jv.SZEMELY.TITULUS;
                szem["adozo_csaladi_vnev"].Value = jv.SZEMELY.VEZNEV;
                szem["adozo_csaladi_knev"].Value = jv.SZEMELY.UTONEV;
            }
            else
                szem["vallalat_nev"].Value = vallalat.VNEV;

            szem["szemely_adoazon_jel"].Value = ostermelo.Adoazonosito;
            szem["mg_adoszama"].Value = ostermelo.Adoszam;
            szem["ostermelo_igszam"].Value= ostermelo.OstermeloIgazolvanySzam;
            szem["csaladi_gazd_nyszam"].Value = ostermelo.CsaladiGazdNyilvSzama;

            // True maps to "1" and false to "2". Citizenship is always written as HU.
            szem["neme"].Value = ostermelo.Neme? "1":"2"; 
            szem["allampolgarsag"].Value = "HU";
            szem["csaladi_titulus"].Value = "";
            szem["csaladi_vnev"].Value = ostermelo.CsaladiVezetekNev;
            szem["csaladi_knev"].Value = ostermelo.CsaladiUtoNev;
            szem["szuletesi_vnev"].Value = ostermelo.SzuletesiVezetekNev;
            szem["szuletesi_knev"].Value = ostermelo.SzuletesiUtoNev;
            szem["anyja_szuletesi_vnev"].Value = ostermelo.AnyjaVezetekNev;
            szem["anyja_szuletesi_knev"].Value = ostermelo.AnyjaUtoNev;
            szem["szuletesi_hely"].Value = ostermelo.SzuletesiHely;
            // The birth date is written only when it is known; otherwise the field keeps its prior
            // value.
            if (ostermelo.SzuletesiIdo.HasValue)
                szem["szuletesi_ido"].Value = datumforma(ostermelo.SzuletesiIdo.Value, false);

            // Both correction types set the H mark. Only a plain correction with TJeloles also
            // sets T and returns at once.
            if (Tipus == BevallasTipus.helyesbites)
            {
                szem["jelolje_helyesbites"].Value = "H";
                if (TJeloles == true)
                {
                    szem["TJeloles"].Value = "T";
                    return hibaLista.Count;
                }
            }
            else if (Tipus == BevallasTipus.helyesbitesESOnellenorzes)
            {
                szem["jelolje_helyesbites"].Value = "H";
            }

            return hibaLista.Count;
        }

        /// <summary>
        /// Fills the 06 sheet: filer identifiers, the producer's identity and the amount paid to
        /// the producer.
        /// </summary>
        private void MgOStermeloAtvetelM_06(Ostermelo ostermelo, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            szem.JogviszonySorszam = 1;

            szem["adozo_adoszam_06"].Value = vallalat.ADOSZAM;
            szem["adozo_adoazonosito_jel_06"].Value = Segedeszkoz.EgyeniCegAdoazonosito(vallalat);

            szem["adoazonosito_jel_06"].Value = ostermelo.Adoazonosito;
            szem["csaladi_titulus_06"].Value = "";
            szem["csaladi_vnev_06"].Value = ostermelo.CsaladiVezetekNev;
            szem["csaladi_knev_06"].Value = ostermelo.CsaladiUtoNev;

            // ValueD_Ures writes the amount through its own setter. When the stored value is
            // non-zero, reason code "1" is recorded for the advance tax not withheld.
            szem["ostermeloi_tev_kif_osszeg"].ValueD_Ures = ostermelo.Osszeg;
            if (szem["ostermeloi_tev_kif_osszeg"].ValueD != 0)
            {
                szem["ostermelo_adoeloleg_levon_elmarad_ok1"].Value = "1";
            }

        }
        /// <summary>
        /// Returns the first page index, starting at jogviszonySzama, whose family-name field on
        /// sheet lapSzam is empty. Example: starting at 1 with pages 1 and 2 filled gives 3. If
        /// every page up to 98 is filled, the starting value comes back unchanged.
        /// </summary>
        private int ElsoSzabadOldal(NyomtatvanyElemDictionary szem, string lapSzam, int jogviszonySzama = 1)
        {
            for (int i = jogviszonySzama; i < 99; i++)
            {
                if (szem["csaladi_vnev_" + lapSzam, i].KiVanToltve == false)
                {
                    jogviszonySzama = i;
                    break;
                }
            }
            return jogviszonySzama;
        }
    }
}
