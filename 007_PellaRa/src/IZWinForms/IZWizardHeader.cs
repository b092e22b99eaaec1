/*
 * Draws the head of a wizard page itself: a bold title at the top left, a word-wrapped description
 * indented below it, an optional image at the right edge and a dark line along the bottom. Each
 * property setter stores its value and calls Invalidate, so OnPaint redraws everything from the
 * three fields. The image's width narrows the space left for the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IZWinForms
{
    /// <summary>
    /// The head of a wizard page: a bold title, a description below it and an image at the right.
    /// </summary>
    public class IZWizardHeader : UserControl
    {
        private string m_strTitle = string.Empty;
        private string m_strDescription = string.Empty;
        private Image m_image;

        public IZWizardHeader()
        {
            // User painting with double buffering and ResizeRedraw repaints the whole header
            // without flicker on every resize, since the layout depends on the client size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(470, 60);
        }

        [Category("Appearance"), DefaultValue("")]
        public string Title
        {
            get { return m_strTitle; }
            set
            {
                // Null is stored as an empty string, so OnPaint always has text to draw.
                m_strTitle = value ?? string.Empty;
                Invalidate();
            }
        }

        [Category("Appearance"), DefaultValue("")]
        public string Description
        {
            get { return m_strDescription; }
            set
            {
                m_strDescription = value ?? string.Empty;
                Invalidate();
            }
        }

        [Category("Appearance"), DefaultValue(null)]
        public Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            Rectangle rcClient = ClientRectangle;
            int cxText = rcClient.Width - 16;

            // The image keeps its aspect ratio and fills at most the height of the header.
            if (m_image != null && m_image.Height > 0)
            {
                // Example: a 470x60 header with a 64x48 image gives cyImage = min(52, 48) = 48 and
                // cxImage = 64, so the image is drawn at left 402 and top 6.
                int cyImage = Math.Min(rcClient.Height - 8, m_image.Height);
                int cxImage = m_image.Width * cyImage / m_image.Height;
                Rectangle rcImage = new Rectangle(rcClient.Right - cxImage - 4, (rcClient.Height - cyImage) / 2, cxImage, cyImage);
                g.DrawImage(m_image, rcImage);
                // In that example the text ends at 386, 16 pixels before the image.
                cxText = rcImage.Left - 16;
            }

            using (Font fontTitle = new Font(Font, FontStyle.Bold))
            {
                // Math.Max keeps the widths from going negative when the header is too narrow for
                // its margins.
                Rectangle rcTitle = new Rectangle(8, 6, Math.Max(cxText, 0), fontTitle.Height + 2);
                TextRenderer.DrawText(g, m_strTitle, fontTitle, rcTitle, ForeColor,
                                      TextFormatFlags.Left | TextFormatFlags.EndEllipsis);

                Rectangle rcDescription = new Rectangle(24, rcTitle.Bottom + 2, Math.Max(cxText - 16, 0),
                                                        Math.Max(rcClient.Height - rcTitle.Bottom - 4, 0));
                TextRenderer.DrawText(g, m_strDescription, Font, rcDescription, ForeColor,
                                      TextFormatFlags.Left | TextFormatFlags.WordBreak);
            }

            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                // Bottom is one past the last pixel row, so the line is drawn at Bottom - 1.
                g.DrawLine(pen, rcClient.Left, rcClient.Bottom - 1, rcClient.Right, rcClient.Bottom - 1);
            }
        }
    }
}
