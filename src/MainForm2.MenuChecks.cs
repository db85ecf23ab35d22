/*
 * Clears and sets check marks in the main menu's nested drop-downs, in one of two layouts chosen
 * by SettingsTitlesOnlyView on the default settings. When that is false, the top-level entry whose
 * text equals resource string 19349 is walked down to four levels; otherwise the entry matching
 * resource 19334 is walked down to three. Both methods find that entry by its text, walk its
 * drop-down in order, skip separators and stop at the entry whose text equals resource 19372.
 * ClearMenuChecks unchecks one chain of checked items. SetMenuItemChecked finds an item by its Tag
 * and checks it together with the items above it.
 */
using System;

using System.Text;
using System.Windows.Forms;
namespace App
{
	public sealed partial class MainForm2 : Form
	{
        /// <summary>
        /// Unchecks at most one item per level, following only the first checked entry downward,
        /// then returns; any other checked entries at those levels keep their checks.
        /// </summary>
        private void ClearMenuChecks()
{
	// The layout test is repeated in SetMenuItemChecked, so both methods always walk the same menu
	// tree.
	if(!SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
	{
		int i;
		for(i = 0; i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)); i++)
		{
			// Only the first top-level entry with this text is used; every path inside this block
			// ends in a return, so later top-level entries are never visited.
			if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19349)))
			{
				ToolStripMenuItem viewMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
				if(!ToolStripMenuItemHasDropDownItems.Invoke(viewMenu))
					return;
				for(int j = 0; j < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu)); j++)
				{
					if(!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j) is ToolStripSeparator))
					{
						// Entries from this one onward are never looked at, so checks placed after
						// it survive.
						if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem viewSubMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j);
						// Unchecked entries are passed over; the first checked one ends the whole
						// search once its own children are handled.
						if (ToolStripMenuItemChecked.Invoke(viewSubMenu))
						{
							SetToolStripMenuItemChecked.Invoke(viewSubMenu, false);
							// A checked leaf at the second level is unchecked and the method stops
							// there.
							if(!ToolStripMenuItemHasDropDownItems.Invoke(viewSubMenu))
								return;
							for(int k = 0; k < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewSubMenu)); k++)
							{
								ApplicationDoEvents.Invoke();
								ToolStripMenuItem viewChildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewSubMenu), k);
								// Same rule one level down: only the first checked child is
								// unchecked and followed.
								if (ToolStripMenuItemChecked.Invoke(viewChildMenu))
								{
									SetToolStripMenuItemChecked.Invoke(viewChildMenu, false);
									if(!ToolStripMenuItemHasDropDownItems.Invoke(viewChildMenu))
										return;
									for(int l = 0; l < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewChildMenu)); l++)
									{
										ToolStripMenuItem viewGrandchildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewChildMenu), l);
										if (ToolStripMenuItemChecked.Invoke(viewGrandchildMenu))
										{
											SetToolStripMenuItemChecked.Invoke(viewGrandchildMenu, false);
											// Only one grandchild is cleared; if none is checked,
											// the loop runs out and the return below ends the
											// method.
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
		for(i = 0; i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)); i++)
		{
			if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19334)))
			{
				ToolStripMenuItem taskMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
				// Break and return lead to the same place here, because the method ends right
				// after the loop.
				if(!ToolStripMenuItemHasDropDownItems.Invoke(taskMenu))
					break;
				for(int j = 0; j < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu)); j++)
				{
					ApplicationDoEvents.Invoke();
					if(!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j) is ToolStripSeparator))
					{
						if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem taskSubMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j);
						// The titles-only layout has no grandchild level, so only a checked
						// second-level entry and one checked child are cleared.
						if (ToolStripMenuItemChecked.Invoke(taskSubMenu))
						{
							SetToolStripMenuItemChecked.Invoke(taskSubMenu, false);
							if(!ToolStripMenuItemHasDropDownItems.Invoke(taskSubMenu))
								return;
							for(int k = 0; k < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskSubMenu)); k++)
							{
								ToolStripMenuItem taskChildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskSubMenu), k);
								if (ToolStripMenuItemChecked.Invoke(taskChildMenu))
								{
									SetToolStripMenuItemChecked.Invoke(taskChildMenu, false);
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
	// Set only when a match is found below a second-level entry; it tells the outer loops to check
	// each parent before returning.
	bool isFound = false;
	if(!SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
	{
		int i;
		for(i = 0; i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)); i++)
		{
			if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19349)))
			{
				ToolStripMenuItem viewMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
				if(!ToolStripMenuItemHasDropDownItems.Invoke(viewMenu))
					return;
				for(int j = 0; j < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu)); j++)
				{
					if(!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j) is ToolStripSeparator))
					{
						if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem viewSubMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewMenu), j);
						// In this mode only the second-level Tag is compared, and the first match
						// returns without touching any drop-down.
						if (directOnly)
						{
							if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(viewSubMenu)), tag, StringComparison.OrdinalIgnoreCase))
							{
								SetToolStripMenuItemChecked.Invoke(viewSubMenu, true);
								return;
							}
						}
						else
						{
							// In this mode a second-level entry without drop-downs is not
							// compared, and a parent's own Tag is never compared; only leaves at
							// the child or grandchild level can match.
							if (ToolStripMenuItemHasDropDownItems.Invoke(viewSubMenu))
							{
								//Search for sub item first
								for(int k = 0; k < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewSubMenu)); k++)
								{
									ApplicationDoEvents.Invoke();
									ToolStripMenuItem viewChildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewSubMenu), k);
									// A child that has drop-downs is not compared itself; only its
									// grandchildren are.
									if (ToolStripMenuItemHasDropDownItems.Invoke(viewChildMenu))
									{
										for(int l = 0; l < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewChildMenu)); l++)
										{
											ToolStripMenuItem viewGrandchildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(viewChildMenu), l);
											if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(viewGrandchildMenu)), tag, StringComparison.OrdinalIgnoreCase))
											{
												SetToolStripMenuItemChecked.Invoke(viewGrandchildMenu, true);
												isFound = true;
												break;
											}
										}
									}
									else if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(viewChildMenu)), tag, StringComparison.OrdinalIgnoreCase))
									{
										// The break skips the isFound block below, so this child
										// is checked once, here.
										SetToolStripMenuItemChecked.Invoke(viewChildMenu, true);
										isFound = true;
										break;
									}
									// Reached after a grandchild hit, so the child holding it is
									// checked too. Example: a match at grandchild 2 of child 1 of
									// second-level entry 3 checks all three items.
									if (isFound)
									{
										SetToolStripMenuItemChecked.Invoke(viewChildMenu, true);
										break;
									}
								}
							}
						}
						// Also true after a direct child hit, so the second-level parent is
						// checked and the search ends; with no hit the loop moves to the next
						// entry.
						if (isFound)
						{
							SetToolStripMenuItemChecked.Invoke(viewSubMenu, true);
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
		// directOnly is not read in this branch, so both values of the flag search the same way
		// here.
		int i;
		for(i = 0; i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)); i++)
		{
			if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19334)))
			{
				ToolStripMenuItem taskMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
				if(!ToolStripMenuItemHasDropDownItems.Invoke(taskMenu))
					break;
				for(int j = 0; j < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu)); j++)
				{
					ApplicationDoEvents.Invoke();
					if(!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j) is ToolStripSeparator))
					{
						if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j)), ResourceLookup.GetString(19372)))
							return;
						ToolStripMenuItem taskSubMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskMenu), j);
						// A second-level entry with drop-downs is matched through its children
						// only; its own Tag is not compared.
						if (ToolStripMenuItemHasDropDownItems.Invoke(taskSubMenu))
						{
							for(int k = 0; k < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskSubMenu)); k++)
							{
								ToolStripMenuItem taskChildMenu = (ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(taskSubMenu), k);
								if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(taskChildMenu)), tag, StringComparison.OrdinalIgnoreCase))
								{
									SetToolStripMenuItemChecked.Invoke(taskChildMenu, true);
									isFound = true;
									break;
								}
							}
						}
						else if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(taskSubMenu)), tag, StringComparison.OrdinalIgnoreCase))
						{
							// A leaf at the second level is checked alone, because it has no
							// parent below the top-level entry to mark.
							SetToolStripMenuItemChecked.Invoke(taskSubMenu, true);
							return;
						}
						// After a child hit, the second-level parent is checked as well; the
						// top-level entry is never checked.
						if (isFound)
						{
							SetToolStripMenuItemChecked.Invoke(taskSubMenu, true);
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
