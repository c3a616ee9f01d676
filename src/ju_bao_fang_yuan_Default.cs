/*
 * Shows a report form for a listing and records submitted reports. With no xing_wei the page fills
 * an HTML template with the query's ids. With xing_wei "ti_jiao" it builds a reason text from the
 * posted fields, then either appends it to the existing row for the same fen_lei and xin_xi_id or
 * inserts a new row. A session counter limits each session to one accepted submission. SqlNumber
 * and SqlText shape the values that are concatenated into the SQL text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using ju_bao;

using CBF.Common;

public class ju_bao_fang_yuan_Default : PublicClass, System.Web.SessionState.IRequiresSessionState 
{
    /// <summary>
    /// fo loads the template; pageStr holds the markup returned when no submission happens.
    /// </summary>
    FileOper fo = new FileOper();
    string pageStr = string.Empty;
    /// <summary>
    /// 举报方源
    /// </summary>
    /// <returns></returns>
    public string ju_bao_fang_yuan()
    {
        string xing_wei = this.Request.QueryString["xing_wei"];
        // A missing xing_wei becomes "", which selects the form-display case.
        if (xing_wei == null) xing_wei = "";//行为/动作
        string sql = "";//sql
        string xin_xi_id = this.Request.QueryString["xin_xi_id"];
        string fa_bu_yong_hu_id = this.Request.QueryString["fa_bu_yong_hu_id"];
        string fen_lei = this.Request.QueryString["fen_lei"];
        switch (xing_wei)
        {
            case "":
                pageStr = fo.readOneFile("\\mo_ban\\qi_ta\\", "ju_bao_fang_yuan.html");
                // Query values are HTML-encoded before they replace the template placeholders.
                pageStr = pageStr.Replace("{$xin_xi_id}", HttpUtility.HtmlEncode(xin_xi_id));
                pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", HttpUtility.HtmlEncode(fa_bu_yong_hu_id));
                pageStr = pageStr.Replace("{$fen_lei}", HttpUtility.HtmlEncode(fen_lei));
                
                break;
            case "ti_jiao":
                if (Session["ju_bao_fang_yuan"] == null)
                {
                    // The counter starts at "0" so the comparison below can parse it.
                    Session["ju_bao_fang_yuan"] = "0";
                }

                if (Convert.ToInt32(Session["ju_bao_fang_yuan"].ToString()) < 1)
                {
                    DateTime dtm = DateTime.Now;
                    string jia_ge_xiang_cha = this.Request.Form["jia_ge_xiang_cha"];
                    string li_you1 = this.Request.Form["li_you1"];
                    string li_you2 = this.Request.Form["li_you2"];
                    string li_you3 = this.Request.Form["li_you3"];
                    string qi_ta_li_you = this.Request.Form["qi_ta_li_you"];
                    string li_you = "";


                    // Each non-empty reason is followed by the "li_you" separator. For example,
                    // jia_ge_xiang_cha "5" plus li_you1 "A" gives "…相差5li_youAli_you", then the
                    // timestamp and "ju_bao_yi_ci".
                    if (jia_ge_xiang_cha != "" && jia_ge_xiang_cha != null)
                    {
                        li_you += "实际价格与在线挂牌价严重不符，相差" + jia_ge_xiang_cha + "li_you";
                    }
                    if (li_you1 != "" && li_you1 != null)
                    {
                        li_you += li_you1 + "li_you";
                    }
                    if (li_you2 != "" && li_you2 != null)
                    {
                        li_you += li_you2 + "li_you";
                    }
                    if (li_you3 != "" && li_you3 != null)
                    {
                        li_you += li_you3 + "li_you";
                    }
                    if (qi_ta_li_you != "" && qi_ta_li_you != null)
                    {
                        li_you += qi_ta_li_you + "li_you";
                    }
                    li_you += dtm.ToString() + "ju_bao_yi_ci";
                    bool cun_zai = false;
                    int ju_bao_ci_shu = 0;
                    string ju_bao_id = "";
                    // SqlNumber turns non-numeric ids into 0, so the lookup then matches rows with
                    // id 0.
                    sql = "select id,li_you,ju_bao_ci_shu from [ju_bao] where fen_lei = " + SqlNumber(fen_lei) + " and xin_xi_id = " + SqlNumber(xin_xi_id);
                    OleDbDataReader dr = OleDbHelper20.GetDataReader(sql);
                    if (dr.Read())
                    {
                        cun_zai = true;
                        // Older reasons come first and the new entry is appended after them; the
                        // report count goes up by one.
                        li_you = dr["li_you"].ToString() + li_you;
                        ju_bao_ci_shu = Convert.ToInt32(dr["ju_bao_ci_shu"].ToString()) + 1;
                        ju_bao_id = dr["id"].ToString();
                    }

                    // The reader and connection are closed before the update or insert opens its
                    // own command.
                    dr.Close();
                    dr.Dispose();
                    OleDbHelper20.Close();

                    if (cun_zai)
                    {
                        // Each repeat report sets zhuang_tai back to '0'.
                        sql = "update [ju_bao] set li_you = '" + SqlText(li_you) + "',ju_bao_ci_shu = '" + ju_bao_ci_shu + "',zhuang_tai = '0' where id = " + ju_bao_id;
                        OleDbHelper20.ExecuteCmd(sql);
                        OleDbHelper20.Close();
                    }
                    else
                    {
                        sql = "insert into [ju_bao](fa_bu_yong_hu_id,fen_lei,xin_xi_id,li_you) values('" + SqlText(fa_bu_yong_hu_id) + "','" + SqlText(fen_lei) + "','" + SqlText(xin_xi_id) + "','" + SqlText(li_you) + "')";
                        OleDbHelper20.ExecuteCmd(sql);
                        OleDbHelper20.Close();
                    }

 

                    Session["ju_bao_fang_yuan"] = Convert.ToInt32(Session["ju_bao_fang_yuan"].ToString()) + 1;
                    // The alert script comes first, followed by the markup from tiao_zhuan().
                    return"<script> alert('举报成功请等待审查！'); </script>" + tiao_zhuan();
                }
                else
                {
                    return "<script> alert('你已经发起过举报短时间内不能再发！'); </script>" + tiao_zhuan();
                }
            // Any other xing_wei returns pageStr unchanged, which is an empty string.
            default:
                break;
        }
        return pageStr;
        
    }

    /// <summary>
    /// The value is rendered from the parsed long: "007" gives "7", while null, "" or "12a" give
    /// "0".
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }

    private static string SqlText(string value)
    {
        // Single quotes are doubled, so "O'Neil" becomes "O''Neil"; null becomes "".
        return value == null ? "" : value.Replace("'", "''");
    }
}
