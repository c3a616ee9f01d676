/*
 * Handles two actions picked by the "xing_wei" query value: saving a listing to the visitor's
 * favorites, or checking a posted login form. With no action, a logged-in visitor's query-string
 * fields are inserted into [shou_chang] with the current time and their id, and a template is
 * returned. With "ti_jiao", a one-time captcha is checked, then users are looked up by name, phone
 * or email.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
public class shou_chang_fang_yuan_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{

      protected System.Web.Profile.DefaultProfile Profile
      {
          get
          {
              return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
          }
      }
  		//获得对 HttpApplication 对象的当前实例的引用
      protected System.Web.HttpApplication ApplicationInstance
      {
          get
          {
              return this.Context.ApplicationInstance;
          }
      }
      /// <summary>
      /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'Neil becomes
      /// O''Neil; null comes back as null and concatenates as an empty string.
      /// </summary>
      private static string sql_zhuan_yi(string zhi)
      {
          if (zhi == null) { return null; }
          return zhi.Replace("'", "''");
      }
      public string shou_chang_fang_yuan()
      {
          DateTime shi_jian;
          string sql = "";
          string xing_wei = Request.QueryString["xing_wei"];
          string yong_hu_id;
          if (xing_wei == null) { xing_wei = ""; }


          switch (xing_wei)
          {
              case "":
                  // A visitor who is not logged in gets the not-logged-in template and nothing is
                  // inserted.
                  if (deng_lu_zhuang_tai("qian_tai") != "已登陆")
                  {
                      pageStr = fo.readOneFile("\\mo_ban\\qi_ta\\shou_chang_fang_yuan\\", "wei_deng_lu.html");
                      return pageStr;
                  }


		shi_jian = DateTime.Now;
		// Reads back in "get" mode the id that the login branch stores in "set" mode.
		yong_hu_id =  set_or_get_ip_admin("", "get");
		string biao_ti = Request.QueryString["biao_ti"];
		string tu_pian_url = Request.QueryString["tu_pian_url"];
		string fang_yuan_url = Request.QueryString["fang_yuan_url"];
    string fen_lei_ming = Request.QueryString["fen_lei_ming"];
		sql = "insert into [shou_chang](biao_ti,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian,shou_cang_ren_id) values('" + sql_zhuan_yi(biao_ti) +
		"','"+ sql_zhuan_yi(tu_pian_url) +
		"','"+ sql_zhuan_yi(fang_yuan_url) +
		"','"+ sql_zhuan_yi(fen_lei_ming) +
		"','"+ shi_jian.ToString() +
		"','" + sql_zhuan_yi(yong_hu_id)  +"')";


		shou_chang.OleDbHelper18.ExecuteCmd(sql);
		shou_chang.OleDbHelper18.Close();
		pageStr = fo.readOneFile("\\mo_ban\\qi_ta\\shou_chang_fang_yuan\\", "yi_deng_lu.html");
	break;
      	case "ti_jiao":
	string yan_zheng_ma = Request.Form["yan_zheng_ma"];
	if (yan_zheng_ma == null) { yan_zheng_ma = "无"; }
	object yan_zheng_ma_session = Session["yan_zheng_ma"];
	// The session value is removed before the comparison, so each captcha value can be tried only
	// once.
	Session.Remove("yan_zheng_ma");
	if (yan_zheng_ma_session != null && yan_zheng_ma_session.ToString() == yan_zheng_ma)
	{
		string yong_hu_ming = Request.Form["yong_hu_ming"];
		string mi_ma = Request.Form["mi_ma"];
		// An empty user name or password falls through to break and returns pageStr unchanged.
		if (yong_hu_ming != null && yong_hu_ming != "" && mi_ma != null && mi_ma != "")
		{
			// The LIKE match can return several rows, e.g. "ann" also matches "joanna"; the loop
			// keeps only an exact case-insensitive match.
			sql = "select id,yong_hu_ming,mi_ma,shou_ji,Email from [yong_hu] where yong_hu_ming like '%" + sql_zhuan_yi(yong_hu_ming) + "%' or shou_ji like '%"  + sql_zhuan_yi(yong_hu_ming) + "%' or Email like '%" + sql_zhuan_yi(yong_hu_ming) + "%'";
			OleDbDataReader reader = yong_hu.OleDbHelper5.GetDataReader(sql);
			while (reader.Read())
			{
				if (reader["yong_hu_ming"].ToString().ToLower() == yong_hu_ming.ToLower() || reader["shou_ji"].ToString().ToLower() == yong_hu_ming.ToLower() || reader["Email"].ToString().ToLower() == yong_hu_ming.ToLower())
				{
					if (reader["mi_ma"].ToString().ToLower() == mi_ma.ToLower())
					{
						set_or_get_ip_admin(reader["id"].ToString(), "set");
						chuang_jian_deng_lu("qian_tai");
						// The return below skips the cleanup after the loop, so the reader and
						// connection are closed here.
						reader.Close();
						reader.Dispose();
						yong_hu.OleDbHelper5.Close();
						return "<script> alert('恭喜登录成功'); </script>" + tiao_zhuan();
					}
				}
			}
			reader.Close();
			reader.Dispose();
			yong_hu.OleDbHelper5.Close();
			return "<script> alert('用户名或者密码错误'); </script>" + tiao_zhuan();
		}
	}
	else
	{
		return "<script> alert('验证码输入错误请 重新填写'); </script>" + tiao_zhuan();
	}
	break;
      }
      return pageStr;
    }
	CBF.Common.FileOper fo = new CBF.Common.FileOper();
	  string pageStr = string.Empty;
}
