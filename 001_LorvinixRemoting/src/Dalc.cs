/*
 * Forwards every database and stored-file operation to an IMediator and reports progress through
 * the Remote given at construction. Each mediator call is bracketed by RaiseDataTransfer: first
 * with Read for queries, scalars and file loads, Write for executes, file saves and deletes, or
 * ReadWrite for stored procedures, and then with None. The mediator's result is returned
 * unchanged. Convenience overloads supply default table names, wrap a single Parameter into an
 * array or fall back to a parameterless call, and always end in one of the bracketing methods.
 * Files are zipped with Compress before saving and unzipped after loading.
 */
using System;
using Logos.Mediator;
using System.Data;
using Lorvinix.Remoting.Utils;
using System.IO;


namespace Lorvinix.Remoting
{
	/// <summary>
	/// Both constructor arguments are stored as given, and every method path uses _mediator and _r,
	/// so neither may be null.
	/// </summary>
	public class Dalc
	{
		private IMediator _mediator;
		private Remote _r;

		public Dalc(IMediator im, Remote r)
		{
			_mediator = im;
			_r = r;
		}
		#region IDB Members

		/// <summary>
		/// The parameter array goes to the mediator as is; no null or length check is made here.
		/// </summary>
		public object Scalar(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            object rslt = _mediator.Scalar(UporabID, z1, z2, CommandText, parameters);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// A null parameter is routed to the parameterless Scalar instead of being wrapped, so this
        /// overload never sends an array holding a null element.
        /// </summary>
        public object Scalar(int UporabID, long z1, long z2, string CommandText, Parameter parameter)
        {
            if (parameter == null)
                return Scalar(UporabID, z1, z2, CommandText);

            _r.RaiseDataTransfer(DataTransferMode.Read);
            object rslt = _mediator.Scalar(UporabID, z1, z2, CommandText, new Parameter[] { parameter });
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public object Scalar(int UporabID, long z1, long z2, string CommandText)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            object rslt = _mediator.Scalar(UporabID, z1, z2, CommandText);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Execute and ExecuteWithTransaction take the table or set by ref, so after the call the
        /// caller's variable may point to the instance the mediator hands back.
        /// </summary>
        public int Execute(int UporabID, long z1, long z2, ref DataTable table)
		{
			// Bug 3990826: TypeLoadException when executing a specific query using Remoting
			//              SerializationFormat property on DataTable during deserialization
			//              is always set to XML

			_r.RaiseDataTransfer(DataTransferMode.Write);
			// This must be set before the mediator call, because the table is serialized as the
			// call crosses the channel; a null table throws here.
			table.RemotingFormat = SerializationFormat.Binary;
			int rslt = _mediator.Execute(UporabID, z1, z2, ref table);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
		}

        /// <summary>
        /// Uses the same bracketing and binary format as Execute, but is routed to the mediator's
        /// ExecuteWithTransaction.
        /// </summary>
        public int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataTable table)
        {
            // Bug 3990826: TypeLoadException when executing a specific query using Remoting
            //              SerializationFormat property on DataTable during deserialization
            //              is always set to XML

            _r.RaiseDataTransfer(DataTransferMode.Write);
            table.RemotingFormat = SerializationFormat.Binary;
            int rslt = _mediator.ExecuteWithTransaction(UporabID, z1, z2, ref table);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public int Execute(int UporabID, long z1, long z2, ref DataSet set)
		{
			// Bug 3990826: TypeLoadException when executing a specific query using Remoting
			//              SerializationFormat property on DataTable during deserialization
			//              is always set to XML

            _r.RaiseDataTransfer(DataTransferMode.Write);
			// Setting the format on the DataSet governs how the whole set, with its tables, is
			// serialized.
			set.RemotingFormat = SerializationFormat.Binary;
			int rslt = _mediator.Execute(UporabID, z1, z2, ref set);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
		}

        public int ExecuteWithTransaction(int UporabID, long z1, long z2, ref DataSet set)
        {
            // Bug 3990826: TypeLoadException when executing a specific query using Remoting
            //              SerializationFormat property on DataTable during deserialization
            //              is always set to XML

            _r.RaiseDataTransfer(DataTransferMode.Write);
            set.RemotingFormat = SerializationFormat.Binary;
            int rslt = _mediator.ExecuteWithTransaction(UporabID, z1, z2, ref set);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public int Execute(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters)
		{
            _r.RaiseDataTransfer(DataTransferMode.Write);
            int rslt = _mediator.Execute(UporabID, z1, z2, CommandText, parameters);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Has the same null fallback as the single-parameter Scalar: a null parameter goes to the
        /// text-only Execute.
        /// </summary>
        public int Execute(int UporabID, long z1, long z2, string CommandText, Parameter parameter)
        {
            if (parameter == null)
                return Execute(UporabID, z1, z2, CommandText);

            _r.RaiseDataTransfer(DataTransferMode.Write);
            int rslt = _mediator.Execute(UporabID, z1, z2, CommandText, new Parameter[] { parameter });
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public int Execute(int UporabID, long z1, long z2, string CommandText)
		{
            _r.RaiseDataTransfer(DataTransferMode.Write);
            int rslt = _mediator.Execute(UporabID, z1, z2, CommandText);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public string[] ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, string[] inputParameters)
		{
			return ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameters, 10);
		}

		public string[] ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, string inputParameters)
		{
			string[] parameters = (inputParameters != null ? inputParameters.Split(';') : null);

			if (parameters == null || parameters.Length > 1)
				return ExecuteProcedure(UporabID, z1, z2, ProcedureName, parameters, 10);
			else
				return ExecuteProcedure(UporabID, z1, z2, ProcedureName, parameters, 1);
		}

		private string[] ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, string[]  inputParameters, int CountParameters)
		{
			string[] vhodParam = new string[CountParameters];
			string[] izhodParam = new string[CountParameters];
			for (int i = 0; i < CountParameters; i++)
			{
				// Null or short input fills the remaining slots with empty strings rather than
				// null.
				if (inputParameters != null && i < inputParameters.Length)              
	                vhodParam[i] = inputParameters[i];
				else
					vhodParam[i] = "";
			}
			Parameter[] qparams = new Parameter[CountParameters + 1];
			Parameter[] outParams = new Parameter[CountParameters];
			qparams[0] = new Parameter("@SprmUporabID", SqlDbType.Int, UporabID);
			for (int i = 0; i < CountParameters; i++)
				qparams[i + 1] = new Parameter("@vhod" + i, SqlDbType.NVarChar, 4000, vhodParam[i]);

			for (int i = 0; i < CountParameters; i++)
				outParams[i] = new Parameter("@izhod" + i, SqlDbType.NVarChar, 4000, null);

			// The returned count is ignored; outParams is passed by ref, so the loop below reads
			// the array the mediator leaves in it.
			this.ExecuteProcedure(UporabID, z1, z2, ProcedureName, qparams, ref outParams);
			for (int i = 0; i < outParams.Length; i++)
				izhodParam[i] = outParams[i].Value.ToString();
			return izhodParam;
		}

		/// <summary>
		/// Outputs come back through the ref array, and the int result is the mediator's.
		/// </summary>
		public int ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, Parameter[] inputParameters, ref Parameter[] outputParameters)
		{
            _r.RaiseDataTransfer(DataTransferMode.ReadWrite);
            int rslt = _mediator.ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameters, ref outputParameters);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Unlike Scalar and Execute, a null inputParameter is still wrapped, giving a one-element
        /// array that contains null.
        /// </summary>
        public int ExecuteProcedure(int UporabID, long z1, long z2, string ProcedureName, Parameter inputParameter, ref Parameter[] outputParameters)
        {
            _r.RaiseDataTransfer(DataTransferMode.ReadWrite);
            int rslt = _mediator.ExecuteProcedure(UporabID, z1, z2, ProcedureName, new Parameter[] { inputParameter }, ref outputParameters);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters, string TableName)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            DataTable rslt = _mediator.GetTable(UporabID, z1, z2, CommandText, parameters, TableName);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// A null parameter falls back to the parameterless overload with the same TableName.
        /// </summary>
        public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText, Parameter parameter, string TableName)
        {
            if (parameter == null)
				return GetDataTable(UporabID, z1, z2, CommandText, TableName);

			_r.RaiseDataTransfer(DataTransferMode.Read);
			DataTable rslt = _mediator.GetTable(UporabID, z1, z2, CommandText, new Parameter[] { parameter }, TableName);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
		}

