/*
 * Declares the calls the programs make to the server. The calls are grouped as sign-in and
 * logging, SQL against the database, user files, and two document sources. Only the password form
 * of UporabPrijava, both UpdateMainProgram overloads and IsConnection take no UporabID, z1, z2.
 * Every other call takes that triple, whose names match the UporabID, Z1 and Z2 properties of the
 * IUporab that UporabPrijava returns. SQL arguments travel as Parameter arrays, and results come
 * back as scalars, row counts, DataTable or DataSet.
 */
using System;
using System.Data;

namespace Logos.Mediator
{
    /// <summary>
    /// Pogodba med programi in streznikom (.NET Remoting).
    /// </summary>
    public interface IMediator
    {
        #region Uporaba
        /// <summary>
        /// This is the only sign-in by name and password. The two overloads after it take an
        /// existing UporabID, z1, z2 instead, and one of them also takes a BazaTip byte.
        /// </summary>
        IUporab UporabPrijava(string Uporabnik, string Geslo, object Parm, string PCDomainName, string PcName, string PCUser, string IpLocal);
        IUporab UporabPrijava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser);
        IUporab UporabPrijava(int UporabID, long z1, long z2, byte BazaTip, string PCDomainName, string PcName, string PCUser);
        /// <summary>
        /// The two sign-out overloads differ only in IpLocal.
        /// </summary>
        void UporabOdjava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser, bool OdjavilSistem);
        void UporabOdjava(int UporabID, long z1, long z2, string PCDomainName, string PcName, string PCUser, string IpLocal, bool OdjavilSistem);
        /// <summary>
        /// v1, v2 and the result are plain objects, so this contract does not fix their types.
        /// </summary>
        object UporabGeslo(int UporabID, long z1, long z2, object v1, object v2, string PCDomainName, string PcName, string PCUser);
        void LogModulPostopek(int UporabID, long z1, long z2, int UstanovaID, int modul, int postopek);
        void LogModulClosed(int UporabID, long z1, long z2, string ModulID);
        void LogModulLoad(int UporabID, long z1, long z2, string ModulID);
        void ErrorProvider(int UporabID, long z1, long z2, int UstanovaID, string Source, string Message, string StackTrace);
        /// <summary>
        /// This overload takes a version string and answers with a bool. The parameterless overload
        /// returns an object whose type the contract leaves open.
        /// </summary>
        bool UpdateMainProgram(string Verzija);
        object UpdateMainProgram();
        bool IsUserConnected(int UporabID, long z1, long z2);
        bool IsConnection();
        object IsGuest(int UporabID, long z1, long z2, object Key);
        #endregion

        #region Baza
        object Scalar(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters);
        object Scalar(int UporabID, long z1, long z2, string CommandText);
        /// <summary>
        /// The table or set is passed by ref, so under .NET Remoting the callee's changes to it
        /// come back to the caller's variable.
        /// </summary>
        int Execute(int UporabID, long z1, long z2, ref DataTable table);
        int Execute(int UporabID, long z1, long z2, ref DataSet set);
        /// <summary>
        /// These take the same by-ref table or set as Execute, under a separate method name.
        /// </summary>
        int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataTable table);
        int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataSet set);
        int Execute(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters);
        int Execute(int UporabID, long z1, long z2, string CommandText);
        /// <summary>
        /// outputParameters is by ref, so a changed array can reach the caller. The int is the
        /// method's own result.
        /// </summary>
        int ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, Parameter[] inputParameters, ref Parameter[] outputParameters);
        DataTable GetTable(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters, string TableName);
        DataTable GetTable(int UporabID, long z1, long z2, string CommandText, string TableName);
        DataTable GetDataTableSchema(int UporabID, long z1, long z2, string CommandText, string TableName);
        /// <summary>
        /// This is the same by-ref output array as ExecuteProcedure, but the call returns a
        /// DataTable under the given tableName.
        /// </summary>
        DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, string tableName, Parameter[] inputParameters, ref Parameter[] outputParameters);
        #endregion

        #region Uporabniske datoteke
        /// <summary>
        /// Each user-file call reports success as a bool and returns errorMessage through an out
        /// parameter. UserFileSave also returns the new id through userFileID.
        /// </summary>
        bool UserFileLoad(int uporabID, long z1, long z2, int userFileID, out byte[] fileData, out string errorMessage);
        bool UserFileSave(int uporabID, long z1, long z2, string fileName, string fileExtention, long fileSize, byte[] fileData, out int userFileID, out string errorMessage);
        bool UserFileDelete(int uporabID, long z1, long z2, int userFileID, out string errorMessage);
        #endregion

        #region Posta Slovenije
        /// <summary>
        /// Posta Slovenije documents are keyed by Guid and their institution by string. The
        /// MikroCop region below uses int for both.
        /// </summary>
        Guid[] ps_GetDokumentNerazporejen(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID);
        DataTable ps_GetDokumentInfo(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid[] PostaSlovenijeDokumentID);
        Guid ps_GetDokumentPostaSlovenijeGUID(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, int ArhivDokumentID);
        /// <summary>
        /// ArhivDokumentID is int?, so a call can pass it without a value.
        /// </summary>
        void ps_SetDokumentMetapodatki(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid PostaSlovenijeDokumentID, string Status, int? ArhivDokumentID);
        void ps_SaveDokument(int UporabID, long z1, long z2, byte[] fileData, string SafeFileName, int ArhivDokumentID);
        #endregion

        #region MikroCop
        int[] mc_GetDokumentNerazporejen(int UporabID, long z1, long z2, int MikrocopUstanovaID);
        DataTable mc_GetDokumentInfo(int UporabID, long z1, long z2, int MikrocopUstanovaID, int[] MikrocopDokumentID);
        int mc_GetDokumentMikrocopID(int UporabID, long z1, long z2, int MikrocopUstanovaID, int ArhivDokumentID);
        /// <summary>
        /// Apart from the two int keys, every metadata argument is nullable or a string, so any of
        /// them can be passed as null.
        /// </summary>
        void mc_SetDokumentMetapodatki(int UporabID, long z1, long z2, int MikrocopUstanovaID, int MikrocopDokumentID, int? CrtnaKoda, string Opomba, string Status, DateTime? SkeniranjeDatum, int? ArhivDokumentID);
        void mc_SaveDokument(int UporabID, long z1, long z2, byte[] fileData, string SafeFileName, int ArhivDokumentID);
        #endregion
    }
}
