/*
 * Serves a mail-sending action for a listing page. It reads the listing id from the query string,
 * fetches that row's rating fields, and closes the reader and connection before any mail work
 * begins. When the action parameter is "ti_jiao", it sends the posted subject and body to the
 * posted address, counting sends in the session, and returns an alert script followed by the
 * output of tiao_zhuan. Any other action returns pageStr, which is empty unless the send branch
 * sets it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class esf_you_jian_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// 页面内容
    /// </summary>
    private string pageStr = string.Empty;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    public string esf_you_jian()
    {

        string xing_wei = Request.QueryString["xing_wei"];

        // A missing action becomes empty, so the switch matches nothing and the empty pageStr is
        // returned.
        if (xing_wei == null)
            xing_wei = "";
        string sql_str = "";
        string xin_xi_id = Request.QueryString["xin_xi_id"];
        long id;
        // TryParse leaves id at 0 for a missing or non-numeric value, so the query then looks up
        // id 0.
        long.TryParse(xin_xi_id, out id);
        sql_str = "select ping_fen,dian_ping_ci_shu from [er_shou_fang] where id = " + id;
        OleDbDataReader dr = er_shou_fang.OleDbHelper6.GetDataReader(sql_str);
        if (dr.Read())
        {
            if (dr["ping_fen"].ToString() != "")
            {
                int star = Convert.ToInt32(dr["ping_fen"].ToString());
            }
            if (dr["dian_ping_ci_shu"].ToString() != "")
            {
                int tou_piao = Convert.ToInt32(dr["dian_ping_ci_shu"].ToString());
            }
        }
        // The reader and the helper's connection are both closed before the switch, so the mail
        // path runs with nothing left open.
        dr.Close();
        dr.Dispose();
        //关闭数据库连接
        er_shou_fang.OleDbHelper6.Close();

        switch (xing_wei)
        {
            case "ti_jiao":
                // The counter starts as the string "0" and is later stored as an int, so both
                // forms are read through ToString. For example, null becomes "0", 0 is less than
                // 3, and the counter becomes 1; after the third send it is 3, and later requests
                // in the session take the else branch.
                if (Session["fa_song_you_jian"] == null)
                {
                    Session["fa_song_you_jian"] = "0";
                }
                if (Convert.ToInt32(Session["fa_song_you_jian"].ToString()) < 3)
                {
                    Session["fa_song_you_jian"] = Convert .ToInt32 ( Session["fa_song_you_jian"].ToString() )+ 1;
                    // The body is the posted text, a line break, then the referring URL; a null
                    // referrer adds nothing.
                    bool fa_song_cheng_gong = SendMail("", Request.Form["you_xiang"], "", "", Request.Form["biao_ti"], Request.Form["nei_rong"] + "\r\n" + Request.UrlReferrer, "0", "");
                    pageStr = "<script> alert('" + (fa_song_cheng_gong ? "邮件发送成功" : "邮件发送失败") + "'); </script>" + tiao_zhuan();
                }
                else
                {
                    // The alert shows first, then the zero-second refresh returns to the referring
                    // page; with no referrer there is no refresh.
                    return "<script> alert('由于你发送邮件过快 请等待 几分钟 吧！'); </script>" + tiao_zhuan();
                }
                break;
        }
        return pageStr;
    }
}
