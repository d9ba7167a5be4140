/*
 * Builds Snowflake query-history searches, runs them through the shared connection object `sc`,
 * and keeps each outcome as a `ResultSet` in `listResults`, which `ShowResult` pages through with
 * `showingResults` as the cursor. After statements run, `TrackInGit` appends successful DDL to
 * per-day script files in a Git-tracked folder. `AddOrRemoveRefresh` queues the schemas those
 * statements changed into `schemasToRefresh`, and `RefreshPendingSchemas` later takes one entry
 * per call and refreshes that tree branch on a background task. `ShowSQL` swaps the single
 * `sqlBox` editor between the tabs stored in `listSQLs`. The remaining handlers fill the database,
 * schema and role combos, change the timeout, and start drags and quick queries from the object
 * tree.
 */
using Microsoft.Alm.Authentication;
using Microsoft.Win32;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Export;
using MindFusion.Diagramming.Serialization;
using MindFusion.Diagramming.Theming;
using MindFusion.Diagramming.Visio;
using MindFusion.Diagramming.WinForms;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;

using System.Security.Cryptography;
using System.Security.Policy;
using MindFusion.Diagramming.Layout;
using System.Runtime.ConstrainedExecution;
using System.DirectoryServices;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using System.Security.Principal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;

namespace PelnoDor
{
    public partial class FormConn : Form
    {
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling backslashes and single
        /// quotes, so a'b\c becomes a''b\\c; null becomes an empty string.
        /// </summary>
        private static string EscapeHistoryLiteral(string value)
        {
            return value == null ? "" : value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Collects each active filter as a predicate in `conditions` and picks the source, either
        /// the information_schema table function or the account_usage view. It joins the predicates
        /// with "and", orders by end_time descending and runs the SQL once. It can then add a
        /// WH_CREDITS column and convert units, and it appends exactly one `ResultSet` to
        /// `listResults`. Empty strings, and zero or negative `minSize`/`minRows`, mean no filter
        /// for that field.
        /// </summary>
        private void ExecuteQueryHistory(string queryId, string queryText, bool caseSensitiveSqlText, string database,
            string schema, string queryType, string sessionId, string userName, string roleName, string warehouseName,
            string warehouseSize, string queryTag, long minSize, int minRows, string executionStatus, string duration,
            string dateRange, int rowsLimit, bool fromAccountUsage, DateTime endFrom, DateTime endTo, bool enableWarehouseCosts, bool convertBytes, bool convertRows, bool convertTime)
        {
            // Clears any earlier cancel request on the shared connection object before this query
            // runs.
            sc.cancelRequested = false;
            ResultSet resultSet = new ResultSet();
            string from = "";
            string to = "";

            string sql = "";

            List<string> conditions = new List<string>();

            // The account_usage path filters on END_TIME with literal timestamps covering whole
            // days: from midnight of `endFrom` to the last millisecond of `endTo`. For the same
            // day D in both pickers, this gives D 00:00:00.000 to D 23:59:59.999. `dateRange` is
            // ignored here.
            if (fromAccountUsage == true)
            {
                from = endFrom.Date.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Moving to the next midnight and stepping back 1 ms gives 23:59:59.999, so the <=
                // bound includes every query that finished on the end day.
                to = endTo.Date.AddDays(1).AddMilliseconds(-1).ToString("yyyy-MM-dd HH:mm:ss.fff");

                conditions.Add("END_TIME >= '" + from + "'");
                conditions.Add("END_TIME <= '" + to + "'");
            }
            else
            {
                // On the information_schema path, the range becomes SQL expressions passed as
                // arguments to the table function, not WHERE conditions. Empty or unrecognised
                // text leaves `from` empty, which later selects the variant with only a row limit.
                if (!string.IsNullOrEmpty(dateRange))
                    switch (dateRange)
                    {
                        case "Last 15 minutes":
                            from = "dateadd(minute, -15, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        case "Last 30 minutes":
                            from = "dateadd(minute, -30, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        case "Last hour":
                            from = "dateadd(hour, -1, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        case "Last 6 hours":
                            from = "dateadd(hour, -6, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        case "Last 12 hours":
                            from = "dateadd(hour, -12, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        case "Last 24 hours":
                            from = "dateadd(hour, -24, current_timestamp)";
                            to = "current_timestamp";
                            break;
                        // "Today" runs from midnight to now. Each "Today minus N" covers one full
                        // earlier day; for example, "Today minus 2" spans current_date-2 up to
                        // current_date-1.
                        case "Today":
                            from = "current_date";
                            to = "current_timestamp";
                            break;
                        case "Yesterday":
                            from = "dateadd(day, -1, current_date)";
                            to = "current_date";
                            break;
                        case "Today minus 2":
                            from = "dateadd(day, -2, current_date)";
                            to = "dateadd(day, -1, current_date)";
                            break;
                        case "Today minus 3":
                            from = "dateadd(day, -3, current_date)";
                            to = "dateadd(day, -2, current_date)";
                            break;
                        case "Today minus 4":
                            from = "dateadd(day, -4, current_date)";
                            to = "dateadd(day, -3, current_date)";
                            break;
                        case "Today minus 5":
                            from = "dateadd(day, -5, current_date)";
                            to = "dateadd(day, -4, current_date)";
                            break;
                        case "Today minus 6":
                            from = "dateadd(day, -6, current_date)";
                            to = "dateadd(day, -5, current_date)";
                            break;
                    }
            }

            // Durations are compared against TOTAL_ELAPSED_TIME in milliseconds. "Less than" uses
            // a strict < and "More than" uses >=, so "More than 2 minutes" is 2 × 60 × 1000 =
            // 120000. Unrecognised text adds no condition.
            if (!string.IsNullOrEmpty(duration))
                switch (duration)
                {
                    case "Less than 1 second":
                        conditions.Add("TOTAL_ELAPSED_TIME < 1000");
                        break;
                    case "Less than 5 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME < 5000");
                        break;
                    case "Less than 10 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME < 10000");
                        break;
                    case "Less than 20 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME < 20000");
                        break;
                    case "Less than 1 minute":
                        conditions.Add("TOTAL_ELAPSED_TIME < 60000");
                        break;

