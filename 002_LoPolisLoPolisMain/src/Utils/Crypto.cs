/*
 * Encrypts strings and byte arrays with Rijndael under a key and IV derived from a password, and
 * decrypts files the same way. The password overloads take 32 key bytes and then 16 IV bytes from
 * one PasswordDeriveBytes with a fixed salt. The same password therefore always gives the same key
 * and IV, and decryption must take them in the same order. The one-argument overloads get their
 * password from cm.ImageInfo over an embedded image.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Utils
{
	class Crypto
	{
        /// <summary>
        /// Uses Rijndael's default CBC mode with PKCS7 padding, so the output fills whole 16-byte
        /// blocks; for example, 20 bytes become 32. Closing the CryptoStream writes the final
        /// block.
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms,alg.CreateEncryptor(),CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }
        public static string Encrypt(string clearText, string Password)
        {
            // UTF-16 gives two bytes per character before padding, and the result is returned as
            // Base64.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                            0x00, 0x00, 0x00, 0x00});
            byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));

            return Convert.ToBase64String(encryptedData);
        }
        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
										0x00, 0x00, 0x00, 0x00});
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Any exception, including one from a null argument, returns a fixed literal instead of
        /// ciphertext.
        /// </summary>
        public static string Encrypt(object clearText)
        {
            try
            {
                return Encrypt(clearText.ToString(), LoPolis.LoPolisMain.cm.ImageInfo(Properties.Resources.LoPolis_1));
            }
            catch 
            {
                return "MemoryStream";                
            }
        }
        /// <summary>
        /// Unlike the object overload, this one lets exceptions propagate.
        /// </summary>
        public static string Encrypt(string clearText)
        {
            return Encrypt(clearText, LoPolis.LoPolisMain.cm.ImageInfo(Properties.Resources.LoPolis_1));
		}

        public static void Decrypt(string fileIn, string fileOut, string Password)
        {
            // Create replaces an existing output file; both files are closed also when decrypting fails.
            using (FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read))
            using (FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write))
            {
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                0x00, 0x00, 0x00, 0x00});
                Rijndael alg = Rijndael.Create();
                alg.Key = pdb.GetBytes(32);
                alg.IV = pdb.GetBytes(16);
                CryptoStream cs = new CryptoStream(fsOut, alg.CreateDecryptor(), CryptoStreamMode.Write);

                int bufferSize = 1024 * 4;
                byte[] buffer = new byte[bufferSize];
                int readBytes = 0;
                // The last pass writes zero bytes. cs.Close then writes the final block without
                // its padding and closes fsOut.
                do
                {
                    readBytes = fsIn.Read(buffer, 0, bufferSize);
                    cs.Write(buffer, 0, readBytes);
                } while (readBytes != 0);

                cs.Close();
                fsIn.Close();
            }
        }
	}
}
