using System.Drawing;
using System.Windows.Forms;
using SWF = System.Windows.Forms;

namespace App
{
	public sealed partial class MainForm2 : SWF.Form
	{
		private void ShowPictureLabel(SWF.PictureBox picture, string path)
		{
			// A blank path only removes the label with key 7469 from the picture, and no label
			// is created.
			if (IsBlankPath(path))
			{
				ControlTagWriter.Invoke(ServiceHolder075.Invoke(picture), ResourceLookup.GetString(7469));
			}
			else
			{
				SWF.Label label = LabelFactory.Call();
				try
				{
					LabelTextSetter.Invoke(label, InstanceHolder009.Call());
					LabelVisibilitySetter.Invoke(label, false);
					LabelNameSetter.Invoke(label, path);
					// When the path matches this resource string, the error picture and its
					// tooltip are used and nothing is loaded from disk.
					if (ServiceHolder115.Call(path, ResourceLookup.GetString(19270)))
					{
						ServiceHolder132.Invoke(label, ResourceLookup.GetString(7476));
						ServiceHolder103.Invoke(label, ProtectedHolder131.Invoke(galleryMarkPicture));
						ToolTipBinder.Invoke(this.HoverTips, label, ResourceLookup.GetString(22776));
					}
					else
					{
						ServiceHolder132.Invoke(label, ResourceLookup.GetString(7469));
						Image image = null;
						CatalogScanner.TryLoadImage(out image, ServiceHolder117.Call(ControlRoot.Invoke(AppHost.Call()), path));
						ServiceHolder103.Invoke(label, image);
						ToolTipBinder.Invoke(this.HoverTips, label, ServiceHolder117.Call(ResourceLookup.GetString(22813), CatalogScanner.GetFileStem(path)));
					}
					ProtectedHolder114.Invoke(label, ControlCollection2.Invoke(ControlParentLookup.Invoke(label)));
					ControlTagWriter.Invoke(ServiceHolder075.Invoke(picture), ResourceLookup.GetString(7469));
					ControlNameWriter.Invoke(ServiceHolder075.Invoke(picture), label);
					// Fitting and click handling depend on which panel's height the picture's
					// container matches. When neither matches, the label is neither fitted nor
					// given a click handler.
					if (ServiceHolder115.Call(ButtonHeight.Invoke(ProtectedHolder38.Invoke(picture)), ButtonHeight.Invoke(this.rightPanel)))
					{
						CatalogScanner.AlignToImageBottomRight(picture, label, 2);
						MouseClickBinder.Invoke(label, new SWF.MouseEventHandler(this.OnLabelMouseDown));
					}
					else if (ServiceHolder115.Call(ButtonHeight.Invoke(ProtectedHolder38.Invoke(picture)), ButtonHeight.Invoke(this.thumbnailPanel)))
					{
						CatalogScanner.AlignToImageBottomRight(picture, label, 3);
						InstanceHolder033.Invoke(label, new SWF.MouseEventHandler(this.HandleThumbnailClick));
					}
					ServiceHolder090.Invoke(label);
				}
				catch
				{
				}
			}
		}
	}
}
