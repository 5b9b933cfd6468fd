// A NAV nyomtatványleírásai (melyik mezőnévhez melyik eazon kód tartozik) itt nem érhetők el.
// Ezért a szótár egy elemet a név első használatakor hoz létre, lapszámonként (JogviszonySorszam,
// vagy az indexelő második paramétere) külön egyet, és a NyomtatvanyAlap.NyomtatvanybaFeltolt a
// kitöltött elemeket eazon = név alakban írja ki, 1-nél nagyobb lapszámnál "#" és a lapszám
// hozzáfűzésével (pl. "csaladi_vnev_06#2").
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ber
{
    /// <summary>
    /// Egy nyomtatvány mezőinek halmaza: név és lapszám szerint indexelhető elemek.
    /// </summary>
    public class NyomtatvanyElemDictionary
    {
        private readonly Dictionary<string, NyomtatvanyElem> elemek = new Dictionary<string, NyomtatvanyElem>();
        private readonly List<NyomtatvanyElem> sorrend = new List<NyomtatvanyElem>();

        /// <summary>A nyomtatvány azonosítója (pl. "2108A") és a készítő bevallás: a mezők itt név szerint jönnek létre, egyik sem kell hozzá.</summary>
        public NyomtatvanyElemDictionary(string nyomtatvanyKod, NyomtatvanyAlap nyomtatvany)
        {
            JogviszonySorszam = 1;
        }

        /// <summary>Az egyparaméteres indexelő által használt lapszám.</summary>
        public int JogviszonySorszam { get; set; }

        /// <summary>A mező az aktuális lapon (JogviszonySorszam).</summary>
        public NyomtatvanyElem this[string mezo]
        {
            get { return this[mezo, JogviszonySorszam]; }
        }

        /// <summary>A mező a megadott lapon; első használatkor létrejön.</summary>
        public NyomtatvanyElem this[string mezo, int sorszam]
        {
            get
            {
                string kulcs = mezo + "#" + sorszam.ToString(CultureInfo.InvariantCulture);
                NyomtatvanyElem elem;
                if (!elemek.TryGetValue(kulcs, out elem))
                {
                    elem = new NyomtatvanyElem(mezo, sorszam);
                    elemek.Add(kulcs, elem);
                    sorrend.Add(elem);
                }
                return elem;
            }
        }

        /// <summary>A kitöltött elemek létrehozásuk sorrendjében.</summary>
        public IEnumerable<NyomtatvanyElem> KitoltottElemek
        {
            get { return sorrend.Where(e => e.KiVanToltve); }
        }
    }

    /// <summary>
    /// A nyomtatvány egy mezője. Az érték szöveg; a számértékek invariáns formában, ezres tagolás
    /// nélkül, tizedesponttal kerülnek bele.
    /// </summary>
    public class NyomtatvanyElem
    {
        public NyomtatvanyElem(string nev, int lapSzam)
        {
            Nev = nev;
            LapSzam = lapSzam;
        }

        /// <summary>A mező neve.</summary>
        public string Nev { get; private set; }

        /// <summary>A lap (jogviszony) sorszáma, 1-től.</summary>
        public int LapSzam { get; private set; }

        /// <summary>Az ÁNYK eazon: a név, 1-nél nagyobb lapszámnál "#" és a lapszám.</summary>
        public string Eazon
        {
            get { return LapSzam > 1 ? Nev + "#" + LapSzam.ToString(CultureInfo.InvariantCulture) : Nev; }
        }

        /// <summary>A mező szövege; null vagy üres: nincs kitöltve.</summary>
        public string Value { get; set; }

        /// <summary>Számérték; az üres (vagy számként nem olvasható) mező 0.</summary>
        public decimal ValueD
        {
            get
            {
                decimal d;
                if (string.IsNullOrEmpty(Value) || !decimal.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return 0;
                return d;
            }
            set { Value = value.ToString("0.############################", CultureInfo.InvariantCulture); }
        }

        /// <summary>Mint ValueD, de a 0 üresen hagyja a mezőt.</summary>
        public decimal ValueD_Ures
        {
            get { return ValueD; }
            set
            {
                if (value == 0)
                    Value = "";
                else
                    ValueD = value;
            }
        }

        /// <summary>A számérték egész forintra kerekítve.</summary>
        public decimal ValueDKerekit
        {
            get { return ValueD.Kerekit(); }
        }

        /// <summary>Igaz, ha a mező szöveget tartalmaz.</summary>
        public bool KiVanToltve
        {
            get { return !string.IsNullOrEmpty(Value); }
        }
    }
}
