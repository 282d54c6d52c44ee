/*
 * Builds SQL Server connections to the catalog named by getDBName. The connection is either to
 * localhost with Windows integrated security, or to a given host with a SQL Server login and a
 * 30-second timeout. createConnection chooses between the two from values stored in a profile's
 * registry key. The testConnection overloads open and close a connection so that any failure
 * surfaces as an exception. The constructor passes its arguments unchanged to
 * AttendanceDeviceInterface.
 */
using System;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;
using System.Management;
using Newtonsoft.Json;
using System.Collections;

namespace TaltaDex
{
    class BioStarDB : AttendanceDeviceInterface
    {
        public BioStarDB(string name, bool forceSearch4Devices = false, bool disconnectDevice = false) : base(name, forceSearch4Devices, disconnectDevice)
        {
            
        }

        /// <summary>
        /// Both connection-string forms take the catalog name from here, so changing it redirects
        /// every connection.
        /// </summary>
        static string getDBName()
        {
            return "db";
        }

        static SqlConnection getConnection(string hostname = null, string username = null, string password = null)
        {
            // If any of the three credentials is null, the others are ignored and localhost is
            // used. For example, a hostname and username with a null password still connect to
            // localhost with Windows authentication.
            if(hostname == null || username == null || password == null)
                return new SqlConnection(string.Format("data source={0};" +
                                                                    "initial catalog={1};" +
                                                                    "integrated security=SSPI;" +
                                                                    "persist security info=False;" +
                                                                    "Trusted_Connection=Yes",
                                                                    "localhost",
                                                                    getDBName()));
            // Trusted_Connection=no makes the server use the supplied user id and password instead
            // of the Windows account.
            return new SqlConnection(string.Format("server={0};" +
                                                    "user id={1};" +
                                                    "password={2};" +
                                                    "Trusted_Connection=no;" +
                                                    "database={3};" +
                                                    "connection timeout={4}",
                                                    hostname,
                                                    username,
                                                    password,
                                                    getDBName(),
                                                    30));
        }

        /// <summary>
        /// Only the exact stored value "SQL Server Authentication" selects a SQL login; any other
        /// loginMethod falls back to the localhost form.
        /// </summary>
        static SqlConnection createConnection(LauncherProfile lp)
        {
            RegistryKey regKey = AttendanceSystemInterface.getRegistryKey(lp, false);

            try
            {
                if(regKey.GetValue("loginMethod").ToString().Equals("SQL Server Authentication"))
                    return getConnection(
                        regKey.GetValue("dbHostname").ToString(),
                        regKey.GetValue("dbUsername").ToString(),
                        regKey.GetValue("dbPassword").ToString());

                return getConnection();
            }
            finally
            {
                // The key is closed on both return paths, and also when a missing value makes
                // GetValue return null and the ToString call throws.
                regKey.Close();
            }
        }

        /// <summary>
        /// Throws if the local database cannot be opened; success is signalled only by returning
        /// normally.
        /// </summary>
        public static void testConnection()
        {
            using (var conn = getConnection())
            {
                // Open is the actual check; Close runs only after it succeeds, and the using block
                // disposes the connection if Open throws.
                conn.Open();
                conn.Close();
            }
        }

        public static void testConnection(string hostname, string username, string password)
        {
            // If any argument is null, getConnection switches to localhost, so this tests the
            // local database instead of the named server.
            using (var conn = getConnection(hostname, username, password))
            {
                conn.Open();
                conn.Close();
            }
        }

        public override ArrayList readLog(int numLog = -1, DateTime? from = null, DateTime? to = null)
        {
            return null;
        }

        public override bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false)
        {
            return false;
        }

        public override void disconnect()
        {

        }
    }
}
