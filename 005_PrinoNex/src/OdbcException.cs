/*
 * Wraps an ODBC error record in a serializable exception. The constructor stores the error as the
 * first entry of a collection, and Message and Source read from that entry. Serialization saves
 * and restores the collection under the key "odbcErrors".
 */
using System;
using System.Runtime.Serialization;

namespace PrinoNex
{
	[Serializable]
	public sealed class OdbcException	:SystemException
	{
		private OdbcErrorCollection	odbcErrors;

		internal OdbcException(OdbcError Error):base(Error.Message)
		{
			odbcErrors = new OdbcErrorCollection();
			odbcErrors.Add (Error);
		}

		public OdbcErrorCollection Errors
		{
			get
			{
				return	odbcErrors;
			}
		}

		public	override string Source
		{
			get
			{
				return	odbcErrors[0].Source;
			}
		}

		public	override string Message
		{
			get
			{
				return	odbcErrors[0].Message;
			}
		}

		#region Serialization

		private	OdbcException(SerializationInfo si, StreamingContext sc):base(si,sc)
		{
			odbcErrors = new OdbcErrorCollection();
			odbcErrors = (OdbcErrorCollection)si.GetValue("odbcErrors",typeof(OdbcErrorCollection));
		}

		public override void GetObjectData (SerializationInfo si, StreamingContext	context)
		{
			if (si == null){
				throw new ArgumentNullException("si");
			}
			// The collection is added before base.GetObjectData writes the standard exception
			// fields, and the private constructor reads it back by the same key.
			si.AddValue("odbcErrors",odbcErrors,typeof(OdbcErrorCollection));
			base.GetObjectData (si, context);
		}

		#endregion
	}
}
