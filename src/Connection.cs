/*
 * Holds a connection's name together with the TreeView and SnowflakeConnection it was built with,
 * all exposed as public fields that the constructor sets unchecked.
 */
using System.Windows.Forms;

namespace PelnoDor
{
    public class Connection
    {
        /// <summary>
        /// Connection name
        /// </summary>
        public string connName = "";

        public TreeView tv;

        /// <summary>
        /// A SnowflakeConnection object
        /// </summary>
        public SnowflakeConnection sc;

        public Connection(string connName, TreeView tv, SnowflakeConnection sc)
        {
            this.connName = connName;
            this.tv = tv;
            this.sc = sc;
        }
    }
}
