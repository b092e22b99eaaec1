/*
 * Shows one data table of a join designer as a borderless child window on its parent panel, with
 * the table's columns listed in an owner-drawn drag-and-drop list box. InitData, SortData,
 * DoCompositeKeyCommand and RefreshSchema fill that list from DataTableInfo. The user's edits are
 * written back into DataTableInfo or its column infos and then reported to JoinDesignerManager.
 * The manager's JoinChanged event calls InitData to rebuild the list, and the filter text box with
 * the filterActiv flag narrows it by column name. Moving or resizing the window stores the new
 * bounds in DataTableInfo and repaints the parent, and GetJoinAnchorPoint gives the
 * parent-relative point of a column's row.
 */
using PrinoNex;
using PrinoNex.Implementation.Xml;
using PellaRa.Logic;
using PellaRa.DataLayer;
using PellaRa.Properties;
using IZLocalization;
using IZWinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;


namespace PellaRa.GUI
{
   /// <summary>
   /// A child tool window for one table: it is never top level, it is placed inside a
   /// JoinDesignerPanel, and closing it removes the table from that panel.
   /// </summary>
   public class DataTableViewPanelForm : System.Windows.Forms.Form
   {
      /// <summary>
      /// X offset in pixels where the column name starts in each row; a left click at a smaller x
      /// hits the visibility check area instead of starting a drag.
      /// </summary>
      private const int c_xColumnNameLeft = 16;
      /// <summary>
      /// Left offset of the drawn check rectangle inside a row.
      /// </summary>
      private const int c_xCheckLeft = 1;
      /// <summary>
      /// Width of the check rectangle, also the x limit up to which MouseMove shows the check
      /// cursor.
      /// </summary>
      private const int c_cxCheck = 14;
      public IDataTableInfo DataTableInfo { get; set; }
      public IJoinDesignerManager JoinDesignerManager { get; set; }
      /// <summary>
      /// TopIndex seen at the last DrawItem; a difference means the list scrolled, so the parent is
      /// repainted.
      /// </summary>
      private int m_iItemTop;
      private JoinDesignerPanel m_pnlParent;
      /// <summary>
      /// Pixel width of the data type column at the right edge of each row; the 30 is replaced in
      /// Load by a measured width.
      /// </summary>
      private int m_cxDataType = 30;

      private System.ComponentModel.IContainer components;
      private DragDropListBox lbxDataColumn;
      private ContextMenuStrip mnsContext;
      private ToolStripMenuItem mniToggleVisible;
      private ToolStripSeparator toolStripSeparator1;
      private ImageList imlButton;
      private MenuStrip stripMenuBar;
      private MenuStrip filterBar;
      private ToolStripMenuItem mniFilter2;
      private ToolStripMenuItem mniChangeDataType;
      private ToolStripMenuItem mniDataSource2;
      private ToolStripMenuItem mniSqlOptions2;
      private ToolStripMenuItem mniCsvOptions2;
      private ToolStripMenuItem mniNewJoin;
      private ToolStripMenuItem mniFilterButton;
      private ToolStripMenuItem mniCompositeKeyButton;
      private ToolStripMenuItem mniDataColumns2;
      private ToolStripMenuItem mniRefreshSchemaButton;
      private ToolTip toolTip;
      private HelpProvider hlpProvider;
      private ToolStripMenuItem mniAlphabeticalOrderButton;
      private ToolStripMenuItem exchangeButton;
      private ToolStripTextBox filterTextBox;
      private ToolStripMenuItem filterBoxButton;
      private ContextMenuStrip filterContextMenu;
      private ToolStripMenuItem filterMenuItem1Undo;
      private ToolStripSeparator filterMenuSeparator1;
      private ToolStripMenuItem filterMenuItem2Cut;
      private ToolStripMenuItem filterMenuItem3Copy;
      private ToolStripMenuItem filterMenuItem4Paste;
      private ToolStripMenuItem filterMenuItem5Delete;
      private ToolStripSeparator filterMenuSeparator2;
      private ToolStripMenuItem filterMenuItem6SelectAll;
      private ToolStripSeparator filterMenuSeparator3;
      private ToolStripMenuItem filterMenuItem7RightLeft;
      

      /// <summary>
      /// The order of steps matters: controls exist only after InitializeComponent, and TopLevel
      /// must be false before Parent is set because WinForms refuses to add a top-level form as a
      /// child control. DataTableInfo must be assigned before InitFilterButton, which reads its
      /// filter and data source.
      /// </summary>
      public DataTableViewPanelForm(JoinDesignerPanel _pnlParent,
                                    IJoinDesignerManager _mngr,
                                    IDataTableInfo _infoDataTable)
      {
         InitializeComponent();
         // Mono lays a tool strip text box out at the width of its text, so the search box keeps
         // the width of its resources through the minimum width of its text box.
         filterTextBox.TextBox.MinimumSize = new Size(filterTextBox.Width, 0);
         // Points the F1 help of this form at the help location returned for this type.
         hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(DataTableViewPanelForm));
         TopLevel = false;
         m_pnlParent = _pnlParent;
         Parent = _pnlParent;
         JoinDesignerManager = _mngr;
         DataTableInfo = _infoDataTable;
         // Every JoinChanged from the manager, including those raised after this form's own edits,
         // rebuilds the column list through the handler below.
         JoinDesignerManager.JoinChanged += JoinDesignmanager_JoinChanged;
         // Sets the filter button's image, tooltip and enabled state from whether the table
         // already has a filter.
         InitFilterButton();
      }

      /// <summary>
      /// Runs once the window handle exists, so the list box can create a Graphics object to
      /// measure text.
      /// </summary>
      private void DataTableViewPanelForm_Load(object _sender, EventArgs _e)
      {
         stripMenuBar.Cursor = Cursors.Default;
         // The type column width is the measured width of the text "Guid" in the list box font
         // plus one pixel; for example 28.6 pixels rounds to 29 and becomes 30.
         Graphics dataTypeGraphics = lbxDataColumn.CreateGraphics();
         SizeF dataTypeTextSize = dataTypeGraphics.MeasureString("Guid", lbxDataColumn.Font);
         // Graphics from CreateGraphics must be disposed by the caller.
         dataTypeGraphics.Dispose();
         m_cxDataType = Convert.ToInt32(dataTypeTextSize.Width) + 1;
         // First fill of the list, with the filter text and flag as they are at load time.
         InitData(filterTextBox.Text, filterActiv);
         
      }

      /// <summary>
      /// Rebuilds the list after any join change so visibility, type and schema edits made
      /// elsewhere show here.
      /// </summary>
      private void JoinDesignmanager_JoinChanged(object? _sender, EventArgs _e)
      {
         // Without an AccessibleName on the text box the list is rebuilt with an empty pattern;
         // with filterActiv false no pattern is applied either way.
         if (filterTextBox.AccessibleName != null)
         {
            InitData(filterTextBox.Text, filterActiv);
         }
         else
         {
            InitData("", filterActiv);
         }
      }

      /// <summary>
      /// Rebuilds lbxDataColumn from DataTableInfo, keeping only columns whose name matches filter
      /// when filterActiv is true, and updates the title, the filter box style and the composite
      /// key button. Any exception, including one from the Regex constructor on a pattern such as
      /// "(", is dumped and leaves the list unchanged.
      /// </summary>
      public void InitData(string filter, Boolean filterActiv)
      {
            try
            {
                // The match is a case-insensitive regex search anywhere in the name: "id" matches
                // "CustomerID", while "^id" only matches names that begin with it.
                Regex regex = new Regex(filter,  RegexOptions.IgnoreCase);
                // An inactive filter shows the placeholder in gray italics; an active one turns
                // the search button into a clear button.
                if (filterActiv == false)
                {
                   filterTextBox.Font = new Font(filterTextBox.Font, FontStyle.Italic);
                   filterTextBox.ForeColor = SystemColors.GrayText;
                   filterBoxButton.ImageScaling = ToolStripItemImageScaling.None;
                   filterBoxButton.ImageAlign = ContentAlignment.MiddleCenter;
                }
                else
                {
                    filterBoxButton.Image = Resources.clear;
                    filterBoxButton.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                }
                if (DataTableInfo != null)
                {
                    // Title reads prefix, table name and prefix character, for example "Src -
                    // Orders [A]".
                    Text = string.Format("{0} - {1} [{2}]",
                                         DataTableInfo.DataSourceInfo.DataSourcePrefixName,
                                         DataTableInfo.DataTableName,
                                         DataTableInfo.TablePrefixChar);
                    lbxDataColumn.Items.Clear();
                    // Without an order list the columns appear in the table's own order.
                    if (DataTableInfo.DataSourceInfo.DataColumnInfoOrderList == null)
                    {
                        foreach (IDataColumnInfo infoCol in DataTableInfo.DataColumnInfoList)
                        {
                            if (filterActiv == false || regex.IsMatch(infoCol.ColumnName))
                            {
                                lbxDataColumn.Items.Add(infoCol);
                            }
                        }
                    }
                    else
                    {
                        // The order list belongs to the data source, so GUIDs of columns in other
                        // tables find nothing here and are skipped; columns of this table that are
                        // missing from the list are not shown.
                        foreach (Guid guid in DataTableInfo.DataSourceInfo.DataColumnInfoOrderList)
                        {
                            IDataColumnInfo? infoCol = DataTableInfo.FindDataColumnByUniqueID(guid);
                            if (infoCol != null)
                            {
                                if (filterActiv == false || regex.IsMatch(infoCol.ColumnName))
                                {
                                    lbxDataColumn.Items.Add(infoCol);
                                }

                            }
                        }
                    }

                        // Items are the IDataColumnInfo objects themselves; DrawItem paints them,
                        // and DisplayMember names the property that gives their text.
                        lbxDataColumn.DisplayMember = "ColumnName";
                    
                }

                // Must run after the list is filled, because the count of listed items decides the
                // state; a filter matching no column disables the button.
                mniCompositeKeyButton.Enabled = IsCompositeKeyPossible();
            }
            catch (Exception e)
            {
                string fehlermeldung = e.Message;
                IZDumpManager.DumpException(e);
            }
      }


