/*
 * Builds the "58" return form for a sole proprietor from stored payroll data. The constructor sets
 * a reporting window from the given dates, narrowed to the company's ALAKUL and CEGVEGE dates when
 * they fall inside it. The public Letrehoz first checks whether a return is due, then narrows the
 * window further for a suspension and for quarterly filers, and fills a NyomtatvanyElemDictionary
 * page by page through the Lap methods. KezdoDatum and VegDatum are shared mutable state that the
 * header and every Lap method read, so they must be final before any page is filled. Each Lap
 * method adds messages to hibaLista and returns its count, and Letrehoz finally copies the
 * dictionary into the form and saves the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClassExtensions;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Reflection;
using System.Xml.Serialization;
using Ber.Konstans;

namespace Ber
{
    /// <summary>
    /// 58-as egyéni vállalkozó bevallás osztálya
    /// </summary>
    class Nyomtatvany58 : NyomtatvanyAlap
    {
        /// <summary>
        /// Company record read once from Adatbazis.DB at construction; Letrehoz checks it for null
        /// before anything else reads its fields.
        /// </summary>
        private VALLAL vallalat;
        /// <summary>
        /// Reporting window. The constructor sets it, Letrehoz may move either end for a suspension
        /// or replace both for quarterly filers, and every Lap method reads the final values.
        /// </summary>
        private DateTime KezdoDatum, VegDatum;
        /// <summary>
        /// Month number of the requested end date. It is fixed here and is not changed when the
        /// window is narrowed later.
        /// </summary>
        private int Honap;
        /// <summary>
        /// Optional barcode. Lap58 writes it to the vonalkod field only when it is not null or
        /// empty.
        /// </summary>
        private string HibasVonalkod;
        /// <summary>
        /// Copied by LapNY into szakkepz_megall_kot_nincs as "X" when true and as an empty string
        /// when false.
        /// </summary>
        private bool JeloleSzakkepHozzKotNincs;
        

        // constructor
        public Nyomtatvany58(DateTime tol, DateTime ig, BevallasTipus tipus, bool jeloleSzakkepHozzKotNincs,string hibasVonalkod = "")            
        {            
            vallalat = Adatbazis.DB.vallalat;
            // When the company's ALAKUL date lies inside tol..ig, the window starts on it. For
            // example, tol 1 March, ig 31 March and ALAKUL 10 March give a start of 10 March;
            // ALAKUL in February keeps 1 March. The true branch reads ALAKUL.Value, so the In
            // check may only pass for a non-null date.
            if((vallalat?.ALAKUL).In(tol,ig)) 
            {
                KezdoDatum = vallalat.ALAKUL.Value;
            } 
            else 
            {
                KezdoDatum = tol;
            }
            // The end of the window follows the same rule with CEGVEGE. A closing date of 20 March
            // inside a March request ends the window on 20 March; otherwise the window ends on ig.
            if((vallalat?.CEGVEGE).In(tol,ig)) 
            {
                VegDatum = vallalat.CEGVEGE.Value;
            } 
            else 
            {
                VegDatum = ig;
            }
            // Taken from ig and not from the clipped VegDatum, so a company closing on 10 March
            // with ig 31 March still gives Honap 3. The quarterly logic and LapNY depend on this
            // month.
            Honap = ig.Month;
            Tipus = tipus;
            HibasVonalkod = hibasVonalkod;
            JeloleSzakkepHozzKotNincs = jeloleSzakkepHozzKotNincs;
            // Each instance starts with its own empty form containers; Letrehoz adds exactly one
            // form to nyomtatvanyLista.
            Nyomtatvanyok = new nyomtatvanyok();
            nyomtatvanyLista = new List<nyomtatvany>();
        }

         /// <summary>
         /// Fills the form's header block: an identifier made of Segedeszkoz.SzamfDatumEv followed
         /// by "58", a fixed version string, the taxpayer's current full name and tax numbers, and
         /// the period from the current window. It must run after the window is final. The
         /// missing-identity message depends on KellHiba, and Letrehoz passes false.
         /// </summary>
         private void FejlecKitoltes58(nyomtatvany ny, bool KellHiba, JOGVISZONY jogviszony)
         {
             ny.nyomtatvanyinformacio = new nyomtatvanyinformacio();
             ny.nyomtatvanyinformacio.nyomtatvanyazonosito = Segedeszkoz.SzamfDatumEv + "58";
             ny.nyomtatvanyinformacio.nyomtatvanyverzio = "7.0";
             ny.nyomtatvanyinformacio.adozo = new adozo();
             ny.nyomtatvanyinformacio.adozo.nev = Segedeszkoz.TeljesNev(jogviszony.SZEMELY, Segedeszkoz.NevTipus.Mostani);
             ny.nyomtatvanyinformacio.adozo.adoszam = vallalat.ADOSZAM;
             ny.nyomtatvanyinformacio.adozo.adoazonosito = jogviszony.SZEMELY.ADOAZON;
             ny.nyomtatvanyinformacio.idoszak = new idoszak();
             ny.nyomtatvanyinformacio.idoszak.tol = datumforma(KezdoDatum, false);
             ny.nyomtatvanyinformacio.idoszak.ig = datumforma(VegDatum, false);
             
             // The message is added only when name, tax number and tax ID are all empty strings
             // and KellHiba is set.
             if(
                 ny.nyomtatvanyinformacio.adozo.nev == "" 
                 && ny.nyomtatvanyinformacio.adozo.adoszam == "" 
                 && ny.nyomtatvanyinformacio.adozo.adoazonosito == "" 
                 & KellHiba
               )
             {            
                 hibaLista.Add("Az adózó következő 3 paramétere közül legalább egyet meg kell adni: Név,adószám,adóazonosító!");
             }                       
         }

        /// <summary>
        /// 58-as létrehozása
        /// </summary>
        public override int Letrehoz()
        {            
            // Uses the first relationship that Jogviszonyok returns for the Vallalkozo type with
            // month arguments 0 and 0. If none is found, null is passed on and the overload
            // reports the missing relationship.
            JOGVISZONY jogviszony = Adatbazis.DB.Jogviszonyok(Szamfejtes.Tipus.Vallalkozo, true, 0, 0).FirstOrDefault();
            return Letrehoz(jogviszony);
        }


        /// <summary>
        /// Produces the return for one relationship and returns the number of messages in
        /// hibaLista. The early guards run in a fixed order (company, non-insured flag, missing
        /// relationship, pensioner), and each one adds a single message and stops without creating
        /// a form.
        /// </summary>
        public int Letrehoz(JOGVISZONY jogviszony)
        {       
            if(vallalat == null) 
            {
                hibaLista.Add("Nincs cég megadva!");
                return hibaLista.Count();
            }
                        
            // The null test comes first and short-circuits, so a null relationship skips this
            // check and gets its own message at the next guard.
            if(jogviszony != null && jogviszony.MgOstJarulekfizNemKotelezett == true ) 
            {
                hibaLista.Add("Nem biztosított mezőgazdasági őstermelőnek nem kell 58-as bevallást benyújtania!");
                return hibaLista.Count();
            }

            if(jogviszony == null)
            {
                hibaLista.Add("Nincsen érvényes vállalkozói jogviszony az aktuális hónapban az egyéni vállalkozó cégben!");
                return hibaLista.Count();
            }

            // A relationship whose FOGMOD is Nyugdijas3 stops here, before any window adjustment
            // or form creation.
            if(jogviszony.FOGMOD == Allando.FoglalkoztatasModja.Nyugdijas3) 
            {
                hibaLista.Add("Nyugdíjas vállalkozónak nem kell 58-as bevallást benyújtania!");
                return hibaLista.Count();
            }


            // Set when a suspension begins inside the window. Lap58 then marks the return with
            // type "S".
            bool EgyeniVallalkozoSzuneteltetesKezdete = false;
            // Only absences with TAVOKAZ 1000 count as suspension here; Lap2 leaves this same code
            // out of its list of interruptions. The loop changes KezdoDatum and VegDatum, so later
            // suspensions are tested against the already narrowed window.
            foreach (var szuneteltetes in jogviszony.HuzamosTavollet.Where(ht => ht.TAVOKAZ == 1000))
            {               
                // Suspensions that do not overlap the current window are ignored entirely.
                if (Segedeszkoz.VanAtfedesazIdoszakokKozott(szuneteltetes.DATUMTOL, szuneteltetes.DATUMIG, KezdoDatum, VegDatum))
                {                    
                    // A suspension that starts on or before the window and ends on or after it
                    // covers the whole period, so no return is needed. A null end date counts as
                    // Segedeszkoz.TavoliJovo, which makes an open-ended suspension count as
                    // covering.
                    if (szuneteltetes.DATUMTOL <= KezdoDatum) 
                    { 
                        if ((szuneteltetes.DATUMIG ?? Segedeszkoz.TavoliJovo) >= VegDatum) 
                        {
                            hibaLista.Add("Az egyéni vállalkozás szüneteltetése alatt nem kell 58-as bevallást benyújtania!");
                            return hibaLista.Count();
                        }
                    }
                    // A suspension lying strictly inside the window is rejected. With a null
                    // DATUMIG the lifted comparison is false, so an open-ended suspension never
                    // reaches this message.
                    if (szuneteltetes.DATUMTOL > KezdoDatum) 
                    {
                        if (szuneteltetes.DATUMIG < VegDatum)
                        {
                            hibaLista.Add("Az egyéni vállalkozás szüneteltetése nem lehet rövidebb mint a bevallási periódus!");
                            return hibaLista.Count();
                        }                        
                    }                    

                    // The day after the suspension ends moves the start forward when it falls
                    // inside the window. For example, window 1–31 March and a suspension from 1
                    // Feb to 10 March make KezdoDatum 11 March.
                    var tol = (szuneteltetes.DATUMIG ?? Segedeszkoz.TavoliJovo).AddDays(1);
                    if (tol > KezdoDatum && tol <= VegDatum)
                    {
                        KezdoDatum = tol;
                    }

                    // When a suspension starts inside the period, the period is cut to end the day
                    // before it, and the return is later marked as type "S" through
                    // EgyeniVallalkozoSzuneteltetesKezdete.
                    var ig = szuneteltetes.DATUMTOL.AddDays(-1);
                    // For example, with the window 1–31 March and a suspension starting 20 March,
                    // ig is 19 March, so VegDatum becomes 19 March and the flag is set. A
                    // suspension starting on KezdoDatum gives an ig before the start and changes
                    // nothing.
                    if (ig >= KezdoDatum && ig < VegDatum)
                    {
                        EgyeniVallalkozoSzuneteltetesKezdete = true;
                        VegDatum = ig;
                    }
                }
            }

            // Field store for every page of this return, keyed by field name. The Lap methods
            // write into it and NyomtatvanybaFeltolt later copies it into ny58.
            NyomtatvanyElemDictionary vallalkozas = new NyomtatvanyElemDictionary(Segedeszkoz.SzamfDatumEv + "58",this);
            // The form object is listed before it is filled; its header is set below and its
            // content is copied in at the end.
            nyomtatvany ny58 = new nyomtatvany();
            nyomtatvanyLista.Add(ny58);      
            

            // Negyedéves bejelentő esetén a bevallás périodus negyedéves legyen!
            if (SzamfejtesVallalkozo.NegyedevesBevallo(jogviszony))
            {
                // For a quarterly filer the window is replaced by the quarter that
                // NegyedEvKiszamol returns for the first day of Honap in the payroll year, so any
                // suspension adjustment above is overwritten. The quarter is then narrowed to
                // BELEPES and KILEPES. For example, a quarter of 1 April–30 June with BELEPES 15
                // April becomes 15 April–30 June.
                var negyedev = Segedeszkoz.NegyedEvKiszamol(0, new DateTime(Globalis.SzamfejtesiEvInt, Honap, 1), true);
                this.KezdoDatum = Segedeszkoz.Kesobbi(negyedev.Kezdet, jogviszony.BELEPES ?? DateTime.MinValue);
                this.VegDatum = Segedeszkoz.Korabbi(negyedev.Veg, jogviszony.KILEPES ?? DateTime.MaxValue);
                // Outside the last month of the quarter a message is recorded, but the form is
                // still built, so the returned count is nonzero.
                if (!negyedev.NegyedevUtolsoHonapja)
                    hibaLista.Add("A vállalkozónak csak negyedévente kell bevallást készíteni!");
            }

            // The relationships are fetched again for the months of the final window. Together
            // with the payroll filter below, this gives one set of pages per relationship with
            // current, non-mid-month payrolls inside those months.
            List<JOGVISZONY> bekertjogviszonyok = Adatbazis.DB.Jogviszonyok(Szamfejtes.Tipus.Vallalkozo,true,(short)KezdoDatum.Month,(short)VegDatum.Month).ToList();

            // Fizetett bevallási időszakonként (párhuzamosan) több vállalkozói jogviszony esetén minden vállalkozói jogviszonyhoz egy 58-as bevallást kell leadnia!
            List<SZAMFEJT> szamfejtesek = bekertjogviszonyok.SelectMany(j => j.SZAMFEJT).Where(sz => sz.IDOSZAK >= KezdoDatum.Month && sz.IDOSZAK <= VegDatum.Month && sz.AKTUALIS && !sz.HOKOZI).ToList();
                    
            // Runs after every window adjustment so that the header period matches the page dates.
            FejlecKitoltes58(ny58, false, jogviszony);

            // The main page is filled once, from the relationship passed to Letrehoz.
            Lap58(vallalkozas, ny58, jogviszony, EgyeniVallalkozoSzuneteltetesKezdete);

            // The NY page is also filled once, from the main relationship.
            LapNY(vallalkozas, ny58, jogviszony, szamfejtesek);

            // A 1-based number that follows each relationship's position in bekertjogviszonyok. It
            // is written into the page-number and relationship-number fields and into
            // JogviszonySorszam.
            int sorszam = 1;

            foreach(JOGVISZONY jogv in bekertjogviszonyok)
            {
                List<SZAMFEJT> szamfejtesekAdott;
                // Each relationship's pages see only the payrolls whose JOGAZON matches it.
                szamfejtesekAdott = szamfejtesek.Where(sz => sz.JOGAZON == jogv.JOGAZON).ToList();
                
                // The page set is chosen by the main relationship passed to Letrehoz, not by jogv,
                // so every relationship in the loop gets the same kind of pages.
                if (!Szamfejtes.MgOstermelo(jogviszony)) 
                {
                    // Lap0101 and Lap0103 write the two contribution layouts, and Lap2 writes the
                    // interruption page for the same number.
                    Lap0101(vallalkozas, ny58, szamfejtesekAdott, sorszam, jogviszonyFO: jogviszony);
                    Lap0103(vallalkozas, ny58, szamfejtesekAdott, sorszam);
                    Lap2(vallalkozas, ny58, szamfejtesekAdott, sorszam);
                }
                else 
                {
                    // These are the counterparts used when Szamfejtes.MgOstermelo is true: the _02
                    // and _04 field layouts followed by the same interruption page.
                    Lap0102(vallalkozas, ny58, szamfejtesekAdott, sorszam, jogviszony);
                    Lap0104(vallalkozas, ny58, szamfejtesekAdott, sorszam);
                    Lap2(vallalkozas, ny58, szamfejtesekAdott, sorszam);
                }

                // The number increases even when a Lap method returned early because a
                // relationship had no payrolls, so numbers always match list positions.
                sorszam++;
            }

            
            // The two self-revision pages are added only for the onellenorzes and
            // helyesbitesESOnellenorzes return types.
            if (Tipus == BevallasTipus.helyesbitesESOnellenorzes || Tipus == BevallasTipus.onellenorzes) 
            {            
                Lap03(vallalkozas, jogviszonyFO: jogviszony);
                Lap04(vallalkozas, jogviszonyFO: jogviszony);
            }            

            // Copies every dictionary value into the form and then saves the database with both
            // flags set. The form is complete only after this call.
            NyomtatvanybaFeltolt(ref ny58, ref vallalkozas);
            Adatbazis.DB.SaveDB(true, true);
            
            // Zero means that no step recorded a message.
            return hibaLista.Count();        
        }
        
        /// <summary>
        /// Fills the main page: the kind of return, the barcode, taxpayer and company identity,
        /// personal and address data, the window, the filing frequency and the return type. It
        /// reads KezdoDatum and VegDatum, so it must run after Letrehoz has fixed them.
        /// </summary>
        public int Lap58(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, JOGVISZONY jogviszonyFO, bool EgyeniVallalkozoSzuneteltetesKezdete)
        {           
            // helyesbites maps to "H", while onellenorzes and the combined type both map to "O".
            // Any other type leaves bevallas_jelleg unset.
            if (Tipus == BevallasTipus.helyesbites)
            {
                vallalkozas["bevallas_jelleg"].Value = "H";
            }
            else if (Tipus == BevallasTipus.onellenorzes)
            {
                vallalkozas["bevallas_jelleg"].Value = "O";
            }
            else if (Tipus == BevallasTipus.helyesbitesESOnellenorzes)
            {
                vallalkozas["bevallas_jelleg"].Value = "O";
            }
            if (HibasVonalkod.NotNullOrEmpty())
            {
                vallalkozas["vonalkod"].Value = HibasVonalkod;
            }


            SZEMELY szemelyFo = jogviszonyFO.SZEMELY;

            vallalkozas["adoszam"].Value = vallalat.ADOSZAM;
            vallalkozas["adoazonosito_jel"].Value = jogviszonyFO.SZEMELY.ADOAZON;
            vallalkozas["ostermelo_igszam"].Value = jogviszonyFO.OSTERMIG;
           
            vallalkozas["csaladigazd_ig_szama"].Value = jogviszonyFO.CSALGAZD;

            // The citizenship code is looked up in the CSV country list by ALLAMPOLG. If no entry
            // matches, the field stays unset.
            Orszag orszag = CSVReader.Orszag.FirstOrDefault(o => o.OrszagAzon == jogviszonyFO.SZEMELY.ALLAMPOLG);
            if (orszag != null)
                vallalkozas["allampolgarsag"].Value = orszag.ISO3166;

           
            vallalkozas["csaladi_titulus"].Value = szemelyFo.TITULUS;
            vallalkozas["csaladi_vnev"].Value = szemelyFo.VEZNEV;
            vallalkozas["csaladi_knev"].Value = szemelyFo.UTONEV;
            // The previous name is written only when NEVVALTDATUM falls inside the window. A null
            // date makes both lifted comparisons false, so it is skipped.
            if (szemelyFo.NEVVALTDATUM <= VegDatum && szemelyFo.NEVVALTDATUM >= KezdoDatum)
            {
                vallalkozas["elozo_titulus"].Value = szemelyFo.ETITULUS;
                vallalkozas["elozo_vnev"].Value = szemelyFo.EVEZNEV;
                vallalkozas["elozo_knev"].Value = szemelyFo.EUTONEV;
            }
            vallalkozas["szuletesi_vnev"].Value = szemelyFo.LVEZNEV;
            vallalkozas["szuletesi_knev"].Value = szemelyFo.LUTONEV;
            // true writes "1", false writes "2", and null leaves the field unset.
            if (szemelyFo.NEME != null)
                vallalkozas["neme"].Value = szemelyFo.NEME == true ? "1" : "2";
            vallalkozas["anyja_szuletesi_vnev"].Value = szemelyFo.AVEZNEV;
            vallalkozas["anyja_szuletesi_knev"].Value = szemelyFo.AUTONEV;
            vallalkozas["szuletesi_hely"].Value = szemelyFo.SZULHELY;
            // A missing birth date is formatted as DateTime.MinValue instead of being left empty.
            vallalkozas["szuletesi_ido"].Value = datumforma(szemelyFo.SZULIDO ?? DateTime.MinValue,false);
            vallalkozas["tajszam"].Value = szemelyFo.TAJ;


            vallalkozas["szekhely_iranyitoszam"].Value = vallalat.IRSZAM;
            vallalkozas["szekhely_varos"].Value = vallalat.HELYSEG;
            vallalkozas["szekhely_kozter_nev"].Value = vallalat.UTCA;
            vallalkozas["szekhely_kozter_jelleg"].Value = vallalat.KOZTER;
            vallalkozas["szekhely_hazszam"].Value = vallalat.HAZSZAM;
            vallalkozas["szekhely_epulet"].Value = vallalat.EPULET;
            vallalkozas["szekhely_lepcsohaz"].Value = vallalat.LEPCSO;
            vallalkozas["szekhely_emelet"].Value = vallalat.EMELET;
            vallalkozas["szekhely_ajto"].Value = vallalat.AJTO;

            vallalkozas["ugyintezo_telefonszama"].Value = vallalat.TELEFON;
            vallalkozas["ugyintezo_neve"].Value = vallalat.UGYINT;

            // These reflect the window after suspension and quarterly adjustments, the same values
            // used in the header.
            vallalkozas["kezdo_datum"].Value = datumforma(KezdoDatum, false);
            vallalkozas["veg_datum"].Value = datumforma(VegDatum, false);
            // Quarterly filers get "N", and within that branch MgOstermelo chooses between two
            // checkboxes. Everyone else gets "H" and the egyeni_vallakozo mark.
            if (SzamfejtesVallalkozo.NegyedevesBevallo(jogviszonyFO))
            {
                vallalkozas["bevallas_gyakorisag"].Value = "N";
                if (Szamfejtes.MgOstermelo(jogviszonyFO)) 
                {
                    // The under-8-million box is ticked only when neither MgOstermelo8millFolott
                    // nor the higher-base choice for the current month applies; otherwise the
                    // ostermelo box is ticked.
                    if (!Szamfejtes.MgOstermelo8millFolott(jogviszonyFO) && !Szamfejtes.MgOstermeloMagasabbAlap(jogviszonyFO, Globalis.AktualisHonapInt))
                    {
                        vallalkozas["mgosterm_elozoev_8millio_alatt"].Value = "X";
                    }
                    else 
                    {
                        vallalkozas["ostermelo"].Value = "X";
                    }
                }
            }
            else
            {
                vallalkozas["bevallas_gyakorisag"].Value = "H";
                vallalkozas["egyeni_vallakozo"].Value = "X";
            }
            // The first matching case wins: a suspension starting inside the window gives "S",
            // then FELVEG A, E or S. With none of these, bevallas_tipus stays unset.
            if (EgyeniVallalkozoSzuneteltetesKezdete)
            {
                vallalkozas["bevallas_tipus"].Value = "S";
            }
            else if (vallalat.FELVEG == Allando.FelszamolasTipus.AtalakulasA)
            {
                vallalkozas["bevallas_tipus"].Value = "A";
            }
            else if (vallalat.FELVEG == Allando.FelszamolasTipus.EgyeniVallalkozoTevMegszuneseE)
            {
                vallalkozas["bevallas_tipus"].Value = "E";
            }
            else if (vallalat.FELVEG == Allando.FelszamolasTipus.SzuneteltetesS)
            {
                vallalkozas["bevallas_tipus"].Value = "S";
            }



            return hibaLista.Count();
        }

        /// <summary>
        /// Fills the NY page with the taxpayer IDs, the other-membership data, the
        /// training-contribution mark and, when it applies, the chosen higher base.
        /// </summary>
        public int LapNY(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, JOGVISZONY jogviszonyFO, List<SZAMFEJT> szamfejtesek)
        {                                                            
            vallalkozas["adoazonositoNY"].Value = jogviszonyFO.SZEMELY.ADOAZON;
            vallalkozas["adoszamNY"].Value = vallalat.ADOSZAM;

            // When MasholTag holds, the contribution-payment-as-company-member box is ticked and
            // MASHOLASZ is written as that company's tax number.
            if (SzamfejtesVallalkozo.MasholTag(jogviszonyFO))
            {
                vallalkozas["jarulekfizetes_tarsas_vallakozokent"].Value = "X";
                vallalkozas["tarsas_vallakozas_adoszama"].Value = jogviszonyFO.MASHOLASZ;
            }

            vallalkozas["szakkepz_megall_kot_nincs"].Value = JeloleSzakkepHozzKotNincs ? "X" : "";

            // The higher base is reported only in the three months of the chosen quarter q, that
            // is q*3-2 to q*3, with a null quarter counting as 1. For example, q = 2 covers months
            // 4, 5 and 6, so Honap 5 matches.
            if (Szamfejtes.MgOstermeloMagasabbAlap(jogviszonyFO, Globalis.AktualisHonapInt) &&
               ((jogviszonyFO.OstermeloMagasJarNegyedev ?? 1) * 3 == Honap || (jogviszonyFO.OstermeloMagasJarNegyedev ?? 1) * 3 - 1 == Honap || (jogviszonyFO.OstermeloMagasJarNegyedev ?? 1) * 3 - 2 == Honap)
               )
            {
                // The quarterly base is three times the monthly OSTHAVI, with null counting as 0.
                // An OSTHAVI of 200000 gives 600000.
                vallalkozas["mgosterm_magasab_alap_valaszt"].ValueD = (jogviszonyFO.OSTHAVI ?? 0) * 3;
            }

            return hibaLista.Count();
        }

        /// <summary>
        /// Fills the _01-keyed contribution page for one relationship number from that
        /// relationship's payrolls. The first payroll row decides the flags, and amounts are sums
        /// over all rows, each rounded with Kerekit. Nothing is written when there are no rows,
        /// when any row is after month 6, or when the first row counts as pensioner.
        /// </summary>
        public int Lap0101(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, List<SZAMFEJT> szamfejtesek, int sorszam, JOGVISZONY jogviszonyFO)
        {
            SZAMFEJT szamfejtesFO = szamfejtesek.FirstOrDefault();
            if (szamfejtesFO == null) {
                return hibaLista.Count();
            }
            // A single payroll in July or later is enough to skip the whole page.
            if (szamfejtesek.Any(sz => sz.IDOSZAK > 6))
            {
                return hibaLista.Count();
            }
            if (Szamfejtes.Nyugdijas(szamfejtesFO))
                return hibaLista.Count();

            // Set before the first field write on this page; every per-relationship Lap method
            // sets it the same way from its sorszam.
            vallalkozas.JogviszonySorszam = sorszam;
            vallalkozas["nyugdijas_kod"].Value = szamfejtesFO.AlkMinNyugdijKod;
            vallalkozas["adoazonosito01"].Value = jogviszonyFO.SZEMELY.ADOAZON;
            vallalkozas["adoszam01"].Value = vallalat.ADOSZAM;
            vallalkozas["jogviszony_sorszáma_01"].Value = sorszam.ToString();
            vallalkozas["oldalszam01"].Value = sorszam.ToString();

            vallalkozas["alk_minosege_azonosito"].Value = AlkalmazasMinosegeKod(szamfejtesFO);

            
            // Insurance dates come from the first payroll's relationship and are clipped to the
            // window by the two helper methods.
            JOGVISZONY jogv = szamfejtesek.FirstOrDefault().JOGVISZONY;
            vallalkozas["bizt_tól_01_01"].Value = datumforma(IdoszakKezdoVagyJOGVKezdet(jogv), false);
            vallalkozas["bizt_ig_01_01"].Value = datumforma(IdoszakVegVagyJOGVVege(jogv), false);

            // vegzettseg is "I" only when the first row's minimum base is GarantaltMinimalberG;
            // otherwise it is "N".
            if (szamfejtesFO.MinimumJarulekAlap == Allando.MinJarulekAlap.GarantaltMinimalberG)
                vallalkozas["vegzettseg"].Value = "I";
            else
                vallalkozas["vegzettseg"].Value = "N";

            // a családi kedvezmény MINDIG mekkora lenne , mert nem ez a havi pontos kalkuláció!!!
            decimal CskedvKedvez = 0;
            // Adds up, over all rows, the maximum family allowance minus the dependants' allowance
            // already used. For example, 100000 − 60000 in one row and 50000 − 50000 in another
            // give 40000. A single row may add a negative amount.
            foreach (SZAMFEJT sz in szamfejtesek)
            {
                decimal CsaladiKedvOsszeg, CskedvKedvezKi;
                Szamfejtes.CsaladiKedvezmenyMaximuma(out CsaladiKedvOsszeg, sz);
                CskedvKedvezKi = CsaladiKedvOsszeg - sz.EltartottKedvezmenyErteke;
                // minden szamfejtese adhat kedvezmenyt
                CskedvKedvez += CskedvKedvezKi;
            }

            // Family allowance from contributions is claimed only when the first row opts for it
            // and the summed remainder is positive. The later block depends on this "I".
            if (szamfejtesFO.CsaladiKedvJarulekokbol && CskedvKedvez > 0)
                vallalkozas["csalad_jarkedv_igenybevetele"].Value = "I";
            else
                vallalkozas["csalad_jarkedv_igenybevetele"].Value = "N";


            // The mother's allowance field is written only when NEME is false. A value of true or
            // null leaves it unset, and in that case the family-allowance formula below takes its
            // else branch.
            if (jogviszonyFO.SZEMELY.NEME == false)
            {
                if (szamfejtesek.Any(sz => sz.Anya4GyermekSZJAKedvOsszeg + sz.Anya4GyermekSZJAKedvAtalanyOsszeg > 0)) 
                {
                    vallalkozas["anya_kedv_01_01"].Value = "I";
                }
                else
                {
                    vallalkozas["anya_kedv_01_01"].Value = "N";
                }
            }            

            // Summing nullable decimals and applying ?? 0 keeps the base at 0 when there are no
            // values.
            vallalkozas["szocho_ado_alap"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.SzocHoAdoAlap) ?? 0).Kerekit();
            // Computed from the rounded base and the percentage that
            // SzocialHozzajarulasiAdoSzazalekH gives for the start month. For example, 300000 at
            // 10 percent gives 30000, which is then rounded.
            vallalkozas["szamitott_szocho"].ValueD_Ures = (vallalkozas["szocho_ado_alap"].ValueD * Allando.SzocialHozzajarulasiAdoSzazalekH(this.KezdoDatum.Month) / 100).Kerekit();


            // The discount fields are filled only when the first row has the flag and its date
            // range overlaps the window.
            if (szamfejtesFO.MegvaltozottMunkakepesseg
                && Segedeszkoz.VanAtfedesazIdoszakokKozott(szamfejtesFO.MegvaltozottMunkakepessegDatumtol, szamfejtesFO.MegvaltozottMunkakepessegDatumig, KezdoDatum, VegDatum))
            {
                vallalkozas["szocho_kedv_osszeg"].ValueD_Ures = (szamfejtesek.Sum(sz =>  sz.MegvaltozottMunkakepessegKedvOsszeg) ?? 0).Kerekit();
                vallalkozas["szocho_kedv_alapja"].ValueD = (szamfejtesek.Sum(sz => sz.SzochoKedv000SzazAlap) ?? 0).Kerekit();

                // The discount period runs from the later of its own start (null meaning
                // KezdoDatum) and the clipped start, to the earlier of its own end (null meaning
                // VegDatum) and the clipped end.
                vallalkozas["szocho_kedv_kezdet"].Value = datumforma(Segedeszkoz.Kesobbi(jogv.MegvaltozottMunkakepessegDatumtol ?? KezdoDatum, IdoszakKezdoVagyJOGVKezdet(jogv)), false);
                vallalkozas["szocho_kedv_veg"].Value = datumforma(Segedeszkoz.Korabbi(jogv.MegvaltozottMunkakepessegDatumig ?? VegDatum, IdoszakVegVagyJOGVVege(jogv)), false);
            }

            // The tax amount is written only when a discount or a computed tax is nonzero, so a
            // page with neither leaves it unset.
            if (vallalkozas["szocho_kedv_osszeg"].ValueD != 0 || vallalkozas["szamitott_szocho"].ValueD != 0) 
            { 
                vallalkozas["szocho_ado_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.SzocHoOsszeg) ?? 0).Kerekit();
            }
            vallalkozas["egbizt_alap"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekAlap) ?? 0).Kerekit();
            vallalkozas["nyugdijjarulek_alapja"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.NyugdijJarulekAlap) ?? 0).Kerekit();

            // All contribution fields depend on a positive health-insurance base. The
            // family-allowance part inside uses the same condition as the "I" flag set above.
            if (vallalkozas["egbizt_alap"].ValueD > 0)
            {
                if (szamfejtesFO.CsaladiKedvJarulekokbol && CskedvKedvez > 0)
                {
                    vallalkozas["elsohazasok_nem_erv_osszeg"].ValueD = (szamfejtesek.Sum(k => (decimal?)k.HazasKedvezmenyErteke) ?? 0).Kerekit();
                    // If any row uses Atalanyado2, the drawing is the sum of the flat-tax bases;
                    // otherwise it is the combined tax base plus the mother's allowance amount.
                    if (szamfejtesek.Any(s => s.EgyeniVallalkozoSZJASzamitasiMod == Allando.EgyeniSZJAFizetesModja.Atalanyado2))
                    {
                        // ez a KIVETNÉL AZ ATALANYADÓS összeget tartalmazza!!!
                        vallalkozas["vallalkozoi_kivet"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.AtalanyAdoTargyhaviAdoalap) ?? 0).Kerekit();
                    }
                    else 
                    {
                        vallalkozas["vallalkozoi_kivet"].ValueD = (szamfejtesek.Sum(sz => (decimal?)(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg)) ?? 0).Kerekit();
                    }

                    // NEM KELL KERDEZNI NYUGDijasVOLTAT, mert előtte lett kiszurve!
                    if (vallalkozas["csalad_jarkedv_igenybevetele"].Value == "I")
                    {
                        vallalkozas["vallakozoi_kivet_havi_adoeloleg"].ValueD = 0;
                    }
                    else
                    {
                        vallalkozas["vallakozoi_kivet_havi_adoeloleg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.VallalkozoiSZJAEloleg) ?? 0).Kerekit();
                    }
                    
                    vallalkozas["csaladi_jarkedv_alapja"].ValueD = CskedvKedvez;

                    // meg kivanjuk vonni az elsőhazasok kedvezményének összegét a családi jár. kedv. alapjából
                    if (vallalkozas["anya_kedv_01_01"].Value == "I") 
                    {
                        vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg"].ValueD = vallalkozas["csaladi_jarkedv_alapja"].ValueD 
                            - vallalkozas["elsohazasok_nem_erv_osszeg"].ValueD;
                    }
                    else 
                    {                        
                        vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg"].ValueD = vallalkozas["csaladi_jarkedv_alapja"].ValueD + vallalkozas["vallalkozoi_kivet"].ValueD 
                            - vallalkozas["elsohazasok_nem_erv_osszeg"].ValueD;
                    }
                    
                    // Fifteen percent of the allowance base, not rounded here; 40000 gives 6000.
                    vallalkozas["csaladi_jarkedv_osszege"].ValueD = vallalkozas["csaladi_jarkedv_alapja"].ValueD * .15M;                    

                    // The usable amount adds four separately rounded sums: pension, cash-health,
                    // in-kind-health and TB portions.
                    vallalkozas["csaladi_jarkedv_ervenyesitheto_osszege"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvNyugdijjarOsszeg) ?? 0).Kerekit()
                            + (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvPenzbenijarOsszeg) ?? 0).Kerekit()
                            + (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTermbenijarOsszeg) ?? 0).Kerekit()
                            + (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTbJarulekOsszeg) ?? 0).Kerekit();

                    vallalkozas["term_egbizt_jar_cskedv_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTermbenijarOsszeg) ?? 0).Kerekit();
                    vallalkozas["penz_egbizt_jar_cskedv_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvPenzbenijarOsszeg) ?? 0).Kerekit();
                    vallalkozas["nyugdijjarulek_cskedv_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvNyugdijjarOsszeg) ?? 0).Kerekit();
                    // The actual amount counts only the in-kind-health, cash-health and pension
                    // portions, without the TB portion.
                    vallalkozas["csaladi_jarkedv_tenyleges_osszeg"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg"].ValueD + vallalkozas["penz_egbizt_jar_cskedv_osszeg"].ValueD + vallalkozas["nyugdijjarulek_cskedv_osszeg"].ValueD;
                }                
                
                // Each total adds the family-allowance portion written above, when that block ran,
                // to the amount actually paid for the same contribution.
                vallalkozas["term_egbizt_jar_befiz_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekOsszeg) ?? 0).Kerekit();
                vallalkozas["term_egbizt_jar_osszeg"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg"].ValueD + vallalkozas["term_egbizt_jar_befiz_osszeg"].ValueD;
                vallalkozas["penz_egbizt_jar_befiz_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.PenzbeliEgeszsegBiztJarulekOsszeg) ?? 0).Kerekit();
                vallalkozas["penz_egbizt_jar_osszeg"].ValueD = vallalkozas["penz_egbizt_jar_cskedv_osszeg"].ValueD + vallalkozas["penz_egbizt_jar_befiz_osszeg"].ValueD;
                vallalkozas["nyugdijjarulek_befiz_osszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.NyugdijjJarulekOsszeg) ?? 0).Kerekit();
                vallalkozas["nyugdijjarulek_osszeg"].ValueD = vallalkozas["nyugdijjarulek_cskedv_osszeg"].ValueD + vallalkozas["nyugdijjarulek_befiz_osszeg"].ValueD;
                vallalkozas["munkaeropiac_jar_oszeg"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.MunkaeroPiaciJarulekOsszeg) ?? 0).Kerekit();
            }
            return hibaLista.Count();
        }

        /// <summary>
        /// Fills the _03-keyed page for one relationship, which uses a single TB contribution
        /// instead of separate health and pension lines. It has no month-6 limit but still skips
        /// pensioners and empty lists. The family allowance is claimed here only when the drawing
        /// is nonzero as well.
        /// </summary>
        public int Lap0103(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, List<SZAMFEJT> szamfejtesek, int sorszam)
        {
            SZAMFEJT szamfejtesFO = szamfejtesek.FirstOrDefault();
            if (szamfejtesFO == null)
            {
                return hibaLista.Count();
            }
            if (Szamfejtes.Nyugdijas(szamfejtesFO))
                return hibaLista.Count();

            vallalkozas.JogviszonySorszam = sorszam;
            vallalkozas["nyugdijas_kod_03"].Value = szamfejtesFO.AlkMinNyugdijKod;
            vallalkozas["adoazonosito_03"].Value = szamfejtesFO.JOGVISZONY.SZEMELY.ADOAZON;
            vallalkozas["adoszam_03"].Value = vallalat.ADOSZAM;
            vallalkozas["jogviszony_sorszáma_03"].Value = sorszam.ToString();
            vallalkozas["oldalszam_03"].Value = sorszam.ToString();

            vallalkozas["alk_minosege_azonosito_03"].Value = AlkalmazasMinosegeKod(szamfejtesFO);

            JOGVISZONY jogv = szamfejtesek.FirstOrDefault().JOGVISZONY;
            vallalkozas["bizt_tól_01_03"].Value = datumforma(IdoszakKezdoVagyJOGVKezdet(jogv), false);
            vallalkozas["bizt_ig_01_03"].Value = datumforma(IdoszakVegVagyJOGVVege(jogv), false);

            if (szamfejtesFO.MinimumJarulekAlap == Allando.MinJarulekAlap.GarantaltMinimalberG)
                vallalkozas["vegzettseg_03"].Value = "I";
            else
                vallalkozas["vegzettseg_03"].Value = "N";

            // a családi kedvezmény MINDIG mekkora lenne , mert nem ez a havi pontos kalkuláció!!!
            decimal CskedvKedvez = 0;
            foreach (SZAMFEJT sz in szamfejtesek)
            {
                decimal CsaladiKedvOsszeg, CskedvKedvezKi;
                Szamfejtes.CsaladiKedvezmenyMaximuma(out CsaladiKedvOsszeg, sz);
                CskedvKedvezKi = CsaladiKedvOsszeg - sz.EltartottKedvezmenyErteke;
                // minden szamfejtese adhat kedvezmenyt
                CskedvKedvez += CskedvKedvezKi;
            }

            // The drawing is computed before the flag because the flag below depends on it being
            // nonzero.
            decimal VallalkozoKivet = 0;
            if (szamfejtesek.Any(s => s.EgyeniVallalkozoSZJASzamitasiMod == Allando.EgyeniSZJAFizetesModja.Atalanyado2))
            {
                // ez a KIVETNÉL AZ ATALANYADÓS összeget tartalmazza!!!
                VallalkozoKivet = (szamfejtesek.Sum(sz => (decimal?)sz.AtalanyAdoTargyhaviAdoalap) ?? 0).Kerekit();
            }
            else
            {
                VallalkozoKivet = (szamfejtesek.Sum(sz => (decimal?)(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg)) ?? 0).Kerekit();
            }

            // Unlike Lap0101, a zero drawing forces "N" even when the allowance remainder is
            // positive.
            if (szamfejtesFO.CsaladiKedvJarulekokbol && CskedvKedvez > 0 && VallalkozoKivet != 0)
                vallalkozas["csalad_jarkedv_igenybevetele_03"].Value = "I";
            else
                vallalkozas["csalad_jarkedv_igenybevetele_03"].Value = "N";

            if (szamfejtesFO.JOGVISZONY.SZEMELY.NEME == false)
            {
                if (szamfejtesek.Any(sz => sz.Anya4GyermekSZJAKedvOsszeg + sz.Anya4GyermekSZJAKedvAtalanyOsszeg > 0)) 
                {
                    vallalkozas["anya_kedv_01_03"].Value = "I";
                }
                else
                {
                    vallalkozas["anya_kedv_01_03"].Value = "N";
                }
            }            

            vallalkozas["szocho_ado_alap_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.SzocHoAdoAlap) ?? 0).Kerekit();
            // Uses the same percentage rule as Lap0101, taken for the month of KezdoDatum.
            vallalkozas["szamitott_szocho_03"].ValueD_Ures = (vallalkozas["szocho_ado_alap_03"].ValueD * Allando.SzocialHozzajarulasiAdoSzazalekH(KezdoDatum.Month) / 100).Kerekit();


            if (szamfejtesFO.MegvaltozottMunkakepesseg
                && Segedeszkoz.VanAtfedesazIdoszakokKozott(szamfejtesFO.MegvaltozottMunkakepessegDatumtol, szamfejtesFO.MegvaltozottMunkakepessegDatumig, KezdoDatum, VegDatum))
            {
                vallalkozas["szocho_kedv_osszeg_03"].ValueD_Ures = (szamfejtesek.Sum(sz => sz.MegvaltozottMunkakepessegKedvOsszeg) ?? 0).Kerekit();
                vallalkozas["szocho_kedv_alapja_03"].ValueD = (szamfejtesek.Sum(sz => sz.SzochoKedv000SzazAlap) ?? 0).Kerekit();

                vallalkozas["szocho_kedv_kezdet_03"].Value = datumforma(Segedeszkoz.Kesobbi(jogv.MegvaltozottMunkakepessegDatumtol ?? KezdoDatum, IdoszakKezdoVagyJOGVKezdet(jogv)), false);
                vallalkozas["szocho_kedv_veg_03"].Value = datumforma(Segedeszkoz.Korabbi(jogv.MegvaltozottMunkakepessegDatumig ?? VegDatum, IdoszakVegVagyJOGVVege(jogv)), false);
            }

            if (vallalkozas["szocho_kedv_osszeg_03"].ValueD != 0 || vallalkozas["szamitott_szocho_03"].ValueD != 0)
            {
                vallalkozas["szocho_ado_osszeg_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.SzocHoOsszeg) ?? 0).Kerekit();
            }
            // The whole contribution block depends on this combined TB base being positive.
            vallalkozas["tbjarulek_alapja_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TbJarulekAlap) ?? 0).Kerekit();            
            if (vallalkozas["tbjarulek_alapja_03"].ValueD > 0)
            {
                // The family-allowance fields are keyed on the flag written above, so a zero
                // drawing leaves them unset.
                if (vallalkozas["csalad_jarkedv_igenybevetele_03"].Value == "I")
                {
                    vallalkozas["elsohazasok_nem_erv_osszeg_03"].ValueD = (szamfejtesek.Sum(k => (decimal?)k.HazasKedvezmenyErteke) ?? 0).Kerekit();
                    vallalkozas["vallalkozoi_kivet_03"].ValueD = VallalkozoKivet;
                    
                    if (vallalkozas["csalad_jarkedv_igenybevetele_03"].Value == "I")
                    {
                        vallalkozas["vallakozoi_kivet_havi_adoeloleg_03"].ValueD = 0;
                    }
                    else
                    {
                        vallalkozas["vallakozoi_kivet_havi_adoeloleg_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.VallalkozoiSZJAEloleg) ?? 0).Kerekit();
                    }
                                        
                    vallalkozas["csaladi_jarkedv_alapja_03"].ValueD = CskedvKedvez;                    

                    // meg kivanjuk vonni az elsőhazasok kedvezményének összegét a családi jár. kedv. alapjából
                    if (vallalkozas["anya_kedv_01_03"].Value == "I")
                    {
                        // Uses the same two formulas as Lap0101, with the drawing computed at the
                        // start of the method.
                        vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_03"].ValueD = vallalkozas["csaladi_jarkedv_alapja_03"].ValueD
                            - vallalkozas["elsohazasok_nem_erv_osszeg_03"].ValueD;
                    }
                    else
                    {
                        vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_03"].ValueD = vallalkozas["csaladi_jarkedv_alapja_03"].ValueD + vallalkozas["vallalkozoi_kivet_03"].ValueD
                            - vallalkozas["elsohazasok_nem_erv_osszeg_03"].ValueD;
                    }

                    vallalkozas["csaladi_jarkedv_osszege_03"].ValueD = vallalkozas["csaladi_jarkedv_alapja_03"].ValueD * .15M;

                    // Both fields hold the same rounded sum of CsaladiKedvTbJarulekOsszeg.
                    vallalkozas["csaladi_jarkedv_ervenyesitheto_osszege_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTbJarulekOsszeg) ?? 0).Kerekit();
                    vallalkozas["tbjarulek_cskedv_osszeg_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTbJarulekOsszeg) ?? 0).Kerekit();
                }
                    
                vallalkozas["tbjarulek_befiz_osszeg_03"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TbJarulekOsszeg) ?? 0).Kerekit();
                // The TB total is the family-allowance portion plus the TB amount actually paid.
                vallalkozas["tbjarulek_osszeg_03"].ValueD = vallalkozas["tbjarulek_cskedv_osszeg_03"].ValueD + vallalkozas["tbjarulek_befiz_osszeg_03"].ValueD;                                      
            }
               
            return hibaLista.Count();            
        }

         /// <summary>
         /// Fills the _02-keyed page used when Szamfejtes.MgOstermelo is true. It skips empty lists
         /// and any month after June but has no pensioner check. When the 8-million limit is
         /// exceeded or the higher base is chosen, it writes the full health and pension fields;
         /// otherwise it writes the reduced _kis8m_ set.
         /// </summary>
         public int Lap0102(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, List<SZAMFEJT> szamfejtesek, int sorszam, JOGVISZONY jogviszonyFO)
         {
             SZAMFEJT szamfejtesFO = szamfejtesek.FirstOrDefault();
             if (szamfejtesFO == null) {
                return hibaLista.Count();
             }

             if (szamfejtesek.Any(sz => sz.IDOSZAK > 6))
             {
                 return hibaLista.Count();
             }

             vallalkozas.JogviszonySorszam = sorszam;
             vallalkozas["adoazonosito02"].Value = jogviszonyFO.SZEMELY.ADOAZON;
             vallalkozas["adoszam02"].Value = vallalat.ADOSZAM;
             vallalkozas["jogviszony_sorszáma_02"].Value = sorszam.ToString();
             vallalkozas["oldalszam02"].Value = sorszam.ToString();

             vallalkozas["nyugdijas_kod02"].Value = szamfejtesFO.AlkMinNyugdijKod;

             vallalkozas["alk_minosege_azonosito02"].Value = AlkalmazasMinosegeKod(szamfejtesFO);
             vallalkozas["bizt_tól_01_02"].Value = datumforma(IdoszakKezdoVagyJOGVKezdet(szamfejtesFO.JOGVISZONY), false);
             vallalkozas["bizt_ig_01_02"].Value = datumforma(IdoszakVegVagyJOGVVege(szamfejtesFO.JOGVISZONY), false);

             // a családi kedvezmény MINDIG mekkora lenne , mert nem ez a havi pontos kalkuláció!!!
             decimal CskedvKedvez = 0;
             foreach (SZAMFEJT sz in szamfejtesek)
             {
                 decimal CsaladiKedvOsszeg, CskedvKedvezKi;
                 Szamfejtes.CsaladiKedvezmenyMaximuma(out CsaladiKedvOsszeg, sz);
                 CskedvKedvezKi = CsaladiKedvOsszeg - sz.EltartottKedvezmenyErteke;
                 // minden szamfejtese adhat kedvezmenyt
                 CskedvKedvez += CskedvKedvezKi;
             }

             if (szamfejtesFO.CsaladiKedvJarulekokbol && CskedvKedvez > 0)
                 vallalkozas["csalad_jarkedv_igenybevetele02"].Value = "I";
             else
                 vallalkozas["csalad_jarkedv_igenybevetele02"].Value = "N";

             if (jogviszonyFO.SZEMELY.NEME == false)
             {
                 // Here only Anya4GyermekSZJAKedvOsszeg counts; the flat-tax variant used in
                 // Lap0101 and Lap0103 is not added.
                 if (szamfejtesek.Any(sz => sz.Anya4GyermekSZJAKedvOsszeg > 0))
                 {
                     vallalkozas["anya_kedv_01_02"].Value = "I";
                 }
                 else
                 {
                     vallalkozas["anya_kedv_01_02"].Value = "N";
                 }
             }

             // Higher-base and over-limit cases report separate in-kind, cash-health and pension
             // bases; the other case reports only an in-kind health base.
             if (Szamfejtes.MgOstermelo8millFolott(jogviszonyFO) || Szamfejtes.MgOstermeloMagasabbAlap(jogviszonyFO, Globalis.AktualisHonapInt))
             {
                 vallalkozas["egbizt_alap02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekAlap) ?? 0).Kerekit();
                 vallalkozas["nyugdijjarulek_alapja02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.NyugdijJarulekAlap) ?? 0).Kerekit();

                 if (vallalkozas["egbizt_alap02"].ValueD > 0)
                 {
                     if (vallalkozas["csalad_jarkedv_igenybevetele02"].Value == "I")
                     {
                         vallalkozas["elsohazasok_nem_erv_osszeg_02"].ValueD = (szamfejtesek.Sum(k => (decimal?)k.HazasKedvezmenyErteke) ?? 0).Kerekit();
                         vallalkozas["mgostermelo_jovedelem"].ValueD = (szamfejtesek.Sum(sz => (decimal?)(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg)) ?? 0).Kerekit();
                         vallalkozas["csaladi_jarkedv_alapja02"].ValueD = CskedvKedvez;


                         // meg kivanjuk vonni az elsőhazasok kedvezményének összegét a családi jár. kedv. alapjából
                         if (vallalkozas["anya_kedv_01_02"].Value == "I")
                         {
                             vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg02"].ValueD = vallalkozas["csaladi_jarkedv_alapja02"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_02"].ValueD;
                         }
                         else
                         {
                             // Same rule as the other pages, with mgostermelo_jovedelem as the
                             // income. For example, income 120000, base 40000 and marriage
                             // allowance 0 give 160000.
                             vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg02"].ValueD = vallalkozas["mgostermelo_jovedelem"].ValueD + vallalkozas["csaladi_jarkedv_alapja02"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_02"].ValueD;
                         }

                         vallalkozas["csaladi_jarkedv_osszege02"].ValueD = vallalkozas["csaladi_jarkedv_alapja02"].ValueD * .15M;

                         vallalkozas["term_egbizt_jar_cskedv_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTermbenijarOsszeg) ?? 0).Kerekit();
                         vallalkozas["penz_egbizt_jar_cskedv_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvPenzbenijarOsszeg) ?? 0).Kerekit();
                         vallalkozas["nyugdijjarulek_cskedv_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvNyugdijjarOsszeg) ?? 0).Kerekit();
                         vallalkozas["csaladi_jarkedv_tenyleges_osszeg02"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg02"].ValueD + vallalkozas["penz_egbizt_jar_cskedv_osszeg02"].ValueD + vallalkozas["nyugdijjarulek_cskedv_osszeg02"].ValueD;
                     }
                         
                     vallalkozas["term_egbizt_jar_befiz_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekOsszeg) ?? 0).Kerekit();
                     vallalkozas["term_egbizt_jar_osszeg02"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg02"].ValueD + vallalkozas["term_egbizt_jar_befiz_osszeg02"].ValueD;
                     vallalkozas["penz_egbizt_jar_befiz_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.PenzbeliEgeszsegBiztJarulekOsszeg) ?? 0).Kerekit();
                     vallalkozas["penz_egbizt_jar_osszeg02"].ValueD = vallalkozas["penz_egbizt_jar_cskedv_osszeg02"].ValueD + vallalkozas["penz_egbizt_jar_befiz_osszeg02"].ValueD;
                     vallalkozas["nyugdijjarulek_befiz_osszeg02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.NyugdijjJarulekOsszeg) ?? 0).Kerekit();
                     vallalkozas["nyugdijjarulek_osszeg02"].ValueD = vallalkozas["nyugdijjarulek_cskedv_osszeg02"].ValueD + vallalkozas["nyugdijjarulek_befiz_osszeg02"].ValueD;
                 }
             }
             else
             {
                 // The reduced set has no pension base and no cash-health lines; contribution
                 // fields appear only when the in-kind base is positive.
                 vallalkozas["egbizt_alap_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekAlap) ?? 0).Kerekit();
                 
                 if (vallalkozas["egbizt_alap_kis8m_02"].ValueD > 0)
                 {
                     if (vallalkozas["csalad_jarkedv_igenybevetele02"].Value == "I")
                     {
                         vallalkozas["elsohazasok_nem_erv_osszeg_kis8m_02"].ValueD = (szamfejtesek.Sum(k => (decimal?)k.HazasKedvezmenyErteke) ?? 0).Kerekit();
                         vallalkozas["mgostermelo_jovedelem_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg)) ?? 0).Kerekit();
                         vallalkozas["csaladi_jarkedv_alapja_kis8m_02"].ValueD = CskedvKedvez;


                         // meg kivanjuk vonni az elsőhazasok kedvezményének összegét a családi jár. kedv. alapjából
                         if (vallalkozas["anya_kedv_01_02"].Value == "I")
                         {
                             vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_kis8m_02"].ValueD = vallalkozas["csaladi_jarkedv_alapja_kis8m_02"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_kis8m_02"].ValueD;
                         }
                         else
                         {
                             vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_kis8m_02"].ValueD = vallalkozas["mgostermelo_jovedelem_kis8m_02"].ValueD + vallalkozas["csaladi_jarkedv_alapja_kis8m_02"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_kis8m_02"].ValueD;
                         }

                         vallalkozas["csaladi_jarkedv_osszege_kis8m_02"].ValueD = vallalkozas["csaladi_jarkedv_alapja_kis8m_02"].ValueD * .15M;

                         vallalkozas["term_egbizt_jar_cskedv_osszeg_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTermbenijarOsszeg) ?? 0).Kerekit();
                         vallalkozas["nyugdijjarulek_cskedv_osszeg_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvNyugdijjarOsszeg) ?? 0).Kerekit();
                         // In the reduced set the actual family allowance is the in-kind-health
                         // portion plus the pension portion.
                         vallalkozas["csaladi_jarkedv_tenyleges_osszeg_kis8m_02"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg_kis8m_02"].ValueD + vallalkozas["nyugdijjarulek_cskedv_osszeg_kis8m_02"].ValueD;
                     }

                     vallalkozas["term_egbizt_jar_befiz_osszeg_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TermEgeszsegBiztJarulekOsszeg) ?? 0).Kerekit();
                     vallalkozas["term_egbizt_jar_osszeg_kis8m_02"].ValueD = vallalkozas["term_egbizt_jar_cskedv_osszeg_kis8m_02"].ValueD + vallalkozas["term_egbizt_jar_befiz_osszeg_kis8m_02"].ValueD;
                     vallalkozas["nyugdijjarulek_befiz_osszeg_kis8m_02"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.NyugdijjJarulekOsszeg) ?? 0).Kerekit();
                     vallalkozas["nyugdijjarulek_osszeg_kis8m_02"].ValueD = vallalkozas["nyugdijjarulek_cskedv_osszeg_kis8m_02"].ValueD + vallalkozas["nyugdijjarulek_befiz_osszeg_kis8m_02"].ValueD;
                 }
             }

             return hibaLista.Count();
         }


         /// <summary>
         /// Fills the _04-keyed TB page used when Szamfejtes.MgOstermelo is true. It has no month
         /// limit and no pensioner check, and it writes the TB fields only when their base is
         /// positive.
         /// </summary>
         public int Lap0104(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, List<SZAMFEJT> szamfejtesek, int sorszam)
         {
             SZAMFEJT szamfejtesFO = szamfejtesek.FirstOrDefault();
             if (szamfejtesFO == null) {
                 return hibaLista.Count();
             }

             vallalkozas.JogviszonySorszam = sorszam;

             vallalkozas["adoazonosito_04"].Value = szamfejtesFO.JOGVISZONY.SZEMELY.ADOAZON;
             vallalkozas["adoszam_04"].Value = vallalat.ADOSZAM;
             vallalkozas["jogviszony_sorszáma_04"].Value = sorszam.ToString();
             vallalkozas["oldalszam_04"].Value = sorszam.ToString();

             vallalkozas["nyugdijas_kod_04"].Value = szamfejtesFO.AlkMinNyugdijKod;
             vallalkozas["alk_minosege_azonosito_04"].Value = AlkalmazasMinosegeKod(szamfejtesFO);
             vallalkozas["bizt_tól_01_04"].Value = datumforma(IdoszakKezdoVagyJOGVKezdet(szamfejtesFO.JOGVISZONY), false);
             vallalkozas["bizt_ig_01_04"].Value = datumforma(IdoszakVegVagyJOGVVege(szamfejtesFO.JOGVISZONY), false);

             decimal CskedvKedvez = 0;
             foreach (SZAMFEJT sz in szamfejtesek)
             {
                 decimal CsaladiKedvOsszeg, CskedvKedvezKi;
                 Szamfejtes.CsaladiKedvezmenyMaximuma(out CsaladiKedvOsszeg, sz);
                 CskedvKedvezKi = CsaladiKedvOsszeg - sz.EltartottKedvezmenyErteke;
                 // minden szamfejtese adhat kedvezmenyt
                 CskedvKedvez += CskedvKedvezKi;
             }

             if (szamfejtesFO.CsaladiKedvJarulekokbol && CskedvKedvez > 0)
                 vallalkozas["csalad_jarkedv_igenybevetele_04"].Value = "I";
             else
                 vallalkozas["csalad_jarkedv_igenybevetele_04"].Value = "N";

             if (szamfejtesFO.JOGVISZONY.SZEMELY.NEME == false)
             {
                 // As in Lap0102, only Anya4GyermekSZJAKedvOsszeg decides the mother's allowance
                 // flag.
                 if (szamfejtesek.Any(sz => sz.Anya4GyermekSZJAKedvOsszeg > 0))
                 {
                     vallalkozas["anya_kedv_01_04"].Value = "I";
                 }
                 else
                 {
                     vallalkozas["anya_kedv_01_04"].Value = "N";
                 }
             }

             vallalkozas["tbjarulek_alapja_04"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TbJarulekAlap) ?? 0).Kerekit();
             if (vallalkozas["tbjarulek_alapja_04"].ValueD > 0)
             {
                 if (vallalkozas["csalad_jarkedv_igenybevetele_04"].Value == "I")
                 {
                     vallalkozas["elsohazasok_nem_erv_osszeg_04"].ValueD = (szamfejtesek.Sum(k => (decimal?)k.HazasKedvezmenyErteke) ?? 0).Kerekit();
                     // The income is the combined tax base plus the mother's allowance amount,
                     // summed over the rows and rounded.
                     vallalkozas["mgostermelo_jovedelem_04"].ValueD = (szamfejtesek.Sum(sz => (decimal?)(sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszeg)) ?? 0).Kerekit();

                     vallalkozas["csaladi_jarkedv_alapja_04"].ValueD = CskedvKedvez;
                     

                     // meg kivanjuk vonni az elsőhazasok kedvezményének összegét a családi jár. kedv. alapjából
                     if (vallalkozas["anya_kedv_01_04"].Value == "I")
                     {
                         vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_04"].ValueD = vallalkozas["csaladi_jarkedv_alapja_04"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_04"].ValueD;
                     }
                     else
                     {
                         vallalkozas["csaladi_kedvezmeny_meg_nem_erve_osszeg_04"].ValueD = vallalkozas["mgostermelo_jovedelem_04"].ValueD + vallalkozas["csaladi_jarkedv_alapja_04"].ValueD - vallalkozas["elsohazasok_nem_erv_osszeg_04"].ValueD;
                     }

                    vallalkozas["csaladi_jarkedv_osszege_04"].ValueD = vallalkozas["csaladi_jarkedv_alapja_04"].ValueD * .15M;

                    vallalkozas["tbjarulek_cskedv_osszeg_04"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.CsaladiKedvTbJarulekOsszeg) ?? 0).Kerekit();
                }
                vallalkozas["tbjarulek_befiz_osszeg_04"].ValueD = (szamfejtesek.Sum(sz => (decimal?)sz.TbJarulekOsszeg) ?? 0).Kerekit();                 
                // The TB total is the family-allowance portion plus the TB amount actually paid.
                vallalkozas["tbjarulek_osszeg_04"].ValueD = vallalkozas["tbjarulek_cskedv_osszeg_04"].ValueD + vallalkozas["tbjarulek_befiz_osszeg_04"].ValueD;                                  
            }
               
            return hibaLista.Count();
         }

        /// <summary>
        /// Visszaadja az időszak kezdetét, vagy a jogviszony kezdetét, ha az későbbi
        /// </summary>
        private DateTime IdoszakKezdoVagyJOGVKezdet(JOGVISZONY j)
        {
            // A null BELEPES counts as DateTime.MinValue, so KezdoDatum is kept. For example,
            // window start 1 April and BELEPES 15 April give 15 April.
            return KezdoDatum < (j.BELEPES ?? DateTime.MinValue) ? j.BELEPES ?? DateTime.MinValue : KezdoDatum;
        }
        /// <summary>
        /// Returns the earlier of VegDatum and the relationship's KILEPES, with null counting as
        /// DateTime.MaxValue so VegDatum is kept. For example, window end 30 June and KILEPES 20
        /// May give 20 May.
        /// </summary>
        private DateTime IdoszakVegVagyJOGVVege(JOGVISZONY j)
        {
            return VegDatum > (j.KILEPES ?? DateTime.MaxValue) ? j.KILEPES ?? DateTime.MaxValue : VegDatum;
        }


        /// <summary>
        /// Fills the interruption page for one relationship number. The identifying fields are
        /// written only if at least one interruption row or a GYED, GYES or Orokdij work period
        /// falls in the window, so otherwise the page stays empty.
        /// </summary>
        public int Lap2(NyomtatvanyElemDictionary vallalkozas, nyomtatvany ny58, List<SZAMFEJT> szamfejtesek, int sorszam)
        {
            bool UresnekNemKellLennie = false;

            SZAMFEJT szamfejtesFO = szamfejtesek.FirstOrDefault();
            if (szamfejtesFO == null) {
                return hibaLista.Count();
            }

            JOGVISZONY jogviszonyFO = szamfejtesFO.JOGVISZONY;
            vallalkozas.JogviszonySorszam = sorszam;            

            // This is the same first-row relationship as jogviszonyFO, and it supplies the
            // insurance dates written at the end.
            JOGVISZONY jogviszony = szamfejtesek.FirstOrDefault().JOGVISZONY;

            // Gathers the absences of every payroll row except suspension code 1000 and orders
            // them by payroll month, then by start day.
            List<SZTAVOL> SZTAVOLok = szamfejtesek.SelectMany(sz => sz.SZTAVOL).Where(t => t.TAVOKAZ != 1000).OrderBy(t => t.SZAMFEJT.IDOSZAK).ThenBy(t => t.TOL).ToList();

            // The page has 14 slots with two-digit suffixes 01 to 14; any absence after the 14th
            // is not written.
            for (int i = 0; i < SZTAVOLok.Count() && i < 14; i++)
            {
                // ha van SZTAVOL akkor ez a lap lesz kiírva
                UresnekNemKellLennie = true;
                vallalkozas["biztszun_kod_" + (i + 1).ToString("D2")].Value = SZTAVOLok[i].TAVOK.JOGSZABALY;
                // A missing start day becomes the 1st of the payroll month, a missing end day its
                // last day.
                vallalkozas["biztszun_tol_" + (i + 1).ToString("D2")].Value = datumforma(new DateTime(Globalis.SzamfejtesiEvInt, SZTAVOLok[i].SZAMFEJT.IDOSZAK, SZTAVOLok[i].TOL ?? 1), false);
                // For IDOSZAK 4 with IG missing, the end is built from day 30, the value
                // DaysInMonth gives for that month.
                vallalkozas["biztszun_ig_" + (i + 1).ToString("D2")].Value = datumforma(new DateTime(Globalis.SzamfejtesiEvInt, SZTAVOLok[i].SZAMFEJT.IDOSZAK, SZTAVOLok[i].IG ?? DateTime.DaysInMonth(Globalis.SzamfejtesiEvInt, SZTAVOLok[i].SZAMFEJT.IDOSZAK)), false);
            }

            // The period counts if it overlaps the clipped window, with a missing end treated as
            // the window edge. The written dates are then clipped to the window, with a missing
            // start taken as the year's first day and a missing end as its last day.
            if (jogviszonyFO.GYEDMelletiMunkavegzes && (jogviszonyFO.GYEDMelletiMunkavegzesDatumTol ?? IdoszakKezdoVagyJOGVKezdet(jogviszonyFO)) <= IdoszakVegVagyJOGVVege(jogviszonyFO) &&
                (jogviszonyFO.GYEDMelletiMunkavegzesDatumIg ?? IdoszakVegVagyJOGVVege(jogviszonyFO)) >= IdoszakKezdoVagyJOGVKezdet(jogviszonyFO))
            {
                UresnekNemKellLennie = true;
                vallalkozas["GYED_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(IdoszakKezdoVagyJOGVKezdet(jogviszonyFO), jogviszonyFO.GYEDMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja), false);
                vallalkozas["GYED_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(IdoszakVegVagyJOGVVege(jogviszonyFO), jogviszonyFO.GYEDMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja), false);
            }
            if (jogviszonyFO.GYESMelletiMunkavegzes && (jogviszonyFO.GYESMelletiMunkavegzesDatumTol ?? IdoszakKezdoVagyJOGVKezdet(jogviszonyFO)) <= IdoszakVegVagyJOGVVege(jogviszonyFO) &&
                (jogviszonyFO.GYESMelletiMunkavegzesDatumIg ?? IdoszakVegVagyJOGVVege(jogviszonyFO)) >= IdoszakKezdoVagyJOGVKezdet(jogviszonyFO))
            {
                UresnekNemKellLennie = true;
                vallalkozas["GYES_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(IdoszakKezdoVagyJOGVKezdet(jogviszonyFO), jogviszonyFO.GYESMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja), false);
                vallalkozas["GYES_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(IdoszakVegVagyJOGVVege(jogviszonyFO), jogviszonyFO.GYESMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja), false);
            }
            if (jogviszonyFO.OrokdijMelletiMunkavegzes == true && (jogviszonyFO.OrokdijMelletiMunkavegzesDatumTol ?? IdoszakKezdoVagyJOGVKezdet(jogviszonyFO)) <= IdoszakVegVagyJOGVVege(jogviszonyFO) &&
                (jogviszonyFO.OrokdijMelletiMunkavegzesDatumIg ?? IdoszakVegVagyJOGVVege(jogviszonyFO)) >= IdoszakKezdoVagyJOGVKezdet(jogviszonyFO))
            {
                UresnekNemKellLennie = true;
                vallalkozas["Orokdij_melleti_munkavegezes_tol"].Value = datumforma(Segedeszkoz.Kesobbi(IdoszakKezdoVagyJOGVKezdet(jogviszonyFO), jogviszonyFO.OrokdijMelletiMunkavegzesDatumTol ?? Allando.EvElsoNapja), false);
                vallalkozas["Orokdij_melleti_munkavegezes_ig"].Value = datumforma(Segedeszkoz.Korabbi(IdoszakVegVagyJOGVVege(jogviszonyFO), jogviszonyFO.OrokdijMelletiMunkavegzesDatumIg ?? Allando.EvUtolsoNapja), false);
            }

            // Identification and insurance fields are written only when one of the sections above
            // wrote something.
            if (UresnekNemKellLennie == true)
            {
                vallalkozas["adoazonositoL2"].Value = jogviszonyFO.SZEMELY.ADOAZON;
                vallalkozas["adoszamL2"].Value = vallalat.ADOSZAM;
                vallalkozas["oldalszamL2"].Value = sorszam.ToString();
                vallalkozas["jogviszony_sorszáma_L2"].Value = sorszam.ToString();

                // Nyugdíjasnak nem számít mondanivalója erre a lapra    
                if (!(Szamfejtes.Nyugdijas(szamfejtesFO)))
                {
                    vallalkozas["nyugdijas_kod_L2"].Value = szamfejtesFO.AlkMinNyugdijKod;
                }
                else
                {
                    vallalkozas["nyugdijas_kod_L2"].Value = szamfejtesFO.AlkMinNyugdijKod;
                }


                vallalkozas["alk_minosege_azonosito_L2"].Value = AlkalmazasMinosegeKod(szamfejtesFO);

                // The insurance period is the window clipped to the relationship's entry and exit
                // dates.
                vallalkozas["biztositas_tol"].Value = datumforma(IdoszakKezdoVagyJOGVKezdet(jogviszony), false);
                vallalkozas["biztositas_ig"].Value = datumforma(IdoszakVegVagyJOGVVege(jogviszony), false);
            }

            return hibaLista.Count();
        }


        /// <summary>
        /// Writes only the taxpayer IDs on this page; Letrehoz calls it for the self-revision
        /// types.
        /// </summary>
        public int Lap03(NyomtatvanyElemDictionary vallalkozas, JOGVISZONY jogviszonyFO)
        {
            vallalkozas["adoazonosito03"].Value = jogviszonyFO.SZEMELY.ADOAZON;
            vallalkozas["adoszam03"].Value = vallalat.ADOSZAM;
            return hibaLista.Count();
        }


        /// <summary>
        /// Writes an empty page number, the IDs and the person's current full name on the second
        /// self-revision page.
        /// </summary>
        public int Lap04(NyomtatvanyElemDictionary vallalkozas, JOGVISZONY jogviszonyFO)
        {
            vallalkozas["oldalszam04"].Value = "";
            vallalkozas["adoazonosito04"].Value = jogviszonyFO.SZEMELY.ADOAZON;
            vallalkozas["adoszam04"].Value = vallalat.ADOSZAM;
            vallalkozas["nev04"].Value = Segedeszkoz.TeljesNev(jogviszonyFO.SZEMELY, Segedeszkoz.NevTipus.Mostani);

            return hibaLista.Count();
        }

        /// <summary>
        /// Logger named after the declaring type, which is found through reflection on the current
        /// method.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
