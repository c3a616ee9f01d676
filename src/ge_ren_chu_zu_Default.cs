/*
 * Renders the back-office page that lists the current user's own zu_fang rows, and runs the bulk
 * actions posted from that page. Before anything else it loads the user's yong_hu row. The user's
 * yong_hu_lei_xing and shi_fou_vip then pick which permission table supplies the per-user limits.
 * An empty xing_wei builds the page from three template files: it reads the filter query values
 * into the class properties, builds a where clause from them, fills the {$...} placeholders and
 * pages through the matching rows. zhi_zuo_url reuses those same properties for the paging links,
 * so they must be set before it is called. Every other xing_wei value updates rows chosen by id
 * and returns an alert script followed by whatever tiao_zhuan() returns.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;

/// <summary>
/// Holds per-request state. ge_ren_chu_zu assigns the filter properties while rendering,
/// zhi_zuo_url reads them back, and pageStr collects the template text returned for the empty
/// action.
/// </summary>
public class ge_ren_chu_zu_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    #region 字段

    #region 文件夹及文件
    /// <summary>
    /// Every template in this page is loaded through fo, with a backslash-separated folder path and
    /// a file name.
    /// </summary>
    FileOper fo = new FileOper();
    #endregion

    #region 页面
    /// <summary>
    /// Starts empty and is filled only by the rendering branch. Because every action case returns
    /// its own string, an xing_wei value that matches no case falls through and returns this empty
    /// string.
    /// </summary>
    string pageStr = string.Empty;
    #endregion

    #region 页面变量
    /// <summary>
    /// Of these fields, ge_ren_chu_zu assigns _yong_hu_id, _ping_dao_ming and the five filter
    /// fields from _zu_jin to _fen_lei. The filter fields use the string "0" to mean "no filter",
    /// except _fen_lei, which always ends up as "1", "2" or "3".
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    /// <summary>
    /// Holds the numeric user id. It is concatenated straight into the yong_hu lookups and updates,
    /// and each zu_fang update also pairs it with fa_bu_yong_hu_id so that only this user's rows
    /// change.
    /// </summary>
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// Holds either "0" or a range such as "500-1500". The rendering branch splits it on '-' to get
    /// the lower and upper bound.
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    /// <summary>
    /// zhi_zuo_url compares this against "0" like the other filters. Because the rendering branch
    /// never leaves it at "0", it is always carried into the generated links.
    /// </summary>
    public string _fen_lei;
    #endregion

    #endregion

    #region 属性
    #region 页面变量
    /// <summary>
    /// Plain pass-through properties over the fields above, with no validation. The rendering
    /// branch writes the filters through these setters before zhi_zuo_url reads them.
    /// </summary>
    public string wang_zhan_ming
    {
        set { _wang_zhan_ming = value; }
        get { return _wang_zhan_ming; }
    }
    public string ping_dao_ming
    {
        set { _ping_dao_ming = value; }
        get { return _ping_dao_ming; }
    }
    public string yong_hu_id
    {
        set { _yong_hu_id = value; }
        get { return _yong_hu_id; }
    }
    public string biao_ti
    {
        set { _biao_ti = value; }
        get { return _biao_ti; }
    }
    public string shuo_ming
    {
        set { _shuo_ming = value; }
        get { return _shuo_ming; }
    }
    public string zu_jin
    {
        set { _zu_jin = value; }
        get { return _zu_jin; }
    }
    public string fang_xing
    {
        set { _fang_xing = value; }
        get { return _fang_xing; }
    }
    public string shou_jia
    {
        set { _shou_jia = value; }
        get { return _shou_jia; }
    }
    public string guan_jian_ci
    {
        set { _guan_jian_ci = value; }
        get { return _guan_jian_ci; }
    }
    public string fen_lei
    {
        set { _fen_lei = value; }
        get { return _fen_lei; }
    }
    #endregion

    #region 页面超链接
    /// <summary>
    /// 获取超链接字符串
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前变量</param>
    /// <param name="zhi">变量值</param>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string that carries over each active filter except the one named by
        // dang_qian_biao_qian, then appends that name with the new value zhi. fu_hao starts empty
        // and becomes "&" after the first pair, so the first pair follows "?" with no separator.
        string url = "?";
        string fu_hao = "";
        // The parameter being changed is skipped here; otherwise it would appear twice, once with
        // the old value and once with zhi from the branches below.
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                url = url + fu_hao + "zu_jin=" + zu_jin;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                url = url + fu_hao + "fang_xing=" + fang_xing;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                url = url + fu_hao + "shou_jia=" + shou_jia;
                fu_hao = "&";
            }
        }
        // The keyword goes out under the query key guan_jian_ci2, the same key the rendering
        // branch reads it from, not under the property name. The value is appended exactly as
        // stored.
        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                url = url + fu_hao + "guan_jian_ci2=" + guan_jian_ci;
                fu_hao = "&";
            }
        }
        // No branch below appends a new value for "fen_lei". Passing "fen_lei" as
        // dang_qian_biao_qian therefore drops the category from the link altogether.
        if (dang_qian_biao_qian != "fen_lei")
        {
            if (fen_lei != "0")
            {
                url = url + fu_hao + "fen_lei=" + fen_lei;
                fu_hao = "&";
            }
        }
        // The current ye value is not carried over; ye appears only when it is the parameter being
        // changed. Example: zu_jin "500-1500", fen_lei "2" and the other filters "0", called as
        // zhi_zuo_url("ye", "{$di_ji_ye}"), returns "?zu_jin=500-1500&fen_lei=2&ye={$di_ji_ye}".
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }
        // If dang_qian_biao_qian matches none of these names, only the carried-over filters
        // remain. If no filter is active either, the result is just "?".
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + fu_hao + "shou_jia=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fu_hao + "guan_jian_ci2=" + zhi;
            fu_hao = "&";
        }
        return url;
    }
    #endregion
    #endregion

    #region 方法
    /// <summary>
    /// 获取页面字符串
    /// </summary>
    public string ge_ren_chu_zu()
    {
        #region 参数
        // The query string wins when both the query string and the form carry a non-empty
        // xing_wei. If both are missing or empty, the value is "" and the rendering branch runs.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        string sql = "";//SQL语句
        string xuan_ze = "";//选择
        // In the capped actions (tui_jian, shua_xin, shang_jia) shu_liang holds how many ids are
        // still allowed and shu_liang_ counts the ids added to the statement. In the uncapped
        // actions shu_liang simply counts the ids selected.
        int shu_liang = 0;//箱选的数量
        int shu_liang_ = 0;//已处理的数量
        // Captured once, so each timestamp written and each day-of-year check in this request uses
        // the same instant.
        DateTime dangqian_shijian = System.DateTime.Now;//当前时间
        #endregion

        #region 登陆判断
        // The user id is resolved before any query, since every statement below is built from it.
        yong_hu_id = set_or_get_ip_admin("", "get");
        #endregion
        #region 用户
        string yong_hu_lei_xing = "";
        string tui_jian_chu_zu = "";
        string shua_xin = "";
        string shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = "";
        string shang_jia_chu_zu = "";
        string xian_id = "";
        string shi_fou_vip = "";
        // Loads the user's type, VIP flag and usage counters. The shua_xin counter and the stored
        // day number are read again later by the refresh paths, after a possible daily reset.
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_zu,shua_xin," +
            "shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_zu,xian_id," +
            "shi_fou_vip from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader odr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // When no yong_hu row matches, the reader and helper are closed first. The method then
        // returns an alert plus an immediate meta refresh to the login path, so no action or
        // rendering runs.
        if (odr.Read())
        {
            #region 值
            yong_hu_lei_xing = odr["yong_hu_lei_xing"].ToString();
            tui_jian_chu_zu = odr["tui_jian_chu_zu"].ToString();
            shua_xin = odr["shua_xin"].ToString();
            shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = odr["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            shang_jia_chu_zu = odr["shang_jia_chu_zu"].ToString();
            xian_id = odr["xian_id"].ToString();
            shi_fou_vip = odr["shi_fou_vip"].ToString();
            #endregion
        }
        else
        {
            odr.Close(); odr.Dispose(); yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=" + "../../../deng_lu/" + "'>";
        }
        // Each query in this method is followed by Close on the same helper before that helper is
        // used again; keep this pairing when adding queries.
        odr.Close(); odr.Dispose(); yong_hu.OleDbHelper5.Close();
        #region 用户权限表参数
        string yong_hu_quan_xian_biao = "";
        string qx_fen_lei = "";
        // Picks the permission table whose row id 1 supplies the limits, and the qx_fen_lei value
        // used when a recommendation is cancelled. Example: type "2" with shi_fou_vip "2" reads
        // from [vip]. Any type other than 1, 2 or 3 leaves both strings empty.
        switch (yong_hu_lei_xing)
        {
            case "1":
                yong_hu_quan_xian_biao = "ye_zhu";
                qx_fen_lei = "4";
                break;
            case "2":
                yong_hu_quan_xian_biao = "jing_ji_ren";
                if (shi_fou_vip == "1" || shi_fou_vip == "2")
                {
                    yong_hu_quan_xian_biao = "vip";
                }
                // qx_fen_lei is written back into fang_yuan_fen_lei by qu_xiao_tui_jian, undoing
                // the '1' that tui_jian sets.
                qx_fen_lei = "3";
                break;
            case "3":
                yong_hu_quan_xian_biao = "zhong_jie_gong_si";
                qx_fen_lei = "3";
                break;
        }
        #endregion
        #endregion

        #region switch
        switch (xing_wei)
        {
            #region 页面
            case "":
                #region 模板文件
                // Header, body and footer are joined before any replacement. Each Replace below
                // therefore applies to all three files, and string.Replace changes every
                // occurrence of a placeholder.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
                #endregion
                #region 页面变量
                string lx;
                lx = Request.QueryString["zu_jin"];
                // The value must be two numbers joined by '-', each with optional decimals, such
                // as "500-1500" or "0.5-2.5". Anything else becomes "0", so whenever the value is
                // later split on '-' it yields two numeric parts.
                if (lx == "" || lx == null || !Regex.IsMatch(lx, "^[0-9]+(\\.[0-9]+)?-[0-9]+(\\.[0-9]+)?$")) { lx = "0"; } zu_jin = lx;
                lx = Request.QueryString["fang_xing"];
                // Only whole numbers pass; the room filter compares it against the shi column.
                if (lx == "" || lx == null || !Regex.IsMatch(lx, "^[0-9]+$")) { lx = "0"; } fang_xing = lx;
                lx = Request.QueryString["shou_jia"];
                if (lx == "" || lx == null || !Regex.IsMatch(lx, "^[0-9]+(\\.[0-9]+)?-[0-9]+(\\.[0-9]+)?$")) { lx = "0"; } shou_jia = lx;
                lx = Request.QueryString["guan_jian_ci2"];
                // The keyword is not checked against any pattern. The fixed prompt string is
                // treated like an empty value, and single quotes are doubled later when the SQL is
                // built.
                if (lx == "" || lx == null || lx == "输入搜索关键词") { lx = "0"; } guan_jian_ci = lx;
                lx = Request.QueryString["fen_lei"];
                // Anything other than "2" or "3", including a missing value, becomes "1". This
                // makes the category switch below always match a case.
                if (lx != "2" && lx != "3") { lx = "1"; } fen_lei = lx;
                #endregion
                ping_dao_ming = "会员后台管理";//频道名
                #region 光力园
                // Site-wide settings come from the single guang_li_yuan row with id 1, and each
                // selected column fills one placeholder.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,"
                    + "you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,"
                    + "qq1,qq2,qq3 "
                    + "from [guang_li_yuan] where id = 1";
                OleDbDataReader odr_guang_li_yuan = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                odr_guang_li_yuan.Read();
                #region 页面替换变量
                #region 模板
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["gong_si_qu_yu"].ToString()));//公司区域
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["lian_xi_ren"].ToString()));//联系人
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["di_zhi"].ToString()));//地址
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["dian_hua1"].ToString()));//电话1
                // The second and third phone numbers are prefixed with " - " as a separator. The
                // prefix is inserted even when the column is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["dian_hua2"].ToString()));//电话2
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["dian_hua3"].ToString()));//电话3
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["you_xiang"].ToString()));//邮箱'
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["bie_an"].ToString()));//别暗

                // This local variable shadows the wang_zhan_ming property, so the property itself
                // stays unassigned. The local is reused as the site name in the QQ link text
                // below.
                string wang_zhan_ming = huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);//网站名
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["wan_zhan_ming"].ToString()));//标题
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["gong_zuo_shi_jian"].ToString()));//工作时间
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(odr_guang_li_yuan["tong_ji_dai_ma"].ToString()));//统计代码
                // The same pattern repeats for qq1 to qq3. A non-empty number produces a link with
                // an image built from that number; an empty value simply removes the placeholder.
                if (odr_guang_li_yuan["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="
                        + odr_guang_li_yuan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\">"
                        + "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr_guang_li_yuan["qq1"].ToString()
                        + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");//qq1
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");//qq1
                }
                if (odr_guang_li_yuan["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="
                        + odr_guang_li_yuan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\">"
                        + "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr_guang_li_yuan["qq2"].ToString()
                        + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");//qq2
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");//qq2
                }
                if (odr_guang_li_yuan["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="
                        + odr_guang_li_yuan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\">"
                        + "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr_guang_li_yuan["qq3"].ToString()
                        + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");//qq3
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");//qq3
                }
                string fu_wu_fan_wei = "";
                // {$fu_wu_fan_wei} gets the text wrapped in a labelled div, and only when it is
                // non-empty. {$shuo_ming} gets the raw column value, with no wrapper and without
                // passing through huan_yuan_te_shu_fu_hao.
                if (odr_guang_li_yuan["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + odr_guang_li_yuan["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);//服务范围-大
                pageStr = pageStr.Replace("{$shuo_ming}", odr_guang_li_yuan["fu_wu_fan_wei"].ToString());//说明-小
                #endregion
                odr_guang_li_yuan.Close(); odr_guang_li_yuan.Dispose(); guang_li_yuan.OleDbHelper2.Close();
                #endregion
                #endregion
                #region <搜索条件
                // yin_yong holds the base where clause for the category. The first active filter
                // prepends it and then clears it, so it appears exactly once. Example: fen_lei "2"
                // with only fang_xing "6" gives " where shi_fou_cheng_jiao = 0 and
                // shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = <id> and shi >=
                // 6".
                string tiao_jian = "";//条件
                string yin_yong = "";//引用
                #region 分类选择
                switch (fen_lei)
                {
                    case "1":
                        yin_yong = " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id;//末尾留引用变量
                        break;
                    case "2":
                        yin_yong = " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id;//末尾留引用变量
                        break;
                    case "3":
                        yin_yong = " where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id;//末尾留引用变量
                        break;
                }
                #endregion
                if (zu_jin != "0")//租金
                {
                    // Both bounds are exclusive. For example, "500-1500" matches rows with zu_jin
                    // above 500 and below 1500, so rows at exactly 500 or 1500 are left out.
                    tiao_jian = yin_yong + " and zu_jin > " + zu_jin.Split('-')[0] + " and zu_jin < " + zu_jin.Split('-')[1];//和
                    yin_yong = "";//消除引用
                }
                if (fang_xing != "0")//房型
                {
                    // "6" matches six or more rooms; every other number must match shi exactly.
                    if (fang_xing == "6")
                    {
                        tiao_jian = tiao_jian + yin_yong + " and shi >= " + fang_xing;//6房及以上
                    }
                    else
                    {
                        tiao_jian = tiao_jian + yin_yong + " and shi = " + fang_xing;//和
                    }
                    yin_yong = "";//消除引用
                }
                if (shou_jia != "0")//售价
                {
                    tiao_jian = tiao_jian + yin_yong + " and shou_jia > " + shou_jia.Split('-')[0] + " and shou_jia < " + shou_jia.Split('-')[1];
                    yin_yong = "";//消除引用
                }
                if (guan_jian_ci != "0")//关键词
                {
                    // The keyword is matched as a substring in either biao_ti or nei_rong.
                    // Doubling single quotes keeps a quote in the keyword inside the SQL string
                    // literal.
                    tiao_jian = tiao_jian + yin_yong + " and (biao_ti like '%" + guan_jian_ci.Replace("'", "''") + "%' or nei_rong like '%" + guan_jian_ci.Replace("'", "''") + "%')";
                    yin_yong = "";//消除引用
                }
                // When no filter is active, tiao_jian is still empty, so the category clause alone
                // becomes the where clause.
                if (tiao_jian == "")
                {
                    tiao_jian = yin_yong;
                }
                #endregion
                #region 文字页右侧下方左侧文件名
                string yong_hu_guan_li_zuo = "";
                // The left-hand menu template depends on the user type. For any other type the
                // file name stays empty and is passed to readOneFile unchanged.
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
                yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", yong_hu_guan_li_zuo);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                #region VIP
                // Non-VIP users, where shi_fou_vip is empty or "0", get the VIP application
                // template. Because this replacement runs before the one below, the later
                // replacement of {$yong_hu_guan_li_you} only finds something if the inserted
                // template itself contains that placeholder.
                if (shi_fou_vip == "" || shi_fou_vip == "0")
                {
                    pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile("\\mo_ban\\yong_hu\\you\\qi_ta\\", "shen_qing_vip.html"));
                }
                #endregion
                string yong_hu_guan_li_you = "";
                int you_duo_shao_ge_ren_chu_shou;//有个人房出收
                int you_duo_shao_ge_ren_chu_zu;//有个人房出租
                #region 有
                #region 出售
                you_duo_shao_ge_ren_chu_shou = 0;
                // Counts rows with fang_yuan_fen_lei 4 in the user's xian_id across all
                // publishers, not just this user's listings. The same applies to the zu_fang count
                // below.
                you_duo_shao_ge_ren_chu_shou = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where fang_yuan_fen_lei = 4 and xian_id = " + xian_id);
                er_shou_fang.OleDbHelper6.Close();
                #endregion
                #region 出租
                you_duo_shao_ge_ren_chu_zu = 0;
                you_duo_shao_ge_ren_chu_zu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where fang_yuan_fen_lei = 4 and xian_id = " + xian_id);
                zu_fang.OleDbHelper7.Close();
                #endregion
                // A zero count picks the "zan_wu" template instead of the regular one. Both counts
                // are then written into their own placeholders as plain numbers.
                if (you_duo_shao_ge_ren_chu_zu == 0)
                {
                    yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\ge_ren_fang_yuan\\ge_ren_chu_zu\\", "ge_ren_chu_zu_zan_wu.html");
                }
                else
                {
                    yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\ge_ren_fang_yuan\\ge_ren_chu_zu\\", "ge_ren_chu_zu.html");
                }
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                pageStr = pageStr.Replace("{$you_duo_shao_ge_ren_chu_zu}", you_duo_shao_ge_ren_chu_zu + "");
                pageStr = pageStr.Replace("{$you_duo_shao_ge_ren_chu_shou}", you_duo_shao_ge_ren_chu_shou + "");
                // Wraps that menu link's text in strong so it shows as the current menu entry.
                // This only works if the template contains the exact string being replaced.
                pageStr = pageStr.Replace(">管理出租</a>", "><strong>管理出租</strong></a>");
                #endregion
                #endregion

                #region 顶部分类标签
                // The names and ids are parallel arrays and must keep the same length and order.
                // Index i of fen_lei_mc labels the tab whose id is fen_lei_id[i].
                string[] fen_lei_mc = new string[] { "普通出租", "推荐出租", "待上架" }; //分类
                string[] fen_lei_id = new string[] { "1", "2", "3" };//分类
                string ding_bu_fen_lei_biao_qian = "";
                string tiao_shu = "";
                for (int i = 0; i < fen_lei_id.Length; i++)
                {
                    // Each count uses the same conditions as that category's base where clause
                    // above. A tab's number therefore equals the list length for that category
                    // when no extra filter is applied.
                    switch (fen_lei_id[i])
                    {
                        case "1":
                            int pu_tong_chu_zu_shu = 0;//当前房出售
                            pu_tong_chu_zu_shu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id);
                            zu_fang.OleDbHelper7.Close();
                            tiao_shu = pu_tong_chu_zu_shu.ToString();
                            break;
                        case "2":
                            int tui_jian_chu_zu_shu = 0;//当前房出售
                            tui_jian_chu_zu_shu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id);
                            zu_fang.OleDbHelper7.Close();
                            tiao_shu = tui_jian_chu_zu_shu.ToString();
                            break;
                        case "3":
                            int dai_shang_jia_shu = 0;//当前房出售
                            dai_shang_jia_shu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id);
                            zu_fang.OleDbHelper7.Close();
                            tiao_shu = dai_shang_jia_shu.ToString();
                            break;
                    }
                    // The tab matching the current fen_lei gets the bei_dian classes and the
                    // others get dai_dian. Each tab links back with only its own fen_lei, so the
                    // current filters are not carried to another tab.
                    if (fen_lei == fen_lei_id[i])
                    {
                        ding_bu_fen_lei_biao_qian = ding_bu_fen_lei_biao_qian + "<div class=\"f_b_f_y_bei_dian\"><div class=\"f_b_f_y_b_d_shang\">"
                            + "<a href=\"" + "../../../../yong_hu/guang_li_chu_zu/?fen_lei=" + fen_lei_id[i] + "\">"
                            + fen_lei_mc[i] + "(" + tiao_shu + ")" + "</a></div></div>";
                    }
                    else
                    {
                        ding_bu_fen_lei_biao_qian = ding_bu_fen_lei_biao_qian + "<div class=\"f_b_f_y_dai_dian\"><div class=\"f_b_f_y_d_d_shang\">"
                            + "<a href=\"" + "../../../../yong_hu/guang_li_chu_zu/?fen_lei=" + fen_lei_id[i] + "\">"
                            + fen_lei_mc[i] + "(" + tiao_shu + ")" + "</a></div></div>";
                    }
                }
                pageStr = pageStr.Replace("{$ding_bu_fen_lei_biao_qian}", ding_bu_fen_lei_biao_qian);
                #endregion


                #region 信息分页
                string zuo_lan = "";
                //第几页
                string ye = "";
                ye = Request.QueryString["ye"];
                // dang_qian_ye is converted from the raw value, and Convert.ToInt32 on a null
                // string gives 0. That value is what fen_ye_lan receives, while di_ji_ye below,
                // defaulted to 1, drives the slicing.
                int dang_qian_ye = System.Convert.ToInt32(ye);
                if (ye == "" || ye == null || ye == "0")
                {
                    ye = "1";
                }
                int di_ji_ye = System.Convert.ToInt32(ye);
                int mei_ye_xian_shi_shu_liang = 10;
                // Start index of the page. Example: page 3 with 10 per page starts at row 20.
                int xia_biao = (di_ji_ye - 1) * mei_ye_xian_shi_shu_liang;// kai_shi_ji_lu_shu_liang
                // Rows are newest first, by id descending. The top 666 cap limits both what can be
                // shown and zong_tiao_shu, which feeds the pager.
                sql = "select top 666 id,biao_ti,xian_id,xiao_qu_ming,"
                    + "shi,ting,wei,mian_ji,zu_jin,zu_jin_dan_wei,biao_ti,fa_bu_shi_jian,liu_lan_ci_shu,di_ji_ceng,gong_ji_ceng"
                    + " from [zu_fang]" + tiao_jian + " order by id desc";
                DataTable dt_zu_fang = zu_fang.OleDbHelper7.GetDataSet(sql).Tables[0];
                int zong_tiao_shu = dt_zu_fang.Rows.Count;
                int shu_liang_xian_shi;// jie_shu
                // shu_liang_xian_shi is the exclusive end index, capped at the row count. Example:
                // 25 rows on page 3 gives 20 to 25, i.e. five rows. A page past the end makes the
                // start exceed the end, so the loop outputs no rows.
                if (xia_biao + mei_ye_xian_shi_shu_liang > dt_zu_fang.Rows.Count)
                {
                    shu_liang_xian_shi = dt_zu_fang.Rows.Count;
                }
                else
                {
                    shu_liang_xian_shi = xia_biao + mei_ye_xian_shi_shu_liang;
                }
                zuo_lan = zuo_lan + "<table width=\"100%\">";
                int tu_pian_shu = 0;
                string zf_xian_shi_tu_pian = "";
                string zu_jin_dan_wei_wen_zi = "";
                for (int i = xia_biao; i < shu_liang_xian_shi; i++)
                {
                    // One picture query per listed row. Only the first returned picture is used,
                    // and the query has no order by. Rows with no pictures show the fallback
                    // wu_tu.gif path.
                    sql = "select wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + dt_zu_fang.Rows[i]["id"].ToString();
                    DataTable dt_zu_fang_tu_pian = zf_tu_pian.OleDbHelper19.GetDataSet(sql).Tables[0];
                    tu_pian_shu = dt_zu_fang_tu_pian.Rows.Count;
                    if (tu_pian_shu > 0)
                    {
                        // The picture path is "../../zf/tu_pian", followed by shi_jian_mu_lu
                        // applied to the picture's shi_jian, followed by its file name.
                        zf_xian_shi_tu_pian = "../../zf/tu_pian" + shi_jian_mu_lu(dt_zu_fang_tu_pian.Rows[0]["shi_jian"].ToString()) + dt_zu_fang_tu_pian.Rows[0]["wen_jian_ming"].ToString();
                    }
                    else
                    {
                        zf_xian_shi_tu_pian = "../../tu_pian/wu_tu.gif";
                    }
                    dt_zu_fang_tu_pian.Dispose(); zf_tu_pian.OleDbHelper19.Close();
                    zuo_lan = zuo_lan + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                    // Maps zu_jin_dan_wei codes 1 to 5 to a unit suffix. The variable is declared
                    // outside the loop, so a code outside 1 to 5 leaves the previous row's suffix
                    // in place.
                    switch (dt_zu_fang.Rows[i]["zu_jin_dan_wei"].ToString())
                    {
                        case "1":
                            zu_jin_dan_wei_wen_zi = "元/月";
                            break;
                        case "2":
                            zu_jin_dan_wei_wen_zi = "元/月.㎡";
                            break;
                        case "3":
                            zu_jin_dan_wei_wen_zi = "元/天";
                            break;
                        case "4":
                            zu_jin_dan_wei_wen_zi = "元/天.㎡";
                            break;
                        case "5":
                            zu_jin_dan_wei_wen_zi = "元/天.套";
                            break;
                    }
                    #region 每条信息
                    zuo_lan = zuo_lan + "<div class=\"fygl_xin_xi_hang\">";
                    #region 展示图
                    zuo_lan = zuo_lan + "<div class=\"fygl_zhan_shi_tu2\">";
                    // The same path serves as both the preview link target and the 70 by 60
                    // thumbnail.
                    zuo_lan = zuo_lan + "<a href=" + zf_xian_shi_tu_pian + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + zf_xian_shi_tu_pian + "\" ";
                    zuo_lan = zuo_lan + "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";//展示图片
                    #endregion
                    zuo_lan = zuo_lan + "<div class=\"fygl_nei_rong2\">";
                    #region 内容
                    #region 标题行
                    // The detail page path is "/zf", then shi_jian_mu_lu applied to
                    // fa_bu_shi_jian, then the id and ".html". The shua_xin action rewrites
                    // fa_bu_shi_jian, so it also changes the input to this path.
                    zuo_lan = zuo_lan + "<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dt_zu_fang.Rows[i]["fa_bu_shi_jian"].ToString()) + dt_zu_fang.Rows[i]["id"].ToString() + ".html\" title=\"" + dt_zu_fang.Rows[i]["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dt_zu_fang.Rows[i]["biao_ti"].ToString(), 19) + "</a></div>";
                    #endregion
                    #region 区域小区行
                    // The bracketed prefix is get_cheng_shi_ming of the row's xian_id, followed by
                    // xiao_qu_ming; it links to the same detail page as the title.
                    zuo_lan = zuo_lan + "<div class=\"fygl_n_r_zhong\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dt_zu_fang.Rows[i]["fa_bu_shi_jian"].ToString()) + dt_zu_fang.Rows[i]["id"].ToString() + ".html\">[" + get_cheng_shi_ming(dt_zu_fang.Rows[i]["xian_id"].ToString()) + "] " + dt_zu_fang.Rows[i]["xiao_qu_ming"].ToString() + "</a></div>";
                    #endregion
                    #region 户型行
                    zuo_lan = zuo_lan + "<div class=\"fygl_n_r_xia\">"
                    + dt_zu_fang.Rows[i]["shi"].ToString() + "室" + dt_zu_fang.Rows[i]["ting"].ToString() + "厅" + dt_zu_fang.Rows[i]["wei"].ToString()
                    + "卫   " + dt_zu_fang.Rows[i]["mian_ji"].ToString() + "㎡  " + dt_zu_fang.Rows[i]["zu_jin"].ToString() + zu_jin_dan_wei_wen_zi + "</div>";
                    #endregion
                    zuo_lan = zuo_lan + "</div>";
                    #endregion
                    #region 时间
                    #region 人气
                    zuo_lan = zuo_lan + "<div class=\"fygl_ren_qi\">" + dt_zu_fang.Rows[i]["liu_lan_ci_shu"].ToString() + "</div>";
                    #endregion
                    #region 更新
                    zuo_lan = zuo_lan + "<div class=\"fygl_gen_xin_shi_jian2\">" + dt_zu_fang.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>";
                    #endregion
                    #region 楼层
                    zuo_lan = zuo_lan + "<div class=\"fygl_xuan_zhe_kuang2\">";
                    // Shows the listing's floor as di_ji_ceng/gong_ji_ceng, for example "3/18".
                    zuo_lan = zuo_lan + dt_zu_fang.Rows[i]["di_ji_ceng"].ToString() + "/" + dt_zu_fang.Rows[i]["gong_ji_ceng"].ToString();
                    zuo_lan = zuo_lan + "</div>";
                    #endregion
                    zuo_lan = zuo_lan + "<div class=\"fygl_x_x_h_ge\"></div>";//分隔线
                    #endregion
                    zuo_lan = zuo_lan + "</div>";
                    #endregion
                    zuo_lan = zuo_lan + "</td></tr>";
                }
                dt_zu_fang.Dispose(); zu_fang.OleDbHelper7.Close();
                zuo_lan = zuo_lan + "</table>";
                // The pager is added only when the total exceeds one page of 10. The link passed
                // to fen_ye_lan carries the current filters and ends in ye={$di_ji_ye}, with 7 as
                // the last argument.
                if (zong_tiao_shu > mei_ye_xian_shi_shu_liang)
                {
                    zuo_lan = zuo_lan + "<div class=\"l_b_h_fen_ye\">";
                    #region 分页
                    zuo_lan = zuo_lan + fen_ye_lan(dang_qian_ye, mei_ye_xian_shi_shu_liang, zong_tiao_shu, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                    #endregion
                    zuo_lan = zuo_lan + "</div>";
                }
                pageStr = pageStr.Replace("{$xin_xi_fen_ye}", zuo_lan);
                #endregion
                #region 推荐按钮
                string tui_jian_an_niu = "";
                // The recommend button is omitted for category 3. Elsewhere it is rendered
                // disabled and switched to an enabled version only while the permission limit
                // exceeds the user's tui_jian_chu_zu count.
                if (fen_lei != "3")
                {
                    sql = "select tui_jian_chu_zu from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                    OleDbDataReader odr_tjcz = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    odr_tjcz.Read();
                    string tui_jian_shang_xian = odr_tjcz["tui_jian_chu_zu"].ToString();
                    odr_tjcz.Close(); odr_tjcz.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    // Empty counters become "0" so that the Convert.ToInt32 comparison below gets
                    // digits.
                    if (tui_jian_shang_xian == "") { tui_jian_shang_xian = "0"; } if (tui_jian_chu_zu == "") { tui_jian_chu_zu = "0"; }
                    tui_jian_an_niu = "<input title=\"选中推荐\" type=\"button\" value=\"选中推荐\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return tui_jian();\">";
                    // Example: a limit of 5 with 3 already used enables the button; a limit of 3
                    // with 3 used leaves it disabled.
                    if (System.Convert.ToInt32(tui_jian_shang_xian) > System.Convert.ToInt32(tui_jian_chu_zu))
                    {
                        tui_jian_an_niu = "<input title=\"选中推荐\" type=\"button\" value=\"选中推荐\" class=\"lv_an_niu\" onClick=\"return tui_jian();\">";
                    }
                    // In category 2 the cancel button replaces the recommend button whatever the
                    // quota, since cancelling does not use up the limit.
                    if (fen_lei == "2")
                    {
                        tui_jian_an_niu = "<input title=\"取消推荐\" type=\"button\" value=\"取消推荐\" class=\"lv_an_niu\" onClick=\"return qu_xiao_tui_jian();\">";
                    }
                }
                pageStr = pageStr.Replace("{$tui_jian_an_niu}", tui_jian_an_niu);
                #endregion
                #region 刷新按钮
                string shua_xin_an_niu = "";
                if (fen_lei != "3")
                {
                    sql = "select shua_xin from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                    OleDbDataReader odr_sxcz = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    odr_sxcz.Read();
                    string shua_xin_shang_xian = odr_sxcz["shua_xin"].ToString();
                    odr_sxcz.Close(); odr_sxcz.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    //隔天初始
                    if (dangqian_shijian.DayOfYear.ToString() != shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian)
                    {
                        // The shua_xin counter resets once per day. Example: a stored day "45"
                        // with today being day 46 writes shua_xin '0' and day '46'. The comparison
                        // uses only the day-of-year number.
                        sql = "update [yong_hu] set shua_xin = '0',shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = '" + dangqian_shijian.DayOfYear + "' where id = " + yong_hu_id;
                        yong_hu.OleDbHelper5.ExecuteCmd(sql);
                        yong_hu.OleDbHelper5.Close();
                    }
                    //读取当前用户的用户的刷新次数和最后更新（发布或修改）会员信息年份中的第几天参数
                    sql = "select id,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian from [yong_hu] where id = " + yong_hu_id;
                    // Re-read after the possible reset, so the button decision below sees the
                    // zeroed counter on the first visit of a new day.
                    OleDbDataReader odr_sx_yong_hu = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (odr_sx_yong_hu.Read())
                    {
                        shua_xin = odr_sx_yong_hu["shua_xin"].ToString();
                        shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = odr_sx_yong_hu["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
                    }
                    odr_sx_yong_hu.Close(); odr_sx_yong_hu.Dispose(); yong_hu.OleDbHelper5.Close();
                    if (shua_xin_shang_xian == "") { shua_xin_shang_xian = "0"; } if (shua_xin == "") { shua_xin = "0"; }
                    shua_xin_an_niu = "<input title=\"刷新房源\" type=\"button\" value=\"刷新房源\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return shua_xin();\">";
                    // The refresh button is enabled only while the permission limit exceeds
                    // today's shua_xin count.
                    if (System.Convert.ToInt32(shua_xin_shang_xian) > System.Convert.ToInt32(shua_xin))
                    {
                        shua_xin_an_niu = "<input title=\"刷新房源\" type=\"button\" value=\"刷新房源\" class=\"lv_an_niu\" onClick=\"return shua_xin();\">";
                    }
                }
                pageStr = pageStr.Replace("{$shua_xin_an_niu}", shua_xin_an_niu);
                #endregion
                #region 上架按钮
                string shang_jia_an_niu = "";
                // Category 3 shows a shang_jia button, capped by shang_jia_chu_zu against the
                // permission limit. Categories 1 and 2 instead show an uncapped xia_jia button.
                if (fen_lei == "3")
                {
                    sql = "select shang_jia_chu_zu from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                    OleDbDataReader odr_sjcz = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    odr_sjcz.Read();
                    string shang_jia_shang_xian = odr_sjcz["shang_jia_chu_zu"].ToString();
                    odr_sjcz.Close(); odr_sjcz.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    if (shang_jia_shang_xian == "") { shang_jia_shang_xian = "0"; } if (shang_jia_chu_zu == "") { shang_jia_chu_zu = "0"; }
                    shang_jia_an_niu = "<input title=\"上  架\" type=\"button\" value=\"上  架\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return shang_jia();\">";
                    if (System.Convert.ToInt32(shang_jia_shang_xian) > System.Convert.ToInt32(shang_jia_chu_zu))
                    {
                        shang_jia_an_niu = "<input title=\"上  架\" type=\"button\" value=\"上  架\" class=\"lv_an_niu\" onClick=\"return shang_jia();\">";
                    }
                }
                else
                {
                    shang_jia_an_niu = "<input title=\"下  架\" type=\"button\" value=\"下  架\" class=\"lv_an_niu\" onClick=\"return xia_jia();\">";
                }
                pageStr = pageStr.Replace("{$shang_jia_an_niu}", shang_jia_an_niu);
                #endregion
                // These placeholders are not used on this page and are cleared. The rest come from
                // shared helpers, the request host and the city name for the user's xian_id.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));//热门搜索
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                pageStr = pageStr.Replace("{$xian_ming}", jiang_0_ti_huan_cheng_kong(get_cheng_shi_ming(xian_id)));
                break;
            #endregion

            #region 搜索
            case "sou_suo":
                // Redirects to this page with the four search fields as query values.
                // HttpUtility.UrlEncode leaves apostrophes unencoded, so they are replaced with
                // %27 to keep the single-quoted content attribute intact. fen_lei is not passed,
                // so the landing page falls back to category 1.
                return "<meta http-equiv=refresh content='0;URL=?guan_jian_ci2=" + HttpUtility.UrlEncode(Request.Form["guan_jian_ci2"] ?? "").Replace("'", "%27") + "&shou_jia=" + HttpUtility.UrlEncode(Request.Form["shou_jia"] ?? "").Replace("'", "%27") + "&fang_xing=" + HttpUtility.UrlEncode(Request.Form["fang_xing"] ?? "").Replace("'", "%27") + "&zu_jin=" + HttpUtility.UrlEncode(Request.Form["zu_jin"] ?? "").Replace("'", "%27") + "'>";
            #endregion

            #region 放入回收站
            case "shang_chu":
                // The statement has no where clause until the first valid id is appended. The
                // update is therefore executed only when shu_liang is non-zero; otherwise it would
                // apply to every zu_fang row.
                sql = "update [zu_fang] set shi_fou_shang_chu = '1'";
                for (int i = 0; i < 10; i++)
                {
                    // The page posts up to ten checkbox values named xuan_ze1 to xuan_ze10. A
                    // missing or non-numeric value becomes "0" and is skipped.
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang++;
                        if (shu_liang == 1)
                        {
                            // The first id opens the where clause and later ids are OR-ed on. Each
                            // clause repeats the fa_bu_yong_hu_id check, so an id belonging to
                            // another user matches nothing.
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }
                // The alert reports how many ids were submitted, not how many rows the update
                // changed.
                return "<script> alert('成功将" + shu_liang + "条信息放入回收站(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 推荐
            case "tui_jian":
                shu_liang = 0;
                #region 推荐次数参数
                // The remaining quota is the permission limit minus tui_jian_chu_zu when the limit
                // is higher, and 0 otherwise. With 0 remaining, the loop below breaks on its first
                // check and nothing is updated.
                sql = "select tui_jian_chu_zu from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                OleDbDataReader odr_tuijian = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                odr_tuijian.Read();
                string qx_tui_jian_chu_zu = odr_tuijian["tui_jian_chu_zu"].ToString();
                odr_tuijian.Close(); odr_tuijian.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                if (qx_tui_jian_chu_zu == "") { qx_tui_jian_chu_zu = "0"; } if (tui_jian_chu_zu == "") { tui_jian_chu_zu = "0"; }
                if (System.Convert.ToInt32(qx_tui_jian_chu_zu) > System.Convert.ToInt32(tui_jian_chu_zu))
                {
                    shu_liang = System.Convert.ToInt32(qx_tui_jian_chu_zu) - System.Convert.ToInt32(tui_jian_chu_zu);
                }
                #endregion
                // Sets tui_jian and fang_yuan_fen_lei to '1' and stamps tui_jian_shi_jian with the
                // request time formatted by the server culture.
                sql = "update [zu_fang] set tui_jian = '1',fang_yuan_fen_lei = '1',tui_jian_shi_jian = '" + dangqian_shijian.ToString() + "'";
                for (int i = 0; i < 10; i++)
                {
                    // Checked before each slot is read, so ids beyond the quota are dropped in
                    // slot order. Example: 2 remaining with ids in slots 1, 4 and 7 updates only
                    // the rows from slots 1 and 4.
                    if (shu_liang == shu_liang_)
                    {
                        break;
                    }
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang_++;
                        if (shu_liang_ == 1)
                        {
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang_ != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }
                // Adds the number actually recommended to the user's counter. This runs even when
                // nothing was added, rewriting the same count.
                sql = "update [yong_hu] set tui_jian_chu_zu = '" + (shu_liang_ + System.Convert.ToInt32(tui_jian_chu_zu)) + "' where id = " + yong_hu_id;
                yong_hu.OleDbHelper5.ExecuteCmd(sql);
                yong_hu.OleDbHelper5.Close();
                return "<script> alert('成功推荐" + shu_liang_ + "条房源(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 取消推荐
            case "qu_xiao_tui_jian":
                // Resets tui_jian to '0' and restores fang_yuan_fen_lei to the value for the
                // user's type chosen earlier. This action has no quota check.
                sql = "update [zu_fang] set tui_jian = '0',fang_yuan_fen_lei = '" + qx_fen_lei + "'";//取消推荐

                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang++;
                        if (shu_liang == 1)
                        {
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }

                return "<script> alert('成功取消推荐" + shu_liang + "条房源(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 刷新
            case "shua_xin":
                shu_liang = 0;

                #region 刷新次数参数
                // Same quota scheme as tui_jian, except that the counter is first subject to the
                // daily reset and then re-read. A new day therefore starts with the full shua_xin
                // limit available.
                sql = "select shua_xin from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                OleDbDataReader odr_shuaxin = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                odr_shuaxin.Read();
                string qx_shua_xin = odr_shuaxin["shua_xin"].ToString();
                odr_shuaxin.Close(); odr_shuaxin.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                //隔天初始
                if (dangqian_shijian.DayOfYear.ToString() != shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian)
                {
                    sql = "update [yong_hu] set shua_xin = '0',shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = '" + dangqian_shijian.DayOfYear + "' where id = " + yong_hu_id;
                    yong_hu.OleDbHelper5.ExecuteCmd(sql);
                    yong_hu.OleDbHelper5.Close();
                }
                //读取当前用户的用户的刷新次数和最后更新（发布或修改）会员信息年份中的第几天参数
                sql = "select id,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian from [yong_hu] where id = " + yong_hu_id;
                OleDbDataReader odr_yong_hu = yong_hu.OleDbHelper5.GetDataReader(sql);
                if (odr_yong_hu.Read())
                {
                    shua_xin = odr_yong_hu["shua_xin"].ToString();
                    shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = odr_yong_hu["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
                }
                odr_yong_hu.Close(); odr_yong_hu.Dispose(); yong_hu.OleDbHelper5.Close();
                if (qx_shua_xin == "") { qx_shua_xin = "0"; } if (shua_xin == "") { shua_xin = "0"; }
                if (System.Convert.ToInt32(qx_shua_xin) > System.Convert.ToInt32(shua_xin))
                {
                    shu_liang = System.Convert.ToInt32(qx_shua_xin) - System.Convert.ToInt32(shua_xin);
                }
                #endregion

                // Refreshing only moves fa_bu_shi_jian to now. This changes when the row was last
                // published, which is shown in the list.
                sql = "update [zu_fang] set fa_bu_shi_jian = '" + dangqian_shijian.ToString() + "'";
                for (int i = 0; i < 10; i++)
                {
                    if (shu_liang == shu_liang_)
                    {
                        break;
                    }
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang_++;
                        if (shu_liang_ == 1)
                        {
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang_ != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }
                // Stores the number refreshed today plus the count read after the reset. Example:
                // 2 earlier today plus 3 now stores '5'.
                sql = "update [yong_hu] set shua_xin = '" + (shu_liang_ + System.Convert.ToInt32(shua_xin)) + "' where id = " + yong_hu_id;
                yong_hu.OleDbHelper5.ExecuteCmd(sql);
                yong_hu.OleDbHelper5.Close();
                return "<script> alert('恭喜您成功刷新" + shu_liang_ + "条房源(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 下架
            case "xia_jia":
                // shi_fou_cheng_jiao '3' moves rows into category 3, the only category whose list
                // filters on that value.
                sql = "update [zu_fang] set shi_fou_cheng_jiao = '3'";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang++;
                        if (shu_liang == 1)
                        {
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }
                return "<script> alert('成功下架" + shu_liang + "条信息(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 上架
            case "shang_jia":
                shu_liang = 0;
                #region 参数
                sql = "select shang_jia_chu_zu from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                OleDbDataReader odr_shangjia = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                odr_shangjia.Read();
                string qx_shang_jia_chu_zu = odr_shangjia["shang_jia_chu_zu"].ToString();
                odr_shangjia.Close(); odr_shangjia.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                if (qx_shang_jia_chu_zu == "") { qx_shang_jia_chu_zu = "0"; } if (shang_jia_chu_zu == "") { shang_jia_chu_zu = "0"; }
                if (System.Convert.ToInt32(qx_shang_jia_chu_zu) > System.Convert.ToInt32(shang_jia_chu_zu))
                {
                    shu_liang = System.Convert.ToInt32(qx_shang_jia_chu_zu) - System.Convert.ToInt32(shang_jia_chu_zu);
                }
                #endregion
                // Setting shi_fou_cheng_jiao back to '0' returns rows to categories 1 or 2. It is
                // capped by the shang_jia_chu_zu limit in the same way as tui_jian.
                sql = "update [zu_fang] set shi_fou_cheng_jiao = '0'";
                for (int i = 0; i < 10; i++)
                {
                    if (shu_liang == shu_liang_)
                    {
                        break;
                    }
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !Regex.IsMatch(xuan_ze, "^[0-9]+$"))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shu_liang_++;
                        if (shu_liang_ == 1)
                        {
                            sql = sql + " where (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                        else
                        {
                            sql = sql + " or (fa_bu_yong_hu_id = " + yong_hu_id + " and id = " + xuan_ze + ")";
                        }
                    }
                }
                if (shu_liang_ != 0)
                {
                    zu_fang.OleDbHelper7.ExecuteCmd(sql);
                    zu_fang.OleDbHelper7.Close();
                }
                // Adds the count actually moved to the user's shang_jia_chu_zu counter. This
                // counter has no daily reset in this method.
                sql = "update [yong_hu] set shang_jia_chu_zu = '" + (shu_liang_ + System.Convert.ToInt32(shang_jia_chu_zu)) + "' where id = " + yong_hu_id;
                yong_hu.OleDbHelper5.ExecuteCmd(sql);
                yong_hu.OleDbHelper5.Close();
                return "<script> alert('成功上架" + shu_liang_ + "条信息(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion

            #region 设为成交
            case "cheng_jiao":
                // This action takes a single id from the query string rather than the ten form
                // slots. A missing or non-numeric id becomes "0".
                string xin_xi_id = Request.QueryString["xin_xi_id"];
                if (xin_xi_id == null || !Regex.IsMatch(xin_xi_id, "^[0-9]+$"))
                {
                    xin_xi_id = "0";
                }
                // shi_fou_cheng_jiao '1' matches none of the three list categories, which filter
                // on 0 or 3, so the row leaves every tab. The owner check in the where clause
                // limits the change to this user's row.
                sql = "update [zu_fang] set shi_fou_cheng_jiao = '1',cheng_jiao_shi_jian = '" + dangqian_shijian.ToString() + "' where id = " + xin_xi_id + " and fa_bu_yong_hu_id = " + yong_hu_id;
                zu_fang.OleDbHelper7.ExecuteCmd(sql);
                zu_fang.OleDbHelper7.Close();
                return "<script> alert('有1条房源被您设为成交房源(*^__^*)'); </script>" +
                    tiao_zhuan();
            #endregion
        }
        #endregion

        // Reached only by the rendering branch or by an xing_wei value that matches no case; every
        // action case returns earlier.
        return pageStr;
    }
    #endregion
}
