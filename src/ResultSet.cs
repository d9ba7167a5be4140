using System.Data;
using System.Drawing;

namespace PelnoDor
{
    /// <summary>
    /// One result shown in the result grid: a statement's rows or its outcome, or the table of a
    /// comparison or where-used search (actionType "COMPARISON" or "WHERE-USED"; "" otherwise).
    /// </summary>
    public class ResultSet
    {
        public string query = "";
        public DataTable dt = new DataTable();
        public long recordsAffected = 0;
        public string exceptionMessage = "";
        public double seconds = 0;
        public string actionType = "";
        public bool editionQueryIsSuitable = false;
        public string editionFullyTable = "";
        public string additionalInfo = "";
        public string sourceDB = "";
        public string sourceSchema = "";
        public string destDB = "";
        public string destSchema = "";

        /// <summary>
        /// The error, or the rows returned (or records affected) and the time taken.
        /// </summary>
        public string GetMessage()
        {
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                return exceptionMessage;
            }
            string time = " in " + seconds.ToString("0.00") + " s";
            if (dt != null && dt.Columns.Count > 0)
            {
                return dt.Rows.Count.ToString("N0") + (dt.Rows.Count == 1 ? " row" : " rows") + time;
            }
            return recordsAffected.ToString("N0") + (recordsAffected == 1 ? " record affected" : " records affected") + time;
        }

        /// <summary>
        /// Red for an error; otherwise the status label's own colour.
        /// </summary>
        public Color GetColor()
        {
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                return Color.Red;
            }
            return FormMain.darkMode ? ColorTranslator.FromHtml("#eeeeee") : Color.Black;
        }
    }
}
