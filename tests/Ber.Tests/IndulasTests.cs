/*
 * Checks the sample data and the setup around it without running payroll: loading it, showing it
 * in the main form, saving and reloading it, and setting the relations on previous-year entities.
 */
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Ber.Tests
{
    public class IndulasTests
    {
        [Fact]
        public void MintaBetoltese_VisszamutatoKapcsolatokkal()
        {
            Minta.Betolt();
            // The sample fixes the payroll year and the current month, and the other tests' March
            // lookups depend on both.
            Assert.Equal(2021, Globalis.SzamfejtesiEvInt);
            Assert.Equal(3, Globalis.AktualisHonapInt);
            SZAMFEJT sz = Minta.Marciusi("Nagy");
            // Assert.Same proves that going from record to person to company reaches the very
            // instance held by Adatbazis.DB.
            Assert.Same(Adatbazis.DB.vallalat, sz.JOGVISZONY.SZEMELY.VALLAL);
            Assert.Equal(12, Adatbazis.DB.vallalat.NAPTAR.Count);
        }

        [Fact]
        public void FoAblak_ListazzaASzemelyeket()
        {
            Minta.Betolt();
            using (FoForm f = new FoForm())
            {
                // All three sample people are listed and checked at start, and the month selector
                // starts at the current month.
                Assert.Equal(3, f.szemelyLista.Items.Count);
                Assert.Equal(3, f.KijeloltSzemelyek.Count);
                Assert.Equal(3, (int)f.honapValaszto.Value);
            }
        }

        [Fact]
        public void Mentes_UtanUjraBetoltve_MegmaradAValtozas()
        {
            string fajl = Minta.Betolt();
            Minta.Marciusi("Nagy").OsszevontAdoAlap = 123456;
            // The value is saved and then reloaded from the same temporary file, so it must have
            // gone through the file.
            Adatbazis.DB.SaveDB(true, true, false);
            Adatbazis.DB.Betolt(fajl);
            Assert.Equal(123456, Minta.Marciusi("Nagy").OsszevontAdoAlap);
        }

        [Fact]
        public void ElozoEviSzamfejtes_HaromKapcsolata()
        {
            // These objects are built directly, with no database. KTGHELY is read back through its
            // reference's Value, which checks that the property setter and the reference hold the
            // same object.
            var sz = new ElozoEviDB.SZAMFEJT();
            var j = new ElozoEviDB.JOGVISZONY { JOGAZON = 7 };
            var k = new ElozoEviDB.KTGHELY { KTGAZON = 3 };
            var l = new ElozoEviDB.Levonas { LEVAZON = 5 };
            sz.JOGVISZONY = j;
            sz.KTGHELY = k;
            sz.Levonas = l;
            Assert.Same(j, sz.JOGVISZONY);
            Assert.Same(k, sz.KTGHELYReference.Value);
            Assert.Same(l, sz.Levonas);
        }
    }
}
