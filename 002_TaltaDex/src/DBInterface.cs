using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace TaltaDex
{
    /// <summary>
    /// The local database: one per profile, on the DBMS that app.ini's [DBSettings] names
    /// (mysql, the default: database &lt;database&gt;_&lt;profile id&gt;; sqlite: one file per profile).
    /// initialize applies schema.sql, found beside the exe.
    /// </summary>
    public class DBInterface
    {
        public static string dbms;
        private static IniParser settings;

        /// <summary>
        /// A value of app.ini (found beside the exe), read once.
        /// </summary>
        internal static string getSetting(string section, string key, string defaultValue)
        {
            if (settings == null)
                settings = new IniParser(IniParser.appDir() + "\\app.ini");
            return settings.GetSetting(section, key) ?? defaultValue;
        }

        private static string getDatabaseName(LauncherProfile lp)
        {
            return getSetting("DBSettings", "database", "taltadex") + "_" + lp.id;
        }

        /// <summary>
        /// The MySQL login of the app.ini section at host (null: the section's host).
        /// </summary>
        internal static string getMySqlConnectionString(string section, string host, string database)
        {
            return string.Format("server={0};port={1};uid={2};pwd={3};{4}charset=utf8;SslMode=None",
                host ?? getSetting(section, "host", "127.0.0.1"), getSetting(section, "port", "3306"), getSetting(section, "username", "root"), getSetting(section, "password", ""),
                database == null ? "" : "database=" + database + ";") + MariaDBCollations.MYSQL_CONNECTION_STRING;
        }

        /// <summary>
        /// Creates the profile's database (each profile's when lp is null) and its tables.
        /// </summary>
        public static void initialize(LauncherProfile lp = null)
        {
            dbms = getSetting("DBSettings", "dbms", "mysql").ToLower();
            if (lp == null)
            {
                foreach (LauncherProfile p in Launcher.getProfiles())
                    initialize(p);
                return;
            }
            if (dbms == "mysql")
                using (MySqlConnection con = new MySqlConnection(getMySqlConnectionString("DBSettings", null, null)))
                {
                    con.Open();
                    execute("CREATE DATABASE IF NOT EXISTS `" + getDatabaseName(lp) + "` CHARACTER SET utf8", con);
                }
            using (DbConnection con = getDbConnection(lp))
                foreach (string statement in File.ReadAllText(IniParser.appDir() + "\\schema.sql").Split(';'))
                    if (statement.Trim().Length > 0)
                        execute(statement, con);
        }

        public static DbConnection getDbConnection(LauncherProfile lp)
        {
            if (dbms == null)
                dbms = getSetting("DBSettings", "dbms", "mysql").ToLower();
            DbConnection con;
            if (dbms == "mysql")
                con = new MySqlConnection(getMySqlConnectionString("DBSettings", null, getDatabaseName(lp)));
            else
                con = new SQLiteConnection("Data Source=" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), getDatabaseName(lp) + ".sqlite"));
            con.Open();
            (con as SQLiteConnection)?.BindFunction(new SQLiteFunctionAttribute("MD5", 1, FunctionType.Scalar),
                (SQLiteInvokeDelegate)((name, args) => BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(args[0] + ""))).Replace("-", "").ToLower()), null);
            return con;
        }

        public static DbCommand getDbCommand(string sql, DbConnection con)
        {
            DbCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }

        public static void addParameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }

        /// <summary>
        /// The rows that cmd selects, each column by name (null for NULL).
        /// </summary>
        public static Dictionary<string, object>[] readRows(DbCommand cmd)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (DbDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            return rows.ToArray();
        }

        private static int execute(string sql, DbConnection con)
        {
            using (DbCommand cmd = getDbCommand(sql, con))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs a statement whose failure does not matter (such as PURGE BINARY LOGS, which a
        /// server without binary logs refuses); returns -1 when it fails.
        /// </summary>
        public static int execNonQuery(string sql, DbConnection con)
        {
            try
            {
                return execute(sql, con);
            }
            catch
            {
                return -1;
            }
        }

        public static void begin(DbConnection con)
        {
            execute(dbms == "mysql" ? "START TRANSACTION" : "BEGIN", con);
        }

        public static void commit(DbConnection con)
        {
            execute("COMMIT", con);
        }

        public static void rollback(DbConnection con)
        {
            if (con != null)
                execNonQuery("ROLLBACK", con);
        }

        /// <summary>
        /// REPLACE INTO table (cols) VALUES valuesSql, after emptying the table when deleteOld.
        /// </summary>
        /// <returns>the number of rows written</returns>
        public static int replaceTableContents(LauncherProfile lp, string table, string cols, string valuesSql, bool deleteOld)
        {
            using (DbConnection con = getDbConnection(lp))
            {
                if (deleteOld)
                    execute("DELETE FROM `" + table + "`", con);
                return execute("REPLACE INTO `" + table + "` (" + cols + ") VALUES " + valuesSql, con);
            }
        }

        /// <summary>
        /// Writes each row's values of the named columns (REPLACE INTO, as parameters), after
        /// emptying the table when deleteOld. With ignoreErrors a row that fails is skipped.
        /// </summary>
        /// <returns>the number of rows written</returns>
        public static int replaceTableContents(LauncherProfile lp, string table, string cols, Dictionary<string, object>[] rows, bool deleteOld = false, bool ignoreErrors = false)
        {
            string[] columns = cols.Split(',');
            string names = "";
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = columns[i].Trim();
                names += (i == 0 ? "" : ",") + "@p" + i;
            }
            int count = 0;
            using (DbConnection con = getDbConnection(lp))
            {
                if (deleteOld)
                    execute("DELETE FROM `" + table + "`", con);
                if (rows == null)
                    return 0;
                foreach (Dictionary<string, object> row in rows)
                {
                    using (DbCommand cmd = getDbCommand("REPLACE INTO `" + table + "` (" + cols + ") VALUES (" + names + ")", con))
                    {
                        object value;
                        for (int i = 0; i < columns.Length; i++)
                            addParameter(cmd, "@p" + i, row.TryGetValue(columns[i], out value) ? value : null);
                        try
                        {
                            count += cmd.ExecuteNonQuery() > 0 ? 1 : 0;
                        }
                        catch
                        {
                            if (!ignoreErrors)
                                throw;
                        }
                    }
                }
            }
            return count;
        }

        public static Dictionary<string, object>[] selectTableContents(LauncherProfile lp, string table, string cols)
        {
            using (DbConnection con = getDbConnection(lp))
            using (DbCommand cmd = getDbCommand("SELECT " + cols + " FROM `" + table + "`", con))
                return readRows(cmd);
        }
    }
}
