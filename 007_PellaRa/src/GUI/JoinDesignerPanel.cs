using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;
using PellaRa.Logic;

namespace PellaRa.GUI
{
    /// <summary>
    /// The drawing area of the join designer. It holds one movable DataTableViewPanelForm per
    /// table of the join designer manager and draws a line with a marker for every key pair of
    /// every join between them. Clicking a marker opens the join's properties.
    /// </summary>
    public partial class JoinDesignerPanel : Panel
    {
        /// <summary>
        /// Default size and spacing of a table panel that has no stored position yet.
        /// </summary>
        private const int c_cxPanelDefault = 200;
        private const int c_cyPanelDefault = 260;
        private const int c_cxyPanelSpacing = 60;

        private readonly List<DataTableViewPanelForm> m_lstPanels = new List<DataTableViewPanelForm>();
        private readonly List<DataJoinDrawInfo> m_lstJoinDrawInfos = new List<DataJoinDrawInfo>();
        private DataJoinDrawInfo m_infoJoinDrawHover;
        private IJoinDesignerManager m_mngr;

        public JoinDesignerPanel()
        {
            InitializeComponent();
            // The join lines are painted on every move of a table panel, so painting is buffered
            // to avoid flicker.
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>
        /// The manager whose tables and joins are shown. Setting it drops the current panels.
        /// </summary>
        public IJoinDesignerManager JoinDesignerManager
        {
            get { return m_mngr; }
            set
            {
                if (m_mngr != null)
                    m_mngr.JoinChanged -= JoinDesignerManager_JoinChanged;
                RemoveAllPanels();
                m_mngr = value;
                if (m_mngr != null)
                    m_mngr.JoinChanged += JoinDesignerManager_JoinChanged;
            }
        }

        /// <summary>
        /// The table panels in the order they were added.
        /// </summary>
        public IList<DataTableViewPanelForm> DataTableViewPanelForms
        {
            get { return m_lstPanels.AsReadOnly(); }
        }

        /// <summary>
        /// Creates a panel for every table of the manager and the drawing information of all its
        /// joins.
        /// </summary>
        public void InitData()
        {
            RemoveAllPanels();
            if (m_mngr == null)
                return;

            SuspendLayout();
            foreach (IDataTableInfo infoDataTable in m_mngr.DataTableInfoList)
            {
                AddPanel(infoDataTable);
            }
            ResumeLayout();

            RefreshJoins();
        }

        /// <summary>
        /// Shows a table in its own panel. A table with a stored position and size gets them back;
        /// a new table is placed to the right of the existing panels, or in a new row when the
        /// visible area is full.
        /// </summary>
        public DataTableViewPanelForm AddPanel(IDataTableInfo _infoDataTable)
        {
            var frm = new DataTableViewPanelForm(this, m_mngr, _infoDataTable);
            bool fStoredPosition = _infoDataTable.X >= 0 && _infoDataTable.Y >= 0;
            bool fStoredSize = _infoDataTable.CX > 0 && _infoDataTable.CY > 0;

            Size size = fStoredSize ? new Size(_infoDataTable.CX, _infoDataTable.CY)
                                    : new Size(c_cxPanelDefault, c_cyPanelDefault);
            Point location = fStoredPosition ? new Point(_infoDataTable.X, _infoDataTable.Y)
                                             : GetFreeLocation(size);

            m_lstPanels.Add(frm);
            frm.Size = size;
            frm.Location = location;
            frm.Show();
            frm.BringToFront();

            return frm;
        }

        private Point GetFreeLocation(Size _size)
        {
            int x = c_cxyPanelSpacing;
            int y = c_cxyPanelSpacing;
            foreach (DataTableViewPanelForm frm in m_lstPanels)
            {
                x = Math.Max(x, frm.Right + c_cxyPanelSpacing);
            }

            // A panel that would end beyond the visible width starts a new row below all panels.
            if (m_lstPanels.Count > 0 && x + _size.Width > ClientSize.Width)
            {
                x = c_cxyPanelSpacing;
                foreach (DataTableViewPanelForm frm in m_lstPanels)
                {
                    y = Math.Max(y, frm.Bottom + c_cxyPanelSpacing);
                }
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Called by a table panel when the user closed it: the table and every join that uses it
        /// leave the definition.
        /// </summary>
        public void RemovePanel(DataTableViewPanelForm _frm)
        {
            m_lstPanels.Remove(_frm);
            m_lstJoinDrawInfos.RemoveAll(info => info.DataTableViewPanelFormPrimary == _frm ||
                                                 info.DataTableViewPanelFormSecondary == _frm);
            if (_frm.DataTableInfo != null)
            {
                m_mngr.RemoveDataTableInfo(_frm.DataTableInfo);
            }

            m_mngr.SignalJoinChanged();
            Invalidate();
        }

        /// <summary>
        /// Shows a join created in a table panel. The join and its key pair are added to the
        /// manager's lists where they are not yet part of them.
        /// </summary>
        public void AddNewJoin(IDataJoinInfo _infoDataJoin, DataJoinInfoItem _itemJoin, bool _fSignalJoinChanged)
        {
            if (_infoDataJoin == null)
                return;

            if (_itemJoin != null && !_infoDataJoin.JoinInfoItems.Contains(_itemJoin))
            {
                _infoDataJoin.JoinInfoItems.Add(_itemJoin);
            }
            if (!m_mngr.DataJoinInfoList.Contains(_infoDataJoin))
            {
                m_mngr.DataJoinInfoList.Add(_infoDataJoin);
            }

            RefreshJoins();

            if (_fSignalJoinChanged)
            {
                m_mngr.SignalJoinChanged();
            }
            Invalidate();
        }

        /// <summary>
        /// Rebuilds the drawing information from the manager's joins: one entry per key pair whose
        /// two tables are shown.
        /// </summary>
        private void RefreshJoins()
        {
            m_lstJoinDrawInfos.Clear();
            m_infoJoinDrawHover = null;
            if (m_mngr == null)
                return;

            foreach (IDataJoinInfo infoDataJoin in m_mngr.DataJoinInfoList)
            {
                DataTableViewPanelForm frmPrimary = FindPanel(infoDataJoin.DataTableInfoPrimary);
                DataTableViewPanelForm frmSecondary = FindPanel(infoDataJoin.DataTableInfoSecondary);
                if (frmPrimary == null || frmSecondary == null)
                    continue;

                foreach (DataJoinInfoItem itemJoin in infoDataJoin.JoinInfoItems)
                {
                    if (itemJoin.KeyColumnPrimary == null || itemJoin.KeyColumnSecondary == null)
                        continue;

                    var infoJoinDraw = new DataJoinDrawInfo(infoDataJoin, itemJoin);
                    infoJoinDraw.DataTableViewPanelFormPrimary = frmPrimary;
                    infoJoinDraw.DataTableViewPanelFormSecondary = frmSecondary;
                    m_lstJoinDrawInfos.Add(infoJoinDraw);
                }
            }
            Invalidate();
        }

        private DataTableViewPanelForm FindPanel(IDataTableInfo _infoDataTable)
        {
            if (_infoDataTable == null)
                return null;

            return m_lstPanels.FirstOrDefault(frm => frm.DataTableInfo == _infoDataTable);
        }

        private void RemoveAllPanels()
        {
            m_lstJoinDrawInfos.Clear();
            m_infoJoinDrawHover = null;
            foreach (DataTableViewPanelForm frm in m_lstPanels.ToList())
            {
                // Disposing does not raise FormClosing, so the tables stay in the definition.
                Controls.Remove(frm);
                frm.Dispose();
            }
            m_lstPanels.Clear();
        }

        private DataJoinDrawInfo FindJoinDrawInfo(Point _pt)
        {
            // The marker drawn last lies on top, so the search runs backwards.
            for (int i = m_lstJoinDrawInfos.Count - 1; i >= 0; i--)
            {
                DataJoinDrawInfo infoJoinDraw = m_lstJoinDrawInfos[i];
                if (infoJoinDraw.GraphicsPath != null && infoJoinDraw.GraphicsPath.IsVisible(_pt))
                    return infoJoinDraw;
            }
            return null;
        }

        /// <summary>
        /// Opens the properties of the join behind a marker. OK keeps the changes, Abort (delete)
        /// removes the key pair and, with its last pair, the whole join.
        /// </summary>
        private void EditJoin(DataJoinDrawInfo _infoJoinDraw)
        {
            try
            {
                var joinPropertiesForm = new JoinPropertiesForm(m_mngr, _infoJoinDraw.DataJoinInfo, _infoJoinDraw.JoinInfoItem, false);
                DialogResult res = joinPropertiesForm.ShowDialog(this);
                if (res == DialogResult.Abort)
                {
                    JoinLogic.EntferneJoin(_infoJoinDraw.DataJoinInfo, _infoJoinDraw.JoinInfoItem, m_mngr.DataJoinInfoList);
                }

                if (res == DialogResult.OK || res == DialogResult.Abort)
                {
                    RefreshJoins();
                    m_mngr.SignalJoinChanged();
                }
                Invalidate();
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }
        }

        private void JoinDesignerManager_JoinChanged(object _sender, EventArgs _e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs _e)
        {
            base.OnPaint(_e);
            _e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (DataJoinDrawInfo infoJoinDraw in m_lstJoinDrawInfos)
            {
                infoJoinDraw.Draw(_e.Graphics);
            }
        }

        protected override void OnScroll(ScrollEventArgs _se)
        {
            base.OnScroll(_se);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs _e)
        {
            base.OnMouseMove(_e);
            DataJoinDrawInfo infoJoinDraw = FindJoinDrawInfo(_e.Location);
            Cursor = infoJoinDraw != null ? Cursors.Hand : Cursors.Default;
            if (infoJoinDraw != m_infoJoinDrawHover)
            {
                m_infoJoinDrawHover = infoJoinDraw;
                toolTip.SetToolTip(this, infoJoinDraw != null ? infoJoinDraw.TooltipText : string.Empty);
            }
        }

        protected override void OnMouseClick(MouseEventArgs _e)
        {
            base.OnMouseClick(_e);
            if (_e.Button != MouseButtons.Left)
                return;

            DataJoinDrawInfo infoJoinDraw = FindJoinDrawInfo(_e.Location);
            if (infoJoinDraw != null)
            {
                EditJoin(infoJoinDraw);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_mngr != null)
                    m_mngr.JoinChanged -= JoinDesignerManager_JoinChanged;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
