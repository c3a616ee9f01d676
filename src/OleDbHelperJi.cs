using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

/// <summary>
/// 数据库操作的基础：每个 OleDbHelperN 各有一个（每个线程各自的）连接，连接串取自 web.config 的 shu_ju_ku
/// </summary>
public sealed class OleDbHelperJi
{
    [ThreadStatic]
    private static System.Collections.Generic.Dictionary<OleDbHelperJi, OleDbConnection> lian_jie_ku;

    private OleDbConnection lian_jie()
    {
        if (lian_jie_ku == null)
        {
            lian_jie_ku = new System.Collections.Generic.Dictionary<OleDbHelperJi, OleDbConnection>();
        }
        OleDbConnection conn;
        if (!lian_jie_ku.TryGetValue(this, out conn))
        {
            conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["shu_ju_ku"].ConnectionString);
            lian_jie_ku[this] = conn;
        }
        if (conn.State != ConnectionState.Open)
        {
            conn.Open();
        }
        return conn;
    }

    public OleDbDataReader GetDataReader(string sql)
    {
        return GetDataReader(sql, new OleDbParameter[0]);
    }

    public OleDbDataReader GetDataReader(string sql, OleDbParameter[] parameters)
    {
        OleDbCommand cmd = new OleDbCommand(sql, lian_jie());
        cmd.Parameters.AddRange(parameters);
        return cmd.ExecuteReader();
    }

    public DataSet GetDataSet(string sql)
    {
        DataSet ds = new DataSet();
        using (OleDbDataAdapter da = new OleDbDataAdapter(new OleDbCommand(sql, lian_jie())))
        {
            da.Fill(ds);
        }
        return ds;
    }

    public int ExecuteCmd(string sql)
    {
        return ExecuteCmd(sql, new OleDbParameter[0]);
    }

    public int ExecuteCmd(string sql, OleDbParameter[] parameters)
    {
        using (OleDbCommand cmd = new OleDbCommand(sql, lian_jie()))
        {
            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteNonQuery();
        }
    }

    public int ExecuteScalar(string sql)
    {
        using (OleDbCommand cmd = new OleDbCommand(sql, lian_jie()))
        {
            object jg = cmd.ExecuteScalar();
            return jg == null || jg == DBNull.Value ? 0 : Convert.ToInt32(jg);
        }
    }

    public void Close()
    {
        if (lian_jie_ku != null && lian_jie_ku.ContainsKey(this))
        {
            lian_jie_ku[this].Close();
        }
    }
}
