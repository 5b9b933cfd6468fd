/*
 * Computes payroll amounts and classification checks for the abstract Szamfejtes class, mostly
 * from fields of the szDB record and the honap month. The base methods (NyugdijjarulekAlap,
 * PenzEgeszsegBiztJarulekAlap, NyugdijjarulekAlapUjTbj) add up wage and benefit fields and then
 * set the result to zero or a fixed amount through checks such as Nyugdijas, SzakmunkasTanulo,
 * KulfoldiSZOCHOMentes and TBJ56ASzerint. Rate methods then turn a base into an amount. Many
 * checks come as a static overload taking SZAMFEJT or JOGVISZONY plus an instance wrapper that
 * passes szDB. NemPenzbeliJutJarulek both returns values and rewrites the Korona fields of szDB,
 * so it must run before those fields are read.
 */
using ClassExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Ber
{
    public abstract partial class Szamfejtes
    {
        /// <summary>
        /// Flat 15% of the given base with no rounding, e.g. 100000 gives 15000.
        /// </summary>
        protected decimal SZJA(decimal Alap){

            return Alap * 0.15m;
        }

        /// <summary>
        /// Starts from the summed base and runs a fixed sequence of overrides where a later check
        /// can change an earlier result. The EgyhaziSzemely branch can replace a zero set by the
        /// two checks above it with 161000, while every check below it can only zero the value
        /// again.
        /// </summary>
        protected virtual decimal NyugdijjarulekAlap()
        {
            // EKHOsJovedelem is subtracted, so that income lowers the base, while
            // TBEllatasokNyugdijJarulekAlap is added on top.
            decimal Alap = OsszesBer() + szDB.BetegSzabEllatasDija + szDB.BetegszabadsagKorrekcioPenz + szDB.NemRendszeresJovedelemDijaNyugdijJarKoteles + szDB.EgyebJuttatasokDijaAdoAlapEgyeniJarulekKoteles - szDB.EKHOsJovedelem + TBEllatasokNyugdijJarulekAlap();

            if (szDB.IskolaszovetkezetiTag) Alap = 0;

            if (szDB.HallgatoiMunkaszerzodes) Alap = 0;

            if (szDB.EgyhaziSzemely)
            {
                // This method calls Nyugdijas with false, whereas PenzEgeszsegBiztJarulekAlap
                // calls it with true.
                if (Nyugdijas(false)) Alap = 0;
                else Alap = 161000; // TBNYARE = 161 000
            }

            if (SzakmunkasTanulo() && szDB.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3) Alap = 0;

            if (TBJ56ASzerint()) Alap = 0;

            if (KulfoldiSZOCHOMentes()) Alap = 0;

            // The == true comparison means only an explicitly true flag zeroes the base, and only
            // when the running instance is a SzamfejtesAlkalmazott.
            if (szDB.NincsSzochoEsEgyeniJarulek == true && this is SzamfejtesAlkalmazott) Alap = 0;

            if (NyugdijasAlkalmazott && this is SzamfejtesAlkalmazott) Alap = 0;

            if (szDB.FejlesztoFoglalkoztatas == true && Nyugdijas(false)) Alap = 0;

            if (szDB.NyugdijasSzovetkezetTag == true) Alap = 0;

            return Alap;
        }

        /// <summary>
        /// Same 10% rule as the static Nyugdijjarulek below, without rounding, e.g. 200000 gives
        /// 20000.
        /// </summary>
        protected decimal NyugdijjarulekUjTbj(decimal NyugdijJarulekAlap)
        {
            return NyugdijJarulekAlap * 10 / 100;
        }

        /// <summary>
        /// Unlike NyugdijjarulekAlap, the first matching branch decides and no later exemption
        /// checks run. A pensioner gets 0 even if EgyhaziSzemely is set. Outside
        /// FejlesztoFoglalkoztatas only TBEllatasokNyugdijJarulekAlap counts, so wages are left out
        /// of the base.
        /// </summary>
        protected virtual decimal NyugdijjarulekAlapUjTbj()
        {
            decimal Alap = 0;
            if (Nyugdijas(false))
            {
                Alap = 0;
            }
            else if (szDB.EgyhaziSzemely)
            {
                Alap = 161000; // TBNYARE = 161 000
            }
            else
            {
                if (szDB.FejlesztoFoglalkoztatas == true)
                    Alap = OsszesBer() + szDB.BetegSzabEllatasDija + szDB.BetegszabadsagKorrekcioPenz + szDB.NemRendszeresJovedelemDijaNyugdijJarKoteles + szDB.EgyebJuttatasokDijaAdoAlapEgyeniJarulekKoteles - szDB.EKHOsJovedelem + TBEllatasokNyugdijJarulekAlap();
                else
                    Alap = TBEllatasokNyugdijJarulekAlap();
            }
            return Alap;
        }

        public static decimal Nyugdijjarulek(decimal NyugdijJarulekAlap)
        {
            return NyugdijJarulekAlap * 10 / 100;
        }

        /// <summary>
        /// Felhalmozott eltartott és családi kedvezmény igénybe veszi?
        /// </summary>
        public void FelhalmozottEltartottKedvezmenyFelhasznalasa(bool felhasznaljuk)
        {
            // Only stores the choice on szDB. Other code reads this flag when it applies
            // carried-over allowances.
            szDB.FelhalmozottCsaladiEsHazasKedvIgenybeveszi = felhasznaljuk;
        }

        /// <summary>
        /// Van a foglalkoztatottnak előzőleg igénybe nem vett szja-s kedvezménye?
        /// </summary>
        public bool VaneFelhalmozottEltartottKedvezmeny()
        {
            // True when any of the three carried-over amounts is above zero. Zero or negative
            // values count as none.
            if (szDB.ElozolegIgenybeNemVettSzemelyiKedv > 0 || szDB.ElozolegIgenybeNemVettEltartottKedv > 0 || szDB.ElozolegIgenybeNemVettHazasKedv > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Sums employer charges on non-cash benefits (SZEJUT rows of type NemPenzbeli3) into eight
        /// out values. Korona-exempt shares go into szDB fields instead of the out values. Each row
        /// adds a 15% SZJA part, then either an 11% KIVA part or social-contribution parts at the
        /// month's rates, depending on KIVASzerintAdozik.
        /// </summary>
        protected void NemPenzbeliJutJarulek(out decimal SZJAMunkaltatoBerenKivuli, out decimal SzochjMunkaltatoBerenKivuliOsszeg, out decimal KIVAMunkaltatoBerenKivuliOsszeg, out decimal SzochjBerenKivuliAlap,
                                                    out decimal SZJAMunkaltatoNEMBerenKivuli, out decimal SzochjMunkaltatoNEMBerenKivuliOsszeg, out decimal KIVAMunkaltatoNEMBerenKivuliOsszeg, out decimal SzochjNEMBerenKivuliAlap
            )
        {
            // Every out value starts at zero because the loop below only adds to them with +=.
            SZJAMunkaltatoBerenKivuli = 0;
            SzochjMunkaltatoBerenKivuliOsszeg = 0;
            KIVAMunkaltatoBerenKivuliOsszeg = 0;
            SzochjBerenKivuliAlap = 0;
            SZJAMunkaltatoNEMBerenKivuli = 0;
            SzochjMunkaltatoNEMBerenKivuliOsszeg = 0;
            KIVAMunkaltatoNEMBerenKivuliOsszeg = 0;
            SzochjNEMBerenKivuliAlap = 0;

            // Korona
            szDB.KoronaKIVAMunkaltatoBerenKivuliOsszeg = 0;
            // The szDB Korona accumulators are also added to with +=, so clearing them here stops
            // repeated calls from adding onto the previous run's totals.
            szDB.KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg = 0;
            szDB.KoronaSzochjMunkaltatoBerenKivuliOsszeg = 0;
            szDB.KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg = 0;
            szDB.KoronaSZEPKartyaSzochhoBerenKivuli = 0;

            foreach (SZEJUT sze in szDB.SZEJUT.Where(e => e.SzamitasiMod == Allando.EgyebjutSzamitasiMod.NemPenzbeli3))
            {
                // A manual amount takes precedence over the computed one. AdoAlap falls back to 0
                // when both are null.
                decimal BerenKivuliOsszeg = sze.KeziBerenKivuliOsszeg ?? sze.BerenKivuliOsszeg;
                decimal AdoAlap = sze.KeziAdoAlap ?? sze.AdoAlap ?? 0;

                // For example, a BerenKivuliOsszeg of 10000 adds 1500.
                SZJAMunkaltatoBerenKivuli += BerenKivuliOsszeg * 15 / 100;

                // AdoAlap is grossed up to 118% before the 15% is taken, e.g. 10000 becomes 11800
                // and adds 1770.
                SZJAMunkaltatoNEMBerenKivuli += AdoAlap * 118 / 100 * 15 / 100;

                // In the KIVA branch both amounts are charged 11% without the 118% gross-up.
                // Neither SzochjBerenKivuliAlap nor SzochjNEMBerenKivuliAlap grows for these rows.
                if (KIVASzerintAdozik())
                {
                    // When the Korona exemption applies and has not been switched off for this
                    // person, the amounts go only into szDB Korona fields, and the matching out
                    // values get nothing from this row.
                    if (KoronaMentessegAlkalmazottNov && !(szDB.KoronaAlkalmazottNovEgyenilegNemErvenyesit == true))
                    {
                        szDB.KoronaKIVAMunkaltatoBerenKivuliOsszeg += BerenKivuliOsszeg * 11 / 100;
                        szDB.KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg += AdoAlap * 11 / 100;
                    }
                    else
                    {
                        KIVAMunkaltatoBerenKivuliOsszeg += BerenKivuliOsszeg * 11 / 100;
                        KIVAMunkaltatoNEMBerenKivuliOsszeg += AdoAlap * 11 / 100;
                    }
                }
                else
                {
                    if (KoronaMentessegAlkalmazottNov && !(szDB.KoronaAlkalmazottNovEgyenilegNemErvenyesit == true))
                    {
                        // A SZEP-card row with KoronaSZEPkartyaKedv set is charged into a separate
                        // szDB field and does not raise SzochjBerenKivuliAlap.
                        if (szDB.KoronaSZEPkartyaKedv == true && sze.TermeszetbeniTipus == Allando.TermeszetbeniTipus.SZEPKartya2)
                        {
                            // The rate comes back as a percentage for the month in honap, hence
                            // the division by 100.
                            szDB.KoronaSZEPKartyaSzochhoBerenKivuli += BerenKivuliOsszeg * Allando.SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(honap) / 100;
                        }
                        else
                        {
                            SzochjBerenKivuliAlap += BerenKivuliOsszeg;
                            szDB.KoronaSzochjMunkaltatoBerenKivuliOsszeg += BerenKivuliOsszeg * Allando.SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(honap) / 100;
                        }

                        szDB.KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg += AdoAlap * 118 / 100 * Allando.SzochjMunkaltatoNEMBerenKivuliAdokulcsSzazalek(honap) / 100;
                    }
                    else
                    {
                        // The SZEP-card routing into the szDB field also happens outside the
                        // Korona exemption, with the same rate.
                        if (szDB.KoronaSZEPkartyaKedv == true && sze.TermeszetbeniTipus == Allando.TermeszetbeniTipus.SZEPKartya2)
                        {
                            szDB.KoronaSZEPKartyaSzochhoBerenKivuli += BerenKivuliOsszeg * Allando.SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(honap) / 100;
                        }
                        else
                        {
                            SzochjBerenKivuliAlap += BerenKivuliOsszeg;
                            SzochjMunkaltatoBerenKivuliOsszeg += BerenKivuliOsszeg * Allando.SzochjMunkaltatoBerenKivuliAdokulcsSzazalek(honap) / 100;
                        }
                        
                        SzochjMunkaltatoNEMBerenKivuliOsszeg += AdoAlap * 118 / 100 * Allando.SzochjMunkaltatoNEMBerenKivuliAdokulcsSzazalek(honap) / 100;
                    }
                    // Runs for every non-KIVA row, Korona or not, adding 118% of AdoAlap, e.g.
                    // 10000 adds 11800.
                    SzochjNEMBerenKivuliAlap += AdoAlap * 118 / 100;
                }
            }
        }

        /// <summary>
        /// 18.5% of the base, then passed through the Kerekit extension, e.g. 50000 gives 9250
        /// before Kerekit.
        /// </summary>
        protected decimal FelszolgalasiDijTbJarulekOsszeg(decimal alap)
        {
            return (alap * 18.5m / 100).Kerekit();
        }

        /// <summary>
        /// Sums the tax base of every FelszolgalasiDij4 row, preferring the manual value, with null
        /// treated as 0.
        /// </summary>
        protected decimal FelszolgalasiDijTbJarulekAlap()
        {
            decimal Alap = 0;
            foreach (SZEJUT sze in szDB.SZEJUT.Where(e => e.SzamitasiMod == Allando.EgyebjutSzamitasiMod.FelszolgalasiDij4))
            {
                Alap += sze.KeziAdoAlap ?? sze.AdoAlap ?? 0;
            }
            return Alap;
        }

        /// <summary>
        /// Uses the same sum as NyugdijjarulekAlap, but without
        /// NemRendszeresJovedelemDijaNyugdijJarKoteles and TBEllatasokNyugdijJarulekAlap. Every
        /// check here can only zero the base. EgyhaziSzemely and FejlesztoFoglalkoztatas zero it
        /// unconditionally, unlike in the pension base.
        /// </summary>
        protected virtual decimal PenzEgeszsegBiztJarulekAlap()
        {
            decimal Alap = OsszesBer() + szDB.BetegSzabEllatasDija + szDB.BetegszabadsagKorrekcioPenz + szDB.EgyebJuttatasokDijaAdoAlapEgyeniJarulekKoteles - szDB.EKHOsJovedelem;

            if (szDB.IskolaszovetkezetiTag) Alap = 0;

            if (szDB.HallgatoiMunkaszerzodes) Alap = 0;

            if (szDB.EgyhaziSzemely) Alap = 0;

            if (Nyugdijas(true)) Alap = 0;

            if (SzakmunkasTanulo() && szDB.SzakmTanJarulekFizMod == Allando.SzakmunkasTanJarulekFiz.NemBiztositott3) Alap = 0;

            if (TBJ56ASzerint()) Alap = 0;

            if (KulfoldiSZOCHOMentes()) Alap = 0;

            if (szDB.NincsSzochoEsEgyeniJarulek == true && this is SzamfejtesAlkalmazott) Alap = 0;

            if (NyugdijasAlkalmazott && this is SzamfejtesAlkalmazott) Alap = 0;

            if (szDB.FejlesztoFoglalkoztatas == true) Alap = 0;

            if (szDB.NyugdijasSzovetkezetTag == true) Alap = 0;

            return Alap;
        }

        public bool EgyeniVallalkozoSajatmaga()
        {
            return EgyeniVallalkozoSajatmaga(szDB);
        }
        /// <summary>
        /// True only when the company type is Egyeni2 and the employment kind is
        /// Ostermelo_Vallalkozo1.
        /// </summary>
        public static bool EgyeniVallalkozoSajatmaga(SZAMFEJT szDB)
        {
            return szDB.VallalatTipus == Allando.VallalkozasTipusa.Egyeni2 && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1;
        }
        public static bool EgyeniVallalkozoSajatmaga(JOGVISZONY jogviszony)
        {
            // A null jogviszony gives false. Otherwise the company type is read through
            // SZEMELY.VALLAL.
            if (jogviszony == null) return false;
            return jogviszony.SZEMELY.VALLAL.VTIPUS == Allando.VallalkozasTipusa.Egyeni2 && jogviszony.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1;
        }

        public bool Atalanyadozo()
        {
            return szDB.EgyeniVallalkozoSZJASzamitasiMod == Allando.EgyeniSZJAFizetesModja.Atalanyado2;
        }

        /// <summary>
        /// JellegekTipusbol and JellegekTipusbolSQL have no branch for EgyszerusitettMez, and
        /// TipusJellegbol never returns it.
        /// </summary>
        public enum Tipus
        {
            Alkalmazott,
            Egyeb,
            Vallalkozo,
            Egyszerusitett,
            EgyszerusitettMez
        }

        /// <summary>
        /// Null gives null. EgyszerusitettMez falls through every branch and gets the new empty
        /// list.
        /// </summary>
        public static List<string> JellegekTipusbol(Tipus? tipus)
        {
            if (tipus == null) return null;
            List<string> lista = new List<string>();
            if (tipus == Tipus.Vallalkozo) lista = VallalkozoJellegek;
            else if (tipus == Tipus.Alkalmazott) lista = AlkalmazottJellegek;
            else if (tipus == Tipus.Egyeb) lista = EgyebJellegek;
            else if (tipus == Tipus.Egyszerusitett) lista = EgyszerusitettJellegek;
            return lista;
        }

        /// <summary>
        /// Builds a WHERE fragment over either the SZAMFEJT or the JOGVISZONY column. A null tipus
        /// gives an empty string, and EgyszerusitettMez gives " ( ) ".
        /// </summary>
        public static string JellegekTipusbolSQL(Tipus? tipus, bool kellAND, bool jogviszonyhoz)
        {
            string s = "";
            if (tipus == null) return s;
            string jogviszonySzavak = "SZAMFEJT.FOGJEL";
            if (jogviszonyhoz) jogviszonySzavak = "JOGVISZONY.FoglalkozasJellege";
            // The constant is written between single quotes. For example, Vallalkozo with kellAND
            // true and jogviszonyhoz false gives " AND ( SZAMFEJT.FOGJEL = '" followed by the
            // Ostermelo_Vallalkozo1 value and "') ".
            if (tipus == Tipus.Vallalkozo) s = jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1 + "'";
            else if (tipus == Tipus.Alkalmazott)
            {
                s = jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.Alkalmazott2 + "'";
                s += " OR " + jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.Bedolgozo7 + "'";
                s += " OR " + jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.SzakmunkasTanulo3 + "'";
                s += " OR " + jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.Kozfoglalkoztatott4 + "'";
            }
            else if (tipus == Tipus.Egyeb) s = jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.Egyeb5 + "'";
            else if (tipus == Tipus.Egyszerusitett) s = jogviszonySzavak + " = '" + Allando.FoglalkoztatasJellege.EgyszerusitettFoglalkoztatas6 + "'";
            // The parentheses keep the Alkalmazott OR chain grouped when the fragment follows
            // other conditions joined by AND.
            return (kellAND ? " AND" : "") + " ( " + s + ") ";
        }

        /// <summary>
        /// Lists are checked in a fixed order, so a jelleg found in more than one list maps to the
        /// first. An unknown value is logged as an error and still gives Egyszerusitett.
        /// </summary>
        public static Tipus TipusJellegbol(string jelleg)
        {
            if (AlkalmazottJellegek.Contains(jelleg)) return Tipus.Alkalmazott;
            if (EgyebJellegek.Contains(jelleg)) return Tipus.Egyeb;
            if (VallalkozoJellegek.Contains(jelleg)) return Tipus.Vallalkozo;
            if (EgyszerusitettJellegek.Contains(jelleg)) return Tipus.Egyszerusitett;
            log.Error("Nem értelmezhető jelleg ("+ jelleg + ") a TipusJellegbol hívásban!");
            return Tipus.Egyszerusitett;
        }

        /// <summary>
        /// Counts days of the month outside the payroll period: from month start to
        /// szamfejtesKezdet plus from szamfejtesVeg to month end, each clamped at 0. For example, a
        /// period from the 11th to the 25th in a 30-day month gives 10 + 5 = 15 when all dates
        /// share the same time of day.
        /// </summary>
        public decimal KiesoNapokSzama()
        {
            decimal kieseselotti = (decimal)(szamfejtesKezdet - Segedeszkoz.HonapEleje(honap)).TotalDays;
            if (kieseselotti < 0) kieseselotti = 0;
            decimal kieseseutani = (decimal)(Segedeszkoz.HonapVege(honap) - szamfejtesVeg).TotalDays;
            if (kieseseutani < 0) kieseseutani = 0;
            return kieseselotti + kieseseutani;
        }

        /// <summary>
        /// Adózandó-e az egyéni vállalkozásban dolgozó tulajdonos kata szerint?
        /// </summary>
        public static bool KATASzerintAdozik(SZAMFEJT szDB)
        {
            // Egyeni2 self-employed owners decide by their SZJA mode. Everyone else needs the KATA
            // flag and the Ostermelo_Vallalkozo1 employment kind.
            bool b = false;
            if (EgyeniVallalkozoSajatmaga(szDB))
            {
                b = szDB.EgyeniVallalkozoSZJASzamitasiMod == Allando.EgyeniSZJAFizetesModja.KATA4;
            }
            else b = szDB.KATA && szDB.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1;
            return b;
        }

        /// <summary>
        /// Adózandó-e az egyéni vállalkozásban dolgozó tulajdonos kata szerint?
        /// </summary>
        public bool KATASzerintAdozik()
        {
            return KATASzerintAdozik(szDB);
        }

        /// <summary>
        /// Adózandó-e a vállalkozás kiva szerint?
        /// </summary>
        public static bool KIVASzerintAdozik(SZAMFEJT sz)
        {
            // Compares the string form of the field with the constant, so this works whatever type
            // VallalatAdofizetesModja has.
            if (sz.VallalatAdofizetesModja.ToString() == Allando.AdofizetesModja.KIVA5) return true;
            else return false;
        }

        /// <summary>
        /// Adózandó-e a vállalkozás kiva szerint?
        /// </summary>
        public static bool KIVASzerintAdozik(VALLAL v)
        {
            if (v.AdofizetesModja.ToString() == Allando.AdofizetesModja.KIVA5) return true;
            else return false;
        }

        /// <summary>
        /// Adózandó-e a vállalkozás kiva szerint?
        /// </summary>
        public bool KIVASzerintAdozik()
        {
            return KIVASzerintAdozik(szDB);
        }

        /// <summary>
        /// Adds the fourteen KIVA allowance amounts, treating each null as 0.
        /// </summary>
        public static decimal KIVAKedvezmenyOsszege(SZAMFEJT sz)
        {
            return (sz.KIVASzakkepzNemIgenyloMunkKedvOsszeg ?? 0) +
                   (sz.KIVAKutatokUtaniKedvOsszeg ?? 0) +
                   (sz.KIVAMunkaeroPiacraKedv1Osszeg ?? 0) +
                   (sz.KIVAMunkaeroPiacraKedv2Osszeg ?? 0) +
                   (sz.KIVAMunkaeroPiacra3Gyer2KedvOsszeg ?? 0) +
                   (sz.KIVAKutatasFejlTevKedvOsszeg ?? 0) +
                   (sz.KIVAMegvaltozottMunkakepessegKedvOsszeg ?? 0) +
                   (sz.KIVADoktorjeloltUtaniKedvOsszeg ?? 0) +
                   (sz.KIVAGyedetKoveto1Ev2EvKedvOsszeg ?? 0) +
                   (sz.KIVAGyedetKoveto3EvKedvOsszeg ?? 0) +
                   (sz.KIVAGyedetKoveto3GY3EvKedvOsszeg ?? 0) +
                   (sz.KIVAGyedetKoveto3GY2EvKedvOsszeg ?? 0) +
                   (sz.KIVATartosAllaskereso1Ev2EvKedvOsszeg ?? 0) +
                   (sz.KIVATartosAllaskereso3EvKedvOsszeg ?? 0);
        }

        public bool SzakmunkasTanulo()
        {
            if (szDB.FOGJEL == Allando.FoglalkoztatasJellege.SzakmunkasTanulo3) return true;
            return false;
        }

        /// <summary>
        /// Excludes both the higher-base choice for honap and the OSTNEMH flag. Together with
        /// MgOstermelo8millFolottNormalAlap it covers every MgOstermelo case without the higher
        /// base.
        /// </summary>
        public bool MgOstermelo8millAlattNormalAlap()
        {
            if (!MgOstermelo()) return false;
            if (szDB.JOGVISZONY.OstermeloMagasabbAlapotValasztott(honap)) return false;
            if (szDB.JOGVISZONY.OSTNEMH == true) return false;
            return true;
        }

        public bool MgOstermeloMagasabbAlap()
        {
            // The instance version passes szDB, so the month used is sz.IDOSZAK rather than the
            // honap field used by the NormalAlap checks.
            return MgOstermeloMagasabbAlap(szDB);
        }

        public static bool MgOstermeloMagasabbAlap(SZAMFEJT sz)
        {
            if (!MgOstermelo(sz)) return false;
            if (sz.JOGVISZONY.OstermeloMagasabbAlapotValasztott(sz.IDOSZAK)) return true;
            return false;
        }

        public static bool MgOstermeloMagasabbAlap(JOGVISZONY j, int honap)
        {
            if (!MgOstermelo(j)) return false;
            if (j.OstermeloMagasabbAlapotValasztott(honap)) return true;
            return false;
        }

        public bool MgOstermelo8millFolott()
        {
            return MgOstermelo8millFolott(szDB);
        }

        public static bool MgOstermelo8millFolott(SZAMFEJT sz)
        {
            if (!MgOstermelo(sz)) return false;
            if (sz.JOGVISZONY.OSTNEMH == true) return true;
            return false;
        }

        public static bool MgOstermelo8millFolott(JOGVISZONY j)
        {
            if (!MgOstermelo(j)) return false;
            if (j.OSTNEMH == true) return true;
            return false;
        }

        /// <summary>
        /// True when OSTNEMH is set and the higher base was not chosen for honap. This can never be
        /// true at the same time as MgOstermelo8millAlattNormalAlap.
        /// </summary>
        public bool MgOstermelo8millFolottNormalAlap()
        {
            if (!MgOstermelo()) return false;
            if (szDB.JOGVISZONY.OstermeloMagasabbAlapotValasztott(honap)) return false;
            if (szDB.JOGVISZONY.OSTNEMH == true) return true;
            return false;
        }

        /// <summary>
        /// Looks only at the company type, so it also holds for people employed by such a company,
        /// unlike MgOstermelo, which also requires the Ostermelo_Vallalkozo1 employment kind.
        /// </summary>
        public bool MgOstermeloEsFoglalkoztatottjai()
        {
            if (szDB.VallalatTipus == Allando.VallalkozasTipusa.Ostermelo3) return true;
            return false;
        }

        public bool Alapitvany()
        {
            // Requires both the Tarsas1 company type and the Alapitvany flag.
            if (szDB.VallalatTipus==Allando.VallalkozasTipusa.Tarsas1)
                if (szDB.Alapitvany)
                return true;
            return false;
        }

        public static bool MgOstermelo(JOGVISZONY j)
        {
            // The JOGVISZONY version reads the company type through SZEMELY.VALLAL, whereas the
            // SZAMFEJT version uses the copied VallalatTipus field.
            if (j.SZEMELY.VALLAL.VTIPUS == Allando.VallalkozasTipusa.Ostermelo3 && j.FoglalkozasJellege == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1) return true;
            return false;
        }

        public static bool MgOstermelo(SZAMFEJT sz)
        {
            if (sz.VallalatTipus == Allando.VallalkozasTipusa.Ostermelo3 && sz.FOGJEL == Allando.FoglalkoztatasJellege.Ostermelo_Vallalkozo1) return true;
            return false;
        }


        public bool MgOstermelo()
        {
            return MgOstermelo(szDB);
        }

        protected bool NincsTavollet()
        {
            // True only when there are no unpaid absence days and the payroll period covers the
            // whole month.
            return szDB.NemFizTavolletNapokSzama + KiesoNapokSzama() == 0;
        }

        protected decimal OsszesTavolletNapokSzama()
        {
            // Capped at the number of days in the month, so overlapping counts cannot exceed it.
            return Math.Min(szDB.NemFizTavolletNapokSzama + KiesoNapokSzama(),
                Segedeszkoz.HonapVege(honap).Day);
        }

        /// <summary>
        /// Minimum járulékalap. Mind az egészségügy, mind nyugdijj és a munkaadóra kivetett JÁrulékok miatt is a 7.
        /// </summary>
        protected decimal Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(decimal alap, decimal MinimumSzorzo = 1)
        {
            decimal minAlap = 0;
            // MinimalberM selects 161000. Any other setting uses 210600.
            if (szDB.MinimumJarulekAlap == Allando.MinJarulekAlap.MinimalberM) minAlap = 161000;
            else minAlap = 210600;
            return Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(alap, minAlap, MinimumSzorzo);
        }
        /// <summary>
        /// Minimum járulékalap. Mind az egészségügy, mind nyugdijj és a munkaadóra kivetett JÁrulékok miatt is a 7.
        /// </summary>
        protected decimal Osszeg_LegalabbMinJarAlapTavolletIdoaranyos(decimal alap, decimal minAlap, decimal MinimumSzorzo)
        {
            // MinimumSzorzo scales the minimum before proration, e.g. 0.5 turns 161000 into 80500.
            minAlap *= MinimumSzorzo;
            if (!NincsTavollet()) // Ha volt távollét
                minAlap = minAlap / 30 * (Segedeszkoz.HonapVege(honap).Day - OsszesTavolletNapokSzama());
            // The result is never below the passed base. The minimum only raises a base that is
            // too low.
            return Math.Max(alap, minAlap);
        }
        /// <summary>
        /// Volt igénybe vett személyes, családi, vagy munkavilhoz kedvezmény benn?
        /// </summary>
        public static bool VaneIgenybevettSzochoKedv(SZAMFEJT sz)
        {
            // Requires a nonzero SzocHoAdoAlap and any of the twelve allowance amounts to be
            // non-null. A stored zero still counts as a used allowance.
            if (sz.SzocHoAdoAlap != 0 && (
                sz.SzakkepzNemIgenyloMunkKedvOsszeg != null ||
                sz.TartosAllaskeresoKedvOsszeg != null ||
                sz.GyedetKovetoKedvOsszeg != null ||
                sz.GyedetKoveto3GYKedvOsszeg != null ||
                sz.SzabadValZonaKedvOsszeg != null ||
                sz.KutatokUtaniKedvOsszeg != null ||
                sz.DoktorjeloltUtaniKedvOsszeg != null ||
                sz.MegvaltozottMunkakepessegKedvOsszeg != null ||
                sz.MunkaeroPiacraKedvOsszeg != null ||
                sz.MunkaeroPiacra3GyerKedvOsszeg != null ||
                sz.VedettKoruKedvOsszeg != null ||
                sz.SzochoKedv_KozfoglalkoztatasiKedvOsszeg != null
                )) return true;
            else return false;
        }
        /// <summary>
        /// Adómentes-e a bérszáámfejtés az SZOCHO szerint?
        /// </summary>
        protected bool KulfoldiSZOCHOMentes()
        {
            // Both contribution-base methods call this check and zero their base when it is true.
            return szDB.FOGMOD == Allando.FoglalkoztatasModja.KulfoldiSZMentes4;
        }
    }
}
