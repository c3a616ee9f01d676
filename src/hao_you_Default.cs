/*
 * Builds a member back-office page for the signed-in user by joining three template files and
 * filling their {$...} placeholders, or, when xing_wei is "shang_chu", deletes checked rows of
 * [hao_you] and returns an alert-and-redirect script. hao_you() drives the request: it resolves
 * the user id through set_or_get_ip_admin, loads the user's type and VIP flag, then branches on
 * xing_wei. While building the page it stores the query-string filters in the public properties,
 * and zhi_zuo_url reads them back to build paging links, so it needs hao_you() to have set them
 * earlier in the same request. The listing is paged in memory, ten rows per page, over at most 666
 * rows.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;

/// <summary>
/// Helpers called through this (set_or_get_ip_admin, huan_yuan_te_shu_fu_hao, ti_qu_zi_fu,
/// fen_ye_lan, re_men_sou_suo, ding_bu_dao_hang) come from the base class. IRequiresSessionState
/// gives the handler read-write session access.
/// </summary>
public class hao_you_Default : PublicClass, IRequiresSessionState
{
    //配置信息
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// _zu_jin, _fang_xing, _shou_jia, _guan_jian_ci and _fen_lei hold the query-string filters set
    /// in hao_you(). There "0" means not set, and zhi_zuo_url copies only values other than "0"
    /// into links.
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    public string wang_zhan_ming
    {
        get { return this._wang_zhan_ming; }
        set { this._wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return this._ping_dao_ming; }
        set { this._ping_dao_ming = value; }
    }
    public string yong_hu_id
    {
        get { return this._yong_hu_id; }
        set { this._yong_hu_id = value; }
    }
    public string biao_ti
    {
        get { return this._biao_ti; }
        set { this._biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return this._shuo_ming; }
        set { this._shuo_ming = value; }
    }
    public string zu_jin
    {
        get { return this._zu_jin; }
        set { this._zu_jin = value; }
    }
    public string fang_xing
    {
        get { return this._fang_xing; }
        set { this._fang_xing = value; }
    }
    public string shou_jia
    {
        get { return this._shou_jia; }
        set { this._shou_jia = value; }
    }
    public string guan_jian_ci
    {
        get { return this._guan_jian_ci; }
        set { this._guan_jian_ci = value; }
    }
    public string fen_lei
    {
        get { return this._fen_lei; }
        set { this._fen_lei = value; }
    }
    /// <summary>
    /// Reads a template file given a folder and a file name; every template below is loaded through
    /// it.
    /// </summary>
    private FileOper fo = new FileOper();//创建FileOper对象，用来对文件进行操作
    /// <summary>
    /// Starts empty and collects the page HTML. Only the "" branch of hao_you fills it.
    /// </summary>
    private string pageStr = string.Empty;//读取框架HTML

    /// <summary>
    /// Returns the text to write for this request: the finished page, a delete-result script, or a
    /// login redirect when the user id is unusable.
    /// </summary>
    public string hao_you()
    {
        // The query string wins. The posted form is read only when the query value is missing or
        // empty, and a value missing from both ends as "", which selects page building.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        string sql=string.Empty;
        string xuan_ze = "";
        int shan_chu_xin_xi = 0;
        //获取会员ID
        this.yong_hu_id = this.set_or_get_ip_admin("", "get");
        long yong_hu_shu_zi;
        // The id must parse as a long before it is placed in SQL. Null or "abc" returns an alert
        // plus a zero-second meta refresh to ../../../deng_lu/.
        if (!long.TryParse(this.yong_hu_id, out yong_hu_shu_zi))
        {
            return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        //读取用户权限
        string yong_hu_lei_xing = "";
        string shi_fou_vip = "";
        //用户权限
        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + this.yong_hu_id;
        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // Only the first matching row is read. If none matches, the reader and helper are closed
        // before returning the same alert as above.
        if (yong_hu_dr.Read())
        {
            yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
            shi_fou_vip = yong_hu_dr["shi_fou_vip"].ToString();
        }
        else
        {
            yong_hu_dr.Close();
            yong_hu_dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The reader and helper are closed on both paths before any other query runs.
        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper5.Close();
        //获取执行动作
        switch (xing_wei)
        {
            // Head, body and tail templates are joined first, so every Replace below works on the
            // whole page.
            case ("")://创建页面
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");//框架头部文件
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");//框架主体文件
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");//框架尾部文件
                //取得参数			
                //租金
                string zu_Jin = this.Request.QueryString["zu_jin"];
                // A missing or empty filter becomes "0", which zhi_zuo_url treats as absent.
                // fen_lei defaults to "1" instead, so it is always carried into generated links.
                if (zu_Jin == "" || zu_Jin == null)
                {
                    zu_Jin = "0";
                }
                this.zu_jin = zu_Jin;
                //房型
                string fang_Xing = this.Request.QueryString["fang_xing"];
                if (fang_Xing == "" || fang_Xing == null)
                {
                    fang_Xing = "0";
                }
                this.fang_xing = fang_Xing;
                //售价
                string shou_Jia = this.Request.QueryString["shou_jia"];
                if (shou_Jia == "" || shou_Jia == null)
                {
                    shou_Jia = "0";
                }
                this.shou_jia = shou_Jia;
                //搜索关键词
                string guan_jian_ci = this.Request.QueryString["guan_jian_ci2"];
                // The search box's default prompt text counts as empty.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }
                this.guan_jian_ci = guan_jian_ci;
                //搜索分类
                string fen_Lei = this.Request.QueryString["fen_lei"];
                if (fen_Lei == "" || fen_Lei == null)
                {
                    fen_Lei = "1";
                }
                this.fen_lei = fen_Lei;

                this.ping_dao_ming = "会员后台管理";
                //管理员资料
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                // Row id 1 of [guang_li_yuan] must exist. The Read() result is not tested before
                // the fields are accessed.
                OleDbDataReader guan_li_reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                guan_li_reader.Read();
                // Each value passes through huan_yuan_te_shu_fu_hao before insertion, and
                // string.Replace swaps every occurrence of the placeholder.
                this.pageStr = this.pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["gong_si_qu_yu"].ToString()));
                this.pageStr = this.pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["lian_xi_ren"].ToString()));
                this.pageStr = this.pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["di_zhi"].ToString()));
                this.pageStr = this.pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua1"].ToString()));
                // The " - " prefix is added even when the phone value is empty, so the separator
                // still shows.
                this.pageStr = this.pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua2"].ToString()));
                this.pageStr = this.pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(guan_li_reader["dian_hua3"].ToString()));
                this.pageStr = this.pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["you_xiang"].ToString()));
                this.pageStr = this.pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["bie_an"].ToString()));
                // The site name is kept in wang_zhan and reused for {$wang_zhan_ming}, {$biao_ti}
                // and the alt/title text of the chat links below.
                string wang_zhan = this.huan_yuan_te_shu_fu_hao(guan_li_reader["wan_zhan_ming"].ToString());
                this.pageStr = this.pageStr.Replace("{$wang_zhan_ming}", wang_zhan);
                this.pageStr = this.pageStr.Replace("{$biao_ti}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["wan_zhan_ming"].ToString()));
                this.pageStr = this.pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["gong_zuo_shi_jian"].ToString()));
                this.pageStr = this.pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(guan_li_reader["tong_ji_dai_ma"].ToString()));
                // A non-empty qq1 becomes a chat link and status image built from the stored
                // value. An empty value just removes the placeholder. qq2 and qq3 follow the same
                // rule.
                if (guan_li_reader["qq1"].ToString() != "")
                {
                    this.pageStr = this.pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan + "发消息\" title=\"点击这里给" + wang_zhan + "发消息\"></a>");
                }
                else
                {
                    this.pageStr = this.pageStr.Replace("{$qq1}", "");
                }

                if (guan_li_reader["qq2"].ToString() != "")
                {
                    this.pageStr = this.pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan + "发消息\" title=\"点击这里给" + wang_zhan + "发消息\"></a>");
                }
                else
                {
                    this.pageStr = this.pageStr.Replace("{$qq2}", "");
                }


                if (guan_li_reader["qq3"].ToString() != "")
                {
                    this.pageStr = this.pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan + "发消息\" title=\"点击这里给" + wang_zhan + "发消息\"></a>");
                }
                else
                {
                    this.pageStr = this.pageStr.Replace("{$qq3}", "");
                }

                string fu_wu_fan_wei = "";
                // The value is wrapped in a div only when it is non-empty. {$shuo_ming} receives
                // the raw value either way.
                if (guan_li_reader["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guan_li_reader["fu_wu_fan_wei"].ToString() + "</div>";
                }
                this.pageStr = this.pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                this.pageStr = this.pageStr.Replace("{$shuo_ming}", guan_li_reader["fu_wu_fan_wei"].ToString());
                guan_li_reader.Close();
                guan_li_reader.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                string where = "";
                // where starts empty, so the test below always takes this clause. The listing and
                // count cover only rows whose shou_cang_ren_id is the current user.
                string xin_Xi_Fen_Lei_XS = " where shou_cang_ren_id = " + yong_hu_id;
                if (where == "")
                {
                    where = xin_Xi_Fen_Lei_XS;
                }
                string zuo = "";
                //判断身份
                switch (yong_hu_lei_xing)
                {
                    // The user type picks the left-side template. Any value other than "1", "2" or
                    // "3" leaves zuo as "", and readOneFile is then called with an empty file
                    // name.
                    case "1"://业主
                        zuo = "ye_zhu_zuo.html";
                        break;
                    case "2"://经纪人
                        zuo = "jjr_zuo.html";
                        break;
                    case "3"://置业顾问
                        zuo = "zhong_jie_zuo.html";
                        break;
                }

                zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", zuo);
                this.pageStr = this.pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo);
                // For a non-VIP user (empty or "0") the right-side slot is filled here first. The
                // later Replace of {$yong_hu_guan_li_you} then finds no placeholder, unless the
                // inserted template itself contains one.
                if (shi_fou_vip == "" || shi_fou_vip == "0")
                {
                    this.pageStr = this.pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile("\\mo_ban\\yong_hu\\you\\qi_ta\\", "shen_qing_vip.html"));
                }
                string you = "";
                //取得数据条数
                int hao_you_shu = global::hao_you.OleDbHelper21.ExecuteScalar("select count(id) from [hao_you] where shou_cang_ren_id = " + yong_hu_id);
                global::hao_you.OleDbHelper21.Close();
                if (hao_you_shu == 0)
                {
                    you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\hao_you\\", "hao_you_zan_wu.html");
                }
                else
                {
                    you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\hao_you\\", "hao_you.html");
                }
                this.pageStr = this.pageStr.Replace("{$yong_hu_guan_li_you}", you);
                // Highlights the menu entry by matching its exact anchor text in the loaded
                // templates.
                this.pageStr = this.pageStr.Replace(">我的好友</a>", "><strong>我的好友</strong></a>");

                string xin_xi_fen_ye = "";
                sql = this.Request.QueryString["ye"];
                // The raw ye value, passed later to fen_ye_lan, is converted before defaulting.
                // Convert.ToInt32 gives 0 for null and throws FormatException for any non-numeric
                // text, including an empty string.
                int ye_can_shu = Convert.ToInt32(sql);
                if (sql == "" || sql == null || sql == "0")
                {
                    sql = "1";
                }
                int ye_Ma = Convert.ToInt32(sql);
                // kai_shi is the zero-based first row of the page: ye=3 gives (3-1)*10 = 20.
                int mei_ye_shu = 10;//显示的条数
                //计算开始输出行数的索引
                int kai_shi = (ye_Ma - 1) * mei_ye_shu;


                // Only the 666 newest rows (by id) are fetched, so zong_shu is at most 666. With
                // 25 rows and page 3, kai_shi 20 plus 10 exceeds 25, so jie_shu is 25 and five
                // rows show. On page 4, kai_shi 30 is past the end, so the loop does not run and
                // the table stays empty.
                sql = "select top 666 id,xing_ming,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian from [hao_you]" + where + " order by id desc";
                DataTable biao = global::hao_you.OleDbHelper21.GetDataSet(sql).Tables[0];
                int zong_shu = biao.Rows.Count;//总的记录数
                int jie_shu;//循环结束位置
                if (kai_shi + mei_ye_shu > biao.Rows.Count)
                {
                    jie_shu = biao.Rows.Count;
                }
                else
                {
                    jie_shu = kai_shi + mei_ye_shu;
                }
                xin_xi_fen_ye = xin_xi_fen_ye + "<table width=\"100%\">";
                // Checkboxes are numbered xuan_ze1 to xuan_ze10 on every page, matching the ten
                // names the "shang_chu" branch reads back. Each checkbox's value is the row id.
                int xu_Hao = 1;
                for (int i = kai_shi; i < jie_shu; i++)
                {
                    xin_xi_fen_ye = xin_xi_fen_ye + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_xin_xi_hang\">";
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_zhan_shi_tu2\">";

                    xin_xi_fen_ye = xin_xi_fen_ye + "<a href=" + biao.Rows[i]["tu_pian_url"].ToString() + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\"><img src=\"" + biao.Rows[i]["tu_pian_url"].ToString() + "\" ";
                    xin_xi_fen_ye = xin_xi_fen_ye + "align='center' width=\"70\" height=\"60\" border=\"0\"></a></div>";
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_ren_qi\">" + biao.Rows[i]["fen_lei_ming"].ToString() + "</div>";

                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_nei_rong2\">";
                    // The full xing_ming goes in the title attribute. The visible text is
                    // shortened by ti_qu_zi_fu with 19.
                    xin_xi_fen_ye = xin_xi_fen_ye + "<a target=\"_blank\" href=\"" + biao.Rows[i]["fang_yuan_url"].ToString() + "\" title=\"" + biao.Rows[i]["xing_ming"].ToString() + "\">"
                        + this.ti_qu_zi_fu(biao.Rows[i]["xing_ming"].ToString(), (19)) + "</a>";
                    xin_xi_fen_ye = xin_xi_fen_ye + "</div>";

                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_gen_xin_shi_jian2\">" + biao.Rows[i]["shou_chang_shi_jian"].ToString() + "</div>";
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_xuan_zhe_kuang2\">";
                    xin_xi_fen_ye = xin_xi_fen_ye + "<input name=\"xuan_ze" + xu_Hao.ToString() + "\" type=\"checkbox\" id=\"xuan_ze" + xu_Hao.ToString() + "\" value=\"" + biao.Rows[i]["id"].ToString() + "\" />";
                    xin_xi_fen_ye = xin_xi_fen_ye + "</div>";//复选框End“div”
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"fygl_x_x_h_ge\"></div>";
                    xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                    xu_Hao++;
                    xin_xi_fen_ye = xin_xi_fen_ye + "</td></tr>";
                }

                biao.Dispose();
                global::hao_you.OleDbHelper21.Close();

                xin_xi_fen_ye = xin_xi_fen_ye + "</table>";
                // The pager appears only when there is more than one page of rows. fen_ye_lan
                // receives the raw ye number, the page size, the total, a link template from
                // zhi_zuo_url with {$di_ji_ye} as the page-number slot, and 7.
                if (zong_shu > mei_ye_shu)
                {
                    xin_xi_fen_ye = xin_xi_fen_ye + "<div class=\"l_b_h_fen_ye\">";
                    xin_xi_fen_ye = xin_xi_fen_ye + this.fen_ye_lan(ye_can_shu, mei_ye_shu, zong_shu, this.zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                    xin_xi_fen_ye = xin_xi_fen_ye + "</div>";
                }
                this.pageStr = this.pageStr.Replace("{$xin_xi_fen_ye}", xin_xi_fen_ye);
                // The link-row placeholders are cleared. The search area and top navigation come
                // from inherited helpers.
                this.pageStr = this.pageStr.Replace("{$wen_zi_link_hang}", "");
                this.pageStr = this.pageStr.Replace("{$tu_pian_link_hang}", "");
                this.pageStr = this.pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("", 5));//搜索区域
                this.pageStr = this.pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang(""));//[TOP]
                // Inserts the host name of the current request.
                this.pageStr = this.pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);//获取当前域名
                break;
            case ("shang_chu")://删除好友
                // Builds one DELETE from the posted xuan_ze1 to xuan_ze10. Missing, empty or
                // non-numeric values become "0" and are skipped. The first kept id opens "where
                // shou_cang_ren_id = user and (id = n", later ones add " or id = n", and the
                // bracket closes after the loop. For example, user 42 with xuan_ze1=5 and
                // xuan_ze3=9 gives: delete from [hao_you] where shou_cang_ren_id = 42 and (id = 5
                // or id = 9).
                sql = "delete from [hao_you]";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = this.Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null)
                    {
                        xuan_ze = "0";
                    }
                    long ce_id;
                    if (!long.TryParse(xuan_ze, out ce_id))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {
                        shan_chu_xin_xi++;
                        if (shan_chu_xin_xi == 1)
                        {
                            sql = sql + " where shou_cang_ren_id = " + yong_hu_shu_zi + " and (id = " + xuan_ze;
                        }
                        else
                        {
                            sql = sql + " or id = " + xuan_ze;
                        }
                    }
                }
                // With nothing checked, the unfiltered starting statement is never executed.
                if (shan_chu_xin_xi != 0)
                {
                    sql = sql + ")";
                    global::hao_you.OleDbHelper21.ExecuteCmd(sql);
                    global::hao_you.OleDbHelper21.Close();
                }
                // The reported number is the count of checked ids, not rows actually deleted. The
                // redirect goes back to the referrer, attribute-encoded; with no referrer,
                // Convert.ToString yields an empty URL.
                return "<script> alert('" + "成功删除" + shan_chu_xin_xi + "条好友信息(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlAttributeEncode(Convert.ToString(Request.UrlReferrer)) + "'>";
        }
        // Any other xing_wei value falls through and returns pageStr, which is still empty because
        // templates load only in the "" branch.
        return pageStr;
    }

    //返回跳转链接
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string that starts with "?". Each stored filter, except the one named by
        // dang_qian_biao_qian, is copied when it is not "0". The named parameter is then appended
        // with zhi. fen_ge is "" before the first pair and "&" after it. Example: zu_jin "3",
        // fen_lei "1", other filters "0", called with ("ye", "{$di_ji_ye}") gives
        // "?zu_jin=3&fen_lei=1&ye={$di_ji_ye}".
        string url = "?";
        string fen_ge = "";
        if (dang_qian_biao_qian != "zu_jin" && this.zu_jin != "0")
        {
            url = url + fen_ge + "zu_jin=" + zu_jin;
            fen_ge = "&";
        }

        if (dang_qian_biao_qian != "fang_xing" && this.fang_xing != "0")
        {
            url = url + fen_ge + "fang_xing=" + fang_xing;
            fen_ge = "&";
        }

        if (dang_qian_biao_qian != "shou_jia" && this.shou_jia != "0")
        {
            url = url + fen_ge + "shou_jia=" + shou_jia;
            fen_ge = "&";
        }

        // The key is guan_jian_ci2, the same name hao_you reads from the query string.
        if (dang_qian_biao_qian != "guan_jian_ci2" && this.guan_jian_ci != "0")
        {
            url = url + fen_ge + "guan_jian_ci2=" + guan_jian_ci;
            fen_ge = "&";
        }

        // No block below appends fen_lei, so passing "fen_lei" as dang_qian_biao_qian drops the
        // parameter and ignores zhi.
        if (dang_qian_biao_qian != "fen_lei" && this.fen_lei != "0")
        {
            url = url + fen_ge + "fen_lei=" + this.fen_lei;
            fen_ge = "&";
        }

        // ye is never stored in a field, so it appears only when requested, which is how hao_you
        // builds its pager links.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fen_ge + "ye=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + fen_ge + "zu_jin=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fen_ge + "fang_xing=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + fen_ge + "shou_jia=" + zhi;
            fen_ge = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fen_ge + "guan_jian_ci2=" + zhi;
            fen_ge = "&";
        }

        return url;
    }
}
