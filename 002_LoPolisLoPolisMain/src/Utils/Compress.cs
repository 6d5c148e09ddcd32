/*
 * Unpacks zip archives, given either as a file path or as a byte array, into a target folder, and
 * zips a single file into a byte array. Both unpack methods skip directory entries. They write
 * each file entry through GetEntryPath, which drops entries whose resolved path falls outside the
 * target folder. All copying uses a 2048-byte buffer until Read returns 0.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LoPolis.LoPolisMain.Utils
{
    public class Compress
    {
        public static void UnzipInFolder(string ZipDat, string Mapa)
        {
            using (ZipInputStream zipinput = new ZipInputStream(File.OpenRead(ZipDat)))
            {
                ZipEntry entry;
                while ((entry = zipinput.GetNextEntry()) != null)
                {
                    // Entries whose name ends in a folder separator have no file name part, so
                    // directory entries are skipped and no folder is created for them.
                    string filename = Path.GetFileName(entry.Name);
                    if (filename != String.Empty)
                    {
                        string outpath = GetEntryPath(Mapa, entry.Name);
                        if (outpath == null)
                        {
                            // A null path means the entry would resolve outside Mapa, so the entry
                            // is skipped without writing anything.
                            continue;
                        }
                        // File.Create overwrites any file already at that path.
                        using (FileStream fout = File.Create(outpath))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns only the bytes of the current entry. A return of 0
                                // marks the end of that entry, not the end of the archive.
                                size = zipinput.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    fout.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            fout.Close();
                        }
                    }
                }
                zipinput.Close();
            }
        }

        /// <summary>
        /// Works the same way as UnzipInFolder, but reads the archive from memory, so the caller
        /// never needs a temporary zip file.
        /// </summary>
        public static void UnZip(byte[] buffer, string Mapa)
        {
            using (MemoryStream buffstr = new MemoryStream(buffer))
            {
                using (ZipInputStream zipinput = new ZipInputStream(buffstr))
                {
                    ZipEntry entry;
                    while ((entry = zipinput.GetNextEntry()) != null)
                    {
                        string filename = Path.GetFileName(entry.Name);
                        if (filename != String.Empty)
                        {
                            string outpath = GetEntryPath(Mapa, entry.Name);
                            if (outpath == null)
                            {
                                continue;
                            }
                            using (FileStream fout = File.Create(outpath))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = zipinput.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        fout.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                fout.Close();
                            }
                        }
                    }
                    zipinput.Close();
                }
                buffstr.Close();
            }
        }    

        /// <summary>
        /// Returns the full path for an entry, or null if the path leaves Mapa. GetFullPath
        /// resolves ".." parts first. For Mapa "C:\out", the entry "a\b.txt" gives
        /// "C:\out\a\b.txt", while "..\x.txt" gives "C:\x.txt", which lacks the "C:\out\" prefix,
        /// so the result is null.
        /// </summary>
        private static string GetEntryPath(string Mapa, string entryName)
        {
            // The trailing separator in baseDir stops a sibling folder such as "C:\outer" from
            // matching the prefix "C:\out".
            string baseDir = Path.GetFullPath(Mapa + "\\");
            string fullPath = Path.GetFullPath(Mapa + "\\" + entryName);
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }

        /// <summary>
        /// Builds an archive with one entry named after the file alone, without its folder, and
        /// returns the archive bytes. The file is opened read-only.
        /// </summary>
        public static byte[] Zip(string FileName)
        {
            byte[] resbytes = null;
            string filename_OnlyName = System.IO.Path.GetFileName(FileName);
            using (MemoryStream buffstr = new MemoryStream())
            {
                using (FileStream fout = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    using (ZipOutputStream zop = new ZipOutputStream(buffstr))
                    {
                        ZipEntry entry = new ZipEntry(filename_OnlyName);
                        zop.PutNextEntry(entry);

                        int size;
                        byte[] buffer = new byte[2048];
                        while ((size = fout.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            zop.Write(buffer, 0, size);
                        }

                        // Finish writes the zip central directory. Without it, the bytes returned
                        // from buffstr would not form a complete archive.
                        zop.Finish();
                        zop.Close();
                    }
                    fout.Close();
                }
                resbytes = buffstr.ToArray();
                buffstr.Close();
            }
            return resbytes;
        }
    }
}
