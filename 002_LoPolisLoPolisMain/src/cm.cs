/*
 * Holds the program-wide session state and the logon, permission and helper logic around it, all
 * as static members. InitializeRemote creates the Remote connection `r`. A successful Prijava (or
 * LogOn, which wraps it) then fills `up`, `db`, UstanovaID and NewProgram, and most other members
 * read them. School years, the user's module list, the catalogue and similar values are loaded
 * lazily from the database and cached in static fields. Changing CurrentSchoolYear clears only the
 * module list; the other caches keep their values. The remaining helpers fill the status strip,
 * check e-mail text, pick resource images, set the thread culture, start processes and check the
 * login certificate.
 */
using System;
using System.Collections.Generic;
using LoPolis.LoPolisMain.Enums;
using System.Windows.Forms;
using Lorvinix.Remoting;
using LoPolis.LoPolisMain.Common;
using Logos.Mediator;
using Logos.Mediator.Enums;
using System.Security.Cryptography.X509Certificates;
using LoPolis.LoPolisMain.Utils;
using System.Drawing;
using System.Diagnostics;
using System.Data;
using System.Text;
using System.Web;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Strings;
using System.Management;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;
using System.Net.Security;
using System.IO;
using LoPolis.LoPolisMain.Uc.SplashScreen;
using LoPolis.LoPolisMain.Struct;
using ICSharpCode.SharpZipLib.Zip;

namespace LoPolis.LoPolisMain
{
    #region global
    
    /// <summary>
    /// Class cm (current manipulation)
    /// </summary>
    internal class cm
    {
        /// <summary>
        /// Created by InitializeRemote and used by Prijava for both logon calls and by Odjava for
        /// logout.
        /// </summary>
        internal static Remote r;
        /// <summary>
        /// Set only by a successful Prijava, together with `up`. CurrentYear, the school-year
        /// properties, UserModuls, IsAdministrator and Odjava dereference these, so they can run
        /// only after logon.
        /// </summary>
        internal static LoPolis.LoPolisMain.Struct.DB db;
        internal static LoPolis.LoPolisMain.Struct.Uporabnik up;

        /// <summary>
        /// Gets or sets the app name.
        /// </summary>
        /// <value>The app name.</value>
        public static string AppName = Controls.LoPolis;

        /// <summary>
        /// Gets or sets the main frm.
        /// </summary>
        /// <value>The main frm.</value>
        public static frmMain frmMain;

        /// <summary>
        /// Gets or sets the ID of the ustanova.
        /// </summary>
        /// <value>The ID of the ustanova.</value>
        public static Int32 UstanovaID = 0;

        /// <summary>
        /// Null until the first CurrentYear read; after that the cached string is returned until
        /// the setter replaces it.
        /// </summary>
        private static string currentYear;

        /// <summary>
        /// Gets the current year.
        /// </summary>
        /// <value>The current year.</value>
        public static string CurrentYear
        {
            get
            {
                if (currentYear == null)
                {
                    // The year comes from the database server's clock, not the local machine's.
                    Object obj = db.Scalar("SELECT DATEPART(year, GETDATE());");
                    // A null or DBNull result falls back to a fixed literal year string.
                    currentYear = obj != null && obj != DBNull.Value ? obj.ToString() : "2011";
                }

                return currentYear;
            }
            set
            {
                currentYear = value;
            }
        }

        /// <summary>
        /// The catalogue.
        /// </summary>
        private static LoPolis.LoPolisMain.Common.Catalogue catalogue;

        /// <summary>
        /// No value means the check has not run yet; the first Is64bit read fills it and later
        /// reads reuse it.
        /// </summary>
        private static System.Nullable<bool> is64bit;

        /// <summary>
        /// Gets whether the operating system is 64-bit.
        /// </summary>
        public static System.Nullable<bool> Is64bit
        {
            get
            {
                if (!is64bit.HasValue)
                {
                    is64bit = CheckOSBitness.Is64BitOperatingSystem();
                }

                return is64bit;
            }
        }

