// Stand-in for the LoPolis update server (the real one cannot be had): serves
// http://*:80/bindat/LoPolis/<zip name> the way Common/Updater.cs asks for it. Each file row of
// _LoPolisDatoteka is looked up as <folder>/<Pot>/<Izvor or Datoteka> in the served folders; its MD5 and file
// version are written to the row at start-up, and the file goes out as a zip holding that one file.
// Zip name: the file name without extension, "." + Pot when it has one, ".zip".
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using Logos.Mediator;

namespace LoPolis.Stub.Server
{
    /// <summary>
    /// Publish has to run before requests can succeed, because it fills zips, keyed
    /// case-insensitively by zip name, with the file path and the zip entry name; the first folder
    /// that holds the file wins, and rows found in no folder get MD5 and Verzija set to NULL. Start
    /// accepts requests on a background thread and hands each one to the thread pool. Serve reads
    /// zips under the same lock and builds the zip in memory on every request. It answers 404 for
    /// an unknown name or a file gone since Publish, tries 500 on an exception, and closes the
    /// response in every case.
    /// </summary>
    static class FileServer
    {
        const string Base = "/bindat/LoPolis/";
        static readonly Dictionary<string, string[]> zips = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Fills MD5 and Verzija of every file row from the served folders (NULL when not served).</summary>
        public static void Publish(string[] folders)
        {
            DataTable files = Pg.GetTable("SELECT DatotekaID, Datoteka, Pot, Izvor FROM dbo._LoPolisDatoteka", null, "Datoteka");
            int served = 0;
            foreach (DataRow r in files.Rows)
            {
                string name = (string)r["Datoteka"];
                string pot = r["Pot"] as string ?? "";
                string path = null;
                foreach (string folder in folders)
                {
                    string p = Path.Combine(folder, pot.Replace('\\', '/'), r["Izvor"] as string ?? name);
                    if (File.Exists(p)) { path = p; break; }
                }
                byte[] md5 = null;
                string version = null;
                if (path != null)
                {
                    using (var md = MD5.Create())
                    using (var s = File.OpenRead(path))
                        md5 = md.ComputeHash(s);
                    string ext = Path.GetExtension(path).ToLowerInvariant();
                    if (ext == ".exe" || ext == ".dll")
                        version = FileVersionInfo.GetVersionInfo(path).FileVersion;
                    string zip = Path.GetFileNameWithoutExtension(name) + (pot.Length > 0 ? "." + pot : "") + ".zip";
                    lock (zips) zips[zip] = new[] { path, name };
                    served++;
                }
                Pg.Execute("UPDATE dbo._LoPolisDatoteka SET MD5 = @md5, Verzija = @v WHERE DatotekaID = @id",
                    new[] { new Parameter("md5", SqlDbType.VarBinary, md5), new Parameter("v", SqlDbType.NVarChar, version),
                            new Parameter("id", (int)r["DatotekaID"]) });
            }
            Log.Write("datoteke: " + served + " od " + files.Rows.Count + " v " + string.Join(Path.PathSeparator.ToString(), folders));
        }

        public static void Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + Base);
            listener.Start();
            var t = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true, Name = "FileServer" };
            t.Start();
            Log.Write("datoteke na http://*:" + port + Base);
        }

        static void Serve(HttpListenerContext ctx)
        {
            try
            {
                string zip = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.Substring(Base.Length));
                string[] file;
                lock (zips) zips.TryGetValue(zip, out file);
                if (file == null || !File.Exists(file[0]))
                {
                    ctx.Response.StatusCode = 404;
                    Log.Write("HTTP 404 " + zip);
                    return;
                }
                byte[] body;
                using (var ms = new MemoryStream())
                {
                    using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    using (Stream entry = archive.CreateEntry(file[1]).Open())
                    using (Stream s = File.OpenRead(file[0]))
                        s.CopyTo(entry);
                    body = ms.ToArray();
                }
                ctx.Response.ContentType = "application/zip";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                Log.Write("HTTP 200 " + zip + " (" + body.Length + " B)");
            }
            catch (Exception e)
            {
                Log.Write("HTTP napaka: " + e.Message);
                try { ctx.Response.StatusCode = 500; } catch { }
            }
            finally
            {
                try { ctx.Response.Close(); } catch { }
            }
        }
    }
}
