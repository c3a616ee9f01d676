/*
 * Reads a search keyword and a category from the posted form or the query string, builds a
 * relative redirect URL for the chosen listing section, and records the keyword in the
 * guan_jian_ci table through OleDbHelper. Sale and rent searches copy area, price and layout query
 * values into the URL; other searches let fen_lei_id pick one of four targets. Before recording,
 * keyword rows older than 60 days are deleted. A case-insensitive exact match then has its count
 * raised by one; otherwise a new row is inserted with a count of 1. The method returns an HTML
 * meta refresh tag that redirects at once.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

using System.Xml.Serialization;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class dp_sou_suo_Default : PublicClass
{

    public string sou_suo()
    {
        // The form value wins, and the query string is read only when the form value is empty or
        // null.
        string guan_jian_ci = (Request.Form["guan_jian_ci"]);
        if (guan_jian_ci == "" || guan_jian_ci == null)
        {
            guan_jian_ci = (Request.QueryString["guan_jian_ci"]);

        }
        // Ends as "" rather than null, so the Replace calls that follow always have a string to
        // work on.
        if (guan_jian_ci == "" || guan_jian_ci == null)
        {
            guan_jian_ci = "";

        }
        // Removes the fixed literal wherever it appears, so text that equals it exactly becomes
        // "".
        guan_jian_ci = guan_jian_ci.Replace("输入搜索关键词", "");
        string url = "";
        string fen_lei_id = "";
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == "sale" || xing_wei == "rent")
        {
            string qu_yu = Request.QueryString["qu_yu"];
            string zi_qu_yu = Request.QueryString["zi_qu_yu"];
            string jia_ge1 = Request.QueryString["jia_ge1"];
            string jia_ge2 = Request.QueryString["jia_ge2"];
            string fang_xing = Request.QueryString["fang_xing"];
            // Joins the two prices into a range: jia_ge1 "100" and jia_ge2 "200" give "100-200";
            // with an empty jia_ge1 only jia_ge2 is sent.
            if (jia_ge1 != "")
            {
                jia_ge1 = jia_ge1 + "-";
            }
            if (xing_wei == "sale")
            {
                // Sale is tagged 1 and rent 2, the same values the switch below uses, so the
                // stored keyword carries its category.
                fen_lei_id = "1";
                url = "../../../esf/?xian_id=" + qu_yu + "&zhen_id=" + zi_qu_yu + "&zong_jia=" + jia_ge1 + jia_ge2 + "&fang_xing=" + fang_xing + "&guan_jian_ci=" + guan_jian_ci + "";
            }
            else
            {
                url = "../../../zf/?xian_id=" + qu_yu + "&zhen_id=" + zi_qu_yu + "&zu_jin=" + jia_ge1 + jia_ge2 + "&fang_xing=" + fang_xing + "&guan_jian_ci=" + guan_jian_ci + "";
                fen_lei_id = "2";
            }

        }
        else
        {
            fen_lei_id = (Request.Form["fen_lei_id"]);
            if (fen_lei_id == "" || fen_lei_id == null)
            {
                fen_lei_id = (Request.QueryString["fen_lei_id"]);

            }
            if (fen_lei_id == "" || fen_lei_id == null)
            {
                fen_lei_id = "1";

            }




            string yong_hu_id = (Request.Form["yong_hu_id"]);
            // Any value other than 1 to 4 leaves url as "".
            switch (fen_lei_id)
            {
                case "1":
                    url = "../../../dp/esf/?id=" + yong_hu_id + "&guan_jian_ci=" + guan_jian_ci;
                    break;

                case "2":
                    url = "../../../dp/zf/?id=" + yong_hu_id + "&guan_jian_ci=" + guan_jian_ci;
                    break;
                case "3":
                    url = "../../../jjr/?guan_jian_ci=" + guan_jian_ci;
                    break;
                case "4":
                    url = "../../../bk/?guan_jian_ci=" + guan_jian_ci;
                    break;
            }
        }
        // The value returned here is the one matched and stored; the redirect URL was already
        // built from the earlier value.
        guan_jian_ci = ti_qu_zi_fu(guan_jian_ci, 5);
        // Quotes are doubled only in this SQL copy; the comparison below uses the unescaped
        // keyword.
        string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
        string sql = "";
        //--先删除之前的关键词搜索记录
        sql = "delete from guan_jian_ci where DATEDIFF('d', shi_jian,Now()) > 60";
        global::guan_jian_ci.OleDbHelper.ExecuteCmd(sql); //--直接执行删除
        //--再判断是否存在
        bool cun_zai = false;
        int sou_suo_ci_shu = 0;
        string id = "";
        // LIKE also returns rows that merely contain the keyword, so the loop keeps only an exact
        // case-insensitive match, taking the first found in count order.
        sql = "select id,sou_suo_ci_shu,guan_jian_ci from [guan_jian_ci] where  guan_jian_ci like '%" + guan_jian_ci_sql + "%' order by sou_suo_ci_shu desc";
        OleDbDataReader dr_gj = global::guan_jian_ci.OleDbHelper.GetDataReader(sql);
        while (dr_gj.Read())
        {
            if (dr_gj["guan_jian_ci"].ToString().ToLower() == guan_jian_ci.ToLower())
            {
                cun_zai = true; //--存在关键词
                // A stored count of 4 becomes 5.
                sou_suo_ci_shu = Convert.ToInt32(dr_gj["sou_suo_ci_shu"].ToString()) + 1; //--查出搜索次数
                id = dr_gj["id"].ToString(); //--查出id
                break;
            }
        }
        dr_gj.Close();
        dr_gj.Dispose();
        global::guan_jian_ci.OleDbHelper.Close();
        if (cun_zai) //--存在关键词 则搜索次数+1
        {
            sql = "update guan_jian_ci set sou_suo_ci_shu = '" + sou_suo_ci_shu + "' where id = " + id + "";
            global::guan_jian_ci.OleDbHelper.ExecuteCmd(sql);
            global::guan_jian_ci.OleDbHelper.Close();
        }
        else //--不存在关键词 则添加新关键词
        {
            DateTime dt = System.DateTime.Now;
            // The time written here is what the 60-day delete above compares against.
            sql = "insert into [guan_jian_ci](guan_jian_ci,sou_suo_ci_shu,fen_lei_id,shi_jian) values('" + guan_jian_ci_sql + "','1','" + fen_lei_id.Replace("'", "''") + "','" + dt + "')";
            global::guan_jian_ci.OleDbHelper.ExecuteCmd(sql);
        }
        // Content 0 makes the browser follow the encoded URL immediately.
        return "<meta http-equiv=refresh content=\"0;URL=" + HttpUtility.HtmlAttributeEncode(url) + "\">";
    }

}
