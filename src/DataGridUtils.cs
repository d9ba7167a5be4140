using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Data edit mode of the result grid: a row that was changed, added or deleted is written to
    /// its table. Rows are found by the values of all their columns, so identical rows change
    /// together; values travel as parameters.
    /// </summary>
    public static class DataGridUtils
    {
        public static DataGridViewRow CloneWithValues(DataGridViewRow row)
        {
            DataGridViewRow clone = (DataGridViewRow)row.Clone();
            CopyValues(row, clone);
            return clone;
        }

        /// <summary>
        /// True when both rows hold the same values.
        /// </summary>
        public static bool CompareRows(DataGridViewRow a, DataGridViewRow b)
        {
            for (int i = 0; i < a.Cells.Count; i++)
            {
                if (!Equals(ValueOf(a.Cells[i]), ValueOf(b.Cells[i])))
                {
                    return false;
                }
            }
            return true;
        }

        public static void CopyValues(DataGridViewRow from, DataGridViewRow to)
        {
            for (int i = 0; i < from.Cells.Count; i++)
            {
                // A button cell shows its column's text; Mono throws setting one on a clone, which has no column.
                if (!(to.Cells[i] is DataGridViewButtonCell))
                    to.Cells[i].Value = from.Cells[i].Value;
            }
        }

        public static bool UpdateRecordInDB(SnowflakeConnection sc, string fullyQualifiedTable, DataGridViewRow previous, DataGridViewRow current, DataGridViewColumnCollection columns, out string errorMessage)
        {
            return Execute(sc, BuildUpdate(fullyQualifiedTable, previous, current, columns), out errorMessage);
        }

        public static bool InsertRecordInDB(SnowflakeConnection sc, string fullyQualifiedTable, DataGridViewRow row, DataGridViewColumnCollection columns, out string errorMessage)
        {
            return Execute(sc, BuildInsert(fullyQualifiedTable, row, columns), out errorMessage);
        }

        public static bool DeleteRecordInDB(SnowflakeConnection sc, string fullyQualifiedTable, DataGridViewRow row, DataGridViewColumnCollection columns, out string errorMessage)
        {
            return Execute(sc, BuildDelete(fullyQualifiedTable, row, columns), out errorMessage);
        }

        /// <summary>
        /// update T set "changed" = ? ... where every column equals its previous value (or is null).
        /// </summary>
        internal static OdbcCommand BuildUpdate(string table, DataGridViewRow previous, DataGridViewRow current, DataGridViewColumnCollection columns)
        {
            OdbcCommand c = new OdbcCommand();
            List<string> sets = new List<string>();
            foreach (DataGridViewColumn col in columns)
            {
                object value = ValueOf(current.Cells[col.Index]);
                if (!Equals(ValueOf(previous.Cells[col.Index]), value))
                {
                    sets.Add(ColumnName(col) + " = ?");
                    c.Parameters.AddWithValue("@p" + c.Parameters.Count, value ?? DBNull.Value);
                }
            }
            c.CommandText = "update " + table + " set " + string.Join(", ", sets) + Where(c, previous, columns);
            return c;
        }

        /// <summary>
        /// insert into T ("A", ...) values (?, ...) with the columns that were given a value, so the
        /// others take their defaults.
        /// </summary>
        internal static OdbcCommand BuildInsert(string table, DataGridViewRow row, DataGridViewColumnCollection columns)
        {
            OdbcCommand c = new OdbcCommand();
            List<string> names = new List<string>();
            List<string> marks = new List<string>();
            foreach (DataGridViewColumn col in columns)
            {
                object value = ValueOf(row.Cells[col.Index]);
                if (value != null)
                {
                    names.Add(ColumnName(col));
                    marks.Add("?");
                    c.Parameters.AddWithValue("@p" + c.Parameters.Count, value);
                }
            }
            c.CommandText = "insert into " + table + " (" + string.Join(", ", names) + ") values (" + string.Join(", ", marks) + ")";
            return c;
        }

        internal static OdbcCommand BuildDelete(string table, DataGridViewRow row, DataGridViewColumnCollection columns)
        {
            OdbcCommand c = new OdbcCommand();
            c.CommandText = "delete from " + table + Where(c, row, columns);
            return c;
        }

        private static string Where(OdbcCommand c, DataGridViewRow row, DataGridViewColumnCollection columns)
        {
            List<string> conditions = new List<string>();
            foreach (DataGridViewColumn col in columns)
            {
                object value = ValueOf(row.Cells[col.Index]);
                if (value == null)
                {
                    conditions.Add(ColumnName(col) + " is null");
                }
                else
                {
                    conditions.Add(ColumnName(col) + " = ?");
                    c.Parameters.AddWithValue("@p" + c.Parameters.Count, value);
                }
            }
            return " where " + string.Join(" and ", conditions);
        }

        private static string ColumnName(DataGridViewColumn col)
        {
            return Utils.AddQuotesWhenNeeded(string.IsNullOrEmpty(col.DataPropertyName) ? col.Name : col.DataPropertyName);
        }

        // Null and DBNull both stand for SQL NULL.
        private static object ValueOf(DataGridViewCell cell)
        {
            return cell.Value == null || cell.Value == DBNull.Value ? null : cell.Value;
        }

        /// <summary>
        /// Runs on a session of its own (same connection string, same role), because the
        /// shared session takes no parameters.
        /// </summary>
        private static bool Execute(SnowflakeConnection sc, OdbcCommand c, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                string role = sc.GetCurrentRole();
                using (OdbcConnection conn = new OdbcConnection(sc.connectionString))
                {
                    conn.Open();
                    if (!string.IsNullOrEmpty(role))
                    {
                        new OdbcCommand("use role " + Utils.AddQuotesWhenNeeded(role), conn).ExecuteNonQuery();
                    }
                    c.Connection = conn;
                    c.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
}
