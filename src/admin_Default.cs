/*
 * Returns the text of admin/Default1.htm, first redirecting to deng_lu.aspx unless the status
 * check returns 已登陆.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CBF;

public partial class admin_Default : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    string pageStr = string.Empty;

    public string hou_tai()
    {
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            // Redirect ends the response here, so the file is read only after a passing check.
            Response.Redirect("deng_lu.aspx");
        }

        pageStr = fo.readOneFile(@"\admin\", "Default1.htm");
        return pageStr;
    }
}
