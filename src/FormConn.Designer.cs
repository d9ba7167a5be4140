namespace PelnoDor
{
    partial class FormConn
    {
        private System.Windows.Forms.ToolStripMenuItem renameTableERD;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectTopSQLTable = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuProc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditDefinitionSQLProc = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectCountSQLTab = new System.Windows.Forms.ToolStripMenuItem();
            this.splitFull = new System.Windows.Forms.SplitContainer();
            this.dbTreeView = new System.Windows.Forms.TreeView();
            this.dataGridResult = new System.Windows.Forms.DataGridView();
            this.splitSQL = new System.Windows.Forms.SplitContainer();
            this.toolStripScreen = new System.Windows.Forms.ToolStrip();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.textFilter = new System.Windows.Forms.ToolStripTextBox();
            this.buttonCollapse = new System.Windows.Forms.ToolStripButton();
            this.buttonFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuBranch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ScriptThisBranch = new System.Windows.Forms.ToolStripMenuItem();
            this.timeTravelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectRecordsBeforeTodayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.selectTop1000ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectTop1000BeforeStatementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScript = new System.Windows.Forms.SaveFileDialog();
            this.toolStripBottom = new System.Windows.Forms.ToolStrip();
            this.buttonQueryPrev = new System.Windows.Forms.ToolStripButton();
            this.labelNumberOfQueries = new System.Windows.Forms.ToolStripLabel();
            this.buttonQueryNext = new System.Windows.Forms.ToolStripButton();
            this.separatorQueries = new System.Windows.Forms.ToolStripSeparator();
            this.buttonExport = new System.Windows.Forms.ToolStripButton();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonClone = new System.Windows.Forms.ToolStripMenuItem();
            this.openScript = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuSQL = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addStatementsToGit = new System.Windows.Forms.ToolStripMenuItem();
            this.executeSelectedStatements = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.autoComplete = new AutocompleteMenuNS.AutocompleteMenu();
            this.splitTree = new System.Windows.Forms.SplitContainer();
            this.toolStripSQL = new System.Windows.Forms.ToolStrip();
            this.buttonNew = new System.Windows.Forms.ToolStripButton();
            this.buttonOpen = new System.Windows.Forms.ToolStripButton();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonTracking = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonExecute = new System.Windows.Forms.ToolStripButton();
            this.buttonSearch = new System.Windows.Forms.ToolStripButton();
            this.buttonCancel = new System.Windows.Forms.ToolStripButton();
            this.RefreshThisBranch = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectExpandSQL = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSQL = new System.Windows.Forms.TabPage();
            this.tabQueryBuilder = new System.Windows.Forms.TabPage();
            this.diagramView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.diagramControl = new MindFusion.Diagramming.Diagram();
            this.toolStripBuilder = new System.Windows.Forms.ToolStrip();
            this.buttonNewBuilder = new System.Windows.Forms.ToolStripButton();
            this.buttonOpenBuilder = new System.Windows.Forms.ToolStripButton();
            this.buttonSaveBuilder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonExecuteBuilder = new System.Windows.Forms.ToolStripButton();
            this.buttonCancelBuilder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.buttonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.buttonExportSQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.comboMatch = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuBuilder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.builderSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.builderDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.builderInvertOutgoing = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllSep = new System.Windows.Forms.ToolStripSeparator();
            this.applyBuilderFilterSep = new System.Windows.Forms.ToolStripSeparator();
            this.changeFieldFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.builderOutgoingSep = new System.Windows.Forms.ToolStripSeparator();
            this.buttonMoveScriptToSQL = new System.Windows.Forms.ToolStripButton();
            this.setOuterJoin = new System.Windows.Forms.ToolStripMenuItem();
            this.tableHeightSep = new System.Windows.Forms.ToolStripSeparator();
            this.setInnerJoin = new System.Windows.Forms.ToolStripMenuItem();
            this.changeFieldAggregation = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllAggregates = new System.Windows.Forms.ToolStripMenuItem();
            this.builderDeleteOutgoing = new System.Windows.Forms.ToolStripMenuItem();
            this.increaseTableHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.decreaseTableHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.setJoinSep = new System.Windows.Forms.ToolStripSeparator();
            this.tableLayoutSQL = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutDiagram = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutTree = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutBottomRight = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutInsideBottomRight = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.comboRoles = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.comboWarehouses = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.comboDB = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.comboSchema = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.comboTimeout = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonSourceControl = new System.Windows.Forms.ToolStripDropDownButton();
            this.manageSourceControl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.openGitFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.openGitFolderInCMD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.buttonFavorites = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.comboAutoRefresh = new System.Windows.Forms.ToolStripComboBox();
            this.tabDataModeler = new System.Windows.Forms.TabPage();
            this.tableLayoutERD = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripERD = new System.Windows.Forms.ToolStrip();
            this.buttonNewERD = new System.Windows.Forms.ToolStripButton();
            this.buttonOpenERD = new System.Windows.Forms.ToolStripButton();
            this.buttonSaveERD = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonZoomInERD = new System.Windows.Forms.ToolStripButton();
            this.buttonZoomOutERD = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonInfoERD = new System.Windows.Forms.ToolStripButton();
            this.diagramViewERD = new MindFusion.Diagramming.WinForms.DiagramView();
            this.diagramERD = new MindFusion.Diagramming.Diagram();
            this.buttonPDF = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonRemoveERD = new System.Windows.Forms.ToolStripButton();
            this.buttonToggleLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonSpringLayout = new System.Windows.Forms.ToolStripButton();
            this.buttonOrthogonalLayout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.dataPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuERD = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.increaseTableHeightERD = new System.Windows.Forms.ToolStripMenuItem();
            this.decreaseTableHeightERD = new System.Windows.Forms.ToolStripMenuItem();
            this.addCountStar = new System.Windows.Forms.ToolStripMenuItem();
            this.addCountStarSep = new System.Windows.Forms.ToolStripSeparator();
            this.copytoClipboardERD = new System.Windows.Forms.ToolStripButton();
            this.buttonAddSQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonSQLPrev = new System.Windows.Forms.ToolStripButton();
            this.buttonSQLNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonRemoveSQL = new System.Windows.Forms.ToolStripButton();
            this.OpenDefinitionSQLTableEmpty = new System.Windows.Forms.ToolStripMenuItem();
            this.labelNumberOfSQLs = new System.Windows.Forms.ToolStripDropDownButton();
            this.buttonRefreshERD = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonRefreshBuilder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.setPrimaryKeySep = new System.Windows.Forms.ToolStripSeparator();
            this.setPrimaryKey = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonExportDDL = new System.Windows.Forms.ToolStripButton();
            this.buttonMoveDDLScriptToSQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.AddToERD = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSearchERD = new System.Windows.Forms.ToolStripButton();
            this.AddObjToQueryBuilder = new System.Windows.Forms.ToolStripMenuItem();
            this.AddObjToERD = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAddTable = new System.Windows.Forms.ToolStripButton();
            this.erdEditTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.erdEditDDL = new System.Windows.Forms.ToolStripMenuItem();
            this.erdEditDDLSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.buttonPDFBuilder = new System.Windows.Forms.ToolStripButton();
            this.copyToClipboardBuilder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.tabDataAnalysis = new System.Windows.Forms.TabPage();
            this.tableLayoutAnalysis = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripAnalysis = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.comboDataDB = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.comboDataSchema = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.comboDataObject = new System.Windows.Forms.ToolStripComboBox();
            this.splitAnalysis = new System.Windows.Forms.SplitContainer();
            this.dataGridAnalysis = new System.Windows.Forms.DataGridView();
            this.tableLayoutAnalysisInput = new System.Windows.Forms.TableLayoutPanel();
            this.listViewAnalysis = new System.Windows.Forms.ListView();
            this.position = new System.Windows.Forms.ColumnHeader();
            this.column = new System.Windows.Forms.ColumnHeader();
            this.dataType = new System.Windows.Forms.ColumnHeader();
            this.isNullable = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripAnalysisOutput = new System.Windows.Forms.ToolStrip();
            this.labelDistinctValues = new System.Windows.Forms.ToolStripLabel();
            this.toolStripAnalysisInput = new System.Windows.Forms.ToolStrip();
            this.labelNumberOfRows = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
            this.comboDataDistinctLimit = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonCancelAnalysis = new System.Windows.Forms.ToolStripButton();
            this.OpenDataAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipControl = new System.Windows.Forms.ToolTip(this.components);
            this.CopySQL = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteSQL = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyPasteSep = new System.Windows.Forms.ToolStripSeparator();
            this.timerBackground = new System.Windows.Forms.Timer(this.components);
            this.buttonToggleResultsSQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.toggleResultsBuilder = new System.Windows.Forms.ToolStripButton();
            this.FindDuplicates = new System.Windows.Forms.ToolStripMenuItem();
            this.FindObjDuplicates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.tabDataLineage = new System.Windows.Forms.TabPage();
            this.tableLayoutLineage = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripLineage = new System.Windows.Forms.ToolStrip();
            this.buttonCancelLineage = new System.Windows.Forms.ToolStripButton();
            this.buttonExecuteAnalysis = new System.Windows.Forms.ToolStripButton();
            this.contextMenuEmptyERD = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createERDTable = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptContextMenuTable = new System.Windows.Forms.ToolStripMenuItem();
            this.actionContextMenuTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
            this.dedupSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.deduplicateOfPrimaryKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataRecoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recoverReplacedTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenDataLineage = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonToggleDDLPanel = new System.Windows.Forms.ToolStripButton();
            this.buttonToggleResultsAnalysis = new System.Windows.Forms.ToolStripButton();
            this.buttonToggleResultsLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.scriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MassiveDeDupePKs = new System.Windows.Forms.ToolStripMenuItem();
            this.diagramViewLineage = new MindFusion.Diagramming.WinForms.DiagramView();
            this.diagramLineage = new MindFusion.Diagramming.Diagram();
            this.buttonZoomInLineage = new System.Windows.Forms.ToolStripButton();
            this.buttonZoomOutLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonSearchLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonInfoLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonToggleLayoutLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
            this.comboLineageDepth = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonPDFLineage = new System.Windows.Forms.ToolStripButton();
            this.copyToClipboardLineage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
            this.labelLineageQueryHistory = new System.Windows.Forms.ToolStripLabel();
            this.comboLineageQueryHistory = new System.Windows.Forms.ToolStripComboBox();
            this.contextMenuLineage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lineageDataPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.reRunLineage = new System.Windows.Forms.ToolStripMenuItem();
            this.reRunSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.sqlBox = new ScintillaNET.Scintilla();
            this.buttonUndo = new System.Windows.Forms.ToolStripButton();
            this.buttonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.sqlFindReplace = new ScintillaNET_FindReplaceDialog.FindReplace(this.sqlBox);
            this.buttonWordWrap = new System.Windows.Forms.ToolStripButton();
            this.defBox = new ScintillaNET.Scintilla();
            this.ScriptProc = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenDefinitionSQLProc = new System.Windows.Forms.ToolStripMenuItem();
            this.CallSQLProc = new System.Windows.Forms.ToolStripMenuItem();
            this.editDDL = new System.Windows.Forms.ToolStripMenuItem();
            this.ObjectComparison = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ObjectComparisonProc = new System.Windows.Forms.ToolStripMenuItem();
            this.MassiveObjectComparison = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonEdit = new System.Windows.Forms.ToolStripButton();
            this.separatorEdit = new System.Windows.Forms.ToolStripSeparator();
            this.editData = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonScanModel = new System.Windows.Forms.ToolStripButton();
            this.ScanSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ScanDataModel = new System.Windows.Forms.ToolStripMenuItem();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.tableLayoutHistory = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripHistory = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel13 = new System.Windows.Forms.ToolStripLabel();
            this.comboQueryHistorySource = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonCancelHistory = new System.Windows.Forms.ToolStripButton();
            this.buttonToggleResultsHistory = new System.Windows.Forms.ToolStripButton();
            this.groupHistory = new System.Windows.Forms.GroupBox();
            this.groupFilters = new System.Windows.Forms.GroupBox();
            this.comboHistoryStatus = new System.Windows.Forms.ComboBox();
            this.comboHistoryRows = new System.Windows.Forms.ComboBox();
            this.comboHistoryQueryBytes = new System.Windows.Forms.ComboBox();
            this.textHistoryTag = new System.Windows.Forms.TextBox();
            this.comboHistoryDuration = new System.Windows.Forms.ComboBox();
            this.textHistorySessionId = new System.Windows.Forms.TextBox();
            this.textHistoryQueryId = new System.Windows.Forms.TextBox();
            this.textHistorySQL = new System.Windows.Forms.TextBox();
            this.labelQueryStatus = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelMinRows = new System.Windows.Forms.Label();
            this.labelScannedBytes = new System.Windows.Forms.Label();
            this.labelQueryTag = new System.Windows.Forms.Label();
            this.labelSessionId = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.labelWarehouse = new System.Windows.Forms.Label();
            this.labelQueryId = new System.Windows.Forms.Label();
            this.labelSQLText = new System.Windows.Forms.Label();
            this.comboHistoryRole = new System.Windows.Forms.ComboBox();
            this.labelQueryRole = new System.Windows.Forms.Label();
            this.comboHistoryQueryType = new System.Windows.Forms.ComboBox();
            this.labelQueryType = new System.Windows.Forms.Label();
            this.comboHistorySchema = new System.Windows.Forms.ComboBox();
            this.labelQuerySchema = new System.Windows.Forms.Label();
            this.comboHistoryDB = new System.Windows.Forms.ComboBox();
            this.labelQueryDb = new System.Windows.Forms.Label();
            this.comboHistoryWarehouse = new System.Windows.Forms.ComboBox();
            this.buttonExecuteHistory = new System.Windows.Forms.ToolStripButton();
            this.comboHistoryWhSize = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkHistoryCaseSensitive = new System.Windows.Forms.CheckBox();
            this.groupWarehouseCredits = new System.Windows.Forms.GroupBox();
            this.checkWarehouseCosts = new System.Windows.Forms.CheckBox();
            this.textWarehouseCredits = new System.Windows.Forms.TextBox();
            this.groupPreFilters = new System.Windows.Forms.GroupBox();
            this.comboHistoryPrefilterLimit = new System.Windows.Forms.ComboBox();
            this.labelQueryLimit = new System.Windows.Forms.Label();
            this.comboHistoryDate = new System.Windows.Forms.ComboBox();
            this.labelDateFilter = new System.Windows.Forms.Label();
            this.groupAccount = new System.Windows.Forms.GroupBox();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonExecuteQueryHistory = new System.Windows.Forms.Button();
            this.textHistoryUser = new System.Windows.Forms.TextBox();
            this.whereUsedList = new System.Windows.Forms.ToolStripMenuItem();
            this.whereusedListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.whereUsedListTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.whereUsedListProcedure = new System.Windows.Forms.ToolStripMenuItem();
            this.groupConversions = new System.Windows.Forms.GroupBox();
            this.checkConvertTime = new System.Windows.Forms.CheckBox();
            this.checkConvertRows = new System.Windows.Forms.CheckBox();
            this.checkConvertBytes = new System.Windows.Forms.CheckBox();
            this.buttonChatGPT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
            this.GenerateSQLfromNLQ = new System.Windows.Forms.ToolStripMenuItem();
            this.renameTableERD = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitFull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitAnalysis)).BeginInit();
            this.contextMenuTable.SuspendLayout();
            this.contextMenuProc.SuspendLayout();
            this.splitFull.Panel1.SuspendLayout();
            this.splitFull.Panel2.SuspendLayout();
            this.splitFull.SuspendLayout();
            this.splitSQL.Panel1.SuspendLayout();
            this.splitSQL.Panel2.SuspendLayout();
            this.splitSQL.SuspendLayout();
            this.toolStripScreen.SuspendLayout();
            this.contextMenuBranch.SuspendLayout();
            this.toolStripBottom.SuspendLayout();
            this.contextMenuSQL.SuspendLayout();
            this.splitTree.Panel1.SuspendLayout();
            this.splitTree.Panel2.SuspendLayout();
            this.splitTree.SuspendLayout();
            this.toolStripSQL.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabSQL.SuspendLayout();
            this.tabQueryBuilder.SuspendLayout();
            this.toolStripBuilder.SuspendLayout();
            this.contextMenuBuilder.SuspendLayout();
            this.tableLayoutSQL.SuspendLayout();
            this.tableLayoutDiagram.SuspendLayout();
            this.tableLayoutTree.SuspendLayout();
            this.tableLayoutBottomRight.SuspendLayout();
            this.tableLayoutInsideBottomRight.SuspendLayout();
            this.tableLayoutMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.tabDataModeler.SuspendLayout();
            this.tableLayoutERD.SuspendLayout();
            this.toolStripERD.SuspendLayout();
            this.contextMenuERD.SuspendLayout();
            this.tabDataAnalysis.SuspendLayout();
            this.tableLayoutAnalysis.SuspendLayout();
            this.toolStripAnalysis.SuspendLayout();
            this.splitAnalysis.Panel1.SuspendLayout();
            this.splitAnalysis.Panel2.SuspendLayout();
            this.splitAnalysis.SuspendLayout();
            this.tableLayoutAnalysisInput.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStripAnalysisOutput.SuspendLayout();
            this.toolStripAnalysisInput.SuspendLayout();
            this.tabDataLineage.SuspendLayout();
            this.tableLayoutLineage.SuspendLayout();
            this.toolStripLineage.SuspendLayout();
            this.contextMenuEmptyERD.SuspendLayout();
            this.contextMenuLineage.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.tableLayoutHistory.SuspendLayout();
            this.toolStripHistory.SuspendLayout();
            this.groupHistory.SuspendLayout();
            this.groupFilters.SuspendLayout();
            this.groupWarehouseCredits.SuspendLayout();
            this.groupPreFilters.SuspendLayout();
            this.groupAccount.SuspendLayout();
            this.groupConversions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAnalysis)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.Add("database", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("schema", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("folderClosed", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("folderOpened", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("table", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("view", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("proc", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("func", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("attr", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("lock", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("unlock", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("databaseRefresh", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("schemaRefresh", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("folderRefresh", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("checkmark", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("outerJoin", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("filter", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("aggregation", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("aggFilter", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("key", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("countStar", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("logicalKey", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("editOff", new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add("editOn", new System.Drawing.Bitmap(16, 16));
            // 
            // contextMenuTable
            // 
            this.contextMenuTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectTopSQLTable,
            this.SelectCountSQLTab,
            this.OpenDefinitionSQLTableEmpty,
            this.editDDL,
            this.editData,
            this.toolStripSeparator3,
            this.AddObjToQueryBuilder,
            this.AddObjToERD,
            this.buttonClone,
            this.toolStripSeparator40,
            this.scriptContextMenuTable,
            this.actionContextMenuTable});
            this.contextMenuTable.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTable_Opening);
            this.contextMenuTable.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuTable.Name = "contextMenuTable";
            // 
            // SelectTopSQLTable
            // 
            this.SelectTopSQLTable.Text = "Select top 1000 rows";
            this.SelectTopSQLTable.Name = "SelectTopSQLTable";
            this.SelectTopSQLTable.Click += new System.EventHandler(this.SelectTopSQLTable_Click);
            // 
            // contextMenuProc
            // 
            this.contextMenuProc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenDefinitionSQLProc,
            this.EditDefinitionSQLProc,
            this.ScriptProc,
            this.CallSQLProc,
            this.SelectExpandSQL,
            this.toolStripSeparator38,
            this.actionToolStripMenuItem1});
            this.contextMenuProc.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuProc.Name = "contextMenuProc";
            // 
            // EditDefinitionSQLProc
            // 
            this.EditDefinitionSQLProc.Text = "Edit DDL";
            this.EditDefinitionSQLProc.Name = "EditDefinitionSQLProc";
            this.EditDefinitionSQLProc.Click += new System.EventHandler(this.EditDefinitionSQLProc_Click);
            // 
            // SelectCountSQLTab
            // 
            this.SelectCountSQLTab.Text = "Select count(*)";
            this.SelectCountSQLTab.Name = "SelectCountSQLTab";
            this.SelectCountSQLTab.Click += new System.EventHandler(this.SelectCountSQLTab_Click);
            // 
            // splitFull
            // 
            this.splitFull.Panel1.Controls.Add(this.splitTree);
            this.splitFull.Panel2.Controls.Add(this.splitSQL);
            this.splitFull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitFull.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitFull.Size = new System.Drawing.Size(1400, 760);
            this.splitFull.SplitterDistance = 300;
            this.splitFull.Name = "splitFull";
            // 
            // dbTreeView
            // 
            this.dbTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbTreeView.HideSelection = false;
            this.dbTreeView.ImageList = this.imageList;
            this.dbTreeView.ShowNodeToolTips = true;
            this.dbTreeView.Name = "dbTreeView";
            this.dbTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dbTreeView_AfterSelect);
            this.dbTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.dbTreeView_NodeMouseClick);
            this.dbTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dbTreeView_ItemDrag);
            this.dbTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dbTreeView_KeyDown);
            // 
            // dataGridResult
            // 
            this.dataGridResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridResult.AllowUserToAddRows = false;
            this.dataGridResult.ReadOnly = true;
            this.dataGridResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridResult.Name = "dataGridResult";
            this.dataGridResult.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridResult_RowEnter);
            this.dataGridResult.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridResult_RowLeave);
            this.dataGridResult.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridResult_CellClick);
            this.dataGridResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridResult_KeyDown);
            this.dataGridResult.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridResult_DataError);
            // 
            // splitSQL
            // 
            this.splitSQL.Panel1.Controls.Add(this.tabControl);
            this.splitSQL.Panel2.Controls.Add(this.tableLayoutBottomRight);
            this.splitSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSQL.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitSQL.Size = new System.Drawing.Size(1400, 760);
            this.splitSQL.SplitterDistance = 480;
            this.splitSQL.Name = "splitSQL";
            // 
            // toolStripScreen
            // 
            this.toolStripScreen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textFilter,
            this.buttonFilter,
            this.buttonCollapse,
            this.toolStripSeparator7,
            this.buttonRefresh,
            this.buttonFavorites,
            this.toolStripSeparator4});
            this.toolStripScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripScreen.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripScreen.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripScreen.Name = "toolStripScreen";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textFilter
            // 
            this.textFilter.Size = new System.Drawing.Size(100, 27);
            this.textFilter.TextBox.MinimumSize = new System.Drawing.Size(100, 0);
            this.textFilter.Name = "textFilter";
            this.textFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textFilter_KeyDown);
            // 
            // buttonCollapse
            // 
            this.buttonCollapse.Text = "Clear filter";
            this.buttonCollapse.Name = "buttonCollapse";
            this.buttonCollapse.Click += new System.EventHandler(this.buttonCollapse_Click);
            // 
            // buttonFilter
            // 
            this.buttonFilter.Text = "Filter";
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // contextMenuBranch
            // 
            this.contextMenuBranch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshThisBranch,
            this.RefreshSeparator1,
            this.scriptToolStripMenuItem,
            this.actionToolStripMenuItem,
            this.AddToERD,
            this.whereusedListToolStripMenuItem,
            this.ScanSeparator,
            this.ScanDataModel});
            this.contextMenuBranch.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuBranch.Name = "contextMenuBranch";
            // 
            // ScriptThisBranch
            // 
            this.ScriptThisBranch.Text = "Script this branch";
            this.ScriptThisBranch.Name = "ScriptThisBranch";
            this.ScriptThisBranch.Click += new System.EventHandler(this.ScriptThisBranch_Click);
            // 
            // timeTravelToolStripMenuItem
            // 
            this.timeTravelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectRecordsBeforeTodayToolStripMenuItem,
            this.toolStripSeparator8,
            this.selectTop1000ToolStripMenuItem,
            this.selectTop1000BeforeStatementToolStripMenuItem});
            this.timeTravelToolStripMenuItem.Visible = false;
            this.timeTravelToolStripMenuItem.Text = "Time travel";
            this.timeTravelToolStripMenuItem.Name = "timeTravelToolStripMenuItem";
            // 
            // selectRecordsBeforeTodayToolStripMenuItem
            // 
            this.selectRecordsBeforeTodayToolStripMenuItem.Text = "Select records before today";
            this.selectRecordsBeforeTodayToolStripMenuItem.Name = "selectRecordsBeforeTodayToolStripMenuItem";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // selectTop1000ToolStripMenuItem
            // 
            this.selectTop1000ToolStripMenuItem.Text = "Select top 1000";
            this.selectTop1000ToolStripMenuItem.Name = "selectTop1000ToolStripMenuItem";
            // 
            // selectTop1000BeforeStatementToolStripMenuItem
            // 
            this.selectTop1000BeforeStatementToolStripMenuItem.Text = "Select top 1000 before statement";
            this.selectTop1000BeforeStatementToolStripMenuItem.Name = "selectTop1000BeforeStatementToolStripMenuItem";
            // 
            // saveScript
            // 
            this.saveScript.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
            // 
            // toolStripBottom
            // 
            this.toolStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonQueryPrev,
            this.labelNumberOfQueries,
            this.buttonQueryNext,
            this.separatorQueries,
            this.buttonExport,
            this.separatorEdit,
            this.buttonEdit});
            this.toolStripBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottom.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripBottom.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripBottom.Name = "toolStripBottom";
            // 
            // buttonQueryPrev
            // 
            this.buttonQueryPrev.Visible = false;
            this.buttonQueryPrev.Text = "<";
            this.buttonQueryPrev.Name = "buttonQueryPrev";
            this.buttonQueryPrev.Click += new System.EventHandler(this.buttonQueryPrev_Click);
            // 
            // labelNumberOfQueries
            // 
            this.labelNumberOfQueries.Visible = false;
            this.labelNumberOfQueries.Text = "1 of 1";
            this.labelNumberOfQueries.Name = "labelNumberOfQueries";
            // 
            // buttonQueryNext
            // 
            this.buttonQueryNext.Visible = false;
            this.buttonQueryNext.Text = ">";
            this.buttonQueryNext.Name = "buttonQueryNext";
            this.buttonQueryNext.Click += new System.EventHandler(this.buttonQueryNext_Click);
            // 
            // separatorQueries
            // 
            this.separatorQueries.Visible = false;
            this.separatorQueries.Name = "separatorQueries";
            // 
            // buttonExport
            // 
            this.buttonExport.Enabled = false;
            this.buttonExport.Text = "Export";
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.Name = "labelStatus";
            // 
            // buttonClone
            // 
            this.buttonClone.Text = "Clone connection window";
            this.buttonClone.Name = "buttonClone";
            this.buttonClone.Click += new System.EventHandler(this.buttonClone_Click);
            // 
            // openScript
            // 
            this.openScript.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
            // 
            // contextMenuSQL
            // 
            this.contextMenuSQL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.executeSelectedStatements,
            this.toolStripSeparator13,
            this.CopySQL,
            this.PasteSQL,
            this.CopyPasteSep,
            this.addStatementsToGit,
            this.whereUsedList,
            this.toolStripSeparator39,
            this.GenerateSQLfromNLQ});
            this.contextMenuSQL.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuSQL.Name = "contextMenuSQL";
            // 
            // addStatementsToGit
            // 
            this.addStatementsToGit.Text = "Add statements to Git";
            this.addStatementsToGit.Name = "addStatementsToGit";
            this.addStatementsToGit.Click += new System.EventHandler(this.addStatementsToGit_Click);
            // 
            // executeSelectedStatements
            // 
            this.executeSelectedStatements.Text = "Execute";
            this.executeSelectedStatements.Name = "executeSelectedStatements";
            this.executeSelectedStatements.Click += new System.EventHandler(this.executeSelectedStatements_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // autoComplete
            // 
            this.autoComplete.MaximumSize = new System.Drawing.Size(450, 200);
            // 
            // splitTree
            // 
            this.splitTree.Panel1.Controls.Add(this.tableLayoutTree);
            this.splitTree.Panel2.Controls.Add(this.defBox);
            this.splitTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTree.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitTree.Size = new System.Drawing.Size(1400, 760);
            this.splitTree.SplitterDistance = 480;
            this.splitTree.Name = "splitTree";
            // 
            // toolStripSQL
            // 
            this.toolStripSQL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNew,
            this.buttonOpen,
            this.buttonSave,
            this.toolStripSeparator11,
            this.buttonExecute,
            this.buttonCancel,
            this.toolStripSeparator2,
            this.buttonSearch,
            this.buttonUndo,
            this.buttonRedo,
            this.buttonWordWrap,
            this.toolStripSeparator34,
            this.buttonAddSQL,
            this.buttonSQLPrev,
            this.labelNumberOfSQLs,
            this.buttonSQLNext,
            this.buttonRemoveSQL,
            this.toolStripSeparator18,
            this.buttonTracking,
            this.toolStripSeparator10,
            this.buttonToggleDDLPanel,
            this.buttonToggleResultsSQL,
            this.toolStripSeparator23,
            this.buttonChatGPT,
            this.toolStripSeparator46});
            this.toolStripSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripSQL.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSQL.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripSQL.Name = "toolStripSQL";
            // 
            // buttonNew
            // 
            this.buttonNew.Text = "New";
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Text = "Save";
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // buttonTracking
            // 
            this.buttonTracking.Text = "Not tracking in Git Repository";
            this.buttonTracking.Name = "buttonTracking";
            this.buttonTracking.Click += new System.EventHandler(this.buttonTracking_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // buttonExecute
            // 
            this.buttonExecute.Text = "Execute";
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Enabled = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // RefreshThisBranch
            // 
            this.RefreshThisBranch.Text = "Refresh this branch";
            this.RefreshThisBranch.Name = "RefreshThisBranch";
            this.RefreshThisBranch.Click += new System.EventHandler(this.RefreshThisBranch_Click);
            // 
            // RefreshSeparator1
            // 
            this.RefreshSeparator1.Name = "RefreshSeparator1";
            // 
            // SelectExpandSQL
            // 
            this.SelectExpandSQL.Visible = false;
            this.SelectExpandSQL.Text = "Expand";
            this.SelectExpandSQL.Name = "SelectExpandSQL";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSQL);
            this.tabControl.Controls.Add(this.tabQueryBuilder);
            this.tabControl.Controls.Add(this.tabDataModeler);
            this.tabControl.Controls.Add(this.tabDataLineage);
            this.tabControl.Controls.Add(this.tabDataAnalysis);
            this.tabControl.Controls.Add(this.tabHistory);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
            // 
            // tabSQL
            // 
            this.tabSQL.Controls.Add(this.tableLayoutSQL);
            this.tabSQL.Padding = new System.Windows.Forms.Padding(3);
            this.tabSQL.UseVisualStyleBackColor = true;
            this.tabSQL.Text = "SQL";
            this.tabSQL.Name = "tabSQL";
            // 
            // tabQueryBuilder
            // 
            this.tabQueryBuilder.Controls.Add(this.tableLayoutDiagram);
            this.tabQueryBuilder.Padding = new System.Windows.Forms.Padding(3);
            this.tabQueryBuilder.UseVisualStyleBackColor = true;
            this.tabQueryBuilder.Text = "Query Builder";
            this.tabQueryBuilder.Name = "tabQueryBuilder";
            // 
            // diagramView
            // 
            this.diagramView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagramView.Diagram = this.diagramControl;
            this.diagramView.AllowDrop = true;
            this.diagramView.Name = "diagramView";
            this.diagramView.DragEnter += new System.Windows.Forms.DragEventHandler(this.diagramView_DragEnter);
            this.diagramView.DragDrop += new System.Windows.Forms.DragEventHandler(this.diagramView_DragDrop);
            // 
            // diagramControl
            // 
            this.diagramControl.LinkCreating += new System.EventHandler<MindFusion.Diagramming.LinkValidationEventArgs>(this.diagramControl_LinkCreating);
            this.diagramControl.LinkDeleting += new System.EventHandler<MindFusion.Diagramming.LinkValidationEventArgs>(this.diagramControl_LinkDeleting);
            this.diagramControl.DirtyChanged += new System.EventHandler(this.diagramControl_DirtyChanged);
            this.diagramControl.NodeModified += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramControl_NodeModified);
            this.diagramControl.NodeClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramControl_NodeClicked);
            this.diagramControl.LinkCreated += new System.EventHandler<MindFusion.Diagramming.LinkEventArgs>(this.diagramControl_LinkCreated);
            this.diagramControl.CellDoubleClicked += new System.EventHandler<MindFusion.Diagramming.CellEventArgs>(this.diagramControl_CellDoubleClicked);
            // 
            // toolStripBuilder
            // 
            this.toolStripBuilder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNewBuilder,
            this.buttonOpenBuilder,
            this.buttonSaveBuilder,
            this.toolStripSeparator17,
            this.buttonExecuteBuilder,
            this.buttonCancelBuilder,
            this.toolStripSeparator21,
            this.buttonRefreshBuilder,
            this.toolStripSeparator24,
            this.buttonZoomIn,
            this.buttonZoomOut,
            this.toolStripSeparator19,
            this.buttonExportSQL,
            this.buttonMoveScriptToSQL,
            this.buttonPDFBuilder,
            this.copyToClipboardBuilder,
            this.toolStripSeparator35,
            this.comboMatch,
            this.toolStripSeparator22,
            this.buttonInfo,
            this.toolStripSeparator20,
            this.toggleResultsBuilder});
            this.toolStripBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripBuilder.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBuilder.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripBuilder.Name = "toolStripBuilder";
            // 
            // buttonNewBuilder
            // 
            this.buttonNewBuilder.Text = "New";
            this.buttonNewBuilder.Name = "buttonNewBuilder";
            this.buttonNewBuilder.Click += new System.EventHandler(this.buttonNewBuilder_Click);
            // 
            // buttonOpenBuilder
            // 
            this.buttonOpenBuilder.Text = "Open";
            this.buttonOpenBuilder.Name = "buttonOpenBuilder";
            this.buttonOpenBuilder.Click += new System.EventHandler(this.buttonOpenBuilder_Click);
            // 
            // buttonSaveBuilder
            // 
            this.buttonSaveBuilder.Text = "Save";
            this.buttonSaveBuilder.Name = "buttonSaveBuilder";
            this.buttonSaveBuilder.Click += new System.EventHandler(this.buttonSaveBuilder_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // buttonExecuteBuilder
            // 
            this.buttonExecuteBuilder.Text = "Execute";
            this.buttonExecuteBuilder.Name = "buttonExecuteBuilder";
            this.buttonExecuteBuilder.Click += new System.EventHandler(this.buttonExecuteBuilder_Click);
            // 
            // buttonCancelBuilder
            // 
            this.buttonCancelBuilder.Enabled = false;
            this.buttonCancelBuilder.Text = "Cancel";
            this.buttonCancelBuilder.Name = "buttonCancelBuilder";
            this.buttonCancelBuilder.Click += new System.EventHandler(this.buttonCancelBuilder_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.Text = "Zoom in";
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.Text = "Zoom out";
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonExportSQL
            // 
            this.buttonExportSQL.Text = "Show SQL";
            this.buttonExportSQL.Name = "buttonExportSQL";
            this.buttonExportSQL.Click += new System.EventHandler(this.buttonExportSQL_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // buttonInfo
            // 
            this.buttonInfo.Text = "Info";
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // comboMatch
            // 
            this.comboMatch.Size = new System.Drawing.Size(120, 28);
            this.comboMatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMatch.Items.AddRange(new object[] {
                        "Auto-link",
                        "Auto-link PK",
                        "Manual link"});
            this.comboMatch.Name = "comboMatch";
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            // 
            // contextMenuBuilder
            // 
            this.contextMenuBuilder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.builderSelectAll,
            this.builderDeselectAll,
            this.removeAllSep,
            this.changeFieldFilter,
            this.removeAllFilters,
            this.applyBuilderFilterSep,
            this.changeFieldAggregation,
            this.removeAllAggregates,
            this.builderOutgoingSep,
            this.builderInvertOutgoing,
            this.builderDeleteOutgoing,
            this.setJoinSep,
            this.setOuterJoin,
            this.setInnerJoin,
            this.addCountStarSep,
            this.addCountStar,
            this.dataPreview,
            this.tableHeightSep,
            this.increaseTableHeight,
            this.decreaseTableHeight});
            this.contextMenuBuilder.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuBuilder.Name = "contextMenuBuilder";
            // 
            // builderSelectAll
            // 
            this.builderSelectAll.Text = "Select all fields";
            this.builderSelectAll.Name = "builderSelectAll";
            this.builderSelectAll.Click += new System.EventHandler(this.builderSelectAll_Click);
            // 
            // builderDeselectAll
            // 
            this.builderDeselectAll.Text = "Deselect all fields";
            this.builderDeselectAll.Name = "builderDeselectAll";
            this.builderDeselectAll.Click += new System.EventHandler(this.builderDeselectAll_Click);
            // 
            // builderInvertOutgoing
            // 
            this.builderInvertOutgoing.Text = "Invert outgoing links";
            this.builderInvertOutgoing.Name = "builderInvertOutgoing";
            this.builderInvertOutgoing.Click += new System.EventHandler(this.builderInvertOutgoing_Click);
            // 
            // removeAllSep
            // 
            this.removeAllSep.Name = "removeAllSep";
            // 
            // applyBuilderFilterSep
            // 
            this.applyBuilderFilterSep.Name = "applyBuilderFilterSep";
            // 
            // changeFieldFilter
            // 
            this.changeFieldFilter.Visible = false;
            this.changeFieldFilter.Text = "Change field filter";
            this.changeFieldFilter.Name = "changeFieldFilter";
            this.changeFieldFilter.Click += new System.EventHandler(this.changeFieldFilter_Click);
            // 
            // removeAllFilters
            // 
            this.removeAllFilters.Text = "Remove all filters";
            this.removeAllFilters.Name = "removeAllFilters";
            this.removeAllFilters.Click += new System.EventHandler(this.removeAllFilters_Click);
            // 
            // builderOutgoingSep
            // 
            this.builderOutgoingSep.Name = "builderOutgoingSep";
            // 
            // buttonMoveScriptToSQL
            // 
            this.buttonMoveScriptToSQL.Text = "SQL to editor";
            this.buttonMoveScriptToSQL.Name = "buttonMoveScriptToSQL";
            this.buttonMoveScriptToSQL.Click += new System.EventHandler(this.buttonMoveScriptToSQL_Click);
            // 
            // setOuterJoin
            // 
            this.setOuterJoin.Text = "Set outer join";
            this.setOuterJoin.Name = "setOuterJoin";
            this.setOuterJoin.Click += new System.EventHandler(this.setOuterJoin_Click);
            // 
            // tableHeightSep
            // 
            this.tableHeightSep.Name = "tableHeightSep";
            // 
            // setInnerJoin
            // 
            this.setInnerJoin.Text = "Set inner join";
            this.setInnerJoin.Name = "setInnerJoin";
            this.setInnerJoin.Click += new System.EventHandler(this.setInnerJoin_Click);
            // 
            // changeFieldAggregation
            // 
            this.changeFieldAggregation.Visible = false;
            this.changeFieldAggregation.Text = "Change field aggregation";
            this.changeFieldAggregation.Name = "changeFieldAggregation";
            this.changeFieldAggregation.Click += new System.EventHandler(this.changeFieldAggregation_Click);
            // 
            // removeAllAggregates
            // 
            this.removeAllAggregates.Text = "Remove all aggregates";
            this.removeAllAggregates.Name = "removeAllAggregates";
            this.removeAllAggregates.Click += new System.EventHandler(this.removeAllAggregates_Click);
            // 
            // builderDeleteOutgoing
            // 
            this.builderDeleteOutgoing.Text = "Delete outgoing links";
            this.builderDeleteOutgoing.Name = "builderDeleteOutgoing";
            this.builderDeleteOutgoing.Click += new System.EventHandler(this.builderDeleteOutgoing_Click);
            // 
            // increaseTableHeight
            // 
            this.increaseTableHeight.Text = "Increase table height";
            this.increaseTableHeight.Name = "increaseTableHeight";
            this.increaseTableHeight.Click += new System.EventHandler(this.increaseTableSize_Click);
            // 
            // decreaseTableHeight
            // 
            this.decreaseTableHeight.Text = "Decrease table height";
            this.decreaseTableHeight.Name = "decreaseTableHeight";
            this.decreaseTableHeight.Click += new System.EventHandler(this.decreaseTableHeight_Click);
            // 
            // setJoinSep
            // 
            this.setJoinSep.Name = "setJoinSep";
            // 
            // tableLayoutSQL
            // 
            this.tableLayoutSQL.ColumnCount = 1;
            this.tableLayoutSQL.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutSQL.Controls.Add(this.toolStripSQL, 0, 0);
            this.tableLayoutSQL.Controls.Add(this.sqlBox, 0, 1);
            this.tableLayoutSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutSQL.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutSQL.RowCount = 2;
            this.tableLayoutSQL.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutSQL.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutSQL.Name = "tableLayoutSQL";
            // 
            // tableLayoutDiagram
            // 
            this.tableLayoutDiagram.ColumnCount = 1;
            this.tableLayoutDiagram.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutDiagram.Controls.Add(this.toolStripBuilder, 0, 0);
            this.tableLayoutDiagram.Controls.Add(this.diagramView, 0, 1);
            this.tableLayoutDiagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutDiagram.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutDiagram.RowCount = 2;
            this.tableLayoutDiagram.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutDiagram.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutDiagram.Name = "tableLayoutDiagram";
            // 
            // tableLayoutTree
            // 
            this.tableLayoutTree.ColumnCount = 1;
            this.tableLayoutTree.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutTree.Controls.Add(this.toolStripScreen, 0, 0);
            this.tableLayoutTree.Controls.Add(this.dbTreeView, 0, 1);
            this.tableLayoutTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutTree.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutTree.RowCount = 2;
            this.tableLayoutTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutTree.Name = "tableLayoutTree";
            // 
            // tableLayoutBottomRight
            // 
            this.tableLayoutBottomRight.ColumnCount = 1;
            this.tableLayoutBottomRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBottomRight.Controls.Add(this.tableLayoutInsideBottomRight, 0, 0);
            this.tableLayoutBottomRight.Controls.Add(this.dataGridResult, 0, 1);
            this.tableLayoutBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutBottomRight.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutBottomRight.RowCount = 2;
            this.tableLayoutBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBottomRight.Name = "tableLayoutBottomRight";
            // 
            // tableLayoutInsideBottomRight
            // 
            this.tableLayoutInsideBottomRight.ColumnCount = 2;
            this.tableLayoutInsideBottomRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutInsideBottomRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutInsideBottomRight.Controls.Add(this.toolStripBottom, 0, 0);
            this.tableLayoutInsideBottomRight.Controls.Add(this.labelStatus, 1, 0);
            this.tableLayoutInsideBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutInsideBottomRight.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutInsideBottomRight.RowCount = 1;
            this.tableLayoutInsideBottomRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutInsideBottomRight.AutoSize = true;
            this.tableLayoutInsideBottomRight.Name = "tableLayoutInsideBottomRight";
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.ColumnCount = 1;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.Controls.Add(this.toolStripMain, 0, 0);
            this.tableLayoutMain.Controls.Add(this.splitFull, 0, 1);
            this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutMain.RowCount = 2;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.Name = "tableLayoutMain";
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel4,
            this.comboRoles,
            this.toolStripSeparator26,
            this.toolStripLabel5,
            this.comboWarehouses,
            this.toolStripSeparator27,
            this.toolStripLabel3,
            this.comboDB,
            this.toolStripLabel1,
            this.comboSchema,
            this.toolStripSeparator28,
            this.toolStripLabel2,
            this.comboTimeout,
            this.toolStripSeparator29,
            this.toolStripLabel7,
            this.comboAutoRefresh,
            this.toolStripSeparator6,
            this.toolStripLabel6,
            this.buttonSourceControl});
            this.toolStripMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Text = "Role:";
            this.toolStripLabel4.Name = "toolStripLabel4";
            // 
            // comboRoles
            // 
            this.comboRoles.Size = new System.Drawing.Size(150, 28);
            this.comboRoles.Name = "comboRoles";
            this.comboRoles.SelectedIndexChanged += new System.EventHandler(this.comboRoles_SelectedIndexChanged);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Text = "Warehouse:";
            this.toolStripLabel5.Name = "toolStripLabel5";
            // 
            // comboWarehouses
            // 
            this.comboWarehouses.Size = new System.Drawing.Size(150, 28);
            this.comboWarehouses.Name = "comboWarehouses";
            this.comboWarehouses.SelectedIndexChanged += new System.EventHandler(this.comboWarehouses_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Text = "Database:";
            this.toolStripLabel3.Name = "toolStripLabel3";
            // 
            // comboDB
            // 
            this.comboDB.Size = new System.Drawing.Size(180, 28);
            this.comboDB.Name = "comboDB";
            this.comboDB.SelectedIndexChanged += new System.EventHandler(this.comboDB_SelectedIndexChanged);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Text = "Schema:";
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // comboSchema
            // 
            this.comboSchema.Size = new System.Drawing.Size(180, 28);
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.SelectedIndexChanged += new System.EventHandler(this.comboSchema_SelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Text = "Timeout:";
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // comboTimeout
            // 
            this.comboTimeout.Size = new System.Drawing.Size(100, 28);
            this.comboTimeout.Items.AddRange(new object[] {
                        "30 seconds",
                        "1 minute",
                        "5 minutes",
                        "15 minutes",
                        "30 minutes",
                        "1 hour",
                        "2 hours"});
            this.comboTimeout.Name = "comboTimeout";
            this.comboTimeout.SelectedIndexChanged += new System.EventHandler(this.comboTimeout_SelectedIndexChanged);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            // 
            // buttonSourceControl
            // 
            this.buttonSourceControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manageSourceControl,
            this.toolStripSeparator12,
            this.openGitFolder,
            this.openGitFolderInCMD});
            this.buttonSourceControl.Text = "Git";
            this.buttonSourceControl.Name = "buttonSourceControl";
            this.buttonSourceControl.DropDownOpening += new System.EventHandler(this.buttonSourceControl_DropDownOpening);
            // 
            // manageSourceControl
            // 
            this.manageSourceControl.Text = "Manage source control";
            this.manageSourceControl.Name = "manageSourceControl";
            this.manageSourceControl.Click += new System.EventHandler(this.manageSourceControl_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // openGitFolder
            // 
            this.openGitFolder.Text = "Open Git folder";
            this.openGitFolder.Name = "openGitFolder";
            this.openGitFolder.Click += new System.EventHandler(this.openGitFolder_Click);
            // 
            // openGitFolderInCMD
            // 
            this.openGitFolderInCMD.Text = "Open Git folder in a console";
            this.openGitFolderInCMD.Name = "openGitFolderInCMD";
            this.openGitFolderInCMD.Click += new System.EventHandler(this.openGitFolderInCMD_Click);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Text = "Source control:";
            this.toolStripLabel6.Name = "toolStripLabel6";
            // 
            // buttonFavorites
            // 
            this.buttonFavorites.Text = "Favorites";
            this.buttonFavorites.Name = "buttonFavorites";
            this.buttonFavorites.Click += new System.EventHandler(this.buttonFavorites_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.Text = "Auto-refresh:";
            this.toolStripLabel7.Name = "toolStripLabel7";
            // 
            // comboAutoRefresh
            // 
            this.comboAutoRefresh.Size = new System.Drawing.Size(60, 28);
            this.comboAutoRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAutoRefresh.Items.AddRange(new object[] {
                        "On",
                        "Off"});
            this.comboAutoRefresh.Name = "comboAutoRefresh";
            // 
            // tabDataModeler
            // 
            this.tabDataModeler.Controls.Add(this.tableLayoutERD);
            this.tabDataModeler.Padding = new System.Windows.Forms.Padding(3);
            this.tabDataModeler.UseVisualStyleBackColor = true;
            this.tabDataModeler.Text = "Data Modeler";
            this.tabDataModeler.Name = "tabDataModeler";
            // 
            // tableLayoutERD
            // 
            this.tableLayoutERD.ColumnCount = 1;
            this.tableLayoutERD.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutERD.Controls.Add(this.toolStripERD, 0, 0);
            this.tableLayoutERD.Controls.Add(this.diagramViewERD, 0, 1);
            this.tableLayoutERD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutERD.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutERD.RowCount = 2;
            this.tableLayoutERD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutERD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutERD.Name = "tableLayoutERD";
            // 
            // toolStripERD
            // 
            this.toolStripERD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNewERD,
            this.buttonOpenERD,
            this.buttonSaveERD,
            this.toolStripSeparator9,
            this.buttonAddTable,
            this.buttonRemoveERD,
            this.buttonRefreshERD,
            this.buttonScanModel,
            this.toolStripSeparator1,
            this.buttonZoomInERD,
            this.buttonZoomOutERD,
            this.buttonSearchERD,
            this.toolStripSeparator30,
            this.buttonSpringLayout,
            this.buttonOrthogonalLayout,
            this.buttonToggleLink,
            this.toolStripSeparator16,
            this.buttonExportDDL,
            this.buttonMoveDDLScriptToSQL,
            this.toolStripSeparator25,
            this.buttonPDF,
            this.copytoClipboardERD,
            this.toolStripSeparator14,
            this.buttonInfoERD,
            this.toolStripSeparator15,
            this.toolStripSeparator31});
            this.toolStripERD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripERD.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripERD.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripERD.Name = "toolStripERD";
            // 
            // buttonNewERD
            // 
            this.buttonNewERD.Text = "New";
            this.buttonNewERD.Name = "buttonNewERD";
            this.buttonNewERD.Click += new System.EventHandler(this.buttonNewERD_Click);
            // 
            // buttonOpenERD
            // 
            this.buttonOpenERD.Text = "Open";
            this.buttonOpenERD.Name = "buttonOpenERD";
            this.buttonOpenERD.Click += new System.EventHandler(this.buttonOpenERD_Click);
            // 
            // buttonSaveERD
            // 
            this.buttonSaveERD.Text = "Save";
            this.buttonSaveERD.Name = "buttonSaveERD";
            this.buttonSaveERD.Click += new System.EventHandler(this.buttonSaveERD_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // buttonZoomInERD
            // 
            this.buttonZoomInERD.Text = "Zoom in";
            this.buttonZoomInERD.Name = "buttonZoomInERD";
            this.buttonZoomInERD.Click += new System.EventHandler(this.buttonZoomInERD_Click);
            // 
            // buttonZoomOutERD
            // 
            this.buttonZoomOutERD.Text = "Zoom out";
            this.buttonZoomOutERD.Name = "buttonZoomOutERD";
            this.buttonZoomOutERD.Click += new System.EventHandler(this.buttonZoomOutERD_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            // 
            // buttonInfoERD
            // 
            this.buttonInfoERD.Text = "Info";
            this.buttonInfoERD.Name = "buttonInfoERD";
            this.buttonInfoERD.Click += new System.EventHandler(this.buttonInfoERD_Click);
            // 
            // diagramViewERD
            // 
            this.diagramViewERD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagramViewERD.Diagram = this.diagramERD;
            this.diagramViewERD.AllowDrop = true;
            this.diagramViewERD.Name = "diagramViewERD";
            this.diagramViewERD.DragEnter += new System.Windows.Forms.DragEventHandler(this.diagramViewERD_DragEnter);
            this.diagramViewERD.DragDrop += new System.Windows.Forms.DragEventHandler(this.diagramViewERD_DragDrop);
            this.diagramViewERD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.diagramViewERD_MouseUp);
            // 
            // diagramERD
            // 
            this.diagramERD.NodeCreating += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagramERD_NodeCreating);
            this.diagramERD.LinkCreated += new System.EventHandler<MindFusion.Diagramming.LinkEventArgs>(this.diagramERD_LinkCreated);
            this.diagramERD.LinkCreating += new System.EventHandler<MindFusion.Diagramming.LinkValidationEventArgs>(this.diagramERD_LinkCreating);
            this.diagramERD.NodeClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramERD_NodeClicked);
            this.diagramERD.SelectionChanged += new System.EventHandler(this.diagramERD_SelectionChanged);
            this.diagramERD.DirtyChanged += new System.EventHandler(this.diagramERD_DirtyChanged);
            this.diagramERD.LinkDeleting += new System.EventHandler<MindFusion.Diagramming.LinkValidationEventArgs>(this.diagramERD_LinkDeleting);
            this.diagramERD.NodeDeleting += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagramERD_NodeDeleting);
            this.diagramERD.NodeDoubleClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramERD_NodeDoubleClicked);
            // 
            // buttonPDF
            // 
            this.buttonPDF.Text = "PDF";
            this.buttonPDF.Name = "buttonPDF";
            this.buttonPDF.Click += new System.EventHandler(this.buttonPDF_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // buttonRemoveERD
            // 
            this.buttonRemoveERD.Text = "Remove";
            this.buttonRemoveERD.Name = "buttonRemoveERD";
            this.buttonRemoveERD.Click += new System.EventHandler(this.buttonRemoveERD_Click);
            // 
            // buttonToggleLink
            // 
            this.buttonToggleLink.Text = "Link texts";
            this.buttonToggleLink.Name = "buttonToggleLink";
            this.buttonToggleLink.Click += new System.EventHandler(this.ButtonToggleLink_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // buttonSpringLayout
            // 
            this.buttonSpringLayout.Text = "Spring layout";
            this.buttonSpringLayout.Name = "buttonSpringLayout";
            this.buttonSpringLayout.Click += new System.EventHandler(this.buttonSpringLayout_Click);
            // 
            // buttonOrthogonalLayout
            // 
            this.buttonOrthogonalLayout.Text = "Orthogonal layout";
            this.buttonOrthogonalLayout.Name = "buttonOrthogonalLayout";
            this.buttonOrthogonalLayout.Click += new System.EventHandler(this.buttonOrthogonalLayout_Click);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            // 
            // dataPreview
            // 
            this.dataPreview.Text = "Data preview";
            this.dataPreview.Name = "dataPreview";
            this.dataPreview.Click += new System.EventHandler(this.dataPreview_Click);
            // 
            // contextMenuERD
            // 
            this.contextMenuERD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.erdEditTable,
            this.erdEditDDL,
            this.erdEditDDLSeparator,
            this.setPrimaryKey,
            this.setPrimaryKeySep,
            this.renameTableERD,
            this.toolStripSeparator33,
            this.increaseTableHeightERD,
            this.decreaseTableHeightERD});
            this.contextMenuERD.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuERD.Name = "contextMenuERD";
            // 
            // increaseTableHeightERD
            // 
            this.increaseTableHeightERD.Text = "Increase table height";
            this.increaseTableHeightERD.Name = "increaseTableHeightERD";
            this.increaseTableHeightERD.Click += new System.EventHandler(this.increaseTableHeightERD_Click);
            // 
            // decreaseTableHeightERD
            // 
            this.decreaseTableHeightERD.Text = "Decrease table height";
            this.decreaseTableHeightERD.Name = "decreaseTableHeightERD";
            this.decreaseTableHeightERD.Click += new System.EventHandler(this.decreaseTableHeightERD_Click);
            // 
            // addCountStar
            // 
            this.addCountStar.Text = "Add count(*)";
            this.addCountStar.Name = "addCountStar";
            this.addCountStar.Click += new System.EventHandler(this.addCountStar_Click);
            // 
            // addCountStarSep
            // 
            this.addCountStarSep.Name = "addCountStarSep";
            // 
            // copytoClipboardERD
            // 
            this.copytoClipboardERD.Text = "Copy";
            this.copytoClipboardERD.Name = "copytoClipboardERD";
            this.copytoClipboardERD.Click += new System.EventHandler(this.copytoClipboardERD_Click);
            // 
            // buttonAddSQL
            // 
            this.buttonAddSQL.ToolTipText = "New SQL tab";
            this.buttonAddSQL.Text = "+";
            this.buttonAddSQL.Name = "buttonAddSQL";
            this.buttonAddSQL.Click += new System.EventHandler(this.buttonAddSQL_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            // 
            // buttonSQLPrev
            // 
            this.buttonSQLPrev.Text = "<";
            this.buttonSQLPrev.Name = "buttonSQLPrev";
            this.buttonSQLPrev.Click += new System.EventHandler(this.buttonSQLPrev_Click);
            // 
            // buttonSQLNext
            // 
            this.buttonSQLNext.Text = ">";
            this.buttonSQLNext.Name = "buttonSQLNext";
            this.buttonSQLNext.Click += new System.EventHandler(this.buttonSQLNext_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // buttonRemoveSQL
            // 
            this.buttonRemoveSQL.ToolTipText = "Remove SQL tab";
            this.buttonRemoveSQL.Text = "-";
            this.buttonRemoveSQL.Name = "buttonRemoveSQL";
            this.buttonRemoveSQL.Click += new System.EventHandler(this.buttonRemoveSQL_Click);
            // 
            // OpenDefinitionSQLTableEmpty
            // 
            this.OpenDefinitionSQLTableEmpty.Text = "Open DDL";
            this.OpenDefinitionSQLTableEmpty.Name = "OpenDefinitionSQLTableEmpty";
            this.OpenDefinitionSQLTableEmpty.Click += new System.EventHandler(this.OpenDefinitionSQLTableEmpty_Click);
            // 
            // labelNumberOfSQLs
            // 
            this.labelNumberOfSQLs.Text = "1 of 1";
            this.labelNumberOfSQLs.Name = "labelNumberOfSQLs";
            this.labelNumberOfSQLs.DropDownOpening += new System.EventHandler(this.labelNumberOfSQLs_DropDownOpening);
            this.labelNumberOfSQLs.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.labelNumberOfSQLs_DropDownItemClicked);
            // 
            // buttonRefreshERD
            // 
            this.buttonRefreshERD.Text = "Refresh";
            this.buttonRefreshERD.Name = "buttonRefreshERD";
            this.buttonRefreshERD.Click += new System.EventHandler(this.buttonRefreshERD_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // buttonRefreshBuilder
            // 
            this.buttonRefreshBuilder.Text = "Refresh";
            this.buttonRefreshBuilder.Name = "buttonRefreshBuilder";
            this.buttonRefreshBuilder.Click += new System.EventHandler(this.buttonRefreshBuilder_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            // 
            // setPrimaryKeySep
            // 
            this.setPrimaryKeySep.Name = "setPrimaryKeySep";
            // 
            // setPrimaryKey
            // 
            this.setPrimaryKey.Text = "Set primary key";
            this.setPrimaryKey.Name = "setPrimaryKey";
            this.setPrimaryKey.Click += new System.EventHandler(this.setPrimaryKey_Click);
            // 
            // buttonExportDDL
            // 
            this.buttonExportDDL.Text = "Show DDL";
            this.buttonExportDDL.Name = "buttonExportDDL";
            this.buttonExportDDL.Click += new System.EventHandler(this.buttonExportDDL_Click);
            // 
            // buttonMoveDDLScriptToSQL
            // 
            this.buttonMoveDDLScriptToSQL.Text = "DDL to editor";
            this.buttonMoveDDLScriptToSQL.Name = "buttonMoveDDLScriptToSQL";
            this.buttonMoveDDLScriptToSQL.Click += new System.EventHandler(this.buttonMoveDDLScriptToSQL_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            // 
            // AddToERD
            // 
            this.AddToERD.Text = "Add to Data Modeler";
            this.AddToERD.Name = "AddToERD";
            this.AddToERD.Click += new System.EventHandler(this.AddToERD_Click);
            // 
            // buttonSearchERD
            // 
            this.buttonSearchERD.Text = "Search";
            this.buttonSearchERD.Name = "buttonSearchERD";
            this.buttonSearchERD.Click += new System.EventHandler(this.buttonSearchERD_Click);
            // 
            // AddObjToQueryBuilder
            // 
            this.AddObjToQueryBuilder.Text = "Add to Query Builder";
            this.AddObjToQueryBuilder.Name = "AddObjToQueryBuilder";
            this.AddObjToQueryBuilder.Click += new System.EventHandler(this.AddObjToQueryBuilder_Click);
            // 
            // AddObjToERD
            // 
            this.AddObjToERD.Text = "Add to Data Modeler";
            this.AddObjToERD.Name = "AddObjToERD";
            this.AddObjToERD.Click += new System.EventHandler(this.AddObjToERD_Click);
            // 
            // buttonAddTable
            // 
            this.buttonAddTable.Text = "Add table";
            this.buttonAddTable.Name = "buttonAddTable";
            this.buttonAddTable.Click += new System.EventHandler(this.buttonAddTable_Click);
            // 
            // erdEditTable
            // 
            this.erdEditTable.Text = "Edit table";
            this.erdEditTable.Name = "erdEditTable";
            this.erdEditTable.Click += new System.EventHandler(this.erdEditTable_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            // 
            // erdEditDDL
            // 
            this.erdEditDDL.Text = "Edit DDL";
            this.erdEditDDL.Name = "erdEditDDL";
            this.erdEditDDL.Click += new System.EventHandler(this.erdEditDDL_Click);
            // 
            // erdEditDDLSeparator
            // 
            this.erdEditDDLSeparator.Name = "erdEditDDLSeparator";
            // 
            // buttonPDFBuilder
            // 
            this.buttonPDFBuilder.Text = "PDF";
            this.buttonPDFBuilder.Name = "buttonPDFBuilder";
            this.buttonPDFBuilder.Click += new System.EventHandler(this.buttonPDFBuilder_Click);
            // 
            // copyToClipboardBuilder
            // 
            this.copyToClipboardBuilder.Text = "Copy";
            this.copyToClipboardBuilder.Name = "copyToClipboardBuilder";
            this.copyToClipboardBuilder.Click += new System.EventHandler(this.copyToClipboardBuilder_Click);
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            // 
            // tabDataAnalysis
            // 
            this.tabDataAnalysis.Controls.Add(this.tableLayoutAnalysis);
            this.tabDataAnalysis.Padding = new System.Windows.Forms.Padding(3);
            this.tabDataAnalysis.UseVisualStyleBackColor = true;
            this.tabDataAnalysis.Text = "Data Analysis";
            this.tabDataAnalysis.Name = "tabDataAnalysis";
            // 
            // tableLayoutAnalysis
            // 
            this.tableLayoutAnalysis.ColumnCount = 1;
            this.tableLayoutAnalysis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutAnalysis.Controls.Add(this.toolStripAnalysis, 0, 0);
            this.tableLayoutAnalysis.Controls.Add(this.splitAnalysis, 0, 1);
            this.tableLayoutAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutAnalysis.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutAnalysis.RowCount = 2;
            this.tableLayoutAnalysis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutAnalysis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutAnalysis.Name = "tableLayoutAnalysis";
            // 
            // toolStripAnalysis
            // 
            this.toolStripAnalysis.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel8,
            this.comboDataDB,
            this.toolStripLabel9,
            this.comboDataSchema,
            this.toolStripLabel10,
            this.comboDataObject,
            this.toolStripSeparator36,
            this.toolStripLabel11,
            this.comboDataDistinctLimit,
            this.buttonExecuteAnalysis,
            this.buttonCancelAnalysis,
            this.toolStripSeparator5,
            this.buttonToggleResultsAnalysis});
            this.toolStripAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripAnalysis.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAnalysis.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripAnalysis.Name = "toolStripAnalysis";
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.Text = "Database:";
            this.toolStripLabel8.Name = "toolStripLabel8";
            // 
            // comboDataDB
            // 
            this.comboDataDB.Size = new System.Drawing.Size(160, 28);
            this.comboDataDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDataDB.Name = "comboDataDB";
            this.comboDataDB.SelectedIndexChanged += new System.EventHandler(this.comboDataDB_SelectedIndexChanged);
            // 
            // toolStripLabel9
            // 
            this.toolStripLabel9.Text = "Schema:";
            this.toolStripLabel9.Name = "toolStripLabel9";
            // 
            // comboDataSchema
            // 
            this.comboDataSchema.Size = new System.Drawing.Size(160, 28);
            this.comboDataSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDataSchema.Name = "comboDataSchema";
            this.comboDataSchema.SelectedIndexChanged += new System.EventHandler(this.comboDataSchema_SelectedIndexChanged);
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.Text = "Object:";
            this.toolStripLabel10.Name = "toolStripLabel10";
            // 
            // comboDataObject
            // 
            this.comboDataObject.Size = new System.Drawing.Size(220, 28);
            this.comboDataObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDataObject.Name = "comboDataObject";
            this.comboDataObject.SelectedIndexChanged += new System.EventHandler(this.comboDataObject_SelectedIndexChanged);
            // 
            // splitAnalysis
            // 
            this.splitAnalysis.Panel1.Controls.Add(this.tableLayoutAnalysisInput);
            this.splitAnalysis.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitAnalysis.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitAnalysis.Size = new System.Drawing.Size(1400, 760);
            this.splitAnalysis.SplitterDistance = 420;
            this.splitAnalysis.Name = "splitAnalysis";
            // 
            // dataGridAnalysis
            // 
            this.dataGridAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridAnalysis.AllowUserToAddRows = false;
            this.dataGridAnalysis.AllowUserToDeleteRows = false;
            this.dataGridAnalysis.ReadOnly = true;
            this.dataGridAnalysis.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridAnalysis.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridAnalysis.Name = "dataGridAnalysis";
            this.dataGridAnalysis.SelectionChanged += new System.EventHandler(this.dataGridAnalysis_SelectionChanged);
            this.dataGridAnalysis.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridAnalysis_SortCompare);
            // 
            // tableLayoutAnalysisInput
            // 
            this.tableLayoutAnalysisInput.ColumnCount = 1;
            this.tableLayoutAnalysisInput.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutAnalysisInput.Controls.Add(this.toolStripAnalysisInput, 0, 0);
            this.tableLayoutAnalysisInput.Controls.Add(this.listViewAnalysis, 0, 1);
            this.tableLayoutAnalysisInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutAnalysisInput.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutAnalysisInput.RowCount = 2;
            this.tableLayoutAnalysisInput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutAnalysisInput.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutAnalysisInput.Name = "tableLayoutAnalysisInput";
            // 
            // listViewAnalysis
            // 
            this.listViewAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAnalysis.AllowDrop = true;
            this.listViewAnalysis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.position,
            this.column,
            this.dataType,
            this.isNullable});
            this.listViewAnalysis.FullRowSelect = true;
            this.listViewAnalysis.HideSelection = false;
            this.listViewAnalysis.View = System.Windows.Forms.View.Details;
            this.listViewAnalysis.Name = "listViewAnalysis";
            this.listViewAnalysis.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAnalysis_ColumnClick);
            this.listViewAnalysis.SelectedIndexChanged += new System.EventHandler(this.listViewAnalysis_SelectedIndexChanged);
            this.listViewAnalysis.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewAnalysis_DragEnter);
            this.listViewAnalysis.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewAnalysis_DragDrop);
            // 
            // position
            // 
            this.position.Text = "#";
            this.position.Width = 40;
            // 
            // column
            // 
            this.column.Text = "Column";
            this.column.Width = 180;
            // 
            // dataType
            // 
            this.dataType.Text = "Data type";
            this.dataType.Width = 120;
            // 
            // isNullable
            // 
            this.isNullable.Text = "Nullable";
            this.isNullable.Width = 70;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.toolStripAnalysisOutput, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridAnalysis, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // toolStripAnalysisOutput
            // 
            this.toolStripAnalysisOutput.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelDistinctValues});
            this.toolStripAnalysisOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripAnalysisOutput.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAnalysisOutput.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripAnalysisOutput.Name = "toolStripAnalysisOutput";
            // 
            // labelDistinctValues
            // 
            this.labelDistinctValues.Text = "Distinct values: 0";
            this.labelDistinctValues.Name = "labelDistinctValues";
            // 
            // toolStripAnalysisInput
            // 
            this.toolStripAnalysisInput.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelNumberOfRows});
            this.toolStripAnalysisInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripAnalysisInput.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAnalysisInput.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripAnalysisInput.Name = "toolStripAnalysisInput";
            // 
            // labelNumberOfRows
            // 
            this.labelNumberOfRows.Text = "Number of rows: 0";
            this.labelNumberOfRows.Name = "labelNumberOfRows";
            // 
            // toolStripLabel11
            // 
            this.toolStripLabel11.Text = "Distinct values limit:";
            this.toolStripLabel11.Name = "toolStripLabel11";
            // 
            // comboDataDistinctLimit
            // 
            this.comboDataDistinctLimit.Size = new System.Drawing.Size(80, 28);
            this.comboDataDistinctLimit.Items.AddRange(new object[] {
                        "1000",
                        "5000",
                        "10000",
                        "50000",
                        "100000"});
            this.comboDataDistinctLimit.Name = "comboDataDistinctLimit";
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            // 
            // buttonCancelAnalysis
            // 
            this.buttonCancelAnalysis.Enabled = false;
            this.buttonCancelAnalysis.Text = "Cancel";
            this.buttonCancelAnalysis.Name = "buttonCancelAnalysis";
            this.buttonCancelAnalysis.Click += new System.EventHandler(this.buttonCancelAnalysis_Click);
            // 
            // OpenDataAnalysis
            // 
            this.OpenDataAnalysis.Text = "Data analysis";
            this.OpenDataAnalysis.Name = "OpenDataAnalysis";
            this.OpenDataAnalysis.Click += new System.EventHandler(this.OpenDataAnalysis_Click);
            // 
            // toolTipControl
            // 
            this.toolTipControl.ShowAlways = true;
            // 
            // CopySQL
            // 
            this.CopySQL.Text = "Copy";
            this.CopySQL.Name = "CopySQL";
            this.CopySQL.Click += new System.EventHandler(this.CopySQL_Click);
            // 
            // PasteSQL
            // 
            this.PasteSQL.Text = "Paste";
            this.PasteSQL.Name = "PasteSQL";
            this.PasteSQL.Click += new System.EventHandler(this.PasteSQL_Click);
            // 
            // CopyPasteSep
            // 
            this.CopyPasteSep.Name = "CopyPasteSep";
            // 
            // timerBackground
            // 
            this.timerBackground.Enabled = true;
            this.timerBackground.Interval = 1000;
            this.timerBackground.Tick += new System.EventHandler(this.timerBackground_Tick);
            // 
            // buttonToggleResultsSQL
            // 
            this.buttonToggleResultsSQL.Text = "Results";
            this.buttonToggleResultsSQL.Name = "buttonToggleResultsSQL";
            this.buttonToggleResultsSQL.Click += new System.EventHandler(this.buttonToggleResultsSQL_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            // 
            // toggleResultsBuilder
            // 
            this.toggleResultsBuilder.Text = "Results";
            this.toggleResultsBuilder.Name = "toggleResultsBuilder";
            this.toggleResultsBuilder.Click += new System.EventHandler(this.toggleResultsBuilder_Click);
            // 
            // FindDuplicates
            // 
            this.FindDuplicates.Text = "Find duplicate PKs";
            this.FindDuplicates.Name = "FindDuplicates";
            this.FindDuplicates.Click += new System.EventHandler(this.FindDuplicates_Click);
            // 
            // FindObjDuplicates
            // 
            this.FindObjDuplicates.Text = "Find duplicate PKs or custom keys";
            this.FindObjDuplicates.Name = "FindObjDuplicates";
            this.FindObjDuplicates.Click += new System.EventHandler(this.FindObjDuplicates_Click);
            // 
            // toolStripSeparator39
            // 
            this.toolStripSeparator39.Name = "toolStripSeparator39";
            // 
            // tabDataLineage
            // 
            this.tabDataLineage.Controls.Add(this.tableLayoutLineage);
            this.tabDataLineage.Padding = new System.Windows.Forms.Padding(3);
            this.tabDataLineage.UseVisualStyleBackColor = true;
            this.tabDataLineage.Text = "Lineage";
            this.tabDataLineage.Name = "tabDataLineage";
            // 
            // tableLayoutLineage
            // 
            this.tableLayoutLineage.ColumnCount = 1;
            this.tableLayoutLineage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutLineage.Controls.Add(this.toolStripLineage, 0, 0);
            this.tableLayoutLineage.Controls.Add(this.diagramViewLineage, 0, 1);
            this.tableLayoutLineage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutLineage.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutLineage.RowCount = 2;
            this.tableLayoutLineage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutLineage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutLineage.Name = "tableLayoutLineage";
            // 
            // toolStripLineage
            // 
            this.toolStripLineage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonCancelLineage,
            this.toolStripSeparator41,
            this.buttonZoomInLineage,
            this.buttonZoomOutLineage,
            this.buttonSearchLineage,
            this.toolStripSeparator32,
            this.buttonToggleLayoutLineage,
            this.toolStripLabel12,
            this.comboLineageDepth,
            this.toolStripSeparator43,
            this.labelLineageQueryHistory,
            this.comboLineageQueryHistory,
            this.toolStripSeparator44,
            this.buttonPDFLineage,
            this.copyToClipboardLineage,
            this.toolStripSeparator42,
            this.buttonInfoLineage,
            this.buttonToggleResultsLineage});
            this.toolStripLineage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripLineage.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLineage.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripLineage.Name = "toolStripLineage";
            // 
            // buttonCancelLineage
            // 
            this.buttonCancelLineage.Enabled = false;
            this.buttonCancelLineage.Text = "Cancel";
            this.buttonCancelLineage.Name = "buttonCancelLineage";
            this.buttonCancelLineage.MouseEnter += new System.EventHandler(this.buttonCancelLineage_MouseEnter);
            this.buttonCancelLineage.Click += new System.EventHandler(this.buttonCancelLineage_Click);
            // 
            // buttonExecuteAnalysis
            // 
            this.buttonExecuteAnalysis.Text = "Execute";
            this.buttonExecuteAnalysis.Name = "buttonExecuteAnalysis";
            this.buttonExecuteAnalysis.Click += new System.EventHandler(this.buttonExecuteAnalysis_Click);
            // 
            // contextMenuEmptyERD
            // 
            this.contextMenuEmptyERD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createERDTable});
            this.contextMenuEmptyERD.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuEmptyERD.Name = "contextMenuEmptyERD";
            // 
            // createERDTable
            // 
            this.createERDTable.Text = "Create table";
            this.createERDTable.Name = "createERDTable";
            this.createERDTable.Click += new System.EventHandler(this.createERDTable_Click);
            // 
            // scriptContextMenuTable
            // 
            this.scriptContextMenuTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FindObjDuplicates,
            this.deduplicateOfPrimaryKeysToolStripMenuItem,
            this.dedupSeparator,
            this.dataRecoveryToolStripMenuItem,
            this.timeTravelToolStripMenuItem});
            this.scriptContextMenuTable.Text = "Script";
            this.scriptContextMenuTable.Name = "scriptContextMenuTable";
            // 
            // actionContextMenuTable
            // 
            this.actionContextMenuTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ObjectComparison,
            this.OpenDataAnalysis,
            this.OpenDataLineage,
            this.whereUsedListTable});
            this.actionContextMenuTable.Text = "Action";
            this.actionContextMenuTable.Name = "actionContextMenuTable";
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            // 
            // dedupSeparator
            // 
            this.dedupSeparator.Name = "dedupSeparator";
            // 
            // deduplicateOfPrimaryKeysToolStripMenuItem
            // 
            this.deduplicateOfPrimaryKeysToolStripMenuItem.Text = "De-duplicate PKs";
            this.deduplicateOfPrimaryKeysToolStripMenuItem.Name = "deduplicateOfPrimaryKeysToolStripMenuItem";
            this.deduplicateOfPrimaryKeysToolStripMenuItem.Click += new System.EventHandler(this.deduplicateOfPrimaryKeysToolStripMenuItem_Click);
            // 
            // dataRecoveryToolStripMenuItem
            // 
            this.dataRecoveryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.recoverReplacedTableToolStripMenuItem});
            this.dataRecoveryToolStripMenuItem.Text = "Data recovery";
            this.dataRecoveryToolStripMenuItem.Name = "dataRecoveryToolStripMenuItem";
            // 
            // recoverReplacedTableToolStripMenuItem
            // 
            this.recoverReplacedTableToolStripMenuItem.Text = "Recover replaced table";
            this.recoverReplacedTableToolStripMenuItem.Name = "recoverReplacedTableToolStripMenuItem";
            this.recoverReplacedTableToolStripMenuItem.Click += new System.EventHandler(this.recoverReplacedTableToolStripMenuItem_Click);
            // 
            // OpenDataLineage
            // 
            this.OpenDataLineage.Text = "Data lineage";
            this.OpenDataLineage.Name = "OpenDataLineage";
            this.OpenDataLineage.Click += new System.EventHandler(this.OpenDataLineage_Click);
            // 
            // buttonToggleDDLPanel
            // 
            this.buttonToggleDDLPanel.Text = "DDL";
            this.buttonToggleDDLPanel.Name = "buttonToggleDDLPanel";
            this.buttonToggleDDLPanel.Click += new System.EventHandler(this.buttonToggleDDLPanel_Click);
            // 
            // buttonToggleResultsAnalysis
            // 
            this.buttonToggleResultsAnalysis.Text = "Results";
            this.buttonToggleResultsAnalysis.Name = "buttonToggleResultsAnalysis";
            this.buttonToggleResultsAnalysis.Click += new System.EventHandler(this.buttonToggleResultsAnalysis_Click);
            // 
            // buttonToggleResultsLineage
            // 
            this.buttonToggleResultsLineage.Text = "Results";
            this.buttonToggleResultsLineage.Name = "buttonToggleResultsLineage";
            this.buttonToggleResultsLineage.Click += new System.EventHandler(this.buttonToggleResultsLineage_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // scriptToolStripMenuItem
            // 
            this.scriptToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ScriptThisBranch});
            this.scriptToolStripMenuItem.Text = "Script";
            this.scriptToolStripMenuItem.Name = "scriptToolStripMenuItem";
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FindDuplicates,
            this.MassiveDeDupePKs,
            this.MassiveObjectComparison});
            this.actionToolStripMenuItem.Text = "Action";
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            // 
            // MassiveDeDupePKs
            // 
            this.MassiveDeDupePKs.Text = "De-duplicate PKs";
            this.MassiveDeDupePKs.Name = "MassiveDeDupePKs";
            this.MassiveDeDupePKs.Click += new System.EventHandler(this.MassiveDeDupePKs_Click);
            // 
            // diagramViewLineage
            // 
            this.diagramViewLineage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagramViewLineage.Diagram = this.diagramLineage;
            this.diagramViewLineage.AllowDrop = true;
            this.diagramViewLineage.Name = "diagramViewLineage";
            this.diagramViewLineage.DragEnter += new System.Windows.Forms.DragEventHandler(this.diagramViewLineage_DragEnter);
            this.diagramViewLineage.DragDrop += new System.Windows.Forms.DragEventHandler(this.diagramViewLineage_DragDrop);
            // 
            // diagramLineage
            // 
            this.diagramLineage.NodeDoubleClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramLineage_NodeDoubleClicked);
            this.diagramLineage.NodeModifying += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagramLineage_NodeModifying);
            this.diagramLineage.ShapeModified += new System.EventHandler<MindFusion.Diagramming.ControlPointEventArgs>(this.diagramLineage_ShapeModified);
            this.diagramLineage.NodeClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagramLineage_NodeClicked);
            // 
            // buttonZoomInLineage
            // 
            this.buttonZoomInLineage.Text = "Zoom in";
            this.buttonZoomInLineage.Name = "buttonZoomInLineage";
            this.buttonZoomInLineage.Click += new System.EventHandler(this.buttonZoomInLineage_Click);
            // 
            // buttonZoomOutLineage
            // 
            this.buttonZoomOutLineage.Text = "Zoom out";
            this.buttonZoomOutLineage.Name = "buttonZoomOutLineage";
            this.buttonZoomOutLineage.Click += new System.EventHandler(this.buttonZoomOutLineage_Click);
            // 
            // toolStripSeparator41
            // 
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            // 
            // buttonSearchLineage
            // 
            this.buttonSearchLineage.Text = "Search";
            this.buttonSearchLineage.Name = "buttonSearchLineage";
            this.buttonSearchLineage.Click += new System.EventHandler(this.buttonSearchLineage_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            // 
            // buttonInfoLineage
            // 
            this.buttonInfoLineage.Text = "Info";
            this.buttonInfoLineage.Name = "buttonInfoLineage";
            this.buttonInfoLineage.Click += new System.EventHandler(this.buttonInfoLineage_Click);
            // 
            // toolStripSeparator42
            // 
            this.toolStripSeparator42.Name = "toolStripSeparator42";
            // 
            // buttonToggleLayoutLineage
            // 
            this.buttonToggleLayoutLineage.Text = "Toggle layout";
            this.buttonToggleLayoutLineage.Name = "buttonToggleLayoutLineage";
            this.buttonToggleLayoutLineage.Click += new System.EventHandler(this.buttonToggleLayoutLineage_Click);
            // 
            // toolStripLabel12
            // 
            this.toolStripLabel12.Text = "Depth:";
            this.toolStripLabel12.Name = "toolStripLabel12";
            // 
            // comboLineageDepth
            // 
            this.comboLineageDepth.Size = new System.Drawing.Size(50, 28);
            this.comboLineageDepth.Items.AddRange(new object[] {
                        "1",
                        "2",
                        "3",
                        "4",
                        "5",
                        "6",
                        "7",
                        "8",
                        "9",
                        "10"});
            this.comboLineageDepth.Name = "comboLineageDepth";
            // 
            // toolStripSeparator43
            // 
            this.toolStripSeparator43.Name = "toolStripSeparator43";
            // 
            // buttonPDFLineage
            // 
            this.buttonPDFLineage.Text = "PDF";
            this.buttonPDFLineage.Name = "buttonPDFLineage";
            this.buttonPDFLineage.Click += new System.EventHandler(this.buttonPDFLineage_Click);
            // 
            // copyToClipboardLineage
            // 
            this.copyToClipboardLineage.Text = "Copy";
            this.copyToClipboardLineage.Name = "copyToClipboardLineage";
            this.copyToClipboardLineage.Click += new System.EventHandler(this.copyToClipboardLineage_Click);
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            // 
            // labelLineageQueryHistory
            // 
            this.labelLineageQueryHistory.Text = "Query history:";
            this.labelLineageQueryHistory.Name = "labelLineageQueryHistory";
            // 
            // comboLineageQueryHistory
            // 
            this.comboLineageQueryHistory.Size = new System.Drawing.Size(150, 28);
            this.comboLineageQueryHistory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineageQueryHistory.Items.AddRange(new object[] {
                        "INFORMATION_SCHEMA",
                        "ACCOUNT_USAGE"});
            this.comboLineageQueryHistory.Name = "comboLineageQueryHistory";
            this.comboLineageQueryHistory.SelectedIndexChanged += new System.EventHandler(this.comboLineageQueryHistory_SelectedIndexChanged);
            // 
            // contextMenuLineage
            // 
            this.contextMenuLineage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineageDataPreview,
            this.reRunSeparator,
            this.reRunLineage});
            this.contextMenuLineage.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuLineage.Name = "contextMenuLineage";
            // 
            // lineageDataPreview
            // 
            this.lineageDataPreview.Text = "Data preview";
            this.lineageDataPreview.Name = "lineageDataPreview";
            this.lineageDataPreview.Click += new System.EventHandler(this.lineageDataPreview_Click);
            // 
            // reRunLineage
            // 
            this.reRunLineage.Text = "Run lineage from this object";
            this.reRunLineage.Name = "reRunLineage";
            this.reRunLineage.Click += new System.EventHandler(this.reRunLineage_Click);
            // 
            // reRunSeparator
            // 
            this.reRunSeparator.Name = "reRunSeparator";
            // 
            // sqlBox
            // 
            this.sqlBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlBox.AllowDrop = true;
            this.sqlBox.ContextMenuStrip = this.contextMenuSQL;
            this.sqlBox.Name = "sqlBox";
            this.sqlBox.TextChanged += new System.EventHandler(this.sqlBox_TextChanged);
            this.sqlBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sqlBox_KeyUp);
            this.sqlBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sqlBox_KeyDown);
            this.sqlBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.sqlBox_DragEnter);
            this.sqlBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.sqlBox_DragDrop);
            // 
            // buttonUndo
            // 
            this.buttonUndo.Text = "Undo";
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            // 
            // buttonRedo
            // 
            this.buttonRedo.Text = "Redo";
            this.buttonRedo.Name = "buttonRedo";
            this.buttonRedo.Click += new System.EventHandler(this.buttonRedo_Click);
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            // 
            // sqlFindReplace
            // 
            // 
            // buttonWordWrap
            // 
            this.buttonWordWrap.Text = "Wrap";
            this.buttonWordWrap.Name = "buttonWordWrap";
            this.buttonWordWrap.Click += new System.EventHandler(this.buttonWordWrap_Click);
            // 
            // defBox
            // 
            this.defBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defBox.Name = "defBox";
            // 
            // ScriptProc
            // 
            this.ScriptProc.Visible = false;
            this.ScriptProc.Text = "Script";
            this.ScriptProc.Name = "ScriptProc";
            // 
            // OpenDefinitionSQLProc
            // 
            this.OpenDefinitionSQLProc.Text = "Open DDL";
            this.OpenDefinitionSQLProc.Name = "OpenDefinitionSQLProc";
            this.OpenDefinitionSQLProc.Click += new System.EventHandler(this.OpenDefinitionSQLProc_Click);
            // 
            // CallSQLProc
            // 
            this.CallSQLProc.Text = "Call";
            this.CallSQLProc.Name = "CallSQLProc";
            this.CallSQLProc.Click += new System.EventHandler(this.CallSQLProc_Click);
            // 
            // editDDL
            // 
            this.editDDL.Text = "Edit DDL";
            this.editDDL.Name = "editDDL";
            this.editDDL.Click += new System.EventHandler(this.editDDL_Click);
            // 
            // ObjectComparison
            // 
            this.ObjectComparison.Text = "Compare with another connection";
            this.ObjectComparison.Name = "ObjectComparison";
            this.ObjectComparison.Click += new System.EventHandler(this.ObjectComparison_Click);
            // 
            // actionToolStripMenuItem1
            // 
            this.actionToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ObjectComparisonProc,
            this.whereUsedListProcedure});
            this.actionToolStripMenuItem1.Text = "Action";
            this.actionToolStripMenuItem1.Name = "actionToolStripMenuItem1";
            // 
            // ObjectComparisonProc
            // 
            this.ObjectComparisonProc.Text = "Compare with another connection";
            this.ObjectComparisonProc.Name = "ObjectComparisonProc";
            this.ObjectComparisonProc.Click += new System.EventHandler(this.ObjectComparisonProc_Click);
            // 
            // MassiveObjectComparison
            // 
            this.MassiveObjectComparison.Text = "Compare objects with another connection";
            this.MassiveObjectComparison.Name = "MassiveObjectComparison";
            this.MassiveObjectComparison.Click += new System.EventHandler(this.MassiveObjectComparison_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.CheckOnClick = true;
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // separatorEdit
            // 
            this.separatorEdit.Name = "separatorEdit";
            // 
            // editData
            // 
            this.editData.Text = "Edit data";
            this.editData.Name = "editData";
            this.editData.Click += new System.EventHandler(this.editData_Click);
            // 
            // buttonScanModel
            // 
            this.buttonScanModel.Text = "Scan model";
            this.buttonScanModel.Name = "buttonScanModel";
            this.buttonScanModel.Click += new System.EventHandler(this.buttonScanModel_Click);
            // 
            // ScanSeparator
            // 
            this.ScanSeparator.Name = "ScanSeparator";
            // 
            // ScanDataModel
            // 
            this.ScanDataModel.Text = "Scan data model";
            this.ScanDataModel.Name = "ScanDataModel";
            this.ScanDataModel.Click += new System.EventHandler(this.ScanDataModel_Click);
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.tableLayoutHistory);
            this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tabHistory.UseVisualStyleBackColor = true;
            this.tabHistory.Text = "Query History";
            this.tabHistory.Name = "tabHistory";
            // 
            // tableLayoutHistory
            // 
            this.tableLayoutHistory.ColumnCount = 1;
            this.tableLayoutHistory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutHistory.Controls.Add(this.toolStripHistory, 0, 0);
            this.tableLayoutHistory.Controls.Add(this.groupHistory, 0, 1);
            this.tableLayoutHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutHistory.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutHistory.RowCount = 2;
            this.tableLayoutHistory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutHistory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutHistory.Name = "tableLayoutHistory";
            // 
            // toolStripHistory
            // 
            this.toolStripHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel13,
            this.comboQueryHistorySource,
            this.toolStripSeparator45,
            this.buttonExecuteHistory,
            this.buttonCancelHistory,
            this.toolStripSeparator37,
            this.buttonToggleResultsHistory});
            this.toolStripHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripHistory.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripHistory.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripHistory.Name = "toolStripHistory";
            // 
            // toolStripLabel13
            // 
            this.toolStripLabel13.Text = "Query history from:";
            this.toolStripLabel13.Name = "toolStripLabel13";
            // 
            // comboQueryHistorySource
            // 
            this.comboQueryHistorySource.Size = new System.Drawing.Size(150, 28);
            this.comboQueryHistorySource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboQueryHistorySource.Items.AddRange(new object[] {
                        "INFORMATION_SCHEMA",
                        "ACCOUNT_USAGE"});
            this.comboQueryHistorySource.Name = "comboQueryHistorySource";
            this.comboQueryHistorySource.SelectedIndexChanged += new System.EventHandler(this.comboQueryHistorySource_SelectedIndexChanged);
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            // 
            // buttonCancelHistory
            // 
            this.buttonCancelHistory.Enabled = false;
            this.buttonCancelHistory.Text = "Cancel";
            this.buttonCancelHistory.Name = "buttonCancelHistory";
            this.buttonCancelHistory.Click += new System.EventHandler(this.buttonCancelHistory_Click);
            // 
            // buttonToggleResultsHistory
            // 
            this.buttonToggleResultsHistory.Text = "Results";
            this.buttonToggleResultsHistory.Name = "buttonToggleResultsHistory";
            this.buttonToggleResultsHistory.Click += new System.EventHandler(this.buttonToggleResultsHistory_Click);
            // 
            // groupHistory
            // 
            this.groupHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupHistory.Controls.Add(this.groupFilters);
            this.groupHistory.Controls.Add(this.groupPreFilters);
            this.groupHistory.Controls.Add(this.groupAccount);
            this.groupHistory.Controls.Add(this.groupWarehouseCredits);
            this.groupHistory.Controls.Add(this.groupConversions);
            this.groupHistory.Controls.Add(this.buttonExecuteQueryHistory);
            this.groupHistory.Name = "groupHistory";
            // 
            // groupFilters
            // 
            this.groupFilters.Location = new System.Drawing.Point(10, 10);
            this.groupFilters.Size = new System.Drawing.Size(960, 205);
            this.groupFilters.Controls.Add(this.labelQueryId);
            this.groupFilters.Controls.Add(this.textHistoryQueryId);
            this.groupFilters.Controls.Add(this.labelSQLText);
            this.groupFilters.Controls.Add(this.textHistorySQL);
            this.groupFilters.Controls.Add(this.labelQueryType);
            this.groupFilters.Controls.Add(this.comboHistoryQueryType);
            this.groupFilters.Controls.Add(this.labelQueryDb);
            this.groupFilters.Controls.Add(this.comboHistoryDB);
            this.groupFilters.Controls.Add(this.labelQuerySchema);
            this.groupFilters.Controls.Add(this.comboHistorySchema);
            this.groupFilters.Controls.Add(this.labelSessionId);
            this.groupFilters.Controls.Add(this.textHistorySessionId);
            this.groupFilters.Controls.Add(this.labelUser);
            this.groupFilters.Controls.Add(this.textHistoryUser);
            this.groupFilters.Controls.Add(this.labelQueryRole);
            this.groupFilters.Controls.Add(this.comboHistoryRole);
            this.groupFilters.Controls.Add(this.labelQueryTag);
            this.groupFilters.Controls.Add(this.textHistoryTag);
            this.groupFilters.Controls.Add(this.labelWarehouse);
            this.groupFilters.Controls.Add(this.comboHistoryWarehouse);
            this.groupFilters.Controls.Add(this.label1);
            this.groupFilters.Controls.Add(this.comboHistoryWhSize);
            this.groupFilters.Controls.Add(this.labelQueryStatus);
            this.groupFilters.Controls.Add(this.comboHistoryStatus);
            this.groupFilters.Controls.Add(this.labelDuration);
            this.groupFilters.Controls.Add(this.comboHistoryDuration);
            this.groupFilters.Controls.Add(this.labelScannedBytes);
            this.groupFilters.Controls.Add(this.comboHistoryQueryBytes);
            this.groupFilters.Controls.Add(this.labelMinRows);
            this.groupFilters.Controls.Add(this.comboHistoryRows);
            this.groupFilters.Controls.Add(this.checkHistoryCaseSensitive);
            this.groupFilters.Text = "Filters";
            this.groupFilters.Name = "groupFilters";
            // 
            // comboHistoryStatus
            // 
            this.comboHistoryStatus.Location = new System.Drawing.Point(760, 112);
            this.comboHistoryStatus.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHistoryStatus.Items.AddRange(new object[] {
                        "",
                        "SUCCESS",
                        "FAIL",
                        "INCIDENT",
                        "RUNNING",
                        "QUEUED"});
            this.comboHistoryStatus.Name = "comboHistoryStatus";
            // 
            // comboHistoryRows
            // 
            this.comboHistoryRows.Location = new System.Drawing.Point(760, 142);
            this.comboHistoryRows.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryRows.Items.AddRange(new object[] {
                        "",
                        "1",
                        "100",
                        "1,000",
                        "10,000",
                        "100,000",
                        "1,000,000"});
            this.comboHistoryRows.Name = "comboHistoryRows";
            // 
            // comboHistoryQueryBytes
            // 
            this.comboHistoryQueryBytes.Location = new System.Drawing.Point(445, 142);
            this.comboHistoryQueryBytes.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryQueryBytes.Items.AddRange(new object[] {
                        "",
                        "1 MB",
                        "10 MB",
                        "100 MB",
                        "1 GB",
                        "10 GB",
                        "100 GB",
                        "1 TB"});
            this.comboHistoryQueryBytes.Name = "comboHistoryQueryBytes";
            // 
            // textHistoryTag
            // 
            this.textHistoryTag.Location = new System.Drawing.Point(760, 82);
            this.textHistoryTag.Size = new System.Drawing.Size(180, 24);
            this.textHistoryTag.Name = "textHistoryTag";
            // 
            // comboHistoryDuration
            // 
            this.comboHistoryDuration.Location = new System.Drawing.Point(130, 142);
            this.comboHistoryDuration.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHistoryDuration.Items.AddRange(new object[] {
                        "",
                        "Less than 1 second",
                        "Less than 5 seconds",
                        "Less than 10 seconds",
                        "Less than 20 seconds",
                        "Less than 1 minute",
                        "More than 1 second",
                        "More than 5 seconds",
                        "More than 10 seconds",
                        "More than 20 seconds",
                        "More than 30 seconds",
                        "More than 1 minute",
                        "More than 2 minutes",
                        "More than 5 minutes",
                        "More than 15 minutes",
                        "More than 30 minutes",
                        "More than 1 hour"});
            this.comboHistoryDuration.Name = "comboHistoryDuration";
            // 
            // textHistorySessionId
            // 
            this.textHistorySessionId.Location = new System.Drawing.Point(760, 52);
            this.textHistorySessionId.Size = new System.Drawing.Size(180, 24);
            this.textHistorySessionId.Name = "textHistorySessionId";
            // 
            // textHistoryQueryId
            // 
            this.textHistoryQueryId.Location = new System.Drawing.Point(130, 22);
            this.textHistoryQueryId.Size = new System.Drawing.Size(180, 24);
            this.textHistoryQueryId.Name = "textHistoryQueryId";
            // 
            // textHistorySQL
            // 
            this.textHistorySQL.Location = new System.Drawing.Point(445, 22);
            this.textHistorySQL.Size = new System.Drawing.Size(180, 24);
            this.textHistorySQL.Name = "textHistorySQL";
            // 
            // labelQueryStatus
            // 
            this.labelQueryStatus.Location = new System.Drawing.Point(640, 115);
            this.labelQueryStatus.Size = new System.Drawing.Size(115, 20);
            this.labelQueryStatus.Text = "Status:";
            this.labelQueryStatus.Name = "labelQueryStatus";
            this.labelQueryStatus.Click += new System.EventHandler(this.labelQueryStatus_Click);
            // 
            // labelUser
            // 
            this.labelUser.Location = new System.Drawing.Point(10, 85);
            this.labelUser.Size = new System.Drawing.Size(115, 20);
            this.labelUser.Text = "User:";
            this.labelUser.Name = "labelUser";
            // 
            // labelMinRows
            // 
            this.labelMinRows.Location = new System.Drawing.Point(640, 145);
            this.labelMinRows.Size = new System.Drawing.Size(115, 20);
            this.labelMinRows.Text = "Min. rows:";
            this.labelMinRows.Name = "labelMinRows";
            // 
            // labelScannedBytes
            // 
            this.labelScannedBytes.Location = new System.Drawing.Point(325, 145);
            this.labelScannedBytes.Size = new System.Drawing.Size(115, 20);
            this.labelScannedBytes.Text = "Min. scanned bytes:";
            this.labelScannedBytes.Name = "labelScannedBytes";
            // 
            // labelQueryTag
            // 
            this.labelQueryTag.Location = new System.Drawing.Point(640, 85);
            this.labelQueryTag.Size = new System.Drawing.Size(115, 20);
            this.labelQueryTag.Text = "Query tag:";
            this.labelQueryTag.Name = "labelQueryTag";
            // 
            // labelSessionId
            // 
            this.labelSessionId.Location = new System.Drawing.Point(640, 55);
            this.labelSessionId.Size = new System.Drawing.Size(115, 20);
            this.labelSessionId.Text = "Session id:";
            this.labelSessionId.Name = "labelSessionId";
            // 
            // labelDuration
            // 
            this.labelDuration.Location = new System.Drawing.Point(10, 145);
            this.labelDuration.Size = new System.Drawing.Size(115, 20);
            this.labelDuration.Text = "Duration:";
            this.labelDuration.Name = "labelDuration";
            // 
            // labelWarehouse
            // 
            this.labelWarehouse.Location = new System.Drawing.Point(10, 115);
            this.labelWarehouse.Size = new System.Drawing.Size(115, 20);
            this.labelWarehouse.Text = "Warehouse:";
            this.labelWarehouse.Name = "labelWarehouse";
            // 
            // labelQueryId
            // 
            this.labelQueryId.Location = new System.Drawing.Point(10, 25);
            this.labelQueryId.Size = new System.Drawing.Size(115, 20);
            this.labelQueryId.Text = "Query id:";
            this.labelQueryId.Name = "labelQueryId";
            // 
            // labelSQLText
            // 
            this.labelSQLText.Location = new System.Drawing.Point(325, 25);
            this.labelSQLText.Size = new System.Drawing.Size(115, 20);
            this.labelSQLText.Text = "SQL text:";
            this.labelSQLText.Name = "labelSQLText";
            // 
            // comboHistoryRole
            // 
            this.comboHistoryRole.Location = new System.Drawing.Point(445, 82);
            this.comboHistoryRole.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryRole.Name = "comboHistoryRole";
            // 
            // labelQueryRole
            // 
            this.labelQueryRole.Location = new System.Drawing.Point(325, 85);
            this.labelQueryRole.Size = new System.Drawing.Size(115, 20);
            this.labelQueryRole.Text = "Role:";
            this.labelQueryRole.Name = "labelQueryRole";
            // 
            // comboHistoryQueryType
            // 
            this.comboHistoryQueryType.Location = new System.Drawing.Point(760, 22);
            this.comboHistoryQueryType.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryQueryType.Items.AddRange(new object[] {
                        "SELECT",
                        "INSERT",
                        "UPDATE",
                        "DELETE",
                        "MERGE",
                        "CREATE_TABLE",
                        "CREATE_TABLE_AS_SELECT",
                        "ALTER",
                        "DROP",
                        "COPY",
                        "CALL",
                        "SHOW",
                        "DESCRIBE",
                        "USE"});
            this.comboHistoryQueryType.Name = "comboHistoryQueryType";
            this.comboHistoryQueryType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboHistoryQueryType_KeyPress);
            // 
            // labelQueryType
            // 
            this.labelQueryType.Location = new System.Drawing.Point(640, 25);
            this.labelQueryType.Size = new System.Drawing.Size(115, 20);
            this.labelQueryType.Text = "Query type:";
            this.labelQueryType.Name = "labelQueryType";
            // 
            // comboHistorySchema
            // 
            this.comboHistorySchema.Location = new System.Drawing.Point(445, 52);
            this.comboHistorySchema.Size = new System.Drawing.Size(180, 24);
            this.comboHistorySchema.Name = "comboHistorySchema";
            this.comboHistorySchema.SelectedIndexChanged += new System.EventHandler(this.comboHistorySchema_SelectedIndexChanged);
            // 
            // labelQuerySchema
            // 
            this.labelQuerySchema.Location = new System.Drawing.Point(325, 55);
            this.labelQuerySchema.Size = new System.Drawing.Size(115, 20);
            this.labelQuerySchema.Text = "Schema:";
            this.labelQuerySchema.Name = "labelQuerySchema";
            // 
            // comboHistoryDB
            // 
            this.comboHistoryDB.Location = new System.Drawing.Point(130, 52);
            this.comboHistoryDB.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryDB.Name = "comboHistoryDB";
            this.comboHistoryDB.SelectedIndexChanged += new System.EventHandler(this.comboHistoryDB_SelectedIndexChanged);
            // 
            // labelQueryDb
            // 
            this.labelQueryDb.Location = new System.Drawing.Point(10, 55);
            this.labelQueryDb.Size = new System.Drawing.Size(115, 20);
            this.labelQueryDb.Text = "Database:";
            this.labelQueryDb.Name = "labelQueryDb";
            // 
            // comboHistoryWarehouse
            // 
            this.comboHistoryWarehouse.Location = new System.Drawing.Point(130, 112);
            this.comboHistoryWarehouse.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryWarehouse.Name = "comboHistoryWarehouse";
            // 
            // buttonExecuteHistory
            // 
            this.buttonExecuteHistory.Text = "Execute";
            this.buttonExecuteHistory.Name = "buttonExecuteHistory";
            this.buttonExecuteHistory.Click += new System.EventHandler(this.buttonExecuteHistory_Click);
            // 
            // comboHistoryWhSize
            // 
            this.comboHistoryWhSize.Location = new System.Drawing.Point(445, 112);
            this.comboHistoryWhSize.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryWhSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHistoryWhSize.Items.AddRange(new object[] {
                        "",
                        "X-Small",
                        "Small",
                        "Medium",
                        "Large",
                        "X-Large",
                        "2X-Large",
                        "3X-Large",
                        "4X-Large"});
            this.comboHistoryWhSize.Name = "comboHistoryWhSize";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(325, 115);
            this.label1.Size = new System.Drawing.Size(115, 20);
            this.label1.Text = "Warehouse size:";
            this.label1.Name = "label1";
            // 
            // checkHistoryCaseSensitive
            // 
            this.checkHistoryCaseSensitive.Location = new System.Drawing.Point(640, 175);
            this.checkHistoryCaseSensitive.Size = new System.Drawing.Size(200, 24);
            this.checkHistoryCaseSensitive.Text = "Case-sensitive SQL text";
            this.checkHistoryCaseSensitive.Name = "checkHistoryCaseSensitive";
            // 
            // groupWarehouseCredits
            // 
            this.groupWarehouseCredits.Location = new System.Drawing.Point(320, 225);
            this.groupWarehouseCredits.Size = new System.Drawing.Size(300, 90);
            this.groupWarehouseCredits.Controls.Add(this.checkWarehouseCosts);
            this.groupWarehouseCredits.Controls.Add(this.textWarehouseCredits);
            this.groupWarehouseCredits.Text = "Warehouse credits";
            this.groupWarehouseCredits.Name = "groupWarehouseCredits";
            // 
            // checkWarehouseCosts
            // 
            this.checkWarehouseCosts.Location = new System.Drawing.Point(10, 22);
            this.checkWarehouseCosts.Size = new System.Drawing.Size(280, 24);
            this.checkWarehouseCosts.Text = "Show warehouse credits";
            this.checkWarehouseCosts.Name = "checkWarehouseCosts";
            // 
            // textWarehouseCredits
            // 
            this.textWarehouseCredits.Location = new System.Drawing.Point(10, 52);
            this.textWarehouseCredits.Size = new System.Drawing.Size(280, 24);
            this.textWarehouseCredits.ReadOnly = true;
            this.textWarehouseCredits.Name = "textWarehouseCredits";
            // 
            // groupPreFilters
            // 
            this.groupPreFilters.Location = new System.Drawing.Point(10, 225);
            this.groupPreFilters.Size = new System.Drawing.Size(300, 90);
            this.groupPreFilters.Controls.Add(this.labelDateFilter);
            this.groupPreFilters.Controls.Add(this.comboHistoryDate);
            this.groupPreFilters.Controls.Add(this.labelQueryLimit);
            this.groupPreFilters.Controls.Add(this.comboHistoryPrefilterLimit);
            this.groupPreFilters.Text = "Pre-filters";
            this.groupPreFilters.Name = "groupPreFilters";
            // 
            // comboHistoryPrefilterLimit
            // 
            this.comboHistoryPrefilterLimit.Items.AddRange(new object[] {
                        "1,000",
                        "10,000",
                        "100,000",
                        "1,000,000"});
            this.comboHistoryPrefilterLimit.Location = new System.Drawing.Point(105, 52);
            this.comboHistoryPrefilterLimit.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryPrefilterLimit.Name = "comboHistoryPrefilterLimit";
            // 
            // labelQueryLimit
            // 
            this.labelQueryLimit.Location = new System.Drawing.Point(10, 55);
            this.labelQueryLimit.Size = new System.Drawing.Size(90, 20);
            this.labelQueryLimit.Text = "Row limit:";
            this.labelQueryLimit.Name = "labelQueryLimit";
            // 
            // comboHistoryDate
            // 
            this.comboHistoryDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHistoryDate.Items.AddRange(new object[] {
                        "Last 15 minutes",
                        "Last 30 minutes",
                        "Last hour",
                        "Last 6 hours",
                        "Last 12 hours",
                        "Last 24 hours",
                        "Today",
                        "Yesterday",
                        "Today minus 2",
                        "Today minus 3",
                        "Today minus 4",
                        "Today minus 5",
                        "Today minus 6"});
            this.comboHistoryDate.Location = new System.Drawing.Point(105, 22);
            this.comboHistoryDate.Size = new System.Drawing.Size(180, 24);
            this.comboHistoryDate.Name = "comboHistoryDate";
            // 
            // labelDateFilter
            // 
            this.labelDateFilter.Location = new System.Drawing.Point(10, 25);
            this.labelDateFilter.Size = new System.Drawing.Size(90, 20);
            this.labelDateFilter.Text = "End time:";
            this.labelDateFilter.Name = "labelDateFilter";
            // 
            // groupAccount
            // 
            this.groupAccount.Location = new System.Drawing.Point(10, 225);
            this.groupAccount.Size = new System.Drawing.Size(300, 90);
            this.groupAccount.Controls.Add(this.label2);
            this.groupAccount.Controls.Add(this.dateTimePickerFrom);
            this.groupAccount.Controls.Add(this.label3);
            this.groupAccount.Controls.Add(this.dateTimePickerTo);
            this.groupAccount.Visible = false;
            this.groupAccount.Text = "End time between (UTC)";
            this.groupAccount.Name = "groupAccount";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Location = new System.Drawing.Point(65, 52);
            this.dateTimePickerTo.Size = new System.Drawing.Size(220, 24);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Location = new System.Drawing.Point(65, 22);
            this.dateTimePickerFrom.Size = new System.Drawing.Size(220, 24);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 55);
            this.label3.Size = new System.Drawing.Size(50, 20);
            this.label3.Text = "To:";
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 25);
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "From:";
            this.label2.Name = "label2";
            // 
            // buttonExecuteQueryHistory
            // 
            this.buttonExecuteQueryHistory.Location = new System.Drawing.Point(320, 325);
            this.buttonExecuteQueryHistory.Size = new System.Drawing.Size(120, 30);
            this.buttonExecuteQueryHistory.UseVisualStyleBackColor = true;
            this.buttonExecuteQueryHistory.Text = "Execute";
            this.buttonExecuteQueryHistory.Name = "buttonExecuteQueryHistory";
            this.buttonExecuteQueryHistory.Click += new System.EventHandler(this.buttonExecuteQueryHistory_Click);
            // 
            // textHistoryUser
            // 
            this.textHistoryUser.Location = new System.Drawing.Point(130, 82);
            this.textHistoryUser.Size = new System.Drawing.Size(180, 24);
            this.textHistoryUser.Name = "textHistoryUser";
            // 
            // whereUsedList
            // 
            this.whereUsedList.Text = "Where-used list";
            this.whereUsedList.Name = "whereUsedList";
            this.whereUsedList.Click += new System.EventHandler(this.whereUsedList_Click);
            // 
            // whereusedListToolStripMenuItem
            // 
            this.whereusedListToolStripMenuItem.Text = "Where-used list";
            this.whereusedListToolStripMenuItem.Name = "whereusedListToolStripMenuItem";
            this.whereusedListToolStripMenuItem.Click += new System.EventHandler(this.whereusedListToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // whereUsedListTable
            // 
            this.whereUsedListTable.Text = "Where-used list";
            this.whereUsedListTable.Name = "whereUsedListTable";
            this.whereUsedListTable.Click += new System.EventHandler(this.whereUsedListTable_Click);
            // 
            // toolStripSeparator38
            // 
            this.toolStripSeparator38.Name = "toolStripSeparator38";
            // 
            // whereUsedListProcedure
            // 
            this.whereUsedListProcedure.Text = "Where-used list";
            this.whereUsedListProcedure.Name = "whereUsedListProcedure";
            this.whereUsedListProcedure.Click += new System.EventHandler(this.whereUsedListProcedure_Click);
            // 
            // groupConversions
            // 
            this.groupConversions.Location = new System.Drawing.Point(630, 225);
            this.groupConversions.Size = new System.Drawing.Size(340, 90);
            this.groupConversions.Controls.Add(this.checkConvertBytes);
            this.groupConversions.Controls.Add(this.checkConvertRows);
            this.groupConversions.Controls.Add(this.checkConvertTime);
            this.groupConversions.Text = "Conversions";
            this.groupConversions.Name = "groupConversions";
            // 
            // checkConvertTime
            // 
            this.checkConvertTime.Location = new System.Drawing.Point(10, 62);
            this.checkConvertTime.Size = new System.Drawing.Size(320, 20);
            this.checkConvertTime.Text = "Milliseconds to minutes";
            this.checkConvertTime.Name = "checkConvertTime";
            // 
            // checkConvertRows
            // 
            this.checkConvertRows.Location = new System.Drawing.Point(10, 42);
            this.checkConvertRows.Size = new System.Drawing.Size(320, 20);
            this.checkConvertRows.Text = "Rows in thousands";
            this.checkConvertRows.Name = "checkConvertRows";
            // 
            // checkConvertBytes
            // 
            this.checkConvertBytes.Location = new System.Drawing.Point(10, 22);
            this.checkConvertBytes.Size = new System.Drawing.Size(320, 20);
            this.checkConvertBytes.Text = "Bytes to MB";
            this.checkConvertBytes.Name = "checkConvertBytes";
            // 
            // buttonChatGPT
            // 
            this.buttonChatGPT.Text = "SQL from natural language";
            this.buttonChatGPT.Name = "buttonChatGPT";
            this.buttonChatGPT.Click += new System.EventHandler(this.buttonChatGPT_Click);
            // 
            // toolStripSeparator46
            // 
            this.toolStripSeparator46.Name = "toolStripSeparator46";
            // 
            // GenerateSQLfromNLQ
            // 
            this.GenerateSQLfromNLQ.Text = "Generate SQL from natural language";
            this.GenerateSQLfromNLQ.Name = "GenerateSQLfromNLQ";
            this.GenerateSQLfromNLQ.Click += new System.EventHandler(this.GenerateSQLfromNLQ_Click);
            // 
            // renameTableERD
            // 
            this.renameTableERD.Text = "Rename table";
            this.renameTableERD.Name = "renameTableERD";
            this.renameTableERD.Click += new System.EventHandler(this.renameTableERD_Click);
            // 
            // FormConn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1400, 800);
            this.Controls.Add(this.tableLayoutMain);
            this.KeyPreview = true;
            this.Name = "FormConn";
            this.Text = "Connection";
            this.Load += new System.EventHandler(this.FormConn_Load);
            this.Resize += new System.EventHandler(this.FormConn_Resize);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormConn_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormConn_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAnalysis)).EndInit();
            this.groupConversions.ResumeLayout(false);
            this.groupConversions.PerformLayout();
            this.groupAccount.ResumeLayout(false);
            this.groupAccount.PerformLayout();
            this.groupPreFilters.ResumeLayout(false);
            this.groupPreFilters.PerformLayout();
            this.groupWarehouseCredits.ResumeLayout(false);
            this.groupWarehouseCredits.PerformLayout();
            this.groupFilters.ResumeLayout(false);
            this.groupFilters.PerformLayout();
            this.groupHistory.ResumeLayout(false);
            this.groupHistory.PerformLayout();
            this.toolStripHistory.ResumeLayout(false);
            this.toolStripHistory.PerformLayout();
            this.tableLayoutHistory.ResumeLayout(false);
            this.tableLayoutHistory.PerformLayout();
            this.tabHistory.ResumeLayout(false);
            this.tabHistory.PerformLayout();
            this.contextMenuLineage.ResumeLayout(false);
            this.contextMenuLineage.PerformLayout();
            this.contextMenuEmptyERD.ResumeLayout(false);
            this.contextMenuEmptyERD.PerformLayout();
            this.toolStripLineage.ResumeLayout(false);
            this.toolStripLineage.PerformLayout();
            this.tableLayoutLineage.ResumeLayout(false);
            this.tableLayoutLineage.PerformLayout();
            this.tabDataLineage.ResumeLayout(false);
            this.tabDataLineage.PerformLayout();
            this.toolStripAnalysisInput.ResumeLayout(false);
            this.toolStripAnalysisInput.PerformLayout();
            this.toolStripAnalysisOutput.ResumeLayout(false);
            this.toolStripAnalysisOutput.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutAnalysisInput.ResumeLayout(false);
            this.tableLayoutAnalysisInput.PerformLayout();
            this.splitAnalysis.Panel1.ResumeLayout(false);
            this.splitAnalysis.Panel1.PerformLayout();
            this.splitAnalysis.Panel2.ResumeLayout(false);
            this.splitAnalysis.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitAnalysis)).EndInit();
            this.splitAnalysis.ResumeLayout(false);
            this.splitAnalysis.PerformLayout();
            this.toolStripAnalysis.ResumeLayout(false);
            this.toolStripAnalysis.PerformLayout();
            this.tableLayoutAnalysis.ResumeLayout(false);
            this.tableLayoutAnalysis.PerformLayout();
            this.tabDataAnalysis.ResumeLayout(false);
            this.tabDataAnalysis.PerformLayout();
            this.contextMenuERD.ResumeLayout(false);
            this.contextMenuERD.PerformLayout();
            this.toolStripERD.ResumeLayout(false);
            this.toolStripERD.PerformLayout();
            this.tableLayoutERD.ResumeLayout(false);
            this.tableLayoutERD.PerformLayout();
            this.tabDataModeler.ResumeLayout(false);
            this.tabDataModeler.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutMain.PerformLayout();
            this.tableLayoutInsideBottomRight.ResumeLayout(false);
            this.tableLayoutInsideBottomRight.PerformLayout();
            this.tableLayoutBottomRight.ResumeLayout(false);
            this.tableLayoutBottomRight.PerformLayout();
            this.tableLayoutTree.ResumeLayout(false);
            this.tableLayoutTree.PerformLayout();
            this.tableLayoutDiagram.ResumeLayout(false);
            this.tableLayoutDiagram.PerformLayout();
            this.tableLayoutSQL.ResumeLayout(false);
            this.tableLayoutSQL.PerformLayout();
            this.contextMenuBuilder.ResumeLayout(false);
            this.contextMenuBuilder.PerformLayout();
            this.toolStripBuilder.ResumeLayout(false);
            this.toolStripBuilder.PerformLayout();
            this.tabQueryBuilder.ResumeLayout(false);
            this.tabQueryBuilder.PerformLayout();
            this.tabSQL.ResumeLayout(false);
            this.tabSQL.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabControl.PerformLayout();
            this.toolStripSQL.ResumeLayout(false);
            this.toolStripSQL.PerformLayout();
            this.splitTree.Panel1.ResumeLayout(false);
            this.splitTree.Panel1.PerformLayout();
            this.splitTree.Panel2.ResumeLayout(false);
            this.splitTree.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitTree)).EndInit();
            this.splitTree.ResumeLayout(false);
            this.splitTree.PerformLayout();
            this.contextMenuSQL.ResumeLayout(false);
            this.contextMenuSQL.PerformLayout();
            this.toolStripBottom.ResumeLayout(false);
            this.toolStripBottom.PerformLayout();
            this.contextMenuBranch.ResumeLayout(false);
            this.contextMenuBranch.PerformLayout();
            this.toolStripScreen.ResumeLayout(false);
            this.toolStripScreen.PerformLayout();
            this.splitSQL.Panel1.ResumeLayout(false);
            this.splitSQL.Panel1.PerformLayout();
            this.splitSQL.Panel2.ResumeLayout(false);
            this.splitSQL.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSQL)).EndInit();
            this.splitSQL.ResumeLayout(false);
            this.splitSQL.PerformLayout();
            this.splitFull.Panel1.ResumeLayout(false);
            this.splitFull.Panel1.PerformLayout();
            this.splitFull.Panel2.ResumeLayout(false);
            this.splitFull.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitFull)).EndInit();
            this.splitFull.ResumeLayout(false);
            this.splitFull.PerformLayout();
            this.contextMenuProc.ResumeLayout(false);
            this.contextMenuProc.PerformLayout();
            this.contextMenuTable.ResumeLayout(false);
            this.contextMenuTable.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
