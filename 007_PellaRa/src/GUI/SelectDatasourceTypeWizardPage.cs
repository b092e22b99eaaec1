/*
 * Lets the user choose a data provider in a wizard and creates the active data source for it.
 * DataToPresentation lists the provider infos the designer manager returns for the current SQL
 * edit mode, showing Name and keeping ProviderType as the value. PresentationToData stores the
 * chosen provider type on the connect manager. It then replaces ActiveDataSource with a new one
 * from the factory, which the catalog page reads.
 */
using System;
using System.Windows.Forms;
using IZLocalization;

using PellaRa.DataLayer;


namespace PellaRa.GUI
{
	public partial class SelectDatasourceTypeWizardPage : IZWinForms.IZWizardPage
	{
        IConnectManager m_mngrConnect;

        #region constructor
        public SelectDatasourceTypeWizardPage()
		{
            InitializeComponent();
        }
        #endregion constructor

        #region validation
        /// <summary>
        /// Chooses the help topic by mode as the catalog page does, then puts focus on the provider
        /// list.
        /// </summary>
        private void   SelectDatasourceTypeWizardPage_Load(object _sender, EventArgs _e)
        {
            if (ConnectManager == null || ConnectManager.SqlEditMode)
            {
                hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");
            }
            else
            {
                hlpProvider.HelpNamespace =  IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Datenquellenart_auswaehlen");
            }

            wzhSelectDataSource.Title = IZResourceManager.GetString("Database.WzpSelectDataSourceTitle");
            wzhSelectDataSource.Description = IZResourceManager.GetString("Database.WzpSelectDataSourceDescription");
            lbxProvider.Focus();
        }
        #endregion validation
        #region GUI
        /// <summary>
        /// Double-click advances with no check of its own; IsDataValid here always accepts.
        /// </summary>
        private void lbxProvider_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Next();
        }
        #endregion GUI

        #region IZDBLogin
        public override void InitData(object _objBusiness)
        {
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        public override bool IsDataValid()
        {
            
            return true;
        }

        public override bool DataToPresentation()
        {
            lbxProvider.Items.Clear();
            foreach (IProviderInfo item in ConnectManager.JoinDesignerManager.GetProviderInfoList(ConnectManager.SqlEditMode))
            {
                lbxProvider.Items.Add(item);
            }
            lbxProvider.DisplayMember = "Name";
            lbxProvider.ValueMember   = "ProviderType";
            // Setting index 0 throws when the provider list is empty, so at least one provider is
            // required.
            lbxProvider.SelectedIndex = 0;
            return true;
        }

        public override bool PresentationToData()
        {
            IProviderInfo provInfo = lbxProvider.SelectedItem as IProviderInfo;

            // The provider type is set before the factory call, which receives the whole connect
            // manager. provInfo is non-null only while an item is selected, as DataToPresentation
            // arranges.
            ConnectManager.ProviderType   = provInfo.ProviderType;
            ConnectManager.ActiveDataSource = PellaRaFactory.CreateDataSourceInfo(ConnectManager);

            return true;
        }

        public IConnectManager ConnectManager
        {
            get {return m_mngrConnect;}
            set {m_mngrConnect = value;}
        }
        #endregion IZDBLogin
    }
}
