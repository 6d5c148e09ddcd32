/*
 * Covers the launcher's windows through scenarios: each test runs a named scenario and checks
 * printed markers, database rows or registry values. Koraki merges single handlers and handler
 * arrays, such as the pair Zapri returns, into one array for Zaslon.Odgovarjaj. The closing
 * handler waits, via SamoGlavno, until no other launcher form or message box is visible. Ukaz runs
 * external tools (xdotool, certmgr, cert-sync, pkill) and returns their trimmed output, and
 * Pocakaj waits while still pumping messages; ModulTests reuses Ukaz, Pocakaj and Stanje. Several
 * tests run two scenarios in a row, where the second reads what the first stored.
 */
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
    /// L5, L11–L17: prijava s potrdilom, meni pomoci, o programu, nastavitve, solsko leto,
    /// sporocila, preverjanja ob zagonu in ikona v vrstici opravil, vsak scenarij v svojem procesu.
    /// L20 (en sam zaganjalnik) pod Mono ni preizkusljiv: drug proces Mono se imenuje mono-sgen, zato
    /// ga GetProcessesByName("LoPolis_1") ne najde; vsak scenarij gre skozi IsMainWindowOpened (false).
    /// </summary>
    public class OknoTests
    {
        /// <summary>
        /// Folder of the test assembly, where the Potrdila certificate files are looked up.
        /// </summary>
        static readonly string Mapa = Path.GetDirectoryName(typeof(OknoTests).Assembly.Location);

        /// <summary>
        /// Calls a private event handler by name, with the object itself as sender and
        /// EventArgs.Empty.
        /// </summary>
        static void Poklici(object o, string metoda)
        {
            o.GetType().GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        /// <summary>Zapre glavno okno, ko so vsa druga okna zaganjalnika zaprta, in potrdi izhod.</summary>
        static Func<Form, string, bool>[] Zapri()
        {
            Func<Form, string, bool> zapri = Zaslon.Okno<frmMain>(f => f.Close());
            // While SamoGlavno is false the && short-circuits, so frmMain is not closed yet; the
            // OK then answers the exit confirmation.
            return new[] { (f, besedilo) => SamoGlavno() && zapri(f, besedilo), Zaslon.Sporocilo("OK") };
        }

        static bool SamoGlavno()
        {
            // A visible form blocks closing if it belongs to the launcher assembly (other than
            // frmMain) or if Zaslon.JeSporocilo marks it as a message box.
            foreach (Form o in Application.OpenForms)
                if (o.Visible && !(o is frmMain) && (o.GetType().Assembly == typeof(frmMain).Assembly || Zaslon.JeSporocilo(o)))
                    return false;
            return true;
        }

        static Func<Form, string, bool>[] Koraki(params object[] koraki)
        {
            List<Func<Form, string, bool>> vsi = new List<Func<Form, string, bool>>();
            // Arrays are spread in place and every other argument is cast to a single handler, so
            // an argument of any other type throws InvalidCastException.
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
            // The process id keeps the folder separate for each test process running at the same
            // time.
            string shramba = Path.Combine(Path.GetTempPath(), "lopolis-potrdila-" + Process.GetCurrentProcess().Id);
            string prej = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Set before the tools run, so certmgr and cert-sync write into this folder and not
            // the user's real store.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", shramba);
            try
            {
                // The path ends in a dot, so each tool call below appends its own file extension.
                string p = Path.Combine(Mapa, "Potrdila", "zeton.");
                Ukaz("certmgr", "-importKey -c -p pw My " + p + "pfx");
                Ukaz("certmgr", "-add -c My " + p + "cer");
                Ukaz("cert-sync", "--quiet --user " + p + "pem");
                return Zaslon.Pozeni(scenarij);
            }
            finally
            {
                // Restores the previous value; a null from the earlier read removes the variable
                // again.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prej);
                // Deleted recursively with the imported key, certificate and trust store.
                Directory.Delete(shramba, true);
            }
        }

        internal static string Ukaz(string program, string argumenti)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, argumenti);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Reading all output before WaitForExit stops a full pipe from blocking the child;
                // stderr is not redirected.
                string izpis = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return izpis.Trim();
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
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
            // User 5 must have a session storing the expected certificate, checked by its SHA-256;
            // for refused user 6 the query must yield nothing.
            Assert.Equal(sprejet ? "ba38a114facb14142df164a57e576bb84553603a0e24b29aaf440305312e6177" : "",
                Zaslon.Sql("SELECT encode(sha256(convert_to(Certifikat, 'UTF8')), 'hex') FROM dbo.UporabSeja WHERE UporabID = :'p0'", sprejet ? 5 : 6));
        }

        static void Zeton()
        {
            // Signs in through the sign-in form with Zaslon.Prijava, then closes through the Zapri
            // pair.
            Zaslon.Odgovarjaj(Koraki(Zaslon.Prijava("zeton", "Zeton123"), Zapri()));
            // Called without arguments, so sign-in goes through the sign-in form answered above.
            Zaslon.ZaganjalnikMain();
        }

        static void ZetonTuj()
        {
            // For the wrong certificate, OK answers the error and the sign-in form is then
            // cancelled, so the launcher ends.
            Zaslon.Odgovarjaj(
                Zaslon.Prijava("zeton2", "Zeton123"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<frmLogOn>(f => Zaslon.Polje<Button>(f, "bPreklici").PerformClick()));
            Zaslon.ZaganjalnikMain();
        }

        // L11, L12 ------------------------------------------------------------------------------------

        /// <summary>
        /// Povezave (mailto:, http:) zaganjalnik preda namizju (cm.StartProcces); Mono 6.8 jih ne
        /// odpre (Win32Exception, tudi z xdg-open v PATH), zato zaganjalnik pokaze svojo napako.
        /// osk.exe Windows: napako zaganjalnik molce izpusti (sporocila o napaki so tri). Oddaljena pomoc je modul ODP.
        /// </summary>
        [Fact]
        public void HelpMenuItemsHandLinksToTheDesktopStartRemoteAssistanceAndShowAbout()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Pomoc");

            // Split on the message text gives one more piece than there are matches, so the count
            // is length minus one.
            Assert.Equal(3, izpis.Split(new[] { "SPOROCILO " + Errors.Warning + ": " + Errors.ErrorOccurred }, StringSplitOptions.None).Length - 1);
            // Remote help starts Podpora.exe with user id 2 followed by two numbers.
            Assert.Matches("MODUL Podpora.exe 2 [0-9]+ [0-9]+", izpis);
            Assert.Contains("OKNO frmOprogramu: " + Controls.AboutTheProgram, izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void Pomoc()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    // Each link item is expected to fail, which produces the three error boxes
                    // answered by the OKs below.
                    foreach (string ime in new[] { "tsmiPodpora_Mail", "tsmiPodpora_SpletnaStran", "tsmiLoPolis" })
                        Zaslon.Polje<ToolStripItem>(f, ime).PerformClick();
                    Zaslon.Polje<ToolStripItem>(f, "tsmiTipkovnica").PerformClick();
                    Zaslon.Polje<ToolStripItem>(f, "tsmiPodpora_OddaljenaPomoc").PerformClick();
                    // Index 0 is the remote help module that the item before just started.
                    Process modul = Zaslon.Polje<List<Process>>(f, "ZagnaniModuli")[0];
                    Zaslon.Izpisi("MODUL", Path.GetFileName(modul.StartInfo.FileName) + " " + modul.StartInfo.Arguments + "");
                    Ustavi(modul);
                    // Gives the launcher time to notice that the process ended before About opens.
                    Pocakaj(1000);
                    Zaslon.Polje<ToolStripItem>(f, "tsmiAbout").PerformClick();
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Oprogramu.frmOprogramu>(f => f.Close()),
                Zapri()));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        /// <summary>Konca modul, ki ga je zagnal zaganjalnik (ce se ni koncal sam).</summary>
        static void Ustavi(Process modul)
        {
            try
            {
                // Kill throws InvalidOperationException when the process has already exited; that
                // case is ignored.
                modul.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }

        internal static void Pocakaj(int ms)
        {
            Stopwatch s = Stopwatch.StartNew();
            while (s.ElapsedMilliseconds < ms)
            {
                // DoEvents lets timers, Resize and other handlers run while the test waits on the
                // UI thread; the 20 ms sleep avoids a busy spin.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // L17 -----------------------------------------------------------------------------------------

        /// <summary>
        /// Z upraviteljem oken (openbox) na zaslonu testov se okno res pomanjsa: frmMain_Resize ga skrije v
        /// vrstico opravil, meni ga vrne z orodjarno in vrstico stanja (dvoklik je isti ni_DoubleClick).
        /// </summary>
        [Fact]
        public void MinimisingHidesToTheTrayAndTheTrayRestoresTogglesAndCloses()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Vrstica");

            Assert.Contains("POMANJSANO Minimized vidno False", izpis);
            Assert.Contains("MENI Normal vidno True orodjarna True True True", izpis);
            // With hiding off, a minimised window stays visible, and both the menu check and the
            // field read false.
            Assert.Contains("BREZ SKRIVANJA kljukica False False Minimized vidno True", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Controls.DoYouWantToExitApplication, izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        /// <summary>Stanje glavnega okna: pomanjsano, vidno, orodjarna, gumb v njej, vrstica stanja.</summary>
        internal static string Stanje(frmMain f)
        {
            // Fields in order: window state, visibility, toolbar, Sporocila button availability
            // and status strip visibility.
            return f.WindowState + " vidno " + f.Visible + " orodjarna " + Zaslon.Polje<ToolStrip>(f, "tsMain").Visible + " "
                + Zaslon.Polje<ToolStripItem>(f, "tsbSporocila").Available + " " + Zaslon.Polje<StatusStrip>(f, "ss").Visible;
        }

        static void Vrstica()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    // Setting WindowState raises Resize, which hides the window while hiding is
                    // on.
                    f.WindowState = FormWindowState.Minimized;
                    Pocakaj(1000);
                    Zaslon.Izpisi("POMANJSANO", f.WindowState + " vidno " + f.Visible);
                    Zaslon.Polje<ToolStripItem>(f, "cmiShowMainForm").PerformClick();
                    Pocakaj(1000);
                    Zaslon.Izpisi("MENI", Stanje(f));
                    ToolStripMenuItem skrij = Zaslon.Polje<ToolStripMenuItem>(f, "cmiHideWhenMinimized");
                    // Turns hide-when-minimised off before the second minimise.
                    skrij.PerformClick();
                    f.WindowState = FormWindowState.Minimized;
                    Pocakaj(1000);
                    Zaslon.Izpisi("BREZ SKRIVANJA", "kljukica " + skrij.Checked + " " + f.hideWhenMinimized + " " + f.WindowState + " vidno " + f.Visible);
                    // Restores the window before the close item, so the exit question is asked
                    // from a normal window.
                    f.WindowState = FormWindowState.Normal;
                    // The close item asks whether to exit, and the following OK answers it.
                    Zaslon.Polje<ToolStripItem>(f, "cmiCloseForm").PerformClick();
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        // L12 -----------------------------------------------------------------------------------------

        [Fact]
        public void AboutShowsTheServersYearAndTheModuleVersions()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Oprogramu");

            // The end year comes from the server clock, not the local clock.
            Assert.Contains("PRAVICE " + Controls.Copyright + " 2002-" + Zaslon.Sql("SELECT extract(year FROM now())") + " " + Controls.AllRightsReserved, izpis);
            Assert.Contains("LoPolis (LoPolis_1.exe):  " + FileVersionInfo.GetVersionInfo(typeof(cm).Assembly.Location).FileVersion, izpis);
            // Only the label is checked, not the version after it.
            Assert.Contains("Lorvinix.Remoting.dll:  ", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void Oprogramu()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => Zaslon.Polje<ToolStripItem>(f, "tsbAbout").PerformClick()),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Oprogramu.frmOprogramu>(f =>
                {
                    Zaslon.Izpisi("PRAVICE", Zaslon.Polje<Label>(f, "lPravice").Text);
                    Zaslon.Polje<Button>(f, "btnVerzijeModulov").PerformClick();
                    f.Close();
                }),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.VerzijeModulov.frmVerzijeModulov>(f =>
                {
                    Zaslon.Izpisi("VERZIJE", Zaslon.Polje<TextBox>(f, "tbVerzijeModulov").Text);
                    f.Close();
                }),
                Zapri()));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        // L15 -----------------------------------------------------------------------------------------

        [Fact]
        public void NewMessagesAreCountedAtStartOnTheTimerAndTheStatusLabelOpensMessages()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Sporocila");

            // At start, two unread messages produce this question, which the first Cancel handler
            // answers.
            Assert.Contains("SPOROCILO " + Controls.Messages + ": " + Controls.GetMesssage + " 2 " + Controls.NewMessage2 + ".\r\n" + Controls.Or + " ju " + Controls.Read + "?", izpis);
            Assert.Contains("STATUS True  " + Controls.GetMesssage + " 2 " + Controls.NewMessage2, izpis);
            Assert.Contains("CASOVNIK 60000 True", izpis);
            Assert.Contains("OKNO BalloonWindow: " + Controls.GetMesssage + " 3 " + Controls.NewMessage3 + ".\r\n" + Controls.If + " jih" + Controls.ToReadClickOnThisPost + ".", izpis);
            Assert.Matches("MODUL Sporocila.exe 1 [0-9]+ [0-9]+", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void Sporocila()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    ToolStripItem status = Zaslon.Polje<ToolStripItem>(f, "tsslMail");
                    Zaslon.Izpisi("STATUS", status.Visible + " " + status.Text);
                    // Adds a third message for user 1, so the next timer tick finds three.
                    cm.db.Execute("INSERT INTO dbo.Sporocilo (PosiljateljID, PrejemnikID, UstanovaID, Zadeva, Besedilo, Poslano) VALUES (2, 1, 1, 'Nova', 'Nova', GETDATE());");
                    Timer casovnik = Zaslon.Polje<Timer>(f, "timerSporocila");
                    // Calls the tick handler directly instead of waiting for the 60 s interval.
                    Poklici(f, "timerSporocila_Tick");
                    Zaslon.Izpisi("CASOVNIK", casovnik.Interval + " " + casovnik.Enabled);
                    cm.db.Execute("UPDATE dbo.Sporocilo SET Prebrano = GETDATE() WHERE Zadeva = 'Nova';");
                    status.PerformClick();
                    Process modul = Zaslon.Polje<List<Process>>(f, "ZagnaniModuli")[0];
                    Zaslon.Izpisi("MODUL", Path.GetFileName(modul.StartInfo.FileName) + " " + modul.StartInfo.Arguments);
                    // Stops the started messages module so the launcher can go on and close.
                    Ustavi(modul);
                    Pocakaj(1000);
                    f.Close();
                }),
                Zaslon.Sporocilo("OK")));
            Zaslon.ZaganjalnikMain("admin", "Admin123", "1", "x");
        }

        // L16, L13 ------------------------------------------------------------------------------------

        static void Geslo(Control uc, string staro, string novo)
        {
            // Both new-password boxes get the same value, so only the old password decides the
            // outcome.
            Zaslon.Polje<TextBox>(uc, "tbGesloStaro").Text = staro;
            Zaslon.Polje<TextBox>(uc, "tbGesloNovo").Text = novo;
            Zaslon.Polje<TextBox>(uc, "tbGesloNovoPonovno").Text = novo;
            Zaslon.Polje<Button>(uc, "bGesloSpremeni").PerformClick();
        }

        [Fact]
        public void StartForcesThePasswordChangeAndAsksForAValidEmail()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Zagon");

            Assert.Contains("OKNO frmGeslo: " + Controls.LoPolisSettings, izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.PasswordIsChanged + ".", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.InvalidEmail + ".", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
            // The refused address never reaches the database; only the second, accepted one is
            // stored.
            Assert.Equal("tina.novak@sola.test", Zaslon.Sql("SELECT Email FROM dbo.Person WHERE PersonID = 7"));
            // Checks the stored password together with its change flag, which must be false after
            // the forced change.
            Assert.Equal("yQNiBAR0G1qDaAHrTAY6I9pmKGaVUIT9eid0XwmDDgI=|false", Zaslon.Sql("SELECT Geslo || '|' || GesloSpremeniti FROM dbo.Uporab WHERE UporabID = 7"));
        }

        static void Zagon()
        {
            // No Cancel comes first, because the forced password change window opens before the
            // main window.
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Geslo.frmGeslo>(f => Geslo(Zaslon.Polje<Control>(f, "ucGeslo"), "Spremeni123", "Novo4567")),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Email.frmEmail>(f =>
                {
                    // Expected to be refused as an invalid email.
                    Zaslon.Polje<TextBox>(f, "tbEmail").Text = "tina.novak@sola";
                    Zaslon.Polje<Button>(f, "bShrani").PerformClick();
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Email.frmEmail>(f =>
                {
                    Zaslon.Polje<TextBox>(f, "tbEmail").Text = "tina.novak@sola.test";
                    Zaslon.Polje<Button>(f, "bShrani").PerformClick();
                }),
                Zapri()));
            Zaslon.ZaganjalnikMain("spremeni", "Spremeni123", "7", "x");
        }

        [Fact]
        public void UserPageRefusesAWrongOldPasswordAndTheNewOneSignsIn()
        {
            string izpis = Zaslon.Pozeni("OknoTests.NastavitveGeslo");

            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.ExistingPasswordIsIncorrect + ".", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.PasswordIsChanged + ".", izpis);
            // The school-year node is not offered to this user.
            Assert.Contains("SOLSKO LETO False", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);

            // Signs in with the password the previous scenario set, so the two scenarios must run
            // in this order.
            izpis = Zaslon.Pozeni("OknoTests.NovoGeslo");
            Assert.Contains("OKNO frmMain", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void NastavitveGeslo()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Okno<frmMain>(f => Zaslon.Polje<ToolStripItem>(f, "tsbNastavitve").PerformClick()),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                {
                    TreeView drevo = Zaslon.Polje<TreeView>(f, "tvMain");
                    Zaslon.Izpisi("SOLSKO LETO", drevo.Nodes.Find("tvnSolskoLeto", false).Length > 0);
                    drevo.SelectedNode = Zaslon.Polje<TreeNode>(f, "tvnUporabnik");
                    // The old password is wrong on purpose, to get the refusal; the next handler
                    // retries with the right one.
                    Geslo(Zaslon.Polje<Control>(Zaslon.Polje<Control>(f, "ucUporabnik"), "ucGeslo"), "Napacno1", "Novo4567");
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                    Geslo(Zaslon.Polje<Control>(Zaslon.Polje<Control>(f, "ucUporabnik"), "ucGeslo"), "Nastavi123", "Novo4567")),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f => f.Close()),
                Zapri()));
            Zaslon.ZaganjalnikMain("geslo", "Nastavi123", "9", "x");
        }

        static void NovoGeslo()
        {
            Zaslon.Odgovarjaj(Zapri());
            Zaslon.ZaganjalnikMain("geslo", "Novo4567", "9", "x");
        }

        static string Ye()
        {
            // Returns null if the key is missing; Convert.ToString turns a missing value into an
            // empty string.
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"LoPolis\Nastavitve\OSN"))
                return k == null ? null : Convert.ToString(k.GetValue("Ye"));
        }

        [Fact]
        public void StartWithoutTheLaunchersPrerequisiteShowsItAndCloses()
        {
            string izpis = Zaslon.Pozeni("OknoTests.BrezPredpogoja");

            Assert.Contains("OKNO frmPrerequisite", izpis);
            Assert.DoesNotContain(Controls.DoYouWantToExitApplication, izpis);
            Assert.Contains("ZAPRTO", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
            // No open session is left for user 2, so closing ended the session signed in below.
            Assert.Equal("0", Zaslon.Sql("SELECT count(*) FROM dbo.UporabSeja WHERE UporabID = 2 AND Odjava IS NULL"));
        }

        static void BrezPredpogoja()
        {
            // Skips ZaganjalnikMain: it sets up remoting, signs in directly, then deletes value
            // "0" under Enviroment, after which frmMain is expected to show frmPrerequisite and
            // close.
            cm.InitializeRemote();
            LoPolis.LoPolisMain.Enums.MsgAction? id;
            string msg;
            cm.Prijava("ucitelj", "Ucitelj 123", true, out id, out msg);
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"LoPolis\Enviroment", true))
                k.DeleteValue("0");
            Zaslon.Odgovarjaj(Zaslon.Okno<LoPolis.LoPolisMain.Uc.Prerequisite.frmPrerequisite>(f => f.Close()));
            // Run returns only when frmMain closes, so ZAPRTO shows that the window closed without
            // the exit question.
            Application.Run(cm.frmMain = new frmMain());
            Console.WriteLine("ZAPRTO");
        }

        [Fact]
        public void BirthdayGreetingThenTheUsersModuleStartsByItself()
        {
            string izpis = Zaslon.Pozeni("OknoTests.RojstniDan");

            Assert.Contains("CESTITKA Luka, " + Controls.AllTheBest + "!", izpis);
            // The module starts by itself with user id 4 as its first argument.
            Assert.Matches("MODUL Sporocila.exe 4 [0-9]+ [0-9]+", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void RojstniDan()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.RojstniDan.frmRojstniDan>(f =>
                {
                    Zaslon.Izpisi("CESTITKA", Zaslon.Polje<Label>(f, "lBesedilo").Text);
                    f.Close();
                }),
                (okno, besedilo) => okno is frmMain && Zaslon.Polje<List<Process>>(okno, "ZagnaniModuli").Count > 0 && Zaslon.Okno<frmMain>(f =>
                {
                    List<Process> moduli = Zaslon.Polje<List<Process>>(f, "ZagnaniModuli");
                    Zaslon.Izpisi("MODUL", Path.GetFileName(moduli[0].StartInfo.FileName) + " " + moduli[0].StartInfo.Arguments);
                    Ustavi(moduli[0]);
                    Pocakaj(1000);
                    f.Close();
                })(okno, besedilo),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("slavljenec", "Rojstni123", "4", "x");
        }

        [Fact]
        public void SettingsAreStoredAndReadBackAtTheNextStart()
        {
            string izpis = Zaslon.Pozeni("OknoTests.Nastavitve");
            Assert.Contains("SOLSKO LETO True", izpis);
            Assert.Contains("PLOSCICE True", izpis);
            Assert.Contains("SPOROCILO " + Controls.PathToTheBootFile + " " + Controls.Bank + ": " + Controls.PathToTheFileIsSaved + ".", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
            // The settings are stored server-side per user: tiles on, minimise and hide off.
            Assert.Equal("true|false|false", Zaslon.Sql("SELECT MainWindowModulesAsTiles || '|' || MainWindowAllowMinimized || '|' || MainWindowHideWhenMinimized FROM dbo.UserSettings WHERE UserID = 8"));

            izpis = Zaslon.Pozeni("OknoTests.NastavitvePrebrane");
            // Removes both stored paths before asserting, so a failure still leaves the registry
            // clean for later runs.
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"LoPolis\Splosno", true))
            {
                k.DeleteValue("Pot_VascoPoloznice", false);
                k.DeleteValue("Pot_VodenjeBlaga", false);
            }
            Assert.Contains("PREBRANO ploscice True zemljevid False minimiraj False skrij False banka /opt/banka/SOLAW.exe skladisce /opt/vob/VOB.exe", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
        }

        static void Nastavitve()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Okno<frmMain>(f => Zaslon.Polje<ToolStripItem>(f, "tsbNastavitve").PerformClick()),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                {
                    TreeView drevo = Zaslon.Polje<TreeView>(f, "tvMain");
                    Zaslon.Izpisi("SOLSKO LETO", drevo.Nodes.Find("tvnSolskoLeto", false).Length > 0);
                    Control okno = Zaslon.Polje<Control>(f, "ucOsnovnoOkno");
                    Zaslon.Polje<RadioButton>(okno, "rbOsnovnoOknoNacinPrikaza_Ploscice").Checked = true;
                    Zaslon.Polje<RadioButton>(okno, "rbOsnovnoOknoSkrivanje_NE").Checked = true;
                    Zaslon.Polje<RadioButton>(okno, "rbOsnovnoOknoTaskBar_DA").Checked = true;
                    // ModulesAsTiles already follows the radio button before the settings are
                    // closed.
                    Zaslon.Izpisi("PLOSCICE", cm.frmMain.ModulesAsTiles);
                    drevo.SelectedNode = Zaslon.Polje<TreeNode>(f, "tvnBanka");
                    Zaslon.Polje<TextBox>(Zaslon.Polje<Control>(f, "ucModulPot"), "tbPot").Text = "/opt/banka/SOLAW.exe";
                    // Saving a path shows a confirmation, which the OK handler after this one
                    // answers.
                    Zaslon.Polje<Button>(Zaslon.Polje<Control>(f, "ucModulPot"), "bShrani").PerformClick();
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                {
                    Zaslon.Polje<TreeView>(f, "tvMain").SelectedNode = Zaslon.Polje<TreeNode>(f, "tvnSkladisce");
                    Zaslon.Polje<TextBox>(Zaslon.Polje<Control>(f, "ucModulPot"), "tbPot").Text = "/opt/vob/VOB.exe";
                    Zaslon.Polje<Button>(Zaslon.Polje<Control>(f, "ucModulPot"), "bShrani").PerformClick();
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f => Zaslon.Polje<Button>(f, "bClose").PerformClick()),
                Zapri()));
            Zaslon.ZaganjalnikMain("nastavitve", "Nastavi123", "8", "x");
        }

        static void NastavitvePrebrane()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Okno<frmMain>(f => Zaslon.Izpisi("PREBRANO", "ploscice " + Zaslon.Polje<Control>(f, "ucModuliPloscice").Visible + " zemljevid " + Zaslon.Polje<Control>(f, "ucMesto").Visible +
                    " minimiraj " + f.allowWindowMinimized + " skrij " + f.hideWhenMinimized + " banka " + SettingsManager.BankaPot + " skladisce " + SettingsManager.SkladiscePot)),
                Zapri()));
            Zaslon.ZaganjalnikMain("nastavitve", "Nastavi123", "8", "x");
        }

        // L14 -----------------------------------------------------------------------------------------

        [Fact]
        public void SchoolYearSelectorAndPageKeepTheChoiceCreateAndRefreshAYearAndSaveTheSetting()
        {
            // Current school year number from the server; the expected names are built from it.
            int leto = int.Parse(Zaslon.Sql("SELECT dbo.SchoolYearOf(current_date)"));
            string izpis = Zaslon.Pozeni("OknoTests.SolskoLeto");

            // Names use year/next-year modulo 100 with no leading zero; the selector offers the
            // previous and current years, with the current one selected.
            Assert.Contains("IZBIRNIK True " + (leto - 1) + "/" + (leto % 100) + ";" + leto + "/" + ((leto + 1) % 100) + "; " + leto, izpis);
            Assert.Contains("NAVZDOL " + (leto - 1), izpis);
            Assert.Contains("STRAN " + (leto - 1) + "/" + (leto % 100), izpis);
            Assert.Contains("IZBRANO " + leto + " " + Controls.SchoolYear + ": " + leto + "/" + ((leto + 1) % 100), izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": Šolsko leto " + (leto + 1) + "/" + ((leto + 2) % 100) + " je ustvarjeno.", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": Podatki šolskega leta " + (leto + 1) + "/" + ((leto + 2) % 100) + " so osveženi.", izpis);
            Assert.True(izpis.Trim().EndsWith("KONEC"), izpis);
            // 15 is the day count saved below, and 1 means next year's row for institution 2 has
            // been refreshed.
            Assert.Equal("15|1", Zaslon.Sql("SELECT MaxSchoolYearInEffectFrom || '|' || (SELECT count(*) FROM dbo.UstanovaSolskoLeto WHERE UstanovaID = 2 AND SolskoLeto = :'p0' AND Osvezeno IS NOT NULL) FROM dbo.Ustanova WHERE UstanovaID = 2", leto + 1));
        }

        static void SolskoLeto()
        {
            Zaslon.Odgovarjaj(Koraki(
                Zaslon.Okno<frmMain>(f =>
                {
                    LoPolis.LoPolisMain.Uc.Mesto.ToolStripSchoolYear izbirnik = Zaslon.Polje<LoPolis.LoPolisMain.Uc.Mesto.ToolStripSchoolYear>(f, "tscSchoolYear");
                    string leta = "";
                    foreach (System.Data.DataRow r in izbirnik.DataSource.Rows)
                        leta += r["Name"] + ";";
                    Zaslon.Izpisi("IZBIRNIK", Zaslon.Polje<ToolStripItem>(izbirnik.Control, "tsbDown").Available + " " + leta + " " + izbirnik.SelectedValue);
                    // Moves the selection one year back, which is stored under Ye in the registry.
                    Zaslon.Polje<ToolStripItem>(izbirnik.Control, "tsbDown").PerformClick();
                    Zaslon.Izpisi("NAVZDOL", Ye());
                    Zaslon.Polje<ToolStripItem>(f, "tsbNastavitve").PerformClick();
                }),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                {
                    Zaslon.Polje<TreeView>(f, "tvMain").SelectedNode = Zaslon.Polje<TreeNode>(f, "tvnSolskoLeto");
                    Control stran = Zaslon.Polje<Control>(f, "ucSolskoLeto");
                    ComboBox leto = Zaslon.Polje<ComboBox>(stran, "cbSolskoLeto");
                    Zaslon.Izpisi("STRAN", leto.Text);
                    // Choosing the current year on the page updates Ye and the main window's
                    // school-year label.
                    leto.SelectedValue = (short)(cm.CurrentSchoolYear);
                    Zaslon.Izpisi("IZBRANO", Ye() + " " + Zaslon.Polje<ToolStripItem>(cm.frmMain, "tslSolskoLeto").Text);
                    Zaslon.Polje<NumericUpDown>(stran, "nudNumberOfDays").Value = 15;
                    // Saves the day count first, then creates the next year, which produces the
                    // two OKs that follow.
                    Zaslon.Polje<Button>(stran, "bSaveNewSchoolYearSetting").PerformClick();
                    Zaslon.Polje<Button>(stran, "bNewSchoolYear").PerformClick();
                }),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f =>
                    Zaslon.Polje<Button>(Zaslon.Polje<Control>(f, "ucSolskoLeto"), "bNewSchoolYearRefresh").PerformClick()),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Nastavitve.frmNastavitve>(f => f.Close()),
                Zapri()));
            Zaslon.ZaganjalnikMain("nastavitve", "Nastavi123", "8", "x");
        }
    }
}
