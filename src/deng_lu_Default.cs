using System;
using System.Data.OleDb;

/// <summary>
/// 会员登陆（/deng_lu/）：核对验证码、帐号（用户名、手机或邮箱）和密码，登陆后进入 /yong_hu/；xing_wei=tui_chu 退出
/// </summary>
public class deng_lu_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    public string deng_lu()
    {
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        string xin_xi = "";
        if (xing_wei == "tui_chu")
        {
            tui_chu_deng_lu("qian_tai");
            xin_xi = "已退出登陆";
        }
        else if (xing_wei == "ti_jiao")
        {
            string zhang_hao = get_url_or_form_zhi("yong_hu_ming", "").ToLower();
            string mi_ma = get_url_or_form_zhi("mi_ma", "").ToLower();
            if (Session["yan_zheng_ma"] == null || Session["yan_zheng_ma"].ToString() != get_url_or_form_zhi("yan_zheng_ma", "").ToLower())
            {
                xin_xi = "验证码输入错误请 重新填写";
            }
            else
            {
                Session.Remove("yan_zheng_ma");
                OleDbParameter[] parameters = { new OleDbParameter("@zhang_hao", zhang_hao) };
                OleDbDataReader dr = yong_hu.OleDbHelper5.GetDataReader("select id,mi_ma from [yong_hu] where lower(yong_hu_ming) = @zhang_hao or lower(shou_ji) = @zhang_hao or lower(Email) = @zhang_hao", parameters);
                string yong_hu_id = "";
                while (zhang_hao != "" && mi_ma != "" && yong_hu_id == "" && dr.Read())
                {
                    if (dr["mi_ma"].ToString().ToLower() == mi_ma)
                    {
                        yong_hu_id = dr["id"].ToString();
                    }
                }
                dr.Close();
                yong_hu.OleDbHelper5.Close();
                if (yong_hu_id != "")
                {
                    set_or_get_ip_admin(yong_hu_id, "set");
                    chuang_jian_deng_lu("qian_tai");
                    Response.Redirect("/yong_hu/");
                }
                xin_xi = "用户名或者密码错误";
            }
        }
        return fo.readOneFile(@"\mo_ban\yong_hu\", "deng_lu.html").Replace("{$xin_xi}", xin_xi);
    }
}
