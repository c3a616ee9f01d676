/*
 * Builds a printable page for one rental listing and caches the finished HTML as a file named
 * after the request's query text. zhu_kong is the entry point. It first deletes expired cache
 * files, then either reads the cached copy or calls zf_da_ying to rebuild the page and write it
 * back. zf_da_ying loads the print template and fills its {$...} placeholders from four reads: the
 * site-owner row, the listing row in zu_fang, the publisher row in yong_hu and up to three rows
 * from zf_tu_pian. Each read uses its own reader and helper, both closed right after. The two
 * methods share the pageStr field: zf_da_ying appends to it, and zhu_kong overwrites it with the
 * final result.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class zf_da_ying_Default : PublicClass
{
    /// <summary>
    /// File helper for every template and cache read and write in this page; paths are passed as a
    /// folder plus a file name.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Page text shared by both methods. zf_da_ying appends the template to it with +=, so it must
    /// still be empty when that method starts, as it is on a new page instance.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// Filled while zf_da_ying reads the site-owner row. wang_zhan_ming is used again later in that
    /// method, in the QQ link text and in the {$shuo_ming} description.
    /// </summary>
    private string _wang_zhan_ming;
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }

    private string _ping_dao_ming;
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }

    private string _biao_ti;
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }

    private string _shuo_ming;
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }

    private string _cheng_shi;
    public string cheng_shi
    {
        get { return _cheng_shi; }
        set { _cheng_shi = value; }
    }

    /// <summary>
    /// xian_ming and zhen_ming hold names looked up from the listing's xian_id and zhen_id after
    /// the listing row is read.
    /// </summary>
    private string _xian_ming;
    public string xian_ming
    {
        get { return _xian_ming; }
        set { _xian_ming = value; }
    }

    private string _zhen_ming;
    public string zhen_ming
    {
        get { return _zhen_ming; }
        set { _zhen_ming = value; }
    }

    public string zhu_kong()
    {
        string yu_ming = ""; //指定语名
        // Replacing ".aspx?" changes the URL only when it contains that text, so comparing the
        // result with the original tells whether a query string is present.
        if (Request.Url.AbsoluteUri.Replace(".aspx?", "*") != Request.Url.AbsoluteUri)
        {
            // Split('*')[1] keeps the text after the first ".aspx?" up to any later '*'. For
            // "/x/Default.aspx?xin_xi_id=12", "xin_xi_id=12" goes to liu_zi_mu_he_shu_zi, and its
            // result becomes the cache file name.
            yu_ming = liu_zi_mu_he_shu_zi(Request.Url.AbsoluteUri.Replace(".aspx?", "*").Split('*')[1]); ;
        }
        else 
        {
            yu_ming = "Default";
        }


        //开始缓存       
        string[] xin_txt = gen_xin_txt;
        // gen_xin_txt supplies the cache duration as element 0 and its unit as element 1. Both
        // must be integer text, or Convert.ToInt32 throws.
        int shi_chang = Convert.ToInt32(xin_txt[0]);
        int dan_wei = Convert.ToInt32(xin_txt[1]);
        // Expired files are removed before the freshness check, so a file deleted here is handled
        // as needing a rebuild below.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\zf\\da_ying\\huan_cun\\");//删除指定时间的文件
        string lu_jing = "\\zf\\da_ying\\huan_cun\\";
        string wen_jian_ming = yu_ming + ".html";
        // xiu_gai_duo_jiu reports the cache file's age in the same unit, and this result is the
        // only input to the decision below.
        int yi_bao_cun_shi_jian = xiu_gai_duo_jiu(dan_wei, lu_jing + wen_jian_ming);
        // The file is kept while its age lies between fu_cun_shi and zheng_cun_shi. With shi_chang
        // 5 that range is -4 to 4, so an age of 5 rebuilds the page. With shi_chang 1 the range is
        // 0 to 0, because fu_cun_shi is forced to 0 below.
        int zheng_cun_shi = shi_chang - 1; //缓存时间1为永不过期
        int fu_cun_shi = -(shi_chang - 1);
        if (shi_chang == 1)
        {
            fu_cun_shi = 0;
        }
        // Any age outside the range makes zf_da_ying rebuild the page. Whatever it returns,
        // including an empty string for a missing listing, is written as the cache file.
        if (yi_bao_cun_shi_jian > zheng_cun_shi || yi_bao_cun_shi_jian < fu_cun_shi) //修改时间大于缓存时间时重新生成
        {
            pageStr = zf_da_ying(); //网站逻辑代码,  网页上的静态部分
            // A failed write is ignored, so the freshly built page is still returned to this
            // request.
            try
            {
                fo.writeOneFile(lu_jing, wen_jian_ming, pageStr);
            
            }
            catch (Exception){  }

            
        }
        else
        {
            // Cache hit: the stored HTML is returned as it is, without touching the database.
            pageStr = fo.readOneFile(lu_jing, wen_jian_ming);

        }

        // fang_dao_ban output is added after the cache step, so it is appended to both cached and
        // freshly built pages.
        return pageStr + fang_dao_ban("no","yes"); //html代码
    }

    public string zf_da_ying()
    {
        // The template is loaded on every rebuild; each Replace below only swaps placeholder text
        // in this copy.
        pageStr += fo.readOneFile("\\mo_ban\\nei_rong\\", "zf_da_ying.html"); //打印模版
        string xin_xi_id = base.Request.QueryString["xin_xi_id"];
        int xin_xi_id_shu;
        // A missing or non-numeric xin_xi_id becomes "0", so the queries below that concatenate it
        // always receive an integer string.
        if (int.TryParse(xin_xi_id, out xin_xi_id_shu))
        {
            xin_xi_id = xin_xi_id_shu.ToString();
        }
        else
        {
            xin_xi_id = "0";
        }
        ping_dao_ming = "租房打印";

        //开站者信息开始
        string strSql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Reads the row with id 1. Read's result is not checked, so this row has to exist, or the
        // column reads below throw.
        System.Data.OleDb.OleDbDataReader dr2 = guang_li_yuan.OleDbHelper2.GetDataReader(strSql);
        dr2.Read();

        cheng_shi = huan_yuan_te_shu_fu_hao(dr2["gong_si_qu_yu"].ToString());

        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr2["lian_xi_ren"].ToString()));       
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr2["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr2["dian_hua1"].ToString()));
        // The two extra phone numbers always get a " - " prefix, even when the column is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr2["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr2["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr2["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr2["bie_an"].ToString()));
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr2["wan_zhan_ming"].ToString());
        // wang_zhan_ming has to be set here, before the QQ blocks, because their alt and title
        // text use it.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr2["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr2["tong_ji_dai_ma"].ToString()));

        if (dr2["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            // An empty QQ column removes the placeholder, so no link or image is left in the page.
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (dr2["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (dr2["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        string fu_wu_fan_wei = "";
        // The service-range line is wrapped in its div only when there is text; otherwise the
        // placeholder becomes empty.
        if (dr2["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr2["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);


        // The reader and the helper connection are closed before the next query opens its own
        // helper.
        dr2.Close(); dr2.Dispose(); guang_li_yuan.OleDbHelper2.Close();//开站者信息结束    



        // This local biao_ti hides the biao_ti property, so the listing title never reaches the
        // property.
        string biao_ti = "";
        string nei_rong = "";
        string xian_id = "";
        string zhen_id = "";
        string shi = "";
        string ting = "";
        string wei = "";
        string chu = "";
        string xiao_qu_ming = "";
        string xiao_qu_di_zhi = "";
        string chu_zu_lei_xing = "";
        string wu_ye_yong_tu = "";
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
        string fa_bu_yong_hu_id = "";
        string mian_ji = "";
        string di_ji_ceng = "";
        string gong_ji_ceng = "";
        string fang_yuan_fen_lei = "";
        string liu_lan_ci_shu = "";
        string zu_jin = "";
        string zu_jin_dan_wei = "";
        string fu_zu_fang_shi = "";
        // Although "top 6" is requested, only the first row is read below.
        strSql = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,wu_ye_yong_tu,chu_zu_lei_xing,wu_ye_lei_xing,zhuang_xiu,chao_xiang,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,fang_yuan_fen_lei,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu from [zu_fang] where id = " + xin_xi_id + "";
        System.Data.OleDb.OleDbDataReader dr = zu_fang.OleDbHelper7.GetDataReader(strSql);
        // If no row matches, every field stays empty; the empty fa_bu_yong_hu_id then ends the
        // method with an empty result.
        if (dr.Read())
        {
            
            int ping_fen = 0, dian_ping_ci_shu = 0;
            if (dr["ping_fen"].ToString() != "")
            {
                ping_fen = Convert.ToInt32(dr["ping_fen"].ToString());
            }

            if (dr["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(dr["dian_ping_ci_shu"].ToString());
            }


            fa_bu_yong_hu_id = dr["fa_bu_yong_hu_id"].ToString();
            biao_ti = dr["biao_ti"].ToString();
            nei_rong = huan_yuan_te_shu_fu_hao(dr["nei_rong"].ToString());
            xian_id = dr["xian_id"].ToString();
            zhen_id = dr["zhen_id"].ToString();
            shi = dr["shi"].ToString();
            ting = dr["ting"].ToString();
            wei = dr["wei"].ToString();
            chu = dr["chu"].ToString();
            xiao_qu_ming = dr["xiao_qu_ming"].ToString();
            xiao_qu_di_zhi = dr["xiao_qu_di_zhi"].ToString();
            chu_zu_lei_xing = dr["chu_zu_lei_xing"].ToString();
            wu_ye_yong_tu = dr["wu_ye_yong_tu"].ToString();
            wu_ye_lei_xing = dr["wu_ye_lei_xing"].ToString();
            zhuang_xiu = dr["zhuang_xiu"].ToString();
            chao_xiang = dr["chao_xiang"].ToString();
            pei_tao_she_shi = dr["pei_tao_she_shi"].ToString();
            te_se_wei_zhi = dr["te_se_wei_zhi"].ToString();
            xiao_qu = dr["xiao_qu"].ToString();
            she_ji = dr["she_ji"].ToString();
            zhuang_kuang = dr["zhuang_kuang"].ToString();
            xian_lu = dr["xian_lu"].ToString();
            zhan_tai = dr["zhan_tai"].ToString();
            gong_jiao = dr["gong_jiao"].ToString();
            tui_jian = dr["tui_jian"].ToString();
            fa_bu_shi_jian = dr["fa_bu_shi_jian"].ToString();
            tui_jian_shi_jian = dr["tui_jian_shi_jian"].ToString();
            fa_bu_yong_hu_id = dr["fa_bu_yong_hu_id"].ToString();
            mian_ji = dr["mian_ji"].ToString();
            di_ji_ceng = dr["di_ji_ceng"].ToString();
            gong_ji_ceng = dr["gong_ji_ceng"].ToString();
            fang_yuan_fen_lei = dr["fang_yuan_fen_lei"].ToString();
            liu_lan_ci_shu = dr["liu_lan_ci_shu"].ToString();
            zu_jin = dr["zu_jin"].ToString();
            zu_jin_dan_wei = dr["zu_jin_dan_wei"].ToString();
            fu_zu_fang_shi = dr["fu_zu_fang_shi"].ToString();
          
        }
        dr.Close(); dr.Dispose(); zu_fang.OleDbHelper7.Close();
        // An empty publisher id also covers id "0", which is used for bad input. The template
        // filled so far is discarded.
        if (fa_bu_yong_hu_id == "") { return String.Empty; }
        xian_ming = get_cheng_shi_ming(xian_id);
        zhen_ming = get_cheng_shi_ming(zhen_id);

        string xing_ming = ""; string shou_ji = ""; string ji_fen = ""; string yong_hu_xian_id = ""; string tou_xiang = "";
        string gong_si = ""; string zheng_shu_tp_shen_he = ""; string sfz_tu_pian_shen_he = ""; string yong_hu_lei_xing = "";//会员信息

        strSql = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing from [yong_hu] where id = " + fa_bu_yong_hu_id + "";
        System.Data.OleDb.OleDbDataReader dr3 = yong_hu.OleDbHelper5.GetDataReader(strSql);
        // Names and phone are HTML-encoded and the avatar file name is attribute-encoded before
        // they are placed in markup. If the user row is missing, all of them stay empty.
        if (dr3.Read())
        {
            xing_ming = HttpUtility.HtmlEncode(dr3["xing_ming"].ToString());
            shou_ji = HttpUtility.HtmlEncode(dr3["shou_ji"].ToString());
            ji_fen = dr3["ji_fen"].ToString();
            yong_hu_xian_id = dr3["xian_id"].ToString();
            gong_si = dr3["gong_si"].ToString();
            zheng_shu_tp_shen_he = dr3["zheng_shu_tp_shen_he"].ToString();
            sfz_tu_pian_shen_he = dr3["sfz_tu_pian_shen_he"].ToString();
            tou_xiang = HttpUtility.HtmlAttributeEncode(dr3["tou_xiang"].ToString());
            yong_hu_lei_xing = dr3["yong_hu_lei_xing"].ToString();
        }
        dr3.Close(); dr3.Dispose(); yong_hu.OleDbHelper5.Close();

        //认证信息
        string ren_zheng = "";
        // Only the exact value "1" counts as verified. Any other value, including an empty one,
        // shows the not-verified badge, for the ID card and the certificate alike.
        if (sfz_tu_pian_shen_he == "1")
        {
            ren_zheng = ren_zheng + "<img title=\"" + xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }

        if (zheng_shu_tp_shen_he == "1")
        {
            ren_zheng = ren_zheng + "<img title=\"" + xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", ren_zheng);


        //会员头像
        string tou_xiang_url = "";
        // An empty avatar value falls back to the shared placeholder image.
        if (tou_xiang == "")
        {
            tou_xiang_url = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_url = "../../../../yong_hu/tou_xiang/" + tou_xiang + "";
        }
        pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", tou_xiang_url);



        // An empty points value is treated as 0. The level number from yong_hu_deng_ji selects the
        // image dj_N.gif.
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(ji_fen == "" ? 0 : Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", get_cheng_shi_ming(yong_hu_xian_id));
        // The company name is cut to 8 characters by ti_qu_zi_fu and then HTML-encoded.
        pageStr = pageStr.Replace("{$gong_si}", HttpUtility.HtmlEncode(ti_qu_zi_fu(gong_si, 8)));
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        pageStr = pageStr.Replace("{$xing_ming}", xing_ming);

        string tu_pian_biao_qian = "";
        string di_yi_zhang_tu_pian_lu_jing = "";
        string tu_pian_lu_jing = "";
        strSql = "select top 3 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [zf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_id + " order by shi_jian desc";
        System.Data.OleDb.OleDbDataReader dr4 = zf_tu_pian.OleDbHelper19.GetDataReader(strSql);
        // At most three images, newest first by shi_jian. The loop stops early when the reader
        // runs out, so zero to three image blocks are built.
        for (int a = 0; a < 3; a++)
        {
            if (!dr4.Read())
            {
                break;
            }
            else
            {
                // Images are stored in a folder derived from each image's shi_jian by
                // shi_jian_mu_lu, followed by its file name.
                tu_pian_lu_jing = "../../../../zf/tu_pian" + shi_jian_mu_lu(dr4["shi_jian"].ToString()) + dr4["wen_jian_ming"].ToString() + "";                

                // Only the first image gets the d_y_n_r_tu_pian1 class; the second and third get
                // d_y_n_r_tu_pian2.
                if (a == 0)
                {
                    tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"d_y_n_r_tu_pian1\"><div class=\"d_y_n_r_t_p_nei\"><img src=\"" + tu_pian_lu_jing + "\" width=\"188\" height=\"160\" border=\"0\"></div></div>";
                }
                else
                {
                    tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"d_y_n_r_tu_pian2\"><div class=\"d_y_n_r_t_p_nei\"><img src=\"" + tu_pian_lu_jing + "\" width=\"188\" height=\"160\" border=\"0\"></div></div>";
                }
            }
        }

        dr4.Close(); dr4.Dispose(); zf_tu_pian.OleDbHelper19.Close();


        // di_yi_zhang_tu_pian_lu_jing is never assigned above, so this placeholder is replaced
        // with an empty string.
        pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", tu_pian_biao_qian);

        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);//当前域名
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);

        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        // The listing title goes into {$biao_ti2}; {$biao_ti} is filled near the end with the
        // channel name. Because the closing brace is part of the token, "{$biao_ti}" is not a
        // substring of "{$biao_ti2}".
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
        // The link to the listing's own static page uses a folder derived from its publish time
        // plus "<id>.html".
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../zf" + shi_jian_mu_lu(fa_bu_shi_jian) + xin_xi_id + ".html");
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", fa_bu_shi_jian);
        pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + HttpUtility.HtmlEncode(xiao_qu_di_zhi));
        pageStr = pageStr.Replace("{$chao_xiang}", HttpUtility.HtmlEncode(chao_xiang));
        pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        pageStr = pageStr.Replace("{$di_ji_ceng}", HttpUtility.HtmlEncode(di_ji_ceng));
        pageStr = pageStr.Replace("{$gong_ji_ceng}", HttpUtility.HtmlEncode(gong_ji_ceng));
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
        pageStr = pageStr.Replace("{$nei_rong}", nei_rong);
        pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));


        string lou_ceng_deng_ji = "低层";
        // Floors are classified from the total floor count, with an empty value treated as 0. For
        // example, 25 gives 高层, 6 gives 多层, and 3 or 0 stay 低层.
        int gong_ji_ceng2 = gong_ji_ceng == "" ? 0 : Convert.ToInt32(gong_ji_ceng);
        if (gong_ji_ceng2 >= 20)
        {
            lou_ceng_deng_ji = "高层";
        }


        // The range 4 to 19 is 多层; counts of 20 or more were already set to 高层 above.
        if (gong_ji_ceng2 < 20 && gong_ji_ceng2 > 3)
        {
            lou_ceng_deng_ji = "多层";
        }

        pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", lou_ceng_deng_ji);
        pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(yong_hu_lei_xing));
        // Removes ",0" and "0," entries from the facility list before encoding. For example,
        // "wifi,0,tv" becomes "wifi,tv".
        pageStr = pageStr.Replace("{$pei_tao_she_shi}", HttpUtility.HtmlEncode(pei_tao_she_shi.Replace(",0", "").Replace("0,", "")));
        pageStr = pageStr.Replace("{$xian_lu}", get_xian_lu_or_zhan_tai_ming(xian_lu));
        pageStr = pageStr.Replace("{$zhan_tai}", get_xian_lu_or_zhan_tai_ming(zhan_tai));
        pageStr = pageStr.Replace("{$zu_jin}", HttpUtility.HtmlEncode(zu_jin));
        // The rent unit is passed through zhu_jin_dan_wei instead of being printed raw, unlike the
        // rent amount on the line above.
        pageStr = pageStr.Replace("{$zu_jin_dan_wei}", zhu_jin_dan_wei(zu_jin_dan_wei));
        pageStr = pageStr.Replace("{$fu_zu_fang_shi}", HttpUtility.HtmlEncode(fu_zu_fang_shi));
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);
        // The description combines the site name, city, encoded community name, county name and
        // the first 40 characters of the content after qu_diao_html strips it.
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + HttpUtility.HtmlEncode(xiao_qu_ming) + "租房信息," + xian_ming + "房屋出租," + ti_qu_zi_fu(qu_diao_html(nei_rong), 40) + "," + cheng_shi + "房屋出租信息," + cheng_shi + "租房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");
        // The page's {$biao_ti} slot receives the channel name set at the start of this method.
        pageStr = pageStr.Replace("{$biao_ti}", ping_dao_ming);
        // fang_dao_ban output is appended here as well, so a rebuilt page carries it in the cached
        // file, and zhu_kong appends it again when returning.
        pageStr += fang_dao_ban("no","yes");
        return pageStr;
    }
}
