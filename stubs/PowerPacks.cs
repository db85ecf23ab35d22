// Stand-in for Microsoft.VisualBasic.PowerPacks (ShapeContainer, LineShape), which no package
// registry serves: a container control that draws the straight lines it holds, with only the
// members that the forms' designer parts use.
namespace Microsoft.VisualBasic.PowerPacks
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class LineShape : Component
	{
		public int X1, Y1, X2, Y2;
		public Color BorderColor = SystemColors.ControlDark;
		public int BorderWidth = 1;
		public string Name;
		public ShapeContainer Parent;
	}

	public class ShapeContainer : UserControl
	{
		public readonly ShapeCollection Shapes;

		public ShapeContainer()
		{
			Shapes = new ShapeCollection(this);
			BackColor = Color.Transparent;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (LineShape line in Shapes)
			{
				using (Pen pen = new Pen(line.BorderColor, line.BorderWidth))
				{
					e.Graphics.DrawLine(pen, line.X1, line.Y1, line.X2, line.Y2);
				}
			}
		}
	}

	public class ShapeCollection : List<LineShape>
	{
		private readonly ShapeContainer owner;

		public ShapeCollection(ShapeContainer owner)
		{
			this.owner = owner;
		}

		public new void AddRange(IEnumerable<LineShape> shapes)
		{
			foreach (LineShape line in shapes)
			{
				line.Parent = owner;
				Add(line);
			}
			owner.Invalidate();
		}
	}
}
