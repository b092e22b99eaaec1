/*
 * Lets the user edit the filter of one data table: a single column, one condition or two joined by
 * AND or OR, each with an operator and a value. The constructor fills the combo boxes from fixed
 * arrays and from the table's filterable columns. It then either sets defaults, when the table has
 * no filter, or copies the existing DataFilterInfo into the controls. The selection handlers
 * switch between text boxes and date/time pickers and enable the value fields. btnOK_Click
 * validates the input and writes everything back into the table's DataFilterInfo, while
 * btnRemoveFilter_Click sets it to null. Operators and modes are stored by list position, so the
 * arrays and every index switch must keep the same order.
 */
using System;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
	public partial class DataFilterForm : System.Windows.Forms.Form
	{
        #region Protected members

        /// <summary>
        /// The table being edited; its DataFilterInfo is read in the constructor and replaced or
        /// updated by btnOK_Click and btnRemoveFilter_Click, mostly through the DataTableInfo
        /// property.
        /// </summary>
        private IDataTableInfo		    m_infoDataTable;
		/// <summary>
		/// Passed to PellaRaFactory.CreateDataFilterInfo when OK is pressed on a table that has no
		/// filter yet.
		/// </summary>
		private IJoinDesignerManager	m_mngr;

        #endregion


        #region Public constructor
        //-----------------------------------------------------
        public DataFilterForm(IJoinDesignerManager _mngr, IDataTableInfo _infoDataTable)
        //-----------------------------------------------------
        {
		    //
		    // Required for Windows Form Designer support
		    //
		    InitializeComponent();
            // Both fields must be assigned before the column loop below, because that loop reads
            // the table through the DataTableInfo property, which returns m_infoDataTable.
            m_mngr          = _mngr;
            m_infoDataTable = _infoDataTable;
            
            // The localized title is used as a format string, with the table's display name as its
            // argument.
            this.Text       = String.Format(IZResourceManager.GetString("Database.DataFilterFormTitle"),  _infoDataTable.DisplayName);

            cbxColumn1.Items.Clear();

            foreach (IDataColumnInfo oInfo in this.DataTableInfo.DataColumnInfoList)
            {
                // Object, byte array and composite-key columns cannot be filtered here, so they are
                // not offered.
                if (oInfo.DataType != PrinoNex.ColumnDataType.Object 
                    && oInfo.DataType != PrinoNex.ColumnDataType.ByteArray 
                    && !oInfo.IsCompositeKey)
                {
                    // The column info objects themselves are added, not their names, so
                    // SelectedItem can be cast back to IDataColumnInfo and an existing filter's
                    // ColumnFilter can be selected directly.
                    cbxColumn1.Items.Add(oInfo);
                }
            }
            // Makes the combo box show each object's ColumnName property instead of its ToString
            // result.
            cbxColumn1.DisplayMember = "ColumnName";

            // Positions matter: 0 means no second condition, 1 is And and 2 is Or, matching
            // cbxMode_SelectedIndexChanged and the FilterMode switches in the constructor and in
            // btnOK_Click.
            string[] sMode = {"< None >", "AND", "OR"};
            // Positions 0 to 5 need a value and 6 to 7 (IS NULL, IS NOT NULL) need none; every
            // "SelectedIndex < 6" test and the FilterOperation switches rely on this order.
            string[] sOp  = {"=", "<>", ">",">=","<","<=","IS NULL","IS NOT NULL"};
           
            // Quoted date literals listed for the SqlServerLike syntax mode. The chosen text is
            // saved as DateFormat and later matched back by SelectedItem, so editing these strings
            // would stop saved filters from being reselected.
            string[] sDataFormats2NoNationals = {"'MM/DD/YYYY'", "'YYYY.MM.DD'", 
							  "'DD/MM/YYYY'", "'DD.MM.YYYY'", "'DD-MM-YYYY'", 
							  "'MM-DD-YYYY'", "'YYYY/MM/DD'", "'YYYYMMDD'", 
							  "'YYYY-MM-DD'", "'YYYY-DD-MM'", "'MM.DD.YYYY'", 
							  "'YYYY/DD/MM'"
            };

            // Date literals wrapped in hash signs, listed for the MSAccessLike syntax mode.
            string[] sDataFormats3NoNationals = {"#MM/DD/YYYY#", "#YYYY.MM.DD#", 
							  "#DD/MM/YYYY#", "#DD.MM.YYYY#", "#DD-MM-YYYY#",
                              "#MM-DD-YYYY#", "#YYYY/MM/DD#", "#YYYYMMDD#",
                              "#YYYY-MM-DD#", "#YYYY-DD-MM#", "#MM.DD.YYYY#",
                              "#YYYY/DD/MM#"
            };

            // Date literals wrapped in to_date, listed for the OracleLike syntax mode.
            string[] sDataFormats4NoNationals = {"to_date('MM/DD/YYYY')", "to_date('YYYY.MM.DD')", 
													"to_date('DD/MM/YYYY')", "to_date('DD.MM.YYYY')", "to_date('DD-MM-YYYY')", 
													"to_date('MM-DD-YYYY')", "to_date('YYYY/MM/DD')", "to_date('YYYYMMDD')", 
													"to_date('YYYY-MM-DD')", "to_date('YYYY-DD-MM')", "to_date('MM.DD.YYYY')", 
													"to_date('YYYY/DD/MM')"
            };

            // Twelve time patterns, 24-hour and 12-hour forms with colon, dash or space
            // separators, with and without seconds; the chosen text is saved as TimeFormat.
            string[] sTimeFormats = {"HH:mm", "hh:mm PM", 
                                       "HH-mm", "hh-mm PM", 
                                       "HH mm", "hh mm PM",

                                       "HH:mm:ss", "hh:mm:ss PM", 
                                       "HH-mm-ss", "hh-mm-ss PM", 
                                       "HH mm ss", "hh mm ss PM" 
              
                                    };
            // Added in array order, so each list index keeps its meaning from sMode.
            foreach (string sM in sMode)     cbxMode.Items.Add(sM);
            foreach (string sO in sOp)     
            {
                // Both condition combo boxes get the same list, which lets the two FilterOperation
                // switches use the same index mapping.
                cbxOperation1.Items.Add(sO);
                cbxOperation2.Items.Add(sO);
            }
            // Index 0 is always the localized placeholder; btnOK_Click rejects a date filter while
            // it is still selected.
            cbxDateFormat1.Items.Clear();
            cbxDateFormat1.Items.Add(IZResourceManager.GetString("Database.PleaseSelect"));
            // AllOfThem lists all three groups, 36 entries after the placeholder; a mode not
            // handled here leaves only the placeholder.
            switch(_infoDataTable.DataSourceInfo.Database.DateTimeFilterSyntaxMode)
            {
                case PrinoNex.DateTimeFilterSyntaxMode.SqlServerLike:
                    foreach (string sO in sDataFormats2NoNationals)     
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    break;

                case PrinoNex.DateTimeFilterSyntaxMode.MSAccessLike:
                    foreach (string sO in sDataFormats3NoNationals)     
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    break;

                case PrinoNex.DateTimeFilterSyntaxMode.OracleLike:
                    foreach (string sO in sDataFormats4NoNationals)
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    break;

                case PrinoNex.DateTimeFilterSyntaxMode.AllOfThem:
                    foreach (string sO in sDataFormats2NoNationals)     
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    foreach (string sO in sDataFormats3NoNationals)     
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    foreach (string sO in sDataFormats4NoNationals)     
                    {
                        cbxDateFormat1.Items.Add(sO);
                    }
                    break;
            }
            // Starts on the placeholder so that a format must be chosen actively.
            cbxDateFormat1.SelectedIndex = 0;

            cbxTimeFormat.Items.Clear();
            // Same placeholder rule as the date formats, but btnOK_Click enforces it only while
            // chkUseTimeFormat is checked.
            cbxTimeFormat.Items.Add(IZResourceManager.GetString("Database.PleaseSelect"));
            foreach (string sTimeFormat in sTimeFormats)
            {
                cbxTimeFormat.Items.Add(sTimeFormat);
            }

            // The placeholder stays selected unless a saved TimeFormat is restored further below.
            cbxTimeFormat.SelectedIndex = 0;
            
            // With no saved filter the dialog starts from defaults and skips the loading code
            // below.
            if (_infoDataTable.DataFilterInfo == null)
            {
                // Needs at least one filterable column in cbxColumn1. Changing the index raises
                // cbxColumn1_SelectedIndexChanged, which already shows or hides the pickers for
                // that column.
                cbxColumn1.SelectedIndex = 0;
                cbxMode.SelectedIndex    = 0;
                cbxOperation1.SelectedIndex = 0;
                cbxOperation2.SelectedIndex = 0;
                // Date pickers start at midnight of the current day, so no time part is carried
                // over.
                this.dtpValue1.Value  = DateTime.Now.Date;
				this.dtpValue2.Value  = DateTime.Now.Date;
                this.dtpTimeValue1.Value = DateTime.Now.Date;
                this.dtpTimeValue2.Value = DateTime.Now.Date;
                // The time pickers stay off until chkUseTimeFormat is checked.
                this.dtpTimeValue1.Enabled = false;
                this.dtpTimeValue2.Enabled = false;
                // These lines hide every picker after the column handler may have shown them.
                this.dtpValue1.Visible = false;
                this.dtpValue2.Visible = false;
                this.dtpTimeValue1.Visible = false;
                this.dtpTimeValue2.Visible = false;
                // Calls the column handler again so the visibility matches the selected column's
                // type once more, undoing the blanket hiding just above.
                cbxColumn1_SelectedIndexChanged(cbxColumn1, EventArgs.Empty);
                // There is no saved filter yet, so there is nothing to remove.
                this.btnRemoveFilter.Enabled = false;

                // fill the check box for dynamic filtering
                this.cbDynamicFilter.Checked = false;

                // Skips loading an existing filter, which the code below requires.
                return;
            }

            // From here on the controls are filled from the saved filter.
            IDataFilterInfo oInfo2 =  _infoDataTable.DataFilterInfo;
            
            // check to see if the filter column is a DateTime column
            bool dateTimeCol = oInfo2.ColumnFilter.DataType == PrinoNex.ColumnDataType.DateTime || oInfo2.ColumnFilter.DataType == PrinoNex.ColumnDataType.Date || oInfo2.ColumnFilter.DataType == PrinoNex.ColumnDataType.Time;

            // Selecting the saved column raises cbxColumn1_SelectedIndexChanged, which sets up the
            // date or text controls for its type.
            cbxColumn1.SelectedItem       = oInfo2.ColumnFilter;

            // fill the check box for dynamic filtering
            this.cbDynamicFilter.Checked = oInfo2.IsDynamicFilter;

            // Turns the saved mode back into the list position used by sMode. It also sets
            // grpFilter2 directly, with the same result as cbxMode_SelectedIndexChanged.
            switch(oInfo2.FilterMode)
            {
                case FilterMode.None:
                    cbxMode.SelectedIndex = 0;
                    grpFilter2.Enabled    = false;
                    break;

                case FilterMode.And:
                    cbxMode.SelectedIndex = 1;
                    grpFilter2.Enabled    = true;
                    break;

                case FilterMode.Or:
                    cbxMode.SelectedIndex = 2; 
                    grpFilter2.Enabled    = true;
                    break;
            }
            // Reverse of the operation mapping in btnOK_Click. The null-test operators also
            // disable the value text box, because they take no value.
            switch(oInfo2.FilterOperation1)
            {
                case FilterOperation.Equal:
                    cbxOperation1.SelectedIndex = 0;
                    break;
                   
                case FilterOperation.NotEqual:
                    cbxOperation1.SelectedIndex = 1;
                    break;
                    
                case FilterOperation.Greater:
                    cbxOperation1.SelectedIndex = 2;
                    break;
                    
                    
                case FilterOperation.GreaterEqual:
                    cbxOperation1.SelectedIndex = 3;
                    break;


                case FilterOperation.Less:
                    cbxOperation1.SelectedIndex = 4;
                    break;

                case FilterOperation.LessEqual:
                    cbxOperation1.SelectedIndex = 5;
                    break;

                case FilterOperation.IsNull:
                    cbxOperation1.SelectedIndex = 6;
                    etfValue1.Enabled   = false;
                    break;

                case FilterOperation.IsNotNull:
                    cbxOperation1.SelectedIndex = 7;
                    etfValue1.Enabled   = false;
                    break;
            }
            // Same mapping for the second condition, which uses etfValue2.
            switch(oInfo2.FilterOperation2)
            {
                case FilterOperation.Equal:
                    cbxOperation2.SelectedIndex = 0;
                    break;
                   
                case FilterOperation.NotEqual:
                    cbxOperation2.SelectedIndex = 1;
                    break;
                    
                case FilterOperation.Greater:
                    cbxOperation2.SelectedIndex = 2;
                    break;
                    
                    
                case FilterOperation.GreaterEqual:
                    cbxOperation2.SelectedIndex = 3;
                    break;


                case FilterOperation.Less:
                    cbxOperation2.SelectedIndex = 4;
                    break;

                case FilterOperation.LessEqual:
                    cbxOperation2.SelectedIndex = 5;
                    break;

                case FilterOperation.IsNull:
                    cbxOperation2.SelectedIndex = 6;
                    etfValue2.Enabled   = false;
                    break;

                case FilterOperation.IsNotNull:
                    cbxOperation2.SelectedIndex = 7;
                    etfValue2.Enabled   = false;
                    break;
            }

            // Date, DateTime and Time columns use the pickers and formats; other types use the
            // text boxes.
            if (dateTimeCol)
            {
                try
                {
                    /* Fill dtpValue1 from oInfo2. */
                    this.chkUseTimeFormat.Enabled = true;
                    // Setting Checked raises chkUseTimeFormat_CheckedChanged when the state
                    // changes, which also enables the time format combo box.
                    this.chkUseTimeFormat.Checked = oInfo2.UsingTimeFormat;
                    this.dtpTimeValue1.Visible = true;
                    this.dtpTimeValue1.Enabled = oInfo2.UsingTimeFormat;
                    // Both pickers get the same stored value; the date picker uses the Short
                    // format and the time picker the Time format. A value Convert.ToDateTime
                    // cannot handle falls into the catch, which uses the current day's midnight.
                    this.dtpValue1.Value = oInfo2.FilterValue1 == null ? DateTime.Now.Date : Convert.ToDateTime(oInfo2.FilterValue1);
                    this.dtpTimeValue1.Value = oInfo2.FilterValue1 == null ? DateTime.Now.Date : Convert.ToDateTime(oInfo2.FilterValue1);
                }
                catch (Exception)
                {
                    this.dtpValue1.Value = DateTime.Now.Date;
                    this.dtpTimeValue1.Value = DateTime.Now.Date;
                }

                // A missing or empty second value leaves the second pair of pickers at the current
                // day's midnight, set in the else branch.
                if (oInfo2.FilterValue2 != null && !string.IsNullOrEmpty(oInfo2.FilterValue2.ToString()))
                {
                    try
                    {
                        this.dtpTimeValue2.Visible = true;
                        this.dtpTimeValue2.Enabled = oInfo2.UsingTimeFormat;
                        // The conversion can throw, which the catch below turns into the current
                        // day at midnight.
                        this.dtpValue2.Value = Convert.ToDateTime(oInfo2.FilterValue2);
                        this.dtpTimeValue2.Value = oInfo2.FilterValue2 == null ? DateTime.Now.Date : Convert.ToDateTime(oInfo2.FilterValue2);
                    }
                    catch (Exception)
                    {
                        this.dtpValue2.Value = DateTime.Now.Date;
                        this.dtpTimeValue2.Value = DateTime.Now.Date;
                    }
                }
                else
                {
                    // The time picker is still shown and follows UsingTimeFormat, so the second
                    // condition can be filled in later.
                    this.dtpTimeValue2.Visible = true;
                    this.dtpTimeValue2.Enabled = oInfo2.UsingTimeFormat;

                    this.dtpValue2.Value = DateTime.Now.Date;
                    this.dtpTimeValue2.Value = DateTime.Now.Date;
                }
            
                // Selects the entry whose text equals the saved format string.
                cbxDateFormat1.SelectedItem   = oInfo2.DateFormat;
                // A null TimeFormat means none was saved, so the placeholder is shown.
                if (oInfo2.TimeFormat == null)
                    cbxTimeFormat.SelectedIndex = 0;
                else
                    cbxTimeFormat.SelectedItem = oInfo2.TimeFormat;
            }
            else
            {
                /* This is not a DateTime column filter. */
                this.dtpTimeValue1.Visible = false;
                // Non-date columns never show the time pickers, and the time format check box
                // stays disabled.
                this.dtpTimeValue2.Visible = false;

                this.chkUseTimeFormat.Enabled = false;
				
                // Stored values are shown through ToString, and a null value becomes an empty box.
                etfValue1.Text       =  oInfo2.FilterValue1==null? string.Empty : oInfo2.FilterValue1.ToString();
                etfValue2.Text       =  oInfo2.FilterValue2==null? string.Empty : oInfo2.FilterValue2.ToString();
			}	
        }
        #endregion


		//---------------------------------------------------------
        private void DataFilterForm_Load(object _sender, System.EventArgs _e)
		//---------------------------------------------------------
		{
			// The help namespace is set on Load, not in the constructor.
			this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(DataFilterForm));
		}
		//-----------------------------------------------------	

		#region Public interfaces
		//-----------------------------------------------------	
		public void SetColumnInfo(IDataColumnInfo _infoDataColumn)
		//----------------------------------------------------
		{
			// Selects a column from outside; the usual selection handler then adjusts the controls
			// for its type.
			cbxColumn1.SelectedItem			= _infoDataColumn;
		}
		//-----------------------------------------------------	

        #endregion

        #region Protected event handlers
        //-----------------------------------------------------	
        private void cbxMode_SelectedIndexChanged(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
            // Position 0 is "< None >", so the second condition group is disabled whenever no
            // AND/OR mode is chosen.
            if (cbxMode.SelectedIndex == 0)     grpFilter2.Enabled = false;
            else                grpFilter2.Enabled = true;
		}

		//-----------------------------------------------------	
        private void cbxColumn1_SelectedIndexChanged(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
		      IDataColumnInfo IResSelInfo;
	
				// The cast gives null when nothing is selected, which only clears the read-only
				// column name box.
				IResSelInfo =	cbxColumn1.SelectedItem as IDataColumnInfo;
          
				if (IResSelInfo == null)
				{
				   etfColumn2.Text = string.Empty;
				}
				else
				{
				   // The second condition always uses the same column, so its read-only box just
				   // repeats the first column's name.
				   etfColumn2.Text = IResSelInfo.ColumnName;

				   // DateTime, Date and Time columns all count as date columns, the same test used
				   // in the constructor and in btnOK_Click.
				   bool dateTimeColumn = IResSelInfo.DataType == PrinoNex.ColumnDataType.DateTime || IResSelInfo.DataType == PrinoNex.ColumnDataType.Date || IResSelInfo.DataType == PrinoNex.ColumnDataType.Time;

				   dtpValue1.Visible         = dateTimeColumn;
				   dtpValue2.Visible         = dateTimeColumn;
                   dtpTimeValue1.Visible         = dateTimeColumn;
                   dtpTimeValue2.Visible         = dateTimeColumn;
                   chkUseTimeFormat.Enabled  = dateTimeColumn;
                   cbxDateFormat1.Enabled    = dateTimeColumn;
                   // The time format list needs both a date column and the check box; the other
                   // date controls depend only on the column type.
                   cbxTimeFormat.Enabled = dateTimeColumn && chkUseTimeFormat.Checked;
                   this.lblDateFormat.Enabled 
                                                 = dateTimeColumn;
                   this.lblAskAdmin.Enabled      = dateTimeColumn;
                   this.grpDateComparison.Enabled= dateTimeColumn;

                   // Text boxes and date pickers swap places, so exactly one kind of value input
                   // is visible for each condition.
                   etfValue1.Visible             = !dateTimeColumn;
				   etfValue2.Visible             = !dateTimeColumn;
				}
		}

        //-----------------------------------------------------	
        private void cbxOperation1_SelectedIndexChanged(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
            // Operators at positions 6 and 7 need no value, so all value inputs for condition 1
            // are disabled for them.
            etfValue1.Enabled = (cbxOperation1.SelectedIndex < 6);
            dtpValue1.Enabled = (cbxOperation1.SelectedIndex < 6);
            // The time picker additionally requires the time format check box.
            dtpTimeValue1.Enabled = (cbxOperation1.SelectedIndex < 6) && this.chkUseTimeFormat.Checked;
		}
        //-----------------------------------------------------	
        private void cbxOperation2_SelectedIndexChanged(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
            // Same rule for the second condition's inputs.
            etfValue2.Enabled = (cbxOperation2.SelectedIndex < 6);
            dtpValue2.Enabled = (cbxOperation2.SelectedIndex < 6);
            dtpTimeValue2.Enabled = (cbxOperation2.SelectedIndex < 6) && this.chkUseTimeFormat.Checked;
		}
        //-----------------------------------------------------	
        private void btnOK_Click(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
			// The OK button's DialogResult would close the form, so it is cleared first; every
			// validation return below keeps the dialog open, and it is set to OK only at the end.
			this.DialogResult   = DialogResult.None;
             // Assumes a column is selected; the cast and the DataType read use it directly.
             IDataColumnInfo oInfo  = (IDataColumnInfo)cbxColumn1.SelectedItem;
            bool      blDateTime  = oInfo.DataType == PrinoNex.ColumnDataType.DateTime || oInfo.DataType == PrinoNex.ColumnDataType.Date || oInfo.DataType == PrinoNex.ColumnDataType.Time;
            // The text values are only checked for non-date columns; date values come from the
            // pickers.
            string          sValue1 = etfValue1.Text;
            string sValue2 = etfValue2.Text;
            
            /*------------------------------------------------------------*/
            /*       Value precondition diagnostic                        */
            /*------------------------------------------------------------*/
            if (!blDateTime)
            {
                // Checks run in order: empty value, SqlInjectionDetector, then type compatibility.
                // The first failure shows a message with the condition number and focuses the box.
                if (cbxOperation1.SelectedIndex < 6)
                {
                    // Boolean columns may be left empty; every other type needs text.
                    if (oInfo.DataType != PrinoNex.ColumnDataType.Boolean && string.IsNullOrEmpty(sValue1))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterValueMustNotBeEmpty"), 1));
                        etfValue1.Focus();
                        return;
                    }
                    if (!SqlInjectionDetector.IsValidFilter(oInfo.DataType, sValue1))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), 1));
                        etfValue1.Focus();
                        return;
                    }
                    if (!PellaRa.DataLayer.JoinDesignerManager.CheckIfValueCompatibleToDataType(oInfo.DataType, sValue1))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterDataTypeIncompatible"), 1));
                        etfValue1.Focus();
                        return;
                    }
                }
                // The second value is checked only when a mode is chosen and its operator needs a
                // value.
                if (cbxMode.SelectedIndex != 0 && cbxOperation2.SelectedIndex < 6)
                {
                    if (oInfo.DataType != PrinoNex.ColumnDataType.Boolean && string.IsNullOrEmpty(sValue2))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterValueMustNotBeEmpty"), 2));
                        etfValue2.Focus();
                        return;
                    }
                    if (!SqlInjectionDetector.IsValidFilter(oInfo.DataType, sValue2))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), 2));
                        etfValue2.Focus();
                        return;
                    }
                    if (!PellaRa.DataLayer.JoinDesignerManager.CheckIfValueCompatibleToDataType(oInfo.DataType, sValue2))
                    {
                        IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterDataTypeIncompatible"), 2));
                        etfValue2.Focus();
                        return;
                    }
                }
            }
            else
            {
                //Check selected dateFormat
                if(cbxDateFormat1.SelectedIndex == 0)
                {
                    // Date filters cannot be saved while the date format placeholder at index 0 is
                    // selected.
                    IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterMustSelectDataFormat"), 2));
                    cbxDateFormat1.Focus();
                    return;
                }

                // A time format is required only when the time part is used.
                if(this.chkUseTimeFormat.Checked && cbxTimeFormat.SelectedIndex == 0)
                {
                    IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.FilterMustSelectTimeFormat"), 2));
                    this.cbxTimeFormat.Focus();
                    return;
                }
            }
            /*------------------------------------------------------------*/

            if (DataTableInfo.DataFilterInfo == null)
            {
                // The first save of a table creates its filter object through the factory, using
                // the manager and the table.
                DataTableInfo.DataFilterInfo    = PellaRaFactory.CreateDataFilterInfo(JoinDesignerManager, DataTableInfo);
            }
            
            //Save the Dynamic Filter check box state
            this.DataTableInfo.DataFilterInfo.IsDynamicFilter = this.cbDynamicFilter.Checked;
            // The selected column object is stored as is; the constructor later selects it again
            // by this reference.
            DataTableInfo.DataFilterInfo.ColumnFilter       = oInfo;
            // Reverse of the constructor's FilterMode switch, following the positions in sMode.
            switch (cbxMode.SelectedIndex)
            {
                case 0:
                    DataTableInfo.DataFilterInfo.FilterMode = FilterMode.None;
                    break;
                case 1:
                    DataTableInfo.DataFilterInfo.FilterMode = FilterMode.And;
                    break;
                case 2:
                    DataTableInfo.DataFilterInfo.FilterMode = FilterMode.Or;
                    break;               
            }

            // Positions follow sOp; the constructor's FilterOperation1 switch maps them back.
            switch (cbxOperation1.SelectedIndex)
            {
                case 0:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.Equal;
                    break;
                case 1:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.NotEqual;
                    break;
                case 2:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.Greater;
                    break;
                case 3:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.GreaterEqual;
                    break;
                case 4:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.Less;
                    break;
                case 5:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.LessEqual;
                    break;
                case 6:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.IsNull;
                    break;
                case 7:
                    DataTableInfo.DataFilterInfo.FilterOperation1      = FilterOperation.IsNotNull;
                    break;
            }
            // The second operation is written even when the mode is None, so a later switch to
            // AND/OR finds it filled.
            switch (cbxOperation2.SelectedIndex)
            {
                case 0:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.Equal;
                    break;
                case 1:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.NotEqual;
                    break;
                case 2:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.Greater;
                    break;
                case 3:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.GreaterEqual;
                    break;
                case 4:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.Less;
                    break;
                case 5:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.LessEqual;
                    break;
                case 6:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.IsNull;
                    break;
                case 7:
                    DataTableInfo.DataFilterInfo.FilterOperation2      = FilterOperation.IsNotNull;
                    break;
            }

            // UsingTimeFormat, DateFormat and TimeFormat are written for every date column, whatever
            // the first operation is; for other columns the previous values stay.
            if (blDateTime)
            {
                DataTableInfo.DataFilterInfo.UsingTimeFormat = this.chkUseTimeFormat.Checked;
                // Validation above ensures this is a real format string, not the placeholder.
                DataTableInfo.DataFilterInfo.DateFormat      = cbxDateFormat1.SelectedItem.ToString();
                // A null TimeFormat is what the constructor turns back into the placeholder
                // selection.
                DataTableInfo.DataFilterInfo.TimeFormat      = chkUseTimeFormat.Checked ? 
                    cbxTimeFormat.SelectedItem.ToString() : null;
            }

            // Only operators at positions 0 to 5 store a value; the null-test operators store
            // null.
            if (cbxOperation1.SelectedIndex < 6)
            {   
                if (blDateTime)
                {
                    //dtpValue1 initial values
                    DateTime dateTime1 = this.dtpValue1.Value.Date;

                    //If use Time Format is selected, then add the selected time.
                    if (this.chkUseTimeFormat.Checked)
                    {
                        // The time part is added to the date's midnight. For example, a time
                        // picker showing 14:05:30 adds 14 hours, 5 minutes and 30 seconds. The ">
                        // 0" tests only skip zero additions, and milliseconds are never copied.
                        if(this.dtpTimeValue1.Value.Hour > 0)
                            dateTime1 = dateTime1.AddHours(this.dtpTimeValue1.Value.Hour);

                        if(this.dtpTimeValue1.Value.Minute > 0)
                            dateTime1 = dateTime1.AddMinutes(this.dtpTimeValue1.Value.Minute);

                        if(this.dtpTimeValue1.Value.Second > 0)
                            dateTime1 = dateTime1.AddSeconds(this.dtpTimeValue1.Value.Second);
                    }
                    // Stored as a boxed DateTime, which the constructor converts back with
                    // Convert.ToDateTime.
                    DataTableInfo.DataFilterInfo.FilterValue1       = dateTime1;

                }
                else
                {
                    // Non-date values are stored as the raw text that passed the checks above.
                    DataTableInfo.DataFilterInfo.FilterValue1       = etfValue1.Text;
                }
            }
            else
            {
                DataTableInfo.DataFilterInfo.FilterValue1           = null;
            }
            // With no second condition, or an operator that needs no value, FilterValue2 is
            // cleared so no old value stays behind.
            if (DataTableInfo.DataFilterInfo.FilterMode == FilterMode.None || cbxOperation2.SelectedIndex >= 6)
            {
                DataTableInfo.DataFilterInfo.FilterValue2           = null;
            }
            else
            {
                if (blDateTime)
                {
                    //dtpValue2 initial values
                    DateTime dateTime1 = this.dtpValue2.Value.Date;

                    //If use Time Format is selected, then add the selected time.
                    if (this.chkUseTimeFormat.Checked)
                    {
                        // Same time composition as for condition 1, here using the second time
                        // picker.
                        if(this.dtpTimeValue2.Value.Hour > 0)
                            dateTime1 = dateTime1.AddHours(this.dtpTimeValue2.Value.Hour);
                        if(this.dtpTimeValue2.Value.Minute > 0)
                            dateTime1 = dateTime1.AddMinutes(this.dtpTimeValue2.Value.Minute);
                        if(this.dtpTimeValue2.Value.Second > 0)
                            dateTime1 = dateTime1.AddSeconds(this.dtpTimeValue2.Value.Second);
                    }
                    // Stored as a boxed DateTime, like FilterValue1.
                    DataTableInfo.DataFilterInfo.FilterValue2   = dateTime1;
                    
                }
                else
                {
                    // The text that passed the second condition's checks.
                    DataTableInfo.DataFilterInfo.FilterValue2   =  etfValue2.Text;
                }
            }
            
            // Reached only after all checks pass and all fields are written, so the form closes
            // with OK.
            this.DialogResult = DialogResult.OK;
		}

        //-----------------------------------------------------	
        private void btnCancel_Click(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{

		}

        //-----------------------------------------------------	
        private void btnRemoveFilter_Click(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{
			// be sure the user really wants to delete the filter
			DialogResult  result = IZErrorManager.ShowQuestionMessageBox(IZResourceManager.GetString("Database.AskDeleteFilter"));
            // Any answer other than Yes leaves the filter and the dialog untouched.
            if (result != DialogResult.Yes)
				return;
			
			// Removing the filter closes the dialog with OK, the same result as a save; the remove
			// button has no DialogResult of its own.
			m_infoDataTable.DataFilterInfo = null;
			this.DialogResult									= DialogResult.OK;
		}

        //-----------------------------------------------------	
        private void chkUseTimeFormat_CheckedChanged(object _sender, System.EventArgs _e)
		//----------------------------------------------------
		{   
            // Follows only the check box; the operator handlers apply the operator rule when the
            // operator changes.
            cbxTimeFormat.Enabled = this.chkUseTimeFormat.Checked;
            this.dtpTimeValue1.Enabled = this.chkUseTimeFormat.Checked;
            this.dtpTimeValue2.Enabled = this.chkUseTimeFormat.Checked;
		}

		#endregion 
        #region Public properties
        //-----------------------------------------------------
        public IDataTableInfo DataTableInfo
        //-----------------------------------------------------	
		{
			// Used by the constructor's column loop and by btnOK_Click to reach the same table as
			// m_infoDataTable.
			get {return m_infoDataTable;}
			set {m_infoDataTable = value;}
		}
        //-----------------------------------------------------
        public IJoinDesignerManager JoinDesignerManager
        //-----------------------------------------------------	
		{
			// btnOK_Click reads the manager through this property when it creates a new filter
			// object.
			get {return m_mngr;}
			set {m_mngr = value;}
		}

        /// <summary>
        /// Despite its name, this locks the column, mode, operator and format choices and the
        /// remove button as well. The value inputs, the time format check box and OK remain usable.
        /// </summary>
        public void DisableDynamicFilterCheckBox()
        {
            this.cbDynamicFilter.Enabled = false;
            this.btnRemoveFilter.Enabled = false;
            this.cbxColumn1.Enabled = false;
            this.cbxDateFormat1.Enabled = false;
            this.cbxMode.Enabled = false;
            this.cbxOperation1.Enabled = false;
            this.cbxOperation2.Enabled = false;
            this.cbxTimeFormat.Enabled = false;
        }

        #endregion


    }
}
