/*
 * Builds the static HTML detail page for one rental listing and writes it to disk. zf_nei_rong
 * joins three template files into pageStr, then fills its {$...} placeholders with data read from
 * several OleDb tables in a fixed order: the settings row with id 1, the listing row, the
 * publisher's row, three lists of related listings, up to five pictures, a rating widget, up to
 * ten messages, a few more template fragments, and finally the listing's own fields. Each query's
 * reader is closed, and its helper's Close() called, before that helper runs its next query. Some
 * values (site name, city, county and town names) are kept in the properties at the bottom, so the
 * later title and description text can reuse them. The method returns an empty string, and writes
 * nothing, when the id is not an integer or when the listing has no publisher id.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;

/// <summary>
/// Helpers such as get_cheng_shi_ming, ti_qu_zi_fu, shi_jian_mu_lu and yong_hu_deng_ji come from
/// PublicClass. pageStr is instance state, so each call to zf_nei_rong overwrites whatever an
/// earlier call left in it.
/// </summary>
public class zf_nei_rong_Default : PublicClass
{

    /// <summary>
    /// Shared by every template read and by the single file write at the end of zf_nei_rong.
    /// </summary>
    FileOper fo = new FileOper();
    /// <summary>
    /// Holds the page while it is being built. zf_nei_rong resets it by assigning the first
    /// template before appending the others.
    /// </summary>
    String pageStr = String.Empty;

    /// <summary>
    /// 调用函数
    /// </summary>
    public string diao_yong()
    {
        // Runs the full build for a fixed id. The build also stores its result in pageStr, so the
        // returned value and the field hold the same string.
        pageStr = zf_nei_rong("44");

        return pageStr;
    }

    /// <summary>
    /// Backing fields for the properties at the end of the class. zf_nei_rong assigns them through
    /// those properties while it builds the page.
    /// </summary>
    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private string _cheng_shi;
    private string _xian_ming;
    private string _zhen_ming;




	/// <summary>
	/// Does nothing. fo and pageStr are set up by their field initializers.
	/// </summary>
	public zf_nei_rong_Default()
	{
	}

    public String zf_nei_rong(String xin_xi_id)
    {
        int xin_xi_id_shu;
        // Only text that int.TryParse accepts goes on, so "44" passes and "44a" returns an empty
        // string. The parsed number is never used after this check. The original text, including
        // any surrounding whitespace TryParse allowed, is what gets concatenated into the SQL
        // statements and the output file name.
        if (!int.TryParse(xin_xi_id, out xin_xi_id_shu))
        {
            return String.Empty;
        }

        // Header, body and footer become one string, so a single Replace call fills a placeholder
        // wherever it appears in any of the three templates.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\nei_rong\\", "zf_nei_rong.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        // Stored in the property because {$ping_dao_ming} is substituted only near the end of the
        // method.
        ping_dao_ming = "租房";//频道

        //公司信息=========================================================================
        String gong_si_xin_xi_sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Reads the single settings row. Its columns fill the contact placeholders here, and also
        // supply the site name and city that are used much later.
        OleDbDataReader gong_si_xin_xi_dr = guang_li_yuan.OleDbHelper2.GetDataReader(gong_si_xin_xi_sql);
        gong_si_xin_xi_dr.Read();

        // Not substituted yet. cheng_shi feeds {$gong_si_qu_yu}, the description and the title,
        // which are all replaced at the end.
        cheng_shi = huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["gong_si_qu_yu"].ToString());
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["dian_hua1"].ToString()));
        // The " - " prefix is added even when the column is empty, so an empty dian_hua2 still
        // leaves " - " in the page.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["bie_an"].ToString()));
        // Must be set before the qq links are built, because their alt and title text include the
        // site name.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["wan_zhan_ming"].ToString()); //网站名称
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(gong_si_xin_xi_dr["tong_ji_dai_ma"].ToString()));


        string fu_wu_fan_wei; //客服
        // Each of qq1, qq2 and qq3 becomes a linked image to an external chat service when the
        // column is non-empty. An empty column just removes its placeholder.
        if (gong_si_xin_xi_dr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + gong_si_xin_xi_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + gong_si_xin_xi_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (gong_si_xin_xi_dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + gong_si_xin_xi_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + gong_si_xin_xi_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (gong_si_xin_xi_dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + gong_si_xin_xi_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + gong_si_xin_xi_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

       

        // The wrapping div is added only when fu_wu_fan_wei has text, so an empty column leaves no
        // empty box behind.
        fu_wu_fan_wei = "";
        if (gong_si_xin_xi_dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + gong_si_xin_xi_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // The reader is closed and disposed, and the helper closed, before any other query runs.
        gong_si_xin_xi_dr.Close();
        gong_si_xin_xi_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();




        // Both stay 0 when the listing row is missing or the column is empty. This keeps the
        // rating calculation further down at zero instead of dividing by zero.
        int ping_fen = 0; //评分
        int dian_ping_ci_shu = 0; //点评次数

        // Every field starts as "" so that an empty column and a missing row produce the same
        // blank substitution.
        String biao_ti = "";
        String nei_rong = "";
        String xian_id = "";
        String zhen_id = "";
        String shi = "";
        String ting = "";
        String wei = "";
        String chu = "";
        String xiao_qu_ming = "";
        String xiao_qu_di_zhi = "";


        String wu_ye_yong_tu = "";
        String wu_ye_lei_xing = "";
        String zhuang_xiu = "";
        String chao_xiang = "";
        String pei_tao_she_shi = "";

        String te_se_wei_zhi = "";
        String xiao_qu = "";
        String she_ji = "";
        String zhuang_kuang = "";
        String xian_lu = "";
        String zhan_tai = "";
        String gong_jiao = "";
        String tui_jian = "";
        String fa_bu_shi_jian = "";
        String tui_jian_shi_jian = "";
        String fa_bu_yong_hu_id = "";

        String mian_ji = "";
        String di_ji_ceng = "";
        String gong_ji_ceng = "";
        String shou_ji = "";

        String xing_ming = "";
        String fang_yuan_fen_lei = "";
        String liu_lan_ci_shu = "";
        String zhu_jin = "";
        String zhu_jin_dan_wei = "";
        String fu_zu_fang_shi = "";
        String chu_zu_lei_xing = "";



        //房源信息============================================
        String fang_yuan_xin_xi_sql = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,wu_ye_yong_tu,chu_zu_lei_xing,wu_ye_lei_xing,zhuang_xiu,chao_xiang,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,fang_yuan_fen_lei,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu from [zu_fang] where id = " + xin_xi_id;
        // Although the query asks for the top 6 rows, it filters on a single id and only the first
        // row is ever read.
        OleDbDataReader fang_yuan_xin_xi_dr = zu_fang.OleDbHelper7.GetDataReader(fang_yuan_xin_xi_sql);


        
        if (fang_yuan_xin_xi_dr.Read())
        {
            //评分
            if (fang_yuan_xin_xi_dr["ping_fen"].ToString() != "")
            {
                // Convert.ToInt32 throws a FormatException if the column holds non-numeric text,
                // and that exception aborts the whole page build.
                ping_fen = Convert.ToInt32(fang_yuan_xin_xi_dr["ping_fen"].ToString());
            }
            //点评次数
            if (fang_yuan_xin_xi_dr["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(fang_yuan_xin_xi_dr["dian_ping_ci_shu"].ToString());
            }
            fa_bu_yong_hu_id = fang_yuan_xin_xi_dr["fa_bu_yong_hu_id"].ToString();

            // Only the title is HTML-encoded here. nei_rong goes through huan_yuan_te_shu_fu_hao
            // instead, and the remaining columns are copied as they are.
            biao_ti = HttpUtility.HtmlEncode(fang_yuan_xin_xi_dr["biao_ti"].ToString());
            nei_rong = huan_yuan_te_shu_fu_hao(fang_yuan_xin_xi_dr["nei_rong"].ToString());
            xian_id = fang_yuan_xin_xi_dr["xian_id"].ToString();
            zhen_id = fang_yuan_xin_xi_dr["zhen_id"].ToString();
            shi = fang_yuan_xin_xi_dr["shi"].ToString();
            ting = fang_yuan_xin_xi_dr["ting"].ToString();
            wei = fang_yuan_xin_xi_dr["wei"].ToString();
            chu = fang_yuan_xin_xi_dr["chu"].ToString();
            xiao_qu_ming = fang_yuan_xin_xi_dr["xiao_qu_ming"].ToString();
            xiao_qu_di_zhi = fang_yuan_xin_xi_dr["xiao_qu_di_zhi"].ToString();

            chu_zu_lei_xing = fang_yuan_xin_xi_dr["chu_zu_lei_xing"].ToString();
            wu_ye_yong_tu = fang_yuan_xin_xi_dr["wu_ye_yong_tu"].ToString();
            wu_ye_lei_xing = fang_yuan_xin_xi_dr["wu_ye_lei_xing"].ToString();
            zhuang_xiu = fang_yuan_xin_xi_dr["zhuang_xiu"].ToString();
            chao_xiang = fang_yuan_xin_xi_dr["chao_xiang"].ToString();
            pei_tao_she_shi = fang_yuan_xin_xi_dr["pei_tao_she_shi"].ToString();

            te_se_wei_zhi = fang_yuan_xin_xi_dr["te_se_wei_zhi"].ToString();
            xiao_qu = fang_yuan_xin_xi_dr["xiao_qu"].ToString();
            she_ji = fang_yuan_xin_xi_dr["she_ji"].ToString();
            zhuang_kuang = fang_yuan_xin_xi_dr["zhuang_kuang"].ToString();
            xian_lu = fang_yuan_xin_xi_dr["xian_lu"].ToString();
            zhan_tai = fang_yuan_xin_xi_dr["zhan_tai"].ToString();
            gong_jiao = fang_yuan_xin_xi_dr["gong_jiao"].ToString();
            tui_jian = fang_yuan_xin_xi_dr["tui_jian"].ToString();
            fa_bu_shi_jian = fang_yuan_xin_xi_dr["fa_bu_shi_jian"].ToString();
            tui_jian_shi_jian = fang_yuan_xin_xi_dr["tui_jian_shi_jian"].ToString();
            fa_bu_yong_hu_id = fang_yuan_xin_xi_dr["fa_bu_yong_hu_id"].ToString();

            mian_ji = fang_yuan_xin_xi_dr["mian_ji"].ToString();
            di_ji_ceng = fang_yuan_xin_xi_dr["di_ji_ceng"].ToString();
            gong_ji_ceng = fang_yuan_xin_xi_dr["gong_ji_ceng"].ToString();
            fang_yuan_fen_lei = fang_yuan_xin_xi_dr["fang_yuan_fen_lei"].ToString();

            liu_lan_ci_shu = fang_yuan_xin_xi_dr["liu_lan_ci_shu"].ToString();
            zhu_jin = fang_yuan_xin_xi_dr["zu_jin"].ToString();
            zhu_jin_dan_wei = fang_yuan_xin_xi_dr["zu_jin_dan_wei"].ToString();
            fu_zu_fang_shi = fang_yuan_xin_xi_dr["fu_zu_fang_shi"].ToString();

        }


        // Closed whether or not a row was found, so the zu_fang helper is free for the
        // related-listing queries.
        fang_yuan_xin_xi_dr.Close();
        fang_yuan_xin_xi_dr.Dispose();
        zu_fang.OleDbHelper7.Close();
        // An empty fa_bu_yong_hu_id covers both a missing listing row and a listing whose
        // publisher column is empty. In either case nothing is written and the caller gets an
        // empty string.
        if (fa_bu_yong_hu_id == "")
        {
            return String.Empty;
        }


        //查询县城
        xian_ming = base.get_cheng_shi_ming(xian_id);
        //查询镇
        zhen_ming = base.get_cheng_shi_ming(zhen_id);


        //获取用户信息
        String xian_ming2 = "";
        String tou_xiang_suo_lue_tu = "";
        String ji_fen = "";
        String gong_si = "";
        String zheng_shu_tp_shen_he = "";
        String sfz_tu_pian_shen_he = "";
        String tou_xiang = "";
        String yong_hu_lei_xing = "";
        String cheng_xing = "";

        //查属于那个用户
        String yong_hu_sql = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing,cheng_xing from [yong_hu] where id = " + fa_bu_yong_hu_id;
        // Publisher lookup. If no row matches, every user field stays "", which gives "not
        // verified" badges, the default avatar and a level computed from 0.
        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper5.GetDataReader(yong_hu_sql);

        if (yong_hu_dr.Read())
        {
            xing_ming = HttpUtility.HtmlEncode(yong_hu_dr["xing_ming"].ToString());
            shou_ji = yong_hu_dr["shou_ji"].ToString();
            ji_fen = yong_hu_dr["ji_fen"].ToString();
            xian_ming2 = yong_hu_dr["xian_id"].ToString();
            gong_si = yong_hu_dr["gong_si"].ToString();
            zheng_shu_tp_shen_he = yong_hu_dr["zheng_shu_tp_shen_he"].ToString();
            sfz_tu_pian_shen_he = yong_hu_dr["sfz_tu_pian_shen_he"].ToString();
            tou_xiang = yong_hu_dr["tou_xiang"].ToString();
            yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
            cheng_xing = yong_hu_dr["cheng_xing"].ToString();
        }
        

        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper5.Close();
        //<!--认证-->

        String zigeren_zheng = "";
        // Only the exact text "1" counts as verified. An empty, null or other value gets the
        // second image.
        if (sfz_tu_pian_shen_he == "1")
        {
            zigeren_zheng += "<img title=\"" + xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            zigeren_zheng += "<img title=\"" + xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }


        if (zheng_shu_tp_shen_he == "1")
        {
            zigeren_zheng += "<img title=\"" + xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            zigeren_zheng += "<img title=\"" + xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", zigeren_zheng);
        //头像缩略图
        if (tou_xiang == "")
        {
            // Falls back to a fixed placeholder image when the user has no avatar file name.
            tou_xiang_suo_lue_tu = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_suo_lue_tu = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }
        pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", tou_xiang_suo_lue_tu);

        //会员等级
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen == "" ? "0" : ji_fen)) + ".gif\" height=\"9\" border='0'>");
        // Uses the publisher's own xian_id, which can differ from the listing's xian_id used for
        // {$xian_ming}.
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", base.get_cheng_shi_ming(xian_ming2));
        // The company name is passed through ti_qu_zi_fu with a limit of 8 before it is inserted.
        pageStr = pageStr.Replace("{$gong_si}", base.ti_qu_zi_fu(gong_si, 8));
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);





        //同一小区房源标签
        String tong_yi_xiao_qu_fang_yuan_biao_qian = "";

        // Lists other listings whose xiao_qu_ming contains this one, newest first, with single
        // quotes doubled inside the LIKE literal. An empty xiao_qu_ming makes the pattern '%%',
        // which matches any non-null name, so the list becomes the ten newest other listings.
        String ssql = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  xiao_qu_ming like '%" + xiao_qu_ming.Replace("'", "''") + "%' order by fa_bu_shi_jian desc";
        OleDbDataReader dr = zu_fang.OleDbHelper7.GetDataReader(ssql);
        // The cap of 10 matches "top 10". The break handles a reader that runs out sooner.
        for (int i = 0; i < 10; i++)
        {
            if (!dr.Read())
                break;
            // The link path "/zf" + shi_jian_mu_lu(date) + id + ".html" follows the same pattern
            // as the file written at the end of this method. The title attribute carries the full
            // encoded title, while the visible text is cut to 16 by ti_qu_zi_fu before encoding.
            tong_yi_xiao_qu_fang_yuan_biao_qian = tong_yi_xiao_qu_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr["fa_bu_shi_jian"].ToString()) +
                dr["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr["biao_ti"].ToString(), 16)) + "</a></div>";
        }
        dr.Close();
        dr.Dispose();
        zu_fang.OleDbHelper7.Close();
        // This replaces {$xiao_qu_ming} with the encoded name first, so the later raw replacement
        // of the same placeholder finds nothing left to change. Moving this line below that one
        // would put the unencoded name into the page.
        pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        pageStr = pageStr.Replace("{$tong_yi_xiao_qu_fang_yuan_biao_qian}", tong_yi_xiao_qu_fang_yuan_biao_qian);





        //同一镇房源
        String tong_yi_ge_zhen_fang_yuan_biao_qian = ""; //同一镇标签
        // When the listing has no zhen_id, the condition becomes "is null", so listings without a
        // town are grouped together. Otherwise it becomes "= zhen_id".
        String sSql = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  zhen_id " + (zhen_id == "" ? "is null" : "= " + zhen_id) + " order by fa_bu_shi_jian desc";
        OleDbDataReader dr2 = zu_fang.OleDbHelper7.GetDataReader(sSql);
        for (int i2 = 0; i2 < 10; i2++)
        {
            if (!dr2.Read())
                break;
            tong_yi_ge_zhen_fang_yuan_biao_qian = tong_yi_ge_zhen_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr2["fa_bu_shi_jian"].ToString()) +
                dr2["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr2["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr2["biao_ti"].ToString(), 16)) + "</a></div>";
        }
        dr2.Close();
        dr2.Dispose();
        zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$tong_yi_ge_zhen_fang_yuan_biao_qian}", tong_yi_ge_zhen_fang_yuan_biao_qian);



        //同一个人发布的房源
        String tong_yi_ge_ren_fang_yuan_biao_qian = "";
        // Other listings by the same publisher, newest first, up to 10, rendered with the same
        // link markup as the two lists above.
        String sSql2 = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  fa_bu_yong_hu_id = " + fa_bu_yong_hu_id + " order by fa_bu_shi_jian desc";
        OleDbDataReader dr3 = zu_fang.OleDbHelper7.GetDataReader(sSql2);
        for (int i3 = 0; i3 < 10; i3++)
        {
            if (!dr3.Read())
                break;
            tong_yi_ge_ren_fang_yuan_biao_qian = tong_yi_ge_ren_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr3["fa_bu_shi_jian"].ToString()) + dr3["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr3["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr3["biao_ti"].ToString(), 16)) + "</a></div>";
        }
        dr3.Close();
        dr3.Dispose();
        zu_fang.OleDbHelper7.Close();
        // xing_ming was HTML-encoded when it was read, so it is inserted as it is.
        pageStr = pageStr.Replace("{$xing_ming}", xing_ming);
        pageStr = pageStr.Replace("{$tong_yi_ge_ren_fang_yuan_biao_qian}", tong_yi_ge_ren_fang_yuan_biao_qian);

        //房源图片
        String tu_pian_biao_qian = "";
        String di_yi_zhang_tu_pian_lu_jing = "";
        String biao_qian_shi = "";
        String biao_qian_ting = "";
        String biao_qian_miao_shu = "";
        String biao_qian_lei_xing = "";
        String tu_pian_lu_jing = "";
        // Up to five pictures for this listing, newest shi_jian first, so the first one read
        // becomes the lead picture.
        String sql = "select top 5 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [zf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_id + " order by shi_jian desc";
        OleDbDataReader tu_pian_xian_shi_dr = zf_tu_pian.OleDbHelper19.GetDataReader(sql);
        for (int i = 0; i < 5; i++)
        {
            if (!tu_pian_xian_shi_dr.Read())
                break;


            tu_pian_lu_jing = "../../../../zf/tu_pian" + shi_jian_mu_lu(tu_pian_xian_shi_dr["shi_jian"].ToString()) + tu_pian_xian_shi_dr["wen_jian_ming"].ToString();

            // Only the first picture sets di_yi_zhang_tu_pian_lu_jing. With no pictures,
            // {$di_yi_zhang_tu_pian_lu_jing} is replaced by "".
            if (i == 0)
            {
                di_yi_zhang_tu_pian_lu_jing = tu_pian_lu_jing;
            }

            // biao_qian_shi, biao_qian_ting and biao_qian_lei_xing live outside the loop and are
            // assigned only when a value is present or matches. A picture with an empty shi, or a
            // type outside "1" to "4", therefore shows the text left by the previous picture. For
            // example, if picture 1 has type "2" and picture 2 has type "9", both get the case "2"
            // label.
            if (tu_pian_xian_shi_dr["shi"].ToString() != "")
            {
                biao_qian_shi = tu_pian_xian_shi_dr["shi"].ToString() + "室，";
            }
            if (tu_pian_xian_shi_dr["ting"].ToString() != "")
            {
                biao_qian_ting = tu_pian_xian_shi_dr["ting"].ToString() + "厅，";
            }

            switch (tu_pian_xian_shi_dr["tu_pian_lei_xing"].ToString())
            {
                case "1":
                    biao_qian_lei_xing = "室内图";
                    break;
                case "2":
                    biao_qian_lei_xing = "小区图";
                    break;
                case "3":
                    biao_qian_lei_xing = "户型图";
                    break;
                case "4":
                    biao_qian_lei_xing = "展示图";
                    break;

            }

            //各张图片标签
            tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"er_shou_fang_pai_xu\">";
            tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"f_y_f_l_x_bei_dian\">" + "<div class=\"f_y_f_l_x_b_d_shang\">" + biao_qian_lei_xing + "</div>" + "</div>";
            tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"f_y_f_l_you3\"><a href=\"#tou_bu_zi_liao\"><img src=\"../../../../tu_pian/tou_bu_zi_liao.gif\" alt=\"返回顶部\" border=\"0\"></a></div>";
            tu_pian_biao_qian = tu_pian_biao_qian + "</div>";
            tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"fang_yuan_xiang_xi\">";
            // The alt text is the room text, then the hall text, then the HTML-encoded miao_shu.
            tu_pian_biao_qian = tu_pian_biao_qian + "<a href='" + tu_pian_lu_jing + "' target=\"_blank\"><img src=\"" + tu_pian_lu_jing + "\" alt=\"" + biao_qian_shi + biao_qian_ting + HttpUtility.HtmlEncode(tu_pian_xian_shi_dr["miao_shu"].ToString()) + "\" ";
            tu_pian_biao_qian = tu_pian_biao_qian + "align='center' width=\"600\" height=\"480\" border=\"0\"></a>";
            tu_pian_biao_qian = tu_pian_biao_qian + "</div>";
        }
        tu_pian_xian_shi_dr.Close();
        tu_pian_xian_shi_dr.Dispose();
        zf_tu_pian.OleDbHelper19.Close();

        pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", tu_pian_biao_qian);




        //根据标签导入评分
        String ping_fen_biao_qian = "";
        // The rating fragment comes from its own template and is fully filled in before it is
        // inserted into the page as {$ping_fen_biao_qian}.
        ping_fen_biao_qian = fo.readOneFile("\\mo_ban\\qi_ta\\fang_yuan_dian_ping\\", "zf_dian_ping.html");
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$xin_xi_id}", xin_xi_id);
        //点评次数
        int ping_jun_fen1 = 0;
        // Both values must be positive, which also rules out dividing by zero.
        if (ping_fen > 0 && dian_ping_ci_shu > 0)
        {
            // Integer arithmetic with one implied decimal place. For ping_fen 15 and
            // dian_ping_ci_shu 10, 150 / 10 gives 15, which is shown as 1.5 by the division by 10
            // further down.
            ping_jun_fen1 = ping_fen * 10 / dian_ping_ci_shu; //平均分1
        }

        int zhi_zheng_wei_zhi = 0; //指针位置

        if (ping_jun_fen1 > 0)
        {
            // A linear map in which 10 gives 59 and 20 gives 140. For 15: 59 + 5 * 81 / 10 = 59 +
            // 40 = 99. For 5, integer division truncates toward zero: -405 / 10 = -40, giving 19.
            // When ping_jun_fen1 is 0 the value stays 0.
            zhi_zheng_wei_zhi = 59 + (ping_jun_fen1 - 10) * (140 - 59) / 10;
        }

        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$zhi_zheng_wei_zhi}", zhi_zheng_wei_zhi.ToString());
        // double.ToString uses the current culture, so the decimal separator follows the server's
        // culture settings.
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$ping_jun_de_fen}", (Convert.ToDouble(ping_jun_fen1) / 10).ToString());
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$dian_ping_ci_shu}", dian_ping_ci_shu.ToString());

        pageStr = pageStr.Replace("{$ping_fen_biao_qian}", ping_fen_biao_qian);

        //最新留言
        String zui_xin_liu_yan = "";
        String fa_bu_yong_hu_ming = wang_zhan_ming + "<font color=\"red\">游客</font>";
        // Messages with fen_lei = 1 attached to this listing, highest id first, up to 10. This
        // reuses the sSql variable from the same-town query, which has already been run.
        sSql = "select top 10 fa_xin_ren_id,shi_jian,nei_rong from [duan_xin] where fen_lei = 1 and dui_ying_fang_yuan_id = " + xin_xi_id + " order by id desc";
        OleDbDataReader yong_hu_xin_xi_dr = duan_xin.OleDbHelper3.GetDataReader(sSql);
        for (int i = 0; i < 10; i++)
        {
            if (!yong_hu_xin_xi_dr.Read())
                break;

            // Reset for every message so that one sender's name does not carry over to the next
            // message.
            fa_bu_yong_hu_ming = wang_zhan_ming + "<font color=\"red\">游客</font>";

            // An empty or "0" sender id keeps the visitor label. Any other id triggers a name
            // lookup.
            if (yong_hu_xin_xi_dr["fa_xin_ren_id"].ToString() != "" && yong_hu_xin_xi_dr["fa_xin_ren_id"].ToString() != "0")
            {
                //查询出用户名字
                sSql = "select xing_ming from [yong_hu] where id = " + yong_hu_xin_xi_dr["fa_xin_ren_id"].ToString();
                // Runs on the yong_hu helper, a different helper from the duan_xin one whose
                // reader is still open in the outer loop.
                OleDbDataReader yong_hu_zi_xun = yong_hu.OleDbHelper5.GetDataReader(sSql);
                if (yong_hu_zi_xun.Read())
                {
                    fa_bu_yong_hu_ming = wang_zhan_ming + "用户<font color=\"red\">" + HttpUtility.HtmlEncode(yong_hu_zi_xun["xing_ming"].ToString()) + "</font>";
                }
                yong_hu_zi_xun.Close();
                yong_hu_zi_xun.Dispose();
                yong_hu.OleDbHelper5.Close();
            }


            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_lybt\">";
            zui_xin_liu_yan = zui_xin_liu_yan + fa_bu_yong_hu_ming + " 留言于 " + yong_hu_xin_xi_dr["shi_jian"].ToString();
            zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"fang_yuan_xiang_xi\">";
            // Keeps only the text before the first occurrence of the marker string. It does this
            // by turning the marker into '*' and splitting on '*', so any '*' already in the
            // message also cuts it there. For example, "ab*cd" shows as "ab".
            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_1hang\">" + HttpUtility.HtmlEncode(yong_hu_xin_xi_dr["nei_rong"].ToString().Replace("我的联系电话：", "*").Split('*')[0]) + "</div>";
            zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
        }
        yong_hu_xin_xi_dr.Close();
        yong_hu_xin_xi_dr.Dispose();
        duan_xin.OleDbHelper3.Close();
        pageStr = pageStr.Replace("{$zui_xin_liu_yan}", zui_xin_liu_yan);




        //在线留言 zai_xian_liu_yan
        String zai_xian_liu_yan = fo.readOneFile("\\mo_ban\\qi_ta\\", "zai_xian_liu_yan.html");
        // The message form and the mail form further down are both filled with the fen_lei value
        // "2".
        zai_xian_liu_yan = zai_xian_liu_yan.Replace("{$fen_lei}", "2");
        pageStr = pageStr.Replace("{$zai_xian_liu_yan}", zai_xian_liu_yan);

        //发送邮件 fa_song_you_jian
        String fa_song_you_jian = fo.readOneFile("\\mo_ban\\qi_ta\\", "fa_song_you_jian.html");
        fa_song_you_jian = fa_song_you_jian.Replace("{$fen_lei}", "2");
        fa_song_you_jian = fa_song_you_jian.Replace("{$tiao_zhuang_dao}", "zf_you_jian");
        pageStr = pageStr.Replace("{$fa_song_you_jian}", fa_song_you_jian);

        //yu_yue_kan_fang
        String yu_yue_kan_fang = fo.readOneFile("\\mo_ban\\qi_ta\\", "yu_yue_kan_fang.html");
        pageStr = pageStr.Replace("{$yu_yue_kan_fang}", yu_yue_kan_fang);



        //诚信声明
        String cheng_xing_sheng_ming_biao_qian = "<img src=\"../../../../tu_pian/cxsm.jpg\" border=\"0\" height=\"12\" width=\"15\">该经纪人未进行诚信声明";
        // Only the exact text "1" switches the label to the declared version.
        if (cheng_xing == "1")
        {
            cheng_xing_sheng_ming_biao_qian = "<img src=\"../../../../tu_pian/fef.gif\" border=\"0\" height=\"12\" width=\"15\">该经纪人已进行诚信声明";
        }

        pageStr = pageStr.Replace("{$cheng_xing_sheng_ming_biao_qian}", cheng_xing_sheng_ming_biao_qian);
        // These two link-row placeholders are always emptied.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");

        // Reads HttpContext.Current, so the build needs an active HTTP request. Outside a request
        // that property is null.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        // Filled from the settings row read at the start of the method.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);

        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_ti2}", biao_ti);
        pageStr = pageStr.Replace("{$xian_id}", xian_id);
        pageStr = pageStr.Replace("{$xian_ming}", xian_ming);
        pageStr = pageStr.Replace("{$zhen_id}", zhen_id);
        pageStr = pageStr.Replace("{$zhen_ming}", zhen_ming);
        pageStr = pageStr.Replace("{$xiao_qu_ming}", xiao_qu_ming);
        pageStr = pageStr.Replace("{$wu_ye_yong_tu}", wu_ye_yong_tu);
        pageStr = pageStr.Replace("{$shi}", shi);
        pageStr = pageStr.Replace("{$ting}", ting);
        pageStr = pageStr.Replace("{$wei}", wei);
        pageStr = pageStr.Replace("{$chu}", chu);
        pageStr = pageStr.Replace("{$mian_ji}", mian_ji);

        pageStr = pageStr.Replace("{$chu_zu_lei_xing}", chu_zu_lei_xing);
        // The page's own URL is built with the same date-directory pattern as the file it is
        // written to.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../zf" + shi_jian_mu_lu(fa_bu_shi_jian) + xin_xi_id + ".html");
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", fa_bu_shi_jian);
        // The county name in brackets comes before the address. For example, county "A" and
        // address "B" give "[A]B".
        pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + xiao_qu_di_zhi);

        pageStr = pageStr.Replace("{$chao_xiang}", chao_xiang);
        pageStr = pageStr.Replace("{$zhuang_xiu}", zhuang_xiu);
        pageStr = pageStr.Replace("{$di_ji_ceng}", di_ji_ceng);
        pageStr = pageStr.Replace("{$gong_ji_ceng}", gong_ji_ceng);
        // Comes from the publisher's row, not from the listing.
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
        pageStr = pageStr.Replace("{$nei_rong}", nei_rong);
        pageStr = pageStr.Replace("{$zhuang_xiu}", zhuang_xiu);
        pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", wu_ye_lei_xing);
        // Here yong_hu_deng_ji receives the user type as a string. The level image earlier called
        // it with an integer.
        pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(yong_hu_lei_xing));


        // Removes ",0" and then "0," from the stored list. For example, "1,0,3" becomes "1,3".
        pageStr = pageStr.Replace("{$pei_tao_she_shi}", pei_tao_she_shi.Replace(",0", "").Replace("0,", ""));
        // The stored line and station values are turned into names by the base class before
        // insertion.
        pageStr = pageStr.Replace("{$xian_lu}", base.get_xian_lu_or_zhan_tai_ming(xian_lu));
        pageStr = pageStr.Replace("{$zhan_tai}", base.get_xian_lu_or_zhan_tai_ming(zhan_tai));
        pageStr = pageStr.Replace("{$zu_jin}", zhu_jin);
        // The stored unit code is converted by base.zhu_jin_dan_wei before it goes into
        // {$zu_jin_dan_wei}.
        pageStr = pageStr.Replace("{$zu_jin_dan_wei}", base.zhu_jin_dan_wei(zhu_jin_dan_wei));
        pageStr = pageStr.Replace("{$fu_zu_fang_shi}", fu_zu_fang_shi);


        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);

        String d_d_h_shang = "2";
        // Passes the fixed value "2" to the base navigation builder.
        pageStr = pageStr.Replace("{$d_d_h_shang}", base.ding_bu_dao_hang(d_d_h_shang));

        // Fills the search block by calling re_men_sou_suo with "2" and a count of 5.
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("2", 5));


        // The description text joins the site name, city, community and county with the first 40
        // characters of nei_rong after qu_diao_html has processed it.
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + xiao_qu_ming + "租房信息," + xian_ming + "房屋出租," + ti_qu_zi_fu(qu_diao_html(nei_rong), 40) + "," + cheng_shi + "房屋出租信息," + cheng_shi + "租房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");
        // The title text starts with the community and city, adds the room and hall counts and the
        // raw rent and unit columns, and ends with the encoded listing title.
        pageStr = pageStr.Replace("{$biao_ti}", "" + xiao_qu_ming + "租房 " + cheng_shi + xiao_qu_ming + "房屋出租 " + shi + "室" + ting + "厅 租金:" + zhu_jin + zhu_jin_dan_wei + biao_ti);
        // Appended after all substitutions, so any {$...} text in this fragment is left untouched.
        pageStr += fang_dao_ban("no", "yes");





        //生成页面

        fo.writeOneFile("\\zf" + shi_jian_mu_lu(fa_bu_shi_jian), xin_xi_id + ".html", pageStr);


        // Returns the same string that was just written to "\zf" + shi_jian_mu_lu(fa_bu_shi_jian)
        // + id + ".html".
        return pageStr;
    }


    /// <summary>
    /// These properties are plain wrappers over the fields above. After a successful zf_nei_rong
    /// call, wang_zhan_ming, ping_dao_ming, cheng_shi, xian_ming and zhen_ming hold the values used
    /// to build that page.
    /// </summary>
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
    public string cheng_shi
    {
        get { return _cheng_shi; }
        set { _cheng_shi = value; }
    }
    public string xian_ming
    {
        get { return _xian_ming; }
        set { _xian_ming = value; }
    }
    public string zhen_ming
    {
        get { return _zhen_ming; }
        set { _zhen_ming = value; }
    }
}
