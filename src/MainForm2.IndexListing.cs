using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Microsoft.VisualBasic;

namespace App
{
	public sealed partial class MainForm2 : Form
	{
		private void LoadListing()
		{
			entries.Clear();
			entries2.Clear();
			galleryFolderEntries.Clear();
			List<string> outputLines = new List<string>();
			List<string> ungroupedLines = new List<string>();
			MainForm2.ImageEntry currentEntry = default(MainForm2.ImageEntry);
			MainForm2.ImageEntry pendingEntry = default(MainForm2.ImageEntry);
			string currentDirectory = "";
			string currentName = "";
			string currentDetail = "";
			string driveName = "";
			string driveCode = "";
			bool hasPending = false;
			SetStatusMessage(ResourceLookup.GetString(19513), busyIcon);
			
			try
			{
				// process the strings
				
				int index = 0;
				while (index < filePaths.Count)
				{
					// Pumps the message queue so the form stays responsive and a cancel click can
					// set cancelRequested during a long listing.
					Application.DoEvents();
					// if stopping
					if (cancelRequested)
					{
						break;
					}
					
					// if complete list, or not
					if (listBuildingStopped || scanAborted || (CatalogScanner.EnableScanning && outputLines.Count >= 50000))
					{
						break;
					}
					
					// if need to open new dir
					if (filePaths[index].StartsWith(ResourceLookup.GetString(19638)))
					{
						// if meta data file
						if (filePaths[index].Substring(2, 3) != ResourceLookup.GetString(19592))
						{
							// Takes the text between the first character and the first backslash.
							// With no backslash, IndexOf gives -1, the length becomes -2, and the
							// outer catch ends the parse. The drive list is searched only when
							// this name changes from the previous line.
							if (!string.Equals(driveName, filePaths[index].Substring(1, (filePaths[index].IndexOf('\\') - 1)), StringComparison.OrdinalIgnoreCase))
							{
								driveName = filePaths[index].Substring(1, (filePaths[index].IndexOf('\\') - 1));
								driveCode = "";
								foreach (CatalogScanner.DriveEntry drive in CatalogScanner.DriveEntries)
								{
									if (string.Equals(drive.Name, driveName, StringComparison.OrdinalIgnoreCase))
									{
										driveCode = drive.Code;
										break;
									}
								}
							}
							if (driveCode != "")
							{
								// The rewritten line replaces the original in its slot, so the rest
								// of this step reads it and the original is not read again.
								// The last character of the drive code is dropped before the rest
								// of the path is appended.
								filePaths[index] = ResourceLookup.GetString(19638) + driveCode.Substring(0, (driveCode.Length - 1)) + filePaths[index].Substring(filePaths[index].IndexOf('\\'));
							}
						}
						
						// Held-back lines go in at the start of the section they belong to before
						// it closes: the pending section's, or outside the host the current one's.
						outputLines.InsertRange(SettingsNotTitlesOnlyView.Invoke() ? pendingEntry.FirstIndex : currentEntry.FirstIndex, ungroupedLines);
						ungroupedLines = new List<string>();
						if (currentEntry.Name != null)
						{
							// LastIndex is the index of the last output line in this section, or -1
							// if no line has been written yet.
							currentEntry.LastIndex = outputLines.Count - 1;
							if (SettingsNotTitlesOnlyView.Invoke())
							{
								entries.Add(currentEntry);
							}
							else
							{
								entries2.Add(currentEntry);
								MergeSection(currentEntry);
							}
						}
						
						if (pendingEntry.Name != null)
						{
							if (SettingsNotTitlesOnlyView.Invoke())
							{
								pendingEntry.LastIndex = outputLines.Count - 1;
								entries2.Add(pendingEntry);
								MergeSection(pendingEntry);
								pendingEntry = default(MainForm2.ImageEntry);
							}
						}
						
						// start a new one
						currentEntry = default(MainForm2.ImageEntry);
						currentEntry.FirstIndex = outputLines.Count;
						currentEntry.Name = filePaths[index].Substring(1);
						currentDirectory = filePaths[index].Substring(1) + ResourceLookup.GetString(1586);
						if (IsBlankPath(FindEntryPath(currentDirectory)))
						{
							currentDirectory = "";
						}
						currentName = "";
						currentDetail = "";
						hasPending = false;
						if (!SettingsNotTitlesOnlyView.Invoke())
						{
							// run it now - might miss more than one
							try
							{
								// Outside the host, processed lines are dropped from the front; -1
								// becomes 0 after the increment at the end of the loop.
								filePaths.RemoveRange(0, index + 1);
								index = -1;
							}
							catch 
							{
							}
						}
					}
					else
					{
						// if an image
						if (filePaths[index].StartsWith(ResourceLookup.GetString(19641)))
						{
							// if no directory loaded
							if (SettingsNotTitlesOnlyView.Invoke())
							{
								// if ungrouped can add
								if (ungroupedLines.Count > 0)
								{
									// Held-back lines go in at the pending section's start, which
									// shifts every later output line. With no pending entry,
									// FirstIndex is 0, so they go in at the front.
									outputLines.InsertRange(pendingEntry.FirstIndex, ungroupedLines);
									ungroupedLines = new List<string>(); // ~ clear
								}

								if (pendingEntry.Name != null)
								{
									pendingEntry.LastIndex = outputLines.Count - 1;
									entries2.Add(pendingEntry);
									MergeSection(pendingEntry);
									pendingEntry = default(MainForm2.ImageEntry);
								}
								
								// and store pending names if not
								// pre-existing 
								if (currentDirectory != "")
								{
									pendingEntry = default(MainForm2.ImageEntry);
									pendingEntry.FirstIndex = outputLines.Count;
									pendingEntry.Name = currentDirectory + filePaths[index].Substring(1);
									currentName = filePaths[index].Substring(1) + ResourceLookup.GetString(1586);
									hasPending = true;
									currentDetail = "";
								}
								
								// trim the strings 
								
								// skip to next value
								
								// run it now - might miss more than one
								try
								{
									filePaths.RemoveRange(0, index + 1);
									index = -1;
								}
								catch 
								{
								}
								// The continue skips the increment at the end of the loop, so the
								// -1 from RemoveRange becomes 0 here.
								index++;
								continue;
							}
						}
						// if a detail line
						if (filePaths[index].StartsWith(ResourceLookup.GetString(19644)))
						{
							// if have opened or created dir
							if (currentDirectory != "")
							{
								// if there are no currently loaded then add this
								if (hasPending == false)
								{
									if (SettingsNotTitlesOnlyView.Invoke())
									{
										pendingEntry = default(MainForm2.ImageEntry);
										pendingEntry.FirstIndex = currentEntry.FirstIndex;
										pendingEntry.Name = currentDirectory.TrimEnd('\\');
										hasPending = true;
									}
								}
								// if description
								if (string.Equals(filePaths[index].Substring(1), ResourceLookup.GetString(19647), StringComparison.OrdinalIgnoreCase))
								{
									// blank means not set 
									currentDetail = "";
								}
								else
								{
									currentDetail = filePaths[index].Substring(1) + ResourceLookup.GetString(1586);
								}
								index++;
								continue;
							}
						}
						if (filePaths[index] != "")
						{
							if (currentDirectory != "")
							{
								if (hasPending == false)
								{
									if (SettingsNotTitlesOnlyView.Invoke())
									{
										pendingEntry = default(MainForm2.ImageEntry);
										pendingEntry.FirstIndex = currentEntry.FirstIndex;
										pendingEntry.Name = currentDirectory.TrimEnd('\\');
										hasPending = true;
									}
								}
								
								// Lines without a detail are held back and placed when the next
								// image line arrives or their section closes.
								if (IsBlankPath(currentDetail))
								{
									ungroupedLines.Add(currentDirectory + currentName + currentDetail + filePaths[index]);
								}
								else
								{
									outputLines.Add(currentDirectory + currentName + currentDetail + filePaths[index]);
								}
							}
						}
					}
					index++;
				}
				
				// store 
				outputLines.InsertRange(SettingsNotTitlesOnlyView.Invoke() ? pendingEntry.FirstIndex : currentEntry.FirstIndex, ungroupedLines);
				if (currentEntry.Name != null)
				{
					currentEntry.LastIndex = outputLines.Count - 1;
					if (SettingsNotTitlesOnlyView.Invoke())
					{
						entries.Add(currentEntry);
					}
					else
					{
						entries2.Add(currentEntry);
						MergeSection(currentEntry);
					}
				}
				if (SettingsNotTitlesOnlyView.Invoke())
				{
					if (pendingEntry.Name != null)
					{
						pendingEntry.LastIndex = outputLines.Count - 1;
						entries2.Add(pendingEntry);
						MergeSection(pendingEntry);
					}
				}
				
				// write the thumb name file back to where it were
				filePaths = outputLines;
			}
			catch 
			{
				// An exception marks the parse as aborted, so the clean-up below empties the lists
				// and filePaths, which still holds the unparsed input rather than outputLines.
				listBuildingStopped = false;
				scanAborted = true;
			}
			// if no limit or left over then finish
			if (cancelRequested || listBuildingStopped || scanAborted)
			{
				// finish and empty directory
				filePaths.Clear();
				entries.Clear();
				entries2.Clear();
				galleryFolderEntries.Clear();
				SetStatusMessage(ResourceLookup.GetString(19597), errorIcon);
			}
			if ((CatalogScanner.EnableScanning == true))
			{
				// filePaths is now the output list, checked against the same 50000 limit that
				// stops the loop.
				if (filePaths.Count >= 50000)
				{
					MessageBox.Show(ResourceLookup.GetString(19668) + string.Format(ResourceLookup.GetString(19679), 50000) + ResourceLookup.GetString(19694), ResourceLookup.GetString(20078), MessageBoxButtons.OK);
					Close();
				}
			}
			try
			{
				// A failing comparer leaves the list in its partial order instead of stopping the
				// load.
				entries.Sort(new MainForm2.EntryComparer());
			}
			catch 
			{
			}
			try
			{
				entries2.Sort(new MainForm2.EntryComparer());
			}
			catch 
			{
			}

			// finished
			ExportMenuItem.Enabled = true;
		}

		// copes with adding collection dirs
		private void MergeSection(MainForm2.ImageEntry section)
		{
			// Only the first primary record whose code matches the section name is updated. Both
			// names get a trailing separator and are compared ignoring case.
			for (int index = 0; index < CatalogScanner.ScanRecords.Count; index++)
			{
				Application.DoEvents();
				// check timing up this lot halts lot of wasted time if category not there
				CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[index];
				if (record.IsPrimary == true)// avoid a full validation call
				{
					// check its dir first
					CatalogScanner.ScanRecord candidate = CatalogScanner.ScanRecords[index];
					if (EnsureTrailingSeparator(candidate.Code).Equals(EnsureTrailingSeparator(section.Name), StringComparison.OrdinalIgnoreCase))
					{
						// we have a match
						// cpy the necessary values
						
						CatalogScanner.ScanRecord updated = CatalogScanner.ScanRecords[index];
						
						updated.Position =	section.FirstIndex;
						updated.Size =	section.LastIndex;
						// The modified copy is stored back by index so the list holds the new
						// position and size.
						CatalogScanner.ScanRecords[index] = updated;
						return; // done.
					}
				}
			}
		}
	}
}
