/*
 * Forwards document lookups, metadata updates and uploads to the mediator's mc_ calls. Each call
 * is bracketed by RaiseDataTransfer on the Remote, with Read for lookups or Write for updates and
 * uploads, then None. SaveDokument reads the whole local file into memory first, so a missing or
 * unreadable file throws before any notification is raised; only then are the bytes sent with
 * SafeFileName.
 */
using System;
using Logos.Mediator;
using System.Data;
using Lorvinix.Remoting.Utils;
using System.IO;

namespace Lorvinix.Remoting
{
	public class MikroCop
	{
		private IMediator _mediator;
		private Remote _r;

		public MikroCop(IMediator im, Remote r)
		{
			_mediator = im;
			_r = r;
		}

        public int[] GetDokumentNerazporejen(int UporabID, long z1, long z2, int MikrocopUstanovaID) 
        {
            _r.RaiseDataTransfer(DataTransferMode.Read);
            int[] rslt = _mediator.mc_GetDokumentNerazporejen(UporabID, z1, z2, MikrocopUstanovaID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public DataTable GetDokumentInfo(int UporabID, long z1, long z2, int MikrocopUstanovaID, int[] MikrocopDokumentID) 
        {
            _r.RaiseDataTransfer(DataTransferMode.Read);
            DataTable rslt = _mediator.mc_GetDokumentInfo(UporabID, z1, z2, MikrocopUstanovaID, MikrocopDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public int GetDokumentMikrocopID(int UporabID, long z1, long z2, int MikrocopUstanovaID, int ArhivDokumentID) 
        {
            _r.RaiseDataTransfer(DataTransferMode.Read);
            int rslt = _mediator.mc_GetDokumentMikrocopID(UporabID, z1, z2, MikrocopUstanovaID, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Nullable arguments are passed through unchanged, so null values reach the mediator as
        /// given.
        /// </summary>
        public void SetDokumentMetapodatki(int UporabID, long z1, long z2, int MikrocopUstanovaID, int MikrocopDokumentID, int? CrtnaKoda, string Opomba, string Status, DateTime? SkeniranjeDatum, int? ArhivDokumentID)
        {
            _r.RaiseDataTransfer(DataTransferMode.Write);
            _mediator.mc_SetDokumentMetapodatki(UporabID, z1, z2, MikrocopUstanovaID, MikrocopDokumentID, CrtnaKoda, Opomba, Status, SkeniranjeDatum, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
        }

		/// <summary>
		/// FileName is the local path read from disk; only SafeFileName and the bytes are sent.
		/// </summary>
		public void SaveDokument(int UporabID, long z1, long z2, string FileName, string SafeFileName, int ArhivDokumentID)
		{
            byte[] fileData = StreamFile(FileName);

            _r.RaiseDataTransfer(DataTransferMode.Write);
            _mediator.mc_SaveDokument(UporabID, z1, z2, fileData, SafeFileName, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
        }

        /// <summary>
        /// Sizes the buffer from the file length and fills it with a single Read call from offset
        /// 0.
        /// </summary>
        private byte[] StreamFile(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            byte[] ImageData = new byte[fs.Length];
            fs.Read(ImageData, 0, System.Convert.ToInt32(fs.Length));
            fs.Close();
            return ImageData;
        }

	}
}
