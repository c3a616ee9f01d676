/*
 * Records one 1–5 rating per session for an er_shou_fang row. It reads the row's running score
 * total and rating count, adds the submitted score, writes both back, and then has esf_nei_rong
 * rebuild that item's content page. It returns a script alert followed by tiao_zhuan's output, or
 * the empty pageStr when there is nothing to do.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using CBF.Common;
using System.Data.OleDb;
public partial class esf_dian_ping_Default : PublicClass, System.Web.SessionState.IRequiresSessionState  //要使用session
{
    private FileOper fo = new FileOper();
    /// <summary>
    /// Never assigned, so every path that returns it yields an empty string.
    /// </summary>
    private string pageStr = string.Empty;

    #region 点评
    public string esf_dian_ping()
    {
        string xingwei = Request.QueryString["xing_wei"];
        if (xingwei == null)
        {
            xingwei = "";
        }
        string strSQL = "";
        string xinxi_id = Request.QueryString["xin_xi_id"];
        int xinxi_id_shu;
        // A missing or non-numeric id exits here before any database access, so only an integer
        // reaches the SQL below.
        if (!int.TryParse(xinxi_id, out xinxi_id_shu))
        {
            return pageStr;
        }

        //读取基础数据
        int ping_fen = 0, dian_ping_ci_shu = 0;
        strSQL = "select ping_fen,dian_ping_ci_shu from [er_shou_fang] where id = " + xinxi_id;
        OleDbDataReader dr = er_shou_fang.OleDbHelper6.GetDataReader(strSQL);
        // If no row matches, or a column is blank, the values stay 0.
        if (dr.Read())
        {
            if (dr["ping_fen"].ToString() != "")
            {
                ping_fen = Convert.ToInt32(dr["ping_fen"].ToString());
            }

            if (dr["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(dr["dian_ping_ci_shu"].ToString());
            }
        }
        dr.Close();
        dr.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        switch (xingwei)
        {
            case "ti_jiao":
                {
                    //判断，如果已经点评，则不能点评
                    if (Session["esf_dian_ping" + xinxi_id] == null)
                    {
                        //执行修改
                        string dan_xuan = Request.Form["ping_fen_dan_xuan"];
                        int fen;
                        if (!int.TryParse(dan_xuan, out fen) || fen < 1 || fen > 5)
                        {
                            return "<script> alert('请选择1到5分'); </script>" + tiao_zhuan();
                        }
                        // ping_fen is a running total, not an average. For example, a total of 12
                        // over 3 ratings plus a 4 becomes 16 over 4.
                        ping_fen += fen;
                        dian_ping_ci_shu++;
                        strSQL = "update [er_shou_fang] set ping_fen = '" + ping_fen + "',dian_ping_ci_shu = '" + dian_ping_ci_shu + "' where id = " + xinxi_id;
                        er_shou_fang.OleDbHelper6.ExecuteCmd(strSQL);
                        er_shou_fang.OleDbHelper6.Close();

                        //重新调用内容页
                        esf_nei_rong_Default esf_nei_rong_Default = new esf_nei_rong_Default();
                        // Runs after the update, so the regenerated page uses the new totals.
                        esf_nei_rong_Default.esf_nei_rong(xinxi_id);

                        // Set only after the write; an invalid score returns earlier without
                        // setting it, so the user can try again.
                        Session["esf_dian_ping" + xinxi_id] = "ok";
                       return "<script> alert('点评成功'); </script>" + tiao_zhuan();
                        
                    }
                    else
                    {
                        return "<script> alert('你已经点评过了不能重复点评'); </script>" + tiao_zhuan();
                    }
                }
                // Both branches above return; any other xing_wei value skips the switch and gets
                // the empty result.
                break;
        }
        return pageStr;
    }
    #endregion
}
