/*
 * Serves a member back-office page for marking a second-hand house listing as sold, and saves that
 * sale. The entry method reads an action value, looks up the current user in the yong_hu table,
 * and sends visitors who have no matching user row to the login page. With no action, it joins the
 * header, body and footer templates and fills their placeholders from the site settings row, a
 * left menu chosen by user type, a form template and the listing row, then returns the HTML. With
 * "ti_jiao", it checks the review length and that the user owns the listing, then updates the row
 * and returns an alert with a redirect. Any other action returns pageStr, which starts out empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using System.Data.OleDb;

public partial class tian_jia_esf_cheng_jiao_Default : PublicClass, IRequiresSessionState
{
    /// <summary>
    /// Reads template files, given a folder and a file name; each template read is done through
    /// this helper.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Collects the page HTML; only the empty-action branch writes to it, so other actions that
    /// fall through return it empty.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// The properties below only pass values to and from these fields. The method sets yong_hu_id,
    /// ping_dao_ming and the five search values; it uses a local variable named wang_zhan_ming, so
    /// that property is not set here.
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

    /// <summary>
    /// Returns the input unchanged if long.TryParse accepts it, otherwise "0". For example, "42"
    /// gives "42", "-5" gives "-5", and "abc" or null gives "0". Every id joined into SQL in this
    /// class passes through here.
    /// </summary>
    private static string shu_zi_id(string id)
    {
        long zhi;
        return long.TryParse(id, out zhi) ? id : "0";
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null becomes "".
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    /// <summary>
    /// Returns either the full page HTML or a short script-and-meta-refresh string that shows an
    /// alert and redirects.
    /// </summary>
    public string tian_jia_esf_cheng_jiao()
    {
        // The query string is read first and the form is the fallback; a null or empty result from
        // both becomes "", which selects the page-rendering branch.
        string xing_wei = Request.QueryString["xing_wei"];

        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        string sql = "";
        string xin_xi_id = get_url_or_form_zhi("xin_xi_id", "0");
        string fan_hui_url = get_url_or_form_zhi("fan_hui_url", "0");
        fan_hui_url = ben_zhan_fan_hui_url(fan_hui_url);
        DateTime dangqianshijian = System.DateTime.Now;

        // The user id comes from set_or_get_ip_admin in "get" mode and is later compared against
        // the listing's publisher id.
        yong_hu_id = set_or_get_ip_admin("", "get");

        string yong_hu_lei = "";

        // Only yong_hu_lei_xing is read from this row; it picks the left-hand menu template.
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,xing_ming,xue_li,zhi_ye,you_bian,xing_bie,shen_fen_zheng,shou_ru,chu_sheng_nian_yue,msn,qq,di_zhi,zhu_ye,qian_ming,jian_li,cheng_xing,shi_fou_vip from [yong_hu] where id = " + shu_zi_id(yong_hu_id);
        OleDbDataReader dr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // On both paths the reader and its helper connection are closed before leaving this block;
        // a missing user returns an alert and a redirect to the login page.
        if (dr.Read())
        {
            yong_hu_lei = dr["yong_hu_lei_xing"].ToString();
        }
        else
        {
            dr.Close();
            dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        dr.Close();
        dr.Dispose();
        yong_hu.OleDbHelper5.Close();

        switch (xing_wei)
        {
            case "":

                // Placeholders are replaced after the three templates are joined, so a token in
                // any of them is filled.
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");

                pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");

                pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");

                #region 标题说明关键词

                // An empty or missing search value becomes "0", and fen_lei becomes "1". The
                // keyword is also set to "0" when it equals the search box's placeholder text.
                string zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }

                string fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }

                string shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }

                string guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }

                string fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }

                this.zu_jin = zu_jin;
                this.fang_xing = fang_xing;
                this.shou_jia = shou_jia;
                this.guan_jian_ci = guan_jian_ci;
                this.fen_lei = fen_lei;

                this.ping_dao_ming = "会员后台管理";

                #endregion

                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                // The site settings row with id 1 supplies the contact and footer values; each
                // text column passes through huan_yuan_te_shu_fu_hao before it is inserted.
                OleDbDataReader dr_gongsi = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                dr_gongsi.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["dian_hua1"].ToString()));
                // The " - " separator is added to the second and third phone numbers even when the
                // column is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(dr_gongsi["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(dr_gongsi["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["bie_an"].ToString()));

                string wang_zhan_ming = this.huan_yuan_te_shu_fu_hao(dr_gongsi["wan_zhan_ming"].ToString());

                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

                // The page title placeholder gets the site name as well.
                pageStr = pageStr.Replace("{$biao_ti}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(dr_gongsi["tong_ji_dai_ma"].ToString()));
                // For each of the three contact numbers, a non-empty value becomes a chat link
                // with an image that uses the number and the site name; an empty value removes the
                // placeholder.
                if (dr_gongsi["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_gongsi["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_gongsi["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }

                if (dr_gongsi["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_gongsi["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_gongsi["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }

                if (dr_gongsi["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_gongsi["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_gongsi["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                // The service-area text is wrapped in a div only when it is non-empty, while
                // {$shuo_ming} gets the raw column value.
                string fu_wu_fan_wei = "";
                if (dr_gongsi["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_gongsi["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", dr_gongsi["fu_wu_fan_wei"].ToString());

                dr_gongsi.Close();
                dr_gongsi.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                //主体部分 -左
                string yong_hu_guan_li_zuo = "";
                // User types "1", "2" and "3" choose a left menu file; any other type leaves the
                // file name as an empty string.
                switch (yong_hu_lei)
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

                //主体部分 -右+编写资料
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile(@"\mo_ban\yong_hu\you\qi_ta\", "tian_jia_esf_cheng_jiao.html"));

                //主体部分替换
                pageStr = pageStr.Replace(">成交管理</a>", "><strong>成交管理</strong></a>");

                // Loads the listing chosen by xin_xi_id; only the price, area, room counts and
                // estate name and address are used below.
                sql = "select biao_ti,xiao_qu_ming,xiao_qu_di_zhi,xian_id,zhen_id,shi,ting,wei,chu,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,di_ji_ceng,gong_ji_ceng,mian_ji,zhuang_xiu,chao_xiang,chan_quan,jie_gou,nian_fen,wu_ye_fei,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,xian_lu,zhan_tai,zhuang_kuang,gong_jiao,nei_rong,shi_fou_cheng_jiao,fa_bu_shi_jian,fa_bu_yong_hu_id,fang_yuan_fen_lei from [er_shou_fang] where id = " + shu_zi_id(xin_xi_id);

                OleDbDataReader dr_geren = er_shou_fang.OleDbHelper6.GetDataReader(sql);
                dr_geren.Read();
                // The return URL is HTML-encoded here, while the listing values below are inserted
                // as stored.
                pageStr = pageStr.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));
                pageStr = pageStr.Replace("{$shou_jia}", dr_geren["shou_jia"].ToString());

                pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);
                pageStr = pageStr.Replace("{$mian_ji}", dr_geren["mian_ji"].ToString());
                pageStr = pageStr.Replace("{$shi}", dr_geren["shi"].ToString());
                pageStr = pageStr.Replace("{$ting}", dr_geren["ting"].ToString());
                pageStr = pageStr.Replace("{$wei}", dr_geren["wei"].ToString());
                pageStr = pageStr.Replace("{$chu}", dr_geren["chu"].ToString());
                // The current server time, formatted by DateTime.ToString using the current
                // culture.
                pageStr = pageStr.Replace("{$xi_tong_shi_jian}", dangqianshijian.ToString());
                pageStr = pageStr.Replace("{$xiao_qu_ming}", dr_geren["xiao_qu_ming"].ToString());
                pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", dr_geren["xiao_qu_di_zhi"].ToString());

                dr_geren.Close();
                dr_geren.Dispose();
                er_shou_fang.OleDbHelper6.Close();

                // Both link rows are emptied; the hot-search block is asked for 5 entries, and the
                // top navigation is filled.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang(""));

                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

                break;

            case "ti_jiao":

                // Handles the submitted deal form: the sale price and the customer's name, phone
                // and review.
                string cheng_jiao_jia = get_url_or_form_zhi("cheng_jiao_jia", "0");
                string kh_xing_ming = get_url_or_form_zhi("kh_xing_ming", "0");
                string kh_dian_hua = get_url_or_form_zhi("kh_dian_hua", "0");
                string kh_ping_jia = get_url_or_form_zhi("kh_ping_jia", "0");

                // The review must be at least 10 UTF-16 characters long. A 9-character review
                // falls to the else branch and nothing is saved.
                if (kh_ping_jia.Length >= 10)
                {
                    // Ownership check: the listing must exist and its fa_bu_yong_hu_id must match
                    // the current user id as a string. A missing row fails the check in the same
                    // way.
                    sql = "select fa_bu_yong_hu_id from [er_shou_fang] where id = " + shu_zi_id(xin_xi_id);
                    OleDbDataReader dr_fa_bu = er_shou_fang.OleDbHelper6.GetDataReader(sql);
                    bool shi_ben_ren = dr_fa_bu.Read() && dr_fa_bu["fa_bu_yong_hu_id"].ToString() == yong_hu_id;
                    dr_fa_bu.Close();
                    dr_fa_bu.Dispose();
                    er_shou_fang.OleDbHelper6.Close();
                    if (!shi_ben_ren)
                    {
                        return "<script> alert('没有此房源 ！'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";
                    }

                    // Marks the listing as sold with shi_fou_cheng_jiao = '1' and stores the four
                    // submitted values, each with its quotes doubled.
                    sql = "update [er_shou_fang] set shi_fou_cheng_jiao = '1',cheng_jiao_jia = '" + zhuan_yi(cheng_jiao_jia) + "',kh_xing_ming = '" + zhuan_yi(kh_xing_ming) + "',kh_dian_hua = '" + zhuan_yi(kh_dian_hua) + "',kh_ping_jia = '" + zhuan_yi(kh_ping_jia) + "' where id = " + shu_zi_id(xin_xi_id);
                    er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                    er_shou_fang.OleDbHelper6.Close();
                    return "<script> alert('您的房源被设为成交(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";
                }
                else
                {
                    // Redirects back to the referring page when the browser sent one; otherwise
                    // only the alert is returned.
                    return "<script> alert('客户评价不能少于10个字符(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
                }

            // An unknown action renders nothing and falls through to return the still-empty
            // pageStr.
            default:

                break;
        }
        return pageStr;
    }
}
