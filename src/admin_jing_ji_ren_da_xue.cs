/*
 * Serves an admin page for managing rows of the bai_ke table whose fen_lei is 1, choosing an
 * action from the xing_wei query value. Each action either fills HTML templates read through
 * FileOper and returns the page, or changes the table and returns a script or a redirect. Adding
 * or editing a row also calls jin_tai_sheng_cheng, which builds a standalone page for that row
 * from other templates and the guang_li_yuan row with id 1, then writes it to a folder named after
 * the row id. Deleting a row removes both the row and that folder. The list view pages through the
 * newest rows with xin_xi_lie_biao_fen_ye.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using CBF.Common;
using System.Xml.Xsl;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using bai_ke;
using guang_li_yuan;


/// <summary>
/// Gets login checks and HTML helpers from PublicClass; IRequiresSessionState gives the handler
/// read/write session access, which the login check may rely on.
/// </summary>
public class admin_jing_ji_ren_da_xue : PublicClass, IRequiresSessionState
{
    /// <summary>
    /// Reads every template and writes the generated per-row pages.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Shared by jing_ji_ren_da_xue and jin_tai_sheng_cheng, and jin_tai_sheng_cheng overwrites it.
    /// After that call the admin page built so far is gone, so callers of jin_tai_sheng_cheng
    /// redirect or return their own string instead of returning pageStr.
    /// </summary>
    private string pageStr = string.Empty;




    public admin_jing_ji_ren_da_xue()
    {
    }

    //经纪人大学
    public string jing_ji_ren_da_xue()
    {
        // A missing xing_wei becomes "", which selects the list view. The action at 44 is matched
        // before the login check, so it runs without a login. Every other action requires the
        // "hou_tai" login state.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        //联系总部
        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }
        //如果没有登陆
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            // Response.Redirect(string) ends the response by default, so an anonymous request goes
            // no further.
            Response.Redirect("../deng_lu.aspx");
        }


        // The outer template; the chosen action's box is placed into its {$xin_xi_guang_li}
        // placeholder at 190.
        pageStr = fo.readOneFile(@"\admin\bk\", "jing_ji_ren_da_xue.html");

        string guang_li_kuang = "";
        string xin_xi_lie_biao = "";
        string sql = "";

        string xin_xi_id = "";
        string biao_ti = "";
        string nei_rong = "";

        string fen_lei = "1";
        // With fen_lei "1" this gives "where fen_lei = 1". It limits the list to this section's
        // rows, and insert and update write the same value.
        string cha_xun_tiao_jian_clear = "where fen_lei = " + fen_lei;

        string fan_hui_url = "";




        // Taken once per request and used as the publish time for both insert and update; it is
        // formatted with the server culture's default DateTime string.
        DateTime fa_bu_shi_jian = DateTime.Now;







        //插入内容

        xin_xi_id = Request.QueryString["xin_xi_id"];
        biao_ti = Request.Form["biao_ti"];
        nei_rong = Request.Form["Content"];
        fan_hui_url = Request.QueryString["fan_hui_url"];

        switch (xing_wei)
        {
            //默认
            case "":
                guang_li_kuang = fo.readOneFile(@"\admin\bk\jing_ji_ren_da_xue\", "mo_ren.html");
                xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian_clear, "?ye={$di_ji_ye}");
                break;

            //添加信息
            case "tian_jia_jing_ji_ren_da_xue":
                guang_li_kuang = fo.readOneFile(@"\admin\bk\jing_ji_ren_da_xue\", "tian_jia_jing_ji_ren_da_xue.html");
                break;

            //广立信息
            case "guang_li_xin_xi":
                guang_li_kuang = fo.readOneFile(@"\admin\bk\jing_ji_ren_da_xue\", "guang_li_xin_xi.html");
                // The id and the return URL are HTML-encoded before going into the edit form,
                // because both come straight from the query string.
                guang_li_kuang = guang_li_kuang.Replace("{$xin_xi_id}", HttpUtility.HtmlEncode(xin_xi_id));

                // shu_zi_id turns any non-integer id into 0, so "12abc" queries id 0.
                sql = "select id,biao_ti,nei_rong,fa_bu_shi_jian from [bai_ke] where fen_lei = " + fen_lei + " and id = " + shu_zi_id(xin_xi_id);
                OleDbDataReader odr;
                odr = OleDbHelper14.GetDataReader(sql);
                odr.Read();
                guang_li_kuang = guang_li_kuang.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));
                guang_li_kuang = guang_li_kuang.Replace("{$biao_ti}", odr["biao_ti"].ToString());
                guang_li_kuang = guang_li_kuang.Replace("{$nei_rong}", huan_yuan_te_shu_fu_hao(odr["nei_rong"].ToString()));
                guang_li_kuang = guang_li_kuang.Replace("{$fa_bu_shi_jian}", odr["fa_bu_shi_jian"].ToString());
                // The reader is closed before the helper's shared connection, which is the same
                // order used in the insert case.
                odr.Close();
                odr.Dispose();
                OleDbHelper14.Close();
                break;

            //删除信息
            case "shang_chu_xin_xi":
                // Deletes the row first, then the static page written by jin_tai_sheng_cheng.
                sql = "delete from bai_ke where id = " + shu_zi_id(xin_xi_id);
                OleDbHelper14.ExecuteCmd(sql);
                OleDbHelper14.Close();
                //再直接生成文件删除  
                string lu_jing_4 = "jing_ji_ren_da_xue\\n" + shu_zi_id(xin_xi_id) + "\\";
                string lu_jing_5 = Server.MapPath("~") + "\\" + lu_jing_4;
                if (Directory.Exists(lu_jing_5) == true)
                {
                    // Directory.Delete without the recursive flag throws on a folder that still
                    // has files in it, so Default.html is removed first.
                    File.Delete(lu_jing_5 + "Default.html");
                    Directory.Delete(lu_jing_5);
                }

                return "<script> alert('成功删除一条信息'); </script>" + tiao_zhuan();

            //插入
            case "ti_jiao_jing_ji_ren_da_xue":
                // zhuan_yi doubles single quotes, so O'Neil is stored as O''Neil. fen_lei is
                // written as a quoted string.
                sql = "insert into [bai_ke](biao_ti,nei_rong,fa_bu_shi_jian,fen_lei) values('" + zhuan_yi(biao_ti) + "','" + zhuan_yi(nei_rong) + "','" + fa_bu_shi_jian + "','" + fen_lei + "')";
                OleDbHelper14.ExecuteCmd(sql);
                // The just-inserted row is taken to be the one with the highest id, and its id
                // names the generated folder.
                sql = "select top 1 id,biao_ti,nei_rong,fa_bu_shi_jian from [bai_ke] order by id desc";
                OleDbDataReader odr_2;
                odr_2 = OleDbHelper14.GetDataReader(sql);
                odr_2.Read();
                jin_tai_sheng_cheng(odr_2["id"].ToString(), odr_2["biao_ti"].ToString(), odr_2["nei_rong"].ToString(), "jing_ji_ren_da_xue");
                odr_2.Close();
                odr_2.Dispose();
                OleDbHelper14.Close();

                // Redirects back to the list. The redirect is also needed because
                // jin_tai_sheng_cheng has replaced pageStr with the generated page.
                Response.Redirect("jing_ji_ren_da_xue.aspx");
                break;

            //修改
            case "xiu_gai":
                sql = "update bai_ke set biao_ti = '"
                    + zhuan_yi(biao_ti) + "',nei_rong = '"
                    + zhuan_yi(nei_rong) + "',fa_bu_shi_jian = '"
                    + fa_bu_shi_jian + "', fen_lei ='" + fen_lei
                    + "' where id = " + shu_zi_id(xin_xi_id);
                OleDbHelper14.ExecuteCmd(sql);
                OleDbHelper14.Close();


                // Regenerates the static page from the submitted values. The id is passed through
                // shu_zi_id so that it matches the row that was updated.
                jin_tai_sheng_cheng(shu_zi_id(xin_xi_id), biao_ti, nei_rong, "jing_ji_ren_da_xue");


                Uri fan_hui_uri;
                // Resolves fan_hui_url against the current request URL and keeps it only if the
                // result is http or https on the same host. A relative value such as
                // "jing_ji_ren_da_xue.aspx?ye=2" becomes absolute on this host, while an absolute
                // URL on another host falls back to the list page.
                if (!Uri.TryCreate(Request.Url, fan_hui_url, out fan_hui_uri)
                    || (fan_hui_uri.Scheme != Uri.UriSchemeHttp && fan_hui_uri.Scheme != Uri.UriSchemeHttps)
                    || fan_hui_uri.Host != Request.Url.Host)
                {
                    fan_hui_url = "jing_ji_ren_da_xue.aspx";
                }
                else
                {
                    fan_hui_url = fan_hui_uri.AbsoluteUri;
                }
                // Returns early, so the pageStr that jin_tai_sheng_cheng overwrote is never sent;
                // the meta tag sends the browser to the checked URL.
                return "<script> alert('修改成功'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";

            //硬性审核
            case "tong_guo_shen_he":
                // Writes a body that closes the window after 100 ms, then falls through to the
                // shared rendering with an empty box.
                Response.Write("<body onload=\"setTimeout('self.close();',100)\">");
                break;

            // An unknown action renders the outer page with an empty box.
            default:
                break;
        }

        // Fills the list into whichever box template was loaded; where the template has no
        // placeholder, this does nothing.
        guang_li_kuang = guang_li_kuang.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao);


        pageStr = pageStr.Replace("{$xin_xi_guang_li}", guang_li_kuang);
        pageStr = pageStr + fang_dao_ban("yes", "no");
        return pageStr;
    }

    //返回新闻 列表分页
    public string xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string fen_ye_url)
    {
        // Fetches the rows that match cha_xun_tiao_jian and renders one page of them as HTML rows,
        // adding a pager when there is more than one page. fen_ye_url is the link pattern passed
        // on to fen_ye_lan.
        string xin_xi_lie_biao = "";
        string sql = "";

        string di_ji_ye = "";



        //判断当前页
        di_ji_ye = Request.QueryString["ye"];
        // Convert.ToInt32(null) is 0, so with no ye parameter ye_can_shu is 0. That raw value goes
        // to fen_ye_lan, while dang_qian_ye below is normalised to 1.
        int ye_can_shu = Convert.ToInt32(di_ji_ye);

        if (di_ji_ye == "" || di_ji_ye == null || di_ji_ye == "0")
        {
            di_ji_ye = "1";
        }

        //当前页
        int dang_qian_ye = Convert.ToInt32(di_ji_ye);
        //每页显示数量
        int mei_ye_shu_liang = 15;
        //查询开始的记录
        int cha_xun_kai_shi_di_ji_tiao = (dang_qian_ye - 1) * mei_ye_shu_liang;

        //查询
        sql = "select top 666 id,biao_ti,nei_rong,fa_bu_shi_jian from [bai_ke] " + cha_xun_tiao_jian + " order by id desc";
        // The query fetches at most 666 rows, the newest first, and the page is sliced in memory.
        // That caps the list at 45 pages of 15.
        DataTable dt = OleDbHelper14.GetDataSet(sql).Tables[0];

        //总记录
        int zong_tiao_shu = dt.Rows.Count;
        int ji_lu_zhong_dian;

        // Clamps the end of the page. With 40 rows, page 3 starts at 30, and 30 + 15 = 45 is more
        // than 40, so the end is 40 and 10 rows show. Page 5 starts at 60, so the loop does not
        // run and only the header appears.
        if (cha_xun_kai_shi_di_ji_tiao + mei_ye_shu_liang > dt.Rows.Count)
        {
            ji_lu_zhong_dian = dt.Rows.Count;
        }
        else
        {
            //每页显示数量
            ji_lu_zhong_dian = cha_xun_kai_shi_di_ji_tiao + mei_ye_shu_liang;
        }

        xin_xi_lie_biao = xin_xi_lie_biao + "<div class=\"hou_tai_yong_hu_tao\"><div class=\"h_t_y_h_lie\">标题</div><div class=\"h_t_y_h_lie2\">发布时间</div><div class=\"h_t_y_h_lie3\"> - - </div><div class=\"h_t_y_h_lie4\"> - - </div></div>";



        for (int i = cha_xun_kai_shi_di_ji_tiao; i < ji_lu_zhong_dian; i++)
        {
            // Each row links to its generated page n{id}, to the delete action, and to the edit
            // action. The edit link carries this page's URL as fan_hui_url so the edit can return
            // here after the host check in xiu_gai.
            xin_xi_lie_biao = xin_xi_lie_biao
                + "<div class=\"hou_tai_yong_hu_tao\"><div class=\"h_t_y_h_lie\"><a href=../../jing_ji_ren_da_xue/n" + dt.Rows[i]["id"].ToString() + "/ target=_blank>" + ti_qu_zi_fu(dt.Rows[i]["biao_ti"].ToString(), 19) + "</a></div>"
                + "<div class=\"h_t_y_h_lie2\">" + dt.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>"
                + "<div class=\"h_t_y_h_lie3\"><a href=\"jing_ji_ren_da_xue.aspx?xing_wei=shang_chu_xin_xi&xin_xi_id=" + dt.Rows[i]["id"].ToString() + "\" > 删除 </a></div>"
                + "<div class=\"h_t_y_h_lie4\"><a href=\"jing_ji_ren_da_xue.aspx?xing_wei=guang_li_xin_xi&xin_xi_id=" + dt.Rows[i]["id"].ToString()
                + "&fan_hui_url=" + Request.Url.AbsoluteUri + "\"> 修改 </a></div>"
                + "</div>";
        }

        // The pager appears only with 16 or more rows; 15 or fewer fit on one page.
        if (zong_tiao_shu > mei_ye_shu_liang)
        {
            xin_xi_lie_biao = xin_xi_lie_biao + "<div class=\"fen_ye\">";
            xin_xi_lie_biao = xin_xi_lie_biao + fen_ye_lan(ye_can_shu, mei_ye_shu_liang, zong_tiao_shu, fen_ye_url, 7);
            xin_xi_lie_biao = xin_xi_lie_biao + "</div>";
        }

        dt.Dispose();
        OleDbHelper14.Close();

        return xin_xi_lie_biao;
    }

    //进台生成
    public void jin_tai_sheng_cheng(string xin_xi_id, string biao_ti, string nei_rong,string mu_lu)
    {
        // Builds a standalone page for one row and writes it to \mu_lu\n{xin_xi_id}\Default.html.
        // The page is assembled from three templates, and the assembly overwrites the shared
        // pageStr.
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\bai_ke\", "bai_ke.html");
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\", "wei.html");

        //发布时间 
        DateTime faBuShiJian = DateTime.Now;

        //说明
        string shuo_ming = huan_yuan_te_shu_fu_hao(nei_rong);
        // The summary comes from the content after huan_yuan_te_shu_fu_hao.
        string pian = "";
        System.Text.RegularExpressions.RegexOptions regexOptions = System.Text.RegularExpressions.RegexOptions.IgnoreCase;


        //把html标记全部去掉
        string[] pian_duan = Regex.Split(shuo_ming, @">", regexOptions);
        shuo_ming = "";
        int i;
        for (i = 0; i < pian_duan.Length; i++)
        {
            pian = pian_duan[i].Replace("<", "f4ytjsi6kols5u5");
            shuo_ming = shuo_ming + Regex.Split(pian, @"f4ytjsi6kols5u5", regexOptions)[0];
        }
        // Drops {...} spans the same way, so "a{x}b" becomes "ab". This pass also removes &nbsp;
        // entities.
        pian_duan = Regex.Split(shuo_ming, @"}", regexOptions);
        shuo_ming = "";
        for (i = 0; i < pian_duan.Length; i++)
        {
            pian = pian_duan[i].Replace("{", "f4ytjsi6kols5u5");
            shuo_ming = shuo_ming + Regex.Split(pian, @"f4ytjsi6kols5u5", regexOptions)[0];

            shuo_ming = shuo_ming.Replace("&nbsp;", "");
        }


        // This fills every {$shuo_ming} present at this point.
        pageStr = pageStr.Replace("{$shuo_ming}", ti_qu_zi_fu(shuo_ming, 100));




        //读取广立资源
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,"
            + "you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Site-wide values come from the single guang_li_yuan row with id 1, read through
        // OleDbHelper2 rather than OleDbHelper14.
        OleDbDataReader odr = OleDbHelper2.GetDataReader(sql);
        odr.Read();

        //返回广立资源到界面
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(odr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(odr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(odr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(odr["dian_hua1"].ToString()));
        // The " - " separator is added even when the phone value is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(odr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(odr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(odr["bie_an"].ToString()));



        //网站名返回出来
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(odr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);





        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(odr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(odr["tong_ji_dai_ma"].ToString()));


        //送给弹出QQ聊天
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
        string fuWuFanWei = "";
        // The service-range block is emitted only when the value is non-empty.
        if (odr["fu_wu_fan_wei"].ToString() != "")
        {
            fuWuFanWei = "<div class=\"di_nei_rong\">服务范围：" + odr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fuWuFanWei);



        // This runs after the replacement at 303, so it only matches {$shuo_ming} text brought in
        // by values substituted in between.
        pageStr = pageStr.Replace("{$shuo_ming}", odr["fu_wu_fan_wei"].ToString());



        odr.Close();
        odr.Dispose();
        OleDbHelper2.Close();


        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("7"));
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("4", 5));



        // The breadcrumb climbs four folder levels from the generated page to reach the site root.
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a> → <a href=\"../../../../bai_ke/\" target=\"_blank\">地产宝典</a> → " + biao_ti;
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);


        pageStr = pageStr.Replace("{$bai_ke_biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$bai_ke_nei_rong}", huan_yuan_te_shu_fu_hao(nei_rong));
        pageStr = pageStr.Replace("{$fa_bu_bai_ke_shi_jian}", faBuShiJian.ToString());

        pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);
        int fen_lei_id;
        // Reads the row's fen_lei back from the database. A row inserted by this page gives 1.
        fen_lei_id = OleDbHelper14.ExecuteScalar("select fen_lei from [bai_ke]  where id = " + shu_zi_id(xin_xi_id));
        OleDbHelper14.Close();

        pageStr = pageStr.Replace("{$fen_lei_id}", fen_lei_id.ToString());

        //顶部 通栏
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        // Uses the host of the request that triggered the generation.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);


        pageStr = pageStr + fang_dao_ban("no", "yes");
        // Id 12 with mu_lu "jing_ji_ren_da_xue" is written to
        // \jing_ji_ren_da_xue\n12\Default.html, the file the delete action removes.
        fo.writeOneFile("\\" + mu_lu + "\\n" + xin_xi_id + "\\", "Default.html", pageStr);
    }

    //SQL 数字参数
    private static string shu_zi_id(string id)
    {
        // Keeps a value only if it parses as an int, so " 7" gives "7". null, "abc" or a value
        // beyond the int range gives "0", so the SQL built from it is always an integer literal.
        int n;
        return int.TryParse(id, out n) ? n.ToString() : "0";
    }

    //SQL 字符串转义
    private static string zhuan_yi(string s)
    {
        // Doubles single quotes for SQL string literals. A null input is returned unchanged;
        // concatenated into the SQL, it becomes an empty literal.
        return s == null ? s : s.Replace("'", "''");
    }

}
