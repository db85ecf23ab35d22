/*
 * Holds the state and the child controls of a Windows Forms window. The constructor builds the
 * controls through InitializeComponent, and Dispose releases the components container before the
 * base form. The remaining fields are shared by the form's members: lists of paths and image
 * entries, page counters, busy and cancel flags, and timestamps.
 */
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
		/// Windows' logical comparison reads runs of digits as numbers, so "page2" sorts before
		/// "page10", while an ordinal comparison puts "page10" first because '1' &lt; '2'. It
		/// returns a negative, zero or positive int, so it can back a Comparison&lt;string&gt;.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint="StrCmpLogicalW", ExactSpelling=true, CharSet=CharSet.Unicode)]
		public static extern int StrCmpLogicalW(string psz1, string psz2);
		private const string CollapseAllTitlesText = "Collapse all Titles";
		/// <summary>
		/// Ordinal comparison that ignores case: "IMG.JPG" and "img.jpg" compare equal, and no
		/// culture rules apply.
		/// </summary>
		private const StringComparison ComparisonMode = StringComparison.OrdinalIgnoreCase;
		public bool leftPanelActive;
		public bool rightPanelActive;
		/// <summary>
		/// default(bool) is false, so all three panel flags start false, just as the two above do.
		/// </summary>
		public bool thumbnailPanelActive = default(bool);
		private const byte SizeSmall = 30;
		private const byte SizeMedium = 50;
		private const byte SizeLarge = 60;
		private const byte SizeXLarge = 70;
		private List<string> filePaths = new List<string>();
		private List<string> pageNames = new List<string>();
		private List<ImageEntry> entries = new List<ImageEntry>();
		private List<ImageEntry> entries2 = new List<ImageEntry>();
		private List<ImageEntry> galleryFolderEntries = new List<ImageEntry>();
		private ImageEntry currentSelection = default(ImageEntry);
		private int bufferSize = 1024;
		private int titlePage;
		private int picturePage;
		private int galleryFolderPageStart;
		private int galleryFolderPageEnd;
		private int removedTitleCount;
		private int removedGalleryFolderCount;
		private int removedPictureCount;
		private int savedSplitterDistance;
		private string currentPath = "";
		private CursorAvoidForm mergeWindow;
		/// <summary>
		/// Starts at -1, which no zero-based list index can equal, so testing for -1 shows whether
		/// a title was clicked before it is used as an index.
		/// </summary>
		private int clickedTitleIndex = -1;
		/// <summary>
		/// -1 means no item has been clicked.
		/// </summary>
		private int clickedGalleryFolderIndex = -1;
		private bool clickedTitleIsLandscape = true;
		private bool clickedGalleryFolderIsLandscape = true;
		private bool cancelRequested;
		private bool listBuildingStopped;
		private bool scanAborted;
		private bool isTitleLoading;
		private bool isGalleryFolderLoading;
		private bool isPictureLoading;
		private bool isMoving;
		private bool isCopying;
		private bool isDeleting;
		private bool isRenumbering;
		/// <summary>
		/// Unlike the other flags here, this one starts true.
		/// </summary>
		private bool checkPending = true;
		private bool indexOutdated;
		private bool pathsNeedSorting;
		/// <summary>
		/// All four timestamps take the construction time. A tick is 100 nanoseconds, so 10,000,000
		/// ticks make one second, and two readings 25,000,000 ticks apart are 2.5 seconds apart.
		/// </summary>
		private long titlePageTicks = DateTime.Now.Ticks;
		private long galleryFolderPageTicks = DateTime.Now.Ticks;
		private long lastSaveTicks = DateTime.Now.Ticks;
		private long lastLoadTicks = DateTime.Now.Ticks;
		public MainForm2()
		{
			// Must run before any control field below is used, since none of them is initialised
			// at its declaration.
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on the explicit Dispose path, where disposing
			// is true. When a finalizer calls with false, other managed objects may already have
			// been finalized, so only base cleanup runs.
			if (disposing)
			{
				// Guards against components never having been assigned.
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Called last, so the base form releases its handle and child controls after the
			// container, whether or not disposing is true.
			base.Dispose(disposing);
		}
		/// <summary>
		/// Container released by Dispose above. It has no initializer, so it is null until
		/// assigned.
		/// </summary>
		private IContainer components;
		private FolderBrowserDialog folderBrowser;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		public ToolTip HoverTips;
		private SplitContainer mainSplitter;
		private SplitContainer splitContainer;
		private PictureBox busyIcon;
		private Button PrevLeftButton;
		private Button NextRightButton;
		private Button NextLeftButton;
		private Button PrevRightButton;
		private PictureBox galleryFoldersBusyPicture;
		private ContextMenuStrip galleryFolderContextMenu;
		private ToolStripMenuItem openMenuItem;
		private ToolStripMenuItem folderDeleteMenuItem;
		private ToolStripMenuItem folderMoveToMenuItem;
		private PictureBox titlesBusyPicture;
		private PictureBox doneIcon;
		private PictureBox errorIcon;
		private TextBox searchTextBox;
		private Button findButton;
		private PictureBox collapsePicture;
		private PictureBox expandPicture;
		private Button collapseTitlesButton;
		private ContextMenuStrip titleContextMenu;
		private ToolStripMenuItem titleAddToGalleryMenu;
		private ToolStripMenuItem titleDeleteMenuItem;
		private ToolStripMenuItem titleMoveToMenuItem;
		private ToolStripSeparator titleGalleryMenuSeparator;
		private ToolStripMenuItem titleNewGalleryMenuItem;
		private ToolStripMenuItem titleOrganiseGalleriesMenuItem;
		private FolderBrowserDialog titleTransferDialog;
		private Button historyBackButton;
		private Button historyBackListButton;
		private Button historyForwardButton;
		private Button historyForwardListButton;
		private ContextMenuStrip historyBackMenu;
		private ContextMenuStrip historyForwardMenu;
		private PictureBox selectionMarkPicture;
		private Button nextButton;
		private Button backButton;
		private ToolStripMenuItem folderCopyToMenuItem;
		private ToolStripMenuItem titleCopyToMenuItem;
		private ToolStripMenuItem folderAddToGalleryMenu;
		private ToolStripSeparator folderGalleryMenuSeparator;
		private ToolStripMenuItem folderNewGalleryMenuItem;
		private ToolStripMenuItem folderOrganiseGalleriesMenuItem;
		private ToolStripMenuItem titlesMenuItem;
		private ToolStripMenuItem copyMenuItem3;
		private ToolStripMenuItem useSavedIndexMenuItem;
		private ToolStripMenuItem stopListBuildingMenuItem;
		private ToolStripMenuItem ExportMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripMenuItem showAboutMenuItem;
		private ToolStripMenuItem stopScanMenuItem;
		private ToolStripMenuItem showInFolderMenuItem;
		private ToolStripMenuItem helpMenuItem;
		private ToolStripMenuItem renumberMenuItem;
		private ToolStripMenuItem smallSizeMenuItem;
		private ToolStripMenuItem mediumSizeMenuItem;
		private ToolStripMenuItem largeSizeMenuItem;
		private ToolStripMenuItem extraLargeSizeMenuItem;
		private ToolStripMenuItem customSizeMenuItem;
		private ToolStripMenuItem toolsMenu;
		private ToolStripMenuItem organiseGalleriesMenuItem;
		private ToolStripSeparator toolsMenuSeparator;
		private ToolStripMenuItem renumberLastFirstMenuItem;
		private ToolStripMenuItem galleriesMenuItem;
		private MenuStrip mainMenu;
		private ToolStripMenuItem folderLabelMenu;
		private PictureBox galleryMarkPicture;
		private ToolStripMenuItem titleLabelMenu;
		private ToolStripMenuItem titleRemoveFromGalleryMenuItem;
		private ToolStripMenuItem folderRemoveFromGalleryMenuItem;
		private ToolStripMenuItem helpFileMenuItem;
		private ToolStripMenuItem saveMenuItem2;
		private ToolStripMenuItem optionsMenuItem;
		private ToolStripMenuItem webPageMenuItem;
		private ToolStripMenuItem exitAppMenuItem;
		private ToolStripSeparator menuSeparator;
		/// <summary>
		/// Timer here resolves to System.Windows.Forms.Timer, the only Timer among the imported
		/// namespaces. Its Tick therefore runs on the UI thread and may touch controls directly.
		/// </summary>
		private Timer autoSaveTimer;
		private ToolStripMenuItem discussionGroupMenuItem;
		private ToolStripMenuItem excludedFoldersMenuItem;
		private ToolStripMenuItem libraryFoldersMenuItem;
		private ToolStripMenuItem moveToLastMenuItem;
		private ToolStripMenuItem renameMenuItem;
		/// <summary>
		/// DoWork handlers run on a thread-pool thread and must not touch controls. ProgressChanged
		/// and RunWorkerCompleted are raised through the synchronization context captured when
		/// RunWorkerAsync is called, which is the UI thread when the worker is started from it.
		/// </summary>
		private BackgroundWorker loadWorker;
		private ToolStripMenuItem sortAscMenuItem;
		private ToolStripMenuItem moveToFirstMenuItem;
		private ToolStripMenuItem showPicturesMenuItem;
		private Label titlesLabel;
		private Label galleryFoldersLabel;
		private Label picturesLabel;
		private ToolStripMenuItem mergeIntoMenuItem;
		private FlowLayoutPanel leftPanel;
		private FlowLayoutPanel rightPanel;
		private FlowLayoutPanel thumbnailPanel;
		private ToolStripMenuItem viewMenuItem;
		private PictureBox cyclingMarkPicture;
		/// <summary>
		/// Public, unlike most controls here, so code outside the form can start or stop these
		/// timers.
		/// </summary>
		public Timer RightTimer;
		public Timer LeftTimer;
		private Timer idleTimer;
		private ToolStripMenuItem openFolderMenuItem;
		private ToolStripMenuItem sendByEmailMenuItem;
	}
}
