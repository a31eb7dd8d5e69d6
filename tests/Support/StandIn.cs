using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;

namespace DordaRa.Tests.Support
{
    /// <summary>
    /// The stand-in server the tests run against (stubs/server): reset to its seed data, and
    /// read back over ODBC.
    /// </summary>
    public static class StandIn
    {
        public const string Server = "localhost";
        public const string Login = "dordara";
        public const string Password = "dordara";

        public static readonly string RepoRoot = FindRepoRoot();
        public static readonly string ImportFolder = Path.Combine(RepoRoot, "tests", "data", "import");
        /// <summary>
        /// DORDARA_STANDIN_DIR, when set, replaces the default directory that the WAV store lives
        /// under.
        /// </summary>
        public static readonly string StreamFiles = Path.Combine(Environment.GetEnvironmentVariable("DORDARA_STANDIN_DIR") ?? "/tmp/dordara-standin", "streamfiles");

        private static string FindRepoRoot()
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binaries until it finds stubs/server/start.sh, so the tests
            // must run from a build inside the repository.
            while (!File.Exists(Path.Combine(strDir, "stubs", "server", "start.sh")))
                strDir = Path.GetDirectoryName(strDir.TrimEnd('/'));
            return strDir;
        }

        /// <summary>Puts the seed data back and empties the WAV store.</summary>
        public static void Reset()
        {
            // The script path is quoted so that a path with spaces stays one bash argument.
            var oStart = new ProcessStartInfo("bash", "\"" + Path.Combine(RepoRoot, "stubs", "server", "start.sh") + "\" reset")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process oProcess = Process.Start(oStart))
            {
                string strOutput = oProcess.StandardOutput.ReadToEnd() + oProcess.StandardError.ReadToEnd();
                oProcess.WaitForExit();
                // A failed reset throws with the script's combined output rather than letting
                // tests run on stale data.
                if (oProcess.ExitCode != 0)
                    throw new Exception("start.sh reset failed: " + strOutput);
            }
        }

        /// <summary>Rows of a query against the stand-in's database.</summary>
        public static DataTable Query(string pSql, params string[] pParams)
        {
            var oTable = new DataTable();
            using (var oConnection = new OdbcConnection("Driver={PostgreSQL Unicode};Server=" + Server + ";Port=5432;Database=unitydirdb;Uid=" + Login + ";Pwd=" + Password))
            using (var oCommand = new OdbcCommand(pSql, oConnection))
            {
                // Parameters bind to the "?" markers in the order given, all as VarChar.
                foreach (string strParam in pParams)
                    oCommand.Parameters.Add(new OdbcParameter { OdbcType = OdbcType.VarChar, Value = strParam });
                oConnection.Open();
                // An UPDATE returns no columns, so the table comes back empty.
                using (OdbcDataReader oReader = oCommand.ExecuteReader())
                {
                    for (int i = 0; i < oReader.FieldCount; i++)
                        oTable.Columns.Add(oReader.GetName(i), typeof(object));
                    while (oReader.Read())
                    {
                        var oValues = new object[oReader.FieldCount];
                        oReader.GetValues(oValues);
                        oTable.Rows.Add(oValues);
                    }
                }
            }
            return oTable;
        }

        public static string Value(string pSql, params string[] pParams)
        {
            DataTable oTable = Query(pSql, pParams);
            // Null means no row, and a database null in the first cell gives an empty string.
            return oTable.Rows.Count == 0 ? null : oTable.Rows[0][0].ToString();
        }
    }
}
