using System;
using System.Linq;
using System.IO;
using System.Net;

namespace LoPolis.LoPolisMain.Utils
{
    class Ftp
    {
        /// <summary>
        /// Downloads a file from the server without authentication
        /// </summary>
        public static void Download(string FTPAddress, string fileName, string FileFolder)
        {
            // The request and response are created outside the try, so a failed request throws to
            // the caller instead of being swallowed below.
            var request = (HttpWebRequest)HttpWebRequest.Create(FTPAddress + fileName);
            var response = (HttpWebResponse)request.GetResponse();

            string fileDL = FileFolder + fileName;
            try
            {
                //Get the responce stream and write it to the file
                using (Stream responseStream = response.GetResponseStream())
                {
                    // Create replaces whatever already sits at fileDL. FileFolder is joined by
                    // plain concatenation: "<dir>\tmp" + "x.zip" downloads to <dir>\tmpx.zip.
                    using (FileStream fileStream = new FileStream(fileDL, FileMode.Create))
                    {
                        // Buffer for read bytes. Set to 1KB
                        byte[] byteBuffer = new byte[1024];
                        int bytesRead;
                        int totalBytesRead = 0;

                        // Progress goes from 10 to 70 of 100, one step per 1KB chunk, whatever the
                        // real file size is. Later chunks leave it at 70.
                        int iCon = 10;
                        while (true)
                        {
                            // Read the bytes.
                            bytesRead = responseStream.Read(byteBuffer, 0, byteBuffer.Length);

                            // if no bytes were read, stop downloading anymore.
                            if (bytesRead == 0)
                                break;

                            // Write the bytes into the stream.
                            fileStream.Write(byteBuffer, 0, bytesRead);

                            totalBytesRead += bytesRead;

                            if (iCon < 71)
                            {
                                cm.FrmSplashScreen.OsveziStatus(iCon++, 100);
                            }
                        }
                        fileStream.Close();
                    }
                    responseStream.Close();
                }

                //Delete target file
                // The target is fileName in the folder of the download (not the current
                // directory): with FileFolder "<dir>\tmp" that is <dir>, where the caller unzips it.
                string fileTarget = Path.Combine(Path.GetDirectoryName(fileDL), fileName);
                if (File.Exists(fileTarget))
                {
                    // Removed first because File.Move does not overwrite an existing target.
                    File.Delete(fileTarget);
                }

                //Rename file
                File.Move(fileDL, fileTarget);
            }
            catch
            {
                // Any failure after the response arrives is swallowed. Only the partial file is
                // removed, and the caller sees no error.
                if (File.Exists(fileDL))
                {
                    File.Delete(fileDL);
                }
            }
        }
    }
}
