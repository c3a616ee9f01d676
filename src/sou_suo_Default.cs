/*
 * Handles a search submission: it reads the keyword and filters from the form or query string and
 * builds a relative redirect URL to a listing section. It then records the keyword in the
 * guan_jian_ci table and returns an immediate meta-refresh tag to that URL. Before the lookup,
 * rows older than 60 days are purged. An exact match, ignoring case, has its count incremented;
 * otherwise a new row is inserted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using guan_jian_ci;
using System.Data.OleDb;

public class sou_suo_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{


    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }

    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }

    }

    public string sou_suo()
    {

        string guan_jian_ci = Request.Form["guan_jian_ci"];
        if (guan_jian_ci == "" || guan_jian_ci == null)
        {
            guan_jian_ci = Request.QueryString["guan_jian_ci"];
        }
        guan_jian_ci = guan_jian_ci.Replace("输入搜索关键词","");
        string url = "";    //声名一个url.用于后面的URL跳转
        string fen_lei_id = "";
        // For "sale" or "rent" the price range and area filters are put into the URL; any other
        // value routes by fen_lei_id instead.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == "sale" || xing_wei == "rent")
        {
            string xian_id = Request.QueryString["qu_yu"];
            string zhen_id = Request.QueryString["zi_qu_yu"];
            string jia_ge1 = Request.QueryString["jia_ge1"];
            string jia_ge2 = Request.QueryString["jia_ge2"];
            string fang_xing = Request.QueryString["fang_xing"];
            // The range is joined as from-to, for example "100" and "200" give "100-200". An empty
            // lower bound leaves just "200", and a null one becomes "-".
            if (jia_ge1 != "")
            {
                jia_ge1 = jia_ge1 + "-";
            }
            if (xing_wei == "sale")
            {
                fen_lei_id = "1";
                url = "../../../esf/?xian_id=" + HttpUtility.UrlEncode(xian_id) + "&zhen_id=" + HttpUtility.UrlEncode(zhen_id) + "&zong_jia=" + HttpUtility.UrlEncode(jia_ge1 + jia_ge2) + "&fang_xing=" + HttpUtility.UrlEncode(fang_xing) + "&guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            }
            else
            {
                fen_lei_id = "2";
                url = "../../../zf/?xian_id=" + HttpUtility.UrlEncode(xian_id) + "&zhen_id=" + HttpUtility.UrlEncode(zhen_id) + "&zu_jin=" + HttpUtility.UrlEncode(jia_ge1 + jia_ge2) + "&fang_xing=" + HttpUtility.UrlEncode(fang_xing) + "&guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            }

        }
        else
        {


            fen_lei_id = Request.Form["fen_lei_id"];
            if (fen_lei_id == null || fen_lei_id == "")
            {
                fen_lei_id = Request.QueryString["fen_lei_id"];
            }
            // The category defaults to "1" when neither source supplies it.
            if (fen_lei_id == null || fen_lei_id == "")
            {
                fen_lei_id = "1";
            }

            // A category other than "1" to "4" leaves url empty, so the refresh tag carries no
            // target.
            switch (fen_lei_id)
            {
                case "1":
                    url = "../../../esf/?guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
                    break;
                case "2":
                    url = "../../../zf/?guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
                    break;
                case "3":
                    url = "../../../jjr/?guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
                    break;
                case "4":
                    url = "../../../bk/?guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
                    break;
            }
        }
        



        // This runs after the URLs are built, so the redirect uses the keyword as received while
        // the stored keyword uses this result.
        guan_jian_ci = ti_qu_zi_fu(guan_jian_ci, 5);
       
        string select_sql = "";


        // The purge runs on every search, so the table only holds keywords stamped within the last
        // 60 days.
        select_sql = "delete from guan_jian_ci where DATEDIFF('d', shi_jian,Now()) > 60";
        OleDbHelper.ExecuteCmd(select_sql);
        bool isGjc = false; //声名一个bool型变量
        int ci_shu = 0;
        string id_ = "";
        // LIKE only narrows the candidates. Because rows come highest count first, the loop keeps
        // the most-searched row whose text exactly equals the keyword.
        select_sql = "select id,sou_suo_ci_shu,guan_jian_ci from [guan_jian_ci] where  guan_jian_ci like '%" + guan_jian_ci.Replace("'", "''") + "%' order by sou_suo_ci_shu desc";
        System.Data.OleDb.OleDbDataReader dr = OleDbHelper.GetDataReader(select_sql);
        while (dr.Read())
        {
            if (dr["guan_jian_ci"].ToString().ToLower() == guan_jian_ci.ToLower())
            {
                isGjc = true;
                // For example, a stored count of 7 is written back as 8.
                ci_shu = Convert.ToInt32(dr["sou_suo_ci_shu"].ToString())+1;
                id_ = dr["id"].ToString();
                break;
            }
        }
        dr.Close();
        dr.Dispose();
        OleDbHelper.Close();

        if (isGjc)
        {           

                select_sql = "update guan_jian_ci set sou_suo_ci_shu = '" + ci_shu + "' where id = " + id_;
                OleDbHelper.ExecuteCmd(select_sql);
                OleDbHelper.Close(); 
        }
        else
        {
            DateTime now = DateTime.Now;           
                // A new keyword starts at count 1 with its category and the current time as text
                // in the server's culture format.
                select_sql = "insert into [guan_jian_ci](guan_jian_ci,sou_suo_ci_shu,fen_lei_id,shi_jian) values('" + guan_jian_ci.Replace("'", "''") + "','1','" + fen_lei_id.Replace("'", "''") + "','" + now.ToString() + "')";
                OleDbHelper.ExecuteCmd(select_sql);                
 


        }
        // A zero delay redirects at once, and the URL is attribute-encoded so it stays inside the
        // quoted content value.
        return "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlAttributeEncode(url) + "'>";

       
    }

   
}
