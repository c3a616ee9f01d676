/*
 * Renders a static HTML detail page for one rental listing and writes it to disk. zf_nei_rong
 * joins header, body and footer templates, then fills their {$...} placeholders in stages:
 * site-wide contact settings from the guang_li_yuan row with id 1, the listing row from zu_fang,
 * the poster's row from yong_hu, up to ten related listings from each of three queries, up to five
 * photos, a rating widget, the ten newest visitor messages and several fixed template fragments.
 * Each stage opens a reader on one helper, copies what it needs, then closes the reader and helper
 * before the next stage. The page is saved under a folder derived from the publish time, named by
 * listing id, and the method returns "ok", or an empty string without writing when the listing or
 * its poster id is missing.
 */
using System;
using System.Data.OleDb;
using System.Web;
using CBF.Common;

/// <summary>
/// The public properties are assigned as side effects of zf_nei_rong, so after a call they hold the
/// site name, channel name, city and district names of the most recently rendered listing.
/// </summary>
public class zf_nei_rong_Default : PublicClass
{
    //全局变量

    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private string _cheng_shi;
    private string _xian_ming;
    private string _zhen_ming;
    /// <summary>
    /// Used both to read every template fragment and to write the finished page, so all paths here
    /// are relative to whatever root it resolves them against.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Accumulates the page while placeholders are replaced; at the end it is overwritten with "ok"
    /// and that value is returned.
    /// </summary>
    private string pageStr = string.Empty;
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
    /// <summary>
    /// The local variable biao_ti declared inside zf_nei_rong shadows this property, so assignments
    /// there go to the local, not here.
    /// </summary>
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
    public string cheng_shi
    {
        get
        {
            return _cheng_shi;
        }
        set
        {
            _cheng_shi = value;
        }
    }
    public string xian_ming
    {
        get
        {
            return _xian_ming;
        }
        set
        {
            _xian_ming = value;
        }
    }
    public string zhen_ming
    {
        get
        {
            return _zhen_ming;
        }
        set
        {
            _zhen_ming = value;
        }
    }

    /// <summary>
    /// Renders the listing whose id is the fixed text "44" through the normal path, returning "ok",
    /// an empty string, or whatever exception the render throws.
    /// </summary>
    public string diao_yong()
    {
        return zf_nei_rong("44");
    }

