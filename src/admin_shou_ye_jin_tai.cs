/*
 * Regenerates the home page for a signed-in admin request, then returns the file
 * shou_ye_jin_tai.html from the admin folder, but only if _Default.shou_ye reports "ok".
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;


public partial class admin_shou_ye_jin_tai : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    FileOper fo = new FileOper();
    /// <summary>
    /// Stays empty unless generation succeeds, so callers then get an empty string.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// 生成首页静态页面
    /// </summary>
    /// <returns></returns>
    public string shou_ye_jin_tai()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) { xing_wei = ""; }

        lian_xi_zong_bu();

        // Response.Redirect ends the response by default, so generation below is skipped when the
        // status is anything else.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            Response.Redirect("deng_lu.aspx");
        }

        _Default df = new _Default();

        string zhuang_tai = df.shou_ye();

        if (zhuang_tai == "ok")
            pageStr = fo.readOneFile("\\admin\\", "shou_ye_jin_tai.html");

        return pageStr;
    
    }
}
