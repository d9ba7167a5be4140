/*
 * Turns positioned text fragments from a ScanningMap into table definitions. After sorting,
 * fragments are consumed one by one. Each change of proximity group closes the current table.
 * Within a group, a fragment starts a new line when the previous fragment's centre, shifted by the
 * map angle, falls outside its own vertical span, and each line's fragments are joined left to
 * right. A group's first line becomes the table name, and each further line is parsed by regex
 * into column name, type, length, key flag and not-null flag. Names are cleaned by the upper-case
 * and camel-to-snake options, and positions are kept for later placement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Export.Pdf;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using MindFusion.UI;
using Shape = MindFusion.Diagramming.Shape;
using Style = MindFusion.Diagramming.Style;
using Font = MindFusion.Drawing.Font;
using Pen = MindFusion.Drawing.Pen;
using System.Net.Configuration;
using LibGit2Sharp;
using System.Text.RegularExpressions;
using static PelnoDor.ScanningMap;
using static PelnoDor.ScannedTables;
using System.Linq;
using Newtonsoft.Json;
using static System.Windows.Forms.ListView;
using static System.Windows.Forms.LinkLabel;

namespace PelnoDor
{
    public class ScannedTables
    {
        /// <summary>
        /// Keeps three pieces of per-group state: fragments of the current line, finished lines of
        /// the current table, and a bounding box. Fragments with proximity group 0 are ignored. A
        /// group becomes a table only if it produced at least two lines (a name plus one row), and
        /// rows whose parsed name is empty are dropped.
        /// </summary>
        public static List<ScannedTable> ParseScannedTables(ScanningMap map,bool convertToUpper,bool convertCamelToSnake)
        {
            List<ScannedTable> scannedTables = new List<ScannedTable>();
            List<ScanningMapField> shapeRows = new List<ScanningMapField>();
            List<TableLine> tableRows = new List<TableLine>();

            double lastProxGroup = 0;
            double lastCenterX = 0;
            double lastCenterY = 0;
            // The box starts with its minimum corner at the map's document origin and its maximum
            // at 0. PosX1/PosY1 therefore never exceed docX/docY and PosX2/PosY2 never drop below
            // 0. Example: with docX 100 and fragments from x 150, PosX1 stays 100.
            double posX1 = map.docX;
            double posY1 = map.docY;
            double posX2 = 0;
            double posY2 = 0;
            // Must run before the loop: tables are split on consecutive group changes, and lines
            // by comparing each fragment with the one before it.
            ScanningMap.Sort(map);
            foreach (ScanningMapField f in map.fields)
            {
                if (f.proximityGroup != 0)
                {
                    // A new group flushes the pending line, emits the finished table if it
                    // qualifies, and resets all state, including the previous centre, to 0.
                    if (lastProxGroup != 0 && f.proximityGroup != lastProxGroup)
                    {
                        // new Proximity Group, previous table completed

                        shapeRows = shapeRows.OrderBy(o => o.centerX).ToList();
                        // append single entries to form a line
                        TableLine myLine = new TableLine();

                        myLine.line = "";
                        myLine.x = 0;
                        myLine.y = 0;
                        bool firstX = true;
                            foreach (ScanningMapField sr in shapeRows)
                        {
                            myLine.line += " " + sr.text;
                            if (firstX)
                            {
                                myLine.x = sr.x1;
                                myLine.y = sr.y1;
                                firstX = false;
                            }
                        }
                        myLine.line = myLine.line.Trim();

                        tableRows.Add(myLine);
                        shapeRows = new List<ScanningMapField>();

                        // let's extract the different lines of our table
                        if (tableRows.Count >= 2)
                        {
                            // first row contains the table name
                            ScannedTable scannedTable = new ScannedTable();
                            scannedTable.TableName = GetValidTableName(tableRows[0].line,convertToUpper, convertCamelToSnake);
                            scannedTable.NameX = tableRows[0].x;
                            scannedTable.NameY = tableRows[0].y;
                            scannedTable.PosX1 = posX1;
                            scannedTable.PosY1 = posY1;
                            scannedTable.PosX2 = posX2;
                            scannedTable.PosY2 = posY2;
                            scannedTable.DocX = map.docX;
                            scannedTable.DocY = map.docY;

                            for (int i = 1; i < tableRows.Count; i++)
                            {
                                TableField tableField = GetFieldData(tableRows[i], convertToUpper, convertCamelToSnake);
                                if (!string.IsNullOrEmpty(tableField.FieldName))
                                {
                                    scannedTable.Fields.Add(tableField);
                                }
                            }
                            scannedTables.Add(scannedTable);
                        }
                        tableRows = new List<TableLine>();

                        lastCenterX = 0;
                        lastCenterY = 0;
                        lastProxGroup = 0;
                        posX1 = map.docX;
                        posY1 = map.docY; 
                        posX2= 0;
                        posY2= 0;
                    }

                    // calculate whether the current field is out of scope from
                    // the foregoing fields position and angle
                    double y1 = Utils.CalculateDistance(f.centerX, f.centerY, lastCenterX, lastCenterY) * (f.centerX < lastCenterX ? -1 : 1);
                    double y0 = Math.Sin(Utils.GetRadiansFromDegrees(map.angle)) * y1;

                    if (lastCenterY + y0 < f.y1 || lastCenterY + y0 > f.y2)
                    {
                        // A line is flushed only when fragments are pending, so the first fragment
                        // of a group never creates an empty line.
                        if (shapeRows.Count > 0)
                        {
                            shapeRows = shapeRows.OrderBy(o => o.centerX).ToList();
                            // append single entries to form a line
                            TableLine myLine = new TableLine();

                            myLine.line = "";
                            myLine.x = 0;
                            myLine.y = 0;
                            bool firstX = true;
                            foreach (ScanningMapField sr in shapeRows)
                            {
                                myLine.line += " " + sr.text;
                                if (firstX)
                                {
                                    myLine.x = sr.x1;
                                    myLine.y = sr.y1;
                                    firstX = false;
                                }
                            }
                            myLine.line = myLine.line.Trim();

                            tableRows.Add(myLine);
                            shapeRows = new List<ScanningMapField>();
                        }
                    }
                    shapeRows.Add(f);

                    lastCenterX = f.centerX;
                    lastCenterY = f.centerY;

                    posX1 = Math.Min(posX1, f.x1);
                    posY1= Math.Min(posY1, f.y1);
                    posX2 = Math.Max(posX2, f.x2);
                    posY2 = Math.Max(posY2, f.y2);

                    lastProxGroup = f.proximityGroup;
                }
            }
            // The last group has no following group change, so its pending line and table are
            // flushed here the same way.
            if (shapeRows.Count > 0)
            {
                shapeRows = shapeRows.OrderBy(o => o.centerX).ToList();
                // append single entries to form a line
                TableLine myLine = new TableLine();

                myLine.line = "";
                myLine.x = 0;
                myLine.y = 0;
                bool firstX = true;
                foreach (ScanningMapField sr in shapeRows)
                {
                    myLine.line += " " + sr.text;
                    if (firstX)
                    {
                        myLine.x = sr.x1;
                        myLine.y = sr.y1;
                        firstX = false;
                    }
                }
                myLine.line = myLine.line.Trim();

                tableRows.Add(myLine);
                shapeRows = new List<ScanningMapField>();
            }

            // let's extract the different lines of our table
            if (tableRows.Count >= 2)
            {
                // first row contains the table name
                ScannedTable scannedTable = new ScannedTable();
                scannedTable.TableName = GetValidTableName(tableRows[0].line,convertToUpper, convertCamelToSnake);
                scannedTable.NameX = tableRows[0].x;
                scannedTable.NameY=tableRows[0].y;
                scannedTable.PosX1 = posX1;
                scannedTable.PosY1 = posY1;
                scannedTable.PosX2 = posX2;
                scannedTable.PosY2 = posY2;
                scannedTable.DocX = map.docX;
                scannedTable.DocY = map.docY;

                for (int i = 1; i < tableRows.Count; i++)
                {
                    TableField tableField = GetFieldData(tableRows[i], convertToUpper, convertCamelToSnake);
                    if (!string.IsNullOrEmpty(tableField.FieldName))
                    { 
                        scannedTable.Fields.Add(tableField);
                    }
                }
                scannedTables.Add(scannedTable);
            }
            return scannedTables;
        }

        /// <summary>
        /// Trims the text and returns "" when it is blank. A leading word TABLE and a trailing
        /// "(new)", "(ren)" or "(del)" are stripped, ignoring case. Example: "Table Orders (new)"
        /// becomes "Orders" before identifier cleaning.
        /// </summary>
        private static string GetValidTableName(string name,bool convertToUpper, bool convertCamelToSnake)
        {
            string tableName = "";

            tableName = name.Trim();
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return "";
            }

            // remove "table" prefix
            tableName = Regex.Replace(tableName, @"^(TABLE)\b\s*(.*)", "$2",RegexOptions.IgnoreCase).Trim();
            tableName = Regex.Replace(tableName, @"(.*)\s*(\(new\)|\(ren\)|\(del\))", "$1", RegexOptions.IgnoreCase).Trim();

            tableName = GetValidIdentifier(tableName,convertToUpper, convertCamelToSnake);
            return tableName;
        }

        /// <summary>
        /// With convertToUpper, each run of characters other than letters, digits, $ and _ becomes
        /// one underscore. Leading characters that are not letters or underscores are then removed,
        /// followed by camel-to-snake conversion or plain upper-casing. Example: "1st Name" becomes
        /// "1st_Name", then "st_Name", then "ST_NAME". Without it, the name goes to
        /// Utils.AddQuotesWhenNeeded.
        /// </summary>
        private static string GetValidIdentifier(string name, bool convertToUpper, bool convertCamelToSnake)
        {
            string validIdentifier = "";

            if (convertToUpper)
            {
                validIdentifier = Regex.Replace(name, @"[^0-9a-zA-Z$_]+", "_");
                validIdentifier = Regex.Replace(validIdentifier, @"^[^a-zA-Z_]*", "");
                if (convertCamelToSnake)
                {
                    validIdentifier = Utils.ConvertCamelToSnake(validIdentifier);
                }
                else
                {
                    validIdentifier = validIdentifier.ToUpper();
                }
            }
            else
            {
                validIdentifier = Utils.AddQuotesWhenNeeded(name);
            }
            return validIdentifier;
        }


        /// <summary>
        /// Tries the patterns in a fixed order, each matched anywhere in the line and ignoring
        /// case, and the first success wins. If none succeeds, the field keeps an empty name and
        /// the caller drops it.
        /// </summary>
        private static TableField GetFieldData(TableLine myLine, bool convertToUpper, bool convertCamelToSnake)
        {
            TableField tableField = new TableField();
            // try to find key indicator
            string pattern0 = @"(123|ABC)";
            // Name text of word characters and whitespace, so multi-word names are captured and
            // later turned into identifiers.
            string pattern1 = @"([\w\s_0123456789]*)";
            // Key markers: pk, fk, ff, pf or fr, each optionally in parentheses, or one of the
            // single characters $, ? or 8.
            string pattern2 = @"(\(?pk\)?|\(?fk\)?|\(?ff\)?|\(?pf\)?|\(?fr\)?|\$|\?|8)";
            // Variant forms are listed longest first (VARCHAR2 before VARCHAR, DATETIME before
            // DATE, TIMESTAMP_NTZ before TIMESTAMP), so the first alternative that fits keeps the
            // suffix.
            string pattern3 = @"(ARRAY|NUMBER|NUMERIC|NUM|DECIMAL|INTEGER|INT|BIGINT|SMALLINT|TINYINT|BYTEINT|SMALLMONEY|MONEY|FLOAT4|FLOAT8|FLOAT|DOUBLE|REAL|CHARACTER|CHAR|NVARCHAR|NCHAR|VARCHAR2|VARCHAR|STRING|TEXT|BINARY|VARBINARY|DATETIME|DATE|TIMESTAMP_NTZ|TIMESTAMP_LTZ|TIMESTAMP_TZ|TIMESTAMP|TIME|GEOGRAPHY|OBJECT|VARIANT|BIT|BOOLEAN|BOOL)";
            // A length such as "(10)" or "( 10 , 2 )"; parentheses and spaces are later removed,
            // giving "10" or "10,2".
            string pattern4 = @"(\(\s*\d+\s*\)|\(\s*\d+\s*,\s*\d+\s*\))";
            string pattern5 = @"(\(?not null\)?)";

            string pattern01 = pattern0+@"\s*"+pattern1;

            // Optional key, name, at least one space or colon, then a required type. Example: "PK
            // id : INT (5) not null" gives name id, type INT, length 5, primary key and not null.
            string pattern6 = pattern2 + @"?\s*" + pattern1 + @"[\s:]+" + pattern3 + @"\s*" + pattern4+@"?\s*"+pattern5+@"?";
            // Same as the previous pattern, but the separator and type are optional, so a bare
            // name also matches and leaves FieldType empty.
            string pattern7 = pattern2 + @"?\s*" + pattern1 + @"[\s:]*" + pattern3 + @"?\s*" + pattern4 + @"?\s*" + pattern5 + @"?";
            string pattern8 = pattern1 + @"\s*" + pattern2 + @"[\s:]*" + pattern3 + @"?\s*" + pattern4 + @"?\s*" + pattern5 + @"?";

            Match match = Regex.Match(myLine.line, pattern01, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string fieldName = match.Groups[2].Value.Trim();

                tableField.FieldType = match.Groups[1].Value.Equals("123") ? "NUMBER" : "VARCHAR";
                tableField.FieldName = GetValidIdentifier(fieldName, convertToUpper,convertCamelToSnake);
                tableField.IsPrimaryKey = false;
                tableField.FieldLength = "";
                tableField.IsNotNull = false;

                tableField.X = myLine.x;
                tableField.Y = myLine.y;
                return tableField;
            }

            match = Regex.Match(myLine.line, pattern6, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string fieldName = match.Groups[2].Value.Trim();

                // Only pk, ff and pf, or a marker starting with $, ? or 8, set the primary-key
                // flag; fk and fr are matched but leave it false.
                tableField.IsPrimaryKey = match.Groups[1].Value.ToLower().Contains("pk") || match.Groups[1].Value.ToLower().Contains("ff") || match.Groups[1].Value.ToLower().Contains("pf")
                    || match.Groups[1].Value.StartsWith("$") || match.Groups[1].Value.StartsWith("?") || match.Groups[1].Value.StartsWith("8");
                tableField.FieldName = GetValidIdentifier(fieldName, convertToUpper, convertCamelToSnake);
                tableField.FieldType = match.Groups[3].Value.Trim().ToUpper();

                // FieldLength is set only when a length was captured; otherwise it keeps the
                // constructor's "".
                if (match.Groups[4].Success)
                {
                    tableField.FieldLength = Regex.Replace(match.Groups[4].Value, @"[\(\) ]", "");
                }

                tableField.IsNotNull = match.Groups[5].Success;

                tableField.X = myLine.x;
                tableField.Y = myLine.y;

                return tableField;
            }
            match = Regex.Match(myLine.line, pattern7, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string fieldName = match.Groups[2].Value.Trim();

                tableField.IsPrimaryKey = match.Groups[1].Value.ToLower().Contains("pk") || match.Groups[1].Value.ToLower().Contains("ff") || match.Groups[1].Value.ToLower().Contains("pf")
                    || match.Groups[1].Value.StartsWith("$") || match.Groups[1].Value.StartsWith("?") || match.Groups[1].Value.StartsWith("8");
                tableField.FieldName = GetValidIdentifier(fieldName, convertToUpper, convertCamelToSnake);
                tableField.FieldType = match.Groups[3].Value.Trim().ToUpper();

                if (match.Groups[4].Success)
                {
                    tableField.FieldLength = Regex.Replace(match.Groups[4].Value, @"[\(\) ]", "");
                }

                tableField.IsNotNull = match.Groups[5].Success;

                tableField.X = myLine.x;
                tableField.Y = myLine.y;
                return tableField;
            }

            match = Regex.Match(myLine.line, pattern8, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string fieldName = match.Groups[1].Value.Trim();
                tableField.FieldName = GetValidIdentifier(fieldName, convertToUpper, convertCamelToSnake);

                tableField.IsPrimaryKey = match.Groups[2].Value.ToLower().Contains("pk") || match.Groups[2].Value.ToLower().Contains("ff") || match.Groups[2].Value.ToLower().Contains("pf")
                    || match.Groups[2].Value.StartsWith("$") || match.Groups[2].Value.StartsWith("?") || match.Groups[2].Value.StartsWith("8");
                tableField.FieldType = match.Groups[3].Value.Trim().ToUpper();
                if (match.Groups[4].Success)
                {
                    tableField.FieldLength = Regex.Replace(match.Groups[4].Value, @"[\(\) ]", "");
                }
                tableField.IsNotNull = match.Groups[5].Success;

                tableField.X = myLine.x;
                tableField.Y = myLine.y;
                return tableField;
            }

            return tableField;
        }
    }

    /// <summary>
    /// One recognised table: its cleaned name, the position of its name line, the bounding box of
    /// its fragments, the map's document origin and its parsed columns.
    /// </summary>
    public class ScannedTable
    {
        public string TableName { get; set; }
        public double NameX { get; set; }
        public double NameY { get; set; }
        public double PosX1 { get; set; }
        public double PosY1 { get; set; }
        public double PosX2 { get; set; }
        public double PosY2 { get; set; }
        public double DocX { get; set; }
        public double DocY { get; set; }
        public List<TableField> Fields { get; set; }

        public ScannedTable()
        {
            TableName = "";
            NameX = 0;
            NameY = 0;
            PosX1 = 0;
            PosY1 = 0;
            PosX2 = 0;
            PosY2 = 0;
            DocX = 0;
            DocY = 0;
            Fields = new List<TableField>();
        }
    }
    /// <summary>
    /// One parsed column; FieldLength holds digits without parentheses, such as "10" or "10,2", and
    /// X/Y are the top-left corner of the row's leftmost fragment.
    /// </summary>
    public class TableField
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string FieldLength { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsNotNull { get; set; }
        public double X { get; set; }
        public double Y {  get; set; }

        public TableField()
        {
            FieldName = "";
            FieldType = "";
            FieldLength = "";
            IsPrimaryKey = false;
            IsNotNull = false;
            X = 0;
            Y = 0;
        }
    }

    /// <summary>
    /// One joined row of text and the top-left corner of its leftmost fragment.
    /// </summary>
    public class TableLine
    {
        public string line = "";
        public double x = 0; 
        public double y = 0;
    }
}