    /// <summary>
    /// Every replacement works on the whole page string, so a fragment inserted early that still
    /// contains a placeholder handled later (for example {$xin_xi_id}) gets filled by that later
    /// Replace call; placeholders handled before the fragment is inserted stay literal.
    /// </summary>
    public string zf_nei_rong(string xin_xi_id)
    {
        // Normalises the id through an integer, so "007" becomes "7"; non-numeric text throws
        // FormatException and a null string becomes "0". The normalised text is what later goes
        // into SQL, links and the output file name.
        xin_xi_id = Convert.ToInt32(xin_xi_id).ToString();

        // Header, listing body and footer templates are concatenated first so one pass of
        // replacements covers all three.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\nei_rong\\", "zf_nei_rong.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        ping_dao_ming = "租房";

        // 读取公共信息(标题,城市,联系人等)
        string sqlStr = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

        // Site-wide settings come from the single row with id 1; the reader is consumed by the
        // replacements below and closed before the listing query.
        OleDbDataReader oleDbReader = guang_li_yuan.OleDbHelper2.GetDataReader(sqlStr);
        oleDbReader.Read();
        //公共信息

        cheng_shi = huan_yuan_te_shu_fu_hao(oleDbReader["gong_si_qu_yu"].ToString());

        // Each contact field is passed through huan_yuan_te_shu_fu_hao before insertion, unlike
        // the listing fields further down, which are HtmlEncoded.
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(oleDbReader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(oleDbReader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(oleDbReader["dian_hua1"].ToString()));
        // The " - " separator is prepended whatever the value, so an empty second phone number
        // still shows " - ".
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(oleDbReader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(oleDbReader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(oleDbReader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(oleDbReader["bie_an"].ToString()));

        // The site name is stored before the messaging links are built, because their alt and
        // title text and later the visitor labels and description reuse it.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(oleDbReader["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(oleDbReader["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(oleDbReader["tong_ji_dai_ma"].ToString()));

        //ＱＱ交谈开始
        if (oleDbReader["qq1"].ToString() != "")
        {
            // A non-empty qq1 value becomes a link plus status image for the public
            // instant-messaging service, with the number used in both the link and the image
            // source; &#038; is the numeric HTML entity for an ampersand inside the attribute.
            pageStr = pageStr.Replace("{$qq1}",
                        "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                                oleDbReader["qq1"].ToString() +
                                "&#038;site=qq&#038;menu=yes\">" +
                                "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                                oleDbReader["qq1"].ToString() +
                                ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"
        );
        }
        else
        {
            // An empty number removes the placeholder entirely so no broken link appears; the same
            // rule applies to qq2 and qq3 below.
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (oleDbReader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}",
                        "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                                oleDbReader["qq2"].ToString() +
                                "&#038;site=qq&#038;menu=yes\">" +
                                "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                                oleDbReader["qq2"].ToString() +
                                ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"
        );
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (oleDbReader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}",
                        "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                                oleDbReader["qq3"].ToString() +
                                "&#038;site=qq&#038;menu=yes\">" +
                                "<img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                                oleDbReader["qq3"].ToString() +
                                ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"
        );
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        //ＱＱ交谈结束
        //服务范围标签
        string fu_wu_fan_wei_biao_qian = "";
        // The service-area block is wrapped in its div only when the field has text; otherwise the
        // placeholder is replaced with an empty string.
        if (oleDbReader["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei_biao_qian = "<div class=\"di_nei_rong\">服务范围：" + oleDbReader["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei_biao_qian);
        //服务范围标签结束

        oleDbReader.Close();
        // The reader and its helper are closed here because the next query goes through a
        // different helper object.
        oleDbReader.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        // Total score and number of ratings stay 0 when the columns are empty or no listing row is
        // found, which makes the rating widget show zeros.
        int ping_fen = 0;
        int dian_ping_ci_shu = 0;

        // 读取本条信息的详细信息
        string biao_ti = "";
        string xiang_xi_nei_rong = "";
        string xian_id = "";
        string zhen_id = "";
        string shi = "";
        string ting = "";
        string wei = "";
        string chu = "";
        string xiao_qu_ming = "";
        string xiao_qu_di_zhi = "";
        string wu_ye_yong_tu = "";
        string chu_zu_lei_xing = "";
        string wu_ye_lei_xing = "";
        string zhuang_xiu = "";
        string chao_xiang = "";
        string pei_tao_she_shi = "";
        string te_se_wei_zhi = "";
        string xiao_qu = "";
        string she_ji = "";
        string zhuang_kuang = "";
        string xian_lu = "";
        string zhan_tai = "";
        string gong_jiao = "";
        string tui_jian = "";
        string fa_bu_shi_jian = "";
        string tui_jian_shi_jian = "";
        string yong_hu_id = "";
        string mian_ji = "";
        string di_ji_ceng = "";
        string gong_ji_ceng = "";
        string fang_yuan_fen_lei = "";
        string liu_lan_ci_shu = "";
        string zu_jin = "";
        string zu_jin_dan_wei = "";
        string fu_zu_fang_shi = "";

        // Only the row whose id equals the normalised id is expected; the top 6 clause does not
        // matter because only the first row is read.
        sqlStr = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,wu_ye_yong_tu,chu_zu_lei_xing,wu_ye_lei_xing,zhuang_xiu,chao_xiang,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,fang_yuan_fen_lei,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu from [zu_fang] where id = " + xin_xi_id;

        oleDbReader = zu_fang.OleDbHelper7.GetDataReader(sqlStr);
        if (oleDbReader.Read())
        {

            if (oleDbReader["ping_fen"].ToString() != "")
            {
                // Stored as text, so a non-empty but non-numeric value throws FormatException
                // here.
                ping_fen = Convert.ToInt32(oleDbReader["ping_fen"].ToString());
            }
            if (oleDbReader["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(oleDbReader["dian_ping_ci_shu"].ToString());
            }

            // The poster id doubles as the existence check: it stays empty when no listing row
            // matches, which the early return below relies on.
            yong_hu_id = oleDbReader["fa_bu_yong_hu_id"].ToString();
            biao_ti = oleDbReader["biao_ti"].ToString();
            // Only the description body goes through huan_yuan_te_shu_fu_hao; it is later inserted
            // into the page without HtmlEncode, while the other listing fields are encoded at
            // insertion time.
            xiang_xi_nei_rong = huan_yuan_te_shu_fu_hao(oleDbReader["nei_rong"].ToString());
            xian_id = oleDbReader["xian_id"].ToString();
            zhen_id = oleDbReader["zhen_id"].ToString();
            shi = oleDbReader["shi"].ToString();
            ting = oleDbReader["ting"].ToString();
            wei = oleDbReader["wei"].ToString();
            chu = oleDbReader["chu"].ToString();
            xiao_qu_ming = oleDbReader["xiao_qu_ming"].ToString();
            xiao_qu_di_zhi = oleDbReader["xiao_qu_di_zhi"].ToString();
            chu_zu_lei_xing = oleDbReader["chu_zu_lei_xing"].ToString();
            wu_ye_yong_tu = oleDbReader["wu_ye_yong_tu"].ToString();
            wu_ye_lei_xing = oleDbReader["wu_ye_lei_xing"].ToString();
            zhuang_xiu = oleDbReader["zhuang_xiu"].ToString();
            chao_xiang = oleDbReader["chao_xiang"].ToString();
            pei_tao_she_shi = oleDbReader["pei_tao_she_shi"].ToString();
            te_se_wei_zhi = oleDbReader["te_se_wei_zhi"].ToString();
            xiao_qu = oleDbReader["xiao_qu"].ToString();
            she_ji = oleDbReader["she_ji"].ToString();
            zhuang_kuang = oleDbReader["zhuang_kuang"].ToString();
            xian_lu = oleDbReader["xian_lu"].ToString();
            zhan_tai = oleDbReader["zhan_tai"].ToString();
            gong_jiao = oleDbReader["gong_jiao"].ToString();
            tui_jian = oleDbReader["tui_jian"].ToString();
            fa_bu_shi_jian = oleDbReader["fa_bu_shi_jian"].ToString();
            tui_jian_shi_jian = oleDbReader["tui_jian_shi_jian"].ToString();
            yong_hu_id = oleDbReader["fa_bu_yong_hu_id"].ToString();
            mian_ji = oleDbReader["mian_ji"].ToString();
            di_ji_ceng = oleDbReader["di_ji_ceng"].ToString();
            gong_ji_ceng = oleDbReader["gong_ji_ceng"].ToString();
            fang_yuan_fen_lei = oleDbReader["fang_yuan_fen_lei"].ToString();
            liu_lan_ci_shu = oleDbReader["liu_lan_ci_shu"].ToString();
            zu_jin = oleDbReader["zu_jin"].ToString();
            zu_jin_dan_wei = oleDbReader["zu_jin_dan_wei"].ToString();
            fu_zu_fang_shi = oleDbReader["fu_zu_fang_shi"].ToString();
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        zu_fang.OleDbHelper7.Close();
        // No listing row, or a row with no poster id, ends the render here and returns an empty
        // string; no file is written.
        if (yong_hu_id == "")
        {
            return String.Empty;
        }

        // County and town ids are turned into names for the breadcrumb, address and description
        // text.
        xian_ming = get_cheng_shi_ming(xian_id);
        zhen_ming = get_cheng_shi_ming(zhen_id);

        string xing_ming = "";
        string shou_ji = "";
        string ji_fen = "";
        string qu_yu_id = "";
        string fa_bu_yong_hu_gong_si = "";
        string zheng_shu_shen_he = "";
        string shen_fen_zheng_shen_he = "";
        string tou_xiang = "";
        string cheng_xin_biao_zhi = "";

        string fa_bu_yong_hu_lei_xing = "";

        // The poster's profile supplies name, phone, level points, service area, company,
        // verification flags, avatar, user type and honesty flag; if the row is missing they all
        // stay empty.
        sqlStr = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing,cheng_xing from [yong_hu] where id = " + yong_hu_id;

        oleDbReader = yong_hu.OleDbHelper5.GetDataReader(sqlStr);
        if (oleDbReader.Read())
        {
            xing_ming = oleDbReader["xing_ming"].ToString();
            shou_ji = oleDbReader["shou_ji"].ToString();
            ji_fen = oleDbReader["ji_fen"].ToString();
            qu_yu_id = oleDbReader["xian_id"].ToString();
            fa_bu_yong_hu_gong_si = oleDbReader["gong_si"].ToString();
            zheng_shu_shen_he = oleDbReader["zheng_shu_tp_shen_he"].ToString();
            shen_fen_zheng_shen_he = oleDbReader["sfz_tu_pian_shen_he"].ToString();
            tou_xiang = oleDbReader["tou_xiang"].ToString();
            fa_bu_yong_hu_lei_xing = oleDbReader["yong_hu_lei_xing"].ToString();
            cheng_xin_biao_zhi = oleDbReader["cheng_xing"].ToString();
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        yong_hu.OleDbHelper5.Close();

        //图标
        string ren_zheng = "";
        // The ID-card flag must be exactly "1" to show the verified icon; any other value,
        // including empty, shows the unverified one.
        if (shen_fen_zheng_shen_he == "1")
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }

        // Same rule for the professional certificate flag; both icons are always emitted, one of
        // each pair.
        if (zheng_shu_shen_he == "1")
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", ren_zheng);
        //图标

        if (tou_xiang == "")
        {
            // An empty avatar name falls back to a default image; otherwise the encoded file name
            // is placed under the avatar folder.
            tou_xiang = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang = "../../../../yong_hu/tou_xiang/" + HttpUtility.HtmlEncode(tou_xiang);
        }

        pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", tou_xiang);
        // An empty points value is treated as 0 before the integer conversion; the level number
        // returned by yong_hu_deng_ji selects the dj_ image file.
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen == "" ? "0" : ji_fen)) + ".gif\" height=\"9\" border='0'>");
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", get_cheng_shi_ming(qu_yu_id));

        // The company name is cut with ti_qu_zi_fu to 8 before encoding, so the encoded text may
        // be longer than the cut.
        pageStr = pageStr.Replace("{$gong_si}", HttpUtility.HtmlEncode(ti_qu_zi_fu(fa_bu_yong_hu_gong_si, 8)));

        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", yong_hu_id);

        //第二套相关连接开始(同一小区房源标签)
        string tong_yi_xiao_qu_fang_yuan_biao_qian = "";

        // Finds up to ten other listings whose estate name contains this one's, newest first;
        // single quotes are doubled for the SQL literal, and an empty name yields '%%', which
        // matches every non-null name.
        sqlStr = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  xiao_qu_ming like '%" + xiao_qu_ming.Replace("'", "''") + "%' order by fa_bu_shi_jian desc";

        oleDbReader = zu_fang.OleDbHelper7.GetDataReader(sqlStr);
        // The loop cap of 10 matches the top 10 in the query; reaching the end of the rows breaks
        // out early.
        for (int i = 0; i < 10; i++)
        {
            if (!oleDbReader.Read())
            {
                break;
            }
            // The link path is /zf plus shi_jian_mu_lu of the publish time plus id.html, the same
            // scheme used when this method writes its own page, so links point to pages generated
            // this way; titles are cut to 16 for display while the full title goes in the title
            // attribute.
            tong_yi_xiao_qu_fang_yuan_biao_qian = tong_yi_xiao_qu_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(oleDbReader["fa_bu_shi_jian"].ToString()) + "" + oleDbReader["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbReader["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbReader["biao_ti"].ToString(), 16)) + "</a></div>";
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        zu_fang.OleDbHelper7.Close();

        pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        pageStr = pageStr.Replace("{$tong_yi_xiao_qu_fang_yuan_biao_qian}", tong_yi_xiao_qu_fang_yuan_biao_qian);
        //第二套相关连接结束



        //第三套相关连接开始（同一板块房源标签）
        string tong_yi_ban_kuai_fang_yuan_biao_qian = "";

        // Other listings in the same town; when this listing has no town id, the condition becomes
        // is null so it groups with other town-less listings instead of producing invalid SQL.
        sqlStr = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  zhen_id " + (zhen_id == "" ? "is null" : "= " + zhen_id) + " order by fa_bu_shi_jian desc";

        oleDbReader = zu_fang.OleDbHelper7.GetDataReader(sqlStr);
        for (int i = 0; i < 10; i++)
        {
            if (!oleDbReader.Read())
            {
                break;
            }
            tong_yi_ban_kuai_fang_yuan_biao_qian = tong_yi_ban_kuai_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(oleDbReader["fa_bu_shi_jian"].ToString()) + "" + oleDbReader["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbReader["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbReader["biao_ti"].ToString(), 16)) + "</a></div>";
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        zu_fang.OleDbHelper7.Close();

        // The town-based list fills a placeholder named tong_yi_ge_zhen rather than one matching
        // the variable name.
        pageStr = pageStr.Replace("{$tong_yi_ge_zhen_fang_yuan_biao_qian}", tong_yi_ban_kuai_fang_yuan_biao_qian);
        //第三套相关连接结束

        //第四套相关连接开始（同一人的房源标签）
        string tong_yi_ge_ren_fang_yuan_biao_qian = "";

        // Other listings by the same poster, newest first, using the poster id read from the
        // listing row.
        sqlStr = "select top 10 id,biao_ti,fa_bu_shi_jian from [zu_fang] where id <> " + xin_xi_id + " and  fa_bu_yong_hu_id = " + yong_hu_id + " order by fa_bu_shi_jian desc";

        oleDbReader = zu_fang.OleDbHelper7.GetDataReader(sqlStr);
        for (int i = 0; i < 10; i++)
        {
            if (!oleDbReader.Read())
            {
                break;
            }
            tong_yi_ge_ren_fang_yuan_biao_qian = tong_yi_ge_ren_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(oleDbReader["fa_bu_shi_jian"].ToString()) + "" + oleDbReader["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbReader["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbReader["biao_ti"].ToString(), 16)) + "</a></div>";
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        zu_fang.OleDbHelper7.Close();

        pageStr = pageStr.Replace("{$xing_ming}", HttpUtility.HtmlEncode(xing_ming));
        pageStr = pageStr.Replace("{$tong_yi_ge_ren_fang_yuan_biao_qian}", tong_yi_ge_ren_fang_yuan_biao_qian);
        //第四套相关连接结束

        string fang_yuan_tu_pian_biao_qian = "";//房源图片标签
        string di_yi_zhang_tu_pian_lu_jing = "";//房源第一张图片路径
        //房源图片标签开始

        string tu_pian_ming = "";//图片名（相对路径）
        // The room and hall texts, and the type label below, are not reset per photo, so a photo
        // with an empty value shows the previous photo's value.
        string tu_pian_shi = "";
        string tu_pian_ting = "";
        string tu_pian_lei_xing = "";//图片类型例如：　展示图、户型图
        string tu_pian_lei_xing_biao_qian = ""; //图片类型标签

        // Up to five photos for this listing, newest first by shi_jian; that time also selects the
        // photo's storage folder through shi_jian_mu_lu.
        sqlStr = "select top 5 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [zf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_id + " order by shi_jian desc";
        oleDbReader = zf_tu_pian.OleDbHelper19.GetDataReader(sqlStr);
        for (int i = 0; i < 5; i++)
        {
            if (!oleDbReader.Read())
            {
                break;
            }
            tu_pian_ming = "../../../../zf/tu_pian" + shi_jian_mu_lu(oleDbReader["shi_jian"].ToString()) + HttpUtility.HtmlEncode(oleDbReader["wen_jian_ming"].ToString());

            // The newest photo's path is kept separately for the {$di_yi_zhang_tu_pian_lu_jing}
            // placeholder; it stays empty when the listing has no photos.
            if (i == 0)
            {
                di_yi_zhang_tu_pian_lu_jing = tu_pian_ming;
            }

            if (oleDbReader["shi"].ToString() != "")
            {
                tu_pian_shi = HttpUtility.HtmlEncode(oleDbReader["shi"].ToString()) + "室，";
            }

            if (oleDbReader["ting"].ToString() != "")
            {
                tu_pian_ting = HttpUtility.HtmlEncode(oleDbReader["ting"].ToString()) + "厅，";
            }

            tu_pian_lei_xing = oleDbReader["tu_pian_lei_xing"].ToString();

            // Type codes "1" to "4" map to four labels; any other code keeps the label from the
            // previous photo, or empty for the first.
            switch (tu_pian_lei_xing)
            {
                case "1":
                    tu_pian_lei_xing_biao_qian = "室内图";
                    break;
                case "2":
                    tu_pian_lei_xing_biao_qian = "小区图";
                    break;
                case "3":
                    tu_pian_lei_xing_biao_qian = "户型图";
                    break;
                case "4":
                    tu_pian_lei_xing_biao_qian = "展示图";
                    break;
                default:
                    break;
            }

            // Each photo contributes a header row with its type label and a back-to-top link, then
            // the 600×480 image wrapped in a link to the same file.
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "<div class=\"er_shou_fang_pai_xu\">";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "<div class=\"f_y_f_l_x_bei_dian\"><div class=\"f_y_f_l_x_b_d_shang\">" + tu_pian_lei_xing_biao_qian + "</div></div>";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "<div class=\"f_y_f_l_you3\"><a href=\"#tou_bu_zi_liao\"><img src=\"../../../../tu_pian/tou_bu_zi_liao.gif\" alt=\"返回顶部\" border=\"0\"></a></div>";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "</div>";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "<div class=\"fang_yuan_xiang_xi\">";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "<a href='" + tu_pian_ming + "' target=\"_blank\"><img src=\"" + tu_pian_ming + "\" alt=\"" + tu_pian_shi + tu_pian_ting + HttpUtility.HtmlEncode(oleDbReader["miao_shu"].ToString()) + "\" ";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "align='center' width=\"600\" height=\"480\" border=\"0\"></a>";
            fang_yuan_tu_pian_biao_qian = fang_yuan_tu_pian_biao_qian + "</div>";
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        zf_tu_pian.OleDbHelper19.Close();


        pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", fang_yuan_tu_pian_biao_qian);
        //房源图片标签结束


        //对应的房源点评标签
        string ping_fen_biao_qian = "";

        // The rating fragment is prepared separately and gets its own {$xin_xi_id} before
        // insertion.
        ping_fen_biao_qian = fo.readOneFile("\\mo_ban\\qi_ta\\fang_yuan_dian_ping\\", "zf_dian_ping.html");
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$xin_xi_id}", xin_xi_id);

        // The average is kept in tenths as an integer: 45 total points over 10 ratings gives
        // 45*10/10 = 45, displayed as 4.5; both inputs must be positive, otherwise it stays 0.
        int ping_jun_fen = 0;
        if (ping_fen > 0 && dian_ping_ci_shu > 0)
        {
            ping_jun_fen = ping_fen * 10 / dian_ping_ci_shu;
        }
        int zhi_zheng_wei_zhi = 0;
        if (ping_jun_fen > 0)
        {
            // Only for a positive average, and with integer division: 45 gives 59 + (45-10)*81/10
            // = 59 + 283 = 342, 10 gives 59 and 50 gives 383; a zero average leaves the value at
            // 0.
            zhi_zheng_wei_zhi = 59 + ((ping_jun_fen - 10) * 81 / 10);
        }

        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$zhi_zheng_wei_zhi}", zhi_zheng_wei_zhi.ToString());
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$ping_jun_de_fen}", (Convert.ToDouble(ping_jun_fen) / 10).ToString());
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$dian_ping_ci_shu}", dian_ping_ci_shu.ToString());

        pageStr = pageStr.Replace("{$ping_fen_biao_qian}", ping_fen_biao_qian);
        //对应的房源点评标签结束



        //访客留下的最新点评标签
        string zui_xin_liu_yan = "";

        // The visitor label defaults to the site name plus a red visitor marker and is reset at
        // the start of each message so one message's sender name never carries to the next.
        string fa_xin_ren_xing_ming = wang_zhan_ming + "<font color=\"red\">游客</font>";
        // Up to ten messages of category 2 for this listing, newest first by id.
        sqlStr = "select top 10 fa_xin_ren_id,shi_jian,nei_rong from [duan_xin] where fen_lei = 2 and dui_ying_fang_yuan_id = " + xin_xi_id + " order by id desc";

        oleDbReader = duan_xin.OleDbHelper3.GetDataReader(sqlStr);
        OleDbDataReader oleDbReader2;
        for (int i = 0; i < 10; i++)
        {
            if (!oleDbReader.Read())
            {
                break;
            }

            fa_xin_ren_xing_ming = wang_zhan_ming + "<font color=\"red\">游客</font>";
            // A sender id that is empty or "0" keeps the visitor label; otherwise the sender's
            // name is looked up on the user helper while the message reader is still open.
            if (oleDbReader["fa_xin_ren_id"].ToString() != "" && oleDbReader["fa_xin_ren_id"].ToString() != "0")
            {
                sqlStr = "select xing_ming from [yong_hu] where id = " + oleDbReader["fa_xin_ren_id"].ToString();
                oleDbReader2 = yong_hu.OleDbHelper5.GetDataReader(sqlStr);
                if (oleDbReader2.Read())
                {
                    fa_xin_ren_xing_ming = wang_zhan_ming + "用户<font color=\"red\">" + HttpUtility.HtmlEncode(oleDbReader2["xing_ming"].ToString()) + "</font>";
                }

                oleDbReader2.Close();
                oleDbReader2.Dispose();
                yong_hu.OleDbHelper5.Close();
            }

            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_lybt\">";
            zui_xin_liu_yan = zui_xin_liu_yan + fa_xin_ren_xing_ming + " 留言于 " + HttpUtility.HtmlEncode(oleDbReader["shi_jian"].ToString());
            zui_xin_liu_yan = zui_xin_liu_yan + "</div>";

            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"fang_yuan_xiang_xi\">";
            // The text is cut at the first "我的联系电话：" label by turning it into "*" and keeping what
            // precedes the first "*", so "好房*真的" also becomes "好房"; the result is HtmlEncoded.
            zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_1hang\">" + HttpUtility.HtmlEncode(oleDbReader["nei_rong"].ToString().Replace("我的联系电话：", "*").Split('*')[0]) + "</div>";
            zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
        }

        oleDbReader.Close();
        oleDbReader.Dispose();
        duan_xin.OleDbHelper3.Close();
        pageStr = pageStr.Replace("{$zui_xin_liu_yan}", zui_xin_liu_yan);
        //访客留下的最新点评标签结束


        //站内短信提问标签
        string zhan_nei_duan_xin = fo.readOneFile("\\mo_ban\\qi_ta\\", "zai_xian_liu_yan.html");
        // Category "2" matches the message category queried above and the navigation category set
        // below.
        zhan_nei_duan_xin = zhan_nei_duan_xin.Replace("{$fen_lei}", "2");
        pageStr = pageStr.Replace("{$zai_xian_liu_yan}", zhan_nei_duan_xin);


        //发送邮件提问标签
        string fa_song_you_jian = fo.readOneFile("\\mo_ban\\qi_ta\\", "fa_song_you_jian.html");
        // The mail form fragment gets the same category and a fixed zf_you_jian target value
        // before insertion.
        fa_song_you_jian = fa_song_you_jian.Replace("{$fen_lei}", "2");
        fa_song_you_jian = fa_song_you_jian.Replace("{$tiao_zhuang_dao}", "zf_you_jian");

        pageStr = pageStr.Replace("{$fa_song_you_jian}", fa_song_you_jian);


        //预约看房标签
        string yu_yue_kan_fang = fo.readOneFile("\\mo_ban\\qi_ta\\", "yu_yue_kan_fang.html");

        pageStr = pageStr.Replace("{$yu_yue_kan_fang}", yu_yue_kan_fang);

        //诚信声明标签
        string cheng_xin_sheng_ming = "<img src=\"../../../../tu_pian/cxsm.jpg\" border=\"0\" height=\"12\" width=\"15\">该经纪人未进行诚信声明";
        // The honesty flag must be exactly "1" to show the declared text and icon; any other value
        // keeps the default not-declared text.
        if (cheng_xin_biao_zhi == "1")
        {
            cheng_xin_sheng_ming = "<img src=\"../../../../tu_pian/fef.gif\" border=\"0\" height=\"12\" width=\"15\">该经纪人已进行诚信声明";
        }

        pageStr = pageStr.Replace("{$cheng_xing_sheng_ming_biao_qian}", cheng_xin_sheng_ming);


        // Both link-row placeholders are cleared so the literal markers do not appear in the
        // output.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");

        // HttpContext.Current must be non-null, so this method has to run inside a web request.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_ti2}", HttpUtility.HtmlEncode(biao_ti));
        pageStr = pageStr.Replace("{$xian_id}", xian_id);
        pageStr = pageStr.Replace("{$xian_ming}", xian_ming);
        pageStr = pageStr.Replace("{$zhen_id}", zhen_id);
        pageStr = pageStr.Replace("{$zhen_ming}", zhen_ming);
        pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        pageStr = pageStr.Replace("{$wu_ye_yong_tu}", HttpUtility.HtmlEncode(wu_ye_yong_tu));
        pageStr = pageStr.Replace("{$shi}", HttpUtility.HtmlEncode(shi));
        pageStr = pageStr.Replace("{$ting}", HttpUtility.HtmlEncode(ting));
        pageStr = pageStr.Replace("{$wei}", HttpUtility.HtmlEncode(wei));
        pageStr = pageStr.Replace("{$chu}", HttpUtility.HtmlEncode(chu));
        pageStr = pageStr.Replace("{$mian_ji}", HttpUtility.HtmlEncode(mian_ji));
        pageStr = pageStr.Replace("{$chu_zu_lei_xing}", HttpUtility.HtmlEncode(chu_zu_lei_xing));
        // Relative link to this page built with the same publish-time folder and id file name used
        // by the write at the end.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../zf" + shi_jian_mu_lu(fa_bu_shi_jian) + "" + xin_xi_id + ".html");
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", HttpUtility.HtmlEncode(fa_bu_shi_jian));
        // The county name is wrapped in brackets and inserted as returned by get_cheng_shi_ming,
        // while the estate address is encoded.
        pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + HttpUtility.HtmlEncode(xiao_qu_di_zhi));
        pageStr = pageStr.Replace("{$chao_xiang}", HttpUtility.HtmlEncode(chao_xiang));
        pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        pageStr = pageStr.Replace("{$di_ji_ceng}", HttpUtility.HtmlEncode(di_ji_ceng));
        pageStr = pageStr.Replace("{$gong_ji_ceng}", HttpUtility.HtmlEncode(gong_ji_ceng));
        pageStr = pageStr.Replace("{$shou_ji}", HttpUtility.HtmlEncode(shou_ji));
        pageStr = pageStr.Replace("{$nei_rong}", xiang_xi_nei_rong);
        pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", HttpUtility.HtmlEncode(wu_ye_lei_xing));
        // This call passes the user-type text, while the level icon above passes an integer points
        // value.
        pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(fa_bu_yong_hu_lei_xing));
        // Zero entries are stripped from the comma list: "0,1,0" becomes "0,1" after removing
        // ",0", then "1" after removing "0,".
        pageStr = pageStr.Replace("{$pei_tao_she_shi}", HttpUtility.HtmlEncode(pei_tao_she_shi.Replace(",0", "").Replace("0,", "")));
        pageStr = pageStr.Replace("{$xian_lu}", get_xian_lu_or_zhan_tai_ming(xian_lu));
        pageStr = pageStr.Replace("{$zhan_tai}", get_xian_lu_or_zhan_tai_ming(zhan_tai));
        pageStr = pageStr.Replace("{$zu_jin}", HttpUtility.HtmlEncode(zu_jin));
        pageStr = pageStr.Replace("{$zu_jin_dan_wei}", zhu_jin_dan_wei(zu_jin_dan_wei));
        pageStr = pageStr.Replace("{$fu_zu_fang_shi}", HttpUtility.HtmlEncode(fu_zu_fang_shi));

        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", yong_hu_id);
        pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);

        //顶部导航
		
		//fl=2　是租房的　　
		string fen_lei = "2";
		
        // The top navigation is built for category "2", the same category used for messages and
        // forms above.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(fen_lei));

        //热门搜索
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("2", 5));

        //公共的标签
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + HttpUtility.HtmlEncode(xiao_qu_ming) + "租房信息," + xian_ming + "房屋出租," + ti_qu_zi_fu(qu_diao_html(xiang_xi_nei_rong), 40) + "," + cheng_shi + "房屋出租信息," + cheng_shi + "租房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");
        // Like the description placed just before it, the page title is assembled from listing
        // fields: estate 阳光花园, 2 rooms, 1 hall and rent 1500 give "阳光花园租房 ", the city and estate
        // with "房屋出租 ", "2室1厅 租金:1500", the rent unit text, then the encoded listing title.
        pageStr = pageStr.Replace("{$biao_ti}", HttpUtility.HtmlEncode(xiao_qu_ming) + "租房 " + cheng_shi + HttpUtility.HtmlEncode(xiao_qu_ming) + "房屋出租 " + HttpUtility.HtmlEncode(shi) + "室" + HttpUtility.HtmlEncode(ting) + "厅 租金:" + HttpUtility.HtmlEncode(zu_jin) + zhu_jin_dan_wei(zu_jin_dan_wei) + HttpUtility.HtmlEncode(biao_ti));
        

        // The output of fang_dao_ban("no", "yes") is appended after the whole template, so it ends
        // up after the footer.
        pageStr += fang_dao_ban("no", "yes");

        // The file path mirrors the link scheme: folder \zf plus shi_jian_mu_lu of the publish
        // time, file name id.html, so re-rendering the same listing overwrites its page.
        fo.writeOneFile("\\zf" + shi_jian_mu_lu(fa_bu_shi_jian), "" + xin_xi_id + ".html", pageStr);

        // Success is reported by the fixed text "ok"; the rendered HTML is not returned.
        pageStr = "ok";

        return pageStr;
    }
}
