using System;
using System.Windows.Forms;

namespace App
{
	public sealed partial class MainForm2 : Form
	{
		private void RebuildLists()
		{
			entries.Clear();
			entries2.Clear();
			ArchiveSections.Clear();
			string globalFolder = "";
			string globalSearch = "";
			string globalContainingFolder = "";
			string globalSubFolder = "";
			int globalDirIndex = 0;
			int globalDesiredIndex = 0;
			SetStatusMessage(ResourceLookup.GetString(19513), LoadingIcon);
			try
			{
				int num = 0;
				while (num < filePaths.Count)
				{
					// Lets the UI process input so a cancel can arrive mid-loop.
					Application.DoEvents();
					if (cancelRequested)
					{
						break;
					}
					if (ParseFailed || ParseAborted)
					{
						break;
					}
					// Remaps the current and next path first, so the look-ahead checks below
					// compare filePaths[num + 1] in its final form.
					for (int i = num; i <= num + 1; i++)
					{
						if (i == filePaths.Count || cancelRequested || ParseFailed || ParseAborted)
						{
							break;
						}
						if (filePaths[i] != "")
						{
							if (filePaths[i].Substring(1, 2) != ResourceLookup.GetString(19592))
							{
								// The drive lookup runs only when the folder changes. With no
								// match, globalSearch stays empty and the path is kept.
								if (!string.Equals(globalFolder, filePaths[i].Substring(0, filePaths[i].LastIndexOf('\\')), StringComparison.OrdinalIgnoreCase))
								{
									globalFolder = filePaths[i].Substring(0, filePaths[i].LastIndexOf('\\'));
									globalSearch = "";
									foreach (CatalogScanner.DriveEntry current in CatalogScanner.DriveEntries)
									{
										if (string.Equals(current.Name, globalFolder, StringComparison.OrdinalIgnoreCase))
										{
											globalSearch = current.Code;
											break;
										}
									}
								}
								if (globalSearch != "")
								{
									// Drops the code's last character and appends the file name
									// with its leading backslash.
									filePaths[i] = globalSearch.Substring(0, globalSearch.Length - 1) + filePaths[i].Substring(filePaths[i].LastIndexOf('\\'));
								}
							}
						}
					}
					string text = FindEntryPath(filePaths[num]);
					if (!string.Equals(text, globalContainingFolder, StringComparison.OrdinalIgnoreCase))
					{
						// Marks where the current folder run starts. Paths 0–2 in one folder give
						// PageNumber 0 and Offset 2.
						globalDirIndex = num;
						globalContainingFolder = FindEntryPath(filePaths[num]);
					}
					if (AppHost.GetFlag())
					{
						string text2 = GetRelativePath(filePaths[num]);
						if (!string.Equals(text2, globalSubFolder, StringComparison.OrdinalIgnoreCase))
						{
							globalDesiredIndex = num;
							globalSubFolder = GetRelativePath(filePaths[num]);
						}
						if (num == filePaths.Count - 1 || !string.Equals(GetRelativePath(filePaths[num + 1]), text2, StringComparison.OrdinalIgnoreCase))
						{
							ImageEntry item = default(ImageEntry);
							item.Name = text2;
							item.PageNumber = globalDesiredIndex;
							item.Offset = num;
							entries2.Add(item);
							MergeSection(item);
						}
					}
					// Closes the section at the last path or when the next path's folder differs.
					if (num == filePaths.Count - 1 || !string.Equals(FindEntryPath(filePaths[num + 1]), text, StringComparison.OrdinalIgnoreCase))
					{
						ImageEntry item2 = default(ImageEntry);
						item2.Name = text;
						item2.PageNumber = globalDirIndex;
						item2.Offset = num;
						if (!AppHost.GetFlag())
						{
							entries2.Add(item2);
						}
						else
						{
							entries.Add(item2);
						}
					}
					num++;
				}
			}
			catch
			{
				// An exception marks the build as aborted, so the step below discards the lists.
				ParseFailed = false;
				ParseAborted = true;
			}
			// Discards partial results so no half-built list is shown.
			if (cancelRequested || ParseFailed || ParseAborted)
			{
				filePaths.Clear();
				entries.Clear();
				entries2.Clear();
				ArchiveSections.Clear();
				SetStatusMessage(ResourceLookup.GetString(19597), errorIcon);
			}
			try
			{
				entries.Sort(new EntryComparer());
			}
			catch
			{
			}
			try
			{
				entries2.Sort(new EntryComparer());
			}
			catch
			{
			}
			ExportMenuItem.Enabled = true;
		}
	}
}
