/*
 * Each test runs on the UI through Ui.Run and calls Ui.Reset first, then sets up saved settings or
 * an image, shows a MainForm2 and checks what it shows.
 */
using System.Drawing;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	public class StartTests
	{
		[Fact]
		public void M01_MainWindowOpensAtSavedBoundsWithItsPanelsAndTiles()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				Settings.Default.Form1Top = 40;
				Settings.Default.Form1Left = 30;
				Settings.Default.Form1Width = 900;
				Settings.Default.Form1Height = 700;
				Settings.Default.Scrolling = 3;
				MainForm2 form = new MainForm2();
				form.Show();

				// Rectangle takes x, y, width and height, so Form1Left 30 and Form1Top 40 come
				// first, followed by 900 by 700.
				Assert.Equal(new System.Drawing.Rectangle(30, 40, 900, 700), form.Bounds);
				Assert.Equal(100, Ui.Get<FlowLayoutPanel>(form, "leftPanel").Controls.Count);
				Assert.Equal(100, Ui.Get<FlowLayoutPanel>(form, "rightPanel").Controls.Count);
				Assert.Equal(50, Ui.Get<FlowLayoutPanel>(form, "thumbnailPanel").Controls.Count);
				Assert.Equal(1500, form.LeftTimer.Interval);
				Assert.Equal(1500, form.RightTimer.Interval);
			});
		}

		[Fact]
		public void M01_TheLoadingIconIsShapedToTheOutlineOfItsOwnPicture()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				MainForm2 form = new MainForm2();
				// The art is missing (blank pictures); the icon is given one with a single mark.
				Bitmap icon = new Bitmap(16, 16);
				// A new 16 by 16 bitmap starts fully transparent, so this pixel is its only
				// visible mark and the expected region bounds are 5, 6, 1, 1.
				icon.SetPixel(5, 6, Color.Red);
				Ui.Get<PictureBox>(form, "busyIcon").Image = icon;
				form.Show();

				using (Graphics graphics = form.CreateGraphics())
					Assert.Equal(new RectangleF(5, 6, 1, 1), Ui.Get<PictureBox>(form, "busyIcon").Region.GetBounds(graphics));
			});
		}
	}
}
