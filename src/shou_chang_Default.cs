/*
 * Builds the favourites page for the current user, or deletes favourites the user has ticked, and
 * returns the result as one HTML string. shou_chang reads the xing_wei action, turns the result of
 * set_or_get_ip_admin into an integer user id and checks that a [yong_hu] row exists for it. When
 * the action is empty, it joins template files into pageStr and fills their placeholders. The
 * values come from the [guang_li_yuan] row with id 1, the user type and a paged read of
 * [shou_chang]. zhi_zuo_url builds the pager link from the filter properties, so shou_chang must
 * set those before calling it. The "shang_chu" action builds and runs a DELETE from the posted
 * checkboxes instead.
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
using System.Web.SessionState;

/// <summary>
/// Implementing IRequiresSessionState makes ASP.NET give this handler read/write access to session
/// state.
/// </summary>
public class shou_chang_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Collects the template text that the placeholder replacements act on; shou_chang returns it.
    /// For an action other than "" or "shang_chu" it stays string.Empty, so the page is blank.
    /// </summary>
    private string pageStr = string.Empty;

    #region 控件 _wang_zhan_ming
    public string _wang_zhan_ming;
    public string wang_zhan_ming
    {
        get
        {
            return this._wang_zhan_ming;
        }
        set
        {
            this._wang_zhan_ming = value;
        }
    }
    #endregion

    #region 控件 _ping_dao_ming
    public string _ping_dao_ming;
    public string ping_dao_ming
    {
        get
        {
            return this._ping_dao_ming;
        }
        set
        {
            this._ping_dao_ming = value;
        }
    }
    #endregion

    #region 控件 _yong_hu_id
    public string _yong_hu_id;
    public string yong_hu_id
    {
        get
        {
            return this._yong_hu_id;
        }
        set
        {
            this._yong_hu_id = value;
        }
    }
    #endregion

    #region 控件 _biao_ti
    public string _biao_ti;
    public string biao_ti
    {
        get
        {
            return this._biao_ti;
        }
        set
        {
            this._biao_ti = value;
        }
    }
    #endregion

    #region 控件 _shuo_ming
    public string _shuo_ming;
    public string shuo_ming
    {
        get
        {
            return this._shuo_ming;
        }
        set
        {
            this._shuo_ming = value;
        }
    }
    #endregion

    #region 控件 _zu_jin
    /// <summary>
    /// Together with fang_xing, shou_jia, guan_jian_ci and fen_lei, this is set from the query
    /// string in shou_chang and read by zhi_zuo_url, where the text "0" means the filter is absent.
    /// </summary>
    public string _zu_jin;
    public string zu_jin
    {
        get
        {
            return this._zu_jin;
        }
        set
        {
            this._zu_jin = value;
        }
    }
    #endregion

    #region 控件 _fang_xing
    public string _fang_xing;
    public string fang_xing
    {
        get
        {
            return this._fang_xing;
        }
        set
        {
            this._fang_xing = value;
        }
    }
    #endregion

    #region 控件 _shou_jia
    public string _shou_jia;
    public string shou_jia
    {
        get
        {
            return this._shou_jia;
        }
        set
        {
            this._shou_jia = value;
        }
    }
    #endregion

    #region 控件 _guan_jian_ci
    public string _guan_jian_ci;
    public string guan_jian_ci
    {
        get
        {
            return this._guan_jian_ci;
        }
        set
        {
            this._guan_jian_ci = value;
        }
    }
    #endregion

    #region 控件 _fen_lei
    /// <summary>
    /// Defaults to "1" rather than "0", so zhi_zuo_url includes fen_lei=1 in links even when the
    /// request had no fen_lei.
    /// </summary>
    public string _fen_lei;
    public string fen_lei
    {
        get
        {
            return this._fen_lei;
        }
        set
        {
            this._fen_lei = value;
        }
    }
    #endregion

    #region 方法 shou_chang
    /// <summary>
    /// Returns either the finished page markup or a short script-and-meta-refresh snippet (unknown
    /// user, or after a delete).
    /// </summary>
    public string shou_chang()
    {
        // The query string wins over the posted form; an empty value counts the same as a missing
        // one.
        string xing_wei = this.Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = this.Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        string sql = "";
        // The user id is forced through int.TryParse, so only integer text reaches the SQL strings
        // below; e.g. "abc" becomes "0" and the lookup uses id = 0.
        this.yong_hu_id = this.set_or_get_ip_admin("", "get");
        int yong_hu_hao;
        if (!int.TryParse(this.yong_hu_id, out yong_hu_hao))
        {
            yong_hu_hao = 0;
        }
        this.yong_hu_id = yong_hu_hao.ToString();

        string yong_hu_lei_xing = "";
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + this.yong_hu_id;
        OleDbDataReader yong_hu_reader = yong_hu.OleDbHelper5.GetDataReader(sql);
        // With no matching user row, the reader and helper are closed before returning the alert
        // and redirect, so the page is never built.
        if (yong_hu_reader.Read())
        {
            yong_hu_lei_xing = yong_hu_reader["yong_hu_lei_xing"].ToString();
        }
        else
        {
            yong_hu_reader.Close();
            yong_hu_reader.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The user reader is closed here, before the [guang_li_yuan] and [shou_chang] queries open
        // their own connections.
        yong_hu_reader.Close();
        yong_hu_reader.Dispose();
        yong_hu.OleDbHelper5.Close();

        if (xing_wei == "")
        {
            // Header, body and footer templates are joined first; every later Replace works on the
            // combined text.
            this.pageStr = this.fo.readOneFile("\\mo_ban\\", "tou.html");
            this.pageStr += this.fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
            this.pageStr += this.fo.readOneFile("\\mo_ban\\", "wei.html");

            // Missing filter values become "0" so zhi_zuo_url can treat them as unset.
            string can_shu = this.Request.QueryString["zu_jin"];
            if (can_shu == "" || can_shu == null)
            {
                can_shu = "0";
            }
            this.zu_jin = can_shu;

            can_shu = this.Request.QueryString["fang_xing"];
            if (can_shu == "" || can_shu == null)
            {
                can_shu = "0";
            }
            this.fang_xing = can_shu;

            can_shu = this.Request.QueryString["shou_jia"];
            if (can_shu == "" || can_shu == null)
            {
                can_shu = "0";
            }
            this.shou_jia = can_shu;

            can_shu = this.Request.QueryString["guan_jian_ci2"];
            // The search-box hint text submitted unchanged is treated like an empty keyword.
            if (can_shu == "" || can_shu == null || can_shu == "输入搜索关键词")
            {
                can_shu = "0";
            }
            this.guan_jian_ci = can_shu;

            can_shu = this.Request.QueryString["fen_lei"];
            if (can_shu == "" || can_shu == null)
            {
                can_shu = "1";
            }
            this.fen_lei = can_shu;

            this.ping_dao_ming = "会员后台管理";

            sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
            OleDbDataReader guan_li_reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
            // The result of Read is not checked; the code expects the row with id 1 to exist.
            guan_li_reader.Read();
            this.pageStr = this.pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["gong_si_qu_yu"].ToString()));
            this.pageStr = this.pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["lian_xi_ren"].ToString()));
            this.pageStr = this.pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["di_zhi"].ToString()));
            this.pageStr = this.pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua1"].ToString()));
            // The " - " prefix is added to dian_hua2 and dian_hua3 even when those columns are
            // empty.
            this.pageStr = this.pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua2"].ToString()));
            this.pageStr = this.pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua3"].ToString()));
            this.pageStr = this.pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["you_xiang"].ToString()));
            this.pageStr = this.pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["bie_an"].ToString()));
            string wang_zhan = this.huan_yuan_te_shu_fu_hao(guan_li_reader["wan_zhan_ming"].ToString());
            this.pageStr = this.pageStr.Replace("{$wang_zhan_ming}", wang_zhan);
            // {$biao_ti} gets the same wan_zhan_ming column as {$wang_zhan_ming}.
            this.pageStr = this.pageStr.Replace("{$biao_ti}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["wan_zhan_ming"].ToString()));
            this.pageStr = this.pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["gong_zuo_shi_jian"].ToString()));
            this.pageStr = this.pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["tong_ji_dai_ma"].ToString()));

            // For each of the three columns, a non-empty number becomes a link and image built
            // from that number and the site name; an empty one just removes its placeholder.
            string[] qq_lie = new string[] { "qq1", "qq2", "qq3" };
            foreach (string qq in qq_lie)
            {
                string qq_hao = guan_li_reader[qq].ToString();
                if (qq_hao != "")
                {
                    this.pageStr = this.pageStr.Replace("{$" + qq + "}",
                        "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + qq_hao
                        + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + qq_hao
                        + ":41\" alt=\"点击这里给" + wang_zhan
                        + "发消息\" title=\"点击这里给" + wang_zhan
                        + "发消息\"></a>");
                }
                else
                {
                    this.pageStr = this.pageStr.Replace("{$" + qq + "}", "");
                }
            }

            string fu_wu_fan_wei = "";
            // The di_nei_rong wrapper is emitted only when fu_wu_fan_wei has text, whereas
            // {$shuo_ming} below receives the raw column without huan_yuan_te_shu_fu_hao.
            if (guan_li_reader["fu_wu_fan_wei"].ToString() != "")
            {
                fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guan_li_reader["fu_wu_fan_wei"].ToString() + "</div>";
            }
            this.pageStr = this.pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
            this.pageStr = this.pageStr.Replace("{$shuo_ming}", guan_li_reader["fu_wu_fan_wei"].ToString());
            guan_li_reader.Close();
            guan_li_reader.Dispose();
            guang_li_yuan.OleDbHelper2.Close();

            string tiao_jian = " where shou_cang_ren_id = " + this.yong_hu_id;

            string zuo_bian = "";
            // User types "1", "2" and "3" choose the left-panel template; any other type leaves
            // the file name empty when it is passed to readOneFile.
            switch (yong_hu_lei_xing)
            {
                case "1":
                    zuo_bian = "ye_zhu_zuo.html";
                    break;
                case "2":
                    zuo_bian = "jjr_zuo.html";
                    break;
                case "3":
                    zuo_bian = "zhong_jie_zuo.html";
                    break;
            }
            zuo_bian = this.fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", zuo_bian);
            this.pageStr = this.pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo_bian);

            string you_bian = "";
            // The count only chooses between the empty-state template and the list template; the
            // rows themselves are read again further down.
            int shou_chang_shu = global::shou_chang.OleDbHelper18.ExecuteScalar("select count(id) from [shou_chang] where shou_cang_ren_id = " + this.yong_hu_id);
            global::shou_chang.OleDbHelper18.Close();
            if (shou_chang_shu == 0)
            {
                you_bian = this.fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "shou_chang_zan_wu.html");
            }
            else
            {
                you_bian = this.fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "shou_chang.html");
            }
            this.pageStr = this.pageStr.Replace("{$yong_hu_guan_li_you}", you_bian);
            // Highlights the current menu entry by rewriting its exact anchor text.
            this.pageStr = this.pageStr.Replace(">我的收藏</a>", "><strong>我的收藏</strong></a>");

            string xin_xi = "";
            string ye = this.Request.QueryString["ye"];
            // ye_can_shu is converted before the default of "1" is applied and is what fen_ye_lan
            // receives; a missing ye gives 0 there, while the listing itself uses page 1.
            int ye_can_shu = Convert.ToInt32(ye);
            if (ye == "" || ye == null || ye == "0")
            {
                ye = "1";
            }
            int dang_qian_ye = Convert.ToInt32(ye);
            int mei_ye_shu = 10;
            // Converts the 1-based page number to a row offset, e.g. ye=3 gives (3-1)*10 = 20.
            int kai_shi = (dang_qian_ye - 1) * mei_ye_shu;

            // TOP 666 with id desc caps zong_shu at 666 and puts the newest favourites first, so
            // later pages can never reach older rows.
            sql = "select top 666 id,biao_ti,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian from [shou_chang]" + tiao_jian + " order by id desc";
            DataTable biao = global::shou_chang.OleDbHelper18.GetDataSet(sql).Tables[0];
            int zong_shu = biao.Rows.Count;
            int jie_shu;
            // Clamps the end index to the row count; e.g. 25 rows on page 3 gives kai_shi 20 and
            // jie_shu 25, so rows 20 to 24. A page past the end leaves kai_shi at or above
            // jie_shu, so the loop renders an empty table.
            if (kai_shi + mei_ye_shu > biao.Rows.Count)
            {
                jie_shu = biao.Rows.Count;
            }
            else
            {
                jie_shu = kai_shi + mei_ye_shu;
            }

            xin_xi += "<table width=\"100%\">";
            int xu_hao = 1;
            for (int hang = kai_shi; hang < jie_shu; hang++)
            {
                DataRow row = biao.Rows[hang];
                xin_xi += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                xin_xi += "<div class=\"fygl_xin_xi_hang\">";
                xin_xi += "<div class=\"fygl_zhan_shi_tu2\">";
                xin_xi += "<a href=http://" + row["tu_pian_url"].ToString()
                    + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"http://" + row["tu_pian_url"].ToString() + "\" ";
                xin_xi += "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";
                xin_xi += "<div class=\"fygl_ren_qi\">" + row["fen_lei_ming"].ToString() + "</div>";
                xin_xi += "<div class=\"fygl_nei_rong2\">";
                xin_xi += "<a target=\"_blank\" href=\"" + row["fang_yuan_url"].ToString()
                    + "\" title=\"" + row["biao_ti"].ToString()
                    + "\">" + this.ti_qu_zi_fu(row["biao_ti"].ToString(), 19) + "</a>";
                xin_xi += "</div>";
                xin_xi += "<div class=\"fygl_gen_xin_shi_jian2\">" + row["shou_chang_shi_jian"].ToString() + "</div>";
                xin_xi += "<div class=\"fygl_xuan_zhe_kuang2\">";
                // Checkboxes are named xuan_ze1 to xuan_ze10 by position on the page, with the
                // record id as value; the delete branch reads exactly these ten names, matching
                // mei_ye_shu.
                xin_xi += "<input name=\"xuan_ze" + xu_hao.ToString()
                    + "\" type=\"checkbox\" id=\"xuan_ze" + xu_hao.ToString()
                    + "\" value=\"" + row["id"].ToString() + "\" />";
                xin_xi += "</div>";
                xin_xi += "<div class=\"fygl_x_x_h_ge\"></div>";
                xin_xi += "</div>";
                xu_hao++;
                xin_xi += "</td></tr>";
            }
            biao.Dispose();
            global::shou_chang.OleDbHelper18.Close();
            xin_xi += "</table>";

            // The pager appears only when there are more than ten favourites in total.
            if (zong_shu > mei_ye_shu)
            {
                xin_xi += "<div class=\"l_b_h_fen_ye\">";
                // The link template carries the literal token {$di_ji_ye} as the ye value,
                // together with the current non-"0" filters.
                xin_xi += this.fen_ye_lan(ye_can_shu, mei_ye_shu, zong_shu, this.zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                xin_xi += "</div>";
            }

            this.pageStr = this.pageStr.Replace("{$xin_xi_fen_ye}", xin_xi);
            // Placeholders this page does not use are emptied so they do not show up in the
            // output.
            this.pageStr = this.pageStr.Replace("{$wen_zi_link_hang}", "");
            this.pageStr = this.pageStr.Replace("{$tu_pian_link_hang}", "");
            this.pageStr = this.pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("", 5));
            this.pageStr = this.pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang(""));
            this.pageStr = this.pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        }
        else if (xing_wei == "shang_chu")
        {
            // The statement starts without a WHERE clause and is executed only when at least one
            // id was collected, so this bare form is never run.
            sql = "delete from [shou_chang]";
            int shan_chu_shu = 0;
            for (int xu = 0; xu < 10; xu++)
            {
                // Each missing or non-integer checkbox value becomes "0" and is skipped. E.g.
                // xuan_ze1=5 and xuan_ze3=9 for user 7 give "delete from [shou_chang] where
                // shou_cang_ren_id = 7 and (id = 5 or id = 9)".
                string xuan_ze = this.Request.Form["xuan_ze" + (xu + 1).ToString()];
                if (xuan_ze == "" || xuan_ze == null)
                {
                    xuan_ze = "0";
                }
                int xuan_ze_id;
                if (int.TryParse(xuan_ze, out xuan_ze_id))
                {
                    xuan_ze = xuan_ze_id.ToString();
                }
                else
                {
                    xuan_ze = "0";
                }
                if (xuan_ze != "0")
                {
                    shan_chu_shu++;
                    if (shan_chu_shu == 1)
                    {
                        // The first id opens the parenthesis and adds the owner condition, and
                        // each later id adds an OR. The closing parenthesis is appended once after
                        // the loop.
                        sql = sql + " where shou_cang_ren_id = " + this.yong_hu_id + " and (id = " + xuan_ze;
                    }
                    else
                    {
                        sql = sql + " or id = " + xuan_ze;
                    }
                }
            }
            if (shan_chu_shu != 0)
            {
                sql = sql + ")";
                global::shou_chang.OleDbHelper18.ExecuteCmd(sql);
                global::shou_chang.OleDbHelper18.Close();
            }
            // The message reports the number of ids collected, which can be 0. The redirect goes
            // to the referrer only when it is on the same host, otherwise to the current path,
            // HTML-encoded for the attribute.
            return "<script> alert('成功删除" + shan_chu_shu.ToString()
                + "条收藏(*^__^*)'); </script><meta http-equiv=refresh content='0;URL="
                + HttpUtility.HtmlEncode(this.Request.UrlReferrer != null && this.Request.UrlReferrer.Host == this.Request.Url.Host ? this.Request.UrlReferrer.AbsoluteUri : this.Request.Url.AbsolutePath) + "'>";
        }
        // Reached only from the listing branch or an unrecognised action.
        return this.pageStr;
    }
    #endregion

    #region 方法 zhi_zuo_url
    /// <summary>
    /// Builds a query string that starts with "?". First come the filter properties whose value is
    /// not "0", except the one named by dang_qian_biao_qian; that one is then appended with zhi.
    /// E.g. fang_xing "2", fen_lei "1" and the rest "0", called with ("ye", "{$di_ji_ye}"), give
    /// "?fang_xing=2&amp;fen_lei=1&amp;ye={$di_ji_ye}".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        // fen_ge stays empty until the first parameter is written, so no "&" follows the "?".
        string fen_ge = "";
        if (dang_qian_biao_qian != "zu_jin" && this.zu_jin != "0")
        {
            url = url + fen_ge + "zu_jin=" + this.zu_jin;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && this.fang_xing != "0")
        {
            url = url + fen_ge + "fang_xing=" + this.fang_xing;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && this.shou_jia != "0")
        {
            url = url + fen_ge + "shou_jia=" + this.shou_jia;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci2" && this.guan_jian_ci != "0")
        {
            url = url + fen_ge + "guan_jian_ci2=" + this.guan_jian_ci;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian != "fen_lei" && this.fen_lei != "0")
        {
            url = url + fen_ge + "fen_lei=" + this.fen_lei;
            fen_ge = "&";
        }
        // ye is not among the filter properties, so it is always appended last. No branch re-adds
        // fen_lei, so passing "fen_lei" drops it from the link.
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
    #endregion
}
