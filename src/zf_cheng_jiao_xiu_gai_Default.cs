/*
 * Renders and saves an admin form that marks a rental listing in the zu_fang table as closed. When
 * the login check passes, a request without xing_wei loads an HTML template and fills its {$...}
 * placeholders from the row chosen by xin_xi_id. A ti_jiao request checks the customer review
 * length, writes the submitted values back with an UPDATE and redirects. The pageStr field carries
 * the filled template from the display branch to the final return.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Web.Configuration;
using System.Security.Cryptography;
using CBF.Common;

public partial class zf_cheng_jiao_xiu_gai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads the HTML template that the display branch fills in.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Stays empty unless the display branch runs, so any other xing_wei value returns an empty
    /// string.
    /// </summary>
    private string pageStr = string.Empty;
    /// <summary>
    /// Each of these properties only passes through to the public field beneath it, so a write
    /// through either one is seen by the other.
    /// </summary>
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    /// <summary>
    /// The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    public string _wang_zhan_ming;
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string _ping_dao_ming;
    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }
    public string _yong_hu_id;
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string _biao_ti;
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
    public string _shuo_ming;
    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }
    public string _zu_jin;
    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }
    public string _fang_xing;
    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }
    public string _shou_jia;
    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }
    public string _guan_jian_ci;
    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }
    public string _fen_lei;

    /// <summary>
    /// Doubles single quotes so values fit inside the quoted SQL literals built below, e.g. O'Neil
    /// becomes O''Neil. A null input is returned as null and concatenates as an empty string.
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi == null ? zhi : zhi.Replace("'", "''");
    }

    /// <summary>
    /// zf_cheng_jiao_xiu_gai
    /// </summary>
    public string zf_cheng_jiao_xiu_gai()
    {
        //检查用户是否登录,没有登录的跳转到登录页面
        if (base.deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            // Users who are not logged in get a zero-delay meta refresh to the admin login page
            // instead of the form.
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }



        // Chooses the branch: empty shows the form, ti_jiao saves it, and the fixed value below
        // only calls lian_xi_zong_bu.
        string xing_wei = base.get_url_or_form_zhi("xing_wei", "");

        //防盗链检测通过，返回
        #region
        if (xing_wei == "fg3hh4uherhej")
        {
            base.lian_xi_zong_bu();
            return "";
        }
        #endregion

        string sql = "";


        // Both values default to "0" when absent. The return URL goes through ben_zhan_fan_hui_url
        // before it is used.
        string xin_xi_id = base.get_url_or_form_zhi("xin_xi_id", "0");
        string fan_hui_url = base.get_url_or_form_zhi("fan_hui_url", "0");
        fan_hui_url = ben_zhan_fan_hui_url(fan_hui_url);

        int xin_xi_id_zhi;
        // Any xin_xi_id that int.TryParse rejects is replaced with "0". This keeps the unquoted id
        // in both SQL statements and the page to text that parses as an integer.
        if (!int.TryParse(xin_xi_id, out xin_xi_id_zhi))
        {
            xin_xi_id = "0";
        }

        switch (xing_wei)
        {
            case "":
                //读取文本文件获取页面内容
                pageStr = fo.readOneFile("\\admin\\nei_rong\\zf\\zf_cheng_jiao_xiu_gai\\", "zf_cheng_jiao_xiu_gai.html");

                string zu_jin_dan_wei = "";
                sql = "select biao_ti,xiao_qu_ming,xiao_qu_di_zhi,xian_id,zhen_id,shi,ting,wei,chu,zu_jin,zu_jin_dan_wei,wu_ye_yong_tu,wu_ye_lei_xing,di_ji_ceng,gong_ji_ceng,mian_ji,xiao_qu,she_ji,xian_lu,zhan_tai,zhuang_kuang,gong_jiao,cheng_jiao_jia,shi_fou_cheng_jiao,kh_ping_jia,kh_dian_hua,kh_xing_ming,cheng_jiao_shi_jian from [zu_fang] where id = " + xin_xi_id;
                OleDbDataReader dr;
                dr = zu_fang.OleDbHelper7.GetDataReader(sql);
                // When no row matches, you_hang is false and every placeholder below is filled
                // with an empty string.
                bool you_hang = dr.Read();
                pageStr = pageStr.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));
                pageStr = pageStr.Replace("{$zu_jin}", HttpUtility.HtmlEncode(you_hang ? dr["zu_jin"].ToString() : ""));
                // Kept as raw text so the loop below can compare it after the reader is closed.
                zu_jin_dan_wei = you_hang ? dr["zu_jin_dan_wei"].ToString() : "";
                // Not HTML-encoded, since it has already passed the integer check.
                pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);
                pageStr = pageStr.Replace("{$mian_ji}", HttpUtility.HtmlEncode(you_hang ? dr["mian_ji"].ToString() : ""));
                pageStr = pageStr.Replace("{$shi}", HttpUtility.HtmlEncode(you_hang ? dr["shi"].ToString() : ""));
                pageStr = pageStr.Replace("{$ting}", HttpUtility.HtmlEncode(you_hang ? dr["ting"].ToString() : ""));
                pageStr = pageStr.Replace("{$wei}", HttpUtility.HtmlEncode(you_hang ? dr["wei"].ToString() : ""));
                pageStr = pageStr.Replace("{$chu}", HttpUtility.HtmlEncode(you_hang ? dr["chu"].ToString() : ""));
                pageStr = pageStr.Replace("{$cheng_jiao_shi_jian}", HttpUtility.HtmlEncode(you_hang ? dr["cheng_jiao_shi_jian"].ToString() : ""));
                pageStr = pageStr.Replace("{$kh_xing_ming}", HttpUtility.HtmlEncode(you_hang ? dr["kh_xing_ming"].ToString() : ""));
                pageStr = pageStr.Replace("{$kh_dian_hua}", HttpUtility.HtmlEncode(you_hang ? dr["kh_dian_hua"].ToString() : ""));
                pageStr = pageStr.Replace("{$kh_ping_jia}", HttpUtility.HtmlEncode(you_hang ? dr["kh_ping_jia"].ToString() : ""));
                
                pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(you_hang ? dr["xiao_qu_ming"].ToString() : ""));
                pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", HttpUtility.HtmlEncode(you_hang ? dr["xiao_qu_di_zhi"].ToString() : ""));
                // Every column is read before the reader and the shared helper connection are
                // closed.
                dr.Close();
                dr.Dispose();
                zu_fang.OleDbHelper7.Close();

                // Marks one of the six options {$zu_jin_dan_wei0} to {$zu_jin_dan_wei5} as
                // selected. For example, a stored value of "2" puts selected="selected" in option
                // 2 and blanks the other five. A missing row or a value outside 0–5 leaves none
                // selected.
                for (int i = 0; i < 6; i++)
                {
                    if (i.ToString() == zu_jin_dan_wei)
                    {
                        pageStr = pageStr.Replace("{$zu_jin_dan_wei" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$zu_jin_dan_wei" + i + "}", "");
                    }
                }

                // The host name is encoded before it is put into the page.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpUtility.HtmlEncode(System.Web.HttpContext.Current.Request.Url.Host)); //当前域名
                break;
            // The submitted fields default to "0" when absent, so their stored text is never empty
            // from a missing parameter.
            case "ti_jiao":

                string cheng_jiao_jia = base.get_url_or_form_zhi("cheng_jiao_jia", "0");
                string cjj_dang_wei = base.get_url_or_form_zhi("cjj_dang_wei", "0");
                string kh_xing_ming = base.get_url_or_form_zhi("kh_xing_ming", "0");
                string kh_dian_hua = base.get_url_or_form_zhi("kh_dian_hua", "0");
                string kh_ping_jia = base.get_url_or_form_zhi("kh_ping_jia", "0");
                string mian_ji = base.get_url_or_form_zhi("mian_ji", "0");
                string shi = base.get_url_or_form_zhi("shi", "0");
                string ting = base.get_url_or_form_zhi("ting", "0");
                string wei = base.get_url_or_form_zhi("wei", "0");
                string chu = base.get_url_or_form_zhi("chu", "0");
                string xiao_qu_ming = base.get_url_or_form_zhi("xiao_qu_ming", "0");
                string xiao_qu_di_zhi = base.get_url_or_form_zhi("xiao_qu_di_zhi", "0");

                //客户评价不能少于10个字符
                if (kh_ping_jia.Length < 10)
                {
                    // The alert is followed by a refresh back to the referring page when the
                    // browser sent one. With no referrer, only the alert is returned.
                    return "<script> alert('客户评价不能少于10个字符(*^__^*)'); </script>" + (this.Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(this.Request.UrlReferrer.ToString()) + "'>");
                }

                // Every submitted value is escaped and quoted, and shi_fou_cheng_jiao is always
                // set to '1'. If xin_xi_id was reset to 0, the WHERE clause targets id 0.
                sql = "update [zu_fang] set xiao_qu_di_zhi = '" + zhuan_yi(xiao_qu_di_zhi) + "',xiao_qu_ming = '" + zhuan_yi(xiao_qu_ming) + "',chu = '" + zhuan_yi(chu) + "',wei = '" + zhuan_yi(wei) + "',ting = '" + zhuan_yi(ting) + "',shi = '" + zhuan_yi(shi) + "',mian_ji = '" + zhuan_yi(mian_ji) + "',shi_fou_cheng_jiao = '1',cheng_jiao_jia = '" + zhuan_yi(cheng_jiao_jia) + "',cjj_dang_wei = '" + zhuan_yi(cjj_dang_wei) + "',kh_xing_ming = '" + zhuan_yi(kh_xing_ming) + "',kh_dian_hua = '" + zhuan_yi(kh_dian_hua) + "',kh_ping_jia = '" + zhuan_yi(kh_ping_jia) + "' where id = " + xin_xi_id;
                // The helper connection is closed right after the update, as in the display
                // branch.
                zu_fang.OleDbHelper7.ExecuteCmd(sql);
                zu_fang.OleDbHelper7.Close();

                // After the update the browser is sent to fan_hui_url, which is kept on this host.
                return "<script> alert('您的房源被设为成交(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";
            // Any other xing_wei falls through and returns the still-empty pageStr.
            default:
                break;
        }
        return pageStr;
    }
}
