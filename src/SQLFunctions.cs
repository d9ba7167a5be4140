/*
 * Builds SQL for Snowflake table upkeep: counting duplicate primary keys, scripting the restore of
 * a dropped table, and scripting the removal of duplicate rows. FindDuplicatesForTable runs its
 * query through the given connection. The two Script methods only return text for the caller to
 * run. Both duplicate methods fetch and parse the DDL only when the passed ParsedTable has no
 * tableName, and then refuse tables without a primary key. Because FindDuplicatesForTable takes
 * the parsed table by ref, a caller can pass the filled result to ScriptDeduplicate and skip a
 * second DDL load.
 */
using System;
using System.Windows.Forms;

namespace PelnoDor
{
    class SQLFunctions
    {
        /// <summary>
        /// Fixed en-US culture, so counts get comma separators whatever the user's locale, e.g.
        /// 1234567 gives "1,234,567".
        /// </summary>
        static System.Globalization.CultureInfo american = new System.Globalization.CultureInfo("en-US");

        /// <summary>
        /// Returns a one-line summary when duplicates exist and "" otherwise. Errors come back only
        /// through errorMessage, so an empty result with no error set means no duplicate keys.
        /// </summary>
        public static string FindDuplicatesForTable(SnowflakeConnection sc, string fullyQualifiedTable, ref ParsedTable pt, ref string errorMessage) {
            string dupsFound = "";

            // Get the DDL unless the caller provided one
            if (string.IsNullOrEmpty(pt.tableName)) {
                // GetDDL may set errorMessage itself; that text is replaced below when no DDL
                // comes back.
                string currentDDL = sc.GetDDL(fullyQualifiedTable, "TABLE", ref errorMessage);
                if (string.IsNullOrEmpty(currentDDL)) {
                    errorMessage = "Could not load DDL for " + fullyQualifiedTable + ".";
                    return "";
                }

                pt = Parser.ParseTableDefinition(currentDDL);
                // pt has already been overwritten through ref at this point, so the caller sees
                // the parsed definition even when the object is refused.
                if (pt.objectType.Equals("TABLE") == false) {
                    errorMessage = "Finding duplicate PKs is only possible for Tables.";
                    return "";
                }
            }
            
            // Check we have a primary key to process
            if (pt.pkConstraint.listPK.Count == 0) {
                errorMessage = "Table " + fullyQualifiedTable + " does not have a defined Primary Key.";
                return "";
            }

            string countSQL = "select count(1), sum(count) from (select ";
            string strFields = pt.pkConstraint.GetFlatFields();
            // For key ID on table T this gives "select count(1), sum(count) from (select ID,
            // count(*) as count from T group by ID having count>1)". Its first column is the
            // number of keys seen more than once, and its second is the total number of rows
            // carrying those keys.
            countSQL += strFields + ", count(*) as count from " + fullyQualifiedTable + " group by " + strFields + " having count>1)";
            QueryResult qrCount = sc.ExecuteQuery(countSQL);
            long totalDups = 0;
            long totalRecs = 0;
            if (qrCount.exceptionMessage.Equals("")) {
                totalDups = Convert.ToInt64(qrCount.dt.Rows[0][0]);
                if (totalDups > 0) {
                    // The sum is read only when keys were found, because with no groups the SQL
                    // sum is NULL and Convert.ToInt64 would throw on DBNull.
                    totalRecs = Convert.ToInt64(qrCount.dt.Rows[0][1]);
                    dupsFound += "Duplicates found for key [" + strFields + "]: " + totalDups.ToString("N0", american) + " keys have been found in " + totalRecs.ToString("N0", american) + " records" + Environment.NewLine;
                }
            }
            else
                errorMessage = qrCount.exceptionMessage;

            return dupsFound;
        }

        /// <summary>
        /// Returns script text only and runs nothing. The backup name is the source name plus
        /// "_BKP_" and a yyyyMMddHHmmss stamp, e.g. DB.S.ORDERS becomes
        /// DB.S.ORDERS_BKP_&lt;stamp&gt;. A name ending in a double quote gets "_BACKUP_" and the
        /// stamp placed before the closing quote, so it stays one quoted identifier.
        /// </summary>
        public static string ScriptRecoveryForTable(string fullyQualifiedTable) {
            string recoveryScript = "";

            string bkTable = fullyQualifiedTable;
            string bkDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Cuts the source name to 235 characters before the suffix is added, which bounds the
            // length of the backup name.
            if (bkTable.Length > 235) bkTable = bkTable.Substring(0, 235);
            if (fullyQualifiedTable.EndsWith("\""))
                bkTable = bkTable.Substring(0, bkTable.Length - 1) + "_BACKUP_" + bkDateTime + "\"";
            else
                bkTable += "_BKP_" + bkDateTime;

            recoveryScript += "-- ***** Recovery script for table " + fullyQualifiedTable + Environment.NewLine + Environment.NewLine;
            recoveryScript += "-- Rename the existing table to a backup table" + Environment.NewLine;
            // The current table is renamed first so its name is free; undrop then restores the
            // dropped table under that original name.
            recoveryScript += "alter table " + fullyQualifiedTable + " rename to " + bkTable + ";" + Environment.NewLine + Environment.NewLine;
            recoveryScript += "-- Restore the dropped table" + Environment.NewLine;
            recoveryScript += "undrop table " + fullyQualifiedTable + ";" + Environment.NewLine + Environment.NewLine;
            recoveryScript += "-- (Optional) Remove the backup table" + Environment.NewLine;
            // Left as a comment so the backup is dropped only when the user chooses to run it.
            recoveryScript += "-- drop table " + bkTable + ";" + Environment.NewLine;
            return recoveryScript;
        }

