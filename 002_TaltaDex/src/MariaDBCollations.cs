using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace TaltaDex
{
    /// <summary>
    /// MySql.Data 6.9.12 reads SHOW COLLATION when it opens a connection and fails on MariaDB
    /// 10.10 and later, which lists collations without an id and names utf8 "utf8mb3". Named in a
    /// connection string (MYSQL_CONNECTION_STRING), this answers that query with the collations
    /// that have an id, utf8mb3 named utf8.
    /// </summary>
    public class MariaDBCollations : BaseCommandInterceptor
    {
        public const string MYSQL_CONNECTION_STRING = ";commandinterceptors=TaltaDex.MariaDBCollations,TaltaDex";

        public override bool ExecuteReader(string sql, CommandBehavior behavior, ref MySqlDataReader returnValue)
        {
            if (!sql.Trim().Equals("SHOW COLLATION", StringComparison.OrdinalIgnoreCase))
                return false;
            returnValue = new MySqlCommand("SELECT ID AS id, IF(CHARACTER_SET_NAME = 'utf8mb3', 'utf8', CHARACTER_SET_NAME) AS charset FROM information_schema.COLLATIONS WHERE ID IS NOT NULL", ActiveConnection).ExecuteReader(behavior);
            return true;
        }
    }
}
