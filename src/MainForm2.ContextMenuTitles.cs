/*
 * Keeps two context menus and the catalog's title records in step with what the user clicked. When
 * the gallery menu opens, the handler checks whether its Tag path is a folder or a file, sets the
 * menu items' check states and captions to match, and focuses the first control whose Tag starts
 * with that path. The two label-click handlers read the chosen text from the clicked item's Tag.
 * They swap the path's entry in CatalogScanner.TitleRecords and then show the new label on the
 * first visible matching control.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace App
{
	 public sealed partial class MainForm2 : Form
	 {
	  void OnGalleryFolderContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
	  {
	   string selectedPath;
	   DirectoryInfo directory; int i;
	   // galleryFolderContextMenu.Tag must hold the clicked path before the menu opens; a null Tag throws.
	   selectedPath = galleryFolderContextMenu.Tag.ToString();
	   directory = new DirectoryInfo(selectedPath);
	   // A flag test: a folder that also carries another attribute, such as Hidden or ReadOnly,
	   // still takes the folder branch.
	   if ((directory.Attributes & FileAttributes.Directory) == FileAttributes.Directory)

	   {


	    // mergeIntoMenuItem is checked only when the merge window exists and is visible; a hidden
	    // or unopened window leaves it unchecked.
	    if (mergeWindow!=null && mergeWindow.Visible){
	     mergeIntoMenuItem.Checked = true;

	     }else mergeIntoMenuItem.Checked = false;

	     openFolderMenuItem.Checked = false;
	    sendByEmailMenuItem.Checked = false;
	    showPicturesMenuItem.Checked = true;
	    openMenuItem.Text = "حذف از مجموعه";
	    renameMenuItem.Text = "بیلان عکس";
	     moveToFirstMenuItem.Text = "نمایش اسلاید شو";
	     moveToLastMenuItem.Text = "فیکس کردن پوشه عکس";

	    // Matching is by path prefix, so a Tag of C:\Pics\a.jpg matches a selectedPath of C:\Pics;
	    // only the first match in control order is used.
	    for (i = 0; i < rightPanel.Controls.Count; ++i)

	     {
	      // DoEvents pumps the message queue on every pass, so other handlers can run partway
	      // through this loop.
	      Application.DoEvents();

	      if (rightPanel.Controls[i].Tag != null && rightPanel.Controls[i].Tag.ToString().StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase))

	       {

	        rightPanel.Controls[i].Focus();
	        // The cast throws if the matching control in rightPanel is not an EntryControl; the
	        // overlay looked up from resource 7476 decides which of the two gallery items is
	        // checked.
	        if (((EntryControl)(rightPanel.Controls[i])).HasOverlay(ResourceLookup.GetString(7476)))
	         {
	         folderAddToGalleryMenu.Checked = false;
	         folderRemoveFromGalleryMenuItem.Checked = true;
	         return;
	         }

	        folderAddToGalleryMenu.Checked = true;
	        folderRemoveFromGalleryMenuItem.Checked = false;
	        return;
	       }
	     }
	    // If no control matches, folderAddToGalleryMenu and folderRemoveFromGalleryMenuItem keep whatever state the previous
	    // opening left.
	    return;
	   }
	    else

	  {

	   // The file branch clears both gallery items and the merge item, so these never carry over
	   // from a folder opening.
	   mergeIntoMenuItem.Checked = false;
	   folderAddToGalleryMenu.Checked = false;
	    folderRemoveFromGalleryMenuItem.Checked = false;
	   showPicturesMenuItem.Checked = false;
	   openFolderMenuItem.Checked = true;
	   sendByEmailMenuItem.Checked = true;
	   openMenuItem.Text = "حذف عکس از مجموعه";
	   renameMenuItem.Text = "انتخاب به عنوان کاورآلبوم";
	   moveToFirstMenuItem.Text = "حذف عکس از محل فیزیکی";
	   moveToLastMenuItem.Text = "چرخش -90 درجه عکس";

	   // The file branch only focuses the matching thumbnail and changes no check states.
	   for (i = 0; i < thumbnailPanel.Controls.Count; ++i)

	    {
	    Application.DoEvents();

	    if (thumbnailPanel.Controls[i].Tag != null && thumbnailPanel.Controls[i].Tag.ToString().StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase))

	     { thumbnailPanel.Controls[i].Focus();

	     return;
	     }
	     }
	    }
	  } void OnTitleLabelClick(object sender, EventArgs e)
	   {
	     string selectedPath, itemName, driveName;
	     int i;
	     // The path comes from titleContextMenu, not from galleryFolderContextMenu as in the other handlers.
	     selectedPath = titleContextMenu.Tag.ToString();
	     itemName = ((ToolStripMenuItem)sender).Tag.ToString();
	     driveName = "";
	     // The first three characters name the drive, e.g. D:\Movies gives D:\; a selectedPath
	     // shorter than three characters makes Substring throw. If no drive entry matches,
	     // driveName stays empty.
	     for (i = 0; i < CatalogScanner.DriveEntries.Count; ++i)
	      {
	        if (CatalogScanner.DriveEntries[i].Code.StartsWith(selectedPath.Substring(0,3), StringComparison.OrdinalIgnoreCase))
	          { driveName = CatalogScanner.DriveEntries[i].Name; break; }
	      }
	     for (i = 0; i < CatalogScanner.TitleRecords.Count; ++i)
	       {
	        Application.DoEvents();

	        // Only the first record whose Code starts with the path is removed, because of the
	        // break.
	        if (CatalogScanner.TitleRecords[i].Code.StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase)) { CatalogScanner.TitleRecords.RemoveAt(i); break; }

	       }
	     // An empty item Tag only removes the old title and adds no new record.
	     if (itemName!="")
	      {
	        CatalogScanner.ScanRecord record = new CatalogScanner.ScanRecord();
	        record.Code = selectedPath; record.IsAvailable = true;
	        record.Name = driveName;
	        // Only the text after the last backslash is kept, e.g. C:\x\Label gives Label; with no
	        // backslash, LastIndexOf returns -1, so the whole string is kept.
	        record.Path = itemName.Substring(itemName.LastIndexOf('\\') + 1);
	        CatalogScanner.TitleRecords.Add(record);
	      }


	     for (i = 0; i < leftPanel.Controls.Count; ++i)
	      {
	       Application.DoEvents();

	       // Only visible controls count here, unlike the matching loops in OnGalleryFolderContextMenuOpening.
	       if (leftPanel.Controls[i].Visible && leftPanel.Controls[i].Tag != null && leftPanel.Controls[i].Tag.ToString().StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase))

	        {

	         // The cast throws unless the matched leftPanel control is a PageControl.
	         ShowTitleLabel((PageControl)(leftPanel.Controls[i]), itemName.Substring(itemName.LastIndexOf('\\')+1));

	         return;
	        }
	      }
	  }

	  void OnGalleryFolderLabelClick(object sender, EventArgs e)
	  {
	     string selectedPath, itemName, driveName;
	     DirectoryInfo directory; bool isFile;
	     int i;
	     selectedPath = galleryFolderContextMenu.Tag.ToString();
	     itemName = ((ToolStripMenuItem)sender).Tag.ToString();

	     driveName = "";
	     directory = new DirectoryInfo(selectedPath);
	     // isFile chooses which panel is searched below: rightPanel for folders, thumbnailPanel
	     // for files.
	     isFile = !((directory.Attributes & FileAttributes.Directory) == FileAttributes.Directory);

	     for (i = 0; i < CatalogScanner.DriveEntries.Count; ++i)
	      {
	        if (CatalogScanner.DriveEntries[i].Code.StartsWith(selectedPath.Substring(0,3), StringComparison.OrdinalIgnoreCase))
	          { driveName = CatalogScanner.DriveEntries[i].Name; break; }
	      }

	     for (i = 0; i < CatalogScanner.TitleRecords.Count; ++i)
	       {
	        Application.DoEvents();

	        // This loop has no break, so it keeps scanning after a removal.
	        if (CatalogScanner.TitleRecords[i].Code.StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase)) { CatalogScanner.TitleRecords.RemoveAt(i); }

	       }

	    CatalogScanner.ScanRecord record;

	    if (itemName!="")
	      {
	     record = new CatalogScanner.ScanRecord();
	     record.Code = selectedPath; record.IsAvailable = true;
	     record.Name = driveName;
	     record.Path = itemName.Substring(itemName.LastIndexOf('\\') + 1);
	     CatalogScanner.TitleRecords.Add(record);
	     }
	    if (!isFile)
	      {

	       // Only the first visible match gets the label, and the method returns right after it.
	       for (i = 0; i < rightPanel.Controls.Count; ++i)

	         {
	          Application.DoEvents();

	          if (rightPanel.Controls[i].Visible && rightPanel.Controls[i].Tag != null && rightPanel.Controls[i].Tag.ToString().StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase))

	           {

	            ShowGalleryFolderLabel((EntryControl)(rightPanel.Controls[i]), itemName.Substring(itemName.LastIndexOf('\\')+1));


	            return;
	           }
	     }
	      return;
	   }

	   for (i = 0; i < thumbnailPanel.Controls.Count; ++i)

	    {
	    Application.DoEvents();

	    if (thumbnailPanel.Controls[i].Visible && thumbnailPanel.Controls[i].Tag != null && thumbnailPanel.Controls[i].Tag.ToString().StartsWith(selectedPath, StringComparison.OrdinalIgnoreCase))

	     {

	      // The cast throws unless the matched thumbnail control is a PictureBox.
	      ShowPictureLabel((PictureBox)(thumbnailPanel.Controls[i]), itemName.Substring(itemName.LastIndexOf('\\')+1));

	      return;
	     }
	     }
	  }



	 }

	}
