/*
 * Builds the monthly 08 return for the people in Szemelyek. It first checks that they all belong
 * to one company and that the period lies within a single month. It then fills a
 * NyomtatvanyElemDictionary with company data, per-person data and totals queried from an
 * OsszesitoSzamitas, and finally copies the dictionary into a new nyomtatvany with
 * NyomtatvanybaFeltolt and saves the database. Which pages and totals get written depends on
 * Tipus, on whether the month counts as simplified-employment-only and tax-free, and on TJeloles.
 * Every exit after validation runs the same steps: fill the form, set the progress bar to full,
 * save, then hide the bar.
 */
namespace Ber
{
    using Ber.CustomControls;
    using ClassExtensions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    
    internal partial class Nyomtatvany08 : NyomtatvanyAlap {

        /// <summary>
        /// Returns hibaLista.Count, so a result of zero means no error was recorded. The validation
        /// returns happen before any progress-bar change or form creation, so a rejected call
        /// leaves nothing half-built.
        /// </summary>
        public override int Letrehoz() {

            //Ellenőrzés:Különböző vállalkozáshoz kacsolt dolgozók ne legyenek kijelölve
            if (Szemelyek.Count != 0 && Szemelyek.Select(s => s.VALLAL).Distinct().Count() != 1) {
                // The check runs only when Szemelyek is not empty. It fails as soon as the
                // selected people carry two or more distinct VALLAL values. With an empty list the
                // check is skipped and building goes on.
                hibaLista.Add("A dolgozók halmaza több céghez tartozik!");
                return hibaLista.Count;
            }

            // Both month and year are compared, so a period such as the 3rd to the 20th of the
            // same month passes. A period from 28 January to 2 February fails, and so does the
            // same month number in two different years.
            if (KezdoDatum.Month != VegDatum.Month || KezdoDatum.Year != VegDatum.Year) {
                hibaLista.Add("Az időszak határainak egy hónapon belül kell lenniük!");
                return hibaLista.Count;
            }

            // The maximum is one step per person plus one extra step, which is taken at the
            // increment after the page-building block. The per-person steps only happen when Tipus
            // is not onellenorzes. Every finishing path sets Value to Maximum anyway, so the bar
            // still ends full.
            Program.foForm.progressBar.Maximum = Szemelyek.Count() + 1;
            Program.foForm.progressBar.Value = 0;

            // The dictionary is created for a form code made of Segedeszkoz.SzamfDatumEv followed
            // by "08A", with this instance passed as owner. All later steps write into this single
            // dictionary by field name.
            NyomtatvanyElemDictionary adat = new NyomtatvanyElemDictionary(Segedeszkoz.SzamfDatumEv + "08A", this);

            // The empty nyomtatvany is added to nyomtatvanyLista right away. It receives its
            // content only later, when NyomtatvanybaFeltolt is called with it by ref at one of the
            // exits.
            nyomtatvany nyomtatvany = new nyomtatvany();
            nyomtatvanyLista.Add(nyomtatvany);

            // Company-level fields are written before any personal data or totals.
            LetrehozCeges(adat, nyomtatvany);

            bool adomentes;
            // In a pure self-revision (onellenorzes) no per-person pages are built and no producer
            // data is taken over.
            if (Tipus != BevallasTipus.onellenorzes)
            {
                if (this.MgOstermelokAtvetele)
                {
                    var atvetel = new MgOStermelokAtvetele();
                    Program.foForm.InfoSav = "Mg. őstermelők adatainak átvétele...";
                    // Errors from the takeover are appended directly to this instance's hibaLista
                    // through the ref parameter, so they count in the value this method returns.
                    // The status bar text is shown only while the takeover runs.
                    this.AtvettMgOstermelok = atvetel.Atvesz(ref this.hibaLista, this.MgOstermelokAtvetelTipus);
                    Program.foForm.InfoSav = "";
                }
                foreach (SZEMELY szemely in Szemelyek) {
                    // aktualisSzemely is instance state updated before each call, so after the
                    // loop it still refers to the last person processed.
                    aktualisSzemely = szemely;
                    LetrehozSzemelyes(szemely, adat);
                    Program.foForm.progressBar.Value++;
                }
                if (this.MgOstermelokAtvetele)
                {
                    // Runs only after every personal page has been built, and only when the
                    // producer takeover flag was set above.
                    this.MgOstermelokEgyebJogviszonyainakAtvetele(adat);
                }
            }

            // The month's payroll entries come from OsszesSzemelyek when it is not null, otherwise
            // from the selected people. The exemption test below can therefore look wider than the
            // current selection.
            IEnumerable<SZAMFEJT> honapSzamfejtesei = Szamfejtesek(OsszesSzemelyek ?? Szemelyek, Honap);

            // The payment method is compared as a string, so the enum's ToString text must match
            // the KIVA5 constant exactly.
            if (vallalat.AdofizetesModja.ToString() == Allando.AdofizetesModja.KIVA5)
                adat["kiva"].Value = "X";

            #region DOLGOZÓK

            // Szamol is called once here without arguments. All SZJA and vocational-contribution
            // figures below are read from this first computation.
            var osszSzam = new OsszesitoSzamitas();

            osszSzam.Szamol();

            // adomentes is set to true only when all three conditions below hold. It controls both
            // the pages added and the early return further down.
            adomentes = false;
            // The outer test passes when no entry has a FOGJEL other than simplified employment,
            // which also includes an empty set. The inner test then requires at least one
            // simplified entry, a rounded k_szjamlev that is zero after dividing by 1000, and a
            // company that pays by KIVA or is a foundation.
            if (!honapSzamfejtesei.Any(s => s.FOGJEL != Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6))
            {
                if (honapSzamfejtesei.Any(s => s.FOGJEL == Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6) && osszSzam.AdatLekerdez("k_szjamlev").Kerekit() / 1000 == 0
                  && (vallalat.AdofizetesModja.ToString() == Allando.AdofizetesModja.KIVA5 || vallalat.Alapitvany))
                    adomentes = true;
            }
            #endregion

            // NYOMTATVÁNY

            if (Tipus == BevallasTipus.onellenorzes) {
                // Self-revision without the exemption adds headers 0201, 0202 and 0203 in that
                // order, plus page 03_01. With the exemption these are skipped and only page 03_02
                // and header 0303 are added.
                if (!adomentes) {
                    ALapFejlec("0201", adat);
                    ALapFejlec("0202", adat);
                    ALapFejlec("0203", adat);
                    Lap08A_03_01(adat);
                }
                Lap08A_03_02(adat);
                ALapFejlec("0303", adat, true);
            }
            else if (Tipus == BevallasTipus.helyesbitesESOnellenorzes) {
                // The combined correction and self-revision type always adds pages 03_01 and 03_02
                // and header 0303, whatever adomentes is.
                Lap08A_03_01(adat);
                Lap08A_03_02(adat);
                ALapFejlec("0303", adat, true);
            }


            // This is the extra step reserved by the +1 in the progress maximum.
            Program.foForm.progressBar.Value++;


            if (adomentes) {

                // The exempt return only marks the simplified-employment-only box. None of the
                // SZJA, vocational or contribution totals below are written on this path.
                adat["csak_egysz_fogl_beval"].Value = "X";
                // Header 0203 and the simplified public-charge total are added only for
                // non-self-revision types without TJeloles. For a self-revision the exempt path
                // adds nothing more here.
                if (Tipus != BevallasTipus.onellenorzes && !TJeloles) {
                    ALapFejlec("0203", adat);
                    adat["egyszerusitett_kozteher_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_efkh").Kerekit();
                }

                // This early exit skips every later section, including the vocational
                // contribution.
                NyomtatvanybaFeltolt(ref nyomtatvany, ref adat);
                Program.foForm.progressBar.Value = Program.foForm.progressBar.Maximum;
                Adatbazis.DB.SaveDB();
                Program.foForm.progressBar.Visible = false;
                return hibaLista.Count;
            }


            // With TJeloles the form is finished here, holding only the company data, the personal
            // pages and the Tipus-specific pages added above.
            if (TJeloles) {
                NyomtatvanybaFeltolt(ref nyomtatvany, ref adat);
                Program.foForm.progressBar.Value = Program.foForm.progressBar.Maximum;
                Adatbazis.DB.SaveDB();
                Program.foForm.progressBar.Visible = false;
                return hibaLista.Count;
            }

            //ALAP

            ALapFejlec("0101", adat);

            //2. SZJA ***
            //0404. mg. szem. nem köt. Szja ösz. (ezer Ft)
            adat["mgszem_nkot_SZJA_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_szjanmg").Kerekit() / 1000;

            //0405. mg. szem. nem köt. Szja érin. jut (ezer Ft)
            adat["mgszem_nkot_SZJA_egyesmeghat_jut_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_szjaterm").Kerekit() / 1000;  // Ft-ban szefenként kerekítve (nem végeredményben kerekítünk)

            //0406. mg. szem. nem köt. Szja bérenk. kív. jut (ezer Ft)
            adat["mgszem_nkot_SZJA_berenkivuli_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_term25").Kerekit() / 1000;

            //0407. mg. szem. nem köt. Szja repi kerék. (ezer Ft)
            adat["mgszem_nkot_SZJA_repi_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_repi").Kerekit() / 1000;

            //0408. mg. szem. nem köt. Szja kif. terh. (ezer Ft)
            adat["mgszem_nkot_SZJA_kifiz_terh_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_maskift").Kerekit() / 1000;

            //0409. mg. szem. nem kötheto Szja ösz. egyéb jogviszony szerint (ezer Ft)
            // nincs ilyen mező !!!

            //0410. levont szja ösz. (ezer Ft)
            adat["mgszam_levont_SZJA_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_szjamlev").Kerekit() / 1000;

            //0411. levott SZJA kül.ost (ezer Ft)
            adat["mgszam_levont_SZJA_kulfo_osztalek_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_kulfoszt").Kerekit() / 1000;

            //0412. levott SZJA fem. ker. (ezer Ft)
            adat["mgszam_levont_SZJA_femker_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_femker").Kerekit() / 1000;

            //0413. levott SZJA vad.gy. (ezer Ft)
            adat["mgszam_levont_SZJA_vadongyujt_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_vadongyujt").Kerekit() / 1000;

            //0414. levont szja kamatj. (ezer Ft)
            adat["mgszam_levont_SZJA_kamatjovado_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_kamatjovado").Kerekit() / 1000;

            //0415. levont szja tars.h. (ezer Ft)
            adat["mgszam_levont_SZJA_tarsashaz_ossz_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("k_tarshaz").Kerekit() / 1000;

            // Kedvez. tud.kut. tevae in ren
            adat["kutat_tev_szocho_kedv"].ValueD_Ures = osszSzam.AdatLekerdez("g_kutat_tev_szocho_kedv").Kerekit() / 1000;
            // Kedvezmény mértéke a 2019. évben
            adat["kutat_tev_szocho_kedv_2019"].ValueD_Ures = osszSzam.AdatLekerdez("g_kutat_tev_szocho_kedv_2019").Kerekit() / 1000;
            // Kedvezmény összesen
            adat["term_szem_nem_kot_szocho_kedv_ossz"].ValueD_Ures = adat["kutat_tev_szocho_kedv"].ValueD + adat["kutat_tev_szocho_kedv_2019"].ValueD;

            //KULON
            //2. Különadozó SZJA összesen: 
            adat["term_szem_nem_kotheto_szocho_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("k_eho_ossz_adozo").Kerekit() / 1000;

            //2. Különadozó SZJA összesen: Kedvezmény 
            adat["term_szem_nem_kotheto_szocho_osszesen"].ValueD_Ures += adat["term_szem_nem_kot_szocho_kedv_ossz"].ValueD;

            //ALAP2         
            ALapFejlec("0102", adat);


            //5. Szakképzési hozzájárulás
            if (vallalat.VTIPUS != Allando.VallalkozasTipusa.Ostermelo3
                && vallalat.AdofizetesModja.ToString() != Allando.AdofizetesModja.KIVA5
                && !vallalat.Alapitvany) {
                // Szakképzési hozzájárulás bevallásának indokaNyomtatványelem kitöltésénél tömb usage segítségével
                // Szakképzési hozj. új bevallás vagy helyesbítő bevallás

                if ((Honap == 12) || (vallalat.CEGVEGE.HasValue && vallalat.CEGVEGE.Value.Month == Honap)) {
                    #region Szakképzési hozzájárulás adatainak tömb feltőltése a bejelentő azonosítónk alapján
                    //nyomtatvány 63. lap 20. pont
                    adat["szakkepzesi_hozz_mi_miatt_bevallas"].Value = "2";

                    // Used for December, or for the month in which the company's CEGVEGE falls.
                    // Each month from 1 to Honap is queried separately, divided by 1000 and added.
                    // With Honap = 12 the loop adds twelve monthly per-thousand figures into each
                    // field instead of reading one period total.
                    for (int i = 1; i <= Honap; i++) {

                        //nyomtatvány 63. lap 18. pont

                        //Szakképz.hozzj (25 %)
                        adat["szakkepzesi_hozz_alap_ezer_osszes"].ValueD += osszSzam.AdatLekerdez("k_szakkal", i).Kerekit() / 1000;

                        //Szakképzési kedv. 50 %-a (19 %)
                        adat["szakkepzesi_hozz_kedv_ezer_osszes"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hja_kedv_kerek", i).Kerekit() / 1000;

                        //bevallott fizetendõ szakképzési hozzájárulás alapja 
                        //Eza=Szakk (25%)-Szakképz (50%);Eza=(k_szakken-szak_hja_kedv_1)/1000
                        adat["szakkepzesi_hozz_alap_kedv_ezer_osszes"].ValueD += ((osszSzam.AdatLekerdez("k_szakkal", i).Kerekit() / 1000) - (osszSzam.AdatLekerdez("szakkap_hja_kedv_kerek", i).Kerekit() / 1000)).Kerekit();

                        //kedv tételek osszege: (17/25%)
                        adat["szakkepzesi_hozz_csokkento_tetel_ezer_osszes"].ValueD_Ures += (osszSzam.AdatLekerdez("szakkap_hj_csok_osszes_ker", i) / 1000) ?? 0;

                        //csökkentõ tételek -halgatói szerzõdés (29 %)
                        adat["szakkep_csokk_hallgato_ezer"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_hallgato_ker", i).Kerekit() / 1000;
                        // Headcount fields are rounded but not divided by 1000, unlike the amount
                        // fields next to them.
                        adat["szakkep_csokk_hallgato_fo"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_hallgato_fo", i).Kerekit();

                        //csökkentõ tételek -szakmunkás (31 %)
                        adat["szakkep_csokk_szakmunk_ezer"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_szakmunk_ker", i).Kerekit() / 1000;
                        // Same summing pattern as the student-contract pair: the amount goes in
                        // thousands, the headcount as a plain count.
                        adat["szakkep_csokk_szakmunk_fo"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_szakmunk_fo", i).Kerekit();

                        //CSökkentõ tételek -vizsgázott tan (33 %)
                        adat["szakkep_csokk_vizsga_ezer"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_vizsga_ker", i).Kerekit() / 1000;
                        // After the loop the year-end branch derives the 1.5% figure and the net
                        // amount from the summed fields. It leaves the rounding-difference field
                        // empty instead of computing one.
                        adat["szakkep_csokk_vizsga_fo"].ValueD_Ures += osszSzam.AdatLekerdez("szakkap_hj_vizsga_fo", i).Kerekit();
                    }
                    //nyomtatvány 63. lap 19.4 pont
                    //Számított szakkép.hz össze
                    //1,5 %-os
                    adat["szakkepzesi_hozz_ezer_osszes"].ValueD = adat["szakkepzesi_hozz_alap_kedv_ezer_osszes"].ValueD * 1.5m / 100;
                    //nyomtatvány 63. lap 19.5 pont
                    // Fizetendõ szakképz. Hozzj ezer kerek
                    adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD = adat["szakkepzesi_hozz_ezer_osszes"].ValueD - adat["szakkepzesi_hozz_csokkento_tetel_ezer_osszes"].ValueD_Ures;
                    //nyomtatvány 63. lap 19.6 pont
                    // 19-bol kerekitett
                    adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer_kerekit"].Value = "";
                    #endregion
                } else {
                    #region Szakképzési hozzájárulás adatainak feltőltése
                    //nyomtatvány 63. lap 20. pont
                    adat["szakkepzesi_hozz_mi_miatt_bevallas"].Value = "1";

                    //nyomtatvány 63. lap 23. pont
                    // Szakképzési hozzájárulás összesen
                    // Szakképz.hozzj (25 %)
                    adat["szakkepzesi_hozz_alap_ezer_osszes"].ValueD = osszSzam.AdatLekerdez("k_szakkal", 0).Kerekit() / 1000;
                    //Szakképzési kedv. 50 %-a (19 %)
                    adat["szakkepzesi_hozz_kedv_ezer_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hja_kedv_kerek", 0).Kerekit() / 1000;
                    //bevallott fizetendõ szakképzési hozzájárulás alapja 
                    //Eza=Szakk (25%)-Szakképz (50%);Eza=(k_szakken-szak_hja_kedv_1)/1000
                    adat["szakkepzesi_hozz_alap_kedv_ezer_osszes"].ValueD = (adat["szakkepzesi_hozz_alap_ezer_osszes"].ValueDKerekit - adat["szakkepzesi_hozz_kedv_ezer_osszes"].ValueDKerekit);

                    //csökkentõ tételek -halgatói szerzõdés (29 %)
                    adat["szakkep_csokk_hallgato_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_hallgato_ker", 0).Kerekit() / 1000;
                    // The monthly branch passes 0 as the month argument instead of a loop index
                    // and assigns with = rather than +=.
                    adat["szakkep_csokk_hallgato_fo"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_hallgato_fo", 0).Kerekit();

                    //csökkentõ tételek -szakmunkás (31 %)
                    adat["szakkep_csokk_szakmunk_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_szakmunk_ker", 0).Kerekit() / 1000;
                    // Same amount-in-thousands and headcount pair as the line above, for the
                    // skilled-worker reduction.
                    adat["szakkep_csokk_szakmunk_fo"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_szakmunk_fo", 0).Kerekit();

                    //CSökkentõ tételek -vizsgázott tan (33 %)
                    adat["szakkep_csokk_vizsga_ezer"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_vizsga_ker", 0).Kerekit() / 1000;
                    // Last of the reduction pairs. The 1.5% figure below is rounded in this
                    // branch, while the year-end branch leaves it unrounded.
                    adat["szakkep_csokk_vizsga_fo"].ValueD_Ures = osszSzam.AdatLekerdez("szakkap_hj_vizsga_fo", 0).Kerekit();

                    //nyomtatvány 63. lap 19.4 pont
                    //Számított szakkép.hz össze
                    //1,5 %-os
                    adat["szakkepzesi_hozz_ezer_osszes"].ValueD = (adat["szakkepzesi_hozz_alap_kedv_ezer_osszes"].ValueD * 1.5m / 100).Kerekit();

                    //nyomtatvány 63. lap 19.5 pont
                    // Fizetendõ szakképz. Hozzj ezer kerek (alj=0)

                    adat["szakkepzesi_hozz_csokkento_tetel_ezer_osszes"].ValueD_Ures = (osszSzam.AdatLekerdez("szakkap_hj_csok_osszes_ker", 0) / 1000) ?? 0;

                    // The net amount is not computed as the 1.5% figure minus the reductions. It
                    // is read from the k_szakkepz total divided by 1000, with a missing value
                    // treated as 0. The rounding-difference field compares it with that computed
                    // figure.
                    adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD =
                      (osszSzam.AdatLekerdez("k_szakkepz", 0) ?? 0) / 1000;

                    // kerekítés különbsége = "adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD*1000" -  "adat["szakkepzesi_hozz_ezer_osszes"].ValueD*1000-adat["szakkepzesi_hozz_csokkento_tetel_ezer_osszes"].ValueD*1000"
                    adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD,
                                                                            (adat["szakkepzesi_hozz_ezer_osszes"].ValueD * 1000) - (adat["szakkepzesi_hozz_csokkento_tetel_ezer_osszes"].ValueD * 1000));

                    // The difference is read back from its string form so it can be limited to the
                    // range -1 to 1 below.
                    Decimal tmp_kulonbseg = Segedeszkoz.toDecimal(adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer_kerekit"].Value);

                    // A difference below -1 is pulled back to exactly -1, and the excess moves
                    // into the net amount. For example, a difference of -3 gives tmp_szamol = 2,
                    // so the net rises by 2 and the field shows -1.
                    if (tmp_kulonbseg < -1)
                    {
                        Decimal tmp_szamol = -1 - tmp_kulonbseg;
                        adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD = adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD + tmp_szamol;
                        adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer_kerekit"].Value = "-1";
                    }
                    else if (tmp_kulonbseg > 1)
                    {
                        // This is the mirror case for a difference above 1. For example, 2.5 gives
                        // tmp_szamol = -1.5, so the net falls by 1.5 and the field shows 1. Values
                        // from -1 to 1 are left unchanged.
                        Decimal tmp_szamol = 1 - tmp_kulonbseg;
                        adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD = adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer"].ValueD + tmp_szamol;
                        adat["szakkepzesi_hozz_netto_ooszeg_osszes_ezer_kerekit"].Value = "1";
                    }
                    #endregion
                }
            }

            // A self-revision ends here, right after the vocational contribution. Page 01_03 and
            // all the contribution totals below are written only for the other types.
            if (Tipus == BevallasTipus.onellenorzes) {
                NyomtatvanybaFeltolt(ref nyomtatvany, ref adat);
                Program.foForm.progressBar.Value = Program.foForm.progressBar.Maximum;
                Adatbazis.DB.SaveDB();
                Program.foForm.progressBar.Visible = false;
                return hibaLista.Count;
            }

            // From here on only regular and correction returns continue.
            Lap08A_01_03(adat);

            // For correction types osszSzam is computed again with these arguments and the
            // selected people. Every total read after this point comes from the second
            // computation, while the SZJA and vocational figures above used the first.
            if (Tipus == BevallasTipus.helyesbites || Tipus == BevallasTipus.helyesbitesESOnellenorzes) {
                osszSzam.Szamol(false, "", Szemelyek);
            }

            // Headers are added here in the order 0201, 0203, 0202, which differs from the order
            // used on the self-revision path.
            ALapFejlec("0201", adat);
            ALapFejlec("0203", adat);
            ALapFejlec("0202", adat);

            //9. Adóelőleg számított és levont SZJA-ja (ossz)
            adat["osszevont_levont_adoeloleg"].ValueD_Ures = osszSzam.AdatLekerdez("g_szjavont").Kerekit();

            //10. Kulön adózók SZJA ösz 
            adat["kulon_adozo_ado_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_szjakula").Kerekit();

            //14. Béren kívüli juttatás szja-ja
            // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            adat["osztalekeloleg_ado_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_osztelo").Kerekit();

            //9. SZJA kötelezettsége: 
            adat["osszes_SZJA_kotelezettseg"].ValueD_Ures = adat["osszevont_levont_adoeloleg"].ValueD + adat["kulon_adozo_ado_osszesen"].ValueD + adat["osztalekeloleg_ado_osszesen"].ValueD;

            //9. Adóelőleg számított és levont SZJA-ja (ezer)
            if (adat["osszes_SZJA_kotelezettseg"].ValueD != 0 || (osszSzam.AdatLekerdez("k_szjamag") ?? 0) != 0) {
                // The thousand figure and its rounding difference are written only when the forint
                // total or k_szjamag is non-zero. Otherwise both fields are left untouched. The
                // thousand value comes from k_szjamag, not from dividing the sum of the three
                // forint fields.
                adat["osszes_SZJA_kotelezettseg_ezer"].ValueD = (osszSzam.AdatLekerdez("k_szjamag") ?? 0) / 1000;
                // The rounding difference compares the thousand figure with the forint sum built
                // just above from three fields. The later sections compare against a g_ total
                // queried directly.
                adat["osszes_SZJA_kotelezettseg_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["osszes_SZJA_kotelezettseg_ezer"].ValueD, adat["osszes_SZJA_kotelezettseg"].ValueD);
            }

            //11. EGBT jb. ossz 
            adat["egbizt_munkjar_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_egal293").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //11. EGBT jb. ossz ezer
            if (adat["egbizt_munkjar_osszeg_osszesen"].ValueD != 0 || (osszSzam.AdatLekerdez("k_egal293") ?? 0) != 0) {
                // Same guard as for SZJA: the thousand figure comes from the k_ key and is written
                // only when either the forint total or the k_ value is non-zero.
                adat["egbizt_munkjar_osszeg_osszesen_ezer"].ValueD = (osszSzam.AdatLekerdez("k_egal293") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
                // The difference is measured against the raw g_egal293 value with a missing value
                // treated as 0, not against the rounded figure stored in the form.
                adat["egbizt_munkjar_osszeg_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["egbizt_munkjar_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_egal293") ?? 0);
            }
            //12. Nyugdíjjárulék alapja 
            adat["nyugdijjarulek_adonem_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_nyualap").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //12. Nyugdíjjárulék alapja ezer
            if (adat["nyugdijjarulek_adonem_osszesen"].ValueD != 0 || (osszSzam.AdatLekerdez("k_nyualap") ?? 0) != 0) {
                // The pension-base thousand figure follows the same guarded pattern: k_nyualap
                // divided by 1000, written only when a value exists.
                adat["nyugdijjarulek_adonem_osszesen_ezer"].ValueD = (osszSzam.AdatLekerdez("k_nyualap") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
                // The difference is taken against the raw g_nyualap total.
                adat["nyugdijjarulek_adonem_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["nyugdijjarulek_adonem_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_nyualap") ?? 0);
            }

            //13. Nyugdíjjárulék
            adat["nyugdijjarulek_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("g_nyujar").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //18. Szociális hozzájárulási adó alapja 
            adat["szocho_ado_osseg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_szocho").Kerekit();// *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //18. Szociális hozzájárulási adó alapja ezredkerekítve
            adat["szocho_ado_osseg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_szocho") ?? 0) / 1000;
            // Unlike the sections above, the social contribution tax thousand figure and its
            // rounding difference have no non-zero guard. They are always written, with missing
            // values counted as 0.
            adat["szocho_ado_osseg_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["szocho_ado_osseg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_szocho") ?? 0);
            //18.2 Ebből az Szocho képlet alapján számitott:
            adat["osszes_szocho_ado_nem_kedv"].ValueD_Ures = osszSzam.AdatLekerdez("g_szochokn").Kerekit();

            // 18.3 Kedvezmény 23% aranyben
            adat["SzochoKedvOsszeg_110Szaz_23_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("g_kckedv").Kerekit();


            // 18. 9,5% kedv
            adat["SzochoKedvOsszeg_110Szaz_10_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv_anyasagi").Kerekit()
              + osszSzam.AdatLekerdez("szoch_kedv_anyasagi3gy").Kerekit();
            // Each discount field reads exactly one query key, except _10 just above, which is the
            // sum of two.
            adat["SzochoKedvOsszeg_110Szaz_11_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv_szbad_v").Kerekit();
            // This is another one-key discount mapping. A missing key is passed through Kerekit
            // with no ?? 0 fallback, unlike the thousand figures.
            adat["SzochoKedvOsszeg_110Szaz_25_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv_doktorjelolt").Kerekit();
            // The key name here contains a double underscore and has to match the computed key
            // exactly.
            adat["SzochoKedvOsszeg_110Szaz_09_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv__tartos_allask").Kerekit();

            //FEOR 
            adat["SzochoKedvOsszeg_110Szaz_18_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv_FEOR").Kerekit();
            //Mg
            adat["SzochoKedvOsszeg_110Szaz_19_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("szoch_kedv_Mgmunk").Kerekit();

            //19. EGBTB ossszeg termeszetben 
            adat["term_egbizt_osszeg_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("g_egjarmt").Kerekit();

            //20. EGBT ossz. pénzben 
            adat["penzbeli_egbizt_osszeg_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("g_egjarmp").Kerekit();

            //21. EGBT munkajaradek 
            adat["munkaerpiaci_jar_osszeg_osszes"].ValueD_Ures = osszSzam.AdatLekerdez("g_egjarmm").Kerekit();

            //21.2 Ebből munkanelkuliek utan 
            adat["maganszem_nyugjar_munkanelkuli"].ValueD_Ures = osszSzam.AdatLekerdez("g_nyujarm").Kerekit();

            //21.3 Ebből GYED utan 
            adat["maganszem_nyugjar_GYES_GYED_utan"].ValueD_Ures = osszSzam.AdatLekerdez("g_nyujarg").Kerekit();

            //22. EKHO utan fiz eg.bizt. jar 
            adat["EKHO_EGT_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_ekhoegt").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //22. ezer
            adat["EKHO_EGT_osszeg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_ekhoegt") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // Each EKHO-related field below follows one pattern. The forint total comes from the
            // g_ key, the thousand figure from the matching k_ key divided by 1000, and the
            // rounding difference compares the two. None of them is guarded.
            adat["EKHO_EGT_osszeg_osszesen_kerekit"].Value = EzresKerekitesKulonbseg(adat["EKHO_EGT_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_ekhoegt") ?? 0);

            //23. EKHO nak foglak fiz eg bizt jar 
            adat["EKHO_munkaado_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_ekhofogl").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //23. ezer
            adat["EKHO_munkaado_osszeg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_ekhofogl") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // This is the same g_/k_ pattern for the employer amount.
            adat["EKHO_munkaado_osszeg_osszesen_kerekit"].Value = EzresKerekitesKulonbseg(adat["EKHO_munkaado_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_ekhofogl") ?? 0);

            //24. EKHO nyugdias fizetendo eg bizt jarul 
            adat["EKHO_nyugdijas_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_ekhonyug").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //24. ezer
            adat["EKHO_nyugdijas_osszeg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_ekhonyug") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // This is the same g_/k_ pattern for pensioners.
            adat["EKHO_nyugdijas_osszeg_osszesen_kerekit"].Value = EzresKerekitesKulonbseg(adat["EKHO_nyugdijas_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_ekhonyug") ?? 0);

            //25. EKHO maganszemely mod fizetendo eg bizt jarul 
            adat["EKHO_maganszemely_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_ekhomag").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //25. ezer
            adat["EKHO_maganszemely_osszeg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_ekhomag") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // This is the same g_/k_ pattern for private persons. The TB contribution line that
            // follows has no thousand figure.
            adat["EKHO_maganszemely_osszeg_osszesen_kerekit"].Value = EzresKerekitesKulonbseg(adat["EKHO_maganszemely_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_ekhomag") ?? 0);

            //maganszemely nekek fiz
            adat["EKHO_maganszemely_tbj_ossszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_ekhomag_tb_jarulek").Kerekit(); // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //27. EU-szolgálati járadék bruttó kötelezettsége 
            adat["EUSzolgJar_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_euszj_uj").Kerekit();

            //27. ezer
            adat["EUSzolgJar_osszeg_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_euszj_uj") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // The EU service annuity follows the same g_euszj_uj and k_euszj_uj pattern.
            adat["EUSzolgJar_osszeg_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["EUSzolgJar_osszeg_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_euszj_uj") ?? 0);

            //29. jaruleks allom alapja 

            adat["egyszerusitett_kozteher_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_efkh").Kerekit();
            // Both totals are whole-forint values. The simplified public charge is written here
            // without any thousand figure.
            adat["tbj_biztositott_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_tb_jarulek_osszeg").Kerekit();

            //29. ezer
            adat["tbj_biztositott_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_tb_jarulek_osszeg") ?? 0) / 1000; // *1000 !!!! olyan kerekítményelemben van l_adj_kerek
            // The insured persons' TB contribution has a thousand figure from k_tb_jarulek_osszeg
            // and its rounding difference against the g_ total.
            adat["tbj_biztositott_osszeg_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["tbj_biztositott_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_tb_jarulek_osszeg") ?? 0);

            // Ft kerekítés
            adat["tbj_ceget_osszeg_osszesen"].ValueD_Ures = osszSzam.AdatLekerdez("g_tb_jarulek_kif_osszeg").Kerekit();  // *1000 !!!! olyan kerekítményelemben van l_adj_kerek

            //30. ezer
            adat["tbj_ceget_osszesen_ezer"].ValueD_Ures = (osszSzam.AdatLekerdez("k_tb_jarulek_kif_osszeg") ?? 0) / 1000;
            // The payer's TB contribution repeats the same pattern with the _kif_ keys.
            adat["tbj_ceget_osszeg_osszesen_ezer_kerekit"].Value = EzresKerekitesKulonbseg(adat["tbj_ceget_osszesen_ezer"].ValueD, osszSzam.AdatLekerdez("g_tb_jarulek_kif_osszeg") ?? 0);

            //Az egészségbiztosítási és a nyugdíjjárulékkedvezmény összes összegetérték ez a 33. oldmaon
            adat["csaladi_jarkedv_osszeg_osszesen"].ValueD_Ures = adat["csaladi_jarkedv_termegb_osszeg_osszesen"].ValueD.Kerekit()
                                                  + adat["csaladi_jarkedv_penzegb_osszeg_osszesen"].ValueD.Kerekit()
                                                  + adat["csaladi_jarkedv_nyugdij_osszeg_osszesen"].ValueD.Kerekit()
                                                  + adat["csaladi_jarkedv_tbjarulek_osszeg_osszesen"].ValueD.Kerekit();

            // The family-discount total is built from four fields read back from adat rather than
            // from osszSzam. It therefore reflects whatever adat holds for them at this point,
            // with missing values counted as 0.
            if (adat["csaladi_jarkedv_osszeg_osszesen"].ValueD != 0) {
                // Unlike the other sections, this thousand figure is derived by dividing the
                // forint total by 1000 and rounding. It is not read from a k_ key, it gets no
                // rounding-difference field, and it is skipped when the total is zero.
                adat["csaladi_jarkedv_osszeg_osszesen_ezer"].ValueD = (adat["csaladi_jarkedv_osszeg_osszesen"].ValueD / 1000).Kerekit();
            }

            // This is the normal end for regular and correction returns. It uses the same fill,
            // full-progress, save and hide sequence as the early exits.
            NyomtatvanybaFeltolt(ref nyomtatvany, ref adat);
            Program.foForm.progressBar.Value = Program.foForm.progressBar.Maximum;
            Adatbazis.DB.SaveDB();
            Program.foForm.progressBar.Visible = false;
            // At this point the count includes any errors added by the producer takeover.
            return hibaLista.Count;
        }
    }
}
