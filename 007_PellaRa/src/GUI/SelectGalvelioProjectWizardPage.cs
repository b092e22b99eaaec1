using System;
using System.Linq;
using PrinoNex;
using PellaRa.DataLayer;
using IZLocalization;
using IZWinForms;

namespace PellaRa.GUI
{
    /// <summary>
    /// JalvoNixSelectGalvelioProjectWizardPage.
    /// </summary>
    public partial class SelectGalvelioProjectWizardPage : IZWizardPage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connect manager.
        /// </summary>
        /// <value>The connect manager.</value>
        public IConnectManager ConnectManager { get; set; }

        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectGalvelioProjectWizardPage"/> class.
        /// </summary>
        public SelectGalvelioProjectWizardPage()
        {
            this.InitializeComponent();
            // Items are project objects, so the list shows their ProjectName.
            clbProjects.DisplayMember = "ProjectName";
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Handles the Load event of the SelectGalvelioProjectWizardPage control.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SelectGalvelioProjectWizardPage_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableOrViewWizardPage));

            wzhSelectTableOrView.Title = IZResourceManager.GetString("Database.WzpSelectGalvelioProject");
            wzhSelectTableOrView.Description = IZResourceManager.GetString("Database.WzpSelectGalvelioProjectDescription");
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="_objBusiness">The business object.</param>
        public override void InitData(object _objBusiness)
        {
            ConnectManager = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Determines whether data of this page is valid.
        /// </summary>
        /// <returns>
        /// true if data is valid
        /// </returns>
        public override bool IsDataValid()
        {
            // Zero checked projects fails here. ItemCheck prevents more than one.
            if (clbProjects.CheckedItems.Count == 1)
            {
                return true;
            }

            IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PleaseSelectGalvelioProject"));
            return false;
        }

        /// <summary>
        /// Prepares the data to control.
        /// </summary>
        /// <returns>
        /// true if data was changed on the control.
        /// </returns>
        public override bool DataToPresentation()
        {
            var db = ConnectManager.ActiveDataSource.Database as IZGalvelioApiDatabase;
            if (db == null)
                return false;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                // Refilled on every call, so earlier checks are lost and a project must be checked
                // again.
                clbProjects.Items.Clear();

                foreach (var project in db.GetProjects())
                {
                    clbProjects.Items.Add(project);
                }
            }
            finally
            {
                // Restores the cursor even when GetProjects throws.
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }

            return true;
        }

        /// <summary>
        /// Stores data from control.
        /// </summary>
        /// <returns>
        /// true if data was valid and was stored 
        /// </returns>
        public override bool PresentationToData()
        {
            // Null unless exactly one item is checked. The data source and table name then become
            // the empty string.
            var galvelioProject = GetSelectedProject();

            var db = ConnectManager.ActiveDataSource.Database as IZGalvelioApiDatabase;
            if (db == null)
                return false;

            db.ProjectDto = galvelioProject;

            ConnectManager.ActiveDataSource.DisplayName = galvelioProject?.ProjectName ?? string.Empty;

            // Generate dti
            var dti = ConnectManager.CreateDataTableInfo();
            dti.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
            dti.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
            dti.SchemaName = string.Empty;
            dti.IsDataView = false;
            ConnectManager.SelectedDataTables.Add(dti);

            // Generate TableInfo
            ConnectManager.ActiveDataSource.DataTableNames = new System.Collections.Generic.List<TableInfo>();
            var tableInfo = new TableInfo
            {
                DataTableName = ConnectManager.ActiveDataSource.DisplayName,
                DisplayName = ConnectManager.ActiveDataSource.DisplayName,
                SchemaName = string.Empty,
                IsDataView = false,
            };
            ConnectManager.ActiveDataSource.DataTableNames.Add(tableInfo);

            // Column order starts empty for the chosen project.
            ConnectManager.ActiveDataSource.DataColumnInfoOrderList = new System.Collections.Generic.List<Guid>();

            return true;
        }
        #endregion

        private GalvelioProjectDto GetSelectedProject()
        {
            if (clbProjects.CheckedIndices.Count == 1)
            {
                if (clbProjects.CheckedItems[0] is GalvelioProjectDto project)
                    return project;
            }
            return null;
        }

        /// <summary>
        /// The description follows the highlighted row, which need not be the checked one.
        /// </summary>
        private void clbProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtDescription.Text = string.Empty;

            if (clbProjects.SelectedItem is GalvelioProjectDto selectedProject)
            {
                txtDescription.Text = selectedProject.Description;
            }
        }

        /// <summary>
        /// ItemCheck fires before the clicked item changes state. Unchecking every other index
        /// keeps at most one project checked, which makes the list single-choice.
        /// </summary>
        private void clbProjects_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            for (int i = 0; i < clbProjects.Items.Count; i++)
            {
                if (i != e.Index)
                    clbProjects.SetItemChecked(i, false);
            }
        }
    }
}
