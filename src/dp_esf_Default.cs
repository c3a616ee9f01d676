/*
 * Builds a member's shop page listing that member's resale records, and keeps a rendered copy of
 * each variant in a file. zhu_kong is the entry point. It turns the request's query string into a
 * file name and runs an age check. It then either rebuilds the page through er_shou_fang and
 * stores it, or returns the stored HTML, and in both cases appends fang_dao_ban output.
 * er_shou_fang reads three template files and copies query values into the page's properties. It
 * pulls site settings, the member row, ads, a paged listing and two top-20 lists from OleDb
 * tables, fills the {$...} placeholders and updates the member's click counters. zhi_zuo_url reads
 * those same properties to rebuild query strings, so it needs er_shou_fang to have set them first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;

public partial class dp_esf_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    private FileOper fo = new FileOper();
    /// <summary>
    /// Shared buffer: er_shou_fang builds the whole page in this field and also returns it.
    /// zhu_kong then overwrites the field with either that result or the stored copy before
    /// returning it.
    /// </summary>
    private string pageStr = string.Empty;
    /// <summary>
    /// Backing fields for the public properties below. er_shou_fang fills most of them from the
    /// query string, using "0" when a parameter is missing or empty and "1" for ye, and fills a few
    /// from database rows; zhi_zuo_url reads them back. _fang_shi, _xian_lu, _zhan_tai and _ye hold
    /// parsed integers, the rest hold raw text.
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

    /// <summary>
    /// Plain get/set wrappers with no checks. For the string filters, "0" is the marker for "not
    /// set", which zhi_zuo_url tests when deciding which parameters to carry over.
    /// </summary>
    public string wang_zhan_ming { get { return this._wang_zhan_ming; } set { this._wang_zhan_ming = value; } }
    public string ping_dao_ming { get { return this._ping_dao_ming; } set { this._ping_dao_ming = value; } }
    public string biao_ti { get { return this._biao_ti; } set { this._biao_ti = value; } }
    public string shuo_ming { get { return this._shuo_ming; } set { this._shuo_ming = value; } }
    public int fang_shi { get { return this._fang_shi; } set { this._fang_shi = value; } }
    public string cheng_shi { get { return this._cheng_shi; } set { this._cheng_shi = value; } }
    public string xian_ming { get { return this._xian_ming; } set { this._xian_ming = value; } }
    public string zhen_ming { get { return this._zhen_ming; } set { this._zhen_ming = value; } }
    public int xian_lu { get { return this._xian_lu; } set { this._xian_lu = value; } }
    public int zhan_tai { get { return this._zhan_tai; } set { this._zhan_tai = value; } }
    public int ye { get { return this._ye; } set { this._ye = value; } }
    public string zu_jin { get { return this._zu_jin; } set { this._zu_jin = value; } }
    public string yong_tu { get { return this._yong_tu; } set { this._yong_tu = value; } }
    public string zhuang_xiu { get { return this._zhuang_xiu; } set { this._zhuang_xiu = value; } }
    public string fang_xing { get { return this._fang_xing; } set { this._fang_xing = value; } }
    public string zong_jia { get { return this._zong_jia; } set { this._zong_jia = value; } }
    public string mian_ji { get { return this._mian_ji; } set { this._mian_ji = value; } }
    public string pai_xu { get { return this._pai_xu; } set { this._pai_xu = value; } }
    public string te_se_wei_zhi { get { return this._te_se_wei_zhi; } set { this._te_se_wei_zhi = value; } }
    public string xiao_qu { get { return this._xiao_qu; } set { this._xiao_qu = value; } }
    public string zhuang_kuang { get { return this._zhuang_kuang; } set { this._zhuang_kuang = value; } }
    public string fang_yuan_fen_lei { get { return this._fang_yuan_fen_lei; } set { this._fang_yuan_fen_lei = value; } }
    public string yong_hu_id { get { return this._yong_hu_id; } set { this._yong_hu_id = value; } }
    public string xiang_xi_ci { get { return this._xiang_xi_ci; } set { this._xiang_xi_ci = value; } }
    public string guan_jian_ci { get { return this._guan_jian_ci; } set { this._guan_jian_ci = value; } }

    /// <summary>
    /// Returns the full response body. The rebuild-or-reuse decision is made per query string, so
    /// two requests that differ in any parameter use separate stored files.
    /// </summary>
    public string zhu_kong()
    {
        string ye_ming = "";
        string dang_qian_url = this.Request.Url.AbsoluteUri;
        if (dang_qian_url.Replace(".aspx?", "*") != dang_qian_url)
        {
            ye_ming = dang_qian_url.Replace(".aspx?", "*").Split("*".ToCharArray())[1];
            ye_ming = liu_zi_mu_he_shu_zi(ye_ming);
        } else {
            // Every URL without ".aspx?" shares the same file, Default.html.
            ye_ming = "Default";
        }

        //**************(超时检测开始)****************
        string[] gen_xin_txt = this.gen_xin_txt;
        // Element 0 of gen_xin_txt sets the tolerance window used below, and element 1 is passed
        // as dan_wei to both helper calls. Convert.ToInt32 throws if either element is not integer
        // text.
        int huan_cun_shi_jian = Convert.ToInt32(gen_xin_txt[0]);
        int dan_wei = Convert.ToInt32(gen_xin_txt[1]);
        // This runs on the whole directory, with the same two settings, before the current page's
        // file is examined. Any effect it has on that file therefore happens before
        // xiu_gai_duo_jiu looks at it.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(huan_cun_shi_jian, dan_wei, "\\dp\\esf\\huan_cun\\");
        string huan_cun_lu_jing = "\\dp\\esf\\huan_cun\\";
        string huan_cun_wen_jian_ming = ye_ming + ".html";
        // xiu_gai_duo_jiu receives the unit and this page's relative file path. Its integer result
        // is tested against the symmetric window built next.
        int daoqi_shijian = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);
        // The window is -(huan_cun_shi_jian-1)..(huan_cun_shi_jian-1). With huan_cun_shi_jian = 3
        // it is -2..2: a result of 2 reuses the stored file, while 3 or -3 triggers a rebuild.
        // With huan_cun_shi_jian = 1 both bounds are 0, so only a result of exactly 0 reuses the
        // file.
        int zheng_shi_jian = huan_cun_shi_jian - 1;
        int fu_shi_jian = -(huan_cun_shi_jian - 1);
        if (huan_cun_shi_jian == 1)
        {
            fu_shi_jian = 0;
        }
        if (daoqi_shijian > zheng_shi_jian || daoqi_shijian < fu_shi_jian)
        {
            // A rebuild also runs the member click-counter UPDATE inside er_shou_fang. Counters
            // therefore change only on requests that rebuild; requests answered from the stored
            // file leave them untouched.
            pageStr = er_shou_fang();
            try
            {
                // Whatever er_shou_fang returns is stored, including its "no such user" script
                // snippet, and that snippet is then reused for the same query string until the
                // window is exceeded. Any exception from writeOneFile is swallowed, and the
                // freshly built pageStr is still returned.
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch
            {
            }
        }
        else
        {
            // readOneFile gets the same directory and file name that writeOneFile receives in the
            // rebuild branch.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);
        }
        //**************(超时检测结束)****************
        return pageStr + fang_dao_ban("no","yes");
    }
    /// <summary>
    /// Returns the full page, or a short alert-and-redirect snippet when the id matches no member
    /// row. Along the way it sets the page's properties and the pageStr field and writes to the
    /// yong_hu table.
    /// </summary>
    public string er_shou_fang()
    {
        //拼装更小粒度的首页框架
        pageStr = fo.readOneFile("\\mo_ban\\dian_pu\\", "tou.html");
        // The three fragments are joined in the order head, body, tail. Every later Replace works
        // on the combined text, so a placeholder in any of them is filled.
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\dian_pu\\", "dp_esf.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
        // Each parameter below follows the same pattern: missing or empty becomes "0", except ye,
        // which becomes "1". The four integer parameters go through Convert.ToInt32, which throws
        // FormatException on text such as fang_shi=abc. The others are kept as raw strings.
        string cha_xun_zhi = Request.QueryString["fang_shi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        fang_shi = Convert.ToInt32(cha_xun_zhi);
        cha_xun_zhi = Request.QueryString["xian_lu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        xian_lu = Convert.ToInt32(cha_xun_zhi);
        cha_xun_zhi = Request.QueryString["zhan_tai"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhan_tai = Convert.ToInt32(cha_xun_zhi);
        cha_xun_zhi = Request.QueryString["ye"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "1";
        }
        // The ye property is set here, but the paging section further down parses the raw ye query
        // value again on its own.
        ye = Convert.ToInt32(cha_xun_zhi);
        cha_xun_zhi = Request.QueryString["zu_jin"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zu_jin = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["yong_tu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        yong_tu = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["zhuang_xiu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhuang_xiu = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["fang_xing"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        fang_xing = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["zong_jia"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zong_jia = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["mian_ji"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        mian_ji = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["pai_xu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        pai_xu = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["te_se_wei_zhi"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        te_se_wei_zhi = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["xiao_qu"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        xiao_qu = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["zhuang_kuang"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        zhuang_kuang = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["fang_yuan_fen_lei"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        fang_yuan_fen_lei = cha_xun_zhi;
        // id selects the member whose shop is shown. Anything int.TryParse rejects, such as "5a",
        // becomes "0". yong_hu_id, which is spliced unquoted into several SQL statements below,
        // therefore only ever holds text that TryParse accepted.
        cha_xun_zhi = Request.QueryString["id"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        int id_shu_zi;
        if (!int.TryParse(cha_xun_zhi, out id_shu_zi))
        {
            cha_xun_zhi = "0";
        }
        yong_hu_id = cha_xun_zhi;
        cha_xun_zhi = Request.QueryString["guan_jian_ci"];
        if (cha_xun_zhi == "" || cha_xun_zhi == null)
        {
            cha_xun_zhi = "0";
        }
        // A keyword of exactly "0" cannot be told apart from no keyword, because "0" is the absent
        // marker.
        guan_jian_ci = cha_xun_zhi;
        DateTime t = DateTime.Now;            //获取当前日期
        // Site settings come from the row with id = 1 of guang_li_yuan. Each text value passes
        // through huan_yuan_te_shu_fu_hao before it replaces its placeholder.
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader read = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        read.Read();

        // cheng_shi is kept on the page object because the meta texts at the end and
        // {$gong_si_qu_yu} reuse it.
        cheng_shi = huan_yuan_te_shu_fu_hao(read["gong_si_qu_yu"].ToString());
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(read["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(read["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(read["dian_hua1"].ToString()));
        // The " - " prefix is added whether or not dian_hua2 and dian_hua3 are empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(read["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(read["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(read["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(read["bie_an"].ToString()));
        // wang_zhan_ming is stored before use because the QQ link titles and the {$shuo_ming} text
        // below also need it.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(read["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(read["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(read["tong_ji_dai_ma"].ToString()));


        // For each of qq1 to qq3, a non-empty value produces a link and icon built around that
        // value and the site name, and an empty value removes the placeholder. These three values
        // are inserted without huan_yuan_te_shu_fu_hao.
        if (read["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (read["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (read["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        string fu_wu_fan_wei = "";
        // The service-area block, label included, is emitted only when the column is non-empty;
        // otherwise the placeholder becomes "".
        if (read["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + read["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        // The reader and its helper connection are closed before the next query opens another
        // helper.
        read.Close();
        read.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        // These locals receive the member row's columns as text. They are only used after that row
        // is found, because the else branch below returns early.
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
        string zong_dian_ji = "";
        string yi_tian_dian_ji = "";
        string shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_xing_qi_dian_ji = "";
        string shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string yi_yue_dian_ji = "";
        string shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = "";
        string Banner = "";
        string dian_pu_ming = "";
        // The member is looked up by yong_hu_id, and only the first returned row is read.
        sql = "select id,yong_hu_lei_xing,xian_id,xing_ming,shou_ji,zong_dian_ji,yi_tian_dian_ji,shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_xing_qi_dian_ji,shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian,yi_yue_dian_ji,shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian,tou_xiang,gong_si,ji_fen,fu_wu_qu_yu,gong_si_dian_hua,Email,ming_pian,qian_ming,Banner,dian_pu_ming from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader yong_hu_read = yong_hu.OleDbHelper5.GetDataReader(sql);
        if (yong_hu_read.Read())
        {
            string yong_hu_lei_xing = yong_hu_read["yong_hu_lei_xing"].ToString();
            xian_id = yong_hu_read["xian_id"].ToString();
            xing_ming = yong_hu_read["xing_ming"].ToString();
            shou_ji = yong_hu_read["shou_ji"].ToString();
            tou_xiang = yong_hu_read["tou_xiang"].ToString();
            gong_si = yong_hu_read["gong_si"].ToString();
            ji_fen = yong_hu_read["ji_fen"].ToString();
            fu_wu_qu_yu = yong_hu_read["fu_wu_qu_yu"].ToString();
            gong_si_dian_hua = yong_hu_read["gong_si_dian_hua"].ToString();
            Email = yong_hu_read["Email"].ToString();
            ming_pian = yong_hu_read["ming_pian"].ToString();
            qian_ming = yong_hu_read["qian_ming"].ToString();
            zong_dian_ji = yong_hu_read["zong_dian_ji"].ToString();
            yi_tian_dian_ji = yong_hu_read["yi_tian_dian_ji"].ToString();
            shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_read["shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_xing_qi_dian_ji = yong_hu_read["yi_xing_qi_dian_ji"].ToString();
            shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_read["shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            yi_yue_dian_ji = yong_hu_read["yi_yue_dian_ji"].ToString();
            shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = yong_hu_read["shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian"].ToString();
            Banner = yong_hu_read["Banner"].ToString();
            dian_pu_ming = yong_hu_read["dian_pu_ming"].ToString();
        }
        else
        {
            // When no member matches, the reader and connection are closed and a script alert plus
            // a zero-delay meta refresh to ../../../deng_lu/ is returned instead of the page. The
            // rest of the method, including the counter update, is skipped.
            yong_hu_read.Close();
            yong_hu_read.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        yong_hu_read.Close();
        yong_hu_read.Dispose();
        yong_hu.OleDbHelper5.Close();
        string biao_qian = "";
        // xian_ming comes from the member's xian_id through get_cheng_shi_ming. It feeds
        // {$xian_ming} and the meta texts at the end.
        xian_ming = get_cheng_shi_ming(xian_id);
        //右边广告(BEGIN)
        string yx_you_bian_ad = "";
        int ad_shun_xu = 0;
        // Every ad with guang_gao_wei_zhi = 2 is rendered. The first row gets class l_b_x_y_g_g1
        // and each later row l_b_x_y_g_g2, with images taken from the admin upload folder at
        // 212x70.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader shou_ye_ad = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (shou_ye_ad.Read())
        {
            if (ad_shun_xu == 0)
            {
                yx_you_bian_ad = yx_you_bian_ad + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + shou_ye_ad["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + shou_ye_ad["guang_gao_gif"].ToString() + "\" alt=\"" + shou_ye_ad["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            else
            {
                yx_you_bian_ad = yx_you_bian_ad + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + shou_ye_ad["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + shou_ye_ad["guang_gao_gif"].ToString() + "\" alt=\"" + shou_ye_ad["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            ad_shun_xu++;
        }
        shou_ye_ad.Close();
        shou_ye_ad.Dispose();
        guang_gao.OleDbHelper13.Close();
        pageStr = pageStr.Replace("{$you_bian_guang_gao}", yx_you_bian_ad);
        //右边广告(END)


        string tiao_jian = " where fa_bu_yong_hu_id = " + yong_hu_id;
        //***********区县**********
        if (xian_id != "" && xian_id != "0")
        {
            // The listing always filters on this member's records. The district condition uses the
            // member's own xian_id from the row, not a query parameter, and is skipped when that
            // value is "" or "0".
            tiao_jian = tiao_jian + " and xian_id = " + xian_id;
        }
        if (guan_jian_ci != "0")
        {
            // Single quotes are doubled inside the SQL string literal. The term matches as a
            // substring of either biao_ti or nei_rong.
            string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
            tiao_jian = tiao_jian + " and (biao_ti like '%" + guan_jian_ci_sql + "%' or nei_rong like '%" + guan_jian_ci_sql + "%')";
        }
        string paixu = " order by fa_bu_shi_jian desc";
        /*排序字典
          * *共五种选择*
            按发布时间排序, 降序,1
            按面积大小,降序,2
            按面积大小,升序,3
            按价格大小,降序,4
            按价格大小,升序,5
          */
        switch (pai_xu)
        {
            // Any pai_xu outside "1" to "5", including the default "0", keeps the fa_bu_shi_jian
            // desc order set above, which is the same as "1".
            case "1":
                paixu = " order by fa_bu_shi_jian desc";
                break;
            case "2":
                paixu = " order by mian_ji desc";
                break;
            case "3":
                paixu = " order by mian_ji asc";
                break;
            case "4":
                paixu = " order by shou_jia desc";
                break;
            case "5":
                paixu = " order by shou_jia asc";
                break;
        }
        string xin_xi = "";

        //**********(分页开始)(BEGIN)***************
        string fen_ye = Request.QueryString["ye"];
        // ye_can_shu is the raw page number parsed before defaulting, and it is what fen_ye_lan
        // receives. dang_qian_ye below uses the defaulted value, where missing, empty and "0" all
        // become 1.
        int ye_can_shu = Convert.ToInt32(fen_ye);
        if (fen_ye == "" || fen_ye == null || fen_ye == "0")
        {
            fen_ye = "1";
        }
        int dang_qian_ye = Convert.ToInt32(fen_ye);
        int pagesize = 10;
        // Example: page 3 with pagesize 10 gives kai_shi 20, so rows 20 to 29 are shown. If only
        // 25 rows exist, jie_shu is clamped to 25 and rows 20 to 24 are shown.
        int kai_shi = (dang_qian_ye - 1) * pagesize;
        // At most 666 matching rows are fetched, and paging is done in memory over the DataTable.
        // xin_xi_geshu therefore never exceeds 666, and pages past 67 come out empty.
        sql = "select top 666 id,biao_ti,xiao_qu_ming,xiao_qu_di_zhi,shi,ting,wei,chu,di_ji_ceng,gong_ji_ceng,mian_ji,shou_jia,fa_bu_yong_hu_id,fa_bu_shi_jian,fang_yuan_fen_lei,zhuang_xiu from [er_shou_fang]" + tiao_jian + paixu;
        DataTable dt = global::er_shou_fang.OleDbHelper6.GetDataSet(sql).Tables[0];
        //总记录数
        int xin_xi_geshu = dt.Rows.Count;
        int xun_huan_kai_shi = kai_shi;
        int jie_shu;
        // When kai_shi is at or beyond the row count (for example page 5 of 25 rows gives kai_shi
        // 40), jie_shu becomes the row count, which is below kai_shi. The loop then never runs and
        // an empty table is emitted.
        if (kai_shi + pagesize > dt.Rows.Count)
        {
            jie_shu = dt.Rows.Count;
        }
        else
        {
            jie_shu = kai_shi + pagesize;
        }
        xin_xi = xin_xi + "<table width=\"100%\">";
        // This local shadows the biao_ti property. It takes the title of the first row on the
        // current page and later feeds {$shuo_ming}, and it stays "" when the page has no rows.
        string biao_ti = "";
        int tu_pian_shu = 0;
        string tu_pian_tu_pian_lian_jie = "";


        for (int i = xun_huan_kai_shi; i < jie_shu; i++)
        {
            if (i == xun_huan_kai_shi)
            {
                biao_ti = dt.Rows[i]["biao_ti"].ToString();
            }
            // One extra query per listed record fetches its pictures. Only the first returned row
            // is used, and its shi_jian is turned into a path segment by shi_jian_mu_lu.
            sql = "select wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + dt.Rows[i]["id"].ToString();
            DataTable dt1 = esf_tu_pian.OleDbHelper12.GetDataSet(sql).Tables[0];
            tu_pian_shu = dt1.Rows.Count;
            if (tu_pian_shu > 1)
            {
                tu_pian_tu_pian_lian_jie = "../../esf/tu_pian" + shi_jian_mu_lu(dt1.Rows[0]["shi_jian"].ToString()) + dt1.Rows[0]["wen_jian_ming"].ToString();
            }
            else
            {
                tu_pian_tu_pian_lian_jie = "../../tu_pian/wu_tu.gif";
            }
            // This decides the thumbnail: the first picture when at least one exists, otherwise
            // the shared wu_tu.gif placeholder.
            if (tu_pian_shu > 0)
            {
                tu_pian_tu_pian_lian_jie = "../../esf/tu_pian" + shi_jian_mu_lu(dt1.Rows[0]["shi_jian"].ToString()) + dt1.Rows[0]["wen_jian_ming"].ToString();
            }
            else
            {
                tu_pian_tu_pian_lian_jie = "../../tu_pian/wu_tu.gif";
            }
            // Each record's picture table is disposed and its helper closed inside the loop, so
            // the next record's query starts with a new GetDataSet call.
            dt1.Dispose();
            esf_tu_pian.OleDbHelper12.Close();
            //****************行的信息(BEGIN)****************
            xin_xi = xin_xi + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            //****************左(BEGIN)****************
            //<!-- div.fygl_xin_xi_hang -->
            xin_xi = xin_xi + "<div class=\"fygl_xin_xi_hang\">";
            xin_xi = xin_xi + "<div class=\"fygl_zhan_shi_tu2\">";
            // The thumbnail is shown at 70x60 and linked to the same image path with class
            // preview.
            xin_xi = xin_xi + "<a href=" + tu_pian_tu_pian_lian_jie + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + tu_pian_tu_pian_lian_jie + "\" ";
            xin_xi = xin_xi + "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";
            xin_xi = xin_xi + "<div class=\"fygl_nei_rong2\">";
            //<!-- 内容 -->
            xin_xi = xin_xi + "<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(dt.Rows[i]["fa_bu_shi_jian"].ToString()) + dt.Rows[i]["id"].ToString() + ".html\" title=\"" + dt.Rows[i]["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(dt.Rows[i]["biao_ti"].ToString(), 19) + "</a></div>";
            xin_xi = xin_xi + "<div class=\"fygl_n_r_zhong\">" + dt.Rows[i]["xiao_qu_di_zhi"].ToString() + "</div>";
            xin_xi = xin_xi + "<div class=\"fygl_n_r_xia\"><font color=\"#999999\">" + dt.Rows[i]["fa_bu_shi_jian"].ToString() + "</font></div>";
            xin_xi = xin_xi + "</div>";
            //****************左(END)****************
            xin_xi = xin_xi + "<div class=\"fygl_ren_qi\">" + dt.Rows[i]["shi"].ToString() + "室" + dt.Rows[i]["ting"].ToString() + "厅</div>";
            xin_xi = xin_xi + "<div class=\"fygl_gen_xin_shi_jian2\">" + dt.Rows[i]["mian_ji"].ToString() + "㎡</div>";
            //<!-- div.fygl_xuan_zhe_kuang -->
            xin_xi = xin_xi + "<div class=\"fygl_xuan_zhe_kuang2\">";
            xin_xi = xin_xi + "<strong><font color=\"purple\">" + dt.Rows[i]["shou_jia"].ToString() + "万</font></strong>";
            xin_xi = xin_xi + "</div>";
            //<!-- div.fygl_x_x_h_ge -->
            xin_xi = xin_xi + "<div class=\"fygl_x_x_h_ge\"></div>";
            xin_xi = xin_xi + "</div>";

            //****************行的信息(END)****************
            xin_xi = xin_xi + "</td></tr>";
        }
        dt.Dispose();
        global::er_shou_fang.OleDbHelper6.Close();
        xin_xi = xin_xi + "</table>";
        // The pager block appears only when more than one page of rows, that is more than 10,
        // matched.
        if (xin_xi_geshu > pagesize)
        {
            xin_xi = xin_xi + "<div class=\"l_b_h_fen_ye\">";
            // zhi_zuo_url("ye", "{$di_ji_ye}") returns the current non-default filters plus
            // ye={$di_ji_ye}, with the placeholder left unencoded. fen_ye_lan receives that string
            // together with the raw page number, page size, total and 7.
            xin_xi = xin_xi + fen_ye_lan(ye_can_shu, pagesize, xin_xi_geshu, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
            xin_xi = xin_xi + "</div>";
        }
        //**********(分页结束)(END)***************
        pageStr = pageStr.Replace("{$xin_xi_fen_ye}", xin_xi);




        //取得热门出售房源
        string re_men_esf = "";
        tu_pian_tu_pian_lian_jie = "";
        // The two side lists ignore the filters and paging. Each shows up to 20 of this member's
        // records, ordered by liu_lan_ci_shu descending.
        sql = "select top 20 id,biao_ti,shou_jia,fa_bu_shi_jian from [er_shou_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        OleDbDataReader er_shou_fang_re_men = global::er_shou_fang.OleDbHelper6.GetDataReader(sql);
        for (int i = 0; i < 20; i++)
        {
            // Both the loop bound and this break stop reading, so fewer than 20 rows simply give a
            // shorter list.
            if (!er_shou_fang_re_men.Read()) break;
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_hang\">";
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(er_shou_fang_re_men["fa_bu_shi_jian"].ToString()) + er_shou_fang_re_men["id"].ToString() + ".html\" title=\"" + er_shou_fang_re_men["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(er_shou_fang_re_men["biao_ti"].ToString(), 10) + "</a></div>";
            // The title is cut to 10 and the price label (value plus 万) to 6 by ti_qu_zi_fu.
            re_men_esf = re_men_esf + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(er_shou_fang_re_men["shou_jia"].ToString() + "万", 6) + "</font></div>";
            re_men_esf = re_men_esf + "</div>";
        }
        er_shou_fang_re_men.Close();
        er_shou_fang_re_men.Dispose();
        global::er_shou_fang.OleDbHelper6.Close();
        pageStr = pageStr.Replace("{$re_men_esf}", re_men_esf);

        //取得热门出租房源
        string re_men_zf = "";
        tu_pian_tu_pian_lian_jie = "";
        sql = "select top 20 id,biao_ti,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian from [zu_fang] where fa_bu_yong_hu_id = " + yong_hu_id + " order by liu_lan_ci_shu desc";
        OleDbDataReader zu_fang_re_men = zu_fang.OleDbHelper7.GetDataReader(sql);
        for (int i = 0; i < 20; i++)
        {
            if (!zu_fang_re_men.Read()) break;
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_hang\">";
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_zuo\"><a target=\"_blank\" href=\"/zf" + shi_jian_mu_lu(zu_fang_re_men["fa_bu_shi_jian"].ToString()) + zu_fang_re_men["id"].ToString() + ".html\" title=\"" + zu_fang_re_men["biao_ti"].ToString() + "\">" + ti_qu_zi_fu(zu_fang_re_men["biao_ti"].ToString(), 10) + "</a></div>";
            // The rent label joins zu_jin with whatever zhu_jin_dan_wei returns for
            // zu_jin_dan_wei, and the combined text is then cut to 6.
            re_men_zf = re_men_zf + "<div class=\"l_b_x_y_zlh_you\"><font color=\"red\">" + ti_qu_zi_fu(zu_fang_re_men["zu_jin"].ToString() + zhu_jin_dan_wei(zu_fang_re_men["zu_jin_dan_wei"].ToString()), 6) + "</font></div>";
            re_men_zf = re_men_zf + "</div>";
        }
        zu_fang_re_men.Close();
        zu_fang_re_men.Dispose();
        zu_fang.OleDbHelper7.Close();
        pageStr = pageStr.Replace("{$re_men_zf}", re_men_zf);


        //***** 头像 标签 (BEGIN)
        string tou_xiang_biao_qian = "";
        // An empty avatar file name falls back to wu_tu.gif; otherwise the stored name is appended
        // to the yong_hu/tou_xiang folder path. The card image below follows the same rule.
        if (tou_xiang == "")
        {
            tou_xiang_biao_qian = "../../../../tu_pian/wu_tu.gif";
        }
        else
        {
            tou_xiang_biao_qian = "../../../../yong_hu/tou_xiang/" + tou_xiang;
        }
        pageStr = pageStr.Replace("{$tou_xiang_biao_qian}", tou_xiang_biao_qian);
        //***** 头像 标签 (END)
        //***** 名片 标签 (BEGIN)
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
        //***** 名片 标签 (END)
        pageStr = pageStr.Replace("{$xian_ming}", jiang_0_ti_huan_cheng_kong(xian_ming));
        pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
        // Name, company and service area are cut to 5 by ti_qu_zi_fu for display. The meta texts
        // at the end use the uncut xing_ming.
        pageStr = pageStr.Replace("{$xing_ming}", ti_qu_zi_fu(xing_ming, 5));
        pageStr = pageStr.Replace("{$gong_si}", ti_qu_zi_fu(gong_si, 5));
        pageStr = pageStr.Replace("{$fu_wu_qu_yu}", ti_qu_zi_fu(fu_wu_qu_yu, 5));
        // An empty signature is shown as a fixed fallback text; otherwise it is cut to 18.
        if (qian_ming == "")
        {
            pageStr = pageStr.Replace("{$qian_ming}", "暂无个性签名！");
        }
        else
        {
            pageStr = pageStr.Replace("{$qian_ming}", ti_qu_zi_fu(qian_ming, 18));
        }
        pageStr = pageStr.Replace("{$gong_si_dian_hua}", gong_si_dian_hua);
        pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
        pageStr = pageStr.Replace("{$Email}", Email);
        // ji_fen must be integer text or Convert.ToInt32 throws. yong_hu_deng_ji's result selects
        // which dj_*.gif image is shown.
        pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(ji_fen)) + ".gif\" height=\"9\" border='0'>");

        //Banner标签
        string Banner_biao_qian = "";
        // Without a Banner image, the shop name is shown as text inside Banner_tao1. With one, a
        // 980x90 image is shown with the shop name as alt text.
        if (Banner == "")
        {
            Banner_biao_qian = Banner_biao_qian + "<div class=\"Banner_tao1\">";
            Banner_biao_qian = Banner_biao_qian + "<div class=\"B_t_biao_ti\"><br>" + dian_pu_ming + "</div>";
            Banner_biao_qian = Banner_biao_qian + "</div>";
        }
        else
        {
            Banner_biao_qian = Banner_biao_qian + "<div class=\"Banner_tao2\">";
            Banner_biao_qian = Banner_biao_qian + "<img src=\"../../../../yong_hu/Banner/" + Banner + "\" width=\"980\" height=\"90\" border=\"0\" alt='" + dian_pu_ming + "' >";
            Banner_biao_qian = Banner_biao_qian + "</div>";
        }
        pageStr = pageStr.Replace("{$Banner_biao_qian}", Banner_biao_qian);
        //****** 更新，出售出租点击次数(BEGIN)
        int dan_qian_di_ji_tian = t.DayOfYear;
        int zi_zong_dian_ji = Convert.ToInt32(zong_dian_ji) + 1;
        int zi_yi_tian_dian_ji = Convert.ToInt32(yi_tian_dian_ji);
        int zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        // Daily count: if the stored day differs from today, the day is moved to today and the
        // count is set to 0; otherwise it is incremented. Example: stored day 120 and count 7
        // become 8 when today is 120, and the count becomes 0 when today is 121.
        if (zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian != dan_qian_di_ji_tian)
        {
            zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_tian_dian_ji = 0;
        }
        else
        {
            zi_yi_tian_dian_ji++;
        }

        int zi_yi_xing_qi_dian_ji = Convert.ToInt32(yi_xing_qi_dian_ji);
        int zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        // The weekly window is measured from the stored anchor day, not by calendar weeks. With
        // anchor 100, today 105 gives -5, so the count is incremented. Today 107 gives -7, so the
        // anchor moves to 107 and the count restarts at 0. Across New Year, anchor 363 and today 2
        // give 361, which also resets.
        int shangcidian_ji_zaibenzhou = zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian - dan_qian_di_ji_tian;
        if (shangcidian_ji_zaibenzhou > 6 || shangcidian_ji_zaibenzhou < -6)
        {
            zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_xing_qi_dian_ji = 0;
        }
        else
        {
            zi_yi_xing_qi_dian_ji++;
        }

        int zi_yi_yue_dian_ji = Convert.ToInt32(yi_yue_dian_ji);
        int zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = Convert.ToInt32(shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian);
        int shangcidian_ji_zaibenyue = zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian - dan_qian_di_ji_tian;
        // The monthly count uses the same scheme with a tolerance of 29 days on either side of the
        // anchor.
        if (shangcidian_ji_zaibenyue > 29 || shangcidian_ji_zaibenyue < -29)
        {
            zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = dan_qian_di_ji_tian;
            zi_yi_yue_dian_ji = 0;
        }
        else
        {
            zi_yi_yue_dian_ji++;
        }
        // All seven values are written as quoted literals into the row identified by yong_hu_id.
        // zong_dian_ji rises by one on each rebuild.
        sql = "update [yong_hu] set zong_dian_ji = '" + zi_zong_dian_ji + "',yi_tian_dian_ji = '" + zi_yi_tian_dian_ji + "',shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_ci_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_xing_qi_dian_ji = '" + zi_yi_xing_qi_dian_ji + "',shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_xing_qi_dian_ji_shi_yi_nian_zhong_di_ji_tian + "',yi_yue_dian_ji = '" + zi_yi_yue_dian_ji + "',shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian = '" + zi_shang_yue_dian_ji_shi_yi_nian_zhong_di_ji_tian + "' where id = " + yong_hu_id;
        yong_hu.OleDbHelper5.ExecuteCmd(sql);
        yong_hu.OleDbHelper5.Close();
        // The page shows the total as read from the row, that is, the value before this visit's
        // increment.
        pageStr = pageStr.Replace("{$zong_dian_ji}", zong_dian_ji);
        //****** 更新，出售出租点击次数(END)
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        pageStr = pageStr.Replace("{$biao_qian}", biao_qian);
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        // The host of the request that triggered the rebuild is baked into the stored file and
        // served to every later request that reuses it.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

        string fen_lei_bian_hao = "1";
        // dian_pu_ding_bu_dao_hang receives the fixed value "1" together with the member id.
        pageStr = pageStr.Replace("{$d_d_h_shang}", dian_pu_ding_bu_dao_hang(fen_lei_bian_hao, yong_hu_id));
        // The description, keyword and title strings are built last, from cheng_shi, xian_ming,
        // the first-row title and the uncut member name. If the current page had no rows, the
        // description ends with an empty title.
        pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "是" + cheng_shi + "最大的二手房信息平台,我们为您提供," + cheng_shi + "二手房信息," + xian_ming + "二手房交易,我们目前拥有的大量房源信息第一条是" + biao_ti);
        pageStr = pageStr.Replace("{$guan_jian_ci}", cheng_shi + "二手房，" + xian_ming + "二手房出售，" + xian_ming + "二手房," + cheng_shi + xian_ming + "房屋出售信息," + xing_ming);
        pageStr = pageStr.Replace("{$biao_ti}", xian_ming + "二手房信息，" + xian_ming + "二手房出售信息，" + cheng_shi + xian_ming + "二手房，" + cheng_shi + xian_ming + "二手房网站，" + xing_ming + "的二手房出售房源," + xing_ming + "的店铺-");
        return pageStr;
    }
    /// <summary>
    /// Returns a query string starting with "?". It first carries over every non-default filter
    /// from the properties except the one named by dang_qian_biao_qian, then appends that name with
    /// zhi as its value, so the named parameter is effectively replaced.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // fu_jia stays "" until the first parameter is appended and is "&" afterwards, so no
        // separator follows the "?".
        string tiao_jian = "?";
        string fu_jia = "";
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            // Carried string filters are URL-encoded. The replacement value zhi, appended further
            // down, is not.
            tiao_jian = tiao_jian + fu_jia + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "yong_tu" && yong_tu != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "yong_tu=" + HttpUtility.UrlEncode(yong_tu);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "zhuang_xiu" && zhuang_xiu != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "zhuang_xiu=" + HttpUtility.UrlEncode(zhuang_xiu);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "fang_xing=" + HttpUtility.UrlEncode(fang_xing);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "zong_jia" && zong_jia != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "zong_jia=" + HttpUtility.UrlEncode(zong_jia);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "mian_ji" && mian_ji != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "mian_ji=" + HttpUtility.UrlEncode(mian_ji);
            fu_jia = "&";
        }
        // xian_lu and zhan_tai are compared against integer 0 and written as plain numbers.
        if (dang_qian_biao_qian != "xian_lu" && xian_lu != 0)
        {
            tiao_jian = tiao_jian + fu_jia + "xian_lu=" + xian_lu;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "zhan_tai" && zhan_tai != 0)
        {
            tiao_jian = tiao_jian + fu_jia + "zhan_tai=" + zhan_tai;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "pai_xu" && pai_xu != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "pai_xu=" + HttpUtility.UrlEncode(pai_xu);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "te_se_wei_zhi" && te_se_wei_zhi != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "te_se_wei_zhi=" + HttpUtility.UrlEncode(te_se_wei_zhi);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "xiao_qu" && xiao_qu != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "xiao_qu=" + HttpUtility.UrlEncode(xiao_qu);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "zhuang_kuang" && zhuang_kuang != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "zhuang_kuang=" + HttpUtility.UrlEncode(zhuang_kuang);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "fang_yuan_fen_lei" && fang_yuan_fen_lei != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "fang_yuan_fen_lei=" + HttpUtility.UrlEncode(fang_yuan_fen_lei);
            fu_jia = "&";
        }
        if (dang_qian_biao_qian != "id" && yong_hu_id != "0")
        {
            // yong_hu_id is carried as is unless id is the parameter being replaced.
            tiao_jian = tiao_jian + fu_jia + "id=" + yong_hu_id;
            fu_jia = "&";
        }
        // guan_jian_ci has no exclusion check and no replacement branch, so any keyword is always
        // carried along.
        if (guan_jian_ci != "0")
        {
            tiao_jian = tiao_jian + fu_jia + "guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            fu_jia = "&";
        }
        // xian_id, zhen_id and ye have no carry-over branch above, so they appear only when they
        // are the parameter being set. A link built for any other parameter therefore drops the
        // current page number, and fang_shi is never included.
        if (dang_qian_biao_qian == "xian_id")
        {
            tiao_jian = tiao_jian + fu_jia + "xian_id=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "zhen_id")
        {
            tiao_jian = tiao_jian + fu_jia + "zhen_id=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "ye")
        {
            tiao_jian = tiao_jian + fu_jia + "ye=" + zhi;
            fu_jia = "&";
        }

        // Replacement branches append zhi unencoded, so callers must pass text already fit for a
        // URL, such as the {$di_ji_ye} placeholder.
        if (dang_qian_biao_qian == "zu_jin")
        {
            tiao_jian = tiao_jian + fu_jia + "zu_jin=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "yong_tu")
        {
            tiao_jian = tiao_jian + fu_jia + "yong_tu=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "zhuang_xiu")
        {
            tiao_jian = tiao_jian + fu_jia + "zhuang_xiu=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            tiao_jian = tiao_jian + fu_jia + "fang_xing=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "zong_jia")
        {
            tiao_jian = tiao_jian + fu_jia + "zong_jia=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "mian_ji")
        {
            tiao_jian = tiao_jian + fu_jia + "mian_ji=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "xian_lu")
        {
            tiao_jian = tiao_jian + fu_jia + "xian_lu=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "zhan_tai")
        {
            tiao_jian = tiao_jian + fu_jia + "zhan_tai=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "pai_xu")
        {
            tiao_jian = tiao_jian + fu_jia + "pai_xu=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "te_se_wei_zhi")
        {
            tiao_jian = tiao_jian + fu_jia + "te_se_wei_zhi=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "xiao_qu")
        {
            tiao_jian = tiao_jian + fu_jia + "xiao_qu=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "zhuang_kuang")
        {
            tiao_jian = tiao_jian + fu_jia + "zhuang_kuang=" + zhi;
            fu_jia = "&";
        }
        if (dang_qian_biao_qian == "fang_yuan_fen_lei")
        {
            tiao_jian = tiao_jian + fu_jia + "fang_yuan_fen_lei=" + zhi;
            fu_jia = "&";
        }

        if (dang_qian_biao_qian == "id")
        {
            tiao_jian = tiao_jian + fu_jia + "id=" + zhi;
            fu_jia = "&";
        }
        // Example: with yong_hu_id "5", pai_xu "2" and all other filters "0", ("ye","3") returns
        // "?pai_xu=2&id=5&ye=3" and ("pai_xu","4") returns "?id=5&pai_xu=4". With every filter at
        // its default and a name no branch handles, the result is just "?".
        return tiao_jian;
    }

}
