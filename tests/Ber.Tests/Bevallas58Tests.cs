/*
 * Tests the 58 return for the sole proprietor relationship (JOGAZON 1 of the sample person Kovács)
 * by setting the main form's month selector, calling Bevallas58 and reading the written XML. Each
 * test loads a fresh sample copy, may change that relationship (quarterly filing, a long absence,
 * the employment mode) and then opens the form. Bevallas returns the fields keyed by eazon, or
 * null when no file was written; warnings and refusals are checked in the form's Hibak list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Ber.Tests
{
    /// <summary>Az egyéni vállalkozó (Kovács János, 1. jogviszony) 58-as bevallása a főablakon át.</summary>
    public class Bevallas58Tests
    {
        private static readonly XNamespace Ns = "http://www.apeh.hu/abev/nyomtatvanyok/2005/01";

        private static JOGVISZONY Vallalkozo()
        {
            // Single throws unless exactly one of Kovács's relationships has JOGAZON 1.
            return Minta.Szemely("Kovács").JOGVISZONY.Single(j => j.JOGAZON == 1);
        }

        /// <summary>Lefuttatja a bevallást a választott hónapra; a kiírt XML mezői eazon szerint (null, ha nem készült).</summary>
        private static Dictionary<string, string> Bevallas(FoForm f, int honap)
        {
            Program.foForm = f;
            // The month selector value chooses the period the export covers.
            f.honapValaszto.Value = honap;
            string fajl = f.Bevallas58(NyomtatvanyAlap.BevallasTipus.eredeti, "", false);
            if (fajl == null) return null;
            // Exactly one form is expected in the file, and its identifier must be 2158.
            XElement ny = XDocument.Load(fajl).Root.Elements(Ns + "nyomtatvany").Single();
            Assert.Equal("2158", (string)ny.Element(Ns + "nyomtatvanyinformacio").Element(Ns + "nyomtatvanyazonosito"));
            // ToDictionary throws on a repeated eazon, so each field must be written only once.
            return ny.Element(Ns + "mezok").Elements(Ns + "mezo").ToDictionary(m => (string)m.Attribute("eazon"), m => m.Value);
        }

        [Fact]
        public void HaviBevallas_FolapEsA01Lapok_AVallalkozoSzamfejtesebol()
        {
            Minta.Betolt();
            using (FoForm f = new FoForm())
            {
                var m = Bevallas(f, 3);
                Assert.Empty(f.Hibak);
                Assert.Equal("8412345670", m["adoazonosito_jel"]);
                Assert.Equal("Kovács", m["csaladi_vnev"]);
                Assert.Equal("20210301", m["kezdo_datum"]);
                Assert.Equal("20210331", m["veg_datum"]);
                Assert.Equal("H", m["bevallas_gyakorisag"]);
                // No bevallas_tipus field is written for an ordinary monthly return.
                Assert.False(m.ContainsKey("bevallas_tipus"));
                // 01-01: szocho alapja és összege a rekordból, a számított szocho 300000 × 15,5%.
                Assert.Equal("300000", m["szocho_ado_alap"]);
                Assert.Equal("46500", m["szamitott_szocho"]);
                Assert.Equal("46500", m["szocho_ado_osszeg"]);
                Assert.Equal("300000", m["tbjarulek_alapja_03"]);
                // 300000 × 18.5% = 55500.
                Assert.Equal("55500", m["tbjarulek_osszeg_03"]);
            }
        }

        [Fact]
        public void NegyedevesBevallo_AzIdoszakANegyedev_NemUtolsoHonapbanFigyelmeztet()
        {
            Minta.Betolt();
            // The relationship is changed before the form is opened, so the form works from the
            // quarterly setting.
            Vallalkozo().NEGYEDEVES = true;
            using (FoForm f = new FoForm())
            {
                // Exporting in February still writes a file that covers the whole first quarter,
                // but it adds a warning that only quarterly returns are needed.
                var m = Bevallas(f, 2);
                Assert.Equal("20210101", m["kezdo_datum"]);
                Assert.Equal("20210331", m["veg_datum"]);
                Assert.Equal("N", m["bevallas_gyakorisag"]);
                Assert.Equal("300000", m["szocho_ado_alap"]);
                Assert.Contains("A vállalkozónak csak negyedévente kell bevallást készíteni!", f.Hibak);

                // In March, the last month of the quarter, the same period is exported without a
                // warning; the empty Hibak also shows the list is cleared between exports.
                m = Bevallas(f, 3);
                Assert.Equal("20210101", m["kezdo_datum"]);
                Assert.Empty(f.Hibak);
            }
        }

        [Fact]
        public void IdoszakbanKezdodoSzuneteltetes_AzIdoszakElotteVegzodik_STipus()
        {
            Minta.Betolt();
            // A long absence with code 1000 that starts mid-month and has no end: the period ends
            // the day before it starts, and the return type becomes the suspension type.
            Vallalkozo().HuzamosTavollet.Add(new HuzamosTavollet { TAVOKAZ = 1000, DATUMTOL = new DateTime(2021, 3, 15) });
            using (FoForm f = new FoForm())
            {
                var m = Bevallas(f, 3);
                Assert.Equal("20210301", m["kezdo_datum"]);
                Assert.Equal("20210314", m["veg_datum"]);
                Assert.Equal((string)Allando.FelszamolasTipus.SzuneteltetesS, m["bevallas_tipus"]);
            }
        }

        [Fact]
        public void IdoszakElottKezdodoVegNelkuliSzuneteltetes_NemKeszulBevallas()
        {
            Minta.Betolt();
            // The same open-ended absence starting in the month before leaves no active days in
            // the period, so no file is written.
            Vallalkozo().HuzamosTavollet.Add(new HuzamosTavollet { TAVOKAZ = 1000, DATUMTOL = new DateTime(2021, 2, 1) });
            using (FoForm f = new FoForm())
            {
                Assert.Null(Bevallas(f, 3));
                Assert.Equal(new[] { "Az egyéni vállalkozás szüneteltetése alatt nem kell 58-as bevallást benyújtania!" }, f.Hibak);
            }
        }

        [Fact]
        public void NyugdijasVallalkozo_NemKeszulBevallas()
        {
            Minta.Betolt();
            // With FOGMOD set to 3, the export is refused with the pensioner message.
            Vallalkozo().FOGMOD = "3";
            using (FoForm f = new FoForm())
            {
                Assert.Null(Bevallas(f, 3));
                Assert.Equal(new[] { "Nyugdíjas vállalkozónak nem kell 58-as bevallást benyújtania!" }, f.Hibak);
            }
        }
    }
}
