/*
 * Generates static rental-listing pages one record per request. With no action, it returns the
 * admin start page. With the generate action, it finds the first existing listing id at or above
 * the requested one and renders it through zf_nei_rong_Default. It then returns a page whose meta
 * refresh requests the following id. The chain stops when no such id exists or when a render does
 * not return "ok", and both cases alert and refresh back to the start page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;

public partial class admin_zf_jin_tai : PublicClass {
    /// <summary>
    /// Loads the HTML templates from \admin\nei_rong\zf\zf_jin_tai\ that the responses are built
    /// from.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the response body for the start-page and success paths; for any unrecognized action it
    /// stays empty, so only the fang_dao_ban output is returned.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// 出租房静态页处理程序
    /// </summary>
    /// <returns></returns>
    public string zf_jin_tai() {
        //获取行为，没有就赋值为空
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) {
            xing_wei = string.Empty;
        }

        //检查是否已登陆
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆") {
            // Response.Redirect with one argument ends the response, so a request that is not
            // logged in never reaches the switch.
            Response.Redirect("../../deng_lu.aspx");
        }

        string xin_xi_id = string.Empty;
        switch (xing_wei) {
            case "":
                //读取管理方页面    
                pageStr = this.fo.readOneFile(@"\admin\nei_rong\zf\zf_jin_tai\", "shou_ye.html");
                break;

            case "qi_dong_sheng_cheng"://生成
                //获取页面输入的信息编号
                xin_xi_id = Request.Form["xin_xi_id"];

                //如果页面输入要生成的信息编号为空，那么再尝试从get中获取 
                if (xin_xi_id == "" || xin_xi_id == null || xin_xi_id == "0") {
                    xin_xi_id = Request.QueryString["xin_xi_id"];
                }

                //如果页面输入和get中都无法获取要生成的信息编号那么就手动生成
                if (xin_xi_id == "" || xin_xi_id == null || xin_xi_id == "0") xin_xi_id = "1";

                // Throws FormatException when the supplied id is not an integer.
                int id_xia_xian = Convert.ToInt32(xin_xi_id);

                // The query uses id > id_xia_xian, so decrementing makes the requested id itself
                // eligible; e.g. xin_xi_id 5 gives id_xia_xian 4 and selects the first id of 5 or more,
                // skipping gaps in the ids.
                id_xia_xian--;

                //连接数据库构造条件
                string sqlid = "select top 1 id from [zu_fang] where id > " + id_xia_xian + " order by id asc";
                System.Data.OleDb.OleDbDataReader drid = zu_fang.OleDbHelper7.GetDataReader(sqlid);

                //获取信息编号
                if (drid.Read()) {
                    xin_xi_id = drid["id"].ToString();
                } else {
                    //如果查询不到记录则表示全部都已经生成完毕
                    drid.Close();
                    drid.Dispose();
                    // The reader and connection are released on both branches before returning or
                    // rendering.
                    zu_fang.OleDbHelper7.Close();
                    return "<script> alert('静态生成完毕(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/zf/zf_jin_tai.aspx'>";
                }

                //关闭数据链接
                drid.Close();
                drid.Dispose();
                zu_fang.OleDbHelper7.Close();

                //使用生成器生成页面
                zf_nei_rong_Default zf_nei_rong = new zf_nei_rong_Default();
                // On success the next request asks for id + 1, so after rendering 7 it asks for 8.
                // If 8 does not exist, the query above moves on to the next higher id.
                if (zf_nei_rong.zf_nei_rong(xin_xi_id) == "ok") {
                    //生成成功执行的代码
                    pageStr = this.fo.readOneFile(@"\admin\nei_rong\zf\zf_jin_tai\", "zhi_xing_zhong.html");

                    //替换信息编号
                    pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);

                    //跳转来生成下一条
                    return pageStr + "</script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/zf/zf_jin_tai.aspx?xin_xi_id=" + (Convert.ToInt32(xin_xi_id) + 1) + "&xing_wei=qi_dong_sheng_cheng'>";
                } else {
                    //生成失败执行的代码
                    return "<script> alert('静态生成失败，当前 信息编号 " + xin_xi_id + "(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/zf/zf_jin_tai.aspx'>";
                }
        }

        //使用防盗连方法并将返回值输出
        return pageStr + this.fang_dao_ban("no", "yes");
    }
}
