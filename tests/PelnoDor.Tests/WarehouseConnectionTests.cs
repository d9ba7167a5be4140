/*
 * Opens a SnowflakeConnection and checks its metadata readers: database and schema lists, table
 * sizes, object types, procedure signatures, DDL that the parser turns into keys, the primary-key
 * flag from DESCRIBE, and user-defined functions. Open fills a ConnectionString with a password
 * encrypted by Cripto and a Ds2 template on LicensingStatus. It then asserts that Connect
 * succeeded. Each test opens its own connection. DropSession kills the server process behind a
 * live connection, so the altered-table and altered-object readers must recover and still filter
 * by the requested schema. The distribution test does the same after an explicit Disconnect.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// SnowflakeConnection against the warehouse started by stubs/warehouse/start (PGPORT set by .ci/run).
    /// </summary>
    public class WarehouseConnectionTests
    {
        static SnowflakeConnection Open()
        {
            // The password template FormSetUpConn.TestConnection uses.
            LicensingStatus licenseStatus = new LicensingStatus();
            licenseStatus.Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Database=<database>;warehouse=<warehouse>;role=<role>;uid=<username>;pwd=<password>";
            ConnectionString cs = new ConnectionString {
                Server = "localhost", Database = "DEMO_DB", Username = "DEMO_USER", Role = "SYSADMIN",
                Warehouse = "COMPUTE_WH", Password = Cripto.Encrypt("Demo-2024", "")
            };
            SnowflakeConnection sc = new SnowflakeConnection(cs.GetConnectionString(licenseStatus), 30);
            string err = "";
            // err holds the connect error, which becomes the assert message on failure.
            Assert.True(sc.Connect(ref err), err);
            return sc;
        }

        /// <summary>
        /// Ends the session's work on the server side (its PostgreSQL backend in the stand-in), so the next
        /// statement is answered as Snowflake answers a dropped session: ERROR [08001].
        /// </summary>
        static void DropSession(SnowflakeConnection sc)
        {
            // pg_backend_pid returns the id of the server process serving this session, the one to
            // terminate.
            object pid = sc.ExecuteQuery("select pg_backend_pid()").dt.Rows[0][0];
            // The admin endpoint listens one port above PGPORT. With the default 54329, that is
            // 54330.
            int port = int.Parse(Environment.GetEnvironmentVariable("PGPORT") ?? "54329") + 1;
            // psql is given a directory as host, so it connects over the Unix socket in that
            // folder.
            string socketDir = Path.Combine(Environment.GetEnvironmentVariable("WAREHOUSE_DATA") ?? "/tmp/pelnodor-warehouse", "run");
            // WaitForExit makes the termination finish before the test's next statement runs.
            Process.Start("psql", "-h " + socketDir + " -p " + port + " -U postgres -d postgres -Atc \"select pg_terminate_backend(" + pid + ")\"").WaitForExit();
        }

        [Fact]
        public void DatabasesAndSchemasAreListed()
        {
            SnowflakeConnection sc = Open();

            DataTable all = sc.ReadDatabasesAndSchemas();
            // This list spans every database, so a schema of SALES_DB appears although the
            // connection opened on DEMO_DB.
            Assert.Contains(all.Rows.Cast<DataRow>(), r => (string)r["DATABASE_NAME"] == "SALES_DB" && (string)r["NAME"] == "STAGING");
            // ReadSchemas lists only the current database, so UseDatabase must come first.
            sc.UseDatabase("DEMO_DB");
            Assert.Contains(sc.ReadSchemas().Rows.Cast<DataRow>(), r => (string)r["NAME"] == "HR");
        }

        [Fact]
        public void TablesCarryTheirMetadata()
        {
            SnowflakeConnection sc = Open();
            sc.UseDatabase("DEMO_DB");

            DataRow items = sc.ReadTablesForSchema("SALES").Rows.Cast<DataRow>().Single(r => (string)r["TABLE_NAME"] == "ORDER_ITEMS");
            // ORDER_ITEMS holds four rows, which matches the 3 + 1 counted by the distribution
            // test below.
            Assert.Equal(4L, Convert.ToInt64(items["ROW_COUNT"]));
            Assert.True(Convert.ToInt64(items["BYTES"]) > 0);
            Assert.Equal("VIEW", sc.GetObjectType("DEMO_DB", "SALES", "CUSTOMER_TOTALS"));
            Assert.Equal("(P_ID NUMBER, P_NAME VARCHAR, P_CITY VARCHAR)", sc.ReadProceduresForSchema("SALES").Rows[0]["ARGUMENT_SIGNATURE"]);
        }

        [Fact]
        public void TableDdlGivesKeysToTheParser()
        {
            SnowflakeConnection sc = Open();
            string err = "";

            // GetDDL reports failures through err. The parser reads the primary and foreign keys
            // from the returned text.
            ParsedTable pt = Parser.ParseTableDefinition(sc.GetDDL("DEMO_DB.SALES.ORDERS", "TABLE", ref err));

            Assert.Equal("", err);
            Assert.Equal(new[] { "ID" }, pt.pkConstraint.listPK);
            // The foreign key's target comes back fully qualified, including its schema.
            Assert.Equal("DEMO_DB.PUBLIC.CUSTOMERS", pt.fkConstraints.Single().destTable);
        }

        [Fact]
        public void DescribeMarksPrimaryKeyColumns()
        {
            SnowflakeConnection sc = Open();

            DataTable dt = sc.DescribeTable("SALES_DB.PUBLIC.STORES");

            // Columns come back in table order, with the primary-key flag as Y or N text.
            Assert.Equal(new[] { "ID", "REGION_CODE", "OPENED" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            Assert.Equal("Y", dt.Rows[0]["primary key"]);
            Assert.Equal("N", dt.Rows[1]["primary key"]);
        }

        [Fact]
        public void AlteredTablesOfOneSchemaAreReadAgainForThatSchemaAfterADroppedSession()
        {
            SnowflakeConnection sc = Open();
            DropSession(sc);

            DataTable dt = sc.ReadAlteredTableSchemas("DEMO_DB", "SALES");

            // The call must succeed after the drop and return one row for SALES only, with 2
            // altered tables.
            DataRow sales = Assert.Single(dt.Rows.Cast<DataRow>());
            Assert.Equal("SALES", sales["TABLE_SCHEMA"]);
            Assert.Equal(2L, Convert.ToInt64(sales["COUNT"]));
        }

        [Fact]
        public void AlteredObjectsOfOneSchemaAreReadAgainForThatSchemaAfterADroppedSession()
        {
            SnowflakeConnection sc = Open();
            DropSession(sc);

            DataTable dt = sc.ReadAlteredObjectSchemas("DEMO_DB", "SALES");

            Assert.NotEmpty(dt.Rows);
            // Every returned object must belong to SALES, the schema asked for.
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal("SALES", r["SCHEMA"]));
        }

        [Fact]
        public void DistributionOfAColumnReconnectsAClosedSession()
        {
            SnowflakeConnection sc = Open();
            sc.Disconnect();

            // The session was closed by Disconnect, so this call must reconnect before querying.
            DataTable dt = sc.ReadDistribution("DEMO_DB.SALES.ORDER_ITEMS", "LINE_NO", "10", false);

            // LINE_NO 1 occurs three times and 2 once, and rows come back ordered by value.
            Assert.Equal(new[] { 1L, 2L }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["VALUE"])));
            Assert.Equal(3L, Convert.ToInt64(dt.Rows[0]["COUNT"]));
        }

        [Fact]
        public void FunctionsOfADatabaseAreItsUserDefinedOnes()
        {
            SnowflakeConnection sc = Open();

            // Only user-defined functions count: DEMO_DB has ORDER_TOTAL and SALES_DB has none.
            Assert.Equal(new[] { "ORDER_TOTAL" }, sc.ReadFunctions("DEMO_DB").Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            Assert.Empty(sc.ReadFunctions("SALES_DB").Rows);
        }
    }
}
