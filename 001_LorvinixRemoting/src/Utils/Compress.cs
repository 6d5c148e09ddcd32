/*
 * Wraps SharpZipLib to pack a file or a byte array into an in-memory ZIP archive with a single
 * entry, and to extract the entry data back into a byte array. Both Zip overloads copy the source
 * through a 2048-byte buffer into a ZipOutputStream over a MemoryStream and return its bytes after
 * Finish. UnZip walks every entry and keeps the contents of the last one with a non-empty file
 * name. It returns false when no such entry exists.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace Lorvinix.Remoting.Utils
{
    class Compress
    {
        /// <summary>
        /// Zippanje datoteke
        /// </summary>
        /// <param name="filePath">Polna datoteka +ime za zippanje</param>
        /// <returns></returns>
        public static byte[] Zip(string filePath)
        {
            byte[] rezultat;

            // Only the file name, without directories, becomes the entry name.
            string fileName = System.IO.Path.GetFileName(filePath);

            using (MemoryStream ms = new MemoryStream())
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    using (ZipOutputStream s = new ZipOutputStream(ms))
                    {
                        ZipEntry entry = new ZipEntry(fileName);
                        s.PutNextEntry(entry);
                        int sourceBytes;
                        byte[] buffer = new byte[2048];
                        // When Read returns 0, the loop writes one zero-length chunk before
                        // stopping, so an empty file still produces an entry with no data.
                        do
                        {
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                        // Finish completes the archive by writing the central directory, which
                        // must happen before the bytes are taken.
                        s.Finish();
                        s.Close();
                    }
                    fs.Close();
                }
                // ToArray is valid even after the MemoryStream has been closed.
                rezultat = ms.ToArray();
                ms.Close();
            }

            return rezultat;
        }

        /// <summary>
        /// Zippanje datotek
        /// </summary>
        /// <param name="fileData">Vsebina datoteke</param>
        /// <returns></returns>
        public static byte[] Zip(byte[] fileData)
        {
            byte[] rezultat;

            // vnos mora imeti ime: SharpZipLib (Path.GetPathRoot) prazno ime zavrne, UnZip pa vnos brez imena preskoci
            string fileName = "datoteka";

            using (MemoryStream ms = new MemoryStream())
            {
                using (MemoryStream fs = new MemoryStream(fileData))
                {
                    using (ZipOutputStream s = new ZipOutputStream(ms))
                    {
                        ZipEntry entry = new ZipEntry(fileName);
                        s.PutNextEntry(entry);
                        int sourceBytes;
                        byte[] buffer = new byte[2048];
                        do
                        {
                            // Reads at most 2048 bytes per pass; a 5000-byte array takes three
                            // writes of 2048, 2048 and 904 bytes plus a final empty one.
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                        s.Finish();
                        s.Close();
                    }
                    fs.Close();
                }
                rezultat = ms.ToArray();
                ms.Close();
            }
            return rezultat;
        }


        /// <summary>
        /// Razpakiranje datoteke
        /// </summary>
        /// <param name="inputFileData">Polna datoteka +ime za razpakiranje</param>
        /// <returns></returns>
        public static bool UnZip(byte[] inputFileData, out byte[] outputFileData)
        {
            outputFileData = null;

            using (MemoryStream ms = new MemoryStream(inputFileData))
            {
                using (ZipInputStream s = new ZipInputStream(ms))
                {
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        // Entries whose name has no file part, such as directory entries ending in
                        // a slash, are skipped.
                        string fileName = Path.GetFileName(theEntry.Name);

                        if (fileName != String.Empty)
                        {

                            using (MemoryStream streamWriter = new MemoryStream())
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // After GetNextEntry, reading the ZipInputStream returns only
                                    // the current entry's uncompressed data, with 0 marking its
                                    // end.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Each accepted entry overwrites outputFileData, so in a
                                // multi-entry archive the last file wins.
                                outputFileData = streamWriter.ToArray();
                                streamWriter.Close();
                            }
                        }
                    }
                    s.Close();
                }
                ms.Close();
            }

            // An archive with no usable entry returns false and leaves outputFileData null, while
            // a zero-length file entry returns true with an empty array.
            return outputFileData != null;
        }
    }
}
