/*
 * Declares the callback signatures nested in the FormConn form. They cover tree-node actions keyed
 * by root, schema or folder label, icon changes by image number, and result handlers for SQL runs,
 * where-used searches and comparisons.
 */
using System.Data;
using System.Windows.Forms;

namespace PelnoDor;

public partial class FormConn : Form
{
	public delegate void MyDelegateFolder(string root, string schema, string label, TreeNode tn);

	public delegate void MyDelegateSchema(string root, string schema, TreeNode tn);

	public delegate void MyDelegateSchemaGeneric(TreeNode tn);

	public delegate void MyDelegateRoot(string root, TreeNode tn);

	/// <summary>
	/// Four separate flags let one call choose any mix of object kinds for the given node.
	/// </summary>
	public delegate void MyDelegateSchemaWipe(TreeNode tn, bool deleteTables, bool deleteViews, bool deleteProcedures, bool deleteFunctions);

	public delegate void MyIconRoot(string root, int imageNumber);

	public delegate void MyIconSchema(string root, string schema, int imageNumber);

	public delegate void MyDelegateSQL(string result, string database, string schema, int tableCount);

	public delegate void MyDelegateWhereUsed(DataTable dr, string searchStatement, string searchText);

	public delegate void MyDelegateMain();

	/// <summary>
	/// Source and destination each come as a database-and-schema pair.
	/// </summary>
	public delegate void MyDelegateComparison(string output, DataTable dt, string sourceDB, string sourceSchema, string destDB, string destSchema);
}
