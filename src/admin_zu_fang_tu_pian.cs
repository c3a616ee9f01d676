/*
 * Serves the back-office page for rental-listing pictures stored in the zf_tu_pian table. After a
 * login check, zu_fang_tu_pian reads the xing_wei action from the query string or form. Depending
 * on it, the method runs a batch update or delete on up to ten ticked rows, loads a management
 * template, or renders the filtered, sorted, paged list. zu_fang_tu_pian fills the public
 * properties with the request's sort, filter and search values first; xin_xi_lie_biao_fen_ye and
 * BuildPageUrl then read them to build the SQL and links that keep those values across pages. The
 * list's checkboxes encode id, file name and time, so the delete branch can remove both the row
 * and the picture file.
 */
using System;

using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data;
using System.Data.OleDb;

using zf_tu_pian;


public partial class admin_zu_fang_tu_pian : PublicClass
{

    /// <summary>
    /// Reads the HTML templates from the admin picture folder that the list and management actions
    /// fill in.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();

    //保存页面内容
    private string pageStr = string.Empty;

    //可排序的列
    private static readonly string[] ke_pai_xu_lie = { "id", "wen_jian_ming", "dui_ying_fang_yuan_id", "tu_pian_lei_xing", "shi", "ting", "miao_shu", "shi_jian", "zhuang_tai", "xiao_qu_ming" };

    public string wang_zhan_ming { get; set; }
    /// <summary>
    /// Sort direction; zu_fang_tu_pian limits it to "desc" or "asc" before it reaches SQL or URLs.
    /// </summary>
    public string pai_xu_fang_shi { get; set; }
    public string an_zhao_shen_me_pai_xu { get; set; }
    /// <summary>
    /// guan_jian_ci, SearchField (query key "ggclx"), zhuang_tai and tu_pian_lei_xing hold the
    /// filter values. "0" (or "wu" for zhuang_tai) means no filter, both for the WHERE clause and
    /// for BuildPageUrl, which then leaves the parameter out of links.
    /// </summary>
    public string guan_jian_ci { get; set; }
    public string SqlText { get; set; }
    /// <summary>
    /// Set from "ye", while the list itself reads the page number straight from the query string.
    /// </summary>
    public int PageNumber { get; set; }
    public string SearchField { get; set; }
    public string zhuang_tai { get; set; }
    public string tu_pian_lei_xing { get; set; }//图片类型


