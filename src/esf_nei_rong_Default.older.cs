/*
 * Builds the static HTML detail page for one listing in the [er_shou_fang] table, writes it to
 * disk and returns the same markup. esf_nei_rong joins three template files into the pageStr
 * field. It then fills {$...} placeholders in stages: the site contact row, the listing row, the
 * publisher row, three related-listing lists, up to five images, a rating widget, the latest
 * messages with several sub-templates, and finally the listing fields. Each database stage opens a
 * reader through a static helper and closes the reader and then the helper before the next stage
 * starts. The method also sets the wang_zhan_ming, cheng_shi, ping_dao_ming, xian_ming and
 * zhen_ming properties as a side effect, and diao_yong is an entry point with a fixed id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Web.SessionState;
using DRADERO.Common;

/// <summary>
/// Inherits its helper methods from PublicClass. IRequiresSessionState is the ASP.NET marker
/// interface that gives the handler read and write access to session state.
/// </summary>
public class esf_nei_rong_Default : PublicClass, IRequiresSessionState
{
    /// <summary>
    /// Shared by every template read and by the final page write, so all template paths and the
    /// output path go through the same file helper.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Assembly buffer for the page. Each esf_nei_rong call replaces it with freshly read templates
    /// before any placeholder is filled, so nothing from an earlier call survives.
    /// </summary>
    private string pageStr = string.Empty;
    /// <summary>
    /// Backing fields for the public properties. esf_nei_rong assigns the site name, city, channel,
    /// county and town values, but never _biao_ti or _shuo_ming.
    /// </summary>
    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private string _cheng_shi;
    private string _xian_ming;
    private string _zhen_ming;

    /// <summary>
    /// Casts the request's profile to DefaultProfile. The cast throws InvalidCastException if the
    /// configured profile is of another type.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    /// <summary>
    /// Returns the HttpApplication that is serving the current request.
    /// </summary>
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Set by esf_nei_rong from the wan_zhan_ming column. It is then reused in the QQ link text,
    /// the message sender labels and the {$shuo_ming} text.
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
    /// <summary>
    /// esf_nei_rong sets this to a fixed literal before anything reads it, and it fills both
    /// {$ping_dao_ming} replacements.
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
    /// <summary>
    /// esf_nei_rong declares a local variable also named biao_ti, which hides this property inside
    /// that method, so a call leaves the property unchanged.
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
    /// <summary>
    /// esf_nei_rong never assigns this property. The {$shuo_ming} placeholder is filled from a
    /// string built inside the method instead.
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
    /// <summary>
    /// Set from gong_si_qu_yu in the contact row. It fills {$gong_si_qu_yu} and is part of the
    /// description and title text.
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
    /// <summary>
    /// Set from get_cheng_shi_ming(xian_id) after the listing row is read. It also prefixes the
    /// address as "[name]".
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
    /// <summary>
    /// Set from get_cheng_shi_ming(zhen_id). It fills {$zhen_ming} and is appended to the page
    /// title.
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
    /// Renders the listing with id "241" through the full pipeline. This includes writing that
    /// page's HTML file before the markup is returned.
    /// </summary>
    public string diao_yong()
    {
        string cont = esf_nei_rong("241");
        return cont;
    }
    /// <summary>
    /// 返回二手房详情
    /// </summary>
    public string esf_nei_rong(string xin_xi_id)
    {
        // The id must be an optional minus sign followed by digits. For example, "241" passes and
        // "24a" throws ArgumentException. This check is what allows xin_xi_id to be concatenated
        // unquoted into the numeric SQL conditions below.
        if (xin_xi_id == null || !Regex.IsMatch(xin_xi_id, "^-?[0-9]+$"))
        {
            throw new ArgumentException("xin_xi_id");
        }

        // Header, body and footer templates are concatenated first, so every later Replace call
        // covers all three parts at once.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\nei_rong\\", "esf_nei_rong.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        // Must be assigned before the final section, where both {$ping_dao_ming} replacements read
        // it.
        ping_dao_ming = "二手房";

        string sql;
        string page;

        #region 读取关于我们

        // Reads the single contact row with id 1. Its values fill the header and footer
        // placeholders shared by the templates.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader oleDbDataProductRHCnt = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        oleDbDataProductRHCnt.Read();
        // Stored in a property rather than a placeholder because the city also appears in the
        // description and title built at the end.
        cheng_shi = huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["gong_si_qu_yu"].ToString());//定义城市名称，供视图使用
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["dian_hua1"].ToString()));
        // The " - " separator is added whether or not dian_hua2 holds a value, and the same
        // applies to dian_hua3 on the next line.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["bie_an"].ToString()));
        // Assigned before the QQ blocks below because their link text embeds the site name.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);//视图初始化网站名称
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(oleDbDataProductRHCnt["tong_ji_dai_ma"].ToString()));
        // A non-empty QQ number is inserted into both the chat link and the status-image URL. An
        // empty value turns the placeholder into nothing. The qq2 and qq3 blocks below follow the
        // same rule.
        if (oleDbDataProductRHCnt["qq1"].ToString() != "")//组合QQ代码
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + oleDbDataProductRHCnt["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + oleDbDataProductRHCnt["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (oleDbDataProductRHCnt["qq2"].ToString() != "")//组合QQ代码
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + oleDbDataProductRHCnt["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + oleDbDataProductRHCnt["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (oleDbDataProductRHCnt["qq3"].ToString() != "")//组合QQ代码
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + oleDbDataProductRHCnt["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + oleDbDataProductRHCnt["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        string fu_wu_fan_wei;
        fu_wu_fan_wei = "";
        // The service-area block is wrapped in a div only when the column has text. Otherwise
        // {$fu_wu_fan_wei} is removed entirely, leaving no empty box.
        if (oleDbDataProductRHCnt["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + oleDbDataProductRHCnt["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // The reader is closed and disposed before the helper's own Close call. The listing and
        // publisher stages follow the same order, and so does each later query stage.
        oleDbDataProductRHCnt.Close();
        oleDbDataProductRHCnt.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        #endregion

        #region 取值

        // Running total of rating points. The rating section divides it by dian_ping_ci_shu below
        // to get the average.
        int ping_fen = 0;//此房源的总得分
        int dian_ping_ci_shu = 0;//此房源的点评次数
        string biao_ti = "";
        string nei_rong = "";
        string xian_id = ""; //区县ID
        string zhen_id = ""; //分区ID
        string shi = ""; //室
        string ting = ""; //厅
        string wei = ""; //卫
        string chu = ""; //厨
        string xiao_qu_ming = ""; //小区名
        string xiao_qu_di_zhi = ""; //小区地址
        string shou_jia = ""; //售价
        string wu_ye_yong_tu = "";//物业用途
        string wu_ye_lei_xing = "";//物业类型
        string zhuang_xiu = "";//装修
        string chao_xiang = "";//朝向
        string chan_quan = "";//产权
        string jie_gou;//结构
        string wu_ye_fei = "";//物业费
        string nian_fen = "";//年份
        string pei_tao_she_shi = "";//配套设施
        string te_se_wei_zhi;//特色位置
        string xiao_qu;//小区
        string she_ji;//设计
        string zhuang_kuang;//状况
        string xian_lu = "";//线路ID
        string zhan_tai = "";//站台
        string gong_jiao;//周边公交
        string tui_jian;//推荐
        string fa_bu_shi_jian = "";//发布时间
        string tui_jian_shi_jian;//推荐时间
        string fa_bu_yong_hu_id = "";//发布用户ID
        string mian_ji = "";//面积
        string di_ji_ceng = "";//低楼层
        string gong_ji_ceng = "";//高楼层
        string duo_shao_qian_yi_ping_fang;
        string fang_yuan_fen_lei;
        string liu_lan_ci_shu;

        // Selects the listing by its numeric id. Only the first row is read, so the TOP 6 limit
        // has no effect beyond that row.
        page = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,zhuang_xiu,chao_xiang,chan_quan,jie_gou,wu_ye_fei,nian_fen,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,duo_shao_qian_yi_ping_fang,fang_yuan_fen_lei,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu " +
        "from [er_shou_fang] where id = " + xin_xi_id;

        OleDbDataReader oleDbDataSecondhandHouse = er_shou_fang.OleDbHelper6.GetDataReader(page);
        // When no row matches, every local keeps its initial value. That means empty strings for
        // the text fields and 0 for the two counters.
        if (oleDbDataSecondhandHouse.Read())
        {
            // A database null becomes "" through ToString, so this check keeps Convert.ToInt32
            // from receiving an empty string. The next check does the same for the review count.
            if (oleDbDataSecondhandHouse["ping_fen"].ToString() != "")
            {
                ping_fen = Convert.ToInt32(oleDbDataSecondhandHouse["ping_fen"].ToString());
            }
            if (oleDbDataSecondhandHouse["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(oleDbDataSecondhandHouse["dian_ping_ci_shu"].ToString());
            }
            fa_bu_yong_hu_id = oleDbDataSecondhandHouse["fa_bu_yong_hu_id"].ToString();
            biao_ti = oleDbDataSecondhandHouse["biao_ti"].ToString();
            // Only the description goes through huan_yuan_te_shu_fu_hao here. The other fields are
            // HTML-encoded, or left raw, where they are inserted later.
            nei_rong = huan_yuan_te_shu_fu_hao(oleDbDataSecondhandHouse["nei_rong"].ToString());
            xian_id = oleDbDataSecondhandHouse["xian_id"].ToString();
            zhen_id = oleDbDataSecondhandHouse["zhen_id"].ToString();
            shi = oleDbDataSecondhandHouse["shi"].ToString();
            ting = oleDbDataSecondhandHouse["ting"].ToString();
            wei = oleDbDataSecondhandHouse["wei"].ToString();
            chu = oleDbDataSecondhandHouse["chu"].ToString();
            xiao_qu_ming = oleDbDataSecondhandHouse["xiao_qu_ming"].ToString();
            xiao_qu_di_zhi = oleDbDataSecondhandHouse["xiao_qu_di_zhi"].ToString();
            shou_jia = oleDbDataSecondhandHouse["shou_jia"].ToString();
            wu_ye_yong_tu = oleDbDataSecondhandHouse["wu_ye_yong_tu"].ToString();
            wu_ye_lei_xing = oleDbDataSecondhandHouse["wu_ye_lei_xing"].ToString();
            zhuang_xiu = oleDbDataSecondhandHouse["zhuang_xiu"].ToString();
            chao_xiang = oleDbDataSecondhandHouse["chao_xiang"].ToString();
            chan_quan = oleDbDataSecondhandHouse["chan_quan"].ToString();
            jie_gou = oleDbDataSecondhandHouse["jie_gou"].ToString();
            wu_ye_fei = oleDbDataSecondhandHouse["wu_ye_fei"].ToString();
            nian_fen = oleDbDataSecondhandHouse["nian_fen"].ToString();
            pei_tao_she_shi = oleDbDataSecondhandHouse["pei_tao_she_shi"].ToString();
            te_se_wei_zhi = oleDbDataSecondhandHouse["te_se_wei_zhi"].ToString();
            xiao_qu = oleDbDataSecondhandHouse["xiao_qu"].ToString();
            she_ji = oleDbDataSecondhandHouse["she_ji"].ToString();
            zhuang_kuang = oleDbDataSecondhandHouse["zhuang_kuang"].ToString();
            xian_lu = oleDbDataSecondhandHouse["xian_lu"].ToString();
            zhan_tai = oleDbDataSecondhandHouse["zhan_tai"].ToString();
            gong_jiao = oleDbDataSecondhandHouse["gong_jiao"].ToString();
            tui_jian = oleDbDataSecondhandHouse["tui_jian"].ToString();
            fa_bu_shi_jian = oleDbDataSecondhandHouse["fa_bu_shi_jian"].ToString();
            tui_jian_shi_jian = oleDbDataSecondhandHouse["tui_jian_shi_jian"].ToString();
            fa_bu_yong_hu_id = oleDbDataSecondhandHouse["fa_bu_yong_hu_id"].ToString();
            mian_ji = oleDbDataSecondhandHouse["mian_ji"].ToString();
            di_ji_ceng = oleDbDataSecondhandHouse["di_ji_ceng"].ToString();
            gong_ji_ceng = oleDbDataSecondhandHouse["gong_ji_ceng"].ToString();
            duo_shao_qian_yi_ping_fang = oleDbDataSecondhandHouse["duo_shao_qian_yi_ping_fang"].ToString();
            fang_yuan_fen_lei = oleDbDataSecondhandHouse["fang_yuan_fen_lei"].ToString();
            liu_lan_ci_shu = oleDbDataSecondhandHouse["liu_lan_ci_shu"].ToString();
        }
        oleDbDataSecondhandHouse.Close();
        oleDbDataSecondhandHouse.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        // Both ids are resolved to names now so that the names are ready for the address, the
        // title and the placeholder section at the end.
        xian_ming = get_cheng_shi_ming(xian_id);//获取区县名称
        zhen_ming = get_cheng_shi_ming(zhen_id);//获取镇名称
        #endregion

        #region 经纪人

        string xing_ming;
        string shou_ji;
        string ji_fen;
        string br_qu_yu;
        string br_gong_si;
        string br_zheng_shu_tp_sh;
        string br_sf_tu_pian_sh;
        string tou_xiang;
        string yong_hu_lei_xing = "";
        string cheng_xing = "";
        xing_ming = "";
        shou_ji = "";
        ji_fen = "";
        br_qu_yu = "";
        br_gong_si = "";
        br_zheng_shu_tp_sh = "";
        br_sf_tu_pian_sh = "";
        tou_xiang = "";
        //取经纪人相关内容

        page = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing,cheng_xing from [yong_hu] where id = " + fa_bu_yong_hu_id;

        // fa_bu_yong_hu_id comes from the listing row and is appended unquoted, so it must hold a
        // numeric id at this point.
        OleDbDataReader oleDbDatauser = yong_hu.OleDbHelper5.GetDataReader(page);
        if (oleDbDatauser.Read())
        {
            xing_ming = oleDbDatauser["xing_ming"].ToString();
            shou_ji = oleDbDatauser["shou_ji"].ToString();
            ji_fen = oleDbDatauser["ji_fen"].ToString();
            br_qu_yu = oleDbDatauser["xian_id"].ToString();
            br_gong_si = oleDbDatauser["gong_si"].ToString();
            br_zheng_shu_tp_sh = oleDbDatauser["zheng_shu_tp_shen_he"].ToString();
            br_sf_tu_pian_sh = oleDbDatauser["sfz_tu_pian_shen_he"].ToString();
            tou_xiang = oleDbDatauser["tou_xiang"].ToString();
            yong_hu_lei_xing = oleDbDatauser["yong_hu_lei_xing"].ToString();
            cheng_xing = oleDbDatauser["cheng_xing"].ToString();
        }
        oleDbDatauser.Close();
        oleDbDatauser.Dispose();
        yong_hu.OleDbHelper5.Close();
        //构造认证标签
        string rz_b = "";
        // Only the exact value "1" selects the verified icon. Empty, null or any other value shows
        // the unverified icon. The certificate check below follows the same rule.
        if (br_sf_tu_pian_sh == "1")
        {
            rz_b += "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            rz_b += "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }
        if (br_zheng_shu_tp_sh == "1")
        {
            rz_b += "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            rz_b += "<img title=\"" + HttpUtility.HtmlEncode(xing_ming) + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", rz_b);
        //头像
        string suo_lue_tu = "";
        // A publisher with no avatar file name gets the default image. Otherwise the file name is
        // appended to the avatar folder path.
        if (tou_xiang == "")
        {
            suo_lue_tu = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            suo_lue_tu = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }

        // The {$ji_fen} replacement that follows needs ji_fen to be an integer string, because
        // Convert.ToInt32 throws FormatException on "" or non-numeric text.
        pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", suo_lue_tu);
        //信用等级标签
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");
        // Maps the publisher's xian_id to a name with the same helper used for the listing's
        // county.
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", get_cheng_shi_ming(br_qu_yu));//服务区域
        pageStr = pageStr.Replace("{$gong_si}", ti_qu_zi_fu(br_gong_si, 8));//地区公司名
        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);

        #endregion
        #region 获取同类二手房信息

        string tong_yi_xiao_qu_fang_yuan_biao_qian = "";
        //同一小区的房源
        page = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id + " and  xiao_qu_ming like '%" + xiao_qu_ming.Replace("'", "''") + "%' order by fa_bu_shi_jian desc";
        // Same-estate listings, newest first, with the current listing excluded by id. Quotes in
        // the estate name are doubled so that LIKE matches them literally. An empty name gives
        // '%%', which matches every non-null estate name.
        OleDbDataReader oleDbData = er_shou_fang.OleDbHelper6.GetDataReader(page);
        // The loop cap of 10 matches TOP 10. The loop breaks as soon as Read returns false, so
        // fewer rows simply give a shorter list.
        for (int i = 0; i < 10; i++)
        {
            if (oleDbData.Read())
            {
                // The href follows the same "/esf" + shi_jian_mu_lu(date) + id + ".html" pattern
                // that writeOneFile uses at the end, so each link points at another page this
                // method generates.
                tong_yi_xiao_qu_fang_yuan_biao_qian = tong_yi_xiao_qu_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(oleDbData["fa_bu_shi_jian"].ToString()) + oleDbData["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbData["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbData["biao_ti"].ToString(), 16)) + "</a></div>";
            }
            else
            {
                break;
            }
        }
        oleDbData.Close();
        oleDbData.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        // {$xiao_qu_ming} is replaced here, HTML-encoded, before the later block of listing fields
        // runs.
        pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        pageStr = pageStr.Replace("{$tong_yi_xiao_qu_fang_yuan_biao_qian}", tong_yi_xiao_qu_fang_yuan_biao_qian);

        string tong_yi_ge_zhen_fang_yuan_biao_qian = "";
        //相同片区的房源
        page = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id + " and  zhen_id = " + zhen_id + " order by fa_bu_shi_jian desc";
        // Listings in the same zhen_id, excluding this one. zhen_id is inserted unquoted, so it
        // has to be numeric for the query to run.
        oleDbData = er_shou_fang.OleDbHelper6.GetDataReader(page);
        // The same read-until-empty loop as the estate list, capped at 10 to match TOP 10.
        for (int j = 0; j < 10; j++)
        {
            if (oleDbData.Read())
            {
                tong_yi_ge_zhen_fang_yuan_biao_qian = tong_yi_ge_zhen_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(oleDbData["fa_bu_shi_jian"].ToString()) + oleDbData["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbData["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbData["biao_ti"].ToString(), 16)) + "</a></div>";
            }
            else
            {
                break;
            }
        }
        oleDbData.Close();
        oleDbData.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        pageStr = pageStr.Replace("{$tong_yi_ge_zhen_fang_yuan_biao_qian}", tong_yi_ge_zhen_fang_yuan_biao_qian);

        string tong_yi_ge_ren_fang_yuan_biao_qian = "";
        //同一个人的房源
        page = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id + " and  fa_bu_yong_hu_id = " + fa_bu_yong_hu_id + " order by fa_bu_shi_jian desc";
        // Other listings by the same publisher, newest first, using the same unquoted numeric id
        // as the publisher lookup.
        oleDbData = er_shou_fang.OleDbHelper6.GetDataReader(page);
        for (int k = 0; k < 10; k++)
        {
            if (oleDbData.Read())
            {
                tong_yi_ge_ren_fang_yuan_biao_qian = tong_yi_ge_ren_fang_yuan_biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(oleDbData["fa_bu_shi_jian"].ToString()) + oleDbData["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(oleDbData["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(oleDbData["biao_ti"].ToString(), 16)) + "</a></div>";
            }
            else
            {
                break;
            }
        }
        oleDbData.Close();
        oleDbData.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        // The publisher's name is HTML-encoded here. The certificate titles above encode it
        // separately inside their attributes.
        pageStr = pageStr.Replace("{$xing_ming}", HttpUtility.HtmlEncode(xing_ming));
        pageStr = pageStr.Replace("{$tong_yi_ge_ren_fang_yuan_biao_qian}", tong_yi_ge_ren_fang_yuan_biao_qian);
        #endregion
        #region 图片
        // shi2, ting2 and tu_pian_lei_xing2 are declared outside the loop and only overwritten
        // when a row has a value. A later image with an empty shi or ting, or a type outside 1 to
        // 4, therefore keeps the previous image's text.
        string tu_pian_biao_qian = "";
        string di_yi_zhang_tu_pian_lu_jing = "";
        string tu_pian2 = "";
        string shi2 = "";
        string ting2 = "";
        string tu_pian_lei_xing2 = "";
        //返回下属图片字符串
        page = "select top 5 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [esf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_id + " order by shi_jian desc";

        // Fetches up to five images linked to this listing through dui_ying_fang_yuan_id, newest
        // by shi_jian first.
        OleDbDataReader oleDbData1 = esf_tu_pian.OleDbHelper12.GetDataReader(page);
        for (int i1 = 0; i1 < 5; i1++)
        {
            if (oleDbData1.Read())
            {
                // The image path combines the folder from shi_jian_mu_lu(shi_jian) with the stored
                // file name.
                tu_pian2 = "../../../../esf/tu_pian" + shi_jian_mu_lu(oleDbData1["shi_jian"].ToString()) + oleDbData1["wen_jian_ming"].ToString();
                // Only the newest image, at index 0, fills {$di_yi_zhang_tu_pian_lu_jing}. When
                // there are no images, that placeholder becomes "".
                if (i1 == 0) //第一张图的
                {
                    di_yi_zhang_tu_pian_lu_jing = tu_pian2;
                }
                if (oleDbData1["shi"].ToString() != "")
                {
                    shi2 = oleDbData1["shi"].ToString() + "室，";
                }
                if (oleDbData1["ting"].ToString() != "")
                {
                    ting2 = oleDbData1["ting"].ToString() + "厅，";
                }
                // Maps type codes 1 to 4 to fixed labels. Any other code leaves the label
                // unchanged, as described above.
                switch (oleDbData1["tu_pian_lei_xing"].ToString())
                {
                    case "1":
                        tu_pian_lei_xing2 = "室内图";
                        break;
                    case "2":
                        tu_pian_lei_xing2 = "小区图";
                        break;
                    case "3":
                        tu_pian_lei_xing2 = "户型图";
                        break;
                    case "4":
                        tu_pian_lei_xing2 = "展示图";
                        break;
                }
                tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"er_shou_fang_pai_xu\">";
                tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"f_y_f_l_x_bei_dian\"><div class=\"f_y_f_l_x_b_d_shang\">" + tu_pian_lei_xing2 + "</div></div>";
                tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"f_y_f_l_you3\"><a href=\"#tou_bu_zi_liao\"><img src=\"../../../../tu_pian/tou_bu_zi_liao.gif\" alt=\"返回顶部\" border=\"0\"></a></div>";
                tu_pian_biao_qian = tu_pian_biao_qian + "</div>";
                tu_pian_biao_qian = tu_pian_biao_qian + "<div class=\"fang_yuan_xiang_xi\">";
                // Only the alt text is HTML-encoded. It is built from the room prefix, the hall
                // prefix and the stored description.
                tu_pian_biao_qian = tu_pian_biao_qian + "<a href='" + tu_pian2 + "' target=\"_blank\"><img src=\"" + tu_pian2 + "\" alt=\"" + HttpUtility.HtmlEncode(shi2 + ting2 + oleDbData1["miao_shu"].ToString()) + "\" ";
                tu_pian_biao_qian = tu_pian_biao_qian + "align='center' width=\"600\" height=\"480\" border=\"0\"></a>";
                tu_pian_biao_qian = tu_pian_biao_qian + "</div>";
            }
            else
            {
                break;
            }
        }
        oleDbData1.Close();
        oleDbData1.Dispose();
        esf_tu_pian.OleDbHelper12.Close();

        pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", tu_pian_biao_qian); //大图标签
        #endregion
        #region 取得房源评分

        string ping_fen_biao_qian = "";
        // The rating widget comes from its own template. It is filled completely before being
        // inserted into {$ping_fen_biao_qian}.
        ping_fen_biao_qian = fo.readOneFile("\\mo_ban\\qi_ta\\fang_yuan_dian_ping\\", "esf_dian_ping.html");
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$xin_xi_id}", xin_xi_id);
        int ping_fen_jun_zhi;
        ping_fen_jun_zhi = 0;
        // Both values must be positive, so a zero review count never reaches the division. The
        // average is kept as ten times the real value in integer form. For example, 45 points over
        // 10 reviews gives 45 * 10 / 10 = 45, which means 4.5.
        if (ping_fen > 0 && dian_ping_ci_shu > 0)//防止被除数为0出错
        {
            ping_fen_jun_zhi = ping_fen * 10 / dian_ping_ci_shu;//把点评分的约10倍的数字化成整数 。
        }
        int zhi_zheng_wei_zhi;
        zhi_zheng_wei_zhi = 0;
        if (ping_fen_jun_zhi > 0)
        {
            // Pointer offset in pixels. Continuing the example, 59 + (45 - 10) * 81 / 10 = 59 +
            // 2835 / 10 = 342, using integer division. Without any reviews the offset stays 0.
            zhi_zheng_wei_zhi = 59 + ((ping_fen_jun_zhi - 10) * 81 / 10); //游标指的数值，以左侧为0开始算起，每10分的间距为81像素
        }
         ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$zhi_zheng_wei_zhi}", zhi_zheng_wei_zhi.ToString());
        // Dividing by 10 as a double undoes the scaling, so 45 is shown as "4.5" and 0 is shown as
        // "0".
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$ping_jun_de_fen}", (Convert.ToDouble(ping_fen_jun_zhi) / 10).ToString());
        ping_fen_biao_qian = ping_fen_biao_qian.Replace("{$dian_ping_ci_shu}", dian_ping_ci_shu.ToString());

        pageStr = pageStr.Replace("{$ping_fen_biao_qian}", ping_fen_biao_qian);
        #endregion
        #region 验证最近留言
        string zui_xin_liu_yan = "";
        string fa_xin_ren = wang_zhan_ming + "<font color=\"red\">游客</font>";
        //返回最新10条
        page = "select top 10 fa_xin_ren_id,shi_jian,nei_rong from [duan_xin] where fen_lei = 1 and dui_ying_fang_yuan_id = " + xin_xi_id + " order by id desc";
        // Returns up to ten messages with fen_lei = 1 for this listing, newest by id first.
        OleDbDataReader oleDbDataShiJian = duan_xin.OleDbHelper3.GetDataReader(page);
        for (int i2 = 0; i2 < 10; i2++)
        {
            if (oleDbDataShiJian.Read())
            {
                // The sender label is reset for every message, so a name found for one message
                // never carries over to the next.
                fa_xin_ren = wang_zhan_ming + "<font color=\"red\">游客</font>";
                // A sender id of "" or "0" keeps the visitor label. Any other id is looked up in
                // [yong_hu] through a second reader, opened while the message reader is still
                // open.
                if (oleDbDataShiJian["fa_xin_ren_id"].ToString() != "" && oleDbDataShiJian["fa_xin_ren_id"].ToString() != "0")
                {
                    page = "select xing_ming from [yong_hu] where id = " + oleDbDataShiJian["fa_xin_ren_id"].ToString();
                    OleDbDataReader oleDbDataYHming = yong_hu.OleDbHelper5.GetDataReader(page);
                    if (oleDbDataYHming.Read())
                    {
                        fa_xin_ren = wang_zhan_ming + "用户<font color=\"red\">" + HttpUtility.HtmlEncode(oleDbDataYHming["xing_ming"].ToString()) + "</font>";
                    }
                    oleDbDataYHming.Close();
                    oleDbDataYHming.Dispose();
                    yong_hu.OleDbHelper5.Close();
                }
                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_lybt\">";
                zui_xin_liu_yan = zui_xin_liu_yan + fa_xin_ren + " 留言于 " + oleDbDataShiJian["shi_jian"].ToString();
                zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"fang_yuan_xiang_xi\">";
                // Everything from the fixed contact-phone marker onward is dropped by turning the
                // marker into '*' and keeping only part [0]. A '*' already present in the message
                // also cuts the text at that point.
                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_1hang\">" + HttpUtility.HtmlEncode(oleDbDataShiJian["nei_rong"].ToString().Replace("我的联系电话：", "*").Split('*')[0]) + "</div>";
                zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
            }
            else
            {
                break;
            }
        }
        oleDbDataShiJian.Close();
        oleDbDataShiJian.Dispose();
        duan_xin.OleDbHelper3.Close();

        pageStr = pageStr.Replace("{$zui_xin_liu_yan}", zui_xin_liu_yan);

        // The three sub-templates below are read from files and inserted whole. The first two get
        // fen_lei "1", and the mail form also gets its target value.
        string zai_xian_liu_yan = fo.readOneFile("\\mo_ban\\qi_ta\\", "zai_xian_liu_yan.html");
        zai_xian_liu_yan = zai_xian_liu_yan.Replace("{$fen_lei}", "1");
        pageStr = pageStr.Replace("{$zai_xian_liu_yan}", zai_xian_liu_yan);

        string fa_song_you_jian = fo.readOneFile("\\mo_ban\\qi_ta\\", "fa_song_you_jian.html");
        fa_song_you_jian = fa_song_you_jian.Replace("{$fen_lei}", "1");
        fa_song_you_jian = fa_song_you_jian.Replace("{$tiao_zhuang_dao}", "esf_you_jian");
        pageStr = pageStr.Replace("{$fa_song_you_jian}", fa_song_you_jian);

        string yu_yue_kan_fang = fo.readOneFile("\\mo_ban\\qi_ta\\", "yu_yue_kan_fang.html");
        pageStr = pageStr.Replace("{$yu_yue_kan_fang}", yu_yue_kan_fang);

        string cheng_xing_sheng_ming_biao_qian = "<img src=\"../../../../tu_pian/cxsm.jpg\" border=\"0\" height=\"12\" width=\"15\">该经纪人未进行诚信声明";
        // Only the exact value "1" switches to the declared label. Every other value keeps the
        // default set above.
        if (cheng_xing == "1")
        {
            cheng_xing_sheng_ming_biao_qian = "<img src=\"../../../../tu_pian/fef.gif\" border=\"0\" height=\"12\" width=\"15\">该经纪人已进行诚信声明";
        }
        pageStr = pageStr.Replace("{$cheng_xing_sheng_ming_biao_qian}", cheng_xing_sheng_ming_biao_qian);//诚信声明标签

        // Both link-row placeholders are cleared so that no raw {$...} text is left in the page.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");

        #endregion
        #region 跳跳换换的数据

        // Filled with the host name of the current request URL.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);//当前域名

        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);//频道名称
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);//频道名称
        pageStr = pageStr.Replace("{$biao_ti2}", HttpUtility.HtmlEncode(biao_ti));
        pageStr = pageStr.Replace("{$xian_id}", xian_id);
        pageStr = pageStr.Replace("{$xian_ming}", xian_ming);//县名
        pageStr = pageStr.Replace("{$zhen_id}", zhen_id);
        pageStr = pageStr.Replace("{$zhen_ming}", zhen_ming);//镇名
        pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        pageStr = pageStr.Replace("{$wu_ye_yong_tu}", HttpUtility.HtmlEncode(wu_ye_yong_tu));
        pageStr = pageStr.Replace("{$shi}", HttpUtility.HtmlEncode(shi));
        pageStr = pageStr.Replace("{$ting}", HttpUtility.HtmlEncode(ting));
        pageStr = pageStr.Replace("{$wei}", HttpUtility.HtmlEncode(wei));
        pageStr = pageStr.Replace("{$chu}", HttpUtility.HtmlEncode(chu));
        pageStr = pageStr.Replace("{$mian_ji}", HttpUtility.HtmlEncode(mian_ji));
        pageStr = pageStr.Replace("{$shou_jia}", HttpUtility.HtmlEncode(shou_jia));
        // The listing's own URL, built from fa_bu_shi_jian with the same path pattern used for the
        // written file.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../esf" + shi_jian_mu_lu(fa_bu_shi_jian) + xin_xi_id + ".html");
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", fa_bu_shi_jian);
        // The county name is prefixed in brackets. Only the address text is HTML-encoded, not the
        // county name.
        pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + HttpUtility.HtmlEncode(xiao_qu_di_zhi));
        pageStr = pageStr.Replace("{$chao_xiang}", HttpUtility.HtmlEncode(chao_xiang));
        pageStr = pageStr.Replace("{$nian_fen}", HttpUtility.HtmlEncode(nian_fen));
        pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        pageStr = pageStr.Replace("{$di_ji_ceng}", HttpUtility.HtmlEncode(di_ji_ceng));
        pageStr = pageStr.Replace("{$gong_ji_ceng}", HttpUtility.HtmlEncode(gong_ji_ceng));
        string dan_jia = "";
        decimal shou_jia_zhi, mian_ji_zhi;
        // Unit price equals the price times 10000 divided by the area, with the fraction cut off.
        // For example, 120 and 89 give 1200000 / 89 = 13483.14…, shown as 13483. An unparsable
        // value or an area of 0 leaves the placeholder empty.
        if (decimal.TryParse(shou_jia, out shou_jia_zhi) && decimal.TryParse(mian_ji, out mian_ji_zhi) && mian_ji_zhi != 0)
        {
            dan_jia = decimal.Truncate(shou_jia_zhi * 10000 / mian_ji_zhi).ToString();
        }
        pageStr = pageStr.Replace("{$dan_jia}", dan_jia);
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
        pageStr = pageStr.Replace("{$nei_rong}", nei_rong);
        pageStr = pageStr.Replace("{$zhuang_xiu}", zhuang_xiu);
        pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", wu_ye_lei_xing);
        pageStr = pageStr.Replace("{$chan_quan}", chan_quan);
        pageStr = pageStr.Replace("{$wu_ye_fei}", wu_ye_fei);
        //用户类型
        pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(yong_hu_lei_xing));
        // Removes ",0" and then "0," from the facility list. For example, "0,2,0" becomes "0,2"
        // and then "2".
        pageStr = pageStr.Replace("{$pei_tao_she_shi}", pei_tao_she_shi.Replace(",0", "").Replace("0,", ""));
        pageStr = pageStr.Replace("{$xian_lu}", get_xian_lu_or_zhan_tai_ming(xian_lu));//线路名
        pageStr = pageStr.Replace("{$zhan_tai}", get_xian_lu_or_zhan_tai_ming(zhan_tai));

        pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);//信息id

        string xin_xi_fen_lei = "1";
        // Category "1" is passed to the navigation helper, and the same value is passed to
        // re_men_sou_suo on the next line.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(xin_xi_fen_lei));//顶部导航
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("1", 5));//热门搜索
        // Description text built from the site name, city, estate name, the first 40 characters
        // that ti_qu_zi_fu returns from the processed description, and fixed phrases.
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + xiao_qu_ming + "二手房出售信息,"+ti_qu_zi_fu(qu_diao_html(nei_rong),40)+"," + cheng_shi + "房屋出售信息," + cheng_shi + "二手房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");

        // The title combines the estate name, city, room and hall counts, the price followed by a
        // fixed unit suffix, the town name and the raw xian_lu value.
        pageStr = pageStr.Replace("{$biao_ti}", xiao_qu_ming + "二手房出售," + cheng_shi + xiao_qu_ming + " " + shi + "室" + ting + "厅 房价:" + shou_jia + "万 "+xiao_qu_ming+zhen_ming+xian_lu);//title显示信息

        // Appended after all Replace calls, so any {$...} text in fang_dao_ban's output is not
        // replaced.
        pageStr = pageStr + fang_dao_ban("no", "yes");

        // Saves the finished page to "\esf" + shi_jian_mu_lu(fa_bu_shi_jian) + xin_xi_id +
        // ".html". This is the same path the related-listing links and {$fang_yuan_url} point to.
        fo.writeOneFile("\\esf" + shi_jian_mu_lu(fa_bu_shi_jian), xin_xi_id + ".html", pageStr);

        #endregion
        // The returned string is identical to the content just written to the file.
        return pageStr;
    }
}
