/*
 * Runs the dialog that defines a table for an entity-relationship diagram in one of three modes:
 * creating a new table node, editing an existing TableNode, or confirming a table found by a scan.
 * The constructor used, and whether a TableNode is passed, decide the mode; the Load handler
 * builds the eight grid columns and then fills them through LoadTable (edit) or LoadScan (scan).
 * Grid event handlers keep each row's type, length, auto increment and default value consistent,
 * and they mark renamed, deleted or resized existing columns by cell style and row Tag. OK routes
 * to ProcessNewTable, which adds a node through ErdBuilder, or to ProcessExistingTable, which
 * writes the changes back into the node's serialized Tags; both validate first and close the form
 * only on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;
using System.Linq;

namespace PelnoDor
{
    public partial class FormERDNewTable : Form
    {
        /// <summary>
        /// Diagram and view that receive a newly created node, which the view then scrolls to; the
        /// third constructor leaves both unset.
        /// </summary>
        Diagram diagram;
        DiagramView diagramView;
        SnowflakeConnection sc;        
        /// <summary>
        /// The diagram node being edited. It is null when creating a table, and that null is what
        /// routes OK to ProcessNewTable instead of ProcessExistingTable.
        /// </summary>
        TableNode tbl;
        /// <summary>
        /// Number of leading grid rows that are columns already in the database, taken from the
        /// table metadata in LoadTable; rows at or below this index are new columns. Outside edit
        /// mode it stays 0, so every row counts as new and may be moved, deleted or retyped freely.
        /// </summary>
        int fixedCols;
        /// <summary>
        /// Original name, not-null flag, length and comment of each diagram row, indexed like the
        /// grid rows at load time. CellEndEdit, CellValueChanged and ProcessExistingTable compare
        /// against them, and they only read them for rows below fixedCols, whose positions cannot
        /// move.
        /// </summary>
        List<string> listOriginalColumns = new List<string>();
        List<bool> listOriginalNotNulls = new List<bool>();
        List<string> listOriginalLengths = new List<string>();
        List<string> listOriginalComments = new List<string>();
        // Diagram rows of deleted new columns, by index in deletion order, removed on OK.
        List<int> listDeletedRows = new List<int>();
        TableNodeMetadata tm;
        /// <summary>
        /// Name the table had before any rename; it is compared with the text box to decide whether
        /// a rename is being made, and it stays empty outside edit mode.
        /// </summary>
        string tableOriginalName = "";
        Font font;
        ImageList imageList;
        /// <summary>
        /// Set by SetCell and SetCellBool around their writes, so CellValueChanged ignores values
        /// the form puts into cells itself instead of validating them again.
        /// </summary>
        bool autoChange = false;
        ScannedTable scannedTable = new ScannedTable();
        /// <summary>
        /// Scan progress counters; each Paint handler fills its bar in proportion to current over
        /// maximum. They default to 1, so both divisions stay valid when the form is not scanning.
        /// </summary>
        int currImage = 1;
        int maxImage = 1;
        int currTable = 1;
        int maxTable = 1;
        TreeView dbTreeView;
        ToolStripComboBox databases;
        ToolStripComboBox schemas;
        /// <summary>
        /// Screen position requested by the scan caller; Load applies it only when both values are
        /// non-zero.
        /// </summary>
        int formLeft = 0;
        int formTop = 0;
        /// <summary>
        /// Scale applied to the scanned table's PosX1 and PosY1 when considerPosition is set, to
        /// place the new node at the scanned position.
        /// </summary>
        public double sizeFactorX = 1;
        public double sizeFactorY = 1;
        public bool considerPosition = false;
        /// <summary>
        /// When true, the dialog confirms itself once shown, through timerOK. ProcessNewTable
        /// clears it on any validation failure, so the user gets to see that table.
        /// </summary>
        public bool okToAll;

        // New table
        public FormERDNewTable(SnowflakeConnection sc, Diagram diagram, DiagramView diagramView, 
            ToolStripComboBox databases, ToolStripComboBox schemas, TreeView dbTreeView, Font font, 
            ImageList imageList, TableNode tbl = null)
        {
            // Used for a new table when tbl is null and for editing when a TableNode is passed;
            // Load picks the loader by testing tbl.
            InitializeComponent();
            ConfigureDarkMode();
            this.sc = sc;
            this.diagram = diagram;
            this.diagramView = diagramView;
            this.dbTreeView = dbTreeView;
            // The dialog's combos get copies of the toolbar items and the current text. The
            // toolbar combos are also kept, so a successful new table writes the chosen database
            // and schema back to them.
            comboDatabases.Items.AddRange(databases.Items.Cast<object>().ToArray());
            comboDatabases.Text = databases.Text;
            comboSchemas.Items.AddRange(schemas.Items.Cast<object>().ToArray());
            comboSchemas.Text = schemas.Text;            
            this.font = font;
            this.imageList = imageList;
            this.tbl = tbl;
            this.databases = databases;
            this.schemas = schemas;            
        }

        // From scanning
        public FormERDNewTable(string labelCurrScanModel, int currImage, int maxImage, int currTable, int maxTable, ScannedTable scannedTable,
            SnowflakeConnection sc, Diagram diagram, DiagramView diagramView,
            ToolStripComboBox databases, ToolStripComboBox schemas, TreeView dbTreeView, 
            Font font, ImageList imageList, int formLeft, int formTop, bool considerPosition, double sizeFactorX, double sizeFactorY, bool okToAll)
        {
            // Scan mode: panelScan is made visible here, and Load uses that visibility to call
            // LoadScan. tbl stays null, so OK always goes through ProcessNewTable.
            InitializeComponent();
            ConfigureDarkMode();
            this.sc = sc;
            this.diagram = diagram;
            this.diagramView = diagramView;
            this.dbTreeView = dbTreeView;
            comboDatabases.Items.AddRange(databases.Items.Cast<object>().ToArray());
            comboDatabases.Text = databases.Text;
            comboSchemas.Items.AddRange(schemas.Items.Cast<object>().ToArray());
            comboSchemas.Text = schemas.Text;
            this.font = font;
            this.imageList = imageList;
            this.scannedTable = scannedTable;

            // A progress bar is hidden when there is only one image or only one table, since it
            // would always be full.
            if (currImage == 1 && maxImage == 1)
            {
                pictureProgressImage.Visible = false;
            }
            if (currTable ==1 && maxTable == 1)
            {
                pictureProgress.Visible = false;
            }

            panelScan.Visible = true;
            labelScanModel.Text = labelCurrScanModel;

            this.currImage = currImage;
            this.maxImage = maxImage;
            this.currTable = currTable;
            this.maxTable = maxTable;

            this.formLeft = formLeft;
            this.formTop = formTop;
            this.considerPosition = considerPosition;
            this.sizeFactorX = sizeFactorX;
            this.sizeFactorY = sizeFactorY;

            this.okToAll = okToAll;

            this.databases = databases;
            this.schemas = schemas;
        }

        // Edit table based on existing data model
        public FormERDNewTable(ToolStripComboBox databases, ToolStripComboBox schemas, TreeView dbTreeView, 
            Font font, ImageList imageList)
        {
            // Sets only the combos, tree, font and image list. The connection, diagram, view and
            // tbl stay unset and panelScan stays hidden, so neither LoadTable nor LoadScan runs on
            // Load.
            InitializeComponent();
            ConfigureDarkMode();
            this.dbTreeView = dbTreeView;
            comboDatabases.Items.AddRange(databases.Items.Cast<object>().ToArray());
            comboDatabases.Text = databases.Text;
            comboSchemas.Items.AddRange(schemas.Items.Cast<object>().ToArray());
            comboSchemas.Text = schemas.Text;
            this.font = font;
            this.imageList = imageList;
            this.databases = databases;
            this.schemas = schemas;
        }

        private void FormERDNewTable_Load(object sender, EventArgs e)
        {
            // Both coordinates must be non-zero; a request with 0 on either axis keeps the default
            // position.
            if (formLeft != 0 && formTop != 0)
            {
                this.Left = formLeft;
                this.Top = formTop;
            }

            // Header visual styles are turned off so that the dark-mode header colours below take
            // effect.
            dataGridTable.EnableHeadersVisualStyles = false;

            if (FormMain.darkMode)
            {
                dataGridTable.DefaultCellStyle.BackColor = Color.LightGray;
                dataGridTable.RowHeadersDefaultCellStyle.BackColor = Color.DarkGray;
                dataGridTable.ColumnHeadersDefaultCellStyle.BackColor = Color.DarkGray;
            }

            // Columns are added below in a different order from their declaration. Their indexes
            // are 0 name, 1 primary key, 2 not null, 3 type, 4 length, 5 comment, 6 auto
            // increment, 7 default value. Every handler addresses cells by these numbers, so
            // reordering the AddRange array changes the meaning of all of them.
            DataGridViewTextBoxColumn colTextCol = new DataGridViewTextBoxColumn();
            colTextCol.HeaderText = "Column";
            colTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewCheckBoxColumn colPK = new DataGridViewCheckBoxColumn();
            colPK.HeaderText = "Primary Key";

            DataGridViewCheckBoxColumn colNotNull = new DataGridViewCheckBoxColumn();
            colNotNull.HeaderText = "Not Null";
            
            DataGridViewComboBoxColumn colTypeCol = new DataGridViewComboBoxColumn();
            // Every entry of this list is handled by DataTypeConversions, and every type that
            // method outputs is itself in the list, so normalising a selection in CellValueChanged
            // always writes back a value the dropdown accepts.
            var dtm = new List<string> { "ARRAY",
            "BIGINT", "BINARY", "BYTEINT", "BOOLEAN",
            "CHAR",
            "DATE", "DATETIME", "DECIMAL", "DOUBLE",
            "FLOAT", "FLOAT4", "FLOAT8",
            "GEOGRAPHY",
            "INT", "NUMBER", "NUMERIC",
            "OBJECT",
            "REAL",
            "STRING",
            "TEXT", "TINYINT", "TIME", "TIMESTAMP_NTZ", "TIMESTAMP_LTZ", "TIMESTAMP_TZ",
            "VARBINARY", "VARCHAR", "VARIANT"};
            colTypeCol.DataSource = dtm;
            colTypeCol.HeaderText = "Type";
            colTypeCol.DataPropertyName = "Type";

            DataGridViewTextBoxColumn colLengthCol = new DataGridViewTextBoxColumn();
            colLengthCol.HeaderText = "Length";
            colLengthCol.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewCheckBoxColumn colAutoincrement = new DataGridViewCheckBoxColumn();
            colAutoincrement.HeaderText = "Auto Increm";

            DataGridViewTextBoxColumn colDefaultValue = new DataGridViewTextBoxColumn();
            colDefaultValue.HeaderText = "Default Value (no validation)";
            colDefaultValue.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn colCommentCol = new DataGridViewTextBoxColumn();
            colCommentCol.HeaderText = "Comment";
            colCommentCol.SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridTable.Columns.AddRange(new DataGridViewColumn[] { colTextCol, colPK, colNotNull, colTypeCol, colLengthCol, colCommentCol, colAutoincrement, colDefaultValue });
            dataGridTable.Columns[0].Width = 200;
            dataGridTable.Columns[1].Width = 50;
            dataGridTable.Columns[2].Width = 50;
            dataGridTable.Columns[3].Width = 150;
            dataGridTable.Columns[4].Width = 100;
            dataGridTable.Columns[5].Width = 100;
            dataGridTable.Columns[6].Width = 50;
            dataGridTable.Columns[7].Width = 200;            

            // Edit mode loads first. A scan-mode form never has tbl set, and the edit constructor
            // never shows panelScan, so at most one of the two loaders runs.
            if (tbl != null)
            {
                LoadTable();
            }

            if (panelScan.Visible)
            {
                LoadScan();
            }               
        }

        // Convert source data types to Snowflake data types + default length
        private void DataTypeConversions (String inType, out string outType, out string outLength, out bool outLengthEnabled)
        {
            // Matching is exact and case-sensitive on the source type name, so for example
            // "varchar" falls to the default branch. The outputs are a target type, a default
            // length, and whether the length cell may be edited. MONEY gives NUMBER with 38,4;
            // NVARCHAR gives VARCHAR with an empty, editable length; TIMESTAMP gives TIMESTAMP_NTZ
            // with 9 and a locked length.
            switch (inType)
            {
                case "ARRAY":
                    outType = "ARRAY";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                case "NUMBER":
                case "NUM":
                case "DECIMAL":
                case "NUMERIC":
                case "INT":
                case "INTEGER":
                case "BIGINT":
                case "SMALLINT":
                case "TINYINT":
                case "BYTEINT":
                    outType = "NUMBER";
                    outLength = "38,0";
                    outLengthEnabled = true;
                    break;
                case "SMALLMONEY":
                case "MONEY":
                    outType = "NUMBER";
                    outLength = "38,4";
                    outLengthEnabled = true;
                    break;
                case "FLOAT":
                case "FLOAT4":
                case "FLOAT8":
                case "DOUBLE":
                case "REAL":
                    outType = "FLOAT";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                case "NVARCHAR":
                case "NCHAR":
                case "CHARACTER":
                case "CHAR":
                case "VARCHAR":
                case "VARCHAR2":
                case "STRING":
                case "TEXT":
                    outType = "VARCHAR";
                    outLength = "";
                    outLengthEnabled = true;
                    break;
                case "BINARY":
                case "VARBINARY":
                    outType = "BINARY";
                    outLength = "";
                    outLengthEnabled = true;
                    break;
                case "TIME":
                    outType = "TIME";
                    outLength = "9";
                    outLengthEnabled = false;
                    break;
                case "TIMESTAMP":
                case "TIMESTAMP_NTZ":
                case "DATETIME":
                    outType = "TIMESTAMP_NTZ";
                    outLength = "9";
                    outLengthEnabled = false;
                    break;
                case "TIMESTAMP_LTZ":
                    outType = "TIMESTAMP_LTZ";
                    outLength = "9";
                    outLengthEnabled = false;
                    break;
                case "TIMESTAMP_TZ":
                    outType = "TIMESTAMP_TZ";
                    outLength = "9";
                    outLengthEnabled = false;
                    break;
                case "GEOGRAPHY":
                    outType = "GEOGRAPHY";
                    outLength = "";
                    outLengthEnabled = false;
                    break;                
                case "OBJECT":
                    outType = "OBJECT";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                case "VARIANT":
                    outType = "VARIANT";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                case "DATE":
                    outType = "DATE";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                case "BIT":
                case "BOOL":
                case "BOOLEAN":
                    outType = "BOOLEAN";
                    outLength = "";
                    outLengthEnabled = false;
                    break;
                // Unknown types return an empty type with an editable length. LoadScan reads the
                // empty type as "no rule" and falls back to DataTypeInference on the column name.
                default:
                    outType = "";
                    outLength = "";
                    outLengthEnabled = true;
                    break;
            }  
        }

        // Suggest data types based on inferred business meaning from column name
        private void DataTypeInference(string inField, out string outType, out string outLength, out bool outLengthEnabled)
        {
            // Each pattern is tested with IsMatch, which finds it anywhere in the name and ignores
            // case. The optional quotes and the leading (.*) do not constrain the match, so only
            // the keyword alternatives matter. The ID pattern is the exception: it needs word
            // boundaries, so CUSTOMER_ID and ID match but IDEA does not.
            string patternDesc = "\"?(.*)(DESCRIPTION[S]?|DESC|TEXT[S]?)\"?";
            string patternTimeStamp = "\"?(.*)(TIMESTAMP|DATETIME|\\bCREATED\\b)\"?";
            string patternDate = "\"?(.*)(DATE)\"?";
            string patternTime = "\"?(.*)(TIME)\"?";
            string patternPrice = "\"?(.*)(PRICE|AMOUNT|WEIGHT|HEIGHT|WIDTH|LENGTH)\"?";
            string patternQty = "\"?(.*)(QUANTITY|QTY|STOCK)\"?";
            string patternID = "\"?\\b(.*_ID|ID)\\b\"?";

            bool isDesc = Regex.IsMatch(inField, patternDesc, RegexOptions.IgnoreCase);
            bool isTimestamp = Regex.IsMatch(inField, patternTimeStamp, RegexOptions.IgnoreCase);
            bool isDate = Regex.IsMatch(inField, patternDate, RegexOptions.IgnoreCase);
            bool isTime = Regex.IsMatch(inField, patternTime, RegexOptions.IgnoreCase);
            bool isPrice = Regex.IsMatch(inField, patternPrice, RegexOptions.IgnoreCase);
            bool isQty = Regex.IsMatch(inField, patternQty, RegexOptions.IgnoreCase);
            bool isID = Regex.IsMatch(inField, patternID, RegexOptions.IgnoreCase);

            // The first matching rule in this order wins. LOAD_TIMESTAMP contains TIME but is
            // typed TIMESTAMP_NTZ, and ITEM_DESC_DATE becomes VARCHAR 255. UNIT_PRICE gives NUMBER
            // 18,3; STOCK_QTY and CUSTOMER_ID give NUMBER 10,0; a name matching nothing, such as
            // NAME, gives VARCHAR 255.
            if (isDesc)
            {
                outType = "VARCHAR";
                outLength = "255";
                outLengthEnabled = true;
            }
            else if (isTimestamp)
            {
                outType = "TIMESTAMP_NTZ";
                outLength = "9";
                outLengthEnabled = false;
            }
            else if (isDate)
            {
                outType = "DATE";
                outLength = "";
                outLengthEnabled = false;
            }
            else if (isTime)
            {
                outType = "TIME";
                outLength = "9";
                outLengthEnabled = false;
            }
            else if (isPrice)
            {
                outType = "NUMBER";
                outLength = "18,3";
                outLengthEnabled = true;
            }
            else if (isQty)
            {
                outType = "NUMBER";
                outLength = "10,0";
                outLengthEnabled = true;
            }
            else if (isID)
            {
                outType = "NUMBER";
                outLength = "10,0";
                outLengthEnabled = true;
            }
            else
            {                                
                outType = "VARCHAR";
                outLength = "255";
                outLengthEnabled = true;
            }

            return;
        }

        // Load table from scan
        private void LoadScan()
        {
            // Scan mode starts from an empty grid, so fields are appended in scanned order above
            // the new-row placeholder.
            this.Text = "Import Scanned Model";
            textTableName.Text = scannedTable.TableName;
            
            bool firstColumn = true;

            foreach (TableField field in scannedTable.Fields)
            {
                // Cloning the grid's last row, the placeholder for new input, yields a detached
                // row with the grid's eight cells, filled before it is added.
                DataGridViewRow row = (DataGridViewRow)dataGridTable.Rows[dataGridTable.Rows.Count - 1].Clone();
                row.Cells[0].Value = field.FieldName;
                row.Cells[1].Value = field.IsPrimaryKey;
                // A primary-key field is always marked not null as well.
                row.Cells[2].Value = field.IsPrimaryKey || field.IsNotNull;
                // Set the first column as primary key when it is named ID
                if (firstColumn && Regex.IsMatch(field.FieldName, "\"?\\bID\\b\"?", RegexOptions.IgnoreCase))
                {
                    // Only the first field is tested, and ID must be a whole word. ID or "ID"
                    // qualifies; USER_ID does not, because the underscore is a word character and
                    // leaves no boundary before ID.
                    row.Cells[1].Value = true;
                    row.Cells[2].Value = true;
                }

                string dataType;
                string length;
                bool enabled;

                DataTypeConversions(field.FieldType, out dataType, out length, out enabled);

                if (dataType != "")
                {
                    // A conversion rule was found, use it
                    row.Cells[3].Value = dataType;

                    // A mapped type with an editable length keeps the scanned length when there is
                    // one: VARCHAR2 with length 50 becomes VARCHAR 50. Without a scanned length
                    // the mapping's default is used, so MONEY becomes NUMBER 38,4.
                    if (enabled)
                    {
                        // Length input is allowed
                        if (!string.IsNullOrWhiteSpace(field.FieldLength))
                        {
                            row.Cells[4].Value = field.FieldLength;
                        }
                        else
                        {
                            row.Cells[4].Value = length;
                        }
                    }
                    else
                    {
                        // Length input is not allowed by default data type conversion
                        row.Cells[4].Value = length;
                        // Types such as TIMESTAMP get their fixed default of 9 and a locked cell,
                        // so any scanned length is dropped.
                        row.Cells[4].ReadOnly = true;
                    }
                }                    
                else
                {
                    // A conversion rule was not found, suggest type and length based on column naming convention
                    DataTypeInference(field.FieldName, out dataType, out length, out enabled);
                    // Inferred rows are locked according to the inferred rule: an inferred
                    // TIMESTAMP_NTZ length is read-only, while an inferred VARCHAR 255 stays
                    // editable.
                    row.Cells[3].Value = dataType;
                    row.Cells[4].Value = length;
                    row.Cells[4].ReadOnly = !enabled;
                }

                dataGridTable.Rows.Add(row);
                firstColumn = false;
            }
        }

        // Load table from existing data model
        private void LoadTable()
        {
            this.Text = "Edit table";
            // Table metadata
            tm = new TableNodeMetadata(tbl.Tag.ToString());
            // The fully qualified name is split on dots, and its first two parts fill the database
            // and schema boxes. Both boxes are then disabled, so an edited table keeps its
            // database and schema.
            string[] parts = tm.FullyQualifiedName.Split('.');
            comboDatabases.Text = parts[0];
            comboDatabases.Enabled = false;
            comboSchemas.Text = parts[1];
            comboSchemas.Enabled = false;
            textTableName.Text = tm.GetTableName();
            tableOriginalName = tm.GetOriginalName();
            // Changing the table type is only allowed for logical tables
            groupType.Enabled = tm.Logical;
            // Any type other than TEMPORARY or TRANSIENT, including an empty one, shows as
            // Permanent.
            switch (tm.TempType)
            {
                case "TEMPORARY":
                    radioTemporary.Checked = true;
                    break;
                case "TRANSIENT":
                    radioTransient.Checked = true;
                    break;
                default:
                    radioPermanent.Checked = true;
                    break;
            }
            // A table whose current name differs from its original is shown in italic dark blue,
            // the marking that textTableName_Leave maintains while the name is edited.
            if (!textTableName.Text.Equals(tableOriginalName))
            {
                // Renamed table
                textTableName.Font = new Font(font, FontStyle.Italic);
                textTableName.ForeColor = Color.DarkBlue;
            }            
            
            // Rows below this index are columns already present in the database; the code below
            // locks their type, auto increment and default value, and other handlers refuse to
            // move them.
            fixedCols = tm.NumberOfDBColumns;
            // Column names
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                // The first cell Tag of each diagram row holds the serialized column metadata. One
                // grid row is created per diagram row in the same order, so grid and diagram
                // indexes line up.
                ErdColMetadata cm = new ErdColMetadata(tbl[0, i].Tag.ToString());

                DataGridViewRow row = (DataGridViewRow)dataGridTable.Rows[dataGridTable.Rows.Count - 1].Clone();
                // The original lists are appended for every row, new columns included, so each
                // list entry i belongs to grid row i as loaded.
                listOriginalColumns.Add(cm.Column);
                listOriginalNotNulls.Add(cm.GetLatestNotNull());
                listOriginalLengths.Add(cm.ColLength);
                listOriginalComments.Add(cm.Comment);
                row.Cells[0].Value = cm.GetLatestColumn();
                // Primary-key state comes from the table metadata rather than from the column,
                // looked up by the column's original name.
                row.Cells[1].Value = tm.IsColumnPK(cm.Column, false);
                row.Cells[2].Value = cm.GetLatestNotNull();
                row.Cells[3].Value = cm.ColType;
                row.Cells[4].Value = cm.GetLatestColLength();
                row.Cells[5].Value = cm.GetLatestComment();
                row.Cells[6].Value = cm.AutoIncrement;
                row.Cells[7].Value = cm.DefaultValue;
                dataGridTable.Rows.Add(row);

                DataGridViewCellStyle gridStyleMetadata = null;

                if (i < fixedCols)
                {
                    // Existing columns, cannot change type
                    row.Cells[3].ReadOnly = true;

                    // Gray colour for columns existing in both the data dictionary and the Snowflake catalog views
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;
                    row.Cells[0].Style = gridStyleMetadata;

                    gridStyleMetadata = new DataGridViewCellStyle();
                    // The length of existing columns can only be changed if it's either a VARCHAR, but not the maximum, or a NUMBER
                    if ((GetStringValue(3, i) == "VARCHAR" && GetStringValue(4, i) != "16777216") || GetStringValue(3, i) == "NUMBER")
                    {
                        dataGridTable[4, i].ReadOnly = false;
                    }
                    else
                    {
                        dataGridTable[4, i].ReadOnly = true;
                        gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;
                    }
                    dataGridTable[4, i].Style = gridStyleMetadata;

                    // Auto increment and default value are locked for existing columns; both cells
                    // share one gray style object.
                    gridStyleMetadata = new DataGridViewCellStyle();
                    dataGridTable[6, i].ReadOnly = true;
                    gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;
                    dataGridTable[6, i].Style = gridStyleMetadata;

                    dataGridTable[7, i].ReadOnly = true;
                    gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;
                    dataGridTable[7, i].Style = gridStyleMetadata;
                }
                else
                {
                    // New columns, you can define length as required
                    string dataType;
                    string length;
                    bool enabled;

                    // For new columns the length lock follows the stored type's mapping: a NUMBER
                    // or VARCHAR column keeps its length editable, while a DATE or TIMESTAMP_NTZ
                    // column has it locked.
                    DataTypeConversions(cm.ColType, out dataType, out length, out enabled);
                    dataGridTable[4, i].ReadOnly = !enabled;
                }

                // Column metadata changes can be: deleted/renamed, length, comment, data type
                bool changed = false;
                // RetrieveChanges fills these flags by reference from the column's recorded
                // changes. Each starts false, so a column with no history keeps its loaded style.
                bool deleted = false;
                bool newNotNull = false;
                bool changedLength = false;
                bool changedComment = false;
                bool addedPK = false;

                // Get changes history for the column
                cm.RetrieveChanges(tm, ref deleted, ref changed, ref addedPK, ref newNotNull, ref changedLength, ref changedComment);                

                // Set column styling based on changes history
                if (deleted)
                {
                    // The row Tag is the marker the rest of the form reads: DELETED here and
                    // RENAMED below, tested by CellEndEdit, UserDeletingRow, ActiveColumnsExist
                    // and ProcessExistingTable. A deleted column shows strikeout even if it was
                    // also renamed, because the else-if then skips the rename branch.
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.Font = new Font(font, FontStyle.Strikeout);
                    gridStyleMetadata.ForeColor = Color.DarkBlue;
                    gridStyleMetadata.BackColor = dataGridTable[0, i].Style.BackColor;
                    dataGridTable.Rows[i].Tag = "DELETED";
                    dataGridTable[0, i].Style = gridStyleMetadata;
                }
                else if (changed)
                {
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                    gridStyleMetadata.ForeColor = Color.DarkBlue;
                    gridStyleMetadata.BackColor = dataGridTable[0, i].Style.BackColor;
                    dataGridTable.Rows[i].Tag = "RENAMED";
                    dataGridTable[0, i].Style = gridStyleMetadata;
                }
                // Length and comment markings are applied independently of the name marking, so
                // one row can show several changes; the length style keeps the background colour
                // set above.
                if (changedLength)
                {
                    // Length column change
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                    gridStyleMetadata.ForeColor = Color.DarkBlue;
                    gridStyleMetadata.BackColor = dataGridTable[4, i].Style.BackColor;
                    dataGridTable[4, i].Style = gridStyleMetadata;                    
                }
                if (changedComment)
                {
                    // Comment column change
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                    gridStyleMetadata.ForeColor = Color.DarkBlue;
                    dataGridTable[5, i].Style = gridStyleMetadata; 
                }
            }
        }

        /// <summary>
        /// The OK button carries no DialogResult of its own, so the form stays open whenever
        /// validation in either path returns early. Each path sets DialogResult.OK and closes only
        /// after applying its changes. timerOK and the OK-to-all button also come through here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (tbl == null)
            {
                ProcessNewTable();
            }
            else
            {
                ProcessExistingTable();
            }
        }

        // Create a new table node in the diagram
        private void ProcessNewTable(bool fromDiagram=true)
        {
            // Verify if there are duplicate column names
            string dupColumn = FindDuplicateColumn();
            // Every check below returns with the dialog still open and clears okToAll, so
            // automatic confirmation in scan mode stops at the first table that needs attention.
            if (!string.IsNullOrEmpty(dupColumn))
            {
                MessageBox.Show("Duplicate column name found: " + dupColumn, "Error");
                okToAll = false;
                return;
            }

            if (string.IsNullOrWhiteSpace(comboDatabases.Text))
            {
                MessageBox.Show("Please enter database name.", "Error");
                okToAll = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(comboSchemas.Text))
            {
                MessageBox.Show("Please enter Schema name.", "Error");
                okToAll = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(textTableName.Text))
            {
                MessageBox.Show("Please enter Table name.", "Error");
                okToAll = false;
                return;
            }
            // The grid's last row is the empty new-row placeholder, so fewer than two rows means
            // no column has been entered.
            if (dataGridTable.Rows.Count < 2)
            {
                MessageBox.Show("Please define at least one column.", "Error");
                okToAll = false;
                return;
            }

            // The name is joined as database.schema.table exactly as typed. A clash with an
            // existing diagram object is reported before the database is asked, and any row
            // returned by the database lookup counts as an existing table.
            string fqc = comboDatabases.Text + "." + comboSchemas.Text + "." + textTableName.Text;
            // buttonOK_Click always takes the default of true. With false, the name checks and
            // node creation are skipped, and only the toolbar combos are updated before closing.
            if (fromDiagram)
            {
                if (DiagUtils.DiagramContainsObject(diagram, fqc, null))
                {
                    MessageBox.Show("Table " + fqc + " already exists in the diagram. Please use a different name.", "Error");
                    textTableName.Focus();
                    okToAll = false;
                    return;
                }
                else if (sc.DescribeTable(fqc).Rows.Count > 0)
                {
                    MessageBox.Show("Table " + fqc + " already exists in the database. Please use a different name.", "Error");
                    textTableName.Focus();
                    okToAll = false;
                    return;
                }
            }

            ParsedTable nt = new ParsedTable();
            nt.tableName = fqc;
            nt.logical = true;
            // Permanent maps to an empty temp type.
            if (radioPermanent.Checked)
            {
                nt.tempType = "";
            }
            else if (radioTemporary.Checked)
            {
                nt.tempType = "TEMPORARY";                
            }
            else if (radioTransient.Checked)
            {
                nt.tempType = "TRANSIENT";
            }
            // Holds the grid index of the last row marked as primary key, or -1 when there is
            // none.
            int emptyPkFields = -1;

            for (int i = 0; i < dataGridTable.Rows.Count; i++)
            {
                ParsedField nf = new ParsedField();                
                // Rows with an empty name are skipped entirely, but they still count in the row
                // index used for the primary-key position check.
                if (!string.IsNullOrEmpty(GetStringValue(0, i)))
                {
                    nf.name = GetStringValue(0, i);

                    if (string.IsNullOrEmpty(GetStringValue(3, i)))
                    {
                        MessageBox.Show("Data type is missing for at least one column.", "Error");
                        okToAll = false;
                        return;
                    }
                    nf.colType = GetStringValue(3, i);
                    nf.colLength = GetStringValue(4, i);
                    // A checkbox cell that was never set holds null, which Convert.ToBoolean turns
                    // into false.
                    nf.notNull = Convert.ToBoolean(dataGridTable[2, i].Value);
                    nf.comment = GetStringValue(5, i);
                    nf.autoIncrement = Convert.ToBoolean(dataGridTable[6, i].Value);
                    nf.defaultValue = GetStringValue(7, i);
                    nt.fields.Add(nf);

                    if (Convert.ToBoolean(dataGridTable[1, i].Value))
                    {
                        // Make sure there are no empty columns after the PK ones. That's a bad practice and generates false visual causality on the relationships
                        emptyPkFields = i;
                        nt.pkConstraint.listPK.Add(nf.name);
                    }
                }
            }

            // Detect Primary Keys not at the top of the table
            if (emptyPkFields >= nt.pkConstraint.listPK.Count && MessageBox.Show("The regular convention is to place the Primary Key columns as the first columns of a table, which is not happening for this table. Columns cannot be reordered after physically creating the table. Proceed creating this table in the diagram?", "Confirm action", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                // The test holds when the last key row's index is at least the number of key
                // columns. Keys on rows 0 and 1 give 1 >= 2, false; keys on rows 0 and 2 give 2 >=
                // 2, true, so the user is asked. No keys gives -1 >= 0, false. Answering No leaves
                // the dialog open.
                return;
            }
            if (nt.pkConstraint.listPK.Count > 0)
            {
                // The constraint is named after the name GetTableName returns, with double quotes
                // removed, plus _PK, so a quoted Orders becomes Orders_PK.
                nt.pkConstraint.constraintName = nt.GetTableName().Replace("\"", "") + "_PK";
            }

            if (fromDiagram)
            {
                List<string> listNote = new List<string>();
                
                ErdBuilder eb = new ErdBuilder(diagram);
                PointF loc;
                // With considerPosition set, the node goes to the scanned position scaled by the
                // size factors: PosX1 200 with sizeFactorX 1.5 gives x 300. Otherwise ErdBuilder
                // supplies an empty spot.
                if (considerPosition)
                {
                    loc = new PointF(Convert.ToInt32(scannedTable.PosX1 * sizeFactorX), Convert.ToInt32(scannedTable.PosY1 * sizeFactorY));
                }
                else
                {
                    loc = eb.GetEmptyLocation();
                }

                TableNode tbl = eb.AddERDParsedTable(nt.tableName, nt, 0,
                    loc,
                    "Table", this.Font, imageList, listNote);

                // The diagram is resized around all items and the view scrolled to the new node,
                // so the user sees where it landed.
                diagram.ResizeToFitItems(10);
                diagramView.BringIntoView(tbl);
            }
            // The toolbar's database and schema follow the dialog's choice, also when fromDiagram
            // is false.
            databases.Text = comboDatabases.Text;
            schemas.Text = comboSchemas.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private bool ActiveColumnsExist ()
        {
            // Stops before the placeholder row and returns true at the first row that has no Tag
            // or a Tag other than DELETED. A row unmarked back to an empty Tag, or a row added in
            // this dialog, counts as active. It returns false only when every row is marked
            // DELETED or only the placeholder exists.
            for (int i = 0; i < dataGridTable.Rows.Count - 1; i++)
            {
                // Make sure there is at least one column left after edits
                if (dataGridTable.Rows[i].Tag != null)
                {
                    if (!dataGridTable.Rows[i].Tag.ToString().Equals("DELETED"))
                    { 
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        // Apply the changes to an existing table node in the diagram
        private void ProcessExistingTable()
        {
            // Verify if there are duplicate column names
            string dupColumn = FindDuplicateColumn();
            // Failures here leave okToAll alone. Database and schema are not checked, because
            // LoadTable filled both boxes and disabled them.
            if (!string.IsNullOrEmpty(dupColumn))
            {
                MessageBox.Show("Duplicate column name found: " + dupColumn, "Error");
                return;
            }            
            if (string.IsNullOrWhiteSpace(textTableName.Text))
            {
                MessageBox.Show("Please enter Table name.", "Error");
                return;
            }
            if (!ActiveColumnsExist())
            {
                MessageBox.Show("There should be at least one active column.", "Error");
                return;
            }

            // Table name
            string fqc = comboDatabases.Text + "." + comboSchemas.Text + "." + textTableName.Text;
            // A rename is checked against the diagram and the database the same way as a new name.
            // A logical table simply takes the new fully qualified name; any other table keeps its
            // name and records the target in FullyQualifiedRename.
            if (!textTableName.Text.Equals(tableOriginalName))
            {
                // New table name in the diagram cannot collide with an existing table name
                if (DiagUtils.DiagramContainsObject(diagram, fqc, null))
                {
                    MessageBox.Show("Renamed table " + fqc + " already exists in the diagram. Please use a different name.", "Error");
                    textTableName.Focus();
                    return;
                }
                else if (sc.DescribeTable(fqc).Rows.Count > 0)
                {
                    MessageBox.Show("Renamed table " + fqc + " already exists in the database. Please use a different name.", "Error");
                    textTableName.Focus();
                    return;
                }

                // Force the logical rename
                if (tm.Logical)
                {
                    tm.FullyQualifiedName = fqc;
                }
                else
                {
                    tm.FullyQualifiedRename = fqc;
                }
            }
            // Table type
            if (radioPermanent.Checked)
            {
                // LoadTable disables the radio buttons for tables that are not logical, so for
                // those this writes back the loaded type.
                tm.TempType = "";
            }
            else if (radioTemporary.Checked)
            {
                tm.TempType = "TEMPORARY";
            }
            else if (radioTransient.Checked)
            {
                tm.TempType = "TRANSIENT";
            }

            // Deleted new columns leave the diagram now, so its rows line up with the grid again.
            foreach (int row in listDeletedRows)
            {
                // Each index was recorded at the moment of deletion, after earlier deletions had
                // already shifted the grid, so replaying them in order shifts the diagram the same
                // way. Deleting grid row 5 twice, from new rows 5 and 6, records 5 and 5 and
                // removes both diagram rows. This has to run before the loop below, which
                // addresses diagram rows by grid index.
                tbl.DeleteRow(row);
            }
            listDeletedRows.Clear();

            // Column name and properties
            ErdColMetadata cm = null;
            // addedPK records whether any row's key state differs from the stored key. listPK
            // collects the key columns, by original name for existing rows and by current name for
            // new ones.
            bool addedPK = false;
            List<string> listPK = new List<string>();
            for (int i = 0; i < dataGridTable.Rows.Count; i++)
            {
                // Only process existing fields, new empty ones are ignored
                if (!string.IsNullOrWhiteSpace(GetStringValue(0, i)))
                {
                    if (string.IsNullOrEmpty(GetStringValue(3, i)))
                    {
                        MessageBox.Show("Data type is missing for at least one column.", "Error");
                        return;
                    }

                    if (i < fixedCols)
                    {
                        // Already existing columns, calculate differences                    
                        cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                        // Column name
                        if (dataGridTable.Rows[i].Tag != null && dataGridTable.Rows[i].Tag.ToString().Equals("RENAMED"))
                        {
                            // ColumnModified is rewritten from the grid on every OK, so renaming a
                            // column back to its original name clears the stored rename.
                            cm.ColumnModified = GetStringValue(0, i);
                        }
                        else
                        {
                            cm.ColumnModified = "";
                        }
                        // Is the column marked for deletion
                        if (dataGridTable.Rows[i].Tag != null && dataGridTable.Rows[i].Tag.ToString().Equals("DELETED"))
                        {
                            cm.LogicalDeletion = true;
                        }
                        else
                        {
                            cm.LogicalDeletion = false;
                        }
                        // Is this an old or new primary key change                    
                        if (!tm.PKConstraint.LogicalDeletion && Convert.ToBoolean(dataGridTable[1, i].Value) != tm.PKConstraint.ListPK.Contains(listOriginalColumns[i]))
                        {
                            // While the stored key is marked for logical deletion, this comparison
                            // never sets addedPK. Otherwise, a checkbox that differs from whether
                            // the original name is in the stored key list sets it.
                            addedPK = true;
                        }
                        if (Convert.ToBoolean(dataGridTable[1, i].Value))
                        {
                            listPK.Add(listOriginalColumns[i]);
                        }
                        // NOT NULL
                        if (Convert.ToBoolean(dataGridTable[2, i].Value) != listOriginalNotNulls[i])
                        {
                            // The flag is inverted whenever the checkbox differs from the not-null
                            // value loaded into the grid; an unchanged checkbox leaves the stored
                            // flag as it was.
                            cm.NotNullXOR = !cm.NotNullXOR;
                        }
                        // Lenth
                        if (!GetStringValue(4, i).Equals(listOriginalLengths[i]))
                        {
                            // Lengths and comments are compared with the ColLength and Comment
                            // values loaded into the original lists, and any difference is stored
                            // as the modified value; a match clears the stored modification.
                            cm.ColLengthModified = GetStringValue(4, i);
                        }
                        else
                        {
                            cm.ColLengthModified = "";
                        }
                        // Comment
                        if (!GetStringValue(5, i).Equals(listOriginalComments[i]))
                        {
                            cm.CommentModified = GetStringValue(5, i);
                            // A comment edited down to blank is stored as a deleted comment rather
                            // than as an empty modification.
                            cm.CommentDeleted = string.IsNullOrWhiteSpace(cm.CommentModified);
                        }
                        else
                        {
                            cm.CommentModified = "";
                            cm.CommentDeleted = false;
                        }
                    }
                    else
                    {
                        // New columns, just save the metadata
                        if (i >= tbl.RowCount)
                        {
                            // Append a new column
                            tbl.AddRow();
                            cm = new ErdColMetadata();
                        }
                        else
                        {
                            // Inserting a new column
                            cm = new ErdColMetadata(tbl[0, i].Tag.ToString());
                        }
                        // New columns are always logical
                        cm.Column = GetStringValue(0, i);
                        if (Convert.ToBoolean(dataGridTable[1, i].Value))
                        {
                            listPK.Add(cm.Column);
                            addedPK = true;
                        }
                        cm.NotNull = Convert.ToBoolean(dataGridTable[2, i].Value);
                        cm.ColType = GetStringValue(3, i);
                        cm.ColLength = GetStringValue(4, i);
                        cm.Comment = GetStringValue(5, i);
                        cm.AutoIncrement = Convert.ToBoolean(dataGridTable[6, i].Value);
                        cm.DefaultValue = GetStringValue(7, i);
                        // This column was added already previously in the process, by AddErdRelationship (only adding the line)
                        // There is a hack in the process to create a placeholder column (with no meta data) first, then rename it here.
                        // It's not possible to add a new column with an empty name, otherwise the line and the metadata for the relationship isn't created correctly
                        // So, a new row is added, with no name, only the line gets created and then the name assigned here
                        cm.Logical = true;
                    };
                    // The serialized metadata goes back into the first cell Tag of the diagram row
                    // with the same index, which is why deleted rows have to leave the diagram
                    // before this loop.
                    tbl[0, i].Tag = cm.Serialize();
                }
            }

            // Primary key change
            if (!tm.Logical)
            {
                // For a table that is not logical, the stored key stays untouched and changes go
                // into PKNewConstraint. Its name reuses the stored key's name or falls back to the
                // table name plus _PK, and an empty key list marks it for logical deletion. With
                // no key difference, the pending constraint is replaced by a fresh
                // TablePKConstraint, discarding any earlier pending change.
                if (addedPK)
                {
                    // New PK or an updated one to delete an existing one
                    if (!string.IsNullOrEmpty(tm.PKConstraint.ConstraintName))
                    {
                        tm.PKNewConstraint.ConstraintName = tm.PKConstraint.ConstraintName;
                    }
                    else
                    {
                        tm.PKNewConstraint.ConstraintName = tm.GetTableName().Replace("\"", "") + "_PK";
                    }
                    tm.PKNewConstraint.Logical = true;
                    tm.PKNewConstraint.ListPK = listPK;
                    // Change PK to a single logical deletion
                    if (listPK.Count == 0)
                    {
                        if (tm.Logical)
                        {
                            // Delete a new PK in a logical table
                            tm.PKConstraint.ListPK.Clear();
                        }
                        else
                        {
                            // Delete an existing PK in an existing table
                            tm.PKNewConstraint.LogicalDeletion = true;
                        }
                    }
                }
                else
                {
                    // There is a previous change to be rolled back and no new one
                    tm.PKNewConstraint = new TablePKConstraint();
                }
            }
            else
            {
                // Brand new logical table, updates go against the main PK constraint
                tm.PKConstraint.ConstraintName = tm.GetTableName().Replace("\"", "") + "_PK";
                // For a logical table the stored key is rewritten directly from listPK, and an
                // empty list resets it to a fresh TablePKConstraint.
                tm.PKConstraint.Logical = true;
                tm.PKConstraint.ListPK = listPK;
                // Delete PK and reset it
                if (listPK.Count == 0)
                {
                    tm.PKConstraint = new TablePKConstraint();
                }
            }

            // Apply Styles
            // Table - saving tm here
            tbl.Tag = tm.Serialize();
            // After the Tag is saved, GetTableDecoration fills pen, brush and caption by reference
            // from the table metadata. ApplyColumnDecoration then restyles the rows from the
            // column Tags written in the loop.
            MindFusion.Drawing.Pen pen = null;
            MindFusion.Drawing.Brush brush = null;
            string caption = "";
            tm.GetTableDecoration(ref pen, ref brush, ref caption);
            tbl.Pen = pen;
            tbl.CaptionBrush = brush;
            tbl.Caption = caption;
            // Metadata was already set in the loop above
            ErdBuilder.ApplyColumnDecoration(tbl, imageList, font);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private string FindDuplicateColumn()
        {
            // Returns the first name seen twice in grid order: rows A, B, A return "A" at the
            // third row. Empty names are added to the list but never reported, so the placeholder
            // and blank rows are ignored.
            List<string> listCol = new List<string>();
            for (int i = 0; i < dataGridTable.Rows.Count; i++)
            {
                string col = GetStringValue(0, i);

                // Names are compared as stored and case-sensitively; CellEndEdit has already
                // applied ConditionalUpper to edited names. Deleted columns keep their original
                // name, so a new column reusing it is reported. Blank names are never reported.
                if (col != "" && listCol.Contains(col))
                {
                    return col;
                }

                listCol.Add(col);
            }

            return "";
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing without OK leaves the diagram untouched, because recorded deletions and all
            // edits are only applied in ProcessExistingTable.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // The placeholder row and the first row cannot move up. Rows at or above fixedCols are
            // refused, which also stops the first new column from rising into the existing ones:
            // with fixedCols 3, row 3 is refused and row 4 moves to 3.
            if (dataGridTable.CurrentRow != null && !dataGridTable.CurrentRow.IsNewRow && dataGridTable.CurrentRow.Index > 0)
            {
                if (dataGridTable.CurrentRow.Index <= fixedCols)
                {
                    MessageBox.Show("The order of existing columns cannot be changed unless you run a 'CREATE OR REPLACE' for the table, which does not preserve the data. You can do that with the 'Edit DDL' option.", "Error");
                    return;
                }

                // The move copies the row with its values, inserts the copy one row above, selects
                // it, and then removes the original, which the insert pushed down to i + 1.
                int i = dataGridTable.CurrentRow.Index;
                DataGridViewRow tmp = CloneWithValues(dataGridTable.Rows[i]);
                dataGridTable.Rows.Insert(i - 1, tmp);
                dataGridTable.CurrentCell = dataGridTable.Rows[i - 1].Cells[0];
                dataGridTable.Rows.RemoveAt(i + 1);
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            // An index below Rows.Count - 2 excludes the last entered row and the placeholder, so
            // nothing moves below the placeholder. Only rows from fixedCols on may move down.
            if (dataGridTable.CurrentRow != null && dataGridTable.CurrentRow.Index < dataGridTable.Rows.Count - 2)
            {                
                if (dataGridTable.CurrentRow.Index < fixedCols)
                {
                    MessageBox.Show("The order of existing columns cannot be changed unless you run a 'CREATE OR REPLACE' for the table, which does not preserve the data. You can do that with the 'Edit DDL' option.", "Error");
                    return;
                }

                int i = dataGridTable.CurrentRow.Index;
                DataGridViewRow tmp = CloneWithValues(dataGridTable.Rows[i]);
                // Inserting at i + 2 puts the copy below the next row, and removing the original
                // at i shifts the copy to i + 1. With A, B, C, moving A inserts at 2 to give A, B,
                // A, C, and removing index 0 leaves B, A, C.
                dataGridTable.Rows.Insert(i + 2, tmp);
                dataGridTable.CurrentCell = dataGridTable.Rows[i + 2].Cells[0];
                dataGridTable.Rows.RemoveAt(i);
            }
        }

        private DataGridViewRow CloneWithValues(DataGridViewRow row)
        {
            // Each cell value is copied onto the clone explicitly, so the moved row keeps its
            // content.
            DataGridViewRow clonedRow = (DataGridViewRow)row.Clone();
            for (Int32 i = 0; i < row.Cells.Count; i++)
            {
                clonedRow.Cells[i].Value = row.Cells[i].Value;
            }
            return clonedRow;
        }

        private void textTableName_Enter(object sender, EventArgs e)
        {
            textTableName.SelectAll();
        }

        private void dataGridTable_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Can't delete existing columns, just toggle their deletion mark
            if (e.Row.Index < fixedCols)
            {
                // Cancelling the deletion keeps the row, so existing columns only toggle a mark.
                // Marking resets the name to its original, which drops any rename. Unmarking sets
                // the Tag to an empty string, which every check treats like no mark.
                e.Cancel = true;
                DataGridViewCellStyle gridStyleMetadata = new DataGridViewCellStyle();                
                gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;
                if (e.Row.Tag != null && e.Row.Tag.ToString() == "DELETED")
                {
                    gridStyleMetadata.ForeColor = Color.Black;
                    gridStyleMetadata.Font = new Font(font, FontStyle.Regular);
                    e.Row.Tag = "";
                }
                else
                {
                    gridStyleMetadata.Font = new Font(font, FontStyle.Strikeout);
                    gridStyleMetadata.ForeColor = Color.DarkBlue;
                    e.Row.Cells[0].Value = listOriginalColumns[e.Row.Index];                                        
                    e.Row.Tag = "DELETED";
                }
                e.Row.Cells[0].Style = gridStyleMetadata;
                return;
            }
            // Only rows that still match a diagram row are recorded. With 6 diagram rows and one
            // deletion already recorded, rows 0 to 4 map to the diagram; rows 5 and later were
            // added in this dialog, so removing them only affects the grid.
            if (tbl != null)
            {
                // Just a table structure edition
                if (tbl.RowCount - listDeletedRows.Count > e.Row.Index)
                {                    
                    // The diagram row at the same index is removed on OK, so cancelling the
                    // dialog keeps it.
                    listDeletedRows.Add(e.Row.Index);
                }
            }
        }

        private void dataGridTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCellStyle gridStyleMetadata;

            // Names pass through Utils.ConditionalUpper, and spaces become underscores, so a typed
            // ORDER DATE is stored as ORDER_DATE. Writing the value back raises CellValueChanged
            // for column 0, which that handler ignores.
            if (e.ColumnIndex == 0)
            {
                // Column name change - convert to uppercase
                dataGridTable[e.ColumnIndex, e.RowIndex].Value = Utils.ConditionalUpper(GetStringValue(e.ColumnIndex, e.RowIndex)).Replace(" ", "_");

                // For existing columns the name is compared with the original to set or clear the
                // RENAMED Tag; typing the original name back restores the regular style.
                if (e.RowIndex < fixedCols)
                {
                    // Existing column
                    gridStyleMetadata = new DataGridViewCellStyle();
                    gridStyleMetadata.BackColor = FormMain.darkMode ? Color.DarkGray : Color.LightGray;   
                    if (GetStringValue(e.ColumnIndex, e.RowIndex) == listOriginalColumns[e.RowIndex])
                    {                        
                        gridStyleMetadata.Font = new Font(font, FontStyle.Regular);
                        gridStyleMetadata.ForeColor = Color.Black;
                        dataGridTable.Rows[e.RowIndex].Tag = "";
                    }
                    else
                    {
                        // Renamed column
                        gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                        gridStyleMetadata.ForeColor = Color.DarkBlue;
                        dataGridTable.Rows[e.RowIndex].Tag = "RENAMED";
                    }                    
                    dataGridTable[e.ColumnIndex, e.RowIndex].Style = gridStyleMetadata;  
                }
            }
            else if (e.ColumnIndex == 4)
            {
                // Length and comment cells of existing columns are italic dark blue while they
                // differ from the loaded value, and turn regular black again when they match.
                if (e.RowIndex < fixedCols)
                {
                    // Length change for an existing column
                    gridStyleMetadata = new DataGridViewCellStyle();
                    if (GetStringValue(e.ColumnIndex, e.RowIndex) == listOriginalLengths[e.RowIndex])
                    {
                        gridStyleMetadata.Font = new Font(font, FontStyle.Regular);
                        gridStyleMetadata.ForeColor = Color.Black;
                    }
                    else
                    {
                        // Changed length
                        gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                        gridStyleMetadata.ForeColor = Color.DarkBlue;
                    }
                    dataGridTable[e.ColumnIndex, e.RowIndex].Style = gridStyleMetadata;           
                }
            }
            else if (e.ColumnIndex == 5)
            {
                // Comment changes for an existing column
                if (e.RowIndex < fixedCols)
                {
                    gridStyleMetadata = new DataGridViewCellStyle();
                    if (GetStringValue(e.ColumnIndex, e.RowIndex) == listOriginalComments[e.RowIndex])
                    {
                        gridStyleMetadata.Font = new Font(font, FontStyle.Regular);
                        gridStyleMetadata.ForeColor = Color.Black;
                    }
                    else
                    {
                        gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                        gridStyleMetadata.ForeColor = Color.DarkBlue;
                    }
                    dataGridTable[e.ColumnIndex, e.RowIndex].Style = gridStyleMetadata;
                }
            }
        }

        private string GetStringValue(int column, int row)
        {
            // Null cells, such as untouched cells of a new row, read as an empty string, which
            // every caller relies on for its emptiness tests.
            if (dataGridTable[column, row].Value == null)
            {
                return "";
            }

            return dataGridTable[column, row].Value.ToString();
        }

        private bool GetBoolValue(int column, int row)
        {
            // Null reads as false, otherwise Convert.ToBoolean decides, so a checkbox cell that
            // was never set reads as unchecked.
            if (dataGridTable[column, row].Value == null)
            {
                return false;
            }

            return Convert.ToBoolean(dataGridTable[column, row].Value);
        }

        // Convert table name to uppercase in TextBox when it loses focus, style accordingly with existing values
        private void textTableName_Leave(object sender, EventArgs e)
        {
            // The name passes through ConditionalUpper when the box loses focus. In edit mode it
            // is marked italic only for a table that is not logical; a logical table simply takes
            // the new name on OK.
            textTableName.Text = Utils.ConditionalUpper(textTableName.Text);

            if (tbl != null)
            {
                if (!textTableName.Text.Equals(tableOriginalName) && !tm.Logical)
                {
                    // Renamed table
                    textTableName.Font = new Font(font, FontStyle.Italic);
                    textTableName.ForeColor = Color.DarkBlue;
                }
                else
                {
                    textTableName.Font = new Font(font, FontStyle.Regular);
                    textTableName.ForeColor = Color.Black;
                }
            }
        }

        // Apply data type and nullability rules with validation
        private void dataGridTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // autoChange is true only inside SetCell and SetCellBool, so values this handler
            // writes do not re-enter it. LoadScan and LoadTable set their values on detached rows
            // before adding them.
            if (autoChange)
            {
                return;
            }
            DataGridViewCellStyle gridStyleMetadata = new DataGridViewCellStyle();

            // A selected type is normalised through DataTypeConversions, and the length is reset
            // to that type's default: picking INT rewrites the cell to NUMBER with 38,0, and
            // picking TEXT to VARCHAR with an empty length. Non-numeric types also lose auto
            // increment, and the length lock follows the mapping.
            if (e.ColumnIndex == 3)
            {
                // Column type selection - Set length
                string dataType;
                string length;
                bool enabled;

                DataTypeConversions(GetStringValue(3, e.RowIndex), out dataType, out length, out enabled);
                SetCell(3, e.RowIndex, dataType);
                SetCell(4, e.RowIndex, length);

                if (!dataType.Equals("NUMBER") && !dataType.Equals("FLOAT"))
                {
                    // DEFAULT AUTOINCREMENT values only works for NUMBER and FLOAT data types.
                    SetCellBool(6, e.RowIndex, false);
                }

                dataGridTable[4, e.RowIndex].ReadOnly = !enabled;
            }
            else if (e.ColumnIndex == 4)
            {
                // Length adjustments
                if (GetStringValue(3, e.RowIndex) == "VARCHAR")
                {
                    // VARCHAR lengths must parse as a whole integer. An empty or non-numeric entry
                    // is rejected; an existing column returns to its loaded length and a new one
                    // is cleared.
                    int length = 0;
                    if (!int.TryParse(GetStringValue(4, e.RowIndex), out length))
                    {
                        MessageBox.Show("Length for VARCHAR can only contain numbers.", "Error");
                        if (e.RowIndex < fixedCols)
                        { 
                            SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                        }
                        else
                        {
                            SetCell(4, e.RowIndex, "");
                        }
                        return;
                    }
                    if (e.RowIndex < fixedCols)
                    {
                        // Existing VARCHAR columns can only be increased in size, as per ALTER TABLE limitations
                        int origLength;
                        // An existing VARCHAR with no stored length counts as 16777216, so any
                        // smaller entry is refused. With an original of 100, entering 50 shows the
                        // message and restores 100, while 200 is kept.
                        if (string.IsNullOrEmpty(listOriginalLengths[e.RowIndex]))
                        {
                            origLength = 16777216;
                        }
                        else
                        {
                            origLength = Convert.ToInt32(listOriginalLengths[e.RowIndex]);
                        }                        
                        if (e.RowIndex < fixedCols && length < origLength)
                        {
                            MessageBox.Show("For existing columns the VARCHAR data type can only increase in size. Current size is " + origLength.ToString() + ".");
                            SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                        }
                    }
                }
                if (GetStringValue(3, e.RowIndex) == "NUMBER")
                {
                    if (!string.IsNullOrEmpty(GetStringValue(4, e.RowIndex)))
                    {                        
                        // The regex is not anchored, so it finds the first run of digits anywhere
                        // in the text, with an optional comma and second number. 10,2 gives
                        // precision 10 and scale 2; 10 alone gives scale 0 and is later rewritten
                        // as 10,0. Text without a digit fails.
                        Match m = Regex.Match(GetStringValue(4, e.RowIndex), "(\\d+)[ ]*[,]?[ ]*(\\d+)?");
                        if (!m.Success)
                        {
                            MessageBox.Show("For NUMBER data type you can only define the precision (1st number or only number), and a scale (2nd number) after the comma.", "Error");
                            if (e.RowIndex < fixedCols)
                            {
                                SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                            }
                            else
                            {
                                SetCell(4, e.RowIndex, "");
                            }
                            return;
                        }
                        bool zeroScale = m.Groups[2].Value.Equals("");
                        int precision = Convert.ToInt32(m.Groups[1].Value);
                        int scale = zeroScale ? 0 : Convert.ToInt32(m.Groups[2].Value);
                        // Out-of-range precision is corrected for new columns: 40,5 becomes 38,5,
                        // and with a scale of 38 or more it becomes 38,37. Existing columns return
                        // to their loaded length.
                        if (precision > 38)
                        { 
                            MessageBox.Show("Maximum number for precision is 38.");
                            if (e.RowIndex < fixedCols)
                            {
                                SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                            }
                            else
                            {
                                if (scale < 38)
                                {
                                    SetCell(4, e.RowIndex, "38," + scale.ToString());
                                }
                                else
                                {
                                    SetCell(4, e.RowIndex, "38,37");
                                }
                            }
                            return;
                        }
                        // A scale above 37 becomes 38,37 for a new column.
                        if (scale > 37)
                        {
                            MessageBox.Show("Maximum number for scale is 37.");
                            if (e.RowIndex < fixedCols)
                            {
                                SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                            }
                            else
                            {
                                SetCell(4, e.RowIndex, "38,37");
                            }
                            return;
                        }
                        // A scale larger than the precision, such as 5,8, becomes 5,5 for a new
                        // column.
                        if (scale > precision)
                        { 
                            MessageBox.Show("The scale (2nd number) cannot be greater than the precision (1st number).");
                            if (e.RowIndex < fixedCols)
                            {
                                SetCell(4, e.RowIndex, listOriginalLengths[e.RowIndex]);
                            }
                            else
                            {
                                SetCell(4, e.RowIndex, precision.ToString() + "," + precision.ToString());
                            }
                            return;
                        }
                        // Existing columns keep their loaded scale: with an original of 10,2,
                        // entering 12,3 is rewritten to 12,2. When the loaded length does not
                        // match the pattern, no scale check is made.
                        if (e.RowIndex < fixedCols)
                        {
                            // Existing NUMBER columns scale cannot be altered, as per ALTER TABLE limitations
                            m = Regex.Match(listOriginalLengths[e.RowIndex], "(\\d+)[ ]*[,]?[ ]*(\\d+)?");
                            if (m.Success)
                            {
                                int origScale = m.Groups[2].Value.Equals("") ? 0 : Convert.ToInt32(m.Groups[2].Value);
                                if (origScale != scale)
                                {
                                    MessageBox.Show("For existing columns the NUMBER data type only allows to adjust the precision (1st number) and not the scale (2nd number).");
                                    SetCell(4, e.RowIndex, precision.ToString() + "," + origScale.ToString());
                                    return;
                                }
                            }
                        }
                        // Only a missing scale is filled in, so 10 becomes 10,0; an explicit 10,2
                        // is left as typed.
                        if (zeroScale)
                        {
                            SetCell(4, e.RowIndex, precision.ToString() + "," + scale.ToString());
                        }
                    }
                    // Existing NUMBER lengths are styled by comparing the final text with the
                    // loaded one, so 38 rewritten to 38,0 against an original of 38,0 shows as
                    // unchanged.
                    if (e.RowIndex < fixedCols)
                    {
                        // Other existing numeric columns
                        if (GetStringValue(4, e.RowIndex).Equals(listOriginalLengths[e.RowIndex]))
                        {
                            gridStyleMetadata.Font = new Font(font, FontStyle.Regular);
                            gridStyleMetadata.ForeColor = Color.Black;
                        }
                        else
                        {
                            gridStyleMetadata.Font = new Font(font, FontStyle.Italic);
                            gridStyleMetadata.ForeColor = Color.DarkBlue;
                        }
                        dataGridTable[4, e.RowIndex].Style = gridStyleMetadata;                        
                    }
                }
            }
            else if (e.ColumnIndex == 6)
            {
                // Auto increment can only stay checked on NUMBER or FLOAT. Checking it there
                // clears the default value; on any other type it is unchecked again.
                string dataType = GetStringValue(3, e.RowIndex);
                if (!dataType.Equals("NUMBER") && !dataType.Equals("FLOAT"))
                {
                    // DEFAULT AUTOINCREMENT values only works for NUMBER and FLOAT data types.
                    SetCellBool(6, e.RowIndex, false);
                }                
                else if (GetBoolValue(6, e.RowIndex))
                {
                    // No default value allowed for autoincrement
                    SetCell(7, e.RowIndex, "");
                }
            }
            else if (e.ColumnIndex == 7)
            {
                // A non-empty default unchecks auto increment, the reverse of the rule above, so
                // editing either cell clears the other.
                if (!string.IsNullOrEmpty(GetStringValue(7, e.RowIndex)))
                {
                    // No autoincrement value allowed together with a default value
                    // https://docs.snowflake.com/en/sql-reference/sql/create-table.html#col1
                    SetCellBool(6, e.RowIndex, false);
                }
            }
        }

        // This method doesn't trigger a recursive CellValueChanged events
        private void SetCell (int col, int row, string text)
        {
            // The flag is cleared right after the single write, so the guard covers only the event
            // raised synchronously by that write.
            autoChange = true;
            dataGridTable[col, row].Value = text;
            autoChange = false;
        }

        // This method doesn't trigger a recursive CellValueChanged events
        private void SetCellBool(int col, int row, bool value)
        {
            autoChange = true;
            dataGridTable[col, row].Value = value;
            autoChange = false;
        }

        // Edit the checkbox directly without the need to leave the cell
        private void dataGridTable_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Committing the edit on mouse up makes the grid raise CellValueChanged for the
            // Primary Key checkbox at once; the other checkbox columns commit only when the cell
            // is left.
            if (e.ColumnIndex == 1)
            {
                dataGridTable.EndEdit();
            }
        }

        // Dropdown selection also used during loading of an entire model
        public void FillComboSchemas()
        {
            // The schema list is rebuilt from the tree node keyed by the database box text, with
            // one entry per child node text, and the first schema is selected.
            comboSchemas.Items.Clear();
            foreach (TreeNode schema in dbTreeView.Nodes[comboDatabases.Text].Nodes)
            {
                String schemaName = schema.Text;
                comboSchemas.Items.Add(schemaName);
            }
            comboSchemas.SelectedIndex = 0;
        }

        private void comboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the database replaces both the schema list and the selected schema.
            FillComboSchemas();
        }

        private void FormERDNewTable_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on for the form, so F1 opens help even when a grid cell or text box
            // has focus.
            if (e.KeyCode == Keys.F1)
            {
                Utils.InvokeHelp("datamodelertab.html");
            }
        }

        private void ConfigureDarkMode()
        {
            // Each constructor calls this right after InitializeComponent; grid colours are set
            // separately in Load.
            if (FormMain.darkMode)
            {
                this.BackColor = Color.DarkGray;
                comboDatabases.BackColor = Color.LightGray;
                comboSchemas.BackColor = Color.LightGray;
                textTableName.BackColor = Color.LightGray;
            }
        }

        // No scan dialog
        private void buttonScanSkip_Click(object sender, EventArgs e)
        {
            // Ignore gives the dialog a result for skipping this scanned table that is distinct
            // from both OK and Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.Close();
        }

        // Paint the progress bar
        private void pictureProgress_Paint(object sender, PaintEventArgs e)
        {
            // The bar is filled to currTable / maxTable of its width, multiplying before dividing
            // so integer division loses little: 154 px with table 2 of 4 fills 77 px.
            int width = pictureProgress.Width * currTable / maxTable;
            Rectangle myRect = new Rectangle(0, 0, width, pictureProgress.Height);            
            SolidBrush myBrush = new SolidBrush(Color.Blue);
            e.Graphics.FillRectangle(myBrush, myRect);
        }

        private void buttonOkForAll_Click(object sender, EventArgs e)
        {
            // okToAll is public, so it stays readable after the dialog closes. It is set before
            // confirming, and ProcessNewTable clears it again if this table fails validation.
            this.okToAll = true;
            this.buttonOK_Click(sender, e);
        }

        private void FormERDNewTable_Shown(object sender, EventArgs e)
        {
            // The timer only starts once the form is visible, so during an OK-to-all run each
            // dialog still appears briefly before it confirms itself.
            if (this.okToAll)
            {
                this.timerOK.Enabled = true;
            }
        }

        private void timerOK_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire only once. If validation fails, the form
            // stays open with okToAll already false, and no further tick follows.
            this.timerOK.Enabled = false;
            this.buttonOK_Click(sender, e);
        }

        private void pictureProgressImage_Paint(object sender, PaintEventArgs e)
        {
            // Same fill rule as the table bar, driven by currImage / maxImage: image 1 of 3 fills
            // 51 of 154 px.
            int width = pictureProgressImage.Width * currImage / maxImage;
            Rectangle myRect = new Rectangle(0, 0, width, pictureProgressImage.Height);
            SolidBrush myBrush = new SolidBrush(Color.Blue);
            e.Graphics.FillRectangle(myBrush, myRect);
        }
    }
}