        /// <summary>
        /// Returns the current user's module IDs for CurrentSchoolYear as one ';'-joined string,
        /// built on first read and cached until userModuls is set back to null.
        /// </summary>
        public static string UserModuls
        {
            get
            {
                if ((userModuls == null))
                {
                    userModuls = "";
                    // The rows come from dbo.GetUserModuls, called with up.UporabID and the value
                    // of CurrentSchoolYear.
                    System.Data.DataTable modulsTable = db.GetDataTable("SELECT * FROM dbo.GetUserModuls(@UserID, @Year);", new Parameter("@UserID", SqlDbType.Int, up.UporabID), new Parameter("@Year", SqlDbType.SmallInt, CurrentSchoolYear));
                    for (Int32 index = 0; (index < modulsTable.Rows.Count); index++)
                    {
                        // A separator is added only before the second and later IDs, so rows 3, 12
                        // and 40 give "3;12;40" and no rows give "".
                        userModuls += (userModuls.Length == 0 ? modulsTable.Rows[index]["ModulID"].ToString() : ";" + modulsTable.Rows[index]["ModulID"].ToString());
                    }
                }
                return userModuls;
            }
        }

        /// <summary>
        /// Gets the splash screen.
        /// </summary>
        /// <value>The splash screen.</value>
        public static LoPolis.LoPolisMain.Uc.SplashScreen.frmSplashScreen FrmSplashScreen
        {
            get
            {
                // A closed splash form is disposed, so a new one is created whenever the cached
                // one is null or disposed. This lets StartMainAppUpdate close it without breaking
                // later reads.
                if ((frmSplashScreen == null || frmSplashScreen.IsDisposed))
                {
                    frmSplashScreen = new LoPolis.LoPolisMain.Uc.SplashScreen.frmSplashScreen(false);
                }

                return frmSplashScreen;
            }
        }

        /// <summary>
        /// Gets or sets the frm splash screen.
        /// </summary>
        /// <value>The frm splash screen.</value>
        private static LoPolis.LoPolisMain.Uc.SplashScreen.frmSplashScreen frmSplashScreen;

        /// <summary>
        /// Set by Prijava when the second logon reply has MsgAction -2. RojstniDanBesedilo then
        /// holds that reply's message; otherwise it is set to an empty string.
        /// </summary>
        internal static bool RojstniDan = false;
        internal static string RojstniDanBesedilo;

        /// <summary>
        /// Gets the school year.
        /// </summary>
        /// <value>The school year.</value>
        public static Int16 CurrentSchoolYear
        {
            get
            {
                // A negative value means not loaded yet, because the field starts at
                // Int16.MinValue.
                if ((schoolYear < 0))
                {
                    // Clearing the module list makes UserModuls rebuild it for the year being
                    // loaded here.
                    userModuls = null;
                    Object szObject = null;

                    // NewProgram users take the highest school year their user ID maps to. Other
                    // users take LetoTekoce from the Ustanova row for UstanovaID.
                    if (NewProgram)
                    {
                        szObject = db.Scalar("SELECT dbo.GetMaxSchoolYearForUser(@UserID);", new Parameter("@UserID", SqlDbType.Int, up.UporabID));
                    }
                    else
                    {
                        szObject = db.Scalar("SELECT LetoTekoce FROM dbo.Ustanova WHERE (UstanovaID = @UstanovaID);", new Parameter("@UstanovaID", SqlDbType.Int, UstanovaID));
                    }

                    if (szObject == null || szObject == System.DBNull.Value)
                    {
                        // With no value from the database, a fixed fallback year is used.
                        schoolYear = 2009;
                    }
                    else
                    {
                        // The cast unboxes the scalar, so the database must return a 16-bit
                        // integer here.
                        schoolYear = (Int16)(szObject);
                    }
                }

                return schoolYear;
            }
            set
            {
                // Assigning the same year is a no-op and keeps the cached module list.
                if ((schoolYear == value))
                {
                    return;
                }

                schoolYear = value;
                // A new year invalidates only the module list; Catalogue and SchoolYears keep what
                // they built earlier.
                userModuls = null;
            }
        }

        /// <summary>
        /// Gets the first school year.
        /// </summary>
        /// <value>The first school year.</value>
        public static Int16 FirstSchoolYear
        {
            get
            {
                // Only a non-null result is stored. If the function returns NULL, the field stays
                // negative and the query runs again on every read.
                if ((firstSchoolYear < 0))
                {
                    Object fsyObject = db.Scalar("SELECT dbo.GetFirstSchoolYearForUser(@UserID);", new Parameter("@UserID", SqlDbType.Int, up.UporabID));
                    if (fsyObject != null && fsyObject != System.DBNull.Value)
                    {
                        firstSchoolYear = (Int16)fsyObject;
                    }
                }

                return firstSchoolYear;
            }
        }

