/*
 * Lets the user edit how SQL statements are generated for the active data source's database: table
 * and column prefixes, quote characters, join syntax, prefix letters and a row limit.
 * DataToPresentation copies the stored flags, quote strings and MaxRows into the controls. While
 * it does so, m_fDuringInitialization stops the change handlers from reacting. After that, nearly
 * every control change calls ShowPreview, which turns the controls into a SqlCreationFlags value
 * through GetSqlCreationFlags and shows a sample statement built by SqlGenerator. IsDataValid
 * checks the row limit, and PresentationToData writes everything back. ConnectManager must be set
 * through InitData or the property before DataToPresentation, PresentationToData or a join option
 * handler runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PrinoNex;
using IZWinForms;
using PellaRa.DataLayer;
using IZLocalization;

namespace PellaRa.GUI
{
	/// <summary>
	/// Zusammengefasst werden hier die Einstellungen des Database-Providers automatisierten Erstellung von SQL-Befehlen
	/// </summary>
	public class EnterSqlCreationPropertiesWizardPage : IZWizardPage
	{
		private IZWizardHeader		wzhEnterSqlCreationProperties;
		private TextBox				etfPreview;
		private GroupBox			grpTablePrefix;
		private RadioButton			rbtnTablePrefixSchema;
		private RadioButton			rbtnTablePrefixCatalog;
		private RadioButton			rbtnTablePrefixNone;
		private GroupBox			grpColumnPrefix;
		private RadioButton			rbtnColumnPrefixTable;
		private RadioButton			rbtnColumnPrefixTablePrefix;
		private RadioButton			rbtnColumnPrefixNone;
		private CheckBox			chkTableQuoteChar;
		private Label				lblTableBeginQuoteChar;
		private TextBox				etfTableBeginQuoteChar;
		private TextBox				etfTableEndQuoteChar;
		private Label				lblTableEndQuoteChar;
		private TextBox				etfColumnEndQuoteChar;
		private Label				lblColumnEndQuoteChar;
		private TextBox				etfColumnBeginQuoteChar;
		private Label				lblColumnBeginQuoteChar;
		private CheckBox			chkColumnQuoteChar;
		private Label				label1;
		private Label				label2;
		private HelpProvider		hlpProvider;
		private CheckBox			chkMaxRows;
		private TextBox				etfMaxRows;
		private Label				lblSelectMaxRowsMode;
		private ComboBox			cbxSelectMaxRowsMode;
		private GroupBox groupBox1;
		private RadioButton rbtnJoinsExplicit;
		private RadioButton rbtnJoinsWhere;
		private RadioButton rbtnJoinsTraditional;
		private GroupBox groupBox2;
		private CheckBox chkSmallLetter;
		private TextBox etfAliasQuoteChar;
		private CheckBox chkAliasQuoteChar;
		private CheckBox chkUseSourcePrefix;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set after the join-syntax warning has been shown once, so later join changes on this
		/// page instance stay silent; nothing in this class clears it again.
		/// </summary>
		private bool m_fMessageBoxHasBeenShown = false;
		/// <summary>
		/// Source of ActiveDataSource for loading, saving and the join warning checks; InitData or
		/// the ConnectManager property assigns it.
		/// </summary>
		private IConnectManager m_mngrConnect = null;
		/// <summary>
		/// True only while DataToPresentation fills the controls; the handlers test it so that the
		/// events raised by these programmatic assignments neither rebuild the preview repeatedly
		/// nor show the join warning.
		/// </summary>
		private bool m_fDuringInitialization = false;

		public EnterSqlCreationPropertiesWizardPage()
		{
			InitializeComponent();
		}


		#region EventHandler
		/// <summary>
		/// Replaces the designer's placeholder title and description with localized strings and
		/// fills the row-limit combo box.
		/// </summary>
		private void EnterSqlCreationPropertiesWizardPage_Load(object _sender, EventArgs _e)
		{
			hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(EnterSqlCreationPropertiesWizardPage));
			wzhEnterSqlCreationProperties.Title = IZResourceManager.GetString("Database.WzpEnterSqlCreationPropertiesTitle");
			wzhEnterSqlCreationProperties.Description = IZResourceManager.GetString("Database.WzpEnterSqlCreationPropertiesDescription");
			
			// The order of these four items gives indices 0 to 3, which both switches map to
			// SelectTop, Limit, RowNum and FetchFirst; DataToPresentation can only set
			// SelectedIndex once these items exist.
			cbxSelectMaxRowsMode.Items.Add("SELECT TOP n ...");
			cbxSelectMaxRowsMode.Items.Add("SELECT ... LIMIT n");
			cbxSelectMaxRowsMode.Items.Add("SELECT ... WHERE ROWNUM <= n");
			cbxSelectMaxRowsMode.Items.Add("SELECT ... FETCH FIRST n ROWS ONLY");
		}


		#region TablePrefix
		/// <summary>
		/// Both the radio button losing the check and the one gaining it raise CheckedChanged, so
		/// one click rebuilds the preview twice from the same state.
		/// </summary>
		private void rbtnTablePrefixNone_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void rbtnTablePrefixCatalog_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void rbtnTablePrefixSchema_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		#endregion

		
		#region ColumnPrefix
		private void rbtnColumnPrefixNone_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		/// <summary>
		/// InitializeComponent attaches this handler to rbtnColumnPrefixTablePrefix.
		/// </summary>
		private void rbtnColumnPrefixCatalog_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void rbtnColumnPrefixTable_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		#endregion

		/// <summary>
		/// Warns only when this button becomes checked, no warning has been shown yet, and the
		/// stored flags select where-style or explicit joins. The comparison is against the stored
		/// database flags, not the previous radio selection.
		/// </summary>
		private void rbtnJoinsTraditional_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				if ((rbtnJoinsTraditional.Checked == true) &&
					(m_fMessageBoxHasBeenShown == false) &&
					(ConnectManager.ActiveDataSource.Database != null)
					)
				{
					if ((SqlCreationFlagsHelper.TestFlag(ConnectManager.ActiveDataSource.Database.SqlCreationFlags, SqlCreationFlags.CreateJoinsAsWhereStatement) == true) ||
						(SqlCreationFlagsHelper.TestFlag(ConnectManager.ActiveDataSource.Database.SqlCreationFlags, SqlCreationFlags.CreateSqlServerLikeJoinStatement) == true)
						)
					{
						ShowMessageBoxDifferentResultSetsWhenChangingJoinSyntax();
						m_fMessageBoxHasBeenShown = true;
					}
				}
				ShowPreview();
			}
		}

		private void rbtnJoinsWhere_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				// The warning appears on the first switch to this option unless the stored flags
				// contain CreateSqlServerLikeJoinStatement.
				if ((rbtnJoinsWhere.Checked == true) &&
					(m_fMessageBoxHasBeenShown == false) &&
					(ConnectManager.ActiveDataSource.Database != null) &&
					(SqlCreationFlagsHelper.TestFlag(ConnectManager.ActiveDataSource.Database.SqlCreationFlags, SqlCreationFlags.CreateSqlServerLikeJoinStatement) == false)
					)
				{
					ShowMessageBoxDifferentResultSetsWhenChangingJoinSyntax();
					m_fMessageBoxHasBeenShown = true;
				}
				ShowPreview();
			}
		}

		private void rbtnJoinsExplicit_CheckedChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				// The warning appears on the first switch to this option unless the stored flags
				// contain CreateJoinsAsWhereStatement.
				if ((rbtnJoinsExplicit.Checked == true) &&
					(m_fMessageBoxHasBeenShown == false) &&
					(ConnectManager.ActiveDataSource.Database != null) &&
					(SqlCreationFlagsHelper.TestFlag(ConnectManager.ActiveDataSource.Database.SqlCreationFlags, SqlCreationFlags.CreateJoinsAsWhereStatement) == false)
					)
				{
					ShowMessageBoxDifferentResultSetsWhenChangingJoinSyntax();
					m_fMessageBoxHasBeenShown = true;
				}
				ShowPreview();
			}
		}

		/// <summary>
		/// The dialog is modal, so the caller's ShowPreview runs only after it is closed.
		/// </summary>
		private void ShowMessageBoxDifferentResultSetsWhenChangingJoinSyntax()
		{
			MessageBoxWithHelpButtonForm frm = new MessageBoxWithHelpButtonForm(IZResourceManager.GetString("Database.DifferentResultSetsWhenChangingJoinSyntax"));
			frm.ShowDialog();
		}

		#region TableQuoteChar
		/// <summary>
		/// The enabling runs even during initialization, so DataToPresentation enables the quote
		/// boxes just by setting Checked to true.
		/// </summary>
		private void chkTableQuoteChar_CheckedChanged(object _sender, EventArgs _e)
		{
			etfTableBeginQuoteChar.Enabled = chkTableQuoteChar.Checked;
			etfTableEndQuoteChar.Enabled = chkTableQuoteChar.Checked;
			lblTableBeginQuoteChar.Enabled = chkTableQuoteChar.Checked;
			lblTableEndQuoteChar.Enabled = chkTableQuoteChar.Checked;
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}
		#endregion


		/// <summary>
		/// When the box is empty, "1000" is filled in as the starting limit, whether the check box
		/// was just set or cleared.
		/// </summary>
		private void chkMaxRows_CheckedChanged(object _sender, EventArgs _e)
		{
			etfMaxRows.Enabled = chkMaxRows.Checked;
			lblSelectMaxRowsMode.Enabled = chkMaxRows.Checked;
			cbxSelectMaxRowsMode.Enabled = chkMaxRows.Checked;
			if (String.IsNullOrEmpty(etfMaxRows.Text) == true)
			{
				etfMaxRows.Text = "1000";
			}
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		#region AliasQuoteChar
		private void chkAliasQuoteChar_CheckedChanged(object _sender, EventArgs _e)
		{
			etfAliasQuoteChar.Enabled = chkAliasQuoteChar.Checked;
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void etfAliasQuoteChar_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}
		#endregion


		#region ColumnQuoteChar
		private void chkColumnQuoteChar_CheckedChanged(object _sender, EventArgs _e)
		{
			etfColumnBeginQuoteChar.Enabled = chkColumnQuoteChar.Checked;
			etfColumnEndQuoteChar.Enabled = chkColumnQuoteChar.Checked;
			lblColumnBeginQuoteChar.Enabled = chkColumnQuoteChar.Checked;
			lblColumnEndQuoteChar.Enabled = chkColumnQuoteChar.Checked;
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}
		#endregion


		#region TextChanged
		private void etfTableBeginQuoteChar_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void etfTableEndQuoteChar_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void etfColumnBeginQuoteChar_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void etfColumnEndQuoteChar_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void etfMaxRows_TextChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}
		#endregion

		/// <summary>
		/// A value such as "0" or "abc" gets an error box and the focus back; _e.Cancel is left
		/// unchanged. The preview only refreshes for a valid number.
		/// </summary>
		private void etfMaxRows_Validating(object _sender, CancelEventArgs _e)
		{
			bool fIsValid = IsMaxRowsValidNumber();
			if (fIsValid == false)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.MaxRowsInvalid"));
				etfMaxRows.Focus();
			}
			if (m_fDuringInitialization == false && fIsValid == true)
			{
				ShowPreview();
			}
		}


		private void cbxSelectMaxRowsMode_SelectedIndexChanged(object _sender, EventArgs _e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		#region chkSmallLetter
		private void chkSmallLetter_CheckedChanged(object _sender, EventArgs _e)
		{
			chkUseSourcePrefix.Visible = chkSmallLetter.Checked;
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}

		private void chkUseSourcePrefix_CheckedChanged(object sender, EventArgs e)
		{
			if (m_fDuringInitialization == false)
			{
				ShowPreview();
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Accepts only whole numbers above zero, e.g. "250" gives true and "0" or "-5" gives
		/// false. Text that is not a number, e.g. "" or "12a", makes Convert throw FormatException.
		/// A value above int.MaxValue, e.g. "3000000000", makes it throw OverflowException. Both
		/// end in false.
		/// </summary>
		private bool IsMaxRowsValidNumber()
		{
			bool fIsNumber = false;
			try
			{
				fIsNumber = (Convert.ToInt32(etfMaxRows.Text) > 0);
			}
			catch (Exception)
			{
				fIsNumber = false;
			}
			return (fIsNumber);
		}


		/// <summary>
		/// Reads nothing from the data source, only the controls, so it works before ConnectManager
		/// is set.
		/// </summary>
		protected void ShowPreview()
		{
			try
			{
				SqlCreationFlags eSqlCreationFlags = GetSqlCreationFlags();

				// The limit is null when the box is unchecked or invalid, so the preview then
				// carries no row limit.
				int? iMaxRows = null;
				if (chkMaxRows.Checked == true && IsMaxRowsValidNumber() == true)
				{
					iMaxRows = Convert.ToInt32(etfMaxRows.Text.Trim());
				}

				// The quote texts are passed whether their boxes are enabled or not; only the
				// flags carry the on/off state. SelectedIndex is -1 if no row-limit mode is
				// selected.
				string strSqlCreated = SqlGenerator.CreateSqlCreationFlagsPreviewStatement(
					eSqlCreationFlags,
					this.etfTableBeginQuoteChar.Text,
					this.etfTableEndQuoteChar.Text,
					this.etfColumnBeginQuoteChar.Text,
					this.etfColumnEndQuoteChar.Text,
					this.etfAliasQuoteChar.Text,
					iMaxRows,
					this.cbxSelectMaxRowsMode.SelectedIndex
					);

				etfPreview.Text = strSqlCreated;
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				// Es ist sinnvoller, dass wir den Fehler nicht in der GUI schlucken, aber auch kein Statusfenster aufmachen.
				IZDumpManager.DumpException(e);
			}
		}

		/// <summary>
		/// Starts from no flags. Each radio group adds at most one flag, and the "none" and
		/// "traditional" buttons add nothing. Example: schema prefix, table-name column prefix,
		/// table quotes on and where-style joins give SpecifyTableSchemaName |
		/// SpecifyColumnTableName | SpecifyTableQuoteChar | CreateJoinsAsWhereStatement.
		/// </summary>
		protected SqlCreationFlags GetSqlCreationFlags()
		{
			SqlCreationFlags eSqlCreationFlags = 0;
			if (rbtnTablePrefixCatalog.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyTableCatalogName;
			}
			else if (rbtnTablePrefixSchema.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyTableSchemaName;
			}

			if (rbtnColumnPrefixTable.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyColumnTableName;
			}
			else if (rbtnColumnPrefixTablePrefix.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyColumnTablePrefix;
			}

			if (chkTableQuoteChar.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyTableQuoteChar;
			}
			if (chkColumnQuoteChar.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyColumnQuoteChar;
			}
			if (chkAliasQuoteChar.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.SpecifyAliasQuoteChar;
			}

			if (rbtnJoinsWhere.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.CreateJoinsAsWhereStatement;
			}
			else if (rbtnJoinsExplicit.Checked)
			{
				eSqlCreationFlags |= SqlCreationFlags.CreateSqlServerLikeJoinStatement;
			}

			if (chkSmallLetter.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.UseTablePrefixCharAsColumnPrefix;
			}

			// chkUseSourcePrefix is shown only while chkSmallLetter is checked, so a Checked value
			// left on the hidden box adds no flag.
			if (chkUseSourcePrefix.Visible == true && chkUseSourcePrefix.Checked == true)
			{
				eSqlCreationFlags |= SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix;
			}

			return (eSqlCreationFlags);
		}

		/// <summary>
		/// Overrides the page's own help keyword, which InitializeComponent loads from the
		/// resources.
		/// </summary>
		public void SetHelpKeyword(string _strHelpKeyword)
		{
			hlpProvider.SetHelpKeyword(this, _strHelpKeyword);
		}

		#region IZWizardPage

		#region InitData()
		/// <summary>
		/// With the as cast, an object that isn't an IConnectManager leaves the manager null.
		/// </summary>
		public override void InitData(object _objBusiness)
		{
			m_mngrConnect = _objBusiness as IConnectManager;
		}
		#endregion

		#region IsDataValid()
		/// <summary>
		/// Checks only the row limit, and only when it is enabled; it shows the same message as the
		/// Validating handler.
		/// </summary>
		public override bool IsDataValid()
		{
			bool fIsValid = (chkMaxRows.Checked == false || IsMaxRowsValidNumber() == true);
			if (fIsValid == false)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.MaxRowsInvalid"));
			}

			return fIsValid;
		}
		#endregion

		#region DataToPresentation()
		/// <summary>
		/// Each radio group takes the first matching flag in a fixed order: catalog before schema,
		/// table name before table prefix, where-style before explicit. It falls back to none or
		/// traditional. If Database is null, only the row limit and the combo box are loaded, and
		/// the combo box falls back to index 0.
		/// </summary>
		public override bool DataToPresentation()
		{
			m_fDuringInitialization = true;
			IPrinoNex iPrinoNex = ConnectManager.ActiveDataSource.Database;
			if (iPrinoNex != null)
			{
				#region Table
				if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyTableCatalogName) == true)
				{
					rbtnTablePrefixCatalog.Checked = true;
				}
				else if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyTableSchemaName) == true)
				{
					rbtnTablePrefixSchema.Checked = true;
				}
				else
				{
					rbtnTablePrefixNone.Checked = true;
				}
				#endregion

				#region Column
				if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyColumnTableName) == true)
				{
					rbtnColumnPrefixTable.Checked = true;
				}
				else if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyColumnTablePrefix) == true)
				{
					rbtnColumnPrefixTablePrefix.Checked = true;
				}
				else
				{
					rbtnColumnPrefixNone.Checked = true;
				}
				#endregion

				#region Joins
				if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.CreateJoinsAsWhereStatement) == true)
				{
					rbtnJoinsWhere.Checked = true;
				}
				else if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.CreateSqlServerLikeJoinStatement) == true)
				{
					rbtnJoinsExplicit.Checked = true;
				}
				else
				{
					rbtnJoinsTraditional.Checked = true;
				}
				#endregion

				#region Source-Prefix
				// The source-prefix box is read from the flags only when the small-letter flag is
				// set; otherwise both boxes keep their earlier Checked state.
				if (SqlCreationFlagsHelper.TestFlag(	iPrinoNex.SqlCreationFlags, SqlCreationFlags.UseTablePrefixCharAsColumnPrefix) == true)
				{
					chkSmallLetter.Checked = true;
					chkUseSourcePrefix.Checked = SqlCreationFlagsHelper.TestFlag(	iPrinoNex.SqlCreationFlags, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix);
				}
				chkUseSourcePrefix.Visible = chkSmallLetter.Checked;
				#endregion
				
				#region QuoteChars
				if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyTableQuoteChar) == true)
				{
					this.chkTableQuoteChar.Checked = true;
				}
				else
				{
					// Setting Checked to the value it already has raises no CheckedChanged, so the
					// handler would not disable the boxes; they are disabled here directly.
					this.chkTableQuoteChar.Checked = false;
					etfTableBeginQuoteChar.Enabled = false;
					etfTableEndQuoteChar.Enabled = false;
				}
				if (SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyColumnQuoteChar) == true)
				{
					this.chkColumnQuoteChar.Checked = true;
				}
				else
				{
					this.chkColumnQuoteChar.Checked = false;
					etfColumnBeginQuoteChar.Enabled = false;
					etfColumnEndQuoteChar.Enabled = false;
				}
				if(SqlCreationFlagsHelper.TestFlag(iPrinoNex.SqlCreationFlags, SqlCreationFlags.SpecifyAliasQuoteChar) == true)
				{
					this.chkAliasQuoteChar.Checked = true;
				}
				else
				{
					this.chkAliasQuoteChar.Checked = false;
					etfAliasQuoteChar.Enabled = false;
				}

				// The stored quote strings are loaded even when their flag is off, so the disabled
				// boxes show them and the preview receives them.
				this.etfTableBeginQuoteChar.Text = iPrinoNex.TableBeginQuoteChar;
				this.etfTableEndQuoteChar.Text = iPrinoNex.TableEndQuoteChar;
				this.etfColumnBeginQuoteChar.Text = iPrinoNex.ColumnBeginQuoteChar;
				this.etfColumnEndQuoteChar.Text = iPrinoNex.ColumnEndQuoteChar;
				this.etfAliasQuoteChar.Text = iPrinoNex.AliasQuoteChar;
				#endregion
			}

			#region MaxRows
			// MaxRows -1 means no limit, matching what PresentationToData stores for an unchecked
			// box.
			if (ConnectManager.ActiveDataSource.MaxRows == -1)
			{
				// Checked is set before Text because the CheckedChanged handler fills an empty box
				// with "1000". The next line clears it, and in the other branch the stored value
				// overwrites it.
				this.chkMaxRows.Checked = false;
				this.etfMaxRows.Text = String.Empty;
			}
			else
			{
				this.chkMaxRows.Checked = true;
				this.etfMaxRows.Text = ConnectManager.ActiveDataSource.MaxRows.ToString();
			}

			// With no database, or with a mode not listed here, index 0 (SELECT TOP) is selected.
			switch (iPrinoNex != null ? iPrinoNex.SelectMaxRowsMode : SelectMaxRowsMode.SelectTop)
			{
				case SelectMaxRowsMode.Limit:
					cbxSelectMaxRowsMode.SelectedIndex = 1;
					break;
				case SelectMaxRowsMode.RowNum:
					cbxSelectMaxRowsMode.SelectedIndex = 2;
					break;
				case SelectMaxRowsMode.FetchFirst:
					cbxSelectMaxRowsMode.SelectedIndex = 3;
					break;
				default:
					cbxSelectMaxRowsMode.SelectedIndex = 0;
					break;
			}
			#endregion

			// The flag is cleared before a single ShowPreview call, so the preview shows the fully
			// loaded state once.
			m_fDuringInitialization = false;
			ShowPreview();

			return (true);
		}
		#endregion

		#region PresentationToData()
		/// <summary>
		/// The flags are always overwritten. Quote strings are written only when their check box is
		/// on, so an unchecked box keeps the stored strings. Nothing is saved when Database is
		/// null, not even MaxRows.
		/// </summary>
		public override bool PresentationToData()
		{
			IPrinoNex iPrinoNex = ConnectManager.ActiveDataSource.Database;
			if (iPrinoNex != null)
			{
				iPrinoNex.SqlCreationFlags = GetSqlCreationFlags();

				if (this.chkTableQuoteChar.Checked == true)
				{
					iPrinoNex.TableBeginQuoteChar = this.etfTableBeginQuoteChar.Text;
					iPrinoNex.TableEndQuoteChar = this.etfTableEndQuoteChar.Text;
				}
				if (this.chkColumnQuoteChar.Checked == true)
				{
					iPrinoNex.ColumnBeginQuoteChar = this.etfColumnBeginQuoteChar.Text;
					iPrinoNex.ColumnEndQuoteChar = this.etfColumnEndQuoteChar.Text;
				}
				if(this.chkAliasQuoteChar.Checked ==true)
				{
					iPrinoNex.AliasQuoteChar = this.etfAliasQuoteChar.Text;
				}

				if (this.chkMaxRows.Checked == true)
				{
					// Convert throws unless the text is a valid number; IsDataValid tests this.
					// For example, "250" stores 250.
					ConnectManager.ActiveDataSource.MaxRows = Convert.ToInt32(this.etfMaxRows.Text);

					// A SelectedIndex of -1 matches no case and leaves the stored mode unchanged;
					// the mode is written only together with a limit.
					switch (this.cbxSelectMaxRowsMode.SelectedIndex)
					{
						case 0:
							iPrinoNex.SelectMaxRowsMode = SelectMaxRowsMode.SelectTop;
							break;
						case 1:
							iPrinoNex.SelectMaxRowsMode = SelectMaxRowsMode.Limit;
							break;
						case 2:
							iPrinoNex.SelectMaxRowsMode = SelectMaxRowsMode.RowNum;
							break;
						case 3:
							iPrinoNex.SelectMaxRowsMode = SelectMaxRowsMode.FetchFirst;
							break;
					}
				}
				else
				{
					ConnectManager.ActiveDataSource.MaxRows = -1;
				}
			}

			return (true);
		}
		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// The same field that InitData sets.
		/// </summary>
		public IConnectManager ConnectManager
		{
			get { return (m_mngrConnect); }
			set { m_mngrConnect = value; }
		}
		#endregion

		#region Dispose()
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this branch is skipped.
			// base.Dispose disposes the controls in the Controls collection.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose()

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Layout, texts and help settings come from the resource file through ApplyResources.
		/// chkMaxRows and the three quote check boxes start checked. Each initial Checked value is
		/// assigned before its CheckedChanged handler is attached, so no handler runs during
		/// construction.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterSqlCreationPropertiesWizardPage));
			this.wzhEnterSqlCreationProperties = new IZWinForms.IZWizardHeader();
			this.hlpProvider = new System.Windows.Forms.HelpProvider();
			this.cbxSelectMaxRowsMode = new System.Windows.Forms.ComboBox();
			this.lblSelectMaxRowsMode = new System.Windows.Forms.Label();
			this.etfMaxRows = new System.Windows.Forms.TextBox();
			this.chkMaxRows = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.etfColumnEndQuoteChar = new System.Windows.Forms.TextBox();
			this.lblColumnEndQuoteChar = new System.Windows.Forms.Label();
			this.etfColumnBeginQuoteChar = new System.Windows.Forms.TextBox();
			this.lblColumnBeginQuoteChar = new System.Windows.Forms.Label();
			this.chkColumnQuoteChar = new System.Windows.Forms.CheckBox();
			this.etfTableEndQuoteChar = new System.Windows.Forms.TextBox();
			this.lblTableEndQuoteChar = new System.Windows.Forms.Label();
			this.etfTableBeginQuoteChar = new System.Windows.Forms.TextBox();
			this.lblTableBeginQuoteChar = new System.Windows.Forms.Label();
			this.chkTableQuoteChar = new System.Windows.Forms.CheckBox();
			this.grpColumnPrefix = new System.Windows.Forms.GroupBox();
			this.rbtnColumnPrefixTable = new System.Windows.Forms.RadioButton();
			this.rbtnColumnPrefixTablePrefix = new System.Windows.Forms.RadioButton();
			this.rbtnColumnPrefixNone = new System.Windows.Forms.RadioButton();
			this.grpTablePrefix = new System.Windows.Forms.GroupBox();
			this.rbtnTablePrefixSchema = new System.Windows.Forms.RadioButton();
			this.rbtnTablePrefixCatalog = new System.Windows.Forms.RadioButton();
			this.rbtnTablePrefixNone = new System.Windows.Forms.RadioButton();
			this.etfPreview = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbtnJoinsExplicit = new System.Windows.Forms.RadioButton();
			this.rbtnJoinsWhere = new System.Windows.Forms.RadioButton();
			this.rbtnJoinsTraditional = new System.Windows.Forms.RadioButton();
			this.chkSmallLetter = new System.Windows.Forms.CheckBox();
			this.chkAliasQuoteChar = new System.Windows.Forms.CheckBox();
			this.etfAliasQuoteChar = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkUseSourcePrefix = new System.Windows.Forms.CheckBox();
			this.grpColumnPrefix.SuspendLayout();
			this.grpTablePrefix.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbxSelectMaxRowsMode
			// 
			this.cbxSelectMaxRowsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSelectMaxRowsMode.FormattingEnabled = true;
			this.hlpProvider.SetHelpKeyword(this.cbxSelectMaxRowsMode, ((string)(resources.GetObject("cbxSelectMaxRowsMode.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.cbxSelectMaxRowsMode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxSelectMaxRowsMode.HelpNavigator"))));
			resources.ApplyResources(this.cbxSelectMaxRowsMode, "cbxSelectMaxRowsMode");
			this.cbxSelectMaxRowsMode.Name = "cbxSelectMaxRowsMode";
			this.hlpProvider.SetShowHelp(this.cbxSelectMaxRowsMode, ((bool)(resources.GetObject("cbxSelectMaxRowsMode.ShowHelp"))));
			this.cbxSelectMaxRowsMode.SelectedIndexChanged += new System.EventHandler(this.cbxSelectMaxRowsMode_SelectedIndexChanged);
			// 
			// lblSelectMaxRowsMode
			// 
			resources.ApplyResources(this.lblSelectMaxRowsMode, "lblSelectMaxRowsMode");
			this.lblSelectMaxRowsMode.Name = "lblSelectMaxRowsMode";
			this.hlpProvider.SetShowHelp(this.lblSelectMaxRowsMode, ((bool)(resources.GetObject("lblSelectMaxRowsMode.ShowHelp"))));
			// 
			// etfMaxRows
			// 
			this.hlpProvider.SetHelpKeyword(this.etfMaxRows, ((string)(resources.GetObject("etfMaxRows.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfMaxRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfMaxRows.HelpNavigator"))));
			resources.ApplyResources(this.etfMaxRows, "etfMaxRows");
			this.etfMaxRows.Name = "etfMaxRows";
			this.hlpProvider.SetShowHelp(this.etfMaxRows, ((bool)(resources.GetObject("etfMaxRows.ShowHelp"))));
			this.etfMaxRows.TextChanged += new System.EventHandler(this.etfMaxRows_TextChanged);
			this.etfMaxRows.Validating += new System.ComponentModel.CancelEventHandler(this.etfMaxRows_Validating);
			// 
			// chkMaxRows
			// 
			resources.ApplyResources(this.chkMaxRows, "chkMaxRows");
			this.chkMaxRows.Checked = true;
			this.chkMaxRows.CheckState = System.Windows.Forms.CheckState.Checked;
			this.hlpProvider.SetHelpKeyword(this.chkMaxRows, ((string)(resources.GetObject("chkMaxRows.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkMaxRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkMaxRows.HelpNavigator"))));
			this.chkMaxRows.Name = "chkMaxRows";
			this.hlpProvider.SetShowHelp(this.chkMaxRows, ((bool)(resources.GetObject("chkMaxRows.ShowHelp"))));
			this.chkMaxRows.UseVisualStyleBackColor = true;
			this.chkMaxRows.CheckedChanged += new System.EventHandler(this.chkMaxRows_CheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.hlpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.hlpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// etfColumnEndQuoteChar
			// 
			this.hlpProvider.SetHelpKeyword(this.etfColumnEndQuoteChar, ((string)(resources.GetObject("etfColumnEndQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfColumnEndQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfColumnEndQuoteChar.HelpNavigator"))));
			resources.ApplyResources(this.etfColumnEndQuoteChar, "etfColumnEndQuoteChar");
			this.etfColumnEndQuoteChar.Name = "etfColumnEndQuoteChar";
			this.hlpProvider.SetShowHelp(this.etfColumnEndQuoteChar, ((bool)(resources.GetObject("etfColumnEndQuoteChar.ShowHelp"))));
			this.etfColumnEndQuoteChar.TextChanged += new System.EventHandler(this.etfColumnEndQuoteChar_TextChanged);
			// 
			// lblColumnEndQuoteChar
			// 
			resources.ApplyResources(this.lblColumnEndQuoteChar, "lblColumnEndQuoteChar");
			this.lblColumnEndQuoteChar.Name = "lblColumnEndQuoteChar";
			this.hlpProvider.SetShowHelp(this.lblColumnEndQuoteChar, ((bool)(resources.GetObject("lblColumnEndQuoteChar.ShowHelp"))));
			// 
			// etfColumnBeginQuoteChar
			// 
			this.hlpProvider.SetHelpKeyword(this.etfColumnBeginQuoteChar, ((string)(resources.GetObject("etfColumnBeginQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfColumnBeginQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfColumnBeginQuoteChar.HelpNavigator"))));
			resources.ApplyResources(this.etfColumnBeginQuoteChar, "etfColumnBeginQuoteChar");
			this.etfColumnBeginQuoteChar.Name = "etfColumnBeginQuoteChar";
			this.hlpProvider.SetShowHelp(this.etfColumnBeginQuoteChar, ((bool)(resources.GetObject("etfColumnBeginQuoteChar.ShowHelp"))));
			this.etfColumnBeginQuoteChar.TextChanged += new System.EventHandler(this.etfColumnBeginQuoteChar_TextChanged);
			// 
			// lblColumnBeginQuoteChar
			// 
			resources.ApplyResources(this.lblColumnBeginQuoteChar, "lblColumnBeginQuoteChar");
			this.lblColumnBeginQuoteChar.Name = "lblColumnBeginQuoteChar";
			this.hlpProvider.SetShowHelp(this.lblColumnBeginQuoteChar, ((bool)(resources.GetObject("lblColumnBeginQuoteChar.ShowHelp"))));
			// 
			// chkColumnQuoteChar
			// 
			resources.ApplyResources(this.chkColumnQuoteChar, "chkColumnQuoteChar");
			this.chkColumnQuoteChar.Checked = true;
			this.chkColumnQuoteChar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.hlpProvider.SetHelpKeyword(this.chkColumnQuoteChar, ((string)(resources.GetObject("chkColumnQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkColumnQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumnQuoteChar.HelpNavigator"))));
			this.chkColumnQuoteChar.Name = "chkColumnQuoteChar";
			this.hlpProvider.SetShowHelp(this.chkColumnQuoteChar, ((bool)(resources.GetObject("chkColumnQuoteChar.ShowHelp"))));
			this.chkColumnQuoteChar.UseVisualStyleBackColor = true;
			this.chkColumnQuoteChar.CheckedChanged += new System.EventHandler(this.chkColumnQuoteChar_CheckedChanged);
			// 
			// etfTableEndQuoteChar
			// 
			this.hlpProvider.SetHelpKeyword(this.etfTableEndQuoteChar, ((string)(resources.GetObject("etfTableEndQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfTableEndQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfTableEndQuoteChar.HelpNavigator"))));
			resources.ApplyResources(this.etfTableEndQuoteChar, "etfTableEndQuoteChar");
			this.etfTableEndQuoteChar.Name = "etfTableEndQuoteChar";
			this.hlpProvider.SetShowHelp(this.etfTableEndQuoteChar, ((bool)(resources.GetObject("etfTableEndQuoteChar.ShowHelp"))));
			this.etfTableEndQuoteChar.TextChanged += new System.EventHandler(this.etfTableEndQuoteChar_TextChanged);
			// 
			// lblTableEndQuoteChar
			// 
			resources.ApplyResources(this.lblTableEndQuoteChar, "lblTableEndQuoteChar");
			this.lblTableEndQuoteChar.Name = "lblTableEndQuoteChar";
			this.hlpProvider.SetShowHelp(this.lblTableEndQuoteChar, ((bool)(resources.GetObject("lblTableEndQuoteChar.ShowHelp"))));
			// 
			// etfTableBeginQuoteChar
			// 
			this.hlpProvider.SetHelpKeyword(this.etfTableBeginQuoteChar, ((string)(resources.GetObject("etfTableBeginQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfTableBeginQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfTableBeginQuoteChar.HelpNavigator"))));
			resources.ApplyResources(this.etfTableBeginQuoteChar, "etfTableBeginQuoteChar");
			this.etfTableBeginQuoteChar.Name = "etfTableBeginQuoteChar";
			this.hlpProvider.SetShowHelp(this.etfTableBeginQuoteChar, ((bool)(resources.GetObject("etfTableBeginQuoteChar.ShowHelp"))));
			this.etfTableBeginQuoteChar.TextChanged += new System.EventHandler(this.etfTableBeginQuoteChar_TextChanged);
			// 
			// lblTableBeginQuoteChar
			// 
			resources.ApplyResources(this.lblTableBeginQuoteChar, "lblTableBeginQuoteChar");
			this.lblTableBeginQuoteChar.Name = "lblTableBeginQuoteChar";
			this.hlpProvider.SetShowHelp(this.lblTableBeginQuoteChar, ((bool)(resources.GetObject("lblTableBeginQuoteChar.ShowHelp"))));
			// 
			// chkTableQuoteChar
			// 
			resources.ApplyResources(this.chkTableQuoteChar, "chkTableQuoteChar");
			this.chkTableQuoteChar.Checked = true;
			this.chkTableQuoteChar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.hlpProvider.SetHelpKeyword(this.chkTableQuoteChar, ((string)(resources.GetObject("chkTableQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkTableQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTableQuoteChar.HelpNavigator"))));
			this.chkTableQuoteChar.Name = "chkTableQuoteChar";
			this.hlpProvider.SetShowHelp(this.chkTableQuoteChar, ((bool)(resources.GetObject("chkTableQuoteChar.ShowHelp"))));
			this.chkTableQuoteChar.UseVisualStyleBackColor = true;
			this.chkTableQuoteChar.CheckedChanged += new System.EventHandler(this.chkTableQuoteChar_CheckedChanged);
			// 
			// grpColumnPrefix
			// 
			this.grpColumnPrefix.Controls.Add(this.rbtnColumnPrefixTable);
			this.grpColumnPrefix.Controls.Add(this.rbtnColumnPrefixTablePrefix);
			this.grpColumnPrefix.Controls.Add(this.rbtnColumnPrefixNone);
			resources.ApplyResources(this.grpColumnPrefix, "grpColumnPrefix");
			this.grpColumnPrefix.Name = "grpColumnPrefix";
			this.hlpProvider.SetShowHelp(this.grpColumnPrefix, ((bool)(resources.GetObject("grpColumnPrefix.ShowHelp"))));
			this.grpColumnPrefix.TabStop = false;
			// 
			// rbtnColumnPrefixTable
			// 
			resources.ApplyResources(this.rbtnColumnPrefixTable, "rbtnColumnPrefixTable");
			this.hlpProvider.SetHelpKeyword(this.rbtnColumnPrefixTable, ((string)(resources.GetObject("rbtnColumnPrefixTable.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnColumnPrefixTable, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnColumnPrefixTable.HelpNavigator"))));
			this.rbtnColumnPrefixTable.Name = "rbtnColumnPrefixTable";
			this.hlpProvider.SetShowHelp(this.rbtnColumnPrefixTable, ((bool)(resources.GetObject("rbtnColumnPrefixTable.ShowHelp"))));
			this.rbtnColumnPrefixTable.TabStop = true;
			this.rbtnColumnPrefixTable.UseVisualStyleBackColor = true;
			this.rbtnColumnPrefixTable.CheckedChanged += new System.EventHandler(this.rbtnColumnPrefixTable_CheckedChanged);
			// 
			// rbtnColumnPrefixTablePrefix
			// 
			resources.ApplyResources(this.rbtnColumnPrefixTablePrefix, "rbtnColumnPrefixTablePrefix");
			this.hlpProvider.SetHelpKeyword(this.rbtnColumnPrefixTablePrefix, ((string)(resources.GetObject("rbtnColumnPrefixTablePrefix.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnColumnPrefixTablePrefix, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnColumnPrefixTablePrefix.HelpNavigator"))));
			this.rbtnColumnPrefixTablePrefix.Name = "rbtnColumnPrefixTablePrefix";
			this.hlpProvider.SetShowHelp(this.rbtnColumnPrefixTablePrefix, ((bool)(resources.GetObject("rbtnColumnPrefixTablePrefix.ShowHelp"))));
			this.rbtnColumnPrefixTablePrefix.TabStop = true;
			this.rbtnColumnPrefixTablePrefix.UseVisualStyleBackColor = true;
			this.rbtnColumnPrefixTablePrefix.CheckedChanged += new System.EventHandler(this.rbtnColumnPrefixCatalog_CheckedChanged);
			// 
			// rbtnColumnPrefixNone
			// 
			resources.ApplyResources(this.rbtnColumnPrefixNone, "rbtnColumnPrefixNone");
			this.hlpProvider.SetHelpKeyword(this.rbtnColumnPrefixNone, ((string)(resources.GetObject("rbtnColumnPrefixNone.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnColumnPrefixNone, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnColumnPrefixNone.HelpNavigator"))));
			this.rbtnColumnPrefixNone.Name = "rbtnColumnPrefixNone";
			this.hlpProvider.SetShowHelp(this.rbtnColumnPrefixNone, ((bool)(resources.GetObject("rbtnColumnPrefixNone.ShowHelp"))));
			this.rbtnColumnPrefixNone.TabStop = true;
			this.rbtnColumnPrefixNone.UseVisualStyleBackColor = true;
			this.rbtnColumnPrefixNone.CheckedChanged += new System.EventHandler(this.rbtnColumnPrefixNone_CheckedChanged);
			// 
			// grpTablePrefix
			// 
			this.grpTablePrefix.Controls.Add(this.rbtnTablePrefixSchema);
			this.grpTablePrefix.Controls.Add(this.rbtnTablePrefixCatalog);
			this.grpTablePrefix.Controls.Add(this.rbtnTablePrefixNone);
			resources.ApplyResources(this.grpTablePrefix, "grpTablePrefix");
			this.grpTablePrefix.Name = "grpTablePrefix";
			this.hlpProvider.SetShowHelp(this.grpTablePrefix, ((bool)(resources.GetObject("grpTablePrefix.ShowHelp"))));
			this.grpTablePrefix.TabStop = false;
			// 
			// rbtnTablePrefixSchema
			// 
			resources.ApplyResources(this.rbtnTablePrefixSchema, "rbtnTablePrefixSchema");
			this.hlpProvider.SetHelpKeyword(this.rbtnTablePrefixSchema, ((string)(resources.GetObject("rbtnTablePrefixSchema.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnTablePrefixSchema, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnTablePrefixSchema.HelpNavigator"))));
			this.rbtnTablePrefixSchema.Name = "rbtnTablePrefixSchema";
			this.hlpProvider.SetShowHelp(this.rbtnTablePrefixSchema, ((bool)(resources.GetObject("rbtnTablePrefixSchema.ShowHelp"))));
			this.rbtnTablePrefixSchema.TabStop = true;
			this.rbtnTablePrefixSchema.UseVisualStyleBackColor = true;
			this.rbtnTablePrefixSchema.CheckedChanged += new System.EventHandler(this.rbtnTablePrefixSchema_CheckedChanged);
			// 
			// rbtnTablePrefixCatalog
			// 
			resources.ApplyResources(this.rbtnTablePrefixCatalog, "rbtnTablePrefixCatalog");
			this.hlpProvider.SetHelpKeyword(this.rbtnTablePrefixCatalog, ((string)(resources.GetObject("rbtnTablePrefixCatalog.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnTablePrefixCatalog, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnTablePrefixCatalog.HelpNavigator"))));
			this.rbtnTablePrefixCatalog.Name = "rbtnTablePrefixCatalog";
			this.hlpProvider.SetShowHelp(this.rbtnTablePrefixCatalog, ((bool)(resources.GetObject("rbtnTablePrefixCatalog.ShowHelp"))));
			this.rbtnTablePrefixCatalog.TabStop = true;
			this.rbtnTablePrefixCatalog.UseVisualStyleBackColor = true;
			this.rbtnTablePrefixCatalog.CheckedChanged += new System.EventHandler(this.rbtnTablePrefixCatalog_CheckedChanged);
			// 
			// rbtnTablePrefixNone
			// 
			resources.ApplyResources(this.rbtnTablePrefixNone, "rbtnTablePrefixNone");
			this.hlpProvider.SetHelpKeyword(this.rbtnTablePrefixNone, ((string)(resources.GetObject("rbtnTablePrefixNone.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnTablePrefixNone, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnTablePrefixNone.HelpNavigator"))));
			this.rbtnTablePrefixNone.Name = "rbtnTablePrefixNone";
			this.hlpProvider.SetShowHelp(this.rbtnTablePrefixNone, ((bool)(resources.GetObject("rbtnTablePrefixNone.ShowHelp"))));
			this.rbtnTablePrefixNone.TabStop = true;
			this.rbtnTablePrefixNone.UseVisualStyleBackColor = true;
			this.rbtnTablePrefixNone.CheckedChanged += new System.EventHandler(this.rbtnTablePrefixNone_CheckedChanged);
			// 
			// etfPreview
			// 
			this.hlpProvider.SetHelpKeyword(this.etfPreview, ((string)(resources.GetObject("etfPreview.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfPreview, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfPreview.HelpNavigator"))));
			resources.ApplyResources(this.etfPreview, "etfPreview");
			this.etfPreview.Name = "etfPreview";
			this.etfPreview.ReadOnly = true;
			this.hlpProvider.SetShowHelp(this.etfPreview, ((bool)(resources.GetObject("etfPreview.ShowHelp"))));
			this.etfPreview.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbtnJoinsExplicit);
			this.groupBox1.Controls.Add(this.rbtnJoinsWhere);
			this.groupBox1.Controls.Add(this.rbtnJoinsTraditional);
			this.hlpProvider.SetHelpKeyword(this.groupBox1, ((string)(resources.GetObject("groupBox1.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.groupBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox1.HelpNavigator"))));
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.hlpProvider.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
			this.groupBox1.TabStop = false;
			// 
			// rbtnJoinsExplicit
			// 
			resources.ApplyResources(this.rbtnJoinsExplicit, "rbtnJoinsExplicit");
			this.hlpProvider.SetHelpKeyword(this.rbtnJoinsExplicit, ((string)(resources.GetObject("rbtnJoinsExplicit.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnJoinsExplicit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnJoinsExplicit.HelpNavigator"))));
			this.rbtnJoinsExplicit.Name = "rbtnJoinsExplicit";
			this.hlpProvider.SetShowHelp(this.rbtnJoinsExplicit, ((bool)(resources.GetObject("rbtnJoinsExplicit.ShowHelp"))));
			this.rbtnJoinsExplicit.TabStop = true;
			this.rbtnJoinsExplicit.UseVisualStyleBackColor = true;
			this.rbtnJoinsExplicit.CheckedChanged += new System.EventHandler(this.rbtnJoinsExplicit_CheckedChanged);
			// 
			// rbtnJoinsWhere
			// 
			resources.ApplyResources(this.rbtnJoinsWhere, "rbtnJoinsWhere");
			this.hlpProvider.SetHelpKeyword(this.rbtnJoinsWhere, ((string)(resources.GetObject("rbtnJoinsWhere.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnJoinsWhere, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnJoinsWhere.HelpNavigator"))));
			this.rbtnJoinsWhere.Name = "rbtnJoinsWhere";
			this.hlpProvider.SetShowHelp(this.rbtnJoinsWhere, ((bool)(resources.GetObject("rbtnJoinsWhere.ShowHelp"))));
			this.rbtnJoinsWhere.TabStop = true;
			this.rbtnJoinsWhere.UseVisualStyleBackColor = true;
			this.rbtnJoinsWhere.CheckedChanged += new System.EventHandler(this.rbtnJoinsWhere_CheckedChanged);
			// 
			// rbtnJoinsTraditional
			// 
			resources.ApplyResources(this.rbtnJoinsTraditional, "rbtnJoinsTraditional");
			this.hlpProvider.SetHelpKeyword(this.rbtnJoinsTraditional, ((string)(resources.GetObject("rbtnJoinsTraditional.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.rbtnJoinsTraditional, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnJoinsTraditional.HelpNavigator"))));
			this.rbtnJoinsTraditional.Name = "rbtnJoinsTraditional";
			this.hlpProvider.SetShowHelp(this.rbtnJoinsTraditional, ((bool)(resources.GetObject("rbtnJoinsTraditional.ShowHelp"))));
			this.rbtnJoinsTraditional.TabStop = true;
			this.rbtnJoinsTraditional.UseVisualStyleBackColor = true;
			this.rbtnJoinsTraditional.CheckedChanged += new System.EventHandler(this.rbtnJoinsTraditional_CheckedChanged);
			// 
			// chkSmallLetter
			// 
			resources.ApplyResources(this.chkSmallLetter, "chkSmallLetter");
			this.hlpProvider.SetHelpKeyword(this.chkSmallLetter, ((string)(resources.GetObject("chkSmallLetter.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkSmallLetter, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSmallLetter.HelpNavigator"))));
			this.chkSmallLetter.Name = "chkSmallLetter";
			this.hlpProvider.SetShowHelp(this.chkSmallLetter, ((bool)(resources.GetObject("chkSmallLetter.ShowHelp"))));
			this.chkSmallLetter.UseVisualStyleBackColor = true;
			this.chkSmallLetter.CheckedChanged += new System.EventHandler(this.chkSmallLetter_CheckedChanged);
			// 
			// chkAliasQuoteChar
			// 
			resources.ApplyResources(this.chkAliasQuoteChar, "chkAliasQuoteChar");
			this.chkAliasQuoteChar.Checked = true;
			this.chkAliasQuoteChar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.hlpProvider.SetHelpKeyword(this.chkAliasQuoteChar, ((string)(resources.GetObject("chkAliasQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkAliasQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkAliasQuoteChar.HelpNavigator"))));
			this.chkAliasQuoteChar.Name = "chkAliasQuoteChar";
			this.hlpProvider.SetShowHelp(this.chkAliasQuoteChar, ((bool)(resources.GetObject("chkAliasQuoteChar.ShowHelp"))));
			this.chkAliasQuoteChar.UseVisualStyleBackColor = true;
			this.chkAliasQuoteChar.CheckedChanged += new System.EventHandler(this.chkAliasQuoteChar_CheckedChanged);
			// 
			// etfAliasQuoteChar
			// 
			this.hlpProvider.SetHelpKeyword(this.etfAliasQuoteChar, ((string)(resources.GetObject("etfAliasQuoteChar.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.etfAliasQuoteChar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfAliasQuoteChar.HelpNavigator"))));
			resources.ApplyResources(this.etfAliasQuoteChar, "etfAliasQuoteChar");
			this.etfAliasQuoteChar.Name = "etfAliasQuoteChar";
			this.hlpProvider.SetShowHelp(this.etfAliasQuoteChar, ((bool)(resources.GetObject("etfAliasQuoteChar.ShowHelp"))));
			this.etfAliasQuoteChar.TextChanged += new System.EventHandler(this.etfAliasQuoteChar_TextChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.etfAliasQuoteChar);
			this.groupBox2.Controls.Add(this.chkAliasQuoteChar);
			this.groupBox2.Controls.Add(this.chkUseSourcePrefix);
			this.groupBox2.Controls.Add(this.chkSmallLetter);
			this.hlpProvider.SetHelpKeyword(this.groupBox2, ((string)(resources.GetObject("groupBox2.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.groupBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox2.HelpNavigator"))));
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.hlpProvider.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
			this.groupBox2.TabStop = false;
			// 
			// chkUseSourcePrefix
			// 
			resources.ApplyResources(this.chkUseSourcePrefix, "chkUseSourcePrefix");
			this.hlpProvider.SetHelpKeyword(this.chkUseSourcePrefix, ((string)(resources.GetObject("chkUseSourcePrefix.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this.chkUseSourcePrefix, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUseSourcePrefix.HelpNavigator"))));
			this.chkUseSourcePrefix.Name = "chkUseSourcePrefix";
			this.hlpProvider.SetShowHelp(this.chkUseSourcePrefix, ((bool)(resources.GetObject("chkUseSourcePrefix.ShowHelp"))));
			this.chkUseSourcePrefix.UseVisualStyleBackColor = true;
			this.chkUseSourcePrefix.CheckedChanged += new System.EventHandler(this.chkUseSourcePrefix_CheckedChanged);
			// 
			// wzhEnterSqlCreationProperties
			// 
			this.wzhEnterSqlCreationProperties.BackColor = System.Drawing.SystemColors.Control;
			this.wzhEnterSqlCreationProperties.CausesValidation = false;
			this.wzhEnterSqlCreationProperties.Description = "{ Geben Sie an, wie beim Datenbank-Provider die Einstellungen f\u00FCr die automat" +
    "isierte Erzeugung von SQL-Befehlen sind. }";
			this.wzhEnterSqlCreationProperties.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
			resources.ApplyResources(this.wzhEnterSqlCreationProperties, "wzhEnterSqlCreationProperties");
			this.wzhEnterSqlCreationProperties.Name = "wzhEnterSqlCreationProperties";
			this.wzhEnterSqlCreationProperties.TabStop = false;
			this.wzhEnterSqlCreationProperties.Title = "{ SQL-Optionen }";
			// 
			// EnterSqlCreationPropertiesWizardPage
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cbxSelectMaxRowsMode);
			this.Controls.Add(this.lblSelectMaxRowsMode);
			this.Controls.Add(this.etfMaxRows);
			this.Controls.Add(this.chkMaxRows);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.etfColumnEndQuoteChar);
			this.Controls.Add(this.lblColumnEndQuoteChar);
			this.Controls.Add(this.etfColumnBeginQuoteChar);
			this.Controls.Add(this.lblColumnBeginQuoteChar);
			this.Controls.Add(this.chkColumnQuoteChar);
			this.Controls.Add(this.etfTableEndQuoteChar);
			this.Controls.Add(this.lblTableEndQuoteChar);
			this.Controls.Add(this.etfTableBeginQuoteChar);
			this.Controls.Add(this.lblTableBeginQuoteChar);
			this.Controls.Add(this.chkTableQuoteChar);
			this.Controls.Add(this.grpColumnPrefix);
			this.Controls.Add(this.grpTablePrefix);
			this.Controls.Add(this.etfPreview);
			this.Controls.Add(this.wzhEnterSqlCreationProperties);
			this.hlpProvider.SetHelpKeyword(this, ((string)(resources.GetObject("$this.HelpKeyword"))));
			this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.IsFinishPage = true;
			this.Name = "EnterSqlCreationPropertiesWizardPage";
			this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.EnterSqlCreationPropertiesWizardPage_Load);
			this.grpColumnPrefix.ResumeLayout(false);
			this.grpColumnPrefix.PerformLayout();
			this.grpTablePrefix.ResumeLayout(false);
			this.grpTablePrefix.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
