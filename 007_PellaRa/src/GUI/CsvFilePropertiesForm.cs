using System;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Dialog for changing the reading properties of a CSV file data source (delimiter, text qualifier, encoding, header and data rows) through the CSV properties page of the connect wizard.
    /// </summary>
    public partial class CsvFilePropertiesForm : Form
    {
        public CsvFilePropertiesForm(IDataSourceInfo _infoDataSource, IConnectManager _mngrConnect)
        {
            InitializeComponent();
            DataSourceInfo = _infoDataSource;
            ConnectManager = _mngrConnect;
            // The page works on the connect manager's active data source, which is the source
            // given here.
            ConnectManager.ActiveDataSource = _infoDataSource;
            wpgEnterCsvFileProperties.InitData(ConnectManager);
        }

        public IDataSourceInfo DataSourceInfo { get; }

        public IConnectManager ConnectManager { get; }

        private void CsvFilePropertiesForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(CsvFilePropertiesForm));
            if (!string.IsNullOrEmpty(DataSourceInfo.DisplayName))
            {
                Text = Text + " - " + DataSourceInfo.DisplayName;
            }
        }

        /// <summary>
        /// The page is filled once it has loaded, since its own Load handler prepares its lists.
        /// A page that cannot show its data (e.g. the source cannot be read) leaves OK disabled.
        /// </summary>
        private void CsvFilePropertiesForm_Shown(object _sender, EventArgs _e)
        {
            btnOK.Enabled = wpgEnterCsvFileProperties.DataToPresentation();
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            // The data is written back only when the page accepts it; otherwise the dialog stays
            // open on the page.
            if (wpgEnterCsvFileProperties.IsDataValid() && wpgEnterCsvFileProperties.PresentationToData())
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