        /// <summary>
        /// Gets the last school year.
        /// </summary>
        /// <value>The last school year.</value>
        public static Int16 LastSchoolYear
        {
            get
            {
                // Same pattern as FirstSchoolYear: a NULL result leaves the sentinel in place, so
                // the next read queries again.
                if ((lastSchoolYear < 0))
                {
                    Object lsyObject = db.Scalar("SELECT dbo.GetLastSchoolYearForUser(@UserID);", new Parameter("@UserID", SqlDbType.Int, up.UporabID));
                    if (lsyObject != null && lsyObject != System.DBNull.Value)
                    {
                        lastSchoolYear = (Int16)lsyObject;
                    }
                }

                return lastSchoolYear;
            }
        }

        /// <summary>
        /// Gets the last school year
        /// </summary>
        /// <returns></returns>
        public static Int16 GetLastSchoolYear()
        {
            // The result is never below CurrentSchoolYear. With current 2021, a last year of 2023
            // returns 2023, while a last year of 2020, or the negative sentinel, returns 2021.
            if ((LastSchoolYear <= 0) || (LastSchoolYear <= CurrentSchoolYear))
            {
                return CurrentSchoolYear;
            }

            return LastSchoolYear;
        }

        /// <summary>
        /// Gets the school years.
        /// </summary>
        /// <value>The school years.</value>
        public static System.Data.DataTable SchoolYears
        {
            get
            {
                if (schoolYears == null)
                {
                    // Built once on first read and kept. ID holds the starting year and Name the
                    // label, and later changes to the school-year values do not rebuild the table.
                    schoolYears = new System.Data.DataTable("SchoolYear");
                    schoolYears.Columns.Add("ID", typeof(Int16));
                    schoolYears.Columns.Add("Name", typeof(String));

                    System.Data.DataRow newRow = null;
                    // The range is inclusive from FirstSchoolYear to GetLastSchoolYear. For 2020
                    // to 2022 it gives 2020 "2020/21", 2021 "2021/22" and 2022 "2022/23". With no
                    // first year (the sentinel) it starts at CurrentSchoolYear.
                    for (Int16 i = GetLastSchoolYear(), j = FirstSchoolYear < 0 ? CurrentSchoolYear : FirstSchoolYear; j < i + 1; j++)
                    {
                        newRow = schoolYears.NewRow();
                        newRow[0] = j;
                        // The label joins the year with the last two digits of the following year.
                        newRow[1] = j.ToString() + "/" + Convert.ToString(j + 1).Substring(2, 2);
                        schoolYears.Rows.Add(newRow);
                    }
                }

                return schoolYears;
            }
        }

        /// <summary>
        /// Initializes the remote.
        /// </summary>
        /// <returns></returns>
        public static bool InitializeRemote()
        {
            // Registry values are written first. The Remote is then built from a three-item start
            // array whose last item ImageInfo derives from an embedded image.
            RegistryValues.SetRemValues();
            r = new Remote(new String[] { "Start", "LoPolis_1", ImageInfo(Properties.Resources.LoPolis_1) }, false);
            // The success flag is the Remote's own IsCorect, not anything checked here.
            return r.IsCorect;
        }

        /// <summary>
        /// Logs the on.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        public static bool LogOn(string[] args)
        {
            // The error outputs from Prijava are received here but not used.
            MsgAction? msgAction;
            String msgText;

            // args[0] is the user name, args[1] the password with a marker sequence turned into
            // spaces, and args[2] the expected user ID. Fewer than three items throws
            // IndexOutOfRangeException.
            bool loggedOn = Prijava(args[0], args[1].Replace(@"@⅞", " "), true, true, out msgAction, out msgText); //PrepisiZeton

            if (loggedOn)
            {
                // Logon counts only when the logged-on user's UporabID, as a string, equals
                // args[2].
                if (args[2] == up.UporabID.ToString())
                {
                    return true;
                }
            }

            if (loggedOn)
            {
                // If logon worked but for a different user ID, that session is logged off again
                // before false is returned.
                if (args[2] != up.UporabID.ToString())
                {
                    Odjava();
                }
            }
            return false;
        }

        /// <summary>
        /// Prijavas the specified uporabnik.
        /// </summary>
        /// <param name="Uporabnik">The uporabnik.</param>
        /// <param name="Geslo">The geslo.</param>
        /// <param name="PrepisiZeton">if set to <c>true</c> [prepisi zeton].</param>
        /// <param name="ErrorID">The err or ID.</param>
        /// <param name="ErrorString">The err or string.</param>
        /// <returns></returns>
        public static bool Prijava(String Uporabnik, String Geslo, bool PrepisiZeton, out MsgAction? ErrorID, out String ErrorString)
        {
            // Forwards with GesloEncrypt true, so the password is always encrypted before it is
            // sent.
            return (Prijava(Uporabnik, Geslo, PrepisiZeton, true, out ErrorID, out ErrorString));
        }

