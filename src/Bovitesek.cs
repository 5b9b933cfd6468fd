using System;

namespace Ber
{
    /// <summary>Kerekítő és dátum-bővítő metódusok.</summary>
    public static class Bovitesek
    {
        /// <summary>Egész forintra kerekít (0,5-től felfelé).</summary>
        public static decimal Kerekit(this decimal d)
        {
            return Math.Round(d, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>Egész forintra kerekít; üres érték: 0.</summary>
        public static decimal Kerekit(this decimal? d)
        {
            return (d ?? 0).Kerekit();
        }

        /// <summary>Egész forintra kerekít; az üres érték üres marad.</summary>
        public static decimal? KerekitNull(this decimal? d)
        {
            return d.HasValue ? d.Value.Kerekit() : (decimal?)null;
        }

        public static decimal HaNegativLegyenNulla(this decimal d)
        {
            return d < 0 ? 0 : d;
        }

        /// <summary>A dátum a [tol, ig] időszakba esik (a határokat is beleértve); üres dátum: hamis.</summary>
        public static bool In(this DateTime? d, DateTime tol, DateTime ig)
        {
            return d.HasValue && d.Value >= tol && d.Value <= ig;
        }
    }
}

namespace ClassExtensions
{
    public static class StringBovitesek
    {
        public static bool NotNullOrEmpty(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        public static bool NullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }
    }
}
