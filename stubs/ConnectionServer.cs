// Stand-in for the voicemail server's client library (not served anywhere): the connection to the
// server's database. It reaches the stand-in server's PostgreSQL database through unixODBC and
// psqlODBC; see stubs/server/.
using System;
using System.Data.Odbc;

namespace Cisco.Unity.Connection
{
    public enum ConnectionStatus
    {
        Disconnected,
        Connected
    }

    /// <summary>
    /// One voicemail server: its database connection, the functions run over it and the login
    /// values that the WAV uploads reuse.
    /// </summary>
    public class ConnectionServer
    {
        /// <summary>Name of the server's directory database.</summary>
        public const string DirectoryDatabaseName = "unitydirdb";
        public const int DatabasePort = 5432;

        public OdbcConnection CxnDbConnection { get; private set; }
        public ConnectionOdbcDatabaseFunctions DatabaseFunctions { get; private set; }
        public ConnectionStatus DatabaseConnectionStatus { get; private set; } = ConnectionStatus.Disconnected;
        public string UnityVersionString { get; private set; } = "";
        public string DatabaseServerName { get; private set; } = "";
        public string DatabaseLoginName { get; private set; } = "";
        public string DatabaseLoginPassword { get; private set; } = "";
        public string HttpProxyLoginName { get; set; } = "";
        public string HttpProxyPassword { get; set; } = "";

        /// <summary>
        /// Opens the server's database with the given login. On failure the status stays
        /// Disconnected and the result says why.
        /// </summary>
        public DbFetchResult LoginDatabase(string pServerName, string pLoginName, string pPassword)
        {
            var oResult = new DbFetchResult { Successful = true, ErrorDetails = "", SQLQuery = "" };
            var oBuilder = new OdbcConnectionStringBuilder { Driver = "PostgreSQL Unicode" };
            oBuilder["Server"] = pServerName;
            oBuilder["Port"] = DatabasePort.ToString();
            oBuilder["Database"] = DirectoryDatabaseName;
            oBuilder["Uid"] = pLoginName;
            oBuilder["Pwd"] = pPassword;
            var oConnection = new OdbcConnection(oBuilder.ConnectionString);
            try
            {
                oConnection.Open();
            }
            catch (Exception ex)
            {
                oConnection.Dispose();
                oResult.Successful = false;
                oResult.ErrorDetails = ex.Message;
                return oResult;
            }

            if (CxnDbConnection != null)
                CxnDbConnection.Dispose();
            CxnDbConnection = oConnection;
            DatabaseFunctions = new ConnectionOdbcDatabaseFunctions(oConnection);
            DatabaseServerName = pServerName;
            DatabaseLoginName = pLoginName;
            DatabaseLoginPassword = pPassword;
            UnityVersionString = oConnection.ServerVersion;
            DatabaseConnectionStatus = ConnectionStatus.Connected;
            return oResult;
        }
    }
}
