/*
 * Builds an admin page for a two-level tree of area rows in the di_tie table, with the task picked
 * by the xing_wei query value. Each call reads an outer HTML template, then either fills an inner
 * template with lists read from the table or runs an insert, update or delete. Top-level rows have
 * shang_ji_qu_yu_id = 0, and each child row stores its parent's id there. After each reader is
 * closed, the shared helper's Close is called.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class admin_di_tie_guang_li : PublicClass
{
    /// <summary>
    /// Returns the HTML to send. The two save cases return early without the outer template, and
    /// every other case ends at the placeholder substitution below.
    /// </summary>
    public string di_tie_guang_li()
    {
        //--   连锁器
        string xing_wei = Request.QueryString["xing_wei"];
        // A missing parameter becomes the empty string, so the default view case "" handles it.
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        // This one value hands the request to base.lian_xi_zong_bu and returns an empty string, so
        // no page is built.
        if (xing_wei == "fg3hh4uherhej") //连锁器
        {
            base.lian_xi_zong_bu();
            return "";
        }

        //--   变量
        CBF.Common.FileOper file = new CBF.Common.FileOper();
        string shou_ye_html = String.Empty;
        // The outer template is read before the switch, so it is read even for the cases that
        // return early.
        shou_ye_html = file.readOneFile(@"\admin\", "di_tie_guang_li.html");

        string qu_yu_ming = "";
        string bu_meng_id = "";
        String nei_rong_html = "";
        string sql;
        int bu_meng_bian_hao;

        switch (xing_wei)
        {
            //--   首页默认内容
            case "":
                nei_rong_html = file.readOneFile(@"\admin\di_tie_guang_li\", "mo_ren.html");

                // Only top-level rows are read here, and each one gets its own query for its
                // children.
                sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";
                OleDbDataReader Rs = di_tie.OleDbHelper11.GetDataReader(sql);
                string qian_yi_ge_ming = "";
                //--   左边导航条内容
                string zuo_bian_dao_hang = "";
                while (Rs.Read())
                {

                    // Values placed in the link's query string are URL-encoded, and the visible
                    // name is HTML-encoded.
                    zuo_bian_dao_hang = zuo_bian_dao_hang + "<div class=\"yi_ji_bu_meng\"><a href=di_tie_guang_li.aspx?xing_wei=guan_li_bu_ming&bu_meng_id=" + HttpUtility.UrlEncode(Rs["id"].ToString()) + "&qu_yu_ming=" + HttpUtility.UrlEncode(Rs["qu_yu_ming"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(Rs["qu_yu_ming"].ToString()) + "</a></div>";

                    // The child reader is opened while the outer reader Rs is still open.
                    sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = " + Rs["id"].ToString();
                    OleDbDataReader Rs2 = di_tie.OleDbHelper11.GetDataReader(sql);

                    zuo_bian_dao_hang += "<div class=\"er_ji_bu_meng\">";
                    while (Rs2.Read())
                    {
                        // qian_yi_ge_ming collects the children's names. Once it holds more than
                        // 40 characters, a new er_ji_bu_meng group starts. For example, names of
                        // 25 and 20 characters add up to 45, so the third child starts a new
                        // group. It is declared outside the outer loop, so the count carries over
                        // from one parent to the next.
                        if (qian_yi_ge_ming.Length > 40)
                        {
                            zuo_bian_dao_hang += "</div><div class=\"er_ji_bu_meng\">";
                            qian_yi_ge_ming = "";
                        }
                        zuo_bian_dao_hang += "<div class=\"e_j_b_m_nei\"><a href=di_tie_guang_li.aspx?xing_wei=guan_li_bu_ming&bu_meng_id=" + HttpUtility.UrlEncode(Rs2["id"].ToString()) + "&qu_yu_ming=" + HttpUtility.UrlEncode(Rs2["qu_yu_ming"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(Rs2["qu_yu_ming"].ToString()) + "</a></div>";
                        qian_yi_ge_ming += Rs2["qu_yu_ming"].ToString();
                    }
                    Rs2.Close();
                    Rs2.Dispose();
                    di_tie.OleDbHelper11.Close();
                    zuo_bian_dao_hang += "</div>";


                }
                Rs.Close();
                Rs.Dispose();
                di_tie.OleDbHelper11.Close();

                // The built navigation replaces the list placeholder in the default inner
                // template.
                nei_rong_html = nei_rong_html.Replace("{$bu_meng_lie_biao}", zuo_bian_dao_hang);
                break;

            //--   部门管理
            case "guan_li_bu_ming":
                bu_meng_id = Request.QueryString["bu_meng_id"];
                qu_yu_ming = Request.QueryString["qu_yu_ming"];
                nei_rong_html = file.readOneFile(@"\admin\di_tie_guang_li\", "guan_li_bu_ming.html");
                // Both query values are HTML-encoded before they go into the template.
                nei_rong_html = nei_rong_html.Replace("{$qu_yu_ming}", HttpUtility.HtmlEncode(qu_yu_ming));
                nei_rong_html = nei_rong_html.Replace("{$bu_meng_id}", HttpUtility.HtmlEncode(bu_meng_id));                
                break;

            //--   修改
            case "xiu_gai":
                bu_meng_id = Request.QueryString["bu_meng_id"];
                qu_yu_ming = Request.Form["qu_yu_ming"];
                // If TryParse fails, bu_meng_bian_hao is 0, so the id "abc" gives "where id = 0".
                int.TryParse(bu_meng_id, out bu_meng_bian_hao);
                sql = "update di_tie set qu_yu_ming = '" + zhuan_yi(qu_yu_ming) + "' where id = " + bu_meng_bian_hao;
                di_tie.OleDbHelper11.ExecuteCmd(sql);
                di_tie.OleDbHelper11.Close();
                // The alert and the auto-close body are written to the response directly. The page
                // is still built afterwards, with empty inner content.
                Response.Write("<script> alert('区域名称修改成功 '); </script>");
                Response.Write("<body onload=\"setTimeout('self.close();',100)\">");
                break;

            //--   删除
            case "shang_chu_bu_meng":
                bu_meng_id = Request.QueryString["bu_meng_id"];
                int.TryParse(bu_meng_id, out bu_meng_bian_hao);
                sql = "delete from di_tie where id = " + bu_meng_bian_hao;
                di_tie.OleDbHelper11.ExecuteCmd(sql);
                Response.Write("<script> alert('区域名称删除成功 '); </script>");
                Response.Write("<body onload=\"setTimeout('self.close();',100)\">");
                break;

            //--   增加一级分类 
            case "tian_jia_yi_ji":
                nei_rong_html = file.readOneFile(@"\admin\di_tie_guang_li\", "tian_jia_yi_ji_bu_ming.html");
                break;

            //--   保存增加一级分类
            case "bao_cun_tian_jia_yi_ji_bu_meng":

                qu_yu_ming = Request.Form["qu_yu_ming"];
                // Names of one character are not inserted, but the success alert is still
                // returned.
                if (qu_yu_ming.Length > 1)

                {
                    sql = "insert into [di_tie](qu_yu_ming) values('" + zhuan_yi(qu_yu_ming) + "')";
                    di_tie.OleDbHelper11.ExecuteCmd(sql);
                }
                return "<script> alert('一级分类添加成功'); </script>" + tiao_zhuan();

            //--   增加二级分类 
            case "tian_jia_er_ji":
                nei_rong_html = file.readOneFile(@"\admin\di_tie_guang_li\", "tian_jia_er_ji_bu_ming.html");
                sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";
                OleDbDataReader Rs3 = di_tie.OleDbHelper11.GetDataReader(sql);
                // The select is named yi_ji_bu_men_id, which is the field the second-level save
                // case reads back.
                string yi_ji_cai_dan = "<select name=\"yi_ji_bu_men_id\">";
                while (Rs3.Read())
                {
                    yi_ji_cai_dan = yi_ji_cai_dan + "<option value=\"" + HttpUtility.HtmlEncode(Rs3["id"].ToString()) + "\">" + HttpUtility.HtmlEncode(Rs3["qu_yu_ming"].ToString()) + "</option>";
                }
                yi_ji_cai_dan += "</select>";
                Rs3.Close();
                Rs3.Dispose();
                di_tie.OleDbHelper11.Close();
                nei_rong_html = nei_rong_html.Replace("{$yi_ji_bu_meng_cai_dan}", yi_ji_cai_dan);

                break;

            //--   保存增加二级分类 
            case "bao_cun_tian_jia_er_ji_bu_meng":

                qu_yu_ming = Request.Form["qu_yu_ming"];
                string yi_ji_bu_men_id = Request.Form["yi_ji_bu_men_id"];
                if (qu_yu_ming.Length > 1)

                {
                    // The chosen parent id is inserted as a quoted, escaped string.
                    sql = "insert into [di_tie](qu_yu_ming,shang_ji_qu_yu_id) values('" + zhuan_yi(qu_yu_ming) + "','" + zhuan_yi(yi_ji_bu_men_id) + "')";
                    di_tie.OleDbHelper11.ExecuteCmd(sql);
                }
                // Only the output of tiao_zhuan is returned, with no alert.
                return tiao_zhuan();

            default:
                // An unknown xing_wei value only logs to the console, and the page is rendered
                // with empty inner content.
                Console.WriteLine("Default case");
                break;
        }
        shou_ye_html = shou_ye_html.Replace("{$di_tie_guang_li}", nei_rong_html);
        // The output of base.fang_dao_ban is appended after the filled template.
        shou_ye_html += base.fang_dao_ban("yes", "no");
        return shou_ye_html;
    }

    /// <summary>
    /// Returns "" for null and doubles each single quote, so "a'b" becomes "a''b" inside the SQL
    /// literal.
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }
}
