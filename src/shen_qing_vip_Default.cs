/*
 * Serves a membership application page and records submitted applications, returning HTML as a
 * string. With no "xing_wei" form value, it loads a template and fills two phone placeholders from
 * row id 1 of guang_li_yuan. With "ti_jiao", it checks the reason text, inserts a row into
 * liu_yan, and sets a session flag so the same session cannot submit again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CBF.Common;
using System.Web.Security;

public partial class shen_qing_vip_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
        FileOper fo = new FileOper();
        string pageStr = string.Empty;

        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        // 申请成为会员
        public string shen_qing_vip()
{
   
string xing_wei = Request.Form["xing_wei"];
if (xing_wei == null) { xing_wei = ""; }
string sqlStr = "";
System.Data.OleDb.OleDbDataReader dbdr;
DateTime dt;
string user_id, gong_si, dian_hua, xing_ming,nei_rong;
switch (xing_wei)
{ 
case "":   
	 pageStr = fo.readOneFile("\\mo_ban\\qi_ta\\", "shen_qing_vip.html");
	 sqlStr = "select dian_hua1,dian_hua2 from [guang_li_yuan] where id = 1";
	 dbdr = guang_li_yuan.OleDbHelper2.GetDataReader(sqlStr);
     dbdr.Read();
	 pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dbdr["dian_hua1"].ToString()));
     // The second number gets a " - " prefix so the two numbers display as one joined string.
     pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dbdr["dian_hua2"].ToString()));
    dbdr.Close();
    dbdr.Dispose();
    guang_li_yuan.OleDbHelper2.Close();
	 
	break; 
case "ti_jiao":
	// Sets the flag to "0" on first use so that Convert.ToInt32 has a value to parse. A successful
	// insert sets it to "1".
	if (Session["shen_qing_vip"] == null) { Session["shen_qing_vip"] = "0"; }
	if (Convert.ToInt32(Session["shen_qing_vip"].ToString()) < 1)
	{
    dt = DateTime.Now;
    user_id = set_or_get_ip_admin("", "get");
    gong_si = Request.Form["gong_si"];
    dian_hua = Request.Form["dian_hua"];
    xing_ming = Request.Form["xing_ming"];
    nei_rong = Request.Form["nei_rong"];
	// A reason shorter than 20 characters returns an alert, plus a zero-second refresh to the
	// HTML-encoded referrer when one exists.
	if(nei_rong.Length<20){ return "<script> alert('申请理由不能少于20个字符(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>"); }
    sqlStr = "insert into [liu_yan](xing_ming,nei_rong,dian_hua,gong_si,liu_yan_zhe_id,fa_bu_shi_jian) values('" + EscapeSql(xing_ming) + "','" + EscapeSql(nei_rong) + "','" + EscapeSql(dian_hua) + "','" + EscapeSql(gong_si) + "','" + EscapeSql(user_id) + "','" + dt.ToString() + "')";
    
    liu_yan.OleDbHelper17.ExecuteCmd(sqlStr);
 
    liu_yan.OleDbHelper17.Close();
    Session["shen_qing_vip"] = "1";
     return "<script> alert('您的留言发布成功(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");
	}else{return "<script> alert('你已经提交过申请短时间内不能再提交！'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()) + "'>");}
// Any other action leaves pageStr empty, so an empty string is returned.
default:
	break;
}
return pageStr;


}

}
