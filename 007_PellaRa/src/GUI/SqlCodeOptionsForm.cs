using System;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Dialog for changing how SQL statements are created for a data source (prefixes, quote characters, join syntax, row limit), through the SQL creation page of the connect wizard.
    /// </summary>
    public partial class SqlCodeOptionsForm : Form
    {
        public SqlCodeOptionsForm(IDataSourceInfo _infoDataSource, IConnectManager _mngrConnect)
        {
            InitializeComponent();
            DataSourceInfo = _infoDataSource;
            ConnectManager = _mngrConnect;
            // The page works on the connect manager's active data source, which is the source
            // given here.
            ConnectManager.ActiveDataSource = _infoDataSource;
            wpgEnterSqlCreationProperties.InitData(ConnectManager);
        }

        public IDataSourceInfo DataSourceInfo { get; }

        public IConnectManager ConnectManager { get; }

        private void SqlCodeOptionsForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SqlCodeOptionsForm));
            if (!string.IsNullOrEmpty(DataSourceInfo.DisplayName))
            {
                Text = Text + " - " + DataSourceInfo.DisplayName;
            }
        }

        /// <summary>
        /// The page is filled once it has loaded, since its own Load handler prepares its lists.
        /// A page that cannot show its data (e.g. the source cannot be read) leaves OK disabled.
        /// </summary>
        private void SqlCodeOptionsForm_Shown(object _sender, EventArgs _e)
        {
            btnOK.Enabled = wpgEnterSqlCreationProperties.DataToPresentation();
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            // The data is written back only when the page accepts it; otherwise the dialog stays
            // open on the page.
            if (wpgEnterSqlCreationProperties.IsDataValid() && wpgEnterSqlCreationProperties.PresentationToData())
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
