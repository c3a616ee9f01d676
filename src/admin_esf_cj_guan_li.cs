/*
 * Renders the back-office page for deals recorded in the er_shou_fang table, and applies batch
 * changes to rows selected on that page. The single entry point first checks the back-office
 * login. It then reads an action value and the filter parameters from the query string or the
 * posted form into the properties of the page object. With no action, it fills an HTML template
 * with a filtered, sorted and paged list. With a batch action, it deletes the checked rows or
 * flips a flag on them, then returns an alert script. The filter properties are shared state:
 * zhi_zuo_url reads them to rebuild links, so esf_cj_guan_li must fill them before the list and
 * its links are built.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


/// <summary>
/// One instance serves one request; the properties below carry that request's filter values from
/// parsing through query building to link building.
/// </summary>
public class admin_esf_cj_guan_li : PublicClass
{
    #region
    /// <summary>
    /// Template reader used to load the list and management HTML files by folder and file name.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
       /// <summary>
       /// Accumulates the returned HTML: the template text with its placeholders replaced, plus the
       /// footer for non-batch actions.
       /// </summary>
       private string pageStr=string.Empty;
    /// <summary>
    /// Exposes Context.Profile as DefaultProfile; the explicit cast throws InvalidCastException if
    /// the configured profile is of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile 
    {
      get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// Hides the inherited member with the instance taken from the current HttpContext.
    /// </summary>
    protected new System.Web.HttpApplication ApplicationInstance
    {
     get { return (this.Context.ApplicationInstance); }
    }
    private string _wang_zhan_ming;
   public  string wang_zhan_ming
   {
    get { return _wang_zhan_ming; }
       set { _wang_zhan_ming = value; }
    }
    private string _ping_dao_ming;
   public  string ping_dao_ming
   {
    get { return _ping_dao_ming; }
       set { _ping_dao_ming = value; }
    }
    private string _biao_ti;
   public  string biao_ti
   {
    get { return _biao_ti; }
       set { _biao_ti = value; }
    }
    private string _shuo_ming;
   public  string shuo_ming
   {
    get { return _shuo_ming; }
       set { _shuo_ming = value; }
    }
    private int _fang_shi;
   public  int fang_shi
   {
    get { return _fang_shi; }
       set { _fang_shi = value; }
    }
    /// <summary>
    /// Filled only by the subway-line filter, which appends a label to it.
    /// </summary>
    private string _cheng_shi;
    public string cheng_shi
    {
        get { return _cheng_shi; }
        set { _cheng_shi = value; }
    }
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
    private int _xian_id;
    public int xian_id
    {
        get { return _xian_id; }
        set { _xian_id = value; }
    }
    private int _zhen_id;
    public int zhen_id
    {
        get { return _zhen_id; }
        set { _zhen_id = value; }
    }
    private int _xian_lu;
    public int xian_lu
    {
        get { return _xian_lu; }
        set { _xian_lu = value; }
    }
    private int _zhan_tai;
    public int zhan_tai
    {
        get { return _zhan_tai; }
        set { _zhan_tai = value; }
    }
    /// <summary>
    /// Holds "0" when the filter is off, otherwise a "low-high" range that the list query splits on
    /// '-'.
    /// </summary>
    private string _zu_jin;
    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }
    private string _yong_tu;
    public string yong_tu
    {
        get { return _yong_tu; }
        set { _yong_tu = value; }
    }
    private string _zhuang_xiu;
    public string zhuang_xiu
    {
        get { return _zhuang_xiu; }
        set { _zhuang_xiu = value; }
    }
    private string _shi;
    public string shi
    {
        get { return _shi; }
        set { _shi = value; }
    }
    private string _ting;
    public string ting
    {
        get { return _ting; }
        set { _ting = value; }
    }
    private string _zong_jia;
    public string zong_jia
    {
        get { return _zong_jia; }
        set { _zong_jia = value; }
    }
    private string _mian_ji;
    public string mian_ji
    {
        get { return _mian_ji; }
        set { _mian_ji = value; }
    }
    /// <summary>
    /// After validation in esf_cj_guan_li this is only "asc" or "desc", because it is pasted
    /// straight after the ORDER BY column.
    /// </summary>
    private string _pai_xu_fang_shi;
    public string pai_xu_fang_shi
    {
        get { return _pai_xu_fang_shi; }
        set { _pai_xu_fang_shi = value; }
    }
    /// <summary>
    /// Sort column name, pasted straight into ORDER BY; validation limits it to letters and
    /// underscores, defaulting to "id".
    /// </summary>
    private string _an_zhao_shen_me_pai_xu;
    public string an_zhao_shen_me_pai_xu
    {
        get { return _an_zhao_shen_me_pai_xu; }
        set { _an_zhao_shen_me_pai_xu = value; }
    }
    private string _te_se_wei_zhi;
    public string te_se_wei_zhi
    {
        get { return _te_se_wei_zhi; }
        set { _te_se_wei_zhi = value; }
    }
    private string _xiao_qu;
    public string xiao_qu
    {
        get { return _xiao_qu; }
        set { _xiao_qu = value; }
    }
    private string _zhuang_kuang;
    public string zhuang_kuang
    {
        get { return _zhuang_kuang; }
        set { _zhuang_kuang = value; }
    }
    private string _fang_yuan_fen_lei;
    public string fang_yuan_fen_lei
    {
        get { return _fang_yuan_fen_lei; }
        set { _fang_yuan_fen_lei = value; }
    }
    private string _she_ji;
    public string she_ji
    {
        get { return _she_ji; }
        set { _she_ji = value; }
    }
    /// <summary>
    /// Written by several filters in turn, so with more than one filter active the last one in the
    /// sequence decides its text.
    /// </summary>
    private string _xiang_xi_ci;
    public string xiang_xi_ci
    {
        get { return _xiang_xi_ci; }
        set { _xiang_xi_ci = value; }
    }
    private string _guan_jian_ci;
    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }
    private string _wu_ye_lei_xing;
    public string wu_ye_lei_xing
    {
        get { return _wu_ye_lei_xing; }
        set { _wu_ye_lei_xing = value; }
    }
    /// <summary>
    /// Scratch text reused for each SQL statement built during the request.
    /// </summary>
    private string _sql;
    public string sql
    {
        get { return _sql; }
        set { _sql = value; }
    }
    /// <summary>
    /// Read from the request, but the paging method reads QueryString["ye"] directly instead of
    /// this value.
    /// </summary>
    private int _ye;
    public int ye
    {
        get { return _ye; }
        set { _ye = value; }
    }
    /// <summary>
    /// Uses "wu" rather than "0" to mean no filter, because "0" is itself a value to filter on
    /// (shen_he = 0).
    /// </summary>
    private string _shen_he;
    public string shen_he
    {
        get { return _shen_he; }
        set { _shen_he = value; }
    }
    private string _xiao_qu_ming;
    public string xiao_qu_ming
    {
        get { return _xiao_qu_ming; }
        set { _xiao_qu_ming = value; }
    }
    /// <summary>
    /// Chooses which column guan_jian_ci is matched against; "0" or an unrecognised value adds no
    /// condition.
    /// </summary>
    private string _ggclx;
    public string ggclx
    {
        get { return _ggclx; }
        set { _ggclx = value; }
    }
    #endregion
    #region esf_cj_guan_li 出售房管理页面加载
    /// <summary>
    /// Returns the full response text: a redirect tag, an empty string, an alert script with a
    /// redirect, or the rendered page. Callers get HTML either way and must output it as is.
    /// </summary>
    public string esf_cj_guan_li()
    {
        // When not logged in, a meta refresh to the login page replaces the whole page, so nothing
        // below runs.
        if (this.deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }
        else
        {
            #region
            //通过URL获取进入此页面的动作指令
            string xing_wei = base.Request.QueryString["xing_wei"];
            // Falls back to the posted form so that buttons posting the same action field work as
            // well as links. Missing in both places yields "", which selects the list view.
            if (xing_wei == null | xing_wei == "")
            {
                xing_wei = base.Request.Form["xing_wei"];
                if (xing_wei == null | xing_wei == "")
                {
                    xing_wei = "";
                }
            }
            // This action value bypasses the page entirely: it calls lian_xi_zong_bu and returns
            // an empty body.
            if (xing_wei == "fg3hh4uherhej")//联系总部
            {
                this.lian_xi_zong_bu();
                return "";
            }
            #endregion
            // Numeric filters default to 0 and text filters to "0". These defaults are the "filter
            // off" markers that the query builder and zhi_zuo_url test against.
            xian_id = base.get_url_or_form_zhi("xian_id", 0);
            zhen_id = base.get_url_or_form_zhi("zhen_id", 0);
            fang_shi = base.get_url_or_form_zhi("fang_shi", 0);
            xian_lu = base.get_url_or_form_zhi("xian_lu", 0);
            zhan_tai = base.get_url_or_form_zhi("zhan_tai", 0);
            ye = base.get_url_or_form_zhi("ye", 0);
            zu_jin = base.get_url_or_form_zhi("zu_jin", "0");
            yong_tu = base.get_url_or_form_zhi("yong_tu", "0");
            zhuang_xiu = base.get_url_or_form_zhi("zhuang_xiu", "0");
            shi = base.get_url_or_form_zhi("shi", "0");
            ting = base.get_url_or_form_zhi("ting", "0");
            zong_jia = base.get_url_or_form_zhi("zong_jia", "0");
            mian_ji = base.get_url_or_form_zhi("mian_ji", "0");
            pai_xu_fang_shi = base.get_url_or_form_zhi("pai_xu_fang_shi", "desc");
            // Any value other than the two SQL keywords is reset to "desc", so the direction can
            // be concatenated into ORDER BY.
            if (pai_xu_fang_shi != "desc" && pai_xu_fang_shi != "asc")
            {
                pai_xu_fang_shi = "desc";
            }
            an_zhao_shen_me_pai_xu = base.get_url_or_form_zhi("an_zhao_shen_me_pai_xu", "id");
            // Only names made of letters and underscores pass. For example, "fa_bu_shi_jian" is
            // kept, while "id desc" (with a space) or "id;" falls back to "id".
            if (an_zhao_shen_me_pai_xu == null || !System.Text.RegularExpressions.Regex.IsMatch(an_zhao_shen_me_pai_xu, "^[A-Za-z_]+$"))
            {
                an_zhao_shen_me_pai_xu = "id";
            }
            te_se_wei_zhi = base.get_url_or_form_zhi("te_se_wei_zhi", "0");
            xiao_qu = base.get_url_or_form_zhi("xiao_qu", "0");
            zhuang_kuang = base.get_url_or_form_zhi("zhuang_kuang", "0");
            fang_yuan_fen_lei = base.get_url_or_form_zhi("fang_yuan_fen_lei", "0");
            she_ji = base.get_url_or_form_zhi("she_ji", "0");
            guan_jian_ci = base.get_url_or_form_zhi("guan_jian_ci", "0");
            wu_ye_lei_xing = base.get_url_or_form_zhi("wu_ye_lei_xing", "0");
            shen_he = base.get_url_or_form_zhi("shen_he", "wu");
            xiao_qu_ming = base.get_url_or_form_zhi("xiao_qu_ming", "0");
            ggclx = base.get_url_or_form_zhi("ggclx", "0");
            #region
            // These locals are shared by all five batch cases below. Each case returns, so no case
            // sees another's counts.
            string checkbox_zhi = "";//缓存checkbox的值
            int xin_xi_id = 0;
            int xuan_ze_shu = 0;
            string[] fen_ye_zhi;
            // The "" case renders the list, "guang_li_xin_xi" renders a static template, and the
            // five batch cases return early. Any other action leaves pageStr empty and gets only
            // the footer.
            switch (xing_wei)
            {
                case "":
                    pageStr = fo.readOneFile(@"\admin\nei_rong\esf\esf_cj_guan_li\", "lie_biao.html");//列表
                    // Builds the county drop-down from top-level regions (shang_ji_qu_yu_id = 0);
                    // the first option has an empty value for no restriction.
                    string xian_cai_dan = "<select name=\"xian_id\" id=\"xian_id\" style=\"width:88px;\" >";
                    xian_cai_dan += "<option value=\"\">不限</option>";
                    sql = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
                    OleDbDataReader sdr = qu_yu.OleDbHelper4.GetDataReader(sql);
                    while (sdr.Read())
                        xian_cai_dan += "<option value=\"" + sdr["id"].ToString() + "\">" + sdr["qu_yu_ming"].ToString() + "</option>";
                    // The reader is closed and disposed before the helper's Close, so the
                    // connection is not released while the reader is still open.
                    sdr.Close();
                    sdr.Dispose();
                    qu_yu.OleDbHelper4.Close();
                    xian_cai_dan += "</select>";
                    pageStr = pageStr.Replace("{$xian_cai_dan}", xian_cai_dan);
                    #region
                    // ji_bie carries the WHERE prefix with the base condition. The first active
                    // filter prepends it and then blanks it, so each later filter adds only " and
                    // ...". For example, xian_id=5 and shi="2" give " where shi_fou_cheng_jiao = 1
                    // and shi_fou_shang_chu = 0  and xian_id = 5 and shi = 2".
                    string cha_xun_tiao_jian = "";
                    string ji_bie = " where shi_fou_cheng_jiao = 1 and shi_fou_shang_chu = 0 ";
                    if (xian_id != 0)
                    {
                        cha_xun_tiao_jian += ji_bie + " and xian_id = " + xian_id;
                        ji_bie = "";
                        // The id is an int, so it can be concatenated into SQL directly; the
                        // display name is looked up by the base class.
                        xian_ming = xian_ming = base.get_cheng_shi_ming(xian_id.ToString());
                    }
                    if (zhen_id != 0)
                    {
                        cha_xun_tiao_jian += ji_bie + " and zhen_id = " + zhen_id;
                        ji_bie = "";
                        zhen_ming = zhen_ming = base.get_cheng_shi_ming(zhen_id.ToString());
                    }
                    if (xian_lu != 0)
                    {
                        cha_xun_tiao_jian += ji_bie + " and xian_lu = " + xian_lu;
                        ji_bie = "";
                        // cheng_shi starts null, and null concatenates as an empty string, so the
                        // result is just the subway label.
                        cheng_shi += "地铁" + base.get_xian_lu_or_zhan_tai_ming(xian_lu.ToString());
                    }
                    if (zhan_tai != 0)
                    {
                        cha_xun_tiao_jian += ji_bie + " and zhan_tai = " + zhan_tai;
                        ji_bie = "";
                        // The station name overwrites any county name set above when both filters
                        // are present.
                        xian_ming = base.get_xian_lu_or_zhan_tai_ming(zhan_tai.ToString()) + "地铁站";
                    }
                    if (zu_jin != "0")
                    {
                        // The range must contain '-', or Split yields one element and index [1]
                        // throws. Each side goes through sql_shu_zi, so "100-200" becomes "zu_jin
                        // > 100 and zu_jin < 200". The bounds are exclusive, and a non-numeric
                        // side becomes 0.
                        cha_xun_tiao_jian += ji_bie + " and zu_jin > " + sql_shu_zi(zu_jin.Split('-')[0]) + " and zu_jin < " + sql_shu_zi(zu_jin.Split('-')[1]);
                        ji_bie = "";
                        xiang_xi_ci = zu_jin + "元";
                    }
                    if (yong_tu != "0")
                    {
                        // sql_wen_ben doubles single quotes, so the value stays inside the '%...%'
                        // LIKE literal.
                        cha_xun_tiao_jian += ji_bie + " and wu_ye_yong_tu like '%" + sql_wen_ben(yong_tu) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = yong_tu;
                    }
                    if (zhuang_xiu != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and zhuang_xiu like '%" + sql_wen_ben(zhuang_xiu) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = zhuang_xiu;
                    }

                    if (shi != "0")
                    {
                        // sql_shu_zi turns the text into a plain number or "0", so it can go into
                        // an unquoted comparison.
                        cha_xun_tiao_jian += ji_bie + " and shi = " + sql_shu_zi(shi) + "";
                        ji_bie = "";
                        xiang_xi_ci = shi + "室";
                    }
                    if (ting != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and ting = " + sql_shu_zi(ting) + "";
                        ji_bie = "";
                        xiang_xi_ci = ting + "室";
                    }
                    if (zong_jia != "0")
                    {
                        // The price range is applied to the shou_jia column, with the same
                        // exclusive "low-high" handling as the rent range.
                        cha_xun_tiao_jian += ji_bie + " and shou_jia > " + sql_shu_zi(zong_jia.Split('-')[0]) + " and shou_jia < " + sql_shu_zi(zong_jia.Split('-')[1]);
                        ji_bie = "";
                        xiang_xi_ci = zong_jia + "万元";
                    }
                    if (mian_ji != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and mian_ji > " + sql_shu_zi(mian_ji.Split('-')[0]) + " and mian_ji < " + sql_shu_zi(mian_ji.Split('-')[1]);
                        ji_bie = "";
                        xiang_xi_ci = mian_ji + "平方米";
                    }
                    if (te_se_wei_zhi != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and te_se_wei_zhi like '%" + sql_wen_ben(te_se_wei_zhi) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = te_se_wei_zhi + "附近";
                    }
                    if (xiao_qu != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and xiao_qu like '%" + sql_wen_ben(xiao_qu) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = xiao_qu;
                    }
                    if (zhuang_kuang != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and zhuang_kuang like '%" + sql_wen_ben(zhuang_kuang) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = zhuang_kuang;
                    }
                    if (fang_yuan_fen_lei != "0")
                    {
                        // An exact numeric match through sql_shu_zi, unlike the text filters,
                        // which use LIKE.
                        cha_xun_tiao_jian += ji_bie + " and fang_yuan_fen_lei = " + sql_shu_zi(fang_yuan_fen_lei);
                        ji_bie = "";
                    }
                    if (she_ji != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and she_ji like '%" + sql_wen_ben(she_ji) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = she_ji;
                    }
                    if (wu_ye_lei_xing != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and wu_ye_lei_xing like '%" + sql_wen_ben(wu_ye_lei_xing) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = she_ji;
                    }
                    if (shen_he != "wu")
                    {
                        // Reached only when shen_he was supplied. A non-numeric value becomes 0
                        // through sql_shu_zi.
                        cha_xun_tiao_jian += ji_bie + " and shen_he = " + sql_shu_zi(shen_he);
                        ji_bie = "";
                    }
                    if (xiao_qu_ming != "0")
                    {
                        cha_xun_tiao_jian += ji_bie + " and xiao_qu_ming like '%" + sql_wen_ben(xiao_qu_ming) + "%'";
                        ji_bie = "";
                        xiang_xi_ci = she_ji;
                    }
                    // The keyword guan_jian_ci is applied to the single column named by ggclx. The
                    // id and fa_bu_yong_hu_id branches compare without quotes, so they pass the
                    // keyword through zhi_liu_shu_zi and fang_zhi_str_wei_kong instead of
                    // sql_wen_ben.
                    if (ggclx != "0")
                    {
                        if (ggclx == "id")
                        {
                            cha_xun_tiao_jian += ji_bie + " and id = " + this.fang_zhi_str_wei_kong(base.zhi_liu_shu_zi(guan_jian_ci));
                            ji_bie = "";
                        }
                        else if (ggclx == "fa_bu_yong_hu_id")
                        {
                            cha_xun_tiao_jian += ji_bie + " and fa_bu_yong_hu_id = " + this.fang_zhi_str_wei_kong(base.zhi_liu_shu_zi(guan_jian_ci));
                            ji_bie = "";
                        }
                        else if (ggclx == "xiao_qu_di_zhi")
                        {
                            cha_xun_tiao_jian += ji_bie + " and xiao_qu_di_zhi like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "wu_ye_yong_tu")
                        {
                            cha_xun_tiao_jian += ji_bie + " and wu_ye_yong_tu like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "biao_ti")
                        {
                            cha_xun_tiao_jian += ji_bie + " and biao_ti like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "nei_rong")
                        {
                            cha_xun_tiao_jian += ji_bie + " and nei_rong like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "zhuang_xiu")
                        {
                            cha_xun_tiao_jian += ji_bie + " and zhuang_xiu like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "jie_gou")
                        {
                            cha_xun_tiao_jian += ji_bie + " and jie_gou like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "wu_ye_lei_xing")
                        {
                            cha_xun_tiao_jian += ji_bie + " and wu_ye_lei_xing like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "pei_tao_she_shi")
                        {
                            cha_xun_tiao_jian += ji_bie + " and pei_tao_she_shi like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                        else if (ggclx == "gong_jiao")
                        {
                            cha_xun_tiao_jian += ji_bie + " and gong_jiao like '%" + sql_wen_ben(guan_jian_ci) + "%'";
                            ji_bie = "";
                        }
                    }


                    // With no filter active, ji_bie was never consumed, so the base condition
                    // alone becomes the WHERE clause. Every list query therefore keeps it.
                    if (cha_xun_tiao_jian == "")
                    {
                        cha_xun_tiao_jian = ji_bie;
                    }
                    // The paging URL keeps every active filter and carries "{$di_ji_ye}" as the
                    // page number, which the pager fills in for each page link.
                    fen_ye_zhi = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
                    pageStr = pageStr.Replace("{$xin_xi_lie_biao}", fen_ye_zhi[0]);
                    pageStr = pageStr.Replace("{$fen_ye_lan}", fen_ye_zhi[1]);
                    #endregion
                    break;
                case "guang_li_xin_xi":
                    // The management template is returned with no placeholder substitution.
                    pageStr = fo.readOneFile(@"\admin\nei_rong\esf\esf_cj_guan_li\", "guang_li_xin_xi.html");
                    break;
                case "shang_chu"://删除信息
                    // Reads the checkboxes xuan_ze1 to xuan_ze10, matching the names the list
                    // writes for up to 10 rows per page. The first valid id adds "where" and later
                    // ones add "or". For example, ids 12 and 40 give "delete from [er_shou_fang]
                    // where id = 12 or id = 40".
                    sql = "delete from [er_shou_fang]";
                    for (int i = 0; i < 10; i++)//获取已选中的信息id
                    {
                        checkbox_zhi = base.Request.Form["xuan_ze" + (i + 1)];
                        // int.TryParse both checks the value and stores the id. An empty,
                        // non-numeric or "0" value is treated as unchecked.
                        if (checkbox_zhi == "" || checkbox_zhi == null || !int.TryParse(checkbox_zhi, out xin_xi_id))
                        {
                            checkbox_zhi = "0";
                        }
                        if (checkbox_zhi != "0")
                        {
                            xuan_ze_shu += 1;
                            if (xuan_ze_shu == 1)
                            {
                                sql += " where id = " + xin_xi_id;
                            }
                            else
                            {
                                sql += " or id = " + xin_xi_id;
                            }
                        }
                    }
                    // The statement runs only if at least one id was added. Without this guard it
                    // would have no WHERE clause and would reach every row.
                    if (xuan_ze_shu != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    // The reported count is the number of checked boxes accepted, not the number
                    // of rows the database changed. tiao_zhuan supplies what follows the alert.
                    return "<script> alert('成功删除" + xuan_ze_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();
                case "yan_zheng"://验证通过
                    // Same selection loop as delete; this marks the chosen rows'
                    // yan_zheng_cheng_jiao as '1'.
                    sql = "update [er_shou_fang] set yan_zheng_cheng_jiao = '1'";
                    for (int i = 0; i < 10; i++)//获取已选中的信息id
                    {
                        checkbox_zhi = base.Request.Form["xuan_ze" + (i + 1)];
                        if (checkbox_zhi == "" || checkbox_zhi == null || !int.TryParse(checkbox_zhi, out xin_xi_id))
                        {
                            checkbox_zhi = "0";
                        }
                        if (checkbox_zhi != "0")
                        {
                            xuan_ze_shu += 1;
                            if (xuan_ze_shu == 1)
                            {
                                sql += " where id = " + xin_xi_id;
                            }
                            else
                            {
                                sql += " or id = " + xin_xi_id;
                            }
                        }
                    }
                    // As with delete, the unfiltered UPDATE runs only if at least one id was
                    // collected.
                    if (xuan_ze_shu != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功验证通过" + xuan_ze_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();
                case "qu_xiao_yan_zheng"://取消验证
                    // Same selection loop; this resets yan_zheng_cheng_jiao to '0' on the chosen
                    // rows.
                    sql = "update [er_shou_fang] set yan_zheng_cheng_jiao = '0'";
                    for (int i = 0; i < 10; i++)//获取已选中的信息id
                    {
                        checkbox_zhi = base.Request.Form["xuan_ze" + (i + 1)];
                        if (checkbox_zhi == "" || checkbox_zhi == null || !int.TryParse(checkbox_zhi, out xin_xi_id))
                        {
                            checkbox_zhi = "0";
                        }
                        if (checkbox_zhi != "0")
                        {
                            xuan_ze_shu += 1;
                            if (xuan_ze_shu == 1)
                            {
                                sql += " where id = " + xin_xi_id;
                            }
                            else
                            {
                                sql += " or id = " + xin_xi_id;
                            }
                        }
                    }
                    if (xuan_ze_shu != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功将" + xuan_ze_shu + "条信息取消验证(*^__^*)'); </script>" + tiao_zhuan();
                case "tui_jian"://设为推荐
                    // Same selection loop; this sets tui_jian to '1', which the list shows as an
                    // image.
                    sql = "update [er_shou_fang] set tui_jian = '1'";
                    for (int i = 0; i < 10; i++)//获取已选中的信息id
                    {
                        checkbox_zhi = base.Request.Form["xuan_ze" + (i + 1)];
                        if (checkbox_zhi == "" || checkbox_zhi == null || !int.TryParse(checkbox_zhi, out xin_xi_id))
                        {
                            checkbox_zhi = "0";
                        }
                        if (checkbox_zhi != "0")
                        {
                            xuan_ze_shu += 1;
                            if (xuan_ze_shu == 1)
                            {
                                sql += " where id = " + xin_xi_id;
                            }
                            else
                            {
                                sql += " or id = " + xin_xi_id;
                            }
                        }
                    }
                    if (xuan_ze_shu != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功将" + xuan_ze_shu + "条信息设为推荐(*^__^*)'); </script>" + tiao_zhuan();
                case "qu_xiao_tui_jian"://取消推荐
                    // Same selection loop; this sets tui_jian back to '0', which the list shows as
                    // 否.
                    sql = "update [er_shou_fang] set tui_jian = '0'";
                    for (int i = 0; i < 10; i++)//获取已选中的信息id
                    {
                        checkbox_zhi = base.Request.Form["xuan_ze" + (i + 1)];
                        if (checkbox_zhi == "" || checkbox_zhi == null || !int.TryParse(checkbox_zhi, out xin_xi_id))
                        {
                            checkbox_zhi = "0";
                        }
                        if (checkbox_zhi != "0")
                        {
                            xuan_ze_shu += 1;
                            if (xuan_ze_shu == 1)
                            {
                                sql += " where id = " + xin_xi_id;
                            }
                            else
                            {
                                sql += " or id = " + xin_xi_id;
                            }
                        }
                    }
                    if (xuan_ze_shu != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功取消推荐" + xuan_ze_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();
            }
            #endregion
            // Only the list, management-template and unmatched actions reach this point, because
            // every batch case has already returned.
            pageStr += base.fang_dao_ban("yes", "no");//返回底部信息
            return pageStr;
        }
    }
    #endregion
    #region sql 值处理
    /// <summary>
    /// Doubles each single quote so the text can sit inside a quoted SQL literal; for example, a'b
    /// becomes a''b. Null becomes "".
    /// </summary>
    private string sql_wen_ben(string zhi)
    {
        if (zhi == null)
        {
            return "";
        }
        return zhi.Replace("'", "''");
    }
    /// <summary>
    /// Parses with the invariant culture and NumberStyles.Number, which allows whitespace, a sign,
    /// thousands separators and a decimal point. It then re-emits the canonical text. For example,
    /// "1,200" gives "1200", " 3.50" gives "3.50", and "abc" gives "0".
    /// </summary>
    private string sql_shu_zi(string zhi)
    {
        decimal shu;
        if (decimal.TryParse(zhi, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out shu))
        {
            return shu.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return "0";
    }
    #endregion
    #region esf_cj_guan_li 二手房成交 信息分页并显示信息列表
    /// <summary>
    /// Returns two strings: [0] is the header plus the table rows for the current page, and [1] is
    /// the pager HTML, left "" when everything fits on one page. All matching rows are fetched, and
    /// the page is sliced in memory.
    /// </summary>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        string[] shu_zu = { "", "" };
        #region
        string wang_qi_biao_qian = "";//缓存从url取得数据
        int ye_ma;
        // The page number comes only from the query string. ye_ma takes the raw value (null
        // converts to 0) and goes to the pager, while dang_qian_ye defaults null, "" or "0" to
        // page 1.
        wang_qi_biao_qian = base.Request.QueryString["ye"];
        ye_ma = Convert.ToInt32(wang_qi_biao_qian);
        if (wang_qi_biao_qian == "" || wang_qi_biao_qian == null || wang_qi_biao_qian == "0")
        {
            wang_qi_biao_qian = "1";
        }
        int dang_qian_ye = Convert.ToInt32(wang_qi_biao_qian);
        int geshu = 10;//每页显示个数
        // Zero-based index of the first row shown; for example, page 3 with 10 per page starts at
        // row 20.
        int qi_shi_hang = (dang_qian_ye - 1) * geshu;
        #endregion

        // The TOP limit caps the rows read, so both the page slice and the pager count stay within
        // that many rows.
        System.Data.DataTable dtab1 = er_shou_fang.OleDbHelper6.GetDataSet("select top 666 id,biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,zhuang_xiu,chao_xiang,chan_quan,jie_gou,wu_ye_fei,nian_fen,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,duo_shao_qian_yi_ping_fang,fang_yuan_fen_lei,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu,yan_zheng_cheng_jiao,cheng_jiao_jia,cheng_jiao_shi_jian from [er_shou_fang] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "").Tables[0];
        #region
        int rows_count = dtab1.Rows.Count;
        int jie_shu;
        // Clamps the end index to the row count. With 25 rows, page 3 shows rows 20 to 24. Page 5
        // starts at 40, past the end, so the loop below renders no rows.
        if (qi_shi_hang + geshu > dtab1.Rows.Count)
        {
            jie_shu = dtab1.Rows.Count;
        }
        else
        {
            jie_shu = qi_shi_hang + geshu;
        }

        // Each sortable header link carries the opposite of the current direction, so clicking a
        // column again reverses its order.
        string jian_tou_pai_xu_fang_shi = "";//改变网页顶部栏目的排序箭头方向
        if (pai_xu_fang_shi == "desc")
        {
            jian_tou_pai_xu_fang_shi = "&pai_xu_fang_shi=asc";
        }
        else
        {
            jian_tou_pai_xu_fang_shi = "&pai_xu_fang_shi=desc";
        }
        string yong_hu_deng_ji = "";
        string tui_jian = "";
        string shi_fou_cheng_jiao = "";
        #region
        // The header is built even when there are no rows. The select-all checkbox relies on a
        // client-side rquan_xuan function.
        shu_zu[0] += "<div class=\"hou_tai_lie_biao_biao_ti_tao\">";
        shu_zu[0] += "<div class=\"h_t_l_b_jian_ge1\"></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">修改</div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">信息来源</div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "id") + jian_tou_pai_xu_fang_shi + "\" >房源ID</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xiao_qu_ming") + jian_tou_pai_xu_fang_shi + "\" >物业名称</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">详情</div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "shi") + jian_tou_pai_xu_fang_shi + "\" >房型</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "cheng_jiao_jia") + jian_tou_pai_xu_fang_shi + "\" >成交价格</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:57px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "cheng_jiao_shi_jian") + jian_tou_pai_xu_fang_shi + "\" >成交日期</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "yan_zheng_cheng_jiao") + jian_tou_pai_xu_fang_shi + "\" >验证</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "tui_jian") + jian_tou_pai_xu_fang_shi + "\" >推荐</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">来源</div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:57px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "fa_bu_shi_jian") + jian_tou_pai_xu_fang_shi + "\" >创建日期</a></div>";
        shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"quan_xuan\" type=\"checkbox\" id=\"quan_xuan\" onclick=\"rquan_xuan();\" value=\"全选\" /></div>";
        shu_zu[0] += "</div>";
        shu_zu[0] += "<table width=\"980\">";
        #endregion
        // Numbering restarts at 1 on each page, so the checkbox names stay within xuan_ze1 to
        // xuan_ze10, the range the batch actions read.
        int xu_hao = 1;
        for (int i = qi_shi_hang; i < jie_shu; i++)
        {
            #region
            // Looks up the publishing user once per displayed row. yong_hu_deng_ji lives outside
            // the loop, so if no user row is found it keeps the previous row's text, or "" on the
            // first row.
            wang_qi_biao_qian = "select id,xing_ming,yong_hu_lei_xing from [yong_hu] where id = " + dtab1.Rows[i]["fa_bu_yong_hu_id"].ToString();
            OleDbDataReader sdr = yong_hu.OleDbHelper5.GetDataReader(wang_qi_biao_qian);
            if (sdr.Read())
            {
                yong_hu_deng_ji = this.yong_hu_deng_ji(sdr["yong_hu_lei_xing"].ToString());
            }
            sdr.Close();
            sdr.Dispose();
            yong_hu.OleDbHelper5.Close();
            // Only the exact text "1" counts as recommended; any other value shows 否.
            if (dtab1.Rows[i]["tui_jian"].ToString() == "1")
            {
                tui_jian = "<img src=\"../../../../tu_pian/tj2.gif\" width=\"17\" height=\"13\" border=\"0\">";
            }
            else
            {
                tui_jian = "否";
            }
            if (dtab1.Rows[i]["yan_zheng_cheng_jiao"].ToString() == "1")
            {
                shi_fou_cheng_jiao = "<img src=\"../../../../tu_pian/dui2.gif\" width=\"15\" height=\"12\" border=\"0\">";
            }
            else
            {
                shi_fou_cheng_jiao = "<img src=\"../../../../tu_pian/cuo.gif\" width=\"15\" height=\"15\" border=\"0\">";
            }
            #endregion
            shu_zu[0] += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            shu_zu[0] += "<div class=\"hou_tai_lie_biao_zheng_wen_tao\">";
            shu_zu[0] += "<div class=\"h_t_l_b_jian_ge1\"></div>";
            // The edit link passes the current absolute URL as fan_hui_url, so the edit page can
            // return to this filtered view.
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\"><a href=\"../esf_cheng_jiao_xiu_gai/?xin_xi_id=" + dtab1.Rows[i]["id"].ToString() + "&fan_hui_url=" + base.Request.Url.AbsoluteUri + "\"> 修改 </a></div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + yong_hu_deng_ji + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + dtab1.Rows[i]["id"].ToString() + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\">" + this.ti_qu_zi_fu(dtab1.Rows[i]["xiao_qu_ming"].ToString(), 10) + "</a></div>";
            // The public detail path is "/esf" plus the directory that shi_jian_mu_lu derives from
            // the publish time, then the id and ".html".
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\"><a target=\"_blank\" href=\"/esf" + this.shi_jian_mu_lu(dtab1.Rows[i]["fa_bu_shi_jian"].ToString()) + dtab1.Rows[i]["id"].ToString() + ".html\" title=\"" + this.ti_qu_zi_fu(dtab1.Rows[i]["xiao_qu_ming"].ToString(), 15) + " _ " + this.ti_qu_zi_fu(dtab1.Rows[i]["xiao_qu_di_zhi"].ToString(), 30) + "\" >详情</a></div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + dtab1.Rows[i]["shi"].ToString() + "室" + dtab1.Rows[i]["ting"].ToString() + "厅" + dtab1.Rows[i]["wei"].ToString() + "卫</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + dtab1.Rows[i]["cheng_jiao_jia"].ToString() + "万</div>";
            // Keeps the text before the first space, which is the date part of a date-time value.
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:57px;\">" + dtab1.Rows[i]["cheng_jiao_shi_jian"].ToString().Split(' ')[0] + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">" + shi_fou_cheng_jiao + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">" + tui_jian + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">" + yong_hu_deng_ji + "</div>";
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:57px;\">" + dtab1.Rows[i]["fa_bu_shi_jian"].ToString().Split(' ')[0] + "</div>";
            // Each checkbox's value is the row id, which the batch actions parse back with
            // int.TryParse.
            shu_zu[0] += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"xuan_ze" + xu_hao + "\" type=\"checkbox\" id=\"xuan_ze" + xu_hao + "\" value=\"" + dtab1.Rows[i]["id"].ToString() + "\" /></div>";
            shu_zu[0] += "</div>";
            xu_hao += 1;
            shu_zu[0] += "</td></tr>";
        }
        // The DataTable was filled from a data set, so the connection can be closed once the rows
        // have been rendered.
        dtab1.Dispose();
        er_shou_fang.OleDbHelper6.Close();
        shu_zu[0] += "</table>";

        // The pager appears only when there are more rows than fit on one page. fen_ye_lan
        // receives the raw page number, the page size, the row count, the URL template and 4.
        if (rows_count > geshu)
        {
            shu_zu[1] += "<div class=\"fen_ye_jia_qi_ta\">";
            shu_zu[1] += base.fen_ye_lan(ye_ma, geshu, rows_count, fen_ye_url, 4);
            shu_zu[1] += "</div>";
        }
        #endregion
        return shu_zu;
    }
    #endregion
    #region zhi_zuo_url
    /// <summary>
    /// Builds a query string starting with "?" from the current filter properties. Each filter
    /// still at its off marker is skipped, as is the one named by dang_qian_biao_qian. That one is
    /// then appended with zhi instead. For example, with xian_id=5 and shi="2", a call with
    /// ("ye","{$di_ji_ye}") gives
    /// "?xian_id=5&amp;shi=2&amp;an_zhao_shen_me_pai_xu=id&amp;ye={$di_ji_ye}".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        // Empty until the first parameter is written, then "&", so the string never has a stray
        // separator after "?".
        string fu_hao = "";
        if (dang_qian_biao_qian != "xian_id" && xian_id != 0)
        {
            url += fu_hao + "xian_id=" + xian_id;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zhen_id" && zhen_id != 0)
        {
            url += fu_hao + "zhen_id=" + zhen_id;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url += fu_hao + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "yong_tu" && yong_tu != "0")
        {
            url += fu_hao + "yong_tu=" + HttpUtility.UrlEncode(yong_tu);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zhuang_xiu" && zhuang_xiu != "0")
        {
            url += fu_hao + "zhuang_xiu=" + HttpUtility.UrlEncode(zhuang_xiu);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "shi" && shi != "0")
        {
            url += fu_hao + "shi=" + HttpUtility.UrlEncode(shi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "ting" && ting != "0")
        {
            url += fu_hao + "ting=" + HttpUtility.UrlEncode(ting);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zong_jia" && zong_jia != "0")
        {
            url += fu_hao + "zong_jia=" + HttpUtility.UrlEncode(zong_jia);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "mian_ji" && mian_ji != "0")
        {
            url += fu_hao + "mian_ji=" + HttpUtility.UrlEncode(mian_ji);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "xian_lu" && xian_lu != 0)
        {
            url += fu_hao + "xian_lu=" + xian_lu;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zhan_tai" && zhan_tai != 0)
        {
            url += fu_hao + "zhan_tai=" + zhan_tai;
            fu_hao = "&";
        }
        // "desc" is the default direction, so it is left out and only "asc" is carried.
        if (dang_qian_biao_qian != "pai_xu_fang_shi" && pai_xu_fang_shi != "desc")
        {
            url += fu_hao + "pai_xu_fang_shi=" + pai_xu_fang_shi;
            fu_hao = "&";
        }
        // After validation the sort column is never "0", so it is carried on every generated link.
        if (dang_qian_biao_qian != "an_zhao_shen_me_pai_xu" && an_zhao_shen_me_pai_xu != "0")
        {
            url += fu_hao + "an_zhao_shen_me_pai_xu=" + an_zhao_shen_me_pai_xu;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "te_se_wei_zhi" && te_se_wei_zhi != "0")
        {
            url += fu_hao + "te_se_wei_zhi=" + HttpUtility.UrlEncode(te_se_wei_zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "xiao_qu" && xiao_qu != "0")
        {
            url += fu_hao + "xiao_qu=" + HttpUtility.UrlEncode(xiao_qu);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zhuang_kuang" && zhuang_kuang != "0")
        {
            url += fu_hao + "zhuang_kuang=" + HttpUtility.UrlEncode(zhuang_kuang);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "fang_yuan_fen_lei" && fang_yuan_fen_lei != "0")
        {
            url += fu_hao + "fang_yuan_fen_lei=" + HttpUtility.UrlEncode(fang_yuan_fen_lei);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "she_ji" && she_ji != "0")
        {
            url += fu_hao + "she_ji=" + HttpUtility.UrlEncode(she_ji);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "wu_ye_lei_xing" && wu_ye_lei_xing != "0")
        {
            url += fu_hao + "wu_ye_lei_xing=" + HttpUtility.UrlEncode(wu_ye_lei_xing);
            fu_hao = "&";
        }
        // Tested against "wu", the off marker for this filter, to match its default in
        // esf_cj_guan_li.
        if (dang_qian_biao_qian != "shen_he" && shen_he != "wu")
        {
            url += fu_hao + "shen_he=" + HttpUtility.UrlEncode(shen_he);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "xiao_qu_ming" && xiao_qu_ming != "0")
        {
            url += fu_hao + "xiao_qu_ming=" + HttpUtility.UrlEncode(xiao_qu_ming);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "ggclx" && ggclx != "0")
        {
            url += fu_hao + "ggclx=" + HttpUtility.UrlEncode(ggclx);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci" && guan_jian_ci != "0")
        {
            url += fu_hao + "guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            fu_hao = "&";
        }
        // The replacement value is appended without URL encoding, so a placeholder such as
        // "{$di_ji_ye}" survives intact for the pager to replace. The carried filters above are
        // encoded.
        if (dang_qian_biao_qian == "xian_id")
        {
            url += fu_hao + "xian_id=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhen_id")
        {
            url += fu_hao + "zhen_id=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "ye")
        {
            url += fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url += fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "yong_tu")
        {
            url += fu_hao + "yong_tu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_xiu")
        {
            url += fu_hao + "zhuang_xiu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "shi")
        {
            url += fu_hao + "shi=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "ting")
        {
            url += fu_hao + "ting=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zong_jia")
        {
            url += fu_hao + "zong_jia=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "mian_ji")
        {
            url += fu_hao + "mian_ji=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "xian_lu")
        {
            url += fu_hao + "xian_lu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhan_tai")
        {
            url += fu_hao + "zhan_tai=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu_fang_shi")
        {
            url += fu_hao + "pai_xu_fang_shi=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "an_zhao_shen_me_pai_xu")
        {
            url += fu_hao + "an_zhao_shen_me_pai_xu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "te_se_wei_zhi")
        {
            url += fu_hao + "te_se_wei_zhi=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "xiao_qu")
        {
            url += fu_hao + "xiao_qu=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_kuang")
        {
            url += fu_hao + "zhuang_kuang=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_yuan_fen_lei")
        {
            url += fu_hao + "fang_yuan_fen_lei=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "wu_ye_lei_xing")
        {
            url += fu_hao + "wu_ye_lei_xing=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "shen_he")
        {
            url += fu_hao + "shen_he=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "xiao_qu_ming")
        {
            url += fu_hao + "xiao_qu_ming=" + zhi;
            fu_hao = "&";
        }
        return url;
    }
    #endregion
}
