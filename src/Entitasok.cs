/*
 * Declares the payroll data model as partial classes that hold only auto-properties and no logic,
 * so every rule about their values lives in the code that fills and reads them. FoForm walks them
 * as a tree: from the company record through its SZEMELY members, each person's JOGVISZONY entries
 * and each employment's SZAMFEJT records, which it then filters by IDOSZAK, AKTUALIS and HOKOZI.
 * Value-type properties without a question mark always hold a value (0, false or DateTime.MinValue
 * when never set), while the nullable ones can be null and must be checked before use. Strings
 * default to null.
 */
using System;

namespace Ber
{
    /// <summary>Havi számfejtési rekord (egy jogviszony egy hónapja).</summary>
    public partial class SZAMFEJT
    {
        /// <summary>
        /// Kept as a string, like SZEMELY.ADOAZON, so any characters entered, including leading
        /// zeros, are kept exactly; it is null until set.
        /// </summary>
        public string Adoazonosito { get; set; }
        /// <summary>
        /// FoForm.Szamfejtes only calculates records where this is true, so records left false are
        /// never picked up by the monthly run.
        /// </summary>
        public bool AKTUALIS { get; set; }
        /// <summary>
        /// Money amounts in this model are decimal, which keeps base-ten values exact. An unset
        /// amount reads as 0, so an entered zero cannot be told apart from a missing one.
        /// </summary>
        public decimal AlapBer { get; set; }
        public bool Alapitvany { get; set; }
        public string AlkMinAzonosito { get; set; }
        public string AlkMinNyugdijKod { get; set; }
        public decimal Anya4GyermekSZJAKedvAtalanyOsszeg { get; set; }
        public decimal Anya4GyermekSZJAKedvOsszeg { get; set; }
        public decimal Anya4GyermekSZJAKedvOsszegSum { get; set; }
        public decimal AtalanyAdoTargyhaviAdoalap { get; set; }
        /// <summary>
        /// Not nullable, unlike JOGVISZONY.BELEPES, so this can never be null and reads as
        /// DateTime.MinValue if it was never assigned.
        /// </summary>
        public DateTime Belepes { get; set; }
        public bool BeosztasNelkOrakKezelese { get; set; }
        public string BerezesiForma { get; set; }
        public decimal BetegszabadsagKorrekcioPenz { get; set; }
        public decimal BetegszabadsagSzorzo { get; set; }
        public decimal BetegSzabEllatasDija { get; set; }
        public decimal CegetTerheloTbJarulekAlap { get; set; }
        public decimal CegetTerheloTbJarulekOsszeg { get; set; }
        public bool CsaladiKedvJarulekokbol { get; set; }
        public decimal CsaladiKedvNyugdijjarOsszeg { get; set; }
        public decimal CsaladiKedvPenzbenijarOsszeg { get; set; }
        public decimal CsaladiKedvSZJAIgenybeNemVett { get; set; }
        public decimal CsaladiKedvTbJarulekOsszeg { get; set; }
        public decimal CsaladiKedvTermbenijarOsszeg { get; set; }
        /// <summary>
        /// The first of many decimal? amounts on this record: null and 0 are different states here,
        /// and arithmetic on a null operand yields null rather than 0.
        /// </summary>
        public decimal? DoktorjeloltUtaniKedvOsszeg { get; set; }
        public decimal EgyebJuttatasokDijaAdoAlap { get; set; }
        public decimal EgyebJuttatasokDijaAdoAlapEgyeniJarulekKoteles { get; set; }
        public decimal EgyebJuttatasokDijaAnyak4GyerErv { get; set; }
        /// <summary>
        /// A three-state flag: null, true and false are all possible, so a test like "== true"
        /// treats null the same as false.
        /// </summary>
        public bool? EgyebLeszeMasJovedelmeKerdes { get; set; }
        public decimal EgyebOsztalekElolegAdoja { get; set; }
        public decimal? EgyebOsztalekElolegAdojaTargyevi { get; set; }
        public decimal? EgyebOsztalekElolegAlapjaTargyevi { get; set; }
        public string EgyeniVallalkozoSZJASzamitasiMod { get; set; }
        public bool EgyhaziSzemely { get; set; }
        public decimal EgyszerusitettKozteher { get; set; }
        public string EgyszKotelezoenFizBer { get; set; }
        public decimal EKHOEGTOsszeg { get; set; }
        public decimal? EKHOFelsoHatara { get; set; }
        public bool? EKHOHivatasosSportolo { get; set; }
        public decimal EKHOMunkaadoOsszeg { get; set; }
        public decimal EKHONyugdijasOssszeg { get; set; }
        public decimal EKHOsJovedelem { get; set; }
        public bool EKHOsKozteherTeljesites { get; set; }
        public decimal EKHOSZJAMaganszemelyOszeg { get; set; }
        public decimal EKHOTbJarulekMaganszemelyOsszeg { get; set; }
        public decimal ElozolegIgenybeNemVettEltartottKedv { get; set; }
        public decimal ElozolegIgenybeNemVettHazasKedv { get; set; }
        public decimal ElozolegIgenybeNemVettSzemelyiKedv { get; set; }
        public decimal EltartottKedvezmenyErteke { get; set; }
        /// <summary>
        /// A plain int with no enum type, so any integer is accepted and nothing here limits its
        /// range.
        /// </summary>
        public int EltartottKedvMegosztasMod { get; set; }
        public bool? ELTEROMUNK { get; set; }
        public decimal? EUSzolgaltatasiJarulekKedvezmeny { get; set; }
        public decimal? EUSzolgaltatasiJarulekOsszeg { get; set; }
        public bool? FejlesztoFoglalkoztatas { get; set; }
        public bool FelhalmozottCsaladiEsHazasKedvIgenybeveszi { get; set; }
        public int FelmentesiIdoOsszesNapok { get; set; }
        public decimal FelmentesiIdoreEsoUnnepnapOrakOraberesnek { get; set; }
        public int FelmentesiIdoTargyhoNapok { get; set; }
        public bool? FEOR9esKedvezmeny { get; set; }
        public decimal FizetettTavolletOrakSzama { get; set; }
        public decimal FizKereseptelenTavolOra { get; set; }
        public decimal FizUnnOra { get; set; }
        public string FOGJEL { get; set; }
        public string FOGMOD { get; set; }
        public decimal? GyedetKoveto3GYKedvOsszeg { get; set; }
        public decimal? GyedetKovetoKedvOsszeg { get; set; }
        public bool HallgatoiMunkaszerzodes { get; set; }
        public decimal HaviBer { get; set; }
        public decimal HazasKedvezmenyErteke { get; set; }
        public decimal HazasKedvMaxOsszeg { get; set; }
        /// <summary>
        /// Decimal, so fractional weekly hours are representable.
        /// </summary>
        public decimal HETIMIDO { get; set; }
        /// <summary>
        /// FoForm.Szamfejtes skips every record where this is true, even when AKTUALIS is true.
        /// </summary>
        public bool HOKOZI { get; set; }
        /// <summary>
        /// A short, while FoForm compares it with the int month (1–12) from honapValaszto. The
        /// short is widened for the comparison, so only an exact match selects the record, e.g.
        /// IDOSZAK 3 for month 3.
        /// </summary>
        public short IDOSZAK { get; set; }
        public bool IskolaszovetkezetiTag { get; set; }
        /// <summary>
        /// Same name and type as JOGVISZONY.JOGAZON.
        /// </summary>
        public int JOGAZON { get; set; }
        public bool KATA { get; set; }
        /// <summary>
        /// Nullable, next to the non-nullable AlapBer, so only this one can record "nothing
        /// entered" separately from zero. The same Kezi-prefixed nullable pattern recurs below for
        /// ledolgozott days and hours.
        /// </summary>
        public decimal? KeziAlapBer { get; set; }
        public decimal? KeziKulfoldonDolgozikJarulekAlap { get; set; }
        public decimal? KeziLedolgozottNapokSzama { get; set; }
        public decimal? KeziLedolgozottOrakSzama { get; set; }
        /// <summary>
        /// Unlike the other Kezi-prefixed values here, this one is not nullable, so it reads 0 when
        /// unset.
        /// </summary>
        public decimal KeziTavolletiDijOrara { get; set; }
        /// <summary>
        /// Nullable, unlike Belepes, so a record can carry no Kilepes date at all.
        /// </summary>
        public DateTime? Kilepes { get; set; }
        public decimal? KIVADoktorjeloltUtaniKedvOsszeg { get; set; }
        public decimal? KIVAGyedetKoveto1Ev2EvKedvOsszeg { get; set; }
        public decimal? KIVAGyedetKoveto3EvKedvOsszeg { get; set; }
        public decimal? KIVAGyedetKoveto3GY2EvKedvOsszeg { get; set; }
        public decimal? KIVAGyedetKoveto3GY3EvKedvOsszeg { get; set; }
        public decimal KIVAKedvAlap { get; set; }
        public decimal? KIVAKutatasFejlTevKedvOsszeg { get; set; }
        public decimal? KIVAKutatokUtaniKedvOsszeg { get; set; }
        public decimal? KIVAMegvaltozottMunkakepessegKedvOsszeg { get; set; }
        public decimal? KIVAMunkaeroPiacra3Gyer2KedvOsszeg { get; set; }
        public decimal? KIVAMunkaeroPiacraKedv1Osszeg { get; set; }
        public decimal? KIVAMunkaeroPiacraKedv2Osszeg { get; set; }
        public decimal? KIVASzakkepzNemIgenyloMunkKedvOsszeg { get; set; }
        public decimal? KIVATartosAllaskereso1Ev2EvKedvOsszeg { get; set; }
        public decimal? KIVATartosAllaskereso3EvKedvOsszeg { get; set; }
        public bool? KoronaAlkalmazottNovEgyenilegNemErvenyesit { get; set; }
        public decimal? KoronaKIVAMunkaltatoBerenKivuliOsszeg { get; set; }
        public decimal? KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg { get; set; }
        public bool? KoronaSZEPkartyaKedv { get; set; }
        public decimal? KoronaSZEPKartyaSzochhoBerenKivuli { get; set; }
        public decimal? KoronaSzochjMunkaltatoBerenKivuliOsszeg { get; set; }
        public decimal? KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg { get; set; }
        public bool? KozfoglMunkszunDijazas { get; set; }
        public decimal? KulfoldiIdoszakJarulekAlap { get; set; }
        public bool KulfoldonDolgozik { get; set; }
        public decimal? KulfoldonDolgozikAdomentesOsszeg { get; set; }
        public decimal? KulfoldonDolgozikEredetiJarulekAlap { get; set; }
        public decimal? KulfoldonDolgozikJarulekAlap { get; set; }
        /// <summary>
        /// This start date and the end date below are independent nullable values. No code here
        /// requires both to be set or keeps the start before the end.
        /// </summary>
        public DateTime? KulfoldonDolgozikKezdet { get; set; }
        public DateTime? KulfoldonDolgozikVeg { get; set; }
        public decimal? KutatokUtaniKedvOsszeg { get; set; }
        public decimal LedolgozottNapokSzama { get; set; }
        public decimal LedolgozottOrakSzama { get; set; }
        public bool? MasikTagallambanBiztositott { get; set; }
        public bool MegvaltozottMunkakepesseg { get; set; }
        /// <summary>
        /// The Datumig/Datumtol pair has the same names and types as on JOGVISZONY.
        /// </summary>
        public DateTime? MegvaltozottMunkakepessegDatumig { get; set; }
        public DateTime? MegvaltozottMunkakepessegDatumtol { get; set; }
        public decimal? MegvaltozottMunkakepessegKedvOsszeg { get; set; }
        public string MinimumJarulekAlap { get; set; }
        public decimal MunkaeroPiaciJarulekAlap { get; set; }
        public decimal MunkaeroPiaciJarulekOsszeg { get; set; }
        public decimal? MunkaeroPiacra3GyerKedvOsszeg { get; set; }
        public decimal? MunkaeroPiacraKedvOsszeg { get; set; }
        /// <summary>
        /// Whole-day counts as int, while LedolgozottNapokSzama and NemFizTavolletNapokSzama are
        /// decimal and can hold fractions.
        /// </summary>
        public int MunkaEsUnnepnapokSzamaCeges { get; set; }
        public int MunkaEsUnnepnapokSzamaSzemelyes { get; set; }
        public int MunkanapokSzamaCeges { get; set; }
        public int MunkanapokSzamaSzemelyes { get; set; }
        /// <summary>
        /// A string that shares its name with the NAPTAR class but holds no reference to a NAPTAR
        /// object.
        /// </summary>
        public string NAPTAR { get; set; }
        public decimal NemFizTavolletNapokSzama { get; set; }
        public decimal NemFizTavOrakAmiMunkanapSzemelyesNaptarban { get; set; }
        public decimal NemOsszevonandoOsztalekElolegOsszeg { get; set; }
        public decimal NemOsszevonandoOsztalekElolegSZJA { get; set; }
        public decimal NemOsszevonandoSZJA_ { get; set; }
        public decimal NemRendszeresJovedelemDija { get; set; }
        public decimal NemRendszeresJovedelemDijaNyugdijJarKoteles { get; set; }
        public decimal NemRendszeresJovedelemDijaNyugdijJarKotelesJutalom { get; set; }
        public decimal NemRendszeresJovedelemDijaTbJarKoteles { get; set; }
        public decimal NemRendszeresJovedelemDijaTbJarKotelesJutalom { get; set; }
        public bool? NincsSzochoEsEgyeniJarulek { get; set; }
        public bool? NyugdijasSzovetkezetTag { get; set; }
        public decimal NyugdijJarulekAlap { get; set; }
        public decimal NyugdijjJarulekOsszeg { get; set; }
        public decimal OraBer { get; set; }
        public decimal OsszesBer { get; set; }
        public decimal OsszevontAdoAlap { get; set; }
        public bool OsztonDijas { get; set; }
        public decimal PenzbeliEgeszsegBiztJarulekAlap { get; set; }
        public decimal PenzbeliEgeszsegBiztJarulekOsszeg { get; set; }
        public bool? RegiTbjSzerint { get; set; }
        public decimal? SzabadValZonaKedvOsszeg { get; set; }
        public decimal SzakkepzesiJarulekKedvAlap { get; set; }
        public bool SzakkepzesiSzerzodes { get; set; }
        public decimal? SzakkepzNemIgenyloMunkKedvOsszeg { get; set; }
        /// <summary>
        /// Nullable int, so unlike the decimal day counts above it holds only whole numbers, or
        /// null.
        /// </summary>
        public int? SzakmKiesoMunkanapSzama { get; set; }
        public string SzakmTanJarulekFizMod { get; set; }
        public decimal SzakmunkasTanuloAdomentesOsszegSZJA { get; set; }
        /// <summary>
        /// Both calculation bounds are non-nullable DateTime values and read as DateTime.MinValue
        /// if never assigned.
        /// </summary>
        public DateTime SzamfejtesKezdet { get; set; }
        public DateTime SzamfejtesVeg { get; set; }
        public decimal SzemelyiKedvErteke { get; set; }
        public decimal SZJAAlap { get; set; }
        public string SZJAElolegLevonasModja { get; set; }
        public string SZJALenemvonhatoKod { get; set; }
        public decimal SZJALenemvonhatoOsszeg { get; set; }
        public decimal SZJAMerteke { get; set; }
        public decimal SzochjMaganszemelyAlap { get; set; }
        public decimal SzochjMaganszemelyOsszeg { get; set; }
        public decimal SzochjMunkaltatoOsszevonandoAlap { get; set; }
        public decimal SzochjMunkaltatoOsszevonandoOsszeg { get; set; }
        public decimal SzochjMunkaltatoSzakmunkasTanuloAlap { get; set; }
        public decimal SzochjMunkaltatoSzakmunkasTanuloOsszeg { get; set; }
        public decimal SzocHoAdoAlap { get; set; }
        public decimal? SzochoKedv000SzazAlap { get; set; }
        public decimal? SzochoKedv050SzazAlap { get; set; }
        public decimal? SzochoKedv_KozfoglalkoztatasiKedvOsszeg { get; set; }
        /// <summary>
        /// Another independent nullable date pair, declared end first, with no ordering enforced
        /// here.
        /// </summary>
        public DateTime? SzochoKedvDatumig { get; set; }
        public DateTime? SzochoKedvDatumtol { get; set; }
        public decimal SzocHoOsszeg { get; set; }
        public bool SzocSzovetkezetTagja { get; set; }
        public decimal? TartosAllaskeresoKedvOsszeg { get; set; }
        public string TavolletiDijSzamitasiMod { get; set; }
        public decimal? TBJA56BiztFoglJarulekAlap { get; set; }
        public decimal? TBJA56BiztFoglJarulekOsszeg { get; set; }
        public decimal TbJarulekAlap { get; set; }
        public decimal TbJarulekAlapFelszDij { get; set; }
        public decimal TbJarulekOsszeg { get; set; }
        public decimal TbJarulekOsszegFelszDij { get; set; }
        public bool? TbjszerintNemBiztositott { get; set; }
        public decimal TeljesitemenyBeresOra { get; set; }
        public decimal TeljesitmenyBer { get; set; }
        public decimal TermEgeszsegBiztJarulekAlap { get; set; }
        public decimal TermEgeszsegBiztJarulekOsszeg { get; set; }
        public DateTime? UtolsoMunkanap { get; set; }
        /// <summary>
        /// An int with the same type as VALLAL.AdofizetesModja. Nothing here links the two values.
        /// </summary>
        public int VallalatAdofizetesModja { get; set; }
        /// <summary>
        /// A string, as is VALLAL.VTIPUS.
        /// </summary>
        public string VallalatTipus { get; set; }
        public decimal VallalkozoiSZJAEloleg { get; set; }
        public bool VanAnyak4gyermekKedv { get; set; }
        public decimal? VedettKoruKedvOsszeg { get; set; }
    }

