/*
 * Tests a remoting client library the way a module program uses it, by running three scenario
 * methods (Prijave, Baza, Dokumenti) that print lines of the form "TAG value" and then asserting
 * on those lines. Each scenario's output comes from a Lazy field, so it is produced once and
 * shared by every test that reads it; the tests therefore must agree with a single run of the
 * scenario. The scenarios first sign in through Zaganjalnik and then open a Remote with the three
 * numbers it returns. Within a scenario the order of calls matters, because later steps rely on
 * the sessions that earlier steps opened or ended. Zaslon.Sql checks the rows the server left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Enums;
using LoPolis.LoPolisMain.Utils;
using Logos.Mediator;
using Logos.Mediator.Enums;
using Lorvinix.Remoting;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// R1-R10: knjiznica Lorvinix.Remoting, kot jo uporablja program modula. V scenariju se zaganjalnik
    /// prijavi s svojo kodo (zapise vrednosti v register), modul se nato prijavi s stevilkami UporabID Z1 Z2.
    /// Vsak scenarij tece enkrat; testi berejo njegov izpis.
    /// </summary>
    public class KnjiznicaTests
    {
        /// <summary>
        /// Lazy runs the factory only on the first read of Value, so all four tests that read
        /// prijave share one sequence of sign-ins and sign-outs.
        /// </summary>
        static readonly Lazy<string> prijave = new Lazy<string>(() => Zaslon.Pozeni("KnjiznicaTests.Prijave"));
        /// <summary>
        /// The function must exist before the scenario calls dbo.DesetMest; it returns its eleven
        /// inputs joined with '|', which lets R5 DESET show which slots the library filled.
        /// </summary>
        static readonly Lazy<string> baza = new Lazy<string>(() =>
        {
            // postopek v obliki 10 mest (@SprmUporabID, @vhod0-9 -> @izhod0-9), kot jih klicejo moduli;
            // zaganjalnik nobenega nima: vrne, kar je prejel
            Zaslon.Sql("CREATE FUNCTION dbo.DesetMest(SprmUporabID int, vhod0 text, vhod1 text, vhod2 text, vhod3 text, vhod4 text, vhod5 text, " +
                       "vhod6 text, vhod7 text, vhod8 text, vhod9 text, OUT izhod0 text) AS 'SELECT concat_ws(''|'', $1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11)' LANGUAGE sql");
            try
            {
                return Zaslon.Pozeni("KnjiznicaTests.Baza");
            }
            finally
            {
                // Dropping the function in finally removes it even when the scenario throws, so
                // the next CREATE FUNCTION does not fail because the function already exists.
                Zaslon.Sql("DROP FUNCTION dbo.DesetMest");
            }
        });
        static readonly Lazy<string> dokumenti = new Lazy<string>(() => Zaslon.Pozeni("KnjiznicaTests.Dokumenti"));

        /// <summary>Vrednost vrstice "OZNAKA vrednost" iz izpisa scenarija.</summary>
        static string Vrstica(string izpis, string oznaka)
        {
            // The match is on the tag plus a space, and the first matching line wins. Asking for
            // "R5 TABELA" therefore also matches "R5 TABELA POSTOPKA ...", so a tag that is a
            // prefix of a longer tag must be printed first. Trim removes a trailing carriage
            // return that Split('\n') leaves on the line.
            foreach (string v in izpis.Split('\n'))
                if (v.StartsWith(oznaka + " "))
                    return v.Substring(oznaka.Length + 1).Trim();
            // The fallback never equals an expected value, and it carries the whole output so that
            // a failed assertion shows what the scenario printed.
            return "ni vrstice " + oznaka + " v:\n" + izpis;
        }

        /// <summary>Vrednosti, urejene po abecedi, v eni vrstici.</summary>
        static string Urejeno<T>(IEnumerable<T> vrednosti, string locilo = " ")
        {
            // Values are sorted as text with ordinal comparison, so the line does not depend on
            // the order the server returns them in. For example, 7002 and 7001 give "7001 7002";
            // note that 10 would sort before 9.
            return string.Join(locilo, vrednosti.Select(v => v.ToString()).OrderBy(v => v, StringComparer.Ordinal));
        }

        [Fact]
        public void ModuleSignsInWithTheLaunchersNumbersAndIsRefusedWithOthers()
        {
            string izpis = prijave.Value;

            // The six fields are IsCorect, UporabID, first name, surname, and whether DB,
            // PostaSlovenije and MikroCop are non-null.
            Assert.Equal("True 2 Janez Horvat True True True", Vrstica(izpis, "R1"));
            // XOR with 1 flips the lowest bit of Z2, so the numbers differ from the launcher's
            // only in the last bit, and that alone must be enough for the sign-in to be refused.
            Assert.Equal("False", Vrstica(izpis, "R1 DRUGE STEVILKE"));
            // Z1 is the value Uporab starts with (Int64.MinValue). Together with the server
            // message, this shows that a dead session still yields IsCorect True and a DB, but not
            // valid session numbers.
            Assert.Equal("True -9223372036854775808 False Seja ni veljavna ali je potekla. Prosimo, prijavite se v LoPolis.", Vrstica(izpis, "R1 SEJA NI ZIVA"));
            Assert.Equal("False", Vrstica(izpis, "R1 PO ODJAVI ZAGANJALNIKA"));
        }

        [Fact]
        public void DocumentProgramAndDevelopmentModeSignIn()
        {
            string izpis = prijave.Value;

            Assert.Equal("True 2 True Osnovna šola Primer", Vrstica(izpis, "R2"));
            Assert.Equal("True 2 True", Vrstica(izpis, "R3"));
            Assert.Equal("True 2 2", Vrstica(izpis, "R2 RAZVOJ"));
        }

        [Fact]
        public void UserSignInSignOutPasswordAndChecks()
        {
            string izpis = prijave.Value;

            Assert.Equal("True", Vrstica(izpis, "R4 POVEZAVA"));
            Assert.StartsWith("1 Uporabnik ucitelj je že prijavljen", Vrstica(izpis, "R4 PRVI KORAK"));
            Assert.Equal("-1 2 True", Vrstica(izpis, "R4 PRIJAVA"));
            Assert.Equal("True False", Vrstica(izpis, "R4 POVEZAN"));
            Assert.Equal("k", Vrstica(izpis, "R4 GOST"));
            Assert.Equal("True", Vrstica(izpis, "R4 GESLO"));
            Assert.Equal("False", Vrstica(izpis, "R4 PO ODJAVI"));
            string[] seji = Vrstica(izpis, "R4 SEJI").Split(' ');
            // The first session ended through UporabOdjava and is expected to have OdjavilSistem
            // false, while the second, ended through UporabOdjavaSistem, is expected to have true.
            Assert.Equal("f", Zaslon.Sql("SELECT OdjavilSistem FROM dbo.UporabSeja WHERE Z1 = :'p0' AND Odjava IS NOT NULL", seji[0]));
            Assert.Equal("t", Zaslon.Sql("SELECT OdjavilSistem FROM dbo.UporabSeja WHERE Z1 = :'p0' AND Odjava IS NOT NULL", seji[1]));
        }

        [Fact]
        public void TransferListenersSeeTheModeDuringEachCallAndNoneAfter()
        {
            Assert.Equal("ReadWrite None", Vrstica(prijave.Value, "R10 UporabPrijava:"));
            // Each call contributes the mode it ran under followed by "None |". Scalar, Execute,
            // ExecuteProcedure, LogModulLoad, ErrorProvider and UpdateMainProgram give Read,
            // Write, ReadWrite, ReadWrite, Write and Read in that order.
            Assert.Equal("Read None | Write None | ReadWrite None | ReadWrite None | Write None | Read None", Vrstica(baza.Value, "R10"));
        }

        static void Prijave()
        {
            // Every later step in this scenario uses the launcher's numbers in a, and several
            // steps compare against cm.up.Z1.
            string[] a = Zaganjalnik("ucitelj", "Ucitelj 123");

            // R1 v procesu, kot modul: stevilke zaganjalnika
            Remote m = new Remote(a, false);
            StringBuilder nacini = new StringBuilder();
            // The listener is attached before UporabPrijava, so it records the mode during the
            // sign-in call and the None that follows it.
            m.DataTransfer += n => nacini.Append(" " + n);
            IUporab u = m.UporabPrijava(a);
            Zaslon.Izpisi("R10 UporabPrijava:", nacini);
            Zaslon.Izpisi("R1", m.IsCorect + " " + u.UporabID + " " + u.Ime + " " + u.Priimek + " " + (m.DB != null) + " " + (m.PostaSlovenije != null) + " " + (m.MikroCop != null));
            Zaslon.Izpisi("R1 DRUGE STEVILKE", new Remote(new[] { a[0], a[1], (cm.up.Z2 ^ 1).ToString() }, false).IsCorect);

            // R2: program dokumentov (Dokument2.rem na :9009), stiri stevilke
            string[] a4 = { a[0], a[1], a[2], "0" };
            Remote d = new Remote(a4, false, true);
            IUporab ud = d.UporabPrijava(a4);
            // The expected True means the document program keeps the launcher's Z1 instead of
            // getting a session of its own.
            Zaslon.Izpisi("R2", d.IsCorect + " " + ud.UporabID + " " + (ud.Z1 == cm.up.Z1) + " " + d.DB.Scalar(ud.UporabID, ud.Z1, ud.Z2, "SELECT Naziv FROM dbo.Ustanova WHERE UstanovaID = 1;"));

            // R2 v razvojnem nacinu: brez argumentov stevilke iz registra, z argumenti ti
            Remote dr = new Remote(null, true, true);
            // The cast picks the string[] overload of UporabPrijava for a null argument.
            IUporab udr = dr.UporabPrijava((string[])null);
            Zaslon.Izpisi("R2 RAZVOJ", dr.IsCorect + " " + udr.UporabID + " " + new Remote(a4, true, true).UporabPrijava(a4).UporabID);

            // R3: razvojni nacin, stevilke iz registra
            Remote r3 = new Remote(null, true);
            IUporab u3 = r3.UporabPrijava((string[])null);
            Zaslon.Izpisi("R3", r3.IsCorect + " " + u3.UporabID + " " + (u3.Z1 == cm.up.Z1));

            // R4: prijava z uporabnikom in geslom (kot jo poslje zaganjalnik), preverjanja, geslo, odjava
            Remote g = new Remote(a, false);
            Zaslon.Izpisi("R4 POVEZAVA", g.IsConnection());
            string geslo = Crypto.Encrypt("Ucitelj 123");
            // Because the launcher's session is still open, this first step is expected to return
            // MsgAction 1 with a message that the user is already signed in.
            IUporab p = g.UporabPrijava("ucitelj", geslo, (int)TipLp.WinLogos_);
            Zaslon.Izpisi("R4 PRVI KORAK", p.MsgAction + " " + p.Msg);
            IUporab b = Prijava(g, geslo);
            // Expects MsgAction -1 and a Z1 different from the launcher's, meaning a new session
            // was opened.
            Zaslon.Izpisi("R4 PRIJAVA", b.MsgAction + " " + b.UporabID + " " + (b.Z1 != cm.up.Z1));
            // The launcher's numbers are expected to be no longer connected, because this new
            // sign-in ended that session.
            Zaslon.Izpisi("R4 POVEZAN", g.IsUserConnected(b.UporabID, b.Z1, b.Z2) + " " + g.IsUserConnected(cm.up.UporabID, cm.up.Z1, cm.up.Z2));
            Zaslon.Izpisi("R4 GOST", g.IsGuest(b.UporabID, b.Z1, b.Z2, "k"));

            // R1: stevilke v registru, seja zaganjalnika pa je koncana (nova prijava jo je koncala)
            Remote mrtva = new Remote(a, false);
            IUporab um = mrtva.UporabPrijava(a);
            // Runs after the R4 sign-in on purpose: the numbers in a are now those of a session
            // that has ended.
            Zaslon.Izpisi("R1 SEJA NI ZIVA", mrtva.IsCorect + " " + um.Z1 + " " + (mrtva.DB != null) + " " + um.Msg);

            string novo = Crypto.Encrypt("Novo geslo 4");
            // The password is changed and then changed back, so that Prijava at the next sign-in
            // step still works with geslo.
            Zaslon.Izpisi("R4 GESLO", g.UporabGeslo(b.UporabID, b.Z1, b.Z2, novo, geslo));
            g.UporabGeslo(b.UporabID, b.Z1, b.Z2, geslo, novo);
            g.UporabOdjava(b.UporabID, b.Z1, b.Z2);
            // A fresh Remote checks the signed-out session, so the result does not depend on any
            // state g holds.
            Zaslon.Izpisi("R4 PO ODJAVI", new Remote(a, false).IsUserConnected(b.UporabID, b.Z1, b.Z2));
            IUporab c = Prijava(g, geslo);
            g.UporabOdjavaSistem(c.UporabID, c.Z1, c.Z2);
            // Both Z1 values are printed so the test can find the two ended sessions in
            // dbo.UporabSeja.
            Zaslon.Izpisi("R4 SEJI", b.Z1 + " " + c.Z1);

            // R1: zaganjalnik se odjavi in pocisti register
            cm.Odjava();
            // The same numbers that were accepted at the start of the scenario must be refused
            // after cm.Odjava.
            Zaslon.Izpisi("R1 PO ODJAVI ZAGANJALNIKA", new Remote(a, false).IsCorect);
        }

        /// <summary>Prijava v dveh korakih, kot jo naredi zaganjalnik (cm.Prijava), a prek danega Remote.</summary>
        static IUporab Prijava(Remote r, string geslo)
        {
            // The first step skips the check, and the Parm it returns is encrypted and sent back
            // as the third argument of the second step.
            IUporab p = r.UporabPrijava("ucitelj", geslo, (int)TipLp.WinLogosNePreverjaj_);
            return r.UporabPrijava("ucitelj", geslo, Crypto.Encrypt((object)p.Parm));
        }

        [Fact]
        public void DatabaseAccessThroughDalc()
        {
            string izpis = baza.Value;

            Assert.Equal("Osnovna šola Primer", Vrstica(izpis, "R5 SCALAR"));
            // The "1 = 0" condition returns no rows but still gives the columns. The last argument
            // becomes TableName, which is "dbo.Sporocilo" with 8 columns and 0 rows.
            Assert.Equal("dbo.Sporocilo 8 0", Vrstica(izpis, "R5 TABELA"));
            // Expects one affected row, a SporociloID above zero that the insert filled back into
            // the row, and the row state Unchanged after the save.
            Assert.Equal("1 True Unchanged", Vrstica(izpis, "R5 DODANA"));
            Assert.Equal("1 spremenjeno", Vrstica(izpis, "R5 SET"));
            Assert.Equal("TableStruct 8 0", Vrstica(izpis, "R5 SHEMA"));
            Assert.Equal("2|a|b|c||||||| 10", Vrstica(izpis, "R5 DESET"));
            Assert.Equal("Nimate pravice osvežiti podatkov šolskega leta za to ustanovo.", Vrstica(izpis, "R5 PARAMETRI"));
            Assert.Equal("1 OŠ Primer", Vrstica(izpis, "R5 TABELA POSTOPKA"));
            // Only the "R5 a" row exists at that point, because neither transaction case saved
            // anything, so the DELETE affects exactly 1 row.
            Assert.Equal("1", Vrstica(izpis, "R5 EXECUTE"));
            // Every row created in Baza has a Zadeva starting with "R5", so a count of zero shows
            // the scenario left nothing behind.
            Assert.Equal("0", Zaslon.Sql("SELECT count(*) FROM dbo.Sporocilo WHERE Zadeva LIKE 'R5%'"));
        }

        [Theory]
        [InlineData("TABELA DA", "0")]
        [InlineData("SET DA", "0")]
        public void FailingRowRollsBackTheWholeChangeOnlyWithTransaction(string primer, string shranjenih)
        {
            // Both cases expect a DataException and no saved rows, because the first, valid row
            // must be rolled back along with the failing one.
            Assert.Equal("DataException " + shranjenih, Vrstica(baza.Value, "R5 TRANSAKCIJA " + primer));
        }

        [Fact]
        public void UserFilesAreZippedStoredLoadedBackAndDeleted()
        {
            string izpis = baza.Value;

            Assert.Equal("True True PK 10 vsebina R6", Vrstica(izpis, "R6 POT"));
            Assert.Equal("True True PK 3 1,2,3", Vrstica(izpis, "R6 BAJTI"));
            Assert.Equal("True True False", Vrstica(izpis, "R6 BRISANJE"));
            Assert.Equal("False True", Vrstica(izpis, "R6 IZBRISANA"));
            string[] id = Vrstica(izpis, "R6 ID").Split(' ');
            Assert.Equal("0", Zaslon.Sql("SELECT count(*) FROM dbo.UserFile WHERE UserFileID IN (:'p0', :'p1')", id[0], id[1]));
        }

        static void Baza()
        {
            IUporab u;
            Dalc db = Modul(out u);
            int id = u.UporabID;
            long z1 = u.Z1, z2 = u.Z2;

            Zaslon.Izpisi("R5 SCALAR", db.Scalar(id, z1, z2, "SELECT Naziv FROM dbo.Ustanova WHERE UstanovaID = @UstanovaID;", new Parameter("@UstanovaID", SqlDbType.Int, 1)));
            DataTable t = db.GetDataTable(id, z1, z2, "SELECT * FROM dbo.Sporocilo WHERE PosiljateljID = @ID AND 1 = 0;", new Parameter("@ID", id), "dbo.Sporocilo");
            Zaslon.Izpisi("R5 TABELA", t.TableName + " " + t.Columns.Count + " " + t.Rows.Count);
            // Sporocilo fills the foreign keys with sender 2 and receiver 3; these values must
            // exist in the database for the insert to succeed.
            Sporocilo(t, "R5 a", 3);
            Zaslon.Izpisi("R5 DODANA", db.Execute(id, z1, z2, ref t) + " " + ((int)t.Rows[0]["SporociloID"] > 0) + " " + t.Rows[0].RowState);
            DataSet set = new DataSet();
            // A DataTable can belong to only one DataSet, and t belongs to none yet, so this Add
            // succeeds.
            set.Tables.Add(t);
            t.Rows[0]["Besedilo"] = "spremenjeno";
            Zaslon.Izpisi("R5 SET", db.Execute(id, z1, z2, ref set) + " " + db.Scalar(id, z1, z2, "SELECT Besedilo FROM dbo.Sporocilo WHERE SporociloID = @ID;", new Parameter("@ID", t.Rows[0]["SporociloID"])));
            DataTable s = db.GetDataTableSchema(id, z1, z2, "SELECT * FROM dbo.Sporocilo");
            Zaslon.Izpisi("R5 SHEMA", s.TableName + " " + s.Columns.Count + " " + s.Rows.Count);

            // druga vrstica krsi tuji kljuc: s transakcijo se ne shrani nic
            foreach (string primer in new[] { "TABELA DA", "SET DA" })
            {
                // Clone copies the schema only, so n starts empty and holds just the two rows of
                // this case.
                DataTable n = t.Clone();
                Sporocilo(n, "R5 " + primer, 3);
                // Receiver 999 is the row meant to break the foreign key, which makes the whole
                // save fail.
                Sporocilo(n, "R5 " + primer, 999);
                string napaka = "";
                try
                {
                    DataSet ns = new DataSet();
                    if (primer == "TABELA DA")
                        db.ExecuteWithTransaction(id, z1, z2, ref n);
                    else
                    {
                        // n is a fresh clone that belongs to no DataSet, so it can be added to ns.
                        ns.Tables.Add(n);
                        db.ExecuteWithTransaction(id, z1, z2, ref ns);
                    }
                }
                catch (Exception ex)
                {
                    napaka = ex.GetType().Name;
                }
                Zaslon.Izpisi("R5 TRANSAKCIJA " + primer, napaka + " " + db.Scalar(id, z1, z2, "SELECT count(*) FROM dbo.Sporocilo WHERE Zadeva = @Z;", new Parameter("@Z", "R5 " + primer)));
            }

            // postopki: 10 mest @vhod/@izhod in oblika s parametri (postopka zaganjalnika)
            string[] izhod = db.ExecuteProcedure(id, z1, z2, "dbo.DesetMest", "a;b;c");
            // The function joins UporabID 2, a, b, c and seven empty strings: with 11 values and
            // 10 separators this gives "2|a|b|c|||||||". The array has one entry for each of the
            // ten outputs.
            Zaslon.Izpisi("R5 DESET", izhod[0] + " " + izhod.Length);
            Parameter[] izhodni = { new Parameter("@Message", SqlDbType.NVarChar, "") };
            Parameter[] osvezi = { new Parameter("@OrganizationID", SqlDbType.Int, 1), new Parameter("@UserIDCreated", SqlDbType.Int, id) };
            db.ExecuteProcedure(id, z1, z2, "NewSchoolYearPhase2Refresh", osvezi, ref izhodni);
            // @Message receives the server's refusal text through the output parameter array
            // passed by ref.
            Zaslon.Izpisi("R5 PARAMETRI", izhodni[0].Value);
            DataTable ustanove = db.GetProcedureDataTable(id, z1, z2, "dbo.GetUserOrganizations", new Parameter("@UserID", SqlDbType.Int, 1));
            Zaslon.Izpisi("R5 TABELA POSTOPKA", ustanove.Rows.Count + " " + ustanove.Rows[0]["Naziv"]);
            Zaslon.Izpisi("R5 EXECUTE", db.Execute(id, z1, z2, "DELETE FROM dbo.Sporocilo WHERE Zadeva LIKE @Z;", new Parameter("@Z", "R5%")));

            // R6: datoteka s poti in iz bajtov; streznik jo hrani stisnjeno
            string pot = Path.GetTempFileName();
            File.WriteAllText(pot, "vsebina R6");
            int? f1, f2;
            string napaka1, napaka2, napaka3;
            bool s1 = db.UserFileSave(id, z1, z2, pot, out f1, out napaka1);
            // A stored file that begins with "PK" is a ZIP archive. FileSize 10 is the length of
            // "vsebina R6", so the server records the size before compression.
            Zaslon.Izpisi("R6 POT", s1 + " " + Datoteka(db, u, f1.Value, true));
            bool s2 = db.UserFileSave(id, z1, z2, "r6.bin", ".bin", 3, new byte[] { 1, 2, 3 }, out f2, out napaka2);
            Zaslon.Izpisi("R6 BAJTI", s2 + " " + Datoteka(db, u, f2.Value, false));
            Zaslon.Izpisi("R6 BRISANJE", db.UserFileDelete(id, z1, z2, f1.Value, out napaka1) + " " + db.UserFileDelete(id, z1, z2, f2.Value, out napaka2)
                + " " + db.UserFileDelete(id, z1, z2, f2.Value, out napaka3));
            byte[] izbrisana;
            // Loading a deleted file is expected to fail with a non-empty error message.
            Zaslon.Izpisi("R6 IZBRISANA", db.UserFileLoad(id, z1, z2, f2.Value, out izbrisana, out napaka3) + " " + (napaka3 != ""));
            Zaslon.Izpisi("R6 ID", f1 + " " + f2);
            // Path.GetTempFileName created the file on disk, so the scenario deletes it itself.
            File.Delete(pot);

            // R10: po en klic vsake vrste; poslusalec izpise nacin med klicem in po njem
            StringBuilder nacini = new StringBuilder();
            // Appending "|" after None marks where each call ends, which is what the R10 line in
            // the tests splits on.
            modul.DataTransfer += n => nacini.Append(n == DataTransferMode.None ? " " + n + " |" : " " + n);
            db.Scalar(id, z1, z2, "SELECT 1;");
            db.Execute(id, z1, z2, "SELECT 1;");
            db.ExecuteProcedure(id, z1, z2, "NewSchoolYearPhase2Refresh", osvezi, ref izhodni);
            modul.LogModulLoad(id, z1, z2, "R10");
            modul.ErrorProvider(id, z1, z2, 1, "R10", "R10", "R10");
            modul.UpdateMainProgram("1.0");
            // Trim, then TrimEnd('|'), then Trim removes the leading space and the last " |",
            // leaving only the separators between calls.
            Zaslon.Izpisi("R10", nacini.ToString().Trim().TrimEnd('|').Trim());
            cm.Odjava();
        }

        /// <summary>Nalozi datoteko nazaj; vrne, ali je uspelo, zacetek shranjenih bajtov, velikost in vsebino.</summary>
        static string Datoteka(Dalc db, IUporab u, int fileID, bool besedilo)
        {
            byte[] vsebina;
            string napaka;
            bool ok = db.UserFileLoad(u.UporabID, u.Z1, u.Z2, fileID, out vsebina, out napaka);
            // Reads the raw stored bytes directly, bypassing UserFileLoad, so the compressed form
            // can be checked; GetString(…, 0, 2) throws if fewer than two bytes were stored.
            byte[] shranjeno = (byte[])db.Scalar(u.UporabID, u.Z1, u.Z2, "SELECT FileData FROM dbo.UserFile WHERE UserFileID = @ID;", new Parameter("@ID", fileID));
            return ok + " " + Encoding.ASCII.GetString(shranjeno, 0, 2) + " " + db.Scalar(u.UporabID, u.Z1, u.Z2, "SELECT FileSize FROM dbo.UserFile WHERE UserFileID = @ID;", new Parameter("@ID", fileID))
                + " " + (besedilo ? Encoding.UTF8.GetString(vsebina) : string.Join(",", vsebina));
        }

        static void Sporocilo(DataTable t, string zadeva, int prejemnik)
        {
            DataRow v = t.NewRow();
            v["PosiljateljID"] = 2;
            v["PrejemnikID"] = prejemnik;
            v["UstanovaID"] = 1;
            v["Zadeva"] = zadeva;
            // The row gets only the columns this test needs; the inserts in Baza succeed with the
            // others left unset.
            v["Prebrano"] = DateTime.Now;
            t.Rows.Add(v);
        }

        [Fact]
        public void PostaSlovenijeDocuments()
        {
            string izpis = dokumenti.Value;

            Assert.Equal("6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a01 6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a02", Vrstica(izpis, "R7 NERAZPOREJENI"));
            Assert.Equal("Obvestilo ministrstva, Račun dobavitelja", Vrstica(izpis, "R7 INFO"));
            Assert.Equal("6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a03", Vrstica(izpis, "R7 GUID"));
            Assert.Equal("1 True 2", Vrstica(izpis, "R7 METAPODATKI"));
            Assert.Equal("PDF R7", Zaslon.Sql("SELECT convert_from(Vsebina, 'UTF8') FROM dbo.ArhivDokumentDatoteka WHERE Naziv = :'p0' AND ArhivDokumentID = 601", Vrstica(izpis, "R7 SHRANJENA")));
        }

        [Fact]
        public void MikroCopDocuments()
        {
            string izpis = dokumenti.Value;

            Assert.Equal("7001 7002", Vrstica(izpis, "R8 NERAZPOREJENI"));
            Assert.Equal("Vloga za vpis 99001, Zdravniško opravičilo 99002", Vrstica(izpis, "R8 INFO"));
            Assert.Equal("7003", Vrstica(izpis, "R8 ID"));
            Assert.Equal("1 True Arhivirano 2", Vrstica(izpis, "R8 METAPODATKI"));
            Assert.Equal("PDF R8", Zaslon.Sql("SELECT convert_from(Vsebina, 'UTF8') FROM dbo.ArhivDokumentDatoteka WHERE Naziv = :'p0' AND ArhivDokumentID = 602", Vrstica(izpis, "R8 SHRANJENA")));
        }

        [Fact]
        public void LogsAndErrorsAreStoredByTheServer()
        {
            string izpis = dokumenti.Value;
            string oznaka = Vrstica(izpis, "R9 OZNAKA");

            Assert.Equal("L|C", Zaslon.Sql("SELECT string_agg(Akcija, '|' ORDER BY LogModulID) FROM dbo.LogModul WHERE ModulID = :'p0' AND UporabID = 2", oznaka));
            Assert.Equal("1|9|" + oznaka.Length, Zaslon.Sql("SELECT UstanovaID || '|' || Modul || '|' || Postopek FROM dbo.LogModulPostopek WHERE UporabID = 2 AND Postopek = :'p0' ORDER BY 1 DESC LIMIT 1", oznaka.Length));
            Assert.Equal("vir|sporočilo " + oznaka + "|sled", Zaslon.Sql("SELECT Source || '|' || Message || '|' || StackTrace FROM dbo.ErrorLog WHERE Message = :'p0'", "sporočilo " + oznaka));
        }

        static void Dokumenti()
        {
            IUporab u;
            // The returned Dalc is not needed here; the calls go through the static modul that
            // Modul sets.
            Modul(out u);
            Remote m = modul;
            int id = u.UporabID;
            long z1 = u.Z1, z2 = u.Z2;
            string pot = Path.GetTempFileName();

            PostaSlovenije ps = m.PostaSlovenije;
            // vrstni red doloci streznik: izpis je urejen
            Guid[] g = ps.GetDokumentNerazporejen(id, z1, z2, "PS-0001");
            Zaslon.Izpisi("R7 NERAZPOREJENI", Urejeno(g));
            DataTable t = ps.GetDokumentInfo(id, z1, z2, "PS-0001", g);
            Zaslon.Izpisi("R7 INFO", Urejeno(new[] { t.Rows[0]["Naziv"], t.Rows[1]["Naziv"] }, ", "));
            Zaslon.Izpisi("R7 GUID", ps.GetDokumentPostaSlovenijeGUID(id, z1, z2, "PS-0001", 501));
            ps.SetDokumentMetapodatki(id, z1, z2, "PS-0001", g[0], "Arhivirano", 601);
            // Assigning g[0] to archive document 601 is expected to leave one unassigned document
            // and make 601 resolve to g[0].
            int nerazporejeni = ps.GetDokumentNerazporejen(id, z1, z2, "PS-0001").Length;
            Guid arhiviran = ps.GetDokumentPostaSlovenijeGUID(id, z1, z2, "PS-0001", 601);
            // Resetting to "Prejeto" with no archive document returns the document to unassigned,
            // so the next run again sees two.
            ps.SetDokumentMetapodatki(id, z1, z2, "PS-0001", g[0], "Prejeto", null);
            Zaslon.Izpisi("R7 METAPODATKI", nerazporejeni + " " + (arhiviran == g[0]) + " " + ps.GetDokumentNerazporejen(id, z1, z2, "PS-0001").Length);
            File.WriteAllText(pot, "PDF R7");
            // A new Guid in the name lets the database check find only the file saved by this run.
            string ime = "r7-" + Guid.NewGuid() + ".pdf";
            ps.SaveDokument(id, z1, z2, pot, ime, 601);
            Zaslon.Izpisi("R7 SHRANJENA", ime);

            MikroCop mc = m.MikroCop;
            int[] d = mc.GetDokumentNerazporejen(id, z1, z2, 1001);
            Zaslon.Izpisi("R8 NERAZPOREJENI", Urejeno(d));
            t = mc.GetDokumentInfo(id, z1, z2, 1001, d);
            // The row is captured before the change so that its values can be written back,
            // restoring the document for later runs.
            DataRow prej = t.Select("MikrocopDokumentID = " + d[0])[0];
            Zaslon.Izpisi("R8 INFO", Urejeno(new[] { t.Rows[0]["Naziv"] + " " + t.Rows[0]["CrtnaKoda"], t.Rows[1]["Naziv"] + " " + t.Rows[1]["CrtnaKoda"] }, ", "));
            Zaslon.Izpisi("R8 ID", mc.GetDokumentMikrocopID(id, z1, z2, 1001, 502));
            mc.SetDokumentMetapodatki(id, z1, z2, 1001, d[0], 123, "opomba", "Arhivirano", DateTime.Today, 602);
            nerazporejeni = mc.GetDokumentNerazporejen(id, z1, z2, 1001).Length;
            string status = mc.GetDokumentInfo(id, z1, z2, 1001, new[] { d[0] }).Rows[0]["Status"].ToString();
            int arhiviranID = mc.GetDokumentMikrocopID(id, z1, z2, 1001, 602);
            mc.SetDokumentMetapodatki(id, z1, z2, 1001, d[0], (int)prej["CrtnaKoda"], prej["Opomba"] as string, (string)prej["Status"], (DateTime)prej["SkeniranjeDatum"], null);
            Zaslon.Izpisi("R8 METAPODATKI", nerazporejeni + " " + (arhiviranID == d[0]) + " " + status + " " + mc.GetDokumentNerazporejen(id, z1, z2, 1001).Length);
            File.WriteAllText(pot, "PDF R8");
            ime = "r8-" + Guid.NewGuid() + ".pdf";
            mc.SaveDokument(id, z1, z2, pot, ime, 602);
            Zaslon.Izpisi("R8 SHRANJENA", ime);
            File.Delete(pot);

            // R9: dnevniki in napaka z oznako tega zagona
            string oznaka = "R9-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m.LogModulLoad(id, z1, z2, oznaka);
            m.LogModulClosed(id, z1, z2, oznaka);
            m.LogModulPostopek(id, z1, z2, 1, 9, oznaka.Length);
            m.ErrorProvider(id, z1, z2, 1, "vir", "sporočilo " + oznaka, "sled");
            Zaslon.Izpisi("R9 OZNAKA", oznaka);
            cm.Odjava();
        }

        /// <summary>
        /// Set by Modul and read by Baza and Dokumenti; Baza attaches its R10 listener to this
        /// instance.
        /// </summary>
        static Remote modul;

        /// <summary>Zaganjalnik se prijavi, modul se prijavi z njegovimi stevilkami; vrne modulov r.DB.</summary>
        static Dalc Modul(out IUporab u)
        {
            string[] a = Zaganjalnik("ucitelj", "Ucitelj 123");
            modul = new Remote(a, false);
            u = modul.UporabPrijava(a);
            return modul.DB;
        }

        /// <summary>Zaganjalnik se prijavi s svojo kodo (cm.Prijava zapise register); vrne UporabID, Z1, Z2.</summary>
        internal static string[] Zaganjalnik(string uporabnik, string geslo)
        {
            // Throws with the server message when sign-in fails, so a scenario stops at the first
            // step instead of failing later on missing numbers.
            cm.InitializeRemote();
            MsgAction? id;
            string msg;
            if (!cm.Prijava(uporabnik, geslo, true, out id, out msg))
                throw new InvalidOperationException(msg);
            // The three values are returned as strings because that is the form the Remote
            // constructor and UporabPrijava take as arguments.
            return new[] { cm.up.UporabID.ToString(), cm.up.Z1.ToString(), cm.up.Z2.ToString() };
        }
    }
}
