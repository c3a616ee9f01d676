/*
 * An ASP.NET page with session access reads three posted form fields, w, xing_wei and zhi, and
 * returns an HTML fragment as a string. When xing_wei is "yan_zheng", it checks the value against
 * the yong_hu table for a user name, email or phone number, or compares it with a code held in
 * session. When xing_wei is "huo_qu", it builds an area dropdown from qu_yu or di_tie by parent
 * id, or a list of links to users whose name contains the typed text. Each database case opens a
 * reader through a static helper and closes both the reader and the helper before it leaves.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// zhu_ce_yan_zheng 的类。
    /// </summary>
    public class zhu_ce_yan_zheng : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The result is either a red error fragment returned early, or huo_qu_nei_rong, which
        /// every handled case sets first.
        /// </summary>
        public string yan_zheng()
        {
            // Convert.ToString keeps a missing field as null, so zhi may be null here.
            string w = global::System.Convert.ToString(Request.Form["w"]);
            string xing_wei = global::System.Convert.ToString(Request.Form["xing_wei"]);
            string zhi = global::System.Convert.ToString(Request.Form["zhi"]);
            // Doubling single quotes keeps the value inside the quoted SQL literal, so O'Brien
            // becomes O''Brien, and null becomes an empty string first.
            string zhi_sql = (zhi ?? "").Replace("'", "''");//转义单引号后用于sql语句的值
            int zhi_id;
            // TryParse leaves zhi_id at 0 for non-numeric input such as "12a", so the area queries
            // then look for rows whose parent id is 0.
            int.TryParse(zhi, out zhi_id);//用于sql语句的数字id
            string sq = "";//存放sql语句的，
            string huo_qu_nei_rong ="";//存放获取得到的内容的
            if (xing_wei == "yan_zheng")
            {
                //如果是验证操作的话，就需要判断$w变量的值，如果值是yan_zheng_yong_hu_ming的话，就判断用户名，如果值是yan_zheng_Email的话，就判断Email，如果值是yan_zheng_shou_ji的话，就判断手机号码
                switch (w)
                {
                    case "yan_zheng_yong_hu_ming"://如果是验证操作的话，并且要验证的名字是用户名的话，就执行下面的代码
                        huo_qu_nei_rong = "此用户名可以注册";
                        // LIKE '%value%' only narrows the candidate rows, and the loop below
                        // decides. Typing "tom" fetches "Tommy", which is not a duplicate, while a
                        // stored "TOM" is a duplicate because both sides are lowercased.
                        sq = "select yong_hu_ming from [yong_hu] where yong_hu_ming like '%" + zhi_sql + "%'";//创建要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr = yong_hu.OleDbHelper5.GetDataReader(sq);//执行查询代码，保存结果集
                        while (dr.Read())//循环结果集
                        {
                            if (dr["yong_hu_ming"].ToString().ToLower() == zhi.ToLower())//如果数据库中的用户名与传送过来的用户射重名的话
                            {
                                // The reader and the helper connection are released before the
                                // early return, in the same order as after the loop.
                                dr.Close();
                                dr.Dispose();
                                yong_hu.OleDbHelper5.Close();
                                return "<font color=red><strong>此用户名已经被注册</strong></font>";//提示用户名重名
                            }

                        }
                        // Reaching this point means there was no exact match, so the "can
                        // register" text set above is returned.
                        dr.Close();
                        dr.Dispose();
                        yong_hu.OleDbHelper5.Close();
                        break;
                    case "yan_zheng_Email"://如果是验证操作的话，并且要验证的名字是Email的话，就执行下面的代码

                        huo_qu_nei_rong = "此邮箱可以注册";
                        // This follows the same substring query and exact case-insensitive check
                        // as the user name case, on the Email column.
                        sq = "select Email from [yong_hu] where Email like '%" + zhi_sql + "%'";//创建要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr2 = yong_hu.OleDbHelper5.GetDataReader(sq);//执行查询代码，保存结果集
                        while (dr2.Read())//循环结果集
                        {
                            if (dr2["Email"].ToString().ToLower() == zhi.ToLower())//如果数据库中的用户名与传送过来的Email射重名的话
                            {
                                dr2.Close();
                                dr2.Dispose();
                                yong_hu.OleDbHelper5.Close();
                                return "<font color=red><strong>此邮箱已被注册</strong></font>";//提示Email重名
                            }

                        }
                        dr2.Close();
                        dr2.Dispose();
                        yong_hu.OleDbHelper5.Close();

                        break;

                    case "yan_zheng_shou_ji"://如果是验证操作的话，并且要验证的名字是手机号码的话，就执行下面的代码

                        huo_qu_nei_rong = "此手机号码可以注册";
                        // The phone number is matched the same way, so a stored number that merely
                        // contains the typed digits is not counted as a duplicate.
                        sq = "select shou_ji from [yong_hu] where shou_ji like '%" + zhi_sql + "%'";//创建要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr3 = yong_hu.OleDbHelper5.GetDataReader(sq);//执行查询代码，保存结果集
                        while (dr3.Read())//循环结果集
                        {
                            if (dr3["shou_ji"].ToString().ToLower() == zhi.ToLower())//如果数据库中的用户名与传送过来的shou_ji射重名的话
                            {
                                dr3.Close();
                                dr3.Dispose();
                                yong_hu.OleDbHelper5.Close();
                                return "<font color=red><strong>此手机号码已被注册</strong></font>";//提示名称重名
                            }

                        }
                        dr3.Close();
                        dr3.Dispose();
                        yong_hu.OleDbHelper5.Close();
                        break;
                    case "yan_zheng_yan_zheng_ma"://如果是验证操作的话，并且要验证的名字是验证码的话，就执行下面的代码

                        huo_qu_nei_rong = "验证码输入正确";
                        // The stored code is compared with the lowercased input, so typing "AB12"
                        // matches a stored "ab12". A missing session entry counts as a wrong code.
                        if (Session["yan_zheng_ma"] == null || Session["yan_zheng_ma"].ToString() != zhi.ToLower())
                        {
                            return "<font color=red><strong>请输入正确的验证码</strong></font>";//提示验证码错误
                        }
                        // A matching code falls through, and the method returns "验证码输入正确".
                        break;
                }
            }
            else if (xing_wei == "huo_qu")//如果是获取操作的话
            {
                // Each menu case returns a complete select element whose onchange calls a
                // client-side function by name.
                switch (w)
                {
                    case "huo_qu_zhen_id_cai_dan":
                        huo_qu_nei_rong = "<select name=\"zhen_id\" id=\"zhen_id\" style=\"width:90px;margin:0 0 0 6px;\"  onchange=\"rzhen_id(this);\">";
                        huo_qu_nei_rong += "<option value=\"\">请选择</option>";
                        // zhi_id is an int, so only a number is placed into this SQL text.
                        sq = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = " + zhi_id;//生成要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr = qu_yu.OleDbHelper4.GetDataReader(sq);//保存结果集
                        while (dr.Read())//循环结果集
                        {
                            // The id is encoded as an attribute value and the name as element
                            // text, so a name such as "A&B" is emitted as "A&amp;B".
                            huo_qu_nei_rong = huo_qu_nei_rong + "<option value=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(dr["id"].ToString()) + "\">" + global::System.Web.HttpUtility.HtmlEncode(dr["qu_yu_ming"].ToString()) + "</option>";//生成option代码

                        }
                        dr.Close();
                        dr.Dispose();
                        qu_yu.OleDbHelper4.Close();
                        huo_qu_nei_rong = huo_qu_nei_rong + "</select>";
                        break;
                    case "huo_qu_zhan_tai_cai_dan":

                        huo_qu_nei_rong = "<select name=\"zhan_tai\" id=\"zhan_tai\" style=\"width:100px;margin:0 0 0 6px;\"  onchange=\"rzhan_tai(this);\">";
                        huo_qu_nei_rong += "<option value=\"\">请选择</option>";
                        // The di_tie table is read with the same id and qu_yu_ming columns,
                        // through its own helper, OleDbHelper11.
                        sq = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = " + zhi_id;//生成要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr2 = di_tie.OleDbHelper11.GetDataReader(sq);//保存结果集
                        while (dr2.Read())//循环结果集
                        {
                            huo_qu_nei_rong = huo_qu_nei_rong + "<option value=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(dr2["id"].ToString()) + "\">" + global::System.Web.HttpUtility.HtmlEncode(dr2["qu_yu_ming"].ToString()) + "</option>";

                        }
                        dr2.Close();
                        dr2.Dispose();
                        di_tie.OleDbHelper11.Close();
                        huo_qu_nei_rong = huo_qu_nei_rong + "</select>";
                        break;
                    case "huo_qu_shou_jian_ren_xing_ming_cha_xun_jie_guo":
                        // geshu sets the SQL TOP limit and also serves as the first-row marker
                        // through countI.
                        int geshu = 30;//默认显示最多的条数
                        huo_qu_nei_rong = "<a href='#' >没有找到与此关键词匹配的用户姓名</a>";//默认的结果
                        int countI = geshu;//指定循环的次数
                        sq = "select top " + geshu + " id,xing_ming,shou_ji from [yong_hu] where xing_ming like '%" + zhi_sql + "%'";//生成要执行的sql语句
                        System.Data.OleDb.OleDbDataReader dr3 = yong_hu.OleDbHelper5.GetDataReader(sq);//执行查询并且保存结果集
                        while (dr3.Read())//循环结果集
                        {
                            // The name is first JavaScript-string encoded for the single-quoted
                            // argument and then attribute encoded for the double-quoted onClick.
                            // The browser decodes the attribute before the script parses it, so
                            // this order is needed.
                            string xing_ming_js = global::System.Web.HttpUtility.HtmlAttributeEncode(global::System.Web.HttpUtility.JavaScriptStringEncode(dr3["xing_ming"].ToString()));
                            string id_js = global::System.Web.HttpUtility.HtmlAttributeEncode(global::System.Web.HttpUtility.JavaScriptStringEncode(dr3["id"].ToString()));
                            string xing_ming_html = global::System.Web.HttpUtility.HtmlEncode(dr3["xing_ming"].ToString());
                            string shou_ji_html = global::System.Web.HttpUtility.HtmlEncode(dr3["shou_ji"].ToString());
                            // countI equals geshu only on the first row, so that row replaces the
                            // default "not found" link and later rows append. With two rows,
                            // countI is 30, so the list is replaced, then 29, so a link is
                            // appended.
                            if (countI == geshu)
                            {
                                huo_qu_nei_rong = "<a href='#' onClick=\"jiang_zhi_bao_cun_dao_wen_ben_kuang('" + xing_ming_js + "','" + id_js + "')\">" + xing_ming_html + " 手机号码： " + shou_ji_html + "</a><br>";//生成要返回的超链接元素
                            }
                            else
                            {
                                huo_qu_nei_rong = huo_qu_nei_rong + "<a href='#' onClick=\"jiang_zhi_bao_cun_dao_wen_ben_kuang('" + xing_ming_js + "','" + id_js + "')\">" + xing_ming_html + " 手机号码： " + shou_ji_html + "</a><br>";//生成要返回的超链接元素
                            }
                            countI--;
                        }
                        // If the query returned no rows, the default "not found" link stays as the
                        // result.
                        dr3.Close();
                        dr3.Dispose();
                        yong_hu.OleDbHelper5.Close();
                        break;
                }
            }

            // An unrecognised xing_wei or w leaves this as the empty string it started with.
            return huo_qu_nei_rong;

        }
    }
}
