/*
 * Serves an admin page over the liu_yan table, behind a login check. An empty xing_wei lists the
 * rows with fen_lei = 2, ten per page, as HTML placed into the lie_biao.html template. xing_wei
 * "shang_chu" deletes the ids posted from that list's checkboxes. Each listed row runs one more
 * query against yong_hu to show the poster's xing_ming. The filter values read from the query
 * string are kept in the instance fields so that zhi_zuo_url, called while the pager is built, can
 * rebuild links that keep them.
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
using CBF.Common;

/// <summary>
/// IRequiresSessionState gives the page read-write access to session state during the request.
/// </summary>
public class xiu_gai_dian_hua_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// These filter fields are filled only by the listing branch of xiu_gai_dian_hua, with "0"
    /// meaning "not given" (fen_lei defaults to "1"); zhi_zuo_url reads them, so it must run after
    /// that branch has set them.
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;
    FileOper fo = new FileOper();
    /// <summary>
    /// Holds the loaded template; it stays empty unless the listing branch runs, so an unmatched
    /// xing_wei value makes the method return "".
    /// </summary>
    string pageStr = string.Empty;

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

    public string xiu_gai_dian_hua()
    {
        // If the login state is anything but "已登陆", nothing else runs and the response is a meta
        // refresh to the admin login page.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }

        string xing_wei_str = get_url_or_form_zhi("xing_wei", "");
        // This one exact xing_wei value hands the request to lian_xi_zong_bu and returns an empty
        // string.
        if (xing_wei_str == "fg3hh4uherhej"){
            lian_xi_zong_bu();
            return "";
        }
        else{
            string MySQL = "", xuan_ze = "";
            int shan_chu_shu = 0;
            DateTime dangqian_shijian = System.DateTime.Now;
            // Only "shang_chu" and "" have cases; any other value falls through and returns the
            // empty pageStr.
            switch (xing_wei_str)
            {
                case "shang_chu":   //删除选中的信息
                    MySQL = "delete from [liu_yan]";
                    // Checks the fixed fields xuan_ze1 to xuan_ze10, matching the ten checkboxes
                    // one listed page renders; if the page size changes, this bound must change
                    // with it.
                    for (int i = 0; i < 10; i++)
                    {
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                        int xuan_ze_id;
                        // Anything empty, missing or not an integer counts as "0" and is skipped;
                        // only parsed integers reach the SQL text.
                        if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out xuan_ze_id))
                            xuan_ze = "0";
                        if (xuan_ze != "0")
                        {

                            shan_chu_shu++;
                            // The first id opens the where clause and later ids are joined with
                            // "or", e.g. ids 5 and 9 give "delete from [liu_yan] where id = 5 or
                            // id = 9".
                            if (shan_chu_shu == 1)
                                MySQL += " where id = " + xuan_ze;
                            else
                                MySQL += " or id = " + xuan_ze;
                        }
                    }
                    // With no valid ids the delete is not run, so an unfiltered "delete from
                    // [liu_yan]" is never executed; the alert then reports 0.
                    if (shan_chu_shu != 0)//执行数据库操作
                    {
                        liu_yan.OleDbHelper17.ExecuteCmd(MySQL);
                        liu_yan.OleDbHelper17.Close();
                    }
                    // The referrer, when present, is HTML-encoded into a meta refresh that sends
                    // the browser back; without one only the alert is returned.
                    return "<script> alert('成功删除" + shan_chu_shu + "条信息(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
                case "":
                    zu_jin = Request.QueryString["zu_jin"];
                    if (zu_jin == "" || zu_jin == null)
                    { zu_jin = "0"; }
                    fang_xing = Request.QueryString["fang_xing"];
                    if (fang_xing == "" || fang_xing == null)
                    { fang_xing = "0"; }
                    shou_jia = Request.QueryString["shou_jia"];
                    if (shou_jia == "" || shou_jia == null)
                    { shou_jia = "0"; }
                    guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                    // The search box's placeholder text is treated the same as an empty keyword.
                    if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                    { guan_jian_ci = "0"; }
                    fen_lei = Request.QueryString["fen_lei"];
                    if (fen_lei == "" || fen_lei == null)
                    { fen_lei = "1"; }
                    ping_dao_ming = "会员后台管理";
                    string where = "", where2 = "";
                    where2 = " where fen_lei = 2";
                    // where is always empty at this point, so the list is always restricted to
                    // fen_lei = 2; the fen_lei query value only travels on in pager links.
                    if (where == "")
                        where = where2;
                    pageStr = fo.readOneFile("\\admin\\liu_yan\\xiu_gai_dian_hua\\", "lie_biao.html");
                    string xin_xi_fen_ye = "";
                    MySQL = Request.QueryString["ye"];
                    // di_ji_ye keeps the raw parse: Convert.ToInt32 gives 0 for a missing ye, and
                    // this value, not ye_ma, goes to fen_ye_lan.
                    int di_ji_ye = Convert.ToInt32(MySQL);
                    if (MySQL == "" || MySQL == null)
                    { MySQL = "1"; }
                    else {
                        if (MySQL == "0") {
                            MySQL = "1";
                        }
                    }
                    // Missing or "0" pages become page 1.
                    int ye_ma = Convert.ToInt32(MySQL);
                    int mei_ye_shu_liang = 10;
                    // Page 3 gives kai_shi = (3 - 1) * 10 = 20, the index of the first row shown.
                    int kai_shi = (ye_ma - 1) * mei_ye_shu_liang;
                    // At most 666 rows are loaded, newest id first, and paging is done in memory
                    // over that table.
                    MySQL = "select top 666 id,nei_rong,zhuang_tai,liu_yan_zhe_id,fa_bu_shi_jian from [liu_yan]" + where + " order by id desc";
                    DataTable dt;
                    //执行数据库连接----------------------------------------------------
                    dt = liu_yan.OleDbHelper17.GetDataSet(MySQL).Tables[0];
                    int zong_shu = dt.Rows.Count;
                    //执行数据库连接完毕-----------------------------------------------------
                    int jie_shu;
                    // jie_shu is capped at the row count: with 25 rows, page 3 shows rows 20 to
                    // 24; a page past the end gives kai_shi ≥ jie_shu and an empty table.
                    if (kai_shi + mei_ye_shu_liang > dt.Rows.Count)
                    {
                        jie_shu = dt.Rows.Count;
                    }
                    else
                    {
                        jie_shu = kai_shi + mei_ye_shu_liang;
                    }
                    xin_xi_fen_ye += "<table width=\"70%\">";
                    int xu_hao = 1;
                    string yong_hu_xing_ming = "", lei_xing = "";
                    for (int i = kai_shi; i < jie_shu; i++)
                    {

                        // One query per displayed row fetches the poster's xing_ming from yong_hu
                        // by liu_yan_zhe_id.
                        MySQL = "select xing_ming from [yong_hu] where id = " + dt.Rows[i]["liu_yan_zhe_id"].ToString();
                        OleDbDataReader yonghu_dtr = yong_hu.OleDbHelper5.GetDataReader(MySQL);
                        // If no user row is found, yong_hu_xing_ming keeps the value from the
                        // previous row.
                        if (yonghu_dtr.Read() == true)
                        {
                            yong_hu_xing_ming = yonghu_dtr["xing_ming"].ToString();
                        }
                        yonghu_dtr.Close();
                        yonghu_dtr.Dispose();
                        yong_hu.OleDbHelper5.Close();

                        // zhuang_tai 0, 1 and 2 map to three status labels; any other value leaves
                        // lei_xing as the previous row's label.
                        if (dt.Rows[i]["zhuang_tai"].ToString() == "0")
                        {
                            lei_xing = "未查阅";
                        }
                        else if (dt.Rows[i]["zhuang_tai"].ToString() == "1")
                        {
                            lei_xing = "已查阅";
                        }
                        else if (dt.Rows[i]["zhuang_tai"].ToString() == "2")
                        {
                            lei_xing = "已回复";
                        }
                        xin_xi_fen_ye += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                        xin_xi_fen_ye += "<div class=\"fygl_xin_xi_hang\">";
                        xin_xi_fen_ye += "<div class=\"fygl_zhan_shi_tu2\">";
                        xin_xi_fen_ye += HttpUtility.HtmlEncode(yong_hu_xing_ming) + "</div>";
                        // The full nei_rong is HTML-encoded into the title attribute, while the
                        // visible link text is the ti_qu_zi_fu(…, 19) result, also encoded.
                        xin_xi_fen_ye += "<div class=\"fygl_nei_rong2\"><a target=\"_blank\" href=\"../../../admin/liu_yan/liu_yan_xiang_qing/?id=" + dt.Rows[i]["id"].ToString() + "\" title=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["nei_rong"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dt.Rows[i]["nei_rong"].ToString(), 19)) + "</a>" + "</div>";
                        xin_xi_fen_ye += "<div class=\"fygl_ren_qi\">" + lei_xing + "</div>";
                        xin_xi_fen_ye += "<div class=\"fygl_gen_xin_shi_jian2\">" + dt.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>";
                        xin_xi_fen_ye += "<div class=\"fygl_xuan_zhe_kuang2\">";
                        // Checkbox names run xuan_ze1, xuan_ze2… from 1 on every page, which is
                        // what the shang_chu loop reads back, each carrying the row id as its
                        // value.
                        xin_xi_fen_ye += "<input name=\"xuan_ze" + xu_hao + "\" type=\"checkbox\" id=\"xuan_ze" + xu_hao + "\" value=\"" + dt.Rows[i]["id"].ToString() + "\" />";
                        xin_xi_fen_ye += "</div>";
                        xin_xi_fen_ye += "<div class=\"fygl_x_x_h_ge\"></div>";
                        xin_xi_fen_ye += "</div>";
                        xu_hao++;
                        xin_xi_fen_ye += "</td></tr>";
                    }
                    dt.Dispose();
                    liu_yan.OleDbHelper17.Close();
                    xin_xi_fen_ye += "</table>";
                    // The pager is added only when there are more than ten rows in total.
                    if (zong_shu > mei_ye_shu_liang)
                    {
                        xin_xi_fen_ye += "<div class=\"l_b_h_fen_ye\">";
                        // The link template ends in ye={$di_ji_ye}, with the current filters kept;
                        // 7 is passed through to fen_ye_lan unchanged.
                        xin_xi_fen_ye += fen_ye_lan(di_ji_ye, mei_ye_shu_liang, zong_shu, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                        xin_xi_fen_ye += "</div>";
                        
                    } 
                    pageStr = pageStr.Replace("{$xin_xi_fen_ye}", xin_xi_fen_ye);
                    // Replaces the {$dang_qian_yu_ming} template placeholder with the host name of
                    // the current request.
                    pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                    break;
            }
        }
        return pageStr;
    }

    /// <summary>
    /// Builds a query string that keeps every filter whose value differs from "0", except the one
    /// named by dang_qian_biao_qian, then appends that name set to zhi.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string huo_qu_url = "?";
        string fen_ge = "";
        // Filter values are URL-encoded; fen_lei defaults to "1", so it is carried on unless it
        // was explicitly "0".
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            huo_qu_url += fen_ge + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            huo_qu_url += fen_ge + "fang_xing=" + HttpUtility.UrlEncode(fang_xing);
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            huo_qu_url += fen_ge + "shou_jia=" + HttpUtility.UrlEncode(shou_jia);
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            huo_qu_url += fen_ge + "guan_jian_ci2=" + HttpUtility.UrlEncode(guan_jian_ci);
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            huo_qu_url += fen_ge + "fen_lei=" + HttpUtility.UrlEncode(fen_lei);
            fen_ge = "&";
        }




        // zhi is appended without encoding, so a placeholder like "{$di_ji_ye}" passes through as
        // written; there is no branch for "fen_lei", so that name is never appended with zhi.
        if (dang_qian_biao_qian == "ye")
        {
            huo_qu_url += fen_ge + "ye=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            huo_qu_url += fen_ge + "zu_jin=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            huo_qu_url += fen_ge + "fang_xing=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            huo_qu_url += fen_ge + "shou_jia=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            huo_qu_url += fen_ge + "guan_jian_ci2=" + zhi;
            fen_ge = "&";
        }
        // For example, zu_jin "5", fen_lei "1", the other filters "0" and a call with ("ye",
        // "{$di_ji_ye}") return "?zu_jin=5&fen_lei=1&ye={$di_ji_ye}".
        return huo_qu_url;
    }
}
