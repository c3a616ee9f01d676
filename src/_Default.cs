/*
 * Builds the site's home page as a static file. shou_ye joins a header, a body and a footer
 * template from the mo_ban folder and fills each {$name} placeholder with HTML built from OleDb
 * queries: site settings, ads, featured listings, recent deals, price chart data, a region
 * ranking, notices and links. It writes the result to Default.html at the root. Partway through,
 * it calls sheng_cheng_xuan_xiang, which fills a separate menu template with region options and
 * listing counts and writes that as its own file. Both methods share the fo file helper, and
 * shou_ye uses the pageStr field as its working buffer, so one instance should not run two builds
 * at once.
 */
using CBF.Common;
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using apackage.package.onestr;

/// <summary>
/// Page generator based on PublicClass. html_bian_ma is declared here; the other helpers it calls,
/// such as ti_qu_zi_fu and shi_jian_mu_lu, and the per-table OleDb helpers are reached through
/// PublicClass or the imported namespaces.
/// </summary>
public class _Default : PublicClass
{
    /// <summary>
    /// 分类ID
    /// </summary>
    public string _fen_lei_id;
    /// <summary>
    /// Wraps _fen_lei_id. shou_ye sets it to empty and passes it to re_men_sou_suo.
    /// </summary>
    public string fen_lei_id
    {
        get { return _fen_lei_id; }
        set { _fen_lei_id = value; }
    }
    /// <summary>
    /// File helper shared by both methods for every template read and output write; each path is
    /// given as a relative folder string plus a file name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Working buffer for shou_ye. It is reassigned from the header template at the start of each
    /// build, so content from an earlier call does not carry into the next page, and at the end it
    /// is overwritten with "ok".
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// 首页生成
    /// </summary>
    /// <returns></returns>
    public string shou_ye()
    {
        //分类
        p_z_fen_lei = fo.readOneFile("\\mo_ban\\pei_zhi\\", "fen_lei.txt");
        // Loads the category configuration into the inherited p_z_fen_lei before any template
        // work, then clears the category id that the search block below receives.
        fen_lei_id = "";

        //取模板       
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");       
        pageStr += fo.readOneFile("\\mo_ban\\shou_ye\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        // Top navigation gets an empty argument, and the hot-search block gets the cleared
        // category and the number 5.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo(fen_lei_id, 5));

        //基础信息
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Site settings live in a single row with id 1. The result of Read() is not checked, so
        // that row must exist before the column reads below.
        OleDbDataReader myreader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        myreader.Read();
        // Each stored setting passes through huan_yuan_te_shu_fu_hao before it replaces its
        // placeholder; column and token names match, except wan_zhan_ming, which fills
        // {$wang_zhan_ming}.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(myreader["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(myreader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(myreader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(myreader["dian_hua1"].ToString()));
        // The " - " separator is added even when dian_hua2 or dian_hua3 is empty, so an empty
        // number still renders as " - ".
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(myreader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(myreader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(myreader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(myreader["bie_an"].ToString()));
        // Kept in a local because the QQ link alt and title text below reuse the site name.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(myreader["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        // The page title is a fixed string rather than a stored setting.
        pageStr = pageStr.Replace("{$biao_ti}", "上海二手房，上海租房，上海小区，上海专业房产网站");
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(myreader["gong_zuo_shi_jian"].ToString()));
        // The statistics snippet goes through the same helper as the other settings before it is
        // placed in the page.
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(myreader["tong_ji_dai_ma"].ToString()));

        //qq
        if (myreader["qq1"].ToString() != "")
        {
            // A non-empty qq1 becomes a wpa.qq.com chat link plus a status image, with the number
            // in both URLs; &#038; is the HTML entity for & inside the href. An empty value
            // removes the token entirely.
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myreader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myreader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        // Same rule as qq1 for the second number: a link when set, nothing when empty.
        if (myreader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myreader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myreader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        // Same rule for the third number.
        if (myreader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myreader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myreader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        //服务范围
        string fu_wu_fan_wei = "";

        // The service range is wrapped in a di_nei_rong div with its label only when the value is
        // present; an empty value leaves nothing.
        if (myreader["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + myreader["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        // {$shuo_ming} takes the raw column, without the div wrapper and without the
        // huan_yuan_te_shu_fu_hao pass used for the other settings, and is filled even when empty.
        pageStr = pageStr.Replace("{$shuo_ming}", myreader["fu_wu_fan_wei"].ToString());

        // The settings reader is closed and the helper's Close() is called before the next query;
        // guang_li_yuan.OleDbHelper2 is used again for notices and links near the end.
        myreader.Close();
        myreader.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        //广告              
        string you_bian_guang_gao = "";
        // Ads with guang_gao_wei_zhi 4 fill {$you_bian_guang_gao}. Only the first returned row is
        // used, because the read is an if, not a loop.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 4";
        OleDbDataReader myreader2 = guang_gao.OleDbHelper13.GetDataReader(sql);

        if (myreader2.Read())
        {
            // Images are taken from admin/guang_gao_guang_li/up/ImgUpload by the stored file name
            // and drawn at 253 by 82.
            you_bian_guang_gao = you_bian_guang_gao + "<div class=\"z_y_tao2\"><a href=\"" + myreader2["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + myreader2["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + myreader2["guang_gao_gif"].ToString() + "\" alt=\"" + myreader2["guang_gao_ming"].ToString() + "\" width=\"253\" height=\"82\" border=\"0\"></a></div>";
        }
        myreader2.Close();
        myreader2.Dispose();
        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$you_bian_guang_gao}", you_bian_guang_gao);

        string di_bu_guang_gao = "";
        int gg = 0;
        // Ads with guang_gao_wei_zhi 3 fill {$di_bu_guang_gao}, each drawn at 131 by 116.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 3";
        myreader2 = guang_gao.OleDbHelper13.GetDataReader(sql);

        while (myreader2.Read())
        {
            // The first ad gets class z_g_g_lie1 and each later one z_g_g_lie2.
            if (gg == 0)
            {
                di_bu_guang_gao = di_bu_guang_gao + "<div class=\"z_g_g_lie1\"><a href=\"" + myreader2["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + myreader2["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + myreader2["guang_gao_gif"].ToString() + "\" alt=\"" + myreader2["guang_gao_ming"].ToString() + "\" width=\"131\" height=\"116\" border=\"0\"></a></div>";
            }
            else
            {
                di_bu_guang_gao = di_bu_guang_gao + "<div class=\"z_g_g_lie2\"><a href=\"" + myreader2["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + myreader2["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + myreader2["guang_gao_gif"].ToString() + "\" alt=\"" + myreader2["guang_gao_ming"].ToString() + "\" width=\"131\" height=\"116\" border=\"0\"></a></div>";
            }

            gg++;
            // This query has no top clause, so the counter is what stops the loop after the fifth
            // ad; an empty result replaces the token with "".
            if (gg == 5) break;
        }
        myreader2.Close();
        myreader2.Dispose();

        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$di_bu_guang_gao}", di_bu_guang_gao); 

        //热门店铺   
        string re_men_dian_pu = "<div class=\"z_y_d_p_p_h_xia\">";
        var dq = DateTime.Now;
        // The day of the year (1 to 366) drives the store filter. The same dq is used later for
        // the price year and month, so the whole page uses one clock reading.
        int ri = dq.DayOfYear;

        string tou_xiang = "";

        // Example: on day 100 the threshold is 92, so only stores whose
        // shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian exceeds 92 qualify. Early in January
        // the threshold is negative: day 3 gives -5.
        int wei_ri = ri - 8;
        // Selects users of type 2 that pass the day filter, taking the top six by
        // yi_xing_qi_dian_ji descending; the threshold number is appended directly into the SQL
        // text.
        sql = "select top 6 id,xing_ming,tou_xiang from [yong_hu] where yong_hu_lei_xing = 2 and shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian > " + wei_ri + " order by yi_xing_qi_dian_ji desc";
        myreader2 = yong_hu.OleDbHelper5.GetDataReader(sql);
        int hh = 0;
        while (myreader2.Read())
        {
            // An empty tou_xiang column falls back to tu_pian/wu_tu.gif; otherwise the file comes
            // from yong_hu/tou_xiang. The same tou_xiang variable is reused below as the picture
            // path for listings.
            if (myreader2["tou_xiang"].ToString() == "")
            {
                tou_xiang = "../../../../tu_pian/wu_tu.gif";
            }
            else
            {
                tou_xiang = "../../../../yong_hu/tou_xiang/" + myreader2["tou_xiang"].ToString();
            }
            re_men_dian_pu = re_men_dian_pu + "<div class=\"z_y_d_p_p_h_x_lie\">";

            re_men_dian_pu = re_men_dian_pu + "<div class=\"z_y_d_p_p_h_x_l_shang\"><a href='../../../dp/?id=" + myreader2["id"].ToString() + "' ><img width=55 height=55 border=0 ";
            re_men_dian_pu = re_men_dian_pu + "src='" + tou_xiang + "' /></a></div>";

            // Store names go through html_bian_ma before being written as link text; ids are
            // written into the dp link as read.
            re_men_dian_pu = re_men_dian_pu + "<div class=\"z_y_d_p_p_h_x_l_xia\"><a href='../../../dp/?id=" + myreader2["id"].ToString() + "'>" + html_bian_ma(myreader2["xing_ming"].ToString()) + "</a></div>";
            re_men_dian_pu = re_men_dian_pu + "</div>";

            // After the third store, the current z_y_d_p_p_h_xia row is closed and a new one
            // opened, so six stores render as two rows of three.
            if (hh == 2)
            {
                re_men_dian_pu = re_men_dian_pu + "</div><div class=\"z_y_d_p_p_h_xia\">";
            }
            hh++;
        }
        // Closes whichever row is open. With no stores the block is one empty row div; with
        // exactly three stores, the row opened after the third one is closed empty.
        re_men_dian_pu = re_men_dian_pu + "</div>";

        myreader2.Close();
        myreader2.Dispose();
        yong_hu.OleDbHelper5.Close();

        pageStr = pageStr.Replace("{$re_men_dian_pu}", re_men_dian_pu);

        //今日推荐二手房            
        string jin_ri_tui_jian_er_shou_fang = "";
        string qu_yu_ming = "";

        // Selects recommended resale listings (tui_jian = 1), newest recommendation first, five at
        // most.
        sql = "select top 5 id,biao_ti,xian_id,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian from [er_shou_fang] where tui_jian = 1 order by tui_jian_shi_jian desc";
        myreader2 = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        int s = 0;
        while (myreader2.Read())
        {
            // For each listing, the region name is fetched by xian_id. Read() is not checked here
            // either, so every xian_id is expected to match a qu_yu row.
            sql = "select qu_yu_ming from [qu_yu] where id = " + myreader2["xian_id"].ToString();
            OleDbDataReader myreader3 = qu_yu.OleDbHelper4.GetDataReader(sql);
            myreader3.Read();
            qu_yu_ming = myreader3["qu_yu_ming"].ToString();
            myreader3.Close();
            myreader3.Dispose();
            qu_yu.OleDbHelper4.Close();
            //取图片

            sql = "select top 1 wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + myreader2["id"].ToString();

            // If the listing has a picture row, its path is built from shi_jian through
            // shi_jian_mu_lu plus the file name; with no picture, the shared placeholder image is
            // used.
            OleDbDataReader myreader4 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);

            if (myreader4.Read())
            {
                tou_xiang = "../../../../esf/tu_pian" + shi_jian_mu_lu(myreader4["shi_jian"].ToString()) + myreader4["wen_jian_ming"].ToString();
            }
            else
            {
                tou_xiang = "../../../../tu_pian/wu_tu.gif";
            }
            myreader4.Close();
            myreader4.Dispose();
            esf_tu_pian.OleDbHelper12.Close();

            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "<div class=\"j_r_t_j_x_nei_rong\">";
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "<div class=\"j_r_t_j_x_n_r_tu_pian\">";
            // Listing pages live under esf, in a folder that shi_jian_mu_lu derives from
            // fa_bu_shi_jian, named by id with .html. The same URL is used for the image link and
            // the title link.
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "<a href='../../../../esf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target='_blank' title='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "'><img alt='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "' ";
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "style='width:119px;height:100px;padding:3px;margin:1px;border:0px solid #ccc' ";
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "src='" + tou_xiang + "' /></a>";
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "</div>";

            // The visible title is shortened with ti_qu_zi_fu(…, 6) before encoding, while the
            // full title goes into the title attribute; the region name is shown in square
            // brackets without encoding.
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "<div class=\"j_r_t_j_x_n_r_biao_ti1\">[" + qu_yu_ming + "]<a href='../../../../esf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target='_blank' title='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "'>" + html_bian_ma(ti_qu_zi_fu(myreader2["biao_ti"].ToString(), 6)) + "</a></div>";
            // Rooms, halls, area and price in 万 are written exactly as stored, with no formatting.
            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "<div class=\"j_r_t_j_x_n_r_biao_ti2\">" + myreader2["shi"].ToString() + "室" + myreader2["ting"].ToString() + "厅 " + myreader2["mian_ji"].ToString() + "㎡ " + myreader2["shou_jia"].ToString() + "万</div>";

            jin_ri_tui_jian_er_shou_fang = jin_ri_tui_jian_er_shou_fang + "</div>";

            s++;
            // The break at five matches the top 5 in the query.
            if (s == 5) break;
        }

        myreader2.Close();
        myreader2.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        pageStr = pageStr.Replace("{$jin_ri_tui_jian_er_shou_fang}", jin_ri_tui_jian_er_shou_fang);

        //今日推荐租房
        string jin_ri_tui_jian_zu_fang = "";

        // Rentals use the same layout as resale listings but read shi_yong_mian_ji and the rent
        // fields from zu_fang, and take pictures from zf_tu_pian.
        sql = "select top 5 id,biao_ti,xian_id,shi,ting,shi_yong_mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian from [zu_fang] where tui_jian = 1 order by tui_jian_shi_jian desc";
        myreader2 = zu_fang.OleDbHelper7.GetDataReader(sql);
        int x = 0;
        while (myreader2.Read())
        {
            sql = "select qu_yu_ming from [qu_yu] where id = " + myreader2["xian_id"].ToString();
            OleDbDataReader myreader3 = qu_yu.OleDbHelper4.GetDataReader(sql);
            myreader3.Read();
            qu_yu_ming = myreader3["qu_yu_ming"].ToString();
            myreader3.Close();
            myreader3.Dispose();
            qu_yu.OleDbHelper4.Close();
            //取图片

            sql = "select top 1 wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + myreader2["id"].ToString();
            // Rental pictures come from zf/tu_pian, with the same date-folder rule and placeholder
            // fallback as resale pictures.
            OleDbDataReader myreader4 = zf_tu_pian.OleDbHelper19.GetDataReader(sql);

            if (myreader4.Read())
            {
                tou_xiang = "../../../../zf/tu_pian" + shi_jian_mu_lu(myreader4["shi_jian"].ToString()) + myreader4["wen_jian_ming"].ToString();
            }
            else
            {
                tou_xiang = "../../../../tu_pian/wu_tu.gif";
            }
            myreader4.Close();
            myreader4.Dispose();
            zf_tu_pian.OleDbHelper19.Close();


            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "<div class=\"j_r_t_j_x_nei_rong\">";
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "<div class=\"j_r_t_j_x_n_r_tu_pian\">";
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "<a href='../../../../zf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target='_blank' title='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "'><img alt='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "' ";
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "style='width:119px;height:100px;padding:3px;margin:1px;border:0px solid #ccc' ";
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "src='" + tou_xiang + "' /></a>";
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "</div>";

            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "<div class=\"j_r_t_j_x_n_r_biao_ti1\">[" + qu_yu_ming + "]<a href='../../../../zf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target='_blank' title='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "'>" + html_bian_ma(ti_qu_zi_fu(myreader2["biao_ti"].ToString(), 6)) + "</a></div>";
            // The rent figure is followed by whatever zhu_jin_dan_wei returns for the stored
            // zu_jin_dan_wei value.
            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "<div class=\"j_r_t_j_x_n_r_biao_ti2\">" + myreader2["shi"].ToString() + "室" + myreader2["ting"].ToString() + "厅 " + myreader2["shi_yong_mian_ji"].ToString() + "㎡ " + myreader2["zu_jin"].ToString() + zhu_jin_dan_wei(myreader2["zu_jin_dan_wei"].ToString()) + "</div>";

            jin_ri_tui_jian_zu_fang = jin_ri_tui_jian_zu_fang + "</div>";

            x++;
            if (x == 5) break;
        }

        myreader2.Close();
        myreader2.Dispose();
        zu_fang.OleDbHelper7.Close();

        pageStr = pageStr.Replace("{$jin_ri_tui_jian_zu_fang}", jin_ri_tui_jian_zu_fang);

        //最新成交
        string zui_xin_cheng_jiao = "";
        // Closed deals are resale listings with shi_fou_cheng_jiao = 1 and shi_fou_shang_chu = 0,
        // latest cheng_jiao_shi_jian first, five at most.
        sql = "select top 5 id,biao_ti,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,fa_bu_yong_hu_id,mai_jia_id from [er_shou_fang] where shi_fou_cheng_jiao = 1 and shi_fou_shang_chu = 0 order by cheng_jiao_shi_jian desc";
        myreader2 = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        int hhh = 0;
        while (myreader2.Read())
        {
            //取图片
            sql = "select top 1 wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + myreader2["id"].ToString();
            // Uses the same picture rule as the recommended resale block, but the image is drawn
            // at 54 by 72.
            OleDbDataReader myreader4 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);

            if (myreader4.Read())
            {
                tou_xiang = "../../../../esf/tu_pian" + shi_jian_mu_lu(myreader4["shi_jian"].ToString()) + myreader4["wen_jian_ming"].ToString();
            }
            else
            {
                tou_xiang = "../../../../tu_pian/wu_tu.gif";
            }
            myreader4.Close();
            myreader4.Dispose();
            esf_tu_pian.OleDbHelper12.Close();

            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_xia\">";

            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_zuo\">";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_z_nei\">";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<a href='../../../../esf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target=\"_blank\"><img alt='" + html_bian_ma(myreader2["biao_ti"].ToString()) + "' ";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "style='width:54px;height:72px;padding:3px;margin:1px;border:0px solid #ccc' src='" + tou_xiang + "' /></a>";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "</div>";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "</div>";

            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_you\">";
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\"><a href='../../../../esf" + shi_jian_mu_lu(myreader2["fa_bu_shi_jian"].ToString()) + myreader2["id"].ToString() + ".html' target=\"_blank\">" + html_bian_ma(ti_qu_zi_fu(myreader2["biao_ti"].ToString(), 7)) + "</a> " + myreader2["shi"].ToString() + "室" + myreader2["ting"].ToString() + "厅</div>";
            // The price line is cut by ti_qu_zi_fu to 12 including its label and, unlike the other
            // lines, is not HTML-encoded.
            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\">" + ti_qu_zi_fu("成交价：" + myreader2["shou_jia"].ToString() + "万", 12) + "</div>";

            // The buyer is looked up by mai_jia_id; a missing user yields the fixed text "买家：不详"
            // instead of an error.
            sql = "select id,xing_ming from [yong_hu] where id = " + myreader2["mai_jia_id"].ToString();
            OleDbDataReader myreader3 = yong_hu.OleDbHelper5.GetDataReader(sql);
            if (myreader3.Read())
            {
                zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\">" + html_bian_ma(ti_qu_zi_fu("买家：" + myreader3["xing_ming"].ToString(), 12)) + "</div>";
            }
            else
            {
                zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\">买家：不详</div>";
            }

            myreader3.Close();
            myreader3.Dispose();
            yong_hu.OleDbHelper5.Close();

            // Shows the first ping_lun row written by that buyer about this listing; if none
            // exists, "客户评价：无" is shown.
            sql = "select nei_rong from [ping_lun] where yong_hu_id = " + myreader2["mai_jia_id"].ToString() + " and xin_xi_id = " + myreader2["id"].ToString();
            myreader3 = ping_lun.OleDbHelper8.GetDataReader(sql);
            if (myreader3.Read())
            {
                zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\">" + html_bian_ma(ti_qu_zi_fu("客户评价：" + myreader3["nei_rong"].ToString(), 12)) + "</div>";
            }
            else
            {
                zui_xin_cheng_jiao = zui_xin_cheng_jiao + "<div class=\"z_y_x_c_j_f_y_x_y_hang\">客户评价：无</div>";
            }

            myreader3.Close();
            myreader3.Dispose();
            ping_lun.OleDbHelper8.Close();


            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "</div>";

            zui_xin_cheng_jiao = zui_xin_cheng_jiao + "</div>";

            hhh++;
            if (hhh == 5) break;
        }
        myreader2.Close();
        myreader2.Dispose();
        er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$zui_xin_cheng_jiao}", zui_xin_cheng_jiao);

        //房价
        int jin_nian = dq.Year;
        // Checks whether any price row exists for the current year. If not, the chart falls back
        // to the previous year, for example early in a new year before its first entry.
        sql = "select ping_jun_fang_jia from [fang_jia] where nian_fen = " + jin_nian;
        myreader2 = fang_jia.OleDbHelper9.GetDataReader(sql);
        if (!myreader2.Read())
        {
            jin_nian = jin_nian - 1;
        }

        myreader2.Close();
        myreader2.Dispose();
        fang_jia.OleDbHelper9.Close();

        int zheng_zhou_zhi = 0;//整数轴值

        int zui_xiao_te_dian = 0;//最小点值
        int te_dian_ying_jian_ju = 0;//特点映间距
        //最小值和最大值
        sql = "select ping_jun_fang_jia from [fang_jia] where nian_fen = " + jin_nian + " order by ping_jun_fang_jia asc";
        // Sorted ascending and read to the end, so zheng_zhou_zhi ends as the year's highest
        // average price; with no rows it stays 0.
        myreader2 = fang_jia.OleDbHelper9.GetDataReader(sql);

        while (myreader2.Read())
        {
            zheng_zhou_zhi = Convert.ToInt32(myreader2["ping_jun_fang_jia"].ToString());
        }
        myreader2.Close();
        myreader2.Dispose();
        fang_jia.OleDbHelper9.Close();

        sql = "select ping_jun_fang_jia from [fang_jia] where nian_fen = " + jin_nian + " order by ping_jun_fang_jia desc";
        // Sorted descending and read to the end, so zui_xiao_te_dian ends as the lowest price;
        // with no rows it also stays 0.
        myreader2 = fang_jia.OleDbHelper9.GetDataReader(sql);
        while (myreader2.Read())
        {
            zui_xiao_te_dian = Convert.ToInt32(myreader2["ping_jun_fang_jia"].ToString());
        }
        myreader2.Close();
        myreader2.Dispose();
        fang_jia.OleDbHelper9.Close();

        int shu_ju_liang = 6;

        // Step between the six axis labels, using integer division: a maximum of 30000 and a
        // minimum of 20000 give (30000 - 20000) / 5 = 2000.
        te_dian_ying_jian_ju = (zheng_zhou_zhi - zui_xiao_te_dian) / (shu_ju_liang - 1);

        string[] jing_dian = new string[shu_ju_liang];
        // Labels count down from the maximum by the step: 30000, 28000, 26000, 24000, 22000,
        // 20000. When the difference is not a multiple of five, the last label stays above the
        // minimum: 30003 and 20000 give step 2000 and a last label of 20003.
        for (int n = 0; n < shu_ju_liang; n++)
        {
            if (n == 0)
                jing_dian[n] = zheng_zhou_zhi.ToString();
            else
                jing_dian[n] = (Convert.ToInt32(jing_dian[n - 1]) - te_dian_ying_jian_ju).ToString();
        }
        sql = "select yue_fen,ping_jun_fang_jia from [fang_jia] where nian_fen = " + jin_nian + " order by yue_fen asc";
        // Loads all months of the chosen year at once, in month order, into a DataTable.
        DataTable dt = fang_jia.OleDbHelper9.GetDataSet(sql).Tables[0];

        int shu_ju_jie_shu = dt.Rows.Count;
        int yue_shu = 6;
        int xia_biao = 0;

        // The window is six months ending at the current month, but the end is never earlier than
        // June, so the window never starts before January. March gives months 1 to 6; October
        // gives 5 to 10.
        int dang_qian_yue_fen = dq.Month;
        int jie_shu_yue_fen = dang_qian_yue_fen;
        if (dang_qian_yue_fen < yue_shu)
        {
            jie_shu_yue_fen = yue_shu;
        }

        int kai_shi_yue_fen = jie_shu_yue_fen - (yue_shu - 1);
        string[] fang_jia_1 = new string[yue_shu];
        string[] fang_jia_2 = new string[yue_shu];
        string[] yue_fen = new string[yue_shu];
        for (int i = 0; i < shu_ju_jie_shu; i++)
        {
            // Keeps only rows whose yue_fen falls inside the window, up to six. Slots for months
            // with no row stay null at the end of the arrays.
            if (jie_shu_yue_fen >= Convert.ToInt32(dt.Rows[i]["yue_fen"].ToString())
                && kai_shi_yue_fen <= Convert.ToInt32(dt.Rows[i]["yue_fen"].ToString()))
            {
                // fang_jia_1 holds the raw price and fang_jia_2 the amount above the minimum, so
                // 24000 with a minimum of 20000 gives 4000; yue_fen holds labels such as "3月".
                // Price strings must parse as whole numbers for Convert.ToInt32.
                fang_jia_1[xia_biao] = Convert.ToInt32(dt.Rows[i]["ping_jun_fang_jia"].ToString()).ToString();
                fang_jia_2[xia_biao] = (Convert.ToInt32(dt.Rows[i]["ping_jun_fang_jia"].ToString()) - zui_xiao_te_dian).ToString();
                yue_fen[xia_biao] = dt.Rows[i]["yue_fen"].ToString() + "月";
                xia_biao++;
                if (yue_shu == xia_biao) break;
            }
        }
        dt.Dispose();
        fang_jia.OleDbHelper9.Close();
        string url = "tu_pian\\qu_xian_tu.gif";
        Info myinfo = new Info();
        // The three month-aligned arrays, the axis labels, the step and the path
        // tu_pian\qu_xian_tu.gif are handed to Info.CreateImage; no page placeholder is replaced
        // for the chart here.
        myinfo.CreateImage(fang_jia_1, fang_jia_2, yue_fen, jing_dian, url, te_dian_ying_jian_ju);

        //片区排名
        string qu_yu_pai_ming = "";
        // Takes the first seven regions with a parent (shang_ji_qu_yu_id > 0), ordered by
        // er_shou_fang descending; each row links to the resale and rental lists filtered by the
        // region and its parent.
        sql = "select id,shang_ji_qu_yu_id,qu_yu_ming,er_shou_fang,zu_fang from [qu_yu] where shang_ji_qu_yu_id > 0 order by er_shou_fang desc";

        OleDbDataReader myreader5 = qu_yu.OleDbHelper4.GetDataReader(sql);
        int jj = 0;
        while (myreader5.Read())
        {
            qu_yu_pai_ming = qu_yu_pai_ming + "<div class=\"z_q_x_t_you\">";
            qu_yu_pai_ming = qu_yu_pai_ming + "<div class=\"z_q_x_t_you1b\">" + ti_qu_zi_fu(myreader5["qu_yu_ming"].ToString(), 4) + "</div>";
            qu_yu_pai_ming = qu_yu_pai_ming + "<div class=\"z_q_x_t_you2b\"><a href=\"../../../esf/?zhen_id=" + myreader5["id"].ToString() + "&xian_id=" + myreader5["shang_ji_qu_yu_id"].ToString() + "\" >" + ti_qu_zi_fu(myreader5["er_shou_fang"].ToString(), 6) + "套</a></div>";
            qu_yu_pai_ming = qu_yu_pai_ming + "<div class=\"z_q_x_t_you3b\"><a href=\"../../../zf/?zhen_id=" + myreader5["id"].ToString() + "&xian_id=" + myreader5["shang_ji_qu_yu_id"].ToString() + "\" >" + ti_qu_zi_fu(myreader5["zu_fang"].ToString(), 6) + "套</a></div>";
            qu_yu_pai_ming = qu_yu_pai_ming + "</div>";
            jj++;
            if (jj == 7) break;
        }

        myreader5.Close();
        myreader5.Dispose();
        qu_yu.OleDbHelper4.Close();

        pageStr = pageStr.Replace("{$qu_yu_pai_ming}", qu_yu_pai_ming);

        //网站公告
        string wang_zhan_gong_gao = "";
        // Notices with fen_lei 1, newest id first, six at most; titles are inserted without
        // encoding.
        sql = "select id,biao_ti,nei_rong from [gong_gao] where fen_lei = 1 order by id desc";
        myreader5 = null;
        myreader5 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        int j = 0;
        while (myreader5.Read())
        {
            wang_zhan_gong_gao = wang_zhan_gong_gao + "<div class=\"z_y_g_g_x_hang\"><a href=\"../../../../gong_gao/n" + myreader5["id"].ToString() + "/\">" + myreader5["biao_ti"].ToString() + "</a></div>";
            j++;
            if (j == 6) break;
        }
        myreader5.Close();
        myreader5.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        pageStr = pageStr.Replace("{$wang_zhan_gong_gao}", wang_zhan_gong_gao);
        //文字连接
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        OleDbDataReader myreader6 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        // Text links are laid out in di_nei_rong rows, with the row length measured by the
        // characters of the link names.
        string wen_zi_link_hang = "<div class=\"di_nei_rong\">";

        string wen_zi_link_hang_ge = "";
        int h2 = 0;
        while (myreader6.Read())
        {
            // The length test runs before a link is added, so a row closes only once its names
            // already exceed 60 characters and can run past that; the count then restarts for the
            // new row.
            if (wen_zi_link_hang_ge.Length > 60)
            {
                wen_zi_link_hang = wen_zi_link_hang + "</div><div class=\"di_nei_rong\">";
                wen_zi_link_hang_ge = "";
            }

            // Only the very first link carries class you_qing_link1 and the "友情链接：" label; every
            // later one uses you_qing_link, including the first link of a new row.
            if (h2 == 0)
                wen_zi_link_hang = wen_zi_link_hang + "<div class=\"you_qing_link1\">友情链接：";
            else
                wen_zi_link_hang = wen_zi_link_hang + "<div class=\"you_qing_link\">";

            wen_zi_link_hang_ge = wen_zi_link_hang_ge + myreader6["link_ming"].ToString();
            wen_zi_link_hang = wen_zi_link_hang + "<a href=\"" + myreader6["link_url"].ToString() + "\" target=\"_blank\">" + myreader6["link_ming"].ToString() + "</a></div>";

            h2++;
        }

        myreader6.Close();
        myreader6.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        wen_zi_link_hang = wen_zi_link_hang + "</div>";
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);

        //图片连接              
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        myreader6 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        string tu_pian_link_hang = "<div class=\"di_nei_rong\">";
        int h = 0;
        while (myreader6.Read())
        {
            if (h == 0)
            {
                tu_pian_link_hang = tu_pian_link_hang + "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_link_hang = tu_pian_link_hang + "<div class=\"you_qing_link\">";
            }

            // At most nine image links are written; the count is checked at the start of the tenth
            // row.
            if (h == 9) break;

            tu_pian_link_hang = tu_pian_link_hang + "<a href=\"" + myreader6["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + myreader6["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + myreader6["link_ming"].ToString() + "\"></a></div>";
            h++;
        }

        myreader6.Close();
        myreader6.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        tu_pian_link_hang = tu_pian_link_hang + "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);

        // Removes a wrapper left empty, for example when a link query returns no rows and its
        // block is only an opening and a closing di_nei_rong div.
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");

        //生成悬浮菜单选项
        sheng_cheng_xuan_xiang();

        // The menu file is regenerated just before this line, and its true result is not checked.
        // The domain placeholder uses the host of the current request, so shou_ye must run where
        // HttpContext.Current is set.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

        // The output of fang_dao_ban("no", "yes") is appended after the whole page, past the
        // footer template.
        pageStr += fang_dao_ban("no", "yes");

        // The finished page overwrites Default.html in the site root; an exception in any earlier
        // step ends the build before this write.
        fo.writeOneFile("\\", "Default.html", pageStr);

        // The caller receives "ok" rather than the HTML, and the buffer is reused to hold it.
        pageStr = "ok";

        return pageStr;
    }




    /// <summary>
    /// 生成悬浮菜单选项
    /// </summary>
    public bool sheng_cheng_xuan_xiang()
    {
        //取模板       
        string pageStrwj = fo.readOneFile("\\mo_ban\\qi_ta\\cai_dan\\", "mo_ban_shou_ye_cai_dan.html");
        //片区选项
        string qu_yu_xuan_xiang = "";

        //第 1 级
        string sql = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
        // Builds the floating menu from mo_ban_shou_ye_cai_dan.html. Top-level regions
        // (shang_ji_qu_yu_id = 0) become clickable divs, every child region becomes a JavaScript
        // qyarray entry, and the current resale and rental counts are added. The result is written
        // to shou_ye_cai_dan.html in the same folder.
        OleDbDataReader myreader = qu_yu.OleDbHelper4.GetDataReader(sql);

        while (myreader.Read())
        {
            // Each div's onclick sets selqy's text to the region name, resets selbk to "选择版块",
            // clears qy and then sets it to the region id, clears bankuan, hides qypanel, and
            // calls getbankuan with the name; names go into these JavaScript strings unescaped.
            qu_yu_xuan_xiang = qu_yu_xuan_xiang + "<div class=\"ssdiv_elementarea\" onclick=\"document.getElementById('selqy').innerText='" + myreader["qu_yu_ming"].ToString() + "';document.getElementById('selbk').innerText='选择版块';";
            qu_yu_xuan_xiang = qu_yu_xuan_xiang + "document.getElementById('qy').value='';document.getElementById('bankuan').value='';document.getElementById('qy').value=" + myreader["id"].ToString() + ";";
            qu_yu_xuan_xiang = qu_yu_xuan_xiang + "document.getElementById('qypanel').style.display='none';getbankuan('" + myreader["qu_yu_ming"].ToString() + "');\">&nbsp;";
            // The long run of spaces after each div is part of the output text.
            qu_yu_xuan_xiang = qu_yu_xuan_xiang + myreader["qu_yu_ming"].ToString() + " </div>                                                                                                                                                                                                                         ";
        }
        myreader.Close();
        myreader.Dispose();
        qu_yu.OleDbHelper4.Close();

        pageStrwj = pageStrwj.Replace("{$qu_yu_xuan_xiang}", qu_yu_xuan_xiang);

        //第 2 级             
        string qu_yu_he_zi_qu_yu = "";
        sql = "select id,qu_yu_ming,shang_ji_qu_yu_id from [qu_yu] where shang_ji_qu_yu_id > 0";
        myreader = qu_yu.OleDbHelper4.GetDataReader(sql);
        int k = 0;
        // For each child region, its parent is fetched by id, and one entry of parent name, child
        // name, parent id and child id is emitted per parent row found.
        while (myreader.Read())
        {
            sql = "select id,qu_yu_ming from [qu_yu] where id = " + myreader["shang_ji_qu_yu_id"].ToString();
            OleDbDataReader myreader2 = qu_yu.OleDbHelper4.GetDataReader(sql);
            while (myreader2.Read())
            {
                // k counts emitted entries, not child rows, so indices stay contiguous: a child
                // whose parent is missing is skipped without leaving a gap.
                qu_yu_he_zi_qu_yu = qu_yu_he_zi_qu_yu + "qyarray[" + k + "]=new Array(\"" + myreader2["qu_yu_ming"].ToString() + "\",\"" + myreader["qu_yu_ming"].ToString() + "\",\"" + myreader2["id"].ToString() + "\",\"" + myreader["id"].ToString() + "\");";
                qu_yu_he_zi_qu_yu = qu_yu_he_zi_qu_yu + "                                                                                                                 ";
                k++;
            }

            myreader2.Close();
            myreader2.Dispose();
            qu_yu.OleDbHelper4.Close();
        }
        myreader.Close();
        myreader.Dispose();
        qu_yu.OleDbHelper4.Close();

        pageStrwj = pageStrwj.Replace("{$qu_yu_he_zi_qu_yu}", qu_yu_he_zi_qu_yu);

        //当前二手房数量
        int dang_qian_esf = Convert.ToInt32(er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang]"));
        // Counts all rows of er_shou_fang with no condition; the ExecuteScalar value goes through
        // Convert.ToInt32.
        er_shou_fang.OleDbHelper6.Close();

        pageStrwj = pageStrwj.Replace("{$you_duo_shao_esf}", dang_qian_esf.ToString());
        //当前租房数量
        int dang_qian_zf = Convert.ToInt32(zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang]"));
        // Same count for zu_fang.
        zu_fang.OleDbHelper7.Close();

        pageStrwj = pageStrwj.Replace("{$you_duo_shao_zf}", dang_qian_zf.ToString());

        // Written under a different name than the template, so the template stays unchanged for
        // the next build.
        fo.writeOneFile("\\mo_ban\\qi_ta\\cai_dan\\", "shou_ye_cai_dan.html", pageStrwj);

        // Returns true once the file is written; failures surface as exceptions, never as false.
        return true;
    }

    /// <summary>
    /// HTML-encodes the text and then turns every apostrophe into &amp;#39;, since results go
    /// inside single-quoted attributes such as title='…' and alt='…'; "Tom's" becomes
    /// "Tom&amp;#39;s".
    /// </summary>
    private static string html_bian_ma(string s)
    {
        return HttpUtility.HtmlEncode(s).Replace("'", "&#39;");
    }

}
