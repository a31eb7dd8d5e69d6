// Stand-in for the voicemail server's client library (not served anywhere): queries and stored
// procedure calls against the server's database over System.Data.Odbc with '?' parameters.
// The stand-in server is PostgreSQL: a procedure is called as a function with named arguments
// (name => ?) and its OUT value is read from the result column of that name, and Informix's
// "store:table" form in the given SQL is mapped to PostgreSQL's "store.table".
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cisco.Utility;

namespace Cisco.Unity.Connection
{
    /// <summary>
    /// Outcome of one database call; ToString gives a line the logs can use.
    /// </summary>
    public class DbFetchResult
    {
        public bool Successful { get; set; }
        public string ErrorDetails { get; set; }
        public string SQLQuery { get; set; }

        public override string ToString()
        {
            return string.Format("Successful={0}, ErrorDetails={1}, SQLQuery={2}", Successful, ErrorDetails, SQLQuery);
        }
    }

    /// <summary>
    /// Settings kept by the library for its own use; only its closing is called.
    /// </summary>
    public static class SettingsAccessDatabaseFunctions
    {
        /// <summary>
        /// Releases the pooled ODBC connections so nothing stays open on the server after exit.
        /// </summary>
        public static void CloseDatabase()
        {
            OdbcConnection.ReleaseObjectPool();
        }
    }

    public class ConnectionOdbcDatabaseFunctions : IDisposable
    {
        private readonly OdbcConnection _connection;
        private string _commandName;
        private bool _commandIsProcedure;
        private readonly List<KeyValuePair<string, OdbcParameter>> _commandParams = new List<KeyValuePair<string, OdbcParameter>>();

        public ConnectionOdbcDatabaseFunctions(OdbcConnection pConnection)
        {
            _connection = pConnection;
        }

        #region Queries

        /// <summary>
        /// First column of the first row, or pDefaultValue when there is no row, the value is
        /// null or the query fails.
        /// </summary>
        public string GetSingleValueFromQuery(string pQuery, bool pLogErrors, string pDefaultValue, params object[] pParams)
        {
            DataTable oTable;
            DbFetchResult oResult = FillDataTableBlocking(pQuery, out oTable, pLogErrors, pParams);
            if (!oResult.Successful || oTable.Rows.Count == 0 || oTable.Rows[0][0] == DBNull.Value)
                return pDefaultValue;
            return oTable.Rows[0][0].ToString();
        }

        /// <summary>
        /// Runs the query and waits for all its rows. The table is never null: on failure it is
        /// empty and the result holds the error.
        /// </summary>
        public DbFetchResult FillDataTableBlocking(string pQuery, out DataTable pTable, bool pLogErrors, params object[] pParams)
        {
            pTable = new DataTable();
            var oResult = new DbFetchResult { Successful = true, ErrorDetails = "", SQLQuery = pQuery };
            try
            {
                using (OdbcCommand oCommand = NewCommand(pQuery, pParams))
                using (OdbcDataReader oReader = oCommand.ExecuteReader())
                {
                    for (int i = 0; i < oReader.FieldCount; i++)
                        pTable.Columns.Add(oReader.GetName(i), oReader.GetFieldType(i) ?? typeof(string));
                    while (oReader.Read())
                    {
                        var oValues = new object[oReader.FieldCount];
                        oReader.GetValues(oValues);
                        pTable.Rows.Add(oValues);
                    }
                }
            }
            catch (Exception ex)
            {
                oResult.Successful = false;
                oResult.ErrorDetails = ex.Message;
                if (pLogErrors)
                    Logger.Log("(error) running query in FillDataTableBlocking: " + oResult);
            }
            return oResult;
        }

        /// <summary>
        /// The number a COUNT query returns, or -1 when it fails.
        /// </summary>
        public int GetCount(string pQuery, params object[] pParams)
        {
            string strCount = GetSingleValueFromQuery(pQuery, true, "-1", pParams);
            int iCount;
            return int.TryParse(strCount, out iCount) ? iCount : -1;
        }

        /// <summary>
        /// True when a subscriber in the partition already has the extension; pOwnerDescription
        /// then names that subscriber.
        /// </summary>
        public bool ExtensionExists(string pExtension, string pPartitionObjectId, ref string pOwnerDescription)
        {
            string strOwner = GetSingleValueFromQuery("SELECT displayname FROM vw_subscriber WHERE dtmfaccessid=? AND partitionobjectid=?",
                true, null, pExtension, pPartitionObjectId);
            if (strOwner == null)
                return false;
            pOwnerDescription = strOwner;
            return true;
        }

        #endregion

        #region Combo boxes

