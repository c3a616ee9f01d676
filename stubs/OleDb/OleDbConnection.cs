// Stand-in for System.Data.OleDb (the Access engine cannot be had here; Mono's own OleDb
// throws "not implemented"): the members this site calls, handed on to SQLite through
// Mono.Data.Sqlite. The Access connection string's Data Source names the SQLite file.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            string wen_jian = "";
            foreach (string duan in connectionString.Split(';'))
            {
                string[] kv = duan.Split(new char[] { '=' }, 2);
                if (kv.Length == 2 && kv[0].Trim().ToLowerInvariant() == "data source")
                {
                    wen_jian = kv[1].Trim();
                }
            }
            if (wen_jian.StartsWith("|DataDirectory|"))
            {
                string mu_lu = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(mu_lu))
                {
                    mu_lu = System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "App_Data");
                }
                wen_jian = System.IO.Path.Combine(mu_lu, wen_jian.Substring(15).TrimStart('\\', '/'));
            }
            Inner = new SqliteConnection("Data Source=" + wen_jian.Replace('\\', '/') + ";Version=3;Default Timeout=30;Journal Mode=Wal");
        }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }
    }
}