      /// <summary>
      /// Refills the list sorted by column name: "auf" ascending, "ab" descending, and any other
      /// value leaves the list as it is. Unlike InitData it ignores the data source's order list
      /// and filters by a case-insensitive substring test, not by a regex.
      /// </summary>
      public void SortData(string filter, string sortieren, bool filterActiv)
      {
            if (sortieren == "auf" || sortieren == "ab")
            {

                // Names are collected from every column of the table, not only from those listed
                // now.
                List<string> xxxx = new List<string>();
                for (int i = 0; i < DataTableInfo.DataColumnInfoList.Count; i++)
                {
                    xxxx.Add(DataTableInfo.DataColumnInfoList[i].ColumnName.ToString());
                }

                string[] str_array = xxxx.ToArray();

                // Array.Sort on strings uses the current culture's comparison, so for example "b",
                // "A", "c" become "A", "b", "c", and "ab" reverses that to "c", "b", "A".
                Array.Sort(str_array);
                if (sortieren == "ab")
                {
                    Array.Reverse(str_array);
                }

                lbxDataColumn.Items.Clear();
                for (long str = 0; str < str_array.LongLength; str++)
                {

                    // Each sorted name is turned back into its column object by a lookup by name.
                    IDataColumnInfo? info = DataTableInfo.FindDataColumnByName(str_array[str]);
                    if ((info != null && (filterActiv == false || info.ColumnName.ToString().ToLower().Contains(filter.ToLower()))) || info.ColumnName.ToString().ToUpper().Contains(filter.ToUpper()))
                    {
                        lbxDataColumn.Items.Add(info);
                    }
                }




            }

      }

      /// <summary>
      /// Composite keys are refused for IZXmlFileDatabase sources; otherwise they need at least one
      /// column in the list as it is now filtered.
      /// </summary>
      private bool IsCompositeKeyPossible()
      {
         if (DataTableInfo.DataSourceInfo.Database is IZXmlFileDatabase)
         {
            return false;
         }
         return (lbxDataColumn.Items.Count > 0);
      }

      /// <summary>
      /// Filter5.png with the edit tooltip marks a table that already has a filter, Filter4.png
      /// with the new-filter tooltip one without; the key names must match those set on imlButton
      /// in InitializeComponent.
      /// </summary>
      private void InitFilterButton()
      {
         if (DataTableInfo.DataFilterInfo != null)
         {
            mniFilterButton.Image = (Image)imlButton.Images["Filter5.png"];
            mniFilterButton.ToolTipText = IZResourceManager.GetString("Database.EditFilter");
         }
         else
         {
            mniFilterButton.Image = (Image)imlButton.Images["Filter4.png"];
            mniFilterButton.ToolTipText = IZResourceManager.GetString("Database.NewFilter");
         }
         mniFilterButton.Enabled = IsFilterPossible();
      }

      /// <summary>
      /// Returns the point, in the parent panel's coordinates, where a join line meets the row of
      /// the given column on the left or right edge of this window. The y value adds the caption
      /// and frame height, a fixed 3, the middle of the row within the visible list, and the menu
      /// bar height. The row is found by column name. When no listed row has that name, for example
      /// because it is filtered out, no row offset is added.
      /// </summary>
      public Point GetJoinAnchorPoint(IDataColumnInfo _infoDataColumn, bool _fRightEdge)
      {
         int x = Location.X;
         int y = Location.Y;
         // Location is relative to the parent because the form is not top level, so the result
         // needs no screen conversion.
         y += SystemInformation.ToolWindowCaptionHeight + SystemInformation.FixedFrameBorderSize.Height;
         try
         {
            if (_fRightEdge)
            {
               x += Size.Width;
            }
            lbxDataColumn.PointToClient(lbxDataColumn.Location);
            lbxDataColumn.PointToScreen(lbxDataColumn.Location);
            lbxDataColumn.PointToScreen(Location);
            int captionHeight = SystemInformation.CaptionHeight;
            Size fixedFrameBorderSize = SystemInformation.FixedFrameBorderSize;
            int toolCaptionHeight = SystemInformation.ToolWindowCaptionHeight;
            int heightWindow = Height;
            int heightFrame = fixedFrameBorderSize.Height;
            int heightListbox = lbxDataColumn.Height;

            //SehrHackerhaft
            y += 3;
            int iItem = -1;
            for (int iIndex = 0; iIndex < lbxDataColumn.Items.Count; ++iIndex)
            {
               if ((lbxDataColumn.Items[iIndex] as IDataColumnInfo).ColumnName == _infoDataColumn.ColumnName)
               {
                  iItem = iIndex;
                  break;
               }
            }

            if (iItem != -1)
            {
               int iTop = lbxDataColumn.TopIndex;
               // Middle of the row relative to the list top; for item 5, TopIndex 2 and ItemHeight
               // 16 this is 3*16 + 8 = 56.
               int yItemTopRelative = (iItem - iTop) * lbxDataColumn.ItemHeight +
                                      lbxDataColumn.ItemHeight / 2;
               // Rows scrolled out below the view anchor at the bottom edge of the list, and rows
               // above it at 2 pixels above its top.
               if (yItemTopRelative >= lbxDataColumn.Size.Height)
               {
                  yItemTopRelative = lbxDataColumn.Size.Height - 1;
               }
               else if (yItemTopRelative < 0)
               {
                  yItemTopRelative = -2;
               }
               y += yItemTopRelative;
            }

            //SehrHackerhaft
            y += stripMenuBar.Height;


         } catch (Exception e9988)
         {
            string fehlermeldung = e9988.Message;
            IZDumpManager.DumpException(e9988);
         }
         // After an exception the point built up to that moment is returned.
         return new Point(x, y);
      }

      /// <summary>
      /// Stores the new position in DataTableInfo so the layout is kept, and repaints the parent.
      /// The Parent check skips moves made in InitializeComponent, before the parent is set.
      /// </summary>
      private void DataTableViewPanelForm_LocationChanged(object _sender, EventArgs _e)
      {
         if (Parent != null)
         {
            if (DataTableInfo != null)
            {
               DataTableInfo.X = Location.X;
               DataTableInfo.Y = Location.Y;
            }
            Parent.Invalidate();
         }
      }

      /// <summary>
      /// Same as the location handler for the size, and also repaints the list so the type column
      /// stays at the new right edge.
      /// </summary>
      private void DataTableViewPanelForm_SizeChanged(object _sender, EventArgs _e)
      {
         if (Parent != null)
         {
            if (DataTableInfo != null)
            {
               DataTableInfo.CX = Size.Width;
               DataTableInfo.CY = Size.Height;
            }
            Parent.Invalidate();
            lbxDataColumn.Invalidate();
         }
      }

      /// <summary>
      /// Sets the cursor by the zone under the pointer: check cursor up to c_cxCheck, arrow over
      /// the type column, and join cursor over the name. With a list 200 wide and m_cxDataType 30,
      /// x above 170 gives the arrow. It starts the join drag once the list box reports a drag.
      /// </summary>
      private void lbxDataColumn_MouseMove(object _sender, MouseEventArgs _e)
      {
         try
         {
            int iItem = lbxDataColumn.IndexFromPoint(_e.X, _e.Y);
            if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
            {
               var infoDataColumn = lbxDataColumn.Items[iItem] as DataColumnInfo;
               if (_e.X <= c_cxCheck)
               {
                  Cursor = IZResourceManager.GetCursor("Check.cur");
               }
               else if (_e.X > lbxDataColumn.Width - m_cxDataType)
               {
                  Cursor = Cursors.Arrow;
               }
               else
               {
                  Cursor = IZResourceManager.GetCursor("Join.cur");
               }

               // A drag starts only after MouseDown armed a candidate with
               // InitDragCandidateAction, and only for types the manager accepts as joinable.
               if (lbxDataColumn.IsDragEvent(_e) &&
                   JoinDesignerManager.IsJoinableDataType(infoDataColumn!.DataType))
               {
                  // The payload carries this form, its table and the column, which DragOver and
                  // DragDrop of another panel read back.
                  var dataJoinDragDropItem = new DataJoinDragDropItem();
                  dataJoinDragDropItem.DataTableViewPanelForm = this;
                  dataJoinDragDropItem.DataTableInfo = DataTableInfo;
                  dataJoinDragDropItem.DataColumnInfo = lbxDataColumn.Items[iItem] as IDataColumnInfo;
                  // Drags with the Link effect, the only effect DragOver allows, showing the
                  // column name as the drag text.
                  lbxDataColumn.DoImageDragDrop(dataJoinDragDropItem,
                                                dataJoinDragDropItem.DataColumnInfo.ColumnName,
                                                -15,
                                                -2,
                                                DragDropEffects.Link);
               }
            }
            else
            {
               Cursor = Cursors.Arrow;
            }
         }
         catch (Exception e)
         {
            string fehlermeldung = e.Message;
            IZDumpManager.DumpException(e);
         }
      }

      private void lbxDataColumn_MouseClick(object _sender, MouseEventArgs _e)
      {
      }

