// Nadomestek za module, ki jih zaganja LoPolis_1.exe (Sporocila.exe in ostali niso v tem repozitoriju),
// in hkrati primer uporabe knjiznice Lorvinix.Remoting: prijava z argumenti zaganjalnika in ena poizvedba.
using System;
using System.Windows.Forms;

using Logos.Mediator;
using Lorvinix.Remoting;

namespace LoPolis.Modul
{
    static class Program
    {
        /// <summary>
        /// Zaganjalnik poda argumente "UporabID Z1 Z2" (modul POS se "0").
        /// Izhodna koda: 0 zaprto okno, 1 napacni argumenti, 2 prijava zavrnjena.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Remote preveri argumente z vrednostmi, ki jih je v registry zapisal zaganjalnik
            Remote r = new Remote(args, false);
            if (!r.IsCorect)
            {
                Sporocilo(r.ErrorMessage != "" ? r.ErrorMessage : "Program zaženite iz LoPolisa.");
                return 1;
            }

            IUporab u = r.UporabPrijava(args);
            if (u == null || u.Z1 == Int64.MinValue)
            {
                Sporocilo(u != null && !String.IsNullOrEmpty(u.Msg) ? u.Msg : "Prijava v LoPolis ni uspela.");
                return 2;
            }

            Application.Run(new frmModul(r, u));
            return 0;
        }

        /// <summary>
        /// Sporocilo uporabniku; pri samodejnem zagonu (LOPOLIS_MODUL_ZAPRI_PO) samo na stderr
        /// </summary>
        static void Sporocilo(string besedilo)
        {
            Console.Error.WriteLine(besedilo);
            if (Environment.GetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO") == null)
                MessageBox.Show(besedilo, "LoPolis", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
