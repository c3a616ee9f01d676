/*
 * Serves a member's recycle bin of listings flagged shi_fou_shang_chu = 1 in the er_shou_fang
 * table. esf_hui_shou reads an action name, xing_wei, from the query string or the form and
 * returns one HTML string for the page to write out. It first checks that the current member id
 * exists in yong_hu. With no action it builds the list page from template files, filling
 * placeholders with site details, a filtered and paged table with checkboxes xuan_ze1 to
 * xuan_ze10, and a paging bar. The actions shang_chu and huan_yuan read those checkbox names back
 * to delete or unflag the chosen rows, sou_suo redirects with the search values in the query
 * string, and zhi_zuo_url rebuilds links from the filter properties the list build sets.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

public partial class esf_hui_shou_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads template files by folder and name; every page fragment in this class is loaded through
    /// it.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Typed view of the request's profile; the cast throws InvalidCastException if the configured
    /// profile is of another type.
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
    /// Collects the list page's HTML. Only the empty action fills it, and the method returns it
    /// when no earlier return fires, so an unknown action yields an empty string.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// Backing fields for the properties below. The list action sets the filter ones (zu_jin,
    /// fang_xing, shou_jia, guan_jian_ci, fen_lei) and zhi_zuo_url reads them back; yong_hu_id
    /// holds the member id used in every query.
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
        get
        {
            return _wang_zhan_ming;
        }
        set
        {
            _wang_zhan_ming = value;
        }
    }
    public string ping_dao_ming
    {
        get
        {
            return _ping_dao_ming;
        }
        set
        {
            _ping_dao_ming = value;
        }
    }
    public string yong_hu_id
    {
        get
        {
            return _yong_hu_id;
        }
        set
        {
            _yong_hu_id = value;
        }
    }
    public string biao_ti
    {
        get
        {
            return _biao_ti;
        }
        set
        {
            _biao_ti = value;
        }
    }
    public string shuo_ming
    {
        get
        {
            return _shuo_ming;
        }
        set
        {
            _shuo_ming = value;
        }
    }
    public string zu_jin
    {
        get
        {
            return _zu_jin;
        }
        set
        {
            _zu_jin = value;
        }
    }
    public string fang_xing
    {
        get
        {
            return _fang_xing;
        }
        set
        {
            _fang_xing = value;
        }
    }
    public string shou_jia
    {
        get
        {
            return _shou_jia;
        }
        set
        {
            _shou_jia = value;
        }
    }
    public string guan_jian_ci
    {
        get
        {
            return _guan_jian_ci;
        }
        set
        {
            _guan_jian_ci = value;
        }
    }
    public string fen_lei
    {
        get
        {
            return _fen_lei;
        }
        set
        {
            _fen_lei = value;
        }
    }

    /// <summary>
    /// Turns any text into a plain number string for splicing into SQL, using invariant culture
    /// with NumberStyles.Number. For example "1,200" gives "1200" and " 12.50 " gives "12.50",
    /// while null, "" or "abc" fail TryParse and give "0".
    /// </summary>
    private static string shu_zi(string zhi)
    {
        decimal jie_guo;
        if (decimal.TryParse(zhi, NumberStyles.Number, CultureInfo.InvariantCulture, out jie_guo))
        {
            return jie_guo.ToString(CultureInfo.InvariantCulture);
        }
        return "0";
    }

    /// <summary>
    /// URL-encodes a form value, with null becoming "". The apostrophe, which HttpUtility.UrlEncode
    /// leaves as is, is also encoded so it cannot end the single-quoted URL in the meta refresh.
    /// </summary>
    private static string url_bian_ma(string zhi)
    {
        return (HttpUtility.UrlEncode(zhi) ?? "").Replace("'", "%27");
    }

    /// <summary>
    /// Returns one of three things: an alert script followed by a redirect, a meta refresh, or the
    /// full list page.
    /// </summary>
    public string esf_hui_shou()
    {
        // A link sends the action in the query string and a posted form sends it in the body. The
        // query string wins when both are set, and if neither is set the value is "", which
        // selects the list view.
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
        string jian_suo_tiao_jian = "";
        string shan_chu_wei_zhi = "";
        int shan_chu_shu_liang = 0;

        // The id goes through shu_zi before each SQL use, so a missing or non-numeric id becomes
        // 0, and the lookup finds no row unless a member has id 0.
        yong_hu_id = set_or_get_ip_admin("", "get");

        string yong_hu_lei_xing = "";

        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + shu_zi(yong_hu_id) + "";
        System.Data.OleDb.OleDbDataReader reader = yong_hu.OleDbHelper5.GetDataReader(sql);
        // Only the existence of the row and the member type, used later to pick the menu template,
        // affect the result; the other columns are only read into locals.
        if (reader.Read())
        {
            yong_hu_lei_xing = reader["yong_hu_lei_xing"].ToString();
            string shi_fou_tui_jian_chu_shou = reader["tui_jian_chu_shou"].ToString();
            string shi_fou_shua_xin = reader["shua_xin"].ToString();
            string shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = reader["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            string shi_fou_shang_jia_chu_shou = reader["shang_jia_chu_shou"].ToString();
            string shi_fou_vip = reader["shi_fou_vip"].ToString();
        }
        else
        {
            // When no row matches, the reader and the helper are closed before the method returns
            // an alert and a redirect to the login folder.
            reader.Close();
            reader.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        reader.Close();
        reader.Dispose();
        yong_hu.OleDbHelper5.Close();

        switch (xing_wei)
        {
            case "":
                #region 通常现象
                // The page is the header, member-area body and footer templates joined in that
                // order; every placeholder replaced below lives in one of these three.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

                // A missing filter becomes "0", which the filter code and zhi_zuo_url treat as
                // unset. fen_lei defaults to "1" instead, so rebuilt links always carry it.
                string zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }
                this.zu_jin = zu_jin;

                string fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }
                this.fang_xing = fang_xing;

                string shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }
                this.shou_jia = shou_jia;

                string guan_jian_ci2 = Request.QueryString["guan_jian_ci2"];
                // The search box's default prompt text counts as no keyword.
                if (guan_jian_ci2 == "" || guan_jian_ci2 == null || guan_jian_ci2 == "输入搜索关键词")
                {
                    guan_jian_ci2 = "0";
                }
                this.guan_jian_ci = guan_jian_ci2;

                string fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }
                this.fen_lei = fen_lei;

                ping_dao_ming = "会员后台管理";

                // Site-wide contact details come from row id 1 of guang_li_yuan. Read() is called
                // once, and that row fills the header and footer placeholders.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                System.Data.OleDb.OleDbDataReader reader2 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                reader2.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(reader2["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(reader2["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(reader2["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(reader2["dian_hua1"].ToString()));
                // The second and third phone numbers get a leading " - " whether or not the stored
                // value is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(reader2["dian_hua2"].ToString()) + "");
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(reader2["dian_hua3"].ToString()) + "");
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(reader2["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(reader2["bie_an"].ToString()));
                string wang_zhan_ming2 = huan_yuan_te_shu_fu_hao(reader2["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming2);
                // {$biao_ti} takes the site name, the same value as {$wang_zhan_ming}.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(reader2["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(reader2["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(reader2["tong_ji_dai_ma"].ToString()));

                // A QQ number that is set becomes a chat link with a status image; an empty one
                // just removes its placeholder.
                if (reader2["qq1"].ToString() != "")
                {

                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader2["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader2["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming2 + "发消息\" title=\"点击这里给" + wang_zhan_ming2 + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }

                if (reader2["qq2"].ToString() != "")
                {

                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader2["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader2["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming2 + "发消息\" title=\"点击这里给" + wang_zhan_ming2 + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }

                if (reader2["qq3"].ToString() != "")
                {

                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader2["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader2["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming2 + "发消息\" title=\"点击这里给" + wang_zhan_ming2 + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                // {$fu_wu_fan_wei} gets a wrapped line only when the column is non-empty, while
                // {$shuo_ming} gets the raw column text without huan_yuan_te_shu_fu_hao.
                string fu_wu_fan_wei = "";
                if (reader2["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + reader2["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", reader2["fu_wu_fan_wei"].ToString());

                // The site row is released before the listing queries run.
                reader2.Close();
                reader2.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                //检索条件
                sql = "";
                jian_suo_tiao_jian = "";
                // The base condition limits rows to this member's flagged listings. The first
                // active filter prepends it and then clears it, so later filters only add " and
                // ..." parts. With no filter, sql stays empty and takes the base alone. For
                // example, only fang_xing "2" for member 7 gives " where shi_fou_shang_chu = 1 and
                // fa_bu_yong_hu_id = 7 and shi = 2".
                jian_suo_tiao_jian = " where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + shu_zi(yong_hu_id) + "";
                if (zu_jin != "0")
                {
                    // A range filter is a low-high pair split on '-', with both bounds exclusive:
                    // zu_jin "50-100" becomes zu_jin > 50 and zu_jin < 100. Each part goes through
                    // shu_zi, so text that is not a number becomes 0.
                    sql = sql + jian_suo_tiao_jian + " and zu_jin > " + shu_zi(zu_jin.Split('-')[0]) + " and zu_jin < " + shu_zi(zu_jin.Split('-')[1]) + "";
                    jian_suo_tiao_jian = "";
                }
                if (fang_xing != "0")
                {
                    // A room count of "6" means six or more rooms; any other value must match
                    // exactly.
                    if (fang_xing == "6")
                    {
                        sql = sql + jian_suo_tiao_jian + " and shi >= " + shu_zi(fang_xing) + "";
                    }
                    else
                    {
                        sql = sql + jian_suo_tiao_jian + " and shi = " + shu_zi(fang_xing) + "";
                    }
                    jian_suo_tiao_jian = "";
                }
                if (shou_jia != "0")
                {
                    sql = sql + jian_suo_tiao_jian + " and shou_jia > " + shu_zi(shou_jia.Split('-')[0]) + " and shou_jia < " + shu_zi(shou_jia.Split('-')[1]) + "";
                    jian_suo_tiao_jian = "";
                }
                if (guan_jian_ci != "0")
                {
                    // Single quotes are doubled so the keyword stays inside the quoted LIKE
                    // pattern, which matches it anywhere in the title or the content.
                    string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
                    sql = sql + jian_suo_tiao_jian + " and (biao_ti like '%" + guan_jian_ci_sql + "%' or nei_rong like '%" + guan_jian_ci_sql + "%')";
                    jian_suo_tiao_jian = "";
                }
                if (sql == "")
                {
                    sql = jian_suo_tiao_jian;
                }

                string yong_hu_zuo_bian_yuan_dai_ma = "";

                // The member type picks the left menu template. A type other than 1, 2 or 3 leaves
                // the name empty, and readOneFile is then called with an empty file name.
                switch (yong_hu_lei_xing)
                {
                    case "1"://进入业主权限
                        yong_hu_zuo_bian_yuan_dai_ma = "ye_zhu_zuo.html";
                        break;
                    case "2"://进入经纪人权限
                        yong_hu_zuo_bian_yuan_dai_ma = "jjr_zuo.html";
                        break;
                    case "3"://进入中介权限
                        yong_hu_zuo_bian_yuan_dai_ma = "zhong_jie_zuo.html";
                        break;
                }

                yong_hu_zuo_bian_yuan_dai_ma = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", yong_hu_zuo_bian_yuan_dai_ma);

                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_zuo_bian_yuan_dai_ma);

                string yong_hu_you_bian_yuan_dai_ma = "";

                int jian_suo_jie_guo = 0;
                // The count uses only the member and flag conditions, not the filters. So the
                // empty-bin template appears only when the member has no flagged listings at all,
                // and filters that match nothing still show the list template with an empty table.
                jian_suo_jie_guo = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + shu_zi(yong_hu_id) + "");
                er_shou_fang.OleDbHelper6.Close();
                if (jian_suo_jie_guo == 0)
                {
                    yong_hu_you_bian_yuan_dai_ma = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "esf_hui_shou_zan_wu.html");
                }
                else
                {
                    yong_hu_you_bian_yuan_dai_ma = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "esf_hui_shou.html");
                }

                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_you_bian_yuan_dai_ma);

                // Makes the recycle-bin menu entry bold to mark it as the current section.
                pageStr = pageStr.Replace(">我的回收站</a>", "><strong>我的回收站</strong></a>");

                string ding_bu_xin_xi_fen_ye = "";

                // xian_shi_ye_ma is converted before the default is applied. So an absent ye gives
                // 0 here, since Convert.ToInt32 of null is 0, while di_ji_ye becomes 1; the paging
                // bar receives the first value.
                string ye = Request.QueryString["ye"];
                int xian_shi_ye_ma = Convert.ToInt32(ye);

                if (ye == "" || ye == null || ye == "0")
                {
                    ye = "1";

                }
                int di_ji_ye = Convert.ToInt32(ye);

                // The page size also sets how many checkboxes a page shows. The delete and restore
                // loops read exactly xuan_ze1 to xuan_ze10, so changing it means changing those
                // loops too.
                int xian_shi_shu_liang = 10;//设定显示数量

                // Zero-based index of the page's first row: page 3 starts at row 20.
                int shu_ju_ku_qi_shi_shu = (di_ji_ye - 1) * xian_shi_shu_liang;

                #region 信息分页行
                // The whole filtered result, newest id first and capped at 666 rows, is loaded and
                // paged in memory, so he_ji is never above 666.
                sql = "select top 666 id,biao_ti,xian_id,xiao_qu_ming,shi,ting,wei,mian_ji,shou_jia,biao_ti,fa_bu_shi_jian,liu_lan_ci_shu from [er_shou_fang]" + sql + " order by id desc";
                DataTable dt = er_shou_fang.OleDbHelper6.GetDataSet(sql).Tables[0];
                int he_ji = dt.Rows.Count;

                int shu_ju_ku_jie_shu_shu;
                // The end index is clamped to the row count: page 3 of 25 rows shows rows 20 to
                // 24.
                if (shu_ju_ku_qi_shi_shu + xian_shi_shu_liang > dt.Rows.Count)
                {
                    shu_ju_ku_jie_shu_shu = dt.Rows.Count;
                }
                else
                {
                    shu_ju_ku_jie_shu_shu = shu_ju_ku_qi_shi_shu + xian_shi_shu_liang;
                }

                ding_bu_xin_xi_fen_ye += "<table width=\"100%\">";

                int tu_pian_shu_liang = 0;
                string gai_zhang_tu_pian = "";
                // Checkbox numbering restarts at 1 on each page, matching the names the delete and
                // restore actions read.
                int bian_hao = 1;//展示序号
                for (int i = shu_ju_ku_qi_shi_shu; i < shu_ju_ku_jie_shu_shu; i++)
                {
                    // Each shown row runs one picture query. The first picture returned becomes
                    // the thumbnail, and a fixed no-image file is used when there is none.
                    sql = "select wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + dt.Rows[i]["id"].ToString() + "";
                    DataTable dt2 = esf_tu_pian.OleDbHelper12.GetDataSet(sql).Tables[0];
                    tu_pian_shu_liang = dt2.Rows.Count;

                    if (tu_pian_shu_liang > 0)
                    {
                        gai_zhang_tu_pian = "../../esf/tu_pian" + shi_jian_mu_lu(dt2.Rows[0]["shi_jian"].ToString()) + dt2.Rows[0]["wen_jian_ming"].ToString();
                    }
                    else
                    {
                        gai_zhang_tu_pian = "../../tu_pian/wu_tu.gif";
                    }

                    dt2.Dispose();
                    esf_tu_pian.OleDbHelper12.Close();

                    ding_bu_xin_xi_fen_ye += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_xin_xi_hang\">";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_zhan_shi_tu2\">";


                    ding_bu_xin_xi_fen_ye += "<a href=" + gai_zhang_tu_pian + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + gai_zhang_tu_pian + "\" ";
                    ding_bu_xin_xi_fen_ye += "align='center' width=\"70\" height=\"60\" border=\"0\"></a>";
                    ding_bu_xin_xi_fen_ye += "</div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_nei_rong2\">";
                    // ti_qu_zi_fu cuts the link text with 19, while the full title stays in the
                    // title attribute. The detail URL is built from shi_jian_mu_lu of the publish
                    // time plus the row id.
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dt.Rows[i]["fa_bu_shi_jian"].ToString()) + dt.Rows[i]["id"].ToString() + ".html\" title=\"" + dt.Rows[i]["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dt.Rows[i]["biao_ti"].ToString(), 19) + "</a></div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_n_r_zhong\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dt.Rows[i]["fa_bu_shi_jian"].ToString()) + dt.Rows[i]["id"].ToString() + ".html\">[" + get_cheng_shi_ming(dt.Rows[i]["xian_id"].ToString()) + "] " + dt.Rows[i]["xiao_qu_ming"].ToString() + "</a></div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_n_r_xia\">" + dt.Rows[i]["shi"].ToString() + "室" + dt.Rows[i]["ting"].ToString() + "厅" + dt.Rows[i]["wei"].ToString() + "卫   " + dt.Rows[i]["mian_ji"].ToString() + "㎡  " + dt.Rows[i]["shou_jia"].ToString() + "万</div>";
                    ding_bu_xin_xi_fen_ye += "</div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_ren_qi\">" + dt.Rows[i]["liu_lan_ci_shu"].ToString() + "</div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_gen_xin_shi_jian2\">" + dt.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_xuan_zhe_kuang2\">";
                    // The checkbox value is the listing id. Only checked boxes are posted, which
                    // is how the actions below tell the chosen rows apart.
                    ding_bu_xin_xi_fen_ye += "<input name=\"xuan_ze" + bian_hao + "\" type=\"checkbox\" id=\"xuan_ze" + bian_hao + "\" value=\"" + dt.Rows[i]["id"].ToString() + "\" />";
                    ding_bu_xin_xi_fen_ye += "</div>";
                    ding_bu_xin_xi_fen_ye += "<div class=\"fygl_x_x_h_ge\"></div>";

                    ding_bu_xin_xi_fen_ye += "</div>";
                    bian_hao = bian_hao + 1;
                    ding_bu_xin_xi_fen_ye += "</td></tr>";
                }
                dt.Dispose();
                er_shou_fang.OleDbHelper6.Close();

                ding_bu_xin_xi_fen_ye += "</table>";
                #endregion
                // The paging bar appears only when the rows fill more than one page. Its link
                // pattern comes from zhi_zuo_url, with the literal token {$di_ji_ye} passed as the
                // page value.
                if (he_ji > xian_shi_shu_liang)
                {
                    ding_bu_xin_xi_fen_ye += "<div class=\"l_b_h_fen_ye\">";
                    ding_bu_xin_xi_fen_ye += base.fen_ye_lan(xian_shi_ye_ma, xian_shi_shu_liang, he_ji, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                    ding_bu_xin_xi_fen_ye += "</div>";
                }
                pageStr = pageStr.Replace("{$xin_xi_fen_ye}", ding_bu_xin_xi_fen_ye);

                // Two link-row placeholders are cleared; the rest take hot searches, top
                // navigation and the request host name.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                #endregion
                break;
            case "shang_chu":
                #region 彻底删除信息
                // Builds one statement for all checked boxes. With ids 5 and 9 checked by member 7
                // it becomes delete from [er_shou_fang] where fa_bu_yong_hu_id = 7 and (id = 5 or
                // id = 9), so only that member's rows can match.
                sql = "delete from [er_shou_fang]";
                for (int i = 0; i < 10; i++)
                {
                    shan_chu_wei_zhi = Request.Form["xuan_ze" + (i + 1).ToString() + ""];
                    if (shan_chu_wei_zhi == "" || shan_chu_wei_zhi == null)
                    {
                        shan_chu_wei_zhi = "0";
                    }
                    if (shan_chu_wei_zhi != "0")
                    {
                        shan_chu_shu_liang = shan_chu_shu_liang + 1;
                        if (shan_chu_shu_liang == 1)
                        {
                            sql = sql + " where fa_bu_yong_hu_id = " + shu_zi(yong_hu_id) + " and (id = " + shu_zi(shan_chu_wei_zhi) + "";
                        }
                        else
                        {
                            sql = sql + " or id = " + shu_zi(shan_chu_wei_zhi) + "";
                        }
                    }
                }
                // The closing parenthesis is added and the command runs only when at least one box
                // was checked. With none checked, no statement runs and the alert reports 0.
                if (shan_chu_shu_liang != 0)
                {
                    sql = sql + ")";
                    er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                    er_shou_fang.OleDbHelper6.Close();
                }
                return "<script> alert('成功删除" + shan_chu_shu_liang + "条信息(*^__^*)'); </script>" + tiao_zhuan();
            #endregion
            case "huan_yuan":
                #region 还原删除的信息
                // Uses the same selection as deletion, but clears the flag so the rows leave the
                // bin instead of being removed.
                sql = "update [er_shou_fang] set shi_fou_shang_chu = '0'";
                for (int i = 0; i < 10; i++)
                {
                    shan_chu_wei_zhi = Request.Form["xuan_ze" + (i + 1).ToString() + ""];
                    if (shan_chu_wei_zhi == "" || shan_chu_wei_zhi == null)
                    {
                        shan_chu_wei_zhi = "0";
                    }
                    if (shan_chu_wei_zhi != "0")
                    {
                        shan_chu_shu_liang = shan_chu_shu_liang + 1;
                        if (shan_chu_shu_liang == 1)
                        {
                            sql = sql + " where fa_bu_yong_hu_id = " + shu_zi(yong_hu_id) + " and (id = " + shu_zi(shan_chu_wei_zhi) + "";
                        }
                        else
                        {
                            sql = sql + " or id = " + shu_zi(shan_chu_wei_zhi) + "";
                        }
                    }
                }
                if (shan_chu_shu_liang != 0)
                {
                    sql = sql + ")";
                    er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                    er_shou_fang.OleDbHelper6.Close();
                }
                return "<script> alert('成功将" + shan_chu_shu_liang + "条信息还原(*^__^*)'); </script>" + tiao_zhuan();
            #endregion
            case "sou_suo":
                #region 搜索跳转
                // A posted search becomes a GET redirect to this page, so the filters live in the
                // query string and survive paging. Each value is encoded by url_bian_ma, and
                // fen_lei is not carried.
                return "<meta http-equiv=refresh content='0;URL=?guan_jian_ci2=" + url_bian_ma(Request.Form["guan_jian_ci2"]) + "&shou_jia=" + url_bian_ma(Request.Form["shou_jia"]) + "&fang_xing=" + url_bian_ma(Request.Form["fang_xing"]) + "&zu_jin=" + url_bian_ma(Request.Form["zu_jin"]) + "'>";
            #endregion
        }
        return pageStr;
    }

    /// <summary>
    /// Builds a query string that keeps every set filter except the one named by
    /// dang_qian_biao_qian, then appends that name with the value zhi. It reads the properties
    /// esf_hui_shou sets, so it must run after them. For example, with fang_xing "2", fen_lei "1"
    /// and the others "0", the call ("ye", "{$di_ji_ye}") gives
    /// ?fang_xing=2&amp;fen_lei=1&amp;ye={$di_ji_ye}.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // lianjiefu stays empty until the first parameter is added, so no '&' follows the '?'. If
        // nothing is added at all, the result is just "?".
        string canshu = "?";
        string lianjiefu = "";
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                canshu = canshu + lianjiefu + "zu_jin=" + zu_jin + "";
                lianjiefu = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                canshu = canshu + lianjiefu + "fang_xing=" + fang_xing + "";
                lianjiefu = "&";
            }
        }
        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                canshu = canshu + lianjiefu + "shou_jia=" + shou_jia + "";
                lianjiefu = "&";
            }
        }
        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                canshu = canshu + lianjiefu + "guan_jian_ci2=" + guan_jian_ci + "";
                lianjiefu = "&";
            }
        }
        if (dang_qian_biao_qian != "fen_lei")
        {
            if (fen_lei != "0")
            {
                canshu = canshu + lianjiefu + "fen_lei=" + fen_lei + "";
                lianjiefu = "&";
            }
        }
        // Only the named parameter receives zhi; the checks above skipped its stored value, so it
        // is not repeated.
        if (dang_qian_biao_qian == "ye")
        {
            canshu = canshu + lianjiefu + "ye=" + zhi + "";
            lianjiefu = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            canshu = canshu + lianjiefu + "zu_jin=" + zhi + "";
            lianjiefu = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            canshu = canshu + lianjiefu + "fang_xing=" + zhi + "";
            lianjiefu = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            canshu = canshu + lianjiefu + "shou_jia=" + zhi + "";
            lianjiefu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            canshu = canshu + lianjiefu + "guan_jian_ci2=" + zhi + "";
            lianjiefu = "&";
        }
        return canshu;
    }
}