    /// <summary>
    /// 页面搜索全部变量
    /// </summary>
    /// <returns></returns>
    public string zu_fang_tu_pian()
    {
        // Any caller without a back-office login gets only a meta refresh to the login page
        // instead of content.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }

        string xing_wei;
        string[] xin_xi_lie_biao_str;
        string hou_tai_lie_biao;

        // Counts the accepted ids in the batch actions. It decides whether the next id opens the
        // clause with "where" or joins with "or", whether the statement runs at all, and the
        // number shown in the alert.
        int shan_chu_jie_guo_zong_shu = 0;

        // The action comes from the query string first and from the posted form only when the
        // query value is missing or empty; if absent in both it becomes "", which selects the
        // list.
        xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        // One fixed action value runs lian_xi_zong_bu and returns an empty page, skipping every
        // other step.
        if (xing_wei == "fg3hh4uherhej")
        {//测试
            lian_xi_zong_bu();
            return "";
        }

        PageNumber = get_url_or_form_zhi("ye", 0);

        pai_xu_fang_shi = get_url_or_form_zhi("pai_xu_fang_shi", "desc");
        // Any other value is forced to "desc", since the direction is concatenated into ORDER BY
        // and into links.
        if (pai_xu_fang_shi != "desc" && pai_xu_fang_shi != "asc")
        { pai_xu_fang_shi = "desc"; }
        an_zhao_shen_me_pai_xu = get_url_or_form_zhi("an_zhao_shen_me_pai_xu", "id");



        // These defaults are the "no filter" markers tested in the list branch and in
        // BuildPageUrl.
        guan_jian_ci = get_url_or_form_zhi("guan_jian_ci", "0");
        SearchField = get_url_or_form_zhi("ggclx", "0");
        zhuang_tai = get_url_or_form_zhi("zhuang_tai", "wu");

        tu_pian_lei_xing = get_url_or_form_zhi("tu_pian_lei_xing", "0");//图片类型

        // Only its first character, '*', is used: it splits checkbox values of the form id*file
        // name*time written by xin_xi_lie_biao_fen_ye.
        string xuan_ze_z = "*";
        string xuan_ze_i;
        string xuan_ze_c = "0";
        int i = 0, ii = 0;
        if (xing_wei == "guang_li_xin_xi")
        {
            // This branch only loads the template; like the list, it falls through to the
            // fang_dao_ban append at the end.
            pageStr = this.fo.readOneFile(@"\admin\tu_pian\zu_fang_tu_pian\", "guang_li_xin_xi.html");
        }
        //删除
        else if (xing_wei == "shang_chu")
        {
            SqlText = "delete from [zf_tu_pian]";
            // Reads the form fields xuan_ze1 to xuan_ze10, matching the ten checkboxes the list
            // writes per page. Unticked checkboxes are not posted and count as "0".
            while (i < 10)
            {
                xuan_ze_i = "xuan_ze" + (i + 1).ToString();

                xuan_ze_c = Request.Form[xuan_ze_i];
                if (xuan_ze_c == "" || xuan_ze_c == null)
                {
                    xuan_ze_c = "0";
                }
                else
                {
                    //删除图片文件
                    string tu_pian_mu_lu = shi_jian_mu_lu(xuan_ze_c.Split(xuan_ze_z[0])[2]).Replace("/", @"\");
                    string tu_pian_wen_jian_ming = xuan_ze_c.Split(xuan_ze_z[0])[1];
                    // The folder is built from the time part by shi_jian_mu_lu, with slashes
                    // turned into backslashes, and the file name comes from the part before it.
                    // The file under \zf\tu_pian is deleted only when wen_jian_lu_jing_he_fa
                    // accepts both; the id is handled either way.
                    if (wen_jian_lu_jing_he_fa(tu_pian_mu_lu, tu_pian_wen_jian_ming))
                    {
                        PublicClass.FileDel(@"\zf\" + @"tu_pian" + tu_pian_mu_lu + tu_pian_wen_jian_ming);
                    }
 
                    // Part 0 is the id. an_quan_shu_zi turns anything non-numeric into "0", which
                    // the next test skips.
                    xuan_ze_c = an_quan_shu_zi(xuan_ze_c.Split(xuan_ze_z[0])[0]);
                }
                if (xuan_ze_c != "0")
                {
                    shan_chu_jie_guo_zong_shu++;
                    
                    // The first id opens the WHERE clause and later ones are joined with OR;
                    // ticking ids 5 and 9 gives "delete from [zf_tu_pian] where id = 5 or id = 9".
                    if (shan_chu_jie_guo_zong_shu == 1)
                    { SqlText += " where id = " + xuan_ze_c; }
                    else
                    { SqlText += " or id = " + xuan_ze_c; }
                }
                i++;
            }
            // With no id accepted, the statement would have no WHERE clause and touch every row,
            // so it is not run and the alert reports 0.
            if (shan_chu_jie_guo_zong_shu != 0)
            {
                OleDbHelper19.ExecuteCmd(SqlText);
                OleDbHelper19.Close();
            }
            // The alert carries the count and is followed by tiao_zhuan's output.
            return "<script> alert('成功删除" + shan_chu_jie_guo_zong_shu.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
        }

        //验证通过
        else if (xing_wei == "yan_zheng")
        {
            // This and the next three branches repeat the delete loop without touching files. Only
            // the id part of each ticked value is used, and only the SET clause differs.
            SqlText = "update [zf_tu_pian] set zhuang_tai = '1'";
            while (ii < 10)
            {
                xuan_ze_i = "xuan_ze" + (ii + 1).ToString();
                xuan_ze_c = Request.Form[xuan_ze_i];
                if (xuan_ze_c == "" || xuan_ze_c == null)
                {
                    xuan_ze_c = "0";
                }
                else
                {
                    xuan_ze_c = an_quan_shu_zi(xuan_ze_c.Split(xuan_ze_z[0])[0]);
                }
                if (xuan_ze_c != "0")
                {
                    shan_chu_jie_guo_zong_shu++;
                    
                    // Same clause building as delete; ids 3 and 4 give "update [zf_tu_pian] set
                    // zhuang_tai = '1' where id = 3 or id = 4".
                    if (shan_chu_jie_guo_zong_shu == 1)
                    { SqlText += " where id = " + xuan_ze_c; }
                    else
                    { SqlText += " or id = " + xuan_ze_c; }
                }
                ii++;
            }
            if (shan_chu_jie_guo_zong_shu != 0)
            {
                OleDbHelper19.ExecuteCmd(SqlText);
                OleDbHelper19.Close();
            }
            return "<script> alert('成功验证通过" + shan_chu_jie_guo_zong_shu.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
        }
        //取消验证
        else if (xing_wei == "qu_xiao_yan_zheng")
        {
            // Sets zhuang_tai back to '0' for the ticked ids; nothing runs when none is ticked.
            SqlText = "update [zf_tu_pian] set zhuang_tai = '0'";
            while (i < 10)
            {
                xuan_ze_i = "xuan_ze" + (i + 1).ToString();
                xuan_ze_c = Request.Form[xuan_ze_i];
                if (xuan_ze_c == "" || xuan_ze_c == null)
                {
                    xuan_ze_c = "0";
                }
                else
                {
                    xuan_ze_c = an_quan_shu_zi(xuan_ze_c.Split(xuan_ze_z[0])[0]);
                }
                if (xuan_ze_c != "0")
                {
                    shan_chu_jie_guo_zong_shu++;

                    if (shan_chu_jie_guo_zong_shu == 1)
                    { SqlText += " where id = " + xuan_ze_c; }
                    else
                    { SqlText += " or id = " + xuan_ze_c; }
                }
                i++;
            }
            if (shan_chu_jie_guo_zong_shu != 0)
            {
                OleDbHelper19.ExecuteCmd(SqlText);
                OleDbHelper19.Close();
            }
            return "<script> alert('成功将" + shan_chu_jie_guo_zong_shu.ToString() + "条信息取消验证(*^__^*)'); </script>" + tiao_zhuan();
        }
        //推荐
        else if (xing_wei == "tui_jian")
        {
            // Sets tui_jian to '1' for the ticked ids.
            SqlText = "update [zf_tu_pian] set tui_jian = '1'";
            while (i < 10)
            {
                xuan_ze_i = "xuan_ze" + (i + 1).ToString();
                xuan_ze_c = Request.Form[xuan_ze_i];
                if (xuan_ze_c == "" || xuan_ze_c == null)
                {
                    xuan_ze_c = "0";
                }
                else
                {
                    xuan_ze_c = an_quan_shu_zi(xuan_ze_c.Split(xuan_ze_z[0])[0]);
                }
                if (xuan_ze_c != "0")
                {
                    shan_chu_jie_guo_zong_shu++;

                    if (shan_chu_jie_guo_zong_shu == 1)
                    { SqlText += " where id = " + xuan_ze_c; }
                    else
                    { SqlText += " or id = " + xuan_ze_c; }
                }
                i++;
            }
            if (shan_chu_jie_guo_zong_shu != 0)
            {
                OleDbHelper19.ExecuteCmd(SqlText);
                OleDbHelper19.Close();
            }
            return "<script> alert('成功将" + shan_chu_jie_guo_zong_shu.ToString() + "条信息设为推荐(*^__^*)'); </script>" + tiao_zhuan();
        }
        //取消推荐
        else if (xing_wei == "qu_xiao_tui_jian")
        {
            // Sets tui_jian back to '0' for the ticked ids.
            SqlText = "update [zf_tu_pian] set tui_jian = '0'";
            while (i < 10)
            {
                xuan_ze_i = "xuan_ze" + (i + 1).ToString();
                xuan_ze_c = Request.Form[xuan_ze_i];
                if (xuan_ze_c == "" || xuan_ze_c == null)
                {
                    xuan_ze_c = "0";
                }
                else
                {
                    xuan_ze_c = an_quan_shu_zi(xuan_ze_c.Split(xuan_ze_z[0])[0]);
                }
                if (xuan_ze_c != "0")
                {
                    shan_chu_jie_guo_zong_shu++;

                    if (shan_chu_jie_guo_zong_shu == 1)
                    { SqlText += " where id = " + xuan_ze_c; }
                    else
                    { SqlText += " or id = " + xuan_ze_c; }
                }
                i++;
            }
            if (shan_chu_jie_guo_zong_shu != 0)
            {
                OleDbHelper19.ExecuteCmd(SqlText);
                OleDbHelper19.Close();
            }
            return "<script> alert('成功取消推荐" + shan_chu_jie_guo_zong_shu.ToString() + "条信息(*^__^*)'); </script>" + tiao_zhuan();
        }
        else if (xing_wei == "")
        {
            //列表
            hou_tai_lie_biao = fo.readOneFile(@"\admin\tu_pian\zu_fang_tu_pian\", "lie_biao.html");

            // Builds the WHERE clause. ff holds " where id > 0" until the first condition uses it
            // and is then cleared, so every later condition only adds " and ...".
            string cha_xun_tiao_jian = "";
            string ff = " where id > 0";
            // zhuang_tai "1" and tu_pian_lei_xing "2" give " where id > 0 and zhuang_tai = 1 and
            // tu_pian_lei_xing = 2"; a non-numeric value becomes 0 through an_quan_shu_zi.
            if (zhuang_tai != "wu")
            {
                cha_xun_tiao_jian += ff + " and zhuang_tai = " + an_quan_shu_zi(zhuang_tai);
                ff = "";
            }
            if (tu_pian_lei_xing != "0")
            {
                cha_xun_tiao_jian += ff + " and tu_pian_lei_xing = " + an_quan_shu_zi(tu_pian_lei_xing);
                ff = "";
            }

            // Each branch tests a different column name, so at most one search condition is added;
            // an unknown name adds none.
            if (SearchField != "0")
            {
                //-----------------------------------以下需要数字
                if (SearchField == "id")
                {
                    // For numeric columns, the keyword is reduced by zhi_liu_shu_zi and passed
                    // through fang_zhi_str_wei_kong before being joined into the SQL.
                    cha_xun_tiao_jian += ff + " and id = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
                    ff = "";
                }
                if (SearchField == "dui_ying_fang_yuan_id")
                {
                    cha_xun_tiao_jian += ff + " and dui_ying_fang_yuan_id = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
                    ff = "";
                }
                if (SearchField == "shi")
                {
                    cha_xun_tiao_jian += ff + " and shi = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
                    ff = "";
                }
                if (SearchField == "ting")
                {
                    cha_xun_tiao_jian += ff + " and ting = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci));
                    ff = "";
                }//-----------------------------------需要数字end
                else if (SearchField == "wen_jian_ming")
                {
                    // Text columns are matched with LIKE '%...%'. an_quan_zi_fu doubles single
                    // quotes in the keyword so it stays inside the literal; a'b becomes '%a''b%'.
                    cha_xun_tiao_jian += ff + " and wen_jian_ming like '%" + an_quan_zi_fu(guan_jian_ci) + "%'";
                    ff = "";
                }
                else if (SearchField == "miao_shu")
                {
                    cha_xun_tiao_jian += ff + " and miao_shu like '%" + an_quan_zi_fu(guan_jian_ci) + "%'";
                    ff = "";
                }
                else if (SearchField == "xiao_qu_ming")
                {
                    cha_xun_tiao_jian += ff + " and xiao_qu_ming like '%" + an_quan_zi_fu(guan_jian_ci) + "%'";
                    ff = "";
                }
            }

            // With no filter at all, the clause is just " where id > 0".
            if (cha_xun_tiao_jian == "")
            {
                cha_xun_tiao_jian = ff;
            }

            // The pager URL keeps the current filters and sort and carries the literal placeholder
            // {$di_ji_ye} as its page value.
            xin_xi_lie_biao_str = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, BuildPageUrl("ye", "{$di_ji_ye}"));//cha_xun_tiao_jian为查询条件 an_zhao_shen_me_pai_xu为排序列
            // Fills the template: element 0 is the table and element 1 the pager, which is empty
            // when everything fits on one page.
            hou_tai_lie_biao = hou_tai_lie_biao.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao_str[0]);

            hou_tai_lie_biao = hou_tai_lie_biao.Replace("{$fen_ye_lan}", xin_xi_lie_biao_str[1]);


            pageStr = hou_tai_lie_biao;
        }

        // Reached by the list, the management template and any unrecognized action; for the last,
        // the page is only this appended output.
        pageStr += fang_dao_ban("yes", "no");

        return pageStr;
    }


    /// <summary>
    /// 只接受数字，否则返回"0"
    /// </summary>
    private static string an_quan_shu_zi(string zhi)
    {
        // long.TryParse uses the default integer style, so surrounding white space and a leading
        // sign are accepted. The value comes back in canonical form: "007" gives "7", while "12a"
        // gives "0".
        long shu_zi;
        if (long.TryParse(zhi, out shu_zi))
        { return shu_zi.ToString(); }
        return "0";
    }

    /// <summary>
    /// 图片文件名只能是单个文件名，目录不能跳出图片目录
    /// </summary>
    private static bool wen_jian_lu_jing_he_fa(string mu_lu, string ming)
    {
        // Rejects an empty name, the names "." and "..", and any name holding a character listed
        // by Path.GetInvalidFileNameChars. A folder is rejected when null or when it contains ".."
        // or ":".
        if (string.IsNullOrEmpty(ming) || ming == "." || ming == "..")
        { return false; }
        if (ming.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
        { return false; }
        if (mu_lu == null || mu_lu.Contains("..") || mu_lu.Contains(":"))
        { return false; }
        return true;
    }

    /// <summary>
    /// 转义sql字符串中的单引号
    /// </summary>
    private static string an_quan_zi_fu(string zhi)
    {
        if (zhi == null)
        { return ""; }
        // Doubling each quote keeps the value inside a quoted SQL literal; null gives "".
        return zhi.Replace("'", "''");
    }


    /// <summary>
    /// 进行分页
    /// </summary>
    /// <param name="cha_xun_tiao_jian">查询条件</param>
    /// <param name="an_zhao_shen_me_pai_xu">要排序的列名</param>
    /// <param name="pai_xu_fang_shi">排序方式（desc 降序，asc 升序） </param>
    /// <param name="fen_ye_url">分页url</param>
    /// <returns>返回一个字符串数组，0为信息列表，1为分页栏（不足两页时为空）</returns>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        // Element 0 collects the header and rows, element 1 the pager.
        string[] tmpStr = { "", "" };

        string page = "";
        // The page number comes only from the query string. For the slice, null or "0" mean page
        // 1, while page_int keeps the raw number (0 for null) and is what fen_ye_lan receives.
        page = Request.QueryString["ye"];
        int page_int = Convert.ToInt32(page);
        if (page == "" || page == null || page == "0")
        {
            page = "1";
        }
        int dqy = Convert.ToInt32(page);//当前页
        int ms = 10;//每页显示数

        // Ten rows per page; page 3 starts at row index 20.
        int so_kai = (dqy - 1) * ms;//开始的id下标

        if (Array.IndexOf(ke_pai_xu_lie, an_zhao_shen_me_pai_xu) < 0)
        { an_zhao_shen_me_pai_xu = "id"; }

        //根据搜索条件提取出数据集
        string sql = "select top 666 id,wen_jian_ming,dui_ying_fang_yuan_id,tu_pian_lei_xing,shi,ting,miao_shu,shi_jian,zhuang_tai,xiao_qu_ming from [zf_tu_pian] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi;
        // The query returns at most 666 rows and the page is sliced from those in memory; at ten
        // per page that is at most 67 pages.
        DataTable xin_xi_lie_biao = zf_tu_pian.OleDbHelper19.GetDataSet(sql).Tables[0];
        int rows_zong_shu = xin_xi_lie_biao.Rows.Count;
        int so_jie;
        // The end index is clamped to the row count; with 25 rows, page 3 shows indexes 20 to 24.
        if ((so_kai + ms) > xin_xi_lie_biao.Rows.Count)
        { so_jie = xin_xi_lie_biao.Rows.Count; }
        else
        { so_jie = so_kai + ms; }

        //-----------------------------html div表格

        string pai_xu_lie_biao_lian_jie;
        // Header links carry the direction opposite to the current one, so clicking a header
        // toggles it.
        if (pai_xu_fang_shi == "desc")
        { pai_xu_lie_biao_lian_jie = "&pai_xu_fang_shi=asc"; }
        else
        { pai_xu_lie_biao_lian_jie = "&pai_xu_fang_shi=desc"; }


        //表格
        tmpStr[0] += @"<div class=""hou_tai_lie_biao_biao_ti_tao"">";
        tmpStr[0] += @"<div class=""h_t_l_b_jian_ge1""></div>";

        // Each header link comes from BuildPageUrl with the sort column replaced and the other
        // current filters kept.
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:60px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "id") + pai_xu_lie_biao_lian_jie + @""" >图片编号</a></div>";
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:60px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "shi") + pai_xu_lie_biao_lian_jie + @""" >其他</a></div>";
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:300px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "miao_shu") + pai_xu_lie_biao_lian_jie + @""" >图片描述</a></div>";

        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:120px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "tu_pian_lei_xing") + pai_xu_lie_biao_lian_jie + @""" >图片分类</a></div>";
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:30px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "zhuang_tai") + pai_xu_lie_biao_lian_jie + @""" >验证</a></div>";
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:110px;""><a href=""" + BuildPageUrl("an_zhao_shen_me_pai_xu", "shi_jian") + pai_xu_lie_biao_lian_jie + @""" >创建日期</a></div>";
        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:45px;"">图片</div>";



        tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu5px"" style=""width:30px;""><input name=""quan_xuan"" type=""checkbox"" id=""quan_xuan"" onclick=""rquan_xuan();"" value=""全选"" /></div>";
        tmpStr[0] += "</div>";

        tmpStr[0] += @"<table width=""980"">";

        //------------
        string tu_pian_lu_jing = "";
        string tu_pian_lei_xing_ming = "";
        string zhuang_tai_str = "";
        string shi_ting_str = "";

        // Numbers the checkboxes from 1 on every page, which ties them to the xuan_ze1 to
        // xuan_ze10 fields read by the batch actions.
        int kaishige_shu = 1;
        for (int li = so_kai; li < so_jie; li++)
        {
            // Rows without a file name show a placeholder image. Others use the same folder layout
            // as the delete branch, built from shi_jian by shi_jian_mu_lu, in URL form.
            if (xin_xi_lie_biao.Rows[li]["wen_jian_ming"].ToString() == "")
            {
                tu_pian_lu_jing = "../../../../tu_pian/wu_tu.gif";
            }
            else
            {
                tu_pian_lu_jing = "../../../../zf/tu_pian" + shi_jian_mu_lu(xin_xi_lie_biao.Rows[li]["shi_jian"].ToString()) + xin_xi_lie_biao.Rows[li]["wen_jian_ming"].ToString();
            }

            if (xin_xi_lie_biao.Rows[li]["zhuang_tai"].ToString() == "1")
            { zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" width=\"15\" height=\"12\" border=\"0\">"; }
            else
            { zhuang_tai_str = "<img src=\"../../../../tu_pian/cuo.gif\" width=\"15\" height=\"15\" border=\"0\">"; }

            // Picture types 1 to 4 map to their display names.
            if (xin_xi_lie_biao.Rows[li]["tu_pian_lei_xing"].ToString() == "1")
            { tu_pian_lei_xing_ming = "室内图"; }
            else if (xin_xi_lie_biao.Rows[li]["tu_pian_lei_xing"].ToString() == "2")
            { tu_pian_lei_xing_ming = "小区图"; }
            else if (xin_xi_lie_biao.Rows[li]["tu_pian_lei_xing"].ToString() == "3")
            { tu_pian_lei_xing_ming = "户型图"; }
            else if (xin_xi_lie_biao.Rows[li]["tu_pian_lei_xing"].ToString() == "4")
            { tu_pian_lei_xing_ming = "展示图"; }

            // shi 3 and ting 2 give "3室2厅"; a 0 part is left out, so shi 0 and ting 1 give "1厅".
            if (xin_xi_lie_biao.Rows[li]["shi"].ToString() != "0") { shi_ting_str = xin_xi_lie_biao.Rows[li]["shi"].ToString() + "室"; }
            else { shi_ting_str = ""; }
            if (xin_xi_lie_biao.Rows[li]["ting"].ToString() != "0")
            { shi_ting_str += xin_xi_lie_biao.Rows[li]["ting"].ToString() + "厅"; }



            tmpStr[0] += @"<tr onmouseover=""className='A'"" onmouseout=""className='V'""><td>";
            tmpStr[0] += @"<div class=""hou_tai_lie_biao_zheng_wen_tao"">";

            tmpStr[0] += @"<div class=""h_t_l_b_jian_ge1""></div>";

            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:60px;"">" + xin_xi_lie_biao.Rows[li]["id"].ToString() + "</div>";
            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:60px;"">" + shi_ting_str + "</div>";
            // The description is passed to ti_qu_zi_fu with 24.
            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:300px;"">" + ti_qu_zi_fu(xin_xi_lie_biao.Rows[li]["miao_shu"].ToString(), 24) + "</div>";

            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:120px;"">" + tu_pian_lei_xing_ming+ "</div>";

            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:30px;"">" + zhuang_tai_str + "</div>";
            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:110px;"">" + xin_xi_lie_biao.Rows[li]["shi_jian"].ToString() + "</div>";
            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu"" style=""width:45px;""><a href=""" + tu_pian_lu_jing + @""" target=""_blank""><img src=""" + tu_pian_lu_jing + @""" width=""30"" height=""25"" border=""0""></a></div>";

            // The value id*file name*time is what the delete branch splits on '*'; the other batch
            // actions use only the id part.
            tmpStr[0] += @"<div class=""h_t_l_b_yuan_shu5px"" style=""width:30px;""><input name=""xuan_ze" + kaishige_shu.ToString() + @""" type=""checkbox"" id=""xuan_ze" + kaishige_shu.ToString() + @""" value=""" + xin_xi_lie_biao.Rows[li]["id"].ToString() + "*" + xin_xi_lie_biao.Rows[li]["wen_jian_ming"].ToString() + "*" + xin_xi_lie_biao.Rows[li]["shi_jian"].ToString() + @""" /></div>";
            tmpStr[0] += @"</div>";
            kaishige_shu += 1;

