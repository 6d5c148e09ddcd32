/*
 * Keeps form window placement and other settings under HKEY_CURRENT_USER. WinPosClose writes a
 * form's window state and bounds under LoPolis\Nastavitve\<form Name>, and WinPosLoad reads them
 * back. A form therefore needs a stable Name and must have been closed once before a later load
 * finds anything. SetVal, GetVal and DeleteKey each work on one named value under basepath\_path.
 * SetVal creates the key when needed, and GetVal returns null when the key or value is absent.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Utils
{
    public class WinReg
    {

        // Metoda prebere podatke o poziciji okna iz registra.
        public static void WinPosLoad(Form xForm)
        {
            string xBasePath = "LoPolis\\Nastavitve\\" + xForm.Name + "\\"; 
            RegistryKey rK = Registry.CurrentUser.OpenSubKey(xBasePath);
            if (rK != null)
            {
                string xKey = "WinState";
                
                if (rK.GetValue(xKey) != null)
                {
                    // The unboxing cast needs the stored value to be a DWORD, which WinPosClose
                    // guarantees by writing an int.
                    int xWStMode = (int)rK.GetValue(xKey);
                    // The numbers match the FormWindowState enum values; any other stored number
                    // leaves the current state unchanged.
                    switch (xWStMode)
                    {
                        case 2:
                            xForm.WindowState = FormWindowState.Maximized;
                            break;
                        case 1:
                            xForm.WindowState = FormWindowState.Minimized;
                            break;
                        case 0:
                            xForm.WindowState = FormWindowState.Normal;
                            break;
                    }
                }

                // Saved size and position are applied only when the restored state is Normal; a
                // maximized or minimized form keeps its current bounds.
                if (xForm.WindowState == FormWindowState.Normal)
                {
                    xKey = "Width";
                    if (rK.GetValue(xKey) != null)
                    {
                        xForm.Width = (int)rK.GetValue(xKey);
                    }

                    xKey = "Height";
                    if (rK.GetValue(xKey) != null)
                    {
                        xForm.Height = (int)rK.GetValue(xKey);
                    }

                    xKey = "Top";
                    if (rK.GetValue(xKey) != null)
                    {
                        xForm.Top = (int)rK.GetValue(xKey);
                    }

                    xKey = "Left";
                    if (rK.GetValue(xKey) != null)
                    {
                        xForm.Left = (int)rK.GetValue(xKey);
                    }

                    // Only splitters placed directly on the form are visited, and nested controls
                    // are not. Each splitter reads values named after itself plus "Left" or "Top".
                    foreach (Control xCh in xForm.Controls)
                    {
                        if (xCh.GetType() == typeof(Splitter))
                        {
                            // Both branches are cast to object so the conditional compiles, and
                            // the result is then unboxed to int; a missing value keeps the current
                            // position.
                            xCh.Left = (int)(rK.GetValue(xCh.Name + "Left") == null ? (object)xCh.Left : rK.GetValue(xCh.Name + "Left"));
                            xCh.Top = (int)(rK.GetValue(xCh.Name + "Top") == null ? (object)xCh.Top : rK.GetValue(xCh.Name + "Top"));
                        }
                    }
                }
                rK.Close();
            }
        }

        
        //Metoda shrani podatke o poziciji okna v register. 
        //Poklicana je v dogodku FormClosing.
        public static void WinPosClose(Form xForm)
        {
            string xBasePath = "LoPolis\\Nastavitve\\" + xForm.Name + "\\"; 
            // The key is opened writable because SetValue needs it; CreateSubKey also creates any
            // missing parent keys along the path.
            RegistryKey rK = Registry.CurrentUser.OpenSubKey(xBasePath, true);
            if (rK == null)
            {
                rK = Registry.CurrentUser.CreateSubKey(xBasePath);
            }
            // Casting the enum to int stores a DWORD, which WinPosLoad can unbox directly.
            rK.SetValue("WinState", (int)xForm.WindowState);
            rK.SetValue("Width", xForm.Width);
            rK.SetValue("Height", xForm.Height);
            rK.SetValue("Top", xForm.Top);
            rK.SetValue("Left", xForm.Left);
            rK.Close();
        }


        public static void SetVal(string basepath, string _path, string _key, object val)
        {
            // For example, basepath "LoPolis" and _path "Nastavitve" give "LoPolis\Nastavitve";
            // the registry type follows val's runtime type, such as DWORD for int.
            string xBasePath = "" + basepath + "\\" + _path ;
            RegistryKey rK = Registry.CurrentUser.OpenSubKey(xBasePath, true);
            if (rK == null)
            {
                rK = Registry.CurrentUser.CreateSubKey(xBasePath);
            }
            rK.SetValue(_key, val);
            rK.Close();
        }


        public static object GetVal(string basepath, string _path, string _key)
        {
            string xBasePath = "" + basepath + "\\" + _path ;
            RegistryKey rK = Registry.CurrentUser.OpenSubKey(xBasePath);
            object val = null;

            if (rK != null)
            {
                // GetValue returns null when the value name does not exist, so callers see the
                // same null as for a missing key.
                val = rK.GetValue(_key);
                rK.Close();
            }
            return val;
        }
        public static bool DeleteKey(string basepath, string _path, string _key)
        {
            try
            {
                string xBasePath = "" + basepath + "\\" + _path;
                // CreateSubKey opens or creates the key for writing. DeleteValue then throws when
                // the value does not exist, so that case returns false through the catch.
                using (RegistryKey rK = Registry.CurrentUser.CreateSubKey(xBasePath))
                {
                    if (rK == null)
                    {
                        return true;
                    }
                    rK.DeleteValue(_key);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
