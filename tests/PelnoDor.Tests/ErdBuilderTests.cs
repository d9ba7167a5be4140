/*
 * Tests that drive the ERD builder from the DDL text the warehouse returns. Each test parses a
 * table definition with Parser.ParseTableDefinition and puts it on the diagram through Add. It
 * then checks the node's rows, the metadata serialized into its Tag, the links between tables, or
 * the script BuildDDL produces. xUnit builds a new instance for every test, so the diagram, image
 * list and font start empty or new each time. Metadata is changed by parsing the Tag, editing it,
 * and assigning Serialize() back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    /// <summary>
    /// Data Modeler: tables come from GET_DDL text as the warehouse returns it, through the
    /// program's parser, into the ERD diagram.
    /// </summary>
    public class ErdBuilderTests
    {
        /// <summary>
        /// Two columns and a primary key; the constraint line must not turn into a third row.
        /// </summary>
        const string Customers = "create or replace TABLE CUSTOMERS (\n\tID NUMBER(38,0) NOT NULL,\n\tNAME VARCHAR(100),\n" +
                                 "\tconstraint PK_CUSTOMERS primary key (ID)\n);";
        /// <summary>
        /// The foreign key names CUSTOMERS by its full name, which matches the DEMO_DB.PUBLIC
        /// prefix that Add gives, so the builder can find the referenced node.
        /// </summary>
        const string Orders = "create or replace TABLE ORDERS (\n\tID NUMBER(38,0) NOT NULL,\n\tCUSTOMER_ID NUMBER(38,0) NOT NULL,\n" +
                              "\tconstraint PK_ORDERS primary key (ID),\n" +
                              "\tconstraint FK_ORDERS_CUSTOMER foreign key (CUSTOMER_ID) references DEMO_DB.PUBLIC.CUSTOMERS(ID)\n);";

        /// <summary>
        /// Every node Add creates lands here, so Links and the update list only ever see the
        /// current test's tables.
        /// </summary>
        readonly Diagram diagram = new Diagram();
        readonly ImageList imageList = new ImageList();
        readonly Font font = new Font(FontFamily.GenericSansSerif, 9);

        public ErdBuilderTests()
        {
            // The builder receives this list; the tests only check that a key column gets some
            // image, so blank bitmaps are enough.
            imageList.Images.Add("key", new Bitmap(16, 16));
            imageList.Images.Add("logicalKey", new Bitmap(16, 16));
        }

        TableNode Add(string name, string ddl)
        {
            // The table name is qualified here so that foreign keys in other DDL can resolve to
            // this node.
            return new ErdBuilder(diagram).AddERDParsedTable("DEMO_DB.PUBLIC." + name, Parser.ParseTableDefinition(ddl), 0,
                new PointF(10, 10), "Table", font, imageList, new List<string>());
        }

        [Fact]
        public void TableFromDdlCarriesColumnsAndPrimaryKey()
        {
            TableNode tbl = Add("CUSTOMERS", Customers);

            Assert.Equal("CUSTOMERS", tbl.CaptionPlainText);
            // Rows.Count of 2 confirms the constraint clause was not read as a column.
            Assert.Equal(2, tbl.Rows.Count);
            // The indexer is [column, row]: column 0 holds the name and column 1 the type.
            Assert.Equal("ID", tbl[0, 0].Text);
            Assert.Equal("NUMBER(38,0)", tbl[1, 0].Text);
            Assert.Equal("VARCHAR(100)", tbl[1, 1].Text);
            // Each row's name cell carries its column metadata in Tag, here recording NOT NULL.
            Assert.True(new ErdColMetadata(tbl[0, 0].Tag.ToString()).NotNull);
            TableNodeMetadata meta = new TableNodeMetadata(tbl.Tag.ToString());
            Assert.Equal("DEMO_DB.PUBLIC.CUSTOMERS", meta.FullyQualifiedName);
            Assert.Equal(new[] { "ID" }, meta.PKConstraint.ListPK);
            Assert.Equal(2, meta.NumberOfDBColumns);
            // Only the primary key column ID gets an image; NAME in row 1 has none.
            Assert.NotNull(tbl[0, 0].Image);
            Assert.Null(tbl[0, 1].Image);

            // Key clauses written in upper case are read as keys, not as columns.
            ParsedTable upper = Parser.ParseTableDefinition(Orders.Replace("constraint", "CONSTRAINT").Replace("primary key", "PRIMARY KEY")
                .Replace("foreign key", "FOREIGN KEY").Replace("references", "REFERENCES"));
            // The field list holds only the two real columns, and the keys are parsed as in the
            // lower-case form.
            Assert.Equal(new[] { "ID", "CUSTOMER_ID" }, upper.fields.ConvertAll(f => f.name));
            Assert.Equal(new[] { "ID" }, upper.pkConstraint.listPK);
            Assert.Equal("FK_ORDERS_CUSTOMER", Assert.Single(upper.fkConstraints).constraintName);
        }

        [Fact]
        public void DiagramTablesChangedOrMissingInTheWarehouseAreListed()
        {
            // The port comes from PGPORT, falling back to 54329, so the test can be pointed at
            // another local server.
            string conn = "Driver={SnowflakeDSIIDriver};Server=localhost;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "54329") +
                          ";Database=DEMO_DB;Uid=DEMO_USER;Pwd=Demo-2024;";
            // The first schema read has no tables; ORDERS is in SALES, not in PUBLIC. None was read yet.
            foreach (string name in new[] { "DEMO_DB.NO_TABLES.ORDERS", "DEMO_DB.PUBLIC.ORDERS", "DEMO_DB.SALES.ORDERS" })
            {
                // Each pass adds a fresh ORDERS node, then gives it one of the three names via a
                // metadata round trip.
                TableNode node = Add("ORDERS", Orders);
                TableNodeMetadata meta = new TableNodeMetadata(node.Tag.ToString());
                meta.FullyQualifiedName = name;
                // DateTime.MinValue marks the node as never read, so an existing table counts as
                // changed.
                meta.LastRead = DateTime.MinValue;
                // The edited metadata is a separate object parsed from the Tag string, so it only
                // reaches the node once it is serialized back.
                node.Tag = meta.Serialize();
            }

            // Tables missing from the warehouse come back with a leading minus; the one found in
            // SALES comes back unprefixed.
            Assert.Equal(new[] { "-DEMO_DB.NO_TABLES.ORDERS", "-DEMO_DB.PUBLIC.ORDERS", "DEMO_DB.SALES.ORDERS" }, DiagUtils.GetNodesToUpdate(diagram, conn, 30));
        }

        [Fact]
        public void ForeignKeyGivesOneRelationship()
        {
            TableNode customers = Add("CUSTOMERS", Customers);
            TableNode orders = Add("ORDERS", Orders);
            ErdBuilder eb = new ErdBuilder(diagram);

            eb.CreateERDRelationShips();
            // A second pass must not add another link for the same foreign key.
            eb.CreateERDRelationShips();

            Assert.Single(diagram.Links);
            // The link runs from the referencing table to the referenced one.
            Assert.Same(orders, diagram.Links[0].Origin);
            Assert.Same(customers, diagram.Links[0].Destination);
            Assert.Equal("FK_ORDERS_CUSTOMER", new TableNodeMetadata(orders.Tag.ToString()).FKConstraints[0].ConstraintName);
        }

        [Fact]
        public void PrimaryKeySetInTheDialogIsScripted()
        {
            TableNode tbl = Add("ITEMS", "create or replace TABLE ITEMS (\n\tID NUMBER(38,0) NOT NULL,\n\tNAME VARCHAR(50)\n);");
            string ddl = "", err = "";
            // With no key set, BuildDDL has nothing to script and returns false.
            Assert.False(new ErdBuilder(diagram).BuildDDL(ref ddl, ref err));

            FormERDSetPrimaryKey frm = new FormERDSetPrimaryKey(tbl, imageList, font);
            frm.Show();
            // The first list item is ID; checking it and clicking OK sets it as the primary key.
            Private<ListView>(frm, "listFields").Items[0].Checked = true;
            Private<Button>(frm, "buttonOK").PerformClick();

            Assert.True(new ErdBuilder(diagram).BuildDDL(ref ddl, ref err), err);
            Assert.Equal("ALTER TABLE DEMO_DB.PUBLIC.ITEMS ADD CONSTRAINT ITEMS_PK PRIMARY KEY (ID);", ddl.Trim());
            Assert.NotNull(tbl[0, 0].Image);
        }

        [Fact]
        public void SecondLinkBetweenLinkedTablesIsRefused()
        {
            TableNode customers = Add("CUSTOMERS", Customers);
            TableNode orders = Add("ORDERS", Orders);
            // ITEMS has no foreign key, so only the ORDERS to CUSTOMERS link exists afterwards.
            TableNode items = Add("ITEMS", "create or replace TABLE ITEMS (\n\tORDER_ID NUMBER(38,0)\n);");
            new ErdBuilder(diagram).CreateERDRelationShips();
            string err = "";

            // This runs opposite to the existing link and is still refused, since the pair is
            // already linked.
            DiagramLink again = diagram.Factory.CreateDiagramLink(customers, orders);
            // A refused link is taken out of the diagram and err is filled.
            Assert.False(ErdBuilder.ValidateLink(diagram, again, ref err));
            Assert.DoesNotContain(again, diagram.Links);
            Assert.NotEqual("", err);

            // ITEMS and ORDERS are not yet linked, so this link is accepted and stays.
            DiagramLink fresh = diagram.Factory.CreateDiagramLink(items, orders);
            Assert.True(ErdBuilder.ValidateLink(diagram, fresh, ref err));
            Assert.Contains(fresh, diagram.Links);
        }

        [Fact]
        public void DeletingTheLinkOfAnExistingKeyScriptsItsDrop()
        {
            Add("CUSTOMERS", Customers);
            Add("ORDERS", Orders);
            new ErdBuilder(diagram).CreateERDRelationShips();
            DiagramLink dl = diagram.Links[0];
            bool keep = false;
            string ddl = "", err = "";

            // keep comes back true, so the link stays on the diagram while its foreign key is
            // marked to be dropped.
            ErdBuilder.CascadeDeleteLink(dl, ref keep);
            Assert.True(keep);
            Assert.True(new ErdBuilder(diagram).BuildDDL(ref ddl, ref err), err);
            Assert.Equal("ALTER TABLE DEMO_DB.PUBLIC.ORDERS DROP CONSTRAINT FK_ORDERS_CUSTOMER;", ddl.Trim());

            // A second delete takes the mark back.
            ErdBuilder.CascadeDeleteLink(dl, ref keep);
            Assert.False(new ErdBuilder(diagram).BuildDDL(ref ddl, ref err));
        }

        static T Private<T>(object obj, string field)
        {
            // GetField returns null for an unknown name, which makes GetValue throw and the test
            // fail.
            return (T)obj.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }
    }
}
