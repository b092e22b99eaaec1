/*
 * Signs a user in to an AWS Cognito user pool with SRP and, if the resulting ID token lets a
 * Galvelio API database connect, installs that database as the connect manager's active data
 * source. On Load, the base URL and a default user name are read from an ini file next to the
 * executable. The URL selects which client id and pool id are used, and BuildApiUrl extends it
 * into the data loader endpoint. The ID token is cached in idToken: CheckOrGetToken logs in only
 * while it is empty, DataToPresentation seeds it from an already connected database, and a failed
 * connection test clears it so the next attempt logs in again. InitData must supply the connect
 * manager before DataToPresentation or PresentationToData run, because both dereference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Amazon;
using Amazon.CognitoIdentityProvider;
using Amazon.Extensions.CognitoAuthentication;
using Amazon.Runtime;
using PrinoNex;
using PellaRa.DataLayer;
using IZLocalization;
using IZWinForms;

namespace PellaRa.GUI
{
    public class ConnectGalvelioApiFileWizardPage : IZWizardPage
    {
        #region Private members

        private System.ComponentModel.IContainer components;
        private IZWinForms.IZWizardHeader wzhCsvFileInfo;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.TextBox txtUrl;

        #endregion

        /// <summary>
        /// Set by InitData; null if the business object passed there is not an IConnectManager.
        /// </summary>
        public IConnectManager ConnectManager { get; set; }

        /// <summary>
        /// Both values are worked out from URL on every read. They therefore follow the ini file's
        /// Url once ReadGalvelioUserConfig has run.
        /// </summary>
        private string APP_CLIENT_ID => GetAppClientId();
        private string POOL_ID => GetPoolId();

        /// <summary>
        /// Default base address, used until ReadGalvelioUserConfig finds a Url key in the ini file;
        /// it is assigned nowhere else.
        /// </summary>
        private string URL = "https://enter.galvelio-ai.example";
        /// <summary>
        /// Empty means no usable token, so the next CheckOrGetToken performs a fresh login.
        /// </summary>
        private string idToken = "";
        /// <summary>
        /// Fixed in the constructor to GalvelioUser.ini in the application's startup folder.
        /// </summary>
        private readonly string GALVELIO_USER_INI;
        public ConnectGalvelioApiFileWizardPage() : base()
        {
            InitializeComponent();
            GALVELIO_USER_INI = Path.Combine(Application.StartupPath, "GalvelioUser.ini");
        }

        private void ConnectApiWizardPage_Load(object _sender, EventArgs _e)
        {
            // Set the help URL from Manifest.
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectGalvelioApiFileWizardPage));

            // Set dynamically data
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectGalvelioApiTitle");
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectGalvelioApiDescription");

            // Runs before the URL box is filled so the box shows the ini value rather than the
            // default, and it may also prefill the user name.
            ReadGalvelioUserConfig();
            txtUrl.Text = URL;
        }

        private async void btnTestConnection_Click(object _sender, EventArgs _e)
        {
            // The wait cursor is set before the await, so it stays visible during the login round
            // trip.
            Cursor = Cursors.WaitCursor;

            // The token is requested before the fields are validated, so a login is attempted even
            // with empty input; any failure there leaves an empty token.
            await CheckOrGetToken();

            if (IsDataValid())
            {
                string apiUrl = BuildApiUrl();
                // Tests against the same endpoint PresentationToData uses, but the data source is
                // not touched here.
                var database = PrinoNexFactory.CreateGalvelioApiDatabase(apiUrl, idToken);
                if (database.TestConnection())
                {
                    // Information message box.
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    // Error message box.
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(null, false));
                    // Drops the token so a retry logs in again instead of reusing one that may
                    // have been rejected.
                    idToken = string.Empty;
                }
            }

            Cursor = Cursors.Arrow;
        }

        private async Task CheckOrGetToken()
        {
            // Reuses a cached token; only an empty one triggers a login with the current user name
            // and password.
            if (string.IsNullOrEmpty(idToken))
            {
                var token = await GetIdTokenFromLogIn(APP_CLIENT_ID, txtUser.Text, txtPass.Text).ConfigureAwait(false);
                idToken = token;
            }
        }

        private async Task<string> GetIdTokenFromLogIn(string clientId, string userName, string password)
        {
            try
            {
                // Anonymous credentials are enough because SRP authentication proves the password
                // to the user pool itself; the region is fixed to EU Central 1.
                var provider = new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), RegionEndpoint.EUCentral1);
                // POOL_ID and clientId are both derived from URL by branches in the same order, so
                // they always come from the same environment.
                var userPool = new CognitoUserPool(POOL_ID, clientId, provider, null);
                var user = new CognitoUser(userName, clientId, userPool, provider);
                var authReq = new InitiateSrpAuthRequest()
                {
                    Password = password
                };

                AuthFlowResponse authResp = await user.StartWithSrpAuthAsync(authReq);
                return authResp.AuthenticationResult.IdToken;
            }
            catch (Exception msg)
            {
                // Any exception, including a rejected password or a network error, is written only
                // to the console; callers just see an empty token.
                Console.WriteLine(msg.Message ?? "");
                return string.Empty;
            }
        }

        /// <summary>
        /// Initializes the page presentation data. This function should not change the object structure,
        /// it only creates the presentation data.
        /// </summary>
        /// <param name="_objBusiness">The business object.</param>
        public override void InitData(object _objBusiness)
        {
            ConnectManager = _objBusiness as PellaRa.DataLayer.IConnectManager;
        }

        /// <summary>
        /// Returns true if the page data is valid (called in from wizard after transition to the next page),
        /// otherwise false. false breaks the transition.
        /// If data is invalid - this function should show an error message and focus the erronous control.
        /// </summary>
        /// <returns>
        /// True if page data is valid, otherwise False and breaks page transition.
        /// </returns>
        public override bool IsDataValid()
        {
            // Validate user name and password
            if (string.IsNullOrEmpty(txtUser.Text))
            {
                // The user name is checked before the password, so only the first empty field is
                // reported.
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                return false;
            }
            if (string.IsNullOrEmpty(txtPass.Text))
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts the business object data to the presentation data.
        /// </summary>
        /// <returns><b>True</b> if all went fine; otherwise <b>False</b>.</returns>
        public override bool DataToPresentation()
        {
            // The null-conditional yields null when there is no active data source or its database
            // is of another type, and the token is then left unchanged.
            IZGalvelioApiDatabase galvelioDatabase = ConnectManager.ActiveDataSource?.Database as IZGalvelioApiDatabase;

            // Update user interface.
            if (galvelioDatabase != null)
            {
                // Carries over the token of an existing connection, so returning to this page does
                // not force a new login.
                idToken = galvelioDatabase.Token;
            }

            return true;
        }

        /// <summary>
        /// Converts the presentation data to the business object data. This function should show a message box
        /// with an error message if necessary.
        /// </summary>
        /// <returns>
        /// <b>True</b> if all went fine; otherwise <b>False</b> breaks the transition to the next page.
        /// </returns>
        public override bool PresentationToData()
        {
            // Blocks until the login finishes, because the wizard expects a synchronous result
            // from this method.
            Task.Run(async () =>
            {
                await CheckOrGetToken();
            }).Wait();

            string apiUrl = BuildApiUrl();

            IZGalvelioApiDatabase galvelioApiDatabase = new IZGalvelioApiDatabase(apiUrl, idToken);

            // This branch writes to ActiveDataSource without a null check, so an active data
            // source must already exist.
            if (galvelioApiDatabase.TestConnection())
            {
                // Update object model.
                galvelioApiDatabase.SetCredentials(txtUser.Text, idToken);
                ConnectManager.ActiveDataSource.Database = galvelioApiDatabase;
                // Stores the base URL, not the built API endpoint, as the catalog name.
                ConnectManager.ActiveDataSource.CatalogName = URL;
                ConnectManager.ActiveDataSource.DisplayName = "GALVELIO-API";
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;
                // Resets these collections so no table selection from an earlier source carries
                // over to the new connection.
                ConnectManager.JsonObjects = new Dictionary<string, string>();

                // Set the default selcted data tables and all data tables for the current database - null.
                ConnectManager.SelectedDataTables = new PellaRa.DataLayer.DataTableInfoList();
                ConnectManager.ActiveDataSource.DataTableInfoList = new PellaRa.DataLayer.DataTableInfoList();
                ConnectManager.ActiveDataSource.DataTableViews = new List<TableInfo>();
            }
            else
            {
                // Error occured.
                var databaseName = ConnectManager.ActiveDataSource?.CatalogName ?? string.Empty;
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), galvelioApiDatabase.GetLastError(), galvelioApiDatabase.GetDisplayInfo(databaseName, false));
                // Clears the token so the next attempt logs in anew; returning false keeps the
                // wizard on this page.
                idToken = string.Empty;
                return false;
            }

            return true;
        }

        private string BuildApiUrl()
        {
            string baseUrl = URL;
            // With or without a trailing slash, the base gives the same result, ending in
            // "api/galvelio-dataloader/Dataloader/".
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }

            string apiUrl = $"{baseUrl}api/galvelio-dataloader/Dataloader/";

            UriBuilder builder = new UriBuilder(apiUrl);

            return builder.Uri.ToString();
        }

        private string GetAppClientId()
        {
            // Checks run in a fixed order, so a URL containing both "challenge" and "nextgendemo"
            // takes the first branch; Contains is case-sensitive here.
            if (URL.Contains("challenge"))
            {
                return "<CHALLENGE_APP_CLIENT_ID>";
            }
            else if (URL.Contains("nextgendemo"))
            {
                return "<DEMO_APP_CLIENT_ID>";
            }
            else if (URL.StartsWith("https://development.enter") || URL.StartsWith("https://test.enter"))
            {
                return "<DEVELOPMENT_APP_CLIENT_ID>";
            }
            else
            {
                return "<PRODUCTION_APP_CLIENT_ID>";
            }
        }
        private string GetPoolId()
        {
            // Must keep the same branch order as GetAppClientId so the pool id and client id stay
            // paired.
            if (URL.Contains("challenge"))
            {
                return "<CHALLENGE_USER_POOL_ID>";
            }
            else if (URL.Contains("nextgendemo"))
            {
                return "<DEMO_USER_POOL_ID>";
            }
            else if (URL.StartsWith("https://development.enter") || URL.StartsWith("https://test.enter"))
            {
                return "<DEVELOPMENT_USER_POOL_ID>";
            }
            else
            {
                return "<PRODUCTION_USER_POOL_ID>";
            }
        }

        private void Label_DoubleClick(object sender, EventArgs e)
        {
            OpenGalvelioUserIni();
        }

        private void OpenGalvelioUserIni()
        {
            // The double-click opens the ini file only while Shift is held; a plain double-click
            // does nothing.
            if (ModifierKeys != Keys.Shift)
            {
                return;
            }
            // A template with the two keys ReadGalvelioUserConfig reads is written when the file
            // is missing.
            if (!File.Exists(GALVELIO_USER_INI))
            {
                // Writes a template with the two keys ReadGalvelioUserConfig looks for.
                List<string> lines = new List<string>()
                {
                    "Url=https://enter.galvelio-ai.example",
                    "User=Username"
                };
                File.WriteAllLines(GALVELIO_USER_INI, lines);
            }
            // Process.Start is given the file path itself, so the file opens in whatever program
            // the system associates with it.
            Process.Start(GALVELIO_USER_INI);
        }

        private void ReadGalvelioUserConfig()
        {
            // With no ini file, the default URL and an empty user name field stay in place.
            if (string.IsNullOrEmpty(GALVELIO_USER_INI) || !File.Exists(GALVELIO_USER_INI))
            {
                return;
            }

            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string line in File.ReadLines(GALVELIO_USER_INI))
            {
                // Lines without '=' are skipped; keys and values are not trimmed, so "Url = x"
                // yields the key "Url " and is not matched.
                if (line.Contains("="))
                {
                    string[] parsed = line.Split('=');
                    // Only the text between the first and second '=' becomes the value: "a=b=c"
                    // stores key "a" with value "b". A key that repeats makes Dictionary.Add
                    // throw.
                    fields.Add(parsed[0], parsed[1]);
                }
            }
            if (fields.TryGetValue("Url", out string parsedUrl))
            {
                // Changes URL, which also changes the client id and pool id that are derived from
                // it.
                URL = parsedUrl;
            }
            if (fields.TryGetValue("User", out string user))
            {
                txtUser.Text = user;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit Dispose, not when
            // called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectGalvelioApiFileWizardPage));
            this.wzhCsvFileInfo = new IZWinForms.IZWizardHeader();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblURL = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie die Anmeldedaten für die Verbindung zu GALVELIO an. }";
            this.wzhCsvFileInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ GALVELIO Anmeldedaten }";
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // txtUser
            // 
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            this.hlpProvider.SetShowHelp(this.txtUser, ((bool)(resources.GetObject("txtUser.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.hlpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // txtPass
            // 
            resources.ApplyResources(this.txtPass, "txtPass");
            this.txtPass.Name = "txtPass";
            this.hlpProvider.SetShowHelp(this.txtPass, ((bool)(resources.GetObject("txtPass.ShowHelp"))));
            this.txtPass.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.hlpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // lblURL
            // 
            resources.ApplyResources(this.lblURL, "lblURL");
            this.lblURL.Name = "lblURL";
            this.hlpProvider.SetShowHelp(this.lblURL, ((bool)(resources.GetObject("lblURL.ShowHelp"))));
            this.lblURL.DoubleClick += new System.EventHandler(this.Label_DoubleClick);
            // 
            // txtUrl
            // 
            resources.ApplyResources(this.txtUrl, "txtUrl");
            this.txtUrl.Name = "txtUrl";
            this.hlpProvider.SetShowHelp(this.txtUrl, ((bool)(resources.GetObject("txtUrl.ShowHelp"))));
            // 
            // ConnectGalvelioApiFileWizardPage
            // 
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblURL);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectGalvelioApiFileWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectApiWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
