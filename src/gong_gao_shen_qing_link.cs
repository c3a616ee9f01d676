/*
 * Serves the page for applying for a friend link and handles the form post that stores such a
 * request. zhu_kong is the entry point: a normal request either rebuilds the page or reads a
 * cached static HTML file, depending on an age check against settings from gen_xin_txt. A submit
 * request always skips the cache. shen_qing_link builds the page by joining header, body and
 * footer templates and filling their placeholders from the settings row in guang_li_yuan and three
 * help-menu lists from gong_gao. On a submit it instead checks the session captcha and inserts a
 * row into link. Both methods write to the shared pageStr field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

using CBF.Common;//公共类


public partial class gong_gao_shen_qing_link : PublicClass
{

    /// <summary>
    /// Does the template and cache file reads and writes. Every path passed to it is relative, such
    /// as "\\mo_ban\\".
    /// </summary>
    FileOper fo = new FileOper();
    /// <summary>
    /// Working buffer shared by both methods. shen_qing_link overwrites it from scratch, and
    /// zhu_kong then overwrites it again with the result of a rebuild or a cache read.
    /// </summary>
    string pageStr = string.Empty;  

    public string zhu_kong()
    {
        //提交申请不走缓存
        if (Request.QueryString["xing_wei"] == "ti_jiao_you_qing_lian_jie")
        {
            // A submission must run the captcha check and the insert on every post, so it calls
            // the builder directly and never touches the cached file.
            return shen_qing_link() + fang_dao_ban("no", "yes");
        }
        //分类静态文件生成的时间间隔
        string[] gen_xin_wen_jian = gen_xin_txt;
        // gen_xin_txt must give at least two numeric strings. Convert.ToInt32 throws on text that
        // is not a number and on an empty string, so a bad setting fails the whole request.
        int shi_chang = Convert.ToInt32(gen_xin_wen_jian[0]);
        int dan_wei = Convert.ToInt32(gen_xin_wen_jian[1]);
        
        

        //新闻真实页面的路径
        string wen_jian_lu_jing = "\\gong_gao\\link\\";
        //新闻真实页面的文件名
        string wen_jian_ming = "shen_qing_link.html";
        // The cached file's path, made of folder plus file name, is checked with the unit read
        // just above. The returned number is compared against a window built from shi_chang.
        int xiu_gai_jiu = xiu_gai_duo_jiu(dan_wei, wen_jian_lu_jing+wen_jian_ming);       
        // Upper bound of the window in which the cached file is used.
        int xian_jiu_num = shi_chang-1;
        // Lower bound, the mirror of the upper one. For example, shi_chang 3 gives a window from
        // -2 to 2 inclusive, so a result of 3 or -3 forces a rebuild.
        int xian_jiu_num_fu = -(shi_chang-1);
        if (shi_chang == 1)
        {
            // When shi_chang is 1, -(1-1) is already 0, so this only restates the bound. The
            // window becomes 0 to 0, and any other result triggers a rebuild.
            xian_jiu_num_fu = 0;
        }
        
        if ((xiu_gai_jiu > xian_jiu_num) || (xiu_gai_jiu < xian_jiu_num_fu))
        {
            
            // Rebuild path. The builder's output already ends with one fang_dao_ban("no","yes")
            // result, and that output is what gets written to the file.
            pageStr = shen_qing_link();
            try
            {
                // A failed write is swallowed. The freshly built page is still returned, and the
                // next request runs the age check again.
                fo.writeOneFile(wen_jian_lu_jing, wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
                
            }
        }
        else
        {
            // Cache path. The stored text is returned as it was written, including any
            // request-specific values such as the host name filled in when it was built.
            pageStr = fo.readOneFile(wen_jian_lu_jing, wen_jian_ming);
        }
        
        // Appends a further fang_dao_ban("no","yes") result to whichever page was chosen, on top
        // of the one the builder added.
        return pageStr + fang_dao_ban("no","yes");
    }     


    /// <summary>
    /// Builds the full page by string replacement. On a submit post it returns an alert script
    /// instead of the page, and nothing from the templates is used.
    /// </summary>
    public string shen_qing_link()
    {
        // A missing query value becomes empty, so the submit comparison below simply fails instead
        // of working on null.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) {
            xing_wei = "";
        }



        // Header, body and footer are joined first so that every following Replace covers
        // placeholders in all three templates.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\gong_gao\\", "gong_gao.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
        // Kept apart and placed into {$gong_gao_nei_rong} near the end. Placeholders inside
        // link.html are therefore filled only by the Replace calls made after that point.
        string mo_ban_nei_rong = fo.readOneFile("\\mo_ban\\gong_gao\\", "link.html");
        
        // Read once and used only for the date stored with a submitted link.
        DateTime time = DateTime.Now;

        string biao_ti = "申请友情链接";
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Expects a settings row with id 1. Read's return value is not checked, so if no row
        // exists the column reads below throw InvalidOperationException.
        OleDbDataReader reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        reader.Read();

        
        

        //普通替换
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(reader["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(reader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(reader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(reader["dian_hua1"].ToString()));
        // The " - " separator is added whether or not dian_hua2 is empty, and the same holds for
        // dian_hua3 below.
        pageStr = pageStr.Replace("{$dian_hua2}", " - "+huan_yuan_te_shu_fu_hao(reader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - "+huan_yuan_te_shu_fu_hao(reader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(reader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(reader["bie_an"].ToString()));
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(reader["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        
        // The page title becomes "申请友情链接," followed by the site name.
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti + "," + huan_yuan_te_shu_fu_hao(reader["wan_zhan_ming"].ToString()));
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(reader["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(reader["tong_ji_dai_ma"].ToString()));

        // Each of qq1 to qq3 becomes a chat link and status image on wpa.qq.com when set, or an
        // empty string when blank. Unlike the fields above, these values go into the markup
        // without huan_yuan_te_shu_fu_hao. The &#038; sequences are the HTML numeric entity for
        // '&' in the query strings.
        if (reader["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else 
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (reader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else 
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (reader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else 
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        string fu_wu_fan_wei = "";
        // The service-range block is wrapped in a div only when the column has text. Otherwise
        // {$fu_wu_fan_wei} is removed entirely.
        if (reader["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + reader["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);//服务范围
        // {$shuo_ming} gets the raw column value without the wrapper div.
        pageStr = pageStr.Replace("{$shuo_ming}", reader["fu_wu_fan_wei"].ToString());//服务范围

        reader.Close();
        reader.Dispose();
        // The shared helper's connection is closed after each reader, before the next query opens
        // it again.
        guang_li_yuan.OleDbHelper2.Close();

        
        
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("",5));
        // Breadcrumb. The four "../" steps climb to the site root from the URL depth this page is
        // served at, and the same prefix is used by every menu link below.
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a>  → " + biao_ti;
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);
        // Fixed context values for the three help menus. A sub-list is shown expanded only when
        // lan_mu_id equals its category number. A row is highlighted only when its id equals
        // wen_zhang_id. With "0" here, every sub-list starts hidden.
        string lan_mu_id = "0";
        string zi_lan_mu_id = "1";
        string css = "";
        string wen_zhang_id = "0";

        



        //开始生成经纪人帮助
        string jing_ji_ren_xuan_xiang = "<div id=\"a1002\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1002');\" onmouseover=\"yi_dao_shi_jian('1002');\" onmouseout=\"li_kai_shi_jian('1002');\" >";
        // Each menu uses three divs tied to one number, here 1002. The "a" div is the normal
        // heading, the "b" div is its hidden alternate, and the "c" div holds the sub-list. The
        // script handlers are passed that number.
        jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_w_d_link\">经纪人帮助</div>";
        jing_ji_ren_xuan_xiang += "</div>";
        jing_ji_ren_xuan_xiang += "<div id=\"b1002\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1002');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1002');\" ";
        jing_ji_ren_xuan_xiang += "onmouseout=\"li_kai_shi_jian('1002');\">";
        jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_b_d_link\">经纪人帮助</div>";
        jing_ji_ren_xuan_xiang += "</div>";
        if (lan_mu_id == "2")
        {
            jing_ji_ren_xuan_xiang += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            jing_ji_ren_xuan_xiang += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        // Category 2 rows, newest id first, become the links in this sub-list.
        sql = "select id,biao_ti from [gong_gao] where fen_lei = 2 order by id desc";
        OleDbDataReader reader2 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        int ii = 0;
        while (reader2.Read())
        {           
            if(wen_zhang_id==reader2["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            // Only the first row gets the b_z_z_x_z_l_m_xian class, and later rows get ..._xian2.
            // If there are no rows, the sub-list div is left empty.
            if (ii == 0)
            {
                // The title passes through ti_qu_zi_fu with 14 before it is placed in the link
                // text.
                jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../jin_ji_ren_bang_zhu/n" + reader2["id"].ToString() + "/'>" + ti_qu_zi_fu(reader2["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../jin_ji_ren_bang_zhu/n" + reader2["id"].ToString() + "/'>" + ti_qu_zi_fu(reader2["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            ii++;
        }
        reader2.Close();
        reader2.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        jing_ji_ren_xuan_xiang += "</div>";
        pageStr = pageStr.Replace("{$jing_ji_ren_xuan_xiang}", jing_ji_ren_xuan_xiang);


        //开始生成业主帮助
        string ye_zhu_xuan_xiang = "<div id=\"a1003\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1003');\" onmouseover=\"yi_dao_shi_jian('1003');\" onmouseout=\"li_kai_shi_jian('1003');\" >";
        ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_w_d_link\">业主帮助</div>";
        ye_zhu_xuan_xiang += "</div>";
        ye_zhu_xuan_xiang += "<div id=\"b1003\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1003');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1003');\" ";
        ye_zhu_xuan_xiang += "onmouseout=\"li_kai_shi_jian('1003');\">";
        ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_b_d_link\">业主帮助</div>";
        ye_zhu_xuan_xiang += "</div>";
        if (lan_mu_id == "3")
        {
            ye_zhu_xuan_xiang += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            ye_zhu_xuan_xiang += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        // Same construction as the menu above, for category 3 under the number 1003 and the
        // ye_zhu_bang_zhu path.
        sql = "select id,biao_ti from [gong_gao] where fen_lei = 3 order by id desc";
        OleDbDataReader reader3 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        int jj = 0;
        while (reader3.Read())
        {
            if (wen_zhang_id == reader3["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            if (jj == 0)
            {
                ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../ye_zhu_bang_zhu/n" + reader3["id"].ToString() + "/'>" + ti_qu_zi_fu(reader3["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../ye_zhu_bang_zhu/n" + reader3["id"].ToString() + "/'>" + ti_qu_zi_fu(reader3["biao_ti"].ToString(), 14) + "</a></div></div>";
            }

            jj++;
        }
        reader3.Close();
        reader3.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        ye_zhu_xuan_xiang += "</div>";
        pageStr = pageStr.Replace("{$ye_zhu_xuan_xiang}", ye_zhu_xuan_xiang);


        //开始生成网站说明
        string wang_zhan_shuo_ming = "<div id=\"a1004\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1004');\" onmouseover=\"yi_dao_shi_jian('1004');\" onmouseout=\"li_kai_shi_jian('1004');\" >";
        wang_zhan_shuo_ming += "<div class=\"b_z_z_x_w_d_link\">网站说明</div>";
        wang_zhan_shuo_ming += "</div>";
        wang_zhan_shuo_ming += "<div id=\"b1004\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1004');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1004');\" ";
        wang_zhan_shuo_ming += "onmouseout=\"li_kai_shi_jian('1004');\">";
        wang_zhan_shuo_ming += "<div class=\"b_z_z_x_b_d_link\">网站说明</div>";
        wang_zhan_shuo_ming += "</div>";
        if (lan_mu_id == "4")
        {
            wang_zhan_shuo_ming += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            wang_zhan_shuo_ming += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        // Same construction again, for category 4 under 1004, except that the first row also adds
        // a fixed 网站公告 link before it.
        sql = "select id,biao_ti from [gong_gao] where fen_lei = 4 order by id desc";
        OleDbDataReader reader4 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        int kk = 0;
        while (reader4.Read())
        {
            if (wen_zhang_id == reader4["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            if (kk == 0)
            {
                // With zi_lan_mu_id "1" and wen_zhang_id "0", the fixed link is highlighted unless
                // the first row's id is "0". When category 4 has no rows, the fixed link is not
                // emitted at all.
                if (zi_lan_mu_id == "1" && wen_zhang_id != reader4["id"].ToString())
                {                    
                    wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a style='color:#ff3300;'  href='../../../../gong_gao/'>网站公告</a></div></div>";
                }
                else
                {
                    wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a href='../../../../gong_gao/'>网站公告</a></div></div>";
                }
                wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../wang_zhan_shuo_ming/n" + reader4["id"].ToString() + "/'>" + ti_qu_zi_fu(reader4["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../wang_zhan_shuo_ming/n" + reader4["id"].ToString() + "/'>" + ti_qu_zi_fu(reader4["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            kk++;
        }
        reader4.Close();
        reader4.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        wang_zhan_shuo_ming += "</div>";
        pageStr = pageStr.Replace("{$wang_zhan_shuo_ming}", wang_zhan_shuo_ming);


        //提交有情连接
        if (xing_wei == "ti_jiao_you_qing_lian_jie")
        {
            string link_ming = Request.Form["link_ming"];
            string link_url = Request.Form["link_url"];
            string tu_pian_url = Request.Form["tu_pian_url"];
            string dian_hua = Request.Form["dian_hua"];
            string qq = Request.Form["qq"];
            string yan_zheng_ma = Request.Form["yan_zheng_ma"];
            // A missing form field becomes "无", so it can only match a session value equal to that
            // text.
            if (yan_zheng_ma == null)
            {
                yan_zheng_ma = "无";
            }
            // If no code is held in the session, the user gets the same alert and the tiao_zhuan()
            // result as for a wrong code, and nothing is inserted.
            if (Session["yan_zheng_ma"] == null)
            {
                return "<script> alert('请输入验证码'); </script>" + tiao_zhuan();
            }
            if (yan_zheng_ma != Session["yan_zheng_ma"].ToString())
            {
                return "<script> alert('请输入验证码'); </script>" + tiao_zhuan();
            }


            // Removing the code once it matches means a second post needs a new code.
            Session.Remove("yan_zheng_ma");
            string lian_jie_lei_xing = "0";//文字链接为零
            // A non-empty image URL marks the entry as an image link (1). Otherwise it stays a
            // text link (0).
            if (tu_pian_url != "" && tu_pian_url != null)//从前台的图片地址那里表取链接类型
            {
                lian_jie_lei_xing = "1";//图片链接为1
            }
            // The date is stored as text with unpadded parts, so month 3 and day 5 give 3月5日. A
            // null form field passed through sql_zhuan_yi stays null, and concatenating null
            // yields nothing, so that column gets ''.
            sql = "insert into [link](link_ming,link_url,tu_pian_url,fa_bu_shi_jian,lian_jie_lei_xing,dian_hua,qq) values('" + sql_zhuan_yi(link_ming) + "','" + sql_zhuan_yi(link_url) + "','" + sql_zhuan_yi(tu_pian_url) + "','" + time.Year + "年" + time.Month + "月" + time.Day + "日','" + lian_jie_lei_xing + "','" + sql_zhuan_yi(dian_hua) + "','" + sql_zhuan_yi(qq) + "')";
            guang_li_yuan.OleDbHelper2.ExecuteCmd(sql);
            // On success the page shows an alert, and the meta refresh then sends the browser to
            // Default.aspx with no delay.
            return "<script> alert('提交成功'); </script><meta http-equiv=refresh content='0;URL=Default.aspx'>";
        }


        // On this page the notice title, date and link rows are blanked, and the centre area shows
        // the link form template instead.
        pageStr = pageStr.Replace("{$gong_gao_biao_ti}", ""); //公告标题
        pageStr = pageStr.Replace("{$fa_bu_gong_gao_shi_jian}", "");
        pageStr = pageStr.Replace("{$gong_gao_nei_rong}", mo_ban_nei_rong); //公告内容   中央


        pageStr = pageStr.Replace("{$tu_pian_link_hang}", ""); //图片链接         
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", ""); //文字链接       



        // Host of the current request. When the page is rebuilt through zhu_kong, this value is
        // stored in the cached file too.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

        


        pageStr += fang_dao_ban("no","yes");
        return pageStr;
    }

    //转义SQL字符串中的单引号
    private static string sql_zhuan_yi(string zhi)
    {
        // Doubles each single quote so a value can sit inside a quoted SQL literal, so it's
        // becomes it''s. Null is returned unchanged.
        return zhi == null ? null : zhi.Replace("'", "''");
    }
}
