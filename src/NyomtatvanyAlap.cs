using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ber
{
    /// <summary>
    /// A bevallások (08, 58) közös alapja: a bevallás típusa, a hibalista, az elkészült
    /// nyomtatványok és az ÁNYK import XML kiírása.
    /// </summary>
    public abstract class NyomtatvanyAlap
    {
        /// <summary>A bevallás jellege.</summary>
        public enum BevallasTipus
        {
            eredeti,
            onellenorzes,
            helyesbites,
            helyesbitesESOnellenorzes
        }

        public BevallasTipus Tipus { get; set; }

        /// <summary>A készítés közben gyűjtött hibák és figyelmeztetések.</summary>
        public List<string> hibaLista = new List<string>();

        /// <summary>Az ÁNYK XML gyökere; XmlMentes ebbe teszi a nyomtatvanyLista elemeit.</summary>
        public nyomtatvanyok Nyomtatvanyok { get; set; }

        /// <summary>Az elkészült nyomtatványok (pl. egy 08A és személyenként egy 08M).</summary>
        public List<nyomtatvany> nyomtatvanyLista { get; set; }

        /// <summary>Elkészíti a bevallást; a hibák számát adja vissza.</summary>
        public abstract int Letrehoz();

        /// <summary>A cégszintű lapok kitöltése; a hibák számát adja vissza.</summary>
        public virtual int LetrehozCeges(NyomtatvanyElemDictionary adat, nyomtatvany ny)
        {
            return hibaLista.Count;
        }

        /// <summary>Egy személy lapjainak kitöltése; a hibák számát adja vissza.</summary>
        public virtual int LetrehozSzemelyes(SZEMELY szemely, NyomtatvanyElemDictionary adat)
        {
            return hibaLista.Count;
        }

        /// <summary>
        /// ÁNYK dátum (ééééhhnn). Null esetén üres; DateTime.MinValue (hiányzó dátum) esetén üres,
        /// ha minUres igaz, különben a MinValue kerül kiírásra.
        /// </summary>
        protected string datumforma(DateTime? datum, bool minUres = true)
        {
            if (!datum.HasValue)
                return "";
            if (minUres && datum.Value == DateTime.MinValue)
                return "";
            return datum.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A 08M (és 58) lapok "biztosítási jogviszony kódja" mezője. A számfejtésen rögzített kód
        /// (AlkMinAzonosito) az elsődleges; ha az üres, a foglalkoztatás jellegéből a 08-as bevallás
        /// kódtáblája szerint: munkaviszony 20, közfoglalkoztatás 25, tanulószerződéses tanuló 46.
        /// Más jellegnél üres marad.
        /// </summary>
        protected string AlkalmazasMinosegeKod(SZAMFEJT sz)
        {
            if (!string.IsNullOrEmpty(sz.AlkMinAzonosito))
                return sz.AlkMinAzonosito;
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Alkalmazott2)
                return "20";
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4)
                return "25";
            if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3)
                return "46";
            return "";
        }

        /// <summary>
        /// A szótár kitöltött elemeit a nyomtatvány mezőibe írja (eazon = név, 1-nél nagyobb
        /// lapszámnál "#lapszám"). Ha ellenoriz igaz, a fejlécet is ellenőrzi: az adózó neve,
        /// adószáma és adóazonosítója közül legalább egy kell, a munkavállalói lapon a munkavállaló
        /// adóazonosítója is; a szemely nevével jelzi, kinek a lapjáról van szó.
        /// </summary>
        protected void NyomtatvanybaFeltolt(ref nyomtatvany ny, ref NyomtatvanyElemDictionary adat, SZEMELY szemely = null, bool ellenoriz = true)
        {
            ny.mezok = adat.KitoltottElemek.Select(e => new mezo { eazon = e.Eazon, Value = e.Value }).ToList();

            if (!ellenoriz || ny.nyomtatvanyinformacio == null)
                return;
            string kie = szemely != null ? Segedeszkoz.TeljesNev(szemely, Segedeszkoz.NevTipus.Mostani) + ": " : "";
            adozo a = ny.nyomtatvanyinformacio.adozo;
            if (a == null || (string.IsNullOrEmpty(a.nev) && string.IsNullOrEmpty(a.adoszam) && string.IsNullOrEmpty(a.adoazonosito)))
                hibaLista.Add(kie + "Az adózó következő 3 paramétere közül legalább egyet meg kell adni: Név,adószám,adóazonosító!");
            munkavallalo m = ny.nyomtatvanyinformacio.Item as munkavallalo;
            if (m != null && string.IsNullOrEmpty(m.adoazonosito))
                hibaLista.Add(kie + "Hiányzik a munkavállaló adóazonosító jele!");
        }

        /// <summary>
        /// Az ezer forintra kerekített összeg és a forintösszeg különbsége ezer forintban
        /// (ezer - forint / 1000), invariáns számként (pl. "-0.456").
        /// </summary>
        protected string EzresKerekitesKulonbseg(decimal ezer, decimal forint)
        {
            decimal kulonbseg = ezer - forint / 1000;
            return kulonbseg.ToString("0.############################", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A nyomtatvanyLista nyomtatványait ÁNYK import XML-ként (UTF-8) a megadott fájlba írja.
        /// </summary>
        public void XmlMentes(string fajlNev)
        {
            if (Nyomtatvanyok == null)
                Nyomtatvanyok = new nyomtatvanyok();
            Nyomtatvanyok.nyomtatvany = nyomtatvanyLista ?? new List<nyomtatvany>();

            XmlSerializer serializer = new XmlSerializer(typeof(nyomtatvanyok));
            XmlSerializerNamespaces nevterek = new XmlSerializerNamespaces();
            nevterek.Add("", AnykNevter.Nevter);
            XmlWriterSettings beallitas = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter iro = XmlWriter.Create(fajlNev, beallitas))
            {
                serializer.Serialize(iro, Nyomtatvanyok, nevterek);
            }
        }
    }
}
