/*
 * Builds header blocks for the 08 declaration's forms. The constructor sorts the people, picks the
 * company and narrows the reporting period to the company's founding and closing dates. The two
 * header methods then fill a form's information block from that shared state. Both take the
 * taxpayer from the company's main legal relationship when one exists, otherwise from the company
 * name. 08M also reads aktualisSzemely whenever no name or tax ID is passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ClassExtensions;

namespace Ber
{


    partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        public Nyomtatvany08(List<SZEMELY> szemelyek, DateTime tol, DateTime ig, BevallasTipus tipus, string hibasVonalkod = "", bool tJeloles = false, bool mgOstermelokAtvetele = false, MgOStermelokAtvetele.AtvetelTipus mgOstermelokAtvetelTipus = MgOStermelokAtvetele.AtvetelTipus.DOS, List<SZEMELY> osszesSzemelyek = null)
        {
            // Sorting by family name, given name, then tax ID gives a fixed output order whatever
            // the input order.
            Szemelyek = szemelyek.OrderBy(sz => sz.VEZNEV).ThenBy(sz => sz.UTONEV).ThenBy(sz => sz.ADOAZON).ToList();
            // The company comes from the first person of the unsorted input list, not the sorted
            // one.
            if (szemelyek.Count() > 0)
                vallalat = szemelyek.First().VALLAL;
            // An empty list, or a first person with no company, falls back to the database's
            // default company.
            if (vallalat == null)
                vallalat = Adatbazis.DB.vallalat;
            OsszesSzemelyek = osszesSzemelyek;
            // When In places the founding date within tol..ig, the period starts there: tol Jan 1,
            // ig Jan 31, founded Jan 10 gives KezdoDatum Jan 10. Closing dates cut the end the
            // same way.
            if (vallalat.ALAKUL.In(tol, ig))
                KezdoDatum = vallalat.ALAKUL.Value;
            else
                KezdoDatum = tol;
            if (vallalat.CEGVEGE.In(tol, ig))
                VegDatum = vallalat.CEGVEGE.Value;
            else
                VegDatum = ig;
            // The month comes from the period end and appears in the note as two digits, e.g. 3
            // becomes "03".
            Honap = ig.Month;

            Tipus = tipus;
            HibasVonalkod = hibasVonalkod;
            TJeloles = tJeloles;
            MgOstermelokAtvetele = mgOstermelokAtvetele;
            MgOstermelokAtvetelTipus = mgOstermelokAtvetelTipus;
            // Each instance starts with empty form containers.
            Nyomtatvanyok = new nyomtatvanyok();
            nyomtatvanyLista = new List<nyomtatvany>();
        }

        /// <summary>
        /// 08A fejléc kitöltése
        /// </summary>
        private void FejlecKitoltes08A(nyomtatvany ny, bool KellHiba)
        {
            ny.nyomtatvanyinformacio = new nyomtatvanyinformacio();
            // The form ID is the year prefix from Segedeszkoz followed by the form code.
            ny.nyomtatvanyinformacio.nyomtatvanyazonosito = Segedeszkoz.SzamfDatumEv + "08A";
            ny.nyomtatvanyinformacio.nyomtatvanyverzio = "13.0";
            ny.nyomtatvanyinformacio.adozo = new adozo();
            JOGVISZONY fojv = Segedeszkoz.EgyeniCegFoJogviszony(vallalat, 0);
            if (fojv != null)
            {
                ny.nyomtatvanyinformacio.adozo.adoazonosito = fojv.SZEMELY.ADOAZON;
                ny.nyomtatvanyinformacio.adozo.nev = Segedeszkoz.TeljesNev(fojv.SZEMELY, Segedeszkoz.NevTipus.Mostani);
            }
            else
                ny.nyomtatvanyinformacio.adozo.nev = vallalat.VNEV;
            ny.nyomtatvanyinformacio.adozo.adoszam = vallalat.ADOSZAM;
            // A company named "X" with Honap 3 gives the note "X 03. hó".
            ny.nyomtatvanyinformacio.megjegyzes = vallalat.VNEV + " " + Honap.ToString("D2") + ". hó";
            ny.nyomtatvanyinformacio.idoszak = new idoszak();
            ny.nyomtatvanyinformacio.idoszak.tol = datumforma(KezdoDatum, false);
            ny.nyomtatvanyinformacio.idoszak.ig = datumforma(VegDatum, false);
            // adoazonosito stays unset when there is no main relationship, so it gets a
            // NullOrEmpty test while name and tax number are compared only with "". The
            // non-short-circuit & still evaluates the emptiness test when KellHiba is false.
            if ((ny.nyomtatvanyinformacio.adozo.nev == "" && ny.nyomtatvanyinformacio.adozo.adoszam == "" && ny.nyomtatvanyinformacio.adozo.adoazonosito.NullOrEmpty()) & KellHiba)
                hibaLista.Add("Az adózó következő 3 paramétere közül legalább egyet meg kell adni: Név,adószám,adóazonosító!");
        }

        /// <summary>
        /// 08M fejléc kitöltése
        /// </summary>
        private void FejlecKitoltes08M(nyomtatvany ny, bool KellHiba, string VezNev = "", string UtoNev = "", string adoazonosito = "")
        {
            ny.nyomtatvanyinformacio = new nyomtatvanyinformacio();
            ny.nyomtatvanyinformacio.nyomtatvanyazonosito = Segedeszkoz.SzamfDatumEv + "08M";
            ny.nyomtatvanyinformacio.adozo = new adozo();
            JOGVISZONY fojv = Segedeszkoz.EgyeniCegFoJogviszony(vallalat, 0);
            if (fojv != null)
            {
                ny.nyomtatvanyinformacio.adozo.adoazonosito = fojv.SZEMELY.ADOAZON;
                ny.nyomtatvanyinformacio.adozo.nev = Segedeszkoz.TeljesNev(fojv.SZEMELY, Segedeszkoz.NevTipus.Mostani);
            }
            else
                ny.nyomtatvanyinformacio.adozo.nev = vallalat.VNEV;
            ny.nyomtatvanyinformacio.adozo.adoszam = vallalat.ADOSZAM;
            munkavallalo dolgozo = new munkavallalo();
            // Passed-in names take priority. Only when both are empty is the current person's name
            // used, prefixed with the title and a space when a title exists.
            if (VezNev != "" || UtoNev != "")
                dolgozo.nev = VezNev + " " + UtoNev;
            else
                dolgozo.nev = (aktualisSzemely.TITULUS == "" ? "" : aktualisSzemely.TITULUS + " ") + aktualisSzemely.VEZNEV + " " + aktualisSzemely.UTONEV;
            ny.nyomtatvanyinformacio.megjegyzes = dolgozo.nev + " " + Honap.ToString("D2") + ". hó";
            // An empty tax ID argument falls back to the current person's tax ID.
            dolgozo.adoazonosito = adoazonosito == "" ? aktualisSzemely.ADOAZON : adoazonosito;
            ny.nyomtatvanyinformacio.Item = dolgozo;
            ny.nyomtatvanyinformacio.idoszak = new idoszak();
            ny.nyomtatvanyinformacio.idoszak.tol = datumforma(KezdoDatum, false);
            ny.nyomtatvanyinformacio.idoszak.ig = datumforma(VegDatum, false);
            // Only the employer's fields are checked here; the employee data set above is not
            // validated.
            if ((ny.nyomtatvanyinformacio.adozo.nev == "" && ny.nyomtatvanyinformacio.adozo.adoszam == "" && ny.nyomtatvanyinformacio.adozo.adoazonosito.NullOrEmpty()) & KellHiba)
                hibaLista.Add("Az adózó következő 3 paramétere közül legalább egyet meg kell adni: Név,adószám,adóazonosító!");
        }
    }
}