    /// <summary>Jogviszony (foglalkoztatás).</summary>
    public partial class JOGVISZONY
    {
        /// <summary>
        /// Employment fields that also appear on SZAMFEJT (FOGMOD and the MegvaltozottMunkakepesseg
        /// dates) have matching types. BELEPES here is nullable while SZAMFEJT.Belepes is not.
        /// </summary>
        public string ALKMINAZON { get; set; }
        public DateTime? BELEPES { get; set; }
        public string CsaladiKedvErvenyesitesModja { get; set; }
        public string CSALGAZD { get; set; }
        public DateTime? EltartottKedvNyilatBekovDatum { get; set; }
        public DateTime? EltartottKedvNyilatDatum { get; set; }
        /// <summary>
        /// FoForm.Szamfejtes keeps an employment only if this string is in the list built from
        /// Szamfejtes.JellegekTipusbol. List.Contains uses ordinal, case-sensitive equality, so a
        /// value differing only in case or spacing is excluded.
        /// </summary>
        public string FoglalkozasJellege { get; set; }
        public string FOGMOD { get; set; }
        /// <summary>
        /// Each of the GYED, GYES and Orokdij groups pairs a flag with its own nullable from/to
        /// dates. The GYED and GYES flags are plain bool, but OrokdijMelletiMunkavegzes is bool?,
        /// so it also has a null state.
        /// </summary>
        public bool GYEDMelletiMunkavegzes { get; set; }
        public DateTime? GYEDMelletiMunkavegzesDatumIg { get; set; }
        public DateTime? GYEDMelletiMunkavegzesDatumTol { get; set; }
        public bool GYESMelletiMunkavegzes { get; set; }
        public DateTime? GYESMelletiMunkavegzesDatumIg { get; set; }
        public DateTime? GYESMelletiMunkavegzesDatumTol { get; set; }
        public string JarulekFizAlsoHatarNemAlkalmazottOk { get; set; }
        public int JOGAZON { get; set; }
        public DateTime? KILEPES { get; set; }
        public string KTGELSZ { get; set; }
        /// <summary>
        /// Two parallel slots, each a nullable start, an int count and a nullable end. The count is
        /// never null and reads 0 when unset.
        /// </summary>
        public DateTime? Magzat1Kezdet { get; set; }
        public int Magzat1Szam { get; set; }
        public DateTime? Magzat1Veg { get; set; }
        public DateTime? Magzat2Kezdet { get; set; }
        public int Magzat2Szam { get; set; }
        public DateTime? Magzat2Veg { get; set; }
        public string MASHOLASZ { get; set; }
        public string MASHOLNEV { get; set; }
        public bool? MASHOLTAG { get; set; }
        public DateTime? MegvaltozottMunkakepessegDatumig { get; set; }
        public DateTime? MegvaltozottMunkakepessegDatumtol { get; set; }
        public string MGADOSZ { get; set; }
        public bool? MgOstJarulekfizNemKotelezett { get; set; }
        public bool? MunkaeroPiacra3GyerKedv { get; set; }
        public bool? MunkaeroPiacraAdokedvKerelem { get; set; }
        public DateTime? MunkaeroPiacraGyerKedvKerelemDatum { get; set; }
        public string MUNKATR { get; set; }
        /// <summary>
        /// A plain bool, unlike many flags in this class, so it is always either true or false.
        /// </summary>
        public bool Oraberes { get; set; }
        public bool? OrokdijMelletiMunkavegzes { get; set; }
        public DateTime? OrokdijMelletiMunkavegzesDatumIg { get; set; }
        public DateTime? OrokdijMelletiMunkavegzesDatumTol { get; set; }
        /// <summary>
        /// Nullable int with no enum type, so any integer or null is accepted.
        /// </summary>
        public int? OstermeloMagasJarNegyedev { get; set; }
        public string OSTERMIG { get; set; }
        public decimal? OSTHAVI { get; set; }
        public bool? OSTNEMH { get; set; }
        public bool? RendszeresJovedelem { get; set; }
        /// <summary>
        /// An int link-like field with the same type as JOGAZON. It is not a navigation property.
        /// </summary>
        public int SZEMELYAZ { get; set; }
        /// <summary>
        /// Same type as SZAMFEJT.UtolsoMunkanap. Both are nullable dates.
        /// </summary>
        public DateTime? UTMUNKNAP { get; set; }
    }

