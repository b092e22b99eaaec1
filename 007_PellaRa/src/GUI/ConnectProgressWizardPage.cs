/*
 * Wizard page that collects host, port, catalog, user ID and password for a Progress data source
 * and writes them into the active data source of a connect manager. The wizard supplies the
 * manager through InitData or the ConnectManager property. DataToPresentation copies an existing
 * IZProgressDatabase into the text boxes, and PresentationToData reads them back, reuses or
 * creates the database object and stores it on the data source only after TestConnection succeeds.
 * The test button validates the fields and tries a separately built database object, leaving the
 * data source unchanged.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


using IZLocalization;
using PrinoNex;
using IZWinForms;

using PellaRa;
using PellaRa.DataLayer;
using PellaRa.Properties;

#endregion

namespace PellaRa.GUI
{
	/// <summary>
	///		Dialog zum Eingeben der Verbindungsdaten für das Anlegen der Progress-Datenquelle
	/// </summary>
	public class ConnectProgressWizardPage : IZWizardPage
	{
		/// <summary>
		/// Connect manager whose ActiveDataSource this page reads and writes; null until InitData
		/// or the ConnectManager setter runs, and DataToPresentation and PresentationToData
		/// dereference it without a check.
		/// </summary>
		private IConnectManager		m_mngrConnect;

		private System.ComponentModel.IContainer components;
		private IZWinForms.IZWizardHeader wzhProgressInfo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox etfHost;
		private System.Windows.Forms.TextBox etfPort;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox etfCatalog;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox etfUserID;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox etfPassword;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnTestConnection;
		private System.Windows.Forms.Button btnFill1;
		private System.Windows.Forms.CheckBox chkSavePassword;
		private System.Windows.Forms.Button btnFill2;
		private System.Windows.Forms.HelpProvider hlpProvider;


		/// <summary>
		/// Initializes a new instance of <see cref="T:PellaRa.GUI.ConnectProgressWizardPage"/> class.
		/// </summary>
		public ConnectProgressWizardPage()
		{
			InitializeComponent();
		}


		/// <summary>
		/// A null manager also takes the else branch, so the SQL assistant help page is used
		/// whenever no manager is set or SqlEditMode is true.
		/// </summary>
		private void ConnectProgressWizardPage_Load(object _sender, System.EventArgs _e)
		{
			if (ConnectManager != null && !ConnectManager.SqlEditMode)
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
			else
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");

			// Replaces the braced placeholder title and description set in InitializeComponent
			// with localized resource strings.
			wzhProgressInfo.Title = IZResourceManager.GetString("Database.WzpConnectProgressTitle");
			wzhProgressInfo.Description = IZResourceManager.GetString("Database.WzpConnectProgressDescription");
		}

		/// <summary>
		/// IsDataValid shows its own message box and focuses the failing field, so on invalid input
		/// this handler only restores the cursor.
		/// </summary>
		private void btnTestConnection_Click(object _sender, System.EventArgs _e)
		{
			Cursor = Cursors.WaitCursor;
			if (IsDataValid())
			{			
				string strHost		= this.etfHost.Text;
				string strPort		= this.etfPort.Text;
				string strCatalog	= this.etfCatalog.Text;
				string strUserID	= this.etfUserID.Text;
				string strPassword	= this.etfPassword.Text;

				// A fresh object from PrinoNexFactory is used only for the test, so pressing the
				// button never alters ActiveDataSource.Database.
				IPrinoNex	iDatabase = PrinoNexFactory.CreateProgressDatabase(strHost, strPort, strCatalog, strUserID, strPassword);
				if (iDatabase.TestConnection())
					IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
				else 
					PellaRaErrorManager.ShowErrorMessageForm(
						IZResourceManager.GetString("Database.ConnectionError"),
						iDatabase.GetLastError(), iDatabase.GetDisplayInfo(strCatalog, false));
			}
			Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Overwrites all five fields with fixed sample values; nothing is tested or stored until
		/// the user tests or the wizard calls PresentationToData.
		/// </summary>
		private void btnFill1_Click(object _sender, System.EventArgs _e)
		{
			etfHost.Text		= "db-server.example";
			etfPort.Text		= "4712";
			etfCatalog.Text		= "Sports";
			etfUserID.Text		= "sysprogress";
			etfPassword.Text	= "<password>";
		}

		/// <summary>
		/// Same as btnFill1_Click with a different port and catalog.
		/// </summary>
		private void btnFill2_Click(object _sender, System.EventArgs _e)
		{
			etfHost.Text		= "db-server.example";
			etfPort.Text		= "4713";
			etfCatalog.Text		= "SampleDb";
			etfUserID.Text		= "sysprogress";
			etfPassword.Text	= "<password>";	
		}

		#region IZSeite overrides
		public override void InitData(object _objBusiness)
		{
			// Any business object that does not implement IConnectManager leaves m_mngrConnect
			// null.
			m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// Checks host, port, catalog and user ID in that order and stops at the first empty one;
		/// for example, an empty port shows PortMustNotBeEmpty, focuses etfPort and returns false.
		/// The password is not checked, and text of only spaces passes because the comparison is
		/// against String.Empty.
		/// </summary>
		public override bool IsDataValid()
		{
			// Validity Checks
			if (this.etfHost.Text == String.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.HostnameMustNotBeEmpty"));
				this.etfHost.Focus();
				return false;
			}

			if (this.etfPort.Text == String.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PortMustNotBeEmpty"));
				this.etfPort.Focus();
				return false;
			}

			if (this.etfCatalog.Text == String.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.DatabaseNameMustNotBeEmpty"));
				this.etfCatalog.Focus();
				return false;
			}

			if (this.etfUserID.Text == String.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.UserIDMustNotBeEmpty"));
				this.etfUserID.Focus();
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Fields change only when the active data source holds an IZProgressDatabase; with no data
		/// source or another database type, they keep their current text. The password box is
		/// always cleared, so it must be typed again before committing.
		/// </summary>
		public override bool DataToPresentation()
		{
			IZProgressDatabase	iDatabaseNew = m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZProgressDatabase;
			if (iDatabaseNew != null)
			{
				this.etfHost.Text		= iDatabaseNew.Host;
				this.etfPort.Text		= iDatabaseNew.Port;
				this.etfCatalog.Text	= iDatabaseNew.Catalog;
				this.etfUserID.Text		= iDatabaseNew.UserId;
				this.etfPassword.Text	= string.Empty;
			}

			etfHost.Focus();
			return true;
		}

		/// <summary>
		/// Order matters: the save-password flags are written first, then the database object is
		/// reused or created and tested, and only on success are it and the catalog stored.
		/// ActiveDataSource must be non-null, since it is dereferenced directly.
		/// </summary>
		public override bool PresentationToData()
		{
			// get field values
			string strHost		= this.etfHost.Text;
			string strPort		= this.etfPort.Text;
			string strCatalog	= this.etfCatalog.Text;
			string strUserID	= this.etfUserID.Text;
			string strPassword	= this.etfPassword.Text;

			// Save normal pass. for session
			m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed	= chkSavePassword.Checked;
			// PasswordForSessionSaved is only ever set to true here; unchecking the box leaves an
			// earlier true value in place.
			if (m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed)
				m_mngrConnect.ActiveDataSource.PasswordForSessionSaved	= true;

			IZProgressDatabase	iDatabaseNew = m_mngrConnect.ActiveDataSource.Database as IZProgressDatabase;		
			// An existing IZProgressDatabase is edited in place, so its properties already hold
			// the new values even if the test below fails; a missing or different database type
			// gets a new object.
			if (iDatabaseNew == null)
				iDatabaseNew = (IZProgressDatabase)PrinoNexFactory.CreateProgressDatabase(strHost, strPort, strCatalog, strUserID, strPassword);
			else
			{
				iDatabaseNew.Host		= strHost;
				iDatabaseNew.Port		= strPort;
				iDatabaseNew.Catalog	= strCatalog;
				iDatabaseNew.UserId		= strUserID;
				iDatabaseNew.Password	= strPassword;
			}
			if (iDatabaseNew.TestConnection())
			{
				// The catalog text becomes both CatalogName and DisplayName; for example, catalog
				// "Sports" yields a data source displayed as "Sports".
				m_mngrConnect.ActiveDataSource.Database			= iDatabaseNew;
				m_mngrConnect.ActiveDataSource.CatalogName		= strCatalog;
				m_mngrConnect.ActiveDataSource.DisplayName		= strCatalog;
			}
			else
			{
				// Returning false after the error form leaves the data source's Database reference
				// unchanged.
				PellaRaErrorManager.ShowErrorMessageForm(
					IZResourceManager.GetString("Database.ConnectionError"),
							iDatabaseNew.GetLastError(), iDatabaseNew.GetDisplayInfo(strCatalog, false));
				etfHost.Focus();
				return false;
			}

			return true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets connection manager (that has a reference to the selected data source).
		/// </summary>
		public IConnectManager ConnectManager
		{
			get {return m_mngrConnect;}
			set {m_mngrConnect= value;}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectProgressWizardPage));
			this.wzhProgressInfo = new IZWinForms.IZWizardHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.etfHost = new System.Windows.Forms.TextBox();
			this.etfPort = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.etfCatalog = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.etfUserID = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.etfPassword = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.btnFill1 = new System.Windows.Forms.Button();
			this.chkSavePassword = new System.Windows.Forms.CheckBox();
			this.btnFill2 = new System.Windows.Forms.Button();
			this.hlpProvider = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// wzhProgressInfo
			// 
			this.wzhProgressInfo.BackColor = System.Drawing.SystemColors.Control;
			this.wzhProgressInfo.CausesValidation = false;
			this.wzhProgressInfo.Description = "{ Geben Sie die Daten für die Verbindung zur Progress-Datenbank ein. }";
			this.wzhProgressInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
			resources.ApplyResources(this.wzhProgressInfo, "wzhProgressInfo");
			this.wzhProgressInfo.Name = "wzhProgressInfo";
			this.wzhProgressInfo.TabStop = false;
			this.wzhProgressInfo.Title = "{ Progress-Datenbank Verbindungsdaten }";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// etfHost
			// 
			resources.ApplyResources(this.etfHost, "etfHost");
			this.etfHost.Name = "etfHost";
			// 
			// etfPort
			// 
			resources.ApplyResources(this.etfPort, "etfPort");
			this.etfPort.Name = "etfPort";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// etfCatalog
			// 
			resources.ApplyResources(this.etfCatalog, "etfCatalog");
			this.etfCatalog.Name = "etfCatalog";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// etfUserID
			// 
			resources.ApplyResources(this.etfUserID, "etfUserID");
			this.etfUserID.Name = "etfUserID";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// etfPassword
			// 
			resources.ApplyResources(this.etfPassword, "etfPassword");
			this.etfPassword.Name = "etfPassword";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// btnTestConnection
			// 
			resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// btnFill1
			// 
			resources.ApplyResources(this.btnFill1, "btnFill1");
			this.btnFill1.Name = "btnFill1";
			this.btnFill1.UseVisualStyleBackColor = true;
			this.btnFill1.Click += new System.EventHandler(this.btnFill1_Click);
			// 
			// chkSavePassword
			// 
			resources.ApplyResources(this.chkSavePassword, "chkSavePassword");
			this.chkSavePassword.Name = "chkSavePassword";
			this.chkSavePassword.UseVisualStyleBackColor = true;
			// 
			// btnFill2
			// 
			resources.ApplyResources(this.btnFill2, "btnFill2");
			this.btnFill2.Name = "btnFill2";
			this.btnFill2.UseVisualStyleBackColor = true;
			this.btnFill2.Click += new System.EventHandler(this.btnFill2_Click);
			// 
			// ConnectProgressWizardPage
			// 
			this.Controls.Add(this.btnFill2);
			this.Controls.Add(this.chkSavePassword);
			this.Controls.Add(this.btnFill1);
			this.Controls.Add(this.btnTestConnection);
			this.Controls.Add(this.etfPassword);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.etfUserID);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.etfCatalog);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.etfPort);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.etfHost);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.wzhProgressInfo);
			this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "ConnectProgressWizardPage";
			this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ConnectProgressWizardPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