        /// <summary>
        /// Produces a script that leaves one row per duplicated key. includeSchema adds use
        /// database and use schema lines, and a positive subIndex is appended to the temp table
        /// name.
        /// </summary>
        public static string ScriptDeduplicate(SnowflakeConnection sc, string fullyQualifiedTable, bool includeSchema, ParsedTable pt, ref string errorMessage, int subIndex=0) {
            string deduplicateScript = "";

            // Get the DDL unless the caller provided one
            if (string.IsNullOrEmpty(pt.tableName)) {
                string currentDDL = sc.GetDDL(fullyQualifiedTable, "TABLE", ref errorMessage);
                if (string.IsNullOrEmpty(currentDDL)) {
                    errorMessage = "Could not load DDL for " + fullyQualifiedTable + ".";
                    return "";
                }

                pt = Parser.ParseTableDefinition(currentDDL);
                if (pt.objectType.Equals("TABLE") == false) {
                    errorMessage = "De-duplicating is only possible for Tables.";
                    return "";
                }
            }

            // Check we have a primary key to process
            if (pt.pkConstraint.listPK.Count == 0) {
                errorMessage = "Table " + fullyQualifiedTable + " does not have a defined Primary Key.";
                return "";
            }

            // Split fully qualified name
            string[] nameSplit = fullyQualifiedTable.Split('.');

            deduplicateScript += "-- ***** De-duplication script for table " + fullyQualifiedTable + " *****" + Environment.NewLine;
            if(includeSchema) {
                deduplicateScript += "use database " + nameSplit[0] + ";" + Environment.NewLine;
                deduplicateScript += "use schema " + nameSplit[1] + ";" + Environment.NewLine;
            }
            deduplicateScript += Environment.NewLine;

            string currDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // A positive subIndex gives distinct temp names to scripts generated within the same
            // second, e.g. TMP_<stamp>_2.
            if(subIndex > 0) {
                currDateTime += "_" + subIndex.ToString();
            }

            string tempTable = nameSplit[0] + "." + nameSplit[1] + ".TMP_" + currDateTime;
            string flatFields = "";
            string joinConditions = "";
            // For key (ID, REGION) this yields flatFields "ID, REGION" and joinConditions "A.ID =
            // B.ID AND A.REGION = B.REGION".
            for (int idx = 0; idx < pt.pkConstraint.listPK.Count; idx++) {
                flatFields += pt.pkConstraint.listPK[idx];
                joinConditions += "A." + pt.pkConstraint.listPK[idx] + " = B." + pt.pkConstraint.listPK[idx];
                if (idx < pt.pkConstraint.listPK.Count - 1) {
                    flatFields += ", ";
                    joinConditions += " AND ";
                }
            }

            deduplicateScript += "-- Copy one record per duplicate to a separate temp table" + Environment.NewLine;
            deduplicateScript += "create transient table " + tempTable + " as (" + Environment.NewLine;
            deduplicateScript += "select * from " + fullyQualifiedTable + " qualify row_number() over" + Environment.NewLine;
            // Row number 2 picks exactly one row from each key group with two or more rows and
            // none from unique keys. The temp table therefore holds one copy per duplicated key.
            deduplicateScript += "(partition by (" + flatFields + ") order by " + flatFields + ") = 2);" + Environment.NewLine + Environment.NewLine;
            deduplicateScript += "-- Delete all duplicates in original table" + Environment.NewLine;
            // Deletes every row whose key appears in the temp table, including the copy that was
            // saved, so the temp table must be filled before this step runs.
            deduplicateScript += "delete from " + fullyQualifiedTable + " A using " + tempTable + " B" + Environment.NewLine;
            deduplicateScript += "where (" + joinConditions + ");" + Environment.NewLine + Environment.NewLine;

            deduplicateScript += "-- Insert back one record per duplicate to original table" + Environment.NewLine;
            // Reinserts the saved copy, leaving one row per formerly duplicated key. select *
            // lines up because the temp table was created with select * from the same table.
            deduplicateScript += "insert into " + fullyQualifiedTable + " select * from " + tempTable + ";" + Environment.NewLine + Environment.NewLine;

            deduplicateScript += "-- Drop temp table" + Environment.NewLine;
            deduplicateScript += "drop table " + tempTable + ";" + Environment.NewLine + Environment.NewLine;

            return deduplicateScript;
        }
    }
}
