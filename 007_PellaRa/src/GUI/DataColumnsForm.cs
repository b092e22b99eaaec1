using System;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Dialog for choosing the visible columns, their aliases and their order for the designer tables of one data source, through the column page of the connect wizard.
    /// </summary>
    public partial class DataColumnsForm : Form
    {
        public DataColumnsForm(IDataSourceInfo _infoDataSource, IConnectManager _mngrConnect)
        {
            InitializeComponent();
            DataSourceInfo = _infoDataSource;
            ConnectManager = _mngrConnect;
            // The page works on the connect manager's active data source, which is the source
            // given here.
            ConnectManager.ActiveDataSource = _infoDataSource;
            wpgSelectTableColumns.InitData(ConnectManager);
        }

        public IDataSourceInfo DataSourceInfo { get; }

        public IConnectManager ConnectManager { get; }

        private void DataColumnsForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(DataColumnsForm));
            if (!string.IsNullOrEmpty(DataSourceInfo.DisplayName))
            {
                Text = Text + " - " + DataSourceInfo.DisplayName;
            }
        }

        /// <summary>
        /// The page is filled once it has loaded, since its own Load handler prepares its lists.
        /// A page that cannot show its data (e.g. the source cannot be read) leaves OK disabled.
        /// </summary>
        private void DataColumnsForm_Shown(object _sender, EventArgs _e)
        {
            btnOK.Enabled = wpgSelectTableColumns.DataToPresentation();
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            // The data is written back only when the page accepts it; otherwise the dialog stays
            // open on the page.
            if (wpgSelectTableColumns.IsDataValid() && wpgSelectTableColumns.PresentationToData())
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
