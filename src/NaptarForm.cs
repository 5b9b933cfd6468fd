namespace Ber
{
    /// <summary>A vállalati naptár kezelése.</summary>
    public static class NaptarForm
    {
        /// <summary>A hónap naptára szövegként, naponként egy betű; hiányzó hónapnál üres.</summary>
        public static string NaptarStringbe(NAPTAR n)
        {
            return n?.NAPOK ?? "";
        }
    }
}
