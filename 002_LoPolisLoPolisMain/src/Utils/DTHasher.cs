using System.IO;
using System.Security.Cryptography;

namespace LoPolis.LoPolisMain.Utils
{
    /// <summary>
    /// MD5 of a local file and byte-wise comparison with the MD5 the database stores for it
    /// (_LoPolisDatoteka), used by Updater to decide whether a file must be downloaded.
    /// </summary>
    public class DTHasher
    {
        /// <summary>
        /// True when both arrays hold the same bytes; two nulls are equal, null and non-null are not.
        /// </summary>
        public static bool ArraysEqual(byte[] a, byte[] b)
        {
            if (a == b)
                return true;
            if (a == null || b == null || a.Length != b.Length)
                return false;

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The 16-byte MD5 of the file's content. The file may be open elsewhere; a missing file
        /// throws.
        /// </summary>
        public static byte[] GetMD5HashByte(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(fs);
            }
        }
    }
}
