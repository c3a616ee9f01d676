/*
 * Serves one user's page, identified by the id query value, either from a cached HTML file or by
 * rebuilding it from templates and database rows. zhu_kong is the entry point: it works out a
 * cache file name from the request URL, checks that file's age through the helpers, and calls
 * er_shou_fang only when a rebuild is due. er_shou_fang joins three template files, reads the
 * query string, and runs its database queries in a fixed order. Each query fills {$...}
 * placeholders in the shared pageStr field, and the last step updates the user's click counters.
 * The fo file helper is also shared between the two methods.
 */
using System;
using System.Web;

/// <summary>
/// Implementing IRequiresSessionState is the ASP.NET marker that gives this handler read and write
/// access to session state during the request.
/// </summary>
public class dp_bo_ke_Default : PublicClass, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// These are the backing fields for the public properties below. er_shou_fang fills most of
    /// them from the query string, and fills cheng_shi, wang_zhan_ming and xian_ming from database
    /// rows.
    /// </summary>
    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _biao_ti;
    private string _shuo_ming;
    private int _fang_shi;
    private string _cheng_shi;
    private string _xian_ming;
    private string _zhen_ming;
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
    private string _yong_hu_id;
    private string _xiang_xi_ci;
    private string _guan_jian_ci;

    public string wang_zhan_ming { get { return _wang_zhan_ming; } set { _wang_zhan_ming = value; } }
    public string ping_dao_ming { get { return _ping_dao_ming; } set { _ping_dao_ming = value; } }
    public string biao_ti { get { return _biao_ti; } set { _biao_ti = value; } }
    public string shuo_ming { get { return _shuo_ming; } set { _shuo_ming = value; } }
    public int fang_shi { get { return _fang_shi; } set { _fang_shi = value; } }
    public string cheng_shi { get { return _cheng_shi; } set { _cheng_shi = value; } }
    public string xian_ming { get { return _xian_ming; } set { _xian_ming = value; } }
    public string zhen_ming { get { return _zhen_ming; } set { _zhen_ming = value; } }
    public int xian_lu { get { return _xian_lu; } set { _xian_lu = value; } }
    public int zhan_tai { get { return _zhan_tai; } set { _zhan_tai = value; } }
    public int ye { get { return _ye; } set { _ye = value; } }
    public string zu_jin { get { return _zu_jin; } set { _zu_jin = value; } }
    public string yong_tu { get { return _yong_tu; } set { _yong_tu = value; } }
    public string zhuang_xiu { get { return _zhuang_xiu; } set { _zhuang_xiu = value; } }
    public string fang_xing { get { return _fang_xing; } set { _fang_xing = value; } }
    public string zong_jia { get { return _zong_jia; } set { _zong_jia = value; } }
    public string mian_ji { get { return _mian_ji; } set { _mian_ji = value; } }
    public string pai_xu { get { return _pai_xu; } set { _pai_xu = value; } }
    public string te_se_wei_zhi { get { return _te_se_wei_zhi; } set { _te_se_wei_zhi = value; } }
    public string xiao_qu { get { return _xiao_qu; } set { _xiao_qu = value; } }
    public string zhuang_kuang { get { return _zhuang_kuang; } set { _zhuang_kuang = value; } }
    public string fang_yuan_fen_lei { get { return _fang_yuan_fen_lei; } set { _fang_yuan_fen_lei = value; } }
    public string yong_hu_id { get { return _yong_hu_id; } set { _yong_hu_id = value; } }
    public string xiang_xi_ci { get { return _xiang_xi_ci; } set { _xiang_xi_ci = value; } }
    public string guan_jian_ci { get { return _guan_jian_ci; } set { _guan_jian_ci = value; } }

    /// <summary>
    /// Returns the page markup. A cached file is reused while it is inside the freshness window;
    /// otherwise the page is rebuilt by er_shou_fang, saved, and returned. The fang_dao_ban output
    /// is appended after the cache write or read, so it never goes into the cached file and is
    /// added fresh on every response.
    /// </summary>
    public string zhu_kong() {
        // The cache key is the part of the URL after ".aspx?". It is found by swapping that marker
        // for '*' and taking the second split piece; for example ".../Default.aspx?id=12" gives
        // "id=12", which then passes through liu_zi_mu_he_shu_zi. A URL without ".aspx?" uses the
        // key "Default".
        string 页面名字 = Request.Url.AbsoluteUri; if (页面名字.Replace(".aspx?", "*") != 页面名字) { 页面名字 = 页面名字.Replace(".aspx?", "*").Split('*')[1];页面名字 = liu_zi_mu_he_shu_zi(页面名字); } else { 页面名字 = "Default"; }
        // gen_xin_txt must supply at least two entries that Convert.ToInt32 can parse, or this
        // line throws. The first entry sets the width of the freshness window below, and the
        // second is passed to both the cleanup call and xiu_gai_duo_jiu.
        string[] 截取字符串 = gen_xin_txt; int 缓存秒 = Convert.ToInt32(截取字符串[0]); int 缓存天 = Convert.ToInt32(截取字符串[1]);
        // The cleanup runs on every request before the freshness test, against the same folder
        // that holds the cache file.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(缓存秒, 缓存天, "\\dp\\bk\\huan_cun\\");
        // This folder has to match the one given to the cleanup call so that both helpers act on
        // the same files.
        string 文件夹 = "\\dp\\bk\\huan_cun\\"; string 文件名 = 页面名字 + ".html";
        // The window accepts any difference d from -(n-1) to n-1, where n is the first gen_xin_txt
        // entry. With n = 5, d = 3 reuses the file and d = 5 or -5 forces a rebuild. With n = 1
        // only d = 0 passes. With n = 0 the upper bound is -1 and the lower bound is 1, so every d
        // triggers a rebuild.
        int 缓存差 = xiu_gai_duo_jiu(缓存天, 文件夹 + 文件名); int 缓存差取反 = (缓存秒 - 1); int 缓存差取反相反数 = -(缓存秒 - 1); if (缓存秒 == 1) 缓存差取反相反数 = 0;
        // A failed write is ignored, so the freshly built page is still returned; the next request
        // simply rebuilds again. The early "no such user" script from er_shou_fang is also written
        // to the cache like any other page.
        if (缓存差 > 缓存差取反 || 缓存差 < 缓存差取反相反数) { pageStr = er_shou_fang(); try { fo.writeOneFile(文件夹, 文件名, pageStr); } catch (Exception) { } }
        else { pageStr = fo.readOneFile(文件夹, 文件名); }
        return pageStr + fang_dao_ban("no", "yes");
    }
    public dp_bo_ke_Default() { }
    /// <summary>
    /// Builds the full page into pageStr and returns it. Queries run one at a time: the site
    /// settings row, the user row, ads, recommended listings, the user's listings, and popular
    /// listings. Each listing query also opens a second reader for one picture per row. The method
    /// ends with the click-counter update, so that update happens only on rebuilds, never on cache
    /// hits.
    /// </summary>
    public string er_shou_fang() {
        // The page is the concatenation of the tou.html, dp_bo_ke.html and wei.html templates, so
        // placeholders in any of the three are replaced by the steps below.
        pageStr = fo.readOneFile("\\mo_ban\\dian_pu\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\dian_pu\\", "dp_bo_ke.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        string s;

        // An empty or missing value becomes "0". Convert.ToInt32 throws FormatException on any
        // other non-numeric text, which ends the request.
        s = Request.QueryString["fang_shi"]; if (s == "" || s == null) s = "0";
        fang_shi = Convert.ToInt32(s);

        s = Request.QueryString["xian_lu"]; if (s == "" || s == null) s = "0";
        xian_lu = Convert.ToInt32(s);

        s = Request.QueryString["zhan_tai"]; if (s == "" || s == null) s = "0";
        zhan_tai = Convert.ToInt32(s);

        // ye is the one numeric parameter that defaults to "1" instead of "0".
        s = Request.QueryString["ye"]; if (s == "" || s == null) s = "1";
        ye = Convert.ToInt32(s);

        // The remaining filter parameters are stored as raw strings, with an empty or missing
        // value replaced by "0"; no parsing is done here.
        s = Request.QueryString["zu_jin"]; if (s == "" || s == null) s = "0";
        zu_jin = s;

        s = Request.QueryString["yong_tu"]; if (s == "" || s == null) s = "0";
        yong_tu = s;

        s = Request.QueryString["zhuang_xiu"]; if (s == "" || s == null) s = "0";
        zhuang_xiu = s;

        s = Request.QueryString["fang_xing"]; if (s == "" || s == null) s = "0";
        fang_xing = s;

        s = Request.QueryString["zong_jia"]; if (s == "" || s == null) s = "0";
        zong_jia = s;

        s = Request.QueryString["mian_ji"]; if (s == "" || s == null) s = "0";
        mian_ji = s;

        s = Request.QueryString["pai_xu"]; if (s == "" || s == null) s = "0";
        pai_xu = s;

        s = Request.QueryString["te_se_wei_zhi"]; if (s == "" || s == null) s = "0";
        te_se_wei_zhi = s;

        s = Request.QueryString["xiao_qu"]; if (s == "" || s == null) s = "0";
        xiao_qu = s;

        s = Request.QueryString["zhuang_kuang"]; if (s == "" || s == null) s = "0";
        zhuang_kuang = s;

        s = Request.QueryString["fang_yuan_fen_lei"]; if (s == "" || s == null) s = "0";
        fang_yuan_fen_lei = s;

        // The id must parse as an int, so "abc" becomes "0" while "12" is kept. int.TryParse also
        // accepts a sign and surrounding whitespace, and the string is kept exactly as sent.
        // yong_hu_id is built into SQL text by concatenation in every query below.
        s = Request.QueryString["id"]; if (s == "" || s == null) s = "0";
        int 数字id; if (!int.TryParse(s, out 数字id)) s = "0";
        yong_hu_id = s;

        s = Request.QueryString["guan_jian_ci"]; if (s == "" || s == null) s = "0";
        guan_jian_ci = s;

        int i;
        DateTime 现在时间 = DateTime.Now;
        string sql, s2;

        #region //访问数据库 顶部域名信息（链接地址、客服QQ等等）;
        // Reads the single site settings row with id 1, which fills the header and footer
        // placeholders.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

        System.Data.OleDb.OleDbDataReader dr2 = guang_li_yuan.OleDbHelper2.GetDataReader(sql); //根据SQL得到一个只读数据集
        // The row with id 1 must exist, because the result of Read is not checked before the
        // columns are read.
        dr2.Read();

        // cheng_shi is kept on the property because it is reused later for {$gong_si_qu_yu} and
        // for the keyword text.
        cheng_shi = huan_yuan_te_shu_fu_hao(dr2["gong_si_qu_yu"].ToString());
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr2["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao((dr2["di_zhi"].ToString())));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao((dr2["dian_hua1"].ToString())));
        // The " - " separator is added even when dian_hua2 is empty. The same applies to dian_hua3
        // on the next line.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao((dr2["dian_hua2"].ToString())));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao((dr2["dian_hua3"].ToString())));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao((dr2["you_xiang"].ToString())));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao((dr2["bie_an"].ToString())));
        // wang_zhan_ming is stored first because the chat-link markup below uses it for the alt
        // and title text.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao((dr2["wan_zhan_ming"].ToString()));
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr2["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao((dr2["tong_ji_dai_ma"].ToString())));
        //QQ
        if (dr2["qq1"].ToString() != "") { pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"); } else { pageStr = pageStr.Replace("{$qq1}", ""); }
        // Each of qq1 to qq3 becomes link markup when it is non-empty and an empty string
        // otherwise, so no raw {$qqN} token is left in the page.
        if (dr2["qq2"].ToString() != "") { pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"); } else { pageStr = pageStr.Replace("{$qq2}", ""); }
        if (dr2["qq3"].ToString() != "") { pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr2["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr2["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>"); } else { pageStr = pageStr.Replace("{$qq3}", ""); }
        //服务范围
        s = ""; if (dr2["fu_wu_fan_wei"].ToString() != "") { s = "<div class=\"di_nei_rong\">服务范围：" + dr2["fu_wu_fan_wei"].ToString() + "</div>"; }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", s);

        // The reader and the helper's connection are closed before the next helper is used.
        dr2.Close(); dr2.Dispose(); guang_li_yuan.OleDbHelper2.Close();
        #endregion

        #region //访问数据库 用 户 列 表;
        // All 24 locals are assigned from the user row, or the method returns first, so the empty
        // initial values only satisfy definite assignment. The names do not match their columns:
        // 用户名 holds yong_hu_lei_xing, 用户城市 holds xian_id, and 用户县市 holds xing_ming. Later uses
        // follow the columns, not the variable names.
        string 用户名 = "", 用户城市 = "", 用户县市 = "", 用户手机 = "", 用户头像 = "", 用户公司 = "", 用户积分 = "", 用户服务区域 = "", 用户公司电话 = "", 用户Email = "", 用户名片 = "", 用户签名 = "", 用户证书审核 = "", 用户身份证审核 = "", 用户Banner = "", 用户店铺公告 = "", 用户店铺名 = "", 总店击 = "", 今日店击 = "", 上次店击 = "", 星期店击 = "", 上星期店击 = "", 月店击 = "", 上月店击 = "";

        sql = "select id,yong_hu_lei_xing,xian_id,xing_ming,shou_ji,zong_dian_ji,yi_tian_dian_ji,shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_xing_qi_dian_ji,shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_yue_dian_ji,shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian,tou_xiang,gong_si,ji_fen,fu_wu_qu_yu,gong_si_dian_hua,Email,ming_pian,qian_ming,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,dian_pu_gong_gao,Banner,dian_pu_ming from [yong_hu] where id = " + yong_hu_id;

        // A missing row takes the else branch below and returns early.
        System.Data.OleDb.OleDbDataReader dr4 = yong_hu.OleDbHelper5.GetDataReader(sql);
        if (dr4.Read()) {
            用户名 = dr4["yong_hu_lei_xing"].ToString();
            用户城市 = dr4["xian_id"].ToString();
            用户县市 = dr4["xing_ming"].ToString();
            用户手机 = dr4["shou_ji"].ToString();
            用户头像 = dr4["tou_xiang"].ToString();
            用户公司 = dr4["gong_si"].ToString();
            用户积分 = dr4["ji_fen"].ToString();
            用户服务区域 = dr4["fu_wu_qu_yu"].ToString();
            用户公司电话 = dr4["gong_si_dian_hua"].ToString();
            用户Email = dr4["Email"].ToString();
            用户名片 = dr4["ming_pian"].ToString();
            用户签名 = dr4["qian_ming"].ToString();
            用户证书审核 = dr4["zheng_shu_tp_shen_he"].ToString();
            用户身份证审核 = dr4["sfz_tu_pian_shen_he"].ToString();
            用户店铺公告 = huan_yuan_te_shu_fu_hao(dr4["dian_pu_gong_gao"].ToString());
            总店击 = dr4["zong_dian_ji"].ToString();
            今日店击 = dr4["yi_tian_dian_ji"].ToString();
            上次店击 = dr4["shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            星期店击 = dr4["yi_xing_qi_dian_ji"].ToString();
            上星期店击 = dr4["shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            月店击 = dr4["yi_yue_dian_ji"].ToString();
            上月店击 = dr4["shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            用户Banner = dr4["Banner"].ToString();
            用户店铺名 = dr4["dian_pu_ming"].ToString();
        }
        else { dr4.Close(); dr4.Dispose(); yong_hu.OleDbHelper5.Close(); return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>"; }//如果没读到数据，返回登录页面;
        dr4.Close(); dr4.Dispose(); yong_hu.OleDbHelper5.Close();
        #endregion

        // This stays empty; it is used only to blank {$biao_qian} further down.
        string 酒店目的地标签 = "";

        // xian_ming is looked up from the xian_id value, not from a name column.
        xian_ming = get_cheng_shi_ming(用户城市);

        #region //左边广告;

        // Builds markup for ads at guang_gao_wei_zhi 2. The first row gets class l_b_x_y_g_g1 and
        // every later row l_b_x_y_g_g2; with no rows the placeholder becomes empty.
        String 线路组 = ""; int ij;
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";

        System.Data.OleDb.OleDbDataReader dr12 = guang_gao.OleDbHelper13.GetDataReader(sql);
        ij = 0; while (dr12.Read()) {
            if (ij == 0) { 线路组 = 线路组 + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + dr12["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + dr12["guang_gao_gif"].ToString() + "\" alt=\"" + dr12["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>"; }
            else { 线路组 = 线路组 + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + dr12["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + dr12["guang_gao_gif"].ToString() + "\" alt=\"" + dr12["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>"; }
            ij++;
        }
        dr12.Close(); dr12.Dispose(); guang_gao.OleDbHelper13.Close();
        pageStr = pageStr.Replace("{$you_bian_guang_gao}", 线路组);

        #endregion

        #region //调取推荐二手房调取推荐租房调 出 房 源 列 表;
        // This fragment starts with "and" because it is appended after "tui_jian = 1 ". The
        // xian_id condition is added only when the user row has a value other than "" or "0". For
        // id 12 in area 3 it reads "and fa_bu_yong_hu_id =12 and xian_id = 3".
        s = "and fa_bu_yong_hu_id =" + yong_hu_id;
        if (用户城市 != "" && 用户城市 != "0") {
            s = s + " and xian_id = " + 用户城市;
        }

        #region//调取推荐二手房调;
        string 二手房标签 = ""; s2 = " ";
        // Takes up to four recommended er_shou_fang rows for this user, newest tui_jian_shi_jian
        // first.
        sql = "select top 4 id,biao_ti,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,xiao_qu_di_zhi from [er_shou_fang] where tui_jian = 1 " + s + " order by tui_jian_shi_jian desc";

        // The global:: prefix is needed because inside this class er_shou_fang names the method,
        // so the type of the same name can only be reached from the global namespace.
        System.Data.OleDb.OleDbDataReader dr5 = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);

        // Items are laid out as two rows of two. i = 0 opens the esf_t_j_hang1 div, i = 2 closes
        // it and opens esf_t_j_hang2, and i = 3 closes that one. The loop stops at the first
        // failed Read.
        for (i = 0; i < 4; i++) {
            if (dr5.Read()) {
                // A nested reader on a separate helper fetches at most one picture for the current
                // listing while dr5 stays open.
                sql = "select top 1 wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + dr5["id"].ToString();
                System.Data.OleDb.OleDbDataReader dr11 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
                // The picture path is built from shi_jian_mu_lu of the picture's shi_jian plus its
                // file name. Without a picture row, the wu_tu.gif placeholder image is used.
                if (dr11.Read()) { s2 = "../../../../esf/tu_pian" + shi_jian_mu_lu(dr11["shi_jian"].ToString()) + dr11["wen_jian_ming"].ToString(); }
                else {
                    s2 = "../../../../tu_pian/wu_tu.gif";
                }
                dr11.Close(); dr11.Dispose(); esf_tu_pian.OleDbHelper12.Close();


                if (i == 0) {
                    二手房标签 += "<div class=\"esf_t_j_hang1\">";
                }
                if (i == 2) {
                    二手房标签 += "</div>";
                    二手房标签 += "<div class=\"esf_t_j_hang2\">";
                }

                二手房标签 += "<div class=\"esf_t_j_h_lie\">";
                二手房标签 += "<div class=\"esf_t_j_h_l_zuo\">";
                二手房标签 += "<div class=\"esf_t_j_h_l_tu_pian\">";
                // The detail page link is the esf folder plus shi_jian_mu_lu of fa_bu_shi_jian,
                // the id, and ".html". The full biao_ti goes in the title attribute.
                二手房标签 += "<a href='../../../../esf" + shi_jian_mu_lu(dr5["fa_bu_shi_jian"].ToString()) + dr5["id"].ToString() + ".html' target='_blank' title='" + dr5["biao_ti"].ToString() + "'><img src=\"" + s2 + "\" border=\"0\" height=\"91\" width=\"107\"></a>";
                二手房标签 += "</div>";
                二手房标签 += "</div>";
                二手房标签 += "<div class=\"esf_t_j_h_l_you\">";
                二手房标签 += "<div class=\"esf_t_j_h_l_y_hang\"><img src=\"../../../../tu_pian/shou.gif\" width='17' height='15' border='0'> <a href='../../../../esf" + shi_jian_mu_lu(dr5["fa_bu_shi_jian"].ToString()) + dr5["id"].ToString() + ".html' target='_blank' title='" + dr5["biao_ti"].ToString() + "'><strong>" + ti_qu_zi_fu(dr5["biao_ti"].ToString(), 13) + "</strong></a></div>";
                二手房标签 += "<div class=\"esf_t_j_h_l_y_hang\">地址：" + dr5["xiao_qu_di_zhi"].ToString() + "</div>";
                二手房标签 += "<div class=\"esf_t_j_h_l_y_hang\">房型：" + dr5["shi"].ToString() + "室" + dr5["ting"].ToString() + "厅</div>";
                二手房标签 += "<div class=\"esf_t_j_h_l_y_hang\">面积：" + dr5["mian_ji"].ToString() + "㎡</div>";
                二手房标签 += "<div class=\"esf_t_j_h_l_y_hang\">售价：<strong><font color=\"purple\">" + dr5["shou_jia"].ToString() + "万元</font></strong></div>";
                二手房标签 += "</div>";
                二手房标签 += "</div>";

                if (i == 3) {
                    二手房标签 += "</div>";
                }
            }
            else { break; }
        }

        dr5.Close(); dr5.Dispose(); global::er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$tui_jian_er_shou_fang_biao_qian}", 二手房标签);

        #endregion
        #region//调取推荐租房调;
        string 租房标签 = ""; s2 = " ";
        // Mirrors the er_shou_fang block for zu_fang rows and pictures from zf_tu_pian. The zu_jin
        // amount is shown followed by zhu_jin_dan_wei of zu_jin_dan_wei.
        sql = "select top 4 id,biao_ti,shi,ting,mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,xiao_qu_di_zhi from [zu_fang] where tui_jian = 1 " + s + " order by tui_jian_shi_jian desc"; ;

        System.Data.OleDb.OleDbDataReader dr6 = zu_fang.OleDbHelper7.GetDataReader(sql);

        // This uses the same two-rows-of-two layout and the same stop at the first failed Read as
        // the er_shou_fang loop.
        for (i = 0; i < 4; i++) {
            if (dr6.Read()) {
                sql = "select top 1 wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + dr6["id"].ToString();
                System.Data.OleDb.OleDbDataReader dr18 = zf_tu_pian.OleDbHelper19.GetDataReader(sql);
                if (dr18.Read()) { s2 = "../../../../zf/tu_pian" + shi_jian_mu_lu(dr18["shi_jian"].ToString()) + dr18["wen_jian_ming"].ToString(); }
                else {
                    s2 = "../../../../tu_pian/wu_tu.gif";
                }
                dr18.Close(); dr18.Dispose(); zf_tu_pian.OleDbHelper19.Close();

                if (i == 0) {
                    租房标签 += "<div class=\"esf_t_j_hang1\">";
                }
                if (i == 2) {
                    租房标签 += "</div>";
                    租房标签 += "<div class=\"esf_t_j_hang2\">";
                }

                租房标签 += "<div class=\"esf_t_j_h_lie\">";
                租房标签 += "<div class=\"esf_t_j_h_l_zuo\">";
                租房标签 += "<div class=\"esf_t_j_h_l_tu_pian\">";
                租房标签 += "<a href='../../../../zf" + shi_jian_mu_lu(dr6["fa_bu_shi_jian"].ToString()) + dr6["id"].ToString() + ".html' target='_blank' title='" + dr6["biao_ti"].ToString() + "'><img src=\"" + s2 + "\" border=\"0\" height=\"91\" width=\"107\"></a>";
                租房标签 += "</div>";
                租房标签 += "</div>";
                租房标签 += "<div class=\"esf_t_j_h_l_you\">";
                租房标签 += "<div class=\"esf_t_j_h_l_y_hang\"><img src=\"../../../../tu_pian/shou.gif\" width='17' height='15' border='0'> <a href='../../../../zf" + shi_jian_mu_lu(dr6["fa_bu_shi_jian"].ToString()) + dr6["id"].ToString() + ".html' target='_blank' title='" + dr6["biao_ti"].ToString() + "'><strong>" + ti_qu_zi_fu(dr6["biao_ti"].ToString(), 13) + "</strong></a></div>";
                租房标签 += "<div class=\"esf_t_j_h_l_y_hang\">地址：" + dr6["xiao_qu_di_zhi"].ToString() + "</div>";
                租房标签 += "<div class=\"esf_t_j_h_l_y_hang\">房型：" + dr6["shi"].ToString() + "室" + dr6["ting"].ToString() + "厅</div>";
                租房标签 += "<div class=\"esf_t_j_h_l_y_hang\">面积：" + dr6["mian_ji"].ToString() + "㎡</div>";
                租房标签 += "<div class=\"esf_t_j_h_l_y_hang\">租金：<strong><font color=\"purple\">" + dr6["zu_jin"].ToString() + zhu_jin_dan_wei(dr6["zu_jin_dan_wei"].ToString()) + "</font></strong></div>";
                租房标签 += "</div>";
                租房标签 += "</div>";

                if (i == 3) {
                    租房标签 += "</div>";
                }
            }
            else { break; }
        }

        dr6.Close(); dr6.Dispose(); zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$tui_jian_zu_fang_biao_qian}", 租房标签);
        #endregion

        #endregion

        #region //调取推荐和最新二手房租房，放在中间;

        // Here s is the whole WHERE clause, so it has no leading "and". Without the tui_jian
        // condition, these lists include all of the user's rows, not just recommended ones.
        s = "fa_bu_yong_hu_id = " + yong_hu_id;
        if (用户城市 != "" && 用户城市 != "0") {
            s = s + " and xian_id = " + 用户城市;
        }

        #region//调取推荐和最新二手房调;
        二手房标签 = "";
        s2 = "";

        // Takes up to ten er_shou_fang rows for this user, ordered by tui_jian_shi_jian
        // descending.
        sql = "select top 10 id,biao_ti,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,xiao_qu_di_zhi from [er_shou_fang] where " + s + " order by tui_jian_shi_jian desc";

        System.Data.OleDb.OleDbDataReader dr7 = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);

        // The table wrapper is emitted even when no rows match, so {$esf_lie_biao} then receives
        // an empty table.
        二手房标签 += "<table width=\"100%\">";
        for (i = 0; i < 10; i++) {
            if (dr7.Read()) {

                // As in the recommended block, each row triggers its own one-row picture query,
                // and the wu_tu.gif image is the fallback.
                sql = "select top 1 wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + dr7["id"].ToString();
                System.Data.OleDb.OleDbDataReader dr19 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
                if (dr19.Read()) { s2 = "../../../../esf/tu_pian" + shi_jian_mu_lu(dr19["shi_jian"].ToString()) + dr19["wen_jian_ming"].ToString(); }
                else {
                    s2 = "../../../../tu_pian/wu_tu.gif";
                }
                dr19.Close(); dr19.Dispose(); esf_tu_pian.OleDbHelper12.Close();

                // Each listing is one table row whose onmouseover and onmouseout handlers set
                // className to A and V.
                二手房标签 += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                二手房标签 += "<div class=\"fygl_xin_xi_hang\">";
                二手房标签 += "<div class=\"fygl_zhan_shi_tu2\">";
                二手房标签 += "<a href=" + s2 + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + s2 + "\" ";
                二手房标签 += "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";
                二手房标签 += "<div class=\"fygl_nei_rong2\">";
                二手房标签 += "<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dr7["fa_bu_shi_jian"].ToString()) + dr7["id"].ToString() + ".html\" title=\"" + dr7["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dr7["biao_ti"].ToString(), 19) + "</a></div>";
                二手房标签 += "<div class=\"fygl_n_r_zhong\">" + dr7["xiao_qu_di_zhi"].ToString() + "</div>";
                二手房标签 += "<div class=\"fygl_n_r_xia\"></div>";

                二手房标签 += "</div>";

                二手房标签 += "<div class=\"fygl_ren_qi\">" + dr7["shi"].ToString() + "室" + dr7["ting"].ToString() + "厅</div>";
                二手房标签 += "<div class=\"fygl_gen_xin_shi_jian2\">" + dr7["mian_ji"].ToString() + "㎡</div>";
                二手房标签 += "<div class=\"fygl_xuan_zhe_kuang2\">";
                二手房标签 += "<strong><font color=\"purple\">" + dr7["shou_jia"].ToString() + "万元</font></strong>";

                二手房标签 += "</div>";
                二手房标签 += "<div class=\"fygl_x_x_h_ge\"></div>";
                二手房标签 += "</div>";
                二手房标签 += "</td></tr>";
            }
            else { break; }
        }
        dr7.Close(); dr7.Dispose(); global::er_shou_fang.OleDbHelper6.Close();
        二手房标签 += "</table>";
        pageStr = pageStr.Replace("{$esf_lie_biao}", 二手房标签);

        #endregion
        #region//调取推荐和最新租房调;

        // s2 is not reset here; every iteration assigns it before use.
        租房标签 = "";

        // This is the zu_fang counterpart of the ten-row list, using the same WHERE clause s.
        sql = "select top 10 id,biao_ti,shi,ting,mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,xiao_qu_di_zhi from [zu_fang] where " + s + " order by tui_jian_shi_jian desc"; ;

        System.Data.OleDb.OleDbDataReader dr8 = zu_fang.OleDbHelper7.GetDataReader(sql);

        租房标签 += "<table width=\"100%\">";
        for (i = 0; i < 10; i++) {
            if (dr8.Read()) {


                sql = "select top 1 wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + dr8["id"].ToString();
                System.Data.OleDb.OleDbDataReader dr20 = zf_tu_pian.OleDbHelper19.GetDataReader(sql);
                if (dr20.Read()) { s2 = "../../../../zf/tu_pian" + shi_jian_mu_lu(dr20["shi_jian"].ToString()) + dr20["wen_jian_ming"].ToString(); }
                else {
                    s2 = "../../../../tu_pian/wu_tu.gif";
                }
                dr20.Close(); dr20.Dispose(); zf_tu_pian.OleDbHelper19.Close();

                租房标签 += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                租房标签 += "<div class=\"fygl_xin_xi_hang\">";
                租房标签 += "<div class=\"fygl_zhan_shi_tu2\">";
                租房标签 += "<a href=" + s2 + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + s2 + "\" ";
                租房标签 += "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";
                租房标签 += "<div class=\"fygl_nei_rong2\">";
                租房标签 += "<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr8["fa_bu_shi_jian"].ToString()) + dr8["id"].ToString() + ".html\" title=\"" + dr8["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dr8["biao_ti"].ToString(), 19) + "</a></div>";
                租房标签 += "<div class=\"fygl_n_r_zhong\">" + dr8["xiao_qu_di_zhi"].ToString() + "</div>";
                租房标签 += "<div class=\"fygl_n_r_xia\"></div>";

                租房标签 += "</div>";

                租房标签 += "<div class=\"fygl_ren_qi\">" + dr8["shi"].ToString() + "室" + dr8["ting"].ToString() + "厅</div>";
                租房标签 += "<div class=\"fygl_gen_xin_shi_jian2\">" + dr8["mian_ji"].ToString() + "㎡</div>";
                租房标签 += "<div class=\"fygl_xuan_zhe_kuang2\">";
                租房标签 += "<strong><font color=\"purple\">" + dr8["zu_jin"].ToString() + zhu_jin_dan_wei(dr8["zu_jin_dan_wei"].ToString()) + "</font></strong>";

                租房标签 += "</div>";
                租房标签 += "<div class=\"fygl_x_x_h_ge\"></div>";
                租房标签 += "</div>";
                租房标签 += "</td></tr>";
            }
            else { break; }
        }
        dr8.Close(); dr8.Dispose(); zu_fang.OleDbHelper7.Close();
        租房标签 += "</table>";
        pageStr = pageStr.Replace("{$zf_lie_biao}", 租房标签);
        #endregion
        #endregion

        #region//热门及调取推荐和最新二手房租房店铺底部;
        #region//调取推荐和最新二手房调;
        // Popular lists take up to ten of the user's rows by liu_lan_ci_shu descending, with no
        // xian_id filter.
        sql = "select top 10 id,biao_ti,shou_jia,fa_bu_shi_jian from [er_shou_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";

        System.Data.OleDb.OleDbDataReader dr15 = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);
        string esf_re_men = "";
        for (i = 0; i < 10; i++) {
            if (dr15.Read()) {
                esf_re_men += "<div class=\"l_b_x_y_zlh_hang\">";
                esf_re_men += "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dr15["fa_bu_shi_jian"].ToString()) + dr15["id"].ToString() + ".html\" title=\"" + dr15["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dr15["biao_ti"].ToString(), 10) + "</a></div>";
                // The shou_jia value and its suffix are passed together through ti_qu_zi_fu with
                // 6.
                esf_re_men += "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(dr15["shou_jia"].ToString() + "万", 6) + "</font></div>";
                esf_re_men += "</div>";
            }
            else { break; }
        }
        dr15.Close(); dr15.Dispose(); global::er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$re_men_esf}", esf_re_men);
        #endregion
        #region//调取推荐和最新租房调;

        // This is the zu_fang counterpart, ordered by liu_lan_ci_shu descending.
        sql = "select top 10 id,biao_ti,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian from [zu_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc"; ;

        System.Data.OleDb.OleDbDataReader dr16 = zu_fang.OleDbHelper7.GetDataReader(sql);
        string zf_re_men = "";
        for (i = 0; i < 10; i++) {
            if (dr16.Read()) {
                zf_re_men += "<div class=\"l_b_x_y_zlh_hang\">";
                zf_re_men += "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(dr16["fa_bu_shi_jian"].ToString()) + dr16["id"].ToString() + ".html\" title=\"" + dr16["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dr16["biao_ti"].ToString(), 10) + "</a></div>";
                // The zu_jin amount and zhu_jin_dan_wei text are joined first and then passed
                // through ti_qu_zi_fu with 6.
                zf_re_men += "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(dr16["zu_jin"].ToString() + zhu_jin_dan_wei(dr16["zu_jin_dan_wei"].ToString()), 6) + "</font></div>";
                zf_re_men += "</div>";
            }
            else { break; }
        }
        dr16.Close(); dr16.Dispose(); zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$re_men_zf}", zf_re_men);
        #endregion
        #endregion

        #region//头像;

        s = "";

        // An empty tou_xiang column falls back to wu_tu.gif; otherwise the file is served from the
        // yong_hu/tou_xiang folder.
        if (用户头像 == "") { s = "../../../../tu_pian/wu_tu.gif"; } else { s = "../../../../yong_hu/tou_xiang/" + 用户头像; }
        pageStr = pageStr.Replace("{$tou_xiang_biao_qian}", s);

        #endregion
        #region//名片;

        s = "";

        // Same rule for ming_pian, using the yong_hu/ming_pian folder.
        if (用户名片 == "") { s = "../../../../tu_pian/wu_tu.gif"; } else { s = "../../../../yong_hu/ming_pian/" + 用户名片; }
        pageStr = pageStr.Replace("{$ming_pian_biao_qian}", s);

        #endregion

        // xian_ming goes through jiang_0_ti_huan_cheng_kong before it is placed.
        pageStr = pageStr.Replace("{$xian_ming}", jiang_0_ti_huan_cheng_kong(xian_ming));
        pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
        // {$xing_ming} is filled from 用户县市, which holds the xing_ming column.
        pageStr = pageStr.Replace("{$xing_ming}", ti_qu_zi_fu(用户县市, 9));
        pageStr = pageStr.Replace("{$gong_si}", ti_qu_zi_fu(用户公司, 9));
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", ti_qu_zi_fu(用户服务区域, 9));
        // An empty qian_ming shows fixed default text; otherwise it goes through ti_qu_zi_fu with
        // 18.
        if (用户签名 == "") { pageStr = pageStr.Replace("{$qian_ming}", "暂无个性签名！"); } else { pageStr = pageStr.Replace("{$qian_ming}", ti_qu_zi_fu(用户签名, 18)); }
        // The notice was already passed through huan_yuan_te_shu_fu_hao when read. Here it goes
        // through qu_diao_html, then ti_qu_zi_fu with 200, and then every "br" substring is
        // removed.
        if (用户店铺公告 == "") { pageStr = pageStr.Replace("{$dian_pu_gong_gao}", "暂无公告！"); } else { pageStr = pageStr.Replace("{$dian_pu_gong_gao}", ti_qu_zi_fu(qu_diao_html(用户店铺公告), 200).Replace("br", "")); }
        pageStr = pageStr.Replace("{$gong_si_dian_hua}", 用户公司电话);


        pageStr = pageStr.Replace("{$shou_ji}", 用户手机);
        pageStr = pageStr.Replace("{$Email}", 用户Email);
        // ji_fen must hold an integer: an empty or non-numeric value makes Convert.ToInt32 throw.
        // The image name is dj_ plus the yong_hu_deng_ji result.
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(用户积分)) + ".gif\" height=\"9\" border='0'>");
        s = "";
        // Only the exact value "1" counts as approved. Any other value, including empty, picks the
        // second image for both the sfz and zheng_shu checks.
        if (用户身份证审核 == "1") { s = s + "<img title=\"" + 用户县市 + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >"; } else { s = s + "<img title=\"" + 用户县市 + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >"; }
        if (用户证书审核 == "1") { s = s + "<img title=\"" + 用户县市 + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >"; } else { s = s + "<img title=\"" + 用户县市 + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >"; }
        pageStr = pageStr.Replace("{$ren_zheng}", s);

        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../../dp/?id=" + yong_hu_id);
        // yong_hu_deng_ji is called here with the yong_hu_lei_xing string, while the ji_fen use
        // above passes an int.
        pageStr = pageStr.Replace("{$fen_lei_ming}", yong_hu_deng_ji(用户名));
        pageStr = pageStr.Replace("{$bei_shou_chang_id}", yong_hu_id);

        #region//Banner工具;

        s = "";
        // With no Banner file, the shop name is shown as text in Banner_tao1. Otherwise a 980 by
        // 90 image is shown in Banner_tao2, with the shop name as its alt text.
        if (用户Banner == "") {
            s += "<div class=\"Banner_tao1\">";
            s = s + "<div class=\"B_t_biao_ti\"><br>" + 用户店铺名 + "</div>";
            s += "</div>";

        } else {
            s += "<div class=\"Banner_tao2\">";
            s = s + "<img src=\"../../../../yong_hu/Banner/" + 用户Banner + "\" width=\"980\" height=\"90\" border=\"0\" alt='" + 用户店铺名 + "' >";
            s += "</div>";
        }
        pageStr = pageStr.Replace("{$Banner_biao_qian}", s);

        #endregion

        #region//上次店击时间判断时间;

        // The counters use DayOfYear. Each stored marker moves only when its counter resets, so a
        // window is anchored at its reset day. All seven counter columns must hold integers, or
        // Convert.ToInt32 throws.
        int 今天 = 现在时间.DayOfYear;
        // The total is incremented, but {$zong_dian_ji} below shows the value read before the
        // increment.
        int 总店击取反 = Convert.ToInt32(总店击) + 1;


        int 今日店击取反 = Convert.ToInt32(今日店击);
        int 上次店击取反 = Convert.ToInt32(上次店击);
        // For example, marker 100 and today 100 with a count of 7 gives 8. Marker 99 and today 100
        // moves the marker to 100 and sets the count to 0, not 1.
        if (上次店击取反 != 今天) { 上次店击取反 = 今天; 今日店击取反 = 0; } else { 今日店击取反 = 今日店击取反 + 1; }


        int 星期店击取反 = Convert.ToInt32(星期店击);
        int 上星期店击取反 = Convert.ToInt32(上星期店击);
        // The week counter resets when the marker is more than 6 days away in either direction.
        // Marker 95 with today 100 gives a difference of -5, so the count goes up by 1; marker 93
        // gives -7, so it resets and the marker becomes 100. At year wrap, 363 against 2 gives
        // 361, which also resets.
        int xing_qi_tian_cha = 上星期店击取反 - 今天; if (xing_qi_tian_cha > 6 || xing_qi_tian_cha < -6) { 上星期店击取反 = 今天; 星期店击取反 = 0; } else { 星期店击取反 = 星期店击取反 + 1; }


        int 月店击取反 = Convert.ToInt32(月店击);
        int 上月店击取反 = Convert.ToInt32(上月店击);
        // The month window uses the same test with 29 days, so marker 80 against today 100
        // increments, while marker 70 resets.
        int yue_tian_cha = 上月店击取反 - 今天; if (yue_tian_cha > 29 || yue_tian_cha < -29) { 上月店击取反 = 今天; 月店击取反 = 0; } else { 月店击取反 = 月店击取反 + 1; }


        // The numbers are written as quoted literals, and the row is chosen by the digits-checked
        // yong_hu_id. This update runs only when the page is rebuilt.
        sql = "update [yong_hu] set zong_dian_ji = '" + 总店击取反 + "',yi_tian_dian_ji = '" + 今日店击取反 + "',shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + 上次店击取反 + "',yi_xing_qi_dian_ji = '" + 星期店击取反 + "',shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + 上星期店击取反 + "',yi_yue_dian_ji = '" + 月店击取反 + "',shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + 上月店击取反 + "' where id = " + yong_hu_id;
        yong_hu.OleDbHelper5.ExecuteCmd(sql); yong_hu.OleDbHelper5.Close();

        pageStr = pageStr.Replace("{$zong_dian_ji}", 总店击);


        #endregion

        #region//顶部链接信息;
        // Both link placeholders are always blanked.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        #endregion

        #region//公共代码;

        // Unless a caller assigned ping_dao_ming beforehand, it is null here, and String.Replace
        // with a null replacement removes the placeholder.
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_qian}", 酒店目的地标签);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        // Fills {$dang_qian_yu_ming} with the host name of the current request.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);


        #endregion

        #region//顶部引导栏;

        // The navigation bar markup comes from dian_pu_ding_bu_dao_hang, given "3" and the user
        // id.
        pageStr = pageStr.Replace("{$d_d_h_shang}", dian_pu_ding_bu_dao_hang("3", yong_hu_id));

        #endregion

        #region //更改SEO;

        // The description placeholder is blanked. The keyword and title texts are built from
        // cheng_shi, xian_ming and 用户县市.
        pageStr = pageStr.Replace("{$shuo_ming}", "");
        pageStr = pageStr.Replace("{$guan_jian_ci}", cheng_shi + xian_ming + "房产经纪人" + 用户县市 + "的博客," + cheng_shi + xian_ming + "二手房," + cheng_shi + xian_ming + "租房," + cheng_shi + xian_ming + "房产经纪人" + 用户县市 + "的店铺," + xian_ming + "房产经纪人" + 用户县市 + "为您竭诚服务! ");
        pageStr = pageStr.Replace("{$biao_ti}", 用户县市 + "的博客," + 用户县市 + "的博文," + 用户县市 + "的博客文章," + 用户县市 + "的店铺-");

        #endregion

        return pageStr;
    }

    /// <summary>
    /// A single FileOper instance serves both the cache file and the template reads. Folder
    /// arguments are given with leading backslashes, as the helper expects.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// pageStr is shared by both methods. er_shou_fang builds into it, and zhu_kong then reassigns
    /// it from that return value, or from the cached file.
    /// </summary>
    private string pageStr = string.Empty;

}
