// A mezőgazdasági őstermelők átvétele a korábbi program exportjából. Az export eredeti formátuma
// itt nem érhető el, ezért ez a helyettesítő olvasó egy egyszerű, pontosvesszővel tagolt UTF-8
// szövegfájlt olvas: az első sor az Ostermelo tulajdonságainak nevei, a többi soronként egy
// őstermelő. Dátum: éééé-hh-nn, összeg: tizedesponttal, Neme: "1" vagy "true" a férfi.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using MgOStermelokAtvetele;

namespace MgOStermelokAtvetele
{
    /// <summary>Az átvétel forrása.</summary>
    public enum AtvetelTipus
    {
        DOS
    }

    /// <summary>Egy átvett mezőgazdasági őstermelő.</summary>
    public class Ostermelo
    {
        public string Adoazonosito { get; set; }
        public string Adoszam { get; set; }
        public string OstermeloIgazolvanySzam { get; set; }
        public string CsaladiGazdNyilvSzama { get; set; }
        /// <summary>Igaz: férfi.</summary>
        public bool Neme { get; set; }
        public string CsaladiVezetekNev { get; set; }
        public string CsaladiUtoNev { get; set; }
        public string SzuletesiVezetekNev { get; set; }
        public string SzuletesiUtoNev { get; set; }
        public string AnyjaVezetekNev { get; set; }
        public string AnyjaUtoNev { get; set; }
        public string SzuletesiHely { get; set; }
        public DateTime? SzuletesiIdo { get; set; }
        /// <summary>Az őstermelőnek kifizetett összeg.</summary>
        public decimal Osszeg { get; set; }
    }
}

namespace Ber.CustomControls
{
    /// <summary>Beolvassa az átvett őstermelőket a FajlNev fájlból.</summary>
    public class MgOStermelokAtvetele
    {
        private static string fajlNev;

        /// <summary>Az átvételi fájl; alapértelmezés: ostermelok.csv a betöltött adatfájl mellett.</summary>
        public static string FajlNev
        {
            get
            {
                if (fajlNev != null)
                    return fajlNev;
                string konyvtar = Adatbazis.DB.FajlNev != null ? Path.GetDirectoryName(Adatbazis.DB.FajlNev) : "";
                return Path.Combine(konyvtar, "ostermelok.csv");
            }
            set { fajlNev = value; }
        }

        public MgOStermelokAtvetele()
        {
        }

        /// <summary>
        /// Az őstermelők listája. A hiányzó vagy olvashatatlan fájlt és a hibás sorokat a hibaListába
        /// írja; a hibás sor kimarad.
        /// </summary>
        public List<Ostermelo> Atvesz(ref List<string> hibaLista, AtvetelTipus tipus)
        {
            List<Ostermelo> eredmeny = new List<Ostermelo>();
            string[] sorok;
            try
            {
                sorok = File.ReadAllLines(FajlNev);
            }
            catch (Exception e)
            {
                hibaLista.Add("Az őstermelők átvételi fájlja nem olvasható (" + FajlNev + "): " + e.Message);
                return eredmeny;
            }
            if (sorok.Length == 0)
                return eredmeny;

            string[] fejlec = sorok[0].Split(';');
            PropertyInfo[] oszlopok = new PropertyInfo[fejlec.Length];
            for (int i = 0; i < fejlec.Length; i++)
            {
                oszlopok[i] = typeof(Ostermelo).GetProperty(fejlec[i].Trim());
                if (oszlopok[i] == null)
                    hibaLista.Add("Az őstermelők átvételi fájljában ismeretlen oszlop: " + fejlec[i].Trim());
            }

            for (int s = 1; s < sorok.Length; s++)
            {
                if (sorok[s].Trim() == "")
                    continue;
                string[] mezok = sorok[s].Split(';');
                Ostermelo o = new Ostermelo();
                string hiba = null;
                for (int i = 0; i < oszlopok.Length && hiba == null; i++)
                {
                    if (oszlopok[i] == null)
                        continue;
                    string ertek = i < mezok.Length ? mezok[i].Trim() : "";
                    hiba = Beallit(o, oszlopok[i], ertek);
                }
                if (hiba != null)
                    hibaLista.Add("Az őstermelők átvételi fájljának " + (s + 1) + ". sora kimaradt: " + hiba);
                else
                    eredmeny.Add(o);
            }
            return eredmeny;
        }

        /// <summary>Egy mező beállítása; hiba esetén a hiba szövegét adja vissza.</summary>
        private static string Beallit(Ostermelo o, PropertyInfo p, string ertek)
        {
            if (p.PropertyType == typeof(string))
            {
                p.SetValue(o, ertek, null);
            }
            else if (p.PropertyType == typeof(bool))
            {
                p.SetValue(o, ertek == "1" || ertek.Equals("true", StringComparison.OrdinalIgnoreCase), null);
            }
            else if (p.PropertyType == typeof(DateTime?))
            {
                DateTime d;
                if (ertek == "")
                    p.SetValue(o, null, null);
                else if (DateTime.TryParseExact(ertek, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    p.SetValue(o, d, null);
                else
                    return "hibás dátum (" + p.Name + "): " + ertek;
            }
            else if (p.PropertyType == typeof(decimal))
            {
                decimal d;
                if (ertek == "")
                    p.SetValue(o, 0m, null);
                else if (decimal.TryParse(ertek, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                    p.SetValue(o, d, null);
                else
                    return "hibás összeg (" + p.Name + "): " + ertek;
            }
            return null;
        }
    }
}
