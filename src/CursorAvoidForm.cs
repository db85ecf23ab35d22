using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The small borderless window that shows the picture of the gallery folder being merged. It
    /// takes the size of Picture, follows the mouse pointer at an offset so it does not cover what
    /// is clicked.
    /// </summary>
    public sealed class CursorAvoidForm : Form
    {
        private const int CursorOffset = 16;
        public readonly PictureBox Picture = new PictureBox();
        private readonly Timer followTimer = new Timer();

        public CursorAvoidForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Picture.SizeMode = PictureBoxSizeMode.Zoom;
            Picture.SizeChanged += (sender, e) => ClientSize = Picture.Size;
            Controls.Add(Picture);
            followTimer.Interval = 50;
            Load += (sender, e) => FollowCursor();
            followTimer.Tick += (sender, e) => FollowCursor();
            followTimer.Start();
        }

        /// <summary>
        /// Places the window below and to the right of the pointer, or on the other side where the
        /// screen ends.
        /// </summary>
        private void FollowCursor()
        {
            Point cursor = Cursor.Position;
            Rectangle area = Screen.FromPoint(cursor).WorkingArea;
            int x = cursor.X + CursorOffset;
            int y = cursor.Y + CursorOffset;
            if (x + Width > area.Right)
            {
                x = cursor.X - CursorOffset - Width;
            }
            if (y + Height > area.Bottom)
            {
                y = cursor.Y - CursorOffset - Height;
            }
            Location = new Point(x, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                followTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
