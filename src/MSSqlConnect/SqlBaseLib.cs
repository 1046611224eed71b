/*
 * Holds one SQL Server connection per instance, built from the SqlServer, SqlDatabase, SqlUser and
 * SqlPassword app settings, and lets subclasses fill or save named DataSet tables through it.
 * OpenTable and UpdateTable catch every exception, keep its message for GetErrorMsg and return
 * false, so callers test the bool and then read the message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace SolvoRio.MSSqlConnect
{
    /// <summary>
    /// Base of the SQL classes: owns the connection to the terminal database and fills DataSets.
    /// </summary>
    public class SqlBaseLib
    {
        private SqlConnection conn;
        private string errMsg = "";

        public SqlBaseLib()
        {
            conn = new SqlConnection("Data Source=" + ConfigurationManager.AppSettings["SqlServer"] +
                ";Initial Catalog=" + ConfigurationManager.AppSettings["SqlDatabase"] +
                ";User ID=" + ConfigurationManager.AppSettings["SqlUser"] +
                ";Password=" + ConfigurationManager.AppSettings["SqlPassword"]);
        }

        /// <summary>
        /// Opens the connection on first use, or again after it was closed, and leaves it open
        /// afterwards; every query of this instance reuses the same connection.
        /// </summary>
        public SqlConnection GetConnection
        {
            get
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                return conn;
            }
        }

        public SqlConnection SetConnection
        {
            set { conn = value; }
        }

        public string GetErrorMsg
        {
            get { return errMsg; }
        }

        protected string SetErrorMsg
        {
            set { errMsg = value; }
        }

        protected bool OpenTable(string TableName, string strSQL, ref DataSet ds)
        {
            bool opened = false;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(strSQL, GetConnection);
                // Clearing an existing table of that name first makes a repeated call replace its
                // rows instead of appending to them.
                if (ds.Tables.Contains(TableName))
                    ds.Tables[TableName].Clear();
                adapter.Fill(ds, TableName);
                opened = true;
            }
            catch (Exception er)
            {
                errMsg = er.Message;
            }
            return opened;
        }

        protected bool UpdateTable(string TableName, ref SqlDataAdapter adapter, ref DataSet ds)
        {
            bool updated = false;
            try
            {
                adapter.Update(ds, TableName);
                updated = true;
            }
            catch (Exception er)
            {
                errMsg = er.Message;
            }
            return updated;
        }
    }
}
