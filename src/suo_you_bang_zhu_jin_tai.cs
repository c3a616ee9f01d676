using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class suo_you_bang_zhu_jin_tai : PublicClass
{
    /// <summary>
    /// 页面类型：所有帮助静态化
    /// </summary>
    public string suo_you_bang_zhu_jin_tai2()
    {
        //接收参数
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) { xing_wei = ""; }


        #region 版权验证
        if (xing_wei == "fg3hh4uherhej")
        {
            this.lian_xi_zong_bu();
            return "";
        }
        #endregion

        //登陆状态检测
        string deng_lu_zhuang_tai = this.deng_lu_zhuang_tai("hou_tai");
        if (deng_lu_zhuang_tai != "已登陆")
        {
            Response.Redirect("deng_lu.aspx");
        }

        #region html标准结构组装
        this.pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        this.pageStr += fo.readOneFile("\\mo_ban\\gong_gao\\", "gong_gao_lie_biao.html");
        this.pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
        #endregion





        #region 基本信息填充
        string biao_ti = "帮助";

        string cha_xun_sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader read = guang_li_yuan.OleDbHelper2.GetDataReader(cha_xun_sql);
        read.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(read["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(read["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(read["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(read["dian_hua1"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(read["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(read["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(read["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(read["bie_an"].ToString()));
        string wang_zhan_ming = this.huan_yuan_te_shu_fu_hao(read["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(read["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(read["tong_ji_dai_ma"].ToString()));

        if (read["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (read["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (read["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + read["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + read["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        string fu_wu_fan_wei = "";
        if (read["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + read["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        pageStr = pageStr.Replace("{$shuo_ming}", read["fu_wu_fan_wei"].ToString());


        read.Close();
        read.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        #endregion

        //头部导航
        pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang(""));
        //热门搜索
        pageStr = pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("", 5));
        //当前位置

        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a> → <a href=\"../../../../gong_gao/suo_you_bang_zhu/\">" + biao_ti + "</a>";
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);

        //左侧选项
        //首先获取栏目编号，和子栏目编号
        string lan_mu_id = "0";
        string zi_lan_mu_id = "1";
        //经纪人列表选中效果
        string jing_ji_ren_wen_zhang_id = "";
        //业主列表选中效果
        string ye_zhu_wen_zhang_id = "";
        //网站说明列表选中效果
        string wang_zhan_shuo_ming_wen_zhang_id = "";

        //经纪人列表
        string jing_ji_ren_xuan_xiang = "<div id=\"a1002\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1002');\" onmouseover=\"yi_dao_shi_jian('1002');\" onmouseout=\"li_kai_shi_jian('1002');\" >";
        jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_w_d_link\">经纪人帮助</div>";
        jing_ji_ren_xuan_xiang += "</div>";
        jing_ji_ren_xuan_xiang += "<div id=\"b1002\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1002');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1002');\" ";
        jing_ji_ren_xuan_xiang += "onmouseout=\"li_kai_shi_jian('1002');\">";
        jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_b_d_link\">经纪人帮助</div>";
        jing_ji_ren_xuan_xiang += "</div>";
        if (lan_mu_id == "2")
        {
            jing_ji_ren_xuan_xiang += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            jing_ji_ren_xuan_xiang += "<div id=\"c1002\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        cha_xun_sql = "select id,biao_ti from [gong_gao] where fen_lei = 2 order by id desc";
        OleDbDataReader read_jjr = guang_li_yuan.OleDbHelper2.GetDataReader(cha_xun_sql);
        int n = 0;
        while (read_jjr.Read())
        {
            string css = "";
            if (jing_ji_ren_wen_zhang_id == read_jjr["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            if (n == 0)
            {
                jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../jin_ji_ren_bang_zhu/n" + read_jjr["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_jjr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                jing_ji_ren_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../jin_ji_ren_bang_zhu/n" + read_jjr["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_jjr["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            n++;
        }
        read_jjr.Close();
        read_jjr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        jing_ji_ren_xuan_xiang += "</div>";
        pageStr = pageStr.Replace("{$jing_ji_ren_xuan_xiang}", jing_ji_ren_xuan_xiang);




        string ye_zhu_xuan_xiang = "<div id=\"a1003\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1003');\" onmouseover=\"yi_dao_shi_jian('1003');\" onmouseout=\"li_kai_shi_jian('1003');\" >";
        ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_w_d_link\">业主帮助</div>";
        ye_zhu_xuan_xiang += "</div>";
        ye_zhu_xuan_xiang += "<div id=\"b1003\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1003');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1003');\" ";
        ye_zhu_xuan_xiang += "onmouseout=\"li_kai_shi_jian('1003');\">";
        ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_b_d_link\">业主帮助</div>";
        ye_zhu_xuan_xiang += "</div>";
        if (lan_mu_id == "3")
        {
            ye_zhu_xuan_xiang += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            ye_zhu_xuan_xiang += "<div id=\"c1003\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        cha_xun_sql = "select id,biao_ti from [gong_gao] where fen_lei = 3 order by id desc";
        OleDbDataReader read_ye_zhu = guang_li_yuan.OleDbHelper2.GetDataReader(cha_xun_sql);
        int k = 0;
        while (read_ye_zhu.Read())
        {
            string css = "";
            if (ye_zhu_wen_zhang_id == read_ye_zhu["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            if (k == 0)
            {
                ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../ye_zhu_bang_zhu/n" + read_ye_zhu["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_ye_zhu["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                ye_zhu_xuan_xiang += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../ye_zhu_bang_zhu/n" + read_ye_zhu["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_ye_zhu["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            k++;
        }
        read_ye_zhu.Close();
        read_ye_zhu.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        ye_zhu_xuan_xiang += "</div>";
        pageStr = pageStr.Replace("{$ye_zhu_xuan_xiang}", ye_zhu_xuan_xiang);


        string wang_zhan_shuo_ming = "<div id=\"a1004\" class=\"b_z_z_x_wei_dian\" onclick=\"dian_ji_shi_jian('1004');\" onmouseover=\"yi_dao_shi_jian('1004');\" onmouseout=\"li_kai_shi_jian('1004');\" >";
        wang_zhan_shuo_ming += "<div class=\"b_z_z_x_w_d_link\">网站说明</div>";
        wang_zhan_shuo_ming += "</div>";
        wang_zhan_shuo_ming += "<div id=\"b1004\" class=\"b_z_z_x_bei_dian\" onclick=\"dian_ji_shi_jian('1004');\" style=\"display: none;\" onmouseover=\"yi_dao_shi_jian('1004');\" ";
        wang_zhan_shuo_ming += "onmouseout=\"li_kai_shi_jian('1004');\">";
        wang_zhan_shuo_ming += "<div class=\"b_z_z_x_b_d_link\">网站说明</div>";
        wang_zhan_shuo_ming += "</div>";
        if (lan_mu_id == "4")
        {
            wang_zhan_shuo_ming += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\">";
        }
        else
        {
            wang_zhan_shuo_ming += "<div id=\"c1004\" class=\"b_z_z_x_zi_lan_mu\" style=\"display: none;\">";
        }
        cha_xun_sql = "select id,biao_ti from [gong_gao] where fen_lei = 4 order by id desc";
        OleDbDataReader read_wang_zhan = guang_li_yuan.OleDbHelper2.GetDataReader(cha_xun_sql);
        int m = 0;
        while (read_wang_zhan.Read())
        {
            string css = "";
            if (wang_zhan_shuo_ming_wen_zhang_id == read_wang_zhan["id"].ToString())
            {
                css = "style='color:#ff3300;'";
            }
            else
            {
                css = "";
            }
            if (m == 0)
            {
                if (zi_lan_mu_id == "1" && wang_zhan_shuo_ming_wen_zhang_id != read_wang_zhan["id"].ToString())
                {
                    wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a style='color:#ff3300;'  href='../../../../gong_gao/'>网站公告</a></div></div>";
                }
                else
                {
                    wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a href='../../../../gong_gao/'>网站公告</a></div></div>";
                }
                wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../wang_zhan_shuo_ming/n" + read_wang_zhan["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_wang_zhan["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            else
            {
                wang_zhan_shuo_ming += "<div class=\"b_z_z_x_z_l_m_xian2\"><div class=\"b_z_z_x_z_l_m_x_nei\"><a " + css + "  href='../../../../wang_zhan_shuo_ming/n" + read_wang_zhan["id"].ToString() + "/'>" + base.ti_qu_zi_fu(read_wang_zhan["biao_ti"].ToString(), 14) + "</a></div></div>";
            }
            m++;
        }
        read_wang_zhan.Close();
        read_wang_zhan.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        wang_zhan_shuo_ming += "</div>";
        pageStr = pageStr.Replace("{$wang_zhan_shuo_ming}", wang_zhan_shuo_ming);


        //文字链接
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        //图片链接
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", this.xin_xi_lie_biao_fen_ye("", "/gong_gao/suo_you_bang_zhu/y{$di_ji_ye}/"));
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);


        pageStr += this.fang_dao_ban("no", "yes");
        #region 保存

        string ye = Request.QueryString["ye"];
        string weiZhi = "\\gong_gao\\suo_you_bang_zhu\\";
        if (ye != "" && ye != null && ye != "1")
        {
            weiZhi = "\\gong_gao\\suo_you_bang_zhu\\y" + ye + "\\";
        }
        else
        {
            ye = "1";
        }
        fo.writeOneFile(weiZhi, "Default.html", this.pageStr);

        #endregion

        pageStr = this.xia_yi_ye(ye);
        return pageStr;
    }




    /// <summary>
    /// 新闻列表函数（分页）
    /// </summary>
    /// <returns>字符串</returns>
    public string xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string fen_ye_url)
    {
        //接收参数
        string ye = "";
        ye = Request.QueryString["ye"];
        int ye_Int = Convert.ToInt32(ye);
        if (ye == "" || ye == null || ye == "0")
        {
            ye = "1";
        }
        int di_ji_ye = Convert.ToInt32(ye);
        //每页条数
        int mei_ye_tiao_shu = 25;
        int kai_shi_wei_zhi = (di_ji_ye - 1) * mei_ye_tiao_shu;
        //结束位置
        ye = "select top 666 id,biao_ti,fa_bu_shi_jian,fen_lei from [gong_gao] " + cha_xun_tiao_jian + " order by fa_bu_shi_jian desc";
        DataTable dt = guang_li_yuan.OleDbHelper2.GetDataSet(ye).Tables[0];
        int zong_tiao_shu = dt.Rows.Count;
        int jie_shu_wei_zhi;
        if (kai_shi_wei_zhi + mei_ye_tiao_shu > dt.Rows.Count)
        {
            jie_shu_wei_zhi = dt.Rows.Count;
        }
        else
        {
            jie_shu_wei_zhi = kai_shi_wei_zhi + mei_ye_tiao_shu;
        }


        string neirong = "";
        neirong += "<div class=\"g_g_lie\">";
        neirong += "<table width=\"100%\">";
        string href = "";

        for (int i = kai_shi_wei_zhi; i < jie_shu_wei_zhi; i++)
        {

            switch (dt.Rows[i]["fen_lei"].ToString())
            {
                case "1":
                    href = "gong_gao/n";
                    break;
                case "2":
                    href = "jin_ji_ren_bang_zhu/n";
                    break;
                case "3":
                    href = "ye_zhu_bang_zhu/n";
                    break;
                case "4":
                    href = "wang_zhan_shuo_ming/n";
                    break;
                default:
                    break;
            }

            neirong += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            neirong += "<div class=\"g_g_l_zuo\"><a href=../../../../" + href + dt.Rows[i]["id"].ToString() + "/ target=\"_blank\">" + base.ti_qu_zi_fu(dt.Rows[i]["biao_ti"].ToString(), 25) + "</a></div><div class=\"g_g_l_you\">" + dt.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>";
            neirong += "</td></tr>";
        }
        dt.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        neirong += "</table>";
        neirong += "</div>";
        //分页代码
        if (zong_tiao_shu > mei_ye_tiao_shu)
        {
            neirong += "<div class=\"y_l_b_x_fen_ye\">";
            neirong += this.fen_ye_lan2(ye_Int, mei_ye_tiao_shu, zong_tiao_shu, fen_ye_url);
            neirong += "</div>";
        }

        return neirong;
    }

    /// <summary>
    /// 下一叶处理函数
    /// </summary>
    /// <returns>页面标识</returns>
    public string xia_yi_ye(string dao_di_ji_ye_le)
    {
        string sql_you_di_jian = "";

        string ye_biao_shi = "";

        sql_you_di_jian = "select top 666 id,biao_ti,fa_bu_shi_jian from [gong_gao] " + sql_you_di_jian + " order by id desc";

        DataTable dt = guang_li_yuan.OleDbHelper2.GetDataSet(sql_you_di_jian).Tables[0];

        //条数
        int zong_tiao_shu = dt.Rows.Count;
        //每页条数
        int mei_ye_tiao_shu = 25;
        //页
        int gong_duo_shao_ye = zong_tiao_shu / mei_ye_tiao_shu;

        double xiao_shu = Convert.ToDouble(zong_tiao_shu) / Convert.ToDouble(mei_ye_tiao_shu);
        if (xiao_shu > Convert.ToDouble(gong_duo_shao_ye))
        {
            gong_duo_shao_ye += 1;
        }
        dt.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        int di_ji_ye = Convert.ToInt32(dao_di_ji_ye_le);

        if (di_ji_ye < gong_duo_shao_ye)
        {
            ye_biao_shi = "<div class=\"jin_tai_sheng_cheng\">第 " + dao_di_ji_ye_le + " 页生成 成功  <meta http-equiv=\"refresh\" content=\"1;URL=?ye=" + (di_ji_ye + 1) + "\"><script language=\"JavaScript\">function myrefresh(){window.location.reload();}setTimeout('myrefresh()',5000);</script></div>";
        }
        else
        {
            ye_biao_shi = "<div class=\"jin_tai_sheng_cheng\">生成完毕</div>";
        }

        return ye_biao_shi;
    }


    /// <summary>
    /// 分页函数
    /// </summary>
    /// <returns>编码</returns>
    public string fen_ye_lan2(int di_ji_ye, int mei_ye_tiao_shu, int zong_tiao_shu, string url)
    {
        int di_ji_ye2 = di_ji_ye;
        int gong_duo_shao_ye = zong_tiao_shu / mei_ye_tiao_shu;
        double f = Convert.ToDouble(zong_tiao_shu) / Convert.ToDouble(mei_ye_tiao_shu);
        if (f > Convert.ToDouble(gong_duo_shao_ye))
        {
            gong_duo_shao_ye += 1;
        }
        string fen_ye_lan = "";
        if (di_ji_ye2 == 0 || di_ji_ye2 == 1)
        {
            if (gong_duo_shao_ye > 1)
            {
                fen_ye_lan += "<span class=fen_yeb><strong>1</strong></span> ";
            }
            di_ji_ye2 = 2;
            for (int i = 0; i < 9; i++)
            {
                if (di_ji_ye2 > gong_duo_shao_ye)
                {
                    break;
                }
                fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", Convert.ToString(i + 2)) + "\">" + di_ji_ye2 + "</a></span> ";
                di_ji_ye2 += 1;
            }
            if (di_ji_ye2 < gong_duo_shao_ye)
            {
                fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", gong_duo_shao_ye.ToString()) + "\">最后一页</a></span> ";
            }
        }
        else
        {
            int j = 0;
            di_ji_ye2 -= 1;
            for (int i = 1; i < 9; i++)
            {
                j = di_ji_ye2 - i;
                if (j < 1)
                {
                    j = 1;
                    break;
                }
            }

            if (j > 1)
            {
                fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">第一页</a></span> ";
            }

            for (int i = 0; i < 12; i++)
            {
                if (j - 1 == di_ji_ye2)
                {
                    fen_ye_lan += "<span class=fen_yeb>" + j + "</span> ";
                }
                else if (j == 1)
                {
                    fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("y{$di_ji_ye}/", "") + "\">" + j + "</a></span> ";
                }
                else
                {
                    fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", j.ToString()) + "\">" + j + "</a></span> ";
                }
                if (j >= gong_duo_shao_ye)
                {
                    break;
                }
                j += 1;
            }
            if (j < gong_duo_shao_ye)
            {
                fen_ye_lan += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", gong_duo_shao_ye.ToString()) + "\">最后一页</a></span> ";
            }
        }
        return fen_ye_lan;
    }


    CBF.Common.FileOper fo = new CBF.Common.FileOper();	//文件操作类

    //页面字符串累加专用
    private string pageStr = string.Empty;
}
