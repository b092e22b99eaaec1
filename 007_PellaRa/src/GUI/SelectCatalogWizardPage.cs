/*
 * Lets the user pick a catalog (database) of the active data source in a wizard.
 * DataToPresentation asks the active data source's database for its catalogs and fills a sorted
 * list box. IsDataValid insists on a selection, and PresentationToData writes the chosen name into
 * the data source. The connect manager comes through InitData or the ConnectManager property. It
 * must be set before DataToPresentation, PresentationToData or SkipPageInPageChain run, since they
 * dereference it without a null check.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using IZLocalization;

using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    public partial class SelectCatalogWizardPage : IZWinForms.IZWizardPage
    {
        IConnectManager m_mngrConnect;

        /// <summary>
        /// Starts with an empty delegate so that raising the event without subscribers cannot throw
        /// a null reference.
        /// </summary>
        public event Action CatalogSelected = ()=>{};

        #region constructor
        public SelectCatalogWizardPage()
        {
            InitializeComponent();
        }
        #endregion constructor

        #region validation
        /// <summary>
        /// A missing connect manager gets the same help topic as SQL edit mode. The designer's
        /// placeholder header texts are then replaced by localized ones.
        /// </summary>
        private void   SelectCatalogWizardPage_Load(object _sender, EventArgs _e)
        {
            if (ConnectManager == null || ConnectManager.SqlEditMode)
            {
                hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");
            }
            else
            {
                hlpProvider.HelpNamespace =  IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Datenbanken");
            }

            wzhSelectCatalog.Title       = IZResourceManager.GetString("Database.WzpSelectCatalogTitle");
            wzhSelectCatalog.Description = IZResourceManager.GetString("Database.WzpSelectCatalogDescription");
        }
        #endregion validation
        #region GUI
        /// <summary>
        /// CatalogSelected is raised only when an item is selected, but Next is called either way.
        /// </summary>
        private void lbxDatabases_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lbxDatabases.SelectedItem != null)
            {
                CatalogSelected();
            }
            Next();
        }
        #endregion GUI

        /// <summary>
        /// Sets the help keyword on the page itself, replacing the one the designer loaded from
        /// resources.
        /// </summary>
        public void SetHelpKeyword(String _strHelpKeyword)
        {
            hlpProvider.SetHelpKeyword(this, _strHelpKeyword);
        }

        #region IZDBLogin
        public override void InitData(object _objBusiness)
        {
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        public override bool IsDataValid()
        {
            // SelectedIndex is -1 when nothing is selected, so the user sees an error box and
            // focus returns to the list.
            if (lbxDatabases.SelectedIndex == -1)
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PleaseSelectDatabase"));
                lbxDatabases.Focus();
                return false;
            }

            return true;
        }

        public override bool DataToPresentation()
        {
            lbxDatabases.Items.Clear();
            // Clearing first keeps a repeated call from appending to earlier items. A null
            // database ends the call with false and an empty list.
            PrinoNex.IPrinoNex joinDB = ConnectManager.ActiveDataSource.Database;

            if (joinDB == null)
            {
                return false;
            }

            StringCollection colDatabases = new StringCollection();
            // ReadCatalogs fills the collection through ref. On failure, the error form shows the
            // database's last error and display info.
            if (!joinDB.ReadCatalogs(ref colDatabases))
            {
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.CatalogsReadError"),
                    joinDB.GetLastError(),
                    joinDB.GetDisplayInfo(null, false));
                return false;
            }

            foreach (string strDatabase in colDatabases)
            {
                // Only a lone empty name becomes the placeholder <Default>. Example: {""} gives
                // one item <Default>, while {"", "Sales"} adds "" and "Sales" as they are.
                if (String.IsNullOrEmpty(strDatabase) && colDatabases.Count == 1)
                {
                    lbxDatabases.Items.Add("<Default>");
                }
                else
                {
                    lbxDatabases.Items.Add(strDatabase);
                }
            }

            // A single catalog is preselected so the page passes IsDataValid without a click.
            if (colDatabases.Count == 1)
            {
                lbxDatabases.SelectedIndex = 0;
            }

            lbxDatabases.Focus();
            return true;
        }

        public override bool PresentationToData()
        {
            string strDatabaseName = lbxDatabases.SelectedItem as string;

            // Reverses the placeholder mapping so the data source gets an empty catalog name; a
            // null selection stays null.
            if (strDatabaseName == "<Default>")
            {
                strDatabaseName = String.Empty;
            }
            
            // The same name is used as both display name and catalog name.
            ConnectManager.ActiveDataSource.DisplayName = strDatabaseName;
            ConnectManager.ActiveDataSource.CatalogName = strDatabaseName;

            return true;
        }


        public override bool SkipPageInPageChain()
        {
            // Die Katalog Seite wird übersprungen wenn der Provider keine Kataloge unterstützt
            return !ConnectManager.ActiveDataSource.HasMultipleCatalogs;
        }

        public IConnectManager ConnectManager
        {
            get { return m_mngrConnect; }
            set { m_mngrConnect = value; }
        }
        #endregion IZDBLogin
    }
}
