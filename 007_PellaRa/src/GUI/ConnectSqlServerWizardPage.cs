/*
 * Wizard page that collects server host, authentication mode, user ID, password and timeout for a
 * SQL Server data source and writes them into the connect manager's active data source. InitData
 * or the ConnectManager property supplies the manager. DataToPresentation loads an existing
 * IZSqlServerDatabase into the controls, and PresentationToData writes them back, tests the
 * connection and only then stores the database object and the save-password flags. The two radio
 * buttons switch the credential controls on or off, and the test button validates the fields and
 * tests against the data source's own database object when there is one.
 */
#region Using directives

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
	///		Dialog zum Eingeben der Verbindungsdaten für das Anlegen der MS-SQL-Server-Datenquelle
	/// </summary>
	public class ConnectSqlServerWizardPage : IZWizardPage
	{
		#region Private members

		/// <summary>
		/// Connect manager holding the data source this page edits; null until InitData or the
		/// ConnectManager setter runs.
		/// </summary>
		private IConnectManager			m_mngrConnect;
		#endregion

		#region Designer members

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox etfPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox etfUserID;
		private System.Windows.Forms.Label lblUserID;
		private System.Windows.Forms.TextBox etfSqlServerHost;
		private System.Windows.Forms.Label label2;
		private IZWinForms.IZWizardHeader wzhSqlServerInfo;
		private System.Windows.Forms.Button btnFill1;
		private System.Windows.Forms.Button btnFill2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbtnWindowsAuthentification;
		private System.Windows.Forms.RadioButton rbtnSqlServerAuthentification;
		private System.Windows.Forms.CheckBox chkSavePassword;
		private System.Windows.Forms.Button btnTestConnection;
		private System.Windows.Forms.HelpProvider hlpProvider;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox etfTimeout;
		private System.Windows.Forms.Label label4;
		#endregion

		/// <summary>
		/// Initializes a new instance of <see cref="T:PellaRa.GUI.ConnectSqlServerWizardPage"/> class.
		/// </summary>
		public ConnectSqlServerWizardPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A null manager falls to the SQL assistant help page, as does SqlEditMode being true.
		/// </summary>
		private void ConnectSqlServerWizardPage_Load(object _sender, System.EventArgs _e)
		{
			if (ConnectManager != null && !ConnectManager.SqlEditMode)
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
			else
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");

			wzhSqlServerInfo.Title = IZResourceManager.GetString("Database.WzpConnectSqlServerTitle");
			wzhSqlServerInfo.Description = IZResourceManager.GetString("Database.WzpConnectSqlServerDescription");
		}

		/// <summary>
		/// Windows authentication uses no user ID or password, so those boxes, their labels and the
		/// save-password box are disabled.
		/// </summary>
		private void rbtnWindowsAuthentification_CheckedChanged(object _sender, System.EventArgs _e)
		{
			etfUserID.Enabled		= false;
			etfPassword.Enabled		= false;
			lblUserID.Enabled		= false;
			lblPassword.Enabled		= false;
			chkSavePassword.Enabled	= false;
		}

		/// <summary>
		/// Re-enables the credential controls that the Windows handler disabled.
		/// </summary>
		private void rbtnSqlServerAuthentification_CheckedChanged(object _sender, System.EventArgs _e)
		{
			etfUserID.Enabled		= true;
			etfPassword.Enabled		= true;
			lblUserID.Enabled		= true;
			lblPassword.Enabled		= true;
			chkSavePassword.Enabled	= true;
		}

		/// <summary>
		/// ConnectManager and its ActiveDataSource are dereferenced below without a check, so both
		/// must be set before the button is used.
		/// </summary>
		private void btnTestConnection_Click(object _sender, System.EventArgs _e)
		{
			Cursor = Cursors.WaitCursor;
			if (IsDataValid())
			{			
				string strHost		= this.etfSqlServerHost.Text;
				string strUserID	= this.etfUserID.Text;
				string strPassword	= this.etfPassword.Text;
				// IsDataValid has already confirmed that int.TryParse accepts this text, and
				// Convert.ToInt32 parses it the same way with the current culture.
				int	 iTimeout		= Convert.ToInt32(etfTimeout.Text);
				SqlServerAuthenticationMode eAuthenticationMode = 
						rbtnSqlServerAuthentification.Checked ? 
							SqlServerAuthenticationMode.SqlServerAuthentication :
							SqlServerAuthenticationMode.WindowsAuthentication;
				
				// An existing IZSqlServerDatabase is updated in place with host, user ID, password
				// and authentication mode, so a test changes the data source's object; otherwise a
				// new object is created from the factory.
				IZSqlServerDatabase	iDatabase = ConnectManager.ActiveDataSource.Database as IZSqlServerDatabase;
				if (iDatabase == null)
					iDatabase = PrinoNexFactory.CreateSqlServerDatabase(eAuthenticationMode, strHost, strUserID, strPassword, iTimeout) as IZSqlServerDatabase;
				else
				{
					iDatabase.Host					= strHost;
					iDatabase.UserId				= strUserID;
					iDatabase.Password				= strPassword;
					iDatabase.AuthenticationMode	= eAuthenticationMode;
				}
				if (iDatabase.TestConnection())
					IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
				else 
				{
					// The catalog name only feeds the display info of the error form and falls
					// back to empty when there is no data source.
					string strCatalog = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
					PellaRaErrorManager.ShowErrorMessageForm(
						IZResourceManager.GetString("Database.ConnectionError"),
						iDatabase.GetLastError(), iDatabase.GetDisplayInfo(strCatalog, false));
				}
			}
			Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Selects Windows authentication and clears the credentials, so only the host field
		/// carries a value; the host uses the server\instance form.
		/// </summary>
		private void btnFill1_Click(object _sender, System.EventArgs _e)
		{
			rbtnWindowsAuthentification.Checked = true;
			etfSqlServerHost.Text = "db-server.example\\SQLEXPRESS";
			etfUserID.Text		= "";
			etfPassword.Text	= "";
		}

		/// <summary>
		/// Same as btnFill1_Click, but points at a named instance on the local machine.
		/// </summary>
		private void btnFill2_Click(object _sender, System.EventArgs _e)
		{
			rbtnWindowsAuthentification.Checked = true;
			etfSqlServerHost.Text = "localhost\\SQLEXPRESS";
			etfUserID.Text		= "";
			etfPassword.Text	= "";
		}

		#region IZSeite overrides
		public override void InitData(object _objBusiness)
		{
			m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// The host must be non-empty; a user ID is required only with SQL Server authentication; a
		/// password is never required. The timeout must parse as an int, so "15" and "-5" pass
		/// while "" and "abc" fail with TimeoutValueIncorrect.
		/// </summary>
		public override bool IsDataValid()
		{
			if (etfSqlServerHost.Text == string.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.ServerMustNotBeEmpty"));
				etfSqlServerHost.Focus();
				return false;
			}

			if (rbtnSqlServerAuthentification.Checked && etfUserID.Text == string.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.UserIDMustNotBeEmpty"));
				etfUserID.Focus();
				return false;
			}

			int iTest = 0;
			if (!int.TryParse(etfTimeout.Text, out iTest))
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.TimeoutValueIncorrect"));
				etfTimeout.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// With an existing IZSqlServerDatabase, the user ID and the save-password box are loaded
		/// only for SQL Server authentication, and the password is always cleared. Without one,
		/// only the timeout is set, to 15, and the other fields keep their text.
		/// </summary>
		public override bool DataToPresentation()
		{
			IZSqlServerDatabase	iDatabaseNew = m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZSqlServerDatabase;
			if (iDatabaseNew != null)
			{
				etfSqlServerHost.Text = iDatabaseNew.Host;

				if (iDatabaseNew.AuthenticationMode == SqlServerAuthenticationMode.SqlServerAuthentication)
				{
					etfUserID.Text		= iDatabaseNew.UserId;
					etfPassword.Text	= string.Empty;
					
					chkSavePassword.Checked					= m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed;

					// Both radio buttons are set explicitly so the chosen mode is shown whatever
					// was selected before.
					rbtnSqlServerAuthentification.Checked	= true;
					rbtnWindowsAuthentification.Checked		= false;
				}
				else
				{
					rbtnSqlServerAuthentification.Checked	= false;
					rbtnWindowsAuthentification.Checked		= true;
				}

				// The stored timeout is written back as text so IsDataValid and PresentationToData
				// can parse it again.
				etfTimeout.Text = iDatabaseNew.Timeout.ToString();
			}
			else
				etfTimeout.Text = "15";

			etfSqlServerHost.Focus();

			return true;
		}

		/// <summary>
		/// Convert.ToInt32 throws FormatException when etfTimeout does not hold an integer, which
		/// IsDataValid rejects beforehand.
		/// </summary>
		public override bool PresentationToData()
		{
			// get field values
			string strSqlServerHost	= etfSqlServerHost.Text;
			string strUserID		= etfUserID.Text;
			string strPassword		= etfPassword.Text;
			int	 iTimeout			= Convert.ToInt32(etfTimeout.Text);
			SqlServerAuthenticationMode authentificationMode;
			if(rbtnSqlServerAuthentification.Checked)
				authentificationMode	= SqlServerAuthenticationMode.SqlServerAuthentication;
			else
				authentificationMode	= SqlServerAuthenticationMode.WindowsAuthentication;

			// A missing data source or a non-SQL Server database leads to a new object from
			// PrinoNexFactory instead of in-place editing.
			IZSqlServerDatabase	iSqlDatabaseNew = m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZSqlServerDatabase;
            
			if (iSqlDatabaseNew == null)
				iSqlDatabaseNew = PrinoNexFactory.CreateSqlServerDatabase(authentificationMode, strSqlServerHost, strUserID, strPassword, iTimeout) as IZSqlServerDatabase;
			else
			{				
				// In-place edits also set Timeout, which the test button does not update.
				iSqlDatabaseNew.AuthenticationMode	= authentificationMode;
				iSqlDatabaseNew.Host				= strSqlServerHost;
				iSqlDatabaseNew.UserId				= strUserID;
				iSqlDatabaseNew.Password			= strPassword;
				iSqlDatabaseNew.Timeout				= iTimeout;
			}
			// The database reference and the save-password flags are written only after a
			// successful test; CatalogName and DisplayName are not touched by this page.
			if (iSqlDatabaseNew.TestConnection())
			{
				m_mngrConnect.ActiveDataSource.Database						= iSqlDatabaseNew;
				m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed	= chkSavePassword.Checked;
				// PasswordForSessionSaved is only ever raised to true; an unchecked box does not
				// reset it.
				if (m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed)
					m_mngrConnect.ActiveDataSource.PasswordForSessionSaved	= true;
			}
			else
			{
				// On failure the error form shows the catalog name, focus returns to the host, and
				// false is returned with the stored Database reference unchanged.
				string strCatalog = m_mngrConnect.ActiveDataSource == null ? string.Empty : m_mngrConnect.ActiveDataSource.CatalogName;
				PellaRaErrorManager.ShowErrorMessageForm(
					IZResourceManager.GetString("Database.ConnectionError"),
					iSqlDatabaseNew.GetLastError(), iSqlDatabaseNew.GetDisplayInfo(strCatalog, false));
				etfSqlServerHost.Focus();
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
			get { return m_mngrConnect; }
			set	{m_mngrConnect= value; }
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectSqlServerWizardPage));
			this.etfPassword = new System.Windows.Forms.TextBox();
			this.wzhSqlServerInfo = new IZWinForms.IZWizardHeader();
			this.lblPassword = new System.Windows.Forms.Label();
			this.etfUserID = new System.Windows.Forms.TextBox();
			this.lblUserID = new System.Windows.Forms.Label();
			this.etfSqlServerHost = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnFill1 = new System.Windows.Forms.Button();
			this.btnFill2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.rbtnWindowsAuthentification = new System.Windows.Forms.RadioButton();
			this.rbtnSqlServerAuthentification = new System.Windows.Forms.RadioButton();
			this.chkSavePassword = new System.Windows.Forms.CheckBox();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.hlpProvider = new System.Windows.Forms.HelpProvider();
			this.label3 = new System.Windows.Forms.Label();
			this.etfTimeout = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// etfPassword
			// 
			resources.ApplyResources(this.etfPassword, "etfPassword");
			this.etfPassword.Name = "etfPassword";
			this.etfPassword.UseSystemPasswordChar = true;
			// 
			// wzhSqlServerInfo
			// 
			this.wzhSqlServerInfo.BackColor = System.Drawing.SystemColors.Control;
			this.wzhSqlServerInfo.CausesValidation = false;
			this.wzhSqlServerInfo.Description = "{ Geben Sie die Daten für die Verbindung zum Datenbank-Server der MS-SQL-Server-D" +
    "atenbank ein. }";
			this.wzhSqlServerInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
			resources.ApplyResources(this.wzhSqlServerInfo, "wzhSqlServerInfo");
			this.wzhSqlServerInfo.Name = "wzhSqlServerInfo";
			this.wzhSqlServerInfo.TabStop = false;
			this.wzhSqlServerInfo.Title = "{ MS-SQL-Server-Datenbank Verbindungsdaten }";
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			// 
			// etfUserID
			// 
			resources.ApplyResources(this.etfUserID, "etfUserID");
			this.etfUserID.Name = "etfUserID";
			// 
			// lblUserID
			// 
			resources.ApplyResources(this.lblUserID, "lblUserID");
			this.lblUserID.Name = "lblUserID";
			// 
			// etfSqlServerHost
			// 
			resources.ApplyResources(this.etfSqlServerHost, "etfSqlServerHost");
			this.etfSqlServerHost.Name = "etfSqlServerHost";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// btnFill1
			// 
			resources.ApplyResources(this.btnFill1, "btnFill1");
			this.btnFill1.Name = "btnFill1";
			this.btnFill1.UseVisualStyleBackColor = true;
			this.btnFill1.Click += new System.EventHandler(this.btnFill1_Click);
			// 
			// btnFill2
			// 
			resources.ApplyResources(this.btnFill2, "btnFill2");
			this.btnFill2.Name = "btnFill2";
			this.btnFill2.UseVisualStyleBackColor = true;
			this.btnFill2.Click += new System.EventHandler(this.btnFill2_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// rbtnWindowsAuthentification
			// 
			resources.ApplyResources(this.rbtnWindowsAuthentification, "rbtnWindowsAuthentification");
			this.rbtnWindowsAuthentification.Checked = true;
			this.rbtnWindowsAuthentification.Name = "rbtnWindowsAuthentification";
			this.rbtnWindowsAuthentification.TabStop = true;
			this.rbtnWindowsAuthentification.UseVisualStyleBackColor = true;
			this.rbtnWindowsAuthentification.CheckedChanged += new System.EventHandler(this.rbtnWindowsAuthentification_CheckedChanged);
			// 
			// rbtnSqlServerAuthentification
			// 
			resources.ApplyResources(this.rbtnSqlServerAuthentification, "rbtnSqlServerAuthentification");
			this.rbtnSqlServerAuthentification.Name = "rbtnSqlServerAuthentification";
			this.rbtnSqlServerAuthentification.UseVisualStyleBackColor = true;
			this.rbtnSqlServerAuthentification.CheckedChanged += new System.EventHandler(this.rbtnSqlServerAuthentification_CheckedChanged);
			// 
			// chkSavePassword
			// 
			resources.ApplyResources(this.chkSavePassword, "chkSavePassword");
			this.chkSavePassword.Name = "chkSavePassword";
			this.chkSavePassword.UseVisualStyleBackColor = true;
			// 
			// btnTestConnection
			// 
			resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.hlpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			// 
			// etfTimeout
			// 
			this.hlpProvider.SetHelpKeyword(this.etfTimeout, resources.GetString("etfTimeout.HelpKeyword"));
			this.hlpProvider.SetHelpNavigator(this.etfTimeout, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfTimeout.HelpNavigator"))));
			resources.ApplyResources(this.etfTimeout, "etfTimeout");
			this.etfTimeout.Name = "etfTimeout";
			this.hlpProvider.SetShowHelp(this.etfTimeout, ((bool)(resources.GetObject("etfTimeout.ShowHelp"))));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.hlpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
			// 
			// ConnectSqlServerWizardPage
			// 
			this.Controls.Add(this.btnTestConnection);
			this.Controls.Add(this.chkSavePassword);
			this.Controls.Add(this.rbtnSqlServerAuthentification);
			this.Controls.Add(this.rbtnWindowsAuthentification);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnFill2);
			this.Controls.Add(this.btnFill1);
			this.Controls.Add(this.etfTimeout);
			this.Controls.Add(this.etfPassword);
			this.Controls.Add(this.wzhSqlServerInfo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.etfUserID);
			this.Controls.Add(this.lblUserID);
			this.Controls.Add(this.etfSqlServerHost);
			this.Controls.Add(this.label2);
			this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "ConnectSqlServerWizardPage";
			this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ConnectSqlServerWizardPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
