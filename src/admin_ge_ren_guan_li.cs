using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

public class admin_ge_ren_guan_li : PublicClass
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    private string _wang_zhan_ming;
    public string wang_zhan_ming
    {
        get
        {
            return _wang_zhan_ming;
        }
        set
        {
            _wang_zhan_ming = value;
        }
    }

    private string _pai_xu_fang_shi;
    public string pai_xu_fang_shi
    {
        get
        {
            return _pai_xu_fang_shi;
        }
        set
        {
            _pai_xu_fang_shi = value;
        }
    }

    private string _an_zhao_shen_me_pai_xu;
    public string an_zhao_shen_me_pai_xu
    {
        get
        {
            return _an_zhao_shen_me_pai_xu;
        }
        set
        {
            _an_zhao_shen_me_pai_xu = value;
        }
    }

    private string _guan_jian_ci;
    public string guan_jian_ci
    {
        get
        {
            return _guan_jian_ci;
        }
        set
        {
            _guan_jian_ci = value;
        }
    }

    private string _sql;
    public string SqlText
    {
        get
        {
            return _sql;
        }
        set
        {
            _sql = value;
        }
    }

    private int _ye;

    public int PageNumber
    {
        get
        {
            return _ye;
        }
        set
        {
            _ye = value;
        }
    }

    private string _ggclx;

    public string SearchType
    {
        get
        {
            return _ggclx;
        }
        set
        {
            _ggclx = value;
        }
    }

    private string _zhuang_tai;

    public string zhuang_tai
    {
        get
        {
            return _zhuang_tai;
        }
        set
        {
            _zhuang_tai = value;
        }
    }

    public string ge_ren_guan_li()
    {
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }

        string xing_wei = Request.QueryString["xing_wei"];
        if ((xing_wei == null) || (xing_wei == ""))
        {

            xing_wei = Request.Form["xing_wei"];
            if ((xing_wei == null) || (xing_wei == ""))
            {
                xing_wei = "";
            }
        }
        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }

        PageNumber = get_url_or_form_zhi("ye", 0);
        pai_xu_fang_shi = get_url_or_form_zhi("pai_xu_fang_shi", "desc");
        if ((pai_xu_fang_shi != "desc") && (pai_xu_fang_shi != "asc"))
        {
            pai_xu_fang_shi = "desc";
        }
        an_zhao_shen_me_pai_xu = get_url_or_form_zhi("an_zhao_shen_me_pai_xu", "id");
        if ((an_zhao_shen_me_pai_xu == null) || !Regex.IsMatch(an_zhao_shen_me_pai_xu, "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            an_zhao_shen_me_pai_xu = "id";
        }
        guan_jian_ci = get_url_or_form_zhi("guan_jian_ci", "0");

        SearchType = get_url_or_form_zhi("ggclx", "0");

        zhuang_tai = get_url_or_form_zhi("zhuang_tai", "wu");

        string xuan_ze = "";
        long xuan_ze_shu;


        int shan_chu_shu = 0;

        switch (xing_wei)
        {
            default:
                break;
            case "guang_li_xin_xi":


                pageStr = fo.readOneFile(@"\admin\hui_yuan\ge_ren\ge_ren_guan_li\", "guang_li_xin_xi.html");

                break;

            case "shang_chu":

                SqlText = "delete from [yong_hu]";

                for (int i = 0; i < 10; i++)
                {

                    xuan_ze = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if ((xuan_ze == "") || (xuan_ze == null))
                    {
                        xuan_ze = "0";
                    }
                    if (!long.TryParse(xuan_ze, out xuan_ze_shu))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {

                        shan_chu_shu = shan_chu_shu + 1;
                        if (shan_chu_shu == 1)
                        {

                            SqlText += " where id = " + xuan_ze;
                        }
                        else
                        {

                            SqlText += " or id = " + xuan_ze;
                        }
                    }

                }


                if ((shan_chu_shu != 0))
                {

                    yong_hu.OleDbHelper5.ExecuteCmd(SqlText);
                    yong_hu.OleDbHelper5.Close();

                }

                return "<script> alert('成功删除" + shan_chu_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();




            case "yan_zheng":
                SqlText = "update [yong_hu] set zhuang_tai = '0'";

                for (int i = 0; i < 10; i++)
                {

                    xuan_ze = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if ((xuan_ze == "") || (xuan_ze == null))
                    {
                        xuan_ze = "0";
                    }
                    if (!long.TryParse(xuan_ze, out xuan_ze_shu))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {

                        shan_chu_shu = shan_chu_shu + 1;

                        if (shan_chu_shu == 1)
                        {

                            SqlText += " where id = " + xuan_ze;
                        }
                        else
                        {

                            SqlText += " or id = " + xuan_ze;
                        }

                    }

                }

                if ((shan_chu_shu != 0))
                {

                    yong_hu.OleDbHelper5.ExecuteCmd(SqlText);
                    yong_hu.OleDbHelper5.Close();


                }

                return "<script> alert('成功验证通过" + shan_chu_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();



            case "qu_xiao_yan_zheng":
                SqlText = "update [yong_hu] set zhuang_tai = '1'";

                for (int i = 0; i < 10; i++)
                {

                    xuan_ze = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if ((xuan_ze == "") || (xuan_ze == null))
                    {
                        xuan_ze = "0";
                    }
                    if (!long.TryParse(xuan_ze, out xuan_ze_shu))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {

                        shan_chu_shu = shan_chu_shu + 1;

                        if (shan_chu_shu == 1)
                        {

                            SqlText += " where id = " + xuan_ze;
                        }
                        else
                        {

                            SqlText += " or id = " + xuan_ze;
                        }

                    }

                }

                if ((shan_chu_shu != 0))
                {

                    yong_hu.OleDbHelper5.ExecuteCmd(SqlText);
                    yong_hu.OleDbHelper5.Close();


                }

                return "<script> alert('成功将" + shan_chu_shu + "条信息取消验证(*^__^*)'); </script>" + tiao_zhuan();


            case "tui_jian":
                SqlText = "update [yong_hu] set tui_jian = '1'";

                for (int i = 0; i < 10; i++)
                {

                    xuan_ze = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if ((xuan_ze == "") || (xuan_ze == null))
                    {
                        xuan_ze = "0";
                    }
                    if (!long.TryParse(xuan_ze, out xuan_ze_shu))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {

                        shan_chu_shu = shan_chu_shu + 1;

                        if (shan_chu_shu == 1)
                        {

                            SqlText += " where id = " + xuan_ze;
                        }
                        else
                        {

                            SqlText += " or id = " + xuan_ze;
                        }

                    }

                }

                if ((shan_chu_shu != 0))
                {

                    yong_hu.OleDbHelper5.ExecuteCmd(SqlText);
                    yong_hu.OleDbHelper5.Close();


                }

                return "<script> alert('成功将" + shan_chu_shu + "条信息设为推荐(*^__^*)'); </script>" + tiao_zhuan();



            case "qu_xiao_tui_jian":
                SqlText = "update [yong_hu] set tui_jian = '0'";

                for (int i = 0; i < 10; i++)
                {

                    xuan_ze = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if ((xuan_ze == "") || (xuan_ze == null))
                    {
                        xuan_ze = "0";
                    }
                    if (!long.TryParse(xuan_ze, out xuan_ze_shu))
                    {
                        xuan_ze = "0";
                    }
                    if (xuan_ze != "0")
                    {

                        shan_chu_shu = shan_chu_shu + 1;

                        if (shan_chu_shu == 1)
                        {

                            SqlText += " where id = " + xuan_ze;
                        }
                        else
                        {

                            SqlText += " or id = " + xuan_ze;
                        }

                    }

                }

                if ((shan_chu_shu != 0))
                {

                    yong_hu.OleDbHelper5.ExecuteCmd(SqlText);
                    yong_hu.OleDbHelper5.Close();


                }

                return "<script> alert('成功取消推荐" + shan_chu_shu + "条信息(*^__^*)'); </script>" + tiao_zhuan();


            case "":
                string hou_tai_lie_biao;

                hou_tai_lie_biao = fo.readOneFile(@"\admin\hui_yuan\ge_ren\ge_ren_guan_li\", "lie_biao.html");

                string tiao_jian = "";
                string and_or =
                " where yong_hu_lei_xing = 1";

                int zhuang_tai_shu;
                if ((zhuang_tai != "wu") && int.TryParse(zhuang_tai, out zhuang_tai_shu))
                {

                    tiao_jian += (and_or + " and zhuang_tai = " + zhuang_tai_shu);
                    and_or = "";
                }

                string guan_jian_ci_an_quan = (guan_jian_ci ?? "").Replace("'", "''");

                if (SearchType != "0")
                {

                    if (SearchType == "id")
                    {

                        tiao_jian += (and_or + " and id = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci)));
                        and_or = "";
                    }
                    else if (SearchType == "xing_ming")
                    {

                        tiao_jian += (and_or + " and xing_ming like '%" + guan_jian_ci_an_quan + "%'");
                        and_or = "";
                    }
                    else if (SearchType == "shou_ji")
                    {

                        tiao_jian += (and_or + " and shou_ji like '%" + guan_jian_ci_an_quan + "%'");
                        and_or = "";
                    }

                }

                if (tiao_jian == "")
                {

                    tiao_jian = and_or;

                }





                string[] xin_xi_lie_biao_str = xin_xi_lie_biao_fen_ye(tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));


                hou_tai_lie_biao = hou_tai_lie_biao.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao_str[0]);
                hou_tai_lie_biao = hou_tai_lie_biao.Replace("{$fen_ye_lan}", xin_xi_lie_biao_str[1]);
                pageStr = hou_tai_lie_biao;

                break;
        }

        pageStr += fang_dao_ban("yes", "no");
        return pageStr;

    }








    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {//分页信息列表
        string[] zhi_hui = new string[] { "", "" };
        string sql = "";
        sql = Request.QueryString["ye"];
        int ye = Convert.ToInt32(sql);



        if (sql == "" || sql == null || sql == "0")
        {
            sql = "1";
        }

        int ye_ma = Convert.ToInt32(sql);
        int yi_ye_shi_ji_xiang_shu = 10;//每一页显示多少条信息
        int shu_ju_ku_qi_shi_shu = (ye_ma - 1) * yi_ye_shi_ji_xiang_shu;

        sql = "select top 666 id,yong_hu_lei_xing,yi_tian_dian_ji,zhu_ce_shi_jian,yi_xing_qi_dian_ji,yi_yue_dian_ji,ji_fen,tou_xiang,zhuang_tai,xing_ming,shou_ji,Email,shua_xin,yu_yue_geng_xin,tui_jian_chu_shou,tui_jian_chu_zu,shang_jia_chu_shou,shang_jia_chu_zu,chu_shou,chu_zu,shi_fou_vip,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,xing_bie,xue_li from [yong_hu] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "";

        DataTable dt = yong_hu.OleDbHelper5.GetDataSet(sql).Tables[0];

        int rows_zong_shu = dt.Rows.Count;

        int shu_ju_ku_jie_shu_shu;
        if ((shu_ju_ku_qi_shi_shu + yi_ye_shi_ji_xiang_shu) > dt.Rows.Count)
        {
            shu_ju_ku_jie_shu_shu = dt.Rows.Count;
        }
        else
        {
            shu_ju_ku_jie_shu_shu = shu_ju_ku_qi_shi_shu + yi_ye_shi_ji_xiang_shu;
        }
        string pai_xu_fang_shi_cha = "";
        if (pai_xu_fang_shi == "desc")
        {
            pai_xu_fang_shi_cha = "&pai_xu_fang_shi=asc";

        }
        else
        {
            pai_xu_fang_shi_cha = "&pai_xu_fang_shi=desc";
        }





        zhi_hui[0] += "<div class=\"hou_tai_lie_biao_biao_ti_tao\">";

        zhi_hui[0] += "<div class=\"h_t_l_b_jian_ge1\"></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">修改</div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:45px;\">图片</div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "id") + pai_xu_fang_shi_cha + "\" >会员编号</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:75px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xing_ming") + pai_xu_fang_shi_cha + "\" >姓名</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xing_bie") + pai_xu_fang_shi_cha + "\" >性别</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xue_li") + pai_xu_fang_shi_cha + "\" >学历</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:80px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "shou_ji") + pai_xu_fang_shi_cha + "\" >联系电话</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "Email") + pai_xu_fang_shi_cha + "\" >电子邮件</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "zhuang_tai") + pai_xu_fang_shi_cha + "\" >验证</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:110px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "zhu_ce_shi_jian") + pai_xu_fang_shi_cha + "\" >创建日期</a></div>";

        zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"quan_xuan\" type=\"checkbox\" id=\"quan_xuan\" onclick=\"rquan_xuan();\" value=\"全选\" /></div>";

        zhi_hui[0] += "</div>";


        zhi_hui[0] += "<table width=\"980\">";
        string dangqiantouxiang = "";
        string zhuang_tai_str = "";

        int j = 1;
        for (int i = shu_ju_ku_qi_shi_shu; i < shu_ju_ku_jie_shu_shu; i++)
        {
            if (dt.Rows[i]["tou_xiang"].ToString() == "")
            {
                dangqiantouxiang = "../../../../tu_pian/wu_tu.gif";
            }
            else
            {
                dangqiantouxiang = "../../../../yong_hu/tou_xiang/" + dt.Rows[i]["tou_xiang"].ToString();
            }
            if (dt.Rows[i]["zhuang_tai"].ToString() == "0")
            {
                zhuang_tai_str = "<img src=\"../../../../tu_pian/dui2.gif\" width=\"15\" height=\"12\" border=\"0\">";
            }
            else
            {
                zhuang_tai_str = "<img src=\"../../../../tu_pian/cuo.gif\" width=\"15\" height=\"15\" border=\"0\">";
            }

            zhi_hui[0] += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            zhi_hui[0] += "<div class=\"hou_tai_lie_biao_zheng_wen_tao\">";
            zhi_hui[0] += "<div class=\"h_t_l_b_jian_ge1\"></div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\"><a href=\"../ge_ren_xiu_gai/?yong_hu_id=" + dt.Rows[i]["id"].ToString() + "&fan_hui_url=" + Request.Url.AbsoluteUri + "\"> 修改 </a></div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:45px;\"><img src=\"" + HttpUtility.HtmlAttributeEncode(dangqiantouxiang) + "\" width=\"30\" height=\"25\" border=\"0\"></div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + dt.Rows[i]["id"].ToString() + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:75px;\"><strong><font color=\"#F58201\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dt.Rows[i]["xing_ming"].ToString(), 5)) + "</font></strong></a></div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">" + HttpUtility.HtmlEncode(dt.Rows[i]["xing_bie"].ToString()) + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + HttpUtility.HtmlEncode(dt.Rows[i]["xue_li"].ToString()) + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:80px;\">" + HttpUtility.HtmlEncode(dt.Rows[i]["shou_ji"].ToString()) + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:120px;\"><input name=\"kh_dian_hua\" style=\"width:90px;\" type=\"text\" value=\"" + HttpUtility.HtmlAttributeEncode(dt.Rows[i]["Email"].ToString()) + "\" maxlength=80 ></div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:30px;\">" + zhuang_tai_str + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu\" style=\"width:110px;\">" + HttpUtility.HtmlEncode(dt.Rows[i]["zhu_ce_shi_jian"].ToString()) + "</div>";

            zhi_hui[0] += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"xuan_ze" + j + "\" type=\"checkbox\" id=\"xuan_ze" + j + "\" value=\"" + dt.Rows[i]["id"].ToString() + "\" /></div>";
            zhi_hui[0] += "</div>";

            j = j + 1;

            zhi_hui[0] += "</td></tr>";




        }
        dt.Dispose();
        yong_hu.OleDbHelper5.Close();
        zhi_hui[0] += "</table>";
        if (rows_zong_shu > yi_ye_shi_ji_xiang_shu)
        {

            zhi_hui[1] += "<div class=\"fen_ye_jia_qi_ta\">";//分页栏
            zhi_hui[1] += fen_ye_lan(ye, yi_ye_shi_ji_xiang_shu, rows_zong_shu, fen_ye_url, 4);
            zhi_hui[1] += "</div>";
        }

        return zhi_hui;
    }





    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {

        string jie_guo = "?";
        string zhi_wei = "";
        if ((dang_qian_biao_qian != "pai_xu_fang_shi") && (pai_xu_fang_shi != "desc"))
        {
            jie_guo += zhi_wei + "pai_xu_fang_shi=" + pai_xu_fang_shi;
            zhi_wei = "&";
        }

        if ((dang_qian_biao_qian != "an_zhao_shen_me_pai_xu") && (an_zhao_shen_me_pai_xu != "0"))
        {
            jie_guo += zhi_wei + "an_zhao_shen_me_pai_xu=" + an_zhao_shen_me_pai_xu;
            zhi_wei = "&";
        }
        if ((dang_qian_biao_qian != "zhuang_tai") && (zhuang_tai != "wu"))
        {
            jie_guo += zhi_wei + "zhuang_tai=" + Server.UrlEncode(zhuang_tai);
            zhi_wei = "&";
        }
        if ((dang_qian_biao_qian != "ggclx") && (SearchType != "0"))
        {
            jie_guo += zhi_wei + "ggclx=" + Server.UrlEncode(SearchType);
            zhi_wei = "&";
        }
        if ((dang_qian_biao_qian != "guan_jian_ci") && (guan_jian_ci != "0"))
        {
            jie_guo += zhi_wei + "guan_jian_ci=" + Server.UrlEncode(guan_jian_ci);
            zhi_wei = "&";
        }



        if (dang_qian_biao_qian == "ye")
        {
            jie_guo += zhi_wei + "ye=" + zhi;
            zhi_wei = "&";
        }
        if (dang_qian_biao_qian == "pai_xu_fang_shi")
        {
            jie_guo += zhi_wei + "pai_xu_fang_shi=" + zhi;
            zhi_wei = "&";
        }
        if (dang_qian_biao_qian == "an_zhao_shen_me_pai_xu")
        {
            jie_guo += zhi_wei + "an_zhao_shen_me_pai_xu=" + zhi;
            zhi_wei = "&";
        }



        if (dang_qian_biao_qian == "te_se_wei_zhi")
        {
            jie_guo += zhi_wei + "te_se_wei_zhi=" + zhi;
            zhi_wei = "&";
        }


        return jie_guo;
    }
}
