namespace Ber
{
    /// <summary>A program egészére érvényes értékek: a számfejtési év és az aktuális hónap (az adatfájlból).</summary>
    public static class Globalis
    {
        public static int SzamfejtesiEvInt { get; set; }
        public static int AktualisHonapInt { get; set; }
    }
}