                    case "More than 1 second":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 1000");
                        break;
                    case "More than 5 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 5000");
                        break;
                    case "More than 10 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 10000");
                        break;
                    case "More than 20 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 20000");
                        break;
                    case "More than 30 seconds":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 30000");
                        break;
                    case "More than 1 minute":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 60000");
                        break;
                    case "More than 2 minutes":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 120000");
                        break;
                    case "More than 5 minutes":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 300000");
                        break;
                    case "More than 15 minutes":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 900000");
                        break;
                    case "More than 30 minutes":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 1800000");
                        break;
                    case "More than 1 hour":
                        conditions.Add("TOTAL_ELAPSED_TIME >= 3600000");
                        break;
                }

            // Each text filter is added only when non-empty, and its value always passes through
            // `EscapeHistoryLiteral` before being quoted.
            if (!string.IsNullOrEmpty(queryId))
            {
                conditions.Add("QUERY_ID = '" + EscapeHistoryLiteral(queryId) + "'");
            }
            if (!string.IsNullOrEmpty(sessionId))
            {
                conditions.Add("SESSION_ID = '" + EscapeHistoryLiteral(sessionId) + "'");
            }
            if (!string.IsNullOrEmpty(database))
                conditions.Add("DATABASE_NAME = '" + EscapeHistoryLiteral(database) + "'");
            if (!string.IsNullOrEmpty(schema))
                conditions.Add("SCHEMA_NAME = '" + EscapeHistoryLiteral(schema) + "'");
            // The user name is compared case-insensitively by lowering both the column and the
            // input.
            if (!string.IsNullOrEmpty(userName))
                conditions.Add("lower(USER_NAME) = '" + EscapeHistoryLiteral(userName.ToLower()) + "'");
            if (!string.IsNullOrEmpty(roleName))
                conditions.Add("ROLE_NAME = '" + EscapeHistoryLiteral(roleName) + "'");
            if (!string.IsNullOrEmpty(warehouseName))
                conditions.Add("WAREHOUSE_NAME = '" + EscapeHistoryLiteral(warehouseName) + "'");
            if (!string.IsNullOrEmpty(warehouseSize))
                conditions.Add("WAREHOUSE_SIZE = '" + EscapeHistoryLiteral(warehouseSize) + "'");
            // The query tag is a case-insensitive substring match: the lowered input is wrapped in
            // % for LIKE. Any % or _ typed by the user also acts as a LIKE wildcard.
            if (!string.IsNullOrEmpty(queryTag))
                conditions.Add("lower(QUERY_TAG) like '%" + EscapeHistoryLiteral(queryTag.ToLower()) + "%'");
            if (!string.IsNullOrEmpty(queryType))
                conditions.Add("QUERY_TYPE = '" + EscapeHistoryLiteral(queryType) + "'");
            // The status uses LIKE without added %, so it matches exactly unless the value itself
            // contains wildcards.
            if (!string.IsNullOrEmpty(executionStatus))
                conditions.Add("EXECUTION_STATUS like '" + EscapeHistoryLiteral(executionStatus) + "'");
            // Numeric thresholds are written straight into the SQL as numbers; only positive
            // values add a filter.
            if (minSize > 0)
                conditions.Add($"BYTES_SCANNED >= {minSize}");
            if (minRows > 0)
                conditions.Add($"ROWS_PRODUCED >= {minRows}");
            // Case-sensitive search applies LIKE to the raw text. Otherwise both the column and
            // the input are lowered, so "SELECT" finds "select".
            if (!string.IsNullOrEmpty(queryText))
            {
                if (caseSensitiveSqlText)
                    conditions.Add("QUERY_TEXT like '%" + EscapeHistoryLiteral(queryText) + "%'");
                else
                    conditions.Add("lower(QUERY_TEXT) like '%" + EscapeHistoryLiteral(queryText.ToLower()) + "%'");
            }

            /* USING INFORMATION_SCHEMA OR ACCOUNT_USAGE */
            if (fromAccountUsage == false)
            {
                // Without a range, only RESULT_LIMIT is passed. With a range, the start, end and
                // limit are passed positionally, and both bounds are wrapped in to_timestamp_ltz;
                // "Last hour" gives to_timestamp_ltz(dateadd(hour, -1, current_timestamp)),
                // to_timestamp_ltz(current_timestamp), N. The account_usage branch applies no row
                // limit, so `rowsLimit` has no effect there.
                if (string.IsNullOrEmpty(from))
                    sql = $"select * from table(information_schema.query_history(RESULT_LIMIT => {rowsLimit})) ";
                else
                    sql = "select * from table(information_schema.query_history(to_timestamp_ltz(" + from +
                          "), " + $"to_timestamp_ltz({to}),{rowsLimit})) ";
            }
            else
                sql = "select * from snowflake.account_usage.query_history ";

            // A single "where" is emitted, followed by the predicates separated by "and", so two
            // conditions A and B give "where A and B order by end_time desc".
            if (conditions.Count() > 0)
            {
                sql += "where ";

                for (int i = 0; i < conditions.Count(); i++)
                {
                    if (i > 0)
                        sql += "and ";
                    sql += conditions[i] + " ";
                }
            }

            sql += "order by end_time desc";

            // The result's query field holds this fixed label, not the generated SQL.
            resultSet.query = "Query History";
            // Timing starts before execution, so the seconds stored later also include the credit
            // and unit post-processing.
            DateTime t1 = DateTime.Now;
            QueryResult result = sc.ExecuteQuery(sql);

            // Credits are computed before the unit conversions below, so they read
            // TOTAL_ELAPSED_TIME in raw milliseconds. WH_CREDITS is placed right after
            // WAREHOUSE_NAME; if that column is missing, IndexOf returns -1 and the new column
            // goes to position 0.
            if (enableWarehouseCosts == true)
            {
                var index = result.dt.Columns.IndexOf("WAREHOUSE_NAME");
                result.dt.Columns.Add("WH_CREDITS", typeof(Decimal)).SetOrdinal(index + 1);
                foreach (DataRow row in result.dt.Rows)
                {
                    // Rows without an elapsed time or a warehouse size get 0 credits instead of
                    // failing the conversion.
                    if ((row["TOTAL_ELAPSED_TIME"] == DBNull.Value) || (row["WAREHOUSE_SIZE"] == DBNull.Value))
                    {
                        row["WH_CREDITS"] = 0m;
                        continue;
                    }

                    // Each rate below is credits per second, so the milliseconds are divided by
                    // 1000 first.
                    double elapsedTimeMilliseconds = Convert.ToDouble(row["TOTAL_ELAPSED_TIME"]);

                    // Zero or negative durations also give 0 credits.
                    if (elapsedTimeMilliseconds <= 0)
                    {
                        row["WH_CREDITS"] = 0m;
                        continue;
                    }

                    // Sizes not listed below leave the value at 0. For example, Medium for 90000
                    // ms gives 90 s × 0.0011 = 0.099 credits.
                    double whCredits = 0;
                    switch (row["WAREHOUSE_SIZE"] as string)
                    {
                        case "X-Small":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0003;
                            break;
                        case "Small":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0006;
                            break;
                        case "Medium":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0011;
                            break;
                        case "Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0022;
                            break;
                        case "X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0044;
                            break;
                        case "2X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0089;
                            break;
                        case "3X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0178;
                            break;
                        case "4X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0356;
                            break;
                        case "5X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.0711;
                            break;
                        case "6X-Large":
                            whCredits = (elapsedTimeMilliseconds / 1000) * 0.1422;
                            break;
                    }

                    // The double is cast to decimal because the column was created with the
                    // Decimal type.
                    row["WH_CREDITS"] = (decimal)whCredits;
                }
            }

            /* CALCULATED COLUMNS */
            try
            {
                // Each matching column is renamed first and its values are then rewritten in
                // place, which is why the rows are read through the new `col.ColumnName`. The time
                // check runs on the name as it stands after any earlier rename in the same pass.
                // If any conversion throws, the catch below stops the loop, and the columns
                // already renamed or converted stay that way.
                if ((convertBytes | convertRows | convertTime) == true)
                {
                    foreach (DataColumn col in result.dt.Columns)
                    {
                        /* CONVERT BYTES INTO MBYTES */
                        if (convertBytes && col.ColumnName.Contains("BYTES"))
                        {
                            // "BYTES_SCANNED" becomes "MBYTES_SCANNED", and 5242880 becomes
                            // 5242880 / 1048576 = 5.000.
                            col.ColumnName = col.ColumnName.Replace("BYTES", "MBYTES");
                            foreach (DataRow row in result.dt.Rows)
                            {
                                if (row[col.ColumnName] != DBNull.Value)
                                    row[col.ColumnName] = Math.Round(Convert.ToDecimal(row[col.ColumnName]) / (1024 * 1024),
                                        3);
                            }
                        }

                        /* CONVERT ROWS INTO K-ROWS */
                        if (convertRows && col.ColumnName.Contains("ROWS"))
                        {
                            // "ROWS_PRODUCED" becomes "K-ROWS_PRODUCED", and 12345 becomes 12.345.
                            col.ColumnName = col.ColumnName.Replace("ROWS", "K-ROWS");
                            foreach (DataRow row in result.dt.Rows)
                            {
                                if (row[col.ColumnName] != DBNull.Value)
                                    row[col.ColumnName] = Math.Round(Convert.ToDecimal(row[col.ColumnName]) / 1000, 3);
                            }
                        }

                        /* CONVERT MILLISECONDS INTO MINUTES */
                        if (convertTime &&
                            (col.ColumnName.Contains("TOTAL_ELAPSED_TIME") ||
                             col.ColumnName.Contains("COMPILATION_TIME") ||
                             col.ColumnName.Contains("EXECUTION_TIME") ||
                             col.ColumnName.Contains("QUEUED_PROVISIONING_TIME") ||
                             col.ColumnName.Contains("QUEUED_REPAIR_TIME") ||
                             col.ColumnName.Contains("QUEUED_OVERLOAD_TIME") ||
                             col.ColumnName.Contains("TRANSACTION_BLOCKED_TIME")))
                        {
                            // "_MINS" is appended to the name. A value of 90000 ms becomes a
                            // TimeSpan of 1.5 minutes. `Convert.ToInt32` limits values to the int
                            // range; a larger value throws and ends all further conversion.
                            col.ColumnName = col.ColumnName + "_MINS";
                            foreach (DataRow row in result.dt.Rows)
                            {
                                if (row[col.ColumnName] != DBNull.Value)
                                {
                                    var miliseconds = Convert.ToInt32(row[col.ColumnName]);
                                    TimeSpan t = new TimeSpan(0, 0, 0, 0, miliseconds);
                                    row[col.ColumnName] = Math.Round(t.TotalMinutes, 5);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing, the initial query execution will take care of the syntax errors and show a message to the user
            }

            // A non-empty `exceptionMessage` marks the result as failed; `TrackInGit` and
            // `AddOrRemoveRefresh` skip such results.
            resultSet.dt = result.dt;
            resultSet.recordsAffected = result.recordsAffected;
            resultSet.exceptionMessage = result.exceptionMessage;

            // The duration is stored in seconds as a fractional double.
            TimeSpan diff = DateTime.Now - t1;
            resultSet.seconds = diff.TotalSeconds;

            // Only appended here; the caller chooses when to display it through `ShowResult`.
            listResults.Add(resultSet);
        }

        /// <summary>
        /// Returns how many statements were written. It returns 0 at once when no initialized
        /// repository status is available. For each successful result, `Parser.GetSchema` resolves
        /// the target database and schema from the query text and the current combo selections.
        /// Only statements starting with create, alter, drop, undrop, comment or use are kept,
        /// unless `acceptDML` lets every successful result through. The match is a plain StartsWith
        /// on the raw text, so leading whitespace or a leading comment prevents it.
        /// </summary>
        private int TrackInGit(List<ResultSet> listResults, bool acceptDML = false)
        {
            var file = "";
            int count = 0;

            GitStatus status = GetGitStatus();
            if (status == null || status.initialized == false)
                return 0; // Nothing to do

            foreach (var rs in listResults)
            {
                // Only track valid queries
                if (string.IsNullOrWhiteSpace(rs.exceptionMessage))
                {
                    var db = Parser.GetSchema(comboDB.Text, comboSchema.Text, rs.query);

                    // Only track DDL and DML
                    if (acceptDML || rs.query.StartsWith("create", StringComparison.CurrentCultureIgnoreCase) ||
                        rs.query.StartsWith("alter", StringComparison.CurrentCultureIgnoreCase) ||
                        rs.query.StartsWith("drop", StringComparison.CurrentCultureIgnoreCase) ||
                        rs.query.StartsWith("undrop", StringComparison.CurrentCultureIgnoreCase) ||
                        rs.query.StartsWith("comment", StringComparison.CurrentCultureIgnoreCase) ||
                        rs.query.StartsWith("use", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Statements are grouped under folder/database/schema, and the directories
                        // are created on first use.
                        string schemaPath = Path.Combine(status.folder, db.Database, db.Schema);
                        if (Directory.Exists(schemaPath) == false)
                            Directory.CreateDirectory(schemaPath);

                        // Each schema gets one file per day and OS user, named like
                        // "<yyyy-MM-dd>_<user>.sql", so later statements on the same day are
                        // appended to the same file.
                        file = Path.Combine(schemaPath, DateTime.Today.ToString("yyyy-MM-dd") + "_" + Environment.UserName + ".sql");

                        // A new file is first given the database and schema scripts by passing its
                        // path to `ScriptDatabase` and then to `ScriptSchema`, before any tracked
                        // statement is appended.
                        if (File.Exists(file) == false)
                        {
                            ScriptDatabase(db.Database, file);
                            ScriptSchema(db.Schema, file);
                        }

                        // A semicolon is added unless the text already ends with one, and a blank
                        // line separates statements. Trailing whitespace after a semicolon means a
                        // second one is added.
                        File.AppendAllText(file, rs.query + (rs.query.EndsWith(";") ? "" : ";") + Environment.NewLine + Environment.NewLine);

                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// For each successful statement that changes table, view, function or procedure structure,
        /// queues "DATABASE.SCHEMA" into `schemasToRefresh` once. It only enqueues;
        /// `RefreshPendingSchemas` consumes the queue.
        /// </summary>
        private void AddOrRemoveRefresh(List<ResultSet> listResults)
        {
            var count = 0;

            foreach (var rs in listResults)
            {
                // Only track valid queries
                if (string.IsNullOrWhiteSpace(rs.exceptionMessage))
                {
                    var db = Parser.GetSchema(comboDB.Text, comboSchema.Text, rs.query);

                    /* If the following queries succeed on a schema then that schema is to be refreshed (its structure has changed)
                    create or replace table / view / function / procedure
                        create table
                        create transient table
                        create temp table
                        create temporary table
                    drop table / view / function / procedure
                    undrop table
                    alter table <table> rename to
                    */

                    RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
                    // The first alternative matches create, optionally followed by "or replace"
                    // and by transient, temp or temporary, then an object type. Drop and undrop
                    // allow exactly one whitespace character before the type. The second
                    // alternative matches "alter table ... rename". The pattern is not anchored,
                    // so the keywords may appear anywhere in the text, and Singleline lets the .+
                    // parts span line breaks.
                    Match m = Regex.Match(rs.query, @"\b(create[ \t\r\n]+(or[ \t\r\n]+replace[ \t\r\n]+)?(transient[ \t\r\n]+|temp[ \t\r\n]+|temporary[ \t\r\n]+)?|drop[ \t\r\n]|undrop[ \t\r\n])(table|function|view|procedure)\b" +
                                            @"|\b(alter)[ \r\n]+(table).+(\w).+(rename)\b", options);
                    if (m.Success)
                    {
                        // Errors while queuing are swallowed, so a statement that cannot be queued
                        // does not stop the loop.
                        try
                        {
                            var schema = db.Database + "." + db.Schema;
                            // The Contains check keeps a schema in the queue at most once until it
                            // is dequeued.
                            if (!schemasToRefresh.Contains(schema))
                                schemasToRefresh.Enqueue(schema);
                        }
                        catch (Exception)
                        {
                            // Do nothing
                        }

                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Handles at most one queued schema per call. It returns without dequeuing while a
        /// background operation runs, when the queue is empty, or when a filtered tree cannot be
        /// cleared, so those entries wait for a later call. Once an entry is dequeued it is
        /// consumed even when its node is missing. Otherwise the schema node gets the refresh icon
        /// and `RefreshSchema` runs on a thread-pool task.
        /// </summary>
        private void RefreshPendingSchemas()
        {
            if (BackgroundIsRunning())
                return;

            if (schemasToRefresh.Count == 0)
                return;

            if (treeIsFiltered)
                if (ClearFilterTree(true) == false)
                    return;

            int refreshIndex = imageList.Images.IndexOfKey("schemaRefresh");

            var schema = schemasToRefresh.Dequeue();

            // The entry is split on '.', with part 0 as the database node and part 1 as the schema
            // node, so a name that itself contains a dot resolves to different nodes.
            string[] parts = schema.Split('.');

            // A schema that is not in the tree has nothing to refresh.
            if (dbTreeView.Nodes[parts[0]]?.Nodes[parts[1]] == null)
                return;

            dbTreeView.Nodes[parts[0]].Nodes[parts[1]].ImageIndex = imageList.Images.IndexOfKey("schemaRefresh");
            dbTreeView.Nodes[parts[0]].Nodes[parts[1]].SelectedImageIndex =
                imageList.Images.IndexOfKey("schemaRefresh");

            Task.Run(() => RefreshSchema(dbTreeView.Nodes[parts[0]].Nodes[parts[1]]));
        }

        /// <summary>
        /// Displays `listResults[number]` in the grid and updates the pager, status line and
        /// buttons; an index past the end returns without changes. Unless `silent` is true, it
        /// toggles the results splitter when the results pane is marked hidden.
        /// </summary>
        private void ShowResult(int number, bool silent = false)
        {
            if (listResults.Count - 1 < number)
                return;

            Cursor.Current = Cursors.WaitCursor;

            if (silent == false && splitterHideResults == true)
                ToggleSplitterResultsDistance();

            showingResults = number;

            buttonQueryPrev.Visible = listResults.Count > 1;
            // The label is 1-based, so index 0 of 3 results shows "1 of 3", and the pager controls
            // show only when there is more than one result.
            labelNumberOfQueries.Text = (number + 1).ToString() + " of " + listResults.Count.ToString();
            labelNumberOfQueries.Visible = listResults.Count > 1;
            buttonQueryNext.Visible = listResults.Count > 1;
            separatorQueries.Visible = listResults.Count > 1;

            buttonQueryPrev.Enabled = number > 0;
            buttonQueryNext.Enabled = number < listResults.Count - 1;

            labelStatus.Text = listResults[number].GetMessage();
            labelStatus.ForeColor = listResults[number].GetColor();

            // Unbinding and clearing the columns first removes any ACTION button column added for
            // a previously shown result.
            dataGridResult.DataSource = null;
            dataGridResult.Columns.Clear();
            // Header visual styles are turned off so that the custom header colours set below take
            // effect.
            dataGridResult.EnableHeadersVisualStyles = false;
            if (FormMain.darkMode == true)
            {
                dataGridResult.DefaultCellStyle.BackColor = ColorTranslator.FromHtml("#121212");
                dataGridResult.DefaultCellStyle.ForeColor = ColorTranslator.FromHtml("#eeeeee");
                dataGridResult.RowHeadersDefaultCellStyle.BackColor = Color.Black;
                dataGridResult.ColumnHeadersDefaultCellStyle.BackColor = Color.Black;
                dataGridResult.ColumnHeadersDefaultCellStyle.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            }
            else
            {
                dataGridResult.DefaultCellStyle.BackColor = Color.White;
                dataGridResult.DefaultCellStyle.ForeColor = Color.Black;
                dataGridResult.RowHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                dataGridResult.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                dataGridResult.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            }

            dataGridResult.DataSource = listResults[number].dt;

            // WHERE-USED results must contain DATABASE, SCHEMA, OBJECT and TYPE columns, otherwise
            // the indexers fail. An ACTION button column labelled "Details" is appended at the
            // end, and its Tag records the kind of result it belongs to.
            if (listResults[number].actionType.Equals("WHERE-USED"))
            {
                dataGridResult.Columns["DATABASE"].Width = 200;
                dataGridResult.Columns["SCHEMA"].Width = 200;
                dataGridResult.Columns["OBJECT"].Width = 400;
                dataGridResult.Columns["TYPE"].Width = 120;

                DataGridViewButtonColumn col = new DataGridViewButtonColumn();
                col.HeaderText = "ACTION";
                col.Name = "ACTION";
                col.Text = "Details";
                col.Tag = "WHERE-USED";
                col.UseColumnTextForButtonValue = true;
                dataGridResult.Columns.Add(col);
                dataGridResult.Columns["ACTION"].Width = 80;
            }

            if (listResults[number].actionType.Equals("COMPARISON"))
            {
                dataGridResult.Columns["COUNT"].Width = 60;
                dataGridResult.Columns["TYPE"].Width = 90;
                dataGridResult.Columns["OBJECT"].Width = 300;
                dataGridResult.Columns["SOURCE"].Width = 120;
                dataGridResult.Columns["DESTINATION"].Width = 120;
                dataGridResult.Columns["MATCH"].Width = 60;
                dataGridResult.Columns["SUMMARY"].Width = 150;
                dataGridResult.Columns["SOURCE_LINES_NOT_IN_DEST"].Width = 230;
                dataGridResult.Columns["DEST_LINES_NOT_IN_SOURCE"].Width = 230;

                DataGridViewButtonColumn col = new DataGridViewButtonColumn();
                col.HeaderText = "ACTION";
                col.Name = "ACTION";
                col.Text = "Details";
                col.Tag = "COMPARISON";
                col.UseColumnTextForButtonValue = true;
                // For COMPARISON results the button is inserted at position 7, so it appears as
                // the eighth column rather than at the end.
                dataGridResult.Columns.Insert(7, col);
                dataGridResult.Columns["ACTION"].Width = 80;
            }

            // Export is enabled only when the shown result has rows.
            buttonExport.Enabled = listResults[number].dt.Rows.Count > 0;

            // Editing is reset on every display: it is enabled only when `editionQueryIsSuitable`
            // is true, starts unchecked, and is reapplied through `ConfigureDataEdition`.
            buttonEdit.Enabled = listResults[number].editionQueryIsSuitable;
            buttonEdit.Checked = false;
            ConfigureDataEdition();

            dataGridResult.ClearSelection();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Switches the single editor between the SQL tabs kept in `listSQLs`. Unless
        /// `doNotPreserve` is true, it first saves the current file, scroll line, selection and
        /// wrap mode into the outgoing slot at `showingSQL`. It then loads the incoming slot's
        /// state; an index past the end returns without changes.
        /// </summary>
        private void ShowSQL(int number, bool doNotPreserve = false)
        {
            if (number > listSQLs.Count - 1)
                return;

            if (doNotPreserve == false)
            {
                listSQLs[showingSQL].currentFile = currentFile;
                listSQLs[showingSQL].sqlBox.FirstVisibleLine = sqlBox.FirstVisibleLine;
                listSQLs[showingSQL].sqlBox.SelectionStart = sqlBox.SelectionStart;
                listSQLs[showingSQL].sqlBox.SelectionEnd = sqlBox.SelectionEnd;
                listSQLs[showingSQL].sqlBox.WrapMode = sqlBox.WrapMode;
            }

            showingSQL = number;

            // Swapping the Scintilla document carries the text and its undo history with each tab,
            // so the undo and redo buttons are read again after the swap.
            sqlBox.Document = listSQLs[showingSQL].sqlBox.Document;
            buttonUndo.Enabled = sqlBox.CanUndo;
            buttonRedo.Enabled = sqlBox.CanRedo;

            currentFile = listSQLs[showingSQL].currentFile;
            // The view state is restored after the document swap, so it applies to the incoming
            // tab's text.
            sqlBox.FirstVisibleLine = listSQLs[showingSQL].sqlBox.FirstVisibleLine;
            sqlBox.SelectionStart = listSQLs[showingSQL].sqlBox.SelectionStart;
            sqlBox.SelectionEnd = listSQLs[showingSQL].sqlBox.SelectionEnd;
            sqlBox.WrapMode = listSQLs[showingSQL].sqlBox.WrapMode;

            labelNumberOfSQLs.Text = (number + 1).ToString() + " of " + listSQLs.Count.ToString();

            buttonSQLPrev.Enabled = number > 0;
            buttonSQLNext.Enabled = number < listSQLs.Count - 1;

            sqlBox.Focus();

            RefreshTitle();
        }

        /// <summary>
        /// Shows 1-based row numbers, right-aligned, in an 80-pixel-wide row header.
        /// </summary>
        private void SetRowNumber(DataGridView dgv)
        {
            dgv.RowHeadersWidth = 80;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                row.HeaderCell.Value = (row.Index + 1).ToString();
            }
        }

        /// <summary>
        /// Empties `listResults` and puts the pager, status line, grid and export button back into
        /// their empty, single-result state.
        /// </summary>
        private void ClearResults()
        {
            listResults.Clear();

            showingResults = 0;
            buttonQueryPrev.Visible = false;
            labelNumberOfQueries.Text = "1 of 1";
            labelNumberOfQueries.Visible = false;
            buttonQueryNext.Visible = false;
            separatorQueries.Visible = false;

            buttonQueryPrev.Enabled = false;
            buttonQueryNext.Enabled = false;
            labelStatus.Text = "";
            labelStatus.ForeColor = Color.Black;

            dataGridResult.DataSource = null;
            buttonExport.Enabled = false;
        }

        /// <summary>
        /// On a left-button drag, it builds a dotted name from the node's ancestors and stores the
        /// cleaned tag in `dragTag` for the drop side. Tables, and views outside the data modeler,
        /// drag "db.schema.object", taken from the great-grandparent and grandparent nodes. In the
        /// data modeler, a .TABLES folder or a .SCHEMA node drags "db.schema". Errors such as a
        /// null Tag or missing parents are swallowed.
        /// </summary>
        private void dbTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    TreeNode node = (TreeNode)e.Item;
                    var tag = Utils.RemoveMetadata(node.Tag.ToString());
                    if (tag.Equals("TABLE") || (tag.Equals("VIEW") && tabControl.SelectedTab != tabDataModeler))
                    {
                        string fqn = node.Parent.Parent.Parent.Text + "." + node.Parent.Parent.Text + "." + node.Text;
                        dragTag = tag;
                        DoDragDrop(fqn, DragDropEffects.All);
                    }
                    else if (tag.Equals(".TABLES") && tabControl.SelectedTab == tabDataModeler)
                    {
                        string fcn = node.Parent.Parent.Text + "." + node.Parent.Text;
                        dragTag = tag;
                        DoDragDrop(fcn, DragDropEffects.All);
                    }
                    else if (tag.Equals(".SCHEMA") && tabControl.SelectedTab == tabDataModeler)
                    {
                        string fcn = node.Parent.Text + "." + node.Text;
                        dragTag = tag;
                        DoDragDrop(fcn, DragDropEffects.All);
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// While `sqlBoxAutomation` is true, text changes are ignored, so the dirty flag, title and
        /// undo/redo buttons stay unchanged.
        /// </summary>
        private void sqlBox_TextChanged(object sender, EventArgs e)
        {
            if (sqlBoxAutomation == true)
                return;

            sqlIsDirty = true;
            RefreshTitle();
            buttonUndo.Enabled = sqlBox.CanUndo;
            buttonRedo.Enabled = sqlBox.CanRedo;
        }

        /// <summary>
        /// Switches the session schema on the connection, then reloads autocomplete entries for the
        /// chosen database and schema.
        /// </summary>
        private void comboSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            sc.UseSchema(comboSchema.Text);
            AutoCompleteSchemasAndObjects(comboDB.Text, comboSchema.Text);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds "select count(*) from db.schema.object;" from the selected node's ancestors, puts
        /// it in an empty editor window, and loads the object's fields for autocomplete in the
        /// background. It then syncs the combos, switches to the SQL tab and runs the query. A node
        /// without three ancestor levels throws, and the catch makes the click do nothing.
        /// </summary>
        private void SelectCountSQLTab_Click(object sender, EventArgs e)
        {
            string fqn;
            try
            {
                fqn = dbTreeView.SelectedNode.Parent.Parent.Parent.Text + "." +
                          dbTreeView.SelectedNode.Parent.Parent.Text + "." +
                          dbTreeView.SelectedNode.Text;

                string query = "select count(*) from " + fqn + ";";
                PushSQLToEmptyWindow(query);
                Task.Run(() => AutoCompleteFieldsForObject(fqn));
                comboDB.Text = dbTreeView.SelectedNode.Parent.Parent.Parent.Text;
                comboSchema.Text = dbTreeView.SelectedNode.Parent.Parent.Text;
                tabControl.SelectTab(tabSQL);
                buttonExecute_Click(sender, e);
            }
            catch (Exception)
            {
                // Do nothing, not a table
            }
        }

        /// <summary>
        /// Refuses to run during a background operation, and asks for confirmation before a full
        /// refresh of the shown databases.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            if (BackgroundIsRunning() == true)
            {
                MessageBox.Show("A background operation is running. Refreshing databases is not possible at this moment.");
                return;
            }

            if (MessageBox.Show("<IMPORTANT: If a database or schema is not showing up use the STAR icon to select it>\n\n" +
                "Full refresh happens automatically once per day. Right-click on a schema or DB, then select 'Refresh this branch' for a faster partial refresh.\n\n" +
                "Proceed with full refresh for shown databases?", "Confirmation required", MessageBoxButtons.YesNo) ==
                DialogResult.Yes)
                RefreshDatabases(true, false);
        }

        /// <summary>
        /// Lists the tree's top-level node names in the SQL, data and history database combos. The
        /// history combo starts with an empty entry, which `ExecuteQueryHistory` treats as no
        /// database filter. It prefers `lastDatabase`, falls back to the session's current
        /// database, and selects the first item when neither is in the tree; the history combo's
        /// selection is left unchanged.
        /// </summary>
        public void FillComboDatabases()
        {
            string what = "";
            string newDB = lastDatabase;

            if (newDB == "")
                newDB = sc.GetCurrentDatabase();

            comboDB.Items.Clear();
            comboDataDB.Items.Clear();
            comboHistoryDB.Items.Clear();
            comboHistoryDB.Items.Add("");
            foreach (TreeNode node in dbTreeView.Nodes)
            {
                string name = node.Text;
                comboDB.Items.Add(name);

                if (name.Equals(newDB))
                    what = name;

                comboDataDB.Items.Add(name);
                comboHistoryDB.Items.Add(name);
            }

            if (string.IsNullOrEmpty(what))
            {
                if (comboDB.Items.Count > 0)
                {
                    comboDB.SelectedIndex = 0;
                    comboDataDB.SelectedIndex = 0;
                }
            }
            else
            {
                comboDB.Text = what;
                comboDataDB.Text = what;
            }

        }

        /// <summary>
        /// Lists the schemas under `comboDB.Text` from `tvOriginal`; if `tvOriginal` has no node by
        /// that name, the string indexer yields null and the loop throws. It keeps `lastSchema`
        /// selected when present, otherwise it selects the first schema.
        /// </summary>
        public void FillComboSchemas()
        {
            string whatSchema = lastSchema;
            bool oldIsThere = false;

            comboSchema.Items.Clear();
            foreach (TreeNode node in tvOriginal.Nodes[comboDB.Text].Nodes)
            {
                string name = node.Text;
                comboSchema.Items.Add(name);
                if (name.Equals(whatSchema))
                    oldIsThere = true;
            }

            if (string.IsNullOrEmpty(whatSchema) || (oldIsThere == false))
            {
                if (comboSchema.Items.Count > 0)
                {
                    comboSchema.SelectedIndex = 0;
                }
            }
            else
            {
                comboSchema.Text = whatSchema;
            }
        }

        /// <summary>
        /// Like `FillComboSchemas`, but it reads the schema names from the connection and keeps the
        /// combo's current text when that schema still exists.
        /// </summary>
        public void LoadComboSchemas()
        {
            string whatSchema = comboSchema.Text;
            comboSchema.Items.Clear();
            bool oldIsThere = false;
            foreach (DataRow row in sc.ReadSchemas().Rows)
            {
                string name = row["NAME"].ToString();
                comboSchema.Items.Add(name);
                if (name.Equals(whatSchema))
                    oldIsThere = true;
            }

            if (string.IsNullOrEmpty(whatSchema) || (oldIsThere == false))
            {
                if (comboSchema.Items.Count > 0)
                {
                    comboSchema.SelectedIndex = 0;
                }
            }
            else
            {
                comboSchema.Text = whatSchema;
            }
        }

        /// <summary>
        /// Fills the role combo and the history role combo, giving the history combo a leading
        /// empty "no filter" entry. It selects `currentRole`, or the first role when none is set.
        /// Any error is swallowed, including selecting index 0 when there are no roles.
        /// </summary>
        public void LoadRoles()
        {
            try
            {
                DataTable dt = sc.ReadRoles();
                comboRoles.Items.Clear();
                comboHistoryRole.Items.Clear();
                comboHistoryRole.Items.Add("");
                foreach (DataRow row in dt.Rows)
                {
                    var name = row["ROLE_NAME"].ToString();
                    comboRoles.Items.Add(name);
                    comboHistoryRole.Items.Add(name);
                }

                if (string.IsNullOrEmpty(currentRole))
                    comboRoles.SelectedIndex = 0;
                else
                    comboRoles.Text = currentRole;
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Converts the chosen text to seconds, stores it in `globalTimeout`, applies it to the
        /// connection and saves the text under "QueryTimeout" in the config.
        /// </summary>
        private void comboTimeout_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sec = Utils.ConvertTextToSeconds(comboTimeout.Text);
            globalTimeout = sec;
            sc.SetTimeout(sec);

            Config.SetString("QueryTimeout", comboTimeout.Text);
        }

        /// <summary>
        /// The index is decreased only above 0 and the current result is shown again, so a click on
        /// the first result stays there.
        /// </summary>
        private void buttonQueryPrev_Click(object sender, EventArgs e)
        {
            if (showingResults > 0)
                showingResults--;
            ShowResult(showingResults);
        }

        /// <summary>
        /// The index is increased only below the last position, so a click on the last result stays
        /// there.
        /// </summary>
        private void buttonQueryNext_Click(object sender, EventArgs e)
        {
            if (showingResults < listResults.Count - 1)
                showingResults++;
            ShowResult(showingResults);
        }

        public void buttonCollapse_Click(object sender, EventArgs e)
        {
            ClearFilterTree();
        }

        /// <summary>
        /// Empties the filter text and reapplies the filter, returning `FilterTree`'s result;
        /// `RefreshPendingSchemas` uses it to decide whether to proceed.
        /// </summary>
        public bool ClearFilterTree(bool silent = false)
        {
            textFilter.Text = "";
            return FilterTree(silent);
        }

        /// <summary>
        /// Calls `ShowNodesWithText` for each top-level node, walking from the last node to the
        /// first.
        /// </summary>
        private void SearchForText(string text)
        {
            for (int i = dbTreeView.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode node = dbTreeView.Nodes[i];
                ShowNodesWithText(node, text);
            }
        }
    }
}
