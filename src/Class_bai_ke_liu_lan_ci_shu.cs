/// <summary>
/// bai_ke_liu_lan_ci_shu 的摘要说明
/// </summary>
public class Class_bai_ke_liu_lan_ci_shu : PublicClass, System.Web.SessionState.IRequiresSessionState
{


    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    public string bai_ke_liu_lan_ci_shu()
    {

        string xin_xi_id = Request.QueryString["xin_xi_id"];
        int xin_xi_id_shu_zi;
        // A missing or non-numeric id leaves xin_xi_id_shu_zi at 0, so the query then looks up id
        // 0.
        int.TryParse(xin_xi_id, out xin_xi_id_shu_zi);
        int bai_ke_liu_lan_ci_shu = bai_ke.OleDbHelper14.ExecuteScalar("select zong_dian_ji from [bai_ke]  where id = " + xin_xi_id_shu_zi.ToString());
        // The helper is closed right after the single read.
        bai_ke.OleDbHelper14.Close();
        // The returned figure is the stored count plus one; this method does not write it back.
        bai_ke_liu_lan_ci_shu +=  1;
        // The count is wrapped in red font markup before being passed to html_zhuan_js.
        return html_zhuan_js("<font color=\"red\">" + bai_ke_liu_lan_ci_shu.ToString() + "</font>");
    }
}
