/*
 * Plain container with three public fields for a query outcome: a DataTable of rows, a long count
 * of records affected and an exception message, starting as an empty table, zero and an empty
 * string.
 */
using Microsoft.Alm.Authentication;
using Newtonsoft.Json;
using QRCoder;
using System.Data;
using System.Data.Common;
using System.DirectoryServices.AccountManagement;
using System.IO.Compression;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Windows.Forms;

namespace PelnoDor
{
    public class QueryResult
    {
        public DataTable dt = new DataTable();
        public long recordsAffected = 0;
        public string exceptionMessage = "";
        public QueryResult() { }
    }
}
