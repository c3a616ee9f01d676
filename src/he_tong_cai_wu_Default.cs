/*
 * Builds a signed-in user's page by joining template files and filling their {$...} placeholders
 * from several tables, or stores a posted message. The action comes from a xing_wei value in the
 * request. he_tong_cai_wu first loads the user's row and returns an alert-and-redirect script if
 * there is none. With an empty action it fills site details, a side panel chosen by user type, and
 * the user's liu_yan rows three per page; pager links come from zhi_zuo_url. With "fa_bu" it
 * inserts a liu_yan row. zhi_zuo_url reads the filter fields, so it only gives useful links after
 * the page branch has set them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using CBF.Common;

/// <summary>
/// Implementing IRequiresSessionState gives this handler read and write access to session state.
/// </summary>
public class he_tong_cai_wu_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads a template file from a folder path and file name; every template this page uses goes
    /// through it.
    /// </summary>
    FileOper fo = new FileOper();
    /// <summary>
    /// Holds the page HTML that he_tong_cai_wu returns at its end. The "fa_bu" branch returns early
    /// and never touches it, so any other action returns the empty initial value.
    /// </summary>
    string pageStr = string.Empty;
    /// <summary>
    /// Casts the request's profile object, so it throws if the configured profile is not a
    /// DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #region 属性
    /// <summary>
    /// The filter fields zu_jin, fang_xing, shou_jia, guan_jian_ci and fen_lei are set in the page
    /// branch and read later by zhi_zuo_url, where "0" means not set.
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;

    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }
    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }
    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }
    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }
    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }
    #endregion
    #region 合同_页面加载
    /// <summary>
    /// Returns HTML for the response: a full page, or a short alert script followed by a redirect
    /// or tiao_zhuan output. It opens and closes a database reader or helper for each table it
    /// uses, before the next one is used.
    /// </summary>
    public string he_tong_cai_wu()
    {
        // The query string takes precedence over the form; when both are missing or empty,
        // xing_wei becomes "" and the page branch runs.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        string strSql = "";
        DateTime Time = DateTime.Now;//获取系统当前时间
        yong_hu_id = set_or_get_ip_admin("", "get");
        string tui_jian_chu_shou = "";
        string yong_hu_lei_xing = "";
        string shi_fou_vip = "";

        strSql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader odr = yong_hu.OleDbHelper5.GetDataReader(strSql);
        // Only yong_hu_lei_xing, tui_jian_chu_shou and shi_fou_vip outlive this block; the user
        // type later picks the side panel template.
        if (odr.Read() == true)
        {
            yong_hu_lei_xing = odr["yong_hu_lei_xing"].ToString();
            tui_jian_chu_shou = odr["tui_jian_chu_shou"].ToString();
            string shua_xin = odr["shua_xin"].ToString();
            string shang_ci = odr["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            string chu_shou = odr["shang_jia_chu_shou"].ToString();
            shi_fou_vip = odr["shi_fou_vip"].ToString();
        }
        else
        {
            // The reader and its helper are closed on this path too, before returning the alert
            // plus an immediate meta refresh to the login folder.
            odr.Close();
            odr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script>"
                + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        odr.Close();
        odr.Dispose();
        yong_hu.OleDbHelper5.Close();


        // An action other than "" or "fa_bu" matches no case and falls through to return pageStr
        // unchanged.
        switch (xing_wei)
        {
            case "":
                // Header, body and footer templates are joined first, so each Replace below
                // reaches placeholders in all three.
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
                pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
                pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");
                #region 界面
                // Missing or empty filters default to "0", which zhi_zuo_url leaves out of links;
                // fen_lei instead defaults to "1", so it always appears in them.
                zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }
                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }
                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                // The search box's placeholder text counts as no keyword, just like an empty
                // value.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }
                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }

                ping_dao_ming = "会员后台管理";
                //获取网站标题和logo
                strSql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                // Site-wide contact fields come from the guang_li_yuan row with id 1 and are
                // passed through huan_yuan_te_shu_fu_hao before insertion.
                OleDbDataReader odr2 = guang_li_yuan.OleDbHelper2.GetDataReader(strSql);
                odr2.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(odr2["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(odr2["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(odr2["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(odr2["dian_hua1"].ToString()));
                // The " - " separator is added even when the second or third phone value is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(odr2["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(odr2["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(odr2["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(odr2["bie_an"].ToString()));
                string wan_zhan_ming = huan_yuan_te_shu_fu_hao(odr2["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
                // {$biao_ti} gets the same site name as {$wang_zhan_ming}.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(odr2["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(odr2["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(odr2["tong_ji_dai_ma"].ToString()));

                // Each of qq1 to qq3 becomes a link with an image when non-empty, using the raw
                // value in both URLs and the site name in alt and title; an empty value just
                // removes its placeholder.
                if (odr2["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr2["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr2["qq1"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (odr2["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr2["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr2["qq2"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (odr2["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr2["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr2["qq3"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei = "";
                // The service area is wrapped in a labelled div only when non-empty, while
                // {$shuo_ming} gets the raw text either way.
                if (odr2["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + odr2["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", odr2["fu_wu_fan_wei"].ToString());

                odr2.Close();
                odr2.Dispose();
                guang_li_yuan.OleDbHelper2.Close();


                //设置过滤参数
                string strGuoLv = "";
                string xuan_ze_tiao_jian = "";
                // Lists only fen_lei 1 messages whose liu_yan_zhe_id is the current user. strGuoLv
                // is still empty at the check below, so this condition is always the one used.
                xuan_ze_tiao_jian = " where fen_lei = 1 and liu_yan_zhe_id = " + yong_hu_id;
                if (strGuoLv == "")
                {
                    strGuoLv = xuan_ze_tiao_jian;
                }
                string yong_hu_guan_li_zuo = "";
                // Types "1", "2" and "3" each map to one side panel file; any other value leaves
                // the name empty, and readOneFile is still called with it.
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        yong_hu_guan_li_zuo = "ye_zhu_zuo.html";
                        break;
                    case "2":
                        yong_hu_guan_li_zuo = "jjr_zuo.html";
                        break;
                    case "3":
                        yong_hu_guan_li_zuo = "zhong_jie_zuo.html";
                        break;
                }
                yong_hu_guan_li_zuo = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", yong_hu_guan_li_zuo);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                string yong_hu_guan_li_you = "";
                yong_hu_guan_li_you = fo.readOneFile(@"\mo_ban\yong_hu\you\", "he_tong_cai_wu_zan_wu.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                // Bolds one menu link by rewriting its exact markup; if the text differs in the
                // template, nothing changes.
                pageStr = pageStr.Replace(">站内短信</a>", "><strong>站内短信</strong></a>");


                string xin_xi_fen_ye = "";

                #region 分页链接
                // dang_qian_ye is converted from the raw value, so it is 0 when ye is absent
                // (Convert.ToInt32 of a null string), while ye_ma falls back to 1.
                string ye = Request.QueryString["ye"];
                int dang_qian_ye = Convert.ToInt32(ye);
                if (ye == "" || ye == null || ye == "0")
                {
                    ye = "1";
                }
                int ye_ma = Convert.ToInt32(ye);
                int ye_shu_liang = 3;
                // xia_biao is the first row index of the page. For page 2 with 4 rows, xia_biao is
                // 3 and shu_liang_xian_shi is min(3 + 3, 4) = 4, so only row 3 is shown. A page
                // past the end shows an empty table.
                int xia_biao = (ye_ma - 1) * ye_shu_liang;
                // Newest first by id, capped at 666 rows, so pages beyond that cap are
                // unreachable.
                strSql = "select top 666 nei_rong,fa_bu_shi_jian from [liu_yan]" + strGuoLv + " order by id desc";
                DataTable dt = liu_yan.OleDbHelper17.GetDataSet(strSql).Tables[0];
                int zui_da = dt.Rows.Count;//数据数据的总数
                int shu_liang_xian_shi;
                if (xia_biao + ye_shu_liang > dt.Rows.Count)
                {
                    shu_liang_xian_shi = dt.Rows.Count;
                }
                else
                {
                    shu_liang_xian_shi = xia_biao + ye_shu_liang;
                }

                #region 留言分页


                xin_xi_fen_ye += "<table width=\"100%\">";
                for (int i = xia_biao; i < shu_liang_xian_shi; i++)
                {
                    xin_xi_fen_ye += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                    xin_xi_fen_ye += "<div class=\"f_b_f_y_hui\">";
                    xin_xi_fen_ye += "<div class=\"fa_bu_duan_xin_zuo\">反馈时间:</div>";
                    xin_xi_fen_ye += "<div class=\"fa_bu_duan_xin_you\">";
                    xin_xi_fen_ye += dt.Rows[i]["fa_bu_shi_jian"].ToString();
                    xin_xi_fen_ye += "</div>";
                    xin_xi_fen_ye += "</div>";

                    xin_xi_fen_ye += "<div class=\"f_b_f_y_bai\">";
                    xin_xi_fen_ye += "<div class=\"fa_bu_duan_xin_zuo\">反馈内容:</div>";
                    xin_xi_fen_ye += "<div class=\"fa_bu_duan_xin_you\">";
                    // Message content is HTML-encoded; the time value above is inserted as stored.
                    xin_xi_fen_ye += HttpUtility.HtmlEncode(dt.Rows[i]["nei_rong"].ToString());
                    xin_xi_fen_ye += "</div>";
                    xin_xi_fen_ye += "</div>";

                    xin_xi_fen_ye += "</td></tr>";
                }

                dt.Dispose();
                liu_yan.OleDbHelper17.Close();
                xin_xi_fen_ye += "</table>";

                // The pager appears only with more than three rows. zhi_zuo_url gets the literal
                // {$di_ji_ye} as the ye value, and fen_ye_lan receives that URL template with the
                // current page, page size, total and 7.
                if (zui_da > ye_shu_liang)
                {
                    xin_xi_fen_ye += "<div class=\"l_b_h_fen_ye\">";
                    xin_xi_fen_ye += fen_ye_lan(dang_qian_ye, ye_shu_liang, zui_da, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                    xin_xi_fen_ye += "</div>";
                }
                #endregion
                #endregion
                pageStr = pageStr.Replace("{$xin_xi_fen_ye}", xin_xi_fen_ye);
                // The link-row placeholders are cleared, and the remaining ones are filled by
                // shared helpers and the request host name.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
                #endregion
                break;
            case "fa_bu":
                // fen_lei and Content are read from the posted form, not the query string.
                fen_lei = Request.Form["fen_lei"];
                string Content = Request.Form["Content"];
                // Content under 10 characters is refused with an alert followed by tiao_zhuan
                // output, and nothing is stored.
                if (Content.Length < 10)
                {
                    return "<script> alert('留言内容不能少于10个字符(*^__^*)'); </script>"
                        + tiao_zhuan();
                }
                else
                {
                    // Single quotes in fen_lei and Content are doubled for the SQL literals; a
                    // null fen_lei becomes "". The time is stored as DateTime.ToString text, so
                    // its format follows the server culture.
                    strSql = "insert into [liu_yan](fen_lei,nei_rong,liu_yan_zhe_id,fa_bu_shi_jian) values('" + (fen_lei ?? "").Replace("'", "''") + "','" + Content.Replace("'", "''") + "','" + yong_hu_id + "','" + Time.ToString() + "')";

                    liu_yan.OleDbHelper17.ExecuteCmd(strSql);
                    liu_yan.OleDbHelper17.Close();

                    return "<script> alert('您的留言发布成功(*^__^*)'); </script>"
                        + tiao_zhuan();
                }

        }
        return pageStr;
    }
    #endregion
    #region 找房_指定字符分页链接
    /// <summary>
    /// Builds a query string starting with "?" from the current filter fields, leaving out any that
    /// are "0". The field named by dang_qian_biao_qian is skipped and appended last with zhi.
    /// Example: fang_xing "2", fen_lei "1", the rest "0", called with ("ye", "{$di_ji_ye}") gives
    /// "?fang_xing=2&amp;fen_lei=1&amp;ye={$di_ji_ye}".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        string fen_ge_fu = "";
        // Filter values copied from current state are URL-encoded.
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                url += fen_ge_fu + "zu_jin=" + HttpUtility.UrlEncode(zu_jin) + "";
                fen_ge_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                url += fen_ge_fu + "fang_xing=" + HttpUtility.UrlEncode(fang_xing) + "";
                fen_ge_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                url += fen_ge_fu + "shou_jia=" + HttpUtility.UrlEncode(shou_jia) + "";
                fen_ge_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                url += fen_ge_fu + "guan_jian_ci2=" + HttpUtility.UrlEncode(guan_jian_ci) + "";
                fen_ge_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "fen_lei")
        {
            // There is no replacement branch for "fen_lei" below, so passing that name drops
            // fen_lei from the URL and zhi is not added.
            if (fen_lei != "0")
            {
                url += fen_ge_fu + "fen_lei=" + HttpUtility.UrlEncode(fen_lei) + "";
                fen_ge_fu = "&";
            }
        }


        // zhi is appended without URL-encoding, which keeps a placeholder such as {$di_ji_ye}
        // intact for later replacement.
        if (dang_qian_biao_qian == "ye")
        {
            url += fen_ge_fu + "ye=" + zhi + "";
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url += fen_ge_fu + "zu_jin=" + zhi + "";
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url += fen_ge_fu + "fang_xing=" + zhi + "";
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url += fen_ge_fu + "shou_jia=" + zhi + "";
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url += fen_ge_fu + "guan_jian_ci2=" + zhi + "";
            fen_ge_fu = "&";
        }

        return url;
    }
    #endregion
}