      /// <summary>
      /// Left button: a press in the check area toggles visibility, and a press elsewhere arms a
      /// drag candidate. Right button: the clicked row is selected so that the context menu, which
      /// reads SelectedIndex, acts on it.
      /// </summary>
      private void lbxDataColumn_MouseDown(object _sender, MouseEventArgs _e)
      {
         try
         {
            // Clears any drag candidate left from an earlier press before deciding what this press
            // does.
            lbxDataColumn.CancelDragCandidateAction();

            if (_e.Button == MouseButtons.Left)
            {
               int iItem = lbxDataColumn.IndexFromPoint(_e.X, _e.Y);
               if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
               {
                  // Visibility may not be toggled for columns with an invalid JalvoNix type,
                  // composite keys, JalvoNix join keys, or base columns of any composite key.
                  // DoCompositeKeyCommand forces those base columns visible, and this rule keeps
                  // them that way.
                  if (_e.X < c_xColumnNameLeft)
                  {
                     var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
                     bool fOkay = infoDataColumn != null &&
                                  infoDataColumn.ValidJalvoNixDataType &&
                                  !infoDataColumn.IsCompositeKey &&
                                  !JoinDesignerManager.CheckIfColumnIsJalvoNixJoinKey(infoDataColumn);
                     if (fOkay)
                     {
                        IList<IDataCompositeKeyColumnInfo> infoCompositeKeyList = DataTableInfo.GetCompositeKeyColumns();
                        foreach (IDataCompositeKeyColumnInfo infoCompositeKey in infoCompositeKeyList)
                        {
                           fOkay &= !infoCompositeKey.BaseColumnList.Contains(infoDataColumn!.UniqueID);
                        }

                     }
                     if (fOkay)
                     {
                        // Only the clicked row is repainted; this path reports through
                        // SignalColumnVisibilityChanged, while the context menu toggle uses
                        // SignalJoinChanged.
                        infoDataColumn!.VisibleInJalvoNix = !infoDataColumn.VisibleInJalvoNix;
                        lbxDataColumn.Invalidate(GetItemRectangle(iItem));
                        JoinDesignerManager.SignalColumnVisibilityChanged();
                     }
                  }
                  else
                  {
                     lbxDataColumn.InitDragCandidateAction(_e.X, _e.Y);
                  }
               }
            } 
            else if (_e.Button == MouseButtons.Right)
            {
               int iItem = lbxDataColumn.IndexFromPoint(_e.X, _e.Y);
               if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
               {
                  lbxDataColumn.SelectedIndex = iItem;
               }
            }
         }
            catch (Exception e)
            {
            string fehlermeldung = e.Message;
            IZDumpManager.DumpException(e);
            }
      }

      /// <summary>
      /// A release without a drag drops the armed candidate, so a later mouse move starts no drag.
      /// </summary>
      private void lbxDataColumn_MouseUp(object _sender, MouseEventArgs _e)
      {
         lbxDataColumn.CancelDragCandidateAction();
      }

      /// <summary>
      /// Sets each context menu item from the row selected by the right click and from the data
      /// source. The early return for a ByteArray column without BinaryIsString skips the rest, so
      /// the source, join and filter items keep the state from the last opening.
      /// </summary>
      private void mnsContext_Opening(object _sender, System.ComponentModel.CancelEventArgs _e)
      {
         int iItem = lbxDataColumn.SelectedIndex;
         if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
         {
            IDataColumnInfo infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
            if (infoDataColumn != null)
            {
               // Visibility can only be toggled for columns whose type is a valid JalvoNix type;
               // the check mark mirrors the current visibility.
               if (infoDataColumn.ValidJalvoNixDataType)
               {
                  mniToggleVisible.Checked = infoDataColumn.VisibleInJalvoNix;
                  mniToggleVisible.Enabled = true;
               }
               else
               {
                  mniToggleVisible.Enabled = false;
               }
               // Changing the data type is offered only for original types other than String and
               // Boolean. ByteArray is offered only when BinaryIsString is set.
               if (infoDataColumn.DataTypeOriginal != ColumnDataType.String &&
                   infoDataColumn.DataTypeOriginal != ColumnDataType.Boolean)
               {
                  if (infoDataColumn.DataTypeOriginal == ColumnDataType.ByteArray && !infoDataColumn.BinaryIsString)
                  {
                     mniChangeDataType.Enabled = false;
                     return;
                  }
                  // When the column currently shows as String, the caption names the original type
                  // it would return to.
                  if (infoDataColumn.DataType == ColumnDataType.String)
                  {
                     mniChangeDataType.Text = string.Format(IZResourceManager.GetString("DataBase.ChangeDataTypeToOriginal"),
                                                            ColumnDataTypeInfo.GetJoinDataTypeAbbr(infoDataColumn.DataTypeOriginal));
                  }
                  else
                  {
                     mniChangeDataType.Text = IZResourceManager.GetString("DataBase.ChangeDataTypeToText");
                  }
                  mniChangeDataType.Enabled = true;
               }
               else
               {
                  mniChangeDataType.Enabled = false;
               }
            }
         }

         // CSV options are disabled for sources that are not CSV files, and SQL options for CSV
         // sources; with no data source neither item is changed.
         if (DataTableInfo.DataSourceInfo != null && !(DataTableInfo.DataSourceInfo.Database is IZCsvFileDatabase))
         {
            mniCsvOptions2.Enabled = false;
         }
         if (DataTableInfo.DataSourceInfo != null && DataTableInfo.DataSourceInfo.Database is IZCsvFileDatabase)
         {
            mniSqlOptions2.Enabled = false;
         }

         // A new join needs at least two tables in the designer.
         if (JoinDesignerManager.DataTableInfoList.Count < 2)
         {
            mniNewJoin.Enabled = false;
         }
         else
         {
            mniNewJoin.Enabled = true;
         }

         mniFilter2.Enabled = IsFilterPossible();
      }

      /// <summary>
      /// Shows the hovered button's tooltip on the menu bar while the form is not focused; buttons
      /// with AutoToolTip use ToolTipText, the others their Text.
      /// </summary>
      private void MenuButton_Hover(object _sender, EventArgs _e)
      {
         if (!Focused)
         {
            var tsi = (ToolStripItem)_sender;
            toolTip.SetToolTip(stripMenuBar, tsi.AutoToolTip ? tsi.ToolTipText : tsi.Text);
         }
      }

      /// <summary>
      /// Closing the window deletes the table from the designer after a yes/no question; any other
      /// answer cancels the close.
      /// </summary>
      private void DataTableViewPanelForm_FormClosing(object _sender, FormClosingEventArgs _e)
      {
         if (IZErrorManager.ShowQuestionMessageBox(IZResourceManager.GetString("Database.AskDeleteTable"))
                 == DialogResult.Yes)
         {
            m_pnlParent.RemovePanel(this);
         }
         else
         {
            _e.Cancel = true;
         }
      }

      /// <summary>
      /// Context menu version of the visibility toggle in MouseDown, with the same conditions,
      /// acting on the selected row.
      /// </summary>
      private void mniToggleVisible_Click(object _sender, EventArgs _e)
      {
         int iItem = lbxDataColumn.SelectedIndex;
         if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
         {
            IDataColumnInfo infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
            bool fOkay = infoDataColumn != null &&
                         infoDataColumn.ValidJalvoNixDataType &&
                         !infoDataColumn.IsCompositeKey &&
                         !JoinDesignerManager.CheckIfColumnIsJalvoNixJoinKey(infoDataColumn);
            if (fOkay)
            {
               IList<IDataCompositeKeyColumnInfo> infoCompositeKeyList = DataTableInfo.GetCompositeKeyColumns();
               foreach (IDataCompositeKeyColumnInfo infoCompositeKey in infoCompositeKeyList)
               {
                  fOkay &= !infoCompositeKey.BaseColumnList.Contains(infoDataColumn!.UniqueID);
               }

            }
            if (fOkay)
            {
               infoDataColumn!.VisibleInJalvoNix = !infoDataColumn.VisibleInJalvoNix;
               lbxDataColumn.Invalidate(GetItemRectangle(iItem));
               // Reports through SignalJoinChanged, unlike the click in the check area.
               JoinDesignerManager.SignalJoinChanged();
            }
         }
      }

      /// <summary>
      /// Opens the filter dialog for this table; on OK the filter button, the other listeners and
      /// the list, which draws the filtered column in purple, are updated.
      /// </summary>
      private void mniFilter_Click(object? _sender, EventArgs _e)
      {
         var formDataFilter = new DataFilterForm(JoinDesignerManager,
                                                 DataTableInfo);
         if (formDataFilter.ShowDialog() == DialogResult.OK)
         {
            InitFilterButton();
            JoinDesignerManager.SignalJoinChanged();
            lbxDataColumn.Invalidate();
         }
      }

      /// <summary>
      /// Menu bar button for the filter dialog, with the same follow-up as the menu item.
      /// </summary>
      private void mniFilterButton_Click(object _sender, EventArgs _e)
      {
         var formDataFilter = new DataFilterForm(JoinDesignerManager,
                                                 DataTableInfo);
         if (formDataFilter.ShowDialog() == DialogResult.OK)
         {
            InitFilterButton();
            JoinDesignerManager.SignalJoinChanged();
            lbxDataColumn.Invalidate();
         }
      }

      /// <summary>
      /// Like the other filter commands, but when the table has no filter yet the selected row's
      /// column is passed in as the filter column; an existing filter keeps its own column.
      /// </summary>
      private void mniFilter2_Click(object _sender, EventArgs _e)
      {
         var formDataFilter = new DataFilterForm(JoinDesignerManager,
                                                 DataTableInfo);
         var iItem = lbxDataColumn.SelectedIndex;
         if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
         {
            if (DataTableInfo.DataFilterInfo == null)
            {
               var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
               formDataFilter.SetColumnInfo(infoDataColumn);
            }
         }
         if (formDataFilter.ShowDialog() == DialogResult.OK)
         {
            InitFilterButton();
            JoinDesignerManager.SignalJoinChanged();
            lbxDataColumn.Invalidate();
         }
      }

      private void mniCompositeKey_Click(object? _sender, EventArgs _e)
      {
         DoCompositeKeyCommand();
      }

      private void mniCompositeKeyButton_Click(object _sender, EventArgs _e)
      {
         DoCompositeKeyCommand();
      }

