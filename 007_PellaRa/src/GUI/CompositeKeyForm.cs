/*
 * Shows a dialog for editing a data table's composite keys. Each key has a name and up to five
 * base columns, chosen in check box and combo box pairs. Edits are staged in Keys,
 * UniqueKeyIDsOfInsertedKeys and UniqueKeyIDsOfRemovedKeys, and they reach
 * DataTableInfo.DataColumnInfoList only in btnOK_Click. Changing the selection, adding a key or
 * pressing OK first runs CheckData on the key in the editor and then FillData to write the
 * controls back into it. The flags fDuringFillControls and fDuringTextChange stop handlers from
 * reacting to changes the code makes to the controls itself.
 */
using System;
using System.Windows.Forms;
using PellaRa.DataLayer;
using System.Collections.Generic;
using IZLocalization;

namespace PellaRa.GUI
{
    public class CompositeKeyForm : Form
    {
        /// <summary>
        /// Keys is kept index-parallel with lbxKeys.Items, because the selection and delete
        /// handlers look a key up by list box index.
        /// </summary>
        protected IList<IDataCompositeKeyColumnInfo> Keys { get; set; } // List of Keys that will be permanent after pressing OK button
        /// <summary>
        /// On OK these IDs are removed from the table only after all updates and inserts are done.
        /// </summary>
        protected IList<Guid> UniqueKeyIDsOfRemovedKeys { get; set; } // List of removed keys - store only ID's 
        /// <summary>
        /// On OK a key whose ID is here is appended to the table; any other key replaces the column
        /// with the same UniqueID.
        /// </summary>
        protected IList<Guid> UniqueKeyIDsOfInsertedKeys { get; set; } // List of inserted keys - store only ID's

        /// <summary>
        /// Set while the code itself changes lbxKeys (renaming or deleting an entry), so
        /// lbxKeys_SelectedIndexChanged returns without validating or reloading.
        /// </summary>
        private bool fDuringTextChange = false;
        /// <summary>
        /// Set while FillCompositeKeyColumnInfo or ClearCompositeKeyColumnInfo loads the editor, so
        /// etfName_TextChanged does not copy the loaded name into a list entry.
        /// </summary>
        private bool fDuringFillControls = false;
        /// <summary>
        /// Index of the key shown in the editor, or -1 when none is shown. It is updated only at
        /// the end of the selection handler, so during that handler it still points to the outgoing
        /// entry and is used to restore the selection.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Key whose values the editor shows; CheckData reads it and FillData writes into it. When
        /// it is null there is nothing to validate, and CheckData must not be called.
        /// </summary>
        private IDataCompositeKeyColumnInfo compositeKeyColumnInfoCurrent = null;
        
        private IDataTableInfo m_infoDataTable = null;
        /// <summary>
        /// Passed to the factory when a new key is created.
        /// </summary>
        private IJoinDesignerManager m_mngr = null;

        public CompositeKeyForm(IJoinDesignerManager _mngr, IDataTableInfo _infoDataTable)
        {
            InitializeComponent();

            m_mngr = _mngr;
            // Must be set before the loop below, because DataTableInfo reads this field.
            m_infoDataTable = _infoDataTable;

            Keys = new List<IDataCompositeKeyColumnInfo>();
            UniqueKeyIDsOfRemovedKeys = new List<Guid>();
            UniqueKeyIDsOfInsertedKeys = new List<Guid>();

            // Initialize Column Combo Boxes
            cbxColumn1.DisplayMember = "ColumnNameIncludingAlias";
            cbxColumn2.DisplayMember = "ColumnNameIncludingAlias";
            cbxColumn3.DisplayMember = "ColumnNameIncludingAlias";
            cbxColumn4.DisplayMember = "ColumnNameIncludingAlias";
            cbxColumn5.DisplayMember = "ColumnNameIncludingAlias";

            cbxColumn1.Items.Clear();
            cbxColumn2.Items.Clear();
            cbxColumn3.Items.Clear();
            cbxColumn4.Items.Clear();
            cbxColumn5.Items.Clear();
            
            int nCount = 0;
            // Only columns that are not composite keys and that pass ValidJalvoNixDataType can be
            // chosen, so a key cannot be built from another key.
            foreach (IDataColumnInfo dataColInfo in DataTableInfo.DataColumnInfoList)
            {
                if (!dataColInfo.IsCompositeKey && dataColInfo.ValidJalvoNixDataType)
                {
                    cbxColumn1.Items.Add(dataColInfo);
                    cbxColumn2.Items.Add(dataColInfo);
                    cbxColumn3.Items.Add(dataColInfo);
                    cbxColumn4.Items.Add(dataColInfo);
                    cbxColumn5.Items.Add(dataColInfo);

                    nCount++;
                }
            }
            // Each box starts on a different column where enough exist. With 3 eligible columns
            // the five boxes get 0, 1, 2, 2, 2. With none they all get -1, which means no
            // selection.
            cbxColumn1.SelectedIndex = Math.Min(0, nCount - 1);
            cbxColumn2.SelectedIndex = Math.Min(1, nCount - 1);
            cbxColumn3.SelectedIndex = Math.Min(2, nCount - 1);
            cbxColumn4.SelectedIndex = Math.Min(3, nCount - 1);
            cbxColumn5.SelectedIndex = Math.Min(4, nCount - 1);
            
            // Each SelectedIndex assignment above already refreshes the preview through its
            // handler; this call covers the case where no handler runs.
            ShowPreview();
        }

