global using FileTile = App.PageControl;
global using PageMenuOwner = App.PageControl;
global using AlbumItem = App.EntryControl;
global using CaptionLabel = App.EntryControl;

using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A thumbnail tile: the picture fills the tile above a caption strip showing Text. Marker
    /// labels (selected, title image, in a gallery, slideshow) are added as direct children keyed
    /// by Name and lie over the picture's top-left corner. Clicks on the caption or on the margin
    /// around the picture raise the tile's own MouseClick; the picture's events are wired by the
    /// caller.
    /// </summary>
    public class TileControl : UserControl
    {
        public readonly PictureBox Picture = new PictureBox();
        private readonly Label caption = new Label();
        private string imagePath = "";

        public TileControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Padding = new Padding(SideMargin / 2, 0, SideMargin / 2, 0);
            Picture.Dock = DockStyle.Fill;
            Picture.SizeMode = PictureBoxSizeMode.Zoom;
            caption.Dock = DockStyle.Bottom;
            caption.Height = CaptionHeight;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.AutoEllipsis = true;
            caption.MouseClick += (sender, e) => OnMouseClick(e);
            Controls.Add(Picture);
            Controls.Add(caption);
        }

        public PictureBox ClickTarget => Picture;
        public int CaptionHeight => 20;
        public int SideMargin => 6;

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; caption.Text = value; }
        }

        public void SetImage(Image image) => Picture.Image = image;
        public Image GetImage() => Picture.Image;

        public void SetImagePath(string path) => imagePath = path;
        public string GetImagePath() => imagePath;

        public void AddOverlay(Control overlay)
        {
            Controls.Add(overlay);
            overlay.BringToFront();
        }

        public void RemoveOverlay(string key) => Controls.RemoveByKey(key);
        public bool HasOverlay(string key) => Controls.ContainsKey(key);
        public Control GetOverlay(string key) => Controls[key];
        public Control.ControlCollection GetItems() => Controls;

        /// <summary>Keeps the marker labels above the picture after a resize.</summary>
        public void MoveToFront()
        {
            Control[] children = new Control[Controls.Count];
            Controls.CopyTo(children, 0);
            foreach (Control overlay in children)
            {
                if (overlay != Picture && overlay != caption)
                {
                    overlay.BringToFront();
                }
            }
        }
    }

    /// <summary>Left panel tile (also named FileTile and PageMenuOwner).</summary>
    public class PageControl : TileControl
    {
    }

    /// <summary>Right panel tile (also named AlbumItem and CaptionLabel).</summary>
    public class EntryControl : TileControl
    {
    }
}