            tmpStr[0] += @"</td></tr>";
        }

        // The table and connection are released after the rows are rendered and before the pager
        // is built.
        xin_xi_lie_biao.Dispose();
        zf_tu_pian.OleDbHelper19.Close();

        tmpStr[0] += @"</table>";
        //----div表格end



        if (rows_zong_shu > ms)//只有当有2页或以上记录时才显示
        {
            tmpStr[1] += @"<div class=""fen_ye_jia_qi_ta"">";
            // Passes page_int, ten per page, the row total, the URL containing {$di_ji_ye}, and 4.
            tmpStr[1] += fen_ye_lan(page_int, ms, rows_zong_shu, fen_ye_url, 4);
            tmpStr[1] += "</div>";
        }

        return tmpStr;
    }


    /// <summary>
    /// Builds a query string from the current request state. It leaves out values still at their
    /// defaults and the parameter named by dang_qian_biao_qian. For ye, the two sort keys,
    /// te_se_wei_zhi and tu_pian_lei_xing, it then appends that parameter with zhi; for zhuang_tai,
    /// ggclx or guan_jian_ci the parameter is only dropped. With asc, sort shi and type 2,
    /// ("ye","{$di_ji_ye}") gives
    /// "?pai_xu_fang_shi=asc&amp;an_zhao_shen_me_pai_xu=shi&amp;tu_pian_lei_xing=2&amp;ye={$di_ji_ye}".
    /// </summary>
    public string BuildPageUrl(string dang_qian_biao_qian, string zhi)
    {
        // a is the query string under construction; b is its separator, empty before the first
        // parameter and "&" after.
        string a = "?";
        string b = "";




        if (dang_qian_biao_qian != "pai_xu_fang_shi" && pai_xu_fang_shi != "desc")
        { a += b + "pai_xu_fang_shi=" + HttpUtility.UrlEncode(pai_xu_fang_shi); b = "&"; }
        // The sort column defaults to "id" rather than "0", so it is written into links that do
        // not replace it unless the request passed "0".
        if (dang_qian_biao_qian != "an_zhao_shen_me_pai_xu" && an_zhao_shen_me_pai_xu != "0")
        { a += b + "an_zhao_shen_me_pai_xu=" + HttpUtility.UrlEncode(an_zhao_shen_me_pai_xu); b = "&"; }

        if (dang_qian_biao_qian != "tu_pian_lei_xing" && tu_pian_lei_xing != "0")
        { a += b + "tu_pian_lei_xing=" + HttpUtility.UrlEncode(tu_pian_lei_xing); b = "&"; }
        if (dang_qian_biao_qian != "zhuang_tai" && zhuang_tai != "wu")
        { a += b + "zhuang_tai=" + Server.UrlEncode(zhuang_tai); b = "&"; }
        if (dang_qian_biao_qian != "ggclx" && SearchField != "0")
        { a += b + "ggclx=" + Server.UrlEncode(SearchField); b = "&"; }
        if (dang_qian_biao_qian != "guan_jian_ci" && guan_jian_ci != "0")
        { a += b + "guan_jian_ci=" + Server.UrlEncode(guan_jian_ci); b = "&"; }

        // zhi is appended without encoding, so the {$di_ji_ye} placeholder reaches the pager
        // unchanged.
        if (dang_qian_biao_qian == "ye")
        { a += b + "ye=" + zhi; b = "&"; }

        if (dang_qian_biao_qian == "pai_xu_fang_shi")
        { a += b + "pai_xu_fang_shi=" + zhi; b = "&"; }
        if (dang_qian_biao_qian == "an_zhao_shen_me_pai_xu")
        { a += b + "an_zhao_shen_me_pai_xu=" + zhi; b = "&"; }

        if (dang_qian_biao_qian == "te_se_wei_zhi")
        { a += b + "te_se_wei_zhi=" + zhi; b = "&"; }

        if (dang_qian_biao_qian == "tu_pian_lei_xing")
        { a += b + "tu_pian_lei_xing=" + zhi; b = "&"; }


        return a;
    }
}
