/*
 * Exercises name handling and row editing against a local warehouse reached through ODBC. It
 * covers quoting of identifiers in lineage sources and in the session's remembered database,
 * qualifying procedure and function headers, and stripping database and schema prefixes. It also
 * covers deciding from a folder node's tag whether a cached tree branch is stale, fetching a
 * procedure's DDL by its tree-node name, and writing an edited grid row back to its table. Only
 * the last two tests need the warehouse to answer.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Forms;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    public class ObjectNamesAndEditsTests
    {
        // The warehouse stand-in (stubs/warehouse/start, port in PGPORT) with its demo login.
        private static SnowflakeConnection Warehouse()
        {
            // PGPORT lets the warehouse listen on any port; when it is unset, a built-in default
            // port is used.
            string port = Environment.GetEnvironmentVariable("PGPORT") ?? "54329";
            return new SnowflakeConnection("Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + port + ";Database=DEMO_DB;Uid=DEMO_USER;Pwd=Demo-2024;", 30);
        }

        [Fact]
        public void NamesAreQuotedOnlyWhereNeeded()
        {
            // Lineage sources: plain parts lose their quotes, a mixed-case part keeps them.
            Assert.Equal(new[] { "MYDB.SALES.\"Orders\"", "MYDB.SALES.ITEMS" },
                Parser.GetSourcesFromStatement("select * from \"MYDB\".\"SALES\".\"Orders\" o join MYDB.\"SALES\".items i on i.id = o.id", "MYDB"));

            // The session keeps the quoted form, and giving it back on reconnect leaves it as it is.
            SnowflakeConnection sc = new SnowflakeConnection("Driver={NoSuchDriver}", 5);
            // With a driver that does not exist, UseDatabase returns false, yet lastDatabase is
            // still recorded, quoted because the name holds a space.
            Assert.False(sc.UseDatabase("demo db"));
            Assert.Equal("\"demo db\"", sc.lastDatabase);
            // Feeding the already quoted name back must not add a second pair of quotes, and a
            // plain upper-case name is stored without quotes.
            sc.UseDatabase(sc.lastDatabase);
            Assert.Equal("\"demo db\"", sc.lastDatabase);
            sc.UseDatabase("SALES_DB");
            Assert.Equal("SALES_DB", sc.lastDatabase);
        }

        [Fact]
        public void StatementNamesAreQualifiedOrStrippedAndNumbersKept()
        {
            // A header with the parameter list right after the name is qualified as one with a space.
            Assert.Equal("CREATE OR REPLACE PROCEDURE DEMO_DB.SALES.ADD_ORDER (ID NUMBER) RETURNS VARCHAR",
                Parser.GetFullyQualifiedDDLProcOrFunc("CREATE OR REPLACE PROCEDURE ADD_ORDER(ID NUMBER) RETURNS VARCHAR", "DEMO_DB", "SALES"));
            // This name already carries a schema, so only the database is prefixed and the SALES
            // default is not used; the lower-case keywords are kept as written.
            Assert.Equal("create function DEMO_DB.HR.TAX (x float) returns float as 'x * 0.2'",
                Parser.GetFullyQualifiedDDLProcOrFunc("create function HR.TAX(x float) returns float as 'x * 0.2'", "DEMO_DB", "SALES"));

            // Dropping database and schema from names leaves decimal numbers as they are.
            Assert.Equal("select amount * 1.25 from orders o where amount > 10.5",
                Parser.RemoveDatabaseAndSchemaFromStatement("select o.amount * 1.25 from DEMO_DB.SALES.orders o where o.amount > 10.5"));
        }

        [Fact]
        public void FolderTagTellsWhetherTheCachedTreeIsStale()
        {
            // IsRefreshNeeded reads only its arguments, so the window is not built.
            FormConn conn = (FormConn)FormatterServices.GetUninitializedObject(typeof(FormConn));
            TreeNode schema = new TreeNode("SALES") { Name = "SALES" };
            // A folder tag is the object-type prefix followed by serialized metadata holding when
            // the folder was last read; the table node below it carries its own serialized
            // metadata.
            TreeNode folder = new TreeNode("Tables") { Name = "Tables", Tag = ".TABLES:" + new FolderMetadata { LastUpdate = new DateTime(2024, 5, 1, 10, 0, 0) }.Serialize() };
            folder.Nodes.Add(new TreeNode("ORDERS") { Name = "ORDERS", Tag = "TABLE:" + new TableMetadata { RowCount = 3 }.Serialize() });
            schema.Nodes.Add(folder);

            DataTable altered = new DataTable();
            altered.Columns.Add("SCHEMA");
            altered.Columns.Add("TYPE");
            altered.Columns.Add("COUNT", typeof(int));
            altered.Columns.Add("LAST_ALTERED", typeof(DateTime));
            // One base table in SALES was altered at 9:55, before the folder's 10:00 update, so
            // the cached branch still counts as current.
            altered.Rows.Add("SALES", "BASE TABLE", 1, new DateTime(2024, 5, 1, 9, 55, 0));
            Assert.False(conn.IsRefreshNeeded(altered, schema, "Tables", "BASE TABLE"));

            // Moving the alteration to 10:05, after the last update, makes the same branch stale.
            altered.Rows[0]["LAST_ALTERED"] = new DateTime(2024, 5, 1, 10, 5, 0);
            Assert.True(conn.IsRefreshNeeded(altered, schema, "Tables", "BASE TABLE"));
        }

        [Fact]
        public void ProcedureNodeNameFetchesItsDefinition()
        {
            SnowflakeConnection sc = Warehouse();
            Assert.True(sc.UseDatabase("DEMO_DB"));
            // The first procedure returned for SALES is expected to be the three-argument one
            // checked below.
            DataTable procs = sc.ReadProceduresForSchema("SALES");
            DataRow proc = procs.Rows[0];

            // The tree names a procedure the way RefreshProcedures does: name and argument types.
            string nodeName = Utils.AddQuotesWhenNeeded(proc["PROCEDURE_NAME"].ToString()) + Utils.GetSignature(proc["ARGUMENT_SIGNATURE"].ToString());
            Assert.Equal("ADD_CUSTOMER(NUMBER, VARCHAR, VARCHAR)", nodeName.ToUpperInvariant());

            string error = "";
            // GetDDL receives the node name with its argument types, prefixed with database and
            // schema; error is passed by reference and must stay empty on success.
            string ddl = sc.GetDDL("DEMO_DB.SALES." + nodeName, "PROCEDURE", ref error);
            Assert.Equal("", error);
            Assert.Contains("insert into public.customers", ddl);
            sc.Disconnect();
        }

        [Fact]
        public void ChangedGridRowIsWrittenToItsTable()
        {
            SnowflakeConnection sc = Warehouse();
            string query = "select * from SALES.ORDERS where ID = 12";
            QueryResult qr = sc.ExecuteQuery(query);
            Assert.Equal("", qr.exceptionMessage);
            // Besides accepting the query for editing, the call returns through table the name
            // that UpdateRecordInDB writes to below.
            Assert.True(Parser.StatementIsSuitableForEdition(query, "DEMO_DB", "PUBLIC", out string table));

            DataGridView grid = new DataGridView();
            foreach (DataColumn col in qr.dt.Columns)
            {
                grid.Columns.Add(col.ColumnName, col.ColumnName);
            }
            grid.Rows.Add(qr.dt.Rows[0].ItemArray);
            DataGridViewRow row = grid.Rows[0];
            // The copy keeps the values from before the edit; comparing it with the edited row
            // must then report a difference.
            DataGridViewRow previous = DataGridUtils.CloneWithValues(row);
            row.Cells["AMOUNT"].Value = 99.5m;
            Assert.False(DataGridUtils.CompareRows(previous, row));

            try
            {
                // The error text is the assertion message, so a failed update shows its reason.
                Assert.True(DataGridUtils.UpdateRecordInDB(sc, table, previous, row, grid.Columns, out string error), error);
                Assert.Equal(99.5m, Convert.ToDecimal(sc.ExecuteQuery(query).dt.Rows[0]["AMOUNT"]));
            }
            finally
            {
                // Passing the rows in swapped order writes the original amount back, so the table
                // is left as it was found even when an assertion above fails.
                DataGridUtils.UpdateRecordInDB(sc, table, row, previous, grid.Columns, out string ignored);
                sc.Disconnect();
            }
        }
    }
}