        private class ComboBoxObject
        {
            internal string DisplayName;
            internal string ObjectId;

            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>
        /// Fills the combo box with one item per row of the view, shown by pDisplayColumn and
        /// carrying pObjectIdColumn. The item whose id is pSelectObjectId is chosen, else the
        /// first one.
        /// </summary>
        public void FillComboBoxWithObjects(ComboBox pComboBox, string pViewName, string pDisplayColumn, string pObjectIdColumn,
            bool pSortByDisplayName, string pWhereClause, string pSelectObjectId)
        {
            string strQuery = string.Format("SELECT {0}, {1} FROM {2}", pDisplayColumn, pObjectIdColumn, pViewName);
            if (!string.IsNullOrEmpty(pWhereClause))
                strQuery += " WHERE " + pWhereClause;
            if (pSortByDisplayName)
                strQuery += " ORDER BY " + pDisplayColumn;

            DataTable oTable;
            FillDataTableBlocking(strQuery, out oTable, true);
            pComboBox.Items.Clear();
            foreach (DataRow oRow in oTable.Rows)
            {
                var oItem = new ComboBoxObject { DisplayName = oRow[0].ToString(), ObjectId = oRow[1].ToString() };
                pComboBox.Items.Add(oItem);
                if (oItem.ObjectId.Equals(pSelectObjectId, StringComparison.OrdinalIgnoreCase))
                    pComboBox.SelectedItem = oItem;
            }
            if (pComboBox.SelectedIndex < 0 && pComboBox.Items.Count > 0)
                pComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Object id of the chosen item of a combo box filled by FillComboBoxWithObjects, or an
        /// empty string.
        /// </summary>
        public static string GetIdFromCurrentComboBoxItem(ComboBox pComboBox)
        {
            var oItem = pComboBox.SelectedItem as ComboBoxObject;
            return oItem == null ? "" : oItem.ObjectId;
        }

        #endregion

        #region Stored procedures

        /// <summary>
        /// Starts building a call: a stored procedure by name, or else SQL text; parameters follow
        /// through AddCommandParam.
        /// </summary>
        public void StartNewCommand(string pCommandName, bool pIsStoredProcedure)
        {
            Dispose();
            _commandName = pCommandName.Trim();
            _commandIsProcedure = pIsStoredProcedure;
        }

        /// <summary>
        /// Adds a named argument. Values are sent as text and the server converts them to the
        /// procedure's types; a binary argument given as text is sent as its UTF-8 bytes.
        /// </summary>
        public void AddCommandParam(string pName, OdbcType pType, object pValue)
        {
            OdbcParameter oParam;
            if (pType == OdbcType.VarBinary || pType == OdbcType.Binary || pType == OdbcType.Image)
            {
                object oBytes = pValue is string ? Encoding.UTF8.GetBytes((string)pValue) : pValue;
                oParam = new OdbcParameter(pName, OdbcType.VarBinary) { Value = oBytes ?? DBNull.Value };
            }
            else
            {
                oParam = new OdbcParameter(pName, OdbcType.VarChar) { Value = pValue == null ? (object)DBNull.Value : pValue.ToString() };
            }
            _commandParams.Add(new KeyValuePair<string, OdbcParameter>(pName, oParam));
        }

        public DbFetchResult ExecuteProc()
        {
            string strIgnored = null;
            return ExecuteProc(ref strIgnored, null);
        }

        /// <summary>
        /// Runs the command built so far; when pOutParamName is given, pOutValue receives the
        /// value the procedure returns under that name.
        /// </summary>
        public DbFetchResult ExecuteProc(ref string pOutValue, string pOutParamName)
        {
            string strSql = _commandIsProcedure
                ? string.Format("SELECT * FROM {0}({1})", _commandName, string.Join(", ", _commandParams.Select(p => p.Key + " => ?")))
                : _commandName;
            var oResult = new DbFetchResult { Successful = true, ErrorDetails = "", SQLQuery = strSql };
            if (string.IsNullOrEmpty(_commandName))
            {
                oResult.Successful = false;
                oResult.ErrorDetails = "ExecuteProc called without StartNewCommand";
                return oResult;
            }
            if (!string.IsNullOrEmpty(pOutParamName))
                pOutValue = "";
            try
            {
                using (var oCommand = new OdbcCommand(strSql, _connection))
                {
                    foreach (var oParam in _commandParams)
                        oCommand.Parameters.Add(oParam.Value);
                    using (OdbcDataReader oReader = oCommand.ExecuteReader())
                    {
                        if (!string.IsNullOrEmpty(pOutParamName) && oReader.Read())
                        {
                            for (int i = 0; i < oReader.FieldCount; i++)
                            {
                                if (oReader.GetName(i).Equals(pOutParamName, StringComparison.OrdinalIgnoreCase))
                                    pOutValue = oReader.IsDBNull(i) ? "" : oReader.GetValue(i).ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oResult.Successful = false;
                oResult.ErrorDetails = ex.Message;
            }
            finally
            {
                Dispose();
            }
            return oResult;
        }

        /// <summary>
        /// Drops the command being built; the connection stays open for further calls.
        /// </summary>
        public void Dispose()
        {
            _commandName = null;
            _commandParams.Clear();
        }

        #endregion

        /// <summary>
        /// A new, unique name for a stream file on the server.
        /// </summary>
        public string GetRemoteFileName()
        {
            return Guid.NewGuid().ToString("N") + ".wav";
        }

        private OdbcCommand NewCommand(string pQuery, object[] pParams)
        {
            // Informix names a table of another database as "database:table".
            string strSql = Regex.Replace(pQuery, @"(?<![:\w])([A-Za-z_]\w*):([A-Za-z_]\w*)", "$1.$2");
            var oCommand = new OdbcCommand(strSql, _connection);
            foreach (object oValue in pParams ?? new object[0])
                oCommand.Parameters.Add(new OdbcParameter { OdbcType = OdbcType.VarChar, Value = oValue == null ? (object)DBNull.Value : oValue.ToString() });
            return oCommand;
        }
    }
}
