using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
namespace App
{
	public sealed partial class MainForm2: Form
	{
		private void OnDeleteClick(object d, EventArgs e)
		{
			string f = Convert.ToString(folderContextMenu.Tag);
			ImageEntry g = FindEntry(ref entries2, f);
			string h = g.Name.Substring(g.Name.LastIndexOf('\\') + 1);
			// This is the parent folder name. For C:\a\b\c.jpg, h is c.jpg and i is b. It is
			// matched against the Selected Item submenu below.
			string i = g.Name.Replace("\\" + h, "").Substring(g.Name.Replace("\\" + h, "").LastIndexOf('\\') + 1);
			// No is the default button, so pressing Enter does not delete.
			if (MessageBox.Show(string.Concat("Do you want to delete two files with the same name?", h, " The bigger file will be deleted."), "Delete big file?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				ServiceHolder090.Invoke(this);
				return;
			}
			SetStatusMessage("Big File " + h + "will be deleted.", LoadingIcon);
			confirmDelete = true;
			leftPanel.Cursor = Cursors.WaitCursor;
			// If the file is already gone, its entries are still removed below.
			if (File.Exists(g.Name))
			{
				try
				{
					// With AllDialogs the shell shows its own prompts. A user cancel throws and
					// lands in the catch, which leaves every list and menu untouched.
					FileSystem.DeleteFile(g.Name, UIOption.AllDialogs, RecycleOption.SendToRecycleBin);
				}
				catch
				{
					leftPanel.Cursor = Cursors.Default;
					confirmDelete = false;
					SetStatusMessage("Failed to delete " + g.Name + ".", errorIcon);
					return;
				}
			}
			RemoveTitleTile(g.Name);
			for (var j = 0; j <= entries2.Count - 1; j++)
			{
				// Lets the window repaint the wait cursor and status while long lists are walked.
				Application.DoEvents();
				ImageEntry pm = entries2[j];
				if (pm.PageNumber > g.PageNumber)
				{
					{
						var withBlock = entries2[j];
						// Later entries move down by the deleted entry's span, PageNumber through
						// Offset inclusive. With PageNumber 10 and Offset 14 the span is 5, so an
						// entry at page 20 becomes page 15.
						withBlock.PageNumber -= g.Offset - g.PageNumber + 1;
						withBlock.Offset -= g.Offset - g.PageNumber + 1;
						entries2[j] = withBlock;
					}
				}
				ImageEntry qm = entries2[j];
				if (string.Equals(qm.Name, g.Name, StringComparison.OrdinalIgnoreCase))
				{
					entries2.RemoveAt(j);
					// Step back after removing so the element that slid into slot j is still
					// visited.
					j--;
				}
			}
			for (var l = 0; l <= CatalogScanner.ScanRecords.Count - 1; l++)
			{
				Application.DoEvents();
				CatalogScanner.ScanRecord rm = CatalogScanner.ScanRecords[l];
				if (string.Equals(EnsureTrailingSeparator(rm.Code), EnsureTrailingSeparator(f), StringComparison.OrdinalIgnoreCase))
				{
					CatalogScanner.ScanRecord sm = CatalogScanner.ScanRecords[l];
					string tm = sm.Code;
					CatalogScanner.ScanRecord um = CatalogScanner.ScanRecords[l];
					// This runs before RemoveAt, while record l still holds the values passed.
					SelectMenuItem(tm, um.Path);
					CatalogScanner.ScanRecords.RemoveAt(l);
					l--;
				}
			}
			try
			{
				// The same span is cut from filePaths, so its indices stay in step with the
				// shifted PageNumber values.
				filePaths.RemoveRange(g.PageNumber, g.Offset - g.PageNumber + 1);
			}
			catch
			{
			}
			isLoaded2 = true;
			columnCount++;
			for (var m = 0; m <= CatalogScanner.TitleRecords.Count - 1; m++)
			{
				Application.DoEvents();
				CatalogScanner.ScanRecord n = CatalogScanner.TitleRecords[m];
				if (string.Equals(EnsureTrailingSeparator(n.Code), EnsureTrailingSeparator(f), StringComparison.OrdinalIgnoreCase))
				{
					CatalogScanner.TitleRecords.RemoveAt(m);
					m--;
				}
			}
			for (var o = 0; o <= FolderMenu.Items.Count - 1; o++)
			{
				if (string.Equals(EnsureTrailingSeparator(Convert.ToString(FolderMenu.Items[o].Tag)), EnsureTrailingSeparator(g.Name), StringComparison.OrdinalIgnoreCase))
				{
					FolderMenu.Items.RemoveAt(o);
					o--;
				}
			}
			for (var p = 0; p <= RightMenu.Items.Count - 1; p++)
			{
				if (string.Equals(EnsureTrailingSeparator(Convert.ToString(RightMenu.Items[p].Tag)), EnsureTrailingSeparator(g.Name), StringComparison.OrdinalIgnoreCase))
				{
					RightMenu.Items.RemoveAt(p);
					p--;
				}
			}
			UpdateRemoveButtons();
			if (!BooleanNegator.Invoke(AppHost.Invoke()))
			{
				for (var q = 0; q <= mainMenu.Items.Count - 1; q++)
				{
					if (mainMenu.Items[q].Text == "&Selected Item")
					{
						ToolStripMenuItem r;
						r = (ToolStripMenuItem)mainMenu.Items[q];
						if (r.HasDropDownItems)
						{
							for (var s = 0; s <= r.DropDownItems.Count - 1; s++)
							{
								if (string.Equals(r.DropDownItems[s].Text, i, StringComparison.OrdinalIgnoreCase))
								{
									ToolStripMenuItem t;
									t = (ToolStripMenuItem)r.DropDownItems[s];
									if (t.HasDropDownItems)
									{
										bool v = false;
										// v ends the outer scan once the name is removed from a
										// nested submenu. A direct match ends it with break.
										for (var u = 0; u <= t.DropDownItems.Count - 1 && !v; u++)
										{
											Application.DoEvents();
											if (string.Equals(t.DropDownItems[u].Text, h, StringComparison.OrdinalIgnoreCase))
											{
												t.DropDownItems.RemoveAt(u);
												break;
											}
											ToolStripMenuItem w;
											w = (ToolStripMenuItem)t.DropDownItems[u];
											if (w.HasDropDownItems)
											{
												for (var x = 0; x <= w.DropDownItems.Count - 1; x++)
												{
													Application.DoEvents();
													if (string.Equals(w.DropDownItems[x].Text, h, StringComparison.OrdinalIgnoreCase))
													{
														w.DropDownItems.RemoveAt(x);
														v = true;
														break;
													}
												}
											}
										}
									}
									break;
								}
							}
						}
						break;
					}
				}
			}
			else
			{
				for (var y = 0; y <= mainMenu.Items.Count - 1; y++)
				{
					if (mainMenu.Items[y].Text == "&Back")
					{
						ToolStripMenuItem z;
						z = (ToolStripMenuItem)mainMenu.Items[y];
						if (z.HasDropDownItems)
						{
							bool aa = false;
							for (var ab = 0; ab <= z.DropDownItems.Count - 1 && !aa; ab++)
							{
								Application.DoEvents();
								if (string.Equals(z.DropDownItems[ab].Text, h, StringComparison.OrdinalIgnoreCase))
								{
									z.DropDownItems.RemoveAt(ab);
									break;
								}
								ToolStripMenuItem ac;
								ac = (ToolStripMenuItem)z.DropDownItems[ab];
								if (ac.HasDropDownItems)
								{
									for (var ad = 0; ad <= ac.DropDownItems.Count - 1; ad++)
									{
										Application.DoEvents();
										if (string.Equals(ac.DropDownItems[ad].Text, h, StringComparison.OrdinalIgnoreCase))
										{
											ac.DropDownItems.RemoveAt(ad);
											aa = true;
											break;
										}
									}
								}
							}
						}
						break;
					}
				}
			}
			leftPanel.Cursor = Cursors.Default;
			confirmDelete = false;
			SetStatusMessage("Big File " + h + " has been deleted.", doneIcon);
		}
		/// <summary>
		/// Returns the first case-insensitive match. When none matches, a new placeholder entry is
		/// returned, never null.
		/// </summary>
		private ImageEntry FindEntry(ref List<ImageEntry> d, string e)
		{
			e = e.Trim();
			ImageEntry f = new ImageEntry() {Name =  ""};
			for (var g = 0; g <= d.Count - 1; g++)
			{
				Application.DoEvents();
				ImageEntry i = d[g];
				if (string.Equals(i.Name, e, StringComparison.OrdinalIgnoreCase))
				{
					return d[g];
				}
			}
			return f;
		}
		/// <summary>
		/// Returns the first entry whose name contains e, compared case-sensitively.
		/// </summary>
		private ImageEntry FindEntryContaining(ref List<ImageEntry> d, string e)
		{
			e = e.Trim();
			ImageEntry f = new ImageEntry() {Name =  ""};
			for (var g = 0; g <= d.Count - 1; g++)
			{
				Application.DoEvents();
				ImageEntry i = d[g];
				if (i.Name.Contains(e))
				{
					return d[g];
				}
			}
			return f;
		}
	}
}
