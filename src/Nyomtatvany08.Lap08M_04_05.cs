/*
 * Fills the 04 and 05 sheet fields of one person's return from a single payroll record, adding
 * onto whatever the fields in szem already hold. It first groups the record's SZEJUT, SZLEVON and
 * SZNEMREND lines by their AdatlapSor row code. For each row code it adds amounts to the B field,
 * tax-base amounts to a D local and often a D field, and, when Anya4GyermekSZJAKedvOsszegSum is
 * positive, the amounts not flagged Anyak4GyermekNEMErvenyesitheto to an E field. The per-row D
 * and E locals are then taken away from the combined tax base, and the remainder is routed to one
 * of several income fields. Advance-tax, allowance and marriage fields follow. The last part
 * derives C differences and totals from the finished fields, so it has to run after every row has
 * been added.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ClassExtensions;
using System.Xml.Linq;

namespace Ber
{
    internal partial class Nyomtatvany08 : NyomtatvanyAlap
    {
        /// <summary>
        /// sz is the payroll record that is read, and szem is the dictionary of person-level form
        /// elements that is written; the method returns nothing, and its result is the changed
        /// contents of szem. It also reads vallalat and Tipus from the enclosing class. Most writes
        /// use += or old-plus-new assignments, so values already in szem are kept and extended.
        /// Only the C columns, adoeloleg_alapja and the three totals near the end are overwritten.
        /// </summary>
        private void Lap08M_04_05(SZAMFEJT sz, NyomtatvanyElemDictionary szem, NyomtatvanyElemDictionary ceges, int jogviszonySzama)
        {
            // Three early exits come before any write: a record with this FOGJEL value, a record
            // flagged FejlesztoFoglalkoztatas, or a company whose TBj56ATipus is Munkavallalokent2
            // leaves szem completely untouched, including the sheet headers.
            if (sz.FOGJEL == Ber.Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6)
            {
                return;
            }
            if (sz.FejlesztoFoglalkoztatas == true)
            {
                return;
            }
            if (vallalat.TBj56ATipus == Ber.Allando.Tbj56A.Munkavallalokent2)
            {
                return;
            }

            // Set to 1 before the two sheet headers are written, whatever jogviszonySzama holds.
            szem.JogviszonySorszam = 1;

            // Writes the header fields of sheet 04 and then sheet 05 from the same record and
            // dictionary.
            MLapFejlec("04", sz, szem);
            MLapFejlec("05", sz, szem);

            // The key includes the Anyak4GyermekNEMErvenyesitheto flag, so one row code can yield
            // two groups, one per flag value. Per item, a non-null manual KeziOsszeg or
            // KeziAdoAlap replaces OSSZEG or AdoAlap. For example, two row "2" items with OSSZEG
            // 1000 (no manual value) and KeziOsszeg 500 give Osszeg 1500. Groups with a null or
            // empty AdatlapSor are dropped after grouping and reach no field.
            var szej = sz.SZEJUT
                        .GroupBy(g => new { g.AdatlapSor, g.Anyak4GyermekNEMErvenyesitheto })
                        .Select(group => new
                        {
                            AdatlapSor = group.Key.AdatlapSor,
                            Anyak4GyermekNEMErvenyesitheto = group.Key.Anyak4GyermekNEMErvenyesitheto,
                            Osszeg = group.Sum(g => g.KeziOsszeg ?? g.OSSZEG),
                            Adoalap = group.Sum(g => g.KeziAdoAlap ?? g.AdoAlap)
                        })
                        .Where(g => g.AdatlapSor != "" && g.AdatlapSor != null)
                        .ToList();
            // Grouped by row code only and summed from TENYLEV, with no manual override. Because
            // these groups carry no flag, deductions are never part of any E sum.
            var szlevon = sz.SZLEVON
                        .GroupBy(g => new { g.AdatlapSor })
                        .Select(group => new
                        {
                            AdatlapSor = group.Key.AdatlapSor,
                            Osszeg = group.Sum(g => g.TENYLEV)
                        })
                        .Where(g => g.AdatlapSor != "" && g.AdatlapSor != null)
                        .ToList();
            // Same shape as szej but without a separate tax base, so its Osszeg is used for both
            // the B and the D sums of every row.
            var sznemrend = sz.SZNEMREND
                        .GroupBy(g => new { g.AdatlapSor, g.Anyak4GyermekNEMErvenyesitheto })
                        .Select(group => new
                        {
                            AdatlapSor = group.Key.AdatlapSor,
                            Anyak4GyermekNEMErvenyesitheto = group.Key.Anyak4GyermekNEMErvenyesitheto,
                            Osszeg = group.Sum(g => g.KeziOsszeg ?? g.OSSZEG)
                        })
                        .Where(g => g.AdatlapSor != "" && g.AdatlapSor != null)
                        .ToList();

            // Költségtérítések
            NyomtatvanyElem kilepo2_koltsegter_B = szem["kilepo2_koltsegter_B"];
            // The old B value is read first and the new row "2" amounts from all three sources are
            // added to it. Sum over nullable decimals gives 0 when no group matches, so a missing
            // row adds nothing.
            decimal kilepo2_koltsegter_B_korabbi = kilepo2_koltsegter_B.ValueD_Ures;
            kilepo2_koltsegter_B.ValueD_Ures = kilepo2_koltsegter_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            // The D value for a row uses the tax base (Adoalap) from szej but Osszeg from the
            // other two sources. This local is kept apart from the field because it is later taken
            // away from the combined tax base in fcekan.
            decimal kilepo2_koltsegter_D_szej = szej.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal kilepo2_koltsegter_D_szlevon = szlevon.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo2_koltsegter_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "2").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo2_koltsegter_D_ = kilepo2_koltsegter_D_szej
                + kilepo2_koltsegter_D_szlevon
                + kilepo2_koltsegter_D_sznemrend;

            decimal kilepo2_koltsegter_E_ = 0;
            // E sums only groups whose Anyak4GyermekNEMErvenyesitheto is false. For example, row
            // "2" szej groups with Adoalap 800 (flag false) and 200 (flag true) put 1000 into D
            // but only 800 into E. When the record's Anya4GyermekSZJAKedvOsszegSum is zero or
            // less, E stays 0 and feeds fcekan_E as 0.
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo2_koltsegter_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "2")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "2")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo2_koltsegter_E"].ValueD_Ures += kilepo2_koltsegter_E_;
            }
            // The A code and the D field are only written when the row has something: the freshly
            // updated B, a D already filled by earlier contents, or a new D amount. The second
            // argument of KoltsegelszNyilatkozatKod differs per row: 4 here, then 5, 8 and 9 for
            // rows 3, 6 and 7.
            if (kilepo2_koltsegter_B.ValueD != 0 || szem["kilepo2_koltsegter_D"].ValueD != 0 || kilepo2_koltsegter_D_ != 0)
            {
                szem["kilepo2_koltsegter_A"].Value = KoltsegelszNyilatkozatKod(sz.JOGVISZONY.KTGELSZ, 4);
                szem["kilepo2_koltsegter_D"].ValueD += kilepo2_koltsegter_D_;
            }

            // 3. kiküldetési tiszteletdíj, dietadíj
            NyomtatvanyElem kilepo3_kulszolg_B = szem["kilepo3_kulszolg_B"];
            // Row "3" repeats the row "2" pattern: B accumulated, D and E sums built, and the A
            // code, with 5 as the second argument, set only when B or D is nonzero.
            decimal kilepo3_kulszolg_B_korabbi = kilepo3_kulszolg_B.ValueD_Ures;
            kilepo3_kulszolg_B.ValueD_Ures = kilepo3_kulszolg_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Osszeg) ?? 0));

            decimal kilepo3_kulszolg_D_szej = szej.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal kilepo3_kulszolg_D_szlevon = szlevon.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo3_kulszolg_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "3").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo3_kulszolg_D_ = kilepo3_kulszolg_D_szej
                + kilepo3_kulszolg_D_szlevon
                + kilepo3_kulszolg_D_sznemrend;

            decimal kilepo3_kulszolg_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo3_kulszolg_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "3")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "3")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo3_kulszolg_E"].ValueD_Ures += kilepo3_kulszolg_E_;
            }
            if (szem["kilepo3_kulszolg_B"].ValueD != 0 || szem["kilepo3_kulszolg_D"].ValueD != 0 || kilepo3_kulszolg_D_ != 0)
            {
                szem["kilepo3_kulszolg_A"].Value = KoltsegelszNyilatkozatKod(sz.JOGVISZONY.KTGELSZ, 5);
                szem["kilepo3_kulszolg_D"].ValueD += kilepo3_kulszolg_D_;
            }

            // 4. Más bérjövedelem
            decimal kilepo4_masberjov_D_szej = szej.Where(e => e.AdatlapSor == "4").Sum(e => (decimal?)e.Adoalap) ?? 0;
            // Row "4" has no B field and no A code. Its D amount is added to the field
            // unconditionally, and the local still takes part in fcekan.
            decimal kilepo4_masberjov_D_szlevon = szlevon.Where(e => e.AdatlapSor == "4").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo4_masberjov_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "4").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo4_masberjov_D_ = kilepo4_masberjov_D_szej
                + kilepo4_masberjov_D_szlevon
                + kilepo4_masberjov_D_sznemrend;
            szem["kilepo4_masberjov_D"].ValueD_Ures += kilepo4_masberjov_D_;

            decimal kilepo4_masberjov_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo4_masberjov_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "4")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "4")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo4_masberjov_E"].ValueD_Ures += kilepo4_masberjov_E_;
            }

            // 5. Nem önálló bérjövedelem
            decimal kilepo5_nemonnallo_ber_D_szej = szej.Where(e => e.AdatlapSor == "5").Sum(e => (decimal?)e.Adoalap) ?? 0;
            // Row "5" D and E are kept as locals and written only after the extra adjustment
            // below, because that adjustment can change both values first.
            decimal kilepo5_nemonnallo_ber_D_szlevon = szlevon.Where(e => e.AdatlapSor == "5").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo5_nemonnallo_ber_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "5").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo5_nemonnallo_ber_D_ = kilepo5_nemonnallo_ber_D_szej
                + kilepo5_nemonnallo_ber_D_szlevon
                + kilepo5_nemonnallo_ber_D_sznemrend;
            decimal kilepo5_nemonnallo_ber_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo5_nemonnallo_ber_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "5")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "5")).Sum(e => (decimal?)e.Osszeg) ?? 0);
            }
            // EXTRA: ha vállalkozó magánszemély nyilatkozik számfejtésben
            if (sz.FOGJEL == Ber.Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1 && vallalat.VTIPUS == Allando.VallalkozasTipusa.Tarsas1)
            {
                // Only for this FOGJEL together with a company VTIPUS of Tarsas1. The combined
                // base plus the Anya4 amount, minus EgyebJuttatasokDijaAdoAlap, moves into row 5
                // D. For example, with OsszevontAdoAlap 100000, Anya4 0 and
                // EgyebJuttatasokDijaAdoAlap 10000, D grows by 90000. If the other D locals are 0
                // and Kerekit leaves these values unchanged, fcekan later drops to 10000.
                kilepo5_nemonnallo_ber_D_ += sz.OsszevontAdoAlap + sz.Anya4GyermekSZJAKedvOsszegSum;
                kilepo5_nemonnallo_ber_E_ += sz.Anya4GyermekSZJAKedvOsszegSum;
                kilepo5_nemonnallo_ber_D_ -= sz.EgyebJuttatasokDijaAdoAlap;
                if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
                {
                    // The E deduction applies only when the Anya4 amount is positive. The Anya4
                    // amount itself is added to E above whatever its value.
                    kilepo5_nemonnallo_ber_E_ -= sz.EgyebJuttatasokDijaAnyak4GyerErv;
                }
            }
            szem["kilepo5_nemonnallo_ber_D"].ValueD_Ures += kilepo5_nemonnallo_ber_D_;
            szem["kilepo5_nemonnallo_ber_E"].ValueD_Ures += kilepo5_nemonnallo_ber_E_;

            // 6. Önálló bérjövedelem -> NEMONNALLO_KOLTSEG
            NyomtatvanyElem kilepo6_nemonnallo_kolts_B = szem["kilepo6_nemonnallo_kolts_B"];
            // Row "6" follows the row "2" pattern, with 8 as the KoltsegelszNyilatkozatKod
            // argument.
            decimal kilepo6_nemonnallo_kolts_B_korabbi = kilepo6_nemonnallo_kolts_B.ValueD_Ures;
            kilepo6_nemonnallo_kolts_B.ValueD_Ures = kilepo6_nemonnallo_kolts_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal kilepo6_nemonnallo_kolts_D_szej = szej.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal kilepo6_nemonnallo_kolts_D_szlevon = szlevon.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo6_nemonnallo_kolts_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "6").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo6_nemonnallo_kolts_D_ = kilepo6_nemonnallo_kolts_D_szej
                + kilepo6_nemonnallo_kolts_D_szlevon
                + kilepo6_nemonnallo_kolts_D_sznemrend;

            decimal kilepo6_nemonnallo_kolts_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo6_nemonnallo_kolts_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "6")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "6")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo6_nemonnallo_kolts_E"].ValueD_Ures += kilepo6_nemonnallo_kolts_E_;
            }
            if (szem["kilepo6_nemonnallo_kolts_B"].ValueD != 0 || szem["kilepo6_nemonnallo_kolts_D"].ValueD != 0 || kilepo6_nemonnallo_kolts_D_ != 0)
            {
                szem["kilepo6_nemonnallo_kolts_A"].Value = KoltsegelszNyilatkozatKod(sz.JOGVISZONY.KTGELSZ, 8);
                szem["kilepo6_nemonnallo_kolts_D"].ValueD += kilepo6_nemonnallo_kolts_D_;
            }

            // 7. önálló tevékenységből származó bevétel, K3B(+K7B+K7.1B+K7.1B+K7.2B+K7.3B+K7.4B+K7.5B)
            NyomtatvanyElem kilepo7_onnallo_tev_B = szem["kilepo7_onnallo_tev_B"];
            // Row "7" also collects rows 701 to 705, so their amounts appear both here and in
            // their own fields. The fcekan subtraction uses only the row 7 D local, so those
            // sub-rows are taken away once. For example, 701 with 4000 and 703 with 1000 give row
            // 7 a B of 5000.
            decimal kilepo7_onnallo_tev_B_korabbi = kilepo7_onnallo_tev_B.ValueD_Ures;
            kilepo7_onnallo_tev_B.ValueD_Ures = kilepo7_onnallo_tev_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal kilepo7_onnallo_tev_D_szej = szej.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal kilepo7_onnallo_tev_D_szlevon = szlevon.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo7_onnallo_tev_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo7_onnallo_tev_D_ = kilepo7_onnallo_tev_D_szej
                + kilepo7_onnallo_tev_D_szlevon
                + kilepo7_onnallo_tev_D_sznemrend;

            decimal kilepo7_onnallo_tev_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo7_onnallo_tev_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "7" || e.AdatlapSor == "701" || e.AdatlapSor == "702" || e.AdatlapSor == "703" || e.AdatlapSor == "704" || e.AdatlapSor == "705")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo7_onnallo_tev_E"].ValueD_Ures += kilepo7_onnallo_tev_E_;
            }
            if (szem["kilepo7_onnallo_tev_B"].ValueD != 0 || szem["kilepo7_onnallo_tev_D"].ValueD != 0 || kilepo7_onnallo_tev_D_ != 0)
            {
                szem["kilepo7_onnallo_tev_A"].Value = KoltsegelszNyilatkozatKod(sz.JOGVISZONY.KTGELSZ, 9);
                szem["kilepo7_onnallo_tev_D"].ValueD += kilepo7_onnallo_tev_D_;
            }

            // 701. ingatlanbérbeadásból (büfé, kisszövetkezet) származó bevétel, K7.1B
            NyomtatvanyElem kilepo701_ingatlanberbeadas_B = szem["kilepo701_ingatlanberbeadas_B"];
            // Row "701" has no E amount and no A code. Its D field is written only when its own B
            // or the new D amount is nonzero; an earlier D value alone does not trigger it.
            decimal kilepo701_ingatlanberbeadas_B_korabbi = kilepo701_ingatlanberbeadas_B.ValueD_Ures;
            kilepo701_ingatlanberbeadas_B.ValueD_Ures = kilepo701_ingatlanberbeadas_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal kilepo701_ingatlanberbeadas_D_szej = szej.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal kilepo701_ingatlanberbeadas_D_szlevon = szlevon.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo701_ingatlanberbeadas_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "701").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal kilepo701_ingatlanberbeadas_D_ = kilepo701_ingatlanberbeadas_D_szej
                + kilepo701_ingatlanberbeadas_D_szlevon
                + kilepo701_ingatlanberbeadas_D_sznemrend;

            if (szem["kilepo701_ingatlanberbeadas_B"].ValueD != 0 || kilepo701_ingatlanberbeadas_D_ != 0)
            {
                szem["kilepo701_ingatlanberbeadas_D"].ValueD += kilepo701_ingatlanberbeadas_D_;
            }

            // 702. EU jogi aktn-alapján figyelembe vehető kiadás összege, K7.2B
            NyomtatvanyElem Kilepo702_EUKepvi_B = szem["Kilepo702_EUKepvi_B"];
            // Rows 702 to 705 follow the same pattern: B accumulated, E added when the Anya4
            // amount is positive, and D written when B or the new D amount is nonzero, with no A
            // code.
            decimal Kilepo702_EUKepvi_B_korabbi = Kilepo702_EUKepvi_B.ValueD_Ures;
            Kilepo702_EUKepvi_B.ValueD_Ures = Kilepo702_EUKepvi_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal Kilepo702_EUKepvi_D_szej = szej.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal Kilepo702_EUKepvi_D_szlevon = szlevon.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo702_EUKepvi_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "702").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo702_EUKepvi_D_ = Kilepo702_EUKepvi_D_szej
                + Kilepo702_EUKepvi_D_szlevon
                + Kilepo702_EUKepvi_D_sznemrend;

            decimal Kilepo702_EUKepvi_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                Kilepo702_EUKepvi_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "702")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "702")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["Kilepo702_EUKepvi_E"].ValueD_Ures += Kilepo702_EUKepvi_E_;
            }

            if (szem["Kilepo702_EUKepvi_B"].ValueD != 0 || Kilepo702_EUKepvi_D_ != 0)
            {
                szem["Kilepo702_EUKepvi_D"].ValueD += Kilepo702_EUKepvi_D_;
            }

            // 703. Önkéntes kilépő pénztári szolgáltatás összege, K7.3B
            NyomtatvanyElem Kilepo703_OnkKepvi_B = szem["Kilepo703_OnkKepvi_B"];
            decimal Kilepo703_OnkKepvi_B_korabbi = Kilepo703_OnkKepvi_B.ValueD_Ures;
            Kilepo703_OnkKepvi_B.ValueD_Ures = Kilepo703_OnkKepvi_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal Kilepo703_OnkKepvi_D_szej = szej.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal Kilepo703_OnkKepvi_D_szlevon = szlevon.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo703_OnkKepvi_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "703").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo703_OnkKepvi_D_ = Kilepo703_OnkKepvi_D_szej
                + Kilepo703_OnkKepvi_D_szlevon
                + Kilepo703_OnkKepvi_D_sznemrend;

            decimal Kilepo703_OnkKepvi_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                Kilepo703_OnkKepvi_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "703")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "703")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["Kilepo703_OnkKepvi_E"].ValueD_Ures += Kilepo703_OnkKepvi_E_;
            }

            if (szem["Kilepo703_OnkKepvi_B"].ValueD != 0 || Kilepo703_OnkKepvi_D_ != 0)
            {
                szem["Kilepo703_OnkKepvi_D"].ValueD += Kilepo703_OnkKepvi_D_;
            }

            // 704. Magánszemély által megtérült teljes összeg - sz/704(Kilepo704_Konyvv)
            NyomtatvanyElem Kilepo704_Konyvv_B = szem["Kilepo704_Konyvv_B"];
            decimal Kilepo704_Konyvv_B_korabbi = Kilepo704_Konyvv_B.ValueD_Ures;
            Kilepo704_Konyvv_B.ValueD_Ures = Kilepo704_Konyvv_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal Kilepo704_Konyvv_D_szej = szej.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal Kilepo704_Konyvv_D_szlevon = szlevon.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo704_Konyvv_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "704").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo704_Konyvv_D_ = Kilepo704_Konyvv_D_szej
                + Kilepo704_Konyvv_D_szlevon
                + Kilepo704_Konyvv_D_sznemrend;

            decimal kilepo704_Konyvv_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                kilepo704_Konyvv_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "704")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "704")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["Kilepo704_Konyvv_E"].ValueD_Ures += kilepo704_Konyvv_E_;
            }

            if (szem["Kilepo704_Konyvv_B"].ValueD != 0 || Kilepo704_Konyvv_D_ != 0)
            {
                szem["Kilepo704_Konyvv_D"].ValueD += Kilepo704_Konyvv_D_;
            }

            // 705. Szerzői (és azzal összefüggő) jogcíme alapján átruházott ingó dolog - sz/705(Kilepo705_Szerz)
            NyomtatvanyElem Kilepo705_Szerz_B = szem["Kilepo705_Szerz_B"];
            // Row "705" ends the block of sub-rows. Like 702 to 704, its D local is not subtracted
            // in fcekan on its own, because row 7 already includes it.
            decimal Kilepo705_Szerz_B_korabbi = Kilepo705_Szerz_B.ValueD_Ures;
            Kilepo705_Szerz_B.ValueD_Ures = Kilepo705_Szerz_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal Kilepo705_Szerz_D_szej = szej.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal Kilepo705_Szerz_D_szlevon = szlevon.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo705_Szerz_D_sznemrend = sznemrend.Where(e => e.AdatlapSor == "705").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal Kilepo705_Szerz_D_ = Kilepo705_Szerz_D_szej
                + Kilepo705_Szerz_D_szlevon
                + Kilepo705_Szerz_D_sznemrend;

            decimal Kilepo705_Szerz_E_ = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                Kilepo705_Szerz_E_ = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "705")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "705")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["Kilepo705_Szerz_E"].ValueD_Ures += Kilepo705_Szerz_E_;
            }

            if (szem["Kilepo705_Szerz_B"].ValueD != 0 || Kilepo705_Szerz_D_ != 0)
            {
                szem["Kilepo705_Szerz_D"].ValueD += Kilepo705_Szerz_D_;
            }

            // 14.tábla számítása
            decimal KILEP14SZEJ = szej.Where(e => e.AdatlapSor == "14").Sum(e => (decimal?)e.Adoalap) ?? 0;
            // Row "14" amounts go to the egyeb_jovedlem fields only when their sum is nonzero. The
            // total is still subtracted in fcekan, so it is moved out of the general wage base
            // rather than counted twice.
            decimal KILEP14SZLEV = szlevon.Where(e => e.AdatlapSor == "14").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP14SZNEMR = sznemrend.Where(e => e.AdatlapSor == "14").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP14 = KILEP14SZEJ + KILEP14SZLEV + KILEP14SZNEMR;
            if (KILEP14 != 0)
            {
                szem["egyeb_jovedlem_bevetel"].ValueD += KILEP14;
                szem["egyeb_jovedlem_koltseg"].ValueD += 0;
                szem["egyeb_jovedlem_figyelembevett"].ValueD += KILEP14;
            }

            // 16.tábla számítása
            NyomtatvanyElem kilepo16_kettosado_kizar_B = szem["kilepo16_kettosado_kizar_B"];
            // Rows "16" and "17" have B, D and E like the others, but their D fields are added to
            // unconditionally and have no A code.
            decimal kilepo16_kettosado_kizar_B_korabbi = kilepo16_kettosado_kizar_B.ValueD_Ures;
            kilepo16_kettosado_kizar_B.ValueD_Ures = kilepo16_kettosado_kizar_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;

            decimal KILEP16SZEJ = szej.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal KILEP16SZLEV = szlevon.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP16SZNEMR = sznemrend.Where(e => e.AdatlapSor == "16").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP16 = KILEP16SZEJ + KILEP16SZLEV + KILEP16SZNEMR;

            decimal KILEP16_E = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                KILEP16_E = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "16")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "16")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo16_kettosado_kizar_E"].ValueD_Ures += KILEP16_E;
            }
            szem["kilepo16_kettosado_kizar_D"].ValueD_Ures += KILEP16;

            // 17. tábla számítás
            NyomtatvanyElem kilepo17_kettosado_hiany_B = szem["kilepo17_kettosado_hiany_B"];
            // Row "17" repeats the row "16" steps field by field.
            decimal kilepo17_kettosado_hiany_B_korabbi = kilepo17_kettosado_hiany_B.ValueD_Ures;
            kilepo17_kettosado_hiany_B.ValueD_Ures = kilepo17_kettosado_hiany_B_korabbi
                + ((szej.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (szlevon.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Osszeg) ?? 0)
                + (sznemrend.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Osszeg) ?? 0))
                ;
            decimal KILEP17SZEJ = szej.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Adoalap) ?? 0;
            decimal KILEP17SZLEV = szlevon.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP17SZNEMR = sznemrend.Where(e => e.AdatlapSor == "17").Sum(e => (decimal?)e.Osszeg) ?? 0;
            decimal KILEP17 = KILEP17SZEJ + KILEP17SZLEV + KILEP17SZNEMR;

            decimal KILEP17_E = 0;
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                KILEP17_E = (szej.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "17")).Sum(e => (decimal?)e.Adoalap) ?? 0)
                    + (sznemrend.Where(e => !e.Anyak4GyermekNEMErvenyesitheto && (e.AdatlapSor == "17")).Sum(e => (decimal?)e.Osszeg) ?? 0);
                szem["kilepo17_kettosado_hiany_E"].ValueD_Ures += KILEP17_E;
            }
            szem["kilepo17_kettosado_hiany_D"].ValueD_Ures += KILEP17;


            // 55.tábla számítása
            var KILEP55SZEJ = szej.Where(e => e.AdatlapSor == "55").Sum(e => (decimal?)e.Osszeg) ?? 0;
            // Row "55" uses Osszeg from all three sources, szej included. These totals are only
            // used inside the block below, as additions to adoalapot_csokkento_levonasok, and
            // never enter fcekan.
            var KILEP55SZLEV = szlevon.Where(e => e.AdatlapSor == "55").Sum(e => (decimal?)e.Osszeg) ?? 0;
            var KILEP55SZNEMR = sznemrend.Where(e => e.AdatlapSor == "55").Sum(e => (decimal?)e.Osszeg) ?? 0;

            decimal fcekan;
            decimal fcekan_E = 0;

            // When the combined base plus the Anya4 amount is 0, this whole block is skipped, and
            // no income, advance-tax, marriage or personal-allowance field is written. For
            // example, with Kerekit results of 300000 for the base, 0 for the Anya4 amount, 10000
            // for row 2 and 20000 for row 4, and all other rows 0, fcekan is 300000 − 30000 =
            // 270000.
            if (sz.OsszevontAdoAlap.Kerekit() + sz.Anya4GyermekSZJAKedvOsszegSum != 0)
            {
                fcekan
                    = sz.OsszevontAdoAlap.Kerekit()
                    + sz.Anya4GyermekSZJAKedvOsszegSum
                    - (kilepo2_koltsegter_D_.Kerekit()
                    + kilepo3_kulszolg_D_.Kerekit()
                    + kilepo4_masberjov_D_.Kerekit()
                    + kilepo5_nemonnallo_ber_D_.Kerekit()
                    + kilepo6_nemonnallo_kolts_D_.Kerekit()
                    + kilepo7_onnallo_tev_D_.Kerekit()
                    + KILEP14.Kerekit()
                    + KILEP16.Kerekit()
                    + KILEP17.Kerekit()
                    );

                if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
                {
                    // fcekan_E is the Anya4 amount minus every row's E local. The row 701 and row
                    // 14 amounts are not included because they have no E local.
                    fcekan_E = sz.Anya4GyermekSZJAKedvOsszegSum - kilepo2_koltsegter_E_ - kilepo3_kulszolg_E_ - kilepo4_masberjov_E_ - kilepo5_nemonnallo_ber_E_ - kilepo6_nemonnallo_kolts_E_ - kilepo7_onnallo_tev_E_ - KILEP16_E - KILEP17_E;
                }


                // Only the first matching branch runs. In the first two branches fcekan_E is
                // written nowhere. In the TBJ56ASzerint branch both targets receive 0, so fcekan
                // and fcekan_E are dropped.
                if (sz.OsztonDijas && sz.OsszevontAdoAlap != 0)
                {
                    szem["egyeb_jovedlem_bevetel"].ValueD += fcekan;
                    szem["egyeb_jovedlem_koltseg"].ValueD += 0;
                    szem["egyeb_jovedlem_figyelembevett"].ValueD += fcekan;
                }
                else
                if (sz.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3)
                {
                    // For this FOGJEL, the tax-exempt amount is taken away first. For example,
                    // fcekan 270000 and an exempt amount of 200000 give 70000. Nothing is written
                    // when the result is 0.
                    decimal fcekan2 = (fcekan - sz.SzakmunkasTanuloAdomentesOsszegSZJA).Kerekit();
                    if (fcekan2 != 0)
                    {
                        szem["egyeb_jovedlem_bevetel"].ValueD += fcekan2;
                        szem["egyeb_jovedlem_koltseg"].ValueD += 0;
                        szem["egyeb_jovedlem_figyelembevett"].ValueD += fcekan2;
                    }
                }
                else
                if (sz.HallgatoiMunkaszerzodes)
                {
                    szem["osszevont_adoalap_berjovedelem"].ValueD_Ures += fcekan.Kerekit();
                    szem["osszevont_adoalap_berjovedelem_E"].ValueD_Ures += fcekan_E;
                }
                else
                if (sz.SzakkepzesiSzerzodes)
                {
                    szem["osszevont_adoalap_berjovedelem"].ValueD_Ures += fcekan.Kerekit();
                    szem["osszevont_adoalap_berjovedelem_E"].ValueD_Ures += fcekan_E;
                }
                else if (Ber.Szamfejtes.TBJ56ASzerint())
                {
                    szem["osszevont_adoalap_berjovedelem"].ValueD_Ures += 0;
                    szem["osszevont_adoalap_berjovedelem_E"].ValueD_Ures += 0;
                }
                else
                {
                    szem["osszevont_adoalap_berjovedelem"].ValueD_Ures += fcekan.Kerekit();
                    szem["osszevont_adoalap_berjovedelem_E"].ValueD_Ures += fcekan_E;
                }


                // Row 55 totals are added here only, so a record that skips the enclosing block
                // adds no deductions.
                NyomtatvanyElem adoalapot_csokkento_levonasok = szem["adoalapot_csokkento_levonasok"];
                decimal adoalapot_csokkento_levonasok_korabbi = adoalapot_csokkento_levonasok.ValueD_Ures;
                adoalapot_csokkento_levonasok.ValueD_Ures = adoalapot_csokkento_levonasok_korabbi
                    + ((KILEP55SZEJ
                    + KILEP55SZLEV
                    + KILEP55SZNEMR));

                // The marriage allowance and its limit are added only when the allowance value is
                // positive. The spouse fields are filled only when a spouse type other than Nincs0
                // is set.
                if (sz.HazasKedvezmenyErteke > 0)
                {
                    szem["elsohazas_kedvezmeny"].ValueD += sz.HazasKedvezmenyErteke.Kerekit();
                    szem["elsohazas_kedvezmeny_keret"].ValueD += sz.HazasKedvMaxOsszeg;
                    if (sz.JOGVISZONY.SZEMELY.HazasTTipus != Ber.Allando.HazastarsTipus.Nincs0)
                    {
                        szem["elsohazas_kedv_tars_adoazon"].Value = sz.JOGVISZONY.SZEMELY.HazasTAdoazonosito;
                        szem["elsohazas_kedv_tars_nev"].Value = (sz.JOGVISZONY.SZEMELY.HazasTVezeteknev + " " + sz.JOGVISZONY.SZEMELY.HazasTUtonev).Trim();
                        // The change date is written only for the two correction return types.
                        if (Tipus == BevallasTipus.helyesbites || Tipus == BevallasTipus.helyesbitesESOnellenorzes)
                        {
                            szem["elsohazas_kedv_valtozas_datum"].Value = datumforma(sz.JOGVISZONY.SZEMELY.HazasTValtozasDatum, false);
                        }
                    }
                }

                // Under TBJ56ASzerint the reported advance includes only the amount that could not
                // be deducted, and the actually deducted field gets 0. Otherwise both fields
                // include SZJAMerteke.
                if (Ber.Szamfejtes.TBJ56ASzerint())
                {
                    szem["levont_adoeloleg"].ValueD += sz.SZJALenemvonhatoOsszeg.Kerekit();
                    szem["tenyleges_levont_adoeloleg"].ValueD += 0;
                }
                else
                {
                    szem["levont_adoeloleg"].ValueD += sz.SZJAMerteke.Kerekit() + sz.SZJALenemvonhatoOsszeg.Kerekit();
                    szem["tenyleges_levont_adoeloleg"].ValueD += sz.SZJAMerteke.Kerekit();
                }

                // le_nem_vont_SZJA receives the same undeducted amount in either branch.
                szem["le_nem_vont_SZJA"].ValueD_Ures += sz.SZJALenemvonhatoOsszeg.Kerekit();

                // 07.szemelyi_kedvezemny.BE jelölése
                if (szem["szemelyi_kedvezemny"].Value != "X")
                {
                    szem["szemelyi_kedvezemny"].Value = (sz.SzemelyiKedvErteke > 0) ? "X" : "";
                }

            }

            // családi adókedvezmény értékének meghatározása 7. tábla tábla 1.sor
            if (sz.EltartottKedvezmenyErteke + sz.CsaladiKedvNyugdijjarOsszeg + sz.CsaladiKedvPenzbenijarOsszeg + sz.CsaladiKedvTermbenijarOsszeg + sz.CsaladiKedvTbJarulekOsszeg > 0)
            {
                szem["csaladi_kedvezmeny"].ValueD += sz.EltartottKedvezmenyErteke.Kerekit();
                decimal Maximum;
                Ber.Szamfejtes.CsaladiKedvezmenyMaximuma(out Maximum, sz);
                szem["csaladi_kedvezmeny_keret"].ValueD += Maximum;

                // Only fields whose KiVanToltve is false are set to 0; a field that already holds
                // a value keeps it. This covers records where the block above did not write the
                // advance-tax fields.
                if (!(szem["levont_adoeloleg"].KiVanToltve))
                {
                    szem["levont_adoeloleg"].ValueD = 0;
                }
                if (!(szem["tenyleges_levont_adoeloleg"].KiVanToltve))
                {
                    szem["tenyleges_levont_adoeloleg"].ValueD = 0;
                }
            }
            // The same zeroing is applied when the record has a positive Anya4 amount, independent
            // of the family allowance.
            if (sz.Anya4GyermekSZJAKedvOsszegSum > 0)
            {
                if (!(szem["levont_adoeloleg"].KiVanToltve))
                {
                    szem["levont_adoeloleg"].ValueD = 0;
                }
                if (!(szem["tenyleges_levont_adoeloleg"].KiVanToltve))
                {
                    szem["tenyleges_levont_adoeloleg"].ValueD = 0;
                }
            }

            // 2. költségtérítés különbsége
            if (szem["kilepo2_koltsegter_B"].ValueD != 0)
            {
                // Each C column is assigned, not added, as B minus D after Kerekit, using the
                // fields' full accumulated values. For example, B 50000 and D 30000 give C 20000.
                // When B is 0, C is left as it was.
                szem["kilepo2_koltsegter_C"].ValueD = szem["kilepo2_koltsegter_B"].ValueD.Kerekit() - szem["kilepo2_koltsegter_D"].ValueD.Kerekit();
            }

            // 3. kiküldetési tiszteletdíj
            if (szem["kilepo3_kulszolg_B"].ValueD != 0)
            {
                szem["kilepo3_kulszolg_C"].ValueD = szem["kilepo3_kulszolg_B"].ValueD.Kerekit() - szem["kilepo3_kulszolg_D"].ValueD.Kerekit();
            }

            // 6. Önálló bérjövedelem
            if (szem["kilepo6_nemonnallo_kolts_B"].ValueD != 0)
            {
                szem["kilepo6_nemonnallo_kolts_C"].ValueD = szem["kilepo6_nemonnallo_kolts_B"].ValueD.Kerekit() - szem["kilepo6_nemonnallo_kolts_D"].ValueD.Kerekit();
            }

            // 7. önálló tevékenységből származó bevétel,
            if (szem["kilepo7_onnallo_tev_B"].ValueD != 0)
            {
                szem["kilepo7_onnallo_tev_C"].ValueD = szem["kilepo7_onnallo_tev_B"].ValueD.Kerekit() - szem["kilepo7_onnallo_tev_D"].ValueD.Kerekit();
            }

            // 701. ingatlanbérbeadásból származó bevétel, K7.1B
            if (szem["kilepo701_ingatlanberbeadas_B"].ValueD != 0)
            {
                szem["kilepo701_ingatlanberbeadas_C"].ValueD = szem["kilepo701_ingatlanberbeadas_B"].ValueD.Kerekit() - szem["kilepo701_ingatlanberbeadas_D"].ValueD.Kerekit();
            }

            // 702. EU jogi aktn-alapján figyelembe vehető kiadás
            if (szem["Kilepo702_EUKepvi_B"].ValueD != 0)
            {
                szem["Kilepo702_EUKepvi_C"].ValueD = szem["Kilepo702_EUKepvi_B"].ValueD.Kerekit() - szem["Kilepo702_EUKepvi_D"].ValueD.Kerekit();
            }

            // 703. Önkéntes kilépő pénztári szolgáltatás
            if (szem["Kilepo703_OnkKepvi_B"].ValueD != 0)
            {
                szem["Kilepo703_OnkKepvi_C"].ValueD = szem["Kilepo703_OnkKepvi_B"].ValueD.Kerekit() - szem["Kilepo703_OnkKepvi_D"].ValueD.Kerekit();
            }

            // 704. Nyugdíjpénztári tagsági jogviszony
            if (szem["Kilepo704_Konyvv_B"].ValueD != 0)
            {
                szem["Kilepo704_Konyvv_C"].ValueD = szem["Kilepo704_Konyvv_B"].ValueD.Kerekit() - szem["Kilepo704_Konyvv_D"].ValueD.Kerekit();
            }

            // 705. Szerzői (és azzal összefüggő) jogcíme alapján átruházott ingó dolog
            if (szem["Kilepo705_Szerz_B"].ValueD != 0)
            {
                szem["Kilepo705_Szerz_C"].ValueD = szem["Kilepo705_Szerz_B"].ValueD.Kerekit() - szem["Kilepo705_Szerz_D"].ValueD.Kerekit();
            }

            // 16. Kettõs adószámítás kizárása a külföldön adóztatott keresetbõl
            if (szem["kilepo16_kettosado_kizar_B"].ValueD != 0)
            {
                // Rows 16 and 17 get their C differences the same way. Row 4, row 5 and row 14
                // have no C column.
                szem["kilepo16_kettosado_kizar_C"].ValueD = szem["kilepo16_kettosado_kizar_B"].ValueD.Kerekit() - szem["kilepo16_kettosado_kizar_D"].ValueD.Kerekit();
            }

            // 17. Kettõs adószámítás hiánya (Adóelõleg korrekciója)
            if (szem["kilepo17_kettosado_hiany_B"].ValueD != 0)
            {
                szem["kilepo17_kettosado_hiany_C"].ValueD = szem["kilepo17_kettosado_hiany_B"].ValueD.Kerekit() - szem["kilepo17_kettosado_hiany_D"].ValueD.Kerekit();
            }

            // 55.tábra 9.szlopa: Összesen összes jövedelem (K4+K2D+K3D+K5+K6+K7)
            szem["osszevont_adoalap_osszes"].ValueD_Ures = szem["osszevont_adoalap_berjovedelem"].ValueD.Kerekit() + szem["egyeb_jovedlem_figyelembevett"].ValueD.Kerekit()
                + szem["kilepo2_koltsegter_D"].ValueD.Kerekit() + szem["kilepo3_kulszolg_D"].ValueD.Kerekit() + szem["kilepo4_masberjov_D"].ValueD.Kerekit() + szem["kilepo5_nemonnallo_ber_D"].ValueD.Kerekit()
                + szem["kilepo6_nemonnallo_kolts_D"].ValueD.Kerekit() + szem["kilepo7_onnallo_tev_D"].ValueD.Kerekit() + szem["kilepo16_kettosado_kizar_D"].ValueD.Kerekit() + szem["kilepo17_kettosado_hiany_D"].ValueD.Kerekit();

            // Like the total just above, this sum reads the fields and not the locals, so it
            // covers everything accumulated so far. It takes the wage field plus the D fields of
            // rows 2, 3 and 4. Rows 701 to 705 do not appear here because row 7 already holds
            // them.
            szem["bernek_minosulo_osszeg"].ValueD_Ures = szem["osszevont_adoalap_berjovedelem"].ValueD.Kerekit() + szem["kilepo2_koltsegter_D"].ValueD.Kerekit() + szem["kilepo3_kulszolg_D"].ValueD.Kerekit()
                + szem["kilepo4_masberjov_D"].ValueD.Kerekit();

            // Adds the E fields of all rows that have one, together with the E part of the wage
            // field. Fields this record never touched still take part with whatever they held
            // before.
            szem["Anyak4_kedvezmeny"].ValueD_Ures = szem["osszevont_adoalap_berjovedelem_E"].ValueD.Kerekit() + szem["kilepo2_koltsegter_E"].ValueD.Kerekit() + szem["kilepo3_kulszolg_E"].ValueD.Kerekit()
                + szem["kilepo4_masberjov_E"].ValueD.Kerekit()
                + szem["kilepo5_nemonnallo_ber_E"].ValueD.Kerekit() + szem["kilepo6_nemonnallo_kolts_E"].ValueD.Kerekit() + szem["kilepo7_onnallo_tev_E"].ValueD.Kerekit() + szem["kilepo16_kettosado_kizar_E"].ValueD.Kerekit()
                + szem["kilepo17_kettosado_hiany_E"].ValueD.Kerekit();

            // Adóelőleg alapja: 55.tábla 9.sor - 55.tábla 12. sor - 7.sor 1. tábla
            if (szem["osszevont_adoalap_osszes"].ValueD != 0 || szem["csaladi_kedvezmeny"].KiVanToltve)
            {
                // Written only when the total is nonzero or the family allowance field has been
                // filled. The marriage allowance is subtracted without Kerekit. For example, a
                // total of 270000, Anyak4 0, family allowance 50000 and marriage allowance 5000
                // give 215000.
                szem["adoeloleg_alapja"].ValueD = szem["osszevont_adoalap_osszes"].ValueD.Kerekit() - szem["Anyak4_kedvezmeny"].ValueD.Kerekit() - szem["csaladi_kedvezmeny"].ValueD.Kerekit() - szem["elsohazas_kedvezmeny"].ValueD;
            }
        }

    }
}
