/*
 * Drives the launcher end to end through its module features: updating its own files, downloading
 * and starting modules, package pop-ups, module prerequisites, stored module paths, adverts and
 * help files. Each [Fact] runs one static scenario with Zaslon.Pozeni and then checks the marker
 * lines the scenario printed, database rows and file hashes. A scenario first registers window
 * handlers with Zaslon.Odgovarjaj and then signs in with Zaslon.ZaganjalnikMain. Its frmMain
 * handler reaches private controls through Zaslon.Polje, fires their protected events with Klikni,
 * and uses KoKoncajo to wait on the launcher's ZagnaniModuli list before it closes the main
 * window. Trenutna compares a local file's MD5 with the server's, which proves that a copy
 * deliberately made stale before the run was replaced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Strings;
using LoPolis.LoPolisMain.Uc.Reklama;
using LoPolis.LoPolisMain.Uc.ZdravstveniDom;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// L2, L7, L8, L9, L10: posodobitev zaganjalnika, zagon modulov (nadomestek stubs/Modul, strezen pod
    /// imeni modulov), paketi, reklama in navodila; vsak scenarij v svojem procesu.
    /// </summary>
    public class ModulTests
    {
        /// <summary>
        /// Folder of the assembly that holds Zaslon; the launcher's program files, tmp,
        /// Predstavitve and Navodila are all resolved against it.
        /// </summary>
        static readonly string Mapa = Path.GetDirectoryName(typeof(Zaslon).Assembly.Location);

        [Fact]
        public void ChangedLauncherFileGoesToTmpAndTheUpdaterStartsTheLauncherAgain()
        {
            // Zaganjalnikova datoteka (_OS), ki se tu razlikuje: za ta test je to nadomestek modula (Urnik.exe)
            string tmp = Path.Combine(Mapa, "tmp");
            // Writing "stara" gives the local file an MD5 that differs from the server's, so the
            // launcher must fetch it; Trenutna checks the new copy afterwards.
            File.WriteAllText(Path.Combine(Mapa, "Urnik.exe"), "stara");
            // Ends any open session of user 2, both here and in the finally block, so that this
            // test starts and leaves with no open session for that user.
            string odjava = "UPDATE dbo.UporabSeja SET Odjava = localtimestamp WHERE UporabID = 2 AND Odjava IS NULL";
            // Links file 12 to module _OS only for this test, so the launcher treats it as one of
            // its own files; the finally block removes the row again.
            Zaslon.Sql(odjava + "; INSERT INTO dbo._LoPolisModulDatoteka (ModulID, DatotekaID, Tip) VALUES ('_OS', 12, 0)");
            try
            {
                // The relaunched launcher runs outside the scenario, so it is driven at the same
                // time on a pool thread that waits up to 60 s for its window.
                System.Threading.Tasks.Task<string> znova = System.Threading.Tasks.Task.Run(() => PrijavaVZnovaZagnanem());
                string izpis = Zaslon.Pozeni("ModulTests.Posodobitev");

                // prenos v tmp, nato zaganjalnik zazene LoPolis.OsnUpdate.exe (nadomestek) in se konca (Kill)
                Assert.DoesNotContain("OKNO frmMain", izpis);
                // No KONEC is expected, because the scenario's launcher is ended before the
                // scenario can finish.
                Assert.DoesNotContain("KONEC", izpis);
                // nadomestek ga znova zazene: ScanTemp prenese tmp v mapo programa, prijava, glavno okno
                Assert.Equal("PRIJAVNO OKNO, GLAVNO OKNO", znova.Result);
                Assert.True(Trenutna("Urnik.exe", ""));
                // Every file downloaded to tmp must have been moved out by the relaunched
                // launcher, leaving the folder empty.
                Assert.Empty(Directory.GetFiles(tmp));
            }
            finally
            {
                // Runs even if an assertion fails, so the _OS link and the tmp folder never leak
                // into the other tests.
                Zaslon.Sql(odjava + "; DELETE FROM dbo._LoPolisModulDatoteka WHERE ModulID = '_OS' AND DatotekaID = 12");
                if (Directory.Exists(tmp))
                    Directory.Delete(tmp, true);
            }
        }

        /// <summary>
        /// Registers no window handlers, since the test expects this run to end before any main
        /// window appears.
        /// </summary>
        static void Posodobitev()
        {
            Zaslon.Odgovarjaj();
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        /// <summary>
        /// Zaganjalnik, ki ga zazene nadomestek posodobitve (brez argumentov: prijavno okno), je zunaj
        /// scenarija: uporabnik se prijavi s tipkovnico (xdotool), nato glavno okno; na koncu ga ustavi.
        /// </summary>
        static string PrijavaVZnovaZagnanem()
        {
            // The finally block kills every process whose full command line matches the launcher
            // executable ([.] is a literal dot), so the relaunched launcher never outlives the
            // test, even when sign-in fails.
            try
            {
                // An empty result means no window with that title appeared within 60 s, and the
                // relaunch check fails.
                string prijava = Okno("");
                if (prijava == "")
                    return "";
                // windowactivate --sync waits until the window is active before typing, so the
                // user name goes into its first field; Tab then moves to the password.
                OknoTests.Ukaz("xdotool", "windowactivate --sync " + prijava + " type ucitelj");
                OknoTests.Ukaz("xdotool", "key Tab type \"Ucitelj 123\"");
                OknoTests.Ukaz("xdotool", "key Return");
                // The main window is recognised as a window with the same title but a different id
                // from the sign-in window.
                return "PRIJAVNO OKNO" + (Okno(prijava) != "" ? ", GLAVNO OKNO" : "");
            }
            finally
            {
                OknoTests.Ukaz("pkill", "-f LoPolis_1[.]exe");
            }
        }

        /// <summary>Vidno okno z naslovom LoPolis, drugo od danega (najvec 60 s); "", ce ga ni.</summary>
        static string Okno(string razen)
        {
            // 240 tries at 250 ms apart give the 60 s limit; the sleep sits in the loop's
            // increment, so it runs only after a failed try.
            for (int i = 0; i < 240; i++, System.Threading.Thread.Sleep(250))
            {
                // The anchored pattern matches the title exactly, and Ukaz trims the trailing
                // newline from the printed window id.
                string okno = OknoTests.Ukaz("xdotool", "search --onlyvisible --name ^LoPolis$");
                // Excluding razen lets the caller wait for the window that replaces a known one.
                if (okno != "" && okno != razen)
                    return okno;
            }
            return "";
        }

        [Fact]
        public void ChangedModuleIsDownloadedStartedWithTheSessionNumbersAndForgottenWhenItExits()
        {
            // A stale local copy forces a download, which Trenutna later confirms.
            File.WriteAllText(Path.Combine(Mapa, "Sporocila.exe"), "stara");
            // Counts the existing 'C' rows for the module; after the run exactly one more is
            // expected.
            string zaprtih = Zaslon.Sql("SELECT count(*) FROM dbo.LogModul WHERE ModulID = 'Sporocila' AND Akcija = 'C'");

            string izpis = Zaslon.Pozeni("ModulTests.Sporocila");

            Assert.Contains("PRIJAVLJEN 2 Janez Horvat | Osnovna šola Primer", izpis);
            // upravitelj oken (openbox) na zaslonu testov: okno se med tekom modula res pomanjsa
            Assert.Contains("TECE 1 Minimized vidno False", izpis);
            // Zero launched modules, a normal and visible window, and a visible toolbar, button
            // and status strip, in the format of OknoTests.Stanje.
            Assert.Contains("KONCAN 0 Normal vidno True orodjarna True True True", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
            Assert.True(Trenutna("Sporocila.exe", ""));
            // The earlier count plus one proves the module's exit was logged exactly once.
            Assert.Equal(int.Parse(zaprtih) + 1, int.Parse(Zaslon.Sql("SELECT count(*) FROM dbo.LogModul WHERE ModulID = 'Sporocila' AND Akcija = 'C'")));
        }

        static void Sporocila()
        {
            // Set in this scenario's process before the launcher starts any module.
            Environment.SetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO", "2");
            // Handlers in the order the dialogs are expected: Cancel for the first message box
            // after sign-in, the main-window script, then OK for the exit confirmation.
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    // Clicking the toolbar button starts the module; the 1 s wait pumps messages
                    // so the window can change its state while the module runs.
                    Zaslon.Polje<ToolStripItem>(f, "tsbSporocila").PerformClick();
                    OknoTests.Pocakaj(1000);
                    // Printed while the module still runs: one process in the list and the window
                    // minimised and hidden.
                    Console.WriteLine("TECE " + Zagnani(f).Count + " " + f.WindowState + " vidno " + f.Visible);
                    // KoKoncajo prints the restored state only after the module has left the list
                    // and the window is visible again.
                    KoKoncajo(f, () => Console.WriteLine("KONCAN " + Zagnani(f).Count + " " + OknoTests.Stanje(f)));
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        [Fact]
        public void PackagePopUpListsItsModulesClosesWithXAndStartsTheChosenOne()
        {
            string izpis = Zaslon.Pozeni("ModulTests.Paket");

            Assert.Contains("PAKET SOD: Dnevnik, Šolska evidenca", izpis);
            // After lX is clicked the pop-up is no longer visible.
            Assert.Contains("X False", izpis);
            Assert.Contains("PAKET RES: Abonenti, Dobavnice, Kuhinja, Vodenje blaga", izpis);
            Assert.Contains("PAKET TMP: Tedenske priprave, Urnik", izpis);
            Assert.Contains("PRIJAVLJEN 2 Janez Horvat", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
            // Urnik is the row started below, so its file must now match the server's.
            Assert.True(Trenutna("Urnik.exe", ""));
        }

        static void Paket()
        {
            Environment.SetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO", "1");
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    // ucMesto is the map and ucModulDodatnaIzbira the package pop-up; both are
                    // private fields reached by name.
                    Control mesto = Zaslon.Polje<Control>(f, "ucMesto"), izbira = Zaslon.Polje<Control>(f, "ucModulDodatnaIzbira");
                    Klikni(mesto, "lSola");
                    Console.WriteLine("PAKET SOD: " + string.Join(", ", Vrstice(izbira).ConvertAll(v => Zaslon.Polje<Label>(v, "lIme").Text)));
                    Klikni(izbira, "lX");
                    Console.WriteLine("X " + izbira.Visible);
                    // ploscica paketa (zgradba na zemljevidu nima slike)
                    foreach (Control p in Zaslon.Polje<Control>(f, "ucModuliPloscice").Controls)
                        if ((string)p.Tag == "RES")
                            Klikni(p);
                    Console.WriteLine("PAKET RES: " + string.Join(", ", Vrstice(izbira).ConvertAll(v => Zaslon.Polje<Label>(v, "lIme").Text)));
                    Klikni(mesto, "lTempelj");
                    List<Control> vrstice = Vrstice(izbira);
                    Console.WriteLine("PAKET TMP: " + string.Join(", ", vrstice.ConvertAll(v => Zaslon.Polje<Label>(v, "lIme").Text)));
                    // vrstice[1] is the second row, Urnik in the printed order, so the Urnik.exe
                    // check in the test refers to this start.
                    Klikni(vrstice[1], "lIme");
                    // With no action, KoKoncajo only closes the main window once the started
                    // module is gone.
                    KoKoncajo(f, null);
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        [Fact]
        public void PostModuleGetsTheExtraArgument()
        {
            string izpis = Zaslon.Pozeni("ModulTests.Posta");

            Assert.Contains("PRIJAVLJEN 1 Marija Kovač", izpis);
            // The pattern needs user id 1, two signed integers, then a trailing 0 as the extra
            // argument; \r? allows either line ending.
            Assert.Matches(@"ARGUMENTI 1 -?\d+ -?\d+ 0\r?\n", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
        }

        static void Posta()
        {
            Environment.SetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO", "1");
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lPosta");
                    // Index 0 assumes the click has already added the process to the launcher's
                    // list.
                    Console.WriteLine("ARGUMENTI " + Zagnani(f)[0].StartInfo.Arguments);
                    KoKoncajo(f, null);
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("admin", "Admin123", "1", "x");
        }

        [Fact]
        public void MissingPrerequisiteIsListedAndTheModuleIsNotStarted()
        {
            string izpis = Zaslon.Pozeni("ModulTests.Predpogoj");

            Assert.Contains("OKNO frmPrerequisite", izpis);
            Assert.Contains("MANJKA Microsoft .NET Framework 4.8 | Namestite .NET Framework 4.8.", izpis);
            // The module must not be started while its prerequisite is missing.
            Assert.Contains("ZAGNANIH 0", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
        }

        static void Predpogoj()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lRestavracija");
                    // The third row of the package has the missing prerequisite, so
                    // frmPrerequisite opens instead of a process.
                    Klikni(Vrstice(Zaslon.Polje<Control>(f, "ucModulDodatnaIzbira"))[2], "lIme");
                    Console.WriteLine("ZAGNANIH " + Zagnani(f).Count);
                    f.Close();
                }),
                Zaslon.Okno<LoPolis.LoPolisMain.Uc.Prerequisite.frmPrerequisite>(p =>
                {
                    // Prints each missing item as its name and description columns joined by " |
                    // ".
                    foreach (DataGridViewRow r in Zaslon.Polje<DataGridView>(p, "dgv").Rows)
                        Console.WriteLine("MANJKA " + r.Cells["dgvcNaziv"].FormattedValue + " | " + r.Cells["dgvcOpis"].FormattedValue);
                    p.Close();
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("admin", "Admin123", "1", "x");
        }

        [Fact]
        public void StockModuleStartsFromTheStoredPathAndAsksForOneWhenThereIsNone()
        {
            string izpis = Zaslon.Pozeni("ModulTests.VodenjeBlaga");

            Assert.Contains("PRIJAVLJEN 1 Marija Kovač", izpis);
            // This warning comes from the second click, made after the stored path was removed.
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.SelectFileToStartModuleRestaurantNotOk, izpis);
            Assert.Contains("ZAGNANIH 0", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
        }

        /// <summary>Pot je ze izbrana (nastavitve, ucModulPot): program modula iz stubs/Modul; nato je ni vec.</summary>
        static void VodenjeBlaga()
        {
            // Stores the absolute path of a module program built five folders above the test
            // output, under the value the launcher reads for this module.
            using (var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"LoPolis\Splosno"))
                k.SetValue("Pot_VodenjeBlaga", Path.GetFullPath(Path.Combine(Mapa, "../../../../../stubs/Modul/bin/Debug/net48/LoPolis.Modul.exe")));
            Environment.SetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO", "1");
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lRestavracija");
                    // The fourth row of the restaurant package is the stock module, which starts
                    // from the stored path.
                    Klikni(Vrstice(Zaslon.Polje<Control>(f, "ucModulDodatnaIzbira"))[3], "lIme");
                    // Once the first run has ended, this removes the stored path and clicks again,
                    // so the launcher must ask for a file instead of starting anything.
                    KoKoncajo(f, () =>
                    {
                        using (var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"LoPolis\Splosno"))
                            k.DeleteValue("Pot_VodenjeBlaga", false);
                        Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lRestavracija");
                        Klikni(Vrstice(Zaslon.Polje<Control>(f, "ucModulDodatnaIzbira"))[3], "lIme");
                        Console.WriteLine("ZAGNANIH " + Zagnani(f).Count);
                        f.Close();
                    });
                }),
                (f, b) => f.Text == Controls.SelectFileToStartModuleRestaurant && Zapri(f),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("admin", "Admin123", "1", "x");
        }

        [Fact]
        public void ModuleTheSchoolOrTheUserLacksShowsItsAdvertWithThePresentation()
        {
            string izpis = Zaslon.Pozeni("ModulTests.Reklama");

            // Kavarna, which the school lacks, shows the contact text, a description and a visible
            // presentation button.
            Assert.Contains("REKLAMA Kavarna | " + Controls.YourSchoolDoesNotHaveAccessToTheModule + ". " + Controls.LoPolisContact + ". | V Kavarni se uporabniki pogovarjajo o izkušnjah s programom. | True", izpis);
            // Uprava, which only the user lacks, shows an empty description and a hidden button.
            Assert.Contains("REKLAMA Uprava | " + Controls.YouDoNotHaveAccessToTheModule + ". |  | False", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
            // The presentation file was still downloaded into Predstavitve, even though opening it
            // failed.
            Assert.True(Trenutna("Predstavitev_KAV.html", "Predstavitve"));
        }

        static void Reklama()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lKavarna")),
                Zaslon.Okno<frmReklama>(r =>
                {
                    IzpisiReklamo(r);
                    // Downloads and tries to open the presentation; the OK handler that follows
                    // answers the resulting warning.
                    Zaslon.Polje<Button>(r, "bPredstavitev").PerformClick();
                    r.Close();
                }),
                // Mono brez namizja datoteke ne odpre (Process.Start vrze): opozorilo zaganjalnika
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<frmMain>(f => Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lUprava")),
                Zaslon.Okno<frmReklama>(r =>
                {
                    IzpisiReklamo(r);
                    r.Close();
                }),
                Zaslon.Okno<frmMain>(f => f.Close()),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        static void IzpisiReklamo(frmReklama r)
        {
            // Prints title, warning, trimmed description and the button's visibility, separated by
            // " | ", in the form the test matches.
            Console.WriteLine("REKLAMA " + Zaslon.Polje<Label>(r, "lModulNaziv").Text + " | " + Zaslon.Polje<Label>(r, "lOpozorilo").Text + " | "
                + Zaslon.Polje<RichTextBox>(r, "rtb").Text.Trim() + " | " + Zaslon.Polje<Button>(r, "bPredstavitev").Visible);
        }

        [Fact]
        public void InstructionsListTheSchoolTypesHelpFilesAndInstallTheChosenOne()
        {
            string izpis = Zaslon.Pozeni("ModulTests.Navodila");

            // Removing \r lets the trailing \n check work with either line ending.
            Assert.Contains("NAVODILA Dnevnik: Navodila_DNV.html, Sporočila: Navodila_SPO.html\n", izpis.Replace("\r", ""));
            Assert.EndsWith("KONEC", izpis.Trim());
            Assert.True(Trenutna("Navodila_DNV.html", "Navodila"));
        }

        static void Navodila()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => Klikni(Zaslon.Polje<Control>(f, "ucMesto"), "lZdravstveniDom")),
                Zaslon.Okno<frmNavodila>(n =>
                {
                    // The grid sits inside the ucNavodila user control, so two private fields are
                    // followed.
                    DataGridView dgv = Zaslon.Polje<DataGridView>(Zaslon.Polje<Control>(n, "ucNavodila"), "dgv");
                    List<string> vrstice = new List<string>();
                    foreach (DataGridViewRow r in dgv.Rows)
                        vrstice.Add(r.Cells[1].Value + ": " + r.Cells[2].Value);
                    Console.WriteLine("NAVODILA " + string.Join(", ", vrstice));
                    // OnCellContentClick is protected, so it is called by reflection; column 3 of
                    // row 0 starts the download of the first row's file, which Trenutna checks.
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dgv, new object[] { new DataGridViewCellEventArgs(3, 0) });
                    n.Close();
                }),
                // Mono brez namizja datoteke ne odpre (Process.Start vrze): opozorilo zaganjalnika
                Zaslon.Sporocilo("OK"),
                Zaslon.Okno<frmMain>(f => f.Close()),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        // pomocniki

        /// <summary>Datoteka v mapi programa ima MD5, ki ga streznik objavi zanjo.</summary>
        static bool Trenutna(string datoteka, string pot)
        {
            // The hash is formatted as lowercase hex without dashes, the same form PostgreSQL
            // encode(..., 'hex') returns.
            string md5;
            using (var md = System.Security.Cryptography.MD5.Create())
            using (var s = File.OpenRead(Path.Combine(Mapa, pot, datoteka)))
                md5 = BitConverter.ToString(md.ComputeHash(s)).Replace("-", "").ToLowerInvariant();
            // The file name is passed as parameter p0, and pot selects a subfolder of Mapa (empty
            // for the program folder itself).
            return md5 == Zaslon.Sql("SELECT encode(MD5, 'hex') FROM dbo._LoPolisDatoteka WHERE Datoteka = :'p0'", datoteka);
        }

        static List<Process> Zagnani(frmMain f)
        {
            // The launcher's private list of module processes it started; the tests read its Count
            // and StartInfo.
            return Zaslon.Polje<List<Process>>(f, "ZagnaniModuli");
        }

        /// <summary>Ko se zagnani moduli koncajo in je glavno okno spet vidno (najvec 20 s), izvede
        /// akcijo in zapre glavno okno.</summary>
        static void KoKoncajo(frmMain f, Action akcija)
        {
            // Counts timer ticks; 80 ticks at 250 ms give the 20 s limit.
            int krogov = 0;
            // A WinForms timer raises Tick on the UI thread, so the action may touch the form
            // directly.
            Timer t = new Timer { Interval = 250 };
            t.Tick += delegate
            {
                // Keeps waiting while any module is listed or the window is hidden, until the 80th
                // tick ends the wait anyway.
                if ((Zagnani(f).Count > 0 || !f.Visible) && ++krogov < 80)
                    return;
                t.Stop();
                if (akcija != null)
                    akcija();
                // The action may already have closed the form, so Close is called only on a live,
                // visible window.
                if (!f.IsDisposed && f.Visible)
                    f.Close();
            };
            t.Start();
        }

        static List<Control> Vrstice(Control izbira)
        {
            List<Control> vrstice = new List<Control>();
            // Only controls of that row type are kept; other controls in the flow panel are
            // skipped, and the order follows Controls.
            foreach (Control c in Zaslon.Polje<Control>(izbira, "flp").Controls)
                if (c.GetType().Name == "ucModulDodatnaIzbira_modul")
                    vrstice.Add(c);
            return vrstice;
        }

        /// <summary>Kot uporabnik: miska gre na kontrolo (zgradba na zemljevidu dobi sliko), nato klik.</summary>
        static void Klikni(Control c, string ime)
        {
            Klikni(Zaslon.Polje<Control>(c, ime));
        }

        static void Klikni(Control c)
        {
            // Both methods are protected, so they are invoked by reflection, mouse-enter first and
            // then click, with EventArgs.Empty.
            foreach (string dogodek in new[] { "OnMouseEnter", "OnClick" })
                typeof(Control).GetMethod(dogodek, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        static bool Zapri(Form f)
        {
            // BeginInvoke queues Close, so the dialog closes after the current handler returns and
            // not while it is still being examined.
            f.BeginInvoke(new Action(f.Close));
            return true;
        }
    }
}
