/*
 * Builds a printable HTML page for one second-hand housing listing, chosen by the xin_xi_id query
 * value, and keeps the result as an .html file under \esf\da_ying\huan_cun\. zhu_kong is the entry
 * point: it derives a cache file name from the request URL's query text, clears expired cache
 * files, then either reuses the cached file or calls esf_da_ying to rebuild and write it.
 * esf_da_ying loads a template and fills its {$...} placeholders with string Replace calls,
 * reading in turn the site settings row, the listing row, the publishing user's row and up to
 * three listing images. Each reader is closed with its helper's connection before the next query
 * opens, and the pageStr field carries the page text between the two methods.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

/// <summary>
/// Implementing IRequiresSessionState gives each request read and write access to session state.
/// </summary>
public class esf_da_ying_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /* 强类型支持 */
    protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    /* 强类型支持 */
    protected new System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }





    /// <summary>
    /// File helper for the template read, the cache read and the cache write; each call takes a
    /// backslash folder path and a separate file name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Shared by both methods: esf_da_ying appends the template to it with +=, so its content on
    /// entry becomes part of the page, while zhu_kong overwrites it with the final result.
    /// </summary>
    string pageStr = string.Empty;
    /// <summary>
    /// Backing fields for the properties below; esf_da_ying sets several of them and reads them
    /// back while filling placeholders, and the local biao_ti declared inside that method hides the
    /// biao_ti property there.
    /// </summary>
    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private string _cheng_shi;
    private string _xian_ming;
    private string _zhen_ming;
    //****************************************************************
    //这是属性
    //****************************************************************
    /// <summary>//网站名
    /// //网站名
    /// </summary>
    public string wang_zhan_ming
    {
        set
        {
            _wang_zhan_ming = value;
        }
        get
        {
            return _wang_zhan_ming;
        }

    }
    /// <summary>//频道名
    /// //频道名
    /// </summary>
    public string ping_dao_ming
    {
        set
        {
            _ping_dao_ming = value;
        }
        get
        {
            return _ping_dao_ming;
        }
    }
    /// <summary>//标题
    /// //标题
    /// </summary>
    public string biao_ti
    {
        set
        {
            _biao_ti = value;
        }
        get
        {
            return _biao_ti;
        }
    }
    /// <summary>//说明
    /// //说明
    /// </summary>
    public string shuo_ming
    {
        set
        {
            _shuo_ming = value;
        }
        get
        {
            return _shuo_ming;
        }
    }
    /// <summary>//城市
    /// //城市
    /// </summary>
    public string cheng_shi
    {
        set
        {
            _cheng_shi = value;
        }
        get
        {
            return _cheng_shi;
        }
    }
    /// <summary>//县名
    /// //县名
    /// </summary>
    public string xian_ming
    {
        set
        {
            _xian_ming = value;
        }
        get
        {
            return _xian_ming;
        }

    }
    /// <summary>//镇名
    /// //镇名
    /// </summary>
    public string zhen_ming
    {
        set
        {
            _zhen_ming = value;
        }
        get
        {
            return _zhen_ming;
        }
    }
    /// <summary>
    /// 二手房打印
    /// </summary>
    /// <returns></returns>
    public string zhu_kong()
    {
        //获取到文件名
        string url = Request.Url.AbsoluteUri;
        // Replacing ".aspx?" and comparing tests whether the URL contains it; splitting on '*'
        // then keeps the text after the first ".aspx?" up to any later '*'. For
        // ".../Default.aspx?xin_xi_id=12" the text "xin_xi_id=12" goes to liu_zi_mu_he_shu_zi, and
        // its result becomes the cache file's base name, so each distinct query string maps to its
        // own file.
        if (url.Replace(".aspx?", "*") != url)
        {
            url = liu_zi_mu_he_shu_zi(url.Replace(".aspx?", "*").Split('*')[1]);

        }
        else
        {
            // Every request without a query string shares the one cache file Default.html.
            url = "Default";
        }
        //********************获取更新参数****************************************
        string[] txt = gen_xin_txt;
        // gen_xin_txt must supply at least two entries: the first becomes chang_du, which sets the
        // freshness window below, and the second becomes shi_jian, passed to both cache helpers;
        // Convert.ToInt32 throws if either is not an integer.
        int chang_du = Convert.ToInt32(txt[0]);
        int shi_jian = Convert.ToInt32(txt[1]);
        //********************获取更新参数****************************************
        //清除超时文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(chang_du, shi_jian, "\\esf\\da_ying\\huan_cun\\");
        //文件存取路径
        string lu_jing = "\\esf\\da_ying\\huan_cun\\";
        // The page is cached as the derived base name plus .html inside lu_jing, and
        // xiu_gai_duo_jiu's result for that file is compared with the window below.
        string wen_jian_ming = url + ".html";
        //取得已保存的时间
        int yi_bao_cun_shi_jian = xiu_gai_duo_jiu(shi_jian, lu_jing + wen_jian_ming);
        //判断是否已超时
        int zheng_shi_jian = chang_du - 1;
        // The cached file is reused only when that result lies in the closed range -(chang_du - 1)
        // to chang_du - 1. With chang_du = 3 the range is -2..2, so 2 reuses the file and 3
        // rebuilds it; with chang_du = 1 it is 0..0. With chang_du = 0 the bounds become 1 and -1,
        // so every value triggers a rebuild.
        int fu_shi_jian = -(chang_du - 1);
        if (chang_du == 1)
        {
            fu_shi_jian = 0;
        }
        //超时或是首次生成
        if (yi_bao_cun_shi_jian > zheng_shi_jian || yi_bao_cun_shi_jian < fu_shi_jian)
        {
            // A missing listing, or one with no publisher id, makes esf_da_ying return an empty
            // string, and that empty result is written to the cache like any other.
            pageStr = esf_da_ying();
            //写入文件
            try
            {
                // A failed write is swallowed, so the freshly built page is still returned to the
                // caller.
                fo.writeOneFile(lu_jing, wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // Inside the window the page comes straight from the cached file, and none of
            // esf_da_ying's database queries run.
            pageStr = fo.readOneFile(lu_jing, wen_jian_ming);
        }

        // The fang_dao_ban("no", "yes") text is added after the cache step, on both the cached and
        // the rebuilt path.
        return pageStr + fang_dao_ban("no", "yes");
    }
    /// <summary>
    /// 二手房打印
    /// </summary>
    /// <returns></returns>
    public string esf_da_ying()
    {
        //装入模版
        pageStr += fo.readOneFile("\\mo_ban\\nei_rong\\",
                                    "esf_da_ying.html");
        // A missing or non-integer xin_xi_id becomes 0 and the id string is rebuilt from the
        // parsed int, so the SQL below only ever receives int digits with an optional minus sign;
        // "abc" and "12a" both become "0".
        string fang_yuan_id = Request.QueryString["xin_xi_id"];
        int fang_yuan_id_shu;
        if (!int.TryParse(fang_yuan_id, out fang_yuan_id_shu))
        {
            fang_yuan_id_shu = 0;
        }
        fang_yuan_id = fang_yuan_id_shu.ToString();
        //频道名称
        ping_dao_ming = "二手房打印";
        //公共表
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Only the settings row with id = 1 is used; Read() is called once and that single row
        // fills the contact, site-name, statistics and QQ placeholders.
        OleDbDataReader sdr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        sdr.Read();
        // Kept in a property because it fills {$gong_si_qu_yu} later and is repeated several times
        // in the {$shuo_ming} text.
        cheng_shi = huan_yuan_te_shu_fu_hao(sdr["gong_si_qu_yu"].ToString());
        //下面才是替换模板（由此可见，和上面的可以是分开的，因为上与数据库有关）
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(sdr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(sdr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(sdr["dian_hua1"].ToString()));
        // The " - " separator is added even when dian_hua2 or dian_hua3 is empty, in which case
        // only the dash appears in the page.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(sdr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(sdr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(sdr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(sdr["bie_an"].ToString()));
        // Stored before use because the QQ links' alt and title text and the {$shuo_ming} text
        // reuse it.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(sdr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(sdr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(sdr["tong_ji_dai_ma"].ToString()));
        //****************************************************
        //QQ
        if (sdr["qq1"].ToString() != "")
        {
            // &#038; is an HTML-encoded "&", which keeps the query separators valid inside the
            // href attribute. A QQ placeholder whose field is empty is replaced with nothing.
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + sdr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + sdr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        // Same link markup as qq1, built from the qq2 number; qq3 below follows the same pattern.
        if (sdr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + sdr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + sdr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (sdr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + sdr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + sdr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        //*************************************************
        //服务范围
        string fu_wu_fan_wei = "";
        // The service-area block, including its wrapper div and label, appears only when the
        // column has text; otherwise the placeholder becomes empty.
        if (sdr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + sdr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // Each of the four readers in this method is closed together with its table's helper
        // before the next query starts.
        sdr.Close();
        sdr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        //*************取出数据库中对应的id数据
        string biao_ti = "";             //标题
        // All listing locals start empty, so a column the reader never fills leaves its
        // placeholder empty rather than null.
        string nei_rong = "";            //内容
        string xian_id = "";
        string zhen_id = "";
        string shi = "";
        string ting = "";
        string wei = "";
        string chu = "";
        string xiao_qu_ming = "";
        string xiao_qu_di_zhi = "";
        string shou_jia = "";
        string wu_ye_yong_tu = "";
        string wu_ye_lei_xing = "";
        string zhuang_xiu = "";
        string chao_xiang = "";
        string chan_quan = "";
        string jie_gou = "";
        string wu_ye_fei = "";
        string nian_fen = "";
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
        //取出数据
        sql = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,zhuang_xiu,chao_xiang,chan_quan,jie_gou,wu_ye_fei,nian_fen,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,duo_shao_qian_yi_ping_fang,fang_yuan_fen_lei,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu from [er_shou_fang] where id = " + fang_yuan_id;

        // Although the query says top 6, it filters on id and Read() is called once, so at most
        // the first returned row is used.
        OleDbDataReader dr = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        if (dr.Read())
        {
            //评分
            int fen = 0;
            // An empty ping_fen or dian_ping_ci_shu counts as 0; any other non-integer text makes
            // Convert.ToInt32 throw.
            if (dr["ping_fen"].ToString() != "")
            {
                fen = Convert.ToInt32(dr["ping_fen"].ToString());
            }

            int ci_shu = 0;
            if (dr["dian_ping_ci_shu"].ToString() != "")
            {
                ci_shu = Convert.ToInt32(dr["dian_ping_ci_shu"].ToString());
            }
            //取出发布用户的id
            //取出发布用户的id************************************************
            fa_bu_yong_hu_id = dr["fa_bu_yong_hu_id"].ToString();
            //************对应表字段值赋给变量************6
            biao_ti = HttpUtility.HtmlEncode(dr["biao_ti"].ToString());
            // Most display columns are HTML-encoded before insertion; nei_rong goes through
            // huan_yuan_te_shu_fu_hao instead, and the id columns and several others are copied as
            // stored.
            nei_rong = huan_yuan_te_shu_fu_hao(dr["nei_rong"].ToString());
            xian_id = dr["xian_id"].ToString();
            zhen_id = dr["zhen_id"].ToString();
            shi = HttpUtility.HtmlEncode(dr["shi"].ToString());
            ting = HttpUtility.HtmlEncode(dr["ting"].ToString());
            wei = HttpUtility.HtmlEncode(dr["wei"].ToString());
            chu = HttpUtility.HtmlEncode(dr["chu"].ToString());
            xiao_qu_ming = HttpUtility.HtmlEncode(dr["xiao_qu_ming"].ToString());
            xiao_qu_di_zhi = HttpUtility.HtmlEncode(dr["xiao_qu_di_zhi"].ToString());
            shou_jia = HttpUtility.HtmlEncode(dr["shou_jia"].ToString());
            wu_ye_yong_tu = HttpUtility.HtmlEncode(dr["wu_ye_yong_tu"].ToString());
            wu_ye_lei_xing = dr["wu_ye_lei_xing"].ToString();
            zhuang_xiu = HttpUtility.HtmlEncode(dr["zhuang_xiu"].ToString());
            chao_xiang = HttpUtility.HtmlEncode(dr["chao_xiang"].ToString());
            chan_quan = HttpUtility.HtmlEncode(dr["chan_quan"].ToString());
            jie_gou = dr["jie_gou"].ToString();
            wu_ye_fei = HttpUtility.HtmlEncode(dr["wu_ye_fei"].ToString());
            nian_fen = HttpUtility.HtmlEncode(dr["nian_fen"].ToString());
            pei_tao_she_shi = HttpUtility.HtmlEncode(dr["pei_tao_she_shi"].ToString());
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
            mian_ji = HttpUtility.HtmlEncode(dr["mian_ji"].ToString());
            di_ji_ceng = HttpUtility.HtmlEncode(dr["di_ji_ceng"].ToString());
            gong_ji_ceng = HttpUtility.HtmlEncode(dr["gong_ji_ceng"].ToString());
            string duo_shao_qian_yi_ping_fang = dr["duo_shao_qian_yi_ping_fang"].ToString();
            string fang_yuan_fen_lei = dr["fang_yuan_fen_lei"].ToString();
            string liu_lan_ci_shu = dr["liu_lan_ci_shu"].ToString();
        }
        dr.Close();
        dr.Dispose();
        er_shou_fang.OleDbHelper6.Close();
        // No listing row, or a row with an empty publisher id, ends the build here with an empty
        // string, before the region, user and image lookups run.
        if (fa_bu_yong_hu_id == "")
        {
            return String.Empty;
        }
        //*************************************
        //对应表数据读完,下面根据条件在取对应表里的数据
        //*************************************
        //*************取得县名
        xian_ming = get_cheng_shi_ming(xian_id);
        //*************取得镇名
        zhen_ming = get_cheng_shi_ming(zhen_id);
        //*************经纪人数据开始
        string xing_ming = "";
        string shou_ji = "";
        string ji_fen = "";
        string xian_id_fw = "";
        string gong_si = "";
        string zheng_shu_tp_shen_he = "";     //证书图片是否审核
        string sfz_tu_pian_shen_he = "";      //身份证图片是否审核
        string tou_xiang = "";      //头像
        string tou_xiang_suo_lue_tu = "";
        string yong_hu_lei_xing = "";           //用户类别
        //取得发布信息人的基本信息
        sql = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing from [yong_hu] where id = " + fa_bu_yong_hu_id;
        // If the publisher row is missing the locals stay empty: both badges take their
        // not-verified images, the avatar uses the placeholder and the level is computed from 0.
        OleDbDataReader dr2 = yong_hu.OleDbHelper5.GetDataReader(sql);
        if (dr2.Read())
        {
            xing_ming = HttpUtility.HtmlEncode(dr2["xing_ming"].ToString());
            shou_ji = HttpUtility.HtmlEncode(dr2["shou_ji"].ToString());
            ji_fen = dr2["ji_fen"].ToString();
            xian_id_fw = dr2["xian_id"].ToString();
            gong_si = dr2["gong_si"].ToString();
            zheng_shu_tp_shen_he = dr2["zheng_shu_tp_shen_he"].ToString();     //证书图片是否审核
            sfz_tu_pian_shen_he = dr2["sfz_tu_pian_shen_he"].ToString();      //身份证图片是否审核
            tou_xiang = dr2["tou_xiang"].ToString();      //头像
            yong_hu_lei_xing = dr2["yong_hu_lei_xing"].ToString();           //用户类别
        }
        dr2.Close();
        dr2.Dispose();
        yong_hu.OleDbHelper5.Close();
        //*************经纪人数据结束

        string sfz_zs_shen_he = string.Empty;  //审核图片
        // Only the exact value "1" counts as verified; any other value, including empty, selects
        // the not-verified image. Each check appends one img, so the badge markup always holds two
        // images.
        if (sfz_tu_pian_shen_he == "1")
        {
            sfz_zs_shen_he += "<img title=\"" + xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";//身份证图片通过认证
        }
        else
        {
            sfz_zs_shen_he += "<img title=\"" + xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";//身份证图片未通过认证
        }

        if (zheng_shu_tp_shen_he == "1")
        {
            sfz_zs_shen_he += "<img title=\"" + xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";//证书图片通过认证
        }
        else
        {
            sfz_zs_shen_he += "<img title=\"" + xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";//证书图片未通过认证
        }
        pageStr = pageStr.Replace("{$ren_zheng}", sfz_zs_shen_he);
        //头像小获取
        if (tou_xiang == "")
        {
            // With no stored avatar file name a fixed placeholder image is used; otherwise the
            // name is appended to the avatar folder path.
            tou_xiang_suo_lue_tu = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_suo_lue_tu = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }
        // The avatar path is HTML-encoded here; the level icon that follows puts yong_hu_deng_ji's
        // result into a dj_ file name, with an empty ji_fen treated as 0 and other non-integer
        // text throwing.
        pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", HttpUtility.HtmlEncode(tou_xiang_suo_lue_tu));
        //会员图标级别
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(ji_fen == "" ? 0 : Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");
        //服务区域
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", get_cheng_shi_ming(xian_id_fw));
        //公司名截取8个
        pageStr = pageStr.Replace("{$gong_si}", HttpUtility.HtmlEncode(ti_qu_zi_fu(gong_si, 8)));
        //对应二手房表数据取完
        //*************************************
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        pageStr = pageStr.Replace("{$xing_ming}", xing_ming);//发布人姓名
        //*************************************
        //下面tp_mu_lu开始取出前3张图片
        //*************************************
        string qian3zhangtupian = "";//前3张图片变量
        string di_yi_zhang_tu_pian_lu_jing = "";//第一张图片的路径
        string tu_pian_lu_jing = "";//前3张图片的路径
        // Fetches up to three images for this listing, newest shi_jian first. The loop stops when
        // three are used or the reader runs out, so a listing without images leaves
        // {$tu_pian_biao_qian} empty.
        sql = "select top 3 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [esf_tu_pian] where dui_ying_fang_yuan_id = " + fang_yuan_id + " order by shi_jian desc";
        OleDbDataReader dr3 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
        for (int j = 0; j < 3; j++)
        {
            //向下移一行
            if (!dr3.Read())
            {
                break;
            }
            // Each image path is the esf/tu_pian folder, then the folder text shi_jian_mu_lu
            // returns for that image's shi_jian, then the file name, and the whole path is
            // HTML-encoded before it goes into src.
            tu_pian_lu_jing = HttpUtility.HtmlEncode("../../../../esf/tu_pian" + shi_jian_mu_lu(dr3["shi_jian"].ToString()) + dr3["wen_jian_ming"].ToString());
            // The first image gets class d_y_n_r_tu_pian1 and any later ones d_y_n_r_tu_pian2; all
            // are rendered at 188 by 160.
            if (j == 0)
            {
                qian3zhangtupian = qian3zhangtupian +
                     "<div class=\"d_y_n_r_tu_pian1\">" +
                 "<div class=\"d_y_n_r_t_p_nei\">" +
                 "<img src=\"" + tu_pian_lu_jing + "\" width=\"188\" height=\"160\" border=\"0\">" +
                 "</div>" +
                 "</div>";

            }
            else
            {
                qian3zhangtupian = qian3zhangtupian +
             "<div class=\"d_y_n_r_tu_pian2\">" +
                         "<div class=\"d_y_n_r_t_p_nei\">" +
                        "<img src=\"" + tu_pian_lu_jing + "\" width=\"188\" height=\"160\" border=\"0\">" +
             "</div>" +
             "</div>";
            }
        }
        dr3.Close();
        dr3.Dispose();
        esf_tu_pian.OleDbHelper12.Close();
        //*************************************
        //对应tp_mu_lu数据读取完
        //*************************************
        pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);

        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", qian3zhangtupian);
        // {$dang_qian_yu_ming} takes the host name of the current request.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        //替换掉模版中的用到的数值，下面才是将数据库里的值替换到模板中
        //页面中公用的部份***********************************************
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        // The listing title goes into {$biao_ti2}; {$biao_ti} is filled at the very end with the
        // channel name instead.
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
        pageStr = pageStr.Replace("{$shou_jia}", shou_jia);
        // The listing link is the esf folder, the folder text shi_jian_mu_lu returns for the
        // publish time, the numeric id and an .html suffix.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../esf" + shi_jian_mu_lu(fa_bu_shi_jian) + fang_yuan_id + ".html");
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", HttpUtility.HtmlEncode(fa_bu_shi_jian));
        //地址
        pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + xiao_qu_di_zhi);
        pageStr = pageStr.Replace("{$chao_xiang}", chao_xiang);
        pageStr = pageStr.Replace("{$nian_fen}", nian_fen);
        pageStr = pageStr.Replace("{$zhuang_xiu}", zhuang_xiu);
        pageStr = pageStr.Replace("{$di_ji_ceng}", di_ji_ceng);
        pageStr = pageStr.Replace("{$gong_ji_ceng}", gong_ji_ceng);
        //计算单价************即求得单位面积价格=总价/建筑面积
        int dan_jia_shu = 0;
        string dan_jia = "";
        decimal shou_jia_shu, mian_ji_shu;
        // Unit price is shou_jia * 10000 / mian_ji, truncated toward zero by the int cast: 85 and
        // 120.5 give 850000 / 120.5 = 7053.94, shown as 7053. If either value fails to parse or
        // the area is 0, {$dan_jia} becomes empty; a quotient beyond int range makes the cast
        // throw. Plain numbers are unchanged by the earlier HTML encoding, so parsing sees the
        // stored text.
        if (decimal.TryParse(shou_jia, out shou_jia_shu) && decimal.TryParse(mian_ji, out mian_ji_shu) && mian_ji_shu != 0)
        {
            dan_jia_shu = (int)(shou_jia_shu * 10000 / mian_ji_shu);
            dan_jia = dan_jia_shu.ToString();
        }
        pageStr = pageStr.Replace("{$dan_jia}", dan_jia);
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
        pageStr = pageStr.Replace("{$nei_rong}", nei_rong);
        pageStr = pageStr.Replace("{$zhuang_xiu}", zhuang_xiu);
        //楼层
        string lou_ceng_deng_ji = "低层";
        int gong_ji_ceng_int;
        // A floor count that fails to parse is 0 and stays "低层"; 20 or more gives "高层", 4 to 19
        // gives "多层", and 3 or fewer keeps "低层".
        int.TryParse(gong_ji_ceng, out gong_ji_ceng_int);
        if (gong_ji_ceng_int >= 20)
        {
            lou_ceng_deng_ji = "高层";
        }
        if (gong_ji_ceng_int < 20 && gong_ji_ceng_int > 3)
        {
            lou_ceng_deng_ji = "多层";
        }
        pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", lou_ceng_deng_ji);
        //售房说明***********************************
        pageStr = pageStr.Replace("{$chan_quan}", chan_quan);            //   产权
        pageStr = pageStr.Replace("{$wu_ye_fei}", wu_ye_fei);             //  物业费
        // Here yong_hu_deng_ji receives the user-type string, unlike the integer score used for
        // the level icon.
        pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(yong_hu_lei_xing));
        // Strips ",0" and then "0," substrings from the stored list: "0,1,0,3" becomes "0,1,3" and
        // then "1,3".
        pageStr = pageStr.Replace("{$pei_tao_she_shi}", pei_tao_she_shi.Replace(",0", "").Replace("0,", ""));  //   配套设施
        // Route and station columns are passed through get_xian_lu_or_zhan_tai_ming rather than
        // inserted as stored.
        pageStr = pageStr.Replace("{$xian_lu}", get_xian_lu_or_zhan_tai_ming(xian_lu));
        pageStr = pageStr.Replace("{$zhan_tai}", get_xian_lu_or_zhan_tai_ming(zhan_tai));

        //页面中公用的部份***********************************************
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        // {$xin_xi_id} receives the id rebuilt from the parsed integer, not the raw query text.
        pageStr = pageStr.Replace("{$xin_xi_id}", fang_yuan_id);
        //把一个字符串替换成另一个点
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + xiao_qu_ming + "二手房出售信息," + ti_qu_zi_fu(qu_diao_html(nei_rong), 40) + "," + cheng_shi + "房屋出售信息," + cheng_shi + "二手房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");
        // {$biao_ti} receives the channel name set at the start of this method; the {$shuo_ming}
        // text just above joins the site name, city, estate name and the content after
        // qu_diao_html and ti_qu_zi_fu(…, 40).
        pageStr = pageStr.Replace("{$biao_ti}", ping_dao_ming);

        // Appended after every placeholder has been replaced, so any {$...} text in the
        // fang_dao_ban output stays as it is.
        pageStr += fang_dao_ban("no", "yes");
        return pageStr;
    }

}
