/*
 * Writes settings as encrypted values under the LoPolis\Enviroment subkey of the current user's
 * registry, and can overwrite them with random strings. SetRegistryValues first reads the settings
 * table and cm.up into lopolisItems and writes keys 0 to 10. SetRemValues then reads four items
 * from pixels of an embedded image, replaces the fourth with a service address chosen by database,
 * writes keys 11 to 14 and derives ProgramUpdateURL from that address. ProgramUpdateURL stays null
 * until SetRemValues has run. The clearing path writes into lopolisItems without allocating it, so
 * BeriNastavitve must have run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Microsoft.Win32;

using LoPolis.LoPolisMain.Struct;
using Logos.Mediator.Enums;

namespace LoPolis.LoPolisMain.Common
{
    class RegistryValues
    {
        /// <summary>
        /// Four strings published by ImageInfo; null until ImageInfo reaches its end. SetRemValues
        /// replaces element 3 before writing.
        /// </summary>
        private static string[] remItems = null;
        
        /// <summary>
        /// Fifteen slots. BeriNastavitve fills 0 to 5 from the settings table, rewrites 5 per
        /// database and fills 6 to 9 from cm.up; 10 to 14 stay null. Slot 4 is the password for the
        /// others.
        /// </summary>
        private static string[] lopolisItems;
        
        /// <summary>
        /// Set only by SetRemValues; Updater.Download fetches its archives from here.
        /// </summary>
        private static string programUpdateURL;
        public static string ProgramUpdateURL { get { return programUpdateURL; } }

        /// <summary>
        /// The mars database reads its own image, and every other database reads the default one.
        /// </summary>
        private static System.Drawing.Image Picture
        {
            get
            {
                if (Program.DbName == DbName.mars)
                {
                    return LoPolis.LoPolisMain.Properties.Resources.CR_LogosTest;
                }
                else
                {
                    return LoPolis.LoPolisMain.Properties.Resources.CR_Logos;
                }
            }
        }

        /// <summary>
        /// nastavitev vrednosti v registriju
        /// </summary>
        public static void SetRegistryValues()
        {
            SetLoPolisValues(false);
            SetRemValues();
        }

        /// <summary>
        /// čiščenje registrijev
        /// </summary>
        public static void ClearRegistryValues()
        {
            // Values are overwritten with random text, not deleted from the registry.
            SetLoPolisValues(true);
        }

        /// <summary>
        /// With clear false, key i+1 holds item i encrypted with item 4 as password (key 5 holds
        /// item 4 encrypted with itself), and key 0 holds item 4 unencrypted. With clear true, all
        /// 15 items become random strings and keys 0 to 14 are written. Item 4 is replaced at i=4,
        /// so keys 0 to 3 use the old item 4 as password and keys 4 to 14 use the new one. Keys 11
        /// to 14 from SetRemValues are overwritten too.
        /// </summary>
        internal static void SetLoPolisValues(bool clear)
        {
            if (!clear)
            {
                BeriNastavitve();

                for (int i = 0; i < 10; i++)
                {
                    Set("LoPolis", "Enviroment", (i + 1).ToString(), Utils.Crypto.Encrypt(lopolisItems[i], lopolisItems[4]));
                }
                // "Ključ" 
                Set("LoPolis", "Enviroment", "0", lopolisItems[4]);
               
            }
            else
            {
                for (int i = 0; i < 15; i++)
                {
                    lopolisItems[i] = CreateRandomString();
                    Set("LoPolis", "Enviroment", i.ToString(), Utils.Crypto.Encrypt(lopolisItems[i], lopolisItems[4]));
                }
            }
        }

        private static void BeriNastavitve()
        {
            // A new array on each call, so random items left from clearing are discarded.
            lopolisItems = new string[15];

            DataTable dtSet = null;
            dtSet = cm.db.GetDataTable("SELECT * FROM dbo._SetLoPolis;", "Set");
            if (dtSet != null)
            {
                try
                {
                    // Reads columns 0 to 5 of the first row. With no row or fewer columns, the
                    // exception is swallowed and the remaining slots stay null.
                    for (int i = 0; i < 6; i++)
                    {
                        lopolisItems.SetValue((dtSet.Rows[0][i].ToString()), i);
                    }
                }
                catch { }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    // Without a table all six slots get the same placeholder, so the password in
                    // slot 4 is that placeholder too.
                    lopolisItems[i] = "xxx_xxx_xxx";
                }
            }

            // Only the srb database changes item 5.
            lopolisItems[5] = GetProgramUpdateUrl(lopolisItems[5]);

            // Slots 6 to 9 are filled even when the table was missing.
            lopolisItems[6] = cm.up.UporabID.ToString();
            lopolisItems[7] = cm.up.Z1.ToString();
            lopolisItems[8] = cm.up.Z2.ToString();
            lopolisItems[9] = cm.up.UstanovaID.ToString();

            try
            {
                // Failures here are ignored so that the registry values are still written.
                LoPolisMain.Common.SettingsManager.CurrentCultureId = (byte)Program.CurrentCultureId;
                LoPolisMain.Common.SettingsManager.DbId = (byte)Program.DbName;
            }
            catch { }
        }

        private static string CreateRandomString()
        {
            Random random = new Random();
            char[] z = new char[] {'k', '1', 'r', '8', '6', 'm', 'b', 'w', 'e', '4', 'j',
                                   'A', 'a', 'B', 'C', 'D', 'b', 'c', 'd', 'e', 'f', 'E',
                                   'm', 'n', 'T', 'q', 'p', 'F', 'G', 'H', 'g', 'h', 'i',
                                   'j', '9', 'J', 'K', '7', 'M', 'N', 'P', 'Q', 'R', '3',
                                   'T', 'U', 'V', 'W', 'X', 'Y', '8', '1', '2', '3', '4',
                                   '5', '6', '7', '8', '6', 's', 't', 'u', 'v', 'x', 'y',
                                   'z', '9'};

            // Next excludes its upper bound, so the length is 10 to 30 characters.
            int dolzina = random.Next(10, 31);

            string str = "";
            for (int i = 0; i < dolzina; i++)
            {
                // Several characters occur more than once in the table and are picked more often.
                str += z[random.Next(0, z.Length)];
            }

            return str;
        }

        /// <summary>
        /// Under srb, every LoPolis inside the value becomes LoPolisSrbija. Other databases get the
        /// value unchanged.
        /// </summary>
        private static string GetProgramUpdateUrl(string val)
        {
            if (Program.DbName == DbName.srb)
            {
                return val.Replace("LoPolis", "LoPolisSrbija");
            }
            return val;
        }

        /// <summary>
        /// ImageInfo must fill remItems first. Item 3 is then replaced, and each of the four is
        /// encrypted by Crypto.Encrypt(string) and written as keys 11 to 14.
        /// </summary>
        internal static void SetRemValues()
        {
            ImageInfo();

            remItems[3] = GetConString(remItems[3]);

            for (int i = 0; i < 4; i++)
            {
                Set("LoPolis", "Enviroment", (i + 11).ToString(), Utils.Crypto.Encrypt(remItems[i]));
            }

            // Derived from the replaced item 3, so it depends only on the database.
            programUpdateURL = GetUpdateConString(remItems[3]);
        }

        /// <summary>
        /// Picks one of three fixed service addresses: one for srb, one for mars, one for any other
        /// database.
        /// </summary>
        private static string GetConString(string val)
        {
            if (Program.DbName == DbName.srb)
            {
                return "http://updates.example:9007/LoPolisSrbija.Service.rem";
            }
            else if (Program.DbName == DbName.mars)
            {
                return "http://test.example:9008/LoPolis.Service.rem";
            }
            else
            {
                return "http://updates.example:9008/LoPolis.Service.rem";
            }
        }
        private static string GetUpdateConString(string val)
        {
            if (Program.DbName == DbName.srb)
            {
                return val.Remove(val.LastIndexOf(':')) + "/bindat/LoPolisSrbija/";
            }
            else
            {
                return val.Remove(val.LastIndexOf(':')) + "/bindat/LoPolis/";
            }
        }

        /// <summary>
        /// Builds text from 600 pixels of Picture, one character per pixel, then keeps the first
        /// four ';'-separated parts.
        /// </summary>
        private static void ImageInfo()
        {
            string str = "";

            int a = 0;
            int b = -1;


            // This local array hides the static field. It is published only at the end, so a null
            // Picture leaves the static unchanged.
            string[] remItems = new string[] { "", "", "", ""};

            System.Drawing.Image q = Picture;
            if (q == null) return;

            int f = 0;
            System.Drawing.Bitmap tmp = new System.Drawing.Bitmap(q);


            for (int i = 0; i < 600; i++)
            {
                f++;

                // Each step moves down one pixel and goes to the top of the next column once b
                // reaches Height-1, so the bottom row is never read. Example: with Height 5, steps
                // read rows 0 to 3 of column 0, then rows 0 to 3 of column 1.
                b++;
                if (b >= tmp.Height - 1)
                {
                    b = 0;
                    a++;
                }

                // A pixel outside the image throws, and that step adds nothing while a, b and f
                // still advance.
                try
                {
                    // f cycles 1, 2, 3 per step, so successive pixels give their R, G and B
                    // channel in turn, one channel per pixel.
                    if (f == 1)
                        str += (char)tmp.GetPixel(a, b).R;
                    else if (f == 2)
                        str += (char)tmp.GetPixel(a, b).G;
                    else if (f == 3)
                    {
                        str += (char)tmp.GetPixel(a, b).B;
                        f = 0;
                    }
                }
                catch
                {
                }
            }

            string[] elements = str.Split(';');

            for (int elementKey = 0; elementKey < elements.Length; elementKey++)
            {
                // Extra parts are ignored. With fewer than four parts the rest stay empty strings.
                if (elementKey < 4)
                {
                    remItems[elementKey] = elements[elementKey];
                }
            }

            RegistryValues.remItems = remItems;
        }
        
        /// <summary>
        /// Opens the subkey under HKEY_CURRENT_USER for writing, creates it when missing, sets one
        /// value and closes the key.
        /// </summary>
        private static void Set(string Basepath, string Path, string Key, object Val)
        {
            #region
            string path = Basepath + @"\" + Path;

            RegistryKey rk = Registry.CurrentUser.OpenSubKey(path, true);

            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey(path);
            }

            rk.SetValue(Key, Val);
            rk.Close();
            #endregion
        }
    }
}
