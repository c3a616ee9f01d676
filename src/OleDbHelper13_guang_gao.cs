using System.Data;
using System.Data.OleDb;

namespace guang_gao
{
    /// <summary>
    /// [guang_gao] 表的数据库操作类
    /// </summary>
    public static class OleDbHelper13
    {
        private static readonly OleDbHelperJi ku = new OleDbHelperJi();

        public static OleDbDataReader GetDataReader(string sql) { return ku.GetDataReader(sql); }

        public static DataSet GetDataSet(string sql) { return ku.GetDataSet(sql); }

        public static int ExecuteCmd(string sql) { return ku.ExecuteCmd(sql); }

        public static int ExecuteCmd(string sql, OleDbParameter[] parameters) { return ku.ExecuteCmd(sql, parameters); }

        public static int ExecuteScalar(string sql) { return ku.ExecuteScalar(sql); }

        public static void Close() { ku.Close(); }
    }
}
