/*
 * Renders the member back-office home page as one HTML string returned by yong_hu. With an empty
 * or missing xing_wei query value, it first joins the header, body and footer templates and fills
 * in site settings from the guang_li_yuan row with id 1. It then loads the current member's row
 * using the id from set_or_get_ip_admin and adds a type-specific side fragment, a profile block,
 * listing counts, a quota panel, and the announcement and help lists. Every piece is spliced into
 * the pageStr field by string.Replace on {$name} placeholders, so a placeholder is filled only if
 * its text is present when its Replace runs. A missing or non-numeric id, an unknown member, or a
 * suspended type 1 or type 2 member ends the build early with an alert script that redirects to
 * the deng_lu page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class yong_hu_Default : PublicClass
    {
       
        #region 属性
        /// <summary>
        /// Backing store for wang_zhan_ming. The page builder below declares a local variable with
        /// the same name, so the site name it reads is kept in that local, not in this property.
        /// </summary>
        private string _wang_zhan_ming;

        public string wang_zhan_ming
        {
            get { return _wang_zhan_ming; }
            set { _wang_zhan_ming = value; }
        }

        /// <summary>
        /// Backing store for ping_dao_ming, which yong_hu sets to a fixed heading text each time it
        /// builds the page.
        /// </summary>
        private string _ping_dao_ming;

        public string ping_dao_ming
        {
            get { return _ping_dao_ming; }
            set { _ping_dao_ming = value; }
        }

        /// <summary>
        /// Backing store for yong_hu_id. yong_hu first stores the raw value from
        /// set_or_get_ip_admin here, then overwrites it with the parsed integer's text. That text
        /// is what gets concatenated into every member-specific SQL query.
        /// </summary>
        private string _yong_hu_id;

        public string yong_hu_id
        {
            get { return _yong_hu_id; }
            set { _yong_hu_id = value; }
        }

        /// <summary>
        /// Backing store for biao_ti. The {$biao_ti} placeholder in the page is filled from the
        /// site-name column, not from this property.
        /// </summary>
        private string _biao_ti;

        public string biao_ti
        {
            get { return _biao_ti; }
            set { _biao_ti = value; }
        }

        /// <summary>
        /// Backing store for shuo_ming. The {$shuo_ming} placeholder is filled from the
        /// fu_wu_fan_wei column, not from this property.
        /// </summary>
        private string _shuo_ming;

        public string shuo_ming
        {
            get { return _shuo_ming; }
            set { _shuo_ming = value; }
        }

        #endregion



        /// <summary>
        /// Returns the finished page HTML, or an alert-and-redirect snippet when the member cannot
        /// be shown. Only an empty xing_wei selects the page build. For any other value the switch
        /// matches nothing, and the method returns pageStr as it stands, which is string.Empty on a
        /// fresh instance. Each database helper is closed right after its query, so readers are not
        /// kept open between steps.
        /// </summary>
        public string yong_hu()
        {
            //接收类型
            string xing_wei = @Request.QueryString["xing_wei"];
            // A missing query key gives null. Mapping it to the empty string makes a URL with no
            // xing_wei behave the same as one with an empty xing_wei.
            if (xing_wei == null)
            {
                xing_wei = "";
            }
            switch (xing_wei)
            {
                // The page is rebuilt from scratch here. The first assignment replaces pageStr
                // instead of appending to it, so calling yong_hu twice on one instance does not
                // duplicate the templates.
                case "":
                    //读取模板文件
                    pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                    // The header, body and footer templates are joined before any Replace runs, so
                    // the same calls below fill placeholders in all three.
                    pageStr = pageStr + fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                    pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");

                    ping_dao_ming = "会员后台管理";

                    // Site-wide settings live in one row of guang_li_yuan with id 1. That row is
                    // read once, and the reader stays open until the last of these columns has
                    // been used.
                    string shu_ju_ku_1_sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                    OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(shu_ju_ku_1_sql);
                    // The code relies on the row with id 1 existing: the result of Read is not
                    // checked, and the indexer reads below need a current row.
                    guang_li_yuan_dr.Read();

                    // Each site value passes through base.huan_yuan_te_shu_fu_hao before it
                    // reaches the page. string.Replace swaps every occurrence of the placeholder,
                    // not just the first.
                    pageStr = pageStr.Replace("{$gong_si_qu_yu}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
                    pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
                    pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));

                    // The three phone values are kept in locals because they are used again later,
                    // in the suspension alerts and in the hotline cell.
                    string g_l_y_dian_hua1 = base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString());
                    string g_l_y_dian_hua2 = base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString());
                    string g_l_y_dian_hua3 = base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString());

                    pageStr = pageStr.Replace("{$dian_hua1}", g_l_y_dian_hua1);
                    // dian_hua1 goes in bare, while the second and third phones get a ' - '
                    // separator prefix even when the column is empty. An empty dian_hua2, for
                    // example, still renders as ' - '.
                    pageStr = pageStr.Replace("{$dian_hua2}", " - " + g_l_y_dian_hua2);
                    pageStr = pageStr.Replace("{$dian_hua3}", " - " + g_l_y_dian_hua3);
                    pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
                    pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));

                    // The site name is held in a local that hides the wang_zhan_ming property. The
                    // QQ link texts below read this local.
                    string wang_zhan_ming = base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());

                    pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                    // The {$biao_ti} placeholder gets the same site-name value as
                    // {$wang_zhan_ming}.
                    pageStr = pageStr.Replace("{$biao_ti}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString()));
                    pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));
                    pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));

                    // QQ numbers are read raw, without huan_yuan_te_shu_fu_hao, and the type 1
                    // suspension alert uses them again. A non-empty value becomes a link and badge
                    // image on wpa.qq.com. An empty one clears the placeholder, so no literal
                    // {$qq1} remains in the page.
                    string g_l_y_qq1 = guang_li_yuan_dr["qq1"].ToString();
                    if (g_l_y_qq1 != "")
                    {
                        // In the href, &#038; is the HTML numeric reference for '&', so the
                        // browser sees ordinary query separators. The site name local appears in
                        // both the alt and title attributes.
                        pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + g_l_y_qq1 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + g_l_y_qq1 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq1}", "");
                    }

                    // Same pattern as the first QQ number: a link when the column is non-empty,
                    // otherwise the placeholder is blanked.
                    string g_l_y_qq2 = guang_li_yuan_dr["qq2"].ToString();
                    if (g_l_y_qq2 != "")
                    {
                        pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + g_l_y_qq2 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + g_l_y_qq2 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq2}", "");
                    }

                    // Same pattern again for the third QQ number; its raw text is also listed in
                    // the type 1 suspension alert.
                    string g_l_y_qq3 = guang_li_yuan_dr["qq3"].ToString();
                    if (g_l_y_qq3 != "")
                    {
                        pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + g_l_y_qq3 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + g_l_y_qq3 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq3}", "");
                    }

                    // The fu_wu_fan_wei text is wrapped in a di_nei_rong div only when it is
                    // non-empty, so an empty column leaves no empty div. {$shuo_ming} gets the
                    // bare column value, with no wrapper and no huan_yuan_te_shu_fu_hao.
                    string fu_wu_fan_wei = "";
                    if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
                    {
                        fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
                    }
                    pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                    pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_dr["fu_wu_fan_wei"].ToString());

                    // The reader is closed and disposed first, then the helper's Close is called.
                    // Every query in this method ends in this same order.
                    guang_li_yuan_dr.Close();
                    guang_li_yuan_dr.Dispose();
                    guang_li_yuan.OleDbHelper2.Close();

                    // The member id comes from base.set_or_get_ip_admin called in its 'get' mode;
                    // the returned text is stored in the yong_hu_id property.
                    yong_hu_id = base.set_or_get_ip_admin("", "get");

                    int yong_hu_id_shu;
                    // Parsing to int and writing the number back means later SQL text holds only
                    // the integer's digits. For example, ' 42' parses, since surrounding
                    // whitespace is allowed, and becomes '42'. An empty or non-numeric id instead
                    // returns an alert script plus a zero-second meta refresh to the deng_lu page.
                    if (!int.TryParse(yong_hu_id, out yong_hu_id_shu))
                    {
                        return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                    }
                    yong_hu_id = yong_hu_id_shu.ToString();

                    // These locals receive the member row's columns after a successful Read. A
                    // NULL column arrives as the empty string, because DBNull's ToString returns
                    // it.
                    string yong_hu_lei_xing = "";
                    string yong_hu_dao_hang_yi_tian_dian_ji_shu = "";
                    string yong_hu_dao_hang_yi_xing_qi_dian_ji_shu = "";
                    string yong_hu_dao_hang_yi_yue_dian_ji_shu = "";
                    string yong_hu_dao_hang_ji_fen = "";
                    string tou_xiang = "";
                    string xing_ming = "";
                    string zhuang_tai = "";
                    string shou_ji = "";
                    string Email = "";
                    string shua_xin = "";
                    string yu_yue_geng_xin = "";
                    string tui_jian_chu_shou = "";
                    string tui_jian_chu_zu = "";
                    string shang_jia_chu_shou = "";
                    string shang_jia_chu_zu = "";
                    string chu_shou = "";
                    string chu_zu = "";
                    string shi_fou_vip = "";
                    string zheng_shu_tp_shen_he = "";
                    string sfz_tu_pian_shen_he = "";
                    string cheng_xing = "";

                    // Reads one member row by the normalized id. The helper class is reached
                    // through global:: because inside this class the simple name yong_hu refers to
                    // the method of that name.
                    shu_ju_ku_1_sql = "select id,yong_hu_lei_xing,yi_tian_dian_ji,yi_xing_qi_dian_ji,yi_yue_dian_ji,ji_fen,tou_xiang,zhuang_tai,xing_ming,shou_ji,Email,shua_xin,yu_yue_geng_xin,tui_jian_chu_shou,tui_jian_chu_zu,shang_jia_chu_shou,shang_jia_chu_zu,chu_shou,chu_zu,shi_fou_vip,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,cheng_xing from [yong_hu] where id = " + yong_hu_id;
                    OleDbDataReader yong_hu_dr = global::yong_hu.OleDbHelper5.GetDataReader(shu_ju_ku_1_sql);
                    if (yong_hu_dr.Read())
                    {
                        yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
                        yong_hu_dao_hang_yi_tian_dian_ji_shu = yong_hu_dr["yi_tian_dian_ji"].ToString();
                        yong_hu_dao_hang_yi_xing_qi_dian_ji_shu = yong_hu_dr["yi_xing_qi_dian_ji"].ToString();
                        yong_hu_dao_hang_yi_yue_dian_ji_shu = yong_hu_dr["yi_yue_dian_ji"].ToString();
                        yong_hu_dao_hang_ji_fen = yong_hu_dr["ji_fen"].ToString();
                        // Only the avatar file name, xing_ming, shou_ji and Email are HTML-encoded
                        // here. The counters and flags are used as raw column text.
                        tou_xiang = HttpUtility.HtmlEncode(yong_hu_dr["tou_xiang"].ToString());
                        xing_ming = HttpUtility.HtmlEncode(yong_hu_dr["xing_ming"].ToString());
                        zhuang_tai = yong_hu_dr["zhuang_tai"].ToString();
                        shou_ji = HttpUtility.HtmlEncode(yong_hu_dr["shou_ji"].ToString());
                        Email = HttpUtility.HtmlEncode(yong_hu_dr["Email"].ToString());
                        shua_xin = yong_hu_dr["shua_xin"].ToString();
                        yu_yue_geng_xin = yong_hu_dr["yu_yue_geng_xin"].ToString();
                        tui_jian_chu_shou = yong_hu_dr["tui_jian_chu_shou"].ToString();
                        tui_jian_chu_zu = yong_hu_dr["tui_jian_chu_zu"].ToString();
                        shang_jia_chu_shou = yong_hu_dr["shang_jia_chu_shou"].ToString();
                        shang_jia_chu_zu = yong_hu_dr["shang_jia_chu_zu"].ToString();
                        chu_shou = yong_hu_dr["chu_shou"].ToString();
                        chu_zu = yong_hu_dr["chu_zu"].ToString();
                        shi_fou_vip = yong_hu_dr["shi_fou_vip"].ToString();
                        zheng_shu_tp_shen_he = yong_hu_dr["zheng_shu_tp_shen_he"].ToString();
                        sfz_tu_pian_shen_he = yong_hu_dr["sfz_tu_pian_shen_he"].ToString();
                        cheng_xing = yong_hu_dr["cheng_xing"].ToString();
                    }
                    else
                    {

                        // The early return skips the shared close calls below, so this branch
                        // closes the reader and helper itself. It then returns the same alert and
                        // redirect as for a bad id.
                        yong_hu_dr.Close();
                        yong_hu_dr.Dispose();
                        global::yong_hu.OleDbHelper5.Close();
                        return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                    }
                    yong_hu_dr.Close();
                    yong_hu_dr.Dispose();
                    // On the normal path, every needed column has already been copied into locals,
                    // so the reader and helper can be closed before any page building starts.
                    global::yong_hu.OleDbHelper5.Close();


                    // yong_hu_guan_li_zuo first holds a template file name and is later reused to
                    // hold that file's contents.
                    string yong_hu_guan_li_zuo = "";
                    string yong_hu_quan_xian_biao = "";

                    // yong_hu_quan_xian_biao is later used as the table name for the quota row. A type 2 member
                    // with shi_fou_vip "1" or "2" reads the "vip" table instead of "jing_ji_ren".
                    // Other types leave both names empty.
                    switch (yong_hu_lei_xing)
                    {

                        case "1":
                            yong_hu_guan_li_zuo = "ye_zhu_zuo.html";
                            yong_hu_quan_xian_biao = "ye_zhu";

                            break;
                        case "2":
                            yong_hu_guan_li_zuo = "jjr_zuo.html";
                            yong_hu_quan_xian_biao = "jing_ji_ren";
                            if (shi_fou_vip == "1" || shi_fou_vip == "2")
                            {
                                yong_hu_quan_xian_biao = "vip";
                            }
                            break;
                        case "3":
                            yong_hu_guan_li_zuo = "zhong_jie_zuo.html";
                            yong_hu_quan_xian_biao = "zhong_jie_gong_si";
                            break;
                        // The quota query further down builds its table name from
                        // yong_hu_quan_xian_biao, so it depends on the type being 1, 2 or 3.
                        default:
                            break;

                    }

                    // The side and main fragments are inserted after the site-setting
                    // replacements. Site placeholders inside them therefore stay literal, while
                    // placeholders replaced later, such as {$yong_hu_zi_liao} or
                    // {$hui_yuan_tong_ji}, are filled wherever they appear, including inside these
                    // fragments.
                    yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", yong_hu_guan_li_zuo);
                    pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);

                    // The main area always uses shou_ye.html, whatever the member type.
                    string yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "shou_ye.html");
                    pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                    // Marks the current menu entry in bold by rewriting the literal anchor ending.
                    // Every matching anchor in the page is changed, and nothing changes if the
                    // template spells the anchor differently.
                    pageStr = pageStr.Replace(">中心首页</a>", "><strong>中心首页</strong></a>");

                    // An empty avatar name falls back to the shared wu_tu.gif image. Otherwise the
                    // encoded file name is appended to the tou_xiang folder path.
                    string tou_xiang_url = "";
                    if (tou_xiang == "")
                    {
                        tou_xiang_url = "../../../../tu_pian/wu_tu.gif";
                    }
                    else
                    {
                        tou_xiang_url = "../../../../yong_hu/tou_xiang/" + tou_xiang;
                    }
                    // Display strings for the profile block. Any of them that a member type does
                    // not set stay empty and render as empty cells.
                    string zhuang_tai_str = "";
                    string yong_hu_lei_xing_str = "";
                    string dian_pu_str = "";
                    string ren_zheng_str = "";
                    string sfz_zs_str = "";
                    string cheng_xing_zhuang_tai_str = "";
                    string cheng_xing_str = "";
                    // Type 1 gets a plain-text shop entry with no link, and no certification or
                    // cheng_xing row content.
                    if (yong_hu_lei_xing == "1")
                    {
                        yong_hu_lei_xing_str = "个人会员";
                        dian_pu_str = "进入店铺";
                        // For type 1, zhuang_tai '1' ends the request. The method returns at once
                        // with an alert listing the three site phones and three raw QQ numbers,
                        // then redirects to deng_lu, so the status text assigned just before does
                        // not reach the page.
                        if (zhuang_tai == "1")
                        {
                            zhuang_tai_str = "<img src=\"../../../../tu_pian/cuo.gif\" border=\"0\" height=\"12\" width=\"15\">已停用";
                            return "<script> alert('你的用户名 暂未开通 或 已被停用请联系 电话 " + g_l_y_dian_hua1 + " 或 " + g_l_y_dian_hua2 + " 或 " + g_l_y_dian_hua3 + " QQ：" + g_l_y_qq1 + " 或 " + g_l_y_qq2 + " 或 " + g_l_y_qq3 + "'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                        }
                        else
                        {
                            // Any other zhuang_tai value, including empty, counts as active for
                            // type 1.
                            zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" border=\"0\" height=\"12\" width=\"15\">已开通";
                        }
                    }
                    else if (yong_hu_lei_xing == "2")//经纪人和vip
                    {
                        yong_hu_lei_xing_str = "经纪人";
                        // Type 2 members get a shop link that carries their numeric id.
                        dian_pu_str = "<a href=\"../../../../dp/?id=" + yong_hu_id + "\">进入店铺</a>";

                        // Two badges are appended in a fixed order: the sfz_tu_pian_shen_he one
                        // first, then the zheng_shu_tp_shen_he one. Each flag counts as passed
                        // only when it is exactly '1', so an empty flag shows the not-passed
                        // image. xing_ming, already HTML-encoded, goes into each title attribute.
                        sfz_zs_str = "认&nbsp;&nbsp;&nbsp;&nbsp;证:";
                        if (sfz_tu_pian_shen_he == "1")
                        {
                            ren_zheng_str = ren_zheng_str + "<img title=\"" + xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
                        }
                        else
                        {
                            ren_zheng_str = ren_zheng_str + "<img title=\"" + xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
                        }
                        if (zheng_shu_tp_shen_he == "1")
                        {
                            ren_zheng_str = ren_zheng_str + "<img title=\"" + xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
                        }
                        else
                        {
                            ren_zheng_str = ren_zheng_str + "<img title=\"" + xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
                        }

                        // The cheng_xing cell defaults to the not-set text, with a link to the
                        // zi_liao_xiu_gai page. Only cheng_xing '1' switches it to the set text.
                        cheng_xing_str = "诚信声明:";
                        cheng_xing_zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" border=\"0\" height=\"12\" width=\"15\"><font color=\"red\">未设置诚信声明</font><a href=\"../../../../yong_hu/qi_ta/zi_liao_xiu_gai/\">立即设置</a>";

                        if (cheng_xing == "1")
                        {
                            cheng_xing_zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" border=\"0\" height=\"12\" width=\"15\">已设置";
                        }
                        // A suspended type 2 member is turned away before the VIP check. This
                        // alert lists only the three phones, not the QQ numbers.
                        if (zhuang_tai == "1")
                        {
                            zhuang_tai_str = "<img src=\"../../../../tu_pian/cuo.gif\" border=\"0\" height=\"12\" width=\"15\">已停用";
                            return "<script> alert('你的用户名已被停用请联系 电话 " + g_l_y_dian_hua1 + "或" + g_l_y_dian_hua2 + "或" + g_l_y_dian_hua3 + "'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                        }
                        // For an active type 2 member, the VIP flag alone decides the status cell.
                        // A value of '1' or '2' shows the VIP text. Anything else shows a red
                        // notice, includes OpenDivModal.js, and adds a link whose onclick calls
                        // AlertWin with an iframe pointing to shen_qing_vip. Quotes inside that
                        // iframe markup are written as &quot; because it sits in a single-quoted
                        // JavaScript string inside a double-quoted attribute.
                        if (shi_fou_vip == "1" || shi_fou_vip == "2")
                        {
                            zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" border=\"0\" height=\"12\" width=\"15\">已开通VIP";
                        }
                        else
                        {
                            zhuang_tai_str = "<font color=\"red\">未开通VIP</font>";
                            zhuang_tai_str = zhuang_tai_str + "<script type=\"text/javascript\" src=\"../../../../js/OpenDivModal.js\"></script>";
                            zhuang_tai_str = zhuang_tai_str + "<a href=\"#\" onclick=\"AlertWin('申请VIP','','<iframe id=&quot;ShoucangFrameID&quot;   width=315  height=282  frameborder=&quot;0&quot;  scrolling=&quot;no&quot;  src=&quot;../../../../yong_hu/qi_ta/shen_qing_vip/ &quot; ></iframe>',350,220)\" > 马上申请</a>";


                        }
                    }
                    else if (yong_hu_lei_xing == "3")
                    {
                        // Type 3 gets no zhuang_tai check and no certification or cheng_xing
                        // content, so those cells stay empty.
                        yong_hu_lei_xing_str = "中介公司";
                        dian_pu_str = "进入店铺";
                    }

                    // The profile block opens with the avatar cell, which links to the
                    // tou_xiang_xiu_gai page. After it come rows of four cells each (label, value,
                    // label, value), using classes glsy_z_p_you1 to glsy_z_p_you4.
                    string yong_hu_zi_liao = "<div class=\"y_h_y_hang\">";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_zhao_pian\"><div class=\"glsy_z_p_nei\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<a href=\"../../../../yong_hu/qi_ta/tou_xiang_xiu_gai/\" ><img src=\"" + tou_xiang_url + "\" border=\"0\" height=\"130\" width=\"100\"></a><a href=\"../../../../yong_hu/qi_ta/tou_xiang_xiu_gai/\" >修改头像</a>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div></div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">姓　　名:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\">" + xing_ming + " <a href=\"../../../../yong_hu/qi_ta/zi_liao_xiu_gai/\" >修改资料</a></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\">您的状态:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\">" + zhuang_tai_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">类　　型:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\">" + yong_hu_lei_xing_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\">服务热线:</div>";
                    // The service hotline cell shows only the first site phone.
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\">" + g_l_y_dian_hua1 + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">等　　级:</div>";
                    // The level image index comes from ji_fen through yong_hu_deng_ji.
                    // An empty or non-numeric ji_fen is read as 0 for the level only.
                    int ji_fen_shu;
                    int.TryParse(yong_hu_dao_hang_ji_fen, out ji_fen_shu);
                    // yong_hu_deng_ji's result becomes part of the image file name
                    // dj_<result>.gif. The statistics strip later shows the raw ji_fen text, not
                    // this parsed number.
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\"><img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(ji_fen_shu) + ".gif\" border='0'>";


                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\">网站帮助:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\"><a href=\"../../../../gong_gao/suo_you_bang_zhu/\" >进入帮助中心</a></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";


                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    // For types 1 and 3, sfz_zs_str and ren_zheng_str are empty, so this row's
                    // first two cells render blank.
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">" + sfz_zs_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\">" + ren_zheng_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\">我的店铺:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\">" + dian_pu_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">联系电话:</div>";
                    // shou_ji and Email were HTML-encoded when read, and each is followed by a
                    // link to its own change page.
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\">" + shou_ji + " <a href=\"../../../../yong_hu/qi_ta/xiu_gai_dian_hua/\" >申请修改电话</a></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\">Email地址:</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\">" + Email + " <a href=\"../../../../yong_hu/qi_ta/xiu_gai_Email/\" >申请修改</a></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";


                    // cheng_xing_str and its status are set only for type 2; other types get a row
                    // of four empty cells.
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you\">";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you1\">" + cheng_xing_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you2\">" + cheng_xing_zhuang_tai_str + "</div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you3\"></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "<div class=\"glsy_z_p_you4\"></div>";
                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    yong_hu_zi_liao = yong_hu_zi_liao + "</div>";

                    // The whole profile block replaces {$yong_hu_zi_liao} in one call, including
                    // any copy inside the inserted side or main fragments.
                    pageStr = pageStr.Replace("{$yong_hu_zi_liao}", yong_hu_zi_liao);

                    // Six listing counts follow, three on er_shou_fang and three on zu_fang, all
                    // limited to this member's fa_bu_yong_hu_id. In each group of three, the first
                    // count requires shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0. The second
                    // adds tui_jian = 1. The third takes shi_fou_cheng_jiao = 3 with
                    // shi_fou_shang_chu = 0.
                    string chu_shou_tao_shu = "0";//出售的房产套数
                    // The same helper's ExecuteScalar result is assigned straight to an int
                    // further down, so ToString here yields the count as plain digits. The helper
                    // is closed after each single query.
                    chu_shou_tao_shu = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    er_shou_fang.OleDbHelper6.Close();

                    string Tui_jian_chu_shou = "0";//出售的推荐
                    Tui_jian_chu_shou = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    er_shou_fang.OleDbHelper6.Close();

                    string Shang_jia_chu_shou = "0";//下架
                    Shang_jia_chu_shou = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    er_shou_fang.OleDbHelper6.Close();

                    string zu_fang_xing_fa_bu = "0";//出租房产套数
                    zu_fang_xing_fa_bu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    zu_fang.OleDbHelper7.Close();

                    string Tui_jian_chu_zu = "0";//出租的推荐
                    Tui_jian_chu_zu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and shi_fou_shang_chu = 0 and tui_jian = 1 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    zu_fang.OleDbHelper7.Close();

                    string Shang_jia_chu_zu = "0";//下架
                    Shang_jia_chu_zu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_cheng_jiao = 3 and shi_fou_shang_chu = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id).ToString();
                    zu_fang.OleDbHelper7.Close();

                    string shou_xin_tiao_shu = "0";
                    // Counts rows in duan_xin whose shou_xin_ren_id is this member; the cell links
                    // to the shou_duan_xin page.
                    shou_xin_tiao_shu = duan_xin.OleDbHelper3.ExecuteScalar("select count(id) from [duan_xin] where shou_xin_ren_id = " + yong_hu_id).ToString();
                    duan_xin.OleDbHelper3.Close();

                    // The statistics strip has eleven cells in a fixed order: three sale counts,
                    // three rent counts, the one-day, one-week and one-month click counters from
                    // the member row, the message count, and the ji_fen text. The third, sixth and
                    // ninth cells use class t_j_h_1ge2.
                    string hui_yuan_tong_ji = "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/\" ><strong>" + chu_shou_tao_shu + "</strong></a></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/?xian_shi=tui_jian\" ><strong>" + Tui_jian_chu_shou + "</strong></a></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge2\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/?xian_shi=shang_jia\" ><strong>" + Shang_jia_chu_shou + "</strong></a></div></div>";

                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/\" ><strong>" + zu_fang_xing_fa_bu + "</strong></a></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/?xian_shi=tui_jian\" ><strong>" + Tui_jian_chu_zu + "</strong></a></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge2\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/guang_li_chu_shou/?xian_shi=shang_jia\" ><strong>" + Shang_jia_chu_zu + "</strong></a></div></div>";

                    // These click counters are printed exactly as read from the member row, so a
                    // NULL column shows as an empty cell rather than 0.
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><strong>" + yong_hu_dao_hang_yi_tian_dian_ji_shu + "</strong></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><strong>" + yong_hu_dao_hang_yi_xing_qi_dian_ji_shu + "</strong></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge2\"><div class=\"t_j_h_1g_nei\"><strong>" + yong_hu_dao_hang_yi_yue_dian_ji_shu + "</strong></div></div>";

                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><a href=\"../../../../yong_hu/shou_duan_xin/\" ><strong>" + shou_xin_tiao_shu + "</strong></a></div></div>";
                    hui_yuan_tong_ji = hui_yuan_tong_ji + "<div class=\"t_j_h_1ge\"><div class=\"t_j_h_1g_nei\"><strong>" + yong_hu_dao_hang_ji_fen + "</strong></div></div>";


                    pageStr = pageStr.Replace("{$hui_yuan_tong_ji}", hui_yuan_tong_ji);

                    // wen_xing_ti_shi collects the quota panel. For each limit it shows the
                    // allowed number, the number used, and the difference between them.
                    string wen_xing_ti_shi = "";

                    // One row (id = 1) of the table chosen by yong_hu_quan_xian_biao holds the daily and total
                    // quotas for this member type.
                    shu_ju_ku_1_sql = "select shua_xin,yu_yue_shua_xin,fa_bu_chu_shou,fa_bu_chu_zu,tui_jian_chu_shou,tui_jian_chu_zu,shang_jia_chu_shou,shang_jia_chu_zu from [" + yong_hu_quan_xian_biao + "] where id = 1 order by id desc";
                    // The quota row is read through the yong_hu_quan_xian helper. Read's result is
                    // not checked, so a row with id 1 must exist in the chosen table.
                    OleDbDataReader shua_xin_cheng_shu_dr = yong_hu_quan_xian.OleDbHelper16.GetDataReader(shu_ju_ku_1_sql);

                    shua_xin_cheng_shu_dr.Read();
                    string shua_xin_cheng_shu = shua_xin_cheng_shu_dr["shua_xin"].ToString();
                    string yu_yue_shua_xin = shua_xin_cheng_shu_dr["yu_yue_shua_xin"].ToString();
                    string fa_bu_chu_shou = shua_xin_cheng_shu_dr["fa_bu_chu_shou"].ToString();
                    string fa_bu_chu_zu = shua_xin_cheng_shu_dr["fa_bu_chu_zu"].ToString();
                    string qx_tui_jian_chu_shou = shua_xin_cheng_shu_dr["tui_jian_chu_shou"].ToString();
                    string qx_tui_jian_chu_zu = shua_xin_cheng_shu_dr["tui_jian_chu_zu"].ToString();
                    string qx_shang_jia_chu_shou = shua_xin_cheng_shu_dr["shang_jia_chu_shou"].ToString();
                    string qx_shang_jia_chu_zu = shua_xin_cheng_shu_dr["shang_jia_chu_zu"].ToString();

                    // All eight quota values are copied into locals before closing, so the reader
                    // is released before the arithmetic.
                    shua_xin_cheng_shu_dr.Close();
                    shua_xin_cheng_shu_dr.Dispose();
                    yong_hu_quan_xian.OleDbHelper16.Close();

                    // Empty quota columns become '0' because Convert.ToInt32 throws
                    // FormatException on an empty string, and a NULL column reaches here as empty
                    // text. A non-numeric, non-empty value would still throw in the subtraction
                    // below.
                    if (shua_xin_cheng_shu == "")
                    {
                        shua_xin_cheng_shu = "0";
                    }
                    if (yu_yue_shua_xin == "")
                    {
                        yu_yue_shua_xin = "0";
                    }
                    if (fa_bu_chu_shou == "")
                    {
                        fa_bu_chu_shou = "0";
                    }
                    if (fa_bu_chu_zu == "")
                    {
                        fa_bu_chu_zu = "0";
                    }
                    if (qx_tui_jian_chu_shou == "")
                    {
                        qx_tui_jian_chu_shou = "0";
                    }
                    if (qx_tui_jian_chu_zu == "")
                    {
                        qx_tui_jian_chu_zu = "0";
                    }
                    if (qx_shang_jia_chu_shou == "")
                    {
                        qx_shang_jia_chu_shou = "0";
                    }
                    if (qx_shang_jia_chu_zu == "")
                    {
                        qx_shang_jia_chu_zu = "0";
                    }

                    // The member row's used counters get the same treatment, so a NULL counter
                    // subtracts 0.
                    if (shua_xin == "")
                    {
                        shua_xin = "0";
                    }
                    if (yu_yue_geng_xin == "")
                    {
                        yu_yue_geng_xin = "0";
                    }
                    if (chu_shou == "")
                    {
                        chu_shou = "0";
                    }
                    if (chu_zu == "")
                    {
                        chu_zu = "0";
                    }
                    if (tui_jian_chu_shou == "")
                    {

                        tui_jian_chu_shou = "0";
                    }
                    if (tui_jian_chu_zu == "")
                    {

                        tui_jian_chu_zu = "0";
                    }
                    if (shang_jia_chu_shou == "")
                    {

                        shang_jia_chu_shou = "0";
                    }
                    if (shang_jia_chu_zu == "")
                    {

                        shang_jia_chu_zu = "0";
                    }

                    // These published totals count every er_shou_fang and zu_fang row of this
                    // member with no status filter, so rows with shi_fou_shang_chu = 1 are
                    // included in the used figure.
                    int fa_bu_chu_shou_shu_liang = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where fa_bu_yong_hu_id = " + yong_hu_id);
                    er_shou_fang.OleDbHelper6.Close();

                    int fa_bu_chu_zu_shu_liang = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where fa_bu_yong_hu_id = " + yong_hu_id);
                    zu_fang.OleDbHelper7.Close();

                    // Each remaining amount is quota minus used, with no lower bound. A daily
                    // quota of 10 with shua_xin 3 gives 7, while a sale quota of 5 with 7
                    // published rows gives -2, and that negative number is printed as is.
                    int kj_shua_xin_cheng_shu = Convert.ToInt32(shua_xin_cheng_shu) - Convert.ToInt32(shua_xin);
                    int kj_shua_xin_yu_yue_shu = Convert.ToInt32(yu_yue_shua_xin) - Convert.ToInt32(yu_yue_geng_xin);
                    int kj_fa_bu_chu_shou = Convert.ToInt32(fa_bu_chu_shou) - fa_bu_chu_shou_shu_liang;
                    int kj_fa_bu_chu_zu = Convert.ToInt32(fa_bu_chu_zu) - fa_bu_chu_zu_shu_liang;
                    // The remaining counts for recommendations and shang_jia use the member row's
                    // own counters, not the listing counts queried earlier for the statistics
                    // strip.
                    int kj_tui_jian_chu_shou = Convert.ToInt32(qx_tui_jian_chu_shou) - Convert.ToInt32(tui_jian_chu_shou);
                    int kj_tui_jian_chu_zu = Convert.ToInt32(qx_tui_jian_chu_zu) - Convert.ToInt32(tui_jian_chu_zu);
                    int kj_shang_jia_chu_shou = Convert.ToInt32(qx_shang_jia_chu_shou) - Convert.ToInt32(shang_jia_chu_shou);
                    int kj_shang_jia_chu_zu = Convert.ToInt32(qx_shang_jia_chu_zu) - Convert.ToInt32(shang_jia_chu_zu);



                    int yi_chu_shou = 0;
                    int yi_chu_zu = 0;

                    // yi_chu_shou and yi_chu_zu count this member's rows with shi_fou_shang_chu =
                    // 1. They fill the last panel row, which links to the esf_hui_shou and
                    // zf_hui_shou pages.
                    yi_chu_shou = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + yong_hu_id);
                    er_shou_fang.OleDbHelper6.Close();
                    yi_chu_zu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + yong_hu_id);
                    zu_fang.OleDbHelper7.Close();

                    // The panel is a left decoration div plus a right column of rows. Each row
                    // holds three cells (allowed, used, remaining) separated by
                    // y_h_y_h_t_s_y_h_jian_ge spacer divs. The remaining number is green; the
                    // other two are red.
                    wen_xing_ti_shi = "<div class=\"y_h_y_h_ti_shi\">";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_zuo\"><div class=\"y_h_y_h_t_s_z_zhong\"></div></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_you\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">您每天可以刷新: <strong><font color=\"red\">" + shua_xin_cheng_shu + "</font></strong> 条</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">今天已经刷新: <strong><font color=\"red\">" + shua_xin + "</font></strong> 条</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">今天还可以刷新: <strong><font color=\"Green\">" + kj_shua_xin_cheng_shu + "</font></strong> 条</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">您每天可以预约刷新: <strong><font color=\"red\">" + yu_yue_shua_xin + "</font></strong> 条</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">今天已经预约刷新: <strong><font color=\"red\">" + yu_yue_geng_xin + "</font></strong> 条</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">今天还可以刷新预约: <strong><font color=\"Green\">" + kj_shua_xin_yu_yue_shu + "</font></strong> 条</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";


                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    // For publishing, the used figure shown is the database count
                    // fa_bu_chu_shou_shu_liang. The refresh, recommendation and shang_jia rows
                    // show counters stored on the member row instead.
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">您可以发布出售房源: <strong><font color=\"red\">" + fa_bu_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经发布了: <strong><font color=\"red\">" + fa_bu_chu_shou_shu_liang + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以发布: <strong><font color=\"Green\">" + kj_fa_bu_chu_shou + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">您可以发布出租房源: <strong><font color=\"red\">" + fa_bu_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经发布了: <strong><font color=\"red\">" + fa_bu_chu_zu_shu_liang + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以发布: <strong><font color=\"Green\">" + kj_fa_bu_chu_zu + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";


                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">在出售房源中，您可以设置推荐: <strong><font color=\"red\">" + qx_tui_jian_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经推荐: <strong><font color=\"red\">" + tui_jian_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以推荐: <strong><font color=\"Green\">" + kj_tui_jian_chu_shou + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">在出租房源中，您可以设置推荐: <strong><font color=\"red\">" + qx_tui_jian_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经推荐: <strong><font color=\"red\">" + tui_jian_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以推荐: <strong><font color=\"Green\">" + kj_tui_jian_chu_zu + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">在出售房源中，您可以设置上架: <strong><font color=\"red\">" + qx_shang_jia_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经上架: <strong><font color=\"red\">" + shang_jia_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以上架: <strong><font color=\"Green\">" + kj_shang_jia_chu_shou + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">在出租房源中，您可以设置上架: <strong><font color=\"red\">" + qx_shang_jia_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">已经上架: <strong><font color=\"red\">" + shang_jia_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">还可以上架: <strong><font color=\"Green\">" + kj_shang_jia_chu_zu + "</font></strong> 套</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_hang\">";

                    // The last row has two cells, one per listing table, and has no remaining
                    // figure.
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\">在您的回收站中:有<a href=\"../../../../yong_hu/esf_hui_shou/\">删除</a>出售房源 <strong><font color=\"red\">" + yi_chu_shou + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "<div class=\"y_h_y_h_t_s_y_h_yuan_shu\"><a href=\"../../../../yong_hu/zf_hui_shou/\">删除</a>出租房源: <strong><font color=\"red\">" + yi_chu_zu + "</font></strong> 套</div><div class=\"y_h_y_h_t_s_y_h_jian_ge\"></div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";
                    wen_xing_ti_shi = wen_xing_ti_shi + "</div>";

                    // The placeholder name in the template is {$wen_xing_ti_shi}, the same as the
                    // variable's name.
                    pageStr = pageStr.Replace("{$wen_xing_ti_shi}", wen_xing_ti_shi);


                    // Builds up to eight links from gong_gao rows with fen_lei = 1, newest id
                    // first. Titles are inserted as stored, and the loop stops reading once the
                    // eighth link has been added.
                    string guan_li_gong_gao = "";
                    shu_ju_ku_1_sql = "select id,biao_ti,nei_rong from [gong_gao] where fen_lei = 1 order by id desc";
                    // The guang_li_yuan helper is used again after its earlier Close, following
                    // the same close-after-use order.
                    OleDbDataReader guan_li_gong_gao_dr = guang_li_yuan.OleDbHelper2.GetDataReader(shu_ju_ku_1_sql);
                    int guan_li_gong_gao_num = 0;
                    while (guan_li_gong_gao_dr.Read())
                    {
                        guan_li_gong_gao = guan_li_gong_gao + "<div class=\"htsy_b_z_hang\"><a href=\"../../../../gong_gao/n" + guan_li_gong_gao_dr["id"].ToString() + "/\">" + guan_li_gong_gao_dr["biao_ti"].ToString() + "</a></div>";
                        guan_li_gong_gao_num = guan_li_gong_gao_num + 1;
                        if (guan_li_gong_gao_num == 8) { break; }
                    }
                    guan_li_gong_gao_dr.Close();
                    guan_li_gong_gao_dr.Dispose();
                    guang_li_yuan.OleDbHelper2.Close();

                    // The announcement list goes into {$wang_zhan_gong_gao}; with no matching rows
                    // the placeholder becomes empty.
                    pageStr = pageStr.Replace("{$wang_zhan_gong_gao}", guan_li_gong_gao);


                    string bang_zhu_zong_lan = "";//帮助信息

                    // The help list's filter depends on the member type. Type 1 reads fen_lei = 3,
                    // type 2 reads fen_lei = 2, and type 3 reads every fen_lei above 1. Any other
                    // type leaves the WHERE clause empty, so all rows are read, including fen_lei
                    // 1 announcements.
                    string cha_xun_tiao_jian = "";
                    if (yong_hu_lei_xing == "1")
                    {
                        cha_xun_tiao_jian = "where fen_lei = 3";
                    }
                    else if (yong_hu_lei_xing == "2")
                    {
                        cha_xun_tiao_jian = "where fen_lei = 2";
                    }
                    else if (yong_hu_lei_xing == "3")
                    {
                        cha_xun_tiao_jian = "where fen_lei > 1";
                    }
                    shu_ju_ku_1_sql = "select id,biao_ti,nei_rong from [gong_gao] " + cha_xun_tiao_jian + " order by id desc";
                    // Same eight-row cap, newest-first order and raw titles as the announcement
                    // list; the result fills {$wang_zhan_bang_zhu}.
                    OleDbDataReader bang_zhu_zong_lan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(shu_ju_ku_1_sql);
                    int bang_zhu_zong_lan_num = 0;
                    while (bang_zhu_zong_lan_dr.Read())
                    {
                        bang_zhu_zong_lan = bang_zhu_zong_lan + "<div class=\"htsy_b_z_hang\"><a href=\"../../../../gong_gao/n" + bang_zhu_zong_lan_dr["id"].ToString() + "/\">" + bang_zhu_zong_lan_dr["biao_ti"].ToString() + "</a></div>";
                        bang_zhu_zong_lan_num = bang_zhu_zong_lan_num + 1;
                        if (bang_zhu_zong_lan_num == 8) { break; }
                    }
                    bang_zhu_zong_lan_dr.Close();
                    bang_zhu_zong_lan_dr.Dispose();
                    guang_li_yuan.OleDbHelper2.Close();

                    pageStr = pageStr.Replace("{$wang_zhan_bang_zhu}", bang_zhu_zong_lan);




                    //文字友链
                    string wen_zi_link = "";
                    // Both link placeholders are replaced with empty strings, so their literal
                    // text does not reach the page.
                    pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link);
                    //图片链接
                    string tu_pian_link = "";
                    pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link);
                    //热门搜索

                    pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));


                    //调用导航信息
                    pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));

                    // Uri.Host gives only the host name of the current request, without scheme,
                    // port or path.
                    pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

                    // This is the only case, so the break leads straight to returning the filled
                    // pageStr.
                    break;
            }

            // Returns the built page, or, for an unhandled xing_wei value, whatever pageStr
            // already held.
            return pageStr;
        }
        #region  全局变量
        /// <summary>
        /// fo reads template files by folder and file name; a new one is created with each instance
        /// of this class.
        /// </summary>
        CBF.Common.FileOper fo = new CBF.Common.FileOper();
        /// <summary>
        /// pageStr is the working page that yong_hu fills in. It starts empty, and yong_hu's first
        /// assignment resets it before any template text is added.
        /// </summary>
        string pageStr = string.Empty;
        #endregion
    }
