/*
 * Builds the main window: a checked list of the company's people (all checked at start), a month
 * picker tied to Globalis.AktualisHonapInt, and a menu that runs the monthly calculation or builds
 * an 08 or 58 return. Each task reads the month from the picker and replaces Hibak with its own
 * error list. The menu handlers then show that list in a message box. Calculation runs
 * SzamfejtesAlkalmazott per record. Returns are built by a NyomtatvanyAlap subclass and saved as
 * XML next to the database file. A small nested dialog gathers the return type, the
 * erroneous-return barcode and the checkbox options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Ber
{
    /// <summary>A főablak: a vállalat személyei jelölőnégyzetekkel, a hónap választása, a menüből futó feladatok.</summary>
    public class FoForm : Form
    {
        public ProgressBar progressBar;
        public CheckedListBox szemelyLista;
        public NumericUpDown honapValaszto;
        private ToolStripStatusLabel infoSavCimke;

        /// <summary>
        /// The setter pumps the message queue with Application.DoEvents so the label repaints
        /// inside long loops. Pending user input, such as menu clicks, is also processed during
        /// that call.
        /// </summary>
        public string InfoSav
        {
            get { return infoSavCimke.Text; }
            set { infoSavCimke.Text = value; Application.DoEvents(); }
        }

        /// <summary>A kijelölt személyek.</summary>
        public List<SZEMELY> KijeloltSzemelyek
        {
            // Builds a new list on each call, in the list's display order, holding only the
            // checked entries.
            get { return szemelyLista.CheckedItems.Cast<SzemelyElem>().Select(e => e.Szemely).ToList(); }
        }

        public FoForm()
        {
            // Adatbazis.DB and its vallalat must already be loaded before this form is
            // constructed.
            Text = "Bérszámfejtés - " + Adatbazis.DB.vallalat.VNEV + " (" + Globalis.SzamfejtesiEvInt + ")";
            Width = 520;
            Height = 460;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem feladatok = new ToolStripMenuItem("Feladatok");
            menu.Items.Add(feladatok);
            MenuPontok(feladatok);

            Panel felso = new Panel { Dock = DockStyle.Top, Height = 34 };
            felso.Controls.Add(new Label { Text = "Hónap:", Left = 8, Top = 8, Width = 50 });
            honapValaszto = new NumericUpDown { Minimum = 1, Maximum = 12, Left = 60, Top = 5, Width = 50 };
            // Clamps the stored month into 1–12: 0 becomes 1 and 13 becomes 12. This is set before
            // the ValueChanged handler is attached, so the clamp does not write back to Globalis.
            honapValaszto.Value = Math.Max(1, Math.Min(12, Globalis.AktualisHonapInt));
            // Keeps Globalis.AktualisHonapInt in step with every later change of the picker.
            honapValaszto.ValueChanged += (s, e) => Globalis.AktualisHonapInt = (int)honapValaszto.Value;
            felso.Controls.Add(honapValaszto);

            szemelyLista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (SZEMELY sz in Adatbazis.DB.vallalat.SZEMELY.OrderBy(s => s.VEZNEV).ThenBy(s => s.UTONEV))
            {
                // The second argument checks each person, so every task initially covers everyone.
                szemelyLista.Items.Add(new SzemelyElem(sz), true);
            }

            progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 16, Visible = false };
            StatusStrip statusSor = new StatusStrip();
            infoSavCimke = new ToolStripStatusLabel();
            statusSor.Items.Add(infoSavCimke);

            // Docking is laid out from the last-added control backwards: the menu takes the top,
            // then the status bar the bottom, the progress bar above it, the month panel under the
            // menu, and the Fill list gets the remaining space.
            Controls.Add(szemelyLista);
            Controls.Add(felso);
            Controls.Add(progressBar);
            Controls.Add(statusSor);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>A legutóbbi feladat hibaüzenetei.</summary>
        public List<string> Hibak { get; private set; } = new List<string>();

        /// <summary>A feladatok menüpontjai.</summary>
        private void MenuPontok(ToolStripMenuItem feladatok)
        {
            // Only the calculation item shows errors here; the return items show them inside their
            // dialog handlers.
            feladatok.DropDownItems.Add("Számfejtés", null, (s, e) => { Szamfejtes(); HibakMutatasa(); });
            feladatok.DropDownItems.Add("08 bevallás…", null, (s, e) => Bevallas08Parbeszed());
            feladatok.DropDownItems.Add("58 bevallás…", null, (s, e) => Bevallas58Parbeszed());
        }

        /// <summary>
        /// Számfejti a választott hónap kijelölt személyeinek aktuális, nem hóközi alkalmazotti számfejtéseit.
        /// A ki nem számolható rekordok a Hibak listába kerülnek, a többi akkor is lefut. Visszaadja a kiszámolt rekordok számát.
        /// </summary>
        public int Szamfejtes()
        {
            int honap = (int)honapValaszto.Value;
            List<string> alkalmazottJellegek = Ber.Szamfejtes.JellegekTipusbol(Ber.Szamfejtes.Tipus.Alkalmazott)
                .Concat(Ber.Szamfejtes.JellegekTipusbol(Ber.Szamfejtes.Tipus.Egyszerusitett)).ToList();
            // Person → employments whose jelleg is an Alkalmazott or Egyszerusitett type → records
            // of the chosen month that are AKTUALIS and not HOKOZI. Unchecked people contribute
            // nothing.
            List<SZAMFEJT> szamfejtesek = KijeloltSzemelyek.SelectMany(s => s.JOGVISZONY)
                .Where(j => alkalmazottJellegek.Contains(j.FoglalkozasJellege))
                .SelectMany(j => j.SZAMFEJT)
                .Where(sz => sz.IDOSZAK == honap && sz.AKTUALIS && !sz.HOKOZI).ToList();
            Hibak = new List<string>();
            int kiszamolt = 0;
            // Math.Max keeps the maximum at least 1. With no records the loop does not run and the
            // value stays 0.
            progressBar.Maximum = Math.Max(1, szamfejtesek.Count);
            progressBar.Value = 0;
            progressBar.Visible = true;
            foreach (SZAMFEJT sz in szamfejtesek)
            {
                // Each record is calculated in its own try, so one failure is logged with the
                // person's full name and the rest still run.
                try
                {
                    new SzamfejtesAlkalmazott(sz).Szamfejt();
                    kiszamolt++;
                }
                catch (Exception ex)
                {
                    Hibak.Add(Segedeszkoz.TeljesNev(sz) + ": " + ex.Message);
                }
                // Advanced after both success and failure, so the bar ends at the record count.
                progressBar.Value++;
            }
            progressBar.Visible = false;
            InfoSav = kiszamolt + " számfejtés kiszámolva.";
            return kiszamolt;
        }

        /// <summary>A kijelölt személyek 08 bevallása a választott hónapra; visszaadja a kiírt XML útvonalát, vagy null-t.</summary>
        public string Bevallas08(NyomtatvanyAlap.BevallasTipus tipus, string hibasVonalkod, bool tJeloles, bool mgOstermelokAtvetele)
        {
            int honap = (int)honapValaszto.Value;
            // All listed people, checked or not, are passed to Nyomtatvany08 alongside the checked
            // ones.
            List<SZEMELY> osszes = szemelyLista.Items.Cast<SzemelyElem>().Select(e => e.Szemely).ToList();
            return NyomtatvanyKeszites(new Nyomtatvany08(KijeloltSzemelyek, Segedeszkoz.HonapEleje(honap), Segedeszkoz.HonapVege(honap), tipus, hibasVonalkod, tJeloles,
                mgOstermelokAtvetele, MgOStermelokAtvetele.AtvetelTipus.DOS, osszes), "08");
        }

        /// <summary>Az egyéni vállalkozó 58 bevallása a választott hónapra; visszaadja a kiírt XML útvonalát, vagy null-t.</summary>
        public string Bevallas58(NyomtatvanyAlap.BevallasTipus tipus, string hibasVonalkod, bool szakkepzesiHozzajarulasKotelezettsegNincs)
        {
            int honap = (int)honapValaszto.Value;
            return NyomtatvanyKeszites(new Nyomtatvany58(Segedeszkoz.HonapEleje(honap), Segedeszkoz.HonapVege(honap), tipus, szakkepzesiHozzajarulasKotelezettsegNincs, hibasVonalkod), "58");
        }

        /// <summary>Létrehozza a nyomtatványt, és ha készült, az adatfájl mellé írja (pl. 2108_03.xml).</summary>
        private string NyomtatvanyKeszites(NyomtatvanyAlap nyomtatvany, string azonosito)
        {
            // Letrehoz must run before hibaLista and nyomtatvanyLista are read.
            nyomtatvany.Letrehoz();
            // Hibak is taken over even when no form is produced, so errors are still shown when
            // nothing is saved.
            Hibak = nyomtatvany.hibaLista;
            if (nyomtatvany.nyomtatvanyLista.Count == 0)
            {
                InfoSav = "Nem készült nyomtatvány.";
                return null;
            }
            // The month is formatted with "00", so month 3 gives "_03.xml" and month 11 gives
            // "_11.xml". The folder is the one containing the database file.
            string fajl = Path.Combine(Path.GetDirectoryName(Adatbazis.DB.FajlNev),
                Segedeszkoz.SzamfDatumEv + azonosito + "_" + honapValaszto.Value.ToString("00") + ".xml");
            nyomtatvany.XmlMentes(fajl);
            InfoSav = fajl;
            return fajl;
        }

        private void HibakMutatasa()
        {
            if (Hibak.Count > 0)
            {
                MessageBox.Show(this, string.Join(Environment.NewLine, Hibak), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Bevallas08Parbeszed()
        {
            using (BevallasParbeszed p = new BevallasParbeszed("08 bevallás", "T jelölés", "Mezőgazdasági őstermelők átvétele"))
            {
                // Cancel returns at once: no return is built and no errors are shown.
                if (p.ShowDialog(this) != DialogResult.OK) return;
                // Jelolo indexes follow the order of the checkbox names passed to the dialog: 0 is
                // T jelölés, 1 is the őstermelők option.
                Bevallas08(p.Tipus, p.HibasVonalkod, p.Jelolo(0), p.Jelolo(1));
                HibakMutatasa();
            }
        }

        private void Bevallas58Parbeszed()
        {
            using (BevallasParbeszed p = new BevallasParbeszed("58 bevallás", "Nincs szakképzési hozzájárulási kötelezettség"))
            {
                if (p.ShowDialog(this) != DialogResult.OK) return;
                Bevallas58(p.Tipus, p.HibasVonalkod, p.Jelolo(0));
                HibakMutatasa();
            }
        }

        /// <summary>Bevallás párbeszédablak: a bevallás jellege, a hibás bevallás vonalkódja és a bevallás jelölőnégyzetei.</summary>
        private class BevallasParbeszed : Form
        {
            private ComboBox tipusValaszto;
            private TextBox vonalkod;
            private List<CheckBox> jelolok = new List<CheckBox>();

            public NyomtatvanyAlap.BevallasTipus Tipus
            {
                // The constructor selects index 0, so a value is already selected when the dialog
                // opens.
                get { return (NyomtatvanyAlap.BevallasTipus)tipusValaszto.SelectedItem; }
            }

            public string HibasVonalkod
            {
                get { return vonalkod.Text.Trim(); }
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException for an index beyond the checkboxes created from
            /// jeloloNevek.
            /// </summary>
            public bool Jelolo(int i)
            {
                return jelolok[i].Checked;
            }

            public BevallasParbeszed(string cim, params string[] jeloloNevek)
            {
                Text = cim;
                Width = 380;
                // Height grows 26 pixels per checkbox: two checkboxes give 150 + 52 = 202.
                Height = 150 + jeloloNevek.Length * 26;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                Controls.Add(new Label { Text = "Jelleg:", Left = 10, Top = 12, Width = 110 });
                tipusValaszto = new ComboBox { Left = 125, Top = 9, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
                // Enum.GetValues returns the members sorted by underlying value, so the first
                // entry, selected by default, is the lowest one.
                foreach (NyomtatvanyAlap.BevallasTipus t in Enum.GetValues(typeof(NyomtatvanyAlap.BevallasTipus)))
                {
                    tipusValaszto.Items.Add(t);
                }
                tipusValaszto.SelectedIndex = 0;
                Controls.Add(tipusValaszto);
                Controls.Add(new Label { Text = "Hibás vonalkód:", Left = 10, Top = 40, Width = 110 });
                vonalkod = new TextBox { Left = 125, Top = 37, Width = 220 };
                Controls.Add(vonalkod);
                int top = 68;
                foreach (string nev in jeloloNevek)
                {
                    CheckBox c = new CheckBox { Text = nev, Left = 10, Top = top, Width = 340 };
                    jelolok.Add(c);
                    Controls.Add(c);
                    top += 26;
                }
                // Placed below the last checkbox. Setting DialogResult on a button closes the
                // dialog with that result when it is clicked.
                Button ok = new Button { Text = "OK", Left = 185, Top = top + 6, DialogResult = DialogResult.OK };
                Button megse = new Button { Text = "Mégse", Left = 270, Top = top + 6, DialogResult = DialogResult.Cancel };
                Controls.Add(ok);
                Controls.Add(megse);
                // Enter triggers OK and Esc triggers Mégse.
                AcceptButton = ok;
                CancelButton = megse;
            }
        }

        /// <summary>A személylista egy eleme.</summary>
        public class SzemelyElem
        {
            public SZEMELY Szemely { get; private set; }

            public SzemelyElem(SZEMELY szemely)
            {
                Szemely = szemely;
            }

            /// <summary>
            /// CheckedListBox displays each item through ToString, so this text is what appears in
            /// the list.
            /// </summary>
            public override string ToString()
            {
                return Segedeszkoz.TeljesNev(Szemely, Segedeszkoz.NevTipus.Mostani) + " (" + Szemely.ADOAZON + ")";
            }
        }
    }
}
