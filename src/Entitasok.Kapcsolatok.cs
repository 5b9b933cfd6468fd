/*
 * Adds the object graph to the partial entity types. Each child list holds the records stored
 * under its parent in the XML file. The parent references are XmlIgnore and are set by
 * DB.KapcsolatokBeallitasa after loading. JOGVISZONY also resolves the wage valid at a given date
 * from its history, and small helpers work out a deduction instalment and a dependant's monthly
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ber
{
    public partial class SZAMFEJT
    {
        /// <summary>
        /// Ignored so that the serializer does not follow the child-to-parent reference, which
        /// would form a cycle with the parent's list; it stays null until DB.Betolt relinks.
        /// </summary>
        [XmlIgnore]
        public JOGVISZONY JOGVISZONY { get; set; }
        public NORA NORA { get; set; }
        /// <summary>
        /// Initialized to empty, so a new record, or one with no such elements in the XML, never
        /// holds a null list.
        /// </summary>
        public List<SZTAVOL> SZTAVOL { get; set; } = new List<SZTAVOL>();
        public List<SZEJUT> SZEJUT { get; set; } = new List<SZEJUT>();
        public List<SZLEVON> SZLEVON { get; set; } = new List<SZLEVON>();
        public List<SZBERPOT> SZBERPOT { get; set; } = new List<SZBERPOT>();
        public List<SZNEMREND> SZNEMREND { get; set; } = new List<SZNEMREND>();
        public List<SZTBEL> SZTBEL { get; set; } = new List<SZTBEL>();
    }

    public partial class JOGVISZONY
    {
        [XmlIgnore]
        public SZEMELY SZEMELY { get; set; }
        public List<SZAMFEJT> SZAMFEJT { get; set; } = new List<SZAMFEJT>();
        public List<HuzamosTavollet> HuzamosTavollet { get; set; } = new List<HuzamosTavollet>();
        public List<TavolletAdatok> TavolletAdatok { get; set; } = new List<TavolletAdatok>();
        /// <summary>Bértörténet: a DATUM-tól érvényes havi- és órabér.</summary>
        public List<BERHIST> BERHIST { get; set; } = new List<BERHIST>();
        /// <summary>Munkaidő-történet: a DATUM-tól érvényes munkaidő típusa (T/R) és heti óraszáma.</summary>
        public List<MUNKAIDOHIST> MUNKAIDOHIST { get; set; } = new List<MUNKAIDOHIST>();
        /// <summary>FEOR-történet: a DATUM-tól érvényes FEOR kód.</summary>
        public List<FEORHIST> FEORHIST { get; set; } = new List<FEORHIST>();
        private BERHIST BerIdopontban(DateTime datum)
        {
            // Picks the entry with the latest DATUM on or before datum. If there is none, the
            // result is null, and both wage getters return null. Among equal DATUMs the first in
            // the list wins, because OrderByDescending is stable.
            return BERHIST.Where(b => b.DATUM <= datum).OrderByDescending(b => b.DATUM).FirstOrDefault();
        }

        public decimal? HaviberIdopontban(DateTime datum)
        {
            return BerIdopontban(datum)?.HAVIBER;
        }

        public decimal? OraberIdopontban(DateTime datum)
        {
            return BerIdopontban(datum)?.ORABER;
        }

        /// <summary>A magasabb havi alapot (OSTHAVI) a választott negyedév első hónapjától alkalmazza.</summary>
        public bool OstermeloMagasabbAlapotValasztott(int honap)
        {
            // Example: OstermeloMagasJarNegyedev 3 gives start month 7, so months 7 to 12 qualify;
            // null counts as quarter 1, meaning from month 1. An OSTHAVI of null or 0 never
            // qualifies.
            return (OSTHAVI ?? 0) > 0 && honap >= (OstermeloMagasJarNegyedev ?? 1) * 3 - 2;
        }
    }

    public class BERHIST
    {
        public DateTime DATUM { get; set; }
        public decimal? HAVIBER { get; set; }
        public decimal? ORABER { get; set; }
    }

    public class MUNKAIDOHIST
    {
        public DateTime DATUM { get; set; }
        public string TIPUS { get; set; }
        public decimal HETIORA { get; set; }
    }

    public class FEORHIST
    {
        public DateTime DATUM { get; set; }
        public string FEOR { get; set; }
    }

    public partial class SZEMELY
    {
        public int SZEMELYAZ { get; set; }
        [XmlIgnore]
        public VALLAL VALLAL { get; set; }
        public List<JOGVISZONY> JOGVISZONY { get; set; } = new List<JOGVISZONY>();
        public List<ELTARTOTT> ELTARTOTT { get; set; } = new List<ELTARTOTT>();
    }

    public partial class VALLAL
    {
        public List<NAPTAR> NAPTAR { get; set; } = new List<NAPTAR>();
        public List<OnellenorzesAdatlapAdat> OnellenorzesAdatlapAdat { get; set; } = new List<OnellenorzesAdatlapAdat>();
        public List<SZEMELY> SZEMELY { get; set; } = new List<SZEMELY>();
    }

    public partial class NAPTAR
    {
        /// <summary>A hónap napjai, naponként egy betű: M munkanap, P pihenőnap, V vasárnap, U ünnepnap.</summary>
        public string NAPOK { get; set; }
    }

    public partial class SZTAVOL
    {
        [XmlIgnore]
        public SZAMFEJT SZAMFEJT { get; set; }
        /// <summary>
        /// Set at load from TAVOKAZ; it stays null when the code has no entry in the TAVOK table.
        /// </summary>
        [XmlIgnore]
        public TAVOK TAVOK { get; set; }
    }

    public partial class TAVOK
    {
        public int TAVOKAZ { get; set; }
        /// <summary>Rövid kód a napi naptárban (pl. FELM, FÜNN).</summary>
        public string ROVIDNEV { get; set; }
        public string NEV { get; set; }
    }

    public partial class SZLEVON
    {
        /// <summary>A még levonandó összeg.</summary>
        public decimal OSSZEG { get; set; }
        /// <summary>Havi részlet; üres: a teljes összeg.</summary>
        public decimal? HAVIRESZLET { get; set; }

        /// <summary>A havi részlet szerint, legfeljebb a még levonandó összegig vonja le a tényleges levonást.</summary>
        public void SzetosztasSzamitas()
        {
            // A null HAVIRESZLET takes OSSZEG. For example, OSSZEG 50000 with HAVIRESZLET 20000
            // gives 20000, and with 80000 gives 50000.
            TENYLEV = Math.Min(HAVIRESZLET ?? OSSZEG, OSSZEG);
        }
    }

    public partial class ELTARTOTT
    {
        public string VEZNEV { get; set; }
        public string UTONEV { get; set; }
        /// <summary>Az eltartott kódja hónaponként és jogviszonyonként.</summary>
        public List<ELTKOD> ELTKOD { get; set; } = new List<ELTKOD>();

        public string ELTKODHonap(int honap, int jogazon)
        {
            // Matches both month and relation, and the first matching entry wins. If nothing
            // matches, or the KOD is null, the result falls back to EltartottTipus.NemSzamit0.
            return ELTKOD.FirstOrDefault(e => e.HONAP == honap && e.JOGAZON == jogazon)?.KOD ?? Allando.EltartottTipus.NemSzamit0;
        }
    }

    public class ELTKOD
    {
        public int JOGAZON { get; set; }
        public int HONAP { get; set; }
        public string KOD { get; set; }
    }
}
