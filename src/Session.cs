/*
 * Persists open query windows and chat windows for each account between runs, as one file per
 * window under the user's application-data folder. Each save first deletes the account's previous
 * files and then writes the current list, so the folder mirrors only the latest save. File names
 * carry a zero-padded 1-based position and an _Active marker for the selected window. Each read
 * enumerates those files in name order, rebuilds the objects and reports the marked position
 * through the ref argument, and all I/O errors are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using ScintillaNET;

namespace PelnoDor
{
    public class Session
    {
        public static void SaveSqlScripts(List<SqlScript> listSQLs, string account, int currentIndex)
        {
            try
            {
                // Create folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Session\" + account;
                System.IO.Directory.CreateDirectory(targetPath);

                // Delete previous sql scripts
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(targetPath);
                // Old files are removed first so that windows closed since the last save don't
                // come back on the next read.
                foreach (System.IO.FileInfo file in di.EnumerateFiles("QueryWindow_*.sql"))
                    file.Delete();

                // Save the sql scripts for the next session
                for (int i = 0; i < listSQLs.Count; i++)
                {
                    // For three scripts with currentIndex 1 this writes QueryWindow_0001.sql,
                    // QueryWindow_0002_Active.sql and QueryWindow_0003.sql, and the padding keeps
                    // name order equal to window order up to 9999 windows.
                    string filename = targetPath + @"\QueryWindow_" + (i + 1).ToString().PadLeft(4, '0') + ((i == currentIndex) ? "_Active" : "") + ".sql";
                    string query = listSQLs[i].sqlBox.Text;
                    System.IO.File.WriteAllText(filename, query);
                }
            }
            catch (Exception)
            {
            }
            return;
        }
                        
        public static List<SqlScript> ReadSqlScripts(string account, ref int currentIndex)
        {
            List<SqlScript> listSQLs = new List<SqlScript>();

            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Session\" + account;

                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(targetPath);
                int i = 0;
                // A missing account folder makes enumeration throw, which is caught and gives an
                // empty list, and a failure midway returns the scripts read so far.
                foreach (System.IO.FileInfo file in di.EnumerateFiles("QueryWindow_*.sql").OrderBy(f => f.Name))
                {
                    // currentIndex keeps the caller's value when no file carries the marker.
                    if (file.Name.Contains("Active"))
                        currentIndex = i;

                    string query = System.IO.File.ReadAllText(file.FullName);
                    
		            SqlScript sqlscript = new SqlScript();
		            sqlscript.sqlBox.Text = query;
                    // Clearing the undo history stops undo from reverting the editor to an empty
                    // window.
                    sqlscript.sqlBox.EmptyUndoBuffer();

                    EditorFormatter.Format(sqlscript.sqlBox, false, false);
                    // Set after formatting so that a freshly loaded script starts out as
                    // unmodified.
                    sqlscript.isDirty = false;

                    listSQLs.Add(sqlscript);

                    i++;
                }
            }
            catch (Exception)
            {
            }
            return listSQLs;
        }

        public static void SaveChatSessions(List<ChatGPTSession> listChatSessions, string account, int currentIndex)
        {
            try
            {
                // Create folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\ChatSession\" + account;
                System.IO.Directory.CreateDirectory(targetPath);

                // Delete previous chat sessions
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(targetPath);
                // Any extension is matched here, while ReadChatSessions looks only for .sql files
                // like those written below.
                foreach (System.IO.FileInfo file in di.EnumerateFiles("ChatWindow_*.*"))
                    file.Delete();

                // Save the chat session for the next session
                for (int i = 0; i < listChatSessions.Count; i++)
                {
                    string filename = targetPath + @"\ChatWindow_" + (i + 1).ToString().PadLeft(4, '0') + ((i == currentIndex) ? "_Active" : "") + ".sql";
                    // Each session is written in its SimpleChatGPTSession form, which
                    // ReadChatSessions deserializes and wraps back into a ChatGPTSession.
                    string messagesJson = JsonConvert.SerializeObject(new SimpleChatGPTSession(listChatSessions[i]));
                    System.IO.File.WriteAllText(filename, messagesJson);
                }
            }
            catch (Exception)
            {
            }
            return;
        }

        public static List<ChatGPTSession> ReadChatSessions(string account, ref int currentIndex)
        {
            List<ChatGPTSession> listChatSessions = new List<ChatGPTSession>();

            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\ChatSession\" + account;

                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(targetPath);
                int i = 0;
                // Ordering and Active handling match ReadSqlScripts, and a file that throws while
                // being read or converted stops the loop and returns the sessions gathered so far.
                foreach (System.IO.FileInfo file in di.EnumerateFiles("ChatWindow_*.sql").OrderBy(f => f.Name))
                {
                    if (file.Name.Contains("Active"))
                        currentIndex = i;

                    string messagesJson = System.IO.File.ReadAllText(file.FullName);

                    ChatGPTSession session = new ChatGPTSession(JsonConvert.DeserializeObject<SimpleChatGPTSession>(messagesJson));
                    listChatSessions.Add(session);

                    i++;
                }
            }
            catch (Exception)
            {
            }
            return listChatSessions;
        }

        public static bool DeleteSessions()
        {
            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\Session";

                if (!System.IO.Directory.Exists(targetPath))
                    return true;

                // Only the query-window tree is removed here, because chat sessions live in their
                // own folder.
                return Utils.RecursiveDeleteFolder(new System.IO.DirectoryInfo(targetPath));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool DeleteChatSessions()
        {
            try
            {
                // Folder
                string targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelnoDor\ChatSession";

                if (!System.IO.Directory.Exists(targetPath))
                    return true;

                return Utils.RecursiveDeleteFolder(new System.IO.DirectoryInfo(targetPath));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool DeleteAll()
        {
            // Both deletions run before their results are combined, so a failure in the first
            // doesn't skip the second.
            bool sessionDeleted = DeleteSessions();
            bool chatSessionDeleted = DeleteChatSessions();
            return sessionDeleted && chatSessionDeleted;
        }
    }
}
