/*
 * Stores a visitor's message when the request's action value is "ti_jiao", and otherwise returns
 * pageStr. It first checks a one-time code held in session, then inserts form and query fields
 * into the duan_xin table. It then calls one of two page classes with xin_xi_id, chosen by
 * fen_lei. Every submit outcome is HTML: an alert script plus a meta refresh back to the referrer
 * when one exists.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;

public class zai_xian_liu_yan_Default : PublicClass, IRequiresSessionState
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Nothing in this class assigns it, so non-submit requests get an empty string.
    /// </summary>
    private string pageStr = string.Empty;

    public string zai_xian_liu_yan()
    {
        //获取客户端类型
        string xing_wei = Request.QueryString["xing_wei"];
        // The query string takes priority over the form; when both are absent the action is "" and
        // no branch below runs.
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        //--------------------------执行相关输出---------------------------------
        if (xing_wei == "ti_jiao") //提交留言
        {
            string yan_zheng_ma = Request.Form["yan_zheng_ma"];

            //判断验证码是否为空
            if (yan_zheng_ma == null)
            {
                // A missing field becomes a fixed non-null string, so the comparison below still
                // runs and passes only if the session holds that same text.
                yan_zheng_ma = "无";
            }

            if (Session["yan_zheng_ma"] == null)
            {
                return "<script> alert('请输入验证码'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
            }

            string session_yan_zheng_ma = Session["yan_zheng_ma"].ToString();
            // The code is removed before comparing, so each stored code is checked once and a
            // wrong entry also consumes it.
            Session.Remove("yan_zheng_ma");

            // This is an ordinal, case-sensitive string comparison.
            if (yan_zheng_ma != session_yan_zheng_ma)
            {
                return "<script> alert('请输入验证码'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
            }

            DateTime shi_jian = DateTime.Now;
            string biao_ti = Request.Form["biao_ti"];

            string nei_rong = Request.Form["Content"];
            string dian_hua = Request.Form["dian_hua"];
            string Email = Request.Form["Email"];
            // Only phone and email are HTML-encoded before being appended; the message body is
            // left as posted.
            nei_rong = nei_rong + " <br><br>我的联系电话： " + HttpUtility.HtmlEncode(dian_hua) + "<br><br>我的电子邮箱：" + HttpUtility.HtmlEncode(Email);

            string SQL = "";

            //获得用户ID
            string fa_xin_ren_id = "0";
            // The sender id stays "0" unless deng_lu_zhuang_tai reports a logged-in state.
            if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
            {
                //得到管理员ID
                fa_xin_ren_id = set_or_get_ip_admin("", "get");
            }

            string fa_bu_yong_hu_id = Request.QueryString["fa_bu_yong_hu_id"];
            string xin_xi_id = Request.QueryString["xin_xi_id"];
            string fen_lei = Request.QueryString["fen_lei"];

            //写入留言
            SQL = "insert into [duan_xin](biao_ti,nei_rong,fa_xin_ren_id,shou_xin_ren_id,shi_jian,fen_lei,dui_ying_fang_yuan_id) values('" + SqlText(biao_ti) + "','" + SqlText(nei_rong) + "','" + SqlText(fa_xin_ren_id) + "','" + SqlText(fa_bu_yong_hu_id) + "','" + shi_jian.ToString() + "','" + SqlText(fen_lei) + "','" + SqlText(xin_xi_id) + "')";
            // Each value is quoted and passed through SqlText; shi_jian uses DateTime.ToString, so
            // its text follows the current culture's format.
            duan_xin.OleDbHelper3.ExecuteCmd(SQL);
            duan_xin.OleDbHelper3.Close();

            // Only "1" selects the esf class; any other value, null included, selects the zf
            // class.
            if (fen_lei == "1")
            {
                esf_nei_rong_Default esf_nei_rong = new esf_nei_rong_Default();
                esf_nei_rong.esf_nei_rong(xin_xi_id);
            }
            else
            {
                zf_nei_rong_Default zf_nei_rong = new zf_nei_rong_Default();
                zf_nei_rong.zf_nei_rong(xin_xi_id);
            }

            return "<script> alert('您的留言发布成功(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
        }

        return pageStr;
    }

    /// <summary>
    /// Doubles each single quote, e.g. O'Neil becomes O''Neil; null passes through and concatenates
    /// as an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
