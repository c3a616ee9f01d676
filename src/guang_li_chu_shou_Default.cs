/*
 * Renders a paged list of the current user's er_shou_fang rows and applies the bulk changes posted
 * back from that list. guang_li_chu_shou reads an action name, xing_wei, from the query string or
 * the form, and loads the user's row and role from yong_hu. It then does one of two things. With
 * no action it builds the page from HTML templates by replacing {$...} placeholders. With an
 * action it runs one update against er_shou_fang and returns an alert script followed by
 * tiao_zhuan(). The list filters are stored in the public fields, so zhi_zuo_url can rebuild pager
 * links from them afterwards. an_quan_id turns every listing id taken from the request into a
 * non-negative integer string, or "0" when there is none.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// IRequiresSessionState is a marker that makes ASP.NET give this handler read/write session state.
/// PublicClass supplies the helpers used below, such as set_or_get_ip_admin, fen_ye_lan, tiao_zhuan
/// and the database helper classes.
/// </summary>
public class guang_li_chu_shou_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Template reader: each readOneFile call returns the text of one file, found by a folder and a
    /// file name under \mo_ban\.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    
    /// <summary>
    /// Page text under construction. It stays empty unless the xing_wei "" branch fills it, so any
    /// unmatched action returns an empty string from guang_li_chu_shou.
    /// </summary>
    private string pageStr = String.Empty;           //当前页面的全部内容

    public guang_li_chu_shou_Default()
    {
    }

    /// <summary>
    /// Backing fields for the public properties below. In the shown code, guang_li_chu_shou sets
    /// yong_hu_id, ping_dao_ming, zu_jin, fang_xing, shou_jia, guan_jian_ci and fen_lei, and
    /// zhi_zuo_url reads the last five of them.
    /// </summary>
    public string _wang_zhan_ming;         //网站名称
    public string _ping_dao_ming;          //当前频道名称
    public string _yong_hu_id;             //用户ID
    public string _biao_ti;                //详细页面标题
    public string _shuo_ming;              //详细页面说明
    public string _zu_jin;                 //租金
    public string _fang_xing;              //房型
    public string _shou_jia;               //售价
    public string _guan_jian_ci;           //关键词
    public string _fen_lei;                //分类

    /// <summary>
    /// Casts the request's profile to DefaultProfile. The 'new' keyword hides any Profile member
    /// inherited from the base class.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// Returns the HttpApplication object that is handling the current request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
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
    public string shou_jia
    {
        get
        {
            return _shou_jia;
        }
        set
        {
            _shou_jia = value;
        }
    }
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
    public string fen_lei
    {
        get
        {
            return _fen_lei;
        }
        set
        {
            _fen_lei = value;
        }
    }
    //输出页面方法
    public string guang_li_chu_shou()
    {
        //=== 行为
        string xing_wei = Request.QueryString["xing_wei"]; if (xing_wei == null || xing_wei == "") { xing_wei = Request.Form["xing_wei"]; if (xing_wei == null || xing_wei == "") { xing_wei = ""; } };
        //初始化变量
        string sql = "";
        // Holds one posted checkbox value at a time inside the bulk-action loops.
        string xuan_ze = "";
        // Counts the ids added to a bulk update. The first id switches the SQL from "where ... and
        // (id = x" to the " or id = y" form, and the count is also shown in the alert.
        int bao_cun_shu_liang = 0;
        // Read once, so every timestamp and day-of-year comparison in this request uses the same
        // instant.
        DateTime s_time = System.DateTime.Now;      //初始化当前时间
        //查询默认用户的信息
        yong_hu_id = set_or_get_ip_admin("","get");
        // The counters below start as empty strings. Where a branch compares them numerically, an
        // empty value is first turned into "0" so Convert.ToInt32 does not throw.
        string yong_hu_lei_xing = "";    //用户类型
        string tui_jian_chu_shou = "";      //推荐出售
        string shua_xin = "";               //刷新
        // Stored as text and compared with today's DayOfYear as a string, e.g. "46". Any
        // difference triggers the daily reset of shua_xin.
        string shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = "";            //上次更新时一年中的第几天
        string shang_jia_chu_shou = "";                //上架出售
        string shi_fou_vip = "";           //是否VIP
        // Loads the role, the usage counters and the VIP flag in one read. These drive the
        // permission lookups and quota checks in every branch.
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + yong_hu_id;
        System.Data.OleDb.OleDbDataReader rs_zu_du = yong_hu.OleDbHelper5.GetDataReader(sql);
        // Only the first row is used. With no row, the method returns an alert plus a meta-refresh
        // redirect at once, and no template or update work is done.
        if (rs_zu_du.Read())
        {
            yong_hu_lei_xing = rs_zu_du["yong_hu_lei_xing"].ToString();
            tui_jian_chu_shou = rs_zu_du["tui_jian_chu_shou"].ToString();
            shua_xin = rs_zu_du["shua_xin"].ToString();
            shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = rs_zu_du["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            shang_jia_chu_shou = rs_zu_du["shang_jia_chu_shou"].ToString();
            shi_fou_vip = rs_zu_du["shi_fou_vip"].ToString();
        }
        else
        {
            // The reader and the helper connection are closed on both paths before anything else
            // touches yong_hu.OleDbHelper5.
            rs_zu_du.Close(); rs_zu_du.Dispose(); yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        rs_zu_du.Close(); rs_zu_du.Dispose(); yong_hu.OleDbHelper5.Close();
        //根据不同的类型进行不同的分配管理操作
        string ren_wu_ming = "";           //任务名称
        string qx_fen_lei = "";              //权限分类
        // Maps the role code to two values. ren_wu_ming is a table name used in the permission
        // queries, and qx_fen_lei is the value written to fang_yuan_fen_lei when a recommendation
        // is removed. For other codes both stay empty.
        switch (yong_hu_lei_xing)
        {
            case ("1"):        //房东
                {
                    ren_wu_ming = "ye_zhu"; qx_fen_lei = "4";
                    break;
                }
            case ("2"):        //经纪人
                {
                    ren_wu_ming = "jing_ji_ren";
                    // Role "2" with shi_fou_vip "1" or "2" reads its limits from the "vip" table
                    // instead of "jing_ji_ren".
                    if (shi_fou_vip == "1" || shi_fou_vip == "2")
                    {
                        ren_wu_ming = "vip";
                    }
                    qx_fen_lei = "3";
                    break;
                }
            case ("3"):        //中介公司
                {
                    ren_wu_ming = "zhong_jie_gong_si"; qx_fen_lei = "3";
                    break;
                }
        }
        // "" renders the page. sou_suo redirects with the search values. The other cases change
        // the selected listings and return an alert plus tiao_zhuan(). Any other value falls
        // through to return the empty pageStr.
        switch (xing_wei)
        {
            // Joins the head, body and foot templates before any placeholder is replaced, so
            // placeholders from all three files are filled.
            case (""):                   //访问页面外框
                {
                    //读取头部廉价 
                    this.pageStr = this.fo.readOneFile(@"\mo_ban\", @"tou.html");
                    //定义模板界面
                    this.pageStr += this.fo.readOneFile(@"\mo_ban\yong_hu\", @"Default.html");
                    //读取尾部内容
                    this.pageStr +=  this.fo.readOneFile(@"\mo_ban\", @"wei.html");
                    //=== 租金
                    string zjTemp = Request.QueryString["zu_jin"]; if (zjTemp == "" || zjTemp == null || !Regex.IsMatch(zjTemp, @"^\d+(\.\d+)?-\d+(\.\d+)?$")) { zjTemp = "0"; }; zu_jin = zjTemp;
                    //=== 房型
                    string fxTemp = Request.QueryString["fang_xing"]; if (fxTemp == "" || fxTemp == null || !Regex.IsMatch(fxTemp, @"^\d+$")) { fxTemp = "0"; }; fang_xing = fxTemp;
                    //=== 售价
                    string sjTemp = Request.QueryString["shou_jia"]; if (sjTemp == "" || sjTemp == null || !Regex.IsMatch(sjTemp, @"^\d+(\.\d+)?-\d+(\.\d+)?$")) { sjTemp = "0"; }; shou_jia = sjTemp;
                    //=== 搜索关键词
                    string gjcTemp = Request.QueryString["guan_jian_ci2"]; if (gjcTemp == "" || gjcTemp == null || gjcTemp == "输入搜索关键词") { gjcTemp = "0"; }; guan_jian_ci = gjcTemp;
                    //=== 分类ID
                    string flTemp = Request.QueryString["fen_lei"]; if (flTemp == "" || flTemp == null) { flTemp = "1"; }; fen_lei = flTemp;
                    //=== 当前频道名称
                    ping_dao_ming = "会员后台管理";
                    //===读取底部版权和网站地图等信息
                    string zhan_ming;
                    // Row id 1 of guang_li_yuan holds the footer and contact values. Read() is
                    // called without a check, so the code needs that row to exist.
                    sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                    System.Data.OleDb.OleDbDataReader rs_dai_ma = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                    rs_dai_ma.Read();
                    //--- 读取数据
                    this.pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(rs_dai_ma["gong_si_qu_yu"].ToString()));
                    this.pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(rs_dai_ma["lian_xi_ren"].ToString()));
                    this.pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(rs_dai_ma["di_zhi"].ToString()));
                    this.pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(rs_dai_ma["dian_hua1"].ToString()));
                    // The second and third phone numbers get a " - " separator in front. They
                    // receive it even when the stored value is empty.
                    this.pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(rs_dai_ma["dian_hua2"].ToString()));
                    this.pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(rs_dai_ma["dian_hua3"].ToString()));
                    this.pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(rs_dai_ma["you_xiang"].ToString()));
                    this.pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(rs_dai_ma["bie_an"].ToString()));
                    // The site name is kept in zhan_ming because it is reused in the alt and title
                    // text of the contact links below.
                    zhan_ming = huan_yuan_te_shu_fu_hao(rs_dai_ma["wan_zhan_ming"].ToString());
                    pageStr = pageStr.Replace("{$wang_zhan_ming}", zhan_ming);
                    // {$biao_ti} is given the site name too, the same value as {$wang_zhan_ming}.
                    this.pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(rs_dai_ma["wan_zhan_ming"].ToString()));
                    pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(rs_dai_ma["gong_zuo_shi_jian"].ToString()));
                    pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(rs_dai_ma["tong_ji_dai_ma"].ToString()));
                    //--- 替换QQ
                    if (rs_dai_ma["qq1"].ToString() != "") { pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs_dai_ma["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs_dai_ma["qq1"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>"); } else { pageStr = pageStr.Replace("{$qq1}", ""); };
                    if (rs_dai_ma["qq2"].ToString() != "") { pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs_dai_ma["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs_dai_ma["qq2"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>"); } else { this.pageStr = pageStr.Replace("{$qq2}", ""); };
                    if (rs_dai_ma["qq3"].ToString() != "") { pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs_dai_ma["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs_dai_ma["qq3"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>"); } else { this.pageStr = pageStr.Replace("{$qq3}", ""); };
                    //--- 服务范围
                    string fuWuFanWeiTemp = "";
                    // The service-range block is emitted only when the column has text, so an
                    // empty value leaves no empty div behind.
                    if (rs_dai_ma["fu_wu_fan_wei"].ToString() != "")
                    {
                        fuWuFanWeiTemp = "<div class=\"di_nei_rong\">服务范围：" + rs_dai_ma["fu_wu_fan_wei"].ToString() + "</div>";
                    }
                    this.pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fuWuFanWeiTemp);
                    //--- 替换SEO-SEO-SEO
                    this.pageStr = pageStr.Replace("{$shuo_ming}", rs_dai_ma["fu_wu_fan_wei"].ToString());
                    // Closed before the sub-templates are loaded and the er_shou_fang queries run.
                    rs_dai_ma.Close();
                    rs_dai_ma.Dispose();
                    guang_li_yuan.OleDbHelper2.Close();
                    //===创建SQL辅助语句        
                    string fu_zhu_sql = "";                    //SQL辅助语句
                    string fu_zhu_sql2 = "";                    //SQL辅助语句2
                    // The three conditions here are the same ones the tab counters use below. A
                    // fen_lei value outside 1..3 leaves the prefix empty.
                    switch (fen_lei)   //根据不同分类查询不同内容
                    {
                        case ("1"):                    //返回全部
                            {
                                fu_zhu_sql2 = " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id;
                                break;
                            }
                        case ("2"):                    //返回推荐
                            {
                                fu_zhu_sql2 = " where shi_fou_cheng_jiao = 0  and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id;
                                break;
                            }
                        case ("3"):                    //返回下架
                            {
                                fu_zhu_sql2 = " where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0  and fa_bu_yong_hu_id = " + yong_hu_id;
                                break;
                            }
                    }
                    // The first active filter prepends the prefix and then clears it, so later
                    // filters add only " and ...". Example: fen_lei 1, zu_jin "1000-2000" and
                    // fang_xing "2" give " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0
                    // and fa_bu_yong_hu_id = N and zu_jin > 1000 and zu_jin < 2000 and shi = 2".
                    if (zu_jin != "0") //租金
                    {
                        // The bounds are exclusive on both ends, so a listing priced exactly at
                        // the low or high value is not matched.
                        fu_zhu_sql += fu_zhu_sql2 + " and zu_jin > " + zu_jin.Split('-')[0] + " and zu_jin < " + zu_jin.Split('-')[1];
                        fu_zhu_sql2 = "";
                    };
                    if (fang_xing != "0")    //房型
                    {
                        // The value 6 matches six or more rooms (shi >= 6). Every other value
                        // matches exactly.
                        if (fang_xing == "6")
                        {
                            fu_zhu_sql += fu_zhu_sql2 + " and shi >= " + fang_xing;
                        }
                        else
                        {
                            fu_zhu_sql += fu_zhu_sql2 + " and shi = " + fang_xing;
                        }
                        fu_zhu_sql2 = "";
                    };
                    if (shou_jia != "0") //售价
                    {
                        fu_zhu_sql += fu_zhu_sql2 + " and shou_jia > " + shou_jia.Split('-')[0] + " and shou_jia < " + shou_jia.Split('-')[1];
                        fu_zhu_sql2 = "";
                    };
                    if (guan_jian_ci != "0")
                    {
                        // Single quotes in the keyword are doubled so the text stays inside its
                        // SQL string literal. The keyword is matched against both biao_ti and
                        // nei_rong.
                        fu_zhu_sql += fu_zhu_sql2 + " and (biao_ti like '%" + guan_jian_ci.Replace("'", "''") + "%' or nei_rong like '%" + guan_jian_ci.Replace("'", "''") + "%')";
                        fu_zhu_sql2 = "";
                    }
                    // When no filter applied, the bare category prefix becomes the whole where
                    // clause.
                    if (fu_zhu_sql == "") { fu_zhu_sql = fu_zhu_sql2; };
                    //===显示左侧块

                    string you_xian_chuang_kou2 = "";
                    //=== 优先加载的框框控件 == 起始小区
                    switch (yong_hu_lei_xing)
                    {
                        case ("1"):                    //房东
                            {
                                you_xian_chuang_kou2 = "ye_zhu_zuo.html";
                                break;
                            }
                        case ("2"):                    //经纪人
                            {
                                you_xian_chuang_kou2 = "jjr_zuo.html";
                                break;
                            }
                        case ("3"):                    //中介公司
                            {
                                you_xian_chuang_kou2 = "zhong_jie_zuo.html";
                                break;
                            }
                    }
                    //=== 优先加载的框框控件 == 终止小区
                    //=== 框框
                    string zuo_kuang_kuang = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", you_xian_chuang_kou2);
                    // Sub-templates are inserted before the replacements that follow, so
                    // placeholders inside them, such as {$xin_xi_fen_ye} or the button
                    // placeholders, are still filled later.
                    this.pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo_kuang_kuang);
                    //========================= 优先加载的框框控件 == 起始小区
                    string you_xian_chuang_kou = "";
                    //=== 加载默认子模块
                    you_xian_chuang_kou = "guang_li_chu_shou.html";
                    string you_kuang_kuang = fo.readOneFile(@"\mo_ban\yong_hu\you\", you_xian_chuang_kou);
                    this.pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", you_kuang_kuang);
                    //=== 将被加载的元素设置为不可点击
                    this.pageStr = pageStr.Replace(">管理出售</a>", "><strong>管理出售</strong></a>");
                    //========================= 优先加载的框框控件 == 终止小
                    #region 动部分类标签


                    string[] fen_lei_biao_qian = new string[3] { "普通出售", "推荐出售", "待上架" };          //分类标签
                    string[] fen_lei_dao_hang = new string[3] { "1", "2", "3" };                          //分类导航链接
                    string loop_end_string = "";                //标签组
                    string shu_liang = "0";                     //数量
                    // Builds three tabs, one per category. Each count query repeats that
                    // category's where condition but ignores the search filters, so a tab shows
                    // the user's whole total for it.
                    for (int i = 0; i < fen_lei_dao_hang.Length; i++)
                    {
                        switch (fen_lei_dao_hang[i])
                        {
                            case ("1"):
                                {
                                    int pu_tong_shu = 0;
                                    sql = "select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id;
                                    // ExecuteScalar is assigned straight to an int here, and the
                                    // helper is closed after each count.
                                    pu_tong_shu = er_shou_fang.OleDbHelper6.ExecuteScalar(sql);
                                    er_shou_fang.OleDbHelper6.Close();
                                    shu_liang = pu_tong_shu.ToString();
                                    break;
                                }
                            case ("2"):
                                {
                                    int tui_jian_shu = 0;
                                    sql = "select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id;
                                    tui_jian_shu = er_shou_fang.OleDbHelper6.ExecuteScalar(sql);
                                    er_shou_fang.OleDbHelper6.Close();
                                    shu_liang = tui_jian_shu.ToString();
                                    break;
                                }
                            case ("3"):
                                {
                                    int xia_jia_shu = 0;
                                    sql = "select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id;
                                    xia_jia_shu = er_shou_fang.OleDbHelper6.ExecuteScalar(sql);
                                    er_shou_fang.OleDbHelper6.Close();
                                    shu_liang = xia_jia_shu.ToString();
                                    break;
                                }
                        }

                        // The tab whose value equals the current fen_lei gets the bei_dian
                        // classes, and the others get dai_dian. Each link reloads the page with
                        // only fen_lei set.
                        if (fen_lei == fen_lei_dao_hang[i])
                        {
                            loop_end_string = loop_end_string + @"<div class=""f_b_f_y_bei_dian""><div class=""f_b_f_y_b_d_shang""><a href=""../../../../yong_hu/guang_li_chu_shou/?fen_lei=" + fen_lei_dao_hang[i] + @""">" + fen_lei_biao_qian[i] + @"(" + shu_liang + @")</a></div></div>";
                        }
                        else
                        {
                            loop_end_string = loop_end_string + @"<div class=""f_b_f_y_dai_dian""><div class=""f_b_f_y_d_d_shang""><a href=""../../../../yong_hu/guang_li_chu_shou/?fen_lei=" + fen_lei_dao_hang[i] + @""">" + fen_lei_biao_qian[i] + @"(" + shu_liang + @")</a></div></div>";
                        }
                    }
                    //===填充部落分类标签模块
                    this.pageStr = pageStr.Replace("{$ding_bu_fen_lei_biao_qian}", loop_end_string);
                    #endregion
                    //=== 读取条目信息
                    sql = "select top 666 id,biao_ti,xian_id,xiao_qu_ming,shi,ting,wei,mian_ji,shou_jia,biao_ti,fa_bu_shi_jian,liu_lan_ci_shu from [er_shou_fang]" + fu_zhu_sql + " order by id desc";
                    DataTable xin_xi_dt = er_shou_fang.OleDbHelper6.GetDataSet(sql).Tables[0];
                    //===设置分页功能
                    int he_ji = xin_xi_dt.Rows.Count;      //总合计
                    // Convert.ToInt32 of a null string gives 0, so dang_qian_ye is 0 when ye is
                    // absent. This raw value goes to fen_ye_lan, while the row window uses the
                    // defaulted value below.
                    int dang_qian_ye = Convert.ToInt32(sql = Request.QueryString["ye"]);   //当前页
                    // A missing, empty or "0" ye becomes page 1 for the row window.
                    if (sql == "" || sql == null || sql == "0") { sql = "1"; }; int ding_bu_dang_qian_ye = Convert.ToInt32(sql);//定部当前页   
                    int mei_ye_she_zhi_html_shu = 10;                                 //每页设置数量
                    // Index of the first row on this page. Example: page 3 with 10 per page starts
                    // at row 20.
                    int html_kai_shi_shu_zhi = (ding_bu_dang_qian_ye - 1) * mei_ye_she_zhi_html_shu;  //缓存文件开始下标

                    //===输出内容
                    //循环弹出标签
                    string ding_bu_xin_xi_fen_ye = "";                       //定部新信息分页
                    ding_bu_xin_xi_fen_ye += @"<table width=""100%"">";
                    int tu_pian_shu_liang = 0;
                    string gai_zhang_tu_pian = "";           //该帐号图片
                    int tx = 1;
                    // The loop ends at the smaller of start + 10 and the row count. Example: 25
                    // rows on page 3 shows rows 20..24. A start beyond the count shows no rows.
                    for (int ti = html_kai_shi_shu_zhi; ti < (html_kai_shi_shu_zhi + mei_ye_she_zhi_html_shu > xin_xi_dt.Rows.Count ? xin_xi_dt.Rows.Count : html_kai_shi_shu_zhi + mei_ye_she_zhi_html_shu); ti++)
                    {
                        if (ti == html_kai_shi_shu_zhi)
                        {
                            string biao_ti_2 = xin_xi_dt.Rows[ti]["biao_ti"].ToString();
                        }
                        //--- 图片图片
                        sql = "select wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_dt.Rows[ti]["id"].ToString();
                        DataTable shop_dt = esf_tu_pian.OleDbHelper12.GetDataSet(sql).Tables[0];
                        tu_pian_shu_liang = shop_dt.Rows.Count;
                        //=== 第1种情况
                        if (tu_pian_shu_liang > 1)
                        {
                            gai_zhang_tu_pian = @"../../esf/tu_pian" + shi_jian_mu_lu(shop_dt.Rows[0]["shi_jian"].ToString()) + shop_dt.Rows[0]["wen_jian_ming"].ToString();
                        }
                        else
                        {
                            gai_zhang_tu_pian = @"../../tu_pian/wu_tu.gif";
                        }
                        //=== 第2中情况
                        if (tu_pian_shu_liang > 0)
                        {
                            gai_zhang_tu_pian = @"../../esf/tu_pian" + shi_jian_mu_lu(shop_dt.Rows[0]["shi_jian"].ToString()) + shop_dt.Rows[0]["wen_jian_ming"].ToString();
                        }
                        else
                        {
                            gai_zhang_tu_pian = @"../../tu_pian/wu_tu.gif";
                        }
                        //---释放内存
                        shop_dt.Dispose();
                        esf_tu_pian.OleDbHelper12.Close();
                        ding_bu_xin_xi_fen_ye += @"<tr onmouseover=""className='A'"" onmouseout=""className='V'""><td>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_xin_xi_hang"">";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_zhan_shi_tu2"">";
                        ding_bu_xin_xi_fen_ye += @"<a href=" + gai_zhang_tu_pian + @" class=""preview"" width=""580"" height=""430"" target=""_blank""><img src=""" + gai_zhang_tu_pian + @""" ";
                        ding_bu_xin_xi_fen_ye += @"align='center' width=""70"" height=""60"" border=""0""></a></div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_nei_rong2"">";
                        // The detail link is built from shi_jian_mu_lu of fa_bu_shi_jian, then the
                        // id and ".html". The visible title is cut by ti_qu_zi_fu to 19, while the
                        // title attribute keeps the full text.
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_n_r_shang""><a target=""_blank"" href=""/esf" + shi_jian_mu_lu(xin_xi_dt.Rows[ti]["fa_bu_shi_jian"].ToString()) + xin_xi_dt.Rows[ti]["id"].ToString() + @".html"" title=""" + xin_xi_dt.Rows[ti]["biao_ti"].ToString() + @""">" + ti_qu_zi_fu(xin_xi_dt.Rows[ti]["biao_ti"].ToString(), 19) + @"</a></div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_n_r_zhong""><a target=""_blank"" href=""/esf" + shi_jian_mu_lu(xin_xi_dt.Rows[ti]["fa_bu_shi_jian"].ToString()) + xin_xi_dt.Rows[ti]["id"].ToString() + @".html"">[" + get_cheng_shi_ming(xin_xi_dt.Rows[ti]["xian_id"].ToString()) + @"] " + xin_xi_dt.Rows[ti]["xiao_qu_ming"].ToString() + @"</a></div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_n_r_xia"">" + xin_xi_dt.Rows[ti]["shi"].ToString() + @"室" + xin_xi_dt.Rows[ti]["ting"].ToString() + @"厅" + xin_xi_dt.Rows[ti]["wei"].ToString() + @"卫   " + xin_xi_dt.Rows[ti]["mian_ji"].ToString() + @"㎡  " + xin_xi_dt.Rows[ti]["shou_jia"].ToString() + @"万</div>";
                        ding_bu_xin_xi_fen_ye += @"</div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_ren_qi"">" + xin_xi_dt.Rows[ti]["liu_lan_ci_shu"].ToString() + "</div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_gen_xin_shi_jian2"">" + xin_xi_dt.Rows[ti]["fa_bu_shi_jian"].ToString() + "</div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_xuan_zhe_kuang2"">";
                        // The edit and close links pass the current absolute URL as fan_hui_url.
                        ding_bu_xin_xi_fen_ye += ("<a href=\"../xiu_gai_chu_shou/?xin_xi_id=" + xin_xi_dt.Rows[ti]["id"].ToString() + "&fan_hui_url=" + Request.Url.AbsoluteUri + "\">修改</a> ");
                        ding_bu_xin_xi_fen_ye += (" <a href=\"../../../..//yong_hu/qi_ta/tian_jia_esf_cheng_jiao/?xin_xi_id=" + xin_xi_dt.Rows[ti]["id"].ToString() + "&fan_hui_url=" + Request.Url.AbsoluteUri + "\">成交</a>");
                        // Checkboxes are named xuan_ze1..xuan_ze10 and restart at 1 on every page.
                        // The bulk actions read exactly these ten names and use each one's value
                        // as a listing id.
                        ding_bu_xin_xi_fen_ye += (@"<input name=""xuan_ze" + tx.ToString() + @""" type=""checkbox"" id=""xuan_ze" + tx.ToString() + @""" value=""" + xin_xi_dt.Rows[ti]["id"].ToString() + @""" />");
                        ding_bu_xin_xi_fen_ye += @"</div>";
                        ding_bu_xin_xi_fen_ye += @"<div class=""fygl_x_x_h_ge""></div>";
                        ding_bu_xin_xi_fen_ye += @"</div>";
                        tx++;
                        ding_bu_xin_xi_fen_ye += @"</td></tr>";
                    }
                    //--- 释放内存
                    xin_xi_dt.Dispose();
                    er_shou_fang.OleDbHelper6.Close();
                    //--- 尾部
                    ding_bu_xin_xi_fen_ye += @"</table>";
                    //--- 分页部分
                    if (he_ji > mei_ye_she_zhi_html_shu)
                    {
                        ding_bu_xin_xi_fen_ye += @"<div class=""l_b_h_fen_ye"">";
                        ding_bu_xin_xi_fen_ye += fen_ye_lan(dang_qian_ye, mei_ye_she_zhi_html_shu, he_ji, zhi_zuo_url("ye", @"{$di_ji_ye}"), 7);
                        ding_bu_xin_xi_fen_ye += @"</div>";
                    }
                    //--- 替换输出
                    this.pageStr = pageStr.Replace("{$xin_xi_fen_ye}", ding_bu_xin_xi_fen_ye);
                    //===操作按钮
                    #region 屏蔽元素                    

                    //==== 如果有推荐的话
                    string shi_fou_xian_shi_tui_jian = "";
                    // No recommend button appears in category 3. Elsewhere the button starts
                    // disabled and is enabled only while the role's limit is above the user's used
                    // count. Example: a limit of 3 with 3 used leaves it disabled.
                    if (fen_lei != "3")
                    {
                        // Reads row id 1 of the table named by ren_wu_ming. With an unmatched role
                        // that name is empty.
                        sql = @"select tui_jian_chu_shou from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                        System.Data.OleDb.OleDbDataReader rs_zu_du3 = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                        rs_zu_du3.Read();
                        string quan_xian_tui_jian_chu_shou = rs_zu_du3["tui_jian_chu_shou"].ToString();
                        rs_zu_du3.Close(); rs_zu_du3.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                        if (quan_xian_tui_jian_chu_shou == "") { quan_xian_tui_jian_chu_shou = "0"; }; if (tui_jian_chu_shou == "") { tui_jian_chu_shou = "0"; };
                        shi_fou_xian_shi_tui_jian = "<input title=\"选中推荐\" type=\"button\" value=\"选中推荐\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return tui_jian();\">";
                        if (Convert.ToInt32(quan_xian_tui_jian_chu_shou) > Convert.ToInt32(tui_jian_chu_shou))
                        {
                            shi_fou_xian_shi_tui_jian = "<input title=\"选中推荐\" type=\"button\" value=\"选中推荐\" class=\"lv_an_niu\" onClick=\"return tui_jian();\">";
                        }
                        // In category 2, an unrecommend button always replaces the recommend one,
                        // whatever the quota.
                        if (fen_lei == "2")
                        {
                            shi_fou_xian_shi_tui_jian = "<input title=\"取消推荐\" type=\"button\" value=\"取消推荐\" class=\"lv_an_niu\" onClick=\"return qu_xiao_tui_jian();\">";
                        }
                    }
                    //--- 从全局替换里面包含这个一个标签 
                    this.pageStr = pageStr.Replace("{$tui_jian_an_niu}", shi_fou_xian_shi_tui_jian);

                    //==== 刷新按钮
                    string shi_fou_xian_shi_shua_xin = "";
                    // Showing the refresh button also runs the daily reset. Merely viewing the
                    // page on a new day writes shua_xin = 0 and the new day number to yong_hu.
                    if (fen_lei != "3")
                    {

                        sql = @"select shua_xin from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                        System.Data.OleDb.OleDbDataReader rs_zu_du2 = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                        rs_zu_du2.Read();
                        string quan_xian_shua_xin = rs_zu_du2["shua_xin"].ToString();
                        rs_zu_du2.Close(); rs_zu_du2.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                        //==== 如果不是同一天要重置刷新次数
                        int jin_tian = s_time.DayOfYear;
                        // Example: stored "45" and today day 46 cause a reset. The row is then
                        // read again so the quota check below uses the new values.
                        if (jin_tian.ToString() != shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian)
                        {
                            sql = "update [yong_hu] set shua_xin = '0',shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = '" + s_time.DayOfYear.ToString() + "' where id = " + yong_hu_id;
                            yong_hu.OleDbHelper5.ExecuteCmd(sql);
                            yong_hu.OleDbHelper5.Close();
                        }
                        //==== 再次查询一遍
                        sql = "select id,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian from [yong_hu] where id = " + yong_hu_id;
                        rs_zu_du = yong_hu.OleDbHelper5.GetDataReader(sql);
                        if (rs_zu_du.Read())
                        {
                            shua_xin = rs_zu_du["shua_xin"].ToString();
                            shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = rs_zu_du["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
                        }
                        rs_zu_du.Close(); rs_zu_du.Dispose(); yong_hu.OleDbHelper5.Close();
                        if (quan_xian_shua_xin == "") { quan_xian_shua_xin = "0"; }; if (shua_xin == "") { shua_xin = "0"; };
                        shi_fou_xian_shi_shua_xin = "<input title=\"刷新房源\" type=\"button\" value=\"刷新房源\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return shua_xin();\">";
                        // The button is enabled only while the role's daily limit is strictly
                        // greater than the refreshes used today.
                        if (Convert.ToInt32(quan_xian_shua_xin) > Convert.ToInt32(shua_xin))
                        {
                            shi_fou_xian_shi_shua_xin = "<input title=\"刷新房源\" type=\"button\" value=\"刷新房源\" class=\"lv_an_niu\" onClick=\"return shua_xin();\">";
                        }
                    }
                    //--- 从全局替换里面包含这个一个标签 
                    this.pageStr = pageStr.Replace("{$shua_xin_an_niu}", shi_fou_xian_shi_shua_xin);


                    //==== 上架或下架按钮
                    string shi_fou_xian_shi_shang_jia = "";
                    // Category 3 shows a shang_jia button gated by the shang_jia_chu_shou quota.
                    // All other categories show an always-enabled xia_jia button.
                    if (fen_lei == "3")
                    {

                        sql = @"select shang_jia_chu_shou from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                        System.Data.OleDb.OleDbDataReader rs_zu_du4 = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                        rs_zu_du4.Read();
                        string quan_xian_shang_jia_chu_shou = rs_zu_du4["shang_jia_chu_shou"].ToString();
                        rs_zu_du4.Close(); rs_zu_du4.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                        if (quan_xian_shang_jia_chu_shou == "") { quan_xian_shang_jia_chu_shou = "0"; }; if (shang_jia_chu_shou == "") { shang_jia_chu_shou = "0"; };
                        shi_fou_xian_shi_shang_jia = "<input title=\"上  架\" type=\"button\" value=\"上  架\" class=\"lv_an_niu\" disabled=\"true\" onClick=\"return shang_jia();\">";
                        if (Convert.ToInt32(quan_xian_shang_jia_chu_shou) > Convert.ToInt32(shang_jia_chu_shou))
                        {
                            shi_fou_xian_shi_shang_jia = "<input title=\"上  架\" type=\"button\" value=\"上  架\" class=\"lv_an_niu\" onClick=\"return shang_jia();\">";
                        }
                    }
                    else
                    {
                        shi_fou_xian_shi_shang_jia = "<input title=\"下  架\" type=\"button\" value=\"下  架\" class=\"lv_an_niu\" onClick=\"return xia_jia();\">";
                    }
                    //--- 从全局替换里面包含这个一个标签 
                    this.pageStr = pageStr.Replace("{$shang_jia_an_niu}", shi_fou_xian_shi_shang_jia);

                    //======================================================================================================================
                    //--- 置空文字链接行和图片链接行
                    this.pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                    this.pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                    //--- 随机关键词屏蔽字段                                
                    this.pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                    //--- 字段替换
                    this.pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                    this.pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                    #endregion
                    break;
                }
            case ("sou_suo"):                   //搜索后返回页面
                {
                    // The form values are URL-encoded with the request's own encoding and passed
                    // on as query parameters. fen_lei is not included, so the reloaded page
                    // defaults to category 1.
                    string ret_url = "?guan_jian_ci2=" + HttpUtility.UrlEncode(Request.Form["guan_jian_ci2"], Request.ContentEncoding) + "&shou_jia=" + HttpUtility.UrlEncode(Request.Form["shou_jia"], Request.ContentEncoding) + "&fang_xing=" + HttpUtility.UrlEncode(Request.Form["fang_xing"], Request.ContentEncoding) + "&zu_jin=" + HttpUtility.UrlEncode(Request.Form["zu_jin"], Request.ContentEncoding);
                    return "<meta http-equiv=refresh content='0;URL=" + ret_url + "'>";
                }
            case ("shang_chu"):                   //放入回收站
                {
                    // Every bulk case builds one statement. The first selected id adds "where
                    // fa_bu_yong_hu_id = N and (id = x", later ids add " or id = y", and the
                    // closing parenthesis is added only when the statement runs.
                    sql = "update [er_shou_fang] set shi_fou_shang_chu = '1'";
                    // Reads the ten checkbox names from the rendered page. A box that is missing,
                    // unchecked or not numeric gives "0" and is skipped.
                    for (int i = 0; i < 10; i++)
                    {
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    // With nothing selected no SQL runs, and the alert reports 0.
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功将" + bao_cun_shu_liang.ToString() + "条信息放入回收站(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("tui_jian"):                   //推荐出售
                {
                    //--- 获取当前的总推荐数量 
                    sql = @"select tui_jian_chu_shou from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                    System.Data.OleDb.OleDbDataReader rs_zu_du3 = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    rs_zu_du3.Read();
                    string quan_xian_tui_jian_chu_shou = rs_zu_du3["tui_jian_chu_shou"].ToString();
                    rs_zu_du3.Close(); rs_zu_du3.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    if (quan_xian_tui_jian_chu_shou == "") { quan_xian_tui_jian_chu_shou = "0"; }; if (tui_jian_chu_shou == "") { tui_jian_chu_shou = "0"; };
                    //--- 如果当前推荐数小于
                    int hui_fu_tiao_shu = 0;
                    // The remaining quota is the role limit minus the used count, or 0 when the
                    // limit is not higher. Example: a limit of 5 with 3 used allows 2, so a third
                    // checked box is ignored.
                    if (Convert.ToInt32(quan_xian_tui_jian_chu_shou) > Convert.ToInt32(tui_jian_chu_shou))
                    {
                        hui_fu_tiao_shu = Convert.ToInt32(quan_xian_tui_jian_chu_shou) - Convert.ToInt32(tui_jian_chu_shou);
                    }
                    //--- 循环SQL
                    sql = String.Format("update [er_shou_fang] set tui_jian = '1',fang_yuan_fen_lei = '1',tui_jian_shi_jian = '{0}'", s_time.ToString());
                    for (int i = 0; i < 10; i++)
                    {     //如果已经达到就跳出
                        // Checked before each box. With no quota left the loop exits at once,
                        // nothing is updated, and the used count is rewritten unchanged.
                        if (hui_fu_tiao_shu == bao_cun_shu_liang) { break; };
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    // Adds the number actually recommended to the stored count. That count is not
                    // lowered anywhere in the shown code, including qu_xiao_tui_jian.
                    sql = "update [yong_hu] set tui_jian_chu_shou = '" + (bao_cun_shu_liang + Convert.ToInt32(tui_jian_chu_shou)).ToString() + "' where id = " + yong_hu_id;
                    yong_hu.OleDbHelper5.ExecuteCmd(sql);
                    yong_hu.OleDbHelper5.Close();
                    return "<script> alert('成功推荐" + bao_cun_shu_liang.ToString() + "条房源(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("qu_xiao_tui_jian"):                   //取消推荐
                {
                    // Removing a recommendation resets fang_yuan_fen_lei to the role's qx_fen_lei.
                    // That value is empty for unmatched roles.
                    sql = "update [er_shou_fang] set tui_jian = '0',fang_yuan_fen_lei = '" + qx_fen_lei + "'";
                    for (int i = 0; i < 10; i++)
                    {
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功取消推荐" + bao_cun_shu_liang.ToString() + "条房源(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("shua_xin"):                   //刷新
                {
                    //--- 获取允许的刷新数量 
                    int hui_fu_tiao_shu = 0;
                    sql = @"select shua_xin from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                    System.Data.OleDb.OleDbDataReader rs_zu_du3 = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    rs_zu_du3.Read();
                    string quan_xian_shua_xin = rs_zu_du3["shua_xin"].ToString();
                    rs_zu_du3.Close(); rs_zu_du3.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    //==== 如果不是同一天要重置刷新次数
                    int shua_jin_tian = s_time.DayOfYear;
                    // Same daily reset as the render path, so a refresh posted on a new day counts
                    // against a fresh allowance.
                    if (shua_jin_tian.ToString() != shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian)   //如果上次时间与当前时间不相符就进行刷新
                    {
                        sql = "update [yong_hu] set shua_xin = '0',shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = '" + s_time.DayOfYear.ToString() + "' where id = " + yong_hu_id;
                        yong_hu.OleDbHelper5.ExecuteCmd(sql);
                        yong_hu.OleDbHelper5.Close();
                    }
                    sql = "select id,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian from [yong_hu] where id = " + yong_hu_id;
                    rs_zu_du = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (rs_zu_du.Read())
                    {
                        shua_xin = rs_zu_du["shua_xin"].ToString();
                        shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = rs_zu_du["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
                    }
                    rs_zu_du.Close(); rs_zu_du.Dispose(); yong_hu.OleDbHelper5.Close();
                    if (quan_xian_shua_xin == "") { quan_xian_shua_xin = "0"; }; if (shua_xin == "") { shua_xin = "0"; };                    
                    // Example: an allowance of 10 with 8 used today leaves 2 refreshes. The loop
                    // then updates at most 2 of the checked listings.
                    if (Convert.ToInt32(quan_xian_shua_xin) > Convert.ToInt32(shua_xin))
                    {                        
                        hui_fu_tiao_shu = Convert.ToInt32(quan_xian_shua_xin) - Convert.ToInt32(shua_xin);
                    }
                    //--- 循环SQL
                    sql = String.Format("update [er_shou_fang] set fa_bu_shi_jian = '{0}'", s_time.ToString());
                    for (int i = 0; i < 10; i++)
                    {
                        //如果已经达到就跳出
                        if (hui_fu_tiao_shu == bao_cun_shu_liang) { break; };
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    // The used refresh count grows by the number actually refreshed.
                    sql = "update [yong_hu] set shua_xin = '" + (bao_cun_shu_liang + Convert.ToInt32(shua_xin)).ToString() + "' where id = " + yong_hu_id;
                    yong_hu.OleDbHelper5.ExecuteCmd(sql);
                    yong_hu.OleDbHelper5.Close();
                    return "<script> alert('恭喜您成功刷新" + bao_cun_shu_liang.ToString() + "条房源(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("xia_jia"):                   //下架
                {
                    // Sets shi_fou_cheng_jiao to 3, which moves the listings into the category-3
                    // tab. No quota is checked.
                    sql = "update [er_shou_fang] set shi_fou_cheng_jiao = '3'";
                    for (int i = 0; i < 10; i++)
                    {
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    return "<script> alert('成功下架" + bao_cun_shu_liang.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("shang_jia"):                   //上架
                {
                    //--- 获取允许的上架数量 
                    sql = @"select shang_jia_chu_shou from [" + ren_wu_ming + @"] where id = 1 order by id desc";
                    // Reuses rs_zu_du for the permission read. It was closed earlier in the
                    // method.
                    rs_zu_du = yong_hu_quan_xian.OleDbHelper16.GetDataReader(sql);
                    rs_zu_du.Read();
                    string quan_xian_shang_jia_chu_shou = rs_zu_du["shang_jia_chu_shou"].ToString();
                    rs_zu_du.Close(); rs_zu_du.Dispose(); yong_hu_quan_xian.OleDbHelper16.Close();
                    if (quan_xian_shang_jia_chu_shou == "") { quan_xian_shang_jia_chu_shou = "0"; }; if (shang_jia_chu_shou == "") { shang_jia_chu_shou = "0"; };
                    //--- 如果当前上架数小于
                    int hui_fu_tiao_shu = 0;
                    // The shang_jia allowance is worked out like the recommend quota: the role
                    // limit minus the user's used shang_jia_chu_shou.
                    if (Convert.ToInt32(quan_xian_shang_jia_chu_shou) > Convert.ToInt32(shang_jia_chu_shou))
                    {
                        hui_fu_tiao_shu = Convert.ToInt32(quan_xian_shang_jia_chu_shou) - Convert.ToInt32(shang_jia_chu_shou);
                    }
                    //--- 循环SQL
                    sql = "update [er_shou_fang] set shi_fou_cheng_jiao = '0'";
                    for (int i = 0; i < 10; i++)
                    {     //如果已经达到就跳出
                        if (hui_fu_tiao_shu == bao_cun_shu_liang) { break; };
                        xuan_ze = Request.Form["xuan_ze" + (i + 1)]; if (xuan_ze == "" || xuan_ze == null) { xuan_ze = "0"; };
                        xuan_ze = an_quan_id(xuan_ze);
                        if (xuan_ze != "0")
                        {
                            bao_cun_shu_liang++;
                            if (bao_cun_shu_liang == 1)
                            {
                                sql = sql + " where fa_bu_yong_hu_id = " + yong_hu_id + " and (id = " + xuan_ze;
                            }
                            else
                            {
                                sql = sql + " or id = " + xuan_ze;
                            }
                        }
                    }
                    if (bao_cun_shu_liang != 0)
                    {
                        er_shou_fang.OleDbHelper6.ExecuteCmd(sql + ")");
                        er_shou_fang.OleDbHelper6.Close();
                    }
                    // The used count grows by the number actually moved. Nothing in the shown code
                    // decreases it.
                    sql = "update [yong_hu] set shang_jia_chu_shou = '" + (bao_cun_shu_liang + Convert.ToInt32(shang_jia_chu_shou)).ToString() + "' where id = " + yong_hu_id;
                    yong_hu.OleDbHelper5.ExecuteCmd(sql);
                    yong_hu.OleDbHelper5.Close();
                    return "<script> alert('成功上架" + bao_cun_shu_liang.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
                }
            case ("cheng_jiao"):                   //成交
                {
                    // A single id comes from the query string, not from the checkboxes. A missing
                    // or non-numeric value gives "0".
                    string ding_bu_xin_xi_bian_hao = an_quan_id(Request.QueryString["xin_xi_id"]);
                    //---如果成交
                    sql = "update [er_shou_fang] set shi_fou_cheng_jiao = '1',cheng_jiao_shi_jian = '" + s_time.ToString() + "' where id = " + ding_bu_xin_xi_bian_hao + " and fa_bu_yong_hu_id = " + yong_hu_id;
                    er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                    er_shou_fang.OleDbHelper6.Close();
                    // The alert always reports one listing, whether or not a row was matched.
                    return "<script> alert('有1条房源被您设为成交房源(*^__^*)'); </script>" + tiao_zhuan();
                }
        }
        // Reached only by the "" case or by an unmatched action, since every other case returns
        // early.
        return this.pageStr;
    }

    //只保留数字ID，非数字按未选择处理
    private static string an_quan_id(string zhi)
    {
        // Example: "007" returns "7", while "-3", "abc" and null return "0". A real id of 0 also
        // returns "0", which callers treat as not selected.
        int id;
        if (zhi == null || !int.TryParse(zhi, out id) || id < 0) { return "0"; }
        return id.ToString();
    }

    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string from the filter fields that guang_li_chu_shou set, so it must be
        // called after that branch has assigned them.
        string temp = "?";
        //---遍历参数
        string fu_hao = "";      //分割符号,并且还是一个标记位置
        // Every filter that is not the one named by dang_qian_biao_qian and is not "0" is kept.
        // The named parameter is then added at the end with the new value zhi.
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0") { temp = temp + fu_hao + "zu_jin=" + zu_jin; fu_hao = "&"; }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0") { temp = temp + fu_hao + "fang_xing=" + fang_xing; fu_hao = "&"; }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0") { temp = temp + fu_hao + "shou_jia=" + shou_jia; fu_hao = "&"; }
        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0") { temp = temp + fu_hao + "guan_jian_ci2=" + guan_jian_ci; fu_hao = "&"; }
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0") { temp = temp + fu_hao + "fen_lei=" + fen_lei; fu_hao = "&"; }
        // Example: with dang_qian_biao_qian "ye", zhi "{$di_ji_ye}", fang_xing "2", fen_lei "1"
        // and the other filters "0", the result is "?fang_xing=2&fen_lei=1&ye={$di_ji_ye}".
        if (dang_qian_biao_qian == "ye") { temp = temp + fu_hao + "ye=" + zhi; fu_hao = "&"; };
        if (dang_qian_biao_qian == "zu_jin") { temp = temp + fu_hao + "zu_jin=" + zhi; fu_hao = "&"; };
        if (dang_qian_biao_qian == "fang_xing") { temp = temp + fu_hao + "fang_xing=" + zhi; fu_hao = "&"; };
        if (dang_qian_biao_qian == "shou_jia") { temp = temp + fu_hao + "shou_jia=" + zhi; fu_hao = "&"; };
        if (dang_qian_biao_qian == "guan_jian_ci2") { temp = temp + fu_hao + "guan_jian_ci2=" + zhi; fu_hao = "&"; };
        return temp;
    }
}
