/*
 * Builds a login-status HTML fragment for the main site from template files, picked by the
 * xing_shi query value and by whether the front-end visitor is logged in. It first checks login
 * state through a string overload of the same name. When that overload reports logged in, it loads
 * the user's login name, full name and type from the yong_hu table using the stored id. It then
 * fills the chosen template's placeholders and passes the result through html_zhuan_js before
 * returning it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

/// <summary>
/// 主站登录
/// </summary>
public class zhu_zhan_denglu : PublicClass
{
    #region 宣告变数
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;
    #endregion
    #region 登录状态
    /// <summary>
    /// 按显示形式生成登录状态
    /// </summary>
    public string deng_lu_zhuang_tai()
    {
        string HtmlStr = "";
        string xing_shi = Request.QueryString["xing_shi"];

        string yong_hu_ming = "";
        string yong_hu_id = "";
        string xingming = "";
        // Set once before the switch, so each display mode only has to test this flag.
        string denglu = "no";
        string leixing = "";
        if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
        {
            denglu = "yes";
            yong_hu_id = set_or_get_ip_admin("", "get");
            long yhId;
            // If the stored id is not numeric, TryParse leaves yhId at 0, and the query then looks
            // up id 0.
            long.TryParse(yong_hu_id, out yhId);
            String sSELECT_SQL = "select yong_hu_ming,xing_ming,yong_hu_lei_xing from [yong_hu] where id = " + yhId;
            OleDbDataReader objDataReader = yong_hu.OleDbHelper5.GetDataReader(sSELECT_SQL);
            // The fields are read only when Read finds the user's row; otherwise they stay empty.
            if (objDataReader.Read())
            {
                yong_hu_ming = objDataReader["yong_hu_ming"].ToString();
                xingming = objDataReader["xing_ming"].ToString();
                leixing = objDataReader["yong_hu_lei_xing"].ToString();
            }
            // The reader and the helper's connection are closed here, before any template work
            // starts.
            objDataReader.Close();
            objDataReader.Dispose();
            yong_hu.OleDbHelper5.Close();
        }
        // A xing_shi value other than "1", "2" or "3", including a missing one (null), matches no
        // case, so the method returns an empty string.
        switch (xing_shi)
        {
            case "1"://页面登录
                if (denglu == "yes")
                {
                    HtmlStr = fo.readOneFile("\\mo_ban\\yong_hu\\", "yi_deng_lu.html");
                   
                    HtmlStr = HtmlStr.Replace("{$yong_hu_ming}", yong_hu_ming);
                    // Only type "2" gets the shop link built from the user id. Every other type
                    // has {$dian_pu} replaced with an empty string, so the placeholder never
                    // reaches the page.
                    if (leixing == "2")//当用户类型为店长 品牌管理员时，权限添加进管理店铺
                    {
                        HtmlStr = HtmlStr.Replace("{$dian_pu}", " | <a href='../../../dp/?id=" + yong_hu_id + "'>店铺首页</a> ");
                    }
                    else { HtmlStr = HtmlStr.Replace("{$dian_pu}", ""); }
                    HtmlStr = html_zhuan_js(HtmlStr);
                }
                else
                {
                    HtmlStr = fo.readOneFile("\\mo_ban\\yong_hu\\", "wei_deng_lu.html");
                   
                    HtmlStr = html_zhuan_js(HtmlStr);
                }
                break;
            case "2"://首页登录
                if (denglu == "yes")
                {
                   
                   
                    HtmlStr = fo.readOneFile("\\mo_ban\\yong_hu\\", "shou_ye_yi_deng_lu.html");
                    //已登陆后，会在首页显示 欢迎XX用户
                    HtmlStr = HtmlStr.Replace("{$xing_ming}", ti_qu_zi_fu(xingming, 3)).Replace("{$wang_zhan_ming}", ti_qu_zi_fu(ming_cheng(), 8));

                    HtmlStr = html_zhuan_js(HtmlStr);
                }
                else
                {
                    HtmlStr = fo.readOneFile("\\mo_ban\\yong_hu\\", "shou_ye_deng_lu_kuang.html");
                   
                    HtmlStr = html_zhuan_js(HtmlStr);
                }
                break;
            case "3"://页面退出系统信息
                // Mode 3 ignores login state. It reuses the home-page login box template and
                // points its submit action at the other path.
                HtmlStr = fo.readOneFile("\\mo_ban\\yong_hu\\", "shou_ye_deng_lu_kuang.html");
                HtmlStr = HtmlStr.Replace("/deng_lu/?xing_wei=ti_jiao", "/yong_hu/qi_ta/qi_ta/shou_chang_fang_yuan/?xing_wei=ti_jiao");
                HtmlStr = html_zhuan_js(HtmlStr);
                break;
        }
        return HtmlStr;
    }
    #endregion
}
