/*
 * Depending on the xing_wei request value, either renders a member's verification-management page
 * as an HTML string or saves a newly uploaded avatar. ren_zheng_guan_li gets the user id from the
 * base class and loads that user's row. It then builds the page by joining three template files
 * and replacing {$...} placeholders with site settings and the user's image and review fields. For
 * "xiu_gai", it instead copies a file name from a per-user text file into the user's tou_xiang
 * column. The default branch stores the query filters in the page properties, and zhi_zuo_url
 * rebuilds query strings from them, so it only sees the request's filters after that branch has
 * run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Profile;
using CBF.Common;
using System.Web.SessionState;

/// <summary>
/// The base class supplies set_or_get_ip_admin, huan_yuan_te_shu_fu_hao, re_men_sou_suo and
/// ding_bu_dao_hang. IRequiresSessionState gives the handler read/write session access.
/// </summary>
public class ren_zheng_guan_li_Default : PublicClass,IRequiresSessionState
{
    /// <summary>
    /// Every template and data file in this class is read through this instance.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Holds the HTML that ren_zheng_guan_li returns. Only the default branch fills it, so any
    /// other path that reaches the final return gives an empty string.
    /// </summary>
    private string pageStr = string.Empty;
    /// <summary>
    /// Backing fields for the properties below. Because they are public, callers can also set them
    /// directly without going through the setters.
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
    /// <summary>
    /// The cast throws InvalidCastException if the configured profile object is not a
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
    /// <summary>
    /// These properties are plain pass-throughs to the public fields, with no validation or
    /// defaulting.
    /// </summary>
    public string wang_zhan_ming
    {
        set
        {

            this._wang_zhan_ming = value;
        }
        get
        {
            return this._wang_zhan_ming;
        }
    }
    public string ping_dao_ming
    {
        set
        {

            this._ping_dao_ming = value;
        }
        get
        {
            return this._ping_dao_ming;
        }
    }
    public string yong_hu_id
    {
        set
        {

            this._yong_hu_id = value;
        }
        get
        {
            return this._yong_hu_id;
        }
    }
    public string biao_ti
    {
        set
        {

            this._biao_ti = value;
        }
        get
        {
            return this._biao_ti;
        }
    }
    public string shuo_ming
    {
        set
        {

            this._shuo_ming = value;
        }
        get
        {
            return this._shuo_ming;
        }
    }
    public string zu_jin
    {
        set
        {

            this._zu_jin = value;
        }
        get
        {
            return this._zu_jin;
        }
    }
    public string fang_xing
    {
        set
        {

            this._fang_xing = value;
        }
        get
        {
            return this._fang_xing;
        }
    }
    public string shou_jia
    {
        set
        {

            this._shou_jia = value;
        }
        get
        {
            return this._shou_jia;
        }
    }
    public string guan_jian_ci
    {
        set
        {

            this._guan_jian_ci = value;
        }
        get
        {
            return this._guan_jian_ci;
        }
    }
    public string fen_lei
    {
        set
        {

            this._fen_lei = value;
        }
        get
        {
            return this._fen_lei;
        }
    }
    /// <summary>
    /// Returns one of three things: the filled page, a script that shows an alert and then
    /// redirects with a meta refresh, or an empty string for an unrecognised xing_wei.
    /// </summary>
    public string ren_zheng_guan_li()
    {
        string xing_wei;      //栏目类型 
        // The query string is checked before the posted form. If both are empty or null, xing_wei
        // becomes "", which selects the default page.
        xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == "" || xing_wei == null)
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == "" || xing_wei == null)
            {
                xing_wei = "";
            }
        }
        string sql = "";
        DateTime dt = System.DateTime.Now;
        // The id comes back as a string and is validated by the TryParse that follows.
        this.yong_hu_id = base.set_or_get_ip_admin("", "get"); ;   //用户ID 
        string yong_hu_lei_xing = ""; //用户类型
        string tou_xiang = ""; //头像图片
        string sfz_tu_pian = ""; //身份证图片
        string zheng_shu_tp = ""; //证书图片
        string ming_pian = ""; //名片
        string ming_pian_shen_he = ""; //名片审核状态
        string zheng_shu_tp_shen_he = "";//证书审核状态
        string sfz_tu_pian_shen_he = ""; //身份证审核状态
        string shi_fou_vip = ""; //是否VIP

        int yong_hu_id_shu;
        // A missing or non-numeric id gets an alert and an immediate meta refresh to the login
        // folder three levels up.
        if (!int.TryParse(this.yong_hu_id, out yong_hu_id_shu))
        {
            return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

#region//从数据库读取数据
        // Only the parsed int goes into the SQL text, never the raw string.
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,tou_xiang,sfz_tu_pian,zheng_shu_tp,ming_pian,ming_pian_shen_he,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,shi_fou_vip"+
            " from [yong_hu] where id = " + yong_hu_id_shu;
        OleDbDataReader odr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // Only the first row is read. When no row matches, the reader and connection are closed
        // before the same alert-and-redirect used for an unparseable id.
        if (odr.Read())
        {
            yong_hu_lei_xing=odr["yong_hu_lei_xing"].ToString();
            string tui_jian_chu_shou = odr["tui_jian_chu_shou"].ToString();
            string shua_xin = odr["shua_xin"].ToString();
            string shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = odr["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            string shang_jia_chu_shou = odr["shang_jia_chu_shou"].ToString();
            shi_fou_vip=odr["shi_fou_vip"].ToString();                            
            tou_xiang=odr["tou_xiang"].ToString();                            
            sfz_tu_pian=odr["sfz_tu_pian"].ToString();                            
            zheng_shu_tp=odr["zheng_shu_tp"].ToString();                            
            ming_pian=odr["ming_pian"].ToString();                            
            ming_pian_shen_he=odr["ming_pian_shen_he"].ToString();                            
            zheng_shu_tp_shen_he=odr["zheng_shu_tp_shen_he"].ToString();                            
            sfz_tu_pian_shen_he=odr["sfz_tu_pian_shen_he"].ToString();
        }
        else
        {
            odr.Close();
            odr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The reader and connection are closed here because the default branch reuses odr for a
        // second query on another helper.
        odr.Close();
        odr.Dispose();
        yong_hu.OleDbHelper5.Close();
#endregion

        switch (xing_wei)
        {
            case "":
                #region//默认类型
                // The order is header, body template, footer. The Replace calls below act on the
                // combined text, so placeholders in any of the three are filled.
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
                pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
                pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");

                
                string s;
                // Each missing filter becomes "0", which zhi_zuo_url treats as unset. fen_lei
                // defaults to "1", and guan_jian_ci2 is also "0" when it equals the search box's
                // hint text. Example: "?zu_jin=3" gives zu_jin "3", fang_xing "0", shou_jia "0",
                // guan_jian_ci "0", fen_lei "1".
                s = Request.QueryString["zu_jin"];
                if (s == "" || s == null) { s = "0"; }
                this.zu_jin = s;
                s = Request.QueryString["fang_xing"];
                if (s == "" || s == null) { s = "0"; }
                this.fang_xing = s;
                s = Request.QueryString["shou_jia"];
                if (s == "" || s == null) { s = "0"; }
                this.shou_jia = s;
                s = Request.QueryString["guan_jian_ci2"];
                if (s == "" || s == null || s == "输入搜索关键词") { s = "0"; }
                this.guan_jian_ci = s;
                s = Request.QueryString["fen_lei"];
                if (s == "" || s == null) { s = "1"; }
                this.fen_lei = s;



                ping_dao_ming = "会员后台管理";


                // Site-wide contact settings are read from row id 1. The result of Read is not
                // checked, and if that row is missing the column indexers throw
                // InvalidOperationException.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                odr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                odr.Read();
                // Every value passes through huan_yuan_te_shu_fu_hao before insertion. dian_hua2
                // and dian_hua3 get a " - " prefix even when empty, so the template then shows a
                // bare dash.
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", base.huan_yuan_te_shu_fu_hao(odr["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao(odr["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao(odr["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", base.huan_yuan_te_shu_fu_hao(odr["dian_hua1"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + base.huan_yuan_te_shu_fu_hao(odr["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + base.huan_yuan_te_shu_fu_hao(odr["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao(odr["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao(odr["bie_an"].ToString()));
                // This local shadows the wang_zhan_ming property, so the property stays unchanged.
                // The site name also fills {$biao_ti} and the QQ link texts below.
                string wang_zhan_ming = base.huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", base.huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao(odr["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao(odr["tong_ji_dai_ma"].ToString()));
                // A non-empty QQ number gives an anchor and image from wpa.qq.com, with the number
                // in both URLs and the site name in alt and title. An empty number removes the
                // placeholder. &#038; is an HTML-encoded ampersand. qq2 and qq3 follow the same
                // pattern.
                if (odr["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq1"].ToString() +
                        "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq1"].ToString() +
                         ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }

                if (odr["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq2"].ToString() +
                        "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq2"].ToString() +
                         ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (odr["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq3"].ToString() +
                        "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq3"].ToString() +
                         ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei = "";
                // The service-range text is wrapped in a div only when non-empty. The raw,
                // unconverted value also fills {$shuo_ming}.
                if (odr["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + odr["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", odr["fu_wu_fan_wei"].ToString());

                
                
                // The settings reader and connection are closed before the template work
                // continues.
                odr.Close();
                odr.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                string gong_neng = "";
                string tou_jia_xinxi = "";
                tou_jia_xinxi = " where fen_lei = 1 and liu_yan_zhe_id = " +this.yong_hu_id;              

                if (gong_neng == "")
                {
                    gong_neng = tou_jia_xinxi;
                }

     #region//从数据库读取数据与判断
                //从数据库读取数据
                string zuo_mo_ban = "";
                // User types "1", "2" and "3" each choose a left-menu template. Any other type
                // leaves zuo_mo_ban empty, so readOneFile is given an empty file name.
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        zuo_mo_ban = "ye_zhu_zuo.html";
                        break;
                    case "2":
                        zuo_mo_ban = "jjr_zuo.html";
                        break;
                    case "3":
                        zuo_mo_ban = "zhong_jie_zuo.html";
                        break;
                }
                zuo_mo_ban = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", zuo_mo_ban);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo_mo_ban);
                // The link text searched for comes from the left-menu template, so this must run
                // after that template is inserted. It wraps the avatar-edit link text in strong.
                pageStr = pageStr.Replace(">头像修改</a>", "><strong>头像修改</strong></a>");
                // The right-hand panel is inserted before the image and status placeholders are
                // replaced, so placeholders inside it are filled too.
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile(@"\mo_ban\yong_hu\you\", "ren_zheng_guan_li.html"));

                string tou_xiang_biao_qian = "";
                // An empty file name shows a default placeholder image. Otherwise the stored name
                // is appended to the avatar folder path. All four images use a fixed size of
                // 100x130.
                if (tou_xiang == "")
                {
                    tou_xiang_biao_qian = "<img src=\"../../../../tu_pian/wu_tou.jpg\" width=\"100\" height=\"130\" border=\"0\">";
                }
                else
                {
                    tou_xiang_biao_qian = "<img src=\"../../../../yong_hu/tou_xiang/" + tou_xiang + "\" width=\"100\" height=\"130\" border=\"0\">";
                }
                pageStr = pageStr.Replace("{$tou_xiang}", tou_xiang_biao_qian);
                string sfz_tu_pian_biao_qian = "";
                if (sfz_tu_pian == "")
                {
                    sfz_tu_pian_biao_qian = "<img src=\"../../../../tu_pian/wu_shenfenzheng.gif\" width=\"100\" height=\"130\" border=\"0\">";
                }
                else
                {
                    sfz_tu_pian_biao_qian = "<img src=\"../../../../yong_hu/shen_fen_zheng/" + sfz_tu_pian + "\" width=\"100\" height=\"130\" border=\"0\">";
                }
                pageStr = pageStr.Replace("{$sfz_tu_pian_biao_qian}", sfz_tu_pian_biao_qian);
                string sfz_shen_he_zhuang_tai="";
                // Review codes map as "1" → pending, "2" → approved, "3" → rejected. Any other
                // value, including empty, leaves the placeholder blank. The certificate and
                // business-card statuses below use the same mapping.
                switch (sfz_tu_pian_shen_he)
                {
                    case "1":
                        sfz_shen_he_zhuang_tai = "等待审核";
                        break;
                    case "2":
                        sfz_shen_he_zhuang_tai = "已通过审核";
                        break;
                    case "3":
                        sfz_shen_he_zhuang_tai = "未通过审核";
                        break;
                }
                pageStr = pageStr.Replace("{$sfz_shen_he_zhuang_tai}", sfz_shen_he_zhuang_tai);                
                string zheng_shu_tp_biao_qian = "";
                if (zheng_shu_tp == "")
                {
                    zheng_shu_tp_biao_qian = "<img src=\"../../../../tu_pian/wu_tu.gif\" width=\"100\" height=\"130\" border=\"0\">";
                }
                else
                {
                    zheng_shu_tp_biao_qian = "<img src=\"../../../../yong_hu/zheng_shu/" + zheng_shu_tp + "\" width=\"100\" height=\"130\" border=\"0\">";
                }
                pageStr = pageStr.Replace("{$zheng_shu_tp_biao_qian}", zheng_shu_tp_biao_qian);
                string zs_shen_he_zhuang_tai = "";
                switch (zheng_shu_tp_shen_he)
                {
                    case "1":
                        zs_shen_he_zhuang_tai = "等待审核";
                        break;
                    case "2":
                        zs_shen_he_zhuang_tai = "已通过审核";
                        break;
                    case "3":
                        zs_shen_he_zhuang_tai = "未通过审核";
                        break;
                }

                pageStr = pageStr.Replace("{$zs_shen_he_zhuang_tai}", zs_shen_he_zhuang_tai);
                string ming_pian_biao_qian = "";
                if (ming_pian == "")
                {
                    ming_pian_biao_qian = "<img src=\"../../../../tu_pian/wu_tu.gif\" width=\"100\" height=\"130\" border=\"0\">";
                }
                else
                {
                    ming_pian_biao_qian = "<img src=\"../../../../yong_hu/ming_pian/" + ming_pian + "\" width=\"100\" height=\"130\" border=\"0\">";
                }
                pageStr = pageStr.Replace("{$ming_pian_biao_qian}", ming_pian_biao_qian);
                string mp_shen_he_zhuang_tai = "";
                switch (ming_pian_shen_he)
                {
                    case "1":
                        mp_shen_he_zhuang_tai = "等待审核";
                        break;
                    case "2":
                        mp_shen_he_zhuang_tai = "已通过审核";
                        break;
                    case "3":
                        mp_shen_he_zhuang_tai = "未通过审核";
                        break;
                }

                pageStr = pageStr.Replace("{$mp_shen_he_zhuang_tai}", mp_shen_he_zhuang_tai);

                // Both link rows are cleared. The hot-search block asks the base class for 5
                // entries, and {$dang_qian_yu_ming} gets the request's host name.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", base.re_men_sou_suo("",5));   
                pageStr = pageStr.Replace("{$d_d_h_shang}", base.ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                break;
#endregion

            #endregion

            case "xiu_gai":
                #region--------------------------
                // The per-user text file is named after the id string and holds the file name of
                // the uploaded avatar.
                string tou_xiang_11 = this.fo.readOneFile(@"\yong_hu\qi_ta\tou_xiang_xiu_gai\up\gif_ming\", yong_hu_id + ".txt");

                // An empty read, or the no-data text that the code checks for, shows an alert. A
                // redirect back to the referring page is added only when a referrer exists,
                // HTML-encoded inside the meta tag.
                if (tou_xiang_11 == "" || tou_xiang_11 == "没有读取到数据")
                {
                    return "<script> alert('请选择头像 后 点击上传(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.AbsoluteUri) + "'>");
                }
                else
                {
                    // Single quotes are doubled so the file name stays inside the SQL literal, and
                    // the row is matched by the parsed numeric id. Both branches return, so
                    // control never reaches the default label.
                    sql = "update [yong_hu] set tou_xiang = '" + tou_xiang_11.Replace("'", "''") + "' where id = " + yong_hu_id_shu;
                    yong_hu.OleDbHelper5.ExecuteCmd(sql);
                    yong_hu.OleDbHelper5.Close();
                    return "<script> alert('您的资料已修改(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.AbsoluteUri) + "'>");
                }
                #endregion

            // Any other xing_wei skips rendering and returns pageStr, which is still empty.
            default:
                break;
        }
        return this.pageStr;
    }

        /// <summary>
        /// 左部栏目的URL地址
        /// </summary>
        /// <param name="dang_qian_biao_qian">当前需要配置地址的标签名字</param>
        /// <param name="zhi">分页的值</param>
        /// <returns></returns>
        public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
        {
            // fen_ge is empty until the first pair is written and "&" afterwards, so pairs are
            // joined without a leading ampersand.
            string url = "?";
            string fen_ge = "";
            // Each current filter other than the one being replaced is copied in unless it is "0".
            // A field that is still null (default branch not run) is not equal to "0", so it
            // produces a pair such as "zu_jin=" with an empty value.
            if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
            {
                url = url + fen_ge + "zu_jin=" + zu_jin;
                fen_ge = "&";
            }

            if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
            {
                url = url + fen_ge + "fang_xing=" + fang_xing;
                fen_ge = "&";
            }
            if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
            {
                url = url + fen_ge + "shou_jia=" + shou_jia;
                fen_ge = "&";
            }
            if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
            {
                url = url + fen_ge + "guan_jian_ci2=" + guan_jian_ci;
                fen_ge = "&";
            }
            if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
            {
                url = url + fen_ge + "fen_lei=" + fen_lei;
                fen_ge = "&";
            }



            // The target key is appended last with zhi. Example: with zu_jin "3", fen_lei "1" and
            // the rest "0", ("ye", "2") gives "?zu_jin=3&fen_lei=1&ye=2", and ("zu_jin", "5")
            // gives "?fen_lei=1&zu_jin=5". "fen_lei" has no block of its own here, so ("fen_lei",
            // "2") gives "?zu_jin=3" and ignores zhi.
            if (dang_qian_biao_qian == "ye")
            {
                url = url + fen_ge + "ye=" + zhi;
                fen_ge = "&";
            }

            if (dang_qian_biao_qian == "zu_jin")
            {
                url = url + fen_ge + "zu_jin=" + zhi;
                fen_ge = "&";
            }

            if (dang_qian_biao_qian == "fang_xing")
            {
                url = url + fen_ge + "fang_xing=" + zhi;
                fen_ge = "&";
            }

            if (dang_qian_biao_qian == "shou_jia")
            {
                url = url + fen_ge + "shou_jia=" + zhi;
                fen_ge = "&";
            }


            if (dang_qian_biao_qian == "guan_jian_ci2")
            {
                url = url + fen_ge + "guan_jian_ci2=" + zhi;
                fen_ge = "&";
            }
            return url;
        }
} 
