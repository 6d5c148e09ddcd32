// Stand-in for the LoPolis server (the real one cannot be had): the IMediator that the launcher and
// the remoting library call over .NET Remoting. Users and sessions: Prijava.cs; SQL: Pg.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Logos.Mediator;

namespace LoPolis.Stub.Server
{
    public class Mediator : MarshalByRefObject, IMediator
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Runs a database call in a live session. Errors go back as types the client knows
        /// (Npgsql's own are not on the client).</summary>
        static T Db<T>(int id, long z1, long z2, string what, Func<T> f)
        {
            Prijava.Check(id, z1, z2);
            string line = System.Text.RegularExpressions.Regex.Replace(what ?? "", @"\s+", " ");
            Log.Write(id + ": " + (line.Length > 120 ? line.Substring(0, 120) + "…" : line));
            return Guard(what, f);
        }

        static T Guard<T>(string what, Func<T> f)
        {
            try
            {
                return f();
            }
            catch (Exception e)
            {
                Log.Write("NAPAKA " + what + ": " + e.Message);
                if (e.GetType().Assembly == typeof(Npgsql.NpgsqlConnection).Assembly || e.InnerException != null)
                    throw new DataException(e.Message);
                throw;
            }
        }

        static void Db(int id, long z1, long z2, string what, Action f)
        {
            Db(id, z1, z2, what, () => { f(); return 0; });
        }

        static Parameter P(string name, object value)
        {
            return new Parameter(name, value);
        }

        #region Uporaba

        public IUporab UporabPrijava(string Uporabnik, string Geslo, object Parm, string PCDomainName, string PcName, string PCUser, string IpLocal)
        {
            return Guard("UporabPrijava", () => Prijava.SignIn(Uporabnik, Geslo, Parm, PCDomainName, PcName, PCUser, IpLocal));
        }