    /// <summary>Személy (munkavállaló).</summary>
    public partial class SZEMELY
    {
        /// <summary>
        /// FoForm shows this in parentheses after the name. When it is null, concatenation yields
        /// an empty string, giving "Name ()".
        /// </summary>
        public string ADOAZON { get; set; }
        public string ALLAMPOLG { get; set; }
        public string AUTONEV { get; set; }
        /// <summary>
        /// The name fields come in several prefixed sets (A-, E-, L- and unprefixed). FoForm sorts
        /// by VEZNEV, then UTONEV, with the default string comparer, which is culture-sensitive and
        /// places null before any text.
        /// </summary>
        public string AVEZNEV { get; set; }
        public bool Diak { get; set; }
        public string ETITULUS { get; set; }
        public string EUTONEV { get; set; }
        public string EVEZNEV { get; set; }
        /// <summary>
        /// The HazasT fields form one group: three strings, a type string and a nullable change
        /// date.
        /// </summary>
        public string HazasTAdoazonosito { get; set; }
        public string HazasTTipus { get; set; }
        public string HazasTUtonev { get; set; }
        public DateTime? HazasTValtozasDatum { get; set; }
        public string HazasTVezeteknev { get; set; }
        public string LUTONEV { get; set; }
        public string LVEZNEV { get; set; }
        /// <summary>
        /// A three-state value: null is possible alongside true and false.
        /// </summary>
        public bool? NEME { get; set; }
        public DateTime? NEVVALTDATUM { get; set; }
        public string SZULHELY { get; set; }
        public DateTime? SZULIDO { get; set; }
        public string TAJ { get; set; }
        public string TITULUS { get; set; }
        public string UTONEV { get; set; }
        public string VEZNEV { get; set; }
    }

