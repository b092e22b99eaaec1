using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PellaRa.GUI
{
    /// <summary>
    /// A list box that starts a drag only after the mouse was pressed on an item and then moved
    /// past the system drag size, and that can show the dragged item's text beside the cursor
    /// while dragging.
    /// </summary>
    public class DragDropListBox : ListBox
    {
        private bool m_fDragCandidate;
        private Rectangle m_rcDragBox = Rectangle.Empty;

        private Form m_frmDragImage;
        private Point m_ptDragImageOffset;

        /// <summary>
        /// Shows the dragged text beside the cursor during DoImageDragDrop.
        /// </summary>
        [DefaultValue(false)]
        public bool DrawDragImage { get; set; }

        /// <summary>
        /// A second free slot for the owner's data, beside Tag.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public object Tag2 { get; set; }

        /// <summary>
        /// Arms a drag at the point the mouse was pressed.
        /// </summary>
        public void InitDragCandidateAction(int _x, int _y)
        {
            Size sizeDrag = SystemInformation.DragSize;
            m_rcDragBox = new Rectangle(new Point(_x - sizeDrag.Width / 2, _y - sizeDrag.Height / 2), sizeDrag);
            m_fDragCandidate = true;
        }

        public void CancelDragCandidateAction()
        {
            m_fDragCandidate = false;
            m_rcDragBox = Rectangle.Empty;
        }

        /// <summary>
        /// True when a drag is armed, the left button is still down and the mouse left the drag
        /// box around the point where it was pressed.
        /// </summary>
        public bool IsDragEvent(MouseEventArgs _e)
        {
            return m_fDragCandidate &&
                   (_e.Button & MouseButtons.Left) == MouseButtons.Left &&
                   !m_rcDragBox.Contains(_e.X, _e.Y);
        }

        /// <summary>
        /// Runs the drag of _data; with DrawDragImage the text _strText follows the cursor at the
        /// offset (_dx, _dy). The armed drag ends with it.
        /// </summary>
        public DragDropEffects DoImageDragDrop(object _data, string _strText, int _dx, int _dy, DragDropEffects _effectsAllowed)
        {
            CancelDragCandidateAction();

            if (DrawDragImage && !string.IsNullOrEmpty(_strText))
                ShowDragImage(_strText, _dx, _dy);

            try
            {
                return DoDragDrop(_data, _effectsAllowed);
            }
            finally
            {
                HideDragImage();
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs _e)
        {
            MoveDragImage();
            base.OnGiveFeedback(_e);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs _e)
        {
            MoveDragImage();
            base.OnQueryContinueDrag(_e);
        }

        private void ShowDragImage(string _strText, int _dx, int _dy)
        {
            HideDragImage();

            Label lblText = new Label();
            lblText.AutoSize = true;
            lblText.Font = Font;
            lblText.Text = _strText;
            lblText.BorderStyle = BorderStyle.FixedSingle;
            lblText.BackColor = SystemColors.Info;
            lblText.ForeColor = SystemColors.InfoText;

            m_frmDragImage = new Form();
            m_frmDragImage.FormBorderStyle = FormBorderStyle.None;
            m_frmDragImage.ShowInTaskbar = false;
            m_frmDragImage.StartPosition = FormStartPosition.Manual;
            m_frmDragImage.TopMost = true;
            m_frmDragImage.Opacity = 0.8;
            m_frmDragImage.AutoSize = true;
            m_frmDragImage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_frmDragImage.Controls.Add(lblText);

            // The offset is counted from a point 16 pixels right of and below the hot spot, so the
            // text window never lies under the cursor, where it would take the drop itself.
            m_ptDragImageOffset = new Point(_dx, _dy);
            MoveDragImage();
            m_frmDragImage.Show(this);
        }

        private void MoveDragImage()
        {
            if (m_frmDragImage == null)
                return;

            Point ptCursor = Cursor.Position;
            m_frmDragImage.Location = new Point(ptCursor.X + m_ptDragImageOffset.X + 16, ptCursor.Y + m_ptDragImageOffset.Y + 16);
        }

        private void HideDragImage()
        {
            if (m_frmDragImage == null)
                return;

            m_frmDragImage.Close();
            m_frmDragImage.Dispose();
            m_frmDragImage = null;
        }

        protected override void Dispose(bool _disposing)
        {
            if (_disposing)
                HideDragImage();
            base.Dispose(_disposing);
        }
    }
}
