// A fájlok az alábbi névtereket importálják, de semmit nem használnak belőlük; egy-egy jelölő osztály teszi őket létezővé.

namespace Szakasz182UtanLevonandoAdo
{
    // Importálja a Szamfejtes.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace NyomtatoEszkoz
{
    // Importálja a Nyomtatvany58.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace BerAllLib.Helpers
{
    // Importálja a Nyomtatvany08.9.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace Ber.Enums
{
    // Importálja a Nyomtatvany08.3.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace Ber.Interfaces
{
    // Importálja a Nyomtatvany08.3.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace Adatbazis.Interfaces
{
    // Importálja a SzamfejtesAlkalmazott.2.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}

namespace Adatbazis.Adatszolgaltatas
{
    // Importálja a Nyomtatvany08.9.cs; semmi nem használ belőle.
    internal static class NevterJelolo
    {
    }
}