    /// <summary>Vállalat.</summary>
    public partial class VALLAL
    {
        /// <summary>
        /// Company settings that SZAMFEJT also carries (Alapitvany, the tax payment mode and the
        /// company type) are separate properties there. Nothing in these classes keeps the copies
        /// in step.
        /// </summary>
        public int AdofizetesModja { get; set; }
        public string ADOSZAM { get; set; }
        public string AJTO { get; set; }
        public DateTime? ALAKUL { get; set; }
        public bool Alapitvany { get; set; }
        public DateTime? CEGVEGE { get; set; }
        public string EMELET { get; set; }
        public string EPULET { get; set; }
        /// <summary>
        /// Nullable int, so a missing code is null rather than 0.
        /// </summary>
        public int? FELSZKOD { get; set; }
        public string FELVEG { get; set; }
        public string HAZSZAM { get; set; }
        public string HELYSEG { get; set; }
        /// <summary>
        /// Postal codes and house numbers are strings, so they keep any formatting entered.
        /// </summary>
        public string IRSZAM { get; set; }
        public string KOZTER { get; set; }
        /// <summary>
        /// The L-prefixed fields mirror the unprefixed address fields one to one. LEPCSO belongs to
        /// the unprefixed set (its counterpart is LLEPCSO), while LEPULET is the prefixed
        /// counterpart of EPULET.
        /// </summary>
        public string LAJTO { get; set; }
        public string LEMELET { get; set; }
        public string LEPCSO { get; set; }
        public string LEPULET { get; set; }
        public string LHAZSZAM { get; set; }
        public string LHELYSEG { get; set; }
        public string LIRSZAM { get; set; }
        public string LKOZTER { get; set; }
        public string LLEPCSO { get; set; }
        public string LUTCA { get; set; }
        /// <summary>
        /// Decimal, so fractional ratios are stored exactly.
        /// </summary>
        public decimal SzakkepzesiAlapAranya { get; set; }
        public string TBj56ATipus { get; set; }
        public string TBKIFHELY { get; set; }
        public string TELEFON { get; set; }
        public string UGYINT { get; set; }
        public string UTCA { get; set; }
        /// <summary>
        /// A three-state flag for the second address set: null, true or false.
        /// </summary>
        public bool? VANLEVCIM { get; set; }
        /// <summary>
        /// FoForm puts this into the window title. A null value leaves only "Bérszámfejtés -
        /// (year)".
        /// </summary>
        public string VNEV { get; set; }
        public string VTIPUS { get; set; }
    }

