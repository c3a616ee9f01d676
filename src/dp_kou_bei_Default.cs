/*
 * Builds the public shop page for one user, whose id comes from the query string. It fills HTML
 * templates with site settings, that user's profile and point rules, advertisements, and the
 * user's ten most-viewed sale and rental listings, then records a click on that user. zhu_kong is
 * the entry point: it derives a cache file name from the query text, purges old cache files, and
 * either serves the cached HTML or calls er_shou_fang to rebuild the page and write it back. Both
 * methods share the pageStr field, which er_shou_fang overwrites and zhu_kong then reassigns. Each
 * database reader is closed, together with its helper, before the next query opens.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI.HtmlControls;
using System;
using System.Data.OleDb;
using System.Security.Cryptography;


using guang_li_yuan;
using guang_gao;
using yong_hu;

using CBF.Common;

/// <summary>
/// Request, Context, Response-style members and the helper methods called without a receiver
/// (ti_qu_zi_fu, huan_yuan_te_shu_fu_hao, yong_hu_deng_ji and the rest) are inherited through
/// PublicClass. Implementing the IRequiresSessionState marker interface makes ASP.NET load
/// read/write session state for requests this class handles.
/// </summary>
public class dp_kou_bei_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Single file helper used both for the HTML templates and for the cache. Every call passes a
    /// folder and a file name separately, as in readOneFile("\\mo_ban\\", "wei.html").
    /// </summary>
    FileOper fo = new FileOper();
    /// <summary>
    /// Working HTML buffer shared by zhu_kong and er_shou_fang. er_shou_fang rebuilds it from the
    /// templates and replaces placeholders in place. zhu_kong then reassigns it from that result or
    /// from the cache file, so its value between calls should not be relied on.
    /// </summary>
    string pageStr = string.Empty;

    #region 注入属性
    //获取当前Profile
    protected DefaultProfile Profile
    {
        get
        {
            // Direct cast of the request's profile, so a profile object of any other type throws
            // InvalidCastException here instead of yielding null.
            return (DefaultProfile)Context.Profile;
        }
    }

    //默认的响应HTTP应用程序实例的事件和对象。
    protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

    /// <summary>
    /// The properties from here down are plain backing-field holders with no validation.
    /// er_shou_fang assigns most of them from query-string values, with "0" standing for a missing
    /// value. cheng_shi is assigned from the site settings row, wang_zhan_ming from the site name
    /// column, and xian_ming from the user's xian_id.
    /// </summary>
    private string _wang_zhan_ming;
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

    private string _ping_dao_ming;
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

    private string _biao_ti;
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

    private string _shuo_ming;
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

    private int _fang_shi;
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

    private string _cheng_shi;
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

    private string _xian_ming;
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

    private string _zhen_ming;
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

    private int _xian_lu;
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

    private int _zhan_tai;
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
    /// Page number parsed from the query; unlike the other numeric filters it defaults to 1 rather
    /// than 0 when missing or empty.
    /// </summary>
    private int _ye;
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

    private string _zu_jin;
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

    private string _yong_tu;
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

    private string _zhuang_xiu;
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

    private string _fang_xing;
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

    private string _zong_jia;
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

    private string _mian_ji;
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

    private string _pai_xu;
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

    private string _te_se_wei_zhi;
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

    private string _xiao_qu;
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

    private string _zhuang_kuang;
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

    private string _fang_yuan_fen_lei;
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

    /// <summary>
    /// Always holds the decimal text of an int after er_shou_fang runs (a non-numeric id becomes
    /// "0"). It is concatenated directly into the user, listing and update SQL statements and into
    /// page links.
    /// </summary>
    private string _yong_hu_id;
    public string yong_hu_id
    {
        get
        {
            return _yong_hu_id;
        }
        set
        {
            _yong_hu_id = value;
        }
    }

    private string _xiang_xi_ci;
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

    private string _guan_jian_ci;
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
    #endregion



    /// <summary>
    /// 主控方法
    /// </summary>
    public string zhu_kong()
    {
        #region 取文件名
        #region 取文件名
        // The full request URL, query included, is the source of the cache key, so different query
        // strings map to different cache files.
        string wen_jian_ming = Request.Url.AbsoluteUri;
        // Replacing ".aspx?" and comparing with the original is a presence test: the strings
        // differ only when the URL contains ".aspx?" followed by a query.
        if (wen_jian_ming.Replace(".aspx?", "*") != wen_jian_ming)
        {
            // After the marker is turned into '*', element [1] of the split is the query text that
            // follows it, for example "id=12&ye=2" from "...Default.aspx?id=12&ye=2".
            wen_jian_ming = wen_jian_ming.Replace(".aspx?", "*").Split('*')[1];
            // The query text is passed through liu_zi_mu_he_shu_zi before use as a file name, so
            // the result of that helper, not the raw query, decides which requests share a cache
            // file.
            wen_jian_ming = liu_zi_mu_he_shu_zi(wen_jian_ming);
        }
        else
        {
            // Requests without ".aspx?" in the URL, such as a folder URL with a query or a bare
            // page URL, all share the single cache file Default.html regardless of their
            // parameters.
            wen_jian_ming = "Default";
        }

        #endregion
        #region 文件替换规则
        // gen_xin_txt supplies the cache policy as strings. Element 0 is the maximum age and
        // element 1 the unit code; both go through Convert.ToInt32, so non-numeric entries throw
        // before any page work happens.
        string[] gui_ze = gen_xin_txt;                      //静态化更新规则
        int li_shi_shi_jian = Convert.ToInt32(gui_ze[0]);   //历史时间
        // dan_wei is passed unchanged both to the purge call and to xiu_gai_duo_jiu, so age and
        // purge are measured in the same unit.
        int dan_wei = Convert.ToInt32(gui_ze[1]);         //点击类

        // The purge runs on every request before the freshness check, using the same age and unit
        // as that check, so the cache file looked up next may already have been removed.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(li_shi_shi_jian, dan_wei, "\\dp\\kb\\huan_cun\\");
        #endregion

        // Relative folder used for both the freshness check and the write below; it must match the
        // folder given to the purge call above.
        string huan_cun_lu_jing = "\\dp\\kb\\huan_cun\\";    //缓存路径
        string huan_cun_wen_jian_ming = wen_jian_ming + ".html";    //缓存文件名
        // xiu_gai_duo_jiu returns how long ago the cache file changed, in the unit chosen by
        // dan_wei. Its result is compared against a symmetric window below.
        int ji_ge_xiao_shi_qian_gen_xin = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);   //取几个小时前更新

        // The freshness window is symmetric around zero: an age from -(N-1) to N-1 counts as
        // fresh. For example, with N = 3 the window is -2..2, so an age of 2 reads the cache and
        // an age of 3 rebuilds. With N = 1 both bounds are 0, so only an age of exactly 0 is
        // served from cache.
        int zheng_shi_jian = li_shi_shi_jian - 1;
        int fu_shi_jian = -(li_shi_shi_jian - 1);
        if (li_shi_shi_jian == 1)
        {
            fu_shi_jian = 0;
        }
        //判断1
        if (ji_ge_xiao_shi_qian_gen_xin > zheng_shi_jian || ji_ge_xiao_shi_qian_gen_xin < fu_shi_jian)
        {
            // Out-of-window age rebuilds the whole page, including the user lookup and the
            // click-count update. Click counters therefore advance only on cache rebuilds, not on
            // cache hits. Whatever er_shou_fang returns is cached, including the not-found
            // alert-and-redirect string.
            pageStr = er_shou_fang();
            // Any exception from writing the cache file is swallowed, so a failed write still
            // returns the freshly built page; the next request simply rebuilds again.
            try
            {
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch
            { }
        }
        else
        {
            // Cache hit path: the stored HTML is returned as-is, so no database query and no
            // click-count update happens for this request.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);
        }
        // fang_dao_ban output is appended after the write above, so it is produced on every
        // request and never stored in the cache file.
        return pageStr + fang_dao_ban("no", "yes");
        #endregion
    }

    /// <summary>
    /// 二手房标签
    /// </summary>
    /// <returns></returns>
    public string er_shou_fang()
    {
        // The page is assembled from three templates in order: header, shop body, footer. Every
        // {$name} placeholder below is replaced across this combined text with string.Replace,
        // which substitutes all occurrences.
        pageStr = fo.readOneFile("\\mo_ban\\dian_pu\\", "tou.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\dian_pu\\", "dp_kou_bei.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
        #region 查询取参数

        // Each filter below follows the same rule: a null or empty query value becomes "0" (or "1"
        // for the page), and the result is stored in the matching property.
        string cha_xun_zhi;
        //取封闭状态
        cha_xun_zhi = Request.QueryString["fang_shi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        // Convert.ToInt32 throws FormatException for non-numeric text such as "abc", so only
        // missing or empty values get the default for the four integer filters; the string filters
        // keep any text as given.
        fang_shi = Convert.ToInt32(cha_xun_zhi);

        //取线路
        cha_xun_zhi = Request.QueryString["xian_lu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        xian_lu = Convert.ToInt32(cha_xun_zhi);

        //取站台
        cha_xun_zhi = Request.QueryString["zhan_tai"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhan_tai = Convert.ToInt32(cha_xun_zhi);

        //取页
        cha_xun_zhi = Request.QueryString["ye"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "1";
        }
        ye = Convert.ToInt32(cha_xun_zhi);

        //取租金
        cha_xun_zhi = Request.QueryString["zu_jin"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        // String filters are stored as raw query text with no parsing or encoding.
        zu_jin = cha_xun_zhi;

        //取用途
        cha_xun_zhi = Request.QueryString["yong_tu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        yong_tu = cha_xun_zhi;

        //取装修
        cha_xun_zhi = Request.QueryString["zhuang_xiu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhuang_xiu = cha_xun_zhi;

        //取房型
        cha_xun_zhi = Request.QueryString["fang_xing"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        fang_xing = cha_xun_zhi;

        //取总价
        cha_xun_zhi = Request.QueryString["zong_jia"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zong_jia = cha_xun_zhi;

        //取面积
        cha_xun_zhi = Request.QueryString["mian_ji"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        mian_ji = cha_xun_zhi;

        //取排序
        cha_xun_zhi = Request.QueryString["pai_xu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        pai_xu = cha_xun_zhi;

        //取特色
        cha_xun_zhi = Request.QueryString["te_se_wei_zhi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        te_se_wei_zhi = cha_xun_zhi;

        //取小区
        cha_xun_zhi = Request.QueryString["xiao_qu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        xiao_qu = cha_xun_zhi;

        //取装修状况
        cha_xun_zhi = Request.QueryString["zhuang_kuang"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhuang_kuang = cha_xun_zhi;

        //取房源分类
        cha_xun_zhi = Request.QueryString["fang_yuan_fen_lei"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        fang_yuan_fen_lei = cha_xun_zhi;

        //取用户id
        cha_xun_zhi = Request.QueryString["id"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        // The id is the one parameter parsed with TryParse: text such as "12x" or an out-of-range
        // number falls back to 0 instead of throwing, so yong_hu_id is always integer text.
        int yong_hu_id_shu;
        if (!int.TryParse(cha_xun_zhi, out yong_hu_id_shu))
        {
            yong_hu_id_shu = 0;
        }
        yong_hu_id = yong_hu_id_shu.ToString();

        //取关键词
        cha_xun_zhi = Request.QueryString["guan_jian_ci"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        guan_jian_ci = cha_xun_zhi;

        #endregion

        #region 滚动条消息，底部和版权，关键词和描述
        //value中用于点击统计
        DateTime danqian_shijian = System.DateTime.Now;



        //滚动条消息
        string cha_xun_yu_ju = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        System.Data.OleDb.OleDbDataReader odr = OleDbHelper2.GetDataReader(cha_xun_yu_ju);
        // The return value of Read is not checked, so all the field accesses below assume the
        // settings row exists.
        odr.Read();

        //所在城市
        cheng_shi = huan_yuan_te_shu_fu_hao(odr["gong_si_qu_yu"].ToString());

        //联系人
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(odr["lian_xi_ren"].ToString()));

        //地址
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(odr["di_zhi"].ToString()));

        //电话
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(odr["dian_hua1"].ToString()));
        // The " - " separator is prepended whether or not the second and third phone numbers are
        // empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua3"].ToString()));

        //邮箱
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(odr["you_xiang"].ToString()));

        //版权
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(odr["bie_an"].ToString()));

        //网站名
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString());
        // wang_zhan_ming is kept in the property because the three chat-link blocks below reuse it
        // in their alt and title text.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

        //工作时间
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(odr["gong_zuo_shi_jian"].ToString()));

        //统计代码
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(odr["tong_ji_dai_ma"].ToString()));

        // Each of the three chat slots becomes a linked status image built from its account number
        // only when the column is non-empty; otherwise its placeholder is removed, so unused slots
        // leave no markup.
        if (odr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (odr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (odr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        //服务范围
        string wang_zhan_fu_wu_fan_wei = "";
        // The service-area block, wrapper div included, is emitted only when the column has text;
        // otherwise the placeholder is replaced with an empty string.
        if (odr["fu_wu_fan_wei"].ToString() != "")
        {
            wang_zhan_fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + odr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", wang_zhan_fu_wu_fan_wei);


        // The reader and the settings helper are closed before the user query, so only one OleDb
        // reader is open at a time in this method.
        odr.Close();
        odr.Dispose();
        OleDbHelper2.Close();
        #endregion

        #region 用户取值

        // All user values start as empty strings, so every later placeholder has a defined value.
        // Each is overwritten only if the user row is found; the not-found branch returns early.
        string shang_chuang_jia_fen = "";
        string shang_chuang_kou_fen = "";
        string cheng_jiao_jia_fen = "";
        string cheng_jiao_kou_fen = "";
        string fa_bu_jia_fen = "";
        string fa_bu_kou_fen = "";
        string ju_bao_jia_fen = "";
        string ju_bao_kou_fen = "";
        string bo_ke_jia_fen = "";
        string bo_ke_kou_fen = "";
        string tui_jian_jia_fen = "";
        string tui_jian_kou_fen = "";
        string ivq_jia_fen = "";
        string ivq_kou_fen = "";

        // The click-statistics columns are read as text here and converted with Convert.ToInt32
        // later. A null database value becomes "" through ToString and would make that conversion
        // throw.
        string zong_dian_ji = "";
        string yi_tian_dian_ji = "";
        string shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_xing_qi_dian_ji = "";
        string shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_yue_dian_ji = "";
        string shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";

        string banner = "";
        string dian_pu_ming = "";

        string yong_hu_lei_xing = "";
        string xian_id = "";
        string xing_ming = "";
        string shou_ji_hao = "";
        string tou_xiang = "";
        string gong_si = "";
        string ji_fen = "";
        string fu_wu_qu_yu = "";
        string gong_si_dian_hua = "";
        string you_xiang_dizhi = "";
        string ming_pian = "";
        string qian_ming = "";
        string jian_li = "";
        string zheng_shu_tp_shen_he = "";
        string sfz_tu_pian_shen_he = "";
        string dian_pu_gong_gao = "";

        // Reads one user row by the normalized numeric id. The same row feeds profile
        // placeholders, point-rule placeholders, the banner, and the click counters updated at the
        // end.
        cha_xun_yu_ju = "select id,yong_hu_lei_xing,xian_id,xing_ming,shou_ji,zong_dian_ji,yi_tian_dian_ji,shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_xing_qi_dian_ji,shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_yue_dian_ji,shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian,tou_xiang,gong_si,ji_fen,fu_wu_qu_yu,gong_si_dian_hua,Email,ming_pian,qian_ming,jian_li,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,dian_pu_gong_gao,fa_bu_jia_fen,fa_bu_kou_fen,cheng_jiao_jia_fen,cheng_jiao_kou_fen,ju_bao_jia_fen,ju_bao_kou_fen,shang_chuang_jia_fen,shang_chuang_kou_fen,bo_ke_jia_fen,bo_ke_kou_fen,tui_jian_jia_fen,tui_jian_kou_fen,ivq_jia_fen,ivq_kou_fen,Banner,dian_pu_ming from [yong_hu] where id = " + yong_hu_id;
        System.Data.OleDb.OleDbDataReader yong_hu_odr = yong_hu.OleDbHelper5.GetDataReader(cha_xun_yu_ju);
        // Only the first matching row is read; the id is used as a unique key.
        if (yong_hu_odr.Read())
        {

            yong_hu_lei_xing = yong_hu_odr["yong_hu_lei_xing"].ToString();
            xian_id = yong_hu_odr["xian_id"].ToString();
            xing_ming = yong_hu_odr["xing_ming"].ToString();
            shou_ji_hao = yong_hu_odr["shou_ji"].ToString();

            tou_xiang = yong_hu_odr["tou_xiang"].ToString();
            gong_si = yong_hu_odr["gong_si"].ToString();
            ji_fen = yong_hu_odr["ji_fen"].ToString();
            fu_wu_qu_yu = yong_hu_odr["fu_wu_qu_yu"].ToString();
            gong_si_dian_hua = yong_hu_odr["gong_si_dian_hua"].ToString();
            you_xiang_dizhi = yong_hu_odr["Email"].ToString();
            ming_pian = yong_hu_odr["ming_pian"].ToString();
            qian_ming = yong_hu_odr["qian_ming"].ToString();
            jian_li = yong_hu_odr["jian_li"].ToString();
            zheng_shu_tp_shen_he = yong_hu_odr["zheng_shu_tp_shen_he"].ToString();
            sfz_tu_pian_shen_he = yong_hu_odr["sfz_tu_pian_shen_he"].ToString();
            dian_pu_gong_gao = huan_yuan_te_shu_fu_hao(yong_hu_odr["dian_pu_gong_gao"].ToString());

            fa_bu_jia_fen = yong_hu_odr["fa_bu_jia_fen"].ToString();
            fa_bu_kou_fen = yong_hu_odr["fa_bu_kou_fen"].ToString();
            cheng_jiao_jia_fen = yong_hu_odr["cheng_jiao_jia_fen"].ToString();
            cheng_jiao_kou_fen = yong_hu_odr["cheng_jiao_kou_fen"].ToString();
            ju_bao_jia_fen = yong_hu_odr["ju_bao_jia_fen"].ToString();
            ju_bao_kou_fen = yong_hu_odr["ju_bao_kou_fen"].ToString();
            shang_chuang_jia_fen = yong_hu_odr["shang_chuang_jia_fen"].ToString();
            shang_chuang_kou_fen = yong_hu_odr["shang_chuang_kou_fen"].ToString();
            bo_ke_jia_fen = yong_hu_odr["bo_ke_jia_fen"].ToString();
            bo_ke_kou_fen = yong_hu_odr["bo_ke_kou_fen"].ToString();
            tui_jian_jia_fen = yong_hu_odr["tui_jian_jia_fen"].ToString();
            tui_jian_kou_fen = yong_hu_odr["tui_jian_kou_fen"].ToString();
            ivq_jia_fen = yong_hu_odr["ivq_jia_fen"].ToString();
            ivq_kou_fen = yong_hu_odr["ivq_kou_fen"].ToString();

            zong_dian_ji = yong_hu_odr["zong_dian_ji"].ToString();
            yi_tian_dian_ji = yong_hu_odr["yi_tian_dian_ji"].ToString();
            shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_odr["shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_xing_qi_dian_ji = yong_hu_odr["yi_xing_qi_dian_ji"].ToString();
            shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_odr["shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_yue_dian_ji = yong_hu_odr["yi_yue_dian_ji"].ToString();
            shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_odr["shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();

            banner = yong_hu_odr["Banner"].ToString();
            dian_pu_ming = yong_hu_odr["dian_pu_ming"].ToString();
        }
        else
        {
            // On a missing user, the reader and helper are closed before returning, and the
            // returned string is an alert plus an immediate meta refresh to the login folder
            // instead of the page. zhu_kong caches this string like a normal page.
            yong_hu_odr.Close();
            yong_hu_odr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        yong_hu_odr.Close();
        yong_hu_odr.Dispose();
        yong_hu.OleDbHelper5.Close();
        #endregion

        #region 广告标签
        string gao_ji_fang_yuan_biao_qian = "";         //本地房源标签
        // xian_ming is the result of get_cheng_shi_ming applied to the user's xian_id. It is used
        // in the location placeholder and in the keyword text built at the end.
        xian_ming = get_cheng_shi_ming(xian_id);//县名
        string you_bian_guang_gao = "";
        int xu_hao = 0;
        // Loads every advertisement whose position column is 2, in the order the database returns
        // them; there is no row limit.
        cha_xun_yu_ju = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        System.Data.OleDb.OleDbDataReader guang_gao_odr = guang_gao.OleDbHelper13.GetDataReader(cha_xun_yu_ju);
        while (guang_gao_odr.Read())
        {
            // Only the first advertisement gets the l_b_x_y_g_g1 class, and all later ones get
            // l_b_x_y_g_g2. With three ads the classes are g1, g2, g2. If there are no ads, the
            // placeholder is replaced with an empty string.
            if (xu_hao == 0)
            {
                you_bian_guang_gao = you_bian_guang_gao + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + guang_gao_odr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_odr["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_odr["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            else
            {
                you_bian_guang_gao = you_bian_guang_gao + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + guang_gao_odr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_odr["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_odr["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            xu_hao = xu_hao + 1;
        }
        guang_gao_odr.Close();
        guang_gao_odr.Dispose();
        guang_gao.OleDbHelper13.Close();
        // Ad link, image file name and name are inserted into the markup without HTML encoding,
        // unlike the listing titles below.
        pageStr = pageStr.Replace("{$you_bian_guang_gao}", you_bian_guang_gao);

        //积分规则
        pageStr = pageStr.Replace("{$fa_bu_jia_fen}", fa_bu_jia_fen);
        // Point-rule values are copied verbatim from the user row, one placeholder per column.
        pageStr = pageStr.Replace("{$fa_bu_kou_fen}", fa_bu_kou_fen);
        pageStr = pageStr.Replace("{$cheng_jiao_jia_fen}", cheng_jiao_jia_fen);
        pageStr = pageStr.Replace("{$cheng_jiao_kou_fen}", cheng_jiao_kou_fen);
        pageStr = pageStr.Replace("{$ju_bao_jia_fen}", ju_bao_jia_fen);
        pageStr = pageStr.Replace("{$ju_bao_kou_fen}", ju_bao_kou_fen);
        pageStr = pageStr.Replace("{$shang_chuang_jia_fen}", shang_chuang_jia_fen);
        pageStr = pageStr.Replace("{$shang_chuang_kou_fen}", shang_chuang_kou_fen);
        pageStr = pageStr.Replace("{$bo_ke_jia_fen}", bo_ke_jia_fen);
        pageStr = pageStr.Replace("{$bo_ke_kou_fen}", bo_ke_kou_fen);
        pageStr = pageStr.Replace("{$tui_jian_jia_fen}", tui_jian_jia_fen);
        pageStr = pageStr.Replace("{$tui_jian_kou_fen}", tui_jian_kou_fen);
        pageStr = pageStr.Replace("{$ivq_jia_fen}", ivq_jia_fen);
        pageStr = pageStr.Replace("{$ivq_kou_fen}", ivq_kou_fen);

        #endregion

        #region 二手房

        string re_men_esf = "";
        // The user's ten most-viewed sale listings, by liu_lan_ci_shu descending; the SQL "top 10"
        // and the loop bound below both cap the list at ten.
        cha_xun_yu_ju = "select top 10 id,biao_ti,shou_jia,fa_bu_shi_jian from [er_shou_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        System.Data.OleDb.OleDbDataReader re_men_esf_odr = global::er_shou_fang.OleDbHelper6.GetDataReader(cha_xun_yu_ju);
        // The loop stops at the first failed Read, so fewer than ten rows produce a shorter list,
        // and zero rows leave re_men_esf empty.
        for (int i = 0; i < 10; i++)
        {
            if (!re_men_esf_odr.Read())
            {
                break;
            }
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_hang\">";
            // The link is "/esf" + shi_jian_mu_lu(publish time) + id + ".html". The full title is
            // HTML-encoded into the title attribute, while the visible text is ti_qu_zi_fu(title,
            // 10) encoded after the cut.
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(re_men_esf_odr["fa_bu_shi_jian"].ToString()) + re_men_esf_odr["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(re_men_esf_odr["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(re_men_esf_odr["biao_ti"].ToString(), 10)) + "</a></div>";
            // The "万" unit is appended before ti_qu_zi_fu is applied with 6, so the unit character
            // is part of the text being cut.
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(re_men_esf_odr["shou_jia"].ToString() + "万", 6) + "</font></div>";
            re_men_esf = re_men_esf + "</div>";
        }
        re_men_esf_odr.Close();
        re_men_esf_odr.Dispose();
        global::er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$re_men_esf}", re_men_esf);

        #endregion

        #region 租房
        string re_men_zf = "";
        // Same pattern as the sale list but for rentals. Each row's unit code from zu_jin_dan_wei
        // is turned into text by zhu_jin_dan_wei and appended before the ti_qu_zi_fu cut with 6.
        cha_xun_yu_ju = "select top 10 id,biao_ti,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian from [zu_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        System.Data.OleDb.OleDbDataReader re_men_zf_odr = zu_fang.OleDbHelper7.GetDataReader(cha_xun_yu_ju);
        for (int i = 0; i < 10; i++)
        {
            if (!re_men_zf_odr.Read())
            {
                break;
            }
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_hang\">";
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(re_men_zf_odr["fa_bu_shi_jian"].ToString()) + re_men_zf_odr["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(re_men_zf_odr["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(re_men_zf_odr["biao_ti"].ToString(), 10)) + "</a></div>";
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(re_men_zf_odr["zu_jin"].ToString() + zhu_jin_dan_wei(re_men_zf_odr["zu_jin_dan_wei"].ToString()), 6) + "</font></div>";
            re_men_zf = re_men_zf + "</div>";
        }
        re_men_zf_odr.Close();
        re_men_zf_odr.Dispose();
        zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$re_men_zf}", re_men_zf);
        #endregion

        #region 用户标签
        //头像标签
        string tou_xiang_biao_qian = "";
        // An empty file name falls back to the shared placeholder image; otherwise the stored name
        // is appended to the avatar folder path. The business-card block below uses the same rule.
        if (tou_xiang == "")
        {
            tou_xiang_biao_qian = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_biao_qian = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }
        pageStr = pageStr.Replace("{$tou_xiang_biao_qian}", tou_xiang_biao_qian);

        //名片标签
        string ming_pian_biao_qian = "";
        if (ming_pian == "")
        {
            ming_pian_biao_qian = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            ming_pian_biao_qian = "../../../../yong_hu/ming_pian/" + ming_pian;
        }
        pageStr = pageStr.Replace("{$ming_pian_biao_qian}", ming_pian_biao_qian);

        // xian_ming passes through jiang_0_ti_huan_cheng_kong before display, while the keyword
        // text built at the end uses it unchanged.
        pageStr = pageStr.Replace("{$xian_ming}", jiang_0_ti_huan_cheng_kong(xian_ming));
        pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
        pageStr = pageStr.Replace("{$xing_ming}", HttpUtility.HtmlEncode(ti_qu_zi_fu(xing_ming, 9)));
        pageStr = pageStr.Replace("{$gong_si}", HttpUtility.HtmlEncode(ti_qu_zi_fu(gong_si, 9)));
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", HttpUtility.HtmlEncode(ti_qu_zi_fu(fu_wu_qu_yu, 9)));

        //签名
        if (qian_ming == "")
        {
            pageStr = pageStr.Replace("{$qian_ming}", "暂无个性签名！");
        }
        else
        {
            pageStr = pageStr.Replace("{$qian_ming}", HttpUtility.HtmlEncode(ti_qu_zi_fu(qian_ming, 18)));
        }

        //公告
        if (dian_pu_gong_gao == "")
        {
            pageStr = pageStr.Replace("{$dian_pu_gong_gao}", "暂无公告！");
        }
        else
        {
            // The notice is decoded by huan_yuan_te_shu_fu_hao when read, then passed through
            // qu_diao_html and cut with ti_qu_zi_fu at 200. The final Replace removes every
            // occurrence of the letters "br" anywhere in the resulting text, not only in tags.
            pageStr = pageStr.Replace("{$dian_pu_gong_gao}", ti_qu_zi_fu(qu_diao_html(dian_pu_gong_gao), 200).Replace("br", ""));
        }
        pageStr = pageStr.Replace("{$gong_si_dian_hua}", HttpUtility.HtmlEncode(gong_si_dian_hua));
        pageStr = pageStr.Replace("{$shou_ji}", HttpUtility.HtmlEncode(shou_ji_hao));
        pageStr = pageStr.Replace("{$Email}", HttpUtility.HtmlEncode(you_xiang_dizhi));
        // ji_fen must be integer text; Convert.ToInt32 throws for empty or non-numeric values. The
        // integer overload of yong_hu_deng_ji picks the dj_ image name.
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");
        string ren_zheng = "";
        //判断1
        if (sfz_tu_pian_shen_he == "1")
        {
            // A badge is shown only for the exact value "1". Any other value, including empty,
            // gets the not-verified image and title. The certificate check below follows the same
            // rule.
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }
        //判断2
        if (zheng_shu_tp_shen_he == "1")
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            ren_zheng = ren_zheng + "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", ren_zheng);

        // The listing link and the favourite id both use the normalized numeric user id.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../../dp/?id=" + yong_hu_id);
        // The string overload of yong_hu_deng_ji maps the user type to the category name shown in
        // the page.
        pageStr = pageStr.Replace("{$fen_lei_ming}", yong_hu_deng_ji(yong_hu_lei_xing));
        pageStr = pageStr.Replace("{$bei_shou_chang_id}", yong_hu_id);

        //Banner
        string Banner_biao_qian = "";
        // Without a banner file the shop name is shown as text in Banner_tao1. Otherwise the
        // uploaded image is shown at 980x90 in Banner_tao2, with the encoded shop name as alt
        // text.
        if (banner == "")
        {
            Banner_biao_qian = Banner_biao_qian + "<div class=\"Banner_tao1\">";

            Banner_biao_qian = Banner_biao_qian + "<div class=\"B_t_biao_ti\"><br>" + HttpUtility.HtmlEncode(dian_pu_ming) + "</div>";

            Banner_biao_qian = Banner_biao_qian + "</div>";
        }
        else
        {
            Banner_biao_qian = Banner_biao_qian + "<div class=\"Banner_tao2\">";

            Banner_biao_qian = Banner_biao_qian + "<img src=\"../../../../yong_hu/Banner/" + HttpUtility.HtmlEncode(banner) + "\" width=\"980\" height=\"90\" border=\"0\" alt='" + HttpUtility.HtmlEncode(dian_pu_ming) + "' >";

            Banner_biao_qian = Banner_biao_qian + "</div>";
        }
        pageStr = pageStr.Replace("{$Banner_biao_qian}", Banner_biao_qian);

        //==========以下为统计代码

        //当前日期与本年度第几天       
        int dan_qian_di_ji_tian = danqian_shijian.DayOfYear;
        //总点击
        int zi_zong_dian_ji = Convert.ToInt32(zong_dian_ji) + 1;
        // 一天 点击   
        int zi_yi_tian_dian_ji = Convert.ToInt32(yi_tian_dian_ji);
        //上次点击的时间是哪年的第几天
        int zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        //如果日期一样 点击数加1        
        if (zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian != dan_qian_di_ji_tian)
        {
            // Day counter rule: if the stored day-of-year differs from today, the stored day
            // becomes today and the counter is set to 0; otherwise it increases by 1. For example,
            // stored 100 and today 101 saves day 101 with count 0, and a second visit on day 101
            // saves count 1.
            zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_tian_dian_ji = 0;
        }
        else
        {
            zi_yi_tian_dian_ji = zi_yi_tian_dian_ji + 1;
        }
        //========================================================================

        // 一星期 点击   
        int zi_yi_xing_qi_dian_ji = Convert.ToInt32(yi_xing_qi_dian_ji);
        //上次点击的时间是哪年的第几天
        int zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        //判断 上次点击时间是否在本周
        int shangcidian_ji_zaibenzhou = zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian - dan_qian_di_ji_tian;
        // The stored week-start day changes only on reset, so the window counts from that day. For
        // example, with a stored day of 95, today 101 gives -6 and increments, while today 102
        // gives -7 and resets. Across a year boundary (stored 364, today 2) the difference is 362,
        // so it resets.
        if (shangcidian_ji_zaibenzhou > 6 || shangcidian_ji_zaibenzhou < -6)
        {
            zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_xing_qi_dian_ji = 0;
        }
        else
        {
            zi_yi_xing_qi_dian_ji = zi_yi_xing_qi_dian_ji + 1;
        }
        //========================================================================

        //一个月 点击 
        int zi_yi_yue_dian_ji = Convert.ToInt32(yi_yue_dian_ji);
        //上次点击的时间是哪年的第几天
        int zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        //判断 上次点击时间是否在本月
        int shangcidian_ji_zaibenyue = zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian - dan_qian_di_ji_tian;
        // Month counter uses the same rule with a width of 29 days. For example, with a stored day
        // of 60, the counter keeps growing through day 89 and resets on day 90, when the
        // difference reaches -30.
        if (shangcidian_ji_zaibenyue > 29 || shangcidian_ji_zaibenyue < -29)
        {
            zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_yue_dian_ji = 0;
        }
        else
        {
            zi_yi_yue_dian_ji = zi_yi_yue_dian_ji + 1;
        }
        //========================================================================


        //统计根据员工id来的
        cha_xun_yu_ju = "update [yong_hu] set zong_dian_ji = '" + zi_zong_dian_ji + "',yi_tian_dian_ji = '" + zi_yi_tian_dian_ji + "',shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_xing_qi_dian_ji = '" + zi_yi_xing_qi_dian_ji + "',shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_yue_dian_ji = '" + zi_yi_yue_dian_ji + "',shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian + "' where id = " + yong_hu_id;
        //更新点击统计
        yong_hu.OleDbHelper5.ExecuteCmd(cha_xun_yu_ju);
        // All seven counters are written in one UPDATE keyed by the same numeric id, each as a
        // quoted value. The helper is closed immediately after executing it.
        yong_hu.OleDbHelper5.Close();

        // The placeholder shows zong_dian_ji as read from the row, so the count displayed is the
        // value before this visit's increment.
        pageStr = pageStr.Replace("{$zong_dian_ji}", zong_dian_ji);
        #endregion

        #region 图片/文本链接
        string tu_pian_link_hang = "";

        string wen_zi_link_hang = "";





        // Both link rows are empty strings here, so these placeholders are simply removed from the
        // page.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        #endregion

        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_qian}", gao_ji_fang_yuan_biao_qian);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);



        // The current request host is inserted as-is, so cached pages keep the host of the request
        // that built them.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);


        // fen_lei_bian_hao is passed together with the user id to dian_pu_ding_bu_dao_hang, which
        // builds the top navigation.
        string fen_lei_bian_hao = "4";

        //顶部导航
        pageStr = pageStr.Replace("{$d_d_h_shang}", dian_pu_ding_bu_dao_hang(fen_lei_bian_hao, yong_hu_id));


        // The description placeholder is always cleared; the shuo_ming property is not used for
        // it.
        pageStr = pageStr.Replace("{$shuo_ming}", "");

        //小区关键词
        string xing_ming_bian_ma = HttpUtility.HtmlEncode(xing_ming);
        // Keywords combine the site city, xian_ming and the HTML-encoded person name. Empty city
        // or county values simply drop out of the concatenation.
        pageStr = pageStr.Replace("{$guan_jian_ci}", cheng_shi + xian_ming + "房产经纪人" + xing_ming_bian_ma + "的博客," + cheng_shi + xian_ming + "二手房," + cheng_shi + xian_ming + "租房," + cheng_shi + xian_ming + "房产经纪人" + xing_ming_bian_ma + "的店铺," + xian_ming + "房产经纪人" + xing_ming_bian_ma + "为您竭诚服务! ");
        //小区标题
        pageStr = pageStr.Replace("{$biao_ti}", xing_ming_bian_ma + "的博客," + xing_ming_bian_ma + "的博文," + xing_ming_bian_ma + "的博客文章," + xing_ming_bian_ma + "的店铺-");
        // Returns the fully substituted page. zhu_kong writes this to the cache file and appends
        // fang_dao_ban output.
        return pageStr;
    }

}