        private void FillKeysListBox()
        {
            // Rebuilds the list and resets all staged changes, so only the table's current
            // composite keys remain and nothing is marked inserted or removed.
            lbxKeys.Items.Clear();
            Keys.Clear();
            UniqueKeyIDsOfInsertedKeys.Clear();
            UniqueKeyIDsOfRemovedKeys.Clear();
            foreach (var currKeyID in m_infoDataTable.GetCompositeKeyColumns())
            {
                string strName = String.Format("{0}", currKeyID.ColumnName);
                lbxKeys.Items.Add(strName);
                Keys.Add(currKeyID);
            }

            if (lbxKeys.Items.Count > 0)
            {
                // This raises lbxKeys_SelectedIndexChanged, which loads the first key into the
                // editor. No validation happens there because compositeKeyColumnInfoCurrent is
                // still null.
                lbxKeys.SelectedIndex = 0;
                selectedIndex = 0;
            }
            else
            {
                // With no keys the editor stays disabled until btnNewKey_Click selects a new key.
                EnableDataControls(false);
            }
        }

        /// <summary>
        /// Shows a key in the editor: its name, and for slots 1 to 5 its base columns in list
        /// order. A key with two base columns checks slots 1 and 2 and clears slots 3 to 5. Only
        /// the first five entries of BaseColumnList are shown.
        /// </summary>
        private void FillCompositeKeyColumnInfo(IDataCompositeKeyColumnInfo _compositeKeyColumnInfo)
        {
            // Without this guard, setting etfName.Text would write the new key's name into the
            // outgoing list entry, because selectedIndex has not been updated yet.
            fDuringFillControls = true;

            etfName.Text = _compositeKeyColumnInfo.ColumnName;

            cbxColumn1.Enabled = false;
            cbxColumn2.Enabled = false;
            cbxColumn3.Enabled = false;
            cbxColumn4.Enabled = false;
            cbxColumn5.Enabled = false;

            if (_compositeKeyColumnInfo.BaseColumnList.Count >= 1)
            {
                cbxColumn1.SelectedItem =
                    DataTableInfo.FindDataColumnByUniqueID(_compositeKeyColumnInfo.BaseColumnList[0]);
                cbxColumn1.Enabled = true;
                // Setting Checked raises chkColumn1_CheckedChanged, which sets the combo box's
                // Enabled to match and refreshes the preview.
                chkColumn1.Checked = true;
            }
            else
            {
                cbxColumn1.Enabled = false;
                chkColumn1.Checked = false;
            }

            if (_compositeKeyColumnInfo.BaseColumnList.Count >= 2)
            {
                cbxColumn2.SelectedItem =
                    DataTableInfo.FindDataColumnByUniqueID(_compositeKeyColumnInfo.BaseColumnList[1]);
                chkColumn2.Checked = true;
                cbxColumn2.Enabled = true;
            }
            else
            {
                cbxColumn2.Enabled = false;
                chkColumn2.Checked = false;
            }

            if (_compositeKeyColumnInfo.BaseColumnList.Count >= 3)
            {
                cbxColumn3.SelectedItem =
                    DataTableInfo.FindDataColumnByUniqueID(_compositeKeyColumnInfo.BaseColumnList[2]);
                chkColumn3.Checked = true;
                cbxColumn3.Enabled = true;
            }
            else
            {
                cbxColumn3.Enabled = false;
                chkColumn3.Checked = false;
            }

            if (_compositeKeyColumnInfo.BaseColumnList.Count >= 4)
            {
                cbxColumn4.SelectedItem =
                    DataTableInfo.FindDataColumnByUniqueID(_compositeKeyColumnInfo.BaseColumnList[3]);
                chkColumn4.Checked = true;
                cbxColumn4.Enabled = true;
            }
            else
            {
                cbxColumn4.Enabled = false;
                chkColumn4.Checked = false;
            }

            if (_compositeKeyColumnInfo.BaseColumnList.Count >= 5)
            {
                cbxColumn5.SelectedItem =
                    DataTableInfo.FindDataColumnByUniqueID(_compositeKeyColumnInfo.BaseColumnList[4]);
                chkColumn5.Checked = true;
                cbxColumn5.Enabled = true;
            }
            else
            {
                cbxColumn5.Enabled = false;
                chkColumn5.Checked = false;
            }


            fDuringFillControls = false;
        }

