/*
 * Finds and controls running Lo.Polis processes by name. It brings an already open main window to
 * the front, checks whether a module's executable or a named program is running and how many
 * copies, builds a prompt listing the running modules, and closes them. Module names come from
 * rows of the cm.Catalogue tables. Rows are looked up by key with Rows.Find, or matched by prefix
 * with a DataTable.Select LIKE filter whose value is escaped by EscapeLikeValue. IsLoPolisProcess
 * tries the executable table, then the help table, then the advertisement table;
 * KateriProgramiTecejo and ZapriOstaleLoPolisPrograme call it for each process they enumerate.
 * Errors from enumeration and table queries are caught and turn into a null or false result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LoPolis.LoPolisMain.Common
{
    /// <summary>
    /// Only static helpers; the sole members besides methods are the imported user32 functions.
    /// </summary>
    class LoPolisProcess
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Preveri če ima kdor program Lo.Polis že odprt Main okno (in ga iz ozadja prikaže)
        /// </summary>
        public static bool IsMainWindowOpened()
        {
            // The current process is skipped by Id, so true means some other process named
            // LoPolis_1 is running.
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName("LoPolis_1");
            foreach (Process process in processes)
            {
                if (currentProcess.Id != process.Id)
                {
                    IntPtr hWnd = IntPtr.Zero;
                    // The handle comes from FindWindow by class name and the title Lo.Polis; when
                    // no window matches, it is IntPtr.Zero.
                    hWnd = FindWindow("WindowsForms10.Window.8.app.0.33c0d9d", "Lo.Polis");

                    // In Win32, 5 is SW_SHOW and 9 is SW_RESTORE, so the window is shown and, if
                    // minimized, restored before it gets the foreground.
                    ShowWindowAsync(hWnd, 5);
                    ShowWindowAsync(hWnd, 9);
                    SetForegroundWindow(hWnd);

                    // Returns on the first other instance without looking at the rest.
                    return true;
                }
            }
            return false;
        }

        public static string GetModulFile(string modul)
        {
            // Rows.Find searches by the table's primary key; a missing row and a DBNull Naziv both
            // give null.
            System.Data.DataRow rowModul = cm.Catalogue.ModulExeDatoteka.Rows.Find(modul);
            if (rowModul == null || rowModul["Naziv"] == DBNull.Value)
                return null;

            return rowModul["Naziv"].ToString();
        }

        /// <summary>
        /// Preveri, če je tak Modul 'tekel'
        /// </summary>
        public static bool AliTaModulTece(string modul)
        {
            System.Data.DataRow rowModul = cm.Catalogue.ModulExeDatoteka.Rows.Find(modul);
            // An unknown module gives false without enumerating any processes.
            if (rowModul == null) return false;

            string exeFile = rowModul["Naziv"].ToString();

            // For example, "Modul.Adm.exe" becomes "Modul.Adm", which matches ProcessName, since
            // ProcessName has no extension; a Naziv without a dot stays as it is.
            return AliTaProgramTece(System.IO.Path.GetFileNameWithoutExtension(exeFile));
        }


        /// <summary>
        /// Preveri, če je tak program tekel
        /// </summary>
        public static bool AliTaProgramTece(string program)
        {
            try
            {
                Process[] processlist = Process.GetProcesses();

                foreach (Process process in processlist)
                {
                    // Both sides are upper-cased, so the match ignores case; a null program throws
                    // inside the try and so yields false.
                    if (process.ProcessName.ToUpper() == program.ToUpper())
                        return true;
                }
            }
            catch { }
            
            return false;
        }

        /// <summary>
        /// preveri, če je kje podka nek program tekel in katera tečejo več kot jedno dat
        /// </summary>
        public static bool AliTaProgramTece(string program, bool aliJeLahkoZeAktiven)
        {
            // n counts every process with that name, including the calling process if its name
            // matches.
            int n = 0;
            try
            {
                Process[] processlist = Process.GetProcesses();

                foreach (Process process in processlist)
                {
                    if (process.ProcessName.ToUpper() == program.ToUpper())
                        n++;
                }
            }
            catch
            {
            }
            // With aliJeLahkoZeAktiven set, one running copy is allowed, so true needs at least
            // two; otherwise one is enough. Example: n = 1 gives false with the flag set and true
            // without it.
            if (aliJeLahkoZeAktiven)
            {
                // ok je lahko že aktiviran
                if (n <= 1)
                    return false;
            }
            else
            {
                if (n <= 0)
                    return false;
            }
            return true;

        }

        /// <summary>
        /// Vrne pesek s programi ki se izvajajo
        /// </summary>
        public static string KateriProgramiTecejo()
        {
            string moduleName = "";
            string mn = "";
            string reply = "";
            try
            {
                Process[] processlist = Process.GetProcesses();

                foreach (Process process in processlist)
                {
                    mn = process.ProcessName.ToUpper();
                    // Called with true, so a match in the executable table returns the module's
                    // Ime from Moduli rather than LoExe.
                    moduleName = IsLoPolisProcess(mn, true);
                    if (moduleName != null)
                        reply += (reply.Length == 0) ? moduleName : ",\n\r" + moduleName;
                }

                // The message is built only when reply is longer than two characters; otherwise
                // control falls through to null.
                if (reply.Length > 2)
                {
                    // Joins the localized active-modules label, the comma-separated list and the
                    // localized exit question.
                    return Strings.Text.ActiveModules + ":\n" + reply + ".\n\n" + Strings.Text.ExitApplication + "?";
                }
                
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Ugotovi kateri Lo.Polis Program je, če je to
        /// </summary>
        private static string IsLoPolisProcess(string ProcessName, bool ReturnModulName)
        {
            // The executable table is tried first, so a name matching both an executable and a
            // help file is reported as the module. The help and advertisement lookups ignore
            // ReturnModulName and return the matched Datoteka.
            string modul = IsLoPolisModulExe(ProcessName, ReturnModulName);
            if (modul == null)
            {
                modul = IsLoPolisModulHelp(ProcessName);
            }
            if (modul == null)
            {
                modul = IsLoPolisModulAdvertisement(ProcessName);
            }

            return modul;
        }

        /// <summary>
        /// Ugotovi če je program Lo.Exe Modul
        /// </summary>
        private static string IsLoPolisModulExe(string ProcessName, bool ReturnModulName)
        {
            // 24,08,16: Dam izjemo, da je Lo.Exe če startam Lo.Polis.Adm.Exe od tukaj..
            if (ProcessName.IndexOf("LOPOLIS_1") >= 0 || (SettingsManager.NewUser && ProcessName.IndexOf("LOPOLIS.ADM") >= 0))
                return null;
                                                                       
            try
            {
                // The filter keeps any Naziv that starts with the upper-cased process name; for
                // example, MODUL.ADM matches Modul.Adm.exe. This relies on LIKE ignoring case
                // unless the table's CaseSensitive is set.
                System.Data.DataRow[] rows = cm.Catalogue.ModulExeDatoteka.Select("Naziv Like '" + EscapeLikeValue(ProcessName) + "%'");
                if (rows != null && rows.Length > 0)
                {
                    if (ReturnModulName)
                    {
                        // Only the first matching row is used, and its ID keys Moduli. If that
                        // Moduli row is missing, null is returned even though the process matched.
                        System.Data.DataRow rowModul = cm.Catalogue.Moduli.Rows.Find(rows[0]["ID"].ToString());
                        if (rowModul != null)
                            return rowModul["Ime"].ToString();
                    }
                    else
                        return "LoExe";
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Uses the same prefix match against the Datoteka column of ModulHELPdatoteka and returns
        /// the first matched file name.
        /// </summary>
        private static string IsLoPolisModulHelp(string ProcessName)
        {
            try
            {
                System.Data.DataRow[] rows = cm.Catalogue.ModulHELPdatoteka.Select("Datoteka Like '" + EscapeLikeValue(ProcessName) + "%'");
                if (rows != null && rows.Length > 0)
                {
                    return rows[0]["Datoteka"].ToString();
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Uses the same prefix match against ModulReklamaDatoteka and returns the first matched
        /// Datoteka.
        /// </summary>
        private static string IsLoPolisModulAdvertisement(string ProcessName)
        {
            try
            {
                System.Data.DataRow[] rows = cm.Catalogue.ModulReklamaDatoteka.Select("Datoteka Like '" + EscapeLikeValue(ProcessName) + "%'");
                if (rows != null && rows.Length > 0)
                {
                    return rows[0]["Datoteka"].ToString();
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Makes a value fit inside a quoted DataColumn expression. A single quote is doubled, and
        /// [, ], * and % are wrapped in brackets so LIKE reads them literally. Example: O'K*
        /// becomes O''K[*].
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
                return null;

            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '\'')
                    sb.Append("''");
                else if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Zapre vse ostalle tekoče programe Lo.Polis
        /// </summary>
        public static void ZapriOstaleLoPolisPrograme()
        {
            string moduleName = "";
            try
            {
                Process[] processlist = Process.GetProcesses();

                foreach (Process process in processlist)
                {
                    moduleName = process.ProcessName.ToUpper();
                    // Called with false, so any non-null result marks a Lo.Polis process.
                    // IsLoPolisModulExe skips names containing LOPOLIS_1, and LOPOLIS.ADM when
                    // SettingsManager.NewUser is set, but the help and advertisement lookups have
                    // no such exclusion.
                    if (IsLoPolisProcess(moduleName, false) != null)
                    {
                        // CloseMainWindow returns false when there is no main window, so the
                        // process is killed instead. A process that cannot be closed is passed
                        // over, and the loop goes on with the others.
                        try
                        {
                            if (!process.CloseMainWindow())
                                process.Kill();
                        }
                        catch
                        {}
                    }
                }
            }
            catch 
            {}

        }

    }
}
