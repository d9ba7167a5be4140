/*
 * Stores one diagram column's metadata as original values plus pending edits, and round-trips it
 * as JSON through Serialize and Deserialize. The GetLatest methods resolve each effective value by
 * preferring a non-empty edit over the original. IsDirtyExceptColName and RetrieveChanges report
 * which edits exist. GetColumnDecoration first takes the table's styling from TableNodeMetadata,
 * then overrides it for logically deleted or logical columns.
 */
using System;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using MindFusion.Diagramming.WinForms;

namespace PelnoDor {
    public class ErdColMetadata {

        public bool Logical { get; set; }
        public bool LogicalDeletion { get; set; }
        public bool NotNull { get; set; }
        public string Column { get; set; }
        public string ColType { get; set; }
        public string ColLength { get; set; }
        public string Comment { get; set; }
        public bool AutoIncrement { get; set; }
        public string DefaultValue { get; set; }

        /// <summary>
        /// The members below record pending edits over the original values above: an empty
        /// *Modified string means no edit, and NotNullXOR true means the NotNull setting is
        /// flipped.
        /// </summary>
        public bool NotNullXOR { get; set; }
        public string ColumnModified { get; set; }
        public string ColLengthModified { get; set; }
        public string CommentModified { get; set; }
        public bool CommentDeleted { get; set; }


        /// <summary>
        /// AutoIncrement and DefaultValue are not set here, so they stay false and null until
        /// deserialized.
        /// </summary>
        public ErdColMetadata() {
            this.Logical = false;
            this.LogicalDeletion = false;
            this.NotNull = false;
            this.Column = "";
            this.ColType = "";
            this.ColLength = "";
            this.Comment = "";
            this.NotNullXOR = false;
            this.ColumnModified = "";
            this.ColLengthModified = "";
            this.CommentModified = "";
            this.CommentDeleted = false;
        }


        public ErdColMetadata(string json) : this() {
            if (!String.IsNullOrEmpty(json)) {
                this.Deserialize(json);
            }
        }


        public string Serialize() {
            return JsonSerializer.Serialize<ErdColMetadata>(this);
        }

        public void Deserialize(string json) {

            try {
                // JsonSerializer builds tm through the parameterless constructor, so properties
                // missing from the JSON keep the empty-string defaults. Any exception, including
                // the one from a null result for JSON null, occurs before the first assignment, so
                // the fields are copied all together or not at all.
                ErdColMetadata tm = JsonSerializer.Deserialize<ErdColMetadata>(json);

                this.Logical = tm.Logical;
                this.LogicalDeletion = tm.LogicalDeletion;
                this.NotNull = tm.NotNull;
                this.Column = tm.Column;
                this.ColType = tm.ColType;
                this.ColLength = tm.ColLength;
                this.Comment = tm.Comment;
                this.AutoIncrement = tm.AutoIncrement;
                this.DefaultValue = tm.DefaultValue;
                this.NotNullXOR = tm.NotNullXOR;
                this.ColumnModified = tm.ColumnModified;
                this.ColLengthModified = tm.ColLengthModified;
                this.CommentModified = tm.CommentModified;
                this.CommentDeleted = tm.CommentDeleted;

            } catch (Exception ex) {
                // silent catch
            }
        }


        public bool IsDirtyExceptColName(TableNodeMetadata tm) {
            // True when any edit other than a rename is pending; a ColumnModified value alone does
            // not count.
            if (this.NotNullXOR || !String.IsNullOrEmpty(this.ColLengthModified) 
                || !String.IsNullOrEmpty(this.CommentModified) || this.CommentDeleted) {
                return true;
            }
            return false;
        }


        public bool GetLatestNotNull() {
            // Example: NotNull true with NotNullXOR true gives false.
            if (this.NotNullXOR) {
                return !this.NotNull;
            }
            return this.NotNull;
        }

        public string GetLatestColumn() {
            if (!String.IsNullOrEmpty(this.ColumnModified)) {
                return this.ColumnModified;
            }
            return this.Column;
        }


        public string GetLatestColLength() {
            if (!String.IsNullOrEmpty(this.ColLengthModified)) {
                return this.ColLengthModified;
            }
            return this.ColLength;
        }


        /// <summary>
        /// ColType has no modified variant; only the length takes the edit. Example: varchar with
        /// ColLengthModified 200 gives varchar(200), while a blank or whitespace length gives
        /// varchar alone.
        /// </summary>
        public string GetLatestColTypeAndLength() {
            string len = this.GetLatestColLength();
            if (!String.IsNullOrWhiteSpace(len)) {
                return this.ColType + "(" + len + ")";
            }
            return this.ColType;
        }

        public string GetLatestComment() {
            // Deletion needs its own flag because an empty CommentModified falls back to the
            // original comment, so the flag is checked first.
            if (this.CommentDeleted) {
                // DEV-98
                return "";
            }
            if (!String.IsNullOrEmpty(this.CommentModified)) {
                return this.CommentModified;
            }
            return this.Comment;
        }


        public void GetColumnDecoration(TableNodeMetadata tm, ImageList imageList, Font font, ref Image image, ref Font textBold, ref MindFusion.Drawing.Brush textColor) {
            // Table-level decoration from tm is applied first; the checks below then override the
            // brush and font.
            tm.GetColumnDecoration(this.Column, imageList, font, ref image, ref textBold, ref textColor);

            // <!-- Not-Logical Column . LogicalDeletion, -->
            if (!this.Logical && this.LogicalDeletion) {
                // The strikeout font is handed back through textBold.
                textColor = new MindFusion.Drawing.SolidBrush(Color.DarkBlue);
                textBold = new Font(font, FontStyle.Strikeout);
                return;  // This supersedes all other colorings

            }

            // <!-- Logical Column of a Non-Logical Table . Only variations are Add/Set & Column Modification -->
            if (!tm.Logical) {
                // The font from tm is kept here; only the brush changes.
                if (this.Logical || !String.IsNullOrEmpty(this.ColumnModified)) {
                    textColor = new MindFusion.Drawing.SolidBrush(Color.DarkBlue);
                    return;  // This supersedes all other text colorings
                }
            }
        }


        public void RetrieveChanges(
            TableNodeMetadata tm, ref bool logicalDeletion,
            ref bool colChanged, ref bool pkChanged, ref bool notNullChanged,
            ref bool lengthChanged, ref bool commentChanged) {

            // Only logicalDeletion is assigned outright; the other flags are only ever set to
            // true, so a caller can pass the same variables across several columns to accumulate
            // changes.
            logicalDeletion = this.LogicalDeletion;

            // <!--<Change ColModified="MyCol" />-->
            if (!String.IsNullOrEmpty(this.ColumnModified)) {
                colChanged = true;
            }

            // <!--<Change NotNullChanged = "true" />-->
            if (this.NotNullXOR) {
                notNullChanged = true;
            }

            // <!--<Change LengthModified = "200" />-->
            if (!String.IsNullOrEmpty(this.ColLengthModified)) {
                lengthChanged = true;
            }

            // <!--<Change CommentModified = "comment..." />-->
            if (!String.IsNullOrEmpty(this.CommentModified) || this.CommentDeleted) {
                commentChanged = true;
            }

            // <!--<Change PKchanged= "true" />-->
            if (tm.PKNewConstraint.ListPK.Count > 0) {
                // pkChanged depends on the table's new primary key list, not on this column.
                pkChanged = true;
            }
        }


    }
}
