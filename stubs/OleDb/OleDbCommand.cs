// Stand-in for System.Data.OleDb.OleDbCommand: runs the Access SQL the site sends on SQLite,
// after turning it into SQLite's (select top n, Now(), DATEDIFF('d', a, b), text joined with +).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        internal SqliteCommand Inner;
        public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            Inner = new SqliteCommand(ToSqlite(sql), connection.Inner);
        }

        private void BindParameters()
        {
            Inner.Parameters.Clear();
            foreach (OleDbParameter p in Parameters)
            {
                Inner.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            BindParameters();
            return new OleDbDataReader(Inner.ExecuteReader(behavior));
        }

        public int ExecuteNonQuery()
        {
            BindParameters();
            return Inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            BindParameters();
            return Inner.ExecuteScalar();
        }

        public void Dispose() { Inner.Dispose(); }

        private static readonly Regex top = new Regex(@"\bselect\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);

        /// <summary>Access SQL to SQLite SQL.</summary>
        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bNow\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDATEDIFF\(\s*'d'\s*,\s*([^,()]+)\s*,\s*([^,()]+|datetime\('now','localtime'\))\s*\)",
                "CAST(julianday(date($2)) - julianday(date($1)) AS INTEGER)", RegexOptions.IgnoreCase);
            // Access joins text with +: "col = col + 'text'" (a number in quotes stays an addition)
            sql = Regex.Replace(sql, @"\b(\w+)\s*=\s*\1\s*\+\s*'(?!\d+')", "$1 = $1 || '");
            // select top n ...: the limit goes at the end of the select's own level (its bracket or the text)
            Match m;
            while ((m = top.Match(sql)).Success)
            {
                int shen_du = 0, jie_wei = sql.Length;
                for (int i = m.Index + m.Length; i < sql.Length; i++)
                {
                    char c = sql[i];
                    if (c == '\'')
                    {
                        i = sql.IndexOf('\'', i + 1);
                        if (i < 0) { break; }
                        continue;
                    }
                    if (c == '(') { shen_du++; }
                    if (c == ')')
                    {
                        if (shen_du == 0) { jie_wei = i; break; }
                        shen_du--;
                    }
                }
                string qian = sql.Substring(0, jie_wei).TrimEnd().TrimEnd(';');
                sql = qian.Substring(0, m.Index) + "select " + qian.Substring(m.Index + m.Length)
                    + " limit " + m.Groups[1].Value + sql.Substring(jie_wei);
            }
            return sql;
        }
    }
}