    /// <summary>A vállalat egy havi naptára.</summary>
    public partial class NAPTAR
    {
        /// <summary>
        /// A short, like SZAMFEJT.IDOSZAK and OnellenorzesAdatlapAdat.Idoszak.
        /// </summary>
        public short HONAP { get; set; }
    }

    /// <summary>A számfejtés egy távolléte.</summary>
    public partial class SZTAVOL
    {
        public bool FIZETETT { get; set; }
        /// <summary>
        /// TOL and IG are nullable ints, not dates, unlike the DATUMTOL/DATUMIG dates of
        /// HuzamosTavollet.
        /// </summary>
        public int? IG { get; set; }
        /// <summary>
        /// Each Kezi value is nullable and sits next to its computed counterpart (NapokSzama,
        /// Osszeg), which is also nullable here. OrakSzama is not nullable and reads 0 when unset.
        /// </summary>
        public decimal? KeziNapokSzama { get; set; }
        public decimal? KeziOsszeg { get; set; }
        public decimal? NapokSzama { get; set; }
        public decimal OrakSzama { get; set; }
        public decimal? Osszeg { get; set; }
        /// <summary>
        /// An int with the same name and type as HuzamosTavollet.TAVOKAZ.
        /// </summary>
        public int TAVOKAZ { get; set; }
        public int? TOL { get; set; }
    }

