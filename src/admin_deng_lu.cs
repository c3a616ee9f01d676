using System;
using System.Data.OleDb;

/// <summary>
/// 后台登陆（admin/deng_lu.aspx）：核对 guang_li_yuan 里的管理员帐号，登陆后进入后台；xing_wei=tui_chu 退出
/// </summary>
public class admin_deng_lu : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    public string deng_lu()
    {
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        string xin_xi = "";
        if (xing_wei == "tui_chu")
        {
            tui_chu_deng_lu("hou_tai");
            xin_xi = "已退出登陆";
        }
        else if (xing_wei == "ti_jiao")
        {
            string yong_hu_ming = get_url_or_form_zhi("yong_hu_ming", "");
            string mi_ma = get_url_or_form_zhi("mi_ma", "");
            OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader("select yong_hu_ming,mi_ma from [guang_li_yuan] where id = 1");
            bool dui = dr.Read() && yong_hu_ming != "" && dr["yong_hu_ming"].ToString() == yong_hu_ming && dr["mi_ma"].ToString() == mi_ma;
            dr.Close();
            guang_li_yuan.OleDbHelper2.Close();
            if (dui)
            {
                chuang_jian_deng_lu("hou_tai");
                Response.Redirect("Default.aspx");
            }
            xin_xi = "帐号或密码错误";
        }
        return fo.readOneFile(@"\admin\", "deng_lu.html").Replace("{$xin_xi}", xin_xi);
    }
}
