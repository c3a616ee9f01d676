/*
 * Builds an HTML listing of users whose yong_hu_lei_xing is 2, with filters, sorting, paging and
 * side panels, and keeps a file cache in front of it. zhu_kong checks the age of the cache file
 * for the current query string, then either returns the cached HTML or calls er_shou_fang to build
 * it again. er_shou_fang joins three templates, reads the query string into the page's fields,
 * runs queries against several tables and fills the template's {$...} placeholders. zhi_zuo_url
 * and the two drill-down tag builders read those same fields to make links that keep the other
 * active filters. For that reason er_shou_fang must assign every filter field before any of them
 * is called.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.OleDb;

public partial class jjr_Default : PublicClass
{

    /// <summary>
    /// File helper used for the page cache under \jjr\huan_cun\ and for the templates under
    /// \mo_ban\. Each call takes a directory and a file name as separate arguments.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Working HTML buffer shared by zhu_kong and er_shou_fang. er_shou_fang replaces it with fresh
    /// template text on entry, so it carries nothing from one build to the next.
    /// </summary>
    string pageStr = string.Empty;

    #region 全局变量
    /// <summary>
    /// The properties in this region are plain get/set wrappers over the private fields at its end.
    /// er_shou_fang fills them from the query string and the settings row, and the link and tag
    /// builders read them back later in the same request. wang_zhan_ming comes from the
    /// wan_zhan_ming column.
    /// </summary>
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

    /// <summary>
    /// Set to a fixed channel word in er_shou_fang. It is used in the description and in every
    /// title variant.
    /// </summary>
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
    /// Assigned only at the end of er_shou_fang, after the title form has been chosen, and then
    /// written into {$biao_ti}.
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


    /// <summary>
    /// 2 selects metro mode (xian_lu / zhan_tai drill-down). Any other value, including the default
    /// 0, selects region mode (xian_id / zhen_id).
    /// </summary>
    public int fang_shi
    {
        get
        {
            return _fang_shi;
        }

        set
        {
            _fang_shi = value;
        }
    }

    /// <summary>
    /// Starts as gong_si_qu_yu from the settings row. An active metro line appends to it, and it
    /// feeds {$gong_si_qu_yu}, the description and the fallback title.
    /// </summary>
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

    /// <summary>
    /// Holds the region name for xian_id. An active zhan_tai overwrites it with the station name
    /// plus 地铁站. It stays empty or null when neither filter is set, and that steers which title
    /// form is used.
    /// </summary>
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

    /// <summary>
    /// Region name for zhen_id. A non-empty value selects the first and most specific title form.
    /// </summary>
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
    /// Integer filters use 0 to mean no filter. zhi_zuo_url leaves out any that are 0, and the
    /// where-clause chain skips them.
    /// </summary>
    public int xian_id
    {
        get
        {
            return _xian_id;
        }

        set
        {
            _xian_id = value;
        }
    }

    public int zhen_id
    {
        get
        {
            return _zhen_id;
        }

        set
        {
            _zhen_id = value;
        }
    }

    public int xian_lu
    {
        get
        {
            return _xian_lu;
        }

        set
        {
            _xian_lu = value;
        }
    }

    public int zhan_tai
    {
        get
        {
            return _zhan_tai;
        }

        set
        {
            _zhan_tai = value;
        }
    }

    /// <summary>
    /// Page number, which defaults to 1. The paging code re-reads the raw query value instead of
    /// using this field.
    /// </summary>
    public int ye
    {
        get
        {
            return _ye;
        }

        set
        {
            _ye = value;
        }
    }

    /// <summary>
    /// String filters use "0" to mean no filter. The range filters zu_jin, zong_jia and mian_ji
    /// hold a low and a high bound separated by '-'.
    /// </summary>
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

    public string yong_tu
    {
        get
        {
            return _yong_tu;
        }

        set
        {
            _yong_tu = value;
        }
    }



    public string zhuang_xiu
    {
        get
        {
            return _zhuang_xiu;
        }

        set
        {
            _zhuang_xiu = value;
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

    public string zong_jia
    {
        get
        {
            return _zong_jia;
        }

        set
        {
            _zong_jia = value;
        }
    }

    public string mian_ji
    {
        get
        {
            return _mian_ji;
        }

        set
        {
            _mian_ji = value;
        }
    }



    /// <summary>
    /// Sort key "0" to "4". The switch in er_shou_fang maps each key to an ORDER BY clause, and any
    /// other value keeps the default.
    /// </summary>
    public string pai_xu
    {
        get
        {
            return _pai_xu;
        }

        set
        {
            _pai_xu = value;
        }
    }

    public string te_se_wei_zhi
    {
        get
        {
            return _te_se_wei_zhi;
        }

        set
        {
            _te_se_wei_zhi = value;
        }
    }

    public string xiao_qu
    {
        get
        {
            return _xiao_qu;
        }

        set
        {
            _xiao_qu = value;
        }
    }

    public string zhuang_kuang
    {
        get
        {
            return _zhuang_kuang;
        }

        set
        {
            _zhuang_kuang = value;
        }
    }

    public string fang_yuan_fen_lei
    {
        get
        {
            return _fang_yuan_fen_lei;
        }

        set
        {
            _fang_yuan_fen_lei = value;
        }
    }

    public string she_ji
    {
        get
        {
            return _she_ji;
        }

        set
        {
            _she_ji = value;
        }
    }

    /// <summary>
    /// Word describing the active filter, used in the title and the description. When several
    /// filters are active, the last one handled in the where-clause chain wins.
    /// </summary>
    public string xiang_xi_ci
    {
        get
        {
            return _xiang_xi_ci;
        }

        set
        {
            _xiang_xi_ci = value;
        }
    }

    /// <summary>
    /// Free-text keyword, matched with LIKE against either xing_ming or jian_li.
    /// </summary>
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

    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private int _fang_shi;
    private string _cheng_shi;
    private string _xian_ming;

    private string _zhen_ming;
    private int _xian_id;
    private int _zhen_id;
    private int _xian_lu;

    private int _zhan_tai;
    private int _ye;
    private string _zu_jin;
    private string _yong_tu;
    private string _zhuang_xiu;
    private string _fang_xing;
    private string _zong_jia;
    private string _mian_ji;
    private string _pai_xu;
    private string _te_se_wei_zhi;
    private string _xiao_qu;
    private string _zhuang_kuang;
    private string _fang_yuan_fen_lei;
    private string _she_ji;

    private string _xiang_xi_ci;
    private string _guan_jian_ci;

    #endregion


    /// <summary>
    /// Returns the finished page HTML. It takes the cached copy when the cache file is young
    /// enough, and otherwise rebuilds the page with er_shou_fang and tries to store the result.
    /// </summary>
    public string zhu_kong()
    {

        string url_pian_duan = Request.Url.AbsoluteUri;
        // Replacing .aspx? with * and comparing against the original is a containment test. The
        // split then keeps the text between the first marker and any later '*'. Example:
        // .../Default.aspx?xian_id=5&ye=2 gives xian_id=5&ye=2 before liu_zi_mu_he_shu_zi is
        // applied. Each query-string combination therefore gets its own cache file.
        if (url_pian_duan.Replace(".aspx?", "*") != url_pian_duan)
        {
            url_pian_duan = liu_zi_mu_he_shu_zi(url_pian_duan.Replace(".aspx?", "*").Split('*')[1]);
        }
        else
        {
            // A request with no query string shares the single Default.html cache file.
            url_pian_duan = "Default";
        }

        // gen_xin_txt supplies at least two numeric strings: [0] is the cache lifetime shi_chang
        // and [1] is the unit code dan_wei passed to both age helpers. Convert.ToInt32 throws on
        // text that is not a number.
        string[] gen_xin = gen_xin_txt;
        int shi_chang = System.Convert.ToInt32(gen_xin[0]);
        int dan_wei = System.Convert.ToInt32(gen_xin[1]);

        // Expired cache files are purged first. The age of this request's file is then measured in
        // the same unit dan_wei.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\jjr\\huan_cun\\");
        string huan_cun_lu_jing = "\\jjr\\huan_cun\\";
        string huan_cun_wen_jian_ming = url_pian_duan + ".html";
        int xiu_gai = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);


        // A cached file is reused only while xiu_gai lies within [-(shi_chang-1), shi_chang-1],
        // and a value outside it in either direction forces a rebuild. Example: shi_chang 3 gives
        // [-2, 2], so an age of 2 reads the cache and 3 rebuilds. shi_chang 1 gives [0, 0], so
        // only age 0 is reused.
        int zheng_shi_jian = shi_chang - 1;
        int fu_shi_jian = -(shi_chang - 1);
        if (shi_chang == 1)
        {
            fu_shi_jian = 0;
        }

        if (xiu_gai > zheng_shi_jian || xiu_gai < fu_shi_jian)
        {
            pageStr = er_shou_fang();
            //生成页面并写入缓存
            try
            {
                // A failed cache write is swallowed. The freshly built page is still returned, and
                // the next request simply rebuilds again.
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch (Exception)
            {

            }
        }
        else
        {
            // Cache hit: the stored HTML is returned as is, so filters and counts reflect the
            // moment the file was written.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);
        }


        // The fang_dao_ban output is appended after the cache step. It is therefore produced on
        // every request and never stored in the cache file.
        return pageStr + fang_dao_ban("no", "yes");

    }





    /// <summary>
    /// Builds the full listing page. It loads the templates, reads the filters, builds the tag bars
    /// and the SQL where clause, renders the current page of users with their latest listings, adds
    /// the side panels and fills in titles. The filter fields set near the top are relied on by
    /// every zhi_zuo_url call made later in this method.
    /// </summary>
    public string er_shou_fang()
    {
        // The head, listing body and tail templates are joined first, so that every placeholder
        // below is replaced in the one combined string.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\lie_biao\\", "jjr_lie_biao.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");

        //读取页面提交参数
        string cha_xun_zhi = Request.QueryString["xian_id"];
        // A missing or empty integer parameter becomes 0, meaning no filter. A value that is not
        // numeric makes Convert.ToInt32 throw a FormatException.
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        xian_id = System.Convert.ToInt32(cha_xun_zhi);

        cha_xun_zhi = Request.QueryString["zhen_id"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        zhen_id = System.Convert.ToInt32(cha_xun_zhi);

        cha_xun_zhi = Request.QueryString["fang_shi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        fang_shi = System.Convert.ToInt32(cha_xun_zhi);


        cha_xun_zhi = Request.QueryString["xian_lu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        xian_lu = System.Convert.ToInt32(cha_xun_zhi);

        cha_xun_zhi = Request.QueryString["zhan_tai"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        zhan_tai = System.Convert.ToInt32(cha_xun_zhi);

        cha_xun_zhi = Request.QueryString["ye"];
        // ye defaults to 1 rather than 0 because it is a page number.
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "1"; }
        ye = System.Convert.ToInt32(cha_xun_zhi);

        cha_xun_zhi = Request.QueryString["zu_jin"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        // String filters are stored exactly as received. "0" is the no-filter sentinel checked in
        // the where-clause chain, in the tag bars and in zhi_zuo_url.
        zu_jin = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["yong_tu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        yong_tu = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["zhuang_xiu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        zhuang_xiu = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["fang_xing"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        fang_xing = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["zong_jia"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        zong_jia = cha_xun_zhi;


        cha_xun_zhi = Request.QueryString["mian_ji"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        mian_ji = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["pai_xu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        pai_xu = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["te_se_wei_zhi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        te_se_wei_zhi = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["xiao_qu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        xiao_qu = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["zhuang_kuang"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        zhuang_kuang = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["fang_yuan_fen_lei"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        fang_yuan_fen_lei = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["she_ji"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        she_ji = cha_xun_zhi;

        cha_xun_zhi = Request.QueryString["guan_jian_ci"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null) { cha_xun_zhi = "0"; }
        guan_jian_ci = cha_xun_zhi;


        ping_dao_ming = "二手房";

        // Site-wide settings come from the single row with id 1. Each column below either fills a
        // placeholder directly or is stored in a field for later use.
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader dr5 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        dr5.Read();
        // cheng_shi is kept in a field instead of being substituted now, because a metro filter
        // appends to it later and the final title and description use the combined value.
        cheng_shi = huan_yuan_te_shu_fu_hao(dr5["gong_si_qu_yu"].ToString());
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr5["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr5["di_zhi"].ToString()));

        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr5["dian_hua1"].ToString()));
        // The second and third phone numbers are written with a " - " separator in front of them.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr5["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr5["dian_hua3"].ToString()));

        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr5["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr5["bie_an"].ToString()));
        // wang_zhan_ming is stored before the QQ blocks because their alt and title text use it.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr5["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr5["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr5["tong_ji_dai_ma"].ToString()));

        string fu_wu_fan_wei = "";
        // The service range is wrapped in its div only when the column is non-empty. Otherwise the
        // placeholder is simply removed.
        if (dr5["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr5["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        //QQ1
        if (dr5["qq1"].ToString() != "")
        {

            // A non-empty qq1 becomes a QQ chat link showing a status image for that number, and
            // an empty one removes the placeholder. qq2 and qq3 below follow the same pattern.
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr5["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr5["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        //QQ2
        if (dr5["qq2"].ToString() != "")
        {

            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr5["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr5["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        //QQ3
        if (dr5["qq3"].ToString() != "")
        {

            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr5["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr5["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }



        // The reader and its helper's connection are closed before the next query opens. Every
        // table helper in this file is closed the same way after each use.
        dr5.Close();
        dr5.Dispose();
        guang_li_yuan.OleDbHelper2.Close();



        //生产标签钻取暂时存放
        string zuan_qu_biao_qian = "";

        // Only one drill-down mode is active per request. Clearing the other mode's ids here
        // matters, because zhi_zuo_url and the where clause read these fields, and leftover region
        // ids would otherwise leak into metro links or the query, or the reverse.
        if (fang_shi == 2)
        {
            xian_id = 0;
            zhen_id = 0;
            zuan_qu_biao_qian = zuan_qu_biao_qian + xian_lu_zhan_tai_biao_qian();
        }
        else
        {
            xian_lu = 0;
            zhan_tai = 0;

            zuan_qu_biao_qian = zuan_qu_biao_qian + xian_zhen_biao_qian();
        }



        //初始化数组
        string[,] str_zu_jin = new string[2, 15];
        // Each 2×15 array holds one tag row: index 0 holds the labels and index 1 the query
        // values, matching the columns biao_qianN and zhiN. The shi_fou_xian_shi_* flags below
        // gate both the loading and the rendering of each row, and they start as false.
        string[,] str_yong_tu = new string[2, 15];
        string[,] str_zhuang_xiu = new string[2, 15];
        string[,] str_fang_xing = new string[2, 15];
        string[,] zong_jia_shu_zu = new string[2, 15];
        string[,] mian_ji_shu_zu = new string[2, 15];
        bool shi_fou_xian_shi_zu_jin = false;
        bool shi_fou_xian_shi_yong_tu = false;
        bool shi_fou_xian_shi_zhuang_xiu = false;
        bool shi_fou_xian_shi_fang_xing = false;
        bool shi_fou_xian_shi_zong_jia = false;
        bool shi_fou_xian_shi_mian_ji = false;
        // Each row of biao_qian is one named tag group. biao_qian_ming selects which array
        // receives the row.
        sql = "select biao_qian_ming,biao_qian1,zhi1,biao_qian2,zhi2,biao_qian3,zhi3,biao_qian4,zhi4,biao_qian5,zhi5,biao_qian6,zhi6,biao_qian7,zhi7,biao_qian8,zhi8,biao_qian9,zhi9,biao_qian10,zhi10,biao_qian11,zhi11,biao_qian12,zhi12,biao_qian13,zhi13,biao_qian14,zhi14,biao_qian15,zhi15 from [biao_qian]";
        OleDbDataReader dr7 = biao_qian.OleDbHelper10.GetDataReader(sql);
        while (dr7.Read())
        {
            // The fifteen label/value column pairs are read by building the column names
            // biao_qian1..biao_qian15 and zhi1..zhi15 from jj+1.
            for (int jj = 0; jj < 15; jj++)
            {
                if (shi_fou_xian_shi_zu_jin == true && dr7["biao_qian_ming"].ToString() == "租金")
                {
                    str_zu_jin[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    str_zu_jin[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }
                if (shi_fou_xian_shi_yong_tu == true && dr7["biao_qian_ming"].ToString() == "用途")
                {
                    str_yong_tu[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    str_yong_tu[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }
                if (shi_fou_xian_shi_zhuang_xiu == true && dr7["biao_qian_ming"].ToString() == "装修")
                {
                    str_zhuang_xiu[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    str_zhuang_xiu[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }
                if (shi_fou_xian_shi_fang_xing == true && dr7["biao_qian_ming"].ToString() == "房型")
                {
                    str_fang_xing[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    str_fang_xing[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }

                if (shi_fou_xian_shi_zong_jia == true && dr7["biao_qian_ming"].ToString() == "总价")
                {
                    zong_jia_shu_zu[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    zong_jia_shu_zu[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }


                if (shi_fou_xian_shi_mian_ji == true && dr7["biao_qian_ming"].ToString() == "面积")
                {
                    mian_ji_shu_zu[0, jj] = dr7["biao_qian" + (jj + 1).ToString()].ToString();
                    mian_ji_shu_zu[1, jj] = dr7["zhi" + (jj + 1).ToString()].ToString();
                }
            }
        }


        dr7.Close();
        dr7.Dispose();
        biao_qian.OleDbHelper10.Close();





        //总价
        if (shi_fou_xian_shi_zong_jia == true)
        {
            // Rendering walks the labels in order and stops at the first empty one. The header and
            // a 不限 link with value "0" are written only when jj is 0. The entry whose value equals
            // the current filter gets the b_q_yuan_shu_bei_dian class. The 租金, 用途, 装修, 房型 and 面积
            // blocks below repeat this shape.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {
                if (zong_jia_shu_zu[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">总价<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (zong_jia == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zong_jia", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zong_jia", "0") + "\">不限</a></div>";
                        }
                    }

                    if (zong_jia == zong_jia_shu_zu[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zong_jia", zong_jia_shu_zu[1, jj]) + "\">" + zong_jia_shu_zu[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zong_jia", zong_jia_shu_zu[1, jj]) + "\">" + zong_jia_shu_zu[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";

        }


        //租金
        if (shi_fou_xian_shi_zu_jin == true)
        {
            // Same layout as the 总价 bar, keyed to zu_jin. Each link goes through
            // zhi_zuo_url("zu_jin", value), so the other active filters are kept.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {
                if (str_zu_jin[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">租金<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (zu_jin == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zu_jin", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zu_jin", "0") + "\">不限</a></div>";
                        }
                    }

                    if (zu_jin == str_zu_jin[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zu_jin", str_zu_jin[1, jj]) + "\">" + str_zu_jin[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zu_jin", str_zu_jin[1, jj]) + "\">" + str_zu_jin[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";

        }

        //用途
        if (shi_fou_xian_shi_yong_tu == true)
        {
            // Same layout, keyed to yong_tu. The selected value is later matched in the query with
            // LIKE, not with equality.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {
                if (str_yong_tu[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">用途<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (yong_tu == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("yong_tu", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("yong_tu", "0") + "\">不限</a></div>";
                        }
                    }

                    if (yong_tu == str_yong_tu[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("yong_tu", str_yong_tu[1, jj]) + "\">" + str_yong_tu[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("yong_tu", str_yong_tu[1, jj]) + "\">" + str_yong_tu[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";
        }


        //装修
        if (shi_fou_xian_shi_zhuang_xiu == true)
        {

            // Same layout, keyed to zhuang_xiu.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {
                if (str_zhuang_xiu[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">装修<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (zhuang_xiu == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhuang_xiu", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhuang_xiu", "0") + "\">不限</a></div>";
                        }
                    }

                    if (zhuang_xiu == str_zhuang_xiu[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhuang_xiu", str_zhuang_xiu[1, jj]) + "\">" + str_zhuang_xiu[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhuang_xiu", str_zhuang_xiu[1, jj]) + "\">" + str_zhuang_xiu[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";
        }

        //房型
        if (shi_fou_xian_shi_fang_xing == true)
        {
            // Same layout, keyed to fang_xing. Its values are room counts, and "6" is handled as
            // six or more rooms in the where clause.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {
                if (str_fang_xing[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">房型<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (fang_xing == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("fang_xing", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("fang_xing", "0") + "\">不限</a></div>";
                        }
                    }

                    if (fang_xing == str_fang_xing[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("fang_xing", str_fang_xing[1, jj]) + "\">" + str_fang_xing[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("fang_xing", str_fang_xing[1, jj]) + "\">" + str_fang_xing[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";

        }

        //面积
        if (shi_fou_xian_shi_mian_ji == true)
        {
            // Same layout, keyed to mian_ji, whose values are low-high ranges.
            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"lie_biao_shang\">";

            for (int jj = 0; jj < 15; jj++)
            {

                if (mian_ji_shu_zu[0, jj] != "")
                {
                    if (jj == 0)
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zuo\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_zhong\">面积<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"l_b_s_you\">";
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"biao_qian\">";
                        if (mian_ji == "0")
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("mian_ji", "0") + "\">不限</a></div>";
                        }
                        else
                        {
                            zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("mian_ji", "0") + "\">不限</a></div>";
                        }
                    }

                    if (mian_ji == mian_ji_shu_zu[1, jj])
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("mian_ji", mian_ji_shu_zu[1, jj]) + "\">" + mian_ji_shu_zu[0, jj] + "</a></div>";
                    }
                    else
                    {
                        zuan_qu_biao_qian = zuan_qu_biao_qian + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("mian_ji", mian_ji_shu_zu[1, jj]) + "\">" + mian_ji_shu_zu[0, jj] + "</a></div>";
                    }
                }
                else
                {
                    break;
                }
            }
            zuan_qu_biao_qian = zuan_qu_biao_qian + "</div></div></div>";
        }



        //排序标签
        string sql3 = "";
        // sql1 holds the WHERE keyword with the base conditions. The first active filter prepends
        // it and then clears it, so later filters only add " and ...". Example: xian_id 5 and
        // zu_jin "1000-2000" give " where yong_hu_lei_xing = 2 and chu_shou > 2 and chu_zu > 2 and
        // xian_id = 5 and zu_jin > 1000 and zu_jin < 2000".
        string sql1 = " where yong_hu_lei_xing = 2 and chu_shou > 2 and chu_zu > 2";

        if (xian_id != 0)
        {
            // xian_id is an int parsed earlier, so it is concatenated directly. The same applies
            // to zhen_id, xian_lu and zhan_tai.
            sql3 = sql3 + sql1 + " and xian_id = " + xian_id;
            sql1 = "";
            // The region names looked up here feed only the title and the description, not the
            // query.
            xian_ming = get_cheng_shi_ming(xian_id.ToString());
        }

        if (zhen_id != 0)
        {
            sql3 = sql3 + sql1 + " and zhen_id = " + zhen_id;
            sql1 = "";
            zhen_ming = get_cheng_shi_ming(zhen_id.ToString());
        }

        if (xian_lu != 0)
        {
            sql3 = sql3 + sql1 + " and xian_lu = " + xian_lu;
            sql1 = "";
            // A metro line extends cheng_shi with 地铁 plus the line name, so the title reads city,
            // then metro, then line.
            cheng_shi = cheng_shi + "地铁" + get_xian_lu_or_zhan_tai_ming(xian_lu.ToString());
        }

        if (zhan_tai != 0)
        {
            sql3 = sql3 + sql1 + " and zhan_tai = " + zhan_tai;
            sql1 = "";
            // In metro mode xian_ming holds the station name, so the title logic below treats a
            // station like a region.
            xian_ming = get_xian_lu_or_zhan_tai_ming(zhan_tai.ToString()) + "地铁站";
        }

        if (zu_jin != "0")
        {
            // Range filters split on '-' and pass each bound through shu_zi, so the SQL receives
            // only an invariant-culture number or 0. Both bounds are exclusive. Example:
            // "1000-2000" gives zu_jin > 1000 and zu_jin < 2000.
            sql3 = sql3 + sql1 + " and zu_jin > " + shu_zi(zu_jin.Split('-')[0]) + " and zu_jin < " + shu_zi(zu_jin.Split('-')[1]);
            sql1 = "";
            xiang_xi_ci = zu_jin + "元";
        }
        if (yong_tu != "0")
        {
            // Single quotes are doubled before the value goes inside the quoted LIKE pattern. The
            // % signs on both sides match the text anywhere in the column. The other text filters
            // below use the same treatment.
            sql3 = sql3 + sql1 + " and wu_ye_yong_tu like '%" + yong_tu.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci = yong_tu;
        }
        if (zhuang_xiu!= "0")
        {
            sql3 = sql3 + sql1 + " and zhuang_xiu like '%" + zhuang_xiu.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci = zhuang_xiu;
        }
        if (fang_xing != "0")
        {
            // "6" is the top room-count choice and means six or more rooms. It is compared with
            // >=, while other values use equality after shu_zi.
            if (fang_xing == "6")
            {
                sql3 = sql3 + sql1 + " and shi >= " + fang_xing;
            }
            else
            {
                sql3 = sql3 + sql1 + " and shi = " + shu_zi(fang_xing);
            }
            
            sql1 = "";
            xiang_xi_ci = fang_xing + "室";
        }
        if (zong_jia != "0")
        {
            sql3 = sql3 + sql1 + " and shou_jia > " + shu_zi(zong_jia.Split('-')[0]) + " and shou_jia < " + shu_zi(zong_jia.Split('-')[1]);
            sql1 = "";
            // zong_jia is bounded against shou_jia, and 万元 is added to the descriptive word.
            xiang_xi_ci = zong_jia + "万元";
        }
        if (mian_ji != "0")
        {
            sql3 = sql3 + sql1 + " and mian_ji > " + shu_zi(mian_ji.Split('-')[0]) + " and mian_ji < " + shu_zi(mian_ji.Split('-')[1]);
            sql1 = "";
            xiang_xi_ci = mian_ji + "平方米";
        }

        if (te_se_wei_zhi !="0")
        {
            sql3 = sql3 + sql1 + " and te_se_wei_zhi like '%" + te_se_wei_zhi.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci =  te_se_wei_zhi + "附近";
        }
        if (xiao_qu != "0")
        {
            sql3 = sql3 + sql1 + " and xiao_qu like '%" + xiao_qu.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci = xiao_qu;
        }
        if (zhuang_kuang != "0")
        {
            sql3 = sql3 + sql1 + " and zhuang_kuang like '%" + zhuang_kuang.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci = zhuang_kuang;
        }
        if (fang_yuan_fen_lei != "0")
        {
            sql3 = sql3 + sql1 + " and fang_yuan_fen_lei = " + shu_zi(fang_yuan_fen_lei);
            sql1= "";
            // Known category codes 1 to 4 set a descriptive word. Any other value still filters
            // the query but leaves xiang_xi_ci as earlier filters set it.
            switch (fang_yuan_fen_lei)
            {
                case "1":
                    xiang_xi_ci = "精品";
                    break;
                case "2":
                    xiang_xi_ci = "优质";
                    break;
                case "3":
                    xiang_xi_ci = "经纪人";
                    break;
                case "4":
                    xiang_xi_ci = "个人";
                    break;
                default:
                    break;
            }
        }

        if (she_ji !="0")
        {
            sql3 = sql3 + sql1 + " and she_ji like '%" + she_ji.Replace("'", "''") + "%'";
            sql1 = "";
            xiang_xi_ci = she_ji;
        }

        if (guan_jian_ci!="0")
        {
            // The OR is parenthesised so that it stays inside the AND chain. Without the brackets,
            // a match on jian_li alone would bypass every other condition.
            sql3 = sql3 + sql1 + " and (xing_ming like '%" + guan_jian_ci.Replace("'", "''") + "%' or jian_li like '%" + guan_jian_ci.Replace("'", "''") + "%')";
            sql1 = "";
            xiang_xi_ci = guan_jian_ci;
        }

      
        // With no filter active, sql3 is still empty, so the base conditions are used on their
        // own.
        if(sql3 == "")
        {
            sql3 = sql1;
        }

        // Sort keys 1 to 4 pick a column and direction. "0" and any unknown key keep id desc.
        string sql2 = " order by id desc";
        switch (pai_xu)
        {
            case "1":
                sql2 = " order by zhu_ce_shi_jian desc";
                break;
            case "2":
                sql2 = " order by chu_shou desc";
                break;
            case "3":
                sql2 = " order by chu_zu asc";
                break;
            case "4":
                sql2 = " order by yi_xing_qi_dian_ji desc";
                break;
            default:
                break;
        }

        string pai_xu_biao_qian = "";
        // The two parallel arrays define the five sort tabs, and index jj of each must stay
        // aligned. The values match the cases in the switch above.
        string[] paixu_ming = new string[5] { "默认排序", "时间最新", "出售多到少", "出租多到少", "访问多到少" };
        string[] paixu_zhi = new string[5] { "0", "1", "2", "3", "4" };
        for (int jj = 0; jj < paixu_zhi.Length; jj++)
        {
            if (pai_xu == paixu_zhi[jj])
            {
                // The current sort gets the highlighted classes. Every tab links through
                // zhi_zuo_url, so filters are kept and ye is dropped, which resets the page to 1
                // on a new sort.
                pai_xu_biao_qian = pai_xu_biao_qian + "<div class=\"e_s_f_l_p_x_x_bei_dian\"><div class=\"e_s_f_l_p_x_x_b_d_shang\"><a title=\"浏览" + paixu_ming[jj] + "\" href=\"" + zhi_zuo_url("pai_xu", paixu_zhi[jj]) + "\">" + paixu_ming[jj] + "</a></div></div>";
            }
            else
            {
                pai_xu_biao_qian = pai_xu_biao_qian + "<div class=\"e_s_f_l_p_x_xian\"><div class=\"e_s_f_l_p_x_x_shang\"><a title=\"点击浏览" + paixu_ming[jj] + "\" href=\"" + zhi_zuo_url("pai_xu", paixu_zhi[jj]) + "\">" + paixu_ming[jj] + "</a></div></div>";
            }
        }

        pageStr = pageStr.Replace("{$er_shou_fang_pai_xu_biao_qian}", pai_xu_biao_qian);
        // This placeholder is emptied because this page renders no category tab bar.
        pageStr = pageStr.Replace("{$fang_yuan_fen_lei_biao_qian}", "");
        //获取列表信息
        string xin_xi_fen_ye = "";

        // dang_qian_ye2 keeps the raw ye value for the pager, and a missing ye converts to 0 here.
        // dang_qian_ye below is forced to at least 1 and drives the row offset.
        sql = Request.QueryString["ye"];
        int dang_qian_ye2 = System.Convert.ToInt32(sql);

        //每页显示的条数
        if (sql == "" || sql == null || sql == "0")
        {
            sql = "1";
        }
        int dang_qian_ye = System.Convert.ToInt32(sql);
        int mei_ye_shu = 10;
        // With 10 rows per page, the zero-based first row is (page - 1) × 10. Example: page 3
        // starts at row 20.
        int num_start = (dang_qian_ye - 1) * mei_ye_shu;



        // The whole candidate set, capped at 666 rows, is loaded and paged in memory. As a result,
        // total_num and the pager never count beyond 666 rows.
        sql = "select top 666 id,tou_xiang,xing_ming,shou_ji,xian_id,zhen_id,chu_shou,chu_zu,gong_si,ji_fen from [yong_hu]" + sql3 + sql2;
        System.Data.DataTable dt;
        dt = yong_hu.OleDbHelper5.GetDataSet(sql).Tables[0];


        int total_num = dt.Rows.Count;
        int num_end = 0;
        // num_end is clamped to the row count. Example: 25 rows on page 3 gives rows 20 to 24,
        // while page 4 gives a start of 30 past the end, so the loop body never runs and the table
        // is empty.
        if (num_start + mei_ye_shu > dt.Rows.Count)
        {
            num_end = dt.Rows.Count;
        }
        else
        {
            num_end = num_start + mei_ye_shu;
        }

        xin_xi_fen_ye = xin_xi_fen_ye + "<table width=\"100%\">";
        string di_yi_tiao = "";

        int jishu = 0;
        for (int j = num_start; j < num_end; j++)
        {


            // Collects every name on the current page, each preceded by a comma (for example
            // ",A,B"). The result fills {$di_yi_tiao} and ends the description.
            di_yi_tiao = di_yi_tiao + "," + HttpUtility.HtmlEncode(dt.Rows[j]["xing_ming"].ToString());


            xin_xi_fen_ye = xin_xi_fen_ye + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_hang\">";

            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_zi_hang\">";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_tu_pian\">";


            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_t_p_zhong\">";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_t_p_z_nei\">";
            // The avatar and the name both link to the user's shop page by id. The avatar file
            // name comes from tou_xiang under yong_hu/tou_xiang.
            xin_xi_fen_ye = xin_xi_fen_ye + "<a href=\"../../dp/?id=" + dt.Rows[j]["id"].ToString() + "\" target=\"_blank\" title=\"点击进入" + HttpUtility.HtmlEncode(dt.Rows[j]["xing_ming"].ToString()) + "的店铺\"><img src=\"../../yong_hu/tou_xiang/" + dt.Rows[j]["tou_xiang"].ToString() + "\" width='102' ";
            xin_xi_fen_ye = xin_xi_fen_ye + "height='130' border='0'></a>";

            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";

            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_t_p_z_xia\">";
            xin_xi_fen_ye = xin_xi_fen_ye + "<a href=\"../../dp/?id=" + dt.Rows[j]["id"].ToString() + "\" target=\"_blank\" title=\"点击进入" + HttpUtility.HtmlEncode(dt.Rows[j]["xing_ming"].ToString()) + "的店铺\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dt.Rows[j]["xing_ming"].ToString(), 6)) + "</a>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_t_p_z_xia\">";
            // The level image is chosen by yong_hu_deng_ji from ji_fen. Convert.ToInt32 needs
            // ji_fen to be integer text.
            xin_xi_fen_ye = xin_xi_fen_ye + "<a href=\"../../dp/?id=" + dt.Rows[j]["id"].ToString() + "\" target=\"_blank\" title=\"会员积分：" + dt.Rows[j]["ji_fen"].ToString() + "\"><img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(System.Convert.ToInt32(dt.Rows[j]["ji_fen"].ToString())) + ".gif\" border='0'></a>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";




            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";


            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s\">";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_lie\">";

            // Loads this user's three newest sale listings that are neither sold nor deleted,
            // matched through fa_bu_yong_hu_id.
            sql = "select top 3 id,biao_ti,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,xiao_qu_ming from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + dt.Rows[j]["id"].ToString() + " order by fa_bu_shi_jian desc";
            // global:: is required here because, inside this class, the bare name er_shou_fang
            // resolves to the method of that name rather than to the table helper type.
            OleDbDataReader dr4 = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);
            jishu = 0;
            while (dr4.Read())
            {

                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_hang\">";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_zi_hang\">";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_z_h_zuo\"><img src=\"../../tu_pian/shou.gif\" width='17' height='15' border='0'></div>";
                // Detail URLs are built from /esf, the shi_jian_mu_lu folder for the publish date,
                // the id and .html. Titles are HTML-encoded, and the visible title is shortened by
                // ti_qu_zi_fu.
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_z_h_you\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dr4["fa_bu_shi_jian"].ToString()) + dr4["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr4["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr4["biao_ti"].ToString(), 18)) + "</a></div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_zi_hang\">";
                xin_xi_fen_ye = xin_xi_fen_ye + "<a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dr4["fa_bu_shi_jian"].ToString()) + dr4["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr4["biao_ti"].ToString()) + "\">" + ti_qu_zi_fu(dr4["xiao_qu_ming"].ToString(), 6) + " " + ti_qu_zi_fu(dr4["shi"].ToString(), 2) + "室" + ti_qu_zi_fu(dr4["ting"].ToString(), 1) + "厅 " + ti_qu_zi_fu(dr4["mian_ji"].ToString(), 1) + "㎡ " + ti_qu_zi_fu(dr4["shou_jia"].ToString(), 1) + "万</a>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                // Breaking when jishu is 2 stops after the third row, which matches the query's
                // top 3 limit.
                if (jishu == 2)
                {
                    break;
                }
                jishu++;
            }
            dr4.Close();
            dr4.Dispose();
            global::er_shou_fang.OleDbHelper6.Close();





            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_lie\">";

            // The same three-item block for rental listings from zu_fang. It links under /zf and
            // shows the rent with its unit.
            sql = "select top 3 id,biao_ti,shi,ting,mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,xiao_qu_ming from [zu_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + dt.Rows[j]["id"].ToString() + " order by fa_bu_shi_jian desc";
            OleDbDataReader dr3 = zu_fang.OleDbHelper7.GetDataReader(sql);
            jishu = 0;
            while (dr3.Read())
            {

                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_hang\">";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_zi_hang\">";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_z_h_zuo\"><img src=\"../../tu_pian/zu.gif\" width='17' height='15' border='0'></div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_z_h_you\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr3["fa_bu_shi_jian"].ToString()) + dr3["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr3["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr3["biao_ti"].ToString(), 18)) + "</a></div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_z_s_l_h_zi_hang\">";
                // zhu_jin_dan_wei turns the stored zu_jin_dan_wei code into the unit text shown
                // after the rent.
                xin_xi_fen_ye = xin_xi_fen_ye + "<a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr3["fa_bu_shi_jian"].ToString()) + dr3["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(dr3["biao_ti"].ToString()) + "\">" + ti_qu_zi_fu(dr3["xiao_qu_ming"].ToString(), 6) + " " + ti_qu_zi_fu(dr3["shi"].ToString(), 2) + "室" + ti_qu_zi_fu(dr3["ting"].ToString(), 1) + "厅 " + ti_qu_zi_fu(dr3["mian_ji"].ToString(), 1) + "㎡ " + ti_qu_zi_fu(dr3["zu_jin"].ToString(), 1) + zhu_jin_dan_wei(dr3["zu_jin_dan_wei"].ToString()) + "</a>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                if (jishu == 2)
                {
                    break;
                }
                jishu++;
            }
            dr3.Close();
            dr3.Dispose();
            zu_fang.OleDbHelper7.Close();


            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";







            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_zi_hang2\">";
            // The footer row shows the region name for the user's xian_id, the company, the phone
            // and the sale and rental counts.
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_xia\">[" + get_cheng_shi_ming(dt.Rows[j]["xian_id"].ToString()) + "] " + dt.Rows[j]["gong_si"].ToString() + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_xia\">电话：" + dt.Rows[j]["shou_ji"].ToString() + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"jjrlb_xia\">出售：" + dt.Rows[j]["chu_shou"].ToString() + "套 出租：" + dt.Rows[j]["chu_zu"].ToString() + "套 </div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";



            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
            xin_xi_fen_ye = xin_xi_fen_ye + "</td></tr>";



        }

        // The DataTable is released only after the loop, because every row above is read from it
        // by index.
        dt.Dispose();
        yong_hu.OleDbHelper5.Close();



        xin_xi_fen_ye = xin_xi_fen_ye + "</table>";
        //生成分页标签
        if (total_num > mei_ye_shu)
        {
            // The pager appears only when there is more than one page (more than 10 rows). Its URL
            // template ends in ye={$di_ji_ye}, which fen_ye_lan fills per page, and the raw
            // dang_qian_ye2 is passed as the current page.
            xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"l_b_h_fen_ye\">";
            xin_xi_fen_ye = xin_xi_fen_ye + fen_ye_lan(dang_qian_ye2, mei_ye_shu, total_num, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
            xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
        }
        pageStr = pageStr.Replace("{$xin_xi_fen_ye}", xin_xi_fen_ye);




        //生成右边广告标签
        string you_bian_guang_gao = "";
        int xu_hao = 0;
        // Ads for position 2 fill the right column. The first one gets class l_b_x_y_g_g1 and
        // every later one gets l_b_x_y_g_g2, so the first can be styled on its own.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader dr6 = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (dr6.Read())
        {
            if (xu_hao == 0)
            {
                you_bian_guang_gao = you_bian_guang_gao + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + dr6["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + dr6["guang_gao_gif"].ToString() + "\" alt=\"" + dr6["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            else
            {
                you_bian_guang_gao = you_bian_guang_gao + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + dr6["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + dr6["guang_gao_gif"].ToString() + "\" alt=\"" + dr6["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            xu_hao++;
        }

        dr6.Close();
        dr6.Dispose();
        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$you_bian_guang_gao}", you_bian_guang_gao);


        //积分标签
        string fu_wu_zhi_shu_biao_qian = "";
        // Ranking of VIP users by ji_fen. The rank shown is jishu9 + 1, and the break at 9 caps
        // the list at ten rows, matching top 10.
        sql = "select top 10 id,xing_ming,ji_fen  from [yong_hu] where shi_fou_vip > 0  order by ji_fen desc";
        OleDbDataReader dr9 = yong_hu.OleDbHelper5.GetDataReader(sql);
        int jishu9 = 0;
        while (dr9.Read())
        {

            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_pai_hang\">";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_zuo\">" + (jishu9 + 1).ToString();
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "</div>";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_zhong\">";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<a href=\"../../dp/?id=" + dr9["id"].ToString() + "\" target=\"_blank\" title=\"" + HttpUtility.HtmlEncode(dr9["xing_ming"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr9["xing_ming"].ToString(), 7)) + "</a>";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "</div>";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_you\">";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "<a href=\"../../dp/?id=" + dr9["id"].ToString() + "\" target=\"_blank\" title=\"会员积分：" + dr9["ji_fen"].ToString() + "\"><img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(System.Convert.ToInt32(dr9["ji_fen"].ToString())) + ".gif\" border='0'></a>";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "</div>";
            fu_wu_zhi_shu_biao_qian = fu_wu_zhi_shu_biao_qian + "</div>";


            if (jishu9 == 9)
            {
                break;
            }
            jishu9++;
        }

        dr9.Close();
        dr9.Dispose();
        yong_hu.OleDbHelper5.Close();

        pageStr = pageStr.Replace("{$vip_fu_wu_zhi_shu_biao_qian}", fu_wu_zhi_shu_biao_qian);


        //经纪人积分
        string jjr_fu_wu_zhi_shu_biao_qian = "";
        // The same ten-row ranking, limited to users whose yong_hu_lei_xing is 2.
        sql = "select top 10 id,xing_ming,ji_fen  from [yong_hu] where yong_hu_lei_xing = 2  order by ji_fen desc";
        OleDbDataReader dr10 = yong_hu.OleDbHelper5.GetDataReader(sql);
        int jishu10 = 0;
        while (dr10.Read())
        {

            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_pai_hang\">";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_zuo\">" + (jishu10 + 1).ToString();
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "</div>";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_zhong\">";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<a href=\"../../dp/?id=" + dr10["id"].ToString() + "\" target=\"_blank\" title=\"" + HttpUtility.HtmlEncode(dr10["xing_ming"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr10["xing_ming"].ToString(), 7)) + "</a>";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "</div>";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<div class=\"l_b_x_y_p_h_you\">";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "<a href=\"../../dp/?id=" + dr10["id"].ToString() + "\" target=\"_blank\" title=\"会员积分：" + dr10["ji_fen"].ToString() + "\"><img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(System.Convert.ToInt32(dr10["ji_fen"].ToString())) + ".gif\" border='0'></a>";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "</div>";
            jjr_fu_wu_zhi_shu_biao_qian = jjr_fu_wu_zhi_shu_biao_qian + "</div>";


            if (jishu10 == 9)
            {
                break;
            }
            jishu10++;
        }

        dr10.Close();
        dr10.Dispose();
        yong_hu.OleDbHelper5.Close();

        pageStr = pageStr.Replace("{$jjr_fu_wu_zhi_shu_biao_qian}", jjr_fu_wu_zhi_shu_biao_qian);


        //本页广告连接tu_pian_link_hang     wen_zi_link_hang
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

        //友情链接
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");





        // These replacements run last, so the values include every change made by the filter
        // chain, such as the metro suffix on cheng_shi.
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_qian}", zuan_qu_biao_qian);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        // The current request's host name is inserted for links or text in the templates.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        string wei_zhi = "6";
        // wei_zhi "6" is passed to ding_bu_dao_hang for the top navigation bar.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(wei_zhi));

        // The hot-search block comes from re_men_sou_suo with the arguments "3" and 5.
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("3", 5));

        pageStr = pageStr.Replace("{$di_yi_tiao}", di_yi_tiao);

        //文档标题和描述
        shuo_ming = wang_zhan_ming + biao_ti;
        // xiang_xi_ci can come straight from the query string, so it is HTML-encoded before it
        // goes into the title and the description.
        string xiang_xi_ci_html = HttpUtility.HtmlEncode(xiang_xi_ci);
        // Example: site S, city C, region X, no town, xiang_xi_ci "3室" and names A and B give
        // "点击进入S这里是CX最好的3室二手房网,本页第一条信息是,A,B".
        pageStr = pageStr.Replace("{$shuo_ming}", "点击进入" + wang_zhan_ming + "这里是" + cheng_shi + xian_ming + zhen_ming + "最好的" + xiang_xi_ci_html + ping_dao_ming + "网,本页第一条信息是" + di_yi_tiao);
        // The most specific place picks the title form. A town gives
        // "town+word+channel,region+town+word+channel", a region gives
        // "region+word+channel,city+region+word+channel", and otherwise it is "city+word+channel".
        // Example: town A, region B, word "3室" gives "A3室二手房,BA3室二手房".
        if (zhen_ming != "" && zhen_ming != null)
        {
            biao_ti = zhen_ming + xiang_xi_ci_html + ping_dao_ming + "," + xian_ming + zhen_ming + xiang_xi_ci_html + ping_dao_ming;
        }
        else if (xian_ming != "" && xian_ming != null)
        {
            biao_ti = xian_ming + xiang_xi_ci_html + ping_dao_ming + "," + cheng_shi + xian_ming + xiang_xi_ci_html + ping_dao_ming;
        }
        else
        {
            biao_ti = cheng_shi + xiang_xi_ci_html + ping_dao_ming;
        }
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);

        //标签生成结束
        return pageStr;

    }

    /// <summary>
    /// Turns a range bound into a number string for SQL. It parses with NumberStyles.Float in the
    /// invariant culture and writes the result back in the same culture, returning "0" when parsing
    /// fails. Example: " 1e3" gives "1000", "12.5" gives "12.5", and "1,000" or "abc" gives "0".
    /// </summary>
    private string shu_zi(string zhi)
    {
        double shu;
        if (double.TryParse(zhi, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out shu))
        {
            return shu.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return "0";
    }

    /// <summary>
    /// Encodes a query value using the request's content encoding, so that non-ASCII filter text
    /// keeps working when it is read back from the next request.
    /// </summary>
    private string url_bian_ma(string zhi)
    {
        return HttpUtility.UrlEncode(zhi, Request.ContentEncoding);
    }

    /// <summary>
    /// Builds a relative query string ("?...") that keeps every active filter except
    /// dang_qian_biao_qian, then appends that key with the value zhi. Example: xian_id 5 and pai_xu
    /// "1" with ("ye", "{$di_ji_ye}") give "?xian_id=5&amp;pai_xu=1&amp;ye={$di_ji_ye}". With
    /// nothing active, ("xian_id", "0") gives "?xian_id=0".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        string fu_hao = "";
        // fu_hao is empty until the first pair is written and "&" afterwards, so no separator
        // comes right after "?". ye is not carried in this section, so every link except a pager
        // link goes back to page 1.
        if (dang_qian_biao_qian != "xian_id")
        {
            if (xian_id != 0)
            {
                url = url + fu_hao + "xian_id=" + xian_id;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zhen_id")
        {
            if (zhen_id != 0)
            {
                url = url + fu_hao + "zhen_id=" + zhen_id;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                // Carried-over string filters go through url_bian_ma, while integer ids are
                // written directly.
                url = url + fu_hao + "zu_jin=" + url_bian_ma(zu_jin);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "yong_tu")
        {
            if (yong_tu != "0")
            {
                url = url + fu_hao + "yong_tu=" + url_bian_ma(yong_tu);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zhuang_xiu")
        {
            if (zhuang_xiu != "0")
            {
                url = url + fu_hao + "zhuang_xiu=" + url_bian_ma(zhuang_xiu);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                url = url + fu_hao + "fang_xing=" + url_bian_ma(fang_xing);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zong_jia")
        {
            if (zong_jia != "0")
            {
                url = url + fu_hao + "zong_jia=" + url_bian_ma(zong_jia);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "mian_ji")
        {
            if (mian_ji != "0")
            {
                url = url + fu_hao + "mian_ji=" + url_bian_ma(mian_ji);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "xian_lu")
        {
            if (xian_lu != 0)
            {
                url = url + fu_hao + "xian_lu=" + xian_lu;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zhan_tai")
        {
            if (zhan_tai != 0)
            {
                url = url + fu_hao + "zhan_tai=" + zhan_tai;
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "pai_xu")
        {
            if (pai_xu != "0")
            {
                url = url + fu_hao + "pai_xu=" + url_bian_ma(pai_xu);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "te_se_wei_zhi")
        {
            if (te_se_wei_zhi != "0")
            {
                url = url + fu_hao + "te_se_wei_zhi=" + url_bian_ma(te_se_wei_zhi);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "xiao_qu")
        {
            if (xiao_qu != "0")
            {
                url = url + fu_hao + "xiao_qu=" + url_bian_ma(xiao_qu);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "zhuang_kuang")
        {
            if (zhuang_kuang != "0")
            {
                url = url + fu_hao + "zhuang_kuang=" + url_bian_ma(zhuang_kuang);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "fang_yuan_fen_lei")
        {
            if (fang_yuan_fen_lei != "0")
            {
                url = url + fu_hao + "fang_yuan_fen_lei=" + url_bian_ma(fang_yuan_fen_lei);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "she_ji")
        {
            if (she_ji != "0")
            {
                url = url + fu_hao + "she_ji=" + url_bian_ma(she_ji);
                fu_hao = "&";
            }
        }
        if (dang_qian_biao_qian != "guan_jian_ci")
        {
            if (guan_jian_ci != "0")
            {
                url = url + fu_hao + "guan_jian_ci=" + url_bian_ma(guan_jian_ci);
                fu_hao = "&";
            }
        }
        // Metro mode is kept for every link except those changing a region or metro key. The metro
        // tag builders add their own &fang_shi=2, so it appears once, while region links leave it
        // out and return to region mode.
        if (fang_shi == 2 && dang_qian_biao_qian != "xian_id" && dang_qian_biao_qian != "zhen_id" && dang_qian_biao_qian != "xian_lu" && dang_qian_biao_qian != "zhan_tai")
        {
            url = url + fu_hao + "fang_shi=2";
            fu_hao = "&";
        }


        // The key being changed is written last, with zhi exactly as given and not passed through
        // url_bian_ma. Callers pass ids, "0", tag values or the pager's {$di_ji_ye} template.
        if (dang_qian_biao_qian == "xian_id")
        {
            url = url + fu_hao + "xian_id=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhen_id")
        {
            url = url + fu_hao + "zhen_id=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "yong_tu")
        {
            url = url + fu_hao + "yong_tu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_xiu")
        {
            url = url + fu_hao + "zhuang_xiu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zong_jia")
        {
            url = url + fu_hao + "zong_jia=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "mian_ji")
        {
            url = url + fu_hao + "mian_ji=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "xian_lu")
        {
            url = url + fu_hao + "xian_lu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhan_tai")
        {
            url = url + fu_hao + "zhan_tai=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu")
        {
            url = url + fu_hao + "pai_xu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "te_se_wei_zhi")
        {
            url = url + fu_hao + "te_se_wei_zhi=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "xiao_qu")
        {
            url = url + fu_hao + "xiao_qu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_kuang")
        {
            url = url + fu_hao + "zhuang_kuang=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_yuan_fen_lei")
        {
            url = url + fu_hao + "fang_yuan_fen_lei=" + zhi;
            fu_hao = "&";
        }




        return url;
    }



    /// <summary>
    /// Builds the region tag bar. It lists the top-level regions with a 不限 link and, when xian_id
    /// matches one of them, adds a second row block of its child regions. Every link comes from
    /// zhi_zuo_url, so the current filters are kept.
    /// </summary>
    public string xian_zhen_biao_qian()
    {


        string html2 = "<div class=\"lie_biao_shang\">";

        string is_xian = "no";
        int jishu_qu_yu = 0;
        // Top-level regions are those with shang_ji_qu_yu_id 0. Their ids are what xian_id refers
        // to.
        string sql = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
        OleDbDataReader dr = qu_yu.OleDbHelper4.GetDataReader(sql);
        while (dr.Read())
        {
            // The header, the opening divs and the 不限 link are written once, before the first
            // region.
            if (jishu_qu_yu == 0)
            {
                html2 = html2 + "<div class=\"l_b_s_zuo\"><img style=\"border:0px;\" width=\"15\" height=\"19\" src=\"../../tu_pian/ghg.gif\"></div>";
                html2 = html2 + "<div class=\"l_b_s_zhong\">区域<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                html2 = html2 + "<div class=\"l_b_s_you\">";
                html2 = html2 + "<div class=\"biao_qian\">";
                if (xian_id == 0)
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_id", "0") + "\">不限</a></div>";
                }
                else
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_id", "0") + "\">不限</a></div>";
                }
            }


            // The ids are compared as strings. A match both highlights the entry and records that
            // xian_id names a real top-level region.
            if (xian_id.ToString() == dr["id"].ToString())
            {
                is_xian = "yes";
                html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_id", dr["id"].ToString()) + "\">" + dr["qu_yu_ming"].ToString() + "</a></div>";
            }
            else
            {
                html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_id", dr["id"].ToString()) + "\">" + dr["qu_yu_ming"].ToString() + "</a></div>";
            }

            jishu_qu_yu++;
        }
        dr.Close();
        dr.Dispose();
        qu_yu.OleDbHelper4.Close();



        // Child regions are listed only when the selected xian_id matched a top-level row, so an
        // unknown xian_id produces no second level.
        if (is_xian == "yes")
        {
            string jisu = "";
            //根据县查询镇
            int jishu_qu = 0;
            // Children are the rows whose shang_ji_qu_yu_id is the selected xian_id. Their ids are
            // the values zhen_id can take.
            sql = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = " + xian_id.ToString();
            OleDbDataReader dr2 = qu_yu.OleDbHelper4.GetDataReader(sql);
            while (dr2.Read())
            {
                if (jishu_qu == 0)
                {
                    html2 = html2 + "<div class=\"zi_biao_qian\"><div class=\"z_b_q_hang\">";
                }
                // jisu counts the name characters placed so far. Once it passes 52, a new
                // z_b_q_hang row starts before the current item, and the count restarts at 0
                // without that item. Example: with 4-character names, the 14th name (56
                // characters) opens the second row.
                jisu = jisu + dr2["qu_yu_ming"].ToString();
                if (jisu.Length > 52)
                {
                    jisu = "";
                    html2 = html2 + "</div><div class=\"z_b_q_hang\">";
                }




                if (zhen_id.ToString() == dr2["id"].ToString())
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhen_id", dr2["id"].ToString()) + "\">" + dr2["qu_yu_ming"].ToString() + "</a></div>";
                }
                else
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhen_id", dr2["id"].ToString()) + "\">" + dr2["qu_yu_ming"].ToString() + "</a></div>";
                }


                jishu_qu++;
            }
            dr2.Close();
            dr2.Dispose();
            qu_yu.OleDbHelper4.Close();

            // These close the last z_b_q_hang row and the zi_biao_qian wrapper opened before the
            // first child.
            html2 = html2 + "</div>";
            html2 = html2 + "</div>";
        }
        // Closes biao_qian, l_b_s_you and the outer lie_biao_shang opened at the start.
        html2 = html2 + "</div></div></div>";

        return html2;

    }




    /// <summary>
    /// Metro version of the region tag bar. It lists the lines from di_tie and, when xian_lu
    /// matches one of them, that line's stations, with the same layout and line-wrapping rule as
    /// xian_zhen_biao_qian.
    /// </summary>
    public string xian_lu_zhan_tai_biao_qian()
    {


        string html2 = "<div class=\"lie_biao_shang\">";

        string is_xian = "no";
        int jishu_qu_yu = 0;
        // Lines are the di_tie rows with shang_ji_qu_yu_id 0, and their ids are the values of
        // xian_lu.
        string sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";
        OleDbDataReader dr = di_tie.OleDbHelper11.GetDataReader(sql);
        while (dr.Read())
        {
            if (jishu_qu_yu == 0)
            {
                html2 = html2 + "<div class=\"l_b_s_zuo\"><img style=\"border:0px;\" width=\"15\" height=\"19\" src=\"../../tu_pian/di_tie.gif\"></div>";
                html2 = html2 + "<div class=\"l_b_s_zhong\">地铁<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                html2 = html2 + "<div class=\"l_b_s_you\">";
                html2 = html2 + "<div class=\"biao_qian\">";
                if (xian_lu == 0)
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_lu", "0") + "\">不限</a></div>";
                }
                else
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_lu", "0") + "\">不限</a></div>";
                }
            }


            if (xian_lu.ToString() == dr["id"].ToString())
            {
                is_xian = "yes";
                // &fang_shi=2 is appended by hand because zhi_zuo_url leaves fang_shi out when the
                // key is xian_lu. Without it the next request would fall back to region mode and
                // clear xian_lu.
                html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_lu", dr["id"].ToString()) + "&fang_shi=2\">" + dr["qu_yu_ming"].ToString() + "</a></div>";
            }
            else
            {
                html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_lu", dr["id"].ToString()) + "&fang_shi=2\">" + dr["qu_yu_ming"].ToString() + "</a></div>";
            }

            jishu_qu_yu++;
        }
        dr.Close();
        dr.Dispose();
        di_tie.OleDbHelper11.Close();



        if (is_xian == "yes")
        {
            string jisu = "";
            //根据线路查询站
            int jishu_qu = 0;
            // Stations are the di_tie rows whose parent is the selected line, and their ids are
            // the values of zhan_tai.
            sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = " + xian_lu.ToString();
            OleDbDataReader dr2 = di_tie.OleDbHelper11.GetDataReader(sql);
            while (dr2.Read())
            {
                if (jishu_qu == 0)
                {
                    html2 = html2 + "<div class=\"zi_biao_qian\"><div class=\"z_b_q_hang\">";
                }
                jisu = jisu + dr2["qu_yu_ming"].ToString();
                // Same 52-character wrap as the region version. The count includes the name that
                // triggers the wrap, and that item starts the new row.
                if (jisu.Length > 52)
                {
                    jisu = "";
                    html2 = html2 + "</div><div class=\"z_b_q_hang\">";
                }

                if (zhan_tai.ToString() == dr2["id"].ToString())
                {
                    // Station links also add &fang_shi=2, for the same reason as the line links.
                    html2 = html2 + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhan_tai", dr2["id"].ToString()) + "&fang_shi=2\">" + dr2["qu_yu_ming"].ToString() + "</a></div>";
                }
                else
                {
                    html2 = html2 + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhan_tai", dr2["id"].ToString()) + "&fang_shi=2\">" + dr2["qu_yu_ming"].ToString() + "</a></div>";
                }

                jishu_qu++;
            }
            dr2.Close();
            dr2.Dispose();
            di_tie.OleDbHelper11.Close();

            html2 = html2 + "</div>";
            html2 = html2 + "</div>";
        }
        // Closes the three divs opened with the header, matching the region builder.
        html2 = html2 + "</div></div></div>";

        return html2;

    }



}
