using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public class admin_qu_yu_guang_li : PublicClass
{
    public string qu_yu_guang_li()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }

        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }

        CBF.Common.FileOper file = new CBF.Common.FileOper();

        string shou_ye_html = string.Empty;
        shou_ye_html = file.readOneFile("\\admin\\", "qu_yu_guang_li.html");

        string bu_ming, bu_meng_id, mo_ren = "", guan_li_bu_ming, tian_jia_bu_ming;
        string yi_ji_bu_men = "", lie_biao_zhong_jian = "", yi_ji_bu_men_id, yi_ji_bu_men_cai_dan;

        string sqlstr;

        System.Data.OleDb.OleDbDataReader YiJiBuMeng;
        System.Data.OleDb.OleDbDataReader ErJiBuMeng;
        System.Data.OleDb.OleDbDataReader CaiDan;


        switch (xing_wei)
        {
            case "":
                mo_ren = file.readOneFile("\\admin\\qu_yu_guang_li\\", "mo_ren.html");
                sqlstr = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
                YiJiBuMeng = qu_yu.OleDbHelper4.GetDataReader(sqlstr);

                while (YiJiBuMeng.Read())
                {
                    yi_ji_bu_men = yi_ji_bu_men + "<div class=\"yi_ji_bu_meng\"><a href=qu_yu_guang_li.aspx?xing_wei=guan_li_bu_ming&bu_meng_id="
                        + HttpUtility.UrlEncode(YiJiBuMeng["id"].ToString()) + "&qu_yu_ming=" + HttpUtility.UrlEncode(YiJiBuMeng["qu_yu_ming"].ToString())
                        + " target=_blank>" + HttpUtility.HtmlEncode(YiJiBuMeng["qu_yu_ming"].ToString()) + "</a></div>";

                    sqlstr = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = " + YiJiBuMeng["id"].ToString();
                    ErJiBuMeng = qu_yu.OleDbHelper4.GetDataReader(sqlstr);


                    yi_ji_bu_men = yi_ji_bu_men + "<div class=\"er_ji_bu_meng\">";
                    while (ErJiBuMeng.Read())
                    {
                        if (lie_biao_zhong_jian.Length > 40)
                        {
                            yi_ji_bu_men = yi_ji_bu_men + "</div><div class=\"er_ji_bu_meng\">";
                            lie_biao_zhong_jian = "";
                        }

                        yi_ji_bu_men = yi_ji_bu_men + "<div class=\"e_j_b_m_nei\"><a href=qu_yu_guang_li.aspx?xing_wei=guan_li_bu_ming&bu_meng_id="
                            + HttpUtility.UrlEncode(ErJiBuMeng["id"].ToString()) + "&qu_yu_ming=" + HttpUtility.UrlEncode(ErJiBuMeng["qu_yu_ming"].ToString())
                            + " target=_blank>" + HttpUtility.HtmlEncode(ErJiBuMeng["qu_yu_ming"].ToString()) + "</a></div>";

                        lie_biao_zhong_jian = lie_biao_zhong_jian + ErJiBuMeng["qu_yu_ming"].ToString();


                    }
                    ErJiBuMeng.Close();
                    ErJiBuMeng.Dispose();
                    qu_yu.OleDbHelper4.Close();
                    yi_ji_bu_men = yi_ji_bu_men + "</div>";

                }
                YiJiBuMeng.Close();
                YiJiBuMeng.Dispose();
                qu_yu.OleDbHelper4.Close();


                mo_ren = mo_ren.Replace("{$bu_meng_lie_biao}", yi_ji_bu_men);
                break;

            case "guan_li_bu_ming":
                bu_meng_id = Request.QueryString["bu_meng_id"];
                bu_ming = Request.QueryString["qu_yu_ming"];

                guan_li_bu_ming = file.readOneFile("\\admin\\qu_yu_guang_li\\", "guan_li_bu_ming.html");
                guan_li_bu_ming = guan_li_bu_ming.Replace("{$qu_yu_ming}", HttpUtility.HtmlEncode(bu_ming));
                guan_li_bu_ming = guan_li_bu_ming.Replace("{$bu_meng_id}", HttpUtility.HtmlEncode(bu_meng_id));

                mo_ren = guan_li_bu_ming;

                break;

            case "xiu_gai":
                bu_meng_id = Request.QueryString["bu_meng_id"];
                bu_ming = Request.Form["qu_yu_ming"];
                sqlstr = "update qu_yu set qu_yu_ming = '" + SqlText(bu_ming) + "' where id = " + SqlId(bu_meng_id);
                qu_yu.OleDbHelper4.ExecuteCmd(sqlstr);
                qu_yu.OleDbHelper4.Close();
                Response.Write("<script> alert('区域名称修改成功 '); </script>");
                Response.Write("<body onload=\"setTimeout('self.close();',100)\">");
                break;

            case "shang_chu_bu_meng":
                bu_meng_id = Request.QueryString["bu_meng_id"];

                sqlstr = "delete from qu_yu where id = " + SqlId(bu_meng_id);
                qu_yu.OleDbHelper4.ExecuteCmd(sqlstr);
                Response.Write("<script> alert('区域名称删除成功 '); </script>");
                Response.Write("<body onload=\"setTimeout('self.close();',100)\">");
                break;

            case "tian_jia_yi_ji":
                tian_jia_bu_ming = file.readOneFile("\\admin\\qu_yu_guang_li\\", "tian_jia_yi_ji_bu_ming.html");
                mo_ren = tian_jia_bu_ming;
                break;

            case "bao_cun_tian_jia_yi_ji_bu_meng":
                bu_ming = Request.Form["qu_yu_ming"];
                if (bu_ming.Length > 1)
                {
                    sqlstr = "insert into [qu_yu](qu_yu_ming) values('" + SqlText(bu_ming) + "')";
                    qu_yu.OleDbHelper4.ExecuteCmd(sqlstr);
                }
                return "<script> alert('一级分类添加成功'); </script>"
                    + "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "qu_yu_guang_li.aspx") + "'>";

            case "tian_jia_er_ji":
                tian_jia_bu_ming = file.readOneFile("\\admin\\qu_yu_guang_li\\", "tian_jia_er_ji_bu_ming.html");

                sqlstr = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
                CaiDan = qu_yu.OleDbHelper4.GetDataReader(sqlstr);

                yi_ji_bu_men_cai_dan = "<select name=\"yi_ji_bu_men_id\">";
                while (CaiDan.Read())
                {
                    yi_ji_bu_men_cai_dan = yi_ji_bu_men_cai_dan + "<option value=\""
                        + HttpUtility.HtmlEncode(CaiDan["id"].ToString()) + "\">" + HttpUtility.HtmlEncode(CaiDan["qu_yu_ming"].ToString()) + "</option>";
                }
                yi_ji_bu_men_cai_dan = yi_ji_bu_men_cai_dan + "</select>";

                CaiDan.Close();
                CaiDan.Dispose();
                qu_yu.OleDbHelper4.Close();

                tian_jia_bu_ming = tian_jia_bu_ming.Replace("{$yi_ji_bu_meng_cai_dan}", yi_ji_bu_men_cai_dan);
                mo_ren = tian_jia_bu_ming;
                break;

            case "bao_cun_tian_jia_er_ji_bu_meng":
                bu_ming = Request.Form["qu_yu_ming"];
                yi_ji_bu_men_id = Request.Form["yi_ji_bu_men_id"];
                if (bu_ming.Length > 1)
                {
                    sqlstr = "insert into [qu_yu](qu_yu_ming,shang_ji_qu_yu_id) values('" + SqlText(bu_ming) + "','" + SqlId(yi_ji_bu_men_id) + "')";
                    qu_yu.OleDbHelper4.ExecuteCmd(sqlstr);

                }
                return "<meta http-equiv=refresh content='0;URL="+HttpUtility.HtmlEncode(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "qu_yu_guang_li.aspx")+"'>";

            default:
                Console.WriteLine("Default case");
                break;
        }

        shou_ye_html = shou_ye_html.Replace("{$qu_yu_guang_li}", mo_ren);
        shou_ye_html = shou_ye_html + fang_dao_ban("yes", "no");

        return shou_ye_html;
    }

    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    private static int SqlId(string value)
    {
        int id;
        int.TryParse(value, out id);
        return id;
    }

}
