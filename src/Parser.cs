/*
 * Reads and rewrites SQL text with regular expressions. It parses table DDL into a ParsedTable,
 * qualifies object names in CREATE statements with a database and schema, splits scripts into
 * statements, converts quoted routine bodies to $$ bodies, and inspects FROM and JOIN targets of
 * queries. Every method is static and keeps no state, so calls need no order. The qualifying and
 * schema-reading methods try patterns from most to least qualified within each quoting style and
 * stop at the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PelnoDor {

    class Parser {
        /// <summary>
        /// Works on a whitespace-flattened copy. The header regex yields the temp kind, object
        /// type, name and column list. Commas outside parentheses then become '@', so "a
        /// number(10,2), b int" splits into "a number(10,2)" and "b int". Items starting with
        /// constraint, primary key or foreign key feed the key lists; every other item is tried as
        /// a column and dropped if the column pattern fails.
        /// </summary>
        static public ParsedTable ParseTableDefinition(string definition) {
            ParsedTable parsedTable = new ParsedTable();

            //No pegue el DDL de una tabla
            if (String.IsNullOrWhiteSpace(definition)) {
                // Blank input yields a ParsedTable with an empty name, no fields and no keys.
                return parsedTable;
            }

            RegexOptions flags = RegexOptions.None;
            flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            //Genero un texto con saltos de línea y doble espacio removidos
            definition = Regex.Replace(definition, @"(\r|\n)+|( )+", " ").Trim();


            //Busco el encabezado
            Match match = Regex.Match(definition, @"(create)( or replace)?( temp(?:orary)?| local temp(?:orary)?| global temp(?:orary)?| volatile| transient)? (table|view)( if not exists)?(.+?\(|.+?as)(.+\))?", flags);

            // Group 3 is the optional temp keyword: any variant containing TEMP, and VOLATILE, map
            // to TEMPORARY, and TRANSIENT maps to TRANSIENT. A plain CREATE TABLE leaves tempType
            // empty.
            if (match.Groups[3].Success) {
                string temp = match.Groups[3].Value;
                if (temp.ToUpper().Contains("TEMP") || temp.ToUpper().Contains("VOLATILE")) {
                    parsedTable.tempType = "TEMPORARY";
                } else if (temp.ToUpper().Contains("TRANSIENT")) {
                    parsedTable.tempType = "TRANSIENT";
                } 
            }

            parsedTable.objectType = match.Groups[4].ToString().ToUpper();
            // Group 6 is lazy text ending at the first '(' that follows, so "create table db.s.t
            // (a int)" gives " db.s.t (". Dropping '(' and trimming leaves "db.s.t".
            parsedTable.tableName = match.Groups[6].ToString().Replace("(", "").Trim();

            // Group 7 runs greedily to the last ')', so it holds the whole column list, nested
            // parentheses such as varchar(10) included, plus the parenthesis that closes it.
            string text = match.Groups[7].ToString();

            if (!String.IsNullOrEmpty(text)) {
                // Drops that closing ')', so "a int, b varchar(10))" becomes "a int, b
                // varchar(10)"; an absent group stays empty.
                text = text.Substring(0, text.Length - 1);
            }

            //Intercambia ',' por '@' en todos los campos, excepto en las expresiones numericas. Es (,) seguido de un par de parentesis 
            text = Regex.Replace(text, @",\s*(?![^()]*\))", "@");

            //Separo por @ para obtener cada uno de los campos
            foreach (string field in text.Split('@')) {

                //Quito espacios extra
                string txt = field.Trim();

                //Busco si es una definición de campo
                if (txt.StartsWith("constraint", StringComparison.OrdinalIgnoreCase) || txt.StartsWith("primary key", StringComparison.OrdinalIgnoreCase) || txt.StartsWith("foreign key", StringComparison.OrdinalIgnoreCase)) {

                    //Busco los FK constraints
                    match = Regex.Match(txt, @"(constraint)?( ?\w+)?( ?foreign key)( ?\(.+?\))( ?references)( \w+[.]\w+[.]\w+)( ?\(.+?\))( not enforced)?", flags);

                    // Matches only when the referenced table is written as three dotted parts.
                    // Group 2 is the name after CONSTRAINT and is empty when the item starts with
                    // FOREIGN KEY. Groups 4 and 7 are the parenthesised column lists.
                    if (match.Success) {
                        string constraintName = match.Groups[2].Value.Trim();
                        string[] listOrigColumns = match.Groups[4].Value.Replace("(", "").Replace(")", "").Split(',');
                        string destTable = match.Groups[6].Value.Trim();
                        string[] listDestColumns = match.Groups[7].Value.Replace("(", "").Replace(")", "").Split(',');

                        ParsedFKConstraint fkc = new ParsedFKConstraint();
                        fkc.constraintName = constraintName;
                        fkc.destTable = destTable;
                        parsedTable.fkConstraints.Add(fkc);

                        // Columns are paired by position, so "(a,b) references d.s.t (x,y)" gives
                        // a to x and b to y. A referenced list shorter than the origin list makes
                        // listDestColumns[j] throw IndexOutOfRangeException.
                        for (int j = 0; j < listOrigColumns.Length; j++) {
                            ParsedReference r = new ParsedReference();
                            r.originColumn = listOrigColumns[j].Trim();
                            r.destColumn = listDestColumns[j].Trim();
                            fkc.listRef.Add(r);
                        }
                    }


                    //Busco los PK constraints
                    match = Regex.Match(txt, @"(constraint)?( ?\w+)?( ?primary key)( ?\(.+?\))( not enforced)?", flags);
                    // The same item is also tried as a primary key, since a CONSTRAINT item may be
                    // either kind. Only text containing PRIMARY KEY matches, and each match
                    // appends to the single listPK and overwrites its name.
                    if (match.Success) {
                        parsedTable.pkConstraint.constraintName = match.Groups[2].Value.Trim();
                        // existsOnDB becomes true only here, so it records whether the DDL
                        // declared a primary key at all.
                        parsedTable.pkConstraint.existsOnDB = true;
                        string[] listCol = match.Groups[4].Value.Replace("(", "").Replace(")", "").Split(',');
                        for (int j = 0; j < listCol.Length; j++) {
                            parsedTable.pkConstraint.listPK.Add(listCol[j].Trim());
                        }

                    }

                } else {
                    // Busco un campo con columnWidth o sin él
                    string quoteFlag = "\"";
                    // The column is a word or a double-quoted name, then a type word and an
                    // optional "(n)" or "(n,m)" with no spaces inside. NOT NULL, COMMENT '...',
                    // DEFAULT and AUTOINCREMENT may follow, in that order. "ID number(38,0) not
                    // null autoincrement" gives ID, number, (38,0), the NOT NULL flag and the
                    // autoincrement flag.
                    match = Regex.Match(txt, @"(\w+|"+ quoteFlag + ".+" + quoteFlag + ") (\\w+)(\\(\\d+\\)|\\(\\d+,\\d+\\))?( not null)?(\\w+)*( comment ('.*'))?( default (.*))?( autoincrement)?", flags);

                    if (match.Success) {
                        ParsedField parsedField = new ParsedField();
                        parsedField.name = match.Groups[1].Value.Trim();
                        parsedField.colType = match.Groups[2].Value.Trim();
                        // Only the digits stay, so "(38,0)" is stored as "38,0" and a type without
                        // a length gives "".
                        parsedField.colLength = match.Groups[3].Value.Replace("(", "").Replace(")", "").Trim();
                        parsedField.notNull = !String.IsNullOrEmpty(match.Groups[4].Value);
                        // Group 7 still carries its enclosing single quotes. Every single quote is
                        // removed, including any inside the comment text.
                        parsedField.comment = match.Groups[7].Value.Trim().Replace("\'", "");
                        parsedField.defaultValue = match.Groups[9].Value.Trim();
                        // Group 10 is optional, so Success tells whether AUTOINCREMENT was
                        // present.
                        parsedField.autoIncrement = match.Groups[10].Success;
                        parsedTable.fields.Add(parsedField);
                        // Counts only items that matched the column pattern, so it stays equal to
                        // fields.Count.
                        parsedTable.numberOfDBColumns++;
                    }
                    
                }
            }

            return parsedTable;
        }

        /// <summary>
        /// Quoted forms are checked before unquoted ones. Three parts leave ddl untouched, two
        /// parts keep their own schema and gain database, and one part gains database and
        /// defaultSchema. Quoted results quote each part; unquoted ones add a space before '('.
        /// With D and X, "create procedure s.p(x int)" becomes "create procedure D.s.p (x int)".
        /// </summary>
        static public string GetFullyQualifiedDDLProcOrFunc(string ddl, string database, string defaultSchema) {
            string type = "";
            string tableName = "";
            string fullyTableName;
            Match match;

            RegexOptions flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            //Create procedure| function database.schema.tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?""(\w+)""\.""(\w+)""\.""(\w+)""[ \t\n\r]*\(", flags);

            if (match.Success) {
                return ddl;
            }

            //Create procedure| function schema.tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?""(\w+)""\.""(\w+)""[ \t\n\r]*\(", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                // The schema written in the DDL replaces the defaultSchema argument in the rebuilt
                // name.
                defaultSchema = match.Groups[2].Value;
                tableName = match.Groups[3].Value;

                //Genero el nombre completo
                fullyTableName = "\"" + database + "\"" + "." + "\"" + defaultSchema + "\"" + "." + "\"" + tableName + "\"";

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(procedure|function)[ \t\n\r]+?""(\w+)""\.""(\w+)""[ \t\n\r]*\(", flags);
                // Replace rewrites every match in ddl, not only the first, and keeps the keyword
                // in the case it was written.
                ddl = bl.Replace(ddl, type + " " + fullyTableName + "(");

                //Entrego resultado
                return ddl;
            }

            //Create procedure| function tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?""(\w+)""[ \t\n\r]*\(", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                tableName = match.Groups[2].Value;

                //Genero el nombre completo
                fullyTableName = "\"" + database + "\"" + "." + "\"" + defaultSchema + "\"" + "." + "\"" + tableName + "\"";

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(procedure|function)[ \t\n\r]+?""(\w+)""[ \t\n\r]*\(", flags);
                ddl = bl.Replace(ddl, type + " " + fullyTableName + "(");

                //Entrego resultado
                return ddl;
            }

            //Create procedure| function database.schema.tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?(\w+)\.(\w+)\.(\w+)\b[ \t\n\r]+?\(", flags);

            // This unquoted three-part check needs at least one whitespace character before '(',
            // unlike the two- and one-part checks that follow.
            if (match.Success) {
                return ddl;
            }

            //Create procedure| function schema.tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?(\w+)\.(\w+)\b[ \t\n\r]*\(", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                defaultSchema = match.Groups[2].Value;
                tableName = match.Groups[3].Value;

                //Genero el nombre completo
                fullyTableName = database + "." + defaultSchema + "." + tableName;

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(procedure|function)[ \t\n\r]+?(\w+)\.(\w+)\b[ \t\n\r]*\(", flags);
                ddl = bl.Replace(ddl, type + " " + fullyTableName + " (");

                //Entrego resultado
                return ddl;
            }

            //Create procedure| function tableName
            match = Regex.Match(ddl, @"\b(procedure|function)[ \t\n\r]+?(\w+)\b[ \t\n\r]*\(", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                tableName = match.Groups[2].Value;

                //Genero el nombre completo
                fullyTableName = database + "." + defaultSchema + "." + tableName;

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(procedure|function)[ \t\n\r]+?(\w+)\b[ \t\n\r]*\(", flags);
                ddl = bl.Replace(ddl, type + " " + fullyTableName + " (");

                //Entrego resultado
                return ddl;
            }

            return ddl;
        }

        /// <summary>
        /// Appending ';' when it is missing lets the last statement match, since every match must
        /// end at a semicolon. The pattern lazily consumes block and // comments, quoted strings
        /// with backslash escapes, and runs of other characters. Semicolons inside comments or
        /// quotes therefore never split: "select 'a;b'; select 1" gives "select 'a;b';" and "select
        /// 1;".
        /// </summary>
        static public List<string> SplitStatements(string statements) {
            statements = statements.Trim();
            if (!statements.EndsWith(";")) {
                statements += ";";
            }
            MatchCollection mc = Regex.Matches(statements, @"
                 ((?:
                    (?:
                        (?: /\* [^*]* \*+ (?: [^/*] [^*]* \*+ )* /    )      
                    |                 
                        (?: // (?: [^\\] | \\\n? )*? \n             )
                    )
                |
                    (?: "" (?:\\. | [^""\\] )* ""                   
                    |   ' (?:\\. | [^'\\] )*   '                      
                    |   . [^/""'\\;] *                              
                    )
                ) *? 
                )
                (;)               
                ", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            List<string> list = new List<string>();

            foreach (Match m in mc) {
                string st = m.Value.Trim();
                // A match that is only ';', as produced by ";;", is skipped; all other statements
                // keep their own terminating ';'.
                if (!st.Equals(";")) {
                    list.Add(st);
                }
                    
            }
            return list;
        }

        /// <summary>
        /// Finds AS '...' followed by ';', with an optional EXECUTE AS CALLER or OWNER before it,
        /// and hands each match to ReplaceToken. The greedy body runs to the last quote before
        /// optional whitespace and a semicolon, so doubled quotes stay inside it: "as 'select
        /// ''a''' ;" becomes "as $$select 'a'$$;".
        /// </summary>
        static public string GetDollarSymbolProcedureOrFunction(string code) {
            //Busco el encabezado
            RegexOptions flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            Regex regex = new Regex(@"(execute[ \t\r\n]+as[ \t\r\n]+(?:caller|owner)[ \t\r\n]+)?(as[ \t\r\n]+)'(.*)'[ \t\r\n]*(;)", flags);

            MatchEvaluator me = new MatchEvaluator(ReplaceToken);
            return regex.Replace(code, me);
        }

        private static string ReplaceToken(Match m) {
            // Keeps the EXECUTE AS text (empty when absent) and the AS. Each doubled quote becomes
            // one, and any whitespace between the closing quote and ';' is dropped.
            return m.Groups[1].Value + m.Groups[2].Value + "$$" + m.Groups[3].Value.Replace("''", "'") + "$$" + m.Groups[4].Value;
        }

        /// <summary>
        /// Unquoted patterns run first. They cannot match a name that starts with a double quote,
        /// so quoted names fall through to the later checks. IF NOT EXISTS is captured and written
        /// back: with D and S, "create table if not exists t (a int)" becomes "create table if not
        /// exists D.S.t (a int)".
        /// </summary>
        static public string GetFullyQualifiedDDLTableOrView(string ddl, string database, string defaultSchema) {
            string type = "";
            string tableOrViewName = "";
            string ifNotExists = "";
            string fullyTableName;
            Match match;

            RegexOptions flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            //table|view database.schema.tableName
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\.(\w+)\.(\w+)\b", flags);

            if (match.Success) {
                return ddl;
            }

            //Create table|view schema.tableName
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\.(\w+)\b", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                ifNotExists = match.Groups[2].Value;
                // The schema written in the DDL overrides defaultSchema.
                defaultSchema = match.Groups[3].Value;
                tableOrViewName = match.Groups[4].Value;

                //Genero el nombre completo
                fullyTableName = database + "." + defaultSchema + "." + tableOrViewName;

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\.(\w+)\b", flags);
                // Every match in ddl is rewritten. The space before IF NOT EXISTS is added only
                // when that clause was present.
                ddl = bl.Replace(ddl, type + (String.IsNullOrEmpty(ifNotExists) ? "" :" " + ifNotExists) + " " + fullyTableName);

                //Entrego resultado
                return ddl;
            }

            //Create table|view tableName
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\b", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                ifNotExists = match.Groups[2].Value;
                tableOrViewName = match.Groups[3].Value;

                //Genero el nombre completo
                fullyTableName = database + "." + defaultSchema + "." + tableOrViewName;

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\b", flags);
                ddl = bl.Replace(ddl, type + (String.IsNullOrEmpty(ifNotExists) ? "" : " " + ifNotExists) + " " + fullyTableName);

                //Entrego resultado con el database y esquema por defecto
                return ddl;
            }

            //table|view "BASE".”ESQUEMA”.”TABLA”
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""\.""(\w+)""\.""(\w+)""", flags);

            if (match.Success) {
                return ddl;
            }

            //Create table|view "schema"."tableName"
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""\.""(\w+)""", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                ifNotExists = match.Groups[2].Value;
                defaultSchema = match.Groups[3].Value;
                tableOrViewName = match.Groups[4].Value;

                //Genero el nombre completo
                fullyTableName = "\"" + database + "\"" + "." + "\"" + defaultSchema + "\"" + "." + "\"" +tableOrViewName + "\"";

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""\.""(\w+)""", flags);
                // Each of the three parts is wrapped in double quotes, matching the quoted input.
                ddl = bl.Replace(ddl, type + (String.IsNullOrEmpty(ifNotExists) ? "" : " " + ifNotExists) + " " + fullyTableName);

                //Entrego resultado con el database y esquema por defecto
                return ddl;
            }

            //Create table|view "tableName"
            match = Regex.Match(ddl, @"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""", flags);

            if (match.Success) {

                type = match.Groups[1].Value;
                ifNotExists = match.Groups[2].Value;
                tableOrViewName = match.Groups[3].Value;

                //Genero el nombre completo
                fullyTableName = "\"" + database + "\"" + "." + "\"" + defaultSchema + "\"" + "." + "\"" + tableOrViewName + "\"";

                //Reemplazo nombre de tabla, dejando en su lugar su nombre cuaplificado, respetando el resto
                Regex bl = new Regex(@"\b(table|view)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""", flags);
                ddl = bl.Replace(ddl, type + (String.IsNullOrEmpty(ifNotExists) ? "" : " " + ifNotExists) + " " + fullyTableName);

                //Entrego resultado con el database y esquema por defecto
                return ddl;
            }


            return ddl;
        }

        /// <summary>
        /// Collects distinct FROM and JOIN targets: three-part names first in order of appearance,
        /// then two-part names prefixed with database. One-part names are not collected. Each name
        /// passes through Utils.RemoveQuotesWhenNotNeeded and is upper-cased unless it ends in a
        /// double quote; duplicates are compared after that step.
        /// </summary>
        static public List<string> GetSourcesFromStatement(string statement, string database) {
            List<string> listSources = new List<string>();

            RegexOptions flags = RegexOptions.None;
            flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            Regex regex1 = new Regex(@"\b(from|join)[ \t\r\n]+(""?\w+""?\.""?\w+""?\.""?\w+""?)", flags);
            // Requiring whitespace after the name keeps three-part names out, since "a.b" there is
            // followed by '.'. It also means a two-part name at the very end of the statement is
            // missed.
            Regex regex2 = new Regex(@"\b(from|join)[ \t\r\n]+(""?\w+""?\.""?\w+""?[ \t\r\n]+)", flags);
            MatchCollection mc1 = regex1.Matches(statement);
            MatchCollection mc2 = regex2.Matches(statement);

            for (int m = 0; m < mc1.Count; m++) {
                string fullyTable = mc1[m].Groups[2].Value;
                fullyTable = Utils.RemoveQuotesWhenNotNeeded(fullyTable);
                if (!fullyTable.EndsWith("\"")) {
                    fullyTable = fullyTable.ToUpper();
                }
                if (!listSources.Contains(fullyTable)) {
                    listSources.Add(fullyTable);
                }
            }

            for (int m = 0; m < mc2.Count; m++) {
                string fullyTable = database + "." + mc2[m].Groups[2].Value.Trim();
                fullyTable = Utils.RemoveQuotesWhenNotNeeded(fullyTable);
                if (!fullyTable.EndsWith("\"")) {
                    fullyTable = fullyTable.ToUpper();
                }
                if (!listSources.Contains(fullyTable)) {
                    listSources.Add(fullyTable);
                }
            }

            return listSources;
        }

        /// <summary>
        /// Returns true only for SELECT [DISTINCT] [TOP n] * FROM with exactly one FROM or JOIN
        /// target. With database D and schema S, "select * from t" sets fullyTable to the processed
        /// form of "D.S.t". A join adds a second target and gives false, and on any false result
        /// fullyTable stays "".
        /// </summary>
        static public bool StatementIsSuitableForEdition(string statement, string database, string schema, out string fullyTable) {
            fullyTable = "";

            RegexOptions flags = RegexOptions.None;
            flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            // The star must be followed by exactly one whitespace character and then FROM, so a
            // column list fails here.
            Regex regex2 = new Regex(@"\b(select)([ \t\r\n]+distinct)?([ \t\r\n]+top[ \t\r\n]+\d+)?[ \t\r\n]+\*[ \t\r\n](from)\b", flags);
            Match m2 = regex2.Match(statement);
            if (!m2.Success) {
                return false;
            }


            Regex regex1 = new Regex(@"\b(from|join)[ \t\r\n]+(""?\w+""?\.""?\w+""?\.""?\w+""?)", flags);
            // The \b(?!\.) endings stop the two- and one-part patterns from matching a prefix of a
            // longer dotted name, so each target is counted by just one of the three patterns.
            Regex regex2b = new Regex(@"\b(from|join)[ \t\r\n]+(""?\w+""?\.""?\w+""?)\b(?!\.)", flags);
            Regex regex3 = new Regex(@"\b(from|join)[ \t\r\n]+(""?\w+""?)\b(?!\.)", flags);

            MatchCollection mc1 = regex1.Matches(statement);
            MatchCollection mc2 = regex2b.Matches(statement);
            MatchCollection mc3 = regex3.Matches(statement);

            if ((mc1.Count + mc2.Count + mc3.Count) !=1) {
                return false;
            }

            for (int m = 0; m < mc1.Count; m++) {
                fullyTable = mc1[m].Groups[2].Value;
                fullyTable = Utils.RemoveQuotesWhenNotNeeded(fullyTable);
                if (!fullyTable.EndsWith("\"")) {
                    fullyTable = fullyTable.ToUpper();
                }
            } 

            for (int m = 0; m < mc2.Count; m++) {
                fullyTable = database + "." + mc2[m].Groups[2].Value.Trim();
                fullyTable = Utils.RemoveQuotesWhenNotNeeded(fullyTable);
                if (!fullyTable.EndsWith("\"")) {
                    fullyTable = fullyTable.ToUpper();
                }
            }

            for (int m = 0; m < mc3.Count; m++) {
                // A one-part name gets both database and schema, giving a three-part name like the
                // other branches.
                fullyTable = database + "." + schema + "." + mc3[m].Groups[2].Value.Trim();
                fullyTable = Utils.RemoveQuotesWhenNotNeeded(fullyTable);
                if (!fullyTable.EndsWith("\"")) {
                    fullyTable = fullyTable.ToUpper();
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces every dotted name with its last part, trying the three-part prefix first, so
        /// "select x.a from db.s.t x" becomes "select a from t x". Column qualifiers are stripped
        /// too. (?!\d) stops a match from starting on a digit, so a number such as 1.5 is left
        /// intact.
        /// </summary>
        static public string RemoveDatabaseAndSchemaFromStatement(string statement) {
            RegexOptions flags = RegexOptions.None;
            flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;
                      
            //La tabla o vista incluye la base y el schema
            Regex regex1 = new Regex(@"(?!\d)(""?\w+""?\.""?\w+""?\.|""?\w+""?\.)(""?\w+""?)", flags);

            return regex1.Replace(statement, "$2"); ;
        }

        /// <summary>
        /// Returns the database and schema named after TABLE, VIEW, PROCEDURE, FUNCTION or FROM in
        /// the first pattern that matches. It tries unquoted three- and two-part names, then quoted
        /// ones. A two-part name pairs defaultDatabase with its schema, and no match gives both
        /// defaults: "select * from s.t" with D and S gives D and s.
        /// </summary>
        static public DBQualification GetSchema(string defaultDatabase, string defaultSchema, string sqlStatement) {
            // q is a single double-quote character, which lets the last part be quoted in the
            // unquoted patterns.
            string q = @"""";
            Match match;

            RegexOptions flags = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            //table|view|procedure|function database.schema.table|view
            match = Regex.Match(sqlStatement, @"\b(table|view|procedure|function|from)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\.(\w+)\.(\w+|" + q + @"\w+" + q + @")", flags);

            if (match.Success) {
                return new DBQualification(match.Groups[3].Value, match.Groups[4].Value);
            }

            //Create table schema.tableName
            match = Regex.Match(sqlStatement, @"\b(table|view|procedure|function|from)[ \t\n\r]*(if not exists)?[ \t\n\r]+?(\w+)\.(\w+|" + q + @"\w+" + q + @")", flags);

            if (match.Success) {
                return new DBQualification(defaultDatabase, match.Groups[3].Value);
            }

            //table|view|procedure|function database.schema.table|view
            match = Regex.Match(sqlStatement, @"\b(table|view|procedure|function|from)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""\.""(\w+)""\.""(\w+)""", flags);

            if (match.Success) {
                return new DBQualification(match.Groups[3].Value, match.Groups[4].Value);
            }

            //Create table schema.tableName
            match = Regex.Match(sqlStatement, @"\b(table|view|procedure|function|from)[ \t\n\r]*(if not exists)?[ \t\n\r]+?""(\w+)""\.""(\w+)""", flags);

            if (match.Success) {
                return new DBQualification(defaultDatabase, match.Groups[3].Value);
            }

            return new DBQualification(defaultDatabase, defaultSchema);
        }
    }
}
