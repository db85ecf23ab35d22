/*
 * Marks a picture box with a small image label tied to a path. The path equal to the string at key
 * 19270 gets the gallery mark image; any other path loads its image from the default settings'
 * graphics location plus the path. The label is sized to its image, swapped in for any earlier
 * label named with key 7469, and placed at the picture's bottom right, with a handler chosen by
 * the picture's parent panel. Any exception is swallowed.
 */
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
				ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(picture), ResourceLookup.GetString(7469));
			}
			else
			{
				SWF.Label label = NewLabel.Invoke();
				try
				{
					SetControlBackColor.Invoke(label, ColorTransparent.Invoke());
					SetLabelAutoSize.Invoke(label, false);
					// The tag keeps the path for later handlers.
					SetControlTag.Invoke(label, path);
					if (StringCompareEqual.Invoke(path, ResourceLookup.GetString(19270)))
					{
						SetControlName.Invoke(label, ResourceLookup.GetString(7476));
						SetLabelImage.Invoke(label, PictureBoxImage.Invoke(galleryMarkPicture));
						ToolTipSetToolTip.Invoke(this.HoverTips, label, ResourceLookup.GetString(22776));
					}
					else
					{
						SetControlName.Invoke(label, ResourceLookup.GetString(7469));
						Image image = null;
						CatalogScanner.TryLoadImage(out image, StringConcat.Invoke(SettingsGraphicsLocation.Invoke(SettingsDefault.Invoke()), path));
						SetLabelImage.Invoke(label, image);
						ToolTipSetToolTip.Invoke(this.HoverTips, label, StringConcat.Invoke(ResourceLookup.GetString(22813), CatalogScanner.GetFileStem(path)));
					}
					SetControlSize.Invoke(label, ImageSize.Invoke(LabelImage.Invoke(label)));
					// Removing first means a repeat call replaces the earlier label rather than
					// stacking another.
					ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(picture), ResourceLookup.GetString(7469));
					ControlCollectionAdd.Invoke(ControlControls.Invoke(picture), label);
					// Parents are matched by name, not by reference.
					if (StringCompareEqual.Invoke(ControlName.Invoke(ControlParent.Invoke(picture)), ControlName.Invoke(this.rightPanel)))
					{
						CatalogScanner.AlignToImageBottomRight(picture, label, 2);
						AddMouseClickHandler.Invoke(label, new SWF.MouseEventHandler(this.OnLabelMouseDown));
					}
					else if (StringCompareEqual.Invoke(ControlName.Invoke(ControlParent.Invoke(picture)), ControlName.Invoke(this.thumbnailPanel)))
					{
						CatalogScanner.AlignToImageBottomRight(picture, label, 3);
						AddMouseDownHandler.Invoke(label, new SWF.MouseEventHandler(this.HandleThumbnailClick));
					}
					// Keeps the label drawn above the picture's other child controls.
					ControlBringToFront.Invoke(label);
				}
				catch
				{
				}
			}
		}
	}
}
