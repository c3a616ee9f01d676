/*
 * Serves an admin page that, after a back-office login check, either shows the static-generation
 * start template or generates one static page for a single er_shou_fang record per request. Each
 * generation request finds the lowest id at or above the requested one, calls esf_nei_rong on it,
 * and returns a page whose meta refresh requests the next id. The resulting chain of reloads walks
 * the table in ascending id order until no row remains or generation fails.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

    public partial class admin_esf_jin_tai : PublicClass
    {
        /// <summary>
        /// fo loads HTML templates from the admin template folder, and pageStr holds the page text
        /// returned at the end.
        /// </summary>
        CBF.Common.FileOper fo = new CBF.Common.FileOper();

        string pageStr = string.Empty;//页面  文本流


        public string esf_jin_tai()
        {
            string xing_wei = Request.QueryString["xing_wei"];
            // A missing xing_wei is treated as empty, so the request falls to the start-page case.
            if (xing_wei == null)
            {
                xing_wei = "";
            }
            // Response.Redirect(url) ends the response, so a request without a login never reaches
            // the switch.
            if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
            {
                Response.Redirect("../../deng_lu.aspx");
            }
            string _id = "";
            switch (xing_wei)
            {
                //默认  首页
                case "":
                    pageStr = fo.readOneFile("\\admin\\nei_rong\\esf\\esf_jin_tai\\", "shou_ye.html");
                    break;
                case "qi_dong_sheng_cheng":
                    {
                        // The posted form value wins, and the query string carries the id on every
                        // chained refresh after the first; an empty, null or "0" value in both
                        // starts from 1.
                        string _xin_xi_id = Request.Form["xin_xi_id"];

                        //是否设置ID  若没有则自动获取
                        if (_xin_xi_id == "" || _xin_xi_id == null || _xin_xi_id == "0")
                        {
                            _xin_xi_id = Request.QueryString["xin_xi_id"];
                        }
                        if (_xin_xi_id == "" || _xin_xi_id == null || _xin_xi_id == "0")
                        {
                            _xin_xi_id = "1";
                        }
                        int id_xia_xian = Convert.ToInt32(_xin_xi_id);
                        // Subtracting one makes the "id > id_xia_xian" query include the requested id
                        // itself, so a start id of 5 matches id 5 if it exists, or the next higher
                        // id if it was deleted.
                        id_xia_xian = id_xia_xian - 1;
                        // id_xia_xian comes from Convert.ToInt32, so only digits and a sign reach the SQL
                        // text; a non-numeric xin_xi_id throws before the query runs.
                        string sqlid = "select top 1 id from [er_shou_fang] where id > " + id_xia_xian + " order by id asc";
                        System.Data.OleDb.OleDbDataReader drid = er_shou_fang.OleDbHelper6.GetDataReader(sqlid);
                        // If no row has a larger id, the batch is finished, so the reader and
                        // helper connection are closed before the completion alert.
                        if (drid.Read())
                        {
                            _id = drid["id"].ToString();
                        }
                        else
                        {
                            drid.Close();
                            drid.Dispose();
                            er_shou_fang.OleDbHelper6.Close();
                            return "<script> alert('静态生成完毕(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/esf/esf_jin_tai.aspx'>";
                        }
                        // The reader and connection are closed before generation starts.
                        drid.Close();
                        drid.Dispose();
                        er_shou_fang.OleDbHelper6.Close();
                        esf_nei_rong_Default esf_nei_rong = new esf_nei_rong_Default();
                        // Any result other than "ok" stops the chain and reports the current id.
                        if (esf_nei_rong.esf_nei_rong(_id) == "ok")
                        {
                            pageStr = fo.readOneFile("\\admin\\nei_rong\\esf\\esf_jin_tai\\", "zhi_xing_zhong.html");
                            pageStr = pageStr.Replace("{$xin_xi_id}", _id);
                            // For example, after generating id 7 the page refreshes with
                            // xin_xi_id=8, which queries id > 7, so gaps in ids are skipped.
                            return pageStr + "</script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/esf/esf_jin_tai.aspx?xin_xi_id=" + (Convert.ToInt32(_id) + 1) + "&xing_wei=qi_dong_sheng_cheng'>";
                        }
                        else
                        {
                            return "<script> alert('静态生成失败，当前 信息编号 " + _id + "(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../admin/nei_rong/esf/esf_jin_tai.aspx'>";
                        }
                    }
                // An unknown xing_wei leaves pageStr empty, so only the fang_dao_ban output is
                // returned.
                default:
                    break;
            }
            return pageStr + fang_dao_ban("no", "yes");
        }
    }
