/*
 * Reads encrypted values from a per-user registry key and decrypts them to supply connection
 * credentials and to check launch keys. The constructor may run SetArgs, then GetArgs fills _s
 * once with four values. Those four values are decrypted with a password that ImageInfo builds
 * from the bytes of an embedded image saved as GIF. The two IsCorect overloads compare caller
 * input either against ImageInfo or against registry values 7, 8 and 9, decrypted with registry
 * value 0. A missing or non-string registry value becomes a fixed fallback string, and a failed
 * decryption yields null.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;

namespace Lorvinix.Remoting
{
    internal class RS
    {
        string[] _s;
        bool _Razvoj;

        internal RS(bool Razvoj)
        {
            _Razvoj = Razvoj;

            if (_Razvoj)
                SetArgs();

            // GetArgs decrypts only while _s is still null, so the four properties below index an
            // array of length four whose elements may be null.
            GetArgs();
        }

        /// <summary>
        /// Preverjanje kljuca iz "exe" datoteke v shemo
        /// </summary>
        /// <param name="parm">Prebran parameter</param>
        /// <returns></returns>
        internal bool IsCorect(object parm)
        {
            // Matches only when parm is a String equal to the string ImageInfo builds, and
            // ImageInfo is recomputed on each call; a null parm throws at GetType.
            return (parm.GetType() == typeof(System.String) && parm.ToString() == ImageInfo());
        }

        /// <summary>
        /// Preverjanje kljucev iz baze 
        /// </summary>
        /// <param name="parm">Prebran kljuc iz "exe" datoteke</param>
        /// <returns></returns>
        internal bool IsCorect(string[] parm)
        {
            // Accepts three or four elements but compares only the first three, and each PrmCorect
            // call reads and decrypts the registry again.
            if (parm.Length < 3 || parm.Length > 4)
                return false;

            return (parm[0] == PrmCorect(7) && parm[1] == PrmCorect(8) && parm[2] == PrmCorect(9));
        }

        internal string[] SetArgs()
        {
            //registry-e pretvori v argumente
            string[] args = null;
            if (_Razvoj)
            {
                string PW = "xxxx";
                // The initial value of PW is replaced before use; registry value 0 is the password
                // for all three decryptions, and the method returns null when _Razvoj is false.
                PW = GetKeyValue("0");
                args = new string[3];
                args[0] = Decrypt(GetKeyValue("7"), PW);
                args[1] = Decrypt(GetKeyValue("8"), PW);
                args[2] = Decrypt(GetKeyValue("9"), PW);
            }

            return args;
        }

        internal string UserName
        {
            // Registry entries 11, 12, 13 and 14, decrypted in GetArgs, map to UserName, Geslo,
            // Domena and URI in that order.
            get { return _s[0]; }
        }

        internal string Geslo
        {
            get { return _s[1]; }
        }

        internal string Domena
        {
            get { return _s[2]; }
        }

        internal string URI
        {
            get { return _s[3]; }
        }

        #region privatne metode

        /// <summary>
        /// Preverjanje kljucev iz registery-ja
        /// </summary>
        /// <param name="ID">ID kljuca</param>
        /// <returns></returns>
        private string PrmCorect(int ID) 
        {
                        
            // A missing entry arrives as the fallback string, which contains underscores and so
            // fails Base64 decoding in Decrypt and yields null.
            return Decrypt(GetKeyValue(ID.ToString()), GetKeyValue("0"));
        }

        private byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            
            cs.Write(cipherData, 0, cipherData.Length);
            // Closing the CryptoStream flushes the final block and strips the padding, so ms holds
            // the whole plaintext only after Close; a padding error throws here and is caught by
            // the string overload.
            cs.Close();
            byte[] decryptedData = ms.ToArray();

            return decryptedData;
        }

        private string Decrypt(string cipherText, string Password)
        {
            try
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] {
		            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
		            0x00, 0x00, 0x00, 0x00, 0x00 });
                // The 32-byte key and the 16-byte IV are drawn in sequence from the same
                // PasswordDeriveBytes instance, so the order of the two GetBytes calls matters.
                byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

                // The plaintext is decoded as UTF-16, so the stored data must have been encrypted
                // from UTF-16 bytes.
                return System.Text.Encoding.Unicode.GetString(decryptedData);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Oblikovanje informacije, ki sestoji iz kljuca
        /// </summary>
        /// <returns></returns>
        private string ImageInfo()
        {
            try
            {
                string infor = "";
                Image image = Properties.Resources.LoPolis_1;
                // The walk starts at the offset equal to the image height. Each pass after the
                // first advances start by the code of the last character read. The passes stop at
                // 8 characters, then at 15, and the last pass reads 9 more, giving 24 characters,
                // with each byte taken as one char. An index past the end of the stream throws,
                // and the catch returns the fallback.
                int start = image.Height;
                int imgFor = 32;
                MemoryStream mss = new MemoryStream();
                image.Save(mss, System.Drawing.Imaging.ImageFormat.Gif);

                do
                {
                    if (infor.Length > 2)
                        start += infor.ToCharArray()[infor.ToCharArray().Length - 1];

                    for (int j = start; j < start + ((imgFor / 4) + 1); j++)
                    {
                        infor += (char)mss.ToArray()[j];
                        if (infor.Length == (imgFor / 4) * 2 - 1 || infor.Length == (imgFor / 4))
                            break;
                    }
                } while (infor.Length < 23);
                return infor;
            }
            catch
            {
                return "xxx_xxx_xxx";
            }
        }
        private void GetArgs()
        {
            string[] arg = new string[4];
            // _s is set only once per instance, so later calls return here without reading the
            // registry.
            if (_s != null)
                return;

            for (int i = 0; i < 4; i++) 
            {
                // Entries 11 to 14 are decrypted with the ImageInfo string as the password, and
                // ImageInfo is rebuilt on each of the four passes.
                arg[i] = Decrypt(GetKeyValue((i + 11).ToString()), ImageInfo()) ;
            }
            _s = arg;
        }

        private string GetKeyValue(string _key)
        {

            string key_RC = @"LoPolis\Enviroment";
            // The path switches to the Razvoj subkey only when Common.Debug is false and _Razvoj
            // is true.
            if (!Common.Debug)
                if (_Razvoj)
                    key_RC = @"LoPolis\Prijava\Razvoj"; 

            object value = null;
            RegistryKey KeyMy = Registry.CurrentUser.OpenSubKey(key_RC);
            if (KeyMy != null)
            {
                value = KeyMy.GetValue(_key);
                KeyMy.Close();
            }

            // Only string values count: a missing key, a missing value, or a DWORD or binary value
            // all return the fallback string.
            if (value != null && (value.GetType() == typeof(System.String)))
                    return value.ToString();

            return "xxx_xxx_xxx";
        }
        #endregion
    }
}
