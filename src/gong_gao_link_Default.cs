/*
 * Builds the friendly-link announcement page as HTML and serves it from a cached file at
 * \gong_gao\link\Default.html. zhu_kong compares the configured lifetime with the age that
 * xiu_gai_duo_jiu reports. It then either reads the cached file or calls link() to rebuild the
 * page and rewrite the file. link() joins three templates and fills their {$...} placeholders from
 * several tables: the site settings row, three help-category menus from gong_gao, and text and
 * image links from link. It closes each reader before opening the next. Both methods write the
 * shared pageStr field, and all file access goes through fo.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// Derives from PublicClass, which supplies gen_xin_txt, xiu_gai_duo_jiu, fang_dao_ban,
/// huan_yuan_te_shu_fu_hao, ding_bu_dao_hang, re_men_sou_suo and ti_qu_zi_fu, all called here
/// without qualification.
/// </summary>
public class gong_gao_link_Default :PublicClass
{
    /// <summary>
    /// Handles every template read and the cache read and write; each path is given as a
    /// backslash-delimited folder plus a separate file name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Shared output buffer: link() rebuilds it from the templates, and zhu_kong then overwrites it
    /// with link()'s result or the cached file.
    /// </summary>
    string pageStr = string.Empty;

    protected System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the configured profile object is not a
        // DefaultProfile.
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    /// <summary>
    /// Returns the page markup with fang_dao_ban("no","yes") appended. On the rebuild path, that
    /// markup is link()'s output, which already ends with its own fang_dao_ban("no","yes") call.
    /// </summary>
    public string zhu_kong()
    {
        // The first setting is the cache length and the second its time unit, both from
        // gen_xin_txt; a non-numeric entry makes Convert.ToInt32 throw before any file is touched.
        string[] temp_s = gen_xin_txt;
        int shi_chang = Convert.ToInt32(temp_s[0]);
        int dan_wei = Convert.ToInt32(temp_s[1]);

        string wen_jian_lu_jin = @"\gong_gao\link\";
        string wen_jian_ming = "Default.html";
        // Only the distance of duo_jiu from zero matters below; it is what xiu_gai_duo_jiu reports
        // for the cache file in unit dan_wei.
        int duo_jiu = xiu_gai_duo_jiu(dan_wei, wen_jian_lu_jin + wen_jian_ming);
        // The cache stays fresh while duo_jiu lies within [-(n-1), n-1], n being shi_chang. For
        // example, n = 3 keeps the file for duo_jiu from -2 to 2 and rebuilds it at 3 or -3.
        int xian_jiu_num = shi_chang - 1;
        // With shi_chang = 0 the bounds become -1 and 1, so every duo_jiu fails one side of the
        // test and the page is rebuilt on every call. With shi_chang = 1 both bounds are 0, and
        // only duo_jiu = 0 reuses the cache.
        int xian_jiu_num_fu = -(shi_chang-1);
        if (shi_chang == 1)
        {
            xian_jiu_num_fu = 0;
        }
        if (duo_jiu > xian_jiu_num || duo_jiu < xian_jiu_num_fu)//如果文件内容陈旧
        {
            // link() also assigns pageStr internally; its return value is stored back here, so the
            // same rebuilt text is saved and returned.
            pageStr = link();
            //保存文件
            try
            {
                // Write failures are swallowed, so the request still gets the freshly built page
                // while the file stays stale, and the next call rebuilds it again.
                fo.writeOneFile(wen_jian_lu_jin, wen_jian_ming, pageStr);
            }
            catch (Exception) { }            
        }
        else
        {
            // The cached path runs no database queries at all.
            pageStr = fo.readOneFile(wen_jian_lu_jin, wen_jian_ming);
        }
        return pageStr + fang_dao_ban("no","yes");
    }


    public string link()
    {
        // Header, announcement body and footer are joined in this order before any replacement. A
        // placeholder can therefore sit in any of the three templates, and each Replace hits every
        // occurrence.
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        pageStr += fo.readOneFile(@"\mo_ban\gong_gao\", "gong_gao.html");
        pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");


        DateTime dt_now = DateTime.Now;//当前时间
        string biao_ti = "友情链接";

         string cha_xun_zi_duan = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,";
        cha_xun_zi_duan += "wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3,you_qing_lian_jie_yao_qiu ";
        // Site-wide settings come from the single guang_li_yuan row with id 1.
        string sql_string = cha_xun_zi_duan + "from [guang_li_yuan] where id = 1";                                      
        System.Data.OleDb.OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        // Read's result is not checked; if row 1 is missing, the first dr[...] lookup below throws
        // instead of leaving placeholders blank.
        dr.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString()));
        // The " - " separator is added in front of dian_hua2 and dian_hua3 whatever their values.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString()));
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        // The title joins the fixed caption and the site name with a comma; for a site name "ABC"
        // this gives "友情链接,ABC".
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti + "," + wang_zhan_ming);
        // The link-requirement text is always followed by a fixed link to shen_qing_link.aspx.
        pageStr = pageStr.Replace("{$gong_gao_nei_rong}", huan_yuan_te_shu_fu_hao(dr["you_qing_lian_jie_yao_qiu"].ToString()) + "<a style=\"color:#ff3300;\" href=\"shen_qing_link.aspx\">申请友情链接</a>");
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr["tong_ji_dai_ma"].ToString()));        
       
          

        // Each of qq1 to qq3 that is set becomes a wpa.qq.com chat link with a status image. The
        // stored number is used in both URLs, and the site name in alt and title. An empty value
        // simply removes its placeholder.
        if (dr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}",
                "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq1"].ToString() +
                "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" +
                wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}","");
        }

        if (dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}",
                "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq2"].ToString() +
                "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" +
                wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}",
                "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq3"].ToString() +
                "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" +
                wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        //页面服务范围信息
        string temp_s = "";
        // The service-area text is wrapped in a di_nei_rong div only when non-empty, while
        // {$shuo_ming} receives the raw value even when it is empty.
        if (dr["fu_wu_fan_wei"].ToString() != "")
        {
            temp_s = "<div class=\"di_nei_rong\">服务范围：" + dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", temp_s);
        pageStr = pageStr.Replace("{$shuo_ming}", dr["fu_wu_fan_wei"].ToString());
        // Reader and helper are closed before the next GetDataReader call; every later query
        // repeats this close sequence.
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();


        /////////////////////替换页面////////////////////////////////
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
        // The breadcrumb's first link climbs four folder levels from the page.
        string temp_dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a>  → " + biao_ti;
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", temp_dang_qian_wei_zhi);
        //类型识别
        string shi_bie_lei_xing = "0";//识别类型
        string lan_mu_die_ji = "1";
        string style_string = "";
        string xuan_zhong_fen_lei = "0";
        // Each menu block is three divs sharing one numeric suffix: a (header), b (hidden
        // alternate header) and c (child list). All three call the same dian_ji_shi_jian,
        // yi_dao_shi_jian and li_kai_shi_jian handlers with that suffix.
        string may_dian_xuan_zhong_ling = "<div id=\"a1002\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1002');\" onmouseover=\"yi_dao_shi_jian('1002');\" onmouseout=\"li_kai_shi_jian('1002');\" >";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_w_d_link\">经纪人帮助</div>";
        may_dian_xuan_zhong_ling += "</div>";
        may_dian_xuan_zhong_ling += "<div id=\"b1002\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1002');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1002');\" ";
        may_dian_xuan_zhong_ling += "onmouseout=\"li_kai_shi_jian('1002');\">";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_b_d_link\">经纪人帮助</div>";
        may_dian_xuan_zhong_ling += "</div>";

        //判断内容大类
        if (shi_bie_lei_xing == "2")
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        // Rows come newest id first. xian_num gives the first row the b_z_z_x_z_l_m_xian class and
        // every later row b_z_z_x_z_l_m_xian2.
        sql_string = "select id,biao_ti from [gong_gao] where fen_lei = 2 order by id desc";
        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        int xian_num = 0;
        while (dr.Read())
        {
            if (xuan_zhong_fen_lei == dr["id"].ToString())
            {
                style_string = "style='color:#ff3300;'";
            }
            else
            {
                style_string = "";
            }
            if (xian_num==0)
            {
                // The href is the category folder plus "n" and the row id; for example, id 57
                // gives ../../../../jin_ji_ren_bang_zhu/n57/. The title passes through ti_qu_zi_fu
                // with 14.
                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../jin_ji_ren_bang_zhu/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../jin_ji_ren_bang_zhu/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            xian_num++;
        }
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        may_dian_xuan_zhong_ling += "</div>";
        pageStr = pageStr.Replace("{$jing_ji_ren_xuan_xiang}", may_dian_xuan_zhong_ling);

        may_dian_xuan_zhong_ling = "<div id=\"a1003\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1003');\" onmouseover=\"yi_dao_shi_jian('1003');\" onmouseout=\"li_kai_shi_jian('1003');\" >";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_w_d_link\">业主帮助</div>";
        may_dian_xuan_zhong_ling += "</div>";
        may_dian_xuan_zhong_ling += "<div id=\"b1003\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1003');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1003');\" ";
        may_dian_xuan_zhong_ling += "onmouseout=\"li_kai_shi_jian('1003');\">";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_b_d_link\">业主帮助</div>";
        may_dian_xuan_zhong_ling += "</div>";

        //判断内容大类
        if (shi_bie_lei_xing == "3")
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        sql_string = "select id,biao_ti from [gong_gao] where fen_lei = 3 order by id desc";
        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        // Reset so this category's first row again gets the first-row class.
        xian_num = 0;
        while (dr.Read())
        {
            if (xuan_zhong_fen_lei == dr["id"].ToString())
            {
                style_string = "style='color:#ff3300;'";
            }
            else
            {
                style_string = "";
            }
            if (xian_num==0)
            {
                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../ye_zhu_bang_zhu/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../ye_zhu_bang_zhu/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            xian_num++;
        }
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        may_dian_xuan_zhong_ling += "</div>";
        pageStr = pageStr.Replace("{$ye_zhu_xuan_xiang}", may_dian_xuan_zhong_ling);

        may_dian_xuan_zhong_ling = "<div id=\"a1004\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1004');\" onmouseover=\"yi_dao_shi_jian('1004');\" onmouseout=\"li_kai_shi_jian('1004');\" >";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_w_d_link\">网站说明</div>";
        may_dian_xuan_zhong_ling += "</div>";
        may_dian_xuan_zhong_ling += "<div id=\"b1004\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1004');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1004');\" ";
        may_dian_xuan_zhong_ling += "onmouseout=\"li_kai_shi_jian('1004');\">";
        may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_b_d_link\">网站说明</div>";
        may_dian_xuan_zhong_ling += "</div>";

        //判断内容大类
        if (shi_bie_lei_xing == "4")
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            may_dian_xuan_zhong_ling += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        sql_string = "select id,biao_ti from [gong_gao] where fen_lei = 4 order by id desc";
        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        xian_num = 0;
        while (dr.Read())
        {
            if (xuan_zhong_fen_lei == dr["id"].ToString())
            {
                style_string = "style='color:#ff3300;'";
            }
            else
            {
                style_string = "";
            }
            if (xian_num == 0)
            {
                // Only this category prepends a 网站公告 link to gong_gao/ before its first row. With
                // lan_mu_die_ji "1", that link is red unless the first row's id equals
                // xuan_zhong_fen_lei. A category with no rows emits no 网站公告 entry.
                if (lan_mu_die_ji == "1" && xuan_zhong_fen_lei != dr["id"].ToString())
                {
                    may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a style='color:#ff3300;'  href='../../../../gong_gao/'>网站公告</a></div></div>";
                }
                else
                {
                    may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a href='../../../../gong_gao/'>网站公告</a></div></div>";
                }


                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../wang_zhan_shuo_ming/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                may_dian_xuan_zhong_ling += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + style_string +
        "  href='../../../../wang_zhan_shuo_ming/n" + dr["id"].ToString() + "/'>" + ti_qu_zi_fu(dr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            xian_num++;
        }
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        may_dian_xuan_zhong_ling += "</div>";
        pageStr = pageStr.Replace("{$wang_zhan_shuo_ming}", may_dian_xuan_zhong_ling);
        //链接
        sql_string = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        string wen_zi_hang_str = "<div class=\"link703\">";
        temp_s = "";
        int jiu_wei_zhi = 0;
        while (dr.Read())
        {
            // The length check runs before a link is added, so a row closes only after its names
            // already total more than 38 characters and can overrun 38. For example, names of 20
            // and 20 characters share a row because 20 is not greater than 38. The total then
            // reaches 40, so a third name starts a new row.
            if (temp_s.Length > 38)
            {
                wen_zi_hang_str += "</div><div class=\"link703\">";
                temp_s = "";
            }
            // jiu_wei_zhi is never reset per row, so only the very first link overall gets
            // link7031.
            if (jiu_wei_zhi == 0)
            {
                wen_zi_hang_str += "<div class=\"link7031\">";
            }
            else
            {
                wen_zi_hang_str += "<div class=\"link7030\">";
            }
            temp_s += dr["link_ming"].ToString();
            // The href is filtered by lian_jie_di_zhi and the name is HTML-encoded. temp_s counts
            // the raw, unencoded name length.
            wen_zi_hang_str += "<a href=\"" + lian_jie_di_zhi(dr["link_url"].ToString()) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dr["link_ming"].ToString()) + "</a></div>";
            jiu_wei_zhi++;
        }
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        wen_zi_hang_str += "</div>";
        // The text-link rows are not placed here. They are carried in front of the image links and
        // land at {$fa_bu_gong_gao_shi_jian}.
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
       

        sql_string = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_string);
        // Starting from wen_zi_hang_str places the text-link rows ahead of the image row in one
        // string.
        string tu_pian_link_fa_bu_shi_jian = wen_zi_hang_str;
        tu_pian_link_fa_bu_shi_jian += "<div class=\"link703\">";
        jiu_wei_zhi = 0;
        while (dr.Read())
        {
            if (jiu_wei_zhi == 0)
            {
                tu_pian_link_fa_bu_shi_jian += "<div class=\"link7031\">";
            }
            else
            {
                tu_pian_link_fa_bu_shi_jian += "<div class=\"link7030\">";
            }
            // Each image link is a fixed 88×31 image whose src and alt are attribute-encoded.
            tu_pian_link_fa_bu_shi_jian += "<a href=\"" + lian_jie_di_zhi(dr["link_url"].ToString()) + "\" target=\"_blank\"><img src=\"" + HttpUtility.HtmlAttributeEncode(dr["tu_pian_url"].ToString())
                + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + HttpUtility.HtmlAttributeEncode(dr["link_ming"].ToString()) + "\"></a></div>";
            jiu_wei_zhi++;
            // The loop stops after the sixth type-1 link even if more rows exist; a table with
            // fewer rows simply ends earlier.
            if (jiu_wei_zhi == 6)
            {
                break;
            }
        }
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        tu_pian_link_fa_bu_shi_jian += "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

        pageStr = pageStr.Replace("{$fa_bu_gong_gao_shi_jian}",tu_pian_link_fa_bu_shi_jian);
        // Strips any empty link7030 div still left anywhere in the assembled page.
        pageStr = pageStr.Replace("<div class=\"link7030\"></div>", "");
        pageStr = pageStr.Replace("{$gong_gao_biao_ti}", "申请要求");
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        // HttpContext.Current is null outside a request, so calling link() without an active HTTP
        // request throws here.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);


        // This suffix becomes part of the text that zhu_kong saves to the cache file.
        pageStr += fang_dao_ban("no", "yes");
        return pageStr;
    }

    /// <summary>
    /// Accepts an href only when it has no scheme or an http/https scheme, returning "" otherwise.
    /// A null url throws at Trim, but the callers pass ToString() results, which are never null.
    /// </summary>
    private static string lian_jie_di_zhi(string url)
    {
        string s = url.Trim();
        int i = s.IndexOfAny(new char[] { ':', '/', '?', '#' });
        // A colon at index 0 is not treated as a scheme separator, so ":x" passes unchanged.
        if (i > 0 && s[i] == ':')
        {
            string scheme = s.Substring(0, i).ToLowerInvariant();
            if (scheme != "http" && scheme != "https")
            {
                return "";
            }
        }
        // The original, untrimmed argument is what gets attribute-encoded and returned, not the
        // trimmed copy used for the check.
        return HttpUtility.HtmlAttributeEncode(url);
    }

    

   

    
}
