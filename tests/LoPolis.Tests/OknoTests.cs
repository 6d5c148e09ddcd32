using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Strings;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// L5, L11–L17, L20: prijava s potrdilom, meni pomoci, o programu, nastavitve, solsko leto,
    /// sporocila, preverjanja ob zagonu in ikona v vrstici opravil, vsak scenarij v svojem procesu.
    /// </summary>
    public class OknoTests
    {
        static readonly string Mapa = Path.GetDirectoryName(typeof(OknoTests).Assembly.Location);

        static void Izpisi(string ime, object vrednost)
        {
            Console.WriteLine(ime + " " + vrednost);
        }

        static void Poklici(object o, string metoda)
        {
            o.GetType().GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        /// <summary>Zapre glavno okno in potrdi izhod.</summary>
        static Func<Form, string, bool>[] Zapri()
        {
            return new[] { Zaslon.Okno<frmMain>(f => f.Close()), Zaslon.Sporocilo("OK") };
        }

        static Func<Form, string, bool>[] Koraki(params object[] koraki)
        {
            List<Func<Form, string, bool>> vsi = new List<Func<Form, string, bool>>();
            foreach (object k in koraki)
                if (k is Func<Form, string, bool>[])
                    vsi.AddRange((Func<Form, string, bool>[])k);
                else
                    vsi.Add((Func<Form, string, bool>)k);
            return vsi.ToArray();
        }

        // L5 ------------------------------------------------------------------------------------------

        /// <summary>
        /// Potrdilo (Potrdila/zeton.*, serijska 5A01C3) v Monovo shrambo pod XDG_CONFIG_HOME tega
        /// testa: zasebni kljuc (certmgr -importKey), potrdilo (certmgr -add) in zaupanje
        /// (cert-sync --user), brez katerega ga Find(FindBySerialNumber, s, true) ne najde.
        /// </summary>
        static string ZPotrdilom(string scenarij)
        {
            string shramba = Path.Combine(Path.GetTempPath(), "lopolis-potrdila-" + Process.GetCurrentProcess().Id);
            string prej = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", shramba);
            try
            {
                string p = Path.Combine(Mapa, "Potrdila", "zeton.");
                Ukaz("certmgr", "-importKey -c -p pw My " + p + "pfx");
                Ukaz("certmgr", "-add -c My " + p + "cer");
                Ukaz("cert-sync", "--quiet --user " + p + "pem");
                return Zaslon.Pozeni(scenarij);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prej);
                Directory.Delete(shramba, true);
            }
        }

        static void Ukaz(string program, string argumenti)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, argumenti);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        [Theory]
        [InlineData("Zeton", true)]
        [InlineData("ZetonTuj", false)]
        public void TokenUserSignsInOnlyWithTheCertificateTheServerExpects(string scenarij, bool sprejet)
        {
            string izpis = ZPotrdilom("OknoTests." + scenarij);

            Assert.Equal(sprejet, izpis.Contains("OKNO frmMain"));
            Assert.Equal(!sprejet, izpis.Contains("Digitalno potrdilo ni potrdilo tega uporabnika."));
            Assert.EndsWith("KONEC", izpis.Trim());
            Assert.Equal(sprejet ? "ba38a114facb14142df164a57e576bb84553603a0e24b29aaf440305312e6177" : "",
                Zaslon.Sql("SELECT encode(sha256(convert_to(Certifikat, 'UTF8')), 'hex') FROM dbo.UporabSeja WHERE UporabID = " + (sprejet ? 5 : 6)));
        }

        static void Zeton()
        {
            Zaslon.Odgovarjaj(Koraki(Zaslon.Prijava("zeton", "Zeton123"), Zapri()));
            Zaslon.ZaganjalnikMain();
        }

        static void ZetonTuj()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Prijava("zeton2", "Zeton123"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<frmLogOn>(f => Zaslon.Polje<Button>(f, "bPreklici").PerformClick()));
            Zaslon.ZaganjalnikMain();
        }
    }
}
