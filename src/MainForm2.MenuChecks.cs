using System;

using System.Text;
using System.Windows.Forms;
namespace App
{
	public sealed partial class MainForm2 : Form
	{
        /// <summary>
        /// Clears at most one checked path. At each level only the first checked entry is
        /// unchecked, and then the method returns, so it relies on no more than one checked entry
        /// per level.
        /// </summary>
        private void ClearMenuChecks()
{
	// The mode test picks which top-level menu is walked: the one labelled with string 19349 in
	// the first branch, the one labelled with string 19334 in the other.
	if(!BooleanNegator.Invoke(AppHost.Execute()))
	{
		int i;
		for(i = 0; i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)); i++)
		{
			if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19349)))
			{
				ToolStripMenuItem viewMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
				if(!DropDownCheck.Invoke(viewMenu))
					return;
				for(int j = 0; j < CountReader2.Invoke(InstanceHolder089.Invoke(viewMenu)); j++)
				{
					// Separators are skipped because the cast below would throw on them. Deeper
					// levels have no such test, so every entry below this level must be a
					// ToolStripMenuItem.
					if(!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j) is ToolStripSeparator))
					{
						// An entry whose label matches string 19372 ends the scan, so entries
						// after it are never cleared.
						if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem viewSubMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j);
						if (ProtectedHolder128.Invoke(viewSubMenu))
						{
							ServiceHolder066.Invoke(viewSubMenu, false);
							// A checked entry without a drop-down ends the method, since it has
							// nothing below it to clear.
							if(!DropDownCheck.Invoke(viewSubMenu))
								return;
							for(int k = 0; k < CountReader2.Invoke(InstanceHolder089.Invoke(viewSubMenu)); k++)
							{
								InstanceHolder097.Execute();
								ToolStripMenuItem viewChildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewSubMenu), k);
								if (ProtectedHolder128.Invoke(viewChildMenu))
								{
									ServiceHolder066.Invoke(viewChildMenu, false);
									if(!DropDownCheck.Invoke(viewChildMenu))
										return;
									for(int l = 0; l < CountReader2.Invoke(InstanceHolder089.Invoke(viewChildMenu)); l++)
									{
										ToolStripMenuItem viewGrandchildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewChildMenu), l);
										if (ProtectedHolder128.Invoke(viewGrandchildMenu))
										{
											ServiceHolder066.Invoke(viewGrandchildMenu, false);
											return;
										}
									}
									return;
								}
							}
							return;
						}
					}
				}
				return;
			}
		}
	}
	else
	{
		int i;
		for(i = 0; i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)); i++)
		{
			if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19334)))
			{
				ToolStripMenuItem taskMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
				// Break has the same effect as return here, because nothing follows the loop.
				if(!DropDownCheck.Invoke(taskMenu))
					break;
				for(int j = 0; j < CountReader2.Invoke(InstanceHolder089.Invoke(taskMenu)); j++)
				{
					InstanceHolder097.Execute();
					if(!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j) is ToolStripSeparator))
					{
						if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem taskSubMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j);
						if (ProtectedHolder128.Invoke(taskSubMenu))
						{
							ServiceHolder066.Invoke(taskSubMenu, false);
							if(!DropDownCheck.Invoke(taskSubMenu))
								return;
							for(int k = 0; k < CountReader2.Invoke(InstanceHolder089.Invoke(taskSubMenu)); k++)
							{
								ToolStripMenuItem taskChildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskSubMenu), k);
								if (ProtectedHolder128.Invoke(taskChildMenu))
								{
									ServiceHolder066.Invoke(taskChildMenu, false);
									return;
								}
							}
							return;
						}
					}
				}
				return;
			}
		}
	}
}

