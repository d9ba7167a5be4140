/*
 * Holds the state and startup logic for one connection window, which has tabs for a SQL editor, a
 * query builder diagram, an ERD data modeler, data analysis, data lineage and query history. The
 * constructor builds the controls and applies dark mode. It then opens the Snowflake connection
 * and stops early if that fails. On success it loads the saved SQL scripts for the account, makes
 * sure at least one exists, and shows the selected one. The many private fields carry state
 * between event handlers across these tabs, so each window keeps its own editor, diagram and grid
 * state apart from other FormConn instances.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Alm.Authentication;
using System.Text;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.Layout;
using System.Drawing;
using AutocompleteMenuNS;
using PelnoDor;
using ScintillaNET;
using QRCoder;
using MindFusion.Diagramming.Export.Pdf;
using LibGit2Sharp;

namespace PelnoDor {
    public partial class FormConn : Form {
        /// <summary>
        /// Starts as false for every new window.
        /// </summary>
        bool sqlIsDirty = false;

        /// <summary>
        /// Three separate node references, one field for each of the three diagrams the window
        /// hosts. All three start as null.
        /// </summary>
        private ShapeNode shapeInfo;
        private ShapeNode shapeInfoERD;
        private ShapeNode shapeInfoLineage;
        /// <summary>
        /// These layout toggles start as false, so each diagram begins in the first of its two
        /// layout modes.
        /// </summary>
        private bool toggleERDLayout = false;
        private bool toggleERDLinkTexts = false;
        private bool toggleLineageLayout = false;
        /// <summary>
        /// Holds the default Point (0,0) until a click sets it, so code reading it before any click
        /// gets the origin.
        /// </summary>
        private Point lastClickedPoint;
        /// <summary>
        /// Both counters start at zero, so a node index check against nodeCount fails until nodes
        /// are counted.
        /// </summary>
        private int currNode = 0, nodeCount = 0;
        /// <summary>
        /// Stays null unless the constructor is given a source window and the connection succeeds,
        /// because the assignment is the constructor's last step.
        /// </summary>
        private FormConn cloningFrom = null;
        /// <summary>
        /// These fields track grid row editing across events. A null previous row means no row has
        /// been recorded yet.
        /// </summary>
        private DataGridViewRow dataRowPrevResult = null;
        private bool dataRowIsNewRow = false;
        private bool dataRowSuspendUpdate = false;
        private bool dataRowErrorDisplayed = false;
        /// <summary>
        /// Indices into the result and script lists. showingSQL is filled by reference when scripts
        /// are loaded and is reset to 0 if no scripts come back.
        /// </summary>
        private int showingResults = 0;
        private int showingSQL = 0;
        private bool sqlBoxAutomation = false;
        private TabPage lastTab = null;
        /// <summary>
        /// The constructor creates this sorter and installs it on listViewAnalysis. Sort changes
        /// must go through this same instance for the list view to use them.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// Public, so another object holding this window can set it. It starts false.
        /// </summary>
        public bool stopLineageRecursion = false;
        private bool loadingIsHappening = false;
        private QueryResult qrDataAnalysis;
        /// <summary>
        /// An auto-property, so it is false until something sets it.
        /// </summary>
        public Boolean GitIsTracking { get; set; }

        /// <summary>
        /// Starts false. Other objects holding this window can read it as a public property.
        /// </summary>
        public bool ThisFormIsClosed { get; set; } = false;
        /// <summary>
        /// Set in the constructor only after a successful connection, so it stays 0 when the
        /// connection fails.
        /// </summary>
        public int ThisFormNumber { get; set; }
        public string currentRole = "";
        public string currentWarehouse = "";
        /// <summary>
        /// The connection string, license status and connection all have initializers. Those run
        /// before the constructor body, which then replaces all three. The initial
        /// SnowflakeConnection, built with an empty string and a timeout of 30, is replaced before
        /// any Connect call.
        /// </summary>
        public ConnectionString myConnectionString = new ConnectionString();
        LicensingStatus myLicenseStatus = new LicensingStatus();
        public SnowflakeConnection sc = new SnowflakeConnection("", 30);
        /// <summary>
        /// Empty strings mean no file is associated yet with the SQL editor, the builder diagram or
        /// the ERD.
        /// </summary>
        string currentFile = "";
        string currentFileDiagram = "";
        string currentFileERD = "";
        List<string> schemasForDatabase = new List<string>();
        List<string> objectsForDatabaseSchema = new List<string>();
        List<string> fieldsForObject = new List<string>();
        string dragTag = "";

        public TreeView tvOriginal = new TreeView();
        /// <summary>
        /// volatile applies only to reads and writes of this list reference. It does not make
        /// adding to or reading the list's contents thread-synchronized.
        /// </summary>
        private volatile List<string> listSchemas = new List<string>();

        /// <summary>
        /// Four last-used names, all empty until first set, so a comparison against them differs on
        /// first use.
        /// </summary>
        string lastDatabase = "", lastSchema = "", lastSchemaData = "", lastSchemaHistory = "";
        /// <summary>
        /// A first-in, first-out queue of row indices, so deletions are dequeued in the order they
        /// were queued.
        /// </summary>
        Queue<int> dataRowDeleteQueue = new Queue<int>();

        List<ResultSet> listResults = new List<ResultSet>();

        /// <summary>
        /// Passed to the SnowflakeConnection in the constructor, so every window's connection
        /// starts with a 30 timeout value.
        /// </summary>
        int globalTimeout = 30;
        /// <summary>
        /// Replaced in the constructor by the scripts read for the account. On a successful
        /// connection the constructor guarantees it holds at least one script.
        /// </summary>
        List<SqlScript> listSQLs = new List<SqlScript>();

        /// <summary>
        /// Created with no columns, so callers must define the schema before adding rows.
        /// </summary>
        DataTable dtAlteredObjectSchemas = new DataTable();

        /// <summary>
        /// All three splitter distances start at 100.
        /// </summary>
        int splitterDistanceCanonic = 100;
        int splitterDistanceTree = 100;
        int splitterDistanceSQL = 100;

        /// <summary>
        /// Both hide flags start true.
        /// </summary>
        bool splitterHideDDLWindow = true;
        bool splitterHideResults = true;

        bool treeIsFiltered = false;
        /// <summary>
        /// A FIFO of schema names, processed in the order queued.
        /// </summary>
        Queue<string> schemasToRefresh = new Queue<string>();

        /// <summary>
        /// A fixed en-US culture, so formatting with it does not depend on the user's regional
        /// settings. For example, 1234.5 formatted as "N1" gives "1,234.5" here even on a machine
        /// whose culture writes "1.234,5".
        /// </summary>
        System.Globalization.CultureInfo american = new System.Globalization.CultureInfo("en-US");

        List<string> listAnalysisType = new List<string>();

        List<string> listLineageType = new List<string>();

        /// <summary>
        /// Starts empty for every window.
        /// </summary>
        List<Favorite> favorites = new List<Favorite>();

        /// <summary>
        /// The control fields from here down are null until InitializeComponent assigns them. That
        /// is why the constructor calls it before touching listViewAnalysis or
        /// comboDataDistinctLimit.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ImageList imageList;
        private ContextMenuStrip contextMenuTable;
        private ToolStripMenuItem SelectTopSQLTable;
        private ContextMenuStrip contextMenuProc;
        private ToolStripMenuItem EditDefinitionSQLProc;
        private ToolStripMenuItem SelectCountSQLTab;
        private SplitContainer splitFull;
        private TreeView dbTreeView;
        private DataGridView dataGridResult;
        private SplitContainer splitSQL;
        private ToolStrip toolStripScreen;
        private ToolStripButton buttonRefresh;
        private ToolStripTextBox textFilter;
        private ToolStripButton buttonCollapse;
        private ToolStripButton buttonFilter;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator4;
        private ContextMenuStrip contextMenuBranch;
        private ToolStripMenuItem ScriptThisBranch;
        private ToolStripMenuItem timeTravelToolStripMenuItem;
        private ToolStripMenuItem selectRecordsBeforeTodayToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem selectTop1000ToolStripMenuItem;
        private ToolStripMenuItem selectTop1000BeforeStatementToolStripMenuItem;
        private SaveFileDialog saveScript;
        private ToolStrip toolStripBottom;
        private ToolStripButton buttonQueryPrev;
        private ToolStripLabel labelNumberOfQueries;
        private ToolStripButton buttonQueryNext;
        private ToolStripSeparator separatorQueries;
        private ToolStripButton buttonExport;
        private Label labelStatus;
        private ToolStripMenuItem buttonClone;
        private OpenFileDialog openScript;
        private ContextMenuStrip contextMenuSQL;
        private ToolStripMenuItem addStatementsToGit;
        private ToolStripMenuItem executeSelectedStatements;
        private ToolStripSeparator toolStripSeparator13;
        private AutocompleteMenu autoComplete;
        private SplitContainer splitTree;
        private ToolStrip toolStripSQL;
        private ToolStripButton buttonNew;
        private ToolStripButton buttonOpen;
        private ToolStripButton buttonSave;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton buttonTracking;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton buttonExecute;
        private ToolStripButton buttonSearch;
        private ToolStripButton buttonCancel;
        private ToolStripMenuItem RefreshThisBranch;
        private ToolStripSeparator RefreshSeparator1;
        private ToolStripMenuItem SelectExpandSQL;
        private TabControl tabControl;
        private TabPage tabSQL;
        private TabPage tabQueryBuilder;
        private DiagramView diagramView;
        private Diagram diagramControl;
        private ToolStrip toolStripBuilder;
        private ToolStripButton buttonNewBuilder;
        private ToolStripButton buttonOpenBuilder;
        private ToolStripButton buttonSaveBuilder;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripButton buttonExecuteBuilder;
        private ToolStripButton buttonCancelBuilder;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripButton buttonZoomIn;
        private ToolStripButton buttonZoomOut;
        private ToolStripButton buttonExportSQL;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripButton buttonInfo;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripComboBox comboMatch;
        private ToolStripSeparator toolStripSeparator22;
        private ContextMenuStrip contextMenuBuilder;
        private ToolStripMenuItem builderSelectAll;
        private ToolStripMenuItem builderDeselectAll;
        private ToolStripMenuItem builderInvertOutgoing;
        private ToolStripSeparator removeAllSep;
        private ToolStripSeparator applyBuilderFilterSep;
        private ToolStripMenuItem changeFieldFilter;
        private ToolStripMenuItem removeAllFilters;
        private ToolStripSeparator builderOutgoingSep;
        private ToolStripButton buttonMoveScriptToSQL;
        private ToolStripMenuItem setOuterJoin;
        private ToolStripSeparator tableHeightSep;
        private ToolStripMenuItem setInnerJoin;
        private ToolStripMenuItem changeFieldAggregation;
        private ToolStripMenuItem removeAllAggregates;
        private ToolStripMenuItem builderDeleteOutgoing;
        private ToolStripMenuItem increaseTableHeight;
        private ToolStripMenuItem decreaseTableHeight;
        private ToolStripSeparator setJoinSep;
        private TableLayoutPanel tableLayoutSQL;
        private TableLayoutPanel tableLayoutDiagram;
        private TableLayoutPanel tableLayoutTree;
        private TableLayoutPanel tableLayoutBottomRight;
        private TableLayoutPanel tableLayoutInsideBottomRight;
        private TableLayoutPanel tableLayoutMain;
        private ToolStrip toolStripMain;
        private ToolStripLabel toolStripLabel4;
        private ToolStripComboBox comboRoles;
        private ToolStripLabel toolStripLabel5;
        private ToolStripComboBox comboWarehouses;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox comboDB;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox comboSchema;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox comboTimeout;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripDropDownButton buttonSourceControl;
        private ToolStripMenuItem manageSourceControl;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem openGitFolder;
        private ToolStripMenuItem openGitFolderInCMD;
        private ToolStripLabel toolStripLabel6;
        private ToolStripButton buttonFavorites;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripLabel toolStripLabel7;
        private ToolStripComboBox comboAutoRefresh;
        private TabPage tabDataModeler;
        private TableLayoutPanel tableLayoutERD;
        private ToolStrip toolStripERD;
        private ToolStripButton buttonNewERD;
        private ToolStripButton buttonOpenERD;
        private ToolStripButton buttonSaveERD;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton buttonZoomInERD;
        private ToolStripButton buttonZoomOutERD;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripButton buttonInfoERD;
        private DiagramView diagramViewERD;
        private Diagram diagramERD;
        private ToolStripButton buttonPDF;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton buttonRemoveERD;
        private ToolStripButton buttonToggleLink;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton buttonSpringLayout;
        private ToolStripButton buttonOrthogonalLayout;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripMenuItem dataPreview;
        private ContextMenuStrip contextMenuERD;
        private ToolStripMenuItem increaseTableHeightERD;
        private ToolStripMenuItem decreaseTableHeightERD;
        private ToolStripMenuItem addCountStar;
        private ToolStripSeparator addCountStarSep;
        private ToolStripButton copytoClipboardERD;
        private ToolStripButton buttonAddSQL;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripButton buttonSQLPrev;
        private ToolStripButton buttonSQLNext;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripButton buttonRemoveSQL;
        private ToolStripMenuItem OpenDefinitionSQLTableEmpty;
        private ToolStripDropDownButton labelNumberOfSQLs;
        private ToolStripButton buttonRefreshERD;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton buttonRefreshBuilder;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripSeparator setPrimaryKeySep;
        private ToolStripMenuItem setPrimaryKey;
        private ToolStripButton buttonExportDDL;
        private ToolStripButton buttonMoveDDLScriptToSQL;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem AddToERD;
        private ToolStripButton buttonSearchERD;
        private ToolStripMenuItem AddObjToQueryBuilder;
        private ToolStripMenuItem AddObjToERD;
        private ToolStripButton buttonAddTable;
        private ToolStripMenuItem erdEditTable;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem erdEditDDL;
        private ToolStripSeparator erdEditDDLSeparator;
        private ToolStripButton buttonPDFBuilder;
        private ToolStripButton copyToClipboardBuilder;
        private ToolStripSeparator toolStripSeparator35;
        private TabPage tabDataAnalysis;
        private TableLayoutPanel tableLayoutAnalysis;
        private ToolStrip toolStripAnalysis;
        private ToolStripLabel toolStripLabel8;
        private ToolStripComboBox comboDataDB;
        private ToolStripLabel toolStripLabel9;
        private ToolStripComboBox comboDataSchema;
        private ToolStripLabel toolStripLabel10;
        private ToolStripComboBox comboDataObject;
        private SplitContainer splitAnalysis;
        private DataGridView dataGridAnalysis;
        private TableLayoutPanel tableLayoutAnalysisInput;
        private ListView listViewAnalysis;
        private ColumnHeader position;
        private ColumnHeader column;
        private ColumnHeader dataType;
        private ColumnHeader isNullable;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStrip toolStripAnalysisOutput;
        private ToolStripLabel labelDistinctValues;
        private ToolStrip toolStripAnalysisInput;
        private ToolStripLabel labelNumberOfRows;
        private ToolStripLabel toolStripLabel11;
        private ToolStripComboBox comboDataDistinctLimit;
        private ToolStripSeparator toolStripSeparator36;
        private ToolStripButton buttonCancelAnalysis;
        private ToolStripMenuItem OpenDataAnalysis;
        private System.Windows.Forms.ToolTip toolTipControl;
        private ToolStripMenuItem CopySQL;
        private ToolStripMenuItem PasteSQL;
        private ToolStripSeparator CopyPasteSep;
        /// <summary>
        /// Fully qualified because System.Threading is also imported and defines its own Timer. An
        /// unqualified Timer would not compile.
        /// </summary>
        private System.Windows.Forms.Timer timerBackground;
        private ToolStripButton buttonToggleResultsSQL;
        private ToolStripSeparator toolStripSeparator37;
        private ToolStripButton toggleResultsBuilder;
        private ToolStripMenuItem FindDuplicates;
        private ToolStripMenuItem FindObjDuplicates;
        private ToolStripSeparator toolStripSeparator39;
        private TabPage tabDataLineage;
        private TableLayoutPanel tableLayoutLineage;
        private ToolStrip toolStripLineage;
        private ToolStripButton buttonCancelLineage;
        private ToolStripButton buttonExecuteAnalysis;
        private ContextMenuStrip contextMenuEmptyERD;
        private ToolStripMenuItem createERDTable;
        private ToolStripMenuItem scriptContextMenuTable;
        private ToolStripMenuItem actionContextMenuTable;
        private ToolStripSeparator toolStripSeparator40;
        private ToolStripSeparator dedupSeparator;
        private ToolStripMenuItem deduplicateOfPrimaryKeysToolStripMenuItem;
        private ToolStripMenuItem dataRecoveryToolStripMenuItem;
        private ToolStripMenuItem recoverReplacedTableToolStripMenuItem;
        private ToolStripMenuItem OpenDataLineage;
        private ToolStripButton buttonToggleDDLPanel;
        private ToolStripButton buttonToggleResultsAnalysis;
        private ToolStripButton buttonToggleResultsLineage;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem scriptToolStripMenuItem;
        private ToolStripMenuItem actionToolStripMenuItem;
        private ToolStripMenuItem MassiveDeDupePKs;
        private DiagramView diagramViewLineage;
        private Diagram diagramLineage;
        private ToolStripButton buttonZoomInLineage;
        private ToolStripButton buttonZoomOutLineage;
        private ToolStripSeparator toolStripSeparator41;
        private ToolStripButton buttonSearchLineage;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripButton buttonInfoLineage;
        private ToolStripSeparator toolStripSeparator42;
        private ToolStripButton buttonToggleLayoutLineage;
        private ToolStripLabel toolStripLabel12;
        private ToolStripComboBox comboLineageDepth;
        private ToolStripSeparator toolStripSeparator43;
        private ToolStripButton buttonPDFLineage;
        private ToolStripButton copyToClipboardLineage;
        private ToolStripSeparator toolStripSeparator44;
        private ToolStripLabel labelLineageQueryHistory;
        private ToolStripComboBox comboLineageQueryHistory;
        private ContextMenuStrip contextMenuLineage;
        private ToolStripMenuItem lineageDataPreview;
        private ToolStripMenuItem reRunLineage;
        private ToolStripSeparator reRunSeparator;
        /// <summary>
        /// The main SQL editor. The constructor shows the selected script through ShowSQL, and this
        /// box is a Scintilla control rather than a plain TextBox.
        /// </summary>
        private Scintilla sqlBox;
        private ToolStripButton buttonUndo;
        private ToolStripButton buttonRedo;
        private ToolStripSeparator toolStripSeparator34;
        /// <summary>
        /// The find and replace dialog type is qualified with its namespace because that namespace
        /// is not among the using directives.
        /// </summary>
        private ScintillaNET_FindReplaceDialog.FindReplace sqlFindReplace;
        private ToolStripButton buttonWordWrap;
        /// <summary>
        /// A second Scintilla editor, kept apart from sqlBox.
        /// </summary>
        private Scintilla defBox;
        private ToolStripMenuItem ScriptProc;
        private ToolStripMenuItem OpenDefinitionSQLProc;
        private ToolStripMenuItem CallSQLProc;
        private ToolStripMenuItem editDDL;
        private ToolStripMenuItem ObjectComparison;
        private ToolStripMenuItem actionToolStripMenuItem1;
        private ToolStripMenuItem ObjectComparisonProc;
        private ToolStripMenuItem MassiveObjectComparison;
        private ToolStripButton buttonEdit;
        private ToolStripSeparator separatorEdit;
        private ToolStripMenuItem editData;
        private ToolStripButton buttonScanModel;
        private ToolStripSeparator ScanSeparator;
        private ToolStripMenuItem ScanDataModel;
        private TabPage tabHistory;
        private TableLayoutPanel tableLayoutHistory;
        private ToolStrip toolStripHistory;
        private ToolStripLabel toolStripLabel13;
        private ToolStripComboBox comboQueryHistorySource;
        private ToolStripSeparator toolStripSeparator45;
        private ToolStripButton buttonCancelHistory;
        private ToolStripButton buttonToggleResultsHistory;
        private GroupBox groupHistory;
        private GroupBox groupFilters;
        private ComboBox comboHistoryStatus;
        private ComboBox comboHistoryRows;
        private ComboBox comboHistoryQueryBytes;
        private TextBox textHistoryTag;
        private ComboBox comboHistoryDuration;
        private TextBox textHistorySessionId;
        private TextBox textHistoryQueryId;
        private TextBox textHistorySQL;
        private Label labelQueryStatus;
        private Label labelUser;
        private Label labelMinRows;
        private Label labelScannedBytes;
        private Label labelQueryTag;
        private Label labelSessionId;
        private Label labelDuration;
        private Label labelWarehouse;
        private Label labelQueryId;
        private Label labelSQLText;
        private ComboBox comboHistoryRole;
        private Label labelQueryRole;
        private ComboBox comboHistoryQueryType;
        private Label labelQueryType;
        private ComboBox comboHistorySchema;
        private Label labelQuerySchema;
        private ComboBox comboHistoryDB;
        private Label labelQueryDb;
        private ComboBox comboHistoryWarehouse;
        private ToolStripButton buttonExecuteHistory;
        private ComboBox comboHistoryWhSize;
        private Label label1;
        private CheckBox checkHistoryCaseSensitive;
        private GroupBox groupWarehouseCredits;
        private CheckBox checkWarehouseCosts;
        private TextBox textWarehouseCredits;
        private GroupBox groupPreFilters;
        private ComboBox comboHistoryPrefilterLimit;
        private Label labelQueryLimit;
        private ComboBox comboHistoryDate;
        private Label labelDateFilter;
        private GroupBox groupAccount;
        private DateTimePicker dateTimePickerTo;
        private DateTimePicker dateTimePickerFrom;
        private Label label3;
        private Label label2;
        private Button buttonExecuteQueryHistory;
        private TextBox textHistoryUser;
        private ToolStripMenuItem whereUsedList;
        private ToolStripMenuItem whereusedListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem whereUsedListTable;
        private ToolStripSeparator toolStripSeparator38;
        private ToolStripMenuItem whereUsedListProcedure;
        private GroupBox groupConversions;
        private CheckBox checkConvertTime;
        private CheckBox checkConvertRows;
        private CheckBox checkConvertBytes;
        private ToolStripButton buttonChatGPT;
        private ToolStripSeparator toolStripSeparator46;
        private ToolStripMenuItem GenerateSQLfromNLQ;

        /// <summary>
        /// Runs in a fixed order. It builds the controls, connects, then loads and shows scripts. A
        /// failed connection leaves the window with only its controls and initial field values.
        /// cloningFrom defaults to null for a window that is not a copy of another.
        /// </summary>
        public FormConn(ConnectionString connectionString, LicensingStatus licenseStatus, int thisChildNumber, FormConn cloningFrom = null) {
            // Must come first, because every control field is null until it runs.
            // ConfigureDarkMode and the later steps all use those controls.
            InitializeComponent();
            ConfigureDarkMode();

            // Kept on the window because the account used for loading scripts is taken from the
            // Server value below.
            myConnectionString = connectionString;
            myLicenseStatus = licenseStatus;

            // The connection string is built with the license status. The timeout is
            // globalTimeout, which is 30 unless changed before this point.
            sc = new SnowflakeConnection(connectionString.GetConnectionString(licenseStatus), globalTimeout);

            // Starts empty and is passed by reference, so Connect can return its error text to
            // show in the message box.
            var exs = "";
            // On failure the window records Abort in DialogResult and returns. As a result,
            // ThisFormNumber stays 0, listSQLs stays empty, showingSQL stays 0 and cloningFrom
            // stays null. Callers should check DialogResult before using the window.
            if (!sc.Connect(ref exs)) {
                MessageBox.Show(exs, "Error");
                this.DialogResult = DialogResult.Abort;
                return;
            }

            ThisFormNumber = thisChildNumber;

            // Scripts are keyed by the account taken from the server name, so windows for the same
            // account read the same saved set. showingSQL comes back by reference as the index to
            // display.
            listSQLs = Session.ReadSqlScripts(Utils.GetAccountFromServer(myConnectionString.Server), ref showingSQL);
            // With no saved scripts, one blank SqlScript is added and index 0 is chosen. This lets
            // ShowSQL below always find an entry; for example, an empty list becomes a single
            // script at index 0.
            if (listSQLs.Count == 0) {
                SqlScript script = new SqlScript();
                listSQLs.Add(script);
                showingSQL = 0;
            }

            // associate list view for analysis with sorter
            lvwColumnSorter = new ListViewColumnSorter();
            // The sorter is installed before any rows are loaded into the analysis list.
            this.listViewAnalysis.ListViewItemSorter = lvwColumnSorter;

            // Called only after the list is known to be non-empty. The second argument is true on
            // this startup call.
            ShowSQL(showingSQL, true);

            RefreshTitle();

            // Reads the AnalysisDistinctLimit setting, with "5000" given as the default value. The
            // result is stored as the combo's text, not as a number.
            comboDataDistinctLimit.Text = Config.GetString("AnalysisDistinctLimit", "5000");

            // Assigned last, so only a window whose connection succeeded records the window it was
            // cloned from.
            this.cloningFrom = cloningFrom;
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        private void InstallFonts() {
        }
    }
}
