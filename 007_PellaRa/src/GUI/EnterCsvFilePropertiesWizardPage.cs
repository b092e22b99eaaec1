/*
 * Lets the user set how a delimited or fixed-width text file is read, and shows a live preview of
 * the parsed rows. DataToPresentation creates the CsvParser for the active data source's file,
 * guesses the row delimiter, column delimiter and encoding where none are stored, and fills the
 * controls while m_fDuringInitialization suppresses reparsing. After that, most control events
 * call ReadFile, which copies the control state into the shared parser, fills the preview's
 * DataTable and enables or disables the Next button. PresentationToData writes the same control
 * state back to the IZCsvFileDatabase and clears cached column information of the selected tables.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using PrinoNex;
using IZLocalization;
using IZWinForms;
using PellaRa.DataLayer;
using System.ComponentModel;

namespace PellaRa.GUI
{
	/// <summary>
	/// Zusammenfassung für EnterCsvFilePropertiesWizardPage.
	/// </summary>
	public partial class EnterCsvFilePropertiesWizardPage : IZWizardPage
	{
		/// <summary>
		/// Set through InitData or the ConnectManager property; PresentationToData reads
		/// SelectedDataTables from it.
		/// </summary>
		private IConnectManager m_mngrConnect;
		/// <summary>
		/// Shared with ctrlPreview and created in DataToPresentation, so ReadFile and the
		/// GuessColumns calls expect that method to have run first.
		/// </summary>
		private CsvParser m_parser;
		/// <summary>
		/// True while DataToPresentation sets control values, so the change events it fires do not
		/// reparse the file; ReadFile and etfMaxRows_Validating check it.
		/// </summary>
		private bool m_fDuringInitialization;

		public EnterCsvFilePropertiesWizardPage()
		{
			InitializeComponent();
			// When the user changes fixed column widths in the preview, the file is reparsed with
			// the new widths.
			ctrlPreview.ColumnWidthListChanged += new CsvPreviewControl.IZColumnWidthListChangedEventHandler(ctrlPreview_ColumnWidthListChanged);
		}

		#region Form Member
		/// <summary>
		/// The index order of the items added here is a contract: GetSelectedDelimiterChar,
		/// SetParserTextIdentifier, ReadFile, DataToPresentation and PresentationToData map
		/// positions to delimiters, quote characters, encodings and code pages, so adding or
		/// reordering items needs the same change in each of them.
		/// </summary>
		private void EnterCsvFilePropertiesWizardPage_Load(object sender, System.EventArgs e)
		{
			this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(EnterCsvFilePropertiesWizardPage));
			cbxDelimiter.Items.Clear();
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterComma"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterSemicolon"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterTabulator"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterSpace"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterColon"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterDot"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterPipe"));
			cbxDelimiter.Items.Add(IZResourceManager.GetString("Database.CsvDelimiterHash"));

			cbxTextIdentifier.Items.Clear();
			cbxTextIdentifier.Items.Add(IZResourceManager.GetString("Database.CsvQuoteDouble"));
			cbxTextIdentifier.Items.Add(IZResourceManager.GetString("Database.CsvQuoteSingle"));
			cbxTextIdentifier.Items.Add(IZResourceManager.GetString("Database.CsvQuoteNone"));

			// Index 0 means automatic detection, 1 enables cbxCharSet for a code page, and 2 to 4
			// select fixed Unicode encodings.
			cbxCode.Items.Clear();
			cbxCode.Items.Add(IZResourceManager.GetString("Database.EncodingAutomatic"));
			cbxCode.Items.Add(IZResourceManager.GetString("Database.EncodingANSI"));
			cbxCode.Items.Add(IZResourceManager.GetString("Database.EncodingUTF8"));
			cbxCode.Items.Add(IZResourceManager.GetString("Database.Encoding16BigEndian"));
			cbxCode.Items.Add(IZResourceManager.GetString("Database.Encoding16LittleEndian"));

			cbxCharSet.Items.Clear();
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetWestern"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetMidEurope"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetGreek"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetCyrillic"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetBaltic"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetTurkish"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetHebrew"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetArabic"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetVietnam"));
			cbxCharSet.Items.Add(IZResourceManager.GetString("Database.CharSetThai"));

			cbxDataAlignment.Items.Clear();
			cbxDataAlignment.Items.Add(IZResourceManager.GetString("Database.LeftAligned"));
			cbxDataAlignment.Items.Add(IZResourceManager.GetString("Database.RightAligned"));

			ToolTip tp = new ToolTip();
			tp.SetToolTip(btnFindColumns, IZResourceManager.GetString("Database.FindColumns"));

			this.wzhEnterCsvFileProperties.Title = IZResourceManager.GetString("Database.WzpEnterCsvFilePropertiesTitle");
			this.wzhEnterCsvFileProperties.Description = IZResourceManager.GetString("Database.WzpEnterCsvFilePropertiesDescription");
		}

		private void ctrlPreview_ColumnWidthListChanged(System.Object sender, System.EventArgs e)
		{
			ReadFile();
		}

		/// <summary>
		/// The delimiter box is editable, so this fires on each typed character as well as on list
		/// selection, and a custom delimiter is read from its Text.
		/// </summary>
		private void cbxDelimiter_TextChanged(object sender, System.EventArgs e)
		{
			ReadFile();
		}

		private void cbxDelimiter_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}

		private void cbxTextIdentifier_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ReadFile();
		}

		/// <summary>
		/// Enables the header row field only when a header row is used, and seeds it with 1 so the
		/// later parse of etfRowHeader.Text gets a number.
		/// </summary>
		private void chkFieldNames_CheckedChanged(object sender, System.EventArgs e)
		{
			this.etfRowHeader.Enabled = this.chkFieldNames.Checked;
			if (this.etfRowHeader.Text == string.Empty)
			{
				this.etfRowHeader.Text = "1";
			}

			ReadFile();
			ReadFile();
		}

		private void cbxCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only index 1 uses a code page, so for any other encoding the char set box is
			// disabled but keeps its index.
			this.cbxCharSet.Enabled = (this.cbxCode.SelectedIndex == 1);
			ReadFile();
		}

		private void cbxCharSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ReadFile();
		}

		private void etfRowData_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// The first data row must be a positive integer and, when a header row is set, greater
		/// than it: header 1 with data 1 fails, while data 2 passes and reparses. Any failure,
		/// including non-numeric text, shows the error and returns focus to the field.
		/// </summary>
		private void etfRowData_Leave(object sender, System.EventArgs e)
		{
			try
			{
				int iRowData = Convert.ToInt32(etfRowData.Text);
				if (iRowData <= 0)
				{
					throw new System.InvalidOperationException();
				}
				int? iRowHeader = null;
				// An unparsable header number is ignored here, leaving iRowHeader null so only the
				// positivity check applies; etfRowHeader_Leave reports that case itself.
				try
				{
					if (this.chkFieldNames.Checked)
					{
						iRowHeader = Convert.ToInt32(etfRowHeader.Text);
					}
				}
				catch (Exception)
				{
				}
				if (iRowHeader != null && iRowData <= iRowHeader)
				{
					throw new System.InvalidOperationException();
				}
				ReadFile();
			}
			catch (Exception)
			{
				IZErrorManager.ShowErrorMessageBox(this.Parent, IZResourceManager.GetString("Database.InvalidRowData"));
				etfRowData.Focus();
			}
		}

		/// <summary>
		/// Instead of rejecting a clash, pushes the data row below the header: header 3 with data 2
		/// sets data to 4. An unparsable data row is left for etfRowData_Leave to report.
		/// </summary>
		private void etfRowHeader_Leave(object sender, System.EventArgs e)
		{
			try
			{
				int iRowHeader = Convert.ToInt32(etfRowHeader.Text);
				if (iRowHeader <= 0)
				{
					throw new System.InvalidOperationException();
				}
				try
				{
					int iRowData = Convert.ToInt32(etfRowData.Text);
					if (iRowData <= iRowHeader)
					{
						etfRowData.Text = (iRowHeader + 1).ToString();
					}
				}
				catch (Exception)
				{
				}
				ReadFile();
			}
			catch (Exception)
			{
				IZErrorManager.ShowErrorMessageBox(this.Parent, IZResourceManager.GetString("Database.InvalidHeaderData"));
				etfRowHeader.Focus();
			}
		}

		/// <summary>
		/// Both radio handlers fire when the selection switches, but only the newly checked one
		/// acts, so ReadFile runs once per switch.
		/// </summary>
		private void rbtnByDelimiter_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbtnByDelimiter.Checked)
			{
				this.cbxDelimiter.Enabled = true;
				this.lblDelimiter.Enabled = true;
				this.cbxTextIdentifier.Enabled = true;
				this.lblTextIdentifier.Enabled = true;
				this.cbxDataAlignment.Enabled = false;
				this.lblDataAlignment.Enabled = false;
				this.btnFindColumns.Enabled = false;

				ReadFile();
			}
		}

		private void rbtnFixedWidth_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbtnFixedWidth.Checked)
			{
				this.cbxDelimiter.Enabled = false;
				this.lblDelimiter.Enabled = false;
				this.cbxTextIdentifier.Enabled = false;
				this.lblTextIdentifier.Enabled = false;
				this.cbxDataAlignment.Enabled = true;
				this.lblDataAlignment.Enabled = true;
				this.btnFindColumns.Enabled = true;

				// Column widths are guessed on entering fixed-width mode; cbxDataAlignment index 1
				// asks for a right-aligned guess.
				ctrlPreview.FixedColumnWidths = m_parser.GuessColumns(cbxDataAlignment.SelectedIndex == 1);

				ReadFile();
			}
		}

		private void btnFindColumns_Click(object sender, System.EventArgs e)
		{
			ctrlPreview.FixedColumnWidths = m_parser.GuessColumns(cbxDataAlignment.SelectedIndex == 1);

			ReadFile();
		}

		/// <summary>
		/// Gives the row limit a default of 1000 when empty, so the Convert.ToInt32 in ReadFile has
		/// a number.
		/// </summary>
		private void chkMaxRows_CheckedChanged(object sender, EventArgs e)
		{
			this.etfMaxRows.Enabled = this.chkMaxRows.Checked;
			if (this.etfMaxRows.Text == string.Empty)
			{
				this.etfMaxRows.Text = "1000";
			}
			ReadFile();
		}

		private void etfMaxRows_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Invalid text shows the error and returns focus but does not set e.Cancel; the reparse is
		/// skipped then and during initialization.
		/// </summary>
		private void etfMaxRows_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bValid = IsMaxRowsValidNumber();
			if (!bValid)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.MaxCsvRowsInvalid"));
				etfMaxRows.Focus();
			}
			if (!m_fDuringInitialization && bValid)
			{
				ReadFile();
			}
		}

		/// <summary>
		/// True only for an integer greater than zero; empty, non-numeric or overflowing text gives
		/// false.
		/// </summary>
		private bool IsMaxRowsValidNumber()
		{
			bool bRet = false;
			try
			{
				bRet = (Convert.ToInt32(etfMaxRows.Text) > 0);
			}
			catch (Exception)
			{
				bRet = false;
			}

			return bRet;
		}
		#endregion

		#region Member
		/// <summary>
		/// Maps the box text back to a character by comparing it with the localized item names;
		/// typed text and any item not compared here reach the last line.
		/// </summary>
		private char GetSelectedDelimiterChar()
		{
			string szDelimiter = cbxDelimiter.Text;
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterSemicolon")) return ';';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterTabulator")) return '\t';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterSpace")) return ' ';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterColon")) return ':';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterDot")) return '.';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterPipe")) return '|';
			if (szDelimiter == IZResourceManager.GetString("Database.CsvDelimiterHash")) return '#';
			// The appended space keeps index 0 valid on empty text: "" gives ' ', "x;" gives 'x'.
			return (cbxDelimiter.Text + " ")[0];
		}

		private void SetParserDelimiter()
		{
			m_parser.ColumnDelimiter = new char[] { GetSelectedDelimiterChar() };
		}

		/// <summary>
		/// Index 0 selects double quotes and 1 single quotes; anything else, including -1 for no
		/// selection, turns quoting off.
		/// </summary>
		private void SetParserTextIdentifier()
		{
			switch (cbxTextIdentifier.SelectedIndex)
			{
				case 0:
					m_parser.UseTextQualifier = true;
					m_parser.TextQualifier = '\"';
					break;
				case 1:
					m_parser.UseTextQualifier = true;
					m_parser.TextQualifier = '\'';
					break;
				default:
					m_parser.UseTextQualifier = false;
					m_parser.TextQualifier = ' ';
					break;
			}
		}

		/// <summary>
		/// Copies mode, delimiter, quoting, row offsets and encoding from the controls into
		/// m_parser, resets it, reads the rows into the preview and enables Next on success. Any
		/// exception clears the preview, dumps the exception and disables Next, so a bad setting
		/// blocks the wizard instead of escaping the handler.
		/// </summary>
		private void ReadFile()
		{
			if (!this.m_fDuringInitialization)
			{
				try
				{
					if (this.rbtnFixedWidth.Checked)
					{
						// Fixed widths come from the preview control, which holds both
						// GuessColumns results and the user's edits.
						m_parser.ColumnWidths = ctrlPreview.FixedColumnWidths.ToArray();
						m_parser.FixedWidth = true;
					}
					else
					{
						m_parser.FixedWidth = false;
						m_parser.ExpectedColumnCount = 0;
						SetParserDelimiter();
						SetParserTextIdentifier();
					}

					ctrlPreview.SpecificRowHasHeader = this.chkFieldNames.Checked;
					int iRowData = 0;
					// Empty or unparsable row fields count as 0 instead of aborting the preview.
					try { iRowData = (this.etfRowData.Text == string.Empty) ? 0 : Convert.ToInt32(etfRowData.Text); } catch { iRowData = 0; }
					ctrlPreview.SkipDataRows = iRowData;
					int iRowHeader = 0;
					try { iRowHeader = (this.etfRowHeader.Text == string.Empty) ? 0 : Convert.ToInt32(etfRowHeader.Text); } catch { iRowHeader = 0; }
					ctrlPreview.SkipHeaderRows = iRowHeader;

					// An index outside 0 to 4 leaves the parser's previous encoding settings as
					// they were; in case 1 the same holds for a char set index outside 0 to 9.
					switch (this.cbxCode.SelectedIndex)
					{
						case 0:
							m_parser.DetectEncodingFromByteOrderMarks = true;
							break;
						case 1:
							m_parser.DetectEncodingFromByteOrderMarks = false;
							switch (this.cbxCharSet.SelectedIndex)
							{
								case 0:
									m_parser.Encoding = Encoding.GetEncoding(1252);
									break;
								case 1:
									m_parser.Encoding = Encoding.GetEncoding(1250);
									break;
								case 2:
									m_parser.Encoding = Encoding.GetEncoding(1253);
									break;
								case 3:
									m_parser.Encoding = Encoding.GetEncoding(1251);
									break;
								case 4:
									m_parser.Encoding = Encoding.GetEncoding(1257);
									break;
								case 5:
									m_parser.Encoding = Encoding.GetEncoding(1254);
									break;
								case 6:
									m_parser.Encoding = Encoding.GetEncoding(1255);
									break;
								case 7:
									m_parser.Encoding = Encoding.GetEncoding(1256);
									break;
								case 8:
									m_parser.Encoding = Encoding.GetEncoding(1258);
									break;
								case 9:
									m_parser.Encoding = Encoding.GetEncoding(874);
									break;
							}
							break;
						case 2:
							m_parser.DetectEncodingFromByteOrderMarks = false;
							m_parser.Encoding = Encoding.UTF8;
							break;
						case 3:
							m_parser.DetectEncodingFromByteOrderMarks = false;
							m_parser.Encoding = Encoding.BigEndianUnicode;
							break;
						case 4:
							m_parser.DetectEncodingFromByteOrderMarks = false;
							m_parser.Encoding = Encoding.Unicode;
							break;
					}

					// Called after all settings are applied and before GetDataTable reads the
					// file.
					m_parser.Reset();

					// The preview reads at most 100 rows. With a limit, the data start row is
					// added so the limit counts rows after the skipped ones, then capped: limit 20
					// with data row 2 gives 22, limit 1000 gives 100.
					int iMaxRows = 100;
					if (this.chkMaxRows.Checked)
					{
						// Non-numeric limit text throws here and ends in the catch below, which
						// disables Next.
						iMaxRows = Math.Min(100, Convert.ToInt32(this.etfMaxRows.Text) + iRowData);
					}
					m_parser.MaxRows = iMaxRows;
					ctrlPreview.DataTable = m_parser.GetDataTable();
					ctrlPreview.Repaint();
					EnableNextButton(true);
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message);
					IZDumpManager.DumpException(ex);
					this.ctrlPreview.DataTable = null;
					this.ctrlPreview.Repaint();
					EnableNextButton(false);
				}
			}
		}

		/// <summary>
		/// Sets the keyword on the page and its direct children only; controls inside the group
		/// boxes keep the keywords from resources.
		/// </summary>
		public void SetHelpKeyword(string _strHelpKeyword)
		{
			this.hlpProvider.SetHelpKeyword(this, _strHelpKeyword);
			foreach (Control control in this.Controls)
			{
				this.hlpProvider.SetHelpKeyword(control, _strHelpKeyword);
			}
		}

		/// <summary>
		/// An object that is not an IConnectManager gives null.
		/// </summary>
		public override void InitData(object _objBusiness)
		{
			this.m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// The limit is checked only when enabled, and the data row only when the limit passes; an
		/// empty or any integer data row is accepted here, with range checks left to
		/// etfRowData_Leave.
		/// </summary>
		public override bool IsDataValid()
		{
			bool bRet = true;
			if (this.chkMaxRows.Checked && !IsMaxRowsValidNumber())
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.MaxCsvRowsInvalid"));
				etfMaxRows.Focus();
				bRet = false;
			}
			else
			{
				try
				{
					if (etfRowData.Text != string.Empty) { Convert.ToInt32(etfRowData.Text); }
				}
				catch
				{
					IZErrorManager.ShowErrorMessageBox(this.Parent, IZResourceManager.GetString("Database.InvalidRowData"));
					etfRowData.Focus();
					bRet = false;
				}
			}
			return bRet;
		}


		/// <summary>
		/// The flag is set before the parser is created and cleared at the end, so the handlers
		/// fired while filling controls do not reparse; ReadFile then runs once with the complete
		/// state. If the active database is not a CSV file database, only ReadFile runs, with
		/// m_parser unchanged.
		/// </summary>
		public override bool DataToPresentation()
		{
			IZCsvFileDatabase db = ConnectManager.ActiveDataSource.Database as IZCsvFileDatabase;
			if (db != null)
			{
				this.m_fDuringInitialization = true;
				this.m_parser = new CsvParser(db.Filename);
				this.ctrlPreview.Parser = this.m_parser;
				this.ctrlPreview.Init();

				// Guessed on each load and set only on the parser, not stored in db.
				this.m_parser.RowDelimiter = this.m_parser.GuessRowDelimiter();

				// set fixed or delimited configuration
				this.rbtnFixedWidth.Checked = db.FixedWidthColumns;
				this.rbtnByDelimiter.Checked = !db.FixedWidthColumns;

				// set delimiter string or guess delimiter char
				if (db.CsvDelimiterChar == 'x')
				{
					// The guess is written back into db, so later loads use it instead of guessing
					// again.
					db.CsvDelimiterChar = this.m_parser.GuessDelimiter();
				}

				switch (db.CsvDelimiterChar)
				{
					case ',': this.cbxDelimiter.SelectedIndex = 0; break;
					case ';': this.cbxDelimiter.SelectedIndex = 1; break;
					case '\t': this.cbxDelimiter.SelectedIndex = 2; break;
					case ' ': this.cbxDelimiter.SelectedIndex = 3; break;
					case ':': this.cbxDelimiter.SelectedIndex = 4; break;
					case '.': this.cbxDelimiter.SelectedIndex = 5; break;
					case '|': this.cbxDelimiter.SelectedIndex = 6; break;
					case '#': this.cbxDelimiter.SelectedIndex = 7; break;
					// Any other character goes into the editable text, where
					// GetSelectedDelimiterChar reads it back.
					default: this.cbxDelimiter.Text = db.CsvDelimiterChar.ToString(); break;
				}

				switch (db.CsvQuoteChar)
				{
					case '\"': this.cbxTextIdentifier.SelectedIndex = 0; break;
					case '\'': this.cbxTextIdentifier.SelectedIndex = 1; break;
					default: this.cbxTextIdentifier.SelectedIndex = 2; break;
				}

				// guess encoding if not defined
				Encoding encoding = db.Encoding;
				if (encoding == null)
				{
					encoding = this.m_parser.GuessEncoding();
				}

				// set encoding
				if (encoding == Encoding.Default)
				{
					db.DetectEncodingFromByteOrderMarks = true;
				}
				else
				{
					db.DetectEncodingFromByteOrderMarks = false;
					db.Encoding = encoding;
				}

				// Evaluated before cbxCode is set below; cbxCode_SelectedIndexChanged recomputes
				// it when that selection changes.
				this.cbxCharSet.Enabled = (this.cbxCode.SelectedIndex == 1);
				this.cbxCharSet.SelectedIndex = 0;
				if (db.DetectEncodingFromByteOrderMarks)
				{ // nutze automeismus
					this.cbxCode.SelectedIndex = 0;
				}
				else if (db.Encoding == Encoding.UTF8)
				{
					this.cbxCode.SelectedIndex = 2;
				}
				else if (db.Encoding == Encoding.BigEndianUnicode)
				{
					this.cbxCode.SelectedIndex = 3;
				}
				else if (db.Encoding == Encoding.Unicode)
				{
					this.cbxCode.SelectedIndex = 4;
				}
				else
				{
					// An encoding matching none of the code pages keeps char set index 0.
					this.cbxCode.SelectedIndex = 1;
					if (db.Encoding == Encoding.GetEncoding(1252)) { this.cbxCharSet.SelectedIndex = 0; }
					if (db.Encoding == Encoding.GetEncoding(1250)) { this.cbxCharSet.SelectedIndex = 1; }
					if (db.Encoding == Encoding.GetEncoding(1253)) { this.cbxCharSet.SelectedIndex = 2; }
					if (db.Encoding == Encoding.GetEncoding(1251)) { this.cbxCharSet.SelectedIndex = 3; }
					if (db.Encoding == Encoding.GetEncoding(1257)) { this.cbxCharSet.SelectedIndex = 4; }
					if (db.Encoding == Encoding.GetEncoding(1254)) { this.cbxCharSet.SelectedIndex = 5; }
					if (db.Encoding == Encoding.GetEncoding(1255)) { this.cbxCharSet.SelectedIndex = 6; }
					if (db.Encoding == Encoding.GetEncoding(1256)) { this.cbxCharSet.SelectedIndex = 7; }
					if (db.Encoding == Encoding.GetEncoding(1258)) { this.cbxCharSet.SelectedIndex = 8; }
					if (db.Encoding == Encoding.GetEncoding(874)) { this.cbxCharSet.SelectedIndex = 9; }
				}

				// left or right aligned for fixed width
				this.cbxDataAlignment.SelectedIndex = 0;

				this.chkFieldNames.Checked = db.SpecificRowHasHeader;
				this.etfRowHeader.Enabled = db.SpecificRowHasHeader;
				// Without a stored header row, row 1 is the default; with one, 1 is still used
				// when headers are off or the stored value is 0.
				if (!db.UseSpecificSkipHeaderRows)
				{
					this.etfRowHeader.Text = "1";
				}
				else
				{
					this.etfRowHeader.Text = (db.SpecificRowHasHeader && db.SkipHeaderRows != 0) ? db.SkipHeaderRows.ToString() : "1";
				}

				// With no stored data row, it follows the header: header "1" gives data "2", a
				// stored header row 4 gives 5.
				if (db.SkipDataRows != 0)
				{
					this.etfRowData.Text = db.SkipDataRows.ToString();
				}
				else if (this.etfRowHeader.Text == string.Empty)
				{
					this.etfRowData.Text = "1";
				}
				else if (this.etfRowHeader.Text == "1")
				{
					this.etfRowData.Text = "2";
				}
				else
				{
					this.etfRowData.Text = (db.SkipHeaderRows + 1).ToString();
				}

				// -1 means no limit; PresentationToData writes -1 back when the box is unchecked.
				if (db.MaxRows == -1)
				{
					this.chkMaxRows.Checked = false;
					this.etfMaxRows.Enabled = false;
					this.etfMaxRows.Text = string.Empty;
				}
				else
				{
					this.chkMaxRows.Checked = true;
					this.etfMaxRows.Enabled = true;
					this.etfMaxRows.Text = db.MaxRows.ToString();
				}

				this.m_fDuringInitialization = false;
			}

			ReadFile();

			return true;
		}

		/// <summary>
		/// UseSpecificSkipHeaderRows is set true on each save, so the next DataToPresentation takes
		/// the header row from SkipHeaderRows; the row limit is mirrored on the active data source.
		/// </summary>
		public override bool PresentationToData()
		{
			IZCsvFileDatabase db = this.ConnectManager.ActiveDataSource.Database as IZCsvFileDatabase;
			if (db != null)
			{
				db.FixedWidthColumns = this.rbtnFixedWidth.Checked;
				if (db.FixedWidthColumns)
				{
					// Widths are stored only in fixed-width mode; delimited mode leaves the
					// earlier list in db.
					db.FixedColumnWidths = ctrlPreview.FixedColumnWidths;
				}

				// Stored in both modes.
				db.CsvDelimiterChar = GetSelectedDelimiterChar();

				switch (this.cbxTextIdentifier.SelectedIndex)
				{
					case 0:
						db.CsvQuoteChar = '\"';
						break;
					case 1:
						db.CsvQuoteChar = '\'';
						break;
					default:
						db.CsvQuoteChar = ' ';
						break;
				}

				switch (this.cbxCode.SelectedIndex)
				{
					case 0:
						db.DetectEncodingFromByteOrderMarks = true;
						break;
					case 1:
						db.DetectEncodingFromByteOrderMarks = false;
						switch (this.cbxCharSet.SelectedIndex)
						{
							case 0:
								db.Encoding = Encoding.GetEncoding(1252);
								break;
							case 1:
								db.Encoding = Encoding.GetEncoding(1250);
								break;
							case 2:
								db.Encoding = Encoding.GetEncoding(1253);
								break;
							case 3:
								db.Encoding = Encoding.GetEncoding(1251);
								break;
							case 4:
								db.Encoding = Encoding.GetEncoding(1257);
								break;
							case 5:
								db.Encoding = Encoding.GetEncoding(1254);
								break;
							case 6:
								db.Encoding = Encoding.GetEncoding(1255);
								break;
							case 7:
								db.Encoding = Encoding.GetEncoding(1256);
								break;
							case 8:
								db.Encoding = Encoding.GetEncoding(1258);
								break;
							case 9:
								db.Encoding = Encoding.GetEncoding(874);
								break;
						}
						break;
					case 2:
						db.DetectEncodingFromByteOrderMarks = false;
						db.Encoding = Encoding.UTF8;
						break;
					case 3:
						db.DetectEncodingFromByteOrderMarks = false;
						db.Encoding = Encoding.BigEndianUnicode;
						break;
					case 4:
						db.DetectEncodingFromByteOrderMarks = false;
						db.Encoding = Encoding.Unicode;
						break;
				}

				db.SpecificRowHasHeader = this.chkFieldNames.Checked;
				db.UseSpecificSkipHeaderRows = true;
				if (db.SpecificRowHasHeader)
				{
					try
					{
						// A non-numeric header row leaves the previous SkipHeaderRows in db.
						db.SkipHeaderRows = (this.etfRowHeader.Text == string.Empty) ? 0 : Convert.ToInt32(etfRowHeader.Text);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					db.SkipHeaderRows = 0;
				}

				// Convert.ToInt32 throws on non-numeric text; IsDataValid is where such text is
				// rejected beforehand.
				db.SkipDataRows = (this.etfRowData.Text == string.Empty) ? 0 : Convert.ToInt32(etfRowData.Text);

				if (this.chkMaxRows.Checked)
				{
					db.MaxRows = Convert.ToInt32(this.etfMaxRows.Text);
					this.ConnectManager.ActiveDataSource.MaxRows = db.MaxRows;
				}
				else
				{
					db.MaxRows = -1;
					this.ConnectManager.ActiveDataSource.MaxRows = -1;
				}
			}

			// Runs whether or not the active database is a CSV file database.
			if (m_mngrConnect.SelectedDataTables != null)
			{
				// drop cached column information since the connection settings may have changed
				foreach (IDataTableInfo table in m_mngrConnect.SelectedDataTables)
				{
					table.DataColumnInfoList = null;
				}
			}

			return true;
		}
		#endregion

		#region Properties
		public IConnectManager ConnectManager
		{
			get
			{
				return m_mngrConnect;
			}
			set
			{
				m_mngrConnect = value;
			}
		}

		public CsvParser Parser
		{
			get
			{
				return this.m_parser;
			}

			set
			{
				this.m_parser = value;
			}
		}
		#endregion
	}
}