    /// <summary>Távollét-kódok táblája.</summary>
    public partial class TAVOK
    {
        public string JOGSZABALY { get; set; }
    }

    /// <summary>A számfejtés egy egyéb juttatása.</summary>
    public partial class SZEJUT
    {
        /// <summary>
        /// AdatlapSor is a string on SZEJUT, SZLEVON and SZNEMREND alike.
        /// </summary>
        public string AdatlapSor { get; set; }
        /// <summary>
        /// AdoAlap and KeziAdoAlap are both nullable. BerenKivuliOsszeg (below) is not nullable,
        /// while its Kezi counterpart is.
        /// </summary>
        public decimal? AdoAlap { get; set; }
        public bool Anyak4GyermekNEMErvenyesitheto { get; set; }
        public decimal BerenKivuliOsszeg { get; set; }
        public bool EgyeniJarulekKoteles { get; set; }
        /// <summary>
        /// These EKHO amounts repeat, with the same names and types, the EKHO amounts on SZAMFEJT.
        /// </summary>
        public decimal EKHOEGTOsszeg { get; set; }
        public decimal EKHOMunkaadoOsszeg { get; set; }
        public decimal EKHONyugdijasOssszeg { get; set; }
        public decimal EKHOsJovedelem { get; set; }
        public decimal EKHOSZJAMaganszemelyOszeg { get; set; }
        public decimal EKHOTbJarulekMaganszemelyOsszeg { get; set; }
        public decimal? KeziAdoAlap { get; set; }
        public decimal? KeziBerenKivuliOsszeg { get; set; }
        public decimal? KeziOsszeg { get; set; }
        public string N08Sor { get; set; }
        public decimal? OSSZEG { get; set; }
        public string SzamitasiMod { get; set; }
        /// <summary>
        /// Nullable here, while SZAMFEJT.SZJAMerteke is a plain decimal.
        /// </summary>
        public decimal? SZJAMerteke { get; set; }
        public string TermeszetbeniTipus { get; set; }
    }