      /// <summary>
      /// Runs after the composite key dialog whatever its result. It refills the list in the
      /// table's own order, without the filter text or the order list. Every base column of any
      /// composite key is made visible, which the visibility toggles then refuse to undo.
      /// </summary>
      private void DoCompositeKeyCommand()
      {
         var formCompositeKey = new CompositeKeyForm(JoinDesignerManager, DataTableInfo);
         formCompositeKey.ShowDialog();
         IList<IDataCompositeKeyColumnInfo> infoCompositeKeyList = DataTableInfo.GetCompositeKeyColumns();
         lbxDataColumn.Items.Clear();
         foreach (IDataColumnInfo infoCol in DataTableInfo.DataColumnInfoList)
         {
            foreach (IDataCompositeKeyColumnInfo infoCompoisteKey in infoCompositeKeyList)
            {
               if (infoCompoisteKey.BaseColumnList.Contains(infoCol.UniqueID))
               {
                  infoCol.VisibleInJalvoNix = true;
               }
            }
            lbxDataColumn.Items.Add(infoCol);
         }
         JoinDesignerManager.SignalJoinChanged();
         lbxDataColumn.Invalidate();
      }

      /// <summary>
      /// Switches the selected column between its original type and String and updates its JalvoNix
      /// validity, then reports the change and repaints.
      /// </summary>
      private void mniChangeDataType_Click(object _sender, EventArgs _e)
      {
         int iItem = lbxDataColumn.SelectedIndex;
         if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
         {
            IDataColumnInfo infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
            if (infoDataColumn != null)
            {
               // Toggles between the original type and String. A ByteArray column stays ByteArray
               // but is marked a valid JalvoNix type.
               if (infoDataColumn.DataType != ColumnDataType.String)
               {
                  // For example Int32 becomes String, and ByteArray stays ByteArray; in both cases
                  // the column counts as a valid JalvoNix type.
                  infoDataColumn.DataType = infoDataColumn.DataType == ColumnDataType.ByteArray
                                                   ? ColumnDataType.ByteArray
                                                   : ColumnDataType.String;
                  infoDataColumn.ValidJalvoNixDataType = true;
               }
               else
               {
                  infoDataColumn.DataType = infoDataColumn.DataTypeOriginal;
                  // When going back to the original type, Boolean and ByteArray are not valid
                  // JalvoNix types, so their visibility toggle is disabled below.
                  infoDataColumn.ValidJalvoNixDataType = infoDataColumn.DataType != ColumnDataType.Boolean &&
                                                         infoDataColumn.DataType != ColumnDataType.ByteArray;
               }
               // Keeps the visibility item in step with the new validity.
               mniToggleVisible.Enabled = infoDataColumn.ValidJalvoNixDataType;
               JoinDesignerManager.SignalJoinChanged();
               lbxDataColumn.Invalidate();
            }
         }
      }

      /// <summary>
      /// Starts a join from the selected column: this table is primary, that column the primary key
      /// column, and the secondary side is left null for the properties dialog. On OK the join is
      /// added to the manager's list and then drawn by the parent panel.
      /// </summary>
      private void mniNewJoin_Click(object _sender, EventArgs _e)
      {
         try
         {
            int iItem = lbxDataColumn.SelectedIndex;
            if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
            {
               var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
               if (infoDataColumn != null)
               {
                  IDataJoinInfo infoJoin = PellaRaFactory.CreateDataJoinInfo(JoinDesignerManager);
                  infoJoin.DataTableInfoPrimary = DataTableInfo;
                  infoJoin.DataTableInfoSecondary = null;
                  DataJoinInfoItem infoItem = new DataJoinInfoItem();
                  infoItem.KeyColumnPrimary = infoDataColumn;
                  infoItem.KeyColumnSecondary = null;
                  var joinPropertiesForm = new JoinPropertiesForm(JoinDesignerManager, infoJoin, infoItem, true);
                  if (joinPropertiesForm.ShowDialog() == DialogResult.OK && infoJoin != null)
                  {
                     JoinDesignerManager.DataJoinInfoList.Add(infoJoin);
                     m_pnlParent.AddNewJoin(infoJoin, infoItem, true);
                  }
               }
            }
         }
         catch (Exception e)
         {
            IZDumpManager.DumpException(e);
            string messageFehler = e.Message;
         }
      }

      /// <summary>
      /// Edits CSV options through a new connect manager seeded with this table's data source and
      /// provider. On OK the data source returned by the manager replaces the table's one and the
      /// change is reported.
      /// </summary>
      private void mniCsvOptions_Click(object? _sender, EventArgs _e)
      {
         IConnectManager infoConnectMngr = PellaRaFactory.CreateConnectManager(JoinDesignerManager,
                                                                              false,
                                                                              false);
         infoConnectMngr.ActiveDataSource = DataTableInfo.DataSourceInfo;
         infoConnectMngr.ProviderType = DataTableInfo.DataSourceInfo.ProviderType;
         var csvFilePropertiesForm = new CsvFilePropertiesForm(DataTableInfo.DataSourceInfo, infoConnectMngr);
         if (csvFilePropertiesForm.ShowDialog(this) == DialogResult.OK)
         {
            DataTableInfo.DataSourceInfo = infoConnectMngr.ActiveDataSource!;
            JoinDesignerManager.SignalJoinChanged();
         }
      }

      /// <summary>
      /// Opens the column dialog for the data source, passing every designer table whose data
      /// source has the same UniqueID, so all panels on that source are edited together.
      /// </summary>
      private void mniDataColumns_Click(object? _sender, EventArgs _e)
      {
         IConnectManager infoConnectMngr = PellaRaFactory.CreateConnectManager(JoinDesignerManager,
                                                                              false,
                                                                              false);
         infoConnectMngr.ActiveDataSource = DataTableInfo.DataSourceInfo;
         infoConnectMngr.ProviderType = DataTableInfo.DataSourceInfo.ProviderType;
         infoConnectMngr.SelectedDataTables = new DataTableInfoList();
         foreach (IDataTableInfo infoDataTable in JoinDesignerManager.DataTableInfoList)
         {
            if (infoDataTable.DataSourceInfo.UniqueID == DataTableInfo.DataSourceInfo.UniqueID)
            {
               infoConnectMngr.SelectedDataTables.Add(infoDataTable);
            }
         }
         var dataColumnsForm = new DataColumnsForm(DataTableInfo.DataSourceInfo, infoConnectMngr);
         if (dataColumnsForm.ShowDialog(this) == DialogResult.OK)
         {
            DataTableInfo.DataSourceInfo = infoConnectMngr.ActiveDataSource!;
            JoinDesignerManager.SignalJoinChanged();
         }
      }

