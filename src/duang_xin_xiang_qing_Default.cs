/*
 * Shows one row of the [duan_xin] table and lets the user post a reply to it, choosing the action
 * from xing_wei in the query string or, failing that, the form. duang_xin_xiang_qing first
 * resolves yong_hu_id and checks that a matching [yong_hu] row exists. It then takes one of two
 * paths. The reply path inserts a row and sets the original's zhuang_tai to '2'. The render path
 * joins template files and fills their {$...} placeholders from the settings row, the message
 * counts and the chosen message. The filter properties set while rendering are shared state for
 * zhi_zuo_url, so zhi_zuo_url must run after that branch.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;

/// <summary>
/// Request, set_or_get_ip_admin, huan_yuan_te_shu_fu_hao, yong_hu_deng_ji, re_men_sou_suo and
/// ding_bu_dao_hang are not declared here, so they come from PublicClass or its bases.
/// IRequiresSessionState gives the handler read and write access to session state.
/// </summary>
public class duang_xin_xiang_qing_Default : PublicClass, IRequiresSessionState
{

    /// <summary>
    /// Reads every template used below. The first argument is a folder under mo_ban and the second
    /// is a file name.
    /// </summary>
    private FileOper fo = new FileOper();

    public String _wang_zhan_ming;
    public String _ping_dao_ming;
    public String _yong_hu_id;
    public String _biao_ti;
    public String _shuo_ming;
    public String _zu_jin;
    public String _fang_xing;
    public String _shou_jia;
    public String _id;
    public String _guan_jian_ci;
    public String _fen_lei;
    /// <summary>
    /// Collects the rendered HTML. Only the "" branch assigns it, so other branches return whatever
    /// it already holds, which is empty on a fresh instance.
    /// </summary>
    private string pageStr = string.Empty;


    public String wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }

    public String ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }

    public String yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }

    public String biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }

    public String shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }

    public String zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }

    public String fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }

    public String shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }

    public String id
    {
        get { return _id; }
        set { _id = value; }
    }

    public String guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }

    public String fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns null
    /// into "". For example, it's becomes it''s.
    /// </summary>
    private static String zhuan_yi(String zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    /// <summary>
    /// Keeps a value only if int.TryParse accepts it and otherwise returns "0". For example, "12"
    /// gives "12", " 7" gives "7", "007" gives "7", and null or "abc" gives "0", which matches no
    /// positive id.
    /// </summary>
    private static String zheng_shu(String zhi)
    {
        int shu;
        return int.TryParse(zhi, out shu) ? shu.ToString() : "0";
    }

    /// <summary>
    /// Returns either a short script response for the reply action or the full page HTML. The
    /// render branch also sets the filter properties that zhi_zuo_url later reads.
    /// </summary>
    public string duang_xin_xiang_qing()
    {

        // The query string wins over the form. An empty value in both places gives "", which
        // selects the render branch below.
        String xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        String sql = "";
        String shou_xin_ren_id = "";
        String fa_xin_ren_id = "";
        String biao_ti = "";
        DateTime shi_jian = DateTime.Now;


        // The returned value is put into the SQL unquoted, so it must be numeric text for the
        // lookup to match.
        yong_hu_id = set_or_get_ip_admin("", "get");


        String yong_hu_lei_xing = "";
        String shi_fou_vip = "";

        sql = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader dr;
        dr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // Only yong_hu_lei_xing and shi_fou_vip are used later. The lei_xing value decides which
        // left-menu template is loaded.
        if (dr.Read())
        {
            yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
            String tui_jian_chu_shou = dr["tui_jian_chu_shou"].ToString();
            String shua_xin = dr["shua_xin"].ToString();
            String shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = dr["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            String shang_jia_chu_shou = dr["shang_jia_chu_shou"].ToString();
            shi_fou_vip = dr["shi_fou_vip"].ToString();
        }
        else
        {
            // When no row is found, the reader and helper are closed before the early return so
            // the connection is not left open. The returned alert script and meta refresh send the
            // browser to the deng_lu path.
            dr.Close();
            dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        dr.Close();
        dr.Dispose();
        yong_hu.OleDbHelper5.Close();

        // Read once here for the render branch. It is always passed through zheng_shu before it
        // reaches SQL.
        id = Request.QueryString["id"];

        switch (xing_wei)
        {
            // The reply path runs when the form posts Content and the query string carries
            // fa_xin_ren_id, biao_ti and the id of the message being answered.
            case "ti_jiao_hui_fu":
                // The current user becomes the new message's sender. The insert below therefore
                // writes this value into the fa_xin_ren_id column and the query-string
                // fa_xin_ren_id into shou_xin_ren_id, which reverses the local names.
                shou_xin_ren_id = yong_hu_id;
                fa_xin_ren_id = Request.QueryString["fa_xin_ren_id"];
                biao_ti = "回复" + Request.QueryString["biao_ti"];
                String nei_rong = Request.Form["Content"];
                id = Request.QueryString["id"];
                // zhuan_yi escapes every string value. The timestamp uses the server culture's
                // DateTime.ToString format.
                sql = "insert into [duan_xin](biao_ti,nei_rong,shi_jian,fa_xin_ren_id,shou_xin_ren_id) values('" + zhuan_yi(biao_ti) + "','" + zhuan_yi(nei_rong) + "','" + shi_jian.ToString() + "','" + zhuan_yi(shou_xin_ren_id) + "','" + zhuan_yi(fa_xin_ren_id) + "')";
                duan_xin.OleDbHelper3.ExecuteCmd(sql);
                duan_xin.OleDbHelper3.Close();
                // The original message is flagged with zhuang_tai '2' only after the insert. This
                // flag later hides its reply button. A non-numeric id becomes 0 and updates
                // nothing.
                sql = "update [duan_xin] set zhuang_tai = '2' where id = " + zheng_shu(id);
                duan_xin.OleDbHelper3.ExecuteCmd(sql);
                duan_xin.OleDbHelper3.Close();


                // The page calls self.close after 100 ms, so a reply window closes itself once the
                // alert is dismissed.
                return "<script> alert('回复成功 ！'); </script><body onload=\"setTimeout('self.close();',100)\">";
            // The render path for viewing a message.
            case "":

                // The header, body and footer templates are joined first so that every later
                // Replace fills placeholders in all three at once.
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
                pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
                pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");


                // "0" means the filter is not set, for zu_jin, fang_xing, shou_jia and
                // guan_jian_ci. zhi_zuo_url checks for this value.
                zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }




                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }



                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }



                // The query key is guan_jian_ci2. The search box's prompt text is treated the same
                // as an empty value.
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }



                // Defaults to "1" rather than "0", so zhi_zuo_url keeps fen_lei in its links
                // unless fen_lei itself is the parameter being built.
                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }



                ping_dao_ming = "会员后台管理";
                // Site-wide settings come from the single [guang_li_yuan] row with id 1.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

                OleDbDataReader odr;
                odr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                // The result of Read is not checked, so a row with id 1 must exist, or the column
                // reads below throw InvalidOperationException.
                odr.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(odr["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(odr["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(odr["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(odr["dian_hua1"].ToString()));
                // The " - " prefix is added even when the phone column is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(odr["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(odr["bie_an"].ToString()));
                string dd_wan_zhan_ming = huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", dd_wan_zhan_ming);
                // {$biao_ti} in the header, body and footer gets the site name here. The
                // right-hand template is inserted later, so its own {$biao_ti} survives until the
                // message title replaces it.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(odr["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(odr["tong_ji_dai_ma"].ToString()));


                // Each of qq1 to qq3 that is non-empty becomes a linked image built from that
                // number, with the site name in alt and title. An empty column just removes its
                // placeholder.
                if (odr["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq1"].ToString() + ":41\" alt=\"点击这里给" + dd_wan_zhan_ming + "发消息\" title=\"点击这里给" + dd_wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (odr["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq2"].ToString() + ":41\" alt=\"点击这里给" + dd_wan_zhan_ming + "发消息\" title=\"点击这里给" + dd_wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (odr["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + odr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + odr["qq3"].ToString() + ":41\" alt=\"点击这里给" + dd_wan_zhan_ming + "发消息\" title=\"点击这里给" + dd_wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                String fu_wu_fan_wei = "";
                // The wrapping div is emitted only when the column has text, so an empty value
                // leaves no empty block. {$shuo_ming} below receives the raw column text either
                // way.
                if (odr["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + odr["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", odr["fu_wu_fan_wei"].ToString());
                odr.Close();
                odr.Dispose();
                guang_li_yuan.OleDbHelper2.Close();


                String tiao_jian = "";
                String and_or = "";
                and_or = " where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + yong_hu_id;

                if (zu_jin != "0")
                {
                    tiao_jian = tiao_jian + and_or + " and zu_jin > " + zu_jin.Split('-')[0] + " and zu_jin < " + zu_jin.Split('-')[1];
                    and_or = "";
                }
                if (fang_xing != "0")
                {
                    if (fang_xing == "6")
                    {
                        tiao_jian = tiao_jian + and_or + " and shi >= " + fang_xing;
                    }
                    else
                    {
                        tiao_jian = tiao_jian + and_or + " and shi = " + fang_xing;
                    }
                    and_or = "";
                }
                if (shou_jia != "0")
                {
                    tiao_jian = tiao_jian + and_or + " and shou_jia > " + shou_jia.Split('-')[0] + " and shou_jia < " + shou_jia.Split('-')[1];
                    and_or = "";
                }
                if (guan_jian_ci != "0")
                {
                    tiao_jian = tiao_jian + and_or + " and biao_ti like '%" + guan_jian_ci + "%' or nei_rong like '%" + guan_jian_ci + "%'";
                    and_or = "";
                }

                if (tiao_jian == "")
                {
                    tiao_jian = and_or;
                }



                String zuo = "";
                // Maps yong_hu_lei_xing "1", "2" and "3" to a left-menu template. Any other value
                // passes an empty file name to readOneFile.
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        zuo = "ye_zhu_zuo.html";
                        break;
                    case "2":
                        zuo = "jjr_zuo.html";
                        break;
                    case "3":
                        zuo = "zhong_jie_zuo.html";
                        break;
                    default:
                        break;
                }
                zuo = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", zuo);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo);

                String you = "";


                // These count the rows where the user is the receiver and the rows where the user
                // is the sender. They fill {$shou_xin_tiao_shu} and {$yi_fa_tiao_shu} in the
                // right-hand template.
                int shou_xin_tiao_shu = 0;
                shou_xin_tiao_shu = duan_xin.OleDbHelper3.ExecuteScalar("select count(id) from [duan_xin] where shou_xin_ren_id = " + yong_hu_id);
                duan_xin.OleDbHelper3.Close();
                int yi_fa_tiao_shu = 0;
                yi_fa_tiao_shu = duan_xin.OleDbHelper3.ExecuteScalar("select count(id) from [duan_xin] where fa_xin_ren_id = " + yong_hu_id);
                duan_xin.OleDbHelper3.Close();
                you = fo.readOneFile(@"\mo_ban\yong_hu\you\", "duang_xin_xiang_qing.html");

                // The right-hand template is spliced in before the message fields are replaced, so
                // its placeholders are filled by the steps that follow.
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", you);
                pageStr = pageStr.Replace("{$shou_xin_tiao_shu}", shou_xin_tiao_shu.ToString());
                pageStr = pageStr.Replace("{$yi_fa_tiao_shu}", yi_fa_tiao_shu.ToString());
                // Wraps that link text in <strong> wherever it appears, marking the current menu
                // entry.
                pageStr = pageStr.Replace(">站内短信</a>", "><strong>站内短信</strong></a>");


                String zhuang_tai = "";
                // The id must belong to a message the user sent or received. Any other id returns
                // no row, which leaves zhuang_tai and fa_xin_ren_id as "". The page then gets only
                // a close button and the message placeholders stay unfilled.
                sql = "select id,biao_ti,nei_rong,fa_xin_ren_id,shou_xin_ren_id,shi_jian,zhuang_tai from [duan_xin] where id = " + zheng_shu(id) + " and (fa_xin_ren_id = " + yong_hu_id + " or shou_xin_ren_id = " + yong_hu_id + @") order by id desc";
                OleDbDataReader xin_dr;
                xin_dr = duan_xin.OleDbHelper3.GetDataReader(sql);
                if (xin_dr.Read())
                {
                    pageStr = pageStr.Replace("{$id}", xin_dr["id"].ToString());
                    // The title is HTML-encoded, while the body goes through
                    // huan_yuan_te_shu_fu_hao.
                    pageStr = pageStr.Replace("{$biao_ti}", HttpUtility.HtmlEncode(xin_dr["biao_ti"].ToString()));
                    pageStr = pageStr.Replace("{$nei_rong}", huan_yuan_te_shu_fu_hao(xin_dr["nei_rong"].ToString()));
                    zhuang_tai = xin_dr["zhuang_tai"].ToString();
                    fa_xin_ren_id = xin_dr["fa_xin_ren_id"].ToString();
                    shou_xin_ren_id = xin_dr["shou_xin_ren_id"].ToString();
                    pageStr = pageStr.Replace("{$fa_xin_ren_id}", fa_xin_ren_id);
                    pageStr = pageStr.Replace("{$shou_xin_ren_id}", shou_xin_ren_id);

                    sql = "select xing_ming,yong_hu_lei_xing from [yong_hu] where id = " + xin_dr["fa_xin_ren_id"].ToString();
                    OleDbDataReader odr2;
                    odr2 = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (odr2.Read())
                    {

                        pageStr = pageStr.Replace("{$fa_xin_ren_id}", odr2["xing_ming"].ToString() + " 身份：" + yong_hu_deng_ji(odr2["yong_hu_lei_xing"].ToString()));
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$fa_xin_ren_id}", "");
                    }
                    odr2.Close();
                    odr2.Dispose();
                    yong_hu.OleDbHelper5.Close();


                    sql = "select xing_ming,yong_hu_lei_xing from [yong_hu] where id = " + xin_dr["shou_xin_ren_id"].ToString();
                    OleDbDataReader odr3;
                    odr3 = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (odr3.Read())
                    {
                        pageStr = pageStr.Replace("{$shou_xin_ren_id}", odr3["xing_ming"].ToString() + " 身份：" + yong_hu_deng_ji(odr3["yong_hu_lei_xing"].ToString()));
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$shou_xin_ren_id}", "");
                    }
                    odr3.Close();
                    odr3.Dispose();
                    yong_hu.OleDbHelper5.Close();




                    // The timestamp is shown as the provider returns it, converted with ToString.
                    pageStr = pageStr.Replace("{$shi_jian}", xin_dr["shi_jian"].ToString());
                }
                xin_dr.Close();
                xin_dr.Dispose();
                duan_xin.OleDbHelper3.Close();


                //状态0为未查看，1为已经看，2为回复；
                if (zhuang_tai == "0")
                {
                    // This runs after xin_dr is closed, and only for status '0'. Viewing never
                    // overwrites status '1' or '2'.
                    sql = "update [duan_xin] set zhuang_tai = '1' where id = " + zheng_shu(id);
                    duan_xin.OleDbHelper3.ExecuteCmd(sql);
                    duan_xin.OleDbHelper3.Close();
                }

                //这个判断是当前用户是否可以回复的权限；
                if (fa_xin_ren_id == "" || fa_xin_ren_id == "0" || fa_xin_ren_id == yong_hu_id || zhuang_tai == "2")
                {
                    // Reached when there is no sender ("" or "0"), when the user sent the message,
                    // or when status is '2'. For example, with fa_xin_ren_id "15" and yong_hu_id
                    // "15", only the close button appears and the reply placeholder is cleared.
                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "");
                }
                else
                {
                    // Otherwise both buttons are emitted. The reply button runs the client-side
                    // TestBlack handler.
                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "<input type=\"button\" name=\"button\" value=\" 回复留言 \" onClick=\"return TestBlack();\" class=sub>");
                }




                // Both link rows are cleared. The search and top-navigation blocks are filled by
                // the inherited helpers.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));

                // The host comes from the current request, so the same templates render correctly
                // under any domain.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
                break;
            // An unknown xing_wei runs no query or template step and falls through to return
            // pageStr.
            default:
                break;
        }

        return pageStr;


    }
    /// <summary>
    /// Builds a query string that keeps every active filter except the one named by
    /// dang_qian_biao_qian, then appends that one with the value zhi. The properties must be set by
    /// the render branch first, because a null field is not equal to "0" and would emit an empty
    /// parameter.
    /// </summary>
    public String zhi_zuo_url(String dang_qian_biao_qian, String zhi)
    {
        String url = "?";
        String fen_ge_fu = "";

        // First pass: copy the filters that are set. For example, with zu_jin "1000-2000", fen_lei
        // "1" and the rest "0", the call ("fang_xing","3") returns
        // ?zu_jin=1000-2000&fen_lei=1&fang_xing=3.
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url = url + fen_ge_fu + "zu_jin=" + zu_jin;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url = url + fen_ge_fu + "fang_xing=" + fang_xing;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url = url + fen_ge_fu + "shou_jia=" + shou_jia;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url = url + fen_ge_fu + "guan_jian_ci2=" + guan_jian_ci;
            fen_ge_fu = "&";
        }
        // fen_lei is not reappended in the second pass, so passing "fen_lei" drops it from the URL
        // entirely.
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url = url + fen_ge_fu + "fen_lei=" + fen_lei;
            fen_ge_fu = "&";
        }


        // Second pass: add the changing parameter last. "ye" is never copied from state, so a page
        // number appears only when it is the parameter being built.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fen_ge_fu + "ye=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + fen_ge_fu + "zu_jin=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fen_ge_fu + "fang_xing=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + fen_ge_fu + "shou_jia=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fen_ge_fu + "guan_jian_ci2=" + zhi;
            fen_ge_fu = "&";
        }

        // When no filter is set and dang_qian_biao_qian matches none of the cases, the result is
        // just "?". fen_ge_fu ensures that only parameters after the first get a leading &.
        return url;
    }
}
