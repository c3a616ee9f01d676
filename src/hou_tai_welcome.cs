/// <summary>
/// Serves the admin welcome page: welcome() checks the back-office login state via the base class,
/// redirects to deng_lu.aspx on mismatch, else returns welcome.htm read from the admin folder.
/// </summary>
public class hou_tai_welcome : PublicClass, System.Web.SessionState.IRequiresSessionState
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
    
    public string welcome()
    {
        
        // Any other value, null included, counts as not logged in.
        if ((base.deng_lu_zhuang_tai("hou_tai") != "已登陆"))
        {
            // Redirect(string) ends the response, so the read below is skipped.
            base.Response.Redirect("deng_lu.aspx");
        }
        pageStr = fo.readOneFile("\\admin\\", "welcome.htm");
        return pageStr;
    }
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    
    /// <summary>
    /// Overwritten by each welcome() call.
    /// </summary>
    private string pageStr = string.Empty;
}
