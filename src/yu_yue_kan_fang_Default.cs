/*
 * Turns a form post into a stored message when xing_wei equals "ti_jiao": it checks the posted
 * code against the one in session, builds an HTML message from the form fields, and inserts a row
 * into the duan_xin table. The receiver id comes from the query string. A matched session code is
 * removed, so each code allows only one submission. Any other xing_wei value returns pageStr.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Net.Mail;

using duan_xin;

public partial class yu_yue_kan_fang_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    string pageStr = string.Empty;

    /// <summary>
    /// Doubles single quotes so the value stays inside a quoted SQL literal, and turns null into an
    /// empty string; O'Neil becomes O''Neil.
    /// </summary>
    private static string sql_wen_ben(string zhi)
    {
        return (zhi ?? "").Replace("'", "''");
    }

    public string yu_yue_kan_fang()
    {
        // The query string is read first; the form value is used only when the query value is null
        // or empty.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        if (xing_wei == "ti_jiao")//添加模式
        {
            string yan_zheng_ma = Request.Form["yan_zheng_ma"];
            // A null code becomes a fixed placeholder so the comparison below always gets a
            // string.
            if (yan_zheng_ma == null) yan_zheng_ma = "无";

            if (this.Session["yan_zheng_ma"] == null)
            {
                return "<script> alert('请输入验证码'); </script>"
                + tiao_zhuan();
            }

            if (yan_zheng_ma != this.Session["yan_zheng_ma"].ToString())
            {
                return "<script> alert('请输入验证码'); </script>"
                + tiao_zhuan();
            }
            this.Session.Remove("yan_zheng_ma");

            DateTime xin_xi_fa_bu_shi_jian = new DateTime();
            xin_xi_fa_bu_shi_jian = DateTime.Now;

            string xing_ming = Request.Form["xing_ming"];
            string nei_rong = Request.Form["Content"];
            string shou_ji = Request.Form["shou_ji"];
            string yu_yue_shi_jian = Request.Form["yu_yue_shi_jian"];

            string str_sql = "";
            // Stays "0" unless deng_lu_zhuang_tai reports the logged-in state.
            string fa_xin_ren_id = "0";
            if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
            {
                fa_xin_ren_id = set_or_get_ip_admin("", "get");
            }


            string title = xing_ming + "要求预约看房";
            // Each field is HTML-encoded before the <br> tags are added, so only those tags act as
            // markup.
            nei_rong = HttpUtility.HtmlEncode(xing_ming) + "说：" + HttpUtility.HtmlEncode(nei_rong) + "<br>" + "<br>" + "预约看房时间" + HttpUtility.HtmlEncode(yu_yue_shi_jian) + "<br>" + "<br>" + "联系电话：" + HttpUtility.HtmlEncode(shou_ji);



            string fa_bu_yong_hu_id = Request.QueryString["fa_bu_yong_hu_id"];
            string xin_xi_id = Request.QueryString["xin_xi_id"];

            // The time is written with DateTime.ToString(), whose format follows the current
            // culture.
            str_sql = "insert into [duan_xin](biao_ti,nei_rong,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('" + sql_wen_ben(title) + "','" + sql_wen_ben(nei_rong)
            + "','" + sql_wen_ben(fa_xin_ren_id) + "','" + sql_wen_ben(fa_bu_yong_hu_id) + "','" + xin_xi_fa_bu_shi_jian.ToString() + "')";

            OleDbHelper3.ExecuteCmd(str_sql);
            OleDbHelper3.Close();

            return "<script> alert('您的留言预约提交成功(*^__^*)'); </script>"
            + tiao_zhuan();

        }
        else
        {
            return pageStr;
        }
    }
}
