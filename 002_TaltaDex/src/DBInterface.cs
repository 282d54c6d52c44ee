using System;
using System.Collections.Generic;
using System.Data.Common;

namespace TaltaDex
{
    public class DBInterface
    {
        public static string dbms;

        public static void initialize(LauncherProfile lp = null)
        {
            throw new NotImplementedException("issue 3");
        }

        public static int replaceTableContents(LauncherProfile lp, string table, string cols, string valuesSql, bool deleteOld)
        {
            throw new NotImplementedException("issue 3");
        }

        public static int replaceTableContents(LauncherProfile lp, string table, string cols, Dictionary<string, object>[] rows, bool deleteOld = false, bool ignoreErrors = false)
        {
            throw new NotImplementedException("issue 3");
        }

        public static Dictionary<string, object>[] selectTableContents(LauncherProfile lp, string table, string cols)
        {
            throw new NotImplementedException("issue 3");
        }

        public static DbConnection getDbConnection(LauncherProfile lp)
        {
            throw new NotImplementedException("issue 3");
        }

        public static void begin(DbConnection conn)
        {
            throw new NotImplementedException("issue 3");
        }

        public static void commit(DbConnection conn)
        {
            throw new NotImplementedException("issue 3");
        }

        public static void rollback(DbConnection conn)
        {
            throw new NotImplementedException("issue 3");
        }

        public static int execNonQuery(string sql, DbConnection conn)
        {
            throw new NotImplementedException("issue 3");
        }

        public static DbCommand getDbCommand(string sql, DbConnection conn)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
