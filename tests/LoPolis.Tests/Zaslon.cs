using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LoPolis.Tests
{
    /// <summary>
    /// Pomocnik testov: scenarij tece v svojem procesu (mono LoPolis.Tests.exe Razred.Metoda), kot bi
    /// uporabnik zagnal program; okna in sporocila, ki jih program pokaze, izpise in nanje odgovori.
    /// </summary>
    public static class Zaslon
    {
        public static int Main(string[] args)
        {
            int pika = args[0].LastIndexOf('.');
            MethodInfo scenarij = typeof(Zaslon).Assembly.GetType("LoPolis.Tests." + args[0].Substring(0, pika))
                .GetMethod(args[0].Substring(pika + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                scenarij.Invoke(null, null);
                Console.WriteLine("KONEC");
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine("NAPAKA " + ex.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// Pozene scenarij v novem procesu; brezStreznika: v lastnem omreznem imenskem prostoru, kjer
        /// streznika ni. Vrne, kar je scenarij izpisal (napake le, ce ni prisel do konca: Mono ob
        /// izhodu v finalizatorjih neodstranjenih oken vcasih vrze).
        /// </summary>
        public static string Pozeni(string scenarij, bool brezStreznika = false)
        {
            string ukaz = "exec mono \"" + typeof(Zaslon).Assembly.Location + "\" " + scenarij;
            ProcessStartInfo psi = new ProcessStartInfo("sh", "-c '" + (brezStreznika ? "unshare -n sh -c \"ip link set lo up; " + ukaz.Replace("\"", "") + "\"" : ukaz) + "'");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> izpis = p.StandardOutput.ReadToEndAsync(), napake = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(90000))
                    p.Kill();
                return izpis.Result.Contains("KONEC") ? izpis.Result : izpis.Result + napake.Result;
            }
        }

        private static readonly HashSet<Form> videna = new HashSet<Form>();

        /// <summary>
        /// Na vsakih 200 ms pregleda odprta okna: novo izpise ("OKNO tip: naslov" ali "SPOROCILO
        /// naslov: besedilo"), nato ga ponudi trenutnemu koraku; korak, ki okno vzame (vrne true),
        /// je opravljen in na vrsti je naslednji.
        /// </summary>
        public static void Odgovarjaj(params Func<Form, string, bool>[] koraki)
        {
            int korak = 0;
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                List<Form> okna = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    okna.Add(f);
                foreach (Form f in okna)
                {
                    if (!f.Visible || f.IsDisposed)
                        continue;
                    string besedilo = Besedilo(f);
                    if (videna.Add(f))
                    {
                        Console.WriteLine((JeSporocilo(f) ? "SPOROCILO " + f.Text + ": " : "OKNO " + f.GetType().Name + ": ") + besedilo);
                        // Ura zaganjalnika tece naprej tudi, ko glavnega okna ni vec; Mono proza
                        // casovnike mimo WndProc, zato bi tik na ze zaprto uro ob izhodu obcasno vrgel.
                        if (f is LoPolis.LoPolisMain.frmMain)
                            f.FormClosed += delegate { ((Timer)typeof(LoPolis.LoPolisMain.frmMain).Assembly.GetType("LoPolis.LoPolisMain.Ura").GetField("Timer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Stop(); };
                    }
                    if (korak < koraki.Length && koraki[korak](f, besedilo))
                    {
                        korak++;
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>Korak: na sporocilo odgovori z gumbom.</summary>
        public static Func<Form, string, bool> Sporocilo(string gumb)
        {
            return (f, besedilo) =>
            {
                if (!JeSporocilo(f))
                    return false;
                f.BeginInvoke(new Action(() => Klikni(f, gumb)));
                return true;
            };
        }

        /// <summary>Korak: na oknu tipa T naredi, kar naredi uporabnik.</summary>
        public static Func<Form, string, bool> Okno<T>(Action<T> akcija) where T : Form
        {
            return (f, besedilo) =>
            {
                if (!(f is T))
                    return false;
                f.BeginInvoke(new Action(() => akcija((T)f)));
                return true;
            };
        }

        /// <summary>Korak: v prijavno okno vpise uporabnika in geslo ter potrdi.</summary>
        public static Func<Form, string, bool> Prijava(string uporabnik, string geslo)
        {
            return Okno<LoPolis.LoPolisMain.frmLogOn>(f =>
            {
                Polje<TextBox>(f, "tbUporabnik").Text = uporabnik;
                Polje<TextBox>(f, "tbGeslo").Text = geslo;
                Polje<Button>(f, "bPotrdi").PerformClick();
            });
        }

        /// <summary>Izpise vrstico "oznaka vrednost", ki jo test poisce v izpisu scenarija.</summary>
        public static void Izpisi(string oznaka, object vrednost)
        {
            Console.WriteLine(oznaka + " " + vrednost);
        }

        public static bool JeSporocilo(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        public static string Besedilo(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi != null ? (string)fi.GetValue(f) : f.Text;
        }

        /// <summary>Klikne gumb z danim besedilom (OK, Yes, No, Cancel pri sporocilih).</summary>
        public static void Klikni(Form f, string gumb)
        {
            foreach (Control c in f.Controls)
                if (c is ButtonBase && c.Text.Replace("&", "") == gumb)
                {
                    ((IButtonControl)c).PerformClick();
                    return;
                }
        }

        public static T Polje<T>(object o, string ime)
        {
            return (T)o.GetType().GetField(ime, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>Vrednost poizvedbe v bazi nadomestnega streznika (psql); vrednosti gredo kot
        /// parametri :'p0', :'p1' ... (psql jih prebere iz okolja).</summary>
        public static string Sql(string sql, params object[] vrednosti)
        {
            ProcessStartInfo psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -p 5433 -U postgres -d lopolis -tA -v ON_ERROR_STOP=1");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            string ukazi = "";
            for (int i = 0; i < vrednosti.Length; i++)
            {
                psi.EnvironmentVariables["LOPOLIS_P" + i] = vrednosti[i].ToString();
                ukazi += "\\getenv p" + i + " LOPOLIS_P" + i + "\n";
            }
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(ukazi + sql + "\n");
                p.StandardInput.Close();
                string izpis = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return izpis;
            }
        }

        /// <summary>Vrednost, ki jo je zaganjalnik zapisal v register (HKCU\LoPolis\Enviroment).</summary>
        public static string Register(string ime)
        {
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"LoPolis\Enviroment"))
                return k == null ? null : k.GetValue(ime) as string;
        }

        /// <summary>Zaganjalnik, kot ga zazene uporabnik.</summary>
        public static void ZaganjalnikMain(params string[] args)
        {
            typeof(LoPolis.LoPolisMain.Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }
    }
}
