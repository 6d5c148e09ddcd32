/*
 * Runs sign-in, main-window, exit and error-reporting scenarios by name through Zaslon.Pozeni,
 * then checks the text that call returns and database rows read with Zaslon.Sql. Each fact is
 * paired with a private static scenario method. That method passes answers to Zaslon.Odgovarjaj in
 * the order the dialogs and windows are expected to appear, then starts the program with
 * ZaganjalnikMain. Scenario methods print marker lines with Console.WriteLine, and the facts
 * search the output for those lines. The answer sequence must match the prompts the program
 * actually raises, or later markers never appear.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Enums;
using LoPolis.LoPolisMain.Strings;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// L1 (s streznikom), L3, L4, L6, L18, L19: zagon, prijava, glavno okno, izhod in dnevnik napak,
    /// vsak scenarij v svojem procesu proti nadomestnemu strezniku.
    /// </summary>
    public class PrijavaTests
    {
        /// <summary>
        /// The scenario submits an empty form, then a wrong password, then valid credentials, so
        /// both warnings must come before the main window is inspected.
        /// </summary>
        [Fact]
        public void SignInDialogRefusesThenSignsInShowsTheMainWindowAndExits()
        {
            string izpis = Zaslon.Pozeni("PrijavaTests.PrijavaInIzhod");

            // One message covers both missing fields, each prefixed by a dash and separated by
            // CRLF.
            Assert.Contains("SPOROCILO " + Errors.Warning + ": - " + Errors.EnterTheUserName + ".\r\n- " + Errors.EnterThePassword + ".", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": Napačno uporabniško ime ali geslo.", izpis);
            Assert.Contains("OKNO frmMain: LoPolis", izpis);
            Assert.Contains("STATUS Janez Horvat - OŠ Primer", izpis);
            Assert.Contains("ZEMLJEVID True PLOSCICE False", izpis);
            Assert.Contains("ADMINISTRACIJA False SPOROCILA True", izpis);
            Assert.Contains("LEBDENJE Tempelj | Tedenske priprave, urnik in prostori", izpis);
            Assert.Contains("URA tece", izpis);
            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Controls.DoYouWantToExitApplication + " " + Controls.LoPolisom + "?", izpis);
            Assert.Contains("REGISTER SPREMENJEN True", izpis);
            // Every fact requires the trimmed output to end with KONEC, so a scenario that stops
            // early fails here even when earlier markers matched.
            Assert.EndsWith("KONEC", izpis.Trim());
            // After exit, no session row for user 2 may remain without a sign-out time.
            Assert.Equal("0", Zaslon.Sql("SELECT count(*) FROM dbo.UporabSeja WHERE UporabID = 2 AND Odjava IS NULL"));
        }

        static void PrijavaInIzhod()
        {
            // Holds register value "7" read while the main window is open; it is compared with a
            // fresh read after ZaganjalnikMain returns, to show that exiting changed it.
            string z1 = null;
            // The answers are, in order: OK to the empty-form warning, OK to the wrong-password
            // warning, Cancel to the message after a valid sign-in, inspection of frmMain, and OK
            // to the exit confirmation.
            Zaslon.Odgovarjaj(
                Zaslon.Prijava("", ""),
                Zaslon.Sporocilo("OK"),
                Zaslon.Prijava("ucitelj", "napacno"),
                Zaslon.Sporocilo("OK"),
                Zaslon.Prijava("ucitelj", "Ucitelj 123"),
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f =>
                {
                    Console.WriteLine("STATUS " + Zaslon.Polje<StatusStrip>(f, "ss").Items.Find("tsslUporabnik", true)[0].Text);
                    Console.WriteLine("ZEMLJEVID " + Zaslon.Polje<Control>(f, "ucMesto").Visible + " PLOSCICE " + Zaslon.Polje<Control>(f, "ucModuliPloscice").Visible);
                    Console.WriteLine("ADMINISTRACIJA " + Zaslon.Polje<ToolStripItem>(f, "tsbAdministracija").Visible + " SPOROCILA " + Zaslon.Polje<ToolStripItem>(f, "tsbSporocila").Visible);
                    Control mesto = Zaslon.Polje<Control>(f, "ucMesto");
                    Label tempelj = Zaslon.Polje<Label>(mesto, "lTempelj");
                    // OnMouseEnter is protected, so it is invoked by reflection to simulate
                    // hovering over the label, which should fill lNaslov and lOpis.
                    typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tempelj, new object[] { EventArgs.Empty });
                    Console.WriteLine("LEBDENJE " + Zaslon.Polje<Label>(mesto, "lNaslov").Text + " | " + Zaslon.Polje<Label>(mesto, "lOpis").Text);
                    Type ura = typeof(frmMain).Assembly.GetType("LoPolis.LoPolisMain.Ura");
                    // Reads the non-public static DateTime and Timer fields of Ura by reflection.
                    // The clock counts as running only if the timer is enabled and the stored time
                    // is within 5 minutes of now; otherwise the stored time is printed.
                    DateTime cas = (DateTime)ura.GetField("DateTime", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Timer casovnik = (Timer)ura.GetField("Timer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Console.WriteLine("URA " + (casovnik.Enabled && Math.Abs((cas - DateTime.Now).TotalMinutes) < 5 ? "tece" : "stoji " + cas));
                    z1 = Zaslon.Register("7");
                    // Closing the form raises the exit confirmation answered by the final OK.
                    f.Close();
                }),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain();
            Console.WriteLine("REGISTER SPREMENJEN " + (z1 != null && z1 != Zaslon.Register("7")));
        }
            [Fact]
        public void SignedInElsewhereAsksAndSignsInAgain()
        {
            string izpis = Zaslon.Pozeni("PrijavaTests.PrepisiZeton");

            // eno vprasanje: sporocilo streznika, brez dodanega besedila
            string vprasanje = Array.Find(izpis.Split('\n'), v => v.StartsWith("SPOROCILO " + Errors.Warning + ": Uporabnik admin je že prijavljen"));
            // Exactly this ending is required, so any text appended after the server's question
            // fails the test.
            Assert.EndsWith("Ali želite prekiniti to prijavo in se prijaviti znova?", vprasanje.TrimEnd());
            Assert.Contains("OKNO frmMain: LoPolis", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
        }

        static void PrepisiZeton()
        {
            cm.InitializeRemote();
            MsgAction? id;
            string msg;
            cm.Prijava("admin", "Admin123", false, out id, out msg);
            // The Yes answer accepts ending the existing admin sign-in and signing in again, after
            // which frmMain must open.
            Zaslon.Odgovarjaj(
                Zaslon.Prijava("admin", "Admin123"),
                Zaslon.Sporocilo("Yes"),
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => f.Close()),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain();
        }

        /// <summary>Prijavo z ukazno vrstico s pravo stevilko uporabnika naredijo vsi drugi scenariji.</summary>
        [Fact]
        public void CommandLineSignInWithAnotherUserIDSignsOutAndShowsTheDialog()
        {
            string izpis = Zaslon.Pozeni("PrijavaTests.UkaznaVrstica");

            Assert.Contains("OKNO frmLogOn", izpis);
            Assert.DoesNotContain("OKNO frmMain", izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
            Assert.Equal("0", Zaslon.Sql("SELECT count(*) FROM dbo.UporabSeja WHERE UporabID = 2 AND Odjava IS NULL"));
        }

        static void UkaznaVrstica()
        {
            Zaslon.Odgovarjaj(Zaslon.Okno<frmLogOn>(f => Zaslon.Polje<Button>(f, "bPreklici").PerformClick()));
            // The user ID argument differs from the user being signed in, so the dialog is
            // expected instead of frmMain, and the scenario cancels it.
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "3", "x");
        }

        [Fact]
        public void UnhandledExceptionIsStoredAndItsReferenceNumberShown()
        {
            string izpis = Zaslon.Pozeni("PrijavaTests.Napaka");

            string oznaka = Errors.Error + ".\r\n" + Errors.ErrorReferenceNumber + ": ";
            // The reference number runs from after the label to the next newline; Trim removes the
            // trailing carriage return.
            int zacetek = izpis.IndexOf(oznaka) + oznaka.Length;
            string stevilka = izpis.Substring(zacetek, izpis.IndexOf('\n', zacetek) - zacetek).Trim();
            // int.Parse also proves the shown reference is numeric.
            Assert.Contains("Message: Preskusna napaka", Zaslon.Sql("SELECT Opis FROM dbo.NAD_Napaka WHERE NapakaID = :'p0'", int.Parse(stevilka)));
            Assert.EndsWith("KONEC", izpis.Trim());

            // The second scenario's message embeds the highest stored error ID. The same reference
            // number must be shown, and that row's description must contain the new message with
            // its semicolon and percent sign.
            Assert.Contains(oznaka + stevilka + "\n", Zaslon.Pozeni("PrijavaTests.NapakaPopravek"));
            Assert.Contains("Message: Popravek;%" + stevilka, Zaslon.Sql("SELECT Opis FROM dbo.NAD_Napaka WHERE NapakaID = :'p0'", stevilka));
        }

        static void Napaka()
        {
            // Cancel precedes the main window; the two OK answers cover the messages raised after
            // the unhandled error.
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => Vrzi(f, "Preskusna napaka")),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }

        /// <summary>Napaka v dogodku okna (izris), ki je nihce ne ujame.</summary>
        static void Vrzi(Form f, string sporocilo)
        {
            // The flag makes the handler throw only on the first paint, so later repaints run
            // normally.
            bool vrzena = false;
            f.Paint += delegate
            {
                if (vrzena)
                    return;
                vrzena = true;
                throw new InvalidOperationException(sporocilo);
            };
            // Invalidate schedules a repaint, so the exception comes from the message loop rather
            // than from inside the window callback.
            f.Invalidate();
        }

        static void NapakaPopravek()
        {
            Zaslon.Odgovarjaj(
                Zaslon.Sporocilo("Cancel"),
                Zaslon.Okno<frmMain>(f => Vrzi(f, "Popravek;%" + cm.db.Scalar("SELECT MAX(NapakaID) FROM dbo.NAD_Napaka;"))),
                Zaslon.Sporocilo("OK"),
                Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain("ucitelj", "Ucitelj@⅞123", "2", "x");
        }
    }
}
