/*
 * Describes one table for display and editing: its dot-separated three-part name and optional
 * rename, flags for new and deleted states, display options, the primary key read from the
 * database, a replacement primary key and its foreign keys. The replacement key takes over
 * whenever it has columns or is marked deleted, and IsColumnPK and GetColumnDecoration both apply
 * that rule. The name helpers and Rename take the third dot-separated part as the table name. The
 * caption, pen, brush and icon helpers choose MindFusion styling from the flags, and the whole
 * object round-trips through System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace PelnoDor
{
    public class TableNodeMetadata
    {
        public bool IsRefreshing { get; set; }
        public bool Logical { get; set; }
        public bool LogicalDeletion { get; set; }
        public string FullyQualifiedName { get; set; }
        public string TempType { get; set; }
        public string FullyQualifiedRename { get; set; }
        public bool ApplyOuterJoin { get; set; }
        public bool AddCountStar { get; set; }
        public DateTime LastRead { get; set; }
        public TablePKConstraint PKConstraint { get; set; }
        public TablePKConstraint PKNewConstraint { get; set; }
        public List<TableFKConstraint> FKConstraints { get; set; }
        public int NumberOfDBColumns { get; set; }

        public TableNodeMetadata()
        {
            IsRefreshing = false;
            Logical = false;
            LogicalDeletion = false;
            FullyQualifiedName = "";
            FullyQualifiedRename = "";
            TempType = "";
            ApplyOuterJoin = false;
            AddCountStar = false;
            LastRead = DateTime.MinValue;
            PKConstraint = new TablePKConstraint();
            PKNewConstraint = new TablePKConstraint();
            FKConstraints = new List<TableFKConstraint>();
            NumberOfDBColumns = 0;
        }

        /// <summary>
        /// With onlyFullPK false, any key column counts; with it true, only the column of a
        /// one-column key does. For a key of A and B, column A gives true normally and false with
        /// onlyFullPK; for a key of A alone, both give true. Matching is exact and case-sensitive.
        /// </summary>
        public bool IsColumnPK(string column, bool onlyFullPK = false)
        {
            TablePKConstraint pk;

            // A replacement key marked deleted wins even with no columns, so every column then
            // reports as not a key.
            if (PKNewConstraint.ListPK.Count > 0 || PKNewConstraint.LogicalDeletion)
            {
                pk = PKNewConstraint;
            }
            else
            {
                pk = PKConstraint;
            }

            if (pk.ListPK.Contains(column))
            {
                if (!onlyFullPK) return true;

                if (pk.ListPK.Count == 1) return true;
            }

            return false;
        }

        /// <summary>
        /// Sets all three outputs on every path. Key columns get a bold font, plus a dark blue
        /// brush and the logicalKey icon when the replacement key applies, or no brush and the key
        /// icon otherwise. Other columns get a regular font and no icon or brush. A new Font is
        /// made on each call.
        /// </summary>
        public void GetColumnDecoration(string column, System.Windows.Forms.ImageList imageList, System.Drawing.Font font, ref System.Drawing.Image image, ref System.Drawing.Font textBold, ref MindFusion.Drawing.Brush textColor)
        {
            TablePKConstraint pk;

            if (PKNewConstraint.ListPK.Count > 0 || PKNewConstraint.LogicalDeletion)
            {
                pk = PKNewConstraint;
            }
            else
            {
                pk = PKConstraint;
            }

            if (pk.ListPK.Contains(column))
            {
                // Reference comparison, true only when the choice above took PKNewConstraint.
                if (pk == PKNewConstraint)
                {
                    textColor = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
                    image = imageList.Images["logicalKey"];
                }
                else
                {
                    textColor = null;
                    image = imageList.Images["key"];
                }

                textBold = new System.Drawing.Font(font, System.Drawing.FontStyle.Bold);
            }
            else
            {
                textColor = null;
                image = null;
                textBold = new System.Drawing.Font(font, System.Drawing.FontStyle.Regular);
            }
        }

        /// <summary>
        /// Precedence is deleted, then new, then renamed, all in bold markup. The name shown comes
        /// from GetTableName, so a renamed table shows its new name with the ren suffix.
        /// </summary>
        public string GetTableCaption()
        {
            if (LogicalDeletion)
            {
                return "<b>" + this.GetTableName() + " (del)</b>";
            }
            else if (Logical)
            {
                return "<b>" + this.GetTableName() + " (new)</b>";
            }
            else if (!string.IsNullOrEmpty(FullyQualifiedRename))
            {
                return "<b>" + this.GetTableName() + " (ren)</b>";
            }
            else
            {
                return "<b>" + this.GetTableName() + "</b>";
            }
        }

        /// <summary>
        /// Pen and captionBrush are set only for deleted or new tables, and a rename changes just
        /// the brush; in other cases the caller's values are left as passed. Caption is always set.
        /// </summary>
        public void GetTableDecoration(ref MindFusion.Drawing.Pen pen, ref MindFusion.Drawing.Brush captionBrush, ref string caption)
        {
            if (LogicalDeletion)
            {
                pen = new MindFusion.Drawing.Pen(System.Drawing.Color.DarkRed);
                captionBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.DarkRed);
            }
            else if (Logical)
            {
                pen = new MindFusion.Drawing.Pen(System.Drawing.Color.DarkBlue);
                captionBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
            }
            else if (!string.IsNullOrEmpty(FullyQualifiedRename))
            {
                captionBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
            }

            caption = this.GetTableCaption();
        }

        public TableNodeMetadata(string json) : this()
        {
            this.Deserialize(json);
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(this);
        }

        /// <summary>
        /// Returns the first constraint whose DestTable matches exactly. With no match it returns a
        /// new empty constraint that is not added to FKConstraints, so changes to it are not kept
        /// on this table.
        /// </summary>
        public TableFKConstraint GetFKConstraint(string destTable)
        {
            foreach (var fk in FKConstraints)
            {
                if (fk.DestTable == destTable) return fk;
            }

            return new TableFKConstraint();
        }

        public void Deserialize(string json)
        {
            try
            {
                // Keys missing from the JSON keep the parameterless constructor's defaults.
                // Malformed text or a JSON null throws before anything is copied, leaving this
                // instance unchanged. The key and constraint objects are taken over from the
                // parsed copy.
                var tmp = JsonSerializer.Deserialize<TableNodeMetadata>(json);

                IsRefreshing = tmp.IsRefreshing;
                Logical = tmp.Logical;
                LogicalDeletion = tmp.LogicalDeletion;
                FullyQualifiedName = tmp.FullyQualifiedName;
                FullyQualifiedRename = tmp.FullyQualifiedRename;
                TempType = tmp.TempType;
                ApplyOuterJoin = tmp.ApplyOuterJoin;
                AddCountStar = tmp.AddCountStar;
                LastRead = tmp.LastRead;
                PKConstraint = tmp.PKConstraint;
                PKNewConstraint = tmp.PKNewConstraint;
                FKConstraints = tmp.FKConstraints;
                NumberOfDBColumns = tmp.NumberOfDBColumns;

            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// FullyQualifiedName must have at least three dot-separated parts, or parts[2] throws. For
        /// T1 in DB.SCH, renaming to T1 clears any rename. Renaming to T2 rewrites the name itself
        /// to DB.SCH.T2 on a Logical table; otherwise it records DB.SCH.T2 in FullyQualifiedRename
        /// and the name stays.
        /// </summary>
        public void Rename(string newName)
        {
            string[] parts = FullyQualifiedName.Split('.');

            if (newName.Equals(parts[2]))
            {
                FullyQualifiedRename = "";
                return;
            }

            if (this.Logical)
            {
                FullyQualifiedName = parts[0] + "." + parts[1] + "." + newName;
            }
            else
            {
                FullyQualifiedRename = parts[0] + "." + parts[1] + "." + newName;
            }
        }

        /// <summary>
        /// The third part of the name as stored, ignoring any rename; empty when no name is set.
        /// </summary>
        public string GetOriginalName()
        {
            if (!String.IsNullOrEmpty(FullyQualifiedName))
            {
                return FullyQualifiedName.Split('.')[2];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// A pending rename takes precedence over the stored name.
        /// </summary>
        public string GetTableName()
        {
            if (!String.IsNullOrEmpty(FullyQualifiedRename))
            {
                return FullyQualifiedRename.Split('.')[2];
            }
            else if (!String.IsNullOrEmpty(FullyQualifiedName))
            {
                return FullyQualifiedName.Split('.')[2];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The outer join icon takes precedence over the count icon when both flags are set.
        /// </summary>
        public System.Drawing.Image GetImage(System.Windows.Forms.ImageList imageList)
        {
            if (ApplyOuterJoin)
            {
                return imageList.Images["outerJoin"];
            }
            else if (AddCountStar)
            {
                return imageList.Images["countStar"];
            }
            return null;
        }

        public MindFusion.Drawing.Brush GetPrimaryKeyBrush()
        {
            if (AddCountStar)
            {
                return new MindFusion.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
            }
            return null;
        }
    }

    /// <summary>
    /// A primary key held as column names in ListPK; the same shape serves for both the database
    /// key and the replacement key.
    /// </summary>
    public class TablePKConstraint
    {
        public bool LogicalDeletion { get; set; }
        public string ConstraintName { get; set; }
        public bool Logical { get; set; }
        public bool ExistsOnDB { get; set; }
        public List<string> ListPK { get; set; }

        public TablePKConstraint()
        {
            LogicalDeletion = false;
            ExistsOnDB = false;
            ConstraintName = "";
            Logical = false;
            ListPK = new List<string>();
        }
    }

    /// <summary>
    /// A foreign key to DestTable, with one TableRelationship per column pair.
    /// </summary>
    public class TableFKConstraint
    {
        public bool LogicalDeletion { get; set; }
        public string ConstraintName { get; set; }
        public string DestTable { get; set; }
        public bool Logical { get; set; }
        public List<TableRelationship> Relationships { get; set; }

        public TableFKConstraint()
        {
            LogicalDeletion = false;
            ConstraintName = "";
            DestTable = "";
            Logical = false;
            Relationships = new List<TableRelationship>();
        }
    }

    public class TableRelationship
    {
        public string OriginColumn { get; set; }
        public string DestColumn { get; set; }
        public TableRelationship()
        {
            OriginColumn = "";
            DestColumn = "";
        }
    }

}
