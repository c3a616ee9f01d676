/*
 * Builds the HTML for one user's shop message page and serves it either from a cached file or
 * freshly rendered. zhu_kong is the entry point: a post (xing_wei "fa_bu") goes straight to
 * er_shou_fang. Otherwise zhu_kong derives a cache file name from the query string, reads it if
 * its age is inside the configured window, or calls er_shou_fang and writes the result back.
 * er_shou_fang joins template files, fills {$...} placeholders from several OleDb tables, updates
 * the user's click counters, and returns the page. Both methods share the pageStr field, and
 * er_shou_fang overwrites it on entry.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CBF.Common;

public partial class dp_liu_yan_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    FileOper fo = new FileOper();
    /// <summary>
    /// Shared render buffer: er_shou_fang assigns the template text to it first, and zhu_kong
    /// either sets it from er_shou_fang's result or from the cached file before returning it.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// 输出到浏览器网页
    /// </summary>
    public string wang_zhan_ming { get; set; }
    /// <summary>
    /// Used only as a replacement value for {$ping_dao_ming}; when it is null, String.Replace
    /// removes the placeholder instead of inserting text.
    /// </summary>
    public string ping_dao_ming { get; set; }
    public string biao_ti { get; set; }
    public string shuo_ming { get; set; }

    /// <summary>
    /// The properties from here to guan_jian_ci are filled from the query string in er_shou_fang.
    /// On a cache hit er_shou_fang does not run, so they keep whatever values they already had,
    /// which is the default for a fresh page instance.
    /// </summary>
    public int fang_shi { get; set; }
    public string cheng_shi { get; set; }
    public string xian_ming { get; set; }
    public string zhen_ming { get; set; }

    public int xian_lu { get; set; }
    public int zhan_tai { get; set; }
    public int ye { get; set; }
    public string zu_jin { get; set; }
    public string yong_tu { get; set; }
    public string zhuang_xiu { get; set; }
    public string fang_xing { get; set; }
    public string zong_jia { get; set; }
    public string mian_ji { get; set; }
    public string pai_xu { get; set; }
    public string te_se_wei_zhi { get; set; }
    public string xiao_qu { get; set; }
    public string zhuang_kuang { get; set; }
    public string fang_yuan_fen_lei { get; set; }
    /// <summary>
    /// Kept as the query text rather than an int because it is concatenated straight into several
    /// SQL statements and URLs below.
    /// </summary>
    public string yong_hu_id { get; set; }

    public string xiang_xi_ci { get; set; }
    public string guan_jian_ci { get; set; }

    /// <summary>
    /// 主控
    /// </summary>
    public String zhu_kong()
    {
        //发布留言不走缓存
        if (Request.QueryString["xing_wei"] == "fa_bu" || Request.Form["xing_wei"] == "fa_bu")
        {
            // Posting bypasses the cache so that each submission reaches the insert in
            // er_shou_fang; a cached page would return HTML without running it.
            return er_shou_fang() + fang_dao_ban("no", "yes");
        }
        string dangQianUrl = Request.Url.AbsoluteUri;

        // The Replace-then-compare detects whether ".aspx?" occurs at all. For example
        // ".../Default.aspx?id=5" becomes ".../Default*id=5", so the query part "id=5" sits at
        // index 1 after splitting on '*'.
        if (dangQianUrl.Replace(".aspx?", "*") != dangQianUrl)
        {
            dangQianUrl = dangQianUrl.Replace(".aspx?", "*");
            string[] urlArray = dangQianUrl.Split('*');
            // Only the text between the first and second '*' is used, so a second ".aspx?" or a
            // literal '*' in the query cuts the key short. The result, passed through
            // liu_zi_mu_he_shu_zi, becomes the cache file name, so each distinct query maps to its
            // own cached page.
            dangQianUrl = liu_zi_mu_he_shu_zi(urlArray[1]);
        }
        else
        {
            // A request with no query string shares a single cache entry named Default.html.
            dangQianUrl = "Default";
        }

        //读取更新时打开页面方式
        string[] gengXinDaKaiFangShi = gen_xin_txt;

        //分钟数
        int shi_chang = Convert.ToInt32(gengXinDaKaiFangShi[0]);
        //次数
        int dan_wei = Convert.ToInt32(gengXinDaKaiFangShi[1]);

        //删除指定时间数量之前的文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, @"\dp\ly\huan_cun\");

        // The same folder is passed to the purge call above, so that call and the cache read or
        // write below work on one set of files.
        string folder_path = @"\dp\ly\huan_cun\";
        string file_name = dangQianUrl + ".html";

        //多久之前的时间
        int duoJiuZhiQianShiJian = xiu_gai_duo_jiu(dan_wei, folder_path + file_name);

        // The cache is fresh while the age from xiu_gai_duo_jiu lies within ±(shi_chang − 1). For
        // example, with shi_chang 5 the bounds are 4 and −4, so an age of 3 reads the file and an
        // age of 5 rebuilds it.
        int zheng_shi_jian = shi_chang - 1;
        int fu_shi_jian = -(shi_chang - 1);

        // With shi_chang 1 both bounds are 0, so any age other than 0 triggers a rebuild.
        if (shi_chang == 1)
        {
            fu_shi_jian = 0;
        }

        // A rebuild calls er_shou_fang, which also increments the click counters, so the counters
        // change only when the page is regenerated, not on cache hits. Whatever er_shou_fang
        // returns, including the not-found script, is what gets stored.
        if (duoJiuZhiQianShiJian > zheng_shi_jian || duoJiuZhiQianShiJian < fu_shi_jian)
        {
            pageStr = er_shou_fang();
            // A failed write is ignored, so the freshly built page is still returned; the next
            // request simply rebuilds again.
            try
            {
                fo.writeOneFile(folder_path, file_name, pageStr);
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // A cache hit returns the stored text without touching the database.
            pageStr = fo.readOneFile(folder_path, file_name);
        }

        // fang_dao_ban is appended outside the cache, so its output is computed on every request
        // and never stored.
        return pageStr + fang_dao_ban("no", "yes");

    }

    /// <summary>
    /// 二手房
    /// </summary>
    public string er_shou_fang()
    {
        // Header, body and footer templates are concatenated first; every Replace below works on
        // this combined text, so a placeholder in any of the three parts gets filled.
        pageStr = fo.readOneFile(@"\mo_ban\dian_pu\", "tou.html");
        pageStr += fo.readOneFile(@"\mo_ban\dian_pu\", "dp_liu_yan.html");
        pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");

        String str = Request.QueryString["fang_shi"];
        // A missing or empty parameter becomes "0". For the parameters converted with
        // Convert.ToInt32, non-numeric text throws FormatException instead of falling back.
        if (str == "" || str == null)
        {
            str = "0";
        }
        fang_shi = Convert.ToInt32(str); // 仅首页(0);出售(1)；出租(2)

        str = Request.QueryString["xian_lu"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        xian_lu = Convert.ToInt32(str);

        str = Request.QueryString["zhan_tai"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        zhan_tai = Convert.ToInt32(str); //站台 0

        str = Request.QueryString["ye"];
        if (str == "" || str == null)
        {
            str = "1";
        }
        // The page parameter defaults to "1" rather than "0", unlike the other parameters.
        ye = Convert.ToInt32(str);//页数 1

        str = Request.QueryString["zu_jin"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        zu_jin = str;//租金 0

        str = Request.QueryString["yong_tu"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        yong_tu = str;//用途 0

        str = Request.QueryString["zhuang_xiu"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        zhuang_xiu = str;//装修 0

        str = Request.QueryString["fang_xing"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        fang_xing = str;//房型 0

        str = Request.QueryString["zong_jia"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        zong_jia = str;//总价 0

        str = Request.QueryString["mian_ji"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        mian_ji = str;// 面积 0

        str = Request.QueryString["pai_xu"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        pai_xu = str;//排序 0

        str = Request.QueryString["te_se_wei_zhi"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        te_se_wei_zhi = str;//特色位置 0

        str = Request.QueryString["xiao_qu"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        xiao_qu = str;//小区 0

        str = Request.QueryString["zhuang_kuang"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        zhuang_kuang = str;//状况 0

        str = Request.QueryString["fang_yuan_fen_lei"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        fang_yuan_fen_lei = str; //房源分类 0商家　１个人　２经纪人

        str = Request.QueryString["id"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        int yongHuIdShu;
        // Text that int.TryParse rejects, such as "abc", becomes "0". Text it accepts is kept
        // exactly as typed, including any surrounding spaces or sign.
        if (!int.TryParse(str, out yongHuIdShu))
        {
            str = "0";
        }
        yong_hu_id = str; //用户id

        str = Request.QueryString["guan_jian_ci"];
        if (str == "" || str == null)
        {
            str = "0";
        }
        guan_jian_ci = str; //关键词



        string sql = "";
        DateTime t1 = System.DateTime.Now;
        // The action is taken from the query string first and the posted form second; it ends up
        // as "" when neither supplies one.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        //处理模式
        if (xing_wei == "fa_bu")
        {
            //验证码
            String str_yan_zheng_ma = Request.Form["yan_zheng_ma"];
            // A missing form field is given a non-null placeholder so the comparison below can run
            // without a null check.
            if (str_yan_zheng_ma == null)
            {
                str_yan_zheng_ma = "无";
            }

            // Both a missing session code and a mismatch return the same alert plus tiao_zhuan(),
            // and the message is not inserted.
            if (Session["yan_zheng_ma"] == null)
            {
                return "<script> alert('请输入验证码'); </script>"
+ tiao_zhuan();
            }
            else
            {
                if (str_yan_zheng_ma != Session["yan_zheng_ma"].ToString())
                {
                    return "<script> alert('请输入验证码'); </script>"
 + tiao_zhuan();
                }

            }
            // The code is removed after a successful match, so the same code cannot be reused for
            // a second post without a new one being set in the session.
            Session.Remove("yan_zheng_ma");

            // This local biao_ti hides the biao_ti property inside this block, so the property is
            // not changed by a post.
            String biao_ti = Request.Form["biao_ti"];
            String nei_rong = Request.Form["Content"];
            // Null fields become empty strings, and each single quote is doubled so the values
            // stay inside the quoted SQL literals of the insert.
            biao_ti = (biao_ti ?? "").Replace("'", "''");
            nei_rong = (nei_rong ?? "").Replace("'", "''");

            // Posts from visitors who are not logged in are recorded with sender id "0"; a
            // logged-in sender's id comes from set_or_get_ip_admin("", "get").
            string fa_bu_ren_id = "0";
            if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
            {
                fa_bu_ren_id = set_or_get_ip_admin("", "get");
            }


            // The recipient is the page owner's yong_hu_id. The time is t1.ToString(), so its text
            // format follows the server's current culture.
            sql = "insert into [duan_xin](biao_ti,nei_rong,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('" + biao_ti + "','" + nei_rong + "','" + fa_bu_ren_id + "','" + yong_hu_id + "','" + t1.ToString() + "')";
            duan_xin.OleDbHelper3.ExecuteCmd(sql);
            duan_xin.OleDbHelper3.Close();

            // Convert.ToString of a null referrer yields "", so a request without a referrer gets
            // only the alert and no redirect. Otherwise the referrer is attribute-encoded into a
            // zero-delay meta refresh.
            String lasturl = Convert.ToString(Request.UrlReferrer);
            return "<script> alert('您的留言发布成功(*^__^*)'); </script>"
 + (lasturl == "" ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlAttributeEncode(lasturl) + "'>");


        }

        // Site-wide settings come from the single guang_li_yuan row with id 1.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        // The result of Read is not checked, so this row must exist; indexing the reader with no
        // current row throws.
        reader.Read();
        cheng_shi = huan_yuan_te_shu_fu_hao(reader["gong_si_qu_yu"].ToString());

        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(reader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(reader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(reader["dian_hua1"].ToString()));
        // The separator is added even when the second or third phone number is empty, so the page
        // then shows a bare " - ".
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(reader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(reader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(reader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(reader["bie_an"].ToString()));

        wang_zhan_ming = huan_yuan_te_shu_fu_hao(reader["wan_zhan_ming"].ToString());

        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(reader["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(reader["tong_ji_dai_ma"].ToString()));

        // Each of qq1 to qq3 is handled the same way: a non-empty value is embedded twice into a
        // link-and-image snippet that uses the site name as alt and title, and an empty value
        // removes its placeholder.
        if (reader["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (reader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (reader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        // The service-range block appears only when the field is non-empty; otherwise the
        // placeholder is replaced with nothing.
        string fuWuFanWei = "";
        if (reader["fu_wu_fan_wei"].ToString() != "")
        {
            fuWuFanWei = "<div class=\"di_nei_rong\">服务范围：" + reader["fu_wu_fan_wei"].ToString() + "</div>";
        }

        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fuWuFanWei);


        // The reader and the helper connection are closed before the next helper is used; each
        // table below follows the same open, read, close pattern.
        reader.Close();
        reader.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        //-----------------------个人和经纪人信息查询开始---------------------


        string yongHuLeiXing = "";
        string xian_id = "";
        string xing_ming = "";
        string shou_ji = "";
        string tou_xiang = "";
        string gong_si = "";
        string ji_fen = "";
        string fu_wu_qu_yu = "";
        string gong_si_dian_hua = "";
        string Email = "";
        string ming_pian = "";
        string qian_ming = "";
        //个人资料中的简历弃用('tu jian li')
        string tu_jian_li = "";
        
        string zheng_shu_tp_shen_he = "";
        string sfz_tu_pian_shen_he = "";

        string dian_pu_gong_gao = "";
        //B端追加
        string zong_dian_ji = "";
        string yi_tian_dian_ji = "";
        string shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_xing_qi_dian_ji = "";
        string shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_yue_dian_ji = "";
        string shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string dian_pu_banner = "";
        string dian_pu_ming = "";
        // Loads the page owner's profile and click-counter columns for yong_hu_id.
        sql = "select id,yong_hu_lei_xing,xian_id,xing_ming,shou_ji,zong_dian_ji,yi_tian_dian_ji,shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_xing_qi_dian_ji,shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_yue_dian_ji,shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian,tou_xiang,gong_si,ji_fen,fu_wu_qu_yu,gong_si_dian_hua,Email,ming_pian,qian_ming,jian_li,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,dian_pu_gong_gao,Banner,dian_pu_ming from [yong_hu] where id = " + yong_hu_id;


        OleDbDataReader reader1 = yong_hu.OleDbHelper5.GetDataReader(sql);
        // At most one row is read. All later uses of the locals declared above rely on this branch
        // having filled them.
        if (reader1.Read())
        {
            yongHuLeiXing = reader1["yong_hu_lei_xing"].ToString();
            xian_id = reader1["xian_id"].ToString();
            xing_ming = reader1["xing_ming"].ToString();
            shou_ji = reader1["shou_ji"].ToString();
            tou_xiang = reader1["tou_xiang"].ToString();
            gong_si = reader1["gong_si"].ToString();
            ji_fen = reader1["ji_fen"].ToString();
            fu_wu_qu_yu = reader1["fu_wu_qu_yu"].ToString();
            gong_si_dian_hua = reader1["gong_si_dian_hua"].ToString();
            Email = reader1["Email"].ToString();
            ming_pian = reader1["ming_pian"].ToString();
            qian_ming = reader1["qian_ming"].ToString();
            tu_jian_li = reader1["jian_li"].ToString();
            zheng_shu_tp_shen_he = reader1["zheng_shu_tp_shen_he"].ToString();
            sfz_tu_pian_shen_he = reader1["sfz_tu_pian_shen_he"].ToString();

            dian_pu_gong_gao = huan_yuan_te_shu_fu_hao(reader1["dian_pu_gong_gao"].ToString());

            zong_dian_ji = reader1["zong_dian_ji"].ToString();
            yi_tian_dian_ji = reader1["yi_tian_dian_ji"].ToString();
            shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = reader1["shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_xing_qi_dian_ji = reader1["yi_xing_qi_dian_ji"].ToString();
            shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = reader1["shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_yue_dian_ji = reader1["yi_yue_dian_ji"].ToString();
            shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = reader1["shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            dian_pu_banner = reader1["Banner"].ToString();
            dian_pu_ming = reader1["dian_pu_ming"].ToString();
        }
        else
        {
            // An unknown id closes the reader and helper first, then returns only an alert and a
            // redirect, so none of the template placeholders are filled.
            reader1.Close();
            reader1.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script>"
        + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        reader1.Close();
        reader1.Dispose();
        yong_hu.OleDbHelper5.Close();
        //-----------------------个人和经纪人信息查询结束--------------------------
        //-------------------评价标签-------------------------开始
        string biao_qian = "";

        // The county name is looked up from the profile's xian_id; it is also reused for the
        // keywords text at the end.
        xian_ming = get_cheng_shi_ming(xian_id);
        //----------------评价标签-------------



        string youBianGuangGao = "";

        int guangGaoJiShu = 0;
        // Ads are taken from rows with guang_gao_wei_zhi = 2 in the order the query returns them.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader guang_gao_odr = guang_gao.OleDbHelper13.GetDataReader(sql);


        while (guang_gao_odr.Read())
        {
            // The first ad gets class l_b_x_y_g_g1 and every later one gets l_b_x_y_g_g2, which
            // lets the first block be styled differently.
            if (guangGaoJiShu == 0)
            {
                youBianGuangGao = youBianGuangGao + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + guang_gao_odr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_odr["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_odr["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";

            }
            else
            {
                youBianGuangGao = youBianGuangGao + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + guang_gao_odr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_odr["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_odr["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            guangGaoJiShu++;
        }
        guang_gao_odr.Close();
        guang_gao_odr.Dispose();
        guang_gao.OleDbHelper13.Close();
        pageStr = pageStr.Replace("{$you_bian_guang_gao}", youBianGuangGao);



        //热门出售开始
        string reMenChuShou = "";

        sql = "select top 10 id,biao_ti,shou_jia,fa_bu_shi_jian from [er_shou_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        // global:: is needed because inside this method the bare name er_shou_fang refers to the
        // method itself, not to the type whose helper is wanted.
        OleDbDataReader re_men_esf_odr = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);
        // The loop cap matches "top 10" and stops early when rows run out, so an owner with three
        // listings produces three rows.
        for (int i = 0; i < 10; i++)
        {
            if (!re_men_esf_odr.Read())
            {
                break;
            }

            reMenChuShou = reMenChuShou + "<div class=\"l_b_x_y_zlh_hang\">";
            reMenChuShou = reMenChuShou + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(re_men_esf_odr["fa_bu_shi_jian"].ToString()) + re_men_esf_odr["id"].ToString() + ".html\" title=\"" + re_men_esf_odr["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(re_men_esf_odr["biao_ti"].ToString(), 10) + "</a></div>";

            reMenChuShou = reMenChuShou + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(re_men_esf_odr["shou_jia"].ToString() + "万", 6) + "</font></div>";
            reMenChuShou = reMenChuShou + "</div>";
        }
        re_men_esf_odr.Close();
        re_men_esf_odr.Dispose();
        global::er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$re_men_esf}", reMenChuShou);
        //热门出售结束



        //热门出租开始
        string reMenChuZu = "";

        // This query mirrors the sale list but uses the zu_fang table; the rent and its unit
        // replace the sale price.
        sql = "select top 10 id,biao_ti,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian from [zu_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        OleDbDataReader re_men_zf_odr = zu_fang.OleDbHelper7.GetDataReader(sql);
        for (int i = 0; i < 10; i++)
        {
            if (!re_men_zf_odr.Read())
            {
                break;
            }

            reMenChuZu = reMenChuZu + "<div class=\"l_b_x_y_zlh_hang\">";
            reMenChuZu = reMenChuZu + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(re_men_zf_odr["fa_bu_shi_jian"].ToString()) + re_men_zf_odr["id"].ToString() + ".html\" title=\"" + re_men_zf_odr["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(re_men_zf_odr["biao_ti"].ToString(), 10) + "</a></div>";
            // The rent text is built from zu_jin plus the unit string from zhu_jin_dan_wei, and
            // the combined text is then passed to ti_qu_zi_fu with 6, the same limit used for the
            // sale price.
            reMenChuZu = reMenChuZu + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(re_men_zf_odr["zu_jin"].ToString() + zhu_jin_dan_wei(re_men_zf_odr["zu_jin_dan_wei"].ToString()), 6) + "</font></div>";
            reMenChuZu = reMenChuZu + "</div>";
        }
        re_men_zf_odr.Close();
        re_men_zf_odr.Dispose();
        zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$re_men_zf}", reMenChuZu);
        //热门出租结束

        //-------------------------头像开始--------------------------
        string tou_xiang_biao_qian = "";
        // An empty avatar file name falls back to wu_tu.gif; the business card image below uses
        // the same fallback.
        if (tou_xiang == "")
        {
            tou_xiang_biao_qian = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_biao_qian = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }
        pageStr = pageStr.Replace("{$tou_xiang_biao_qian}", tou_xiang_biao_qian);
        //----------------------头像结束-------------

        //*************名片标签--------------开始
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
        //*************名片标签--------------结束

        pageStr = pageStr.Replace("{$xian_ming}", jiang_0_ti_huan_cheng_kong(xian_ming));
        // yong_hu_id is inserted as the raw query text that passed the int.TryParse check above.
        pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
        // Name, company and service area are each passed to ti_qu_zi_fu with 9 before insertion.
        pageStr = pageStr.Replace("{$xing_ming}", ti_qu_zi_fu(xing_ming, 9));
        pageStr = pageStr.Replace("{$gong_si}", ti_qu_zi_fu(gong_si, 9));
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", ti_qu_zi_fu(fu_wu_qu_yu,9));

        // An empty signature shows a fixed default message; otherwise the signature is passed to
        // ti_qu_zi_fu with 18.
        string qian_ming1 = "";
        if (qian_ming == "")
        {
            qian_ming1 = "暂无个性签名！";
            pageStr = pageStr.Replace("{$qian_ming}", qian_ming1);
        }
        else
        {
            pageStr = pageStr.Replace("{$qian_ming}", ti_qu_zi_fu(qian_ming, 18));
        }

        //店铺公告
        if (dian_pu_gong_gao == "")
        {
            pageStr = pageStr.Replace("{$dian_pu_gong_gao}", "暂无公告！");
        }
        else
        {
            // The notice passes through huan_yuan_te_shu_fu_hao, then qu_diao_html, then
            // ti_qu_zi_fu with 200. The final Replace removes every occurrence of the letters
            // "br", including inside ordinary words.
            pageStr = pageStr.Replace("{$dian_pu_gong_gao}", ti_qu_zi_fu(qu_diao_html(dian_pu_gong_gao), 200).Replace("br",""));
        }
        
        

        //经纪人公司电话
        pageStr = pageStr.Replace("{$gong_si_dian_hua}", gong_si_dian_hua);

        //手机
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);

        //邮箱
        pageStr = pageStr.Replace("{$Email}", Email);

        //个人等级
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");
        
        //实名制，证书认证
        
        string renZheng = "";
        // Only the exact value "1" selects the passed image; any other value, including empty,
        // selects the not-passed image. The certificate check below follows the same rule.
        if (sfz_tu_pian_shen_he == "1")
        {
            renZheng = renZheng + "<img title=\"" + xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            renZheng = renZheng + "<img title=\"" + xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";
        }
        if (zheng_shu_tp_shen_he == "1")
        {
            renZheng = renZheng + "<img title=\"" + xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            renZheng = renZheng + "<img title=\"" + xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        pageStr = pageStr.Replace("{$ren_zheng}", renZheng);
        //链接到个人或者经纪人的主页
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../../dp/?id=" + yong_hu_id);
        // yong_hu_deng_ji is called here with the user-type string, whereas the level image above
        // calls it with the converted points value.
        pageStr = pageStr.Replace("{$fen_lei_ming}", yong_hu_deng_ji(yongHuLeiXing));

        //*****************B端追加******************开始
        pageStr = pageStr.Replace("{$bei_shou_chang_id}", yong_hu_id);

        string banner_biao_qian = "";
        // Without a banner file, the shop name is shown as text in a Banner_tao1 block; with one,
        // a 980×90 image uses the shop name as alt.
        if (dian_pu_banner == "")
        {
            banner_biao_qian = banner_biao_qian + "<div class=\"Banner_tao1\">";
            banner_biao_qian = banner_biao_qian + "<div class=\"B_t_biao_ti\"><br>" + dian_pu_ming + "</div>";
            banner_biao_qian = banner_biao_qian + "</div>";
        }
        else
        {
            banner_biao_qian = banner_biao_qian + "<div class=\"Banner_tao2\">";
            banner_biao_qian = banner_biao_qian + "<img src=\"../../../../yong_hu/Banner/" + dian_pu_banner + "\" width=\"980\" height=\"90\" border=\"0\" alt='" + dian_pu_ming + "' >";
            banner_biao_qian = banner_biao_qian + "</div>";
        }

        pageStr = pageStr.Replace("{$Banner_biao_qian}", banner_biao_qian);

        //////////点击计数器////////开始

        int de_yi_nian_zhong_di_ji_tian = t1.DayOfYear; //今天是一年中第几天

        // The counter columns are read as text and converted here, so each must hold an integer; a
        // database null becomes "" through ToString, and Convert.ToInt32("") throws
        // FormatException.
        int zuiJinDianJiCiShu = Convert.ToInt32(zong_dian_ji);
        int zi_zong_dian_ji = zuiJinDianJiCiShu + 1; //zuiJinDianJiCiShu加１

        int zi_yi_tian_dian_ji = Convert.ToInt32(yi_tian_dian_ji);
        int zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian);

        // The daily counter restarts at 0, not 1, on the first view of a new day. For example, a
        // stored day 45 and today 46 store 0 with day 46; a second view on day 46 stores 1.
        if (zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian != de_yi_nian_zhong_di_ji_tian)
        {
            zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = de_yi_nian_zhong_di_ji_tian;

            zi_yi_tian_dian_ji = 0;
        }
        else
        {
            zi_yi_tian_dian_ji = zi_yi_tian_dian_ji + 1;
        }

        int yiXingQi_dian_ji = Convert.ToInt32(yi_xing_qi_dian_ji);


        int zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        // The weekly window is measured from the day it was last reset, not from a calendar week.
        // The difference is stored day minus today.
        int shangcidian_ji_zaibenzhou = zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian - de_yi_nian_zhong_di_ji_tian;




        // With a stored day of 40, today 46 gives −6 and increments the count; today 47 gives −7,
        // so the count resets to 0 and day 47 becomes the new start. Across a year end, a stored
        // 363 and today 2 give 361, which also resets.
        if (shangcidian_ji_zaibenzhou > 6 || shangcidian_ji_zaibenzhou < -6)
        {
            zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = de_yi_nian_zhong_di_ji_tian;

            yiXingQi_dian_ji = 0;
        }
        else
        {
            yiXingQi_dian_ji = yiXingQi_dian_ji + 1;
        }


        int yiYue_dian_ji = Convert.ToInt32(yi_yue_dian_ji);
        int zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        // The monthly counter follows the same pattern with a 29-day window: a difference beyond
        // ±29 resets the count to 0 and records today as the new start.
        int shangcidian_ji_zaibenyue = zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian - de_yi_nian_zhong_di_ji_tian;
        if (shangcidian_ji_zaibenyue > 29 || shangcidian_ji_zaibenyue < -29)
        {
            zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = de_yi_nian_zhong_di_ji_tian;

            yiYue_dian_ji = 0;
        }
        else
        {
            yiYue_dian_ji = yiYue_dian_ji + 1;
        }

        //点击计数器，赋值　
        sql = "update [yong_hu] set zong_dian_ji = '" + zi_zong_dian_ji + "',yi_tian_dian_ji = '" + zi_yi_tian_dian_ji + "',shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_xing_qi_dian_ji = '" + yiXingQi_dian_ji + "',shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_yue_dian_ji = '" + yiYue_dian_ji + "',shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian + "' where id = " + yong_hu_id; //标记为此条记录被访问的次数

        // Every counter is written back in one update. The total always rises by one, while the
        // day, week and month counts depend on the checks above.
        yong_hu.OleDbHelper5.ExecuteCmd(sql);
        yong_hu.OleDbHelper5.Close();//断开数据库
        //显示点击次数
        pageStr = pageStr.Replace("{$zong_dian_ji}", zong_dian_ji);
        //////////点击计数器////////结束

        //---------------图片滚动开始-------------
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        //---------------图片滚动结束-------------

        //---------------文字链接开始-------------
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        //---------------文字链接结束-------------


        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_qian}", biao_qian);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        // The current request's host name is inserted as-is.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

        // The value "6" is passed unchanged to dian_pu_ding_bu_dao_hang together with the owner id
        // to build the shop's top navigation.
        string dian_pu_ding_bu = "6";
        //点铺顶部的导航

        pageStr = pageStr.Replace("{$d_d_h_shang}", dian_pu_ding_bu_dao_hang(dian_pu_ding_bu, yong_hu_id));

        //*****************B端追加******************结束
        pageStr = pageStr.Replace("{$shuo_ming}", "");

        // The keywords text repeats the city, the county and the owner's name in several phrases.
        // The title below is built from the owner's name alone.
        pageStr = pageStr.Replace("{$guan_jian_ci}", cheng_shi + xian_ming + "房产经纪人" + xing_ming + "的博客," + cheng_shi + xian_ming + "二手房," + cheng_shi + xian_ming + "租房," + cheng_shi + xian_ming + "房产经纪人" + xing_ming + "的店铺," + xian_ming + "房产经纪人" + xing_ming + "为您竭诚服务! ");
        pageStr = pageStr.Replace("{$biao_ti}", xing_ming + "的博客," + xing_ming + "的博文," + xing_ming + "的博客文章," + xing_ming + "的店铺-");
        // The returned string is what zhu_kong writes to the cache file when it rebuilds.
        return pageStr;

    }

}