      private void mniRefreshSchema_Click(object? _sender, EventArgs _e)
      {
         RefreshSchema(false);
      }
      private void mniRefreshSchemaButton_Click(object _sender, EventArgs _e)
      {
         RefreshSchema(false);
      }
      /// <summary>
      /// Reads the table's columns again and compares them with the current ones. Asks for a
      /// password first when the source needs one, and ends when it is refused. With exchange false
      /// and a source other than CSV, it first checks that the table still exists and lets the user
      /// pick another if not. A failing read does nothing, and exceptions are dumped.
      /// </summary>
      private void RefreshSchema(Boolean exchange)
      {
         try
         {
            IDataSourceInfo infoDataSource = DataTableInfo.DataSourceInfo;
            if (infoDataSource.NeedPassword() && !AskForPassword(ref infoDataSource))
            {
               return;
            }

            bool fTableSelected = false;
            // ExchangeButton_Click has already picked the table, so the exchange path does not ask
            // again.
            if (!(infoDataSource.Database is IZCsvFileDatabase) && !exchange)
            {
               SelectTableIfNotExists(out fTableSelected, false);
               if (fTableSelected)
               {
                  Text = DataTableInfo.DataTableName;
               }
            }
            List<ColumnInfo>? listColumnInfo = null;
            // A false result leaves everything unchanged and shows no message.
            if (infoDataSource.Database.ReadDataColumns(ref listColumnInfo,
                                                        infoDataSource.CatalogName,
                                                        DataTableInfo.DataTableName,
                                                        DataTableInfo.SchemaName))
            {
               IDataColumnInfoList newColumnInfoList = DataColumnInfoList.CreateFrom(JoinDesignerManager,
                                                                                    DataTableInfo,
                                                                                    listColumnInfo);
               IDataColumnInfoList? newColumnInfoListNew = null;
               IDataColumnInfoList? newColumnInfoListRemoved = null;
               IDataColumnInfoList? newColumnInfoListChanged = null;
               IDataColumnInfoList? newColumnInfoListUnchanged = null;
               // A true result means the lists differ; the out lists then hold the new, removed,
               // changed and unchanged columns.
               if (JoinDesignerManager.CompareColumnInfos(DataTableInfo.DataColumnInfoList,
                                                          newColumnInfoList,
                                                          out newColumnInfoListUnchanged,
                                                          out newColumnInfoListNew,
                                                          out newColumnInfoListRemoved,
                                                          out newColumnInfoListChanged))
               {
                  string sMsg = IZResourceManager.GetString("Database.TableSchemaHasChanged");
                  if (newColumnInfoListNew.Count > 0)
                  {
                     // The names are joined with "\r\n- " so that each one shows on its own line,
                     // for example "A\r\n- B".
                     sMsg += string.Format(IZResourceManager.GetString("Database.TableSchemaColumnsAdded"),
                                           newColumnInfoListNew.GetColumnNames("\r\n- "));
                  }
                  if (newColumnInfoListRemoved.Count > 0)
                  {
                     sMsg += string.Format(IZResourceManager.GetString("Database.TableSchemaColumnsRemoved"),
                                           newColumnInfoListRemoved.GetColumnNames("\r\n- "));
                  }
                  if (newColumnInfoListChanged.Count > 0)
                  {
                     sMsg += string.Format(IZResourceManager.GetString("Database.TableSchemaColumnsChanged"),
                                           newColumnInfoListChanged.GetColumnNames("\r\n- "));

                  }
                  sMsg += IZResourceManager.GetString("Database.UseNewTableSchema");
                  if (MessageBox.Show(this,
                                      sMsg,
                                      IZErrorManager.MessageBoxTitle,
                                      MessageBoxButtons.YesNo, MessageBoxIcon.Information) ==
                      DialogResult.Yes)
                  {
                     // Removed columns stay in the table and the list, flagged so that DrawItem
                     // shows them in red.
                     foreach (IDataColumnInfo infoColumn in newColumnInfoListRemoved)
                     {
                        infoColumn.SchemaRefreshRemovedColumn = true;
                     }
                     foreach (IDataColumnInfo infoColumn in newColumnInfoListChanged)
                     {
                        infoColumn.SchemaRefreshDataTypeChanged = true;
                        // The changed column takes the type data of the newly read column with the
                        // same name.
                        IDataColumnInfo? infoColumnNew = newColumnInfoList.FindElementByColumnName(infoColumn.ColumnName); ;
                        if (infoColumnNew != null)
                        {
                           infoColumn.DataType = infoColumnNew.DataType;
                           infoColumn.DataTypeOriginal = infoColumnNew.DataTypeOriginal;
                           infoColumn.BinaryIsString = infoColumnNew.BinaryIsString;
                           infoColumn.DBTypeName = infoColumnNew.DBTypeName;
                        }
                     }
                     // New columns are added to the table, to the source's order list when one
                     // exists, and to the list, flagged to be drawn in blue.
                     foreach (IDataColumnInfo infoColumn in newColumnInfoListNew)
                     {
                        infoColumn.SchemaRefreshNewColumn = true;
                        DataTableInfo.DataColumnInfoList.Add(infoColumn);
                        DataTableInfo.DataSourceInfo.DataColumnInfoOrderList?.Add(infoColumn.UniqueID);
                        lbxDataColumn.Items.Add(infoColumn);
                     }
                     lbxDataColumn.Invalidate();
                  }
                  // Reported whether the user accepted the new schema or not.
                  JoinDesignerManager.SignalJoinChanged();
               }
               else if (!fTableSelected)
               {
                  MessageBox.Show(this,
                                  IZResourceManager.GetString("Database.TableSchemaUnhanged"),
                                  IZErrorManager.MessageBoxTitle,
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
               }
            }
         }
         catch (Exception e90)
         {
            IZDumpManager.DumpException(e90);
         }
      }

      /// <summary>
      /// Lists the candidate tables or views, and if the current name is not among them, or
      /// exchange is true, lets the user pick one and copies name, display name, view flag and
      /// schema into DataTableInfo. The return is false only when reading fails or nothing is
      /// found; a cancelled pick still returns true with _fTableNameChanged false.
      /// </summary>
      private bool SelectTableIfNotExists(out bool _fTableNameChanged, Boolean exchange)
      {
         bool fOkay = true;
         _fTableNameChanged = false;
         IDataSourceInfo infoDataSource = DataTableInfo.DataSourceInfo;
         var listTableInfo = new List<TableInfo>();
         // Outside exchange only objects of the current kind are offered: views for a view, tables
         // otherwise.
         if (DataTableInfo.IsDataView && exchange == false)
         {
            fOkay = infoDataSource.Database.ReadDataViews(infoDataSource.CatalogName,
                                                          ref listTableInfo,
                                                          infoDataSource.SystemTablesIncluded);
         } 
         else if (exchange)
         {
            List<TableInfo> listTableInfow = new List<TableInfo>();
             if (DataTableInfo.IsDataView)
             {
                 infoDataSource.Database.ReadDataTables(infoDataSource.CatalogName,
                                                            ref listTableInfow,
                                                            infoDataSource.SystemTablesIncluded);
                 fOkay = infoDataSource.Database.ReadDataViews(infoDataSource.CatalogName,
                                                              ref listTableInfo,
                                                              infoDataSource.SystemTablesIncluded);
                 listTableInfo.AddRange(listTableInfow);
             }
             else
             {
                 infoDataSource.Database.ReadDataViews(infoDataSource.CatalogName,
                                                            ref listTableInfow,
                                                            infoDataSource.SystemTablesIncluded);
                fOkay = infoDataSource.Database.ReadDataTables(infoDataSource.CatalogName,
                                                              ref listTableInfo,
                                                              infoDataSource.SystemTablesIncluded);
                 listTableInfo.AddRange(listTableInfow);
             }
               
            }
            else
         {
            fOkay = infoDataSource.Database.ReadDataTables(infoDataSource.CatalogName,
                                                           ref listTableInfo,
                                                           infoDataSource.SystemTablesIncluded);
         }

         if (!fOkay)
         {
            return false;
         }

         if (listTableInfo.Count == 0)
         {
            return false;
         }

         //Pruefen, ob Tabelle oder Sicht existiert.
         bool fExists = false;
         foreach (TableInfo tableInfo in listTableInfo)
         {
            if (tableInfo.DataTableName == DataTableInfo.DataTableName)
            {
               fExists = true;
               break;
            }
         }

         //Tabelle bzw. Sicht auswaehlen, falls der Name nicht mehr existiert.
         if (!fExists || exchange == true)
         {
            var selectTableOrViewForm = new SelectTableOrViewForm();
            selectTableOrViewForm.Init(listTableInfo, "" ,true);
            if (selectTableOrViewForm.ShowDialog(this) == DialogResult.OK)
            {
               DataTableInfo.DataTableName = selectTableOrViewForm.SelectedTableInfo.DataTableName;
               DataTableInfo.DisplayName = selectTableOrViewForm.SelectedTableInfo.DisplayName;
               DataTableInfo.IsDataView = selectTableOrViewForm.SelectedTableInfo.IsDataView;
               DataTableInfo.SchemaName = selectTableOrViewForm.SelectedTableInfo.SchemaName;

               _fTableNameChanged = true;
            }
         }
         return fOkay;
      }

      /// <summary>
      /// Asks for the source's password in a dialog owned by the window that holds the designer
      /// panel. On OK the caller's reference is replaced by the connect manager's data source;
      /// otherwise false is returned and the reference is kept.
      /// </summary>
      private bool AskForPassword(ref IDataSourceInfo infoDataSource)
      {
         IConnectManager infoConnectMngr = PellaRaFactory.CreateConnectManager(JoinDesignerManager,
                                                                              false,
                                                                              false);
         infoConnectMngr.ActiveDataSource = infoDataSource;
         infoConnectMngr.ProviderType = infoDataSource.ProviderType;
         var databasePasswordForm = new DatabasePasswordForm(infoDataSource, infoConnectMngr, true);
         if (databasePasswordForm.ShowDialog(m_pnlParent.Parent) == DialogResult.OK)
         {
            infoDataSource = infoConnectMngr.ActiveDataSource;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Edits SQL code options the same way the CSV options are edited.
      /// </summary>
      private void mniSqlOptions_Click(object? _sender, EventArgs _e)
      {
         IConnectManager infoConnectMngr = PellaRaFactory.CreateConnectManager(JoinDesignerManager,
                                                                              false,
                                                                              false);
         infoConnectMngr.ActiveDataSource = DataTableInfo.DataSourceInfo;
         infoConnectMngr.ProviderType = DataTableInfo.DataSourceInfo.ProviderType;
         var sqlCodeOptionsForm = new SqlCodeOptionsForm(DataTableInfo.DataSourceInfo, infoConnectMngr);
         if (sqlCodeOptionsForm.ShowDialog(this) == DialogResult.OK)
         {
            DataTableInfo.DataSourceInfo = infoConnectMngr.ActiveDataSource!;
            JoinDesignerManager.SignalJoinChanged();
         }
      }

      /// <summary>
      /// Allows Link only when the payload is a DataJoinDragDropItem from another table (a
      /// reference comparison), the pointer is over a row, and the manager finds both types join
      /// compatible; in every other case the effect is None.
      /// </summary>
      private void lbxDataColumn_DragOver(object _sender, DragEventArgs _e)
      {
         try
         {
            PointToClient(new Point(_e.X, _e.Y));
            if (_e.Data.GetDataPresent(typeof(DataJoinDragDropItem)))
            {
               var infoJoinDragDropItem = _e.Data.GetData(typeof(DataJoinDragDropItem)) as DataJoinDragDropItem;
               if (DataTableInfo != infoJoinDragDropItem.DataTableInfo)
               {
                  // Drag coordinates are screen coordinates, so they are converted to list box
                  // coordinates before the hit test.
                  int iItem = lbxDataColumn.IndexFromPoint(lbxDataColumn.PointToClient(new Point(_e.X, _e.Y)));
                  if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
                  {
                     var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
                     if (JoinDesignerManager.AreCompatibleJoinDataTypes(infoJoinDragDropItem!.DataColumnInfo.DataType,
                                                                        infoDataColumn!.DataType))
                     {
                        _e.Effect = DragDropEffects.Link;
                        return;
                     }
                  }
               }
            }
            _e.Effect = DragDropEffects.None;
         }
         catch (Exception e9)
         {
            string fehlermeldung = e9.Message;
            IZDumpManager.DumpException(e9);
         }
      }

      /// <summary>
      /// Creates a join when a column from another panel is dropped on a row. The dragged column is
      /// primary and the target secondary. WinForms raises DragDrop only when DragOver allowed an
      /// effect, so drops on the same table do not arrive here.
      /// </summary>
      private void lbxDataColumn_DragDrop(object _sender, DragEventArgs _e)
      {
         try
         {
            if (_e.Data.GetDataPresent(typeof(DataJoinDragDropItem)))
            {
               var infoJoinDragDropItem = _e.Data.GetData(typeof(DataJoinDragDropItem)) as DataJoinDragDropItem;
               int iItem = lbxDataColumn.IndexFromPoint(lbxDataColumn.PointToClient(new Point(_e.X, _e.Y)));
               if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
               {
                  var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
                  if (JoinDesignerManager.AreCompatibleJoinDataTypes(infoJoinDragDropItem!.DataColumnInfo.DataType,
                                                                     infoDataColumn!.DataType))
                  {
                     IDataTableInfo infoDataTablePrimary = infoJoinDragDropItem.DataTableInfo;
                     IDataTableInfo infoDataTableSecondary = DataTableInfo;
                     var infoDataColumnPrimary = infoJoinDragDropItem.DataColumnInfo;
                     var infoDataColumnSecondary = lbxDataColumn.Items[iItem] as IDataColumnInfo;
                     IDataJoinInfo? infoJoin = null;
                     DataJoinInfoItem? itemJoin = null;
                     // JoinLogic is used through its type, so its manager is set before
                     // ErstelleJoin runs.
                     JoinLogic.JoinDesignerManager = JoinDesignerManager;
                     bool fOkay = JoinLogic.ErstelleJoin(infoDataTablePrimary,
                                                         infoDataColumnPrimary,
                                                         infoDataTableSecondary!,
                                                         infoDataColumnSecondary,
                                                         JoinDesignerManager.DataJoinInfoList,
                                                         JoinDesignerManager.ManageAllJoinsByJalvoNix,
                                                         out infoJoin,
                                                         out itemJoin);
                     if (fOkay)
                     {
                        m_pnlParent.AddNewJoin(infoJoin, itemJoin, true);
                     }
                  }
                  else
                  {
                     // Names both columns with their database type names so the user sees why they
                     // cannot be joined.
                     IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.JoinDataTypeIncompatible"),
                                                                      infoJoinDragDropItem.DataColumnInfo.DBTypeName,
                                                                      infoJoinDragDropItem.DataColumnInfo.ColumnName,
                                                                      infoDataColumn.DBTypeName,
                                                                      infoDataColumn.ColumnName));
                  }
               }
               lbxDataColumn.Invalidate();
            }
         } catch (Exception e9)
         {
            string fehlermeldung = e9.Message;
            IZDumpManager.DumpException(e9);
         }
      }

      /// <summary>
      /// Draws a row with the visibility check, the name and the type abbreviation. Color
      /// precedence: text color or gray by visibility, then purple for the filter column, orange
      /// for a composite key, and last the schema refresh flags, blue for new, red for removed,
      /// magenta for changed. A new composite key column is therefore blue.
      /// </summary>
      private void lbxDataColumn_DrawItem(object _sender, DrawItemEventArgs _e)
      {
         try
         {
            // Only the focus rectangle marks the selected row; the background below is always
            // painted in the window color.
            _e.DrawFocusRectangle();

            int iItem = _e.Index;
            if (iItem >= 0 && iItem < lbxDataColumn.Items.Count)
            {
               var infoDataColumn = lbxDataColumn.Items[iItem] as IDataColumnInfo;
               if (infoDataColumn != null)
               {
                  Color color = infoDataColumn.VisibleInJalvoNix ? SystemColors.WindowText : SystemColors.GrayText;
                  if ((DataTableInfo.DataFilterInfo != null) &&
                      (DataTableInfo.DataFilterInfo.ColumnFilter == infoDataColumn))
                  {
                     color = Color.FromArgb(119, 55, 171);
                  }

                  if (infoDataColumn.IsCompositeKey)
                  {
                     color = Color.DarkOrange;
                  }
                  if (infoDataColumn.SchemaRefreshNewColumn)
                  {
                     color = Color.Blue;
                  }
                  else if (infoDataColumn.SchemaRefreshRemovedColumn)
                  {
                     color = Color.Red;
                  }
                  else if (infoDataColumn.SchemaRefreshDataTypeChanged)
                  {
                     color = Color.Magenta;
                  }
                  using (Brush brushWhite = new SolidBrush(SystemColors.Window))
                  {
                     using (Brush brushText = new SolidBrush(color))
                     {
                        using (Pen penCheck = new Pen(Color.Green, 2))
                        {
                           using (Pen penCheckDeleted = new Pen(Color.FromArgb(255, 192, 192), 2))
                           {
                              using (var boldItalic = new Font(_e.Font.FontFamily,
                                                               _e.Font.Size,
                                                               FontStyle.Italic))
                              {
                                 _e.Graphics.FillRectangle(brushWhite, _e.Bounds);
                                 // With a row 200 wide and m_cxDataType 30 the name gets x 16 to
                                 // 170 and the type x 170 to 200.
                                 var rectText = new Rectangle(_e.Bounds.Left + c_xColumnNameLeft,
                                                              _e.Bounds.Top,
                                                              _e.Bounds.Width - c_xColumnNameLeft - m_cxDataType,
                                                              _e.Bounds.Height);
                                 // Columns whose type is not a valid JalvoNix type are drawn in
                                 // italic.
                                 _e.Graphics.DrawString(infoDataColumn.ColumnNameIncludingAlias,
                                                        infoDataColumn.ValidJalvoNixDataType ? _e.Font : boldItalic,
                                                        brushText,
                                                        rectText);
                                 var rectDataType = new Rectangle(_e.Bounds.Right - m_cxDataType,
                                                                  _e.Bounds.Top,
                                                                  m_cxDataType,
                                                                  _e.Bounds.Height);
                                 _e.Graphics.DrawString(ColumnDataTypeInfo.GetJoinDataTypeAbbr(infoDataColumn.DataType),
                                                        _e.Font,
                                                        brushText,
                                                        rectDataType);
                                 var rectCheck = new Rectangle(_e.Bounds.Left + c_xCheckLeft,
                                                               _e.Bounds.Top + 1,
                                                               c_cxCheck,
                                                               _e.Bounds.Height - 2);
                                 // The check mark is a polyline inside rectCheck, for example from
                                 // (4, 7) to (7, 10) to (12, 5) relative to the row's top-left;
                                 // removed columns draw it with a pale red pen instead of the
                                 // green one.
                                 if (infoDataColumn.VisibleInJalvoNix)
                                 {
                                    Point[] apointCheck = new Point[3];
                                    apointCheck[0] = new Point(rectCheck.X + 3, rectCheck.Y + 6);
                                    apointCheck[1] = new Point(rectCheck.X + 6, rectCheck.Y + 9);
                                    apointCheck[2] = new Point(rectCheck.X + 11, rectCheck.Y + 4);
                                    Pen penCheckDrawable = penCheck;
                                    if (infoDataColumn.SchemaRefreshRemovedColumn)
                                    {
                                       penCheckDrawable = penCheckDeleted;
                                    }

                                    _e.Graphics.DrawLines(penCheckDrawable, apointCheck);
                                 }
                              }
                           }
                        }
                     }
                  }
               }
            }
            // Scrolling changes TopIndex, and GetJoinAnchorPoint depends on it, so the parent is
            // repainted to move the join lines.
            if (m_iItemTop != lbxDataColumn.TopIndex)
            {
               m_iItemTop = lbxDataColumn.TopIndex;
               m_pnlParent.Invalidate();
            }
         }
         catch (Exception e)
         {
            string fehlermeldung = e.Message;
            IZDumpManager.DumpException(e);
         }
      }

      /// <summary>
      /// A filter is possible only when the database supports filtering and some column is not a
      /// composite key and is not ByteArray, Object or Boolean. The check covers all the table's
      /// columns, not just the listed ones.
      /// </summary>
      private bool IsFilterPossible()
      {
         bool fIsFilterable = false;
         if (DataTableInfo.DataSourceInfo.Database.CanPerformFilter)
            foreach (IDataColumnInfo infDataColumn in DataTableInfo.DataColumnInfoList)
            {
               if (!infDataColumn.IsCompositeKey)
               {
                  if ((infDataColumn.DataType != ColumnDataType.ByteArray) &&
                      (infDataColumn.DataType != ColumnDataType.Object) &&
                      (infDataColumn.DataType != ColumnDataType.Boolean))
                  {
                     fIsFilterable = true;
                     break;
                  }
               }
            }
         return fIsFilterable;
      }

      /// <summary>
      /// Rectangle of a row in list box coordinates, used to repaint one row; for item 4 with
      /// TopIndex 1 and ItemHeight 16 it starts at y 48, and rows above the view clamp to y 0.
      /// </summary>
      private Rectangle GetItemRectangle(int _iItem)
      {
         int heigthItem = lbxDataColumn.ItemHeight;
         int iTop = lbxDataColumn.TopIndex;
         int yStart = Math.Max(0, (_iItem - iTop) * heigthItem);
         Rectangle rect = new Rectangle(0, yStart, lbxDataColumn.Width, heigthItem);
         return rect;
      }
      /// <summary>
      /// The sort cycle 0 unsorted, 1 ascending, 2 descending; as a static field it is one shared
      /// state for every panel of this type.
      /// </summary>
      private static int order=0;
      /// <summary>
      /// Each click applies the next step of the cycle and makes the button's image and text
      /// announce the step after it; the third click restores the InitData order.
      /// </summary>
      private void mniAlphabeticalOrderButton_Click(object sender, EventArgs e)
      {
            if(order == 0)
            {
                mniAlphabeticalOrderButton.Image = Resources.SorterDotReverse;
                mniAlphabeticalOrderButton.Text = "Sortiere alphabetisch abwärts";
                SortData(filterTextBox.Text, "auf", filterActiv);
                order = 1;
            }
            else if(order == 1)
            {
                mniAlphabeticalOrderButton.Image = Resources.SorterDotWhite;
                mniAlphabeticalOrderButton.Text = "Sortierung aufheben";
                SortData(filterTextBox.Text, "ab", filterActiv);
                order = 2;
            }
            else if (order == 2)
            {
                mniAlphabeticalOrderButton.Image = Resources.SorterDot;
                mniAlphabeticalOrderButton.Text = "Sortiere alphabetisch aufwärts";
                InitData(filterTextBox.Text, filterActiv);
                order = 0;
            }

        }

        /// <summary>
        /// Clearing the placeholder on the first click raises TextChanged, which with empty text
        /// keeps the filter inactive and relists all columns.
        /// </summary>
        private void FilterTextBox_Click(object sender, EventArgs e)
        {
            
            if(filterActiv == false)
            {
                filterTextBox.Text = "";
                filterTextBox.Font = new Font(filterTextBox.Font, FontStyle.Regular);
                filterTextBox.ForeColor = SystemColors.MenuText;
            }
        }

        /// <summary>
        /// True only while the box holds text other than "" and the placeholder "Filter", so typing
        /// exactly "Filter" is treated as no filter.
        /// </summary>
        private bool filterActiv = false;

        /// <summary>
        /// The clear button of an active filter: the flag is reset before the placeholder text goes
        /// in, so the TextChanged this raises keeps the filter off and relists all columns. With no
        /// active filter the click does nothing.
        /// </summary>
        private void FilterButton_Click(object sender, EventArgs e)
      {
            
            if (filterActiv == true)
            {
                filterActiv = false;
                filterTextBox.Text = "Filter";
                filterTextBox.Font = new Font(filterTextBox.Font, FontStyle.Italic);
                filterBoxButton.Image = Resources.search;
                filterTextBox.ForeColor = SystemColors.GrayText;

            }
      }

        /// <summary>
        /// Every keystroke rebuilds the list; for example "ord" lists every column whose name
        /// contains it in any case.
        /// </summary>
        private void FilterBox_TextChanged(object sender, EventArgs e)
        {
            if(filterTextBox.Text == "" || filterTextBox.Text == "Filter")
            {
                filterActiv = false;
            }
            else { 
                filterActiv = true;
                filterTextBox.Font = new Font(filterTextBox.Font, FontStyle.Regular);

            }
            InitData(filterTextBox.Text, filterActiv);
        }

        /// <summary>
        /// Lets the user swap this panel to any table or view of the same source, offering both
        /// kinds, and then compares the columns of the picked object with the current ones. The out
        /// flag is not read; RefreshSchema(true) skips its own table check.
        /// </summary>
        private void ExchangeButton_Click(object sender, EventArgs e)
        {
            Boolean xd = false;
            SelectTableIfNotExists(out xd, true);
            RefreshSchema(true); 
        }
       /// <summary>
       /// Disposes the designer components, such as the context menus, image list and tooltip,
       /// along with the form.
       /// </summary>
       protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void filterTextBox_KeyDown(object sender, KeyEventArgs e)
      {
            // Check if the Enter key has been pressed
            if (e.KeyCode == Keys.Return)
            {
                // Cancel the Enter key press event
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Swallows Return while a text box has focus, including the inner TextBox of the filter
        /// box, so Enter does not act as a dialog key; because the test masks bits, Return combined
        /// with modifier keys is swallowed too.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (this.ActiveControl is TextBox && (keyData & Keys.Return) == Keys.Return)
            {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

      /// <summary>
      /// Builds and wires all controls and handlers. The list box is OwnerDrawFixed, so DrawItem
      /// paints every row and all rows share ItemHeight, which the row arithmetic in
      /// GetJoinAnchorPoint and GetItemRectangle relies on. The image keys set on imlButton are the
      /// ones InitFilterButton looks up.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataTableViewPanelForm));
         mnsContext = new ContextMenuStrip(components);
         mniToggleVisible = new ToolStripMenuItem();
         mniChangeDataType = new ToolStripMenuItem();
         mniNewJoin = new ToolStripMenuItem();
         toolStripSeparator1 = new ToolStripSeparator();
         mniFilter2 = new ToolStripMenuItem();
         mniDataSource2 = new ToolStripMenuItem();
         mniSqlOptions2 = new ToolStripMenuItem();
         mniCsvOptions2 = new ToolStripMenuItem();
         mniDataColumns2 = new ToolStripMenuItem();
         imlButton = new ImageList(components);
         stripMenuBar = new MenuStrip();
         mniFilterButton = new ToolStripMenuItem();
         mniCompositeKeyButton = new ToolStripMenuItem();
         mniRefreshSchemaButton = new ToolStripMenuItem();
         mniAlphabeticalOrderButton = new ToolStripMenuItem();
         exchangeButton = new ToolStripMenuItem();
         filterBar = new MenuStrip();
         filterTextBox = new ToolStripTextBox();
         filterBoxButton = new ToolStripMenuItem();
         filterContextMenu = new ContextMenuStrip(components);
         filterMenuItem1Undo = new ToolStripMenuItem();
         filterMenuSeparator1 = new ToolStripSeparator();
         filterMenuItem2Cut = new ToolStripMenuItem();
         filterMenuItem3Copy = new ToolStripMenuItem();
         filterMenuItem4Paste = new ToolStripMenuItem();
         filterMenuItem5Delete = new ToolStripMenuItem();
         filterMenuItem6SelectAll = new ToolStripMenuItem();
         filterMenuSeparator2 = new ToolStripSeparator();
         filterMenuItem7RightLeft = new ToolStripMenuItem();
         filterMenuSeparator3 = new ToolStripSeparator();
         toolTip = new ToolTip(components);
         hlpProvider = new HelpProvider();
         lbxDataColumn = new DragDropListBox();
         mnsContext.SuspendLayout();
         stripMenuBar.SuspendLayout();
         filterBar.SuspendLayout();
         filterContextMenu.SuspendLayout();
         SuspendLayout();
         // 
         // mnsContext
         // 
         mnsContext.ImageScalingSize = new Size(20, 20);
         mnsContext.Items.AddRange(new ToolStripItem[] {
            mniToggleVisible,
            mniChangeDataType,
            mniNewJoin,
            toolStripSeparator1,
            mniFilter2,
            mniDataSource2});
         mnsContext.Name = "mnsContext";
         hlpProvider.SetShowHelp(mnsContext, (bool)resources.GetObject("mnsContext.ShowHelp"));
         resources.ApplyResources(mnsContext, "mnsContext");
         mnsContext.Opening += new System.ComponentModel.CancelEventHandler(mnsContext_Opening);
         // 
         // mniToggleVisible
         // 
         mniToggleVisible.Name = "mniToggleVisible";
         resources.ApplyResources(mniToggleVisible, "mniToggleVisible");
         mniToggleVisible.Click += new EventHandler(mniToggleVisible_Click);
         // 
         // mniChangeDataType
         // 
         mniChangeDataType.Name = "mniChangeDataType";
         resources.ApplyResources(mniChangeDataType, "mniChangeDataType");
         mniChangeDataType.Click += new EventHandler(mniChangeDataType_Click);
         // 
         // mniNewJoin
         // 
         mniNewJoin.Name = "mniNewJoin";
         resources.ApplyResources(mniNewJoin, "mniNewJoin");
         mniNewJoin.Click += new EventHandler(mniNewJoin_Click);
         // 
         // toolStripSeparator1
         // 
         toolStripSeparator1.Name = "toolStripSeparator1";
         resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
         // 
         // mniFilter2
         // 
         mniFilter2.Name = "mniFilter2";
         resources.ApplyResources(mniFilter2, "mniFilter2");
         mniFilter2.Click += new EventHandler(mniFilter2_Click);
         // 
         // mniDataSource2
         // 
         mniDataSource2.DropDownItems.AddRange(new ToolStripItem[] {
            mniSqlOptions2,
            mniCsvOptions2,
            mniDataColumns2});
         mniDataSource2.Name = "mniDataSource2";
         resources.ApplyResources(mniDataSource2, "mniDataSource2");
         // 
         // mniSqlOptions2
         // 
         mniSqlOptions2.Name = "mniSqlOptions2";
         resources.ApplyResources(mniSqlOptions2, "mniSqlOptions2");
         mniSqlOptions2.Click += new EventHandler(mniSqlOptions_Click);
         // 
         // mniCsvOptions2
         // 
         mniCsvOptions2.Name = "mniCsvOptions2";
         resources.ApplyResources(mniCsvOptions2, "mniCsvOptions2");
         mniCsvOptions2.Click += new EventHandler(mniCsvOptions_Click);
         // 
         // mniDataColumns2
         // 
         mniDataColumns2.Name = "mniDataColumns2";
         resources.ApplyResources(mniDataColumns2, "mniDataColumns2");
         mniDataColumns2.Click += new EventHandler(mniDataColumns_Click);
         // 
         // imlButton
         // 
         imlButton.ImageStream = (ImageListStreamer)resources.GetObject("imlButton.ImageStream");
         imlButton.TransparentColor = Color.Magenta;
         imlButton.Images.SetKeyName(0, "PrimaryKey.png");
         imlButton.Images.SetKeyName(1, "Filter4.png");
         imlButton.Images.SetKeyName(2, "Filter5.png");
         imlButton.Images.SetKeyName(3, "CompositeKey1.png");
         // 
         // stripMenuBar
         // 
         stripMenuBar.GripMargin = new Padding(2);
         hlpProvider.SetHelpNavigator(stripMenuBar, (HelpNavigator)resources.GetObject("stripMenuBar.HelpNavigator"));
         stripMenuBar.ImageScalingSize = new Size(18, 18);
         stripMenuBar.Items.AddRange(new ToolStripItem[] {
            mniFilterButton,
            mniCompositeKeyButton,
            mniRefreshSchemaButton,
            mniAlphabeticalOrderButton,
            exchangeButton});
         resources.ApplyResources(stripMenuBar, "stripMenuBar");
         stripMenuBar.Name = "stripMenuBar";
         hlpProvider.SetShowHelp(stripMenuBar, (bool)resources.GetObject("stripMenuBar.ShowHelp"));
         // 
         // mniFilterButton
         // 
         mniFilterButton.AutoToolTip = true;
         mniFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         resources.ApplyResources(mniFilterButton, "mniFilterButton");
         mniFilterButton.Name = "mniFilterButton";
         mniFilterButton.Click += new EventHandler(mniFilterButton_Click);
         mniFilterButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // mniCompositeKeyButton
         // 
         mniCompositeKeyButton.AutoToolTip = true;
         mniCompositeKeyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         resources.ApplyResources(mniCompositeKeyButton, "mniCompositeKeyButton");
         mniCompositeKeyButton.Name = "mniCompositeKeyButton";
         mniCompositeKeyButton.Click += new EventHandler(mniCompositeKeyButton_Click);
         mniCompositeKeyButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // mniRefreshSchemaButton
         // 
         mniRefreshSchemaButton.Alignment = ToolStripItemAlignment.Right;
         mniRefreshSchemaButton.AutoToolTip = true;
         mniRefreshSchemaButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         mniRefreshSchemaButton.Image = Resources.schema_aktualisieren16;
         resources.ApplyResources(mniRefreshSchemaButton, "mniRefreshSchemaButton");
         mniRefreshSchemaButton.Name = "mniRefreshSchemaButton";
         mniRefreshSchemaButton.Click += new EventHandler(mniRefreshSchemaButton_Click);
         mniRefreshSchemaButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // mniAlphabeticalOrderButton
         // 
         resources.ApplyResources(mniAlphabeticalOrderButton, "mniAlphabeticalOrderButton");
         mniAlphabeticalOrderButton.BackColor = SystemColors.Control;
         mniAlphabeticalOrderButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         mniAlphabeticalOrderButton.Image = Resources.SorterDot;
         mniAlphabeticalOrderButton.Name = "mniAlphabeticalOrderButton";
         mniAlphabeticalOrderButton.Click += new EventHandler(mniAlphabeticalOrderButton_Click);
         mniAlphabeticalOrderButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // exchangeButton
         // 
         resources.ApplyResources(exchangeButton, "exchangeButton");
         exchangeButton.BackColor = SystemColors.Control;
         exchangeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         exchangeButton.Image = Resources.tabelle_wechseln;
         exchangeButton.Name = "exchangeButton";
         exchangeButton.Click += new EventHandler(ExchangeButton_Click);
         exchangeButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // filterBar
         // 
         filterBar.GripMargin = new Padding(0);
         filterBar.ImageScalingSize = new Size(15, 15);
         filterBar.Items.AddRange(new ToolStripItem[] {
            filterTextBox,
            filterBoxButton});
         resources.ApplyResources(filterBar, "filterBar");
         filterBar.Name = "filterBar";
         hlpProvider.SetShowHelp(filterBar, (bool)resources.GetObject("filterBar.ShowHelp"));
         // 
         // filterTextBox
         // 
         filterTextBox.BackColor = SystemColors.Info;
         filterTextBox.BorderStyle = BorderStyle.FixedSingle;
         filterTextBox.Dock = DockStyle.Left;
         resources.ApplyResources(filterTextBox, "filterTextBox");
         filterTextBox.ForeColor = SystemColors.GrayText;
         filterTextBox.HideSelection = false;
         filterTextBox.Margin = new Padding(0);
         filterTextBox.Name = "filterTextBox";
         filterTextBox.KeyDown += new KeyEventHandler(filterTextBox_KeyDown);
         filterTextBox.Click += new EventHandler(FilterTextBox_Click);
         filterTextBox.TextChanged += new EventHandler(FilterBox_TextChanged);
         // 
         // filterBoxButton
         // 
         filterBoxButton.BackColor = SystemColors.Control;
         filterBoxButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
         filterBoxButton.Dock = DockStyle.Right;
         filterBoxButton.Image = Resources.search;
         resources.ApplyResources(filterBoxButton, "filterBoxButton");
         filterBoxButton.Name = "filterBoxButton";
         filterBoxButton.Padding = new Padding(4, 0, 0, 0);
         filterBoxButton.Click += new EventHandler(FilterButton_Click);
         filterBoxButton.MouseHover += new EventHandler(MenuButton_Hover);
         // 
         // filterContextMenu
         // 
         filterContextMenu.BackColor = SystemColors.Control;
         filterContextMenu.Items.AddRange(new ToolStripItem[] {
            filterMenuItem1Undo,
            filterMenuSeparator1,
            filterMenuItem2Cut,
            filterMenuItem3Copy,
            filterMenuItem4Paste,
            filterMenuItem5Delete,
            filterMenuItem6SelectAll,
            filterMenuSeparator2,
            filterMenuItem7RightLeft});
         filterContextMenu.Name = "filterContextMenu";
         resources.ApplyResources(filterContextMenu, "filterContextMenu");
         // 
         // filterMenuItem1Undo
         // 
         filterMenuItem1Undo.Name = "filterMenuItem1Undo";
         resources.ApplyResources(filterMenuItem1Undo, "filterMenuItem1Undo");
         // 
         // filterMenuSeparator1
         // 
         filterMenuSeparator1.Name = "filterMenuSeparator1";
         resources.ApplyResources(filterMenuSeparator1, "filterMenuSeparator1");
         // 
         // filterMenuItem2Cut
         // 
         filterMenuItem2Cut.Name = "filterMenuItem2Cut";
         resources.ApplyResources(filterMenuItem2Cut, "filterMenuItem2Cut");
         // 
         // filterMenuItem3Copy
         // 
         filterMenuItem3Copy.Name = "filterMenuItem3Copy";
         resources.ApplyResources(filterMenuItem3Copy, "filterMenuItem3Copy");
         // 
         // filterMenuItem4Paste
         // 
         filterMenuItem4Paste.Name = "filterMenuItem4Paste";
         resources.ApplyResources(filterMenuItem4Paste, "filterMenuItem4Paste");
         // 
         // filterMenuItem5Delete
         // 
         filterMenuItem5Delete.Name = "filterMenuItem5Delete";
         resources.ApplyResources(filterMenuItem5Delete, "filterMenuItem5Delete");
         // 
         // filterMenuItem6SelectAll
         // 
         filterMenuItem6SelectAll.Name = "filterMenuItem6SelectAll";
         resources.ApplyResources(filterMenuItem6SelectAll, "filterMenuItem6SelectAll");
         // 
         // filterMenuSeparator2
         // 
         filterMenuSeparator2.Name = "filterMenuSeparator2";
         resources.ApplyResources(filterMenuSeparator2, "filterMenuSeparator2");
         // 
         // filterMenuItem7RightLeft
         // 
         filterMenuItem7RightLeft.Name = "filterMenuItem7RightLeft";
         resources.ApplyResources(filterMenuItem7RightLeft, "filterMenuItem7RightLeft");
         // 
         // filterMenuSeparator3
         // 
         filterMenuSeparator3.Name = "filterMenuSeparator3";
         resources.ApplyResources(filterMenuSeparator3, "filterMenuSeparator3");
         // 
         // toolTip
         // 
         toolTip.ShowAlways = true;
         // 
         // lbxDataColumn
         // 
         lbxDataColumn.AllowDrop = true;
         lbxDataColumn.ContextMenuStrip = mnsContext;
         resources.ApplyResources(lbxDataColumn, "lbxDataColumn");
         lbxDataColumn.DrawDragImage = true;
         lbxDataColumn.DrawMode = DrawMode.OwnerDrawFixed;
         lbxDataColumn.FormattingEnabled = true;
         hlpProvider.SetHelpNavigator(lbxDataColumn, (HelpNavigator)resources.GetObject("lbxDataColumn.HelpNavigator"));
         lbxDataColumn.Name = "lbxDataColumn";
         hlpProvider.SetShowHelp(lbxDataColumn, (bool)resources.GetObject("lbxDataColumn.ShowHelp"));
         lbxDataColumn.Tag2 = null;
         lbxDataColumn.MouseClick += new MouseEventHandler(lbxDataColumn_MouseClick);
         lbxDataColumn.DrawItem += new DrawItemEventHandler(lbxDataColumn_DrawItem);
         lbxDataColumn.DragDrop += new DragEventHandler(lbxDataColumn_DragDrop);
         lbxDataColumn.DragOver += new DragEventHandler(lbxDataColumn_DragOver);
         lbxDataColumn.MouseDown += new MouseEventHandler(lbxDataColumn_MouseDown);
         lbxDataColumn.MouseMove += new MouseEventHandler(lbxDataColumn_MouseMove);
         lbxDataColumn.MouseUp += new MouseEventHandler(lbxDataColumn_MouseUp);
         // 
         // DataTableViewPanelForm
         // 
         AutoScaleMode = AutoScaleMode.None;
         resources.ApplyResources(this, "$this");
         Controls.Add(lbxDataColumn);
         Controls.Add(filterBar);
         Controls.Add(stripMenuBar);
         FormBorderStyle = FormBorderStyle.SizableToolWindow;
         hlpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
         MainMenuStrip = stripMenuBar;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "DataTableViewPanelForm";
         hlpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
         ShowInTaskbar = false;
         FormClosing += new FormClosingEventHandler(DataTableViewPanelForm_FormClosing);
         Load += new EventHandler(DataTableViewPanelForm_Load);
         LocationChanged += new EventHandler(DataTableViewPanelForm_LocationChanged);
         SizeChanged += new EventHandler(DataTableViewPanelForm_SizeChanged);
         mnsContext.ResumeLayout(false);
         stripMenuBar.ResumeLayout(false);
         stripMenuBar.PerformLayout();
         filterBar.ResumeLayout(false);
         filterBar.PerformLayout();
         filterContextMenu.ResumeLayout(false);
         ResumeLayout(false);
         PerformLayout();
      }
    }
}