        public IUporab UporabPrijava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser)
        {
            return Guard("UporabPrijava", () => Prijava.Session(UporabID, z1, z2));
        }

        public IUporab UporabPrijava(int UporabID, long z1, long z2, byte BazaTip, string PCDomainName, string PcName, string PCUser)
        {
            return Guard("UporabPrijava", () => Prijava.Session(UporabID, z1, z2));
        }

        public void UporabOdjava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser, bool OdjavilSistem)
        {
            Guard("UporabOdjava", () => { Prijava.SignOut(UporabID, z1, z2, OdjavilSistem); return 0; });
        }

        public void UporabOdjava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser, string IpLocal, bool OdjavilSistem)
        {
            Guard("UporabOdjava", () => { Prijava.SignOut(UporabID, z1, z2, OdjavilSistem); return 0; });
        }

        public object UporabGeslo(int UporabID, long z1, long z2, object v1, object v2, string PCDomainName, string PcName, string PCUser)
        {
            return Guard("UporabGeslo", () => Prijava.ChangePassword(UporabID, z1, z2, v1, v2));
        }

        public void LogModulPostopek(int UporabID, long z1, long z2, int UstanovaID, int modul, int postopek)
        {
            Db(UporabID, z1, z2, "LogModulPostopek", () => Pg.Execute(
                "INSERT INTO dbo.LogModulPostopek (UporabID, UstanovaID, Modul, Postopek) VALUES (@u, @s, @m, @p)",
                new[] { P("u", UporabID), P("s", UstanovaID), P("m", modul), P("p", postopek) }));
        }

        public void LogModulClosed(int UporabID, long z1, long z2, string ModulID)
        {
            Db(UporabID, z1, z2, "LogModulClosed", () => Pg.Execute(
                "INSERT INTO dbo.LogModul (UporabID, ModulID, Akcija) VALUES (@u, @m, 'C')",
                new[] { P("u", UporabID), P("m", ModulID ?? "") }));
        }

        public void LogModulLoad(int UporabID, long z1, long z2, string ModulID)
        {
            Db(UporabID, z1, z2, "LogModulLoad", () => Pg.Execute(
                "INSERT INTO dbo.LogModul (UporabID, ModulID, Akcija) VALUES (@u, @m, 'L')",
                new[] { P("u", UporabID), P("m", ModulID ?? "") }));
        }

        public void ErrorProvider(int UporabID, long z1, long z2, int UstanovaID, string Source, string Message, string StackTrace)
        {
            Db(UporabID, z1, z2, "ErrorProvider", () => Pg.Execute(
                "INSERT INTO dbo.ErrorLog (UporabID, UstanovaID, Source, Message, StackTrace) VALUES (@u, @s, @src, @msg, @st)",
                new[] { P("u", UporabID), P("s", UstanovaID), new Parameter("src", SqlDbType.NVarChar, Source),
                        new Parameter("msg", SqlDbType.NVarChar, Message), new Parameter("st", SqlDbType.NVarChar, StackTrace) }));
        }

        /// <summary>Whether a newer launcher than Verzija is published (version of the _OS exe).</summary>
        public bool UpdateMainProgram(string Verzija)
        {
            return Guard("UpdateMainProgram", () =>
            {
                Version asked;
                if (!Version.TryParse((Verzija ?? "").Trim(), out asked)) return false;
                DataTable t = Pg.GetTable("SELECT d.Verzija FROM dbo._LoPolisDatoteka d JOIN dbo._LoPolisModulDatoteka md ON md.DatotekaID = d.DatotekaID " +
                                          "WHERE md.ModulID = '_OS' AND md.Tip IN (1, 4) AND d.Verzija IS NOT NULL", null, "Verzija");
                Version v;
                return t.Rows.Cast<DataRow>().Any(r => Version.TryParse((string)r[0], out v) && v > asked);
            });
        }

        /// <summary>The launcher's own files (module _OS): Naziv, ID = MD5, Pot, Tip.</summary>
        public object UpdateMainProgram()
        {
            return Guard("UpdateMainProgram", () =>
                Pg.GetTable("SELECT Naziv, ID, Pot, Tip FROM dbo.GetModulFiles('_OS') ORDER BY Tip;", null, "Datoteka"));
        }

        public bool IsUserConnected(int UporabID, long z1, long z2)
        {
            return Guard("IsUserConnected", () => Prijava.IsLive(UporabID, z1, z2));
        }

        public bool IsConnection()
        {
            return true;
        }

        public object IsGuest(int UporabID, long z1, long z2, object Key)
        {
            return Guard("IsGuest", () => Prijava.IsLive(UporabID, z1, z2) ? Key : null);
        }

        #endregion

        #region Baza

        public object Scalar(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.Scalar(CommandText, parameters));
        }

        public object Scalar(int UporabID, long z1, long z2, string CommandText)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.Scalar(CommandText, null));
        }

        public int Execute(int UporabID, long z1, long z2, ref DataTable table)
        {
            DataTable t = table;
            int n = Db(UporabID, z1, z2, "Execute " + t.TableName, () => Pg.Apply(new[] { t }, false));
            t.RemotingFormat = SerializationFormat.Binary;
            return n;
        }

        public int Execute(int UporabID, long z1, long z2, ref DataSet set)
        {
            DataSet s = set;
            int n = Db(UporabID, z1, z2, "Execute " + s.DataSetName, () => Pg.Apply(s.Tables.Cast<DataTable>().ToList(), false));
            s.RemotingFormat = SerializationFormat.Binary;
            return n;
        }

        public int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataTable table)
        {
            DataTable t = table;
            int n = Db(UporabID, z1, z2, "ExecuteWithTransaction " + t.TableName, () => Pg.Apply(new[] { t }, true));
            t.RemotingFormat = SerializationFormat.Binary;
            return n;
        }

        public int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataSet set)
        {
            DataSet s = set;
            int n = Db(UporabID, z1, z2, "ExecuteWithTransaction " + s.DataSetName, () => Pg.Apply(s.Tables.Cast<DataTable>().ToList(), true));
            s.RemotingFormat = SerializationFormat.Binary;
            return n;
        }

        public int Execute(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.Execute(CommandText, parameters));
        }

        public int Execute(int UporabID, long z1, long z2, string CommandText)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.Execute(CommandText, null));
        }

        public int ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, Parameter[] inputParameters, ref Parameter[] outputParameters)
        {
            Parameter[] outputs = outputParameters;
            int n = 0;
            Db(UporabID, z1, z2, ProcedureName, () => Pg.Procedure(ProcedureName, inputParameters, outputs, false, null, out n));
            return n;
        }

        public DataTable GetTable(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters, string TableName)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.GetTable(CommandText, parameters, TableName));
        }

        public DataTable GetTable(int UporabID, long z1, long z2, string CommandText, string TableName)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.GetTable(CommandText, null, TableName));
        }

        public DataTable GetDataTableSchema(int UporabID, long z1, long z2, string CommandText, string TableName)
        {
            return Db(UporabID, z1, z2, CommandText, () => Pg.GetSchema(CommandText, TableName));
        }

        public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, string tableName, Parameter[] inputParameters, ref Parameter[] outputParameters)
        {
            Parameter[] outputs = outputParameters;
            int n;
            return Db(uporabID, z1, z2, procedureName, () => Pg.Procedure(procedureName, inputParameters, outputs, true, tableName, out n));
        }

        #endregion

        #region Uporabniske datoteke

        public bool UserFileLoad(int uporabID, long z1, long z2, int userFileID, out byte[] fileData, out string errorMessage)
        {
            object data = Db(uporabID, z1, z2, "UserFileLoad", () => Pg.Scalar(
                "SELECT FileData FROM dbo.UserFile WHERE UserFileID = @f AND UporabID = @u", new[] { P("f", userFileID), P("u", uporabID) }));
            fileData = data as byte[];
            errorMessage = fileData == null ? "Datoteka " + userFileID + " ne obstaja." : "";
            return fileData != null;
        }

        public bool UserFileSave(int uporabID, long z1, long z2, string fileName, string fileExtention, long fileSize, byte[] fileData, out int userFileID, out string errorMessage)
        {
            userFileID = 0;
            if (fileData == null || string.IsNullOrEmpty(fileName))
            {
                errorMessage = "Datoteka nima imena ali vsebine.";
                return false;
            }
            userFileID = Convert.ToInt32(Db(uporabID, z1, z2, "UserFileSave", () => Pg.Scalar(
                "INSERT INTO dbo.UserFile (UporabID, FileName, FileExtention, FileSize, FileData) VALUES (@u, @n, @e, @s, @d) RETURNING UserFileID",
                new[] { P("u", uporabID), new Parameter("n", SqlDbType.NVarChar, fileName), new Parameter("e", SqlDbType.NVarChar, fileExtention),
                        P("s", fileSize), P("d", fileData) })));
            errorMessage = "";
            return true;
        }

        public bool UserFileDelete(int uporabID, long z1, long z2, int userFileID, out string errorMessage)
        {
            int n = Db(uporabID, z1, z2, "UserFileDelete", () => Pg.Execute(
                "DELETE FROM dbo.UserFile WHERE UserFileID = @f AND UporabID = @u", new[] { P("f", userFileID), P("u", uporabID) }));
            errorMessage = n == 1 ? "" : "Datoteka " + userFileID + " ne obstaja.";
            return n == 1;
        }

        #endregion

        #region Posta Slovenije

        public Guid[] ps_GetDokumentNerazporejen(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID)
        {
            DataTable t = Db(UporabID, z1, z2, "ps_GetDokumentNerazporejen", () => Pg.GetTable(
                "SELECT PostaSlovenijeDokumentID FROM dbo.ps_Dokument WHERE PostaSlovenijeUstanovaID = @u AND ArhivDokumentID IS NULL ORDER BY Prejeto",
                new[] { new Parameter("u", SqlDbType.NVarChar, PostaSlovenijeUstanovaID) }, "Dokument"));
            return t.Rows.Cast<DataRow>().Select(r => (Guid)r[0]).ToArray();
        }

        public DataTable ps_GetDokumentInfo(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid[] PostaSlovenijeDokumentID)
        {
            return Db(UporabID, z1, z2, "ps_GetDokumentInfo", () => Pg.GetTable(
                "SELECT PostaSlovenijeDokumentID, PostaSlovenijeUstanovaID, Naziv, Prejeto, Status, ArhivDokumentID FROM dbo.ps_Dokument " +
                "WHERE PostaSlovenijeUstanovaID = @u AND PostaSlovenijeDokumentID = ANY (@d) ORDER BY Prejeto",
                new[] { new Parameter("u", SqlDbType.NVarChar, PostaSlovenijeUstanovaID), P("d", PostaSlovenijeDokumentID ?? new Guid[0]) }, "Dokument"));
        }

        public Guid ps_GetDokumentPostaSlovenijeGUID(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, int ArhivDokumentID)
        {
            object g = Db(UporabID, z1, z2, "ps_GetDokumentPostaSlovenijeGUID", () => Pg.Scalar(
                "SELECT PostaSlovenijeDokumentID FROM dbo.ps_Dokument WHERE PostaSlovenijeUstanovaID = @u AND ArhivDokumentID = @a",
                new[] { new Parameter("u", SqlDbType.NVarChar, PostaSlovenijeUstanovaID), P("a", ArhivDokumentID) }));
            return g is Guid ? (Guid)g : Guid.Empty;
        }

        public void ps_SetDokumentMetapodatki(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid PostaSlovenijeDokumentID, string Status, int? ArhivDokumentID)
        {
            int n = Db(UporabID, z1, z2, "ps_SetDokumentMetapodatki", () => Pg.Execute(
                "UPDATE dbo.ps_Dokument SET Status = @s, ArhivDokumentID = @a WHERE PostaSlovenijeUstanovaID = @u AND PostaSlovenijeDokumentID = @d",
                new[] { new Parameter("s", SqlDbType.NVarChar, Status), new Parameter("a", SqlDbType.Int, ArhivDokumentID),
                        new Parameter("u", SqlDbType.NVarChar, PostaSlovenijeUstanovaID), P("d", PostaSlovenijeDokumentID) }));
            if (n == 0) throw new DataException("Dokument " + PostaSlovenijeDokumentID + " ne obstaja.");
        }

        public void ps_SaveDokument(int UporabID, long z1, long z2, byte[] fileData, string SafeFileName, int ArhivDokumentID)
        {
            SaveDokument(UporabID, z1, z2, fileData, SafeFileName, ArhivDokumentID);
        }

        static void SaveDokument(int UporabID, long z1, long z2, byte[] fileData, string SafeFileName, int ArhivDokumentID)
        {
            if (fileData == null) throw new ArgumentNullException("fileData");
            Db(UporabID, z1, z2, "SaveDokument", () => Pg.Execute(
                "INSERT INTO dbo.ArhivDokumentDatoteka (ArhivDokumentID, Naziv, Vsebina) VALUES (@a, @n, @v)",
                new[] { P("a", ArhivDokumentID), new Parameter("n", SqlDbType.NVarChar, SafeFileName ?? ""), P("v", fileData) }));
        }

        #endregion

        #region MikroCop

        public int[] mc_GetDokumentNerazporejen(int UporabID, long z1, long z2, int MikrocopUstanovaID)
        {
            DataTable t = Db(UporabID, z1, z2, "mc_GetDokumentNerazporejen", () => Pg.GetTable(
                "SELECT MikrocopDokumentID FROM dbo.mc_Dokument WHERE MikrocopUstanovaID = @u AND ArhivDokumentID IS NULL ORDER BY SkeniranjeDatum",
                new[] { P("u", MikrocopUstanovaID) }, "Dokument"));
            return t.Rows.Cast<DataRow>().Select(r => (int)r[0]).ToArray();
        }

        public DataTable mc_GetDokumentInfo(int UporabID, long z1, long z2, int MikrocopUstanovaID, int[] MikrocopDokumentID)
        {
            return Db(UporabID, z1, z2, "mc_GetDokumentInfo", () => Pg.GetTable(
                "SELECT MikrocopDokumentID, MikrocopUstanovaID, Naziv, CrtnaKoda, Opomba, Status, SkeniranjeDatum, ArhivDokumentID FROM dbo.mc_Dokument " +
                "WHERE MikrocopUstanovaID = @u AND MikrocopDokumentID = ANY (@d) ORDER BY SkeniranjeDatum",
                new[] { P("u", MikrocopUstanovaID), P("d", MikrocopDokumentID ?? new int[0]) }, "Dokument"));
        }

        public int mc_GetDokumentMikrocopID(int UporabID, long z1, long z2, int MikrocopUstanovaID, int ArhivDokumentID)
        {
            object id = Db(UporabID, z1, z2, "mc_GetDokumentMikrocopID", () => Pg.Scalar(
                "SELECT MikrocopDokumentID FROM dbo.mc_Dokument WHERE MikrocopUstanovaID = @u AND ArhivDokumentID = @a",
                new[] { P("u", MikrocopUstanovaID), P("a", ArhivDokumentID) }));
            return id is int ? (int)id : 0;
        }

        public void mc_SetDokumentMetapodatki(int UporabID, long z1, long z2, int MikrocopUstanovaID, int MikrocopDokumentID, int? CrtnaKoda, string Opomba, string Status, DateTime? SkeniranjeDatum, int? ArhivDokumentID)
        {
            int n = Db(UporabID, z1, z2, "mc_SetDokumentMetapodatki", () => Pg.Execute(
                "UPDATE dbo.mc_Dokument SET CrtnaKoda = @c, Opomba = @o, Status = @s, SkeniranjeDatum = @d, ArhivDokumentID = @a " +
                "WHERE MikrocopUstanovaID = @u AND MikrocopDokumentID = @m",
                new[] { new Parameter("c", SqlDbType.Int, CrtnaKoda), new Parameter("o", SqlDbType.NVarChar, Opomba),
                        new Parameter("s", SqlDbType.NVarChar, Status), new Parameter("d", SqlDbType.DateTime, SkeniranjeDatum),
                        new Parameter("a", SqlDbType.Int, ArhivDokumentID), P("u", MikrocopUstanovaID), P("m", MikrocopDokumentID) }));
            if (n == 0) throw new DataException("Dokument " + MikrocopDokumentID + " ne obstaja.");
        }

        public void mc_SaveDokument(int UporabID, long z1, long z2, byte[] fileData, string SafeFileName, int ArhivDokumentID)
        {
            SaveDokument(UporabID, z1, z2, fileData, SafeFileName, ArhivDokumentID);
        }

        #endregion
    }
}