    /// <summary>A számfejtés egy levonása.</summary>
    public partial class SZLEVON
    {
        public string AdatlapSor { get; set; }
        /// <summary>
        /// Not nullable, so a deduction row always carries an amount, 0 when unset.
        /// </summary>
        public decimal TENYLEV { get; set; }
    }

    /// <summary>A számfejtés egy bérpótléka.</summary>
    public partial class SZBERPOT
    {
        public decimal? KeziOsszeg { get; set; }
        /// <summary>
        /// Nap is a non-nullable decimal, while ORA, Osszeg and KeziOsszeg are nullable.
        /// </summary>
        public decimal Nap { get; set; }
        public decimal? ORA { get; set; }
        public decimal? Osszeg { get; set; }
        /// <summary>
        /// An int, while the neighbouring TulorabaSzamit is a bool, so this one can hold more than
        /// two values.
        /// </summary>
        public int TavolletiDijbaSzamit { get; set; }
        public bool TulorabaSzamit { get; set; }
    }

    /// <summary>A számfejtés egy nem rendszeres jövedelme.</summary>
    public partial class SZNEMREND
    {
        public string AdatlapSor { get; set; }
        /// <summary>
        /// The same flag name and type as on SZEJUT.
        /// </summary>
        public bool Anyak4GyermekNEMErvenyesitheto { get; set; }
        public decimal? KeziOsszeg { get; set; }
        public decimal? OSSZEG { get; set; }
    }

