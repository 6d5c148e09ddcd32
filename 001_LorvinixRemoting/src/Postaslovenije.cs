/*
 * Forwards document lookups, metadata updates and uploads to the mediator's ps_ calls, where
 * documents are keyed by Guid and the UstanovaID arguments are strings. Each call is bracketed by
 * RaiseDataTransfer on the Remote, with Read for lookups or Write for updates and uploads,
 * followed by None. SaveDokument loads the local file fully before the Write notification and
 * sends it with SafeFileName.
 */
using System;
using System.IO;

using Logos.Mediator;
using System.Data;


namespace Lorvinix.Remoting
{
	public class PostaSlovenije
	{
		private IMediator _mediator;
		private Remote _r;

		public PostaSlovenije(IMediator im, Remote r)
		{
			_mediator = im;
			_r = r;
		}

		/// <summary>
		/// The string named MikrocopUstanovaID goes straight to ps_GetDokumentNerazporejen, and the
		/// Guid array is returned as the mediator gives it.
		/// </summary>
		public Guid[] GetDokumentNerazporejen(int UporabID, long z1, long z2, string MikrocopUstanovaID) 
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            Guid[] rslt = _mediator.ps_GetDokumentNerazporejen(UporabID, z1, z2, MikrocopUstanovaID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public DataTable GetDokumentInfo(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid[] PostaSlovenijeDokumentID)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            DataTable rslt = _mediator.ps_GetDokumentInfo(UporabID, z1, z2, PostaSlovenijeUstanovaID, PostaSlovenijeDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public Guid GetDokumentPostaSlovenijeGUID(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, int ArhivDokumentID)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            Guid rslt = _mediator.ps_GetDokumentPostaSlovenijeGUID(UporabID, z1, z2, PostaSlovenijeUstanovaID, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Status and the nullable ArhivDokumentID are forwarded unchanged, so a null
        /// ArhivDokumentID reaches the mediator as null.
        /// </summary>
        public void SetDokumentMetapodatki(int UporabID, long z1, long z2, string PostaSlovenijeUstanovaID, Guid PostaSlovenijeDokumentID, string Status, int? ArhivDokumentID)
        {
            _r.RaiseDataTransfer(DataTransferMode.Write);
            _mediator.ps_SetDokumentMetapodatki(UporabID, z1, z2, PostaSlovenijeUstanovaID, PostaSlovenijeDokumentID, Status, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
            
        }

        /// <summary>
        /// FileName is read locally; a missing file throws from StreamFile before the Write
        /// notification.
        /// </summary>
        public void SaveDokument(int UporabID, long z1, long z2, string FileName, string SafeFileName, int ArhivDokumentID)
        {
            byte[] fileData = StreamFile(FileName);

            _r.RaiseDataTransfer(DataTransferMode.Write);
            _mediator.ps_SaveDokument(UporabID, z1, z2, fileData, SafeFileName, ArhivDokumentID);
            _r.RaiseDataTransfer(DataTransferMode.None);
        }

        /// <summary>
        /// The using block closes the stream even if Read throws. The buffer is sized from the file
        /// length and filled by one Read call.
        /// </summary>
        private byte[] StreamFile(string filename)
        {
            byte[] ImageData;
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                ImageData = new byte[fs.Length];
                fs.Read(ImageData, 0, System.Convert.ToInt32(fs.Length));
                fs.Close();
            }
            return ImageData;
        }

	}
}
