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

				Assert.Equal(new System.Drawing.Rectangle(30, 40, 900, 700), form.Bounds);
				Assert.Equal(100, Ui.Get<FlowLayoutPanel>(form, "leftPanel").Controls.Count);
				Assert.Equal(100, Ui.Get<FlowLayoutPanel>(form, "rightPanel").Controls.Count);
				Assert.Equal(50, Ui.Get<FlowLayoutPanel>(form, "thumbnailPanel").Controls.Count);
				Assert.Equal(1500, form.LeftTimer.Interval);
				Assert.Equal(1500, form.RightTimer.Interval);
			});
		}
	}
}