        /// <summary>
        /// Blanks and disables the whole editor. It is used after a delete, when no key is
        /// selected.
        /// </summary>
        private void ClearCompositeKeyColumnInfo()
        {
            fDuringFillControls = true;

            etfName.Text = String.Empty;
            etfName.Enabled = false;

            cbxColumn1.Enabled = false;
            cbxColumn2.Enabled = false;
            cbxColumn3.Enabled = false;
            cbxColumn4.Enabled = false;
            cbxColumn5.Enabled = false;

            chkColumn1.Enabled = false;
            chkColumn1.Checked = false;
            chkColumn2.Enabled = false;
            chkColumn2.Checked = false;
            chkColumn3.Enabled = false;
            chkColumn3.Checked = false;
            chkColumn4.Enabled = false;
            chkColumn4.Checked = false;
            chkColumn5.Enabled = false;
            chkColumn5.Checked = false;

            fDuringFillControls = false;
        }

        #region Form Events

        void CompositeKeyForm_Load(object _sender, EventArgs _e)
        {
            // FillKeysListBox runs on Load, not in the constructor, so the key list is read from
            // the table when the form is first shown.
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(CompositeKeyForm));

            FillKeysListBox();
        }

        private void chkColumn1_CheckedChanged(object _sender, EventArgs _e)
        {
            // The combo box follows its check box. An unchecked slot is skipped by FillData and
            // ShowPreview.
            cbxColumn1.Enabled = chkColumn1.Checked;
            ShowPreview();
        }

        private void chkColumn2_CheckedChanged(object _sender, EventArgs _e)
        {
            cbxColumn2.Enabled = chkColumn2.Checked;
            ShowPreview();
        }

        private void chkColumn3_CheckedChanged(object _sender, EventArgs _e)
        {
            cbxColumn3.Enabled = chkColumn3.Checked;
            ShowPreview();
        }

        private void chkColumn4_CheckedChanged(object _sender, EventArgs _e)
        {
            cbxColumn4.Enabled = chkColumn4.Checked;
            ShowPreview();
        }

        private void chkColumn5_CheckedChanged(object _sender, EventArgs _e)
        {
            cbxColumn5.Enabled = chkColumn5.Checked;
            ShowPreview();
        }

