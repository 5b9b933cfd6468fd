namespace Ber
{
    /// <summary>
    /// Egyéni vállalkozók (58-as bevallás) jogviszonyának jellemzői.
    /// </summary>
    public class SzamfejtesVallalkozo
    {
        /// <summary>Igaz, ha a vállalkozó negyedévente ad bevallást (JOGVISZONY.NEGYEDEVES).</summary>
        public static bool NegyedevesBevallo(JOGVISZONY j)
        {
            return j.NEGYEDEVES;
        }

        /// <summary>Igaz, ha a vállalkozó máshol társas vállalkozóként fizeti a járulékait.</summary>
        public static bool MasholTag(JOGVISZONY j)
        {
            return j.MASHOLTAG == true;
        }
    }
}