/// <summary>
/// The flag does not choose the check state; every hit is set to checked and nothing is unchecked.
/// With directOnly true only second-level entries are compared and the first hit returns at once.
/// With directOnly false the search goes into their drop-downs and also checks each parent of the
/// hit. Matching is ordinal and ignores case.
/// </summary>
private void SetMenuItemChecked(bool directOnly, string tag)
{
	bool isFound = false;
	if(!BooleanNegator.Invoke(AppHost.Execute()))
	{
		int i;
		for(i = 0; i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)); i++)
		{
			if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19349)))
			{
				ToolStripMenuItem viewMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
				if(!DropDownCheck.Invoke(viewMenu))
					return;
				for(int j = 0; j < CountReader2.Invoke(InstanceHolder089.Invoke(viewMenu)); j++)
				{
					if(!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j) is ToolStripSeparator))
					{
						if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem viewSubMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewMenu), j);
						if (directOnly)
						{
							if (StringMatcher.Invoke(TextAccessor.Invoke(InstanceHolder145.Invoke(viewSubMenu)), tag, StringComparison.OrdinalIgnoreCase))
							{
								ServiceHolder066.Invoke(viewSubMenu, true);
								return;
							}
						}
						else
						{
							if (DropDownCheck.Invoke(viewSubMenu))
							{
								//Search for sub item first
								for(int k = 0; k < CountReader2.Invoke(InstanceHolder089.Invoke(viewSubMenu)); k++)
								{
									InstanceHolder097.Execute();
									ToolStripMenuItem viewChildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewSubMenu), k);
									if (DropDownCheck.Invoke(viewChildMenu))
									{
										for(int l = 0; l < CountReader2.Invoke(InstanceHolder089.Invoke(viewChildMenu)); l++)
										{
											ToolStripMenuItem viewGrandchildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(viewChildMenu), l);
											if (StringMatcher.Invoke(TextAccessor.Invoke(InstanceHolder145.Invoke(viewGrandchildMenu)), tag, StringComparison.OrdinalIgnoreCase))
											{
												ServiceHolder066.Invoke(viewGrandchildMenu, true);
												isFound = true;
												break;
											}
										}
									}
									else if (StringMatcher.Invoke(TextAccessor.Invoke(InstanceHolder145.Invoke(viewChildMenu)), tag, StringComparison.OrdinalIgnoreCase))
									{
										ServiceHolder066.Invoke(viewChildMenu, true);
										isFound = true;
										break;
									}
									// A hit one level down marks this entry as its parent before
									// leaving the loop.
									if (isFound)
									{
										ServiceHolder066.Invoke(viewChildMenu, true);
										break;
									}
								}
							}
						}
						// This is reached for a hit at either depth, and checking the second-level
						// entry makes the whole path show as checked.
						if (isFound)
						{
							ServiceHolder066.Invoke(viewSubMenu, true);
							return;
						}
					}
				}
				return;
			}
		}
	}
	else
	{
		int i;
		for(i = 0; i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)); i++)
		{
			if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19334)))
			{
				ToolStripMenuItem taskMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
				if(!DropDownCheck.Invoke(taskMenu))
					break;
				for(int j = 0; j < CountReader2.Invoke(InstanceHolder089.Invoke(taskMenu)); j++)
				{
					InstanceHolder097.Execute();
					if(!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j) is ToolStripSeparator))
					{
						if (ServiceHolder115.Execute(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem taskSubMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskMenu), j);
						// This menu is searched only two levels deep. A drop-down's children are
						// compared; otherwise the entry itself is.
						if (DropDownCheck.Invoke(taskSubMenu))
						{
							for(int k = 0; k < CountReader2.Invoke(InstanceHolder089.Invoke(taskSubMenu)); k++)
							{
								ToolStripMenuItem taskChildMenu = (ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(taskSubMenu), k);
								if (StringMatcher.Invoke(TextAccessor.Invoke(InstanceHolder145.Invoke(taskChildMenu)), tag, StringComparison.OrdinalIgnoreCase))
								{
									ServiceHolder066.Invoke(taskChildMenu, true);
									isFound = true;
									break;
								}
							}
						}
						else if (StringMatcher.Invoke(TextAccessor.Invoke(InstanceHolder145.Invoke(taskSubMenu)), tag, StringComparison.OrdinalIgnoreCase))
						{
							ServiceHolder066.Invoke(taskSubMenu, true);
							return;
						}
						// This checks the parent of a child hit; a hit on the entry itself has
						// already returned.
						if (isFound)
						{
							ServiceHolder066.Invoke(taskSubMenu, true);
							return;
						}
					}
				}
				return;
			}
		}
	}
}
} }