        private void cbxColumn1_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            ShowPreview();
        }

        private void cbxColumn2_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            ShowPreview();
        }

        private void cbxColumn3_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            ShowPreview();
        }

        private void cbxColumn4_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            ShowPreview();
        }

        private void cbxColumn5_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            ShowPreview();
        }

        /// <summary>
        /// Renames the selected list entry as the user types. The key object itself gets the name
        /// only when FillData runs.
        /// </summary>
        private void etfName_TextChanged(object sender, EventArgs e)
        {
            if (!fDuringFillControls)
            {
                if (selectedIndex != -1)
                {
                    // Guards against any SelectedIndexChanged raised by replacing the item, which
                    // would otherwise validate and reload the editor in the middle of typing.
                    fDuringTextChange = true;

                    lbxKeys.Items[selectedIndex] = etfName.Text;

                    fDuringTextChange = false;
                }
            }
        }

        /// <summary>
        /// Enables every combo box, whatever its check box shows. In lbxKeys_SelectedIndexChanged,
        /// FillCompositeKeyColumnInfo runs afterwards and sets each combo box back to its check box
        /// state.
        /// </summary>
        private void EnableDataControls(bool fEnable)
        {
            etfName.Enabled = fEnable;
            chkColumn1.Enabled = fEnable;
            chkColumn2.Enabled = fEnable;
            chkColumn3.Enabled = fEnable;
            chkColumn4.Enabled = fEnable;
            chkColumn5.Enabled = fEnable;
            cbxColumn1.Enabled = fEnable;
            cbxColumn2.Enabled = fEnable;
            cbxColumn3.Enabled = fEnable;
            cbxColumn4.Enabled = fEnable;
            cbxColumn5.Enabled = fEnable;
        }

        /// <summary>
        /// Checks the editor in three steps, stopping at the first failure: the name must not be
        /// empty; it must not match, ignoring case, any other column in the table's column list
        /// (the current key is skipped by UniqueID); and at least one slot must be checked. On
        /// failure it shows a message, focuses the name box and returns false.
        /// </summary>
        private bool CheckData()
        {
            // Check Name
            if (String.IsNullOrEmpty(etfName.Text))
            {
                IZErrorManager.ShowErrorMessageBox(String.Format(IZResourceManager.GetString("Database.CompositeKeyNameMustNotBeEmpty")));
                etfName.Focus();
                return false;
            }
            // Duplicate names are looked up only in DataTableInfo.DataColumnInfoList, so keys
            // staged in Keys but not yet added to the table are not compared here.
            foreach (IDataColumnInfo colInfo in DataTableInfo.DataColumnInfoList)
            {
                if (colInfo.UniqueID != compositeKeyColumnInfoCurrent.UniqueID)
                {
                    if (etfName.Text.ToLower() == colInfo.ColumnName.ToLower())
                    {
                        IZErrorManager.ShowErrorMessageBox(String.Format(IZResourceManager.GetString("Database.CompositeKeyNameAlreadyExists")));
                        etfName.Focus();
                        return false;
                    }
                }
            }

            if (!(chkColumn1.Checked || chkColumn2.Checked || chkColumn3.Checked || chkColumn4.Checked || chkColumn5.Checked))
            {
                IZErrorManager.ShowErrorMessageBox(String.Format(IZResourceManager.GetString("Database.AtLeastOneColumnMustBeSelected")));
                etfName.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the current key from the editor. BaseColumnList and BaseColumnNameList are
        /// cleared and refilled together, so they stay parallel. Checked slots are appended in slot
        /// order, so gaps collapse: if slots 1 and 3 are checked, the key gets two base columns,
        /// and when it is reloaded they appear in slots 1 and 2.
        /// </summary>
        private void FillData()
        {
            if (compositeKeyColumnInfoCurrent == null)
                return;

            compositeKeyColumnInfoCurrent.ColumnName = etfName.Text;
            compositeKeyColumnInfoCurrent.BaseColumnList.Clear();
            compositeKeyColumnInfoCurrent.BaseColumnNameList.Clear();

            if (chkColumn1.Checked)
            {
                var colInfo = cbxColumn1.SelectedItem as IDataColumnInfo;
                compositeKeyColumnInfoCurrent.BaseColumnList.Add(colInfo.UniqueID);
                compositeKeyColumnInfoCurrent.BaseColumnNameList.Add(colInfo.ColumnName);
            }

            if (chkColumn2.Checked)
            {
                var colInfo = cbxColumn2.SelectedItem as IDataColumnInfo;
                compositeKeyColumnInfoCurrent.BaseColumnList.Add(colInfo.UniqueID);
                compositeKeyColumnInfoCurrent.BaseColumnNameList.Add(colInfo.ColumnName);
            }

            if (chkColumn3.Checked)
            {
                var colInfo = cbxColumn3.SelectedItem as IDataColumnInfo;
                compositeKeyColumnInfoCurrent.BaseColumnList.Add(colInfo.UniqueID);
                compositeKeyColumnInfoCurrent.BaseColumnNameList.Add(colInfo.ColumnName);
            }

            if (chkColumn4.Checked)
            {
                var colInfo = cbxColumn4.SelectedItem as IDataColumnInfo;
                compositeKeyColumnInfoCurrent.BaseColumnList.Add(colInfo.UniqueID);
                compositeKeyColumnInfoCurrent.BaseColumnNameList.Add(colInfo.ColumnName);
            }

            if (chkColumn5.Checked)
            {
                var colInfo = cbxColumn5.SelectedItem as IDataColumnInfo;
                compositeKeyColumnInfoCurrent.BaseColumnList.Add(colInfo.UniqueID);
                compositeKeyColumnInfoCurrent.BaseColumnNameList.Add(colInfo.ColumnName);
            }
        }

        /// <summary>
        /// btnOK has DialogResult.OK, so the dialog closes after this handler unless DialogResult
        /// is reset to None.
        /// </summary>
        private void btnOK_Click(object _sender, EventArgs _e) // OK Button
        {
            // Check data
            if (compositeKeyColumnInfoCurrent != null)
            {
                if (!CheckData())
                {
                    // Keeps the dialog open so the user can correct the key shown in the message.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Saves the editor into the current key before the commit below, so the last edits
                // are included.
                FillData();
            }

            // Go thru Keys and add or update keys in DataTableInfo list
            foreach (IDataCompositeKeyColumnInfo colKeyInfo in Keys)
            {
                if (UniqueKeyIDsOfInsertedKeys.Contains(colKeyInfo.UniqueID))
                {
                    // The ID is also added to the order list only when that list exists.
                    DataTableInfo.DataColumnInfoList.Add(colKeyInfo);
                    if (DataTableInfo.DataSourceInfo.DataColumnInfoOrderList != null)
                    {
                        DataTableInfo.DataSourceInfo.DataColumnInfoOrderList.Add(colKeyInfo.UniqueID);
                    }
                }
                else
                {
                    int nIndex = -1;
                    for (int i = 0; i < DataTableInfo.DataColumnInfoList.Count; i++)
                    {
                        if (DataTableInfo.DataColumnInfoList[i].UniqueID == colKeyInfo.UniqueID)
                        {
                            nIndex = i;
                            break;
                        }
                    }
                    // A staged key that was not inserted and is no longer in the table's list is
                    // ignored.
                    if (nIndex >= 0)
                    {
                        DataTableInfo.DataColumnInfoList[nIndex] = colKeyInfo;
                    }
                }
            }

            // Go thru removed keys and remove them from DataTableInfo list
            foreach (Guid uniqueKeyIdOfRemoveKey in UniqueKeyIDsOfRemovedKeys)
            {
                // A key inserted and then deleted in this session was already dropped from Keys,
                // and so was never appended. The lookup finds nothing and the loop skips it.
                IDataColumnInfo colInfoToRemove = DataTableInfo.DataColumnInfoList.FindElementByUniqueID(uniqueKeyIdOfRemoveKey);

                if (colInfoToRemove != null)
                {
                    if (DataTableInfo.DataSourceInfo != null && DataTableInfo.DataSourceInfo.DataColumnInfoOrderList != null)
                    {
                        DataTableInfo.DataSourceInfo.DataColumnInfoOrderList.Remove(colInfoToRemove.UniqueID);
                    }
                    DataTableInfo.DataColumnInfoList.Remove(colInfoToRemove);
                }
            }
        }

        /// <summary>
        /// Closing is done by the button's DialogResult.Cancel. The commit into DataColumnInfoList
        /// in btnOK_Click does not run.
        /// </summary>
        private void btnCancel_Click(object _sender, EventArgs _e) // Cancel Button
        {
        }
        
        private void btnNewKey_Click(object sender, EventArgs e)
        {
            // Check data
            if (compositeKeyColumnInfoCurrent != null)
            {
                // The key being left must be valid before a new one is added. On failure the list
                // keeps its current selection.
                if (!CheckData())
                {
                    lbxKeys.SelectedIndex = selectedIndex;
                    return;
                }

                FillData();
            }

            IDataCompositeKeyColumnInfo compositeKeyColumnInfo =
                PellaRaFactory.CreateDataCompositeKeyColumnInfo(JoinDesignerManager, DataTableInfo);

            // The default name is chosen before the new key is added to Keys, so it is compared
            // only with existing names.
            compositeKeyColumnInfo.ColumnName = GetNewCompositeKeyName();

            Keys.Add(compositeKeyColumnInfo);
            UniqueKeyIDsOfInsertedKeys.Add(compositeKeyColumnInfo.UniqueID);

            // Adding to lbxKeys right after Keys keeps the two index-parallel.
            lbxKeys.Items.Add(compositeKeyColumnInfo.ColumnName);
            // Set before the selection changes. The handler raised by the next line validates the
            // outgoing key again and then loads the new key into the editor.
            selectedIndex = lbxKeys.Items.Count - 1;

            lbxKeys.SelectedIndex = selectedIndex;
            etfName.Focus();
        }

        /// <summary>
        /// Returns the resource name if it is free; otherwise the first free name with a number
        /// appended, starting at 2. If the base name and "base 2" are both taken, the loop stops at
        /// "base 3".
        /// </summary>
        private String GetNewCompositeKeyName()
        {
            String strNameCompositeKey = IZResourceManager.GetString("Database.CompositeKeyName");
            if (CheckIfColumnNameExists(strNameCompositeKey))
            {
                int nOrder = 2;
                strNameCompositeKey = String.Format("{0} {1}", IZResourceManager.GetString("Database.CompositeKeyName"), nOrder);

                while (CheckIfColumnNameExists(strNameCompositeKey))
                {
                    nOrder++;
                    strNameCompositeKey = String.Format("{0} {1}", IZResourceManager.GetString("Database.CompositeKeyName"), nOrder);
                }
            }
            return strNameCompositeKey;
        }

        /// <summary>
        /// Compares names case-insensitively against every column of the table and every key in Keys.
        /// </summary>
        private bool CheckIfColumnNameExists(String strColumnName)
        {
            foreach (IDataColumnInfo colInfo in DataTableInfo.DataColumnInfoList)
            {
                if (String.Compare(strColumnName, colInfo.ColumnName, true) == 0)
                {
                    // Column name already exists in DataTableInfo
                    return true;
                }
            }
            // Keys holds staged keys that are not yet in the table, so two new keys never get the
            // same default name. A removed key is gone from Keys but stays in the table's list
            // until OK, so its name still counts as taken.
            foreach (IDataCompositeKeyColumnInfo keyInfo in Keys)
            {
                if (String.Compare(strColumnName, keyInfo.ColumnName, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void lbxKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made by the code itself (renaming or deleting) must not validate
            // or reload the editor.
            if (fDuringTextChange)
            {
                return;
            }

            // Check data
            if (compositeKeyColumnInfoCurrent != null)
            {
                if (!CheckData())
                {
                    // Restoring the previous index keeps the invalid key in the editor so it can
                    // be corrected.
                    lbxKeys.SelectedIndex = selectedIndex;
                    return;
                }

                FillData();
            }

            // This relies on Keys and lbxKeys.Items being index-parallel. The delete path, which
            // sets the index to -1, returns early above.
            var compositeKeyColumnInfo = Keys[lbxKeys.SelectedIndex];

            btnDeleteKey.Enabled = (compositeKeyColumnInfo != null);
            if (compositeKeyColumnInfo != null)
            {
                compositeKeyColumnInfoCurrent = compositeKeyColumnInfo;

                // Enables the editor before filling it, so FillCompositeKeyColumnInfo can then
                // disable combo boxes whose slots are unchecked.
                EnableDataControls(true);
                FillCompositeKeyColumnInfo(compositeKeyColumnInfo);
            }
            else
            {
                EnableDataControls(false);
            }

            // Updated last, so that during this handler selectedIndex still names the entry being
            // left.
            selectedIndex = lbxKeys.SelectedIndex;
        }

        private void btnDeleteKey_Click(object _sender, EventArgs _e)
        {
            if (lbxKeys.SelectedIndex == -1)
            {
                return;
            }

            IDataCompositeKeyColumnInfo compositeKeyColumnInfo = Keys[lbxKeys.SelectedIndex];
            if (compositeKeyColumnInfo != null)
            {
                // Suppresses the selection handler, which would otherwise validate the deleted key
                // and index Keys with -1 after the selection is cleared below.
                fDuringTextChange = true;
                Keys.Remove(compositeKeyColumnInfo);
                UniqueKeyIDsOfRemovedKeys.Add(compositeKeyColumnInfo.UniqueID);
                // A key inserted in this session must also leave the inserted list, so OK does not
                // append it. Its ID stays in the removed list, where the lookup on OK finds
                // nothing.
                if (UniqueKeyIDsOfInsertedKeys.Contains(compositeKeyColumnInfo.UniqueID))
                {
                    UniqueKeyIDsOfInsertedKeys.Remove(compositeKeyColumnInfo.UniqueID);
                }

                // Removes the same index from lbxKeys that the key had in Keys, so the two stay
                // parallel.
                lbxKeys.Items.RemoveAt(lbxKeys.SelectedIndex);
                compositeKeyColumnInfo = null;

                // Cleared without calling FillData, so unsaved edits to the deleted key are
                // dropped and nothing is left to validate.
                compositeKeyColumnInfoCurrent = null;
                selectedIndex = -1;

                lbxKeys.SelectedIndex = selectedIndex;
                
                ClearCompositeKeyColumnInfo();
                
                btnDeleteKey.Enabled = false;

                fDuringTextChange = false;
            }
        }
        #endregion

        /// <summary>
        /// Builds the read-only preview from the checked slots in slot order, putting each column
        /// name in square brackets and joining them with " + ". If slots 1 and 3 are checked with
        /// columns A and B, the text is "[A] + [B]". It runs from every check box and combo box
        /// handler.
        /// </summary>
        private void ShowPreview()
        {
            String strPreview = String.Empty;

            bool fFirst = true;

            if (chkColumn1.Checked)
            {
                var colInfo = cbxColumn1.SelectedItem as IDataColumnInfo;
                strPreview += "[";
                strPreview += colInfo.ColumnNameIncludingAlias;
                strPreview += "]";

                fFirst = false;
            }
            if (chkColumn2.Checked)
            {
                if (!fFirst)
                {
                    strPreview += " + ";
                }

                var colInfo = cbxColumn2.SelectedItem as IDataColumnInfo;
                strPreview += "[";
                strPreview += colInfo.ColumnNameIncludingAlias;
                strPreview += "]";

                fFirst = false;
            }
            if (chkColumn3.Checked)
            {
                if (!fFirst)
                {
                    strPreview += " + ";
                }

                var colInfo = cbxColumn3.SelectedItem as IDataColumnInfo;
                strPreview += "[";
                strPreview += colInfo.ColumnNameIncludingAlias;
                strPreview += "]";

                fFirst = false;
            }
            if (chkColumn4.Checked)
            {
                if (!fFirst)
                {
                    strPreview += " + ";
                }

                var colInfo = cbxColumn4.SelectedItem as IDataColumnInfo;
                strPreview += "[";
                strPreview += colInfo.ColumnNameIncludingAlias;
                strPreview += "]";

                fFirst = false;
            }
            if (chkColumn5.Checked)
            {
                if (!fFirst)
                {
                    strPreview += " + ";
                }

                var colInfo = cbxColumn5.SelectedItem as IDataColumnInfo;
                strPreview += "[";
                strPreview += colInfo.ColumnNameIncludingAlias;
                strPreview += "]";

                fFirst = false;
            }

            etfCompositeKey.Text = strPreview;
        }
        
        #region Properties

        /// <summary>
        /// The combo box contents are filled only in the constructor, so assigning a different
        /// table afterwards does not change the columns offered.
        /// </summary>
        public IDataTableInfo DataTableInfo
        {
            get { return m_infoDataTable; }
            set { m_infoDataTable = value; }
        }

        /// <summary>
        /// Passed to the factory in btnNewKey_Click.
        /// </summary>
        public IJoinDesignerManager JoinDesignerManager
        {
            get { return m_mngr; }
            set { m_mngr = value; }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CompositeKeyForm));
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.etfCompositeKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxColumn4 = new System.Windows.Forms.ComboBox();
            this.chkColumn4 = new System.Windows.Forms.CheckBox();
            this.cbxColumn5 = new System.Windows.Forms.ComboBox();
            this.chkColumn5 = new System.Windows.Forms.CheckBox();
            this.cbxColumn3 = new System.Windows.Forms.ComboBox();
            this.chkColumn3 = new System.Windows.Forms.CheckBox();
            this.cbxColumn2 = new System.Windows.Forms.ComboBox();
            this.chkColumn2 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnDeleteKey = new System.Windows.Forms.Button();
            this.chkColumn1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbxKeys = new System.Windows.Forms.ListBox();
            this.btnNewKey = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.etfName = new System.Windows.Forms.TextBox();
            this.cbxColumn1 = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // etfCompositeKey
            // 
            resources.ApplyResources(this.etfCompositeKey, "etfCompositeKey");
            this.etfCompositeKey.Name = "etfCompositeKey";
            this.etfCompositeKey.ReadOnly = true;
            this.hlpProvider.SetShowHelp(this.etfCompositeKey, ((bool)(resources.GetObject("etfCompositeKey.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.hlpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // cbxColumn4
            // 
            this.cbxColumn4.DropDownHeight = 200;
            this.cbxColumn4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxColumn4, "cbxColumn4");
            this.cbxColumn4.FormattingEnabled = true;
            this.cbxColumn4.Name = "cbxColumn4";
            this.hlpProvider.SetShowHelp(this.cbxColumn4, ((bool)(resources.GetObject("cbxColumn4.ShowHelp"))));
            this.cbxColumn4.SelectedIndexChanged += new System.EventHandler(this.cbxColumn4_SelectedIndexChanged);
            // 
            // chkColumn4
            // 
            resources.ApplyResources(this.chkColumn4, "chkColumn4");
            this.hlpProvider.SetHelpKeyword(this.chkColumn4, resources.GetString("chkColumn4.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkColumn4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumn4.HelpNavigator"))));
            this.chkColumn4.Name = "chkColumn4";
            this.hlpProvider.SetShowHelp(this.chkColumn4, ((bool)(resources.GetObject("chkColumn4.ShowHelp"))));
            this.chkColumn4.UseVisualStyleBackColor = true;
            this.chkColumn4.CheckedChanged += new System.EventHandler(this.chkColumn4_CheckedChanged);
            // 
            // cbxColumn5
            // 
            this.cbxColumn5.DropDownHeight = 200;
            this.cbxColumn5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxColumn5, "cbxColumn5");
            this.cbxColumn5.FormattingEnabled = true;
            this.cbxColumn5.Name = "cbxColumn5";
            this.hlpProvider.SetShowHelp(this.cbxColumn5, ((bool)(resources.GetObject("cbxColumn5.ShowHelp"))));
            this.cbxColumn5.SelectedIndexChanged += new System.EventHandler(this.cbxColumn5_SelectedIndexChanged);
            // 
            // chkColumn5
            // 
            resources.ApplyResources(this.chkColumn5, "chkColumn5");
            this.hlpProvider.SetHelpKeyword(this.chkColumn5, resources.GetString("chkColumn5.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkColumn5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumn5.HelpNavigator"))));
            this.chkColumn5.Name = "chkColumn5";
            this.hlpProvider.SetShowHelp(this.chkColumn5, ((bool)(resources.GetObject("chkColumn5.ShowHelp"))));
            this.chkColumn5.UseVisualStyleBackColor = true;
            this.chkColumn5.CheckedChanged += new System.EventHandler(this.chkColumn5_CheckedChanged);
            // 
            // cbxColumn3
            // 
            this.cbxColumn3.DropDownHeight = 200;
            this.cbxColumn3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxColumn3, "cbxColumn3");
            this.cbxColumn3.FormattingEnabled = true;
            this.cbxColumn3.Name = "cbxColumn3";
            this.hlpProvider.SetShowHelp(this.cbxColumn3, ((bool)(resources.GetObject("cbxColumn3.ShowHelp"))));
            this.cbxColumn3.SelectedIndexChanged += new System.EventHandler(this.cbxColumn3_SelectedIndexChanged);
            // 
            // chkColumn3
            // 
            resources.ApplyResources(this.chkColumn3, "chkColumn3");
            this.hlpProvider.SetHelpKeyword(this.chkColumn3, resources.GetString("chkColumn3.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkColumn3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumn3.HelpNavigator"))));
            this.chkColumn3.Name = "chkColumn3";
            this.hlpProvider.SetShowHelp(this.chkColumn3, ((bool)(resources.GetObject("chkColumn3.ShowHelp"))));
            this.chkColumn3.UseVisualStyleBackColor = true;
            this.chkColumn3.CheckedChanged += new System.EventHandler(this.chkColumn3_CheckedChanged);
            // 
            // cbxColumn2
            // 
            this.cbxColumn2.DropDownHeight = 200;
            this.cbxColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxColumn2, "cbxColumn2");
            this.cbxColumn2.FormattingEnabled = true;
            this.cbxColumn2.Name = "cbxColumn2";
            this.hlpProvider.SetShowHelp(this.cbxColumn2, ((bool)(resources.GetObject("cbxColumn2.ShowHelp"))));
            this.cbxColumn2.SelectedIndexChanged += new System.EventHandler(this.cbxColumn2_SelectedIndexChanged);
            // 
            // chkColumn2
            // 
            resources.ApplyResources(this.chkColumn2, "chkColumn2");
            this.hlpProvider.SetHelpKeyword(this.chkColumn2, resources.GetString("chkColumn2.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkColumn2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumn2.HelpNavigator"))));
            this.chkColumn2.Name = "chkColumn2";
            this.hlpProvider.SetShowHelp(this.chkColumn2, ((bool)(resources.GetObject("chkColumn2.ShowHelp"))));
            this.chkColumn2.UseVisualStyleBackColor = true;
            this.chkColumn2.CheckedChanged += new System.EventHandler(this.chkColumn2_CheckedChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.hlpProvider.SetShowHelp(this.groupBox3, ((bool)(resources.GetObject("groupBox3.ShowHelp"))));
            this.groupBox3.TabStop = false;
            // 
            // btnDeleteKey
            // 
            resources.ApplyResources(this.btnDeleteKey, "btnDeleteKey");
            this.btnDeleteKey.Name = "btnDeleteKey";
            this.hlpProvider.SetShowHelp(this.btnDeleteKey, ((bool)(resources.GetObject("btnDeleteKey.ShowHelp"))));
            this.btnDeleteKey.UseVisualStyleBackColor = true;
            this.btnDeleteKey.Click += new System.EventHandler(this.btnDeleteKey_Click);
            // 
            // chkColumn1
            // 
            resources.ApplyResources(this.chkColumn1, "chkColumn1");
            this.hlpProvider.SetHelpKeyword(this.chkColumn1, resources.GetString("chkColumn1.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkColumn1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkColumn1.HelpNavigator"))));
            this.chkColumn1.Name = "chkColumn1";
            this.hlpProvider.SetShowHelp(this.chkColumn1, ((bool)(resources.GetObject("chkColumn1.ShowHelp"))));
            this.chkColumn1.UseVisualStyleBackColor = true;
            this.chkColumn1.CheckedChanged += new System.EventHandler(this.chkColumn1_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.hlpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // lbxKeys
            // 
            this.lbxKeys.FormattingEnabled = true;
            resources.ApplyResources(this.lbxKeys, "lbxKeys");
            this.lbxKeys.Name = "lbxKeys";
            this.hlpProvider.SetShowHelp(this.lbxKeys, ((bool)(resources.GetObject("lbxKeys.ShowHelp"))));
            this.lbxKeys.SelectedIndexChanged += new System.EventHandler(this.lbxKeys_SelectedIndexChanged);
            // 
            // btnNewKey
            // 
            resources.ApplyResources(this.btnNewKey, "btnNewKey");
            this.btnNewKey.Name = "btnNewKey";
            this.hlpProvider.SetShowHelp(this.btnNewKey, ((bool)(resources.GetObject("btnNewKey.ShowHelp"))));
            this.btnNewKey.UseVisualStyleBackColor = true;
            this.btnNewKey.Click += new System.EventHandler(this.btnNewKey_Click);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.hlpProvider.SetShowHelp(this.groupBox4, ((bool)(resources.GetObject("groupBox4.ShowHelp"))));
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // etfName
            // 
            resources.ApplyResources(this.etfName, "etfName");
            this.etfName.Name = "etfName";
            this.etfName.TextChanged += new System.EventHandler(this.etfName_TextChanged);
            // 
            // cbxColumn1
            // 
            this.cbxColumn1.DropDownHeight = 200;
            this.cbxColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxColumn1, "cbxColumn1");
            this.cbxColumn1.FormattingEnabled = true;
            this.cbxColumn1.Name = "cbxColumn1";
            this.cbxColumn1.SelectedIndexChanged += new System.EventHandler(this.cbxColumn1_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.hlpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.hlpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.hlpProvider.SetHelpKeyword(this.btnOK, resources.GetString("btnOK.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOK.HelpNavigator"))));
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.hlpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CompositeKeyForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbxKeys);
            this.Controls.Add(this.btnNewKey);
            this.Controls.Add(this.btnDeleteKey);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cbxColumn2);
            this.Controls.Add(this.chkColumn2);
            this.Controls.Add(this.cbxColumn3);
            this.Controls.Add(this.chkColumn3);
            this.Controls.Add(this.cbxColumn5);
            this.Controls.Add(this.chkColumn5);
            this.Controls.Add(this.cbxColumn4);
            this.Controls.Add(this.chkColumn4);
            this.Controls.Add(this.cbxColumn1);
            this.Controls.Add(this.chkColumn1);
            this.Controls.Add(this.etfCompositeKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.etfName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompositeKeyForm";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CompositeKeyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its TextChanged handler renames the selected list entry while the user types.
        /// </summary>
        private System.Windows.Forms.TextBox etfName;
        /// <summary>
        /// Read-only; its text is set only by ShowPreview.
        /// </summary>
        private System.Windows.Forms.TextBox etfCompositeKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkColumn1;
        private System.Windows.Forms.ComboBox cbxColumn1;
        private System.Windows.Forms.ComboBox cbxColumn4;
        private System.Windows.Forms.CheckBox chkColumn4;
        private System.Windows.Forms.ComboBox cbxColumn5;
        private System.Windows.Forms.CheckBox chkColumn5;
        private System.Windows.Forms.ComboBox cbxColumn3;
        private System.Windows.Forms.CheckBox chkColumn3;
        private System.Windows.Forms.ComboBox cbxColumn2;
        private System.Windows.Forms.CheckBox chkColumn2;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Enabled when a key is selected and disabled again after a delete.
        /// </summary>
        private System.Windows.Forms.Button btnDeleteKey;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds name strings only; the key objects are the entries at the same index in Keys.
        /// </summary>
        private System.Windows.Forms.ListBox lbxKeys;
        private System.Windows.Forms.Button btnNewKey;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Also set as the form's CancelButton, so Esc closes the dialog with DialogResult.Cancel.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Also set as the form's AcceptButton, so Enter runs the same validation and commit as a
        /// click.
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components;
    }
}
