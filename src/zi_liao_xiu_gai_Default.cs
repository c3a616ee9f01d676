/*
 * Renders and saves the profile-edit page for the signed-in user. zi_liao_xiu_gai reads the action
 * from xing_wei, looks up the user id, and loads that user's yong_hu row, which both branches then
 * reuse. With an empty action it builds the page from the header, body and footer templates plus
 * left and right panel templates. It fills the {$...} placeholders from the site settings row and
 * the user row, and returns the HTML. With "xiu_gai" it reads the posted fields, writes them back
 * with one UPDATE, and returns an alert script. zhi_zuo_url rebuilds a query string from the
 * filter fields that the render branch stores.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.SessionState;


/// <summary>
/// Members called through this that are not declared here are inherited from PublicClass.
/// IRequiresSessionState gives the handler read/write access to session state.
/// </summary>
public class zi_liao_xiu_gai_Default : PublicClass, IRequiresSessionState
{

    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// zu_jin, fang_xing, shou_jia, guan_jian_ci and fen_lei hold the normalized list filters.
    /// zhi_zuo_url reads them and treats "0" as absent.
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;

    
    /*页面参数定义*/
    public string wang_zhan_ming
    {
        set { this._wang_zhan_ming = value; }
        get { return this._wang_zhan_ming; }
    }
    public string ping_dao_ming
    {
        set { this._ping_dao_ming = value; }
        get { return this._ping_dao_ming; }
    }
    public string yong_hu_id
    {
        set { this._yong_hu_id = value; }
        get { return this._yong_hu_id; }
    }
    public string biao_ti
    {
        set { this._biao_ti = value; }
        get { return this._biao_ti; }
    }
    public string shuo_ming
    {
        set { this._shuo_ming = value; }
        get { return this._shuo_ming; }
    }
    public string zu_jin
    {
        set { this._zu_jin = value; }
        get { return this._zu_jin; }
    }
    public string fang_xing
    {
        set { this._fang_xing = value; }
        get { return this._fang_xing; }
    }
    public string shou_jia
    {
        set { this._shou_jia = value; }
        get { return this._shou_jia; }
    }
    public string guan_jian_ci
    {
        set { this._guan_jian_ci = value; }
        get { return this._guan_jian_ci; }
    } 
    public string fen_lei
    {
        set { this._fen_lei = value; }
        get { return this._fen_lei; }
    }
	
	/// <summary>
	/// fo loads template files by folder and name. pageStr accumulates the HTML and starts as
	/// string.Empty.
	/// </summary>
	private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    #region 自装用系统全局变量

    /// <summary>
    /// Exposes Context.Profile cast to DefaultProfile, and the running HttpApplication below it.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get{return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get{ return this.Context.ApplicationInstance;}
    }

    #endregion

    /// <summary>
    /// Returns either the finished page HTML or a short script/meta snippet, which the caller
    /// writes out as the response.
    /// </summary>
    public string zi_liao_xiu_gai()
    {
        // The query string takes precedence over the form. If the value is missing or empty in
        // both, the action is "", which selects the render branch.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        string SQLStr = "";

        DateTime newtime = System.DateTime.Now;
        // The id is concatenated unquoted after "id =" in both the SELECT and the UPDATE, so it
        // must be the bare id text.
        this.yong_hu_id = this.set_or_get_ip_admin("", "get");

        string yong_hu_lei_xing = "";
        string tui_jian_chu_shou = "";
        string shua_xin = "";
        string shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = "";
        string shang_jia_chu_shou = "";
        string xing_ming = "";
        string xue_li = "";
        string zhi_ye = "";
        string you_bian = "";
        string xing_bie = "";
        string shen_fen_zheng = "";
        string shou_ru = "";
        string chu_sheng_nian_yue = "";
        string msn = "";
        string qq = "";
        string di_zhi = "";
        string zhu_ye = "";
        string qian_ming = "";
        string jian_li = "";
        string cheng_xing = "";
        string shi_fou_vip = "";
        // Both branches depend on this lookup: the render branch shows the loaded values, and a
        // missing user ends the request before any action runs.
        SQLStr = "select id,yong_hu_lei_xing,tui_jian_chu_shou,shua_xin,shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian,shang_jia_chu_shou,xing_ming,xue_li,zhi_ye,you_bian,xing_bie,shen_fen_zheng,shou_ru,chu_sheng_nian_yue,msn,qq,di_zhi,zhu_ye,qian_ming,jian_li,cheng_xing,shi_fou_vip from [yong_hu] where id = " + this.yong_hu_id;
        OleDbDataReader objRead5 = yong_hu.OleDbHelper5.GetDataReader(SQLStr);
        // Only the first row is read, since the id is expected to match a single user.
        if (objRead5.Read())
        {
            yong_hu_lei_xing = objRead5["yong_hu_lei_xing"].ToString();
            tui_jian_chu_shou = objRead5["tui_jian_chu_shou"].ToString();
            shua_xin = objRead5["shua_xin"].ToString();
            shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = objRead5["shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian"].ToString();
            shang_jia_chu_shou = objRead5["shang_jia_chu_shou"].ToString();
            shi_fou_vip = objRead5["shi_fou_vip"].ToString();
            xing_ming = objRead5["xing_ming"].ToString();
            xue_li = objRead5["xue_li"].ToString();
            zhi_ye = objRead5["zhi_ye"].ToString();
            you_bian = objRead5["you_bian"].ToString();
            xing_bie = objRead5["xing_bie"].ToString();
            shen_fen_zheng = objRead5["shen_fen_zheng"].ToString();
            shou_ru = objRead5["shou_ru"].ToString();
            chu_sheng_nian_yue = objRead5["chu_sheng_nian_yue"].ToString();
            msn = objRead5["msn"].ToString();
            qq = objRead5["qq"].ToString();
            di_zhi = objRead5["di_zhi"].ToString();
            zhu_ye = objRead5["zhu_ye"].ToString();
            qian_ming = objRead5["qian_ming"].ToString();
            // Unlike the other profile fields, jian_li is restored with huan_yuan_te_shu_fu_hao
            // here. It is later inserted into the page without HtmlEncode.
            jian_li = this.huan_yuan_te_shu_fu_hao(objRead5["jian_li"].ToString());
            cheng_xing = objRead5["cheng_xing"].ToString();

        }
        else
        {
            // The reader and the shared helper's connection are closed before returning the alert
            // that refreshes to the login folder.
            objRead5.Close();
            objRead5.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The connection is closed before the switch so the update branch can reuse OleDbHelper5
        // for its command.
        objRead5.Close();
        objRead5.Dispose();
        yong_hu.OleDbHelper5.Close();


        // An action other than "" or "xiu_gai" matches no case, so the method returns pageStr,
        // which is still empty.
        switch (xing_wei)
        {
            case "":
                //读取网站公共头文件和尾文件
                this.pageStr = this.fo.readOneFile("\\mo_ban\\", "tou.html");

                //读入模版
                this.pageStr += this.fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");

                // The header, body and footer are joined first, so every Replace below works
                // across all three templates at once.
                this.pageStr += this.fo.readOneFile("\\mo_ban\\", "wei.html");

                // Each filter falls back to "0" when missing. guan_jian_ci also becomes "0" when
                // it still holds the search box prompt text, and fen_lei defaults to "1". The
                // results are stored so zhi_zuo_url can use them.
                string zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null) { zu_jin = "0"; }
                this.zu_jin = zu_jin;

                string fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null) { fang_xing = "0"; }
                this.fang_xing = fang_xing;

                string shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null) { shou_jia = "0"; }
                this.shou_jia = shou_jia;

                string guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词") { guan_jian_ci = "0"; }
                this.guan_jian_ci = guan_jian_ci;

                string fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null) { fen_lei = "1"; }
                this.fen_lei = fen_lei;


                this.ping_dao_ming = "会员后台管理";

                // Site settings come from guang_li_yuan row 1. Read's result is not checked, so
                // that row must exist for the indexer calls to succeed.
                SQLStr = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                OleDbDataReader objRead = guang_li_yuan.OleDbHelper2.GetDataReader(SQLStr);
                objRead.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(objRead["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(objRead["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(objRead["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(objRead["dian_hua1"].ToString()));
                // The " - " separator is added even when the value is empty, so an empty dian_hua2
                // still renders as " - ".
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(objRead["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(objRead["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(objRead["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(objRead["bie_an"].ToString()));
                // This local shadows the wang_zhan_ming property. It fills both {$wang_zhan_ming}
                // and the alt/title text of the qq links.
                string wang_zhan_ming = this.huan_yuan_te_shu_fu_hao(objRead["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", this.huan_yuan_te_shu_fu_hao(objRead["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(objRead["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(objRead["tong_ji_dai_ma"].ToString()));
                // Each non-empty qq1..qq3 value becomes a chat link with an image, using the value
                // as the uin parameter. An empty value just removes its placeholder.
                if (objRead["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + objRead["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + objRead["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (objRead["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + objRead["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + objRead["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (objRead["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + objRead["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + objRead["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                string fu_wu_fan_wei = "";
                // fu_wu_fan_wei is wrapped in a di_nei_rong div only when non-empty. {$shuo_ming}
                // below receives the raw value instead.
                if (objRead["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + objRead["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);



                pageStr = pageStr.Replace("{$shuo_ming}", objRead["fu_wu_fan_wei"].ToString());

                // The settings reader and connection are closed before the panel templates are
                // loaded.
                objRead.Close();
                objRead.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                string strGuoLv = "";
                string xuan_ze_tiao_jian = "";
                xuan_ze_tiao_jian = " where fen_lei = 1 and liu_yan_zhe_id = " + this.yong_hu_id;
                if (strGuoLv == "")
                {
                    strGuoLv = xuan_ze_tiao_jian;
                }

                string bian_kuang_zuo = "";
                // The user type picks the left menu template. Values other than "1", "2" or "3"
                // leave the file name empty.
                switch (yong_hu_lei_xing)
                {
                        //业主
                    case "1":
                        bian_kuang_zuo = "ye_zhu_zuo.html";
                        break;
                        //经纪人
                    case "2":
                        bian_kuang_zuo = "jjr_zuo.html";
                        break;
                        //中介
                    case "3":
                        bian_kuang_zuo = "zhong_jie_zuo.html";
                        break;
                }
                bian_kuang_zuo = this.fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", bian_kuang_zuo);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", bian_kuang_zuo);
                string bian_kuang_you = "";
                // The right panel is the profile form whose field placeholders are filled below.
                bian_kuang_you = this.fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "zi_liao_xiu_gai.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", bian_kuang_you);



                // Marks the current menu item bold. This relies on the left template containing
                // exactly ">资料修改</a>".
                pageStr = pageStr.Replace(">资料修改</a>", "><strong>资料修改</strong></a>");


                // Stored profile values are HTML-encoded before insertion into the form fields.
                pageStr = pageStr.Replace("{$xing_ming}", HttpUtility.HtmlEncode(xing_ming));
                pageStr = pageStr.Replace("{$you_bian}", HttpUtility.HtmlEncode(you_bian));
                pageStr = pageStr.Replace("{$shen_fen_zheng}", HttpUtility.HtmlEncode(shen_fen_zheng));
                pageStr = pageStr.Replace("{$chu_sheng_nian_yue}", HttpUtility.HtmlEncode(chu_sheng_nian_yue));
                pageStr = pageStr.Replace("{$msn}", HttpUtility.HtmlEncode(msn));
                pageStr = pageStr.Replace("{$qq}", HttpUtility.HtmlEncode(qq));
                pageStr = pageStr.Replace("{$di_zhi}", HttpUtility.HtmlEncode(di_zhi));
                pageStr = pageStr.Replace("{$zhu_ye}", HttpUtility.HtmlEncode(zhu_ye));
                pageStr = pageStr.Replace("{$qian_ming}", HttpUtility.HtmlEncode(qian_ming));
                pageStr = pageStr.Replace("{$jian_li}", jian_li);


                // Option placeholders are 1-based. For example, a stored xue_li of "本科" matches
                // index 1, so {$xue_li2} gets selected="selected" and the other four are blanked.
                // A stored "0" selects nothing.
                string[] xue_lis = { "大专", "本科", "硕士", "博士", "其他" };
                for (int i = 0; i < xue_lis.Length; i++)
                {
                    // Both sides are trimmed, so stored values with surrounding spaces still match
                    // an option.
                    if (xue_lis[i].Trim() == xue_li.Trim())
                    {
                        pageStr = pageStr.Replace("{$xue_li" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$xue_li" + (i + 1) + "}", "");
                    }
                }


                // Same selection scheme for {$zhi_ye1}..{$zhi_ye5}.
                string[] zhi_yes = { "职员", "学生", "公务员", "工程师", "房产经纪人" };
                for (int i = 0; i < zhi_yes.Length; i++)
                {
                    if (zhi_yes[i].Trim() == zhi_ye.Trim())
                    {
                        pageStr = pageStr.Replace("{$zhi_ye" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$zhi_ye" + (i + 1) + "}", "");
                    }
                }


                // Same selection scheme for {$xing_bie1} and {$xing_bie2}.
                string[] xing_bies = { "男", "女" };
                for (int i = 0; i < xing_bies.Length; i++)
                {
                    if (xing_bies[i].Trim() == xing_bie.Trim())
                    {
                        pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}", "");
                    }
                }


                // Same selection scheme for the five {$shou_ru} ranges, compared as exact trimmed
                // text.
                string[] shou_rus = { "1000以下", "1000-3000", "3000-5000", "5000-10000", "10000以上" };
                for (int i = 0; i < shou_rus.Length; i++)
                {
                    if (shou_rus[i].Trim() == shou_ru.Trim())
                    {
                        pageStr = pageStr.Replace("{$shou_ru" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$shou_ru" + (i + 1) + "}", "");
                    }
                }


                string cheng_xing_xuan_zhe_biao_qian = "";
                // The cheng_xing select block is built only for user type "2". For every other
                // type, its placeholder is replaced with an empty string.
                if (yong_hu_lei_xing == "2")
                {
                    cheng_xing_xuan_zhe_biao_qian += "<div class=\"f_b_f_y_hang2\">";
                    cheng_xing_xuan_zhe_biao_qian += "<div class=\"f_b_b_d_zuo\">诚信声明:</div>";
                    cheng_xing_xuan_zhe_biao_qian += "<div class=\"f_b_b_d_yuo\">";
                    cheng_xing_xuan_zhe_biao_qian += "<div class=\"f_b_b_d_y_zuo\">";
                    cheng_xing_xuan_zhe_biao_qian += "<select name=\"cheng_xing\" id=\"cheng_xing\" style=\"width:80px;margin:0 0 0 0;\" >";


                    cheng_xing_xuan_zhe_biao_qian += "<option value=\"\">请选择</option>";
                    cheng_xing_xuan_zhe_biao_qian += "<option value=\"0\" {$cheng_xing0}>否</option>";
                    cheng_xing_xuan_zhe_biao_qian += "<option value=\"1\" {$cheng_xing1}>是</option>";
                    cheng_xing_xuan_zhe_biao_qian += "</select>";
                    cheng_xing_xuan_zhe_biao_qian += "<img src=\"../../../../tu_pian/fef.gif\" width=\"16\" height=\"16\" border=\"0\">我承诺:我的资料和房源信息 <font color=\"red\">真实</font> <font color=\"red\">有效</font>";
                    cheng_xing_xuan_zhe_biao_qian += "</div>";
                    cheng_xing_xuan_zhe_biao_qian += "<div class=\"f_b_b_d_y_you\"></div>";
                    cheng_xing_xuan_zhe_biao_qian += "</div>";
                    cheng_xing_xuan_zhe_biao_qian += "</div>";

                    // These placeholders are 0-based and compared without trimming. A stored "1"
                    // selects the option with value 1, while an empty stored value leaves only the
                    // prompt option active.
                    string[] cheng_xings = { "0", "1" };
                    for (int i = 0; i < cheng_xings.Length; i++)
                    {
                        if (cheng_xings[i] == cheng_xing)
                        {
                            cheng_xing_xuan_zhe_biao_qian = cheng_xing_xuan_zhe_biao_qian.Replace("{$cheng_xing" + i + "}", "selected=\"selected\"");
                        }
                        else
                        {
                            cheng_xing_xuan_zhe_biao_qian = cheng_xing_xuan_zhe_biao_qian.Replace("{$cheng_xing" + i + "}", "");
                        }
                    }
                }
                pageStr = pageStr.Replace("{$cheng_xing_xuan_zhe_biao_qian}", cheng_xing_xuan_zhe_biao_qian);

                // The two link rows are always blanked on this page.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

                // Fills the hot-search block with an argument of 5, the top navigation, and the
                // request's host name.
                pageStr = pageStr.Replace("{$re_men_sou_suo}", this.re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

                break;
            // The save branch runs only when the page itself is not rendered, so pageStr is unused
            // here.
            case "xiu_gai":
                // Every missing or empty posted field is replaced with "0", so a cleared field is
                // stored as the text "0" rather than blank.
                xing_ming = Request.Form["xing_ming"];
                if (xing_ming == "" || xing_ming == null) { xing_ming = "0"; }

                xue_li = Request.Form["xue_li"];
                if (xue_li == "" || xue_li == null) { xue_li = "0"; }

                xing_bie = Request.Form["xing_bie"];
                if (xing_bie == "" || xing_bie == null) { xing_bie = "0"; }

                you_bian = Request.Form["you_bian"];
                if (you_bian == "" || you_bian == null) { you_bian = "0"; }

                zhi_ye = Request.Form["zhi_ye"];
                if (zhi_ye == "" || zhi_ye == null) { zhi_ye = "0"; }

                shen_fen_zheng = Request.Form["shen_fen_zheng"];
                if (shen_fen_zheng == "" || shen_fen_zheng == null) { shen_fen_zheng = "0"; }

                shou_ru = Request.Form["shou_ru"];
                if (shou_ru == "" || shou_ru == null) { shou_ru = "0"; }

                chu_sheng_nian_yue = Request.Form["chu_sheng_nian_yue"];
                if (chu_sheng_nian_yue == "" || chu_sheng_nian_yue == null) { chu_sheng_nian_yue = "0"; }

                msn = Request.Form["msn"];
                if (msn == "" || msn == null) { msn = "0"; }

                qq = Request.Form["qq"];
                if (qq == "" || qq == null) { qq = "0"; }

                di_zhi = Request.Form["di_zhi"];
                if (di_zhi == "" || di_zhi == null) { di_zhi = "0"; }

                zhu_ye = Request.Form["zhu_ye"];
                if (zhu_ye == "" || zhu_ye == null) { zhu_ye = "0"; }

                qian_ming = Request.Form["qian_ming"];
                if (qian_ming == "" || qian_ming == null) { qian_ming = "0"; }

                // The resume text arrives under the form key "Content", not "jian_li".
                jian_li = Request.Form["Content"];
                if (jian_li == "" || jian_li == null) { jian_li = "0"; }

                cheng_xing = Request.Form["cheng_xing"];
                if (cheng_xing == "" || cheng_xing == null) { cheng_xing = "0"; }

                // The check runs after defaulting, so an empty Content becomes "0" (length 1) and
                // is rejected. Without a referrer, only the alert is returned and no refresh is
                // added.
                if (jian_li.Length < 50)
                {
                    return "<script> alert('简历内容不能少于50个字符(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='" + "0;URL=" + HttpUtility.HtmlAttributeEncode(Request.UrlReferrer.ToString()) + "'>");
                }

                // Each text value passes through zhuan_yi before being placed inside single
                // quotes. All fifteen fields are overwritten together.
                SQLStr = "update [yong_hu] set xing_ming = '" + zhuan_yi(xing_ming) + "',xue_li = '" + zhuan_yi(xue_li) + "',zhi_ye = '" + zhuan_yi(zhi_ye) + "',you_bian = '" + zhuan_yi(you_bian) + "',xing_bie = '" + zhuan_yi(xing_bie) + "',shen_fen_zheng = '" + zhuan_yi(shen_fen_zheng) +  "',shou_ru = '" + zhuan_yi(shou_ru) + "',chu_sheng_nian_yue = '" + zhuan_yi(chu_sheng_nian_yue) + "',msn = '" + zhuan_yi(msn) + "',qq = '" + zhuan_yi(qq) + "',di_zhi = '" + zhuan_yi(di_zhi) + "',zhu_ye = '" + zhuan_yi(zhu_ye) + "',qian_ming = '" + zhuan_yi(qian_ming) + "',jian_li = '" + zhuan_yi(jian_li) + "',cheng_xing = '" + zhuan_yi(cheng_xing) + "' where id = " + this.yong_hu_id;
                yong_hu.OleDbHelper5.ExecuteCmd(SQLStr);
                // Closes the helper's connection after the single update command.
                yong_hu.OleDbHelper5.Close();

                // The referrer URL is attribute-encoded before being placed in the meta refresh.
                return "<script> alert('您的资料已修改(*^__^*)'); </script>" + (Request.UrlReferrer == null ? "" : "<meta http-equiv=refresh content='" + "0;URL=" + HttpUtility.HtmlAttributeEncode(Request.UrlReferrer.ToString()) + "'>");
        }

        // This is reached only by the render branch or an unrecognized action.
        return pageStr;
    }

    /// <summary>
    /// Doubles every single quote so the text can sit inside a quoted SQL literal; for example,
    /// O'Neil becomes O''Neil. A null argument throws, which is why callers default null fields to
    /// "0" first.
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi.Replace("'", "''");
    }

    /// <summary>
    /// Builds a query string starting with "?". It first copies each stored filter whose value is
    /// not "0", skipping the one named by dang_qian_biao_qian, then appends that parameter with
    /// zhi. For example, with zu_jin "2", fen_lei "1" and the others "0", the call ("ye", "3")
    /// yields "?zu_jin=2&amp;fen_lei=1&amp;ye=3". The stored fields are set only by the render
    /// branch, so this must be called after it.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        // The separator starts empty and becomes "&" after the first pair, so the first parameter
        // follows "?" directly.
        string url_biao_zhi = "";
        if (dang_qian_biao_qian != "zu_jin" && this.zu_jin != "0")
        {
            url += url_biao_zhi + "zu_jin=" + this.zu_jin;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && this.fang_xing != "0")
        {
            url += url_biao_zhi + "fang_xing=" + this.fang_xing;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && this.shou_jia != "0")
        {
            url += url_biao_zhi + "shou_jia=" + this.shou_jia;
            url_biao_zhi = "&";
        }
        // The keyword filter uses the query key guan_jian_ci2, the same key the render branch
        // reads.
        if (dang_qian_biao_qian != "guan_jian_ci2" && this.guan_jian_ci != "0")
        {
            url += url_biao_zhi + "guan_jian_ci2=" + this.guan_jian_ci;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian != "fen_lei" && this.fen_lei != "0")
        {
            url += url_biao_zhi + "fen_lei=" + this.fen_lei;
            url_biao_zhi = "&";
        }
        // Only the named parameter receives zhi. With no matching name and all filters "0", the
        // result is just "?".
        if (dang_qian_biao_qian == "ye")
        {
            url += url_biao_zhi + "ye=" + zhi;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url += url_biao_zhi + "zu_jin=" + zhi;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url += url_biao_zhi + "fang_xing=" + zhi;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url += url_biao_zhi + "shou_jia=" + zhi;
            url_biao_zhi = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url += url_biao_zhi + "guan_jian_ci2=" + zhi;
            url_biao_zhi = "&";
        }
        return url;
    }
}
