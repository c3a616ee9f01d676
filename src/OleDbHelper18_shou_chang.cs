using System.Data;
using System.Data.OleDb;

namespace shou_chang
{
    /// <summary>
    /// [shou_chang] 表的数据库操作类
    /// </summary>
    public static class OleDbHelper18
    {
        public static OleDbDataReader GetDataReader(string sql) { return OleDbHelperJi.GetDataReader(sql, new OleDbParameter[0]); }

        public static DataSet GetDataSet(string sql) { return OleDbHelperJi.GetDataSet(sql); }

        public static int ExecuteCmd(string sql) { return OleDbHelperJi.ExecuteCmd(sql, new OleDbParameter[0]); }

        public static int ExecuteCmd(string sql, OleDbParameter[] parameters) { return OleDbHelperJi.ExecuteCmd(sql, parameters); }

        public static int ExecuteScalar(string sql) { return OleDbHelperJi.ExecuteScalar(sql); }

        public static void Close() { }//每次操作的连接已随操作（或读取器）关闭
    }
}
