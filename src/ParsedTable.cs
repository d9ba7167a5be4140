/*
 * Holds what Parser.ParseTableDefinition reads from CREATE TABLE or VIEW text: the temp kind and
 * object type, the parsed columns, one primary key, and any foreign keys stored as
 * origin-to-destination column pairs. Every member starts non-null (empty strings, empty lists, a
 * fresh ParsedPKConstraint), so callers need no null checks.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelnoDor {
    class ParsedTable {
        public bool logical = false;
        public int numberOfDBColumns = 0;
        public string tempType = "";
        public string objectType = "";
        public string tableName = "";
        public List<ParsedField> fields = new List<ParsedField>();
        public ParsedPKConstraint pkConstraint = new ParsedPKConstraint();
        public List<ParsedFKConstraint> fkConstraints = new List<ParsedFKConstraint>();

        /// <summary>
        /// Keeps only the text after the last dot, so "DB.SCH.ORDERS" gives "ORDERS" and an
        /// unqualified name comes back whole; an empty tableName gives "".
        /// </summary>
        public string GetTableName() {
            if (!string.IsNullOrEmpty(tableName)) {
                var names = tableName.Split('.');
                return names[names.Count() - 1];
            }
            return "";
        }
    }

    class ParsedField {
        public string name = "";
        public string rename = "";
        public string colType = "";
        public string colLength = "";
        public bool notNull = false;
        public string comment = "";
        public string defaultValue = "";
        public bool autoIncrement = false;
    }

    class ParsedPKConstraint {
        public bool existsOnDB = false;
        public string constraintName = "";
        public List<string> listPK = new List<string>();

        /// <summary>
        /// Joins the key columns with bare commas: ["A","B"] gives "A,B", and an empty list gives
        /// "".
        /// </summary>
        public string GetFlatFields() {
            string txt = "";
            for (int i=0; i< listPK.Count;i++) {
                txt += listPK[i];
                if (i<listPK.Count-1) {
                    txt += ",";
                }
            }
            return txt;
        }
    }

    class ParsedFKConstraint {
        public string constraintName = "";
        public string destTable = "";
        public List<ParsedReference> listRef = new List<ParsedReference>();
    }

    class ParsedReference {
        public string originColumn = "";
        public string destColumn = "";
    }
}
