/*
 * Checks that GetSqlFromNlq turns a prompt of commented object definitions plus a request line
 * into SQL, with the request kept as a comment. A definition holding backslashes must produce the
 * same shape of answer, and a prompt with no object must give a result starting with ERROR.
 */
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    // Against the web functions stand-in (stubs/functions/start).
    public class NaturalLanguageQueriesTests
    {
        [Fact]
        public void StatementIsBuiltOverTheObjectSent()
        {
            string input = "### Snowflake SQL objects, with their definitions:\n" +
                "# create or replace TABLE SALES.PUBLIC.CUSTOMERS (\n" +
                "# \tID NUMBER(38,0),\n" +
                "# \tNAME VARCHAR(100)\n" +
                "# );\n" +
                "### Write a query that returns every customer\n";

            string sql = NaturalLanguageQueries.GetSqlFromNlq("acct", "user", input, "SELECT\n");

            // The expected text is the request line made into a SQL comment, followed by the
            // SELECT seed completed with the table's columns and its fully qualified name.
            Assert.Equal("-- Write a query that returns every customer\nSELECT ID, NAME\nFROM SALES.PUBLIC.CUSTOMERS", sql);

            // A definition holding a backslash (a Windows path in a comment) reaches the server as it is.
            sql = NaturalLanguageQueries.GetSqlFromNlq("acct", "user", input.Replace("NAME VARCHAR(100)", "PATH VARCHAR(100) COMMENT 'C:\\exports\\daily'"), "SELECT\n");
            Assert.Equal("-- Write a query that returns every customer\nSELECT ID, PATH\nFROM SALES.PUBLIC.CUSTOMERS", sql);
        }

        [Fact]
        public void RequestWithoutObjectIsAnError()
        {
            string sql = NaturalLanguageQueries.GetSqlFromNlq("acct", "user",
                "### Snowflake SQL objects, with their definitions:\n### Write a query that returns the time\n", "SELECT\n");

            Assert.StartsWith("ERROR", sql);
        }
    }
}