    /// <summary>A számfejtés egy TB ellátása.</summary>
    public partial class SZTBEL
    {
        public decimal ELLATAS { get; set; }
        /// <summary>
        /// A string code, while SZTAVOL and HuzamosTavollet refer to absence codes with an int
        /// TAVOKAZ.
        /// </summary>
        public string KapcsolodoTavolletKod { get; set; }
        public bool? NyugdijJarKoteles { get; set; }
    }

    /// <summary>A számfejtés napi óraszámai (N1…N31).</summary>
    public partial class NORA
    {
        /// <summary>
        /// Thirty-one separate nullable properties rather than an array. Code that goes by day
        /// number must map the number to the property name itself, and null stays distinct from 0
        /// hours.
        /// </summary>
        public decimal? N1 { get; set; }
        public decimal? N2 { get; set; }
        public decimal? N3 { get; set; }
        public decimal? N4 { get; set; }
        public decimal? N5 { get; set; }
        public decimal? N6 { get; set; }
        public decimal? N7 { get; set; }
        public decimal? N8 { get; set; }
        public decimal? N9 { get; set; }
        public decimal? N10 { get; set; }
        public decimal? N11 { get; set; }
        public decimal? N12 { get; set; }
        public decimal? N13 { get; set; }
        public decimal? N14 { get; set; }
        public decimal? N15 { get; set; }
        public decimal? N16 { get; set; }
        public decimal? N17 { get; set; }
        public decimal? N18 { get; set; }
        public decimal? N19 { get; set; }
        public decimal? N20 { get; set; }
        public decimal? N21 { get; set; }
        public decimal? N22 { get; set; }
        public decimal? N23 { get; set; }
        public decimal? N24 { get; set; }
        public decimal? N25 { get; set; }
        public decimal? N26 { get; set; }
        public decimal? N27 { get; set; }
        public decimal? N28 { get; set; }
        public decimal? N29 { get; set; }
        public decimal? N30 { get; set; }
        public decimal? N31 { get; set; }
    }

    /// <summary>A személy eltartottja.</summary>
    public partial class ELTARTOTT
    {
        public string ADOAZON { get; set; }
        /// <summary>
        /// A three-state flag: null is possible alongside true and false.
        /// </summary>
        public bool? Anyak4Kedvezmenybe { get; set; }
        public string JogosultsagJogcim { get; set; }
        public string SZULHELY { get; set; }
        public DateTime? SZULIDO { get; set; }
    }

    /// <summary>A jogviszony huzamos távolléte.</summary>
    public partial class HuzamosTavollet
    {
        /// <summary>
        /// The start date is required and non-nullable, while the end date may be null.
        /// </summary>
        public DateTime? DATUMIG { get; set; }
        public DateTime DATUMTOL { get; set; }
        public int TAVOKAZ { get; set; }
    }

    /// <summary>Korábbi hónapok távolléti díj alapadatai.</summary>
    public partial class TavolletAdatok
    {
        public decimal EgyebPotlekOsszeg { get; set; }
        /// <summary>
        /// The only nullable amount in this class; the other hours and amounts read 0 when unset.
        /// </summary>
        public decimal? FizetettTavolletOra { get; set; }
        /// <summary>
        /// A DateTime here, while the Idoszak on OnellenorzesAdatlapAdat is a short.
        /// </summary>
        public DateTime Idoszak { get; set; }
        public decimal LedolgozottOra { get; set; }
        public decimal MuszakiEjszakaiPotlekOra { get; set; }
        public decimal MuszakiEjszakaiPotlekOsszeg { get; set; }
        public decimal TeljesitmenyberesOra { get; set; }
        public decimal TeljesitmenyberOsszege { get; set; }
        public decimal UgyeletiKeszenletiPotlekOra { get; set; }
        public decimal UgyeletiKeszenletiPotlekOsszeg { get; set; }
        public decimal VasarnapPotlekNap { get; set; }
        public decimal VasarnapPotlekOsszeg { get; set; }
    }

    /// <summary>Önellenőrzési adatlap értéke.</summary>
    public partial class OnellenorzesAdatlapAdat
    {
        public string Cimke { get; set; }
        public short Idoszak { get; set; }
        public string Nyomtatvany { get; set; }
        /// <summary>
        /// Both a text value and a nullable number are held. Nothing in this class says which one a
        /// row fills.
        /// </summary>
        public string StringErtek { get; set; }
        public decimal? SzamErtek { get; set; }
    }
}