        /// <summary>
        /// Prijavas the specified uporabnik.
        /// </summary>
        /// <param name="Uporabnik">The uporabnik.</param>
        /// <param name="Geslo">The geslo.</param>
        /// <param name="PrepisiZeton">if set to <c>true</c> [prepisi zeton].</param>
        /// <param name="GesloEncrypt">if set to <c>true</c> [geslo encrypt].</param>
        /// <param name="ErrorID">The err or ID.</param>
        /// <param name="ErrorString">The err or string.</param>
        /// <returns></returns>
        public static bool Prijava(String Uporabnik, String Geslo, bool PrepisiZeton, bool GesloEncrypt, out MsgAction? ErrorID, out String ErrorString)
        {
            ErrorID = null;
            ErrorString = null;
            // The same geslok value is sent in both UporabPrijava calls.
            String geslok = GesloEncrypt ? Crypto.Encrypt(Geslo) : Geslo;
            // The login type is passed as a boxed Int32. PrepisiZeton swaps it for the
            // WinLogosNePreverjaj_ type.
            Object vrstaPrijave = (Int32)TipLp.WinLogos_;
            if (PrepisiZeton)
                vrstaPrijave = (Int32)TipLp.WinLogosNePreverjaj_;

            // First call. Any MsgAction of 0 or above is a failure, and its action and message are
            // passed out unchanged.
            IUporab up1 = r.UporabPrijava(Uporabnik, geslok, vrstaPrijave);
            if ((up1.MsgAction > -1))
            {
                ErrorID = (MsgAction)up1.MsgAction;
                ErrorString = up1.Msg;
                return false;
            }

            String userCertString = null;
            // For the three certificate login types, a local certificate must be found and pass
            // the sign-and-verify check before the second call is made.
            if (AliJeCertifikatnaPrijava(up1.TipPrijaveID))
            {
                if (!PreveriCertifikat(up1.CertifikatSerijskaStevilka, out userCertString, out ErrorID, out ErrorString))
                {
                    return false;
                }
            }

            // In the second call the third argument is no longer the login type. It is the
            // encrypted base64 certificate for certificate logins, or the encrypted Parm from the
            // first reply otherwise.
            IUporab up2 = r.UporabPrijava(Uporabnik, geslok, AliJeCertifikatnaPrijava(up1.TipPrijaveID) ? Crypto.Encrypt(userCertString) : Crypto.Encrypt(up1.Parm));
            if ((up2.MsgAction > -1))
            {
                ErrorID = (MsgAction)up2.MsgAction;
                ErrorString = up2.Msg;
                return false;
            }

            // On success the session is replaced as a whole: up, db, UstanovaID and NewProgram.
            // The cached school years, catalogue and module list are not cleared here.
            up = new Uporabnik(up2);
            db = new DB(r, up2);
            UstanovaID = up.UstanovaID;
            NewProgram = up.PersonID != null;
            RegistryValues.SetLoPolisValues(false);

            // MsgAction -2 passes the failure check above, because only values greater than -1
            // fail, and it marks RojstniDan.
            RojstniDan = up2.MsgAction == -2;
            RojstniDanBesedilo = RojstniDan ? String.Copy(up2.Msg) : "";

            return true;
        }

        /// <summary>
        /// Odjavas this instance.
        /// </summary>
        public static void Odjava()
        {
            // Uses the UporabID and the Z1 and Z2 values of the current `up`, so it needs a prior
            // successful Prijava.
            r.UporabOdjava(up.UporabID, up.Z1, up.Z2);
            RegistryValues.ClearRegistryValues();
        }

        /// <summary>
        /// Modulies the name.
        /// </summary>
        /// <returns></returns>
        public static String ModulName(String ModulID)
        {
            // Rows.Find looks up by the Moduli table's primary key. An unknown ID returns an empty
            // string.
            DataRow drModul = Catalogue.Moduli.Rows.Find(ModulID);
            if (drModul != null)
            {
                return drModul["Ime"].ToString();
            }
            return "";
        }

        /// <summary>
        /// Modulies the pravica.
        /// </summary>
        /// <param name="ModulID">The modul ID.</param>
        /// <returns></returns>
        public static bool ModulPravica(String ModulID)
        {
            // Permission checks all go through the user-rights rules in ModulPravicaFromUporab.
            return ModulPravicaFromUporab(ModulID);
        }

