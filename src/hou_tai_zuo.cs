public class hou_tai_zuo : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();

    private string pageStr = string.Empty;

    public string zuo()
    {
        // 得到传过来的参数
        string xing_wei = Request.QueryString["xing_wei"];

        if (xing_wei == null)
        {
            xing_wei = "";
        }
        // --------------链接需要的方法----------------------
        if (xing_wei == "fg3hh4uherhej")
        {
            // This branch returns before the login check, so lian_xi_zong_bu runs without a login
            // and the response body is empty.
            lian_xi_zong_bu();
            return "";
        }

        // ---------判断登陆状态-------------
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            // Redirect without a second argument ends the response, so users who are not logged in
            // never reach the file read.
            Response.Redirect("deng_lu.aspx");

        }
        // ---------------读文件---------------
        pageStr = fo.readOneFile("\\admin\\", "zuo.htm");

        return pageStr + fang_dao_ban("yes", "no");
    }
}
