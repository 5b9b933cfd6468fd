using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ber
{
    // Az ÁNYK importálható XML formátuma (http://www.apeh.hu/abev/nyomtatvanyok/2005/01):
    // <nyomtatvanyok> alatt nyomtatványonként egy <nyomtatvany>, abban <nyomtatvanyinformacio>, majd
    // <mezok> <mezo eazon="…">érték</mezo> elemekkel. Az üres (null) elemek nem kerülnek a fájlba.

    /// <summary>Az ÁNYK import gyökéreleme.</summary>
    [XmlRoot("nyomtatvanyok", Namespace = AnykNevter.Nevter)]
    [XmlType(Namespace = AnykNevter.Nevter)]
    public class nyomtatvanyok
    {
        [XmlElement("nyomtatvany")]
        public List<nyomtatvany> nyomtatvany { get; set; } = new List<nyomtatvany>();
    }

    /// <summary>Egy nyomtatvány: fejléc és mezők.</summary>
    [XmlType(Namespace = AnykNevter.Nevter)]
    public class nyomtatvany
    {
        [XmlElement(Order = 1)]
        public nyomtatvanyinformacio nyomtatvanyinformacio { get; set; }

        [XmlArray("mezok", Order = 2)]
        [XmlArrayItem("mezo")]
        public List<mezo> mezok { get; set; } = new List<mezo>();
    }

    /// <summary>A nyomtatvány fejléce, az ÁNYK által írt elemsorrendben.</summary>
    [XmlType(Namespace = AnykNevter.Nevter)]
    public class nyomtatvanyinformacio
    {
        [XmlElement(Order = 1)]
        public string nyomtatvanyazonosito { get; set; }

        [XmlElement(Order = 2)]
        public string nyomtatvanyverzio { get; set; }

        [XmlElement(Order = 3)]
        public adozo adozo { get; set; }

        /// <summary>Választható elem; a 08M lapoknál <see cref="munkavallalo"/>.</summary>
        [XmlElement("munkavallalo", typeof(munkavallalo), Order = 4)]
        public object Item { get; set; }

        [XmlElement(Order = 5)]
        public idoszak idoszak { get; set; }

        [XmlElement(Order = 6)]
        public string megjegyzes { get; set; }
    }

    [XmlType(Namespace = AnykNevter.Nevter)]
    public class adozo
    {
        [XmlElement(Order = 1)]
        public string nev { get; set; }

        [XmlElement(Order = 2)]
        public string adoszam { get; set; }

        [XmlElement(Order = 3)]
        public string adoazonosito { get; set; }
    }

    [XmlType(Namespace = AnykNevter.Nevter)]
    public class munkavallalo
    {
        [XmlElement(Order = 1)]
        public string nev { get; set; }

        [XmlElement(Order = 2)]
        public string adoazonosito { get; set; }
    }

    /// <summary>A bevallási időszak (ééééhhnn).</summary>
    [XmlType(Namespace = AnykNevter.Nevter)]
    public class idoszak
    {
        [XmlElement(Order = 1)]
        public string tol { get; set; }

        [XmlElement(Order = 2)]
        public string ig { get; set; }
    }

    /// <summary>Egy kitöltött mező: azonosítója az eazon attribútum, értéke az elem szövege.</summary>
    [XmlType(Namespace = AnykNevter.Nevter)]
    public class mezo
    {
        [XmlAttribute("eazon")]
        public string eazon { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    internal static class AnykNevter
    {
        public const string Nevter = "http://www.apeh.hu/abev/nyomtatvanyok/2005/01";
    }
}
