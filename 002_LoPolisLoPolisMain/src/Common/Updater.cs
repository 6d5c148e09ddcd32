/*
 * Keeps program files in the startup folder in line with the files listed in the database, by
 * comparing MD5 hashes and downloading zipped replacements. UpdateFiles collects rows whose local
 * file is missing or differs, shows the splash screen and calls Download for each. Download
 * fetches a zip from RegistryValues.ProgramUpdateURL into a tmp folder and unpacks it, then either
 * moves the file into place or leaves it in tmp. ScanTemp later moves files left in tmp into the
 * startup folder. ProgramUpdateURL must be set by RegistryValues.SetRemValues before any download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using LoPolis.LoPolisMain.Strings;
using System.Data;
using LoPolis.LoPolisMain.Enums;
using LoPolis.LoPolisMain.Struct;
using LoPolis.LoPolisMain.Utils;
using LoPolis.LoPolisMain.Uc.SplashScreen;
using LoPolis.LoPolisMain.Uc;

namespace LoPolis.LoPolisMain.Common
{
    class Updater
    {
        /// <summary>
        /// Download checks for this name: this file is put in place even when other files are left
        /// in tmp.
        /// </summary>
        public const string FileUpdater = "LoPolis.OsnUpdate.exe";
        /// <summary>
        /// Joins subfolder and file name for files left in tmp. For example, folder x and a.dll
        /// give x..f..a.dll.
        /// </summary>
        private const string folderSeperator = "..f..";
        /// <summary>
        /// Pairs a path directly under the startup folder with the subfolder the file belongs to;
        /// Download adds the subfolder itself.
        /// </summary>
        internal class FileInfo
        {
            public FileInfo(string filePath, string folderPath)
            {
                FilePath = filePath;
                FolderPath = folderPath;
            }
            public string FilePath { get; set; }
            public string FolderPath { get; set; }
        }

        /// <summary>
        /// Takes the file list from cm.r.UpdateMainProgram; any result that is not a DataTable does
        /// nothing. MoveFile is false, so changed files other than the updater stay in tmp for
        /// ScanTemp. Returns whether any file was downloaded.
        /// </summary>
        public static bool UpdateFiles(string ModulID)
        {
            int argCount = 0;
            bool updated = false;

            //  1.  GetDataTable(all files by ModulIzpisa and Tip)

            object Result = cm.r.UpdateMainProgram();
            if (Result != null)
            {
                if (Result.GetType() == typeof(DataTable))
                {
                    DataTable t1 = ((DataTable)Result).Copy();
                    UpdateFiles(t1, ModulID, false, out argCount, out updated);
                }
            }

            return updated;
        }
        /// <summary>
        /// Lists the module's files through GetModulFiles, ordered by Tip. MoveFile is true, so
        /// downloaded files go straight to their place. Returns the executable path chosen by the
        /// core overload.
        /// </summary>
        public static string UpdateFiles(string ModulID, out int argCount)
        {
            bool updated = false;

            //  1.  GetDataTable(all files by ModulIzpisa and Tip)
            DataTable t1 = cm.db.GetDataTable("SELECT Naziv, ID, Pot, Tip FROM dbo.GetModulFiles(@ModulID) ORDER BY Tip;", new Logos.Mediator.Parameter[] { new Logos.Mediator.Parameter("@ModulID", System.Data.SqlDbType.Char, ModulID) }, "Datoteka");
            return UpdateFiles(t1, ModulID, true, out argCount, out updated);
        }
        /// <summary>
        /// argCount is always 3. Returns null for a null table. Otherwise returns the last .EXE
        /// path seen in the loop, replaced by the chosen Tip row when that file exists. updated
        /// turns true once any file is downloaded.
        /// </summary>
        private static string UpdateFiles(DataTable t1, string ModulID, bool MoveFile, out int argCount, out bool updated)
        {
            updated = false;
            argCount = 3;

            if (t1 == null)
            {
                return null;
            }            

            DataRow r1;
            string exeFile = null;		// pot do exe programa
            string filePath = "";		// celotna pot do datoteke
            string folderPath = "";		// pot do datoteke
            bool FileExists = false;

            List<FileInfo> NotCurrentFilesName = new List<FileInfo>();

            //  2.	Preveri in izpiši imena nepravilnih datotek
            for (int i = 0; i < t1.Rows.Count; i++)
            {
                r1 = t1.Rows[i];
                // Pot, when present, is a subfolder of the startup folder.
                filePath = (r1["Pot"] != DBNull.Value) ? System.Windows.Forms.Application.StartupPath + "\\" + r1["Pot"].ToString() + "\\" + r1["Naziv"].ToString() : System.Windows.Forms.Application.StartupPath + "\\" + r1["Naziv"].ToString();
                folderPath = r1["Pot"] != DBNull.Value ? r1["Pot"].ToString() : "";

                if (System.IO.Path.GetExtension(filePath).ToUpper() == ".EXE")
                {
                    exeFile = filePath;
                }

                FileExists = File.Exists(filePath);
                Application.DoEvents();

                // ID holds the expected MD5 bytes. A missing file or a different hash queues the
                // file for download.
                if (!FileExists || (FileExists && !DTHasher.ArraysEqual((byte[])r1["ID"], DTHasher.GetMD5HashByte(filePath))))
                {
                    Application.DoEvents();
                    // Queued without Pot, because Download inserts folderPath itself.
                    NotCurrentFilesName.Add(new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + r1["Naziv"].ToString(), folderPath));
                }
            }
            Application.DoEvents();

            //  3.	Če imenovane datoteke ne ustrezajo pomembnim, omogoči posodobitev
            if (NotCurrentFilesName.Count > 0)
            {
                cm.FrmSplashScreen.Show();
                cm.FrmSplashScreen.BringToFront();

                for (int i = 0; i < NotCurrentFilesName.Count; i++)
                {
                    // Progress restarts at 0 for each file, and Download advances it to 90.
                    cm.FrmSplashScreen.OsveziStatus(0, 100);

                    cm.FrmSplashScreen.OsveziStatus(Text.Update + " " + (i + 1) + "/" + NotCurrentFilesName.Count, Text.FileUpload + " " + System.IO.Path.GetFileNameWithoutExtension(NotCurrentFilesName[i].FilePath));

                    Application.DoEvents();
                    Updater.Download(NotCurrentFilesName[i].FilePath, NotCurrentFilesName[i].FolderPath, MoveFile);
                    Application.DoEvents();

                    cm.FrmSplashScreen.OsveziStatus(100, 100);
                    Application.DoEvents();

                    updated = true;
                }
                cm.FrmSplashScreen.OsveziStatus(100, 100);
                Application.DoEvents();

                cm.FrmSplashScreen.Close();
            }

            if (t1.Columns.Contains("Tip"))
            {
                //  4.	pazi tudi na tip datoteke
                DataRow[] r2 = null;
                // With cm.NewProgram an Exe2 row is preferred and Exe is the fallback; otherwise
                // only Exe rows count. Only the first match is used.
                if (cm.NewProgram)
                {
                    r2 = t1.Select("Tip = " + (byte)(LoPolisModulDatotekaTip.Exe2));
                    if (r2 == null || r2.Length == 0)   r2 = t1.Select("Tip = " + (byte)(LoPolisModulDatotekaTip.Exe));
                }
                else
                {
                    r2 = t1.Select("Tip = " + (byte)(LoPolisModulDatotekaTip.Exe));
                }

                if (r2 != null && r2.Length > 0)
                {
                    filePath = (r2[0]["Pot"] != DBNull.Value) ? System.Windows.Forms.Application.StartupPath + "\\" + r2[0]["Pot"].ToString() + "\\" + r2[0]["Naziv"].ToString() : System.Windows.Forms.Application.StartupPath + "\\" + r2[0]["Naziv"].ToString();
                    // If this file is absent, the .EXE found in the loop is kept.
                    if (File.Exists(filePath))
                    {
                        exeFile = filePath;
                    }
                }
            }

            return exeFile;
        }
        /// <summary>
        /// Needs the Pot, Datoteka and DatotekaID columns. An existing file is left alone when it
        /// has no DatotekaID, when there is no MD5 for it in the database, or when its hash
        /// matches. A missing file always goes to Download.
        /// </summary>
        public static void UpdateFile(DataRow drDatoteka)
        {
            string filePath = (drDatoteka["Pot"] != DBNull.Value) ? System.Windows.Forms.Application.StartupPath + "\\" + drDatoteka["Pot"].ToString() + "\\" + drDatoteka["Datoteka"].ToString() : System.Windows.Forms.Application.StartupPath + "\\" + drDatoteka["Datoteka"].ToString();
            string folderPath = drDatoteka["Pot"] != DBNull.Value ? drDatoteka["Pot"].ToString() : "";

            //  1.  ...preveri če je lokalna datoteka različna od datoteke na strežniku
            if (File.Exists(filePath))
            {
                if (drDatoteka["DatotekaID"] == DBNull.Value) return;

                object Result = cm.db.Scalar("SELECT MD5 FROM dbo._LoPolisDatoteka WHERE (DatotekaID = @DatotekaID);", new Logos.Mediator.Parameter[] { new Logos.Mediator.Parameter("@DatotekaID", System.Data.SqlDbType.Int, (int)drDatoteka["DatotekaID"]) });
                if (Result == null)
                    return;

                if (DTHasher.ArraysEqual((byte[])Result, DTHasher.GetMD5HashByte(filePath)))
                {
                    return;
                }
            }

            cm.FrmSplashScreen.Show();
            cm.FrmSplashScreen.BringToFront();

            cm.FrmSplashScreen.OsveziStatus(0, 100);

            cm.FrmSplashScreen.OsveziStatus(Text.Update + " " + (1) + "/" + 1, Text.FileUpload + " " + System.IO.Path.GetFileNameWithoutExtension(filePath));
            Application.DoEvents();
            // Download adds folderPath itself, so it takes the path without it (as UpdateFiles gives it)
            Updater.Download(System.Windows.Forms.Application.StartupPath + "\\" + drDatoteka["Datoteka"].ToString(), folderPath, true);
            Application.DoEvents();

            cm.FrmSplashScreen.OsveziStatus(100, 100);
            Application.DoEvents();

            cm.FrmSplashScreen.Close();
        }

        /// <summary>
        /// Moves every file in startup\tmp to the startup folder, replacing files of the same name.
        /// Returns false if tmp cannot be listed, or at the first failed move, keeping earlier
        /// moves. An empty tmp gives true.
        /// </summary>
        public static bool ScanTemp()
        {
            string SourceFolder = System.Windows.Forms.Application.StartupPath + "\\tmp";
            string TargetFolder = System.Windows.Forms.Application.StartupPath;
            string[] files = null;

            try
            {
                files = System.IO.Directory.GetFiles(SourceFolder);
            }
            catch
            {
                return false;
            }

            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    string targetPath = TargetFolder + "\\" + System.IO.Path.GetFileName(files[i]);
                    DeleteFile(targetPath);
                    System.IO.File.Move(files[i], targetPath);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Example: filePath startup\a.dll with folderPath x asks for a.x.zip; with no folder it
        /// asks for a.zip. The archive is unpacked into startup\tmp. An error while building names
        /// is reported and stops here. Later errors are reported through
        /// Program.Application_ThreadException, and cleanup still runs.
        /// </summary>
        public static void Download(string filePath, string folderPath, bool moveFile)
        {
            if (filePath == null || filePath.Length < 1) return;

            string fileName = null;
            string zipName = null;
            string zipDir = null;
            string tmpDir = null;

            try
            {
                fileName = System.IO.Path.GetFileName(filePath);

                zipName = (folderPath == null || folderPath.Length == 0) ? System.IO.Path.GetFileNameWithoutExtension(filePath) + ".zip" : System.IO.Path.GetFileNameWithoutExtension(filePath) + "." + folderPath + ".zip";
                zipDir = System.IO.Path.GetDirectoryName(filePath);
                tmpDir = System.IO.Path.GetDirectoryName(filePath) + "\\tmp";

                cm.FrmSplashScreen.OsveziStatus(10, 100);
            }
            catch (Exception ex) { Program.Application_ThreadException(ex); return; }

            try
            {
                if (!Directory.Exists(tmpDir))
                {
                    Directory.CreateDirectory(tmpDir);
                }

                cm.FrmSplashScreen.OsveziStatus(10, 100);
                Application.DoEvents();

                Ftp.Download(RegistryValues.ProgramUpdateURL, zipName, tmpDir);

                cm.FrmSplashScreen.OsveziStatus(70, 100);
                Application.DoEvents();

                Compress.UnzipInFolder(zipDir + "\\" + zipName, tmpDir);

                cm.FrmSplashScreen.OsveziStatus(80, 100);
                Application.DoEvents();

                // Without moveFile the file stays in tmp, so a file for a subfolder carries the
                // folder in its name.
                if (!moveFile && folderPath != null && folderPath.Length > 0)
                {
                    string tmpFileName = folderPath + folderSeperator + fileName;
                    File.Move(tmpDir + "\\" + fileName, tmpDir + "\\" + tmpFileName);
                    fileName = tmpFileName;
                }

                string destinationDir = zipDir;
                if (folderPath != null && folderPath.Length > 0)
                {
                    destinationDir = zipDir + "\\" + folderPath;
                }

                // When moveFile is false only the updater is placed now. The old copy is deleted
                // first because File.Move does not overwrite.
                if (moveFile || (!moveFile && fileName == FileUpdater))
                {
                    DeleteFile(destinationDir + "\\" + fileName);
                }

                cm.FrmSplashScreen.OsveziStatus(90, 100);
                Application.DoEvents();

                if (moveFile || (!moveFile && fileName == FileUpdater))
                {
                    // A missing subfolder is created before the move.
                    if (folderPath != null && folderPath.Length > 0 && !Directory.Exists(destinationDir))
                    {
                        Directory.CreateDirectory(destinationDir);
                    }

                    File.Move(tmpDir + "\\" + fileName, destinationDir + "\\" + fileName);
                }
            }
            catch (Exception ex)
            {
                Program.Application_ThreadException(ex);
            }
            try
            {
                // The archive is deleted even when the download or the move failed.
                DeleteFile(zipDir + "\\" + zipName);
            }
            catch
            {
            }

            try
            {
                // tmp is kept when moveFile is false, because the files left there wait for
                // ScanTemp. Directory.Delete without recursion removes only an empty folder.
                if (moveFile)
                {
                    if (Directory.Exists(tmpDir))
                    {
                        DeleteFolder(tmpDir);
                    }
                }
            }
            catch
            {
            }

            cm.FrmSplashScreen.OsveziStatus(90, 100);
        }


        /// <summary>
        /// File.Delete does not throw for a missing file, so a missing path ends after one try.
        /// Otherwise there are up to 50 attempts with message processing between them, and errors
        /// such as a locked file are ignored.
        /// </summary>
        private static void DeleteFile(string Path)
        {
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    File.Delete(Path);
                    Application.DoEvents();
                    if (!File.Exists(Path))
                        break;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same retry scheme for a folder. A non-empty folder throws on every attempt, so all 50
        /// run.
        /// </summary>
        private static void DeleteFolder(string Path)
        {
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    Directory.Delete(Path);
                    Application.DoEvents();
                    if (!Directory.Exists(Path))
                        break;
                }
                catch
                {
                }
            }
        }
    }
}
