/*
 * Builds the HTML for the encyclopedia list page and caches the result as files under
 * \bk\huan_cun\. zhu_kong is the entry point: it names a cache file after the query string, clears
 * old cache files, and then either rebuilds the page with fang_chan_feng_shui_jin_tai2 and writes
 * it out, or reads the stored copy. fang_chan_feng_shui_jin_tai2 joins three templates, fills
 * their placeholders from the settings row and helper methods, and gets the article list from
 * xin_xi_lie_biao_fen_ye. xin_xi_lie_biao_fen_ye cuts one page of 25 rows from the bai_ke query
 * and calls BuildPagerLinks for the page bar. The pageStr field holds the page while these methods
 * build it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;

/// <summary>
/// 地产百科列表页
/// </summary> 
public class EncyclopediaPage : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    public EncyclopediaPage()
    {

    }


    /// <summary>
    /// Both zhu_kong and fang_chan_feng_shui_jin_tai2 assign this field, and the cache write reads
    /// it back through this.pageStr. The page being built therefore lives in instance state rather
    /// than in a local.
    /// </summary>
    string pageStr = String.Empty;
    /// <summary>
    /// Every method here uses this object to read templates and cached HTML and to write the cache,
    /// passing a folder fragment and a file name.
    /// </summary>
    FileOper fo = new FileOper();

    #region   自动属性   |  
    /// <summary>
    /// 当前页面 Profile 属性的最简形式的访问器。
    /// 返回:
    ///     当前配置文件的实例。
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // The cast expects the configured profile to be a DefaultProfile; any other profile
            // type makes it throw InvalidCastException.
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// 获取当前 System.Web.HttpContext 对象的 System.Web.HttpApplication 类的实例。
    /// </summary>
    /// 
    /// 返回:
    ///     ASP.NET 应用程序 的当前 System.Web.HttpApplication 实例。
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }


    #endregion


    #region 首页的缓存方法

    /// <summary>
    /// 首页
    /// </summary>
    public string zhu_kong()
    {

        // The cache file name comes from the URL: the text after ".aspx?" goes through
        // liu_zi_mu_he_shu_zi, and a request without ".aspx?" uses "Default".
        string ye_mian_ming = Request.Url.AbsoluteUri;
        if (ye_mian_ming.Replace(".aspx?", "*") != ye_mian_ming)
        {
            // After the marker becomes '*', element 1 is the text up to the next '*', so a '*'
            // already in the query cuts the name short.
            String[] str_Split = ye_mian_ming.Replace(".aspx?", "*").Split('*');

            ye_mian_ming = liu_zi_mu_he_shu_zi(str_Split[1]);

        }
        else
        {
            ye_mian_ming = "Default";

        }





        // gen_xin_txt must supply two numeric strings. The first sets the freshness window below;
        // the second goes to both the purge and xiu_gai_duo_jiu.
        string[] gen_xin_pin_lv = this.gen_xin_txt;
        int gen_xin_pin_lv_qian = Convert.ToInt32(gen_xin_pin_lv[0]);
        int gen_xin_pin_lv_hou = Convert.ToInt32(gen_xin_pin_lv[1]);
        //删除小于某个时间的文件
        this.shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(
            gen_xin_pin_lv_qian,
            gen_xin_pin_lv_hou,
            @"\bk\huan_cun\"
            );

        //用下面这种方式重写文件的原因：
        //1、为解决IIS7自定义404错误页无效的Bug
        string nei_bu_wen_jian_lu_jing = @"\bk\huan_cun\";
        string wen_jian_ming = ye_mian_ming + ".html";

        // Only the comparison of this value with the window matters here: inside it the cached
        // file is served, outside it the page is rebuilt.
        int duo_jiu = this.xiu_gai_duo_jiu(gen_xin_pin_lv_hou, nei_bu_wen_jian_lu_jing + wen_jian_ming);
        // Worked example: with a first setting of 3 the bounds are 2 and -2, so a duo_jiu from -2
        // to 2 serves the cache and 3 or -3 triggers a rebuild.
        int xian_jiu_num = gen_xin_pin_lv_qian - 1;
        int xian_jiu_num_fu = -(gen_xin_pin_lv_qian - 1);

        // With a first setting of 1 both bounds are 0, so any nonzero duo_jiu rebuilds the page.
        if (gen_xin_pin_lv_qian == 1)
        {
            xian_jiu_num_fu = 0;
        }

        if (duo_jiu > xian_jiu_num || duo_jiu < xian_jiu_num_fu)
        {
            pageStr = this.fang_chan_feng_shui_jin_tai2();

            #region  记录网站的缓存文件

            // A failed write is swallowed, and the freshly built pageStr is still returned.
            try
            {
                fo.writeOneFile(nei_bu_wen_jian_lu_jing, wen_jian_ming, this.pageStr);
            }
            catch { };

            #endregion

        }
        else
        {
            // This path serves the stored HTML without querying the database.
            pageStr = fo.readOneFile(nei_bu_wen_jian_lu_jing, wen_jian_ming);

        }


        // fang_dao_ban output is appended to every response, whether it came from the cache or was
        // just built.
        return pageStr + this.fang_dao_ban("no", "yes");

    }

    #endregion

    #region   页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    public string fang_chan_feng_shui_jin_tai2()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        string guan_jian_ci = Request.QueryString["guan_jian_ci"];
        string where3 = "";
        string cs3 = "";
        // A missing or empty keyword leaves both the SQL filter and the extra pager parameter
        // empty.
        if (guan_jian_ci != "" && guan_jian_ci != null)
        {
            // cs3 carries the URL-encoded keyword so that every pager link keeps the same search.
            cs3 = "&guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            // Doubling single quotes keeps the keyword inside the SQL string literal; the filter
            // matches rows whose title or content contains it.
            string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
            where3 = "where  biao_ti like '%" + guan_jian_ci_sql + "%' or nei_rong like '%" + guan_jian_ci_sql + "%'";
        }

        OleDbDataReader dr;


        //加载头部文件 
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");

        //主体内容

        pageStr += fo.readOneFile("\\mo_ban\\bai_ke\\", "bai_ke_lie_biao.html");

        //加载尾部文件 
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");


        string bai_ke_zu_ji_bie_ming = "地产百科";


        // The single settings row with id 1 supplies the contact details, site name, statistics
        // code, service range and QQ numbers.
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        // Only the first row is read, and every placeholder below takes its value from it.
        dr.Read();

        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString()));
        // The " - " separator is added even when dian_hua2 or dian_hua3 is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString()));
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$biao_ti}", bai_ke_zu_ji_bie_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr["tong_ji_dai_ma"].ToString()));
        if (dr["qq1"].ToString() != "")
        {


            // A QQ chat link and icon are built only for a non-empty number; otherwise the
            // placeholder is cleared. qq2 and qq3 follow the same rule.
            pageStr = pageStr.Replace("{$qq1}", @"<a target=""_blank"" href=""http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq1"].ToString() + @"&#038;site=qq&#038;menu=yes""><img border=""0"" src=""http://wpa.qq.com/pa?p=2:" + dr["qq1"].ToString() + @":41"" alt=""点击这里给" + wang_zhan_ming + @"发消息"" title=""点击这里给" + wang_zhan_ming + @"发消息""></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", @"<a target=""_blank"" href=""http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq2"].ToString() + @"&#038;site=qq&#038;menu=yes""><img border=""0"" src=""http://wpa.qq.com/pa?p=2:" + dr["qq2"].ToString() + @":41"" alt=""点击这里给" + wang_zhan_ming + @"发消息"" title=""点击这里给" + wang_zhan_ming + @"发消息""></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", @"<a target=""_blank"" href=""http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq3"].ToString() + @"&#038;site=qq&#038;menu=yes""><img border=""0"" src=""http://wpa.qq.com/pa?p=2:" + dr["qq3"].ToString() + @":41"" alt=""点击这里给" + wang_zhan_ming + @"发消息"" title=""点击这里给" + wang_zhan_ming + @"发消息""></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        string fuwu = "";
        if (dr["fu_wu_fan_wei"].ToString() != "")
        {
            // The service range is wrapped in a div only when it is non-empty, whereas
            // {$shuo_ming} receives the raw value.
            fuwu = "<div class=\"di_nei_rong\">服务范围：" + dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fuwu);
        pageStr = pageStr.Replace("{$shuo_ming}", dr["fu_wu_fan_wei"].ToString());

        // The reader and its helper are closed before the navigation and list helpers run their
        // own queries.
        dr.Close();
        dr.Dispose();

        guang_li_yuan.OleDbHelper2.Close();

        //顶部导航栏目
        pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang("7"));

        //热门搜索               
        pageStr = pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("4", 5));



        //当前位置
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a> → <a href=\"../../../../bk/\">" + bai_ke_zu_ji_bie_ming + "</a>";

        // The breadcrumb links to the site root and to /bk/ through relative ../ paths.
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);


        // The text-link and image-link rows are always cleared on this page.
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");



        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");



        // BuildPagerLinks replaces the {$di_ji_ye} token with a page number, giving for example
        // /bk/?ye=2 followed by the keyword parameter when a search is active.
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", this.xin_xi_lie_biao_fen_ye(where3, "/bk/?ye={$di_ji_ye}" + cs3));


        //当前域名          
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

        // The stored cache HTML already contains this fang_dao_ban output, and zhu_kong appends
        // another copy after it.
        pageStr = pageStr + this.fang_dao_ban("no", "yes");


        //页面加载
        return pageStr;
    }

    #endregion



    #region         详细信息
    /// <summary>
    /// 百科首页信息_分页
    /// </summary>
    /// <returns></returns>
    public string xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string fen_ye_url)
    {
        string xin_xi_lie_biao = "";


        #region   |  分页代码

        string ye_ma = "";
        ye_ma = Request.QueryString["ye"];

        // A missing, empty or "0" value means page 1; a non-numeric value makes Convert.ToInt32
        // throw.
        if (ye_ma == "" || ye_ma == null || ye_ma == "0")
        {
            ye_ma = "1";
        }
        int di_ji_ye = Convert.ToInt32(ye_ma);

        int haoma = Convert.ToInt32(ye_ma);
        int mei_ye_tiao_shu = 25;//每页行数
        // Offset of the first row on the page: page 3 gives (3 - 1) * 25 = 50.
        int ping_yi = (haoma - 1) * mei_ye_tiao_shu;


        // At most 666 rows come back, newest first. They are loaded whole and sliced in memory,
        // which caps the list at 27 pages.
        string sql = "select top 666 id,biao_ti,fa_bu_shi_jian,fen_lei from [bai_ke] " + cha_xun_tiao_jian + " order by fa_bu_shi_jian desc";

        System.Data.DataTable dt = bai_ke.OleDbHelper14.GetDataSet(sql).Tables[0];




        int zong_tiao_shu = dt.Rows.Count;


        int mei_ye_zui_da1;

        // The end index is min(offset + 25, row count). With 60 rows, page 3 shows rows 50 to 59;
        // an offset past the count leaves the loop empty.
        if (ping_yi + mei_ye_tiao_shu > dt.Rows.Count)
        {
            mei_ye_zui_da1 = dt.Rows.Count;
        }
        else
        {
            mei_ye_zui_da1 = ping_yi + mei_ye_tiao_shu;
        }
        #endregion


        // 信息列表

        xin_xi_lie_biao += "<div class=\"g_g_lie\">";
        xin_xi_lie_biao += "<table width=\"100%\">";

        // Because this is declared outside the loop, a fen_lei outside 1 to 9 keeps the previous
        // row's folder, or "" on the first row.
        string lan_mu_mu_lu = "";
        for (int ir = ping_yi; ir < mei_ye_zui_da1; ir++)
        {
            string id__fen_lei = dt.Rows[ir]["fen_lei"].ToString();
            switch (id__fen_lei)
            {
                case "1":
                    lan_mu_mu_lu = "jing_ji_ren_da_xue";
                    break;
                case "2":
                    lan_mu_mu_lu = "zhong_jie_bao_dian";
                    break;
                case "3":
                    lan_mu_mu_lu = "gou_fang_ming_ci";
                    break;
                case "4":
                    lan_mu_mu_lu = "gou_fang_he_tong";
                    break;
                case "5":
                    lan_mu_mu_lu = "dai_kuan_chang_shi";
                    break;
                case "6":
                    lan_mu_mu_lu = "fang_chan_feng_shui";
                    break;
                case "7":
                    lan_mu_mu_lu = "zhen_ce_fa_gui";
                    break;
                case "8":
                    lan_mu_mu_lu = "zhuan_ye_kao_shi";
                    break;
                case "9":
                    lan_mu_mu_lu = "ye_wu_pei_xun";
                    break;
            }
            xin_xi_lie_biao += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            // Each article link has the form ../../../../folder/n{id}/ and opens in a new window.
            xin_xi_lie_biao += "<div class=\"g_g_l_zuo\"><a href=../../../../" + lan_mu_mu_lu + "/n" + dt.Rows[ir]["id"].ToString() + @"/ target=""_blank"">" + ti_qu_zi_fu(dt.Rows[ir]["biao_ti"].ToString(), 25) + "</a></div>" +
                    "<div class=\"g_g_l_you\">" + dt.Rows[ir]["fa_bu_shi_jian"].ToString() + "</div>";
            xin_xi_lie_biao += "</td></tr>";
        }
        dt.Dispose();
        bai_ke.OleDbHelper14.Close();
        xin_xi_lie_biao += "</table>";
        xin_xi_lie_biao += "</div>";
        // The pager appears only when there are more than 25 rows, that is, more than one page.
        if (zong_tiao_shu > mei_ye_tiao_shu)
        {
            xin_xi_lie_biao += "<div class=\"y_l_b_x_fen_ye\">";
            xin_xi_lie_biao += this.BuildPagerLinks(di_ji_ye, mei_ye_tiao_shu, zong_tiao_shu, fen_ye_url);
            xin_xi_lie_biao += "</div>";
        }
        return xin_xi_lie_biao;
    }
    #endregion

    #region 分页生成
    /// <summary>
    /// 分页生成
    /// </summary>
    /// <param name="di_ji_ye">当前页</param>
    /// <param name="mei_ye_tiao_shu">每页条数</param>
    /// <param name="zong_tiao_shu">总条数</param>
    public string BuildPagerLinks(int di_ji_ye, int mei_ye_tiao_shu, int zong_tiao_shu, string url)
    {
        // di_ji_ye 当前分页
        int di_ji_ye2 = di_ji_ye;
        // 总页数
        int zong_ye_shu = zong_tiao_shu / mei_ye_tiao_shu; // 总页数

        // This rounds the page count up: 60 rows gives 60 / 25 = 2, and since 2.4 > 2 the count
        // becomes 3.
        double zong_ye_shu_1 = Convert.ToDouble(zong_tiao_shu) / Convert.ToDouble(mei_ye_tiao_shu);

        if (zong_ye_shu_1 > Convert.ToDouble(zong_ye_shu))
        {
            zong_ye_shu = zong_ye_shu + 1;
        }

        string jg = "";
        // On page 0 or 1, a bold 1 appears only when there is more than one page, followed by
        // links to at most pages 2 to 10.
        if (di_ji_ye2 == 0 || di_ji_ye2 == 1)
        {
            if (zong_ye_shu > 1)
            {
                jg += "<span class=fen_yeb><strong>1</strong></span> ";
            }
            di_ji_ye2 = 2;
            for (int i = 0; i < 9; i++)
            {
                if (di_ji_ye2 > zong_ye_shu)
                {
                    break;
                }
                // i + 2 always equals di_ji_ye2, so each link's target and label match.
                jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", Convert.ToString(i + 2)) + @""">" + di_ji_ye2.ToString() + "</a></span> ";
                di_ji_ye2++;
            }
            // di_ji_ye2 now points one past the last printed page. With 27 pages, links 2 to 10
            // are printed, 11 < 27, and a last-page link to 27 follows.
            if (di_ji_ye2 < zong_ye_shu)
            {
                jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + @""">" + "最后一页</a></span> ";
            }

        }
        else
        {
            int ye_ma = 0;
            // di_ji_ye2 becomes page minus 1, so the test ye_ma - 1 == di_ji_ye2 below marks the
            // current page.
            di_ji_ye2--;
            // The first number shown is max(page - 9, 1): page 15 starts at 6, and page 5 reaches
            // 0 and is clamped to 1.
            for (int i = 1; i < 9; i++)
            {
                ye_ma = di_ji_ye2 - i;
                if (ye_ma < 1)
                {
                    ye_ma = 1;
                    break;
                }
            }
            // A first-page link appears only when the window does not already start at 1.
            if (ye_ma > 1)
            {
                jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", "1") + @""">" + "第一页</a></span> ";
            }
            // Up to 12 numbers are printed from the start, with the current page shown without a
            // link. Page 15 of 27 prints 6 to 17, leaving 15 unlinked.
            for (int i = 0; i < 12; i++)
            {
                if (ye_ma - 1 == di_ji_ye2)
                {
                    jg += "<span class=fen_yeb>" + ye_ma + "</span> ";
                }
                else
                {
                    if (ye_ma == 1)
                    {
                        jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", "1") + @""">" + ye_ma.ToString() + "</a></span> ";
                    }
                    else
                    {
                        jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", ye_ma.ToString()) + @""">" + ye_ma.ToString() + "</a></span> ";
                    }
                }

                // Stopping at the last page leaves ye_ma equal to the total, so no last-page link
                // is added.
                if (ye_ma >= zong_ye_shu)
                {
                    break;
                }
                ye_ma++;

            }
            // After a full run of 12, ye_ma is one past the last printed number: page 15 ends at
            // 18, and 18 < 27 adds a link to 27.
            if (ye_ma < zong_ye_shu)
            {
                jg += @"<span class=fen_yea><a href=""" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + @""">" + "最后一页</a></span> ";
            }
        }
        return jg;
    }
    #endregion


}
