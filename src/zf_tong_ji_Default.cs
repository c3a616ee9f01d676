/*
 * Adds one to a listing's view count in the zu_fang table at most once per session for each
 * xin_xi_id query value, then returns an empty string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class zf_tong_ji_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{

    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private String pageStr = String.Empty;

    public string zf_tong_ji()
    {
        string xing_wei = null == Request.QueryString["xing_wei"] ? "" : Request.QueryString["xing_wei"];

        string sql = "";
        string xin_xi_id = Request.QueryString["xin_xi_id"];
        long id;
        // Only an id that parses as a long reaches the SQL, so a missing or non-numeric xin_xi_id
        // skips the update.
        if (this.Session["zf_tong_ji" + xin_xi_id] == null && long.TryParse(xin_xi_id, out id))
        {
            sql = "update [zu_fang] set liu_lan_ci_shu = liu_lan_ci_shu + 1 where id = " + id;
            zu_fang.OleDbHelper7.ExecuteCmd(sql);
            zu_fang.OleDbHelper7.Close();
            // Setting the flag here stops later calls in this session from counting the same
            // listing again.
            this.Session["zf_tong_ji" + xin_xi_id] = "ok";
        }
        return "";
    }
}
