/*
 * Checks launcher rules, most of which need no server. Only the Pravila scenario signs in; its
 * output is produced once through a Lazy field and searched with Assert.Contains, so the three
 * tests that depend on it share a single run. The remaining tests each exercise one piece
 * directly: file decryption, password and e-mail validation, splitting control tags, the launcher
 * key check, the school-year stepping control and the update scan.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Uc.Mesto;
using LoPolis.LoPolisMain.Utils;
using Logos.Mediator.Enums;
using Lorvinix.Remoting;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// Pravila zaganjalnika, na katerih stojijo njegova opravila; scenarij Pravila se prijavi na
    /// streznik, drugi testi ga ne potrebujejo.
    /// </summary>
    public class LauncherRulesTests
    {
        static readonly Lazy<string> pravila = new Lazy<string>(() => Zaslon.Pozeni("LauncherRulesTests.Pravila"));

        [Fact]
        public void RightsMatchWholeModuleIDsAndTheSchoolsRightsComeBeforeItsName()
        {
            Assert.Contains("USTANOVA True", pravila.Value);
            // The four values are, in order, the rights for DN under the new program, the rights
            // for DN under the old one, the check that also accepts the school's module, and DNV.
            Assert.Contains("DELNA False False False True", pravila.Value);
        }

        [Fact]
        public void WithoutAFirstSchoolYearTheYearsStartAtTheCurrentOne()
        {
            int leto = int.Parse(Zaslon.Sql("SELECT dbo.GetMaxSchoolYearForUser(3)"));
            // For a current year L the expected first name is L, a slash and (L + 1) modulo 100,
            // with no zero padding.
            Assert.Contains("SOLSKA LETA " + leto + "/" + ((leto + 1) % 100) + ";", pravila.Value);
        }

        [Fact]
        public void FailedCommandReachesTheCallerAndADecimalKeepsItsPoint()
        {
            Assert.Contains("UKAZ napaka", pravila.Value);
            Assert.Contains("DECIMALKA 1234.5", pravila.Value);
        }

        /// <summary>Uporabnik napacen (nov program, sola 1): pravice, solska leta in ukazi prek cm.db.</summary>
        static void Pravila()
        {
            // The user napacen is signed in, so the rights and year checks below run against that
            // user's data and school 1.
            KnjiznicaTests.Zaganjalnik("napacen", "Napacen123");
            // pravice sole, preden kdo prebere njeno ime
            Zaslon.Izpisi("USTANOVA", cm.ModulPravicaAliImaUstanovaModul(ModuliID.SPO));
            // modul DN (kot DNV), ki ga nimata ne uporabnik ne sola: DNV ga ne odpre
            DataRow dn = cm.Catalogue.Moduli.NewRow();
            // Copying DNV's values and changing only the ID creates a module DN whose ID is a
            // prefix of DNV, which tests that rights are matched on whole IDs. Rows.Find needs a
            // primary key on Moduli.
            dn.ItemArray = cm.Catalogue.Moduli.Rows.Find(ModuliID.DNV).ItemArray;
            dn["ModulID"] = "DN";
            cm.Catalogue.Moduli.Rows.Add(dn);
            bool nov = cm.ModulPravica("DN");
            cm.NewProgram = false;
            Zaslon.Izpisi("DELNA", nov + " " + cm.ModulPravica("DN") + " " + cm.ModulPravicaAliImaUstanovaModul("DN") + " " + cm.ModulPravica(ModuliID.DNV));
            // NewProgram is set back so the command and year checks below run under the same
            // setting as at the start.
            cm.NewProgram = true;

            try
            {
                cm.db.Execute("SELECT * FROM dbo.NiTabele;");
                Zaslon.Izpisi("UKAZ", "brez napake");
            }
            catch (Exception)
            {
                Zaslon.Izpisi("UKAZ", "napaka");
            }
            // With the invariant culture, the expected output keeps a point as the decimal
            // separator.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Zaslon.Izpisi("DECIMALKA", cm.db.GetSqlStr(1234.5m));

            // uporabnik brez solskih let (funkcija prvega leta vrne NULL)
            cm.up.UporabID = 999;
            string leta = "";
            foreach (DataRow r in cm.SchoolYears.Rows)
                leta += r["Name"] + ";";
            Zaslon.Izpisi("SOLSKA LETA", leta);
            cm.up.UporabID = 3;
            cm.Odjava();
        }

        [Fact]
        public void DecryptReplacesALongerOutputFile()
        {
            string vhod = Path.GetTempFileName(), izhod = Path.GetTempFileName();
            File.WriteAllBytes(vhod, Crypto.Encrypt(new byte[] { 1, 2, 3 }, "geslo"));
            // The output file starts out longer than the decrypted data, so the assertion fails if
            // any of the 100 old bytes remain.
            File.WriteAllBytes(izhod, new byte[100]);

            Crypto.Decrypt(vhod, izhod, "geslo");

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(izhod));
            File.Delete(vhod);
            File.Delete(izhod);
        }

        [Theory]
        [InlineData("abcde1", "")]
        [InlineData("šččžž1", "")]
        [InlineData("ab1", "NewPasswordLessThan6characters")]
        [InlineData("123456", "NewPasswordDoesNotContainAnyLetters")]
        [InlineData("abcdefg", "NewPasswordDoesNotContainAnyNumbers")]
        [InlineData("abc de1", "NewPasswordContainsIllegalCharacters")]
        public void ValidatePasswordNamesEachBrokenRule(string geslo, string napaka)
        {
            string sporocilo = Validation.ValidatePassword(geslo);

            if (napaka == "")
                Assert.Equal("", sporocilo);
            else
                Assert.Equal("- " + LoPolis.LoPolisMain.Strings.Errors.ResourceManager.GetString(napaka) + ".\r\n", sporocilo);
        }

        [Theory]
        [InlineData("ana.novak@sola.si", true)]
        [InlineData("ana@[10.0.0.1]", true)]
        [InlineData("ana@sola", false)]
        [InlineData("ana novak@sola.si", false)]
        [InlineData("", false)]
        public void ValidateEmail(string naslov, bool veljaven)
        {
            Assert.Equal(veljaven, cm.ValidateEmail(naslov));
        }

        [Fact]
        public void GetModulIDFromControlTagSplitsModuleAndRight()
        {
            Assert.Equal(new[] { "SPO", "SPO_R" }, cm.GetModulIDFromControlTag("SPO;SPO_R;x"));
            Assert.Equal(new[] { "SPO", "SPO" }, cm.GetModulIDFromControlTag("SPO"));
            // A null tag is expected to give a two-element array of nulls rather than null.
            Assert.Equal(new string[2], cm.GetModulIDFromControlTag(null));
        }

        [Fact]
        public void LauncherKeyPassesTheLibrarysKeyCheck()
        {
            string kljuc = cm.ImageInfo(LoPolis.LoPolisMain.Properties.Resources.LoPolis_1);

            Assert.True(new Remote(new[] { "Start", "LoPolis_1", kljuc }, false).IsCorect);
        }

        [Fact]
        public void UcSchoolYearStepsUpAndDownWithinTheYears()
        {
            DataTable leta = new DataTable();
            leta.Columns.Add("ID", typeof(short));
            leta.Columns.Add("Name", typeof(string));
            leta.Rows.Add((short)2022, "2022/23");
            leta.Rows.Add((short)2023, "2023/24");
            leta.Rows.Add((short)2024, "2024/25");
            UcSchoolYear uc = new UcSchoolYear();
            uc.DataSource = leta;
            uc.DisplayMember = "Name";
            uc.ValueMember = "ID";
            int spremembe = 0;
            uc.SelectedValueChanged += (s, e) => spremembe++;
            ToolStripButton gor = Gumb(uc, "tsbUp"), dol = Gumb(uc, "tsbDown");

            // Starting from the first row, two clicks up reach the last year, after which up is
            // disabled.
            gor.PerformClick();
            gor.PerformClick();
            Assert.Equal((short)2024, uc.SelectedValue);
            Assert.False(gor.Enabled);

            dol.PerformClick();
            dol.PerformClick();
            Assert.Equal((short)2022, uc.SelectedValue);
            Assert.False(dol.Enabled);
            Assert.True(gor.Enabled);
            // Four clicks produce four change events; the assignments of SelectedValue below come
            // after the count and are not counted.
            Assert.Equal(4, spremembe);

            uc.SelectedValue = (short)2023;
            Assert.Equal(1, uc.SelectedIndex);
            uc.SelectedValue = null;
            // Assigning null is expected to leave the selection where it was.
            Assert.Equal(1, uc.SelectedIndex);
        }

        /// <summary>Premik iz tmp pokaze posodobitev (ModulTests, L2); brez mape tmp ScanTemp vrne false
        /// (Program ob prekinjeni povezavi tedaj konca).</summary>
        [Fact]
        public void ScanTempWithoutTheTmpFolderFails()
        {
            string tmp = Path.Combine(Application.StartupPath, "tmp");
            if (Directory.Exists(tmp))
                Directory.Delete(tmp, true);
            Assert.False(Updater.ScanTemp());
        }

        private static ToolStripButton Gumb(UcSchoolYear uc, string ime)
        {
            // The buttons are private fields read by reflection, so renaming either field makes
            // GetField return null and the cast call throw.
            return (ToolStripButton)typeof(UcSchoolYear).GetField(ime, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uc);
        }
    }
}
