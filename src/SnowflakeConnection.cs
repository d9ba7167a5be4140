/*
 * Wraps a single ODBC connection to Snowflake and turns catalog lookups, row counts, DDL,
 * query-history searches and free-form SQL into DataTables, scalars or a QueryResult. Each method
 * that runs SQL first calls Connect. When the current connection is not open, Connect opens a
 * fresh one and replays the role, database, schema and warehouse that the Use methods saved in the
 * last* fields. The query methods catch exceptions. When a message starts with ERROR [08001], they
 * dispose the connection and call themselves again with the same arguments, so the next Connect
 * reconnects. Other failures mostly end in an empty table, zero, an empty string or false;
 * Connect, GetCount, GetDDL, GetLastInsertForTable and ExecuteQuery also hand back error text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Management;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace PelnoDor
{
    public class SnowflakeConnection
    {
        /// <summary>
        /// The live connection. Connect replaces this object whenever it finds it not open, so each
        /// command is built against whatever connection is current when the method runs.
        /// </summary>
        OdbcConnection conn;
        public bool cancelRequested = false;
        /// <summary>
        /// Receives Connect's error text for methods that have no error parameter of their own.
        /// Each failed Connect overwrites it, and no method here returns it.
        /// </summary>
        string errMsg = "";

        /// <summary>
        /// Seconds given to CommandTimeout. Set by the constructor and SetTimeout, and applied only
        /// to commands built in ExecuteQuery.
        /// </summary>
        int queryTimeout = 30;
        /// <summary>
        /// Points at the command most recently run by GetCount or ExecuteQuery, so code outside
        /// this class can reach it. Other methods leave it unchanged.
        /// </summary>
        public OdbcCommand lastCommand = new OdbcCommand();

        /// <summary>
        /// Kept so Connect can build a new OdbcConnection after Disconnect has disposed the
        /// previous one.
        /// </summary>
        public string connectionString = "";
        /// <summary>
        /// These four hold the names last passed to UseDatabase, UseSchema, UseRole and
        /// UseWarehouse, after AddQuotesWhenNeeded. On reconnect, Connect skips an empty database,
        /// schema or role, and an empty warehouse makes it pick one through GetWarehouse.
        /// </summary>
        public string lastDatabase = "";
        public string lastSchema = "";
        public string lastRole = "";
        public string lastWarehouse = "";

        /// <summary>
        /// Creates the connection object without opening it; the first method that calls Connect
        /// opens it. The timeout becomes queryTimeout for ExecuteQuery.
        /// </summary>
        public SnowflakeConnection(string connectionString, int timeout)
        {
            conn = new OdbcConnection(connectionString);
            this.connectionString = connectionString;
            queryTimeout = timeout;
        }

        /// <summary>
        /// Returns true without doing anything when the connection is already open. Otherwise it
        /// opens a fresh connection and restores the session: role, database, schema, then the
        /// warehouse last used (or one picked by GetWarehouse). The schema has to come after the database because "use schema" resolves
        /// against the current database.
        /// </summary>
        public bool Connect(ref string errorMessage)
        {
            // An exception from Open, or one that escapes the session restore, is caught below, so
            // Connect returns false with errorMessage set instead of throwing.
            try
            {
                // An open connection short-circuits here, and that also ends the nesting. The
                // UseRole, UseDatabase, UseSchema and UseWarehouse calls below each call Connect
                // again, find the connection open and go straight to their SQL.
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    // A new object is built rather than reopening the old one, because Disconnect
                    // disposes it.
                    conn = new OdbcConnection(connectionString);
                    conn.Open();

                    // The later use statements run under the role restored here, so they are
                    // checked against that role's privileges.
                    if (!string.IsNullOrEmpty(lastRole))
                        UseRole(lastRole);
                    if (!string.IsNullOrEmpty(lastDatabase))
                        UseDatabase(lastDatabase);
                    if (!string.IsNullOrEmpty(lastSchema))
                        UseSchema(lastSchema);

                    // A saved warehouse that can no longer be used makes UseWarehouse return
                    // false, and GetWarehouse then looks for another. When GetWarehouse has to
                    // choose from the warehouse list, it calls UseWarehouse, which saves the
                    // choice in lastWarehouse.
                    if (string.IsNullOrEmpty(lastWarehouse) || !UseWarehouse(lastWarehouse))
                        GetWarehouse();
                }

                return true;
            }
            catch (Exception ex)
            {
                RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

                // When the message holds two ERROR [..] markers, this keeps the first marker with
                // its text and drops the last marker and everything after it. Example: "ERROR [A]
                // login failed ERROR [B] driver detail" gives "ERROR [A] login failed ". Group 2
                // is greedy and Singleline lets it cross line breaks, so with three markers only
                // the last one is cut.
                Match m1 = Regex.Match(ex.Message, @"(ERROR ?\[.*?\])(.*)(ERROR ?\[.*?\])(.*)", options);
                if (m1.Success)
                {
                    errorMessage = m1.Groups[1].Value + m1.Groups[2].Value;
                }
                else errorMessage = ex.Message;
            }

            // Reached only from the catch, when opening or restoring the session failed.
            return false;
        }

        /// <summary>
        /// Counts rows with count(1) on the name exactly as given, so the caller supplies a name
        /// already quoted where needed. Returns 0 both for an empty object and on failure; if the
        /// caller passes errorMessage in empty, a non-empty value afterwards marks the failure.
        /// </summary>
        public long GetCount(string fullyQualifiedName, ref string errorMessage)
        {
            try
            {
                if (!Connect(ref errorMessage))
                    return 0;

                OdbcCommand cmd = new OdbcCommand("select count(1) from " + fullyQualifiedName, conn);
                // Stored before execution, so lastCommand refers to this count while it runs.
                lastCommand = cmd;
                long count = Convert.ToInt64(cmd.ExecuteScalar());

                return count;
            }
            catch (Exception e)
            {
                // ERROR [08001] is the ODBC state for a connection that could not be established.
                // The broken connection is disposed and the same call is repeated, which makes
                // Connect open a new one. The same handling recurs in the query methods below.
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetCount(fullyQualifiedName,ref errorMessage);
                }

                // Any other failure is reported through errorMessage, and the method falls through
                // to return 0.
                errorMessage = e.Message;
            }

            return 0;
        }

        /// <summary>
        /// Makes sure the session has a warehouse and returns its name, or an empty string when
        /// there is none to pick. The session's current warehouse wins. Otherwise the show
        /// warehouses list is sorted, and one entry is made current through UseWarehouse, which
        /// also records it in lastWarehouse.
        /// </summary>
        private string GetWarehouse()
        {
            string ret = GetCurrentWarehouse();

            if (!string.IsNullOrEmpty(ret))
                return ret;

            DataTable dt = ReadWarehouses();
            DataView dv = new DataView(dt);
            // Ascending sort: fewest started clusters first, then smallest max_cluster_count, then
            // name. Example: A with 0 started, B with 2 and C with 1 sorts to A, C, B.
            dv.Sort = "started_clusters, max_cluster_count, name";
            foreach (DataRowView dr in dv)
            {
                int started = Convert.ToInt32(dr["started_clusters"]);

                // The loop takes the first row with clusters already running, so in the example C
                // is chosen over B, and A is passed over.
                if (started > 0)
                {
                    ret = dr["name"].ToString();
                    UseWarehouse(ret);
                    // The name is read back from the session instead of returning the listed name,
                    // so a switch that failed returns the still-empty current warehouse.
                    ret = GetCurrentWarehouse();
                    return ret;
                }
            }

            // No listed warehouse has started clusters: fall back to the first row of the sort,
            // the one with the smallest max_cluster_count and then name. This branch returns the
            // listed name without reading it back.
            if (dv.Count > 0)
            {
                ret = dv[0]["name"].ToString();
                UseWarehouse(ret);
                return ret;
            }

            // Empty when the warehouse list has no rows.
            return "";
        }


        /// <summary>
        /// Disposes the connection. The disposed object no longer reports Open, so the next Connect
        /// builds a replacement from connectionString.
        /// </summary>
        public void Disconnect()
        {
            conn.Dispose();
        }


        /// <summary>
        /// Returns one row per schema of the given database, with the newest LAST_ALTERED and the
        /// number of base tables. The database goes into the SQL text as the catalog prefix, while
        /// the schema is bound as a value; an empty schema covers every schema.
        /// </summary>
        public DataTable ReadAlteredTableSchemas(string database, string schema = "")
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // The filter starts with "and" because the WHERE for table_type is already in
                // place.
                string w = string.IsNullOrEmpty(schema) ? "" : "and table_schema = ?";
                OdbcCommand c = new OdbcCommand(@"select table_schema, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + ".information_schema.tables where table_type = 'BASE TABLE' " + w +
                        " group by table_schema", conn);
                // ODBC binds ? markers by position and ignores the parameter name, so the
                // parameter is added exactly when the marker is in the text; a count mismatch
                // would fail the command.
                if (!string.IsNullOrEmpty(schema))
                    c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                // Other errors are dropped, and the table is returned as it stands, normally
                // empty.
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadAlteredTableSchemas(database, schema);
                }
            }

            return dt;
        }

        // Returns last alteration date of views
        public DataTable ReadAlteredViewSchemas(string database, string schema = "")
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // No table_type filter exists here, so the schema filter opens the WHERE clause
                // itself.
                string w = string.IsNullOrEmpty(schema) ? "" : "where table_schema = ?";
                OdbcCommand c = new OdbcCommand(@"select table_schema, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.views " + w +
                        " group by table_schema", conn);
                if (!string.IsNullOrEmpty(schema))
                    c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadAlteredViewSchemas(database, schema);
                }
            }

            return dt;
        }


        /// <summary>
        /// Same shape as the table variant, read from information_schema.procedures: newest
        /// LAST_ALTERED and procedure count for each procedure_schema.
        /// </summary>
        public DataTable ReadAlteredProcedureSchemas(string database, string schema = "")
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                string w = string.IsNullOrEmpty(schema) ? "" : "where procedure_schema = ?";
                OdbcCommand c = new OdbcCommand(@"select procedure_schema, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.procedures " + w +
                        " group by procedure_schema", conn);
                if (!string.IsNullOrEmpty(schema))
                    c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadAlteredProcedureSchemas(database, schema);
                }
            }

            return dt;
        }


        /// <summary>
        /// Same shape again for information_schema.functions, grouped by function_schema.
        /// </summary>
        public DataTable ReadAlteredFunctionSchemas(string database, string schema = "")
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                string w = string.IsNullOrEmpty(schema) ? "" : "where function_schema = ?";
                OdbcCommand c = new OdbcCommand(@"select function_schema, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.functions " + w +
                        " group by function_schema", conn);
                if (!string.IsNullOrEmpty(schema))
                    c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadAlteredFunctionSchemas(database, schema);
                }
            }

            return dt;
        }

        /// <summary>
        /// Combines tables, procedures and functions into one result with columns schema, type,
        /// LAST_ALTERED and COUNT, sorted by schema. Table rows keep their table_type, so each
        /// table_type of a schema gets its own row, while procedures and functions are labelled
        /// PROC and FUNC.
        /// </summary>
        public DataTable ReadAlteredObjectSchemas(string database, string schema = "")
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                string wTable = string.IsNullOrEmpty(schema) ? "" : "where table_schema = ?";
                string wProc = string.IsNullOrEmpty(schema) ? "" : "where procedure_schema = ?";
                string wFunc = string.IsNullOrEmpty(schema) ? "" : "where function_schema = ?";
                // Union drops identical rows, but rows from different sources differ in type, so
                // no counts are merged. Example for schema SALES: rows such as (SALES, BASE TABLE,
                // ..., 12) and (SALES, PROC, ..., 3).
                OdbcCommand c = new OdbcCommand(@"select * from (select table_schema as schema, table_type as type, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.tables " + wTable +
                        @" group by table_schema, type
    union select procedure_schema as schema, 'PROC' as type, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.procedures " + wProc +
                        @" group by procedure_schema, type
    union select function_schema as schema, 'FUNC' as type, max(LAST_ALTERED) as LAST_ALTERED, count(*) as COUNT 
                        from " + database + @".information_schema.functions " + wFunc +
                        " group by function_schema, type) order by schema", conn);
                // Three markers need three values, in the order the markers appear: tables, then
                // procedures, then functions. The names differ only for readability, since binding
                // is by position.
                if (!string.IsNullOrEmpty(schema))
                {
                    c.Parameters.AddWithValue("@tableSchema", schema);
                    c.Parameters.AddWithValue("@procedureSchema", schema);
                    c.Parameters.AddWithValue("@functionSchema", schema);
                }

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadAlteredObjectSchemas(database, schema);
                }
            }

            return dt;
        }

        /// <summary>
        /// Lists schemas across every database in the account in one call, instead of scoping to
        /// the session's current database.
        /// </summary>
        public DataTable ReadDatabasesAndSchemas()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand("show terse schemas in account", conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadDatabasesAndSchemas();
                }
            }

            return dt;
        }


        /// <summary>
        /// Returns the show databases output as is; its columns are whatever the server sends.
        /// </summary>
        public DataTable ReadDatabases()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand("show databases", conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadDatabases();
                }
            }

            return dt;
        }

        /// <summary>
        /// Without an IN clause, the result is scoped by the session's current database, which
        /// UseDatabase sets and Connect restores.
        /// </summary>
        public DataTable ReadSchemas()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand("show schemas", conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadSchemas();
                }
            }

            return dt;
        }

        /// <summary>
        /// Unqualified information_schema resolves in the session's current database, so this lists
        /// base tables of that database only, across all its schemas.
        /// </summary>
        public DataTable ReadTables()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select table_schema, table_name, row_count, bytes, retention_time
                        from information_schema.tables where table_type = 'BASE TABLE'", conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadTables();
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns row_count from information_schema for database.schema.table, or 0 when the name
        /// has fewer than three parts, the table is not found or the query fails. Example:
        /// "DB.SALES.ORDERS" queries DB.information_schema.tables for schema SALES and table
        /// ORDERS.
        /// </summary>
        public long ReadTableRows(string fullyQualifiedTable)
        {
            // Expects exactly three dot-separated parts with no dots inside the names. The schema
            // and table parts are bound as values, quotes included.
            string[] tokens = fullyQualifiedTable.Split('.');

            try
            {
                if (!Connect(ref errMsg))
                    return 0;

                OdbcCommand c = new OdbcCommand(@"select row_count from " + tokens[0] + 
                    @".information_schema.tables where table_type = 'BASE TABLE' and table_schema = ? and table_name = ?", conn);
                c.Parameters.AddWithValue("@schema", tokens[1]);
                c.Parameters.AddWithValue("@table", tokens[2]);

                // ExecuteScalar gives null when no row matches, and Convert.ToInt64 turns that
                // into 0.
                long rows = Convert.ToInt64(c.ExecuteScalar());

                return rows;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadTableRows(fullyQualifiedTable);
                }
            }

            return 0;
        }


        public DataTable ReadTablesForSchema(string schema)
        {
            // Quotes are removed because the schema is bound as a value and compared with the
            // stored name. Unqualified information_schema keeps the search inside the current
            // database.
            schema = schema.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select table_schema, table_name, row_count, bytes, retention_time, last_altered
                        from information_schema.tables where table_type = 'BASE TABLE'
                        and table_schema = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadTablesForSchema(schema);
                }
            }

            return dt;
        }

        /// <summary>
        /// Builds a frequency list for one column, most common values first. The column, the object
        /// and distinctLimit are all placed into the SQL text, so they must already be valid SQL
        /// fragments; distinctLimit must be a number.
        /// </summary>
        public DataTable ReadDistribution(string fullyQualifiedObject, string column, string distinctLimit, bool getLength)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // lenPart carries its own trailing comma, so leaving it empty still yields correct
                // column separators.
                string lenPart = "";

                if (getLength)
                    lenPart = "length(" + column + ") as Lcol, ";

                // Example: column STATUS, limit 10 and getLength true give select STATUS as Value,
                // length(STATUS) as Lcol,  count(1) as Count from <object> group by STATUS order
                // by count(1) desc limit 10.
                OdbcCommand c = new OdbcCommand(@"select " + column + @" as Value, " + lenPart + @" count(1) as Count
                        from " + fullyQualifiedObject + @" group by " + column + @" order by count(1) desc limit " + distinctLimit, conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadDistribution(fullyQualifiedObject, column, distinctLimit, getLength);
                }
            }

            return dt;
        }


        /// <summary>
        /// Quotes are removed here for the bound values; the FROM clause quotes the database name
        /// again where needed, such as one with mixed case.
        /// </summary>
        public DataTable ReadMetadataForTable(string database, string schema, string table)
        {
            database = database.Replace("\"", "");
            schema = schema.Replace("\"", "");
            table = table.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // Values are bound in marker order: catalog, schema, table. A match yields one row
                // and no match an empty table.
                OdbcCommand c = new OdbcCommand(@"select row_count, bytes, retention_time
                        from " + Utils.AddQuotesWhenNeeded(database) + @".information_schema.tables where table_catalog = ?
                        and table_schema = ? and table_name = ?", conn);
                c.Parameters.AddWithValue("@database", database);
                c.Parameters.AddWithValue("@schema", schema);
                c.Parameters.AddWithValue("@table", table);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadMetadataForTable(database, schema, table);
                }
            }

            return dt;
        }

        /// <summary>
        /// Lists schema and name of every view in the session's current database.
        /// </summary>
        public DataTable ReadViews()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select table_schema, table_name
                        from information_schema.views", conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadViews();
                }
            }

            return dt;
        }


        public DataTable ReadViewsForSchema(string schema)
        {
            // Stripped for the same reason as in ReadTablesForSchema: the value is compared with
            // the stored name, not placed in SQL text.
            schema = schema.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select table_schema, table_name
                        from information_schema.views where table_schema = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadViewsForSchema(schema);
                }
            }

            return dt;
        }

        public DataTable ReadProcedures(string database)
        {
            // The database name goes into the show statement text rather than a parameter, so it
            // passes through AddQuotesWhenNeeded first.
            database = Utils.AddQuotesWhenNeeded(database);

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"show procedures in database " + database, conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadProcedures(database);
                }
            }

            return dt;
        }


        /// <summary>
        /// Returns the raw show warehouses output. GetWarehouse relies on its name,
        /// started_clusters and max_cluster_count columns.
        /// </summary>
        public DataTable ReadWarehouses()
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"show warehouses", conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadWarehouses();
                }
            }

            return dt;
        }


        /// <summary>
        /// Lists name and argument signature of each procedure in one schema of the current
        /// database.
        /// </summary>
        public DataTable ReadProceduresForSchema(string schema)
        {
            schema = schema.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select procedure_name, argument_signature from information_schema.procedures 
                        where procedure_schema = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadProceduresForSchema(schema);
                }
            }

            return dt;
        }

        /// <summary>
        /// Lists procedures of every schema in the given database. The name is placed into the SQL
        /// text unchanged, unlike ReadProcedures, which quotes it first.
        /// </summary>
        public DataTable ReadProceduresForDatabase(string database)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select procedure_catalog, procedure_schema, procedure_name, argument_signature 
                from " + database + @".information_schema.procedures", conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadProceduresForDatabase(database);
                }
            }

            return dt;
        }

        /// <summary>
        /// Lists functions of every schema in the given database. As in ReadProceduresForDatabase,
        /// the name goes into the text unchanged.
        /// </summary>
        public DataTable ReadFunctionsForDatabase(string database)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select function_catalog, function_schema, function_name, argument_signature 
                from " + database + @".information_schema.functions", conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadFunctionsForDatabase(database);
                }
            }

            return dt;
        }


        public DataTable ReadFunctions(string database)
        {
            database = Utils.AddQuotesWhenNeeded(database);

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // The show output carries the is_builtin column the Select below filters on. The
                // database is quoted here as in ReadProcedures.
                OdbcCommand c = new OdbcCommand(@"show functions in database " + database, conn);
                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);

                // Keeps only user-defined functions. With none, the table keeps its columns and no
                // rows, since CopyToDataTable throws on an empty row set.
                DataRow[] userFunctions = dt.Select("is_builtin='N'");
                dt = userFunctions.Length > 0 ? userFunctions.CopyToDataTable() : dt.Clone();
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadFunctions(database);
                }
            }

            return dt;
        }


        /// <summary>
        /// Lists name and argument signature of each function in one schema of the current
        /// database; quotes are stripped because the schema is bound.
        /// </summary>
        public DataTable ReadFunctionsForSchema(string schema)
        {
            schema = schema.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select function_name, argument_signature from information_schema.functions 
                where function_schema = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadFunctionsForSchema(schema);
                }
            }

            return dt;
        }

        public DataTable ReadRoles()
        {
            DataTable dt = new DataTable();
            // The column is added before the try, so a caller gets a ROLE_NAME column even when
            // the query fails or returns nothing.
            dt.Columns.Add("ROLE_NAME", typeof(string));

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand(@"select current_available_roles()", conn);

                OdbcDataReader r = c.ExecuteReader();

                // current_available_roles() returns one row holding all role names in a single
                // string.
                if (r.Read())
                {
                    string roleString = r[0].ToString();

                    string[] roles = roleString.Split(',');
                    foreach (string role in roles)
                    {
                        DataRow row = dt.NewRow();
                        // Example: ["PUBLIC", "ANALYST"] splits into ["PUBLIC" and  "ANALYST"];
                        // removing brackets and quotes and trimming spaces leaves PUBLIC and
                        // ANALYST.
                        row["ROLE_NAME"] = role.Replace("[", "").Replace("]", "").Replace("\"","").Trim();
                        dt.Rows.Add(row);
                    }
                }
                r.Close();
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadRoles();
                }
            }

            return dt;
        }

        public string GetCurrentRole()
        {
            try
            {
                if (!Connect(ref errMsg))
                    return "";

                OdbcCommand c = new OdbcCommand("select current_role()", conn);

                // Convert.ToString turns null or DBNull into an empty string, so a session without
                // a role reports the same "" as a failure.
                string r = Convert.ToString(c.ExecuteScalar());

                return r;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetCurrentRole();
                }
            }

            return "";
        }

        /// <summary>
        /// Returns "" when the session has no warehouse; GetWarehouse uses that to decide whether
        /// to pick one.
        /// </summary>
        public string GetCurrentWarehouse()
        {
            try
            {
                if (!Connect(ref errMsg))
                    return "";

                OdbcCommand c = new OdbcCommand("select current_warehouse()", conn);

                string r = Convert.ToString(c.ExecuteScalar());

                return r;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetCurrentWarehouse();
                }
            }

            return "";
        }
        /// <summary>
        /// Same pattern for current_database(): empty when none is in use or on failure.
        /// </summary>
        public string GetCurrentDatabase()
        {
            try
            {
                if (!Connect(ref errMsg))
                    return "";

                OdbcCommand c = new OdbcCommand("select current_database()", conn);

                string r = Convert.ToString(c.ExecuteScalar());

                return r;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetCurrentDatabase();
                }
            }

            return "";
        }


        public string GetDDL(string objectName, string objectType, ref string errorMessage)
        {
            try
            {
                // Connect's error goes to errMsg, not errorMessage, so a connection failure
                // returns "" with errorMessage left as the caller passed it.
                if (!Connect(ref errMsg))
                    return "";

                // get_ddl takes the object type first and the name second. The parameters are
                // added in that order, the reverse of the method's arguments, because binding is
                // by position.
                OdbcCommand c = new OdbcCommand("select get_ddl(?, ?)", conn);
                c.Parameters.AddWithValue("@objectType", objectType);
                c.Parameters.AddWithValue("@objectName", objectName);
                string r = Convert.ToString(c.ExecuteScalar());

                return r;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetDDL(objectName, objectType, ref errorMessage);
                }

                errorMessage = e.Message;
            }

            return "";
        }

        /// <summary>
        /// Runs describe table on the name as given, so it must already be quoted where needed; the
        /// rows describe the table's columns in the server's format.
        /// </summary>
        public DataTable DescribeTable(string fullyQualifiedTable)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand("describe table " + fullyQualifiedTable, conn);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return DescribeTable(fullyQualifiedTable);
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns each object in the database with at least one column whose name contains
        /// searchText, ignoring case. Distinct folds several matching columns of one object into a
        /// single row.
        /// </summary>
        public DataTable FindTextInColumns(string database, string searchText)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                OdbcCommand c = new OdbcCommand("select distinct table_catalog, table_schema, table_name from " + database + ".information_schema.columns" +
                    " where table_schema <> 'INFORMATION_SCHEMA' and upper(column_name) like ?", conn);
                // Example: "cust" becomes %CUST%, and upper() on the column side makes the match
                // case-insensitive. Any % or _ in searchText keeps its LIKE meaning.
                c.Parameters.AddWithValue("@searchText", "%" + searchText.ToUpper() + "%");

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);

                // row[0] is table_catalog; it is rewritten in place through AddQuotesWhenNeeded
                // before the table is returned.
                foreach (DataRow row in dt.Rows)
                {
                    row[0] = Utils.AddQuotesWhenNeeded(row[0].ToString());
                }
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return FindTextInColumns(database, searchText);
                }
            }

            return dt;
        }

        public DataTable FindTextInViews(string database, string searchText)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // Searches view definitions instead of column names. Each view has one row in
                // information_schema.views, so no distinct is needed.
                OdbcCommand c = new OdbcCommand("select table_catalog, table_schema, table_name from " + database + ".information_schema.views" +
                    " where table_schema <> 'INFORMATION_SCHEMA' and upper(view_definition) like ?", conn);
                c.Parameters.AddWithValue("@searchText", "%" + searchText.ToUpper() + "%");

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);

                foreach (DataRow row in dt.Rows)
                {
                    row[0] = Utils.AddQuotesWhenNeeded(row[0].ToString());
                }
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return FindTextInViews(database, searchText);
                }
            }

            return dt;
        }

        /// <summary>
        /// origDatabase keeps its quotes for the FROM clause, while the stripped copy is bound for
        /// the table_catalog comparison.
        /// </summary>
        public DataTable ReadColumns(string origDatabase, string schema, string obj)
        {
            string database = origDatabase.Replace("\"", "");
            schema = schema.Replace("\"", "");
            obj = obj.Replace("\"", "");

            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // Columns come back ordered by ordinal_position. The loop after Load rewrites each
                // column_name through AddQuotesWhenNeeded.
                OdbcCommand c = new OdbcCommand("select column_name, data_type, ordinal_position, is_nullable from " + origDatabase + ".information_schema.columns where " +
                    "table_catalog = ? and table_schema = ? and table_name = ? order by ordinal_position", conn);
                c.Parameters.AddWithValue("@database", database);
                c.Parameters.AddWithValue("@schema", schema);
                c.Parameters.AddWithValue("@table", obj);

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);

                foreach(DataRow row in dt.Rows)
                {
                    row[0] = Utils.AddQuotesWhenNeeded(row[0].ToString());
                }
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ReadColumns(origDatabase,schema,obj);
                }
            }

            return dt;
        }

        /// <summary>
        /// Gets column metadata for a table or view without reading its rows.
        /// </summary>
        public DataTable GetFields(string fullyQualifiedObject)
        {
            DataTable dt = new DataTable();

            try
            {
                if (!Connect(ref errMsg))
                    return dt;

                // With where 1=2 no rows come back, but the reader still describes the result.
                // GetSchemaTable turns that into one row per column, with entries such as
                // ColumnName and DataType.
                OdbcCommand c = new OdbcCommand("select * from " + fullyQualifiedObject + " where 1=2", conn);
                dt = c.ExecuteReader().GetSchemaTable();
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetFields(fullyQualifiedObject);
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns last_altered for the table, or DateTime.MinValue when it is not found or the
        /// query fails. GetLastInsertForTable treats MinValue as not found.
        /// </summary>
        public DateTime GetLastAlteredForTable(string database, string schema, string table)
        {
            DateTime date = DateTime.MinValue;

            try
            {
                if (!Connect(ref errMsg))
                    return date;

                OdbcCommand c = new OdbcCommand("select last_altered from " + database + ".INFORMATION_SCHEMA.TABLES where table_schema = ? AND table_name = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);
                c.Parameters.AddWithValue("@table", table);
                // ExecuteScalar returns null when no row matches. A NULL value would fail the cast
                // and end in the catch, which also leaves MinValue.
                object o = c.ExecuteScalar();
                if (o != null)
                    date = (DateTime)o;

                return date;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetLastAlteredForTable(database, schema, table);
                }
            }

            return date;
        }

        /// <summary>
        /// Returns table_type for the object, or "" when it is not found or the query fails.
        /// </summary>
        public string GetObjectType(string database, string schema, string table)
        {
            try
            {
                if (!Connect(ref errMsg))
                    return "";

                OdbcCommand c = new OdbcCommand("select table_type from " + database + ".INFORMATION_SCHEMA.TABLES where table_schema = ? AND table_name = ?", conn);
                c.Parameters.AddWithValue("@schema", schema);
                c.Parameters.AddWithValue("@table", table);
                object o = c.ExecuteScalar();
                if (o != null)
                    return o.ToString();

                return "";
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetObjectType(database, schema, table);
                }
            }

            return "";
        }


        /// <summary>
        /// Looks for the INSERT that last changed a table. It takes the table's last_altered time
        /// and searches query history one minute either side for INSERT statements naming the
        /// table. The first accepted statement is returned, and database, schema and endTime are
        /// filled from its history row. With no hit it returns "" and leaves the ref values
        /// unchanged.
        /// </summary>
        public string GetLastInsertForTable(string fullyQualifiedTable, ref string database, ref string schema, ref DateTime endTime, bool fromAccountUsage, ref string errorMessage)
        {
            string query = "";
            DataTable dt = new DataTable();

            // fullyQualifiedTable must have at least three dot-separated parts: database, schema,
            // table. These index reads sit outside the try, so a shorter name throws to the
            // caller.
            string[] tokens = fullyQualifiedTable.Split('.');

            DateTime lastAltered = GetLastAlteredForTable(tokens[0], tokens[1], tokens[2]);

            // Without a last_altered value there is nothing to search around, so the method stops
            // before the history query.
            if (lastAltered.Equals(DateTime.MinValue))
                return "";

            string t1, t2;

            // Example: a last_altered of 10:15:30.250 gives a window from 10:14:30.250 to
            // 10:16:30.250. zzz appends the UTC offset, such as +02:00, so the server reads the
            // bounds with their zone.
            t1 = lastAltered.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss.fff zzz");
            t2 = lastAltered.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss.fff zzz");

            try
            {
                if (!Connect(ref errMsg))
                    return query;

                string qry = "";
                if (!fromAccountUsage)
                {
                    // Reads history through the information_schema table function, with a result
                    // limit of 10000 for the window. The bounds are built into the text; only the
                    // LIKE value is bound.
                    qry = @"select query_text, database_name, schema_name, end_time from table(information_schema.query_history(to_timestamp_ltz('" + t1 + "'), " +
                    "to_timestamp_ltz('" + t2 + "'),10000)) where query_type = 'INSERT' and upper(query_text) like ? order by start_time";
                }
                else
                {
                    // The account_usage view is the other source; here end_time is compared with
                    // the window strings directly. The ERROR [02000] case below supplies the
                    // message for this source.
                    qry = @"select query_text, database_name, schema_name, end_time from snowflake.account_usage.query_history where end_time >= '" + t1 + "' and " +
            "end_time<= '" + t2 + "' and query_type = 'INSERT' and upper(query_text) like ? order by start_time";
                }

                OdbcCommand c = new OdbcCommand(qry, conn);
                // A coarse pre-filter: for table ORDERS the pattern is %INTO %ORDERS%, which also
                // lets through names such as ORDERS_ARCHIVE. The regex checks below do the exact
                // match.
                c.Parameters.AddWithValue("@table", "%INTO %" + tokens[2].ToUpper() + "%");

                OdbcDataReader r = c.ExecuteReader();
                dt.Load(r);

                // Rows arrive in start_time order, and the loop stops at the first accepted row,
                // so the earliest qualifying INSERT in the window is returned.
                foreach (DataRow row in dt.Rows)
                {
                    RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

                    // regex1 matches a fully qualified target. regex2 matches schema.table and also
                    // needs the row's database to match. regex3 matches a bare table name and needs
                    // both the row's database and schema to match. A name must end where the table
                    // name ends, so ORDERS does not match ORDERS_ARCHIVE.
                    Regex regex1 = new Regex(@"insert[ \t\r\n]+into[ \t\r\n]+(""?" + Regex.Escape(tokens[0]) + @"""?\.""?" + Regex.Escape(tokens[1]) + @"""?\.""?" + Regex.Escape(tokens[2]) + @"""?)(?![\w$])", options);
                    Regex regex2 = new Regex(@"insert[ \t\r\n]+into[ \t\r\n]+(""?" + Regex.Escape(tokens[1]) + @"""?\.""?" + Regex.Escape(tokens[2]) + @"""?)(?![\w$])", options);
                    Regex regex3 = new Regex(@"insert[ \t\r\n]+into[ \t\r\n]+(""?" + Regex.Escape(tokens[2]) + @"""?)(?![\w$.])", options);

                    Match match1 = regex1.Match(row["QUERY_TEXT"].ToString());
                    Match match2 = regex2.Match(row["QUERY_TEXT"].ToString());
                    Match match3 = regex3.Match(row["QUERY_TEXT"].ToString());

                    // string.Equals makes the database and schema checks exact and case-sensitive
                    // against the names the history row recorded.
                    if (match1.Success || ((match2.Success && tokens[0].Equals(row["DATABASE_NAME"].ToString())) || 
                        (match3.Success && tokens[0].Equals(row["DATABASE_NAME"].ToString()) && tokens[1].Equals(row["SCHEMA_NAME"].ToString()))))
                    {
                        database = row["DATABASE_NAME"].ToString();
                        schema = row["SCHEMA_NAME"].ToString();
                        endTime = (DateTime)row["END_TIME"];
                        query = row["QUERY_TEXT"].ToString();
                        // The ref outputs and query are written only for the accepted row, just
                        // before leaving the loop.
                        break;
                    }
                }

                return query;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return GetLastInsertForTable(fullyQualifiedTable,ref database, ref schema, ref endTime,fromAccountUsage, ref errorMessage);
                }
                else if (e.Message.StartsWith("ERROR [02000]"))
                {
                    // ERROR [02000] is turned into a hint about switching the history source.
                    // ERROR [22023] leaves errorMessage unchanged, and any other error text is
                    // passed on as is.
                    errorMessage = "You are not authorized to read from ACCOUNT_USAGE schema. Try switching 'Query History' to read from INFORMATION_SCHEMA.";
                }
                else if (!e.Message.StartsWith("ERROR [22023]"))
                {
                    errorMessage = e.Message;
                }
            }

            // Reached from the catch with query still empty.
            return query;
        }

        /// <summary>
        /// Runs any SQL text and returns rows, column metadata and the affected count in a
        /// QueryResult. On failure the message goes into exceptionMessage; a failed Connect returns
        /// an empty result with no message.
        /// </summary>
        public QueryResult ExecuteQuery(string query)
        {
            QueryResult qr = new QueryResult();

            try
            {
                if (!Connect(ref errMsg))
                    return qr;

                OdbcCommand c = new OdbcCommand(query, conn);
                // Only this method applies queryTimeout; commands in the other methods keep
                // OdbcCommand's default.
                c.CommandTimeout = queryTimeout;

                // Stored before ExecuteReader, so lastCommand refers to the command while it runs.
                lastCommand = c;

                OdbcDataReader r = c.ExecuteReader();
                // Read as soon as the reader exists. For statements without a row count, ADO.NET
                // readers report -1.
                qr.recordsAffected = r.RecordsAffected;

                List<string> uniqueColNames = new List<string>();

                // Columns are created up front from the reader's schema table instead of letting
                // Load infer them, so repeated names can be renamed and every column accepts
                // nulls.
                DataTable dt = r.GetSchemaTable();

                if (dt != null)
                {
                    foreach (DataRow schemaRow in dt.Rows)
                    {
                        // The list of names taken so far goes in with each name. A DataTable
                        // cannot hold two columns with the same name, as in select a.id, b.id.
                        string colName = Utils.GetUnusedName(Convert.ToString(schemaRow["ColumnName"]), uniqueColNames);
                        uniqueColNames.Add(colName);

                        Type colType = (Type)schemaRow["DataType"];

                        DataColumn column = new DataColumn(colName, colType);
                        column.Unique = false;
                        // Nullable, non-unique and not auto-increment, so Load does not reject
                        // rows for NULLs or repeated values.
                        column.AllowDBNull = true;
                        column.AutoIncrement = false;
                        qr.dt.Columns.Add(column);
                    }
                }

                qr.dt.Load(r);

            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return ExecuteQuery(query);
                }

                // Non-reconnect errors end here; qr may already hold columns added before the
                // failure.
                qr.exceptionMessage  = e.Message;
            }

            return qr;
        }

        public bool UseDatabase(string database)
        {
            database = Utils.AddQuotesWhenNeeded(database);
            // The name is saved before the statement runs, so even a failed switch is replayed by
            // the next Connect.
            lastDatabase = database;

            try
            {
                if (!Connect(ref errMsg))
                    return false;

                // The name is placed into the statement text, hence the quoting above.
                OdbcCommand c = new OdbcCommand("use database " + database, conn);
                c.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return UseDatabase(database);
                }
            }

            return false;
        }

        public bool UseSchema(string schema)
        {
            schema = Utils.AddQuotesWhenNeeded(schema);
            // As in UseDatabase, the quoted schema is saved before the switch, so Connect replays
            // it even if this statement fails.
            lastSchema = schema;

            try
            {
                if (!Connect(ref errMsg))
                    return false;

                OdbcCommand c = new OdbcCommand("use schema " + schema, conn);
                c.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return UseSchema(schema);
                }
            }

            return false;
        }

        /// <summary>
        /// The role is stored, like the database, so a reconnect takes it again.
        /// </summary>
        public bool UseRole(string role)
        {
            role = Utils.AddQuotesWhenNeeded(role);
            // Saved before running, so a reconnect replays the role even when this switch failed.
            lastRole = role;

            try
            {
                if (!Connect(ref errMsg))
                    return false;

                OdbcCommand c = new OdbcCommand("use role " + role, conn);
                c.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return UseRole(role);
                }
            }

            return false;
        }
        public bool UseWarehouse(string warehouse)
        {
            warehouse = Utils.AddQuotesWhenNeeded(warehouse);
            // Saved even when the switch fails. Connect checks the return value, and false sends
            // it on to GetWarehouse.
            lastWarehouse = warehouse;

            try
            {
                if (!Connect(ref errMsg))
                    return false;

                // The name goes into the statement text, so the quoting above applies.
                OdbcCommand c = new OdbcCommand("use warehouse " + warehouse, conn);
                c.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("ERROR [08001]"))
                {
                    Disconnect();
                    return UseWarehouse(warehouse);
                }
            }

            return false;
        }

        /// <summary>
        /// Takes effect for the next ExecuteQuery; a command already built keeps the timeout it was
        /// given.
        /// </summary>
        public void SetTimeout(int timeout)
        {
            queryTimeout = timeout;
        }

    }
}
