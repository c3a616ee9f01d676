using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

/// <summary>
/// 数据库操作的基础：每次操作各开一个连接（连接串取自 web.config 的 shu_ju_ku），
/// 读取器关闭时关闭它的连接，所以关一个 OleDbHelperN 不会断开别处还在读的读取器
/// </summary>
public static class OleDbHelperJi
{
    private static OleDbConnection xin_lian_jie()
    {
        OleDbConnection conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["shu_ju_ku"].ConnectionString);
        conn.Open();
        return conn;
    }

    public static OleDbDataReader GetDataReader(string sql, OleDbParameter[] parameters)
    {
        OleDbCommand cmd = new OleDbCommand(sql, xin_lian_jie());
        cmd.Parameters.AddRange(parameters);
        return cmd.ExecuteReader(CommandBehavior.CloseConnection);
    }

    public static DataSet GetDataSet(string sql)
    {
        DataSet ds = new DataSet();
        using (OleDbConnection conn = xin_lian_jie())
        using (OleDbDataAdapter da = new OleDbDataAdapter(new OleDbCommand(sql, conn)))
        {
            da.Fill(ds);
        }
        return ds;
    }

    public static int ExecuteCmd(string sql, OleDbParameter[] parameters)
    {
        using (OleDbConnection conn = xin_lian_jie())
        using (OleDbCommand cmd = new OleDbCommand(sql, conn))
        {
            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteNonQuery();
        }
    }

    public static int ExecuteScalar(string sql)
    {
        using (OleDbConnection conn = xin_lian_jie())
        using (OleDbCommand cmd = new OleDbCommand(sql, conn))
        {
            object jg = cmd.ExecuteScalar();
            return jg == null || jg == DBNull.Value ? 0 : Convert.ToInt32(jg);
        }
    }
}
