using System;
using System.Windows.Forms;

using PellaRa.DataLayer;
using PellaRa.GUI;
using IZLocalization;

namespace PellaRa
{
    /// <summary>
    /// Reports database errors: in the ErrorMessageForm when the host shows the GUI, otherwise as
    /// the LastError of the join designer manager (which the host reads through GetLastError) and
    /// in the dump file.
    /// </summary>
    public static class PellaRaErrorManager
    {
        /// <summary>
        /// False when the host runs without visible dialogs; set by each new JoinDesignerManager.
        /// </summary>
        public static bool HasVisibleGui { get; set; }

        /// <summary>
        /// The manager that receives the error when no GUI is visible.
        /// </summary>
        public static IJoinDesignerManager JoinDesignManager { get; set; }

        public static void ShowErrorMessageForm(string _strMessage, string _strDBError, string _strConnection)
        {
            if (HasVisibleGui)
            {
                using (ErrorMessageForm frm = new ErrorMessageForm())
                {
                    frm.InitData(_strMessage, _strDBError, _strConnection);
                    frm.ShowDialog();
                }
            }
            else
            {
                ReportError(_strMessage, _strDBError, _strConnection, null);
            }
        }

        public static void ShowErrorMessageForm(string _strMessage, string _strDBError, string _strConnection, string _strSQL)
        {
            if (HasVisibleGui)
            {
                using (ErrorMessageForm frm = new ErrorMessageForm())
                {
                    frm.InitData(_strMessage, _strDBError, _strConnection, _strSQL);
                    frm.ShowDialog();
                }
            }
            else
            {
                ReportError(_strMessage, _strDBError, _strConnection, _strSQL);
            }
        }

        private static void ReportError(string _strMessage, string _strDBError, string _strConnection, string _strSQL)
        {
            string strError = _strMessage;
            if (!string.IsNullOrEmpty(_strDBError))
                strError += Environment.NewLine + _strDBError;

            if (JoinDesignManager != null)
                JoinDesignManager.LastError = strError;

            string strDump = strError;
            if (!string.IsNullOrEmpty(_strConnection))
                strDump += Environment.NewLine + _strConnection;
            if (!string.IsNullOrEmpty(_strSQL))
                strDump += Environment.NewLine + _strSQL;

            IZDumpManager.DumpInfoText(strDump);
        }
    }
}
