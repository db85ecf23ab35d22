namespace App
{
	using System;

	using System.Collections.Generic;

	using System.ComponentModel;

	using System.Runtime.InteropServices;

	using System.Windows.Forms;
	public sealed partial class MainForm2 : Form
	{
		/// <summary>
		/// Compares two strings the way Windows Explorer orders file names: runs of digits compare
		/// as numbers, so "img2" sorts before "img10". The result is negative, zero or positive,
		/// which suits Comparison&lt;string&gt; and List.Sort.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint="StrCmpLogicalW", ExactSpelling=true, CharSet=CharSet.Unicode)]
		public static extern int StrCmpLogicalW(string p0, string p1);
		private const string CollapseAllTitlesText = "Collapse all Titles";
		/// <summary>
		/// Ordinal comparison ignoring case. It does not use culture rules, so the result does not
		/// depend on the user's locale.
		/// </summary>
		private const StringComparison ComparisonMode = StringComparison.OrdinalIgnoreCase;
		public bool showGrid;
		public bool allowDrop;
		public bool keepOnTop = default(bool);
		/// <summary>
		/// These sizes are bytes, so any new value must stay within 0 to 255.
		/// </summary>
		private const byte SizeSmall = 30;
		private const byte SizeMedium = 50;
		private const byte SizeLarge = 60;
		private const byte SizeXLarge = 70;
		private List<string> filePaths = new List<string>();
		private List<string> pageNames = new List<string>();
		private List<ImageEntry> entries = new List<ImageEntry>();
		private List<ImageEntry> entries2 = new List<ImageEntry>();
		private List<ImageEntry> ArchiveSections = new List<ImageEntry>();
		private ImageEntry currentSelection = default(ImageEntry);
		private int bufferSize = 1024;
		private int titlePage;
		private int groupIndex;
		private int pageWidth;
		private int pageHeight;
		private int columnCount;
		private int deletedFileCount;
		private int deletedFolderCount;
		private int maxPages;
		private string currentPath = "";
		private CursorAvoidForm currentRoot;
		/// <summary>
		/// -1 means no item has been clicked yet. Check for it before using this as a list index.
		/// </summary>
		private int lastClickIndex = -1;
		/// <summary>
		/// -1 means the pointer is over no item.
		/// </summary>
		private int lastHoverIndex = -1;
		private bool isLoaded = true;
		private bool autoScroll = true;
		private bool cancelRequested;
		private bool listBuildingStopped;
		private bool ParseAborted;
		private bool isLibraryLoading;
		private bool firstLoad;
		private bool isActive;
		private bool isModeOne;
		private bool isModeTwo;
		private bool confirmDelete;
		private bool enableUndo;
		private bool checkPending = true;
		private bool isLoaded2;
		private bool hasRecentItems;
		/// <summary>
		/// All four tick stamps start at construction, so the first elapsed-time check measures
		/// from when the form was created. One tick is 100 ns, so one second is 10,000,000 ticks.
		/// </summary>
		private long titlePageTicks = DateTime.Now.Ticks;
		private long galleryFolderPageTicks = DateTime.Now.Ticks;
		private long lastSaveTicks = DateTime.Now.Ticks;
		private long lastLoadTicks = DateTime.Now.Ticks;
		public MainForm2()
		{
			// Creates the controls and fills the designer fields, which stay null until this call
			// finishes.
			InitializeComponent();
		}
		/// <summary>
		/// disposing is true only on an explicit Dispose call, not on finalization. Only then is it
		/// safe to touch other managed objects such as the component container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The designer creates the container only when the form holds non-control
				// components such as timers or tooltips, so it can be null.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private IContainer components;
		private FolderBrowserDialog folderBrowser;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		public ToolTip HoverTips;
		private SplitContainer mainSplitter;
		private SplitContainer splitContainer;
		private PictureBox LoadingIcon;
		private Button PrevLeftButton;
		private Button DownRightButton;
		private Button NextLeftButton;
		private Button UpRightButton;
		private PictureBox emptyPicture;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem openMenuItem;
		private ToolStripMenuItem deleteMenuItem2;
		private ToolStripMenuItem pageMenuDelete;
		private PictureBox loadingPicture;
		private PictureBox doneIcon;
		private PictureBox errorIcon;
		private TextBox searchTextBox;
		private Button addTitleButton;
		private PictureBox headerBox;
		private PictureBox footerBox;
		private Button loadAllButton;
		private ContextMenuStrip folderContextMenu;
		private ToolStripMenuItem addMenuItem;
		private ToolStripMenuItem titleMenuCopy;
		private ToolStripMenuItem titleMenuPaste;
		private ToolStripSeparator titleMenuSeparator;
		private ToolStripMenuItem openItem;
		private ToolStripMenuItem exitItem;
		private FolderBrowserDialog exportDialog;
		private Button LeftRemoveButton;
		private Button LeftClearButton;
		private Button RightRemoveButton;
		private Button RightClearButton;
		private ContextMenuStrip FolderMenu;
		private ContextMenuStrip RightMenu;
		private PictureBox LoadingPicture;
		private Button nextButton;
		private Button backButton;
		private ToolStripMenuItem fileMenuItem;
		private ToolStripMenuItem saveMenuItem;
		private ToolStripMenuItem addPinItem;
		private ToolStripSeparator fileMenuSeparator;
		private ToolStripMenuItem exitMenuItem;
		private ToolStripMenuItem deleteItem;
		private ToolStripMenuItem aboutMenuItem;
		private ToolStripMenuItem copyMenuItem3;
		private ToolStripMenuItem checkMenuItem;
		private ToolStripMenuItem editMenuItem;
		private ToolStripMenuItem ExportMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripMenuItem closeMenuItem;
		private ToolStripMenuItem cutMenuItem;
		private ToolStripMenuItem copyMenuItem4;
		private ToolStripMenuItem helpMenuItem;
		private ToolStripMenuItem deleteMenuItem4;
		private ToolStripMenuItem memoryTier1MenuItem;
		private ToolStripMenuItem copyMenuItem2;
		private ToolStripMenuItem memoryTier3MenuItem;
		private ToolStripMenuItem deleteMenuItem3;
		private ToolStripMenuItem bookmarkMenuItem;
		private ToolStripMenuItem macroMenuItem;
		private ToolStripMenuItem autoLoadItem;
		private ToolStripSeparator toolsMenuSeparator;
		private ToolStripMenuItem printMenuItem;
		private ToolStripMenuItem fileMenuBottomSeparator;
		private MenuStrip mainMenu;
		private ToolStripMenuItem leftMenu;
		private PictureBox ErrorPicture;
		private ToolStripMenuItem newMenuItem;
		private ToolStripMenuItem clearItem;
		private ToolStripMenuItem recentMenuItem;
		private ToolStripMenuItem recentClearMenuItem;
		private ToolStripMenuItem saveMenuItem2;
		private ToolStripMenuItem importMenuItem;
		private ToolStripMenuItem helpIndexMenuItem;
		private ToolStripMenuItem helpSearchMenuItem;
		private ToolStripSeparator menuSeparator;
		private Timer autoSaveTimer;
		private ToolStripMenuItem checkUpdateMenuItem;
		private ToolStripMenuItem restoreMenuItem;
		private ToolStripMenuItem backupMenuItem;
		private ToolStripMenuItem deleteMenuItem;
		private ToolStripMenuItem renameMenuItem;
		private BackgroundWorker loadWorker;
		private ToolStripMenuItem sortAscMenuItem;
		private ToolStripMenuItem copyMenuItem;
		private ToolStripMenuItem browseItem;
		private Label libraryLabel;
		private Label albumLabel;
		private Label hintLabel;
		private ToolStripMenuItem parentItem;
		private FlowLayoutPanel leftPanel;
		private FlowLayoutPanel rightPanel;
		private FlowLayoutPanel thumbnailPanel;
		private ToolStripMenuItem gridMenuItem;
		private PictureBox previewBox;
		public Timer RightTimer;
		public Timer LeftTimer;
		private Timer idleTimer;
		private ToolStripMenuItem previewItem;
		private ToolStripMenuItem exportItem;
	}
}
