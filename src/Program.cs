/*
 * Checks that a data file path was given, exiting with code 1 if not, then configures log4net,
 * loads that file through Adatbazis.DB, and runs the main window kept in the static foForm.
 */
using System;
using System.Windows.Forms;

namespace Ber
{
    public static class Program
    {
        /// <summary>A főablak.</summary>
        public static FoForm foForm;

        /// <summary>Betölti a parancssorban megadott adatfájlt, és megnyitja a főablakot.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Használat: Ber.exe <adatfájl.xml>");
                // Exits before logging is configured or any data is loaded.
                Environment.Exit(1);
            }
            log4net.Config.BasicConfigurator.Configure();
            Adatbazis.DB.Betolt(args[0]);
            Application.EnableVisualStyles();
            // The data file is already loaded when the main window is created.
            foForm = new FoForm();
            Application.Run(foForm);
        }
    }
}
