namespace Ber
{
    public partial class JOGVISZONY
    {
        /// <summary>A vállalkozó negyedéves bevalló (58-as bevallás), egyébként havi.</summary>
        public bool NEGYEDEVES { get; set; }
    }
}
