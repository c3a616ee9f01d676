/*
 * Handles an add-as-friend request and its pop-up login, choosing the branch from the xing_wei
 * query value. With no value, a logged-in user gets a row added to hao_you unless one already
 * pairs that user with the given id, and the reply is one of three HTML templates read through fo.
 * With "ti_jiao", a one-time session captcha is checked, then a user is found by name, phone or
 * Email and the password compared, and on success the login state is set. Replies are HTML
 * strings, ending in an alert and, when a referrer exists, a refresh back to it.
 */
using System;


public partial class jia_wei_hao_you_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Only set by the not-logged-in branch, so it is empty when the final return is reached.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example O'Neil
    /// becomes O''Neil, and null stays null.
    /// </summary>
    private static string sql_zhuan_yi(string zhi)
    {
        return zhi == null ? null : zhi.Replace("'", "''");
    }

    /// <summary>
    /// Callers check UrlReferrer for null first, because ToString on a null referrer would throw.
    /// </summary>
    private string fan_hui_di_zhi()
    {
        return System.Web.HttpUtility.HtmlEncode(Request.UrlReferrer.ToString());
    }

    public string jia_wei_hao_you()
    {
        // A missing action becomes "", which selects the add-friend branch.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }

        string sqlStr = "";
        
        switch (xing_wei)
        {
            case "":
                if (deng_lu_zhuang_tai("qian_tai") != "已登陆")//先判断用户是否登录 没有登录提示他 先登录
                {
                    pageStr = fo.readOneFile(@"\mo_ban\qi_ta\jia_wei_hao_you\", @"wei_deng_lu.html");
                    return pageStr;
                }
                else//已登录的 直接加为好友
                {
                    DateTime shi_jian = System.DateTime.Now;//当前时间
                    // The "get" call returns the current user's id, used as shou_cang_ren_id in
                    // both the lookup and the insert.
                    String yong_hu_id = this.set_or_get_ip_admin("", "get");//用户当前登录发帖id

                    String xing_ming = sql_zhuan_yi(Request.QueryString["xing_ming"]);
                    String tu_pian_url = sql_zhuan_yi(Request.QueryString["tu_pian_url"]);
                    String fang_yuan_url = sql_zhuan_yi(Request.QueryString["fang_yuan_url"]);
                    String fen_lei_ming = sql_zhuan_yi(Request.QueryString["fen_lei_ming"]);
                    String bei_shou_chang_id = Request.QueryString["bei_shou_chang_id"];
                    // TryParse leaves 0 on failure, so a missing or non-numeric id such as "abc"
                    // becomes "0"; only this numeric text goes unquoted into the SQL.
                    long bei_shou_chang_id_zhi;
                    long.TryParse(bei_shou_chang_id, out bei_shou_chang_id_zhi);
                    bei_shou_chang_id = bei_shou_chang_id_zhi.ToString();

                    bool is_cun_zai = false;//默认不存在


                    // Looks for an existing row with the same target id and user, so the same
                    // friend is not stored twice for one user.
                    sqlStr = "select id from [hao_you] where bei_shou_chang_id = " + bei_shou_chang_id + " and shou_cang_ren_id = '" + sql_zhuan_yi(yong_hu_id) + "'";
                    System.Data.OleDb.OleDbDataReader drM = hao_you.OleDbHelper21.GetDataReader(sqlStr);
                    if (drM.Read())
                    {
                        is_cun_zai = true;   //存在
                    }
                    // Reader and helper connection are closed before the insert uses the helper
                    // again.
                    drM.Close();
                    drM.Dispose();
                    hao_you.OleDbHelper21.Close();


                    if (is_cun_zai)//如果已经存在跳转提示已经存在了
                    {
                        return fo.readOneFile(@"\mo_ban\qi_ta\jia_wei_hao_you\", @"yi_cun_zai.html");
                    }
                    else//不存在可以加入
                    {
                        // shi_jian goes in as DateTime.ToString text, whose format follows the
                        // server's culture.
                        sqlStr = "insert into [hao_you](xing_ming,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian,shou_cang_ren_id,bei_shou_chang_id) values('" + xing_ming + "','" + tu_pian_url + "','" + fang_yuan_url + "','" + fen_lei_ming + "','" + shi_jian + "','" + sql_zhuan_yi(yong_hu_id) + "','" + bei_shou_chang_id + "')";
                        hao_you.OleDbHelper21.ExecuteCmd(sqlStr);
                        hao_you.OleDbHelper21.Close();

                        return fo.readOneFile(@"\mo_ban\qi_ta\jia_wei_hao_you\", @"yi_deng_lu.html");
                    }
                }
            case "ti_jiao":
                //登录信息，弹出登录窗口
                String yan_zheng_ma = Request.Form["yan_zheng_ma"];
                if(yan_zheng_ma==null)
                {
                    // A missing code becomes "无" so it cannot match a null session value.
                    yan_zheng_ma = "无";
                }

                object yan_zheng_ma_session = Session["yan_zheng_ma"];
                // The stored code is removed before comparing, so each code serves one attempt
                // whether it matches or not.
                Session.Remove("yan_zheng_ma");
                if (yan_zheng_ma_session != null && yan_zheng_ma_session.ToString() == yan_zheng_ma)
                {
                    // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝先判断用户名――当用户名合法才执行下面判断密码＝＝＝＝＝＝＝＝＝＝＝
                    string yong_hu_ming = Request.Form["yong_hu_ming"];
                    string mi_ma = Request.Form["mi_ma"];


                    if (yong_hu_ming != null && yong_hu_ming != "" && mi_ma != null && mi_ma != "")
                    {
                        string yong_hu_ming_sql = sql_zhuan_yi(yong_hu_ming);
                        // LIKE with wildcards only narrows candidates; the loop keeps exact
                        // matches ignoring case, so "li" finds "lina" here but the loop rejects
                        // it.
                        sqlStr = "select id,yong_hu_ming,mi_ma,shou_ji,Email from [yong_hu] where yong_hu_ming like '%" + yong_hu_ming_sql + "%' or shou_ji like '%" + yong_hu_ming_sql + "%' or Email like '%" + yong_hu_ming_sql + "%'";
                        System.Data.OleDb.OleDbDataReader drY = yong_hu.OleDbHelper5.GetDataReader(sqlStr);
                        while (drY.Read())
                        {
                            //用户名true――判断密码

                            if (drY["yong_hu_ming"].ToString().ToLower() == yong_hu_ming.ToLower() || drY["shou_ji"].ToString().ToLower() == yong_hu_ming.ToLower() || drY["Email"].ToString().ToLower() == yong_hu_ming.ToLower())
                            {
                                //用户名true-密码的true
                                if (drY["mi_ma"].ToString().ToLower() == mi_ma.ToLower())
                                {
                                    // Cleanup happens here because the return below leaves the
                                    // loop, skipping the close calls after it.
                                    string yong_hu_id = drY["id"].ToString();
                                    drY.Close();
                                    drY.Dispose();
                                    yong_hu.OleDbHelper5.Close();

                                    //设置登录信息
                                    set_or_get_ip_admin(yong_hu_id, "set");//设置用户信息为,登录用户的ID
                                    chuang_jian_deng_lu("qian_tai");//登录用户生成数据表


                                    // The refresh tag is added only when there is a referrer to
                                    // return to.
                                    return "<script> alert('恭喜登录成功'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + fan_hui_di_zhi() + "'>");
                                }

                            }
                        }
                        drY.Close();
                        drY.Dispose();
                        yong_hu.OleDbHelper5.Close();

                        // 密码不存在，密码错误
                        return "<script> alert('用户名或者密码错误'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + fan_hui_di_zhi() + "'>");
                    }
                }
                else
                {
                    return "<script> alert('验证码输入错误请 重新填写'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='0;URL=" + fan_hui_di_zhi() + "'>");
                }

                // Reached only when the captcha matched but the name or password was blank, which
                // falls through to the empty pageStr.
                break;
        }



        // Unknown action values also end here and get an empty reply.
        return pageStr;
    }
}
