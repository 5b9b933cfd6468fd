namespace Ber
{
    /// <summary>Egy kódtár-érték: a tárolt kód és a megjelenített megnevezés.</summary>
    public class ListBoxDataSource
    {
        public string Kod { get; private set; }
        public string Nev { get; private set; }

        public ListBoxDataSource(string kod, string nev)
        {
            Kod = kod;
            Nev = nev;
        }

        /// <summary>Szövegként a kódot adja.</summary>
        public static implicit operator string(ListBoxDataSource l)
        {
            return l == null ? null : l.Kod;
        }

        public override string ToString()
        {
            return Kod;
        }
    }
}
