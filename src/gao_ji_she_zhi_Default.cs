/*
 * Builds the member back-office "advanced settings" page for the signed-in user and saves that
 * page's shop-name and announcement form. gao_ji_she_zhi reads the action from the query string or
 * the form, then loads the user's row. It either saves the posted values and redirects, or
 * assembles three HTML templates and fills their {$name} placeholders from the user row, the site
 * settings row (id 1) and request values. The filter values it stores in the instance fields are
 * what zhi_zuo_url reads, so zhi_zuo_url gives meaningful links only after gao_ji_she_zhi has run
 * on the same instance. The two private helpers make the strings that go into hand-built SQL.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;

public class gao_ji_she_zhi_Default : PublicClass, IRequiresSessionState
{
    /// <summary>
    /// Backing fields for the properties below. zu_jin, fang_xing, shou_jia, guan_jian_ci and
    /// fen_lei are set from the query string in gao_ji_she_zhi and then read by zhi_zuo_url.
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    public string _zu_jin;                   // 租金
    public string _fang_xing;               // 房型
    public string _shou_jia;                // 售價
    public string _guan_jian_ci;             // 關鍵詞
    public string _fen_lei;

    #region 公共变量

    public string wang_zhan_ming
    {
        get { return this._wang_zhan_ming; }
        set { this._wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return this._ping_dao_ming; }
        set { this._ping_dao_ming = value; }
    }
    public string yong_hu_id
    {
        get { return this._yong_hu_id; }
        set { this._yong_hu_id = value; }
    }
    public string biao_ti
    {
        get { return this._biao_ti; }
        set { this._biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return this._shuo_ming; }
        set { this._shuo_ming = value; }
    }
    public string zu_jin
    {
        get { return this._zu_jin; }
        set { this._zu_jin = value; }
    }
    public string fang_xing
    {
        get { return this._fang_xing; }
        set { this._fang_xing = value; }
    }
    public string shou_jia
    {
        get { return this._shou_jia; }
        set { this._shou_jia = value; }
    }
    public string guan_jian_ci
    {
        get { return this._guan_jian_ci; }
        set { this._guan_jian_ci = value; }
    }
    public string fen_lei
    {
        get { return this._fen_lei; }
        set { this._fen_lei = value; }
    }
    #endregion
    #region 组合页面

    /// <summary>
    /// Reads the page templates from folders under \mo_ban\.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Page buffer kept per instance. The default branch of the action switch returns it before any
    /// template is loaded, so an unknown action yields its current value, which is empty on a fresh
    /// instance.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// 组合高级设置页面
    /// </summary>
    /// <returns></returns>
    public string gao_ji_she_zhi()
    {
        #region 公共变量

        // The query string wins over the form. A missing or empty value from both ends up as "",
        // which selects the page-display branch below.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        string sqlString = "";
        // The id is passed through shu_zi_id before each SQL use, so a non-numeric value becomes 0
        // and matches no user.
        yong_hu_id = set_or_get_ip_admin("", "get");
        #endregion

        #region 用户信息变量
        string yong_hu_lei_xing = "";
        string tui_jian_chu_shou = "";
        string dian_pu_ming = "";
        string dian_pu_gong_gao = "";
        string Banner = "";
        string shi_fou_vip = "";
        // 取得用户信息                                                 
        sqlString = "select id,yong_hu_lei_xing,tui_jian_chu_shou,dian_pu_ming,dian_pu_gong_gao,Banner,shi_fou_vip from [yong_hu] where id = " + shu_zi_id(yong_hu_id);
        OleDbDataReader reader = yong_hu.OleDbHelper5.GetDataReader(sqlString);
        // With no matching row, the reader and connection are closed before returning an alert
        // script and a zero-delay refresh to the login page. Nothing further is rendered.
        if (reader.Read())
        {
            yong_hu_lei_xing = reader["yong_hu_lei_xing"].ToString();
            tui_jian_chu_shou = reader["tui_jian_chu_shou"].ToString();
            dian_pu_ming = reader["dian_pu_ming"].ToString();
            // The announcement is passed through huan_yuan_te_shu_fu_hao here and later inserted
            // into the page without HTML encoding, unlike the shop name, which is encoded at
            // insertion.
            dian_pu_gong_gao = huan_yuan_te_shu_fu_hao(reader["dian_pu_gong_gao"].ToString());
            Banner = reader["Banner"].ToString();
            shi_fou_vip = reader["shi_fou_vip"].ToString();
        }
        else
        {
            reader.Close();
            reader.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        //回收资源
        reader.Close();
        reader.Dispose();
        yong_hu.OleDbHelper5.Close();
        #endregion

        switch (xing_wei)
        {
            case "":
                {
                    break;
                }
            case "fa_bu":
                {
                    // Single quotes in the posted values are doubled by zhuan_yi_sql. For example,
                    // O'Neil is stored via 'O''Neil'. A missing field becomes an empty string.
                    dian_pu_ming = Request.Form["dian_pu_ming"];
                    string Content = Request.Form["Content"];
                    sqlString = "update [yong_hu] set dian_pu_ming = '" + zhuan_yi_sql(dian_pu_ming) + "',dian_pu_gong_gao = '" + zhuan_yi_sql(Content) + "' where id = " + shu_zi_id(yong_hu_id);
                    yong_hu.OleDbHelper5.ExecuteCmd(sqlString);
                    yong_hu.OleDbHelper5.Close();
                    // After the update, the response sends the browser back to the HTML-encoded
                    // referring URL. If there is no referrer, only the alert is sent.
                    return "<script> alert('您的短息发布成功(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
                }
            default:
                {
                    return pageStr;
                }
        }
        // The page is the header, body and footer templates joined in that order. Every
        // placeholder replacement below works on this combined text.
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
        pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");

        #region 系统变量
        // 租金
        zu_jin = Request.QueryString["zu_jin"];
        // A missing filter is stored as "0" so zhi_zuo_url can leave it out of generated links.
        // fen_lei defaults to "1" instead, so it is normally kept in links.
        if (zu_jin == "" || zu_jin == null)
        {
            zu_jin = "0";
        }
        // 房型
        fang_xing = Request.QueryString["fang_xing"];
        if (fang_xing == "" || fang_xing == null)
        {
            fang_xing = "0";
        }
        // 售价
        shou_jia = Request.QueryString["shou_jia"];
        if (shou_jia == "" || shou_jia == null)
        {
            shou_jia = "0";
        }
        // 关键词
        guan_jian_ci = Request.QueryString["guan_jian_ci2"];
        // The keyword comes from guan_jian_ci2. One specific literal value is also treated as
        // empty.
        if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
        {
            guan_jian_ci = "0";
        }
        // 分类
        fen_lei = Request.QueryString["fen_lei"];
        if (fen_lei == "" || fen_lei == null)
        {
            fen_lei = "1";
        }
        #endregion
        ping_dao_ming = "会员后台管理";

        #region  通用变量
        sqlString = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader readerr = guang_li_yuan.OleDbHelper2.GetDataReader(sqlString);

        // The result of Read is not checked, so the column lookups below require the row with id 1
        // to exist.
        readerr.Read();

        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(readerr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(readerr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(readerr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(readerr["dian_hua1"].ToString()));
        // Phones 2 and 3 get a " - " prefix even when the column is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(readerr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(readerr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(readerr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(readerr["bie_an"].ToString()));
        string wan_zhan_ming = huan_yuan_te_shu_fu_hao(readerr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
        pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(readerr["wan_zhan_ming"].ToString()));

        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(readerr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(readerr["tong_ji_dai_ma"].ToString()));
        // Each non-empty contact number becomes a link with an image pointing to an external
        // messaging service, with the site name in its alt and title. An empty one removes its
        // placeholder.
        if (readerr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + readerr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + readerr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (readerr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + readerr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + readerr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (readerr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + readerr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + readerr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        string fu_wu_fan_wei = "";
        if (readerr["fu_wu_fan_wei"].ToString() != "")
        {
            // The service-scope text is wrapped in a div only when present. The {$shuo_ming}
            // placeholder below gets the raw column value either way.
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + readerr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        pageStr = pageStr.Replace("{$shuo_ming}", readerr["fu_wu_fan_wei"].ToString());

        //回收资源
        readerr.Close();
        readerr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        #endregion

        #region 左边分类导航
        // 导航类型定义
        // 1 - 业主类用户
        // 2 - 经纪人类用户
        // 3 - 中介类用户

        // 读取左侧文件路径
        string path_zuo = "";
        // User type chooses the left-menu template: 1, 2 or 3 map to the three files. Any other
        // value leaves the file name empty.
        switch (yong_hu_lei_xing)
        {
            case "1":
                {
                    path_zuo = "ye_zhu_zuo.html";
                    break;
                }
            case "2":
                {
                    path_zuo = "jjr_zuo.html";
                    break;
                }
            case "3":
                {
                    path_zuo = "zhong_jie_zuo.html";
                    break;
                }
        }

        // 读取相应的左侧分类列表
        path_zuo = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", path_zuo);

        // 上左侧分类列表
        pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", path_zuo);

        // For a non-VIP user (empty or "0"), the right-hand placeholder is filled with the VIP
        // application page. The settings-form replacement below then finds no placeholder, so that
        // user never sees the form.
        if (shi_fou_vip == "" || shi_fou_vip == "0")
        {
            pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile(@"\mo_ban\yong_hu\you\qi_ta\", "shen_qing_vip.html"));
        }
        string yong_hu_guan_li_you = "";
        yong_hu_guan_li_you = fo.readOneFile(@"\mo_ban\yong_hu\you\dian_pu\", "gao_ji_she_zhi.html");
        yong_hu_guan_li_you = yong_hu_guan_li_you.Replace("{$dian_pu_ming}", HttpUtility.HtmlEncode(dian_pu_ming));
        yong_hu_guan_li_you = yong_hu_guan_li_you.Replace("{$dian_pu_gong_gao}", dian_pu_gong_gao);
        pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
        // 上高亮菜单类型
        pageStr = pageStr.Replace(">高级设置</a>", "><strong>高级设置</strong></a>");
        #endregion

        #region Banner 定义
        string Banner_biao_qian = "<img src=\"../../../../dp/tu_pian/dp_xing_xiang.jpg\" width=\"772\" height=\"70\" border=\"0\">";
        // The default banner image is used unless the user row names a file, which is then loaded
        // from the user banner folder.
        if (Banner != "")
        {
            Banner_biao_qian = "<img src=\"../../../../yong_hu/Banner/" + Banner + "\" width=\"772\" height=\"70\" border=\"0\">";
        }
        pageStr = pageStr.Replace("{$Banner_zhan_shi}", Banner_biao_qian);
        #endregion

        #region 特殊处理
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        // re_men_sou_suo is called with an empty argument and 5, and ding_bu_dao_hang with an
        // empty argument. The host comes from the current request URL.
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
        #endregion
        return pageStr;
    }

    /// <summary>
    /// 专用 url 生成
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前标签键值对名</param>
    /// <param name="zhi">值</param>
    /// <returns></returns>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // 创建信息 url
        string url = "?";
        // Holds "" until the first pair is written and "&" after it, so the string never starts
        // with "?&".
        string lian_jie_fu = "";
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                url = url + lian_jie_fu + "zu_jin=" + zu_jin;
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                url = url + lian_jie_fu + "fang_xing=" + fang_xing;
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                url = url + lian_jie_fu + "shou_jia=" + shou_jia;
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                url = url + lian_jie_fu + "guan_jian_ci2=" + guan_jian_ci;
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "fen_lei")
        {
            if (fen_lei != "0")
            {
                url = url + lian_jie_fu + "fen_lei=" + fen_lei;
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian == "ye")
        {
            url = url + lian_jie_fu + "ye=" + zhi + "";
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + lian_jie_fu + "zu_jin=" + zhi + "";
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + lian_jie_fu + "fang_xing=" + zhi + "";
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + lian_jie_fu + "shou_jia=" + zhi + "";
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + lian_jie_fu + "guan_jian_ci2=" + zhi + "";
            lian_jie_fu = "&";
        }
        return url;
    }

    /// <summary>
    /// SQL 字符串转义
    /// </summary>
    private static string zhuan_yi_sql(string zhi)
    {
        // A null value becomes "" so the concatenated SQL always gets a string.
        return (zhi ?? "").Replace("'", "''");
    }

    /// <summary>
    /// 只允许数字编号
    /// </summary>
    private static string shu_zi_id(string zhi)
    {
        long id;
        // long.TryParse with default settings accepts surrounding whitespace and a sign. " 42 "
        // gives "42", while "abc", null or a value beyond the range of long gives "0".
        if (long.TryParse(zhi, out id))
        {
            return id.ToString();
        }
        return "0";
    }
    #endregion
}
