/*
 * Counts a view of one er_shou_fang record once per session. When the xin_xi_id query value parses
 * as an integer and no session flag exists for it, liu_lan_ci_shu rises by one and the flag is
 * set. The method returns an empty string.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

public class esf_tong_ji_Default : PublicClass 
{
    private FileOper fo = new FileOper();
    private string pageStr = "";

    #region 本页面中用到的自定义方法
    public string esf_tong_ji()
    {
        string action = Request.QueryString["xing_wei"];
        if (action == null)
        {
            action = "";
        }
        string strSql = "";
        string strXinXiId = Request.QueryString["xin_xi_id"];        
        int xinXiId;
        // The session key uses the raw query text, so "5" and "05" are tracked separately, though
        // both update id 5.
        if (Session["esf_tong_ji" + Request.QueryString["xin_xi_id"]] == null && int.TryParse(strXinXiId, out xinXiId)) 
        {
            
            strSql = "update [er_shou_fang] set liu_lan_ci_shu = liu_lan_ci_shu + 1 where id = " + xinXiId;
            
            er_shou_fang.OleDbHelper6.ExecuteCmd(strSql);
            er_shou_fang.OleDbHelper6.Close();
            Session["esf_tong_ji" + Request.QueryString["xin_xi_id"]] = "ok";
        }

        return "";
    }

    #endregion
}
