/*
 * Starts the desktop client: it quits early if a main window is already open, a remote link cannot
 * be set up, or the connection fails even after Updater.ScanTemp. It then either hands off to the
 * external updater and ends this process, or logs the user on from the arguments or a dialog and
 * runs frmMain. Unhandled UI-thread exceptions are written to dbo.NAD_Napaka under module "_OS"
 * and shown with a reference number. The Exception overload logs the same details without any
 * message box and without exiting.
 */
using System;
using System.Windows.Forms;
using System.Text;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Utils;
using System.Data;
using System.Diagnostics;

namespace LoPolis.LoPolisMain
{
    internal static class Program
    {
        internal static Logos.Mediator.Enums.DbCountry DbCountry = Logos.Mediator.Enums.DbCountry.Slovenia;
        internal static Logos.Mediator.Enums.DbName DbName = Logos.Mediator.Enums.DbName.Slovenia;
        /// <summary>
        /// Main passes this to cm.SetCultureOnThread before the first message box, so the error
        /// strings shown on startup are in this culture.
        /// </summary>
        internal static Logos.Mediator.Enums.CultureId CurrentCultureId = Logos.Mediator.Enums.CultureId.Slovenian_;

        [STAThread]
		
        static void Main(string[] args)
        {
            Application.SetCompatibleTextRenderingDefault(false);

            // Only one main window is allowed. A second launch ends here before touching the temp
            // folder or the connection.
            bool isOpen = LoPolisProcess.IsMainWindowOpened();
            if (isOpen)
            {
                Application.Exit();
                return;
            }
               

            LoPolis.LoPolisMain.Common.Updater.ScanTemp();

            cm.SetCultureOnThread(CurrentCultureId);

            // If InitializeRemote fails, the user gets a login error and the program stops. No
            // connection check or update check runs.
            bool isRemote = cm.InitializeRemote();

            if (!isRemote)
            {
                MessageBox.Show(Strings.Errors.CantLogin + "!", Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            bool isConn = cm.r.IsConnection();
            if (!isConn)
            {
                // Second chance when IsConnection is false. The program continues only if ScanTemp
                // reports success and IsConnection is now true.
                bool res = LoPolis.LoPolisMain.Common.Updater.ScanTemp();
                
                if (!res || !cm.r.IsConnection())
                {
                    MessageBox.Show(Strings.Errors.ConnectionBroken, Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
            }

            DbCountry = Logos.Mediator.DbInfo.GetDbCountry(DbName);

            //Update LoPolis
            bool noUpt;
            // When an update is due, the program never logs on or opens the main form. It starts
            // LoPolis.OsnUpdate.exe from the startup folder with the argument "LoPolis_UPD", then
            // ends itself.
            if (cm.StartMainAppUpdate(args))
            {
                //Update
                Process actProc = null;
                try
                {
                    // The handle is taken before the updater starts, so the process can be killed
                    // right after the launch. If the lookup fails, actProc stays null and the Kill
                    // calls are skipped.
                    actProc = Process.GetCurrentProcess();
                }
                catch 
                {
                }
                try
                {
                    Process.Start(Application.StartupPath + "\\LoPolis.OsnUpdate.exe", "LoPolis_UPD");
                    try
                    {
                        
                        // Killing the current process ends it at once, so the Application.Exit
                        // below only runs if Kill throws.
                        if (actProc != null)
                            actProc.Kill();
                    }
                    catch
                    {
                    }
                    
                    try
                    {
                        Application.Exit();
                    }
                    catch
                    {
                    }
                }
                catch (Exception ex)
                {
                    // A failed launch goes through the logging overload, which writes to
                    // NAD_Napaka without a message box. The process then exits.
                    Application_ThreadException(ex);
                    Application.Exit();
                    try
                    {
                        if (actProc != null)
                            actProc.Kill();
                    }
                    catch
                    {
                    }
                }
                return;
            }
            else
            {
                noUpt = true;

                // Exactly four arguments means a logon from the command line. If cm.LogOn fails,
                // or the count is anything else, the frmLogOn dialog is shown instead.
                if (args.Length == 4)
                    noUpt = !cm.LogOn(args);

                if (noUpt)
                {
                    frmLogOn logForm = new frmLogOn();
                    
                    // Closing or cancelling the logon dialog ends the program without a main form.
                    if (logForm.ShowDialog() != DialogResult.OK)
                    {
                        Application.Exit();
                        return;
                    }
                }

                // The handler is attached only here, so exceptions thrown earlier in Main are not
                // caught by it.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

                Application.Run(cm.frmMain = new frmMain());
            }
        }

        /// <summary>
        /// Nothing happens when cm.db is null, not even Application.Exit. Otherwise the full
        /// exception chain is saved, the user sees a reference number, and the application exits.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if (cm.db != null)
            {
                try
                {
                    Exception ex = e.Exception;
                    StringBuilder exMessage = new StringBuilder();
                    exMessage.Append("Source: " + ex.Source + "\r\n");
                    exMessage.Append("Message: " + ex.Message + "\r\n");
                    exMessage.Append("StackTrace:\r\n" + ex.StackTrace + "\r\n");
                    Exception exInner = ex.InnerException;
                    // Each inner exception is added after a dashed separator, in order from outer
                    // to inner, with the same three fields.
                    while (exInner != null)
                    {
                        exMessage.Append("\r\n-------------------------------------\r\n");
                        exMessage.Append("Source: " + exInner.Source + "\r\n");
                        exMessage.Append("Message: " + exInner.Message + "\r\n");
                        exMessage.Append("StackTrace:\r\n" + exInner.StackTrace + "\r\n");
                        exInner = exInner.InnerException;
                    }
                    int Napd = -1;
                    // A message ending in ";%" plus a number names an existing error row. For
                    // "Save failed;%42", Substring(ixNap + 2) gives "42", so Napd = 42. If the
                    // text after ";%" is not a number, Convert throws and Napd stays -1.
                    int ixNap = ex.Message.IndexOf(";%");
                    if (ixNap > -1)
                    {
                        try
                        {
                            Napd = Convert.ToInt32(ex.Message.Substring(ixNap + 2));
                        }
                        catch { };
                    }
                    bool noNapd = false;
                    int indxNapd = 100;

                    object cExists;
                    if (Napd > -1)
                    {
                        cExists = cm.db.Scalar("SELECT NapakaID FROM dbo.NAD_Napaka WHERE NapakaID = @NapakaID;",
                                new Logos.Mediator.Parameter("@NapakaID", SqlDbType.Int, Napd));

                        // If the numbered row exists, it is overwritten with the new text, user
                        // and time, and its ID becomes the reference number. If no row has that
                        // ID, a new row is inserted instead.
                        if (cExists != null)
                        {
                            cm.db.Execute("UPDATE dbo.NAD_Napaka SET ModulID = @ModulID, Opis = @Opis, KreUporabID = @KreUporabID, " +
                                            "KreCas = GETDATE() WHERE NapakaID = @NapakaID;",
                                new Logos.Mediator.Parameter("@ModulID", SqlDbType.Char, "_OS"),
                                new Logos.Mediator.Parameter("@Opis", SqlDbType.NText, exMessage.ToString()),
                                new Logos.Mediator.Parameter("@KreUporabID", SqlDbType.Int, cm.up.UporabID),
                                new Logos.Mediator.Parameter("@NapakaID", SqlDbType.Int, Napd));
                            indxNapd = Napd;
                        }
                        else
                        {
                            noNapd = true;
                        }
                    }
                    else
                    {
                        noNapd = true;
                    }
                    if (noNapd)
                    {
                        // The SELECT SCOPE_IDENTITY() in the same batch returns the ID of the row
                        // just inserted. That ID becomes the reference number shown to the user.
                        cExists = cm.db.Scalar("INSERT INTO dbo.NAD_Napaka(ModulID, Opis, KreUporabID, KreCas) " +
                                                "VALUES(@ModulID, @Opis, @KreUporabID, GETDATE());" +
                                                "SELECT SCOPE_IDENTITY();",
                                new Logos.Mediator.Parameter("@ModulID", SqlDbType.Char, "_OS"),
                                new Logos.Mediator.Parameter("@Opis", SqlDbType.NText, exMessage.ToString()),
                                new Logos.Mediator.Parameter("@KreUporabID", SqlDbType.Int, cm.up.UporabID));

                        try
                        {
                            // If the scalar cannot be converted, the exception is swallowed and
                            // indxNapd keeps its starting value of 100.
                            indxNapd = Convert.ToInt32(cExists);
                        }
                        catch { };
                    }
                    
                    MessageBox.Show(Strings.Errors.Error + ".\r\n" + Strings.Errors.ErrorReferenceNumber + ": " + indxNapd, Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch
                {
                    // Any failure while logging falls back to showing the whole exception text,
                    // with no reference number.
                    MessageBox.Show(Strings.Errors.Error + ".\r\n" + e.Exception.ToString(), Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Application.Exit();
            }
        }


        /// <summary>
        /// Used from Main when starting the updater fails. It inserts a new row with the exception
        /// chain and never reads a ";%" number. Every failure is swallowed, and nothing is shown to
        /// the user.
        /// </summary>
        internal static void Application_ThreadException(Exception e)
        {
            if (cm.db != null)
            {
                try
                {
                    Exception ex = e;
                    StringBuilder exMessage = new StringBuilder();
                    exMessage.Append("Source: " + ex.Source + "\r\n");
                    exMessage.Append("Message: " + ex.Message + "\r\n");
                    exMessage.Append("StackTrace:\r\n" + ex.StackTrace + "\r\n");
                    Exception exInner = ex.InnerException;
                    while (exInner != null)
                    {
                        exMessage.Append("\r\n-------------------------------------\r\n");
                        exMessage.Append("Source: " + exInner.Source + "\r\n");
                        exMessage.Append("Message: " + exInner.Message + "\r\n");
                        exMessage.Append("StackTrace:\r\n" + exInner.StackTrace + "\r\n");
                        exInner = exInner.InnerException;
                    }
                    cm.db.Execute("INSERT INTO dbo.NAD_Napaka(ModulID, Opis, KreUporabID, KreCas) VALUES(@ModulID, @Opis, @KreUporabID, GETDATE());",
                            new Logos.Mediator.Parameter("@ModulID", SqlDbType.Char, "_OS"),
                            new Logos.Mediator.Parameter("@Opis", SqlDbType.NText, exMessage.ToString()),
                            new Logos.Mediator.Parameter("@KreUporabID", SqlDbType.Int, cm.up.UporabID));
                }
                catch 
                {
                }
            }
        }
    }
}