		/// <summary>
		/// The unnamed overloads here and below use Table1 as the table name.
		/// </summary>
		public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText, Parameter[] parameters)
		{
			return GetDataTable(UporabID, z1, z2, CommandText, parameters, "Table1");
		}

		public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText, Parameter parameter)
		{
			return GetDataTable(UporabID, z1, z2, CommandText, parameter, "Table1");
		}

		public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText, string TableName)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            DataTable rslt = _mediator.GetTable(UporabID, z1, z2, CommandText, TableName);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public DataTable GetDataTable(int UporabID, long z1, long z2, string CommandText)
		{
			return GetDataTable(UporabID, z1, z2, CommandText, "Table1");
		}

		public DataTable GetDataTableSchema(int UporabID, long z1, long z2, string CommandText, string TableName)
		{
            _r.RaiseDataTransfer(DataTransferMode.Read);
            DataTable rslt = _mediator.GetDataTableSchema(UporabID, z1, z2, CommandText, TableName);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Schema requests without a name use TableStruct, not the Table1 default of GetDataTable.
        /// </summary>
        public DataTable GetDataTableSchema(int UporabID, long z1, long z2, string CommandText)
		{
			return GetDataTableSchema(UporabID, z1, z2, CommandText, "TableStruct");
		}

        /// <summary>
        /// The params overloads expose no outputs: a fresh null array is passed by ref and then
        /// discarded, and the table name is null.
        /// </summary>
        public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, params Parameter[] inputParameters)
		{
			Parameter[] outParams = null;
			return GetProcedureDataTable(uporabID, z1, z2, procedureName, null, inputParameters, ref outParams);
		}

		public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, string tableName, params Parameter[] inputParameters)
		{
			Parameter[] outParams = null;
			return GetProcedureDataTable(uporabID, z1, z2, procedureName, tableName, inputParameters, ref outParams);
		}

        /// <summary>
        /// Routes with a null table name; a null inputParameter is wrapped, not dropped.
        /// </summary>
        public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, Parameter inputParameter, ref Parameter[] outputParameters)
		{
			return GetProcedureDataTable(uporabID, z1, z2, procedureName, null, new Parameter[] { inputParameter }, ref outputParameters);
		}

		public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, string tableName, Parameter inputParameter, ref Parameter[] outputParameters)
		{
			return GetProcedureDataTable(uporabID, z1, z2, procedureName, tableName, new Parameter[] { inputParameter }, ref outputParameters);
		}

		public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, Parameter[] inputParameters, ref Parameter[] outputParameters)
		{
			return GetProcedureDataTable(uporabID, z1, z2, procedureName, null, inputParameters, ref outputParameters);
		}

		/// <summary>
		/// Every GetProcedureDataTable overload ends here, bracketed as ReadWrite because the call
		/// sends inputs and returns both a table and output parameters.
		/// </summary>
		public DataTable GetProcedureDataTable(int uporabID, long z1, long z2, string procedureName, string tableName, Parameter[] inputParameters, ref Parameter[] outputParameters)
		{
            _r.RaiseDataTransfer(DataTransferMode.ReadWrite);
            DataTable rslt = _mediator.GetProcedureDataTable(uporabID, z1, z2, procedureName, tableName, inputParameters, ref outputParameters);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        public bool UserFileLoad(int uporabID, long z1, long z2, int userFileID, out byte[] fileData, out string errorMessage)
		{
			// fileData starts as null and stays null when the server reports failure, because the
			// && below skips UnZip.
			fileData = null;
			byte[] compressed = null;

            _r.RaiseDataTransfer(DataTransferMode.Read);
			bool success = _mediator.UserFileLoad(uporabID, z1, z2, userFileID, out compressed, out errorMessage);
            _r.RaiseDataTransfer(DataTransferMode.None);

			// The server holds the file zipped, so the bytes are unpacked locally after the
			// transfer; a failure on the server stays false.
			success = success && Compress.UnZip(compressed, out fileData);
			return success;
		}

        public bool UserFileSave(int uporabID, long z1, long z2, string filePath, out int? userFileID, out string errorMessage)
        {
            return UserFileSave(uporabID, z1, z2, filePath, null, out userFileID, out errorMessage);
        }

		/// <summary>
		/// A null newFileName takes the name from filePath, but the extension and size always come
		/// from filePath. Saving report.pdf as 'summary' therefore sends the name summary with the
		/// extension .pdf. The size is that of the file on disk before zipping, and a missing file
		/// throws from FileInfo before anything is sent.
		/// </summary>
		public bool UserFileSave(int uporabID, long z1, long z2, string filePath, string newFileName, out int? userFileID, out string errorMessage)
		{
			string fileName = (newFileName != null ? newFileName : Path.GetFileName(filePath));
			string fileExtention = Path.GetExtension(filePath);
			long fileSize = new FileInfo(filePath).Length;
			byte[] zipData = Compress.Zip(filePath);
			return UserFileSaveToBase(uporabID, z1, z2, fileName, fileExtention, fileSize, zipData,  out userFileID, out errorMessage);
		}

		/// <summary>
		/// fileSize is sent as given and is not compared with fileData.Length; the bytes are zipped
		/// here before the transfer.
		/// </summary>
		public bool UserFileSave(int uporabID, long z1, long z2, string fileName, string fileExtention, long fileSize, byte[] fileData, out int? userFileID, out string errorMessage)
		{
			byte[] zipData = Compress.Zip(fileData);
			return UserFileSaveToBase(uporabID, z1, z2, fileName, fileExtention, fileSize, zipData, out userFileID, out errorMessage);
		}

		/// <summary>
		/// Both save paths end here with bytes that are already zipped.
		/// </summary>
		private bool UserFileSaveToBase(int uporabID, long z1, long z2, string fileName, string fileExtention, long fileSize, byte[] fileData, out int? userFileID, out string errorMessage)
		{
            _r.RaiseDataTransfer(DataTransferMode.Write);
			// Mono defect: an "out int?" loses its value across remoting (the client gets 0), so the contract has "out int"
			int id;
			bool rslt = _mediator.UserFileSave(uporabID, z1, z2, fileName, fileExtention, fileSize, fileData, out id, out errorMessage);
			// The id is exposed only on success; on failure userFileID is null, whatever the
			// mediator wrote to id.
			userFileID = rslt ? id : (int?)null;
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }

        /// <summary>
        /// Bracketed as Write like the saves; the outcome and errorMessage come straight from the
        /// mediator.
        /// </summary>
        public bool UserFileDelete(int uporabID, long z1, long z2, int userFileID, out string errorMessage)
		{
            _r.RaiseDataTransfer(DataTransferMode.Write);
            bool rslt = _mediator.UserFileDelete(uporabID, z1, z2, userFileID, out errorMessage);
            _r.RaiseDataTransfer(DataTransferMode.None);
            return rslt;
        }
        #endregion

    }

}
