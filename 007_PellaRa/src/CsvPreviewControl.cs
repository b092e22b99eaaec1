/*
 * Renders a scrollable preview of at most the first 100 rows of a DataTable, either as
 * delimiter-separated cells or as a character grid where the user places fixed column boundaries
 * with the mouse. The parser's FixedWidth flag picks the mode. Painting pnlMain dispatches to one
 * of two drawing routines, and each first calls GetColumnWidth to fill the shared per-column width
 * array. Layout uses one character cell size measured in the constructor, a three-character gutter
 * for row numbers, and a scroll offset that is the negation of the scrollbar values. Boundaries
 * are kept as a list of widths whose running sums are the boundary columns; mouse clicks and drags
 * edit this list and raise ColumnWidthListChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PrinoNex;

namespace PellaRa
{
    /// <summary>
    /// Hosts pnlMain, where all drawing and mouse handling happen. The two scrollbars are children
    /// of that panel, so the visible page is the panel's client size minus their extents.
    /// </summary>
    public class CsvPreviewControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Number of leading rows treated as skipped. Rows with an index below SkipDataRows - 1 are
        /// grayed, and the red data frontier is placed from this value. Setting it only stores the
        /// number and does not redraw.
        /// </summary>
        private int m_nSkipDataRows = 0;
        /// <summary>
        /// One-based row holding the header when SpecificRowHasHeader is set; the header's
        /// zero-based row index is SkipHeaderRows - 1.
        /// </summary>
        private int m_nSkipHeaderRows = 0;
        private bool m_fSpecificRowHasHeader = false;
        private CsvParser m_parser = null;
        private DataTable m_dt = null;

        /// <summary>
        /// Fixed-width boundaries stored as successive widths in characters, whose running sums are
        /// the boundary columns. For example, [5, 3, 4] marks columns 5, 8 and 12. Column 0 always
        /// counts as a boundary and is never stored.
        /// </summary>
        private List<int> m_lstnFixedColumnWidths;

        /// <summary>
        /// Pixel size of one character cell. It is the unit for the gutter, ruler ticks, row height
        /// and column hit testing. It stays 1x1 until the constructor measures the font.
        /// </summary>
        private SizeF m_sizeChar = new SizeF(1, 1);
        /// <summary>
        /// Pixel offset added to every drawn position. The scroll handlers set it to the negated
        /// scrollbar values, so scrolling right moves the content left.
        /// </summary>
        private Point m_posScrollOffset = new Point(0, 0);
        /// <summary>
        /// Per-column pixel widths rebuilt by GetColumnWidth. The draw loops index it by column, so
        /// GetColumnWidth must run before them in each paint.
        /// </summary>
        private float[] m_arClmWidth = null;

        #region Events
        public delegate void IZColumnWidthListChangedEventHandler(object _sender, EventArgs _e);
        /// <summary>
        /// Raised after a mouse click or drag has edited the fixed boundary list, so a listener can
        /// read FixedColumnWidths again.
        /// </summary>
        public event IZColumnWidthListChangedEventHandler ColumnWidthListChanged;
        #endregion Events
        #region Designer stuff
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.HScrollBar scbHorz;
        private System.Windows.Forms.VScrollBar scbVert;

        public System.Windows.Forms.Panel pnlMain;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the child controls, then measures ten digits in the control font and divides that
        /// width by ten to get an average character width. For example, a 70-pixel string gives
        /// 7-pixel cells. The wheel handler is attached to the control itself rather than to the
        /// panel.
        /// </summary>
        public CsvPreviewControl()
        {
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(this.pnlMain_MouseWheel);
            DoubleBuffered = true;

            m_lstnFixedColumnWidths = new List<int>();

            // Calculate size of character
            Graphics g = pnlMain.CreateGraphics();
            SizeF size = g.MeasureString("0123456789", Font);
            SizeChar = new SizeF(size.Width / 10, size.Height);
            g.Dispose();
        }
        #endregion
        #region Overridden methods
        /// <summary>
        /// Puts both scrollbars back at their minimum when the control is first loaded.
        /// </summary>
        protected override void OnLoad(EventArgs _e)
        {
            base.OnLoad(_e);

            scbHorz.Value = scbHorz.Minimum;
            scbVert.Value = scbVert.Minimum;
        }
        #endregion Overridden methods
        #region Protected methods
        /// <summary>
        /// Resets scrolling to the top-left and recomputes the scrollbar ranges. The offset is
        /// cleared here as well because it only follows the scrollbars through ValueChanged, and
        /// that event does not fire for a bar already at its minimum.
        /// </summary>
        public void Init()
        {
            scbHorz.Value = scbHorz.Minimum;
            scbVert.Value = scbVert.Minimum;
            m_posScrollOffset = new Point(0, 0);
            InitScrollbars();
        }
        /// <summary>
        /// Raises ColumnWidthListChanged if there are subscribers. The mouse-up handler calls it
        /// after every boundary edit.
        /// </summary>
        public void SignalColumnWidthListChanged()
        {
            if (ColumnWidthListChanged != null)
            {
                ColumnWidthListChanged(this, EventArgs.Empty);
            }
        }
        #endregion Protected methods
        #region Public methods
        /// <summary>
        /// Call this after changing DataTable, Parser or the skip settings. Their setters only
        /// store values, so this recomputes the content size and scrollbar ranges and schedules a
        /// repaint.
        /// </summary>
        public void Repaint()
        {
            InitScrollbars();
            pnlMain.Invalidate();
        }
        #endregion Public methods
        #region Drawing functions
        /// <summary>
        /// Delimiter mode. Each cell is drawn at its measured width plus a 2-pixel gap, the same
        /// gap GetColumnWidth adds to its total, so the scrollbar range matches what is drawn.
        /// </summary>
        protected void DrawDelimiterCharMode(Graphics _g)
        {
            if (DesignMode)
            {
                return;
            }

            using (Brush brsBackground = new SolidBrush(SystemColors.ControlLightLight))
            {
                using (Brush brsNormal = new SolidBrush(Color.Black))
                {
                    using (Brush brsHeader = new SolidBrush(Color.MediumBlue))
                    {
                        using (Brush brsSkipHeader = new SolidBrush(Color.DarkGray))
                        {
                            using (Brush brsSkipData = new SolidBrush(Color.DarkGray))
                            {
                                using (Pen penHeaderFrontier = new Pen(SystemColors.Highlight))
                                {
                                    using (Pen penDataFrontier = new Pen(Color.Red))
                                    {
                                        using (Font fntBold = new Font(Font.FontFamily, Font.Size, FontStyle.Bold))
                                        {
                                            // Paint background
                                            _g.FillRectangle(brsBackground, pnlMain.ClientRectangle);

                                            // The background is painted even without a table, so
                                            // the panel never keeps stale content.
                                            if (m_dt == null)
                                            {
                                                return;
                                            }

                                            // Only the first 100 rows are drawn, the same rows
                                            // GetColumnWidth measures.
                                            int nRowCount = Math.Min(100, m_dt.Rows.Count);
                                            int nColumnCount = m_dt.Columns.Count;

                                            // Fills m_arClmWidth with current values
                                            GetColumnWidth(_g);

                                            // Columns start after a three-character gutter holding
                                            // the row numbers. A vertical separator is drawn one
                                            // pixel left of each column start.
                                            float y = m_posScrollOffset.Y;
                                            float x = SizeChar.Width * 3 + m_posScrollOffset.X;
                                            for (int iClm = 0; iClm < nColumnCount; iClm++)
                                            {
                                                _g.DrawLine(penHeaderFrontier, x - 1, 0, x - 1, ClientSize.Height);
                                                x += m_arClmWidth[iClm] + 2;
                                            }

                                            for (int iRow = 0; iRow < nRowCount; ++iRow)
                                            {
                                                // With a header set, a gap of one and a half lines
                                                // goes above the header row. For example, with
                                                // SkipHeaderRows 2 and 16-pixel lines, row index 1
                                                // is drawn at y = 16 + 24 = 40 instead of 16.
                                                if (SpecificRowHasHeader && iRow == SkipHeaderRows - 1)
                                                {
                                                    y += SizeChar.Height * 3 / 2;
                                                }

                                                // Print row number
                                                _g.DrawString((iRow + 1).ToString(), Font, brsNormal, m_posScrollOffset.X, y);

                                                DataRow row = m_dt.Rows[iRow];
                                                x = SizeChar.Width * 3 + m_posScrollOffset.X;
                                                for (int iClm = 0; iClm < nColumnCount; ++iClm)
                                                {
                                                    string str = row[iClm].ToString();
                                                    // Tabs are drawn as spaces.
                                                    str = str.Replace('\t', ' ');
                                                    Brush brs = brsNormal;
                                                    Font font = Font;
                                                    // Rows before SkipDataRows - 1 are gray. The header
                                                    // checks below run afterwards and override this, so
                                                    // the header row is always blue and bold.
                                                    if (iRow < SkipDataRows - 1)
                                                    {
                                                        brs = brsSkipData;
                                                    }
                                                    if (SpecificRowHasHeader)
                                                    {
                                                        if (iRow == SkipHeaderRows - 1)
                                                        {
                                                            brs = brsHeader;
                                                            font = fntBold;
                                                        }
                                                        else if (iRow < SkipHeaderRows - 1)
                                                        {
                                                            brs = brsSkipHeader;
                                                        }
                                                    }

                                                    _g.DrawString(str, font, brs, x, y);

                                                    x += m_arClmWidth[iClm] + 2;
                                                }

                                                y += SizeChar.Height;
                                            }
                                            if (SpecificRowHasHeader)
                                            {
                                                // The header separator sits two pixels below
                                                // SkipHeaderRows full lines, measured from the
                                                // scrolled top.
                                                y = m_posScrollOffset.Y + (SizeChar.Height * SkipHeaderRows) + 2;
                                                _g.DrawLine(penHeaderFrontier, 0, y, ClientSize.Width, y);
                                            }
                                            if (SkipDataRows > 0)
                                            {
                                                // Red data frontier. For example, SkipDataRows 3, no
                                                // header and 16-pixel lines give y = 32, the top of
                                                // the third drawn row.
                                                y = m_posScrollOffset.Y;
                                                if (SpecificRowHasHeader)
                                                {
                                                    y += SizeChar.Height * 3 / 2;
                                                }
                                                y += SizeChar.Height * (SkipDataRows - 1);
                                                _g.DrawLine(penDataFrontier, 0, y, ClientSize.Width, y);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed-width mode. It draws a ruler band two lines tall, then optional column names, then
        /// the rows. The boundary lines come from the fixed list, not from the table's columns.
        /// </summary>
        protected void DrawFixedColumnWidthMode(Graphics _g)
        {
            if (DesignMode)
            {
                return;
            }

            using (Brush brsItem = new SolidBrush(SystemColors.ControlLightLight))
            {
                using (Brush brsFont = new SolidBrush(Color.Black))
                {
                    using (Pen penClmFrontier = new Pen(SystemColors.Highlight))
                    {
                        using (Pen penDataFrontier = new Pen(Color.Red))
                        {
                            // Paint background
                            _g.FillRectangle(brsItem, pnlMain.ClientRectangle);

                            // Unlike delimiter mode, a table with no columns also stops here,
                            // after the background is painted.
                            if (m_dt == null || m_dt.Columns.Count == 0)
                            {
                                return;
                            }

                            int nRowCount = Math.Min(100, m_dt.Rows.Count);
                            int nColumnCount = m_dt.Columns.Count;

                            // Fills m_arClmWidth with current values
                            GetColumnWidth(_g);

                            // Paint column numbers
                            float y = 2 * SizeChar.Height;
                            DrawRuler(_g, 0, 0, pnlMain.ClientSize.Width, y);

                            // Set drawing clip
                            _g.SetClip(new RectangleF(0, y, ClientSize.Width, ClientSize.Height));

                            // Draw header
                            float x = SizeChar.Width * 3 + m_posScrollOffset.X;
                            // Content starts one pixel below the ruler band and is shifted by the
                            // vertical scroll offset.
                            y = m_posScrollOffset.Y + (2 * SizeChar.Height) + 1;
                            for (int iClm = 0; iClm < nColumnCount; ++iClm)
                            {
                                // Column names come from the DataTable's column names, not from a
                                // data row, and are drawn only when a header is flagged. x still
                                // advances when names are skipped.
                                if (SpecificRowHasHeader)
                                {
                                    string str = m_dt.Columns[iClm].ColumnName;
                                    _g.DrawString(str, Font, brsFont, (x + 1), y);
                                }
                                x += m_arClmWidth[iClm];
                            }

                            // Draw column frontier
                            x = SizeChar.Width * 3 + m_posScrollOffset.X;
                            // Boundary lines follow the running sums of the fixed list, converted
                            // from characters to pixels. The extra line after the loop closes the
                            // last field; with an empty list only the line at column 0 is drawn.
                            for (int i = 0; i < m_lstnFixedColumnWidths.Count; ++i)
                            {
                                _g.DrawLine(penClmFrontier, x, 0, x, ClientSize.Height);
                                x += (SizeChar.Width * m_lstnFixedColumnWidths[i]);
                            }
                            _g.DrawLine(penClmFrontier, x, 0, x, ClientSize.Height);

                            // Leaves the same one-and-a-half-line gap below the column names
                            // before the data rows.
                            if (SpecificRowHasHeader)
                            {
                                y += SizeChar.Height * 3 / 2;
                            }

                            for (int iRow = 0; iRow < nRowCount; ++iRow)
                            {
                                // Paint row number
                                _g.DrawString((iRow + SkipDataRows + 1).ToString(), Font, brsFont, m_posScrollOffset.X, y);

                                DataRow row = m_dt.Rows[iRow];
                                x = SizeChar.Width * 3 + m_posScrollOffset.X;
                                for (int iClm = 0; iClm < nColumnCount; ++iClm)
                                {
                                    string str = row[iClm].ToString();
                                    _g.DrawString(str, Font, brsFont, (x + 1), y);
                                    x += m_arClmWidth[iClm];
                                }

                                y += SizeChar.Height;
                            }
                            if (SpecificRowHasHeader)
                            {
                                // The header separator sits one line plus three pixels below the
                                // ruler band, under the column names.
                                y = m_posScrollOffset.Y + SizeChar.Height + 2 + (2 * SizeChar.Height) + 1;
                                _g.DrawLine(penClmFrontier, 0, y, ClientSize.Width, y);
                            }
                            if (SkipDataRows > 0)
                            {
                                // The red frontier lies SkipDataRows lines below the content top,
                                // plus the header gap when a header is shown.
                                y = m_posScrollOffset.Y + (2 * SizeChar.Height) + 1;
                                if (SpecificRowHasHeader)
                                {
                                    y += SizeChar.Height * 3 / 2;
                                }
                                y += SizeChar.Height * SkipDataRows;
                                _g.DrawLine(penDataFrontier, 0, y, ClientSize.Width, y);
                            }
                        }
                    }
                }
            }

            DumpFixedColumnWidthList("DrawFixedColumnWidthMode");
        }

        /// <summary>
        /// Draws one tick per character cell, starting at the first column start and stopping once
        /// x passes _cx. Every 10th cell gets a tall tick with a centered number, every 5th a
        /// medium tick, and the rest a short tick. Tick heights are fractions of the line height,
        /// and every tick ends two pixels above the band's bottom. The numbers are cell indexes
        /// from column 0, so they scroll with the content.
        /// </summary>
        protected void DrawRuler(Graphics _g, float _x, float _y, float _cx, float _cy)
        {
            using (Brush brsFont = new SolidBrush(Color.Black))
            {
                using (Brush brsItem = new SolidBrush(SystemColors.ControlLight))
                {
                    using (Pen penTick = new Pen(SystemColors.ControlDark))
                    {
                        _g.FillRectangle(brsItem, _x, _y, _cx, _cy);

                        float x = SizeChar.Width * 3 + m_posScrollOffset.X;
                        for (int i = 0; x <= _cx; ++i)
                        {
                            // Set the tick size
                            float y = SizeChar.Height * 0.3f;

                            // Draw one
                            if (i % 10 == 0)
                            {
                                y = SizeChar.Height * 0.7f;
                                StringFormat sf = new StringFormat();
                                sf.Alignment = StringAlignment.Center;
                                sf.LineAlignment = StringAlignment.Far;
                                _g.DrawString(i.ToString(), Font, brsFont, x, _cy - SizeChar.Height, sf);
                            }
                            else if (i % 10 == 5)
                            {// Draw five
                                y = SizeChar.Height * 0.5f;
                            }

                            // Draw a tick mark
                            _g.DrawLine(penTick, x, _cy - y - 2, x, _cy - 2);

                            // Increment
                            x += SizeChar.Width;
                        }
                    }
                }
            }
        }
        #endregion Drawing functions
        #region Event handlers
        /// <summary>
        /// The scrollbar value becomes a negative offset; drawing adds it, so the content moves
        /// opposite to the thumb.
        /// </summary>
        private void scbHorz_ValueChanged(object _sender, EventArgs _e)
        {
            m_posScrollOffset.X = -scbHorz.Value;
            pnlMain.Invalidate();
        }

        /// <summary>
        /// Same as the horizontal handler, for the vertical offset.
        /// </summary>
        private void scbVert_ValueChanged(object _sender, EventArgs _e)
        {
            m_posScrollOffset.Y = -scbVert.Value;
            pnlMain.Invalidate();
        }
        #endregion Event handlers
        #region Helper functions
        /// <summary>
        /// Sizes the scrollbars from the content size that GetColumnWidth returns, which also
        /// refreshes the width array. This must run again whenever the data, the mode or the panel
        /// size changes.
        /// </summary>
        public void InitScrollbars()
        {
            Graphics g = pnlMain.CreateGraphics();

            // Fills m_arClmWidth with current values
            Size size = GetColumnWidth(g);
            g.Dispose();

            // The page excludes the scrollbar extents because both bars sit inside pnlMain.
            int cxPage = pnlMain.ClientSize.Width - scbVert.Width;
            int cyPage = pnlMain.ClientSize.Height - scbHorz.Height;

            int cx = size.Width;

            // Content that fits the page disables the bar, and Maximum 0 leaves it with no range.
            if (cxPage >= cx)
            {
                scbHorz.Maximum = 0;
                scbHorz.Enabled = false;
            }
            else
            {
                scbHorz.Enabled = true;
                int xPos = scbHorz.Value;
                if (xPos > scbHorz.Maximum)
                {
                    m_posScrollOffset.X -= scbHorz.Maximum - xPos;
                }
                // Step sizes scale with the overflow. For example, 1000 pixels of content in a
                // 600-pixel page give LargeChange 50 and SmallChange 10. Maximum is the whole
                // content width.
                scbHorz.LargeChange = (cx - cxPage) / 8;
                scbHorz.SmallChange = (cx - cxPage) / 40;
                scbHorz.Maximum = cx;
            }

            int cy = size.Height;

            if (cyPage >= cy)
            {
                scbVert.Maximum = 0;
                scbVert.Enabled = false;
            }
            else
            {
                scbVert.Enabled = true;
                int yPos = scbVert.Value;
                if (yPos > scbVert.Maximum)
                {
                    m_posScrollOffset.Y -= scbVert.Maximum - yPos;
                }
                // Vertical paging works in lines: eight lines per large step and one line per
                // small step.
                scbVert.LargeChange = Convert.ToInt32(SizeChar.Height * 8);
                scbVert.SmallChange = Convert.ToInt32(SizeChar.Height);
                scbVert.Maximum = cy;
            }

        }
        #endregion Helper functions
        #region pnlMain event handlers
        /// <summary>
        /// Drag state. m_nClmMoving is the boundary column grabbed on mouse down,
        /// m_nClmPaintedWhileMoving is the column where the drag marker is drawn (-1 for none), and
        /// m_fClmMoving tells whether a drag is active.
        /// </summary>
        int m_nClmMoving = -1;
        int m_nClmPaintedWhileMoving = -1;
        bool m_fClmMoving = false;

        /// <summary>
        /// Hit testing works in character cells. The pointer is turned into content coordinates,
        /// the gutter is removed, and the result is rounded to the nearest cell edge. For example,
        /// x 47 with 7-pixel cells and no scroll gives (47 - 21) / 7 = 3.7, so column 4. Pressing
        /// on an existing boundary starts a drag.
        /// </summary>
        private void pnlMain_MouseDown(object _sender, MouseEventArgs _e)
        {
            if (FixedWidth)
            {
                Point pos = new Point(_e.X - m_posScrollOffset.X, _e.Y - m_posScrollOffset.Y);
                int iClm = Convert.ToInt32((pos.X - SizeChar.Width * 3) / SizeChar.Width);
                if (iClm >= 0)
                {
                    if (FixedColumnContains(iClm))
                    {
                        m_fClmMoving = true;
                        m_nClmMoving = iClm;
                    }
                }
            }
        }

        /// <summary>
        /// While dragging, this draws a marker line at the hovered column on a temporary Graphics,
        /// without a full repaint. The previous marker is erased by drawing over it in the panel's
        /// background color. The split cursor shows whenever the pointer is over a boundary,
        /// including column 0.
        /// </summary>
        private void pnlMain_MouseMove(object _sender, MouseEventArgs _e)
        {
            bool fVSplit = false;
            if (FixedWidth)
            {
                Point pos = new Point(_e.X - m_posScrollOffset.X, _e.Y - m_posScrollOffset.Y);
                int iClm = Convert.ToInt32((pos.X - SizeChar.Width * 3) / SizeChar.Width);
                if (m_fClmMoving && iClm >= 0 && iClm != m_nClmPaintedWhileMoving)
                {
                    Graphics g = pnlMain.CreateGraphics();
                    using (Pen penBackground = new Pen(SystemColors.Control))
                    {
                        using (Pen penFrontier = new Pen(SystemColors.ControlLightLight))
                        {
                            float y = 2 * SizeChar.Height;
                            // The clip keeps the marker out of the ruler band.
                            g.SetClip(new RectangleF(0, y, ClientSize.Width, ClientSize.Height));

                            if (m_nClmPaintedWhileMoving != -1)
                            {
                                float x = SizeChar.Width * (m_nClmPaintedWhileMoving + 3) + m_posScrollOffset.X;
                                g.DrawLine(penFrontier, x - 1, 0, x - 1, ClientSize.Height);
                            }
                            float x1 = SizeChar.Width * (iClm + 3) + m_posScrollOffset.X;
                            g.DrawLine(penBackground, x1 - 1, 0, x1 - 1, ClientSize.Height);
                            m_nClmPaintedWhileMoving = iClm;
                        }
                    }
                    g.Dispose();
                }
                if (FixedColumnContains(iClm))
                {
                    fVSplit = true;
                }
            }
            Cursor = (fVSplit) ? Cursors.VSplit : Cursors.Default;
        }

        /// <summary>
        /// Edits the boundary list. Ending a drag removes the grabbed boundary and inserts one at
        /// the release column, unless the mouse is released where it started, so a press and
        /// release on one boundary deletes it. Without a drag, releasing on a boundary removes it,
        /// and releasing at any other column from 0 up adds one.
        /// </summary>
        private void pnlMain_MouseUp(object _sender, MouseEventArgs _e)
        {
            if (FixedWidth)
            {
                Point pos = new Point(_e.X - m_posScrollOffset.X, _e.Y - m_posScrollOffset.Y);
                int iClm = Convert.ToInt32((pos.X - SizeChar.Width * 3) / SizeChar.Width);
                bool fInsertCol = true;
                bool fSignal = false;

                if (m_fClmMoving)
                {
                    // Erases the last drag marker before the list changes and the panel repaints.
                    if (m_nClmPaintedWhileMoving != -1)
                    {
                        Graphics g = pnlMain.CreateGraphics();
                        using (Pen penFrontier = new Pen(SystemColors.ControlLightLight))
                        {
                            float y = 2 * SizeChar.Height;
                            g.SetClip(new RectangleF(0, y, ClientSize.Width, ClientSize.Height));

                            float x = SizeChar.Width * (m_nClmPaintedWhileMoving + 3) + m_posScrollOffset.X;
                            g.DrawLine(penFrontier, x - 1, 0, x - 1, ClientSize.Height);
                            m_nClmPaintedWhileMoving = -1;
                        }
                        g.Dispose();
                    }

                    RemoveColumnFromFixedColumnWidthList(m_nClmMoving);
                    fSignal = true;

                    // stop
                    m_fClmMoving = false;

                    // Releasing on the grabbed column leaves the boundary deleted. Releasing on
                    // another existing boundary inserts nothing new, because the insert finds it
                    // already registered.
                    fInsertCol = (m_nClmMoving != iClm);
                    m_nClmMoving = -1;
                }
                else if (FixedColumnContains(iClm))
                {
                    RemoveColumnFromFixedColumnWidthList(iClm);
                    fSignal = true;
                    fInsertCol = false;
                }

                if (fInsertCol && iClm >= 0)
                {
                    InsertColumnInFixedColumnWidthList(iClm);
                    fSignal = true;
                }

                // Listeners are notified and the panel repaints only when the list was actually
                // edited.
                if (fSignal)
                {
                    SignalColumnWidthListChanged();
                    pnlMain.Invalidate();
                }
            }
        }

        /// <summary>
        /// Each wheel notch moves one SmallChange, clamped to the scrollbar range. Setting Value
        /// also raises ValueChanged, which sets the same offset.
        /// </summary>
        private void pnlMain_MouseWheel(object _sender, MouseEventArgs _e)
        {
            if (_e.Delta < 0)
            {
                scbVert.Value = Math.Min(scbVert.Value + scbVert.SmallChange, scbVert.Maximum);
            }
            else
            {
                scbVert.Value = Math.Max(scbVert.Value - scbVert.SmallChange, scbVert.Minimum);
            }
            m_posScrollOffset.Y = -scbVert.Value;
            pnlMain.Invalidate();
        }

        /// <summary>
        /// A resize changes the page size, so the scrollbar ranges are recomputed.
        /// </summary>
        private void pnlMain_SizeChanged(object _sender, EventArgs _e)
        {
            if (DesignMode)
            {
                return;
            }

            InitScrollbars();
            pnlMain.Invalidate();
        }

        /// <summary>
        /// The parser's FixedWidth flag picks the drawing mode on every paint.
        /// </summary>
        private void pnlMain_Paint(object _sender, PaintEventArgs _e)
        {
            if (FixedWidth)
            {
                DrawFixedColumnWidthMode(_e.Graphics);
            }
            else
            {
                DrawDelimiterCharMode(_e.Graphics);
            }
        }
        #endregion pnlMain event handlers
        #region Column info track functions
        /// <summary>
        /// Fills m_arClmWidth from at most the first 100 rows and returns the total content size in
        /// pixels. The width is the three-character gutter plus every column width and gap. The
        /// array is left untouched when there is no table or it has no columns.
        /// </summary>
        public Size GetColumnWidth(Graphics _g)
        {
            int nRows = (m_dt == null) ? 0 : Math.Min(100, m_dt.Rows.Count);
            float cx = SizeChar.Width * 3;
            // Height is one line per measured row plus half a line of margin. For example, 100
            // rows of 16 pixels give 1608.
            float cy = SizeChar.Height * nRows + SizeChar.Height / 2;

            if (m_dt != null && m_dt.Columns.Count > 0)
            {
                int cColumns = (m_dt == null) ? 1 : Math.Max(1, m_dt.Columns.Count);
                // Delimiter mode adds a 2-pixel gap per column to the width. Fixed mode adds the
                // two-line ruler band to the height and no gap.
                float delta = 2;
                if (FixedWidth)
                {
                    cy += 2 * SizeChar.Height;
                    delta = 0;
                }

                m_arClmWidth = new float[cColumns];
                if (m_dt != null)
                {
                    // With a header flagged, each column is at least two characters wide.
                    if (SpecificRowHasHeader)
                    {
                        for (int iColumn = 0; iColumn < cColumns; ++iColumn)
                        {
                            m_arClmWidth[iColumn] = SizeChar.Width * 2;
                        }
                    }
                    for (int iRow = 0; iRow < nRows; ++iRow)
                    {
                        DataRow row = m_dt.Rows[iRow];
                        bool fHeader = false;
                        // Rows above the header, and some rows above the data start, count as
                        // header-like. They are measured on at most 16 characters, so long
                        // preamble text does not widen the columns.
                        if (SpecificRowHasHeader && iRow < SkipHeaderRows - 1)
                        {
                            fHeader = true;
                        }
                        if (iRow < SkipDataRows - 1 && SpecificRowHasHeader && iRow != SkipHeaderRows)
                        {
                            fHeader = true;
                        }
                        for (int iColumn = 0; iColumn < cColumns; ++iColumn)
                        {
                            string str = row[iColumn].ToString();
                            if (fHeader && str.Length > 16)
                            {
                                str = str.Substring(0, 16);
                            }

                            float x = 0;
                            // Fixed mode uses the character count times the cell width; delimiter
                            // mode measures the text in the control font.
                            if (FixedWidth)
                            {
                                x = str.Length * SizeChar.Width;
                            }
                            else
                            {
                                x = _g.MeasureString(str, Font).Width;
                            }

                            m_arClmWidth[iColumn] = Math.Max(m_arClmWidth[iColumn], x);
                        }
                    }

                    foreach (float width in m_arClmWidth)
                    {
                        cx += width + delta;
                    }
                }
            }

            return new SizeF(cx, cy).ToSize();
        }

        /// <summary>
        /// Tells whether a character column is a boundary: column 0 always is, and other columns
        /// are checked against the running sums. With [5, 3, 4], column 8 returns true and column 6
        /// returns false.
        /// </summary>
        protected bool FixedColumnContains(int _iClm)
        {
            if (_iClm == 0)
            {
                return true;
            }

            int cSum = 0;
            for (int i = 0; i < m_lstnFixedColumnWidths.Count; ++i)
            {
                cSum += m_lstnFixedColumnWidths[i];
                if (cSum == _iClm)
                {
                    return true;
                }
            }

            return false;
        }

        protected void DumpFixedColumnWidthList(string _str)
        {
            string str = string.Format("{0}:  Count={1} [", _str, m_lstnFixedColumnWidths.Count);
            int cSum = 0;
            for (int i = 0; i < m_lstnFixedColumnWidths.Count; ++i)
            {
                cSum += m_lstnFixedColumnWidths[i];
                str += string.Format("{0}", cSum);
                if (i < m_lstnFixedColumnWidths.Count - 1)
                {
                    str += ", ";
                }
            }
            str += "]";
        }

        /// <summary>
        /// Adds a boundary by splitting the width it falls in. With [5, 7], inserting 8 shrinks 7
        /// to 3 and adds 4 after it, giving [5, 3, 4]. An existing boundary or column 0 leaves the
        /// list unchanged.
        /// </summary>
        protected void InsertColumnInFixedColumnWidthList(int _iClm)
        {
            if (_iClm == 0)
            {
                return;
            }

            int cSum = 0;
            for (int i = 0; i < m_lstnFixedColumnWidths.Count; ++i)
            {
                cSum += m_lstnFixedColumnWidths[i];
                if (cSum >= _iClm)
                {
                    if (cSum == _iClm)
                    {
                        // Column already registered
                        return;
                    }

                    // Adjust the last entry
                    m_lstnFixedColumnWidths[i] -= (cSum - _iClm);

                    // When the split entry is the last one, the remainder is appended; otherwise
                    // it is inserted right after the split entry.
                    if (i >= m_lstnFixedColumnWidths.Count - 1)
                    {
                        m_lstnFixedColumnWidths.Add(cSum - _iClm);
                    }
                    else
                    {
                        m_lstnFixedColumnWidths.Insert(i + 1, (cSum - _iClm));

                    }
                    return;
                }
            }

            // A column past the last boundary appends the distance to it. For example, inserting
            // 15 into [5, 7] gives [5, 7, 3].
            if (cSum < _iClm)
            {
                m_lstnFixedColumnWidths.Add(_iClm - cSum);
            }
        }

        /// <summary>
        /// Removes a boundary by merging its width with the next one, so later boundaries keep
        /// their columns. For example, removing 5 from [5, 3, 4] gives [8, 4]. The last boundary is
        /// simply dropped, and a column that is not a boundary changes nothing.
        /// </summary>
        protected void RemoveColumnFromFixedColumnWidthList(int _iClm)
        {
            if (_iClm == 0)
            {
                return;
            }

            int cSum = 0;
            for (int i = 0; i < m_lstnFixedColumnWidths.Count; ++i)
            {
                cSum += m_lstnFixedColumnWidths[i];
                if (cSum == _iClm)
                {
                    int width = m_lstnFixedColumnWidths[i];
                    if (i < m_lstnFixedColumnWidths.Count - 1)
                    {
                        // adjust next entry
                        width += m_lstnFixedColumnWidths[i + 1];
                        m_lstnFixedColumnWidths.RemoveAt(i + 1);

                        // adjust current entry
                        m_lstnFixedColumnWidths[i] = width;
                    }
                    else
                    {
                        m_lstnFixedColumnWidths.RemoveAt(i);
                    }
                    return;
                }
            }
        }
        #endregion Column info track functions
        #region Public accessors
        public int SkipDataRows
        {
            get { return m_nSkipDataRows; }
            set { m_nSkipDataRows = value; }
        }

        public int SkipHeaderRows
        {
            get { return m_nSkipHeaderRows; }
            set { m_nSkipHeaderRows = value; }
        }

        public bool SpecificRowHasHeader
        {
            get { return m_fSpecificRowHasHeader; }
            set { m_fSpecificRowHasHeader = value; }
        }

        [Browsable(false)]
        public CsvParser Parser
        {
            get { return m_parser; }
            set { m_parser = value; }
        }

        [Browsable(false)]
        public DataTable DataTable
        {
            get { return m_dt; }
            set { m_dt = value; }
        }

        /// <summary>
        /// Returns the live list, so a caller's changes to it move the boundaries directly. Setting
        /// it makes the control edit the caller's list from then on.
        /// </summary>
        [Browsable(false)]
        public List<int> FixedColumnWidths
        {
            get { return m_lstnFixedColumnWidths; }
            set { m_lstnFixedColumnWidths = value; }
        }

        [Browsable(false)]
        protected SizeF SizeChar
        {
            get { return m_sizeChar; }
            set { m_sizeChar = value; }
        }

        /// <summary>
        /// Without a parser the control uses delimiter mode.
        /// </summary>
        [Browsable(false)]
        protected bool FixedWidth
        {
            get { return (m_parser != null) ? m_parser.FixedWidth : false; }
        }
        #endregion Public accessors
        #region Designer-generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CsvPreviewControl));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.scbVert = new System.Windows.Forms.VScrollBar();
            this.scbHorz = new System.Windows.Forms.HScrollBar();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlMain.Controls.Add(this.scbVert);
            this.pnlMain.Controls.Add(this.scbHorz);
            this.pnlMain.ForeColor = System.Drawing.Color.Black;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            this.pnlMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.pnlMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            this.pnlMain.SizeChanged += new System.EventHandler(this.pnlMain_SizeChanged);
            // 
            // scbVert
            // 
            resources.ApplyResources(this.scbVert, "scbVert");
            this.scbVert.Name = "scbVert";
            this.scbVert.ValueChanged += new System.EventHandler(this.scbVert_ValueChanged);
            // 
            // scbHorz
            // 
            resources.ApplyResources(this.scbHorz, "scbHorz");
            this.scbHorz.Name = "scbHorz";
            this.scbHorz.ValueChanged += new System.EventHandler(this.scbHorz_ValueChanged);
            // 
            // CsvPreviewControl
            // 
            this.Controls.Add(this.pnlMain);
            this.DoubleBuffered = true;
            resources.ApplyResources(this, "$this");
            this.Name = "CsvPreviewControl";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
