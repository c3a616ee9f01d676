/*
 * Builds a per-user HTML page listing rows of the [duan_xin] table whose fa_xin_ren_id is the
 * current user, and deletes the rows that user ticks. fa_duan_xin reads an action from xing_wei,
 * looks the user up in [yong_hu], then either runs a delete for the checked ids or assembles the
 * page from three template files by replacing {$...} placeholders with site settings, message
 * counts, a paged table and a pager. The filter values zu_jin, fang_xing, shou_jia, guan_jian_ci
 * and fen_lei are stored on the instance while rendering, and zhi_zuo_url reads them to build
 * pager links, so it must run after they are set. The checkboxes named xuan_ze1 to xuan_ze10 in
 * the rendered table are what the delete branch reads back on the next post.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;
using System.Data.OleDb;

/// <summary>
/// Implementing IRequiresSessionState makes ASP.NET load session state for this handler, so members
/// inherited from PublicClass can reach Session during the request.
/// </summary>
public class fa_duan_xin_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Public backing fields paired with the properties below. The filter fields zu_jin to fen_lei
    /// are written only in the render branch of fa_duan_xin and read by zhi_zuo_url.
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
    /// Shared template reader; every readOneFile call takes a folder and a file name under the
    /// template directory.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Accumulates the rendered page. It starts empty, so an action with no matching case returns
    /// an empty string.
    /// </summary>
    private string pageStr = string.Empty;

    public string wang_zhan_ming { get { return _wang_zhan_ming; } set { _wang_zhan_ming = value; } }
    public string ping_dao_ming { get { return _ping_dao_ming; } set { _ping_dao_ming = value; } }
    public string yong_hu_id { get { return _yong_hu_id; } set { _yong_hu_id = value; } }
    public string biao_ti { get { return _biao_ti; } set { _biao_ti = value; } }
    public string shuo_ming { get { return _shuo_ming; } set { _shuo_ming = value; } }
    public string zu_jin { get { return _zu_jin; } set { _zu_jin = value; } }
    public string fang_xing { get { return _fang_xing; } set { _fang_xing = value; } }
    public string shou_jia { get { return _shou_jia; } set { _shou_jia = value; } }
    public string guan_jian_ci { get { return _guan_jian_ci; } set { _guan_jian_ci = value; } }
    public string fen_lei { get { return _fen_lei; } set { _fen_lei = value; } }

    #region 自动生成的代码
    /// <summary>
    /// Casts Context.Profile to the default profile type; the cast fails if the configured profile
    /// object is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    #endregion
    /// <summary>
    /// Entry point for both actions: the delete branch returns an alert script plus whatever
    /// tiao_zhuan yields, and the render branch returns the filled template.
    /// </summary>
    public string fa_duan_xin()
    {
        // The action is taken from the query string first and from the posted form only when the
        // query string has none; missing in both becomes an empty string, which selects the render
        // branch.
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
        string my;
        int delete_num = 0;
        // The id returned here is concatenated straight into every SQL statement below, for the
        // user lookup, the delete filter, both counts and the list filter.
        yong_hu_id = set_or_get_ip_admin("", "get");
        OleDbDataReader dr;
        string yong_hu_lei_xing = "";
        string shi_fou_VIP = "";

        strSql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + yong_hu_id;

        dr = yong_hu.OleDbHelper5.GetDataReader(strSql);

        // Only yong_hu_lei_xing is used later, to pick the sidebar template.
        if (dr.Read())
        {
            yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
            dr["tui_jian_chu_shou"].ToString();
            dr["shua_xin"].ToString();
            dr["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            dr["shang_jia_chu_shou"].ToString();
            shi_fou_VIP = dr["shi_fou_vip"].ToString();
        }
        else
        {
            // With no matching user the reader and helper are closed before returning an alert and
            // a meta refresh to ../../../deng_lu/, so no connection stays open on this path.
            dr.Close(); dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        dr.Close(); dr.Dispose();
        yong_hu.OleDbHelper5.Close();

        switch (xing_wei)
        {
            case "shang_chu":
                // The WHERE clause is only appended when at least one id is found; the bare delete
                // statement is never executed because of the delete_num check below.
                strSql = "delete from [duan_xin]";
               
                // Ten slots match the page size of 10, since the listing names its checkboxes
                // xuan_ze1 to xuan_ze10 and restarts the numbering on each page.
                for (int i = 0; i < 10; i++)
                {
                    my = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if (my == "" || my == null)
                    {
                        my = "0";
                    }
                    int xuan_ze_id;
                    // Non-numeric values are turned into "0" and skipped. A posted "0" is also
                    // skipped, since it parses to 0 but the check below compares the string.
                    if (!int.TryParse(my, out xuan_ze_id))
                    {
                        my = "0";
                    }

                    if (my != "0")
                    {
                        ++(delete_num);
                        if (delete_num == 1)
                        {
                            // The first id opens a parenthesis so the OR group is closed before
                            // the owner filter. Example: xuan_ze1=12 and xuan_ze3=15 give "delete
                            // from [duan_xin] where (id = 12 or id = 15) and fa_xin_ren_id = "
                            // plus the user id, with delete_num 2.
                            strSql = strSql + " where (id = " + xuan_ze_id.ToString();
                        }
                        else
                        {
                            strSql = strSql + " or id = " + xuan_ze_id.ToString();
                        }
                    }
                }
                if (delete_num != 0)
                {
                    // Restricting to fa_xin_ren_id limits the delete to rows this user is recorded
                    // as sender of, whatever ids were posted.
                    strSql = strSql + ") and fa_xin_ren_id = " + yong_hu_id;
                    duan_xin.OleDbHelper3.ExecuteCmd(strSql);
                    duan_xin.OleDbHelper3.Close();
                }
                // The count in the alert is the number of ids posted, not the number of rows the
                // database removed.
                return "<script> alert('成功删除" + delete_num.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
            case "":

                // The page is the concatenation of header, body and footer templates, so
                // placeholders in any of the three are replaced by the calls below.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");

                // Each filter defaults to "0" when absent; zhi_zuo_url leaves out any filter equal
                // to "0".
                my = Request.QueryString["zu_jin"];
                if (my == "" || my == null)
                {
                    my = "0";
                }
                zu_jin = my;
                my = Request.QueryString["fang_xing"];
                if (my == "" || my == null)
                {
                    my = "0";
                }
                fang_xing = my;
                my = Request.QueryString["shou_jia"];
                if (my == "" || my == null)
                {
                    my = "0";
                }
                shou_jia = my;
                my = Request.QueryString["guan_jian_ci2"];
                // The prompt text used as a search box default is treated like an empty keyword.
                if (my == "" || my == null || my == "输入搜索关键词")
                {
                    my = "0";
                }
                guan_jian_ci = my;
                my = Request.QueryString["fen_lei"];
                if (my == "" || my == null)
                {
                    // fen_lei defaults to "1", not "0", so it is normally carried into pager
                    // links.
                    my = "1";
                }
                fen_lei = my;

                ping_dao_ming = "会员后台管理";

                strSql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                dr = guang_li_yuan.OleDbHelper2.GetDataReader(strSql);
                // The settings row with id 1 is read without checking the result of Read.
                dr.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString()));
                // The " - " separator is added even when the second or third phone value is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString()));
                my = huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", my);
                // {$biao_ti} and {$wang_zhan_ming} both receive the same wan_zhan_ming column.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr["tong_ji_dai_ma"].ToString()));

                // Each of the three contact columns produces a linked image only when non-empty;
                // otherwise its placeholder is removed.
                if (dr["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + my + "发消息\" title=\"点击这里给" + my + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (dr["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + my + "发消息\" title=\"点击这里给" + my + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (dr["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + my + "发消息\" title=\"点击这里给" + my + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei = "";
                // The wrapper div is emitted only for a non-empty value, so an empty column leaves
                // no markup behind.
                if (dr["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

                // Unlike the other placeholders, {$shuo_ming} gets the raw column value without
                // passing through huan_yuan_te_shu_fu_hao.
                pageStr = pageStr.Replace("{$shuo_ming}", dr["fu_wu_fan_wei"].ToString());

                dr.Close(); dr.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                // jian_suo_tiao_jian starts empty, so it always ends up equal to
                // shi_jian_tiao_jian: the list is filtered only by fa_xin_ren_id.
                string jian_suo_tiao_jian = "";
                string shi_jian_tiao_jian = "";

                shi_jian_tiao_jian = " where fa_xin_ren_id = " + yong_hu_id;

                if (jian_suo_tiao_jian == "")
                {
                    jian_suo_tiao_jian = shi_jian_tiao_jian;
                }

                string yong_hu_guan_li_zuo = "";
                // User types "1", "2" and "3" select the sidebar template; any other value leaves
                // the file name empty for readOneFile.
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

                string yong_hu_guan_li_you = "";
                int shou_xin_tiao_shu = 0;
                // Both counts use separate queries: received rows match shou_xin_ren_id, sent rows
                // match fa_xin_ren_id, and the helper is closed after each.
                shou_xin_tiao_shu = duan_xin.OleDbHelper3.ExecuteScalar("select count(id) from [duan_xin] where shou_xin_ren_id = " + yong_hu_id);
                duan_xin.OleDbHelper3.Close();

                int yi_fa_tiao_shu = 0;
                yi_fa_tiao_shu = duan_xin.OleDbHelper3.ExecuteScalar("select count(id) from [duan_xin] where fa_xin_ren_id = " + yong_hu_id);
                duan_xin.OleDbHelper3.Close();

                // With no sent rows an alternate right-hand template is used; both variants still
                // get the count placeholders replaced.
                if (yi_fa_tiao_shu == 0)
                {
                    yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "fa_duan_xin_zan_wu.html");
                }
                else
                {
                    yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "fa_duan_xin.html");
                }

                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                pageStr = pageStr.Replace("{$shou_xin_tiao_shu}", shou_xin_tiao_shu.ToString());
                pageStr = pageStr.Replace("{$yi_fa_tiao_shu}", yi_fa_tiao_shu.ToString());
                // Wraps the matching nav link text in strong, so the entry for this page is shown
                // bold.
                pageStr = pageStr.Replace(">站内短信</a>", "><strong>站内短信</strong></a>");

                string liebiao_neirong = "";

                int ye = 0;
                my = Request.QueryString["ye"];
                // ye is converted before the default is applied, so a missing parameter gives ye 0
                // while pageIndex below becomes 1; ye, not pageIndex, is what the pager receives.
                ye = Convert.ToInt32(my);

                if (my == "" || my == null || my == "0")
                {
                    my = "1";
                }
                int pageIndex = Convert.ToInt32(my);
                int pageSize = 10;

                DataTable dt;

                // Start row for the page. Example: page 3 with size 10 gives 20, and with 25 rows
                // the loop shows rows 20 to 24.
                int xia_biao = (pageIndex - 1) * pageSize;

                // The query caps the list at 666 rows, newest id first, so total is at most 666
                // and the pager covers at most 67 pages.
                strSql = "select top 666 id,biao_ti,nei_rong,zhuang_tai,fa_xin_ren_id,shou_xin_ren_id,shi_jian from [duan_xin]" + jian_suo_tiao_jian + " order by id desc";

                dt = duan_xin.OleDbHelper3.GetDataSet(strSql).Tables[0];

                int total = dt.Rows.Count;
                int shu_liang_xian_shi = 0;
                // The end index is clamped to the row count. If xia_biao is at or past the end,
                // the loop runs zero times and an empty table is shown.
                if (xia_biao + pageSize > dt.Rows.Count)
                {
                    shu_liang_xian_shi = dt.Rows.Count;
                }
                else
                {
                    shu_liang_xian_shi = xia_biao + pageSize;
                }

                liebiao_neirong = liebiao_neirong + "<table width=\"100%\">";
                int i1 = 1;

                string shou_xin_ren_xing_ming = "";
                string cha_yue_zhuang_tai = "";
                OleDbDataReader dr_s;

                // Each row triggers its own query for the name stored under shou_xin_ren_id. The
                // name variable lives outside the loop, so when no user matches, the previous
                // row's name is reused, or an empty string on the first row.
                for (int i = xia_biao; i < shu_liang_xian_shi; i++)
                {
                    strSql = "select xing_ming from [yong_hu] where id = " + dt.Rows[i]["shou_xin_ren_id"].ToString();
                    dr_s = yong_hu.OleDbHelper5.GetDataReader(strSql);

                    if (dr_s.Read())
                    {
                        shou_xin_ren_xing_ming = dr_s["xing_ming"].ToString();
                    }
                    dr_s.Close(); dr_s.Dispose();
                    yong_hu.OleDbHelper5.Close();

                    // A zhuang_tai value of "0" selects one status label, and any other value,
                    // including empty, selects the other.
                    if (dt.Rows[i]["zhuang_tai"].ToString() == "0")
                        cha_yue_zhuang_tai = "未查阅";
                    else
                        cha_yue_zhuang_tai = "已查阅";

                    liebiao_neirong = liebiao_neirong + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_xin_xi_hang\">";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_zhan_shi_tu2\">";
                    liebiao_neirong = liebiao_neirong + shou_xin_ren_xing_ming + "</div>";
                    // The full value goes into the title attribute, while the link text is passed
                    // through ti_qu_zi_fu with 19.
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_nei_rong2\"><a target=\"_blank\" href=\"../../../yong_hu/duang_xin_xiang_qing/?id=" + dt.Rows[i]["id"].ToString() + "\" title=\"" + dt.Rows[i]["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dt.Rows[i]["biao_ti"].ToString(), 19) + "</a>";

                    liebiao_neirong = liebiao_neirong + "</div>";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_ren_qi\">" + cha_yue_zhuang_tai + "</div>";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_gen_xin_shi_jian2\">" + dt.Rows[i]["shi_jian"].ToString() + "</div>";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_xuan_zhe_kuang2\">";
                    // i1 counts from 1 on every page, giving names xuan_ze1 to xuan_ze10, and the
                    // value is the row id that the delete branch parses.
                    liebiao_neirong = liebiao_neirong + "<input name=\"xuan_ze" + i1.ToString() + "\" type=\"checkbox\" id=\"xuan_ze" + i1.ToString() + "\" value=\"" + dt.Rows[i]["id"].ToString() + "\" />";

                    liebiao_neirong = liebiao_neirong + "</div>";
                    liebiao_neirong = liebiao_neirong + "<div class=\"fygl_x_x_h_ge\"></div>";
                    liebiao_neirong = liebiao_neirong + "</div>";

                    i1 = i1 + 1;
                    liebiao_neirong = liebiao_neirong + "</td></tr>";
                }
                dt.Dispose();

                duan_xin.OleDbHelper3.Close();
                liebiao_neirong = liebiao_neirong + "</table>";

                // The pager is added only when there are more than 10 rows. Its URL template keeps
                // {$di_ji_ye} in place of the page number for fen_ye_lan to fill.
                if (total > pageSize)
                {

                    liebiao_neirong = liebiao_neirong + "<div class=\"l_b_h_fen_ye\">";

                    liebiao_neirong = liebiao_neirong + fen_ye_lan(ye, pageSize, total, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);

                    liebiao_neirong = liebiao_neirong + "</div>";
                }
                pageStr = pageStr.Replace("{$xin_xi_fen_ye}", liebiao_neirong);

                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));

                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));

                // The host of the current request is inserted as-is.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
                break;
        }
        return pageStr;
    }

    /// <summary>
    /// Builds a query string starting with "?" that keeps every filter not equal to "0" except the
    /// one named by dang_qian_biao_qian, then appends that one with the new value zhi. It relies on
    /// the filter fields already being set by fa_duan_xin.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        // fen_ge is empty until the first pair is written, so only later pairs are joined with
        // "&".
        string fen_ge = "";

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
        // The guan_jian_ci field is emitted under the key guan_jian_ci2, the same name the render
        // branch reads from the query string.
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

        // Example: with zu_jin "0", fang_xing "2", shou_jia "0", guan_jian_ci "0" and fen_lei "1",
        // calling with "ye" and "{$di_ji_ye}" returns "?fang_xing=2&fen_lei=1&ye={$di_ji_ye}".
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fen_ge + "ye=" + zhi;
            fen_ge = "&";
        }
        // fen_lei has no branch here, so a call naming it drops it from the URL and adds no value
        // for zhi.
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
