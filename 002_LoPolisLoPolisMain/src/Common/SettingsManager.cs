/*
 * Exposes settings as static properties backed by two stores. School year, paths, reading pane,
 * the new-user flag and the culture and database IDs go through WinReg under the LoPolis name. The
 * three main-window flags live in one cached DataTable row loaded from dbo.UserSettings. The
 * setting properties catch exceptions, so a failed read returns a default and a failed write is
 * ignored. Setting a database-backed flag only changes the in-memory row; nothing reaches the
 * database until SaveUserSettings calls the UserSettingsSave procedure. AllowWindowMinimized and
 * HideWhenMinimized fall back to older WinReg values when their column is empty and copy them into
 * the row.
 */
using LoPolis.LoPolisMain.Struct;
using LoPolis.LoPolisMain.Uc;
using Logos.Mediator;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Properties;
using LoPolis.LoPolisMain.Utils;
using Microsoft.Win32;

namespace LoPolis.LoPolisMain.Common
{
    /// <summary>
    /// Razred za delo z nastavitvami
    /// </summary>
    class SettingsManager
    {
        /// <summary>
        /// Šolsko leto, ki je bilo zadnjič izbrano
        /// </summary>
        public static short? SchoolYear
        {
            get
            {
                try
                {
                    // Convert.ToInt16 turns a null object into 0 instead of throwing, so null
                    // comes back only when the read or conversion throws, e.g. for non-numeric
                    // text or a number outside -32768 to 32767.
                    return Convert.ToInt16(WinReg.GetVal("LoPolis", @"Nastavitve\OSN", "Ye"));
                }
                catch
                {
                }

                return null;
            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", @"Nastavitve\OSN", "Ye", value);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Način prikaza modulov na glavnem oknu (ikone ali tabela)
        /// </summary>
        public static bool ModulesAsTiles
        {
            get
            {
                try
                {
                    // Passing true creates the row when the user has none, so a later
                    // SaveUserSettings inserts it.
                    DataRow dr = GetUserSettingsRow(true);

                    // A DBNull column is filled with false so the row holds the same default that
                    // is returned below.
                    if (dr != null && dr["MainWindowModulesAsTiles"] != DBNull.Value)
                        return (bool)dr["MainWindowModulesAsTiles"];
                    else
                        dr["MainWindowModulesAsTiles"] = false;
                }
                catch
                {
                }

                return false;
            }
            set
            {
                try
                {
                    DataRow dr = GetUserSettingsRow(true);
                    // Only the cached row changes; SaveUserSettings must run to persist it.
                    dr["MainWindowModulesAsTiles"] = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Dovoli minimiziranje glavnega okna
        /// </summary>
        public static bool AllowWindowMinimized
        {
            get
            {
                DataRow dr = GetUserSettingsRow(true);
                try
                {
                    // When the column is empty, the WinReg value MainMinimize is used and copied
                    // into the row, so the next SaveUserSettings writes it to the database.
                    if (dr != null && dr["MainWindowAllowMinimized"] != DBNull.Value)
                        return (bool)dr["MainWindowAllowMinimized"];
                    else
                    {
                        // Convert.ToBoolean on a string accepts only True or False in any letter
                        // case; text such as 1 throws FormatException, and a null result makes
                        // ToString throw, both ending in the catch.
                        bool allowMinimized = Convert.ToBoolean(WinReg.GetVal("LoPolis", @"Nastavitve\OSN", "MainMinimize").ToString());
                        dr["MainWindowAllowMinimized"] = allowMinimized;
                        return allowMinimized;
                    }
                }
                catch
                {
                }


                // After any failure the default is true, and it is stored in the row when one
                // exists, so the WinReg lookup is not repeated.
                if (dr != null)
                    dr["MainWindowAllowMinimized"] = true;
                return true;
            }
            set
            {
                try
                {
                    DataRow dr = GetUserSettingsRow(true);
                    dr["MainWindowAllowMinimized"] = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Ugasni glavno okno če je minimizirano
        /// </summary>
        public static bool HideWhenMinimized
        {
            get
            {
                // Passing false means reading this flag never creates a settings row; with no row,
                // the getter ends at the final return of true and stores nothing.
                DataRow dr = GetUserSettingsRow(false);
                try
                {
                    if (dr != null && dr["MainWindowHideWhenMinimized"] != DBNull.Value)
                        return (bool)dr["MainWindowHideWhenMinimized"];
                    else
                    {
                        // Falls back to the WinReg value MainHideWhenMinimize and copies it into
                        // the row, with the same True/False parsing rule as AllowWindowMinimized.
                        bool hideWhenMinimized = Convert.ToBoolean(WinReg.GetVal("LoPolis", @"Nastavitve\OSN", "MainHideWhenMinimize").ToString());
                        dr["MainWindowHideWhenMinimized"] = hideWhenMinimized;
                        return hideWhenMinimized;
                    }
                }
                catch
                {
                }

                if (dr != null)
                    dr["MainWindowHideWhenMinimized"] = true;
                return true;
            }
            set
            {
                try
                {
                    // Unlike the getter, the setter creates the row when it is missing.
                    DataRow dr = GetUserSettingsRow(true);
                    dr["MainWindowHideWhenMinimized"] = value;
                }
                catch
                {
                }
            }
        }

        public static string BankaPot
        {
            get
            {
                try
                {
                    // If the read yields null, ToString throws and the catch returns null.
                    return WinReg.GetVal("LoPolis", "Splosno", "Pot_VascoPoloznice").ToString();
                }
                catch
                {
                }

                return null;
            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", "Splosno", "Pot_VascoPoloznice", value);
                }
                catch
                {
                }
            }
        }


        public static string SkladiscePot
        {
            get
            {
                try
                {
                    // Same fallback as BankaPot: any failed read or null result gives null.
                    return WinReg.GetVal("LoPolis", "Splosno", "Pot_VodenjeBlaga").ToString();
                }
                catch
                {

                }

                return null;
            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", "Splosno", "Pot_VodenjeBlaga", value);
                }
                catch
                {

                }
            }
        }

        public static int MessageReadingPane
        {
            get
            {
                try
                {
                    // A failed read or text that is not an Int32 gives 0.
                    return Convert.ToInt32(WinReg.GetVal("LoPolis", "Nastavitve\\OSN", "MessageReadingPane").ToString());

                }
                catch
                {
                    
                }
                return 0; // prvotno nastavljen na 0 

            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", @"Nastavitve\OSN", "MessageReadingPane", value);
                }
                catch
                {
                    
                }
            }
        }

        /// <summary>
        /// Ali je prvič vpisan v sistem novi LoPolis (true, false)
        /// </summary>
        public static bool NewUser
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(WinReg.GetVal("LoPolis", @"Nastavitve\OSN", "NewUs").ToString());
                }
                catch
                {

                }
                return false; //default NewUser = false
            }
            set
            {
                try
                {
                    // False is stored by deleting the NewUs entry rather than writing false, so
                    // reading it relies on the getter's catch-and-default path.
                    if (value)
                        WinReg.SetVal("LoPolis", @"Nastavitve\OSN", "NewUs", value);
                    else
                        WinReg.DeleteKey("LoPolis", @"Nastavitve\OSN", "NewUs");

                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// ID trenutnega kulturnega okolja
        /// </summary>
        public static byte? CurrentCultureId
        {
            get
            {
                try
                {
                    // Convert.ToByte accepts only 0 to 255; text such as 300 throws
                    // OverflowException and the getter returns null.
                    return Convert.ToByte(WinReg.GetVal("LoPolis", "Enviroment", "15").ToString());
                }
                catch
                {   
                }

                return null;
            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", "Enviroment", "15", value);
                }
                catch
                {                  
                }
            }
        }

        /// <summary>
        /// ID trenutnega databaze v okolju
        /// </summary>
        public static byte? DbId
        {
            get
            {
                try
                {
                    // Follows the same conversion rule as CurrentCultureId.
                    return Convert.ToByte(WinReg.GetVal("LoPolis", "Enviroment", "16").ToString());
                }
                catch
                {
                }
                return null;
            }
            set
            {
                try
                {
                    WinReg.SetVal("LoPolis", "Enviroment", "16", value);
                }
                catch
                {
                   
                }
            }
        }


        /// <summary>
        /// Static, so it is shared by all callers for the life of the process and keeps the rows
        /// for the user ID current at the first read.
        /// </summary>
        private static DataTable userSettings;
        public static DataTable UserSettings
        {
            get
            {
                // Loaded lazily with cm.db.UpID as @UserID; setting null through the setter makes
                // the next read query again.
                if (userSettings == null)
                    userSettings = cm.db.GetDataTable("SELECT UserID, MainWindowModulesAsTiles, MainWindowAllowMinimized, MainWindowHideWhenMinimized FROM dbo.UserSettings WHERE UserID = @UserID;",
                        new Parameter("@UserID", cm.db.UpID));

                return userSettings;
            }
            set
            {
                userSettings = value;
            }
        }


        /// <summary>
        /// Vrne vrstico iz UserSettings za trenutnega uporabnika
        /// </summary>
        /// <param name="addIfNotExists">Doda novo vrstico, če ne obstaja</param>
        private static DataRow GetUserSettingsRow(bool addIfNotExists) 
        {
            DataRow dr = null;
            
            try
            {
                // Only the first row is used, and the query selects rows for one UserID.
                if (UserSettings.Rows.Count == 0)
                {
                    if (addIfNotExists)
                    {
                        // The new row is in state Added with DBNull in all three flag columns
                        // until a property or SaveUserSettings fills them.
                        dr = UserSettings.NewRow();
                        dr["UserID"] = cm.db.UpID;
                        UserSettings.Rows.Add(dr);
                    }
                }
                else
                    dr = UserSettings.Rows[0];
            }
            catch
            {
            }

            // Null when loading failed, or when no row exists and addIfNotExists is false.
            return dr;
        }

        /// <summary>
        /// Shrani uporabniške settingse v bazo
        /// </summary>
        public static void SaveUserSettings()
        {
            DataRow dr = GetUserSettingsRow(true);

            if (dr == null)
                return;

            // Nastavi default vrednosti, če gre za novo vrstico
            if (dr["MainWindowModulesAsTiles"] == DBNull.Value)
                dr["MainWindowModulesAsTiles"] = false;

            // Together with the check above, empty columns get false for tiles and true for both
            // minimize flags, matching the getters' fallbacks.
            if (dr["MainWindowAllowMinimized"] == DBNull.Value)
                dr["MainWindowAllowMinimized"] = true;

            if (dr["MainWindowHideWhenMinimized"] == DBNull.Value)
                dr["MainWindowHideWhenMinimized"] = true;

            // Unchanged means no value changed since loading or the last AcceptChanges, so nothing
            // is sent; a new row is Added and a changed loaded row is Modified.
            if (dr.RowState == DataRowState.Unchanged)
                return;

            try
            {
                Parameter[] outputParameters = null;
                // The bool casts rely on the defaults above having replaced every DBNull; output
                // parameters are not read, and exceptions are swallowed, so the caller gets no
                // sign of a failed save.
                cm.db.ExecuteProcedure("UserSettingsSave", 
                    new Parameter[] {
                    new Parameter("UserID", (int)dr["UserID"]),
                    new Parameter("MainWindowModulesAsTiles", (bool)dr["MainWindowModulesAsTiles"]),
                    new Parameter("MainWindowAllowMinimized", (bool)dr["MainWindowAllowMinimized"]),
                    new Parameter("MainWindowHideWhenMinimized", (bool)dr["MainWindowHideWhenMinimized"])
                    },
                    ref outputParameters);
            }
            catch
            {
            }
        }
    }
}
