/*
 * Writes a TreeView's nodes to one JSON file for each key and rebuilds them from it later. Save
 * copies the tree recursively into PersistedNode records (text, image indexes, tag as a string and
 * tooltip), adds the save time and writes the file. Load reads the file back, replaces the
 * target's nodes and gives each node its context menu from its tag, since menus are not stored.
 * Neither method lets an exception escape: Save reports nothing, and Load returns
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PelnoDor
{
    /// <summary>
    /// Keeps the object tree of an account and role on disk, under the cache folder, so a new
    /// window shows it at once and only refreshes what changed.
    /// </summary>
    public static class TreeviewPersist
    {
        /// <summary>
        /// Root of the JSON file: the save time and the top-level nodes.
        /// </summary>
        private class PersistedTree
        {
            public DateTime SavedOn;
            public List<PersistedNode> Nodes = new List<PersistedNode>();
        }

        /// <summary>
        /// Copy of one TreeNode with its children nested, so the JSON keeps the tree's shape.
        /// </summary>
        private class PersistedNode
        {
            public string Name;
            public string Text;
            public int ImageIndex;
            public int SelectedImageIndex;
            public string Tag;
            public string ToolTipText;
            public List<PersistedNode> Nodes = new List<PersistedNode>();
        }

        private static string GetFileName(string key)
        {
            // Characters that cannot appear in a file name become '_'; for example, key "a:b" is
            // stored as "a_b.json".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                key = key.Replace(c, '_');
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor", "Cache", "Tree", key + ".json");
        }

        public static void Save(string key, TreeView source)
        {
            try
            {
                // Load returns SavedOn, so the caller knows the age of the cached tree.
                PersistedTree tree = new PersistedTree { SavedOn = DateTime.Now };
                foreach (TreeNode tn in source.Nodes)
                {
                    tree.Nodes.Add(ToPersisted(tn));
                }
                string fileName = GetFileName(key);
                // Creates the cache folders if they are missing, which a first save needs before
                // it can write.
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.WriteAllText(fileName, JsonConvert.SerializeObject(tree));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the time the tree was saved, or DateTime.MinValue when there is no readable cache
        /// (the target is then left as it was). Menus are re-attached by tag: folders and branches
        /// (".X") get branchMenu, tables and views tableMenu, procedures and functions procMenu.
        /// </summary>
        public static DateTime Load(string key, TreeView target, ContextMenuStrip branchMenu, ContextMenuStrip tableMenu, ContextMenuStrip procMenu)
        {
            try
            {
                string fileName = GetFileName(key);
                if (!File.Exists(fileName))
                {
                    return DateTime.MinValue;
                }
                // A file holding only "null" gives a null tree; the next loop then throws and the
                // catch returns DateTime.MinValue.
                PersistedTree tree = JsonConvert.DeserializeObject<PersistedTree>(File.ReadAllText(fileName));
                // Clearing happens only after the file has been read and parsed.
                target.Nodes.Clear();
                foreach (PersistedNode pn in tree.Nodes)
                {
                    target.Nodes.Add(ToTreeNode(pn, branchMenu, tableMenu, procMenu));
                }
                return tree.SavedOn;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        private static PersistedNode ToPersisted(TreeNode tn)
        {
            PersistedNode pn = new PersistedNode
            {
                Name = tn.Name,
                Text = tn.Text,
                ImageIndex = tn.ImageIndex,
                SelectedImageIndex = tn.SelectedImageIndex,
                Tag = tn.Tag?.ToString(),
                ToolTipText = tn.ToolTipText
            };
            foreach (TreeNode child in tn.Nodes)
            {
                pn.Nodes.Add(ToPersisted(child));
            }
            return pn;
        }

        private static TreeNode ToTreeNode(PersistedNode pn, ContextMenuStrip branchMenu, ContextMenuStrip tableMenu, ContextMenuStrip procMenu)
        {
            TreeNode tn = new TreeNode(pn.Text, pn.ImageIndex, pn.SelectedImageIndex)
            {
                Name = pn.Name,
                Tag = pn.Tag,
                ToolTipText = pn.ToolTipText
            };
            // A tag whose type matches none of the three cases leaves the node with no context
            // menu.
            string type = Utils.RemoveMetadata(pn.Tag ?? "");
            if (type.StartsWith("."))
            {
                tn.ContextMenuStrip = branchMenu;
            }
            else if (type == "TABLE" || type == "VIEW")
            {
                tn.ContextMenuStrip = tableMenu;
            }
            else if (type == "PROCEDURE" || type == "FUNCTION")
            {
                tn.ContextMenuStrip = procMenu;
            }
            // Children are rebuilt depth first and get menus by the same rules.
            foreach (PersistedNode child in pn.Nodes)
            {
                tn.Nodes.Add(ToTreeNode(child, branchMenu, tableMenu, procMenu));
            }
            return tn;
        }
    }
}
