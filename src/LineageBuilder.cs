/*
 * Builds a data-lineage diagram backwards from one object. It reads each object's definition
 * through the connection. A view's sources are parsed from its definition. A table's sources come
 * from the latest insert statement found for it, and that statement is placed as an ellipse node
 * between the table and its sources. AddLineageToDiagram places every source of a node, then
 * recurses into the new ones, up to the configured depth. After each addition it re-runs the
 * layered layout and pumps UI events, so the calling form's stop flag can end the walk. Node tags
 * start as the qualified name and are later rewritten to the name, a colon and descriptive text.
 */
using AutocompleteMenuNS;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace PelnoDor
{
    internal class LineageBuilder
    {
        private DiagramView diagramView;
        private SnowflakeConnection sc;
        /// <summary>
        /// Cast to FormConn wherever its stopLineageRecursion flag is read, so the caller must be a
        /// FormConn.
        /// </summary>
        private Form callForm;
        private ImageList imageList;
        /// <summary>
        /// Highest level that may still be expanded; AddLineageToDiagram compares its level
        /// argument against it before going deeper.
        /// </summary>
        private int depth;
        /// <summary>
        /// Passed through unchanged to GetLastInsertForTable.
        /// </summary>
        private bool fromAccountUsage;
        /// <summary>
        /// Forwarded to every ApplyLineageLayout call: false arranges vertically, true
        /// horizontally.
        /// </summary>
        private bool toggleLayout;

        public LineageBuilder(Form callForm,SnowflakeConnection sc,DiagramView diagramView,ImageList imageList,bool toggleLayout,int depth,bool fromAccountUsage)
        {
            this.callForm = callForm;
            this.diagramView = diagramView;
            this.sc = sc;
            this.imageList = imageList;
            this.depth = depth;
            this.fromAccountUsage = fromAccountUsage;
            this.toggleLayout = toggleLayout;
        }

        /// <summary>
        /// Places a node at the document point matching client point (40,40): a 90x20 rounded
        /// rectangle or a 30x30 ellipse. The fill comes from the caption prefix: "Table" is light
        /// blue, "View" light gray, anything else (the INSERT nodes) light pink.
        /// </summary>
        public ShapeNode CreateLineageShape(string caption, string shapeId, int level)
        {
            PointF docPoint;
            ShapeNode shapeNode = null;

            // Every new node starts at the same spot; ApplyLineageLayout spreads them out
            // afterwards.
            Point point = new Point(40, 40);
            docPoint = diagramView.ClientToDoc(point);
            switch (shapeId)
            {
                case "RoundRect":
                    shapeNode = diagramView.Diagram.Factory.CreateShapeNode(new RectangleF(docPoint.X, docPoint.Y, 90, 20), Shape.FromId(shapeId));
                    break;
                case "Ellipse":
                    shapeNode = diagramView.Diagram.Factory.CreateShapeNode(new RectangleF(docPoint.X, docPoint.Y, 30, 30), Shape.FromId(shapeId));
                    break;

            }

            shapeNode.PolygonalTextLayout = true;
            shapeNode.Text = caption;
            if (caption.StartsWith("Table"))
            {
                shapeNode.Brush = new SolidBrush(Color.LightBlue);
            }
            else if (caption.StartsWith("View"))
            {
                shapeNode.Brush = new SolidBrush(Color.LightGray);
            }
            else
            {
                shapeNode.Brush = new SolidBrush(Color.LightPink);
            }
            return shapeNode;
        }

        /// <summary>
        /// Creates the root node and starts the walk at level 1. The qualified name needs at least
        /// three dot-separated parts, and the third is shown. Example: "DB.SCH.ORDERS" with tag
        /// "VIEW" gives caption "View" plus newline plus "ORDERS"; any other tag gives "Table".
        /// </summary>
        public void AddObjToLineage(string fullyQualifiedObject,string tag, PointF docPoint)
        {
            String prefix=tag.Equals("VIEW") ? "View" : "Table";
            string[] objNameParts = fullyQualifiedObject.Split('.');

            ShapeNode rootNode = CreateLineageShape(prefix+Environment.NewLine+objNameParts[2], "RoundRect", 0);

            rootNode.Brush = new SolidBrush(Color.PaleGreen);
            // The tag holds the bare qualified name here; AddLineageToDiagram reads it and then
            // overwrites it with the definition.
            rootNode.Tag = fullyQualifiedObject;

            AddLineageToDiagram(rootNode, 1);
            ApplyLineageLayout(toggleLayout);
        }

        public void AddLineageToDiagram(ShapeNode parent,int level)
        {

            // Tags are rewritten below to the name, a colon and text, so the tag goes through
            // Utils.RemoveMetadata before use, just as ObjectExistsInDiagram does when comparing.
            string currentObject = Utils.RemoveMetadata(parent.Tag.ToString());


            string lastQueryId = "";
            List<string> sources = new List<string>();
            string[] currentObjectParts = currentObject.Split('.');
            ShapeNode shapeNode = null;
            DiagramLink diagramLink;

            // An empty definition ends this branch and appends whatever query id the call returned
            // to the tag after a colon.
            string ddl = sc.GetDDL(currentObject, "TABLE", ref lastQueryId);
            if (ddl.Equals(""))
            {
                parent.Tag = parent.Tag?.ToString() + ":" + lastQueryId;
                return;
            }

            var parseObject = Parser.ParseTableDefinition(ddl);
            // For a view, sources are parsed from its definition, with the object's database part
            // passed along, and the tag gets the source list followed by the DDL.
            if(parseObject.objectType.Equals("VIEW"))
            {
                sources = Parser.GetSourcesFromStatement(ddl, currentObjectParts[0]);
                parent.Tag = currentObject+":" + GetSourcesMessage(sources)+Environment.NewLine+ddl;
            }
            else
            {
                parent.Tag = currentObject + ":" + ddl;

                // For tables, a level beyond the depth stops before the insert-history lookup.
                if (level > depth)
                    return;

                string dmlDatabase = "";

                string dmlSQL = "";
                DateTime lastInsert = DateTime.MinValue;

                // try to find latest insert statement
                lastQueryId = "";
                // lastQueryId is cleared first, so a non-empty value after the call is treated as
                // error text: it is shown and this branch ends.
                string insert = sc.GetLastInsertForTable(currentObject, ref dmlDatabase, ref dmlSQL, ref lastInsert, fromAccountUsage, ref lastQueryId);
                if (!string.IsNullOrEmpty(lastQueryId))
                {
                    MessageBox.Show(lastQueryId, "Error");
                    return;
                }
                if(!string.IsNullOrEmpty(insert))
                {
                    shapeNode = CreateLineageShape("INSERT"+Environment.NewLine+"statement", "Ellipse",level);

                    sources = Parser.GetSourcesFromStatement(insert, dmlDatabase);

                    // The timestamp line is included only when the lookup set lastInsert above
                    // DateTime.MinValue.
                    string lastInsertString = lastInsert > DateTime.MinValue ? "-- Last Insert: " + lastInsert.ToString()+Environment.NewLine+Environment.NewLine : "";

                    shapeNode.Tag = lastInsertString+GetSourcesMessage(sources) + Environment.NewLine + insert;

                    // The INSERT node takes a level of its own. Example: with depth 1, a table at
                    // level 1 gets its INSERT node, level becomes 2, and the check below stops
                    // before any sources are added.
                    level++;

                    diagramLink = diagramView.Diagram.Factory.CreateDiagramLink(shapeNode, parent);
                    if (FormMain.darkMode)
                    {
                        diagramLink.HeadPen = new Pen(Color.White);
                        diagramLink.Pen = new Pen(Color.White);
                        diagramLink.TextBrush = new SolidBrush(Color.White);
                    }
                    else
                    {
                        diagramLink.HeadPen = new Pen(Color.Black);
                        diagramLink.Pen = new Pen(Color.Black);
                        diagramLink.TextBrush = new SolidBrush(Color.Black);
                    }
                    diagramLink.Text = "Inserted records into";

                    // Source links from here on attach to the INSERT node instead of the table.
                    parent = shapeNode;
                }
            }

            if (level > depth)
                return;

            if (((FormConn)callForm).stopLineageRecursion)
                return;

            // for every source create a child basis node
            List<ShapeNode> objectsForRecursion = new List<ShapeNode> ();
            // Self-references are skipped. A source already on the diagram only gets an extra
            // link. A new source gets a type lookup, a node and a "Used in" link drawn from source
            // to consumer.
            foreach (String sourceObject in sources)
            {
                string[] sourceObjectParts = sourceObject.Split('.');

                if (!sourceObject.Equals(currentObject))
                {
                    // check wether this object already exist in diagram
                    ShapeNode existingNode = ObjectExistsInDiagram(sourceObject);
                    if (existingNode == null)
                    {
                        // Source names must have three dot-separated parts: database, schema and
                        // object.
                        string objectType = sc.GetObjectType(sourceObjectParts[0], sourceObjectParts[1], sourceObjectParts[2]);
                        string prefix = objectType.Equals("VIEW") ? "View" : "Table";

                        shapeNode = CreateLineageShape(prefix + Environment.NewLine + sourceObjectParts[2], "RoundRect",level);
                        shapeNode.Tag = sourceObject;

                        diagramLink = diagramView.Diagram.Factory.CreateDiagramLink(shapeNode, parent);

                        diagramLink.Text = "Used in";

                        if (FormMain.darkMode)
                        {
                            diagramLink.TextBrush = new SolidBrush(Color.White);
                        }
                        else
                        {
                            diagramLink.TextBrush = new SolidBrush(Color.Black);
                        }
                        // Aquamarine marks links of a node with more than one source; otherwise
                        // the colour follows dark mode.
                        if (sources.Count>1)
                        {
                            diagramLink.HeadPen = new Pen(Color.Aquamarine);
                            diagramLink.Pen = new Pen(Color.Aquamarine);
                        }
                        else if (FormMain.darkMode)
                        {
                            diagramLink.HeadPen = new Pen(Color.White);
                            diagramLink.Pen = new Pen(Color.White);
                        }
                        else
                        {
                            diagramLink.HeadPen = new Pen(Color.Black);
                            diagramLink.Pen = new Pen(Color.Black);
                        }

                        // New nodes are queued and expanded only after all their siblings are
                        // placed, so each level appears before deeper ones.
                        objectsForRecursion.Add(shapeNode);

                        ApplyLineageLayout(toggleLayout);

                        // Pumping events lets the diagram repaint and a stop request arrive
                        // between nodes; the wait cursor is set again afterwards.
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                        if (((FormConn)callForm).stopLineageRecursion)
                            return;


                    }
                    else
                    {
                        // Reused nodes are never queued for recursion, so shared sources and
                        // cycles add links but no repeated expansion.
                        diagramLink = diagramView.Diagram.Factory.CreateDiagramLink(existingNode, parent);

                        diagramLink.Text = "Used in";
                        diagramLink.HeadPen = new Pen(Color.Aquamarine);
                        diagramLink.Pen = new Pen(Color.Aquamarine);
                    }
                }
            }

            foreach(ShapeNode obj in objectsForRecursion)
            {
                if (((FormConn)callForm).stopLineageRecursion)
                    return;

                AddLineageToDiagram(obj, level + 1);
                ApplyLineageLayout(toggleLayout);

                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                if (((FormConn)callForm).stopLineageRecursion)
                    return;
            }
        }

        /// <summary>
        /// Formats sources as SQL comment lines, e.g. ["A.B.C","A.B.D"] gives the header, then "--
        /// A.B.C" and "--   A.B.D", each ending in a newline. An empty list yields only the header.
        /// </summary>
        public string GetSourcesMessage(List<string> sources)
        {
            string message = "-- Identified sources: "+Environment.NewLine;
            for(int i=0;i<sources.Count;i++)
            {
                message += "--   "+sources[i]+Environment.NewLine;
            }
            return message;
        }

        /// <summary>
        /// Linear scan returning the first node whose cleaned tag equals the name. INSERT and FILE
        /// nodes are skipped because their tags are not object names. Every node needs non-null
        /// Text and Tag.
        /// </summary>
        public ShapeNode ObjectExistsInDiagram(string fullyQualifiedObject)
        {
            foreach(DiagramNode diagramNode in diagramView.Diagram.Nodes)
            {
                if (!diagramNode.Text.StartsWith("INSERT") && !diagramNode.Text.StartsWith("FILE") && Utils.RemoveMetadata(diagramNode.Tag.ToString()).Equals(fullyQualifiedObject))
                {
                    return (ShapeNode)diagramNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Arranges the whole diagram as a layered layout rooted at the first node in the
        /// collection. Links run from each source toward its consumer, and the direction is set to
        /// Reversed. The diagram is resized to fit with a margin of 10 before and after arranging,
        /// then scrolled to that first node.
        /// </summary>
        public void ApplyLineageLayout(bool toggleLineageLayout)
        {
            diagramView.Diagram.DynamicLinks = true;
            diagramView.Diagram.ResizeToFitItems(10);

            MindFusion.Diagramming.Layout.LayeredLayout layout = new MindFusion.Diagramming.Layout.LayeredLayout();
            layout.GrowToFit = true;
            layout.IgnoreNodeSize = false;
            layout.Direction = MindFusion.Diagramming.Layout.Direction.Reversed;
            layout.Root = diagramView.Diagram.Nodes[0]; // specify root vertex
            layout.LayerDistance = 80; // distance between layers
            layout.NodeDistance = 30; // distance between nodes in a layer
            layout.Anchoring = Anchoring.Ignore;
            layout.LinkType = MindFusion.Diagramming.Layout.LayeredLayoutLinkType.Straight;
            layout.KeepGroupLayout = false;
            layout.StraightenLongLinks = true;

            if (!toggleLineageLayout)
            {
                layout.Orientation = MindFusion.Diagramming.Layout.Orientation.Vertical;
            }
            else
            {
                layout.Orientation = MindFusion.Diagramming.Layout.Orientation.Horizontal;

            }
            layout.Arrange(diagramView.Diagram);
            diagramView.Diagram.ResizeToFitItems(10);

            diagramView.BringIntoView(diagramView.Diagram.Nodes[0]);
        }
    }

}
