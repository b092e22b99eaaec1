using System;
using System.Collections;
using System.Text;
using PrinoNex.Databases;

namespace PrinoNex
{
	/// <summary>
	/// One error of an ODBC call: the failing function and the driver's diagnostic.
	/// </summary>
	[Serializable]
	public sealed class OdbcError
	{
		private string m_strMessage;
		private string m_strSource;

		/// <summary>
		/// An error of a call that has no handle to ask for its diagnostic.
		/// </summary>
		internal OdbcError(string _strSource)
		{
			m_strSource = _strSource;
			m_strMessage = _strSource + " failed.";
		}

		/// <summary>
		/// An error of a call on a handle: the first diagnostic record of the handle gives the message.
		/// </summary>
		internal OdbcError(string _strSource, OdbcHandleType _type, IntPtr _handle)
			: this(_strSource)
		{
			StringBuilder sbState = new StringBuilder(6);
			StringBuilder sbMessage = new StringBuilder(1024);
			int nNativeError;
			short nTextLength;
			OdbcReturn r = Odbc32Dll.SQLGetDiagRec(_type, _handle, 1, sbState, out nNativeError, sbMessage, (short)sbMessage.Capacity, out nTextLength);
			if (r == OdbcReturn.Success || r == OdbcReturn.SuccessWithInfo)
			{
				m_strMessage = "[" + sbState.ToString() + "] " + sbMessage.ToString();
			}
		}

		public string Message { get { return m_strMessage; } }

		public string Source { get { return m_strSource; } }
	}

	/// <summary>
	/// The errors an OdbcException carries.
	/// </summary>
	[Serializable]
	public sealed class OdbcErrorCollection : CollectionBase
	{
		internal void Add(OdbcError _error)
		{
			List.Add(_error);
		}

		public OdbcError this[int _i]
		{
			get { return (OdbcError)List[_i]; }
		}
	}
}
