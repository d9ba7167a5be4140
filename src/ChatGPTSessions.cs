/*
 * Holds the state of one ChatGPT query session in two forms. ChatGPTSession keeps live WinForms
 * and Scintilla controls. SimpleChatGPTSession keeps the same data as plain strings and a string
 * list that a JSON serializer can handle. Each class has a constructor that takes the other, so a
 * session can be flattened for saving and rebuilt into controls later; only the list box items and
 * the editor text move between controls and plain values. GetQueryBeginning supplies the opening
 * prompt words for a statement type when a session is created with getBegin set.
 */
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PelnoDor {
    /// <summary>
    /// Contains all current session details for a ChatGPT request
    /// </summary>
    public class ChatGPTSession {
        // Captured object listbox from ChatGPTForm
        public ListBox listObjects = new ListBox();
        // Current query type for query input
        public string statementType = "SELECT";
        // Current query input
        public string queryInput = "";
        // Elapsed time from last query
        public string elapsedTime = "";
        /// <summary>
        /// Editor control for the generated SQL; only its Text is carried over to
        /// SimpleChatGPTSession, so no other editor state survives a round trip.
        /// </summary>
        public Scintilla showSQL = new Scintilla();

        /// <summary>
        /// Leaves queryInput empty and statementType at its "SELECT" default.
        /// </summary>
        public ChatGPTSession() {
            // Init query box
            EditorFormatter.Format(showSQL, false, false);
        }

        /// <summary>
        /// With getBegin true the query starts with the prefix for the default "SELECT" type,
        /// "Write a query that returns "; with false it stays empty.
        /// </summary>
        public ChatGPTSession(bool getBegin) {
            // Init query box
            EditorFormatter.Format(showSQL, false, false);

            queryInput = GetQueryBeginning(statementType, getBegin);
        }

        /// <summary>
        /// Every field is copied as it stands, so statementType takes the simple session's value
        /// even when that value is empty, and the editor is formatted before its text is assigned.
        /// </summary>
        public ChatGPTSession(SimpleChatGPTSession simpleChatSession) {
            // Init query box
            EditorFormatter.Format(showSQL, false, false);

            // Copy object list to control
            listObjects.Items.AddRange(simpleChatSession.listObjects.ToArray());

            statementType = simpleChatSession.statementType;
            queryInput = simpleChatSession.queryInput;
            elapsedTime = simpleChatSession.elapsedTime;
            showSQL.Text = simpleChatSession.showSQL;
        }

        /// <summary>
        /// Returns "" when getBegin is false, and also when statementType matches no case, because
        /// queryInput starts empty and no default branch sets it. Matching is exact and
        /// case-sensitive, so "select" gives "" while "SELECT" gives "Write a query that returns ".
        /// </summary>
        public static String GetQueryBeginning(string statementType, bool getBegin) {
            if (getBegin == false) {
                return "";
            }
            else {
                string queryInput = "";

                switch (statementType) {
                    case "SELECT":
                        queryInput = "Write a query that returns ";
                        break;
                    case "INSERT":
                        queryInput = "Write an Insert statement for table ";
                        break;
                    case "UPDATE":
                        queryInput = "Write an Update statement to modify table ";
                        break;
                    case "DELETE":
                        queryInput = "Write a Delete statement to remove records from table ";
                        break;
                    case "CREATE OR REPLACE PROCEDURE":
                        queryInput = "Write a Store Procedure in Javascript that ";
                        break;
                    case "CREATE OR REPLACE TABLE":
                        queryInput = "Replace table ";
                        break;
                    case "CREATE TABLE":
                        queryInput = "Create a table for ";
                        break;
                    case "CREATE OR REPLACE VIEW":
                        queryInput = "Replace view ";
                        break;
                    case "CREATE VIEW":
                        queryInput = "Create a view for ";
                        break;
                    case "CREATE OR REPLACE MATERIALIZED VIEW":
                        queryInput = "Create a materialized view for ";
                        break;
                    case "ALTER TABLE":
                        queryInput = "Modify the structure of table ";
                        break;
                }

                return queryInput;
            }
        }
    }

    /// <summary>
    /// Serializable version of ChatGPTSession
    /// </summary>
    public class SimpleChatGPTSession {
        // Captured object list
        public List<String> listObjects = new List<String>();
        // Current query type for query input
        public string statementType = "";
        // Current query input
        public string queryInput = "";
        // Elapsed time from last query
        public string elapsedTime = "";
        /// <summary>
        /// Plain text of the SQL editor.
        /// </summary>
        public string showSQL = "";

        /// <summary>
        /// Gives a deserializer a parameterless constructor; all fields keep their defaults,
        /// including an empty statementType.
        /// </summary>
        public SimpleChatGPTSession() { }

        public SimpleChatGPTSession(ChatGPTSession chatSession) {
            // Cast<string> throws InvalidCastException if any list box item is not a string, so
            // only strings may be added to listObjects.
            listObjects = chatSession.listObjects.Items.Cast<string>().ToList();
            statementType = chatSession.statementType;
            queryInput = chatSession.queryInput;
            elapsedTime = chatSession.elapsedTime;
            showSQL = chatSession.showSQL.Text;
        }
    }
}