        /// <summary>
        /// Modulies the pravica from uporab.
        /// </summary>
        /// <param name="ModulID">The modul ID.</param>
        /// <returns></returns>
        public static bool ModulPravicaFromUporab(String ModulID)
        {
            // The order of checks matters. Modules that need no permission check pass even for
            // non-administrators, and administrator-only modules fail before any rights list is
            // consulted.
            if (!Catalogue.MustCheckIfUserHasPermission(ModulID))
            {
                return true;
            }

            if (Catalogue.MustCheckIfUserIsAdministrator(ModulID) && !up.Administrator)
            {
                return false;
            }

            // Access is granted if any one of the module's sub-modules is found in the relevant
            // rights list.
            List<string> submodules = Catalogue.GetSubModules(ModulID);

            for (int i = 0; i < submodules.Count; i++)
            {
                // NewProgram users are checked against the list from GetUserModuls. Others are
                // checked against the rights carried in up. An ID counts only whole, between ';'.
                if (NewProgram)
                {
                    // Wrapping both sides in ';' matches whole IDs only. Rights "3;12" become
                    // ";3;12;", which contains ";12;" but not ";1;".
                    if ((";" + UserModuls + ";").IndexOf(";" + submodules[i] + ";") > -1)
                    {
                        return true;
                    }
                }
                else
                {
                    if ((";" + up.ModulPravica + ";").IndexOf(";" + submodules[i] + ";") > -1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Modulies the pravica ali ima ustanova modul.
        /// </summary>
        /// <param name="ModulID">The modul ID.</param>
        /// <returns></returns>
        public static bool ModulPravicaAliImaUstanovaModul(String ModulID)
        {
            if (!Catalogue.MustCheckIfOrganizationHasPermission(ModulID))
            {
                return true;
            }

            List<string> submodules = Catalogue.GetSubModules(ModulID);

            for (int i = 0; i < submodules.Count; i++)
            {
                // Same whole-ID match, but against the organisation's AdministratorPravice string
                // rather than the user's rights.
                if ((";" + Catalogue.AdministratorPravice + ";").IndexOf(";" + submodules[i] + ";") > -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the modul ID from control.
        /// </summary>
        /// <param name="ControlTag">The control tag.</param>
        /// <returns>if (List&lt;string&gt; ModulTag[0] - ModulID, ModulTag[1] - Pravica</returns>
        public static string[] GetModulIDFromControlTag(object ControlTag)
        {
            // A null tag returns a two-item array of nulls, so callers can still index [0] and
            // [1].
            if (ControlTag == null)
            {
                return new string[2];
            }
            String[] tagSplit = ControlTag.ToString().Split(';');

            string moduleId = tagSplit[0];
            // A tag "M5;R" gives {"M5","R"}, and a tag "M5" gives {"M5","M5"}. Parts after the
            // second are ignored.
            string permission = tagSplit.Length > 1 ? tagSplit[1] : tagSplit[0];

            return new string[] { moduleId, permission };
        }

        #region updater
        
        /// <summary>
        /// Starts the main app.
        /// </summary>
        /// <returns></returns>
        public static bool StartMainAppUpdate(String[] args)
        {
            // Null or empty args are accepted; otherwise exactly four arguments are required.
            if (args != null && args.Length > 0 && args.Length != 4)
                return false;

            // The splash form is closed only when UpdateFiles reports true. Any error while
            // closing it is swallowed.
            if (Updater.UpdateFiles("_OS"))
            {
                try
                {
                    FrmSplashScreen.Close();
                }
                catch { }

                // Pending window messages are processed so the splash close takes effect before
                // returning.
                Application.DoEvents();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the procces.
        /// </summary>
        /// <param name="ProcesName">Name of the proces.</param>
        public static void StartProcces(String ProcesName)
        {
            try
            {
                // Only FileName is set, so the target is started with the remaining default
                // StartInfo settings.
                Process NewProcess = new Process();
                NewProcess.StartInfo.FileName = ProcesName;
                NewProcess.EnableRaisingEvents = false;
                NewProcess.Start();
            }
            catch
            {
                // Any failure shows a generic error box and nothing is rethrown.
                MessageBox.Show(Errors.ErrorOccurred, Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts the procces.
        /// </summary>
        /// <param name="ProcesName">Name of the procces.</param>
        /// <param name="Program">The program.</param>
        public static void StartProcces(String ProcesName, string Program)
        {
            try
            {
                Process NewProcess = new Process();

                // With a Program given, it runs with ProcesName as its argument; with null,
                // ProcesName itself is started.
                if (Program != null)
                {
                    NewProcess.StartInfo.FileName = Program;
                    NewProcess.StartInfo.Arguments = ProcesName;
                }
                else
                {
                    NewProcess.StartInfo.FileName = ProcesName;
                }

                NewProcess.EnableRaisingEvents = false;
                NewProcess.Start();
            }
            catch
            {
                // If starting Program fails, ProcesName is started directly. If that fails too,
                // the one-argument overload shows the error box.
                StartProcces(ProcesName);
            }
        }
        
        #endregion

        #region uporabsi metode
        
        /// <summary>
        /// Fills the status strip.
        /// </summary>
        /// <param name="ss">The ss.</param>
        public static void FillStatusStrip(StatusStrip ss)
        {
            // Find with true also searches nested items, and only the first match is updated.
            ToolStripItem[] tmp = ss.Items.Find("tsslUporabnik", true);

            // The label is created only on the first call. Later calls update it in place, so no
            // duplicates are added.
            if (tmp.Length == 0)
            {
                // Create ToolStripStatusLabel.
                ToolStripStatusLabel tsslUporabnik = new ToolStripStatusLabel();
                tsslUporabnik.Image = LoPolis.LoPolisMain.Properties.Resources.vprasaj;
                tsslUporabnik.Name = "tsslUporabnik";
                tsslUporabnik.Size = new System.Drawing.Size(70, 17);

                if (up != null)
                {
                    // Spol "M" or "Ž" chooses a person icon. Any other value, or a null `up`,
                    // keeps the question-mark image.
                    if (up.Spol == "M")
                    {
                        tsslUporabnik.Image = LoPolis.LoPolisMain.Properties.Resources.DelavecM_16_png;
                    }
                    else if (up.Spol == "Ž")
                    {
                        tsslUporabnik.Image = LoPolis.LoPolisMain.Properties.Resources.DelavecZ_16_png;
                    }

                    // An empty Priimek drops the extra space, giving "Ime - Naziv". Reading
                    // Catalogue here may build it on first use.
                    string priimek = up.Priimek == "" ? "" : " " + up.Priimek;
                    tsslUporabnik.Text = up.Ime + priimek + " - " + Catalogue.UstanovaNaziv;
                }

                // Add ToolStripStatusLabel to the StatusStrip.
                ss.Items.AddRange(new ToolStripItem[] {tsslUporabnik});
            }
            else
            {
                tmp[0].Image = LoPolis.LoPolisMain.Properties.Resources.vprasaj;
                tmp[0].Size = new System.Drawing.Size(70, 17);

                if (up != null)
                {
                    if (up.Spol == "M")
                    {
                        tmp[0].Image = LoPolis.LoPolisMain.Properties.Resources.DelavecM_16_png;
                    }
                    else if (up.Spol == "Ž")
                    {
                        tmp[0].Image = LoPolis.LoPolisMain.Properties.Resources.DelavecZ_16_png;
                    }

                    string priimek = up.Priimek == "" ? "" : " " + up.Priimek;
                    tmp[0].Text = up.Ime + priimek + " - " + Catalogue.UstanovaNaziv;
                }
            }

            // The render mode is set on both the create path and the update path.
            ss.RenderMode = ToolStripRenderMode.Professional;
        }

        /// <summary>
        /// Validates the email.
        /// </summary>
        /// <param name="s">The filter value.</param>
        /// <returns></returns>
        public static bool ValidateEmail(String s)
        {
            // The pattern allows a local part of letters, digits, '_', '-' and '.'. The domain is
            // either a bracketed dotted-number prefix or dot-terminated labels, followed by 2–4
            // letters or 1–3 digits and an optional closing bracket.
            StringBuilder sb = new StringBuilder();
            sb.Append(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}");
            sb.Append(@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+");
            sb.Append(@"\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            Regex pattern = new Regex(sb.ToString());

            Boolean retValue = false;

            // Regex.IsMatch throws ArgumentNullException when s is null.
            if (pattern.IsMatch(s))
            {
                retValue = true;
            }
            else
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Gets the resource image.
        /// </summary>
        /// <param name="res">The image name.</param>
        /// <returns></returns>
        public static Image GetResourceImage(String res)
        {
            // When the name is not found, ResourceManager returns null and a placeholder image is
            // returned.
            Object tmp = Properties.Resources.ResourceManager.GetObject(res);

            if (tmp != null)
                return (Image)(tmp);

            return Properties.Resources.Navodila_ni_slike;
        }

        /// <summary>
        /// Sets the culture on thread.
        /// </summary>
        /// <param name="cultureId">The culture id.</param>
        public static void SetCultureOnThread(CultureId cultureId)
        {
            // Slovenian maps to sl-SI and Serbian to sr-Cyrl-CS. Any other id passes an empty
            // name, which gives the invariant culture.
            if (cultureId == CultureId.Slovenian_)
            {
                SetCultureOnThread("sl-SI");
            }
            else if (cultureId == CultureId.Serbian_)
            {
                SetCultureOnThread("sr-Cyrl-CS");
            }
            else
            {
                SetCultureOnThread("");
            }
        }

        /// <summary>
        /// Sets the culture on thread.
        /// </summary>
        /// <param name="language">The language.</param>
        public static void SetCultureOnThread(String language)
        {
            try
            {
                // Only the current thread's culture and UI culture change. An unknown name throws,
                // and the empty catch leaves both as they were.
                CultureInfo ci = CultureInfo.CreateSpecificCulture(language);
                Thread.CurrentThread.CurrentCulture = ci;
                Thread.CurrentThread.CurrentUICulture = ci;
            }
            catch { }
        }

        /// <summary>
        /// Gets a value indicating whether [design mode].
        /// </summary>
        /// <value><c>true</c> if [design mode]; otherwise, <c>false</c>.</value>
        public static bool DesignMode
        {
            get
            {
                // True only when the host process is named devenv.
                return Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

        /// <summary>
        /// Determines whether [is administrator] [the specified organization id].
        /// </summary>
        /// <param name="organizationId">The organization id.</param>
        /// <returns>
        ///   <c>true</c> if [is administrator] [the specified organization id]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsAdministrator(Int32 organizationId)
        {
            // ISNULL turns a NULL flag into false. No matching row returns a null scalar, which
            // also yields false. The user is taken from db.UpID.
            Object isAdministrator = db.Scalar(@"SELECT ISNULL(IsAdministrator, CAST(0 AS bit))
FROM            dbo.UserOrganization2
WHERE        (UserID = @UserID) AND (OrganizationID = @OrganizationID);", new Parameter("UserID", db.UpID), new Parameter("OrganizationID", organizationId));

            return isAdministrator != null && (Boolean)isAdministrator;
        }

        #endregion

        #region prijave
        
        /// <summary>
        /// Ales the je certifikatna prijava.
        /// </summary>
        /// <param name="tipPrijaveID">The tip prijave ID.</param>
        /// <returns></returns>
        private static bool AliJeCertifikatnaPrijava(Byte tipPrijaveID)
        {
            // Exactly these three login types need the local certificate check.
            return (tipPrijaveID == (Byte)LpPrijavaTip.WinLogosSoftwareToken || tipPrijaveID == (Byte)LpPrijavaTip.WinLogosHardwareToken || tipPrijaveID == (Byte)LpPrijavaTip.WinLogosCRDOP);
        }

        /// <summary>
        /// Preveris the certifikat.
        /// </summary>
        /// <param name="CertifikatSerijskaStevilka">The certifikat serijska stevilka.</param>
        /// <param name="UserCerString">The user cer string.</param>
        /// <param name="ErrorID">The err or ID.</param>
        /// <param name="ErrorString">The err or string.</param>
        /// <returns></returns>
        private static bool PreveriCertifikat(String CertifikatSerijskaStevilka, out String UserCerString, out MsgAction? ErrorID, out String ErrorString)
        {
            X509Certificate2 foundCertificate = null;

            String[] cslStringArray = CertifikatSerijskaStevilka.Split(';');

            for (int i = cslStringArray.Length - 1; i >= 0; i--) //The most used certificates are the last in the string
            {
                foundCertificate = CertificateManager.GetCertificateFromStore(cslStringArray[i]);
                if (foundCertificate != null)
                {
                    break;
                }
            }

            if (foundCertificate == null)
            {
                // When no serial number matches, a lookup without a serial is tried.
                foundCertificate = CertificateManager.GetCertificateFromStore();
            }

            if (foundCertificate == null)
            {
                UserCerString = null;
                ErrorID = MsgAction.PonovnaPrijava;
                ErrorString = "Napaka pri preverjanju digitalnega potrdila.\n\n\nPodrobnosti:\nDigitalno potrdilo ni bilo izbrano.";
                return false;
            }

            try
            {
                // Signing and verifying a fixed short message with the found certificate must
                // succeed. Any exception becomes a PonovnaPrijava error carrying the exception
                // text.
                CertificateManager.SignAndVerifyMessageByOneUser("X", foundCertificate);
            }
            catch (Exception exc)
            {
                UserCerString = null;
                ErrorID = MsgAction.PonovnaPrijava;
                ErrorString = "Napaka pri preverjanju digitalnega potrdila.\n\n\nPodrobnosti:\n" + exc.Message;
                return false;
            }

            // The raw certificate bytes, base64-encoded, are what Prijava encrypts for the second
            // logon call.
            UserCerString = Convert.ToBase64String(foundCertificate.RawData);

            ErrorID = MsgAction.UspesnaPrijava;
            ErrorString = "";

            return true;
        }
        
        #endregion

        #region helpers
        
        /// <summary>
        /// Images the info.
        /// </summary>
        /// <param name="Image">The image.</param>
        /// <returns></returns>
        internal static String ImageInfo(Image Image)
        {
            // Reads bytes of the image saved as GIF and appends them as characters, starting at an
            // offset equal to the image height.
            String retVal = "";
            int cnt = Image.Height;
            int division = 32;
            MemoryStream MemStr = new MemoryStream();
            Image.Save(MemStr, System.Drawing.Imaging.ImageFormat.Gif);
            // Each pass reads from offset cnt, so the text grows to 8, then 15, then 24 characters
            // before the loop exits. Offsets past the stream end throw.
            do
            {
                if (retVal.Length > 2)
                {
                    // After the first pass, the start offset moves forward by the character code
                    // of the last character appended.
                    cnt += retVal.ToCharArray()[retVal.ToCharArray().Length - 1];
                }

                // Each pass reads at most nine bytes and stops early when the length reaches 8 or
                // 15; no stop applies on the third pass.
                for (int i = cnt; i < cnt + (division / 4) + 1; i++)
                {
                    retVal += (char)MemStr.ToArray()[i];

                    if (retVal.Length == division / 4 * 2 - 1 || retVal.Length == division / 4)
                    {
                        break;
                    }
                }
            }
            while (retVal.Length < 23);

            return retVal;
        }
        
        #endregion

        /// <summary>
        /// Int16.MinValue is the not-loaded sentinel the year properties test with "&lt; 0".
        /// </summary>
        private static short schoolYear = Int16.MinValue;
        private static short firstSchoolYear = Int16.MinValue;
        private static short lastSchoolYear = Int16.MinValue;
        /// <summary>
        /// Set by Prijava when the user has a PersonID. It selects both the CurrentSchoolYear
        /// source and the rights list used in ModulPravicaFromUporab.
        /// </summary>
        public static bool NewProgram = false;
        private static System.Data.DataTable schoolYears;

        /// <summary>
        /// Null makes the next UserModuls read rebuild the string.
        /// </summary>
        private static string userModuls = null;

        /// <summary>
        /// Gets or sets the catalogue.
        /// </summary>
        /// <value>The catalogue.</value>
        public static LoPolis.LoPolisMain.Common.Catalogue Catalogue
        {
            get
            {
                // Built on first read from the UstanovaID and CurrentSchoolYear of that moment.
                // Later changes do not rebuild it unless the setter assigns a new instance.
                if ((catalogue == null))
                {
                    catalogue = new LoPolis.LoPolisMain.Common.Catalogue(UstanovaID, CurrentSchoolYear);
                }
                return catalogue;
            }
            set
            {
                if ((catalogue == value))
                {
                    return;
                }

                catalogue = value;
            }
        }

        /// <summary>
        /// The prerequisite manager.
        /// </summary>
        private static LoPolis.LoPolisMain.Common.PrerequisiteManager prerequisiteManager;

        /// <summary>
        /// Gets the prerequisite manager.
        /// </summary>
        /// <value>The prerequisite manager.</value>
        public static LoPolis.LoPolisMain.Common.PrerequisiteManager PrerequisiteManager
        {
            
            get
            {
                // Created on first read. The setter ignores assignment of the instance already
                // held.
                if ((prerequisiteManager == null))
                {
                    prerequisiteManager = new LoPolis.LoPolisMain.Common.PrerequisiteManager();
                }

                return prerequisiteManager;
            }
            set
            {
                if ((prerequisiteManager == value))
                {
                    return;
                }

                prerequisiteManager = value;
            }
        }
    }// end of cm
    #endregion
}
