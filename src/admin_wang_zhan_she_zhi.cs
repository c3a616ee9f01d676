/*
 * Shows and saves one settings record for an admin page. With no xing_wei query value, it loads an
 * HTML template through FileOper and reads the row with id 1 from guang_li_yuan. It fills the
 * template's {$...} placeholders with those values and with the interval and unit from
 * gen_xin_txt. With xing_wei "xiu_gai", it writes the posted fields back to that row, clamps the
 * posted interval for its unit, and stores both through set_gen_xin_txt. It then returns a script
 * that alerts and sends the browser back to the referring page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;
public partial class admin_wang_zhan_she_zhi : PublicClass
{
    private FileOper fo = new FileOper();
    /// <summary>
    /// Holds the rendered template. Only the default branch fills it, so any xing_wei other than ""
    /// or "xiu_gai" returns an empty string.
    /// </summary>
    private string pageStr = string.Empty;
    /// <summary>
    /// Doubles single quotes so a value can sit inside a single-quoted SQL literal, e.g. a'b
    /// becomes a''b. A null stays null and adds nothing when concatenated, which leaves an empty
    /// literal ''.
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi == null ? null : zhi.Replace("'", "''");
    }
    /// <summary>
    /// Returns either the filled settings page or, after a save, a script-and-refresh snippet.
    /// </summary>
    public string wang_zhan_she_zhi()
    {
        // Response.Redirect with one argument ends the current response, so the rest of the method
        // runs only when deng_lu_zhuang_tai reports the logged-in status.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            Response.Redirect("deng_lu.aspx");
        }
        string xing_wei = Request.QueryString["xing_wei"];
        // A missing xing_wei becomes "", which selects the render branch.
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        string cmd = "";
        string xin_xi_id = Request.QueryString["xin_xi_id"];
        string biao_ti = Request.Form["biao_ti"];
        string NeiRong = Request.Form["Content"];
        string wan_zhan_ming = Request.Form["wan_zhan_ming"];
        string gong_si_qu_yu = Request.Form["gong_si_qu_yu"];
        string lian_xi_ren = Request.Form["lian_xi_ren"];
        string di_zhi = Request.Form["di_zhi"];
        string dian_hua1 = Request.Form["dian_hua1"];
        string dian_hua2 = Request.Form["dian_hua2"];
        string dian_hua3 = Request.Form["dian_hua3"];
        string you_xiang = Request.Form["you_xiang"];
        string bie_an = Request.Form["bie_an"];
        string gong_zuo_shi_jian = Request.Form["gong_zuo_shi_jian"];
        string tong_ji_dai_ma = Request.Form["tong_ji_dai_ma"];
        string fu_wu_fan_wei = Request.Form["fu_wu_fan_wei"];
        string you_qing_lian_jie_yao_qiu = Request.Form["you_qing_lian_jie_yao_qiu"];
        // Both numbers are parsed on every request, including plain page views, although only the
        // xiu_gai branch uses them.
        int shi_chang = Convert.ToInt32(zhi_liu_shu_zi(Request.Form["shi_chang"]));
        int dan_wei = Convert.ToInt32(zhi_liu_shu_zi(Request.Form["dan_wei"]));
        switch (xing_wei)
        {
            case "":
                {
                    pageStr = fo.readOneFile("\\admin\\", "wang_zhan_she_zhi.html");
                    // All settings live in the single row whose id is 1, and both branches read or
                    // write only that row.
                    cmd = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,you_qing_lian_jie_yao_qiu from [guang_li_yuan] where id = 1";
                    OleDbDataReader db_reader = guang_li_yuan.OleDbHelper2.GetDataReader(cmd);
                    db_reader.Read();
                    wan_zhan_ming = huan_yuan_te_shu_fu_hao(db_reader["wan_zhan_ming"].ToString());
                    gong_si_qu_yu = huan_yuan_te_shu_fu_hao(db_reader["gong_si_qu_yu"].ToString());
                    lian_xi_ren = huan_yuan_te_shu_fu_hao(db_reader["lian_xi_ren"].ToString());
                    di_zhi = huan_yuan_te_shu_fu_hao(db_reader["di_zhi"].ToString());
                    dian_hua1 = huan_yuan_te_shu_fu_hao(db_reader["dian_hua1"].ToString());
                    dian_hua2 = huan_yuan_te_shu_fu_hao(db_reader["dian_hua2"].ToString());
                    dian_hua3 = huan_yuan_te_shu_fu_hao(db_reader["dian_hua3"].ToString());
                    you_xiang = huan_yuan_te_shu_fu_hao(db_reader["you_xiang"].ToString());
                    bie_an = huan_yuan_te_shu_fu_hao(db_reader["bie_an"].ToString());
                    gong_zuo_shi_jian = huan_yuan_te_shu_fu_hao(db_reader["gong_zuo_shi_jian"].ToString());
                    // Unlike the other fields, this value goes into the page without
                    // huan_yuan_te_shu_fu_hao, so its stored text is inserted as is.
                    tong_ji_dai_ma = db_reader["tong_ji_dai_ma"].ToString();
                    fu_wu_fan_wei = huan_yuan_te_shu_fu_hao(db_reader["fu_wu_fan_wei"].ToString());
                    you_qing_lian_jie_yao_qiu = huan_yuan_te_shu_fu_hao(db_reader["you_qing_lian_jie_yao_qiu"].ToString());
                    db_reader.Close();
                    db_reader.Dispose();
                    // The helper's connection is closed only after the reader is closed and
                    // disposed.
                    guang_li_yuan.OleDbHelper2.Close();
                    // Index 0 holds the interval and index 1 holds the unit code, "1" to "4".
                    string[] gen_xin_fan_wei = gen_xin_txt;
                    pageStr = pageStr.Replace("{$shi_chang}", gen_xin_fan_wei[0]);
                    string dan_wei1 = "";
                    string dan_wei2 = "";
                    string dan_wei3 = "";
                    string dan_wei4 = "";
                    // Marks the option that matches the stored unit. For example, "3" sets only
                    // dan_wei3, and the other three placeholders are replaced with empty text. Any
                    // other code leaves no option marked.
                    switch (gen_xin_fan_wei[1])
                    {
                        case "1":
                            dan_wei1 = " selected=\"selected\"";
                            break;
                        case "2":
                            dan_wei2 = " selected=\"selected\"";
                            break;
                        case "3":
                            dan_wei3 = " selected=\"selected\"";
                            break;
                        case "4":
                            dan_wei4 = " selected=\"selected\"";
                            break;
                    }

                    pageStr = pageStr.Replace("{$dan_wei1}", dan_wei1);
                    pageStr = pageStr.Replace("{$dan_wei2}", dan_wei2);
                    pageStr = pageStr.Replace("{$dan_wei3}", dan_wei3);
                    pageStr = pageStr.Replace("{$dan_wei4}", dan_wei4);
                    // The replacements run in sequence on the same string. A value that itself
                    // contains a placeholder written later in this list, such as {$di_zhi}, would
                    // be replaced too.
                    pageStr = pageStr.Replace("{$wan_zhan_ming}", wan_zhan_ming);
                    pageStr = pageStr.Replace("{$gong_si_qu_yu}", gong_si_qu_yu);
                    pageStr = pageStr.Replace("{$lian_xi_ren}", lian_xi_ren);
                    pageStr = pageStr.Replace("{$di_zhi}", di_zhi);
                    pageStr = pageStr.Replace("{$dian_hua1}", dian_hua1);
                    pageStr = pageStr.Replace("{$dian_hua2}", dian_hua2);
                    pageStr = pageStr.Replace("{$dian_hua3}", dian_hua3);
                    pageStr = pageStr.Replace("{$you_xiang}", you_xiang);
                    pageStr = pageStr.Replace("{$bie_an}", bie_an);
                    pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", gong_zuo_shi_jian);
                    pageStr = pageStr.Replace("{$tong_ji_dai_ma}", tong_ji_dai_ma);
                    pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                    pageStr = pageStr.Replace("{$you_qing_lian_jie_yao_qiu}", you_qing_lian_jie_yao_qiu);
                    break;
                }
            case "xiu_gai":
                {
                    // Each text field passes through zhuan_yi before it is concatenated. shi_chang
                    // and dan_wei are not written to the table; they go to set_gen_xin_txt
                    // instead.
                    cmd = "update guang_li_yuan set " + "gong_si_qu_yu = '" + zhuan_yi(gong_si_qu_yu) + "'," + "lian_xi_ren = '" + zhuan_yi(lian_xi_ren) + "'," + "di_zhi = '" + zhuan_yi(di_zhi) + "'," + "dian_hua1 = '" + zhuan_yi(dian_hua1) + "'," + "dian_hua2 = '" + zhuan_yi(dian_hua2) + "'," + "dian_hua3 = '" + zhuan_yi(dian_hua3) + "'," + "you_xiang = '" + zhuan_yi(you_xiang) + "'," + "bie_an = '" + zhuan_yi(bie_an) + "',"
            + "wan_zhan_ming = '" + zhuan_yi(wan_zhan_ming) + "'," + "gong_zuo_shi_jian = '" + zhuan_yi(gong_zuo_shi_jian) + "'," + "tong_ji_dai_ma = '" + zhuan_yi(tong_ji_dai_ma) + "'," + "fu_wu_fan_wei = '" + zhuan_yi(fu_wu_fan_wei) + "'," + "you_qing_lian_jie_yao_qiu = '" + zhuan_yi(you_qing_lian_jie_yao_qiu) + "' " + "where id = 1";
                    guang_li_yuan.OleDbHelper2.ExecuteCmd(cmd);
                    guang_li_yuan.OleDbHelper2.Close();
                    // Caps the interval for each unit: 59 for units 1 and 2, 23 for unit 3 and 364
                    // for unit 4. For example, 100 with unit 3 becomes 23. Other unit codes, and
                    // values already under the cap, pass through unchanged.
                    switch (dan_wei)
                    {
                        case 1:
                            {
                                if (shi_chang > 59)
                                {
                                    shi_chang = 59;
                                }
                                break;
                            }
                        case 2:
                            {
                                if (shi_chang > 59)
                                {
                                    shi_chang = 59;
                                }
                                break;
                            }
                        case 3:
                            {
                                if (shi_chang > 23)
                                {
                                    shi_chang = 23;
                                }
                                break;
                            }
                        case 4:
                            {
                                if (shi_chang > 364)
                                {
                                    shi_chang = 364;
                                }
                                break;
                            }
                    }

                    // Saves the clamped pair, which the render branch reads back through
                    // gen_xin_txt as the interval and unit code.
                    set_gen_xin_txt(shi_chang, dan_wei);
                    // The referrer URL is HTML-encoded and its apostrophes turned into &#39;
                    // because it sits inside a single-quoted content attribute. The zero-second
                    // refresh sends the browser back to the form after the alert.
                    return "<script> alert('网站基本资料修改成功'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(Request.UrlReferrer.ToString()).Replace("'", "&#39;") + "'>");
                }
        }
        // Reached only by the render branch or by an unknown xing_wei, because the xiu_gai branch
        // returns earlier.
        return pageStr;
    }
}
