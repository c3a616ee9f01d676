/*
 * Reads a listing's rating total and review count from the zu_fang table, then either renders the
 * rating widget or records one rating from 1 to 5. The xing_wei query value picks the mode: empty
 * renders the template as script through html_zhuan_js, and "ti_jiao" submits. A submission adds
 * the score to the stored total, increments the count, rebuilds the listing's content page through
 * zf_nei_rong_Default, and marks the session so the visitor cannot rate that listing twice.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;

public partial class zf_dian_ping_Default : PublicClass
{
    FileOper fo = new FileOper();
    string pageStr = string.Empty;

    public string zf_dian_ping()
    {
        string xing_wei = Request.QueryString["xing_wei"];

        //如果没有传到参数值
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        string sql_str = "";

        //获取信息id
        string xin_xi_id = Request.QueryString["xin_xi_id"];

        //信息id只允许为整数
        int xin_xi_id_shu_zi;
        // A missing or non-numeric id leaves the parsed value at 0, so both queries then target id
        // 0.
        int.TryParse(xin_xi_id, out xin_xi_id_shu_zi);

        //评分总数
        int ping_fen_zong_shu = 0;

        //点评次数
        int dian_ping_ci_shu = 0;

        //查询评分总数和点评次数
        sql_str = "select ping_fen,dian_ping_ci_shu from [zu_fang] where id = " + xin_xi_id_shu_zi;

        OleDbDataReader dr = zu_fang.OleDbHelper7.GetDataReader(sql_str);
        // With no matching row or empty fields, both counters stay at 0.
        if (dr.Read())
        {
            if (dr["ping_fen"].ToString() != "")
            {
                ping_fen_zong_shu = Convert.ToInt32(dr["ping_fen"].ToString());
            }
            if (dr["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(dr["dian_ping_ci_shu"].ToString());
            }
        }
        dr.Close();
        dr.Dispose();
        // The reader and helper connection are closed before the switch, whose submit branch runs
        // another command on the same helper.
        zu_fang.OleDbHelper7.Close();

        //定义统改步骤
        switch (xing_wei)
        {
            //页面打开执行事件
            case "":
                pageStr = fo.readOneFile(@"\mo_ban\qi_ta\fang_yuan_dian_ping\", "zf_dian_ping.html");

                pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id_shu_zi.ToString());

                //平均分数
                int ping_jun_de_fen = 0;
                if (ping_fen_zong_shu > 0 && dian_ping_ci_shu > 0)
                {
                    // The average is kept in tenths as an integer: a total of 17 over 4 reviews
                    // gives 170 / 4 = 42, shown later as 4.2.
                    ping_jun_de_fen = ping_fen_zong_shu * 10 / dian_ping_ci_shu;
                }

                //计算直正位置
                int zhi_zheng_wei_zhi = 0;
                if (ping_jun_de_fen > 0)
                {
                    // An average of 1.0 (10) maps to 59, and each further point adds 81: 42 gives
                    // 59 + 32 * 81 / 10 = 318. No ratings leave the position at 0.
                    zhi_zheng_wei_zhi = 59 + (ping_jun_de_fen - 10) * 81 / 10;
                }
                pageStr = pageStr.Replace("{$zhi_zheng_wei_zhi}", zhi_zheng_wei_zhi.ToString());
                pageStr = pageStr.Replace("{$ping_jun_de_fen}", (Convert.ToDouble(ping_jun_de_fen) / 10).ToString());
                pageStr = pageStr.Replace("{$dian_ping_ci_shu}", dian_ping_ci_shu.ToString());

                return html_zhuan_js(pageStr);

            //提交数据
            case "ti_jiao":
                // The session key uses the raw query id, not the parsed number.
                if (Session["dian_ping" + xin_xi_id] == null || Session["dian_ping" + xin_xi_id] == (object)"")
                {
                    string ping_fen_dan_xuan = Request.Form["ping_fen_dan_xuan"];

                    int fen;
                    if (!int.TryParse(ping_fen_dan_xuan, out fen) || fen < 1 || fen > 5)
                    {
                        return "<script> alert('请选择1到5分'); </script>" + tiao_zhuan();
                    }
                    ping_fen_zong_shu = ping_fen_zong_shu + fen;
                    dian_ping_ci_shu = dian_ping_ci_shu + 1;

                    sql_str = "update [zu_fang] set ping_fen = '" + ping_fen_zong_shu + "',dian_ping_ci_shu = '" + dian_ping_ci_shu + "' where id = " + xin_xi_id_shu_zi;
                    zu_fang.OleDbHelper7.ExecuteCmd(sql_str);
                    zu_fang.OleDbHelper7.Close();

                    //静态化新信息
                    zf_nei_rong_Default nei_rong = new zf_nei_rong_Default();
                    nei_rong.zf_nei_rong(xin_xi_id);

                    // The mark is set only after the update and page rebuild have run.
                    Session["dian_ping" + xin_xi_id] = "ok";
                    return "<script> alert('点评成功'); </script>" + tiao_zhuan();
                }
                else
                {
                    return "<script> alert('你已经点评过了不能重复点评'); </script>" + tiao_zhuan();
                }
        }
        // Any other xing_wei value falls through and returns the still-empty page string.
        return pageStr;
    }
}
