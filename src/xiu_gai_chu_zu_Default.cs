/*
 * Builds the member back-office page for editing an existing rental listing and saves the edited
 * listing, choosing between the two by the xing_wei query value. Both paths first get the member
 * id from set_or_get_ip_admin, read that member's text file of pending picture uploads, and load
 * the member type from [yong_hu]; if no such member exists they return a redirect script. With no
 * action, the page is assembled from head, body and tail templates plus left and right panels, and
 * its placeholders are filled from site settings, the [zu_fang] record named by xin_xi_id, and the
 * district and metro lookup tables; pending uploads are then discarded. With ti_jiao, posted
 * fields are defaulted and written back to the record, each pending picture adds points and a
 * [zf_tu_pian] row, the listing is cut to five pictures, and the browser is sent to the return
 * URL.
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


public partial class xiu_gai_chu_zu_Default : PublicClass
{
    string _wang_zhan_ming;//网站名
    string _ping_dao_ming;//频道名
    string _yong_hu_id;//用户ID
    string _biao_ti;//标题
    string _shuo_ming;//网站Title说明
    string _xin_xi_id;//传过来的记录ID
    string _fan_hui_url;//编辑后的返回页面

    /// <summary>
    /// File helper used both to read the page templates and to read and empty the per-member
    /// pending-picture text file; every path handed to it is relative and starts with a backslash.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Collects the rendered page on the display path. Because it starts empty, an unrecognised
    /// xing_wei value matches no case in the switch and the method returns an empty string.
    /// </summary>
    private string pageStr = String.Empty;


    /// <summary>
    /// Plain wrappers over the fields above. xiu_gai_chu_zu sets yong_hu_id, xin_xi_id and
    /// fan_hui_url through them, so their last values stay on the instance after a call.
    /// </summary>
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
    public string xin_xi_id
    {
        get { return _xin_xi_id; }
        set { _xin_xi_id = value; }
    }
    public string fan_hui_url
    {
        get { return _fan_hui_url; }
        set { _fan_hui_url = value; }
    }

    //SQL文本值中的单引号转义
    private static string sql_zi_fu(string zhi)
    {
        // Null becomes an empty string instead of failing. Otherwise each single quote is doubled
        // so the value can sit inside a quoted SQL literal, e.g. it's becomes it''s.
        if (zhi == null) { return ""; }
        return zhi.Replace("'", "''");
    }

    //SQL中的数字ID，非数字时取0
    private static string sql_shu_zi(string zhi)
    {
        long shu;
        // Trims the input, parses it as a 64-bit integer and returns the canonical digits, so " 42
        // " gives 42 and +7 gives 7. Null, text such as 12a, or a value beyond the long range all
        // give 0, so the result can always be placed as a bare number in a where clause.
        if (zhi != null && long.TryParse(zhi.Trim(), out shu)) { return shu.ToString(); }
        return "0";
    }


    /// <summary>
    /// Returns one of three things. When the member row is missing it returns an alert plus a meta
    /// refresh to the login page. When xing_wei is empty or absent it returns the full edit page.
    /// After a ti_jiao save it returns an alert plus a meta refresh to the return URL. Any other
    /// xing_wei yields whatever pageStr already holds.
    /// </summary>
    public string xiu_gai_chu_zu()
    {

        string xing_wei = Request.QueryString["xing_wei"];
        // A missing action becomes empty so the switch below takes the display branch.
        if (xing_wei == null) { xing_wei = ""; }

        // Read once per request. The display path uses it to find the directory to clear, and the
        // save path stores its string form as the listing time and the picture time.
        DateTime tuPianTime = System.DateTime.Now;//服务器当前时间
        //**********************************开始得到从游客登录中的htm文件中图片ID数***********************************************
        yong_hu_id = set_or_get_ip_admin("", "get");//用户登录后，游客身份对应的id
        // Folder of the per-member text file, named after the member id with a .txt ending, which
        // holds the comma-separated pending picture entries.
        string filePath = @"\yong_hu\fa_bu_chu_zu\up\gif_ming\";//然后得到本用户的txt
        string fileName = (yong_hu_id) + ".txt";//文件名
        string strGifYHDeng = fo.readOneFile(filePath, fileName);//读出游客登录时tu_pian_shang_chuan.htm中写的图片名
        // Each entry is split on an asterisk later: part 0 is the stored file name and part 1 is
        // the key that names that picture's form fields. The code treats the text 没有读取到数据 or an
        // empty result as "no pending pictures"; in that case words still has one element, so
        // every use is guarded by that same test.
        string[] words = strGifYHDeng.Split(',');
        //**********************************结束得到从游客登录中的htm文件中图片ID数***********************************************

        //**********************************开始权限验证***********************************************
        yong_hu_id = set_or_get_ip_admin("", "get");//用户登录后，游客身份对应的id，所以可以直接按以下sql取用户id

        string yong_hu_lei_xing = "";
        string shi_fou_vip = "";
        // The id goes through sql_shu_zi, so a non-numeric member id queries id 0 and ends in the
        // missing-member branch unless such a row exists.
        string strSQL = "select id,yong_hu_lei_xing,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + sql_shu_zi(yong_hu_id);
        OleDbDataReader myReader = yong_hu.OleDbHelper5.GetDataReader(strSQL);
        // Only the member type and VIP flag are kept. The member type later chooses the left menu
        // file on the display path and the listing category on the save path.
        if (myReader.Read())
        {
            yong_hu_lei_xing = myReader["yong_hu_lei_xing"].ToString();
            shi_fou_vip = myReader["shi_fou_vip"].ToString();
        }
        else//没有此用户名
        {
            // The reader and the connection are closed before the early return, so the failed
            // lookup leaves nothing open. The returned script shows an alert and refreshes to
            // deng_lu, three folder levels up.
            myReader.Close();
            myReader.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 (*^__^*)！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        myReader.Close();
        myReader.Dispose();
        yong_hu.OleDbHelper5.Close();
        //**********************************结束权限验证***********************************************

        //**********************************开始编辑接收***********************************************
        xin_xi_id = Request.QueryString["xin_xi_id"];
        // Both values come from the query string on both paths. xin_xi_id picks the [zu_fang] row
        // to read or update, and fan_hui_url is where the save path redirects.
        fan_hui_url = Request.QueryString["fan_hui_url"];//编辑后的返回页面
        //**********************************结束编辑接收***********************************************

        string biao_ti = "";
        // These locals hold one value per [zu_fang] column. The display path fills them from the
        // record and the save path fills them from the posted form. The biao_ti local declared
        // just above hides the biao_ti property, so every biao_ti use in this method reads and
        // writes the local.
        string xiao_qu_ming = "";
        string xiao_qu_di_zhi = "";
        string xian_id = "";
        string zhen_id = "";
        string shi = "";
        string ting = "";
        string wei = "";
        string chu = "";
        string zu_jin = "";
        string zu_jin_dan_wei = "";
        string fu_zu_fang_shi = "";
        string wu_ye_yong_tu = "";
        string wu_ye_lei_xing = "";
        string di_ji_ceng = "";
        string gong_ji_ceng = "";
        string mian_ji = "";
        string zhuang_xiu = "";
        string chao_xiang = "";
        string shi_yong_mian_ji = "";
        string zui_duan_qi_zu = "";
        string pei_tao_she_shi = "";
        string te_se_wei_zhi = "";
        string xiao_qu = "";
        string she_ji = "";
        string xian_lu = "";
        string zhan_tai = "";
        string zhuang_kuang = "";
        string gong_jiao = "";
        string nei_rong = "";
        string shi_fou_cheng_jiao = "";
        string fa_bu_shi_jian = "";
        string fa_bu_yong_hu_id = "";
        string chu_zu_lei_xing = "";
        string fang_yuan_fen_lei = "";

        switch (xing_wei)
        {
            // Display path: read the templates, fill the placeholders from settings and the
            // record, then clear pending uploads.
            case "":
                //**********************************开始载入模板***********************************************

                //**************************载入头***********************
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");//头部分
                //**************************载入头***********************


                //**************************载入主要内容***********************
                pageStr += fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
                //**************************载入主要内容***********************


                //**************************载入尾***********************
                pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");
                //**************************载入尾***********************

                ping_dao_ming = "会员后台管理";//频道名

                //*******************************开始设置导航上的QQ*********************************
                strSQL = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                // Site settings come from the [guang_li_yuan] row with id 1. The result of Read is
                // not checked, so that row must exist; without it the column reads below throw
                // instead of giving empty text.
                myReader = guang_li_yuan.OleDbHelper2.GetDataReader(strSQL);
                myReader.Read();

                // These replacements run before the left and right panels are inserted. So a
                // placeholder such as {$biao_ti} gets the site name only in the head, body and
                // tail templates, while the same placeholder inside the right panel survives until
                // the record values are put in further down.
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(myReader["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(myReader["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(myReader["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(myReader["dian_hua1"].ToString()));
                // The " - " separator is added even when the column is empty, so an empty second
                // or third phone still shows a lone dash.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(myReader["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(myReader["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(myReader["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(myReader["bie_an"].ToString()));
                // Kept in a variable because it is also the alt and title text of each QQ link
                // below.
                string wang_zhan_mingZQ = huan_yuan_te_shu_fu_hao(myReader["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_mingZQ);//网站名
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(myReader["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(myReader["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(myReader["tong_ji_dai_ma"].ToString()));

                // Each of the three QQ slots becomes a link plus status image for that number on
                // wpa.qq.com, or is removed when its column is empty. &#038; is the HTML character
                // reference for an ampersand inside the href.
                if (myReader["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_mingZQ + "发消息\" title=\"点击这里给" + wang_zhan_mingZQ + "发消息\"></a>");

                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");

                }

                // Same pattern as the first slot, for qq2.
                if (myReader["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_mingZQ + "发消息\" title=\"点击这里给" + wang_zhan_mingZQ + "发消息\"></a>");

                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }

                // Same pattern as the first slot, for qq3.
                if (myReader["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_mingZQ + "发消息\" title=\"点击这里给" + wang_zhan_mingZQ + "发消息\"></a>");

                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                string fu_wu_fan_wei = "";
                // The service-area block gets its div wrapper only when the column has text.
                // {$shuo_ming} below receives the raw column value, which does not go through
                // huan_yuan_te_shu_fu_hao.
                if (myReader["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + myReader["fu_wu_fan_wei"].ToString() + "</div>";
                }

                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", myReader["fu_wu_fan_wei"].ToString());//较长说明

                // Closed here because nothing after this point reads from the settings row.
                myReader.Close();
                myReader.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                //*******************************结束设置导航上的QQ*********************************




                //*****************************************开始载入左边样式*************************************************
                string wen_jian_ming_zuo = "";
                // Member types 1, 2 and 3 each pick a left-menu file. Any other value leaves the
                // name empty, and readOneFile is then called with an empty file name in the zuo
                // folder.
                switch (yong_hu_lei_xing)
                {

                    case "1":
                        //当前是业主样式
                        wen_jian_ming_zuo = "ye_zhu_zuo.html";
                        break;
                    case "2":
                        //当前是经纪人样式
                        wen_jian_ming_zuo = "jjr_zuo.html";
                        break;
                    case "3":
                        //当前是中介样式
                        wen_jian_ming_zuo = "zhong_jie_zuo.html";
                        break;
                }

                //载入样式
                wen_jian_ming_zuo = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", wen_jian_ming_zuo);
                // The left panel goes in after the site-wide replacements. Any of those site
                // placeholders inside it stay literal unless they are replaced again further down.
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", wen_jian_ming_zuo);
                //*****************************************结束载入左边样式*************************************************




                //*****************************************开始载入右边样式*************************************************
                //载入样式
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile(@"\mo_ban\yong_hu\you\", "xiu_gai_chu_zu.html"));

                // Wraps the 发布出租 link text in strong, matching on the text and the closing anchor.
                // If that menu text changes in the templates, this replacement no longer finds
                // anything.
                pageStr = pageStr.Replace(">发布出租</a>", "><strong>发布出租</strong></a>");
                //*****************************************结束载入右边样式*************************************************


                //*****************************显示一开始的内容用来编辑*********************************
                //***********************************开始从数据库读出数据***********************************************
                strSQL = "select biao_ti,xiao_qu_ming,xiao_qu_di_zhi,xian_id,zhen_id,shi,ting,wei,chu,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,wu_ye_yong_tu,wu_ye_lei_xing,di_ji_ceng,gong_ji_ceng,mian_ji,zhuang_xiu,chao_xiang,shi_yong_mian_ji,zui_duan_qi_zu,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,xian_lu,zhan_tai,zhuang_kuang,gong_jiao,nei_rong,shi_fou_cheng_jiao,fa_bu_shi_jian,fa_bu_yong_hu_id,chu_zu_lei_xing,fang_yuan_fen_lei from [zu_fang] where id = " + sql_shu_zi(xin_xi_id);
                // sql_shu_zi turns a missing or non-numeric xin_xi_id into 0. As with the settings
                // row, Read is not checked, so a missing record makes the column reads below
                // throw.
                myReader = zu_fang.OleDbHelper7.GetDataReader(strSQL);
                myReader.Read();

                // Every column goes through huan_yuan_te_shu_fu_hao before use. The comma lists of
                // the multi-choice columns are split only after this conversion.
                biao_ti = huan_yuan_te_shu_fu_hao(myReader["biao_ti"].ToString());
                xiao_qu_ming = huan_yuan_te_shu_fu_hao(myReader["xiao_qu_ming"].ToString());
                xiao_qu_di_zhi = huan_yuan_te_shu_fu_hao(myReader["xiao_qu_di_zhi"].ToString());
                xian_id = huan_yuan_te_shu_fu_hao(myReader["xian_id"].ToString());
                zhen_id = huan_yuan_te_shu_fu_hao(myReader["zhen_id"].ToString());
                shi = huan_yuan_te_shu_fu_hao(myReader["shi"].ToString());
                ting = huan_yuan_te_shu_fu_hao(myReader["ting"].ToString());
                wei = huan_yuan_te_shu_fu_hao(myReader["wei"].ToString());
                chu = huan_yuan_te_shu_fu_hao(myReader["chu"].ToString());
                zu_jin = huan_yuan_te_shu_fu_hao(myReader["zu_jin"].ToString());
                zu_jin_dan_wei = huan_yuan_te_shu_fu_hao(myReader["zu_jin_dan_wei"].ToString());
                fu_zu_fang_shi = huan_yuan_te_shu_fu_hao(myReader["fu_zu_fang_shi"].ToString());
                wu_ye_yong_tu = huan_yuan_te_shu_fu_hao(myReader["wu_ye_yong_tu"].ToString());
                wu_ye_lei_xing = huan_yuan_te_shu_fu_hao(myReader["wu_ye_lei_xing"].ToString());
                di_ji_ceng = huan_yuan_te_shu_fu_hao(myReader["di_ji_ceng"].ToString());
                gong_ji_ceng = huan_yuan_te_shu_fu_hao(myReader["gong_ji_ceng"].ToString());
                mian_ji = huan_yuan_te_shu_fu_hao(myReader["mian_ji"].ToString());
                zhuang_xiu = huan_yuan_te_shu_fu_hao(myReader["zhuang_xiu"].ToString());
                chao_xiang = huan_yuan_te_shu_fu_hao(myReader["chao_xiang"].ToString());
                shi_yong_mian_ji = huan_yuan_te_shu_fu_hao(myReader["shi_yong_mian_ji"].ToString());
                zui_duan_qi_zu = huan_yuan_te_shu_fu_hao(myReader["zui_duan_qi_zu"].ToString());
                pei_tao_she_shi = huan_yuan_te_shu_fu_hao(myReader["pei_tao_she_shi"].ToString());
                te_se_wei_zhi = huan_yuan_te_shu_fu_hao(myReader["te_se_wei_zhi"].ToString());
                xiao_qu = huan_yuan_te_shu_fu_hao(myReader["xiao_qu"].ToString());
                she_ji = huan_yuan_te_shu_fu_hao(myReader["she_ji"].ToString());
                xian_lu = huan_yuan_te_shu_fu_hao(myReader["xian_lu"].ToString());
                zhan_tai = huan_yuan_te_shu_fu_hao(myReader["zhan_tai"].ToString());
                zhuang_kuang = huan_yuan_te_shu_fu_hao(myReader["zhuang_kuang"].ToString());
                gong_jiao = huan_yuan_te_shu_fu_hao(myReader["gong_jiao"].ToString());
                nei_rong = huan_yuan_te_shu_fu_hao(myReader["nei_rong"].ToString());
                shi_fou_cheng_jiao = huan_yuan_te_shu_fu_hao(myReader["shi_fou_cheng_jiao"].ToString());
                fa_bu_shi_jian = huan_yuan_te_shu_fu_hao(myReader["fa_bu_shi_jian"].ToString());
                fa_bu_yong_hu_id = huan_yuan_te_shu_fu_hao(myReader["fa_bu_yong_hu_id"].ToString());
                chu_zu_lei_xing = huan_yuan_te_shu_fu_hao(myReader["chu_zu_lei_xing"].ToString());
                fang_yuan_fen_lei = huan_yuan_te_shu_fu_hao(myReader["fang_yuan_fen_lei"].ToString());

                myReader.Close();
                myReader.Dispose();
                zu_fang.OleDbHelper7.Close();
                //***********************************结束从数据库读出数据***********************************************

                pageStr = pageStr.Replace("{$biao_ti}", HttpUtility.HtmlEncode(biao_ti));
                // Title, estate name, address and bus text are HTML-encoded before going into the
                // form. The numeric fields and nei_rong are inserted exactly as
                // huan_yuan_te_shu_fu_hao returned them. The {$biao_ti} replacement just above
                // reaches only the right panel, because the earlier one already used up the
                // occurrences in the outer templates.
                pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
                pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", HttpUtility.HtmlEncode(xiao_qu_di_zhi));
                pageStr = pageStr.Replace("{$zu_jin}", zu_jin);
                pageStr = pageStr.Replace("{$di_ji_ceng}", di_ji_ceng);
                pageStr = pageStr.Replace("{$gong_ji_ceng}", gong_ji_ceng);
                pageStr = pageStr.Replace("{$mian_ji}", mian_ji);
                pageStr = pageStr.Replace("{$shi_yong_mian_ji}", shi_yong_mian_ji);
                pageStr = pageStr.Replace("{$gong_jiao}", HttpUtility.HtmlEncode(gong_jiao));
                pageStr = pageStr.Replace("{$nei_rong}", nei_rong);



                // xin_xi_id is inserted as it arrived in the query string, not as the number
                // sql_shu_zi makes of it. fan_hui_url is HTML-encoded.
                pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);//记录id
                pageStr = pageStr.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));//编辑后的返回页面


                //*******下拉菜单联动select*********
                string xian_cai_dan_biao = "";
                // Builds the top-level district select. Rows of [qu_yu] whose shang_ji_qu_yu_id is
                // 0 become options, after an empty 请选择 option, and changing the select calls
                // rxian_id.
                xian_cai_dan_biao = "<select name=\"xian_id\" id=\"xian_id\" style=\"width:88px;margin:0 0 0 0;\" onchange=\"rxian_id(this);\">";
                xian_cai_dan_biao += "<option value=\"\">请选择</option>";//这是默认选择项

                strSQL = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";//0为第一级
                OleDbDataReader myReader3;
                myReader3 = qu_yu.OleDbHelper4.GetDataReader(strSQL);
                while (myReader3.Read())
                {
                    // The comparison uses the text forms, so the stored xian_id must match the id
                    // text exactly: 5 matches 5, but 05 does not, and a record with no match shows
                    // 请选择.
                    if (myReader3["id"].ToString() == xian_id)
                    {
                        xian_cai_dan_biao = xian_cai_dan_biao + "<option value=\"" + myReader3["id"].ToString() + "\" selected=\"selected\">" + myReader3["qu_yu_ming"].ToString() + "</option>";
                    }
                    else
                    {
                        xian_cai_dan_biao = xian_cai_dan_biao + "<option value=\"" + myReader3["id"].ToString() + "\">" + myReader3["qu_yu_ming"].ToString() + "</option>";
                    }
                }
                // The reader and the connection are closed before the closing tag is appended and
                // the next lookup opens.
                myReader3.Close();
                myReader3.Dispose();
                qu_yu.OleDbHelper4.Close();//关闭连接
                xian_cai_dan_biao += "</select>";
                pageStr = pageStr.Replace("{$xian_cai_dan}", xian_cai_dan_biao);



                //*******下拉菜单联动select．轨道交通*********
                string di_tie_xian_lu_cai_dan_biao = "";
                // Same construction for the metro-line select from [di_tie]. The option whose id
                // text equals the stored xian_lu is selected, and changing it calls rxian_lu.
                di_tie_xian_lu_cai_dan_biao = "<select name=\"xian_lu\" id=\"xian_lu\" style=\"width:88px;margin:0 0 0 0;\" onchange=\"rxian_lu(this);\">";
                di_tie_xian_lu_cai_dan_biao += "<option value=\"\">请选择</option>";//这是默认选择项

                strSQL = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";//0为第一级
                OleDbDataReader myReader5;
                myReader5 = di_tie.OleDbHelper11.GetDataReader(strSQL);
                while (myReader5.Read())
                {
                    if (myReader5["id"].ToString() == xian_lu)
                    {
                        di_tie_xian_lu_cai_dan_biao = di_tie_xian_lu_cai_dan_biao + "<option value=\"" + myReader5["id"].ToString() + "\" selected=\"selected\">" + myReader5["qu_yu_ming"].ToString() + "</option>";
                    }
                    else
                    {
                        di_tie_xian_lu_cai_dan_biao = di_tie_xian_lu_cai_dan_biao + "<option value=\"" + myReader5["id"].ToString() + "\">" + myReader5["qu_yu_ming"].ToString() + "</option>";
                    }
                }
                myReader5.Close();
                myReader5.Dispose();
                di_tie.OleDbHelper11.Close();//关闭连接
                di_tie_xian_lu_cai_dan_biao += "</select>";
                pageStr = pageStr.Replace("{$di_tie_xian_lu_cai_dan}", di_tie_xian_lu_cai_dan_biao);

                //本级选择*************
                string[] strChuZuLeiXing = { "整租房", "合租房" };//注意数组下标不能为负数
                // Radio placeholders are numbered from 1. A stored 合租房 matches index 1, so
                // {$chu_zu_lei_xing2} becomes checked and {$chu_zu_lei_xing1} is cleared. A value
                // that matches neither leaves both unchecked.
                for (int k = 0; k < strChuZuLeiXing.Length; k++)
                {
                    if (strChuZuLeiXing[k].Trim() == chu_zu_lei_xing.Trim())
                    {

                        pageStr = pageStr.Replace("{$chu_zu_lei_xing" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$chu_zu_lei_xing" + (k + 1) + "}", "");

                    }
                }


                //几室        
                for (int k = 0; k < 25; k++)
                {
                    // Placeholders {$shi0} to {$shi24} are each either marked selected or cleared,
                    // so a stored 3 selects {$shi3}. The closing brace in the pattern keeps
                    // {$shi1} from matching inside {$shi10}. A stored value outside 0 to 24 leaves
                    // every option unselected.
                    if (k.ToString() == shi)
                    {
                        pageStr = pageStr.Replace("{$shi" + k + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$shi" + k + "}", "");
                    }

                }

                //几厅        
                for (int k = 0; k < 11; k++)
                {
                    // Same scheme for halls, placeholders 0 to 10.
                    if (k.ToString() == ting)
                    {
                        pageStr = pageStr.Replace("{$ting" + k + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$ting" + k + "}", "");
                    }

                }

                //几卫间        
                for (int k = 0; k < 6; k++)
                {
                    // Same scheme for bathrooms, placeholders 0 to 5.
                    if (k.ToString() == wei)
                    {
                        pageStr = pageStr.Replace("{$wei" + k + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wei" + k + "}", "");
                    }

                }

                //几厨        
                for (int k = 0; k < 6; k++)
                {
                    // Same scheme for kitchens, placeholders 0 to 5.
                    if (k.ToString() == chu)
                    {
                        pageStr = pageStr.Replace("{$chu" + k + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$chu" + k + "}", "");
                    }

                }

                //租金单位
                for (int k = 0; k < 6; k++)
                {
                    // The rent unit is stored as a number from 0 to 5 and matched the same way.
                    // The save path defaults it to 1, so a record saved with no unit shows
                    // {$zu_jin_dan_wei1} selected.
                    if (k.ToString() == zu_jin_dan_wei)
                    {
                        pageStr = pageStr.Replace("{$zu_jin_dan_wei" + k + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$zu_jin_dan_wei" + k + "}", "");
                    }

                }
                //出租时的付租方式
                string[] strFuFanFangShi = { "付三押一", "付六押一", "付一押一", "付二押二", "面议" };//注意数组下标不能为负数
                // Text choices are compared after trimming both sides, and the matching index plus
                // one names the placeholder. So 付一押一 at index 2 fills {$fu_zu_fang_shi3}, and the
                // save path's default 面议 fills {$fu_zu_fang_shi5}.
                for (int k = 0; k < strFuFanFangShi.Length; k++)
                {
                    if (strFuFanFangShi[k].Trim() == fu_zu_fang_shi.Trim())
                    {

                        pageStr = pageStr.Replace("{$fu_zu_fang_shi" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$fu_zu_fang_shi" + (k + 1) + "}", "");

                    }
                }
                //出租时的租房时间
                string[] strZuiDuanQiZu = { "1", "70", "15", "30", "60", "120", "180", "360" };//注意数组下标不能为负数
                // Minimum-lease values are compared as text in the order of the array, not in
                // numeric order. A stored 70 is index 1 and fills {$zui_duan_qi_zu2}, while 15 is
                // index 2 and fills {$zui_duan_qi_zu3}; the save default 1 fills
                // {$zui_duan_qi_zu1}.
                for (int k = 0; k < strZuiDuanQiZu.Length; k++)
                {
                    if (strZuiDuanQiZu[k].Trim() == zui_duan_qi_zu.Trim())
                    {

                        pageStr = pageStr.Replace("{$zui_duan_qi_zu" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$zui_duan_qi_zu" + (k + 1) + "}", "");

                    }
                }

                //物业用途
                string[] strWuYeYongTu = { "住宅", "商业", "商住两用", "写字楼", "商铺", "别墅", "厂房", "仓库", "其他" };//注意数组下标不能为负数
                // Property use is matched by text, and the placeholder number is the index plus
                // one: 写字楼 at index 3 fills {$wu_ye_yong_tu4}. The save default 0 matches none, so
                // nothing is selected.
                for (int k = 0; k < strWuYeYongTu.Length; k++)
                {
                    if (strWuYeYongTu[k].Trim() == wu_ye_yong_tu.Trim())
                    {

                        pageStr = pageStr.Replace("{$wu_ye_yong_tu" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$wu_ye_yong_tu" + (k + 1) + "}", "");

                    }
                }


                //物业类型
                string[] strWuYeLeiXing = { "多层", "小高层", "高层", "平层", "错层", "跃层", "复式", "联排", "独栋", "其他" };//注意数组下标不能为负数
                // Property type is matched the same way: 高层 at index 2 fills {$wu_ye_lei_xing3}.
                for (int k = 0; k < strWuYeLeiXing.Length; k++)
                {
                    if (strWuYeLeiXing[k].Trim() == wu_ye_lei_xing.Trim())
                    {

                        pageStr = pageStr.Replace("{$wu_ye_lei_xing" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$wu_ye_lei_xing" + (k + 1) + "}", "");

                    }
                }

                //装修
                string[] strZhuangXiu = { "毛坯", "简单装修", "中等装修", "豪华装修", "精装修" };//注意数组下标不能为负数
                // Decoration level is matched the same way: 精装修 at index 4 fills {$zhuang_xiu5}.
                for (int k = 0; k < strZhuangXiu.Length; k++)
                {
                    if (strZhuangXiu[k].Trim() == zhuang_xiu.Trim())
                    {

                        pageStr = pageStr.Replace("{$zhuang_xiu" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$zhuang_xiu" + (k + 1) + "}", "");

                    }
                }

                //朝向
                string[] strChaoXiang = { "南方", "南北", "东南", "西南", "东方", "北方", "西方", "东北", "西北", "东西" };//注意数组下标不能为负数
                // Orientation is matched the same way: 东西 at index 9 fills {$chao_xiang10}.
                for (int k = 0; k < strChaoXiang.Length; k++)
                {
                    if (strChaoXiang[k].Trim() == chao_xiang.Trim())
                    {

                        pageStr = pageStr.Replace("{$chao_xiang" + (k + 1) + "}", "selected=\"selected\"");//+(k+1)表示数据库中储存的值

                    }
                    else//不符合条件
                    {

                        pageStr = pageStr.Replace("{$chao_xiang" + (k + 1) + "}", "");

                    }
                }

                //配套设施
                string[] pei_tao_she_shi_1 = { "水电", "煤气/天然气", "有线电视", "宽带", "电话", "彩电", "洗衣机", "冰箱", "空调", "热水淋浴器", "家具", "厨卫合用", "防盗门", "汽车库/位", "花园", "游泳池" };//注意数组下标不能为负数
                // The stored facilities value is a comma list. Each name found anywhere in that
                // list checks the box numbered by its index plus one. For example 水电,0,0,宽带 checks
                // {$pei_tao_she_shi1} and {$pei_tao_she_shi4}, and the 0 entries match no name.
                string[] pei_tao_she_shi_1he = pei_tao_she_shi.Split(',');
                for (int k = 0; k < pei_tao_she_shi_1.Length; k++)
                {
                    for (int h = 0; h < pei_tao_she_shi_1he.Length; h++)
                    {
                        if (pei_tao_she_shi_1[k].Trim() == pei_tao_she_shi_1he[h].Trim())
                        {
                            // Once a placeholder is replaced it is gone from the page, so a name
                            // listed twice has no further effect.
                            pageStr = pageStr.Replace("{$pei_tao_she_shi" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值
                        }
                    }
                    // Clears the placeholder when no entry matched. After a match this call finds
                    // nothing left to replace.
                    pageStr = pageStr.Replace("{$pei_tao_she_shi" + (k + 1) + "}", "");//没找到是空 
                }

                //房源特色
                string[] te_se_wei_zhi_1 = { "名校住宅", "公园景观", "浦江丽景", "地铁沿线" };//注意数组下标不能为负数
                // Same checkbox scheme for the four location features.
                string[] te_se_wei_zhi_1he = te_se_wei_zhi.Split(',');
                for (int k = 0; k < te_se_wei_zhi_1.Length; k++)
                {
                    for (int h = 0; h < te_se_wei_zhi_1he.Length; h++)
                    {
                        if (te_se_wei_zhi_1[k].Trim() == te_se_wei_zhi_1he[h].Trim())
                        {
                            pageStr = pageStr.Replace("{$te_se_wei_zhi" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值
                        }
                    }
                    pageStr = pageStr.Replace("{$te_se_wei_zhi" + (k + 1) + "}", "");//没找到是空 
                }

                //小区特色
                string[] xiao_qu_1 = { "游泳会所", "配套齐全", "潜力楼盘", "国际社区" };//注意数组下标不能为负数
                // Same checkbox scheme for the four estate features.
                string[] xiao_qu_1he = xiao_qu.Split(',');
                for (int k = 0; k < xiao_qu_1.Length; k++)
                {
                    for (int h = 0; h < xiao_qu_1he.Length; h++)
                    {
                        if (xiao_qu_1[k].Trim() == xiao_qu_1he[h].Trim())
                        {
                            pageStr = pageStr.Replace("{$xiao_qu" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值
                        }
                    }
                    pageStr = pageStr.Replace("{$xiao_qu" + (k + 1) + "}", "");//没找到是空 
                }


                //设计运用
                string[] she_ji_1 = { "复式精选", "视野开阔", "南北通透" };//注意数组下标不能为负数
                // Same checkbox scheme for the three design features.
                string[] she_ji_1he = she_ji.Split(',');
                for (int k = 0; k < she_ji_1.Length; k++)
                {
                    for (int h = 0; h < she_ji_1he.Length; h++)
                    {
                        if (she_ji_1[k].Trim() == she_ji_1he[h].Trim())
                        {
                            pageStr = pageStr.Replace("{$she_ji" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值
                        }
                    }
                    pageStr = pageStr.Replace("{$she_ji" + (k + 1) + "}", "");//没找到是空 
                }

                //在售情况
                string[] zhuang_kuang_1 = { "绿化率高", "房东急售", "独家委托" };//注意数组下标不能为负数
                // Same checkbox scheme for the three status features.
                string[] zhuang_kuang_1he = zhuang_kuang.Split(',');
                for (int k = 0; k < zhuang_kuang_1.Length; k++)
                {
                    for (int h = 0; h < zhuang_kuang_1he.Length; h++)
                    {
                        if (zhuang_kuang_1[k].Trim() == zhuang_kuang_1he[h].Trim())
                        {
                            pageStr = pageStr.Replace("{$zhuang_kuang" + (k + 1) + "}", "checked=\"true\"");//+(k+1)表示数据库中储存的值
                        }
                    }
                    pageStr = pageStr.Replace("{$zhuang_kuang" + (k + 1) + "}", "");//没找到是空 
                }



                // The directory is derived from the current time through shi_jian_mu_lu. Because
                // the replacement is a verbatim string, each forward slash becomes two
                // backslashes: a result of a/b/ ends the path in a\\b\\.
                string filePath1 = @"\zf\tu_pian" + shi_jian_mu_lu(tuPianTime.ToString()).Replace(@"/", @"\\");//随意取一个删除时的时间，让其可以定位到相应的目录
                // Opening the edit page throws away pictures still pending from an earlier upload.
                // For each entry, its file name (part 0, before the asterisk) under that directory
                // is passed to FileDel.
                if (strGifYHDeng != "没有读取到数据" && strGifYHDeng != "")
                {
                    for (int k = 0; k < words.Length; k++)
                    {
                        FileDel(filePath1 + words[k].Split('*')[0]);//前台图片

                    }
                }
                // The pending list is emptied whether or not anything was deleted, so a save from
                // this page only sees pictures uploaded after the page was shown.
                fo.writeOneFile(filePath, fileName, "");//*删除文件的txt，不管怎样为了其它操作要删除

                //************ 开始判断是否调转到审核成功提醒惹什么审核状态*****************
                string shi_fou_shang_jia_qie = "";
                // A record with status 3 shows the 3 option checked and 0 disabled. Any other
                // status shows 0 checked and 3 disabled. Browsers do not submit disabled inputs,
                // so the save normally posts the status already shown as checked.
                if (shi_fou_cheng_jiao == @"3")
                {
                    shi_fou_shang_jia_qie = "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\" checked=\"true\">待上架";
                    shi_fou_shang_jia_qie += "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"0\"  disabled=\"true\">上架";
                }
                else
                {
                    shi_fou_shang_jia_qie = "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\" disabled=\"true\">待上架";
                    shi_fou_shang_jia_qie += "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"0\" checked=\"true\">上架";
                }
                pageStr = pageStr.Replace("{$shi_fou_shang_jia_biao_qian}", shi_fou_shang_jia_qie);
                //************ 结束判断是否调转到审核成功提醒惹什么审核状态*****************


                //************ 下面3个是初始化相关 标签模板*****************
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");//替换文字标签行类容
                // Link rows are emptied, the search block comes from re_men_sou_suo with an empty
                // first argument and 5, and the top navigation comes from ding_bu_dao_hang. These
                // run last so that placeholders from every inserted template are covered.
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                //*******导航*******
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                //*******结束导航*******
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);//当前域名
                //************ 上面3个是初始化相关 标签模板 结束*****************
                //**********************************结束载入模板***********************************************


                break;
            // Save path: every field is read from the posted form, and an absent or empty value is
            // replaced by a text default, mostly 0, before the record is updated.
            case "ti_jiao"://上传信息，交给数据处理
                           //**************开始接收表单提交的数据（文字部分）****************

                biao_ti = Request.Form["biao_ti"];
                // Defaults are strings, so an empty title is stored as the text 0.
                if (biao_ti == "" || biao_ti == null)
                {
                    biao_ti = "0";
                }
                xiao_qu_ming = Request.Form["xiao_qu_ming"];
                if (xiao_qu_ming == "" || xiao_qu_ming == null)
                {
                    xiao_qu_ming = "0";
                }
                xiao_qu_di_zhi = Request.Form["xiao_qu_di_zhi"];
                if (xiao_qu_di_zhi == "" || xiao_qu_di_zhi == null)
                {
                    xiao_qu_di_zhi = "0";
                }
                xian_id = Request.Form["xian_id"];
                if (xian_id == "" || xian_id == null)
                {
                    xian_id = "0";
                }
                zhen_id = Request.Form["zhen_id"];
                if (zhen_id == "" || zhen_id == null)
                {
                    zhen_id = "0";
                }
                shi = Request.Form["shi"];
                if (shi == "" || shi == null)
                {
                    shi = "0";
                }
                ting = Request.Form["ting"];
                if (ting == "" || ting == null)
                {
                    ting = "0";
                }
                wei = Request.Form["wei"];
                if (wei == "" || wei == null)
                {
                    wei = "0";
                }
                chu = Request.Form["chu"];
                if (chu == "" || chu == null)
                {
                    chu = "0";
                }
                zu_jin = Request.Form["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }
                zu_jin_dan_wei = Request.Form["zu_jin_dan_wei"];
                if (zu_jin_dan_wei == "" || zu_jin_dan_wei == null)
                {
                    // The rent unit defaults to 1, not 0.
                    zu_jin_dan_wei = "1";
                }
                fu_zu_fang_shi = Request.Form["fu_zu_fang_shi"];
                if (fu_zu_fang_shi == "" || fu_zu_fang_shi == null)
                {
                    // The payment method defaults to 面议, which is one of the choices the display
                    // path matches.
                    fu_zu_fang_shi = "面议";
                }

                wu_ye_yong_tu = Request.Form["wu_ye_yong_tu"];
                if (wu_ye_yong_tu == "" || wu_ye_yong_tu == null)
                {
                    wu_ye_yong_tu = "0";
                }
                wu_ye_lei_xing = Request.Form["wu_ye_lei_xing"];
                if (wu_ye_lei_xing == "" || wu_ye_lei_xing == null)
                {
                    wu_ye_lei_xing = "0";
                }
                di_ji_ceng = Request.Form["di_ji_ceng"];
                // Floor and total floors also treat a posted 0 as missing and store 1 instead.
                if (di_ji_ceng == "" || di_ji_ceng == "0" || di_ji_ceng == null)
                {
                    di_ji_ceng = "1";
                }

                gong_ji_ceng = Request.Form["gong_ji_ceng"];
                if (gong_ji_ceng == "" || gong_ji_ceng == "0" || gong_ji_ceng == null)
                {
                    gong_ji_ceng = "1";
                }
                mian_ji = Request.Form["mian_ji"];
                if (mian_ji == "" || mian_ji == null)
                {
                    mian_ji = "0";
                }
                zhuang_xiu = Request.Form["zhuang_xiu"];
                if (zhuang_xiu == "" || zhuang_xiu == null)
                {
                    zhuang_xiu = "0";
                }
                chao_xiang = Request.Form["chao_xiang"];
                if (chao_xiang == "" || chao_xiang == null)
                {
                    chao_xiang = "0";
                }
                shi_yong_mian_ji = Request.Form["shi_yong_mian_ji"];
                if (shi_yong_mian_ji == "" || shi_yong_mian_ji == null)
                {
                    shi_yong_mian_ji = "0";
                }
                zui_duan_qi_zu = Request.Form["zui_duan_qi_zu"];
                if (zui_duan_qi_zu == "" || zui_duan_qi_zu == null)
                {
                    // Minimum lease defaults to 1, the first choice matched on the display path.
                    zui_duan_qi_zu = "1";
                }


                // Each unchecked facility box is absent from the post and becomes 0. So unless a
                // posted value itself contains a comma, the joined value has 16 comma-separated
                // parts in box order, e.g. 水电,0,0,宽带,0,… for boxes 1 and 4. The display path
                // matches only names, not positions.
                string pei_tao_she_shi1 = Request.Form["pei_tao_she_shi1"];
                if (pei_tao_she_shi1 == "" || pei_tao_she_shi1 == null)
                {
                    pei_tao_she_shi1 = "0";
                }
                string pei_tao_she_shi2 = Request.Form["pei_tao_she_shi2"];
                if (pei_tao_she_shi2 == "" || pei_tao_she_shi2 == null)
                {
                    pei_tao_she_shi2 = "0";
                }
                string pei_tao_she_shi3 = Request.Form["pei_tao_she_shi3"];
                if (pei_tao_she_shi3 == "" || pei_tao_she_shi3 == null)
                {
                    pei_tao_she_shi3 = "0";
                }
                string pei_tao_she_shi4 = Request.Form["pei_tao_she_shi4"];
                if (pei_tao_she_shi4 == "" || pei_tao_she_shi4 == null)
                {
                    pei_tao_she_shi4 = "0";
                }
                string pei_tao_she_shi5 = Request.Form["pei_tao_she_shi5"];
                if (pei_tao_she_shi5 == "" || pei_tao_she_shi5 == null)
                {
                    pei_tao_she_shi5 = "0";
                }
                string pei_tao_she_shi6 = Request.Form["pei_tao_she_shi6"];
                if (pei_tao_she_shi6 == "" || pei_tao_she_shi6 == null)
                {
                    pei_tao_she_shi6 = "0";
                }
                string pei_tao_she_shi7 = Request.Form["pei_tao_she_shi7"];
                if (pei_tao_she_shi7 == "" || pei_tao_she_shi7 == null)
                {
                    pei_tao_she_shi7 = "0";
                }
                string pei_tao_she_shi8 = Request.Form["pei_tao_she_shi8"];
                if (pei_tao_she_shi8 == "" || pei_tao_she_shi8 == null)
                {
                    pei_tao_she_shi8 = "0";
                }
                string pei_tao_she_shi9 = Request.Form["pei_tao_she_shi9"];
                if (pei_tao_she_shi9 == "" || pei_tao_she_shi9 == null)
                {
                    pei_tao_she_shi9 = "0";
                }
                string pei_tao_she_shi10 = Request.Form["pei_tao_she_shi10"];
                if (pei_tao_she_shi10 == "" || pei_tao_she_shi10 == null)
                {
                    pei_tao_she_shi10 = "0";
                }
                string pei_tao_she_shi11 = Request.Form["pei_tao_she_shi11"];
                if (pei_tao_she_shi11 == "" || pei_tao_she_shi11 == null)
                {
                    pei_tao_she_shi11 = "0";
                }
                string pei_tao_she_shi12 = Request.Form["pei_tao_she_shi12"];
                if (pei_tao_she_shi12 == "" || pei_tao_she_shi12 == null)
                {
                    pei_tao_she_shi12 = "0";
                }
                string pei_tao_she_shi13 = Request.Form["pei_tao_she_shi13"];
                if (pei_tao_she_shi13 == "" || pei_tao_she_shi13 == null)
                {
                    pei_tao_she_shi13 = "0";
                }
                string pei_tao_she_shi14 = Request.Form["pei_tao_she_shi14"];
                if (pei_tao_she_shi14 == "" || pei_tao_she_shi14 == null)
                {
                    pei_tao_she_shi14 = "0";
                }
                string pei_tao_she_shi15 = Request.Form["pei_tao_she_shi15"];
                if (pei_tao_she_shi15 == "" || pei_tao_she_shi15 == null)
                {
                    pei_tao_she_shi15 = "0";
                }
                string pei_tao_she_shi16 = Request.Form["pei_tao_she_shi16"];
                if (pei_tao_she_shi16 == "" || pei_tao_she_shi16 == null)
                {
                    pei_tao_she_shi16 = "0";
                }
                pei_tao_she_shi = pei_tao_she_shi1 + "," + pei_tao_she_shi2 + "," + pei_tao_she_shi3 + "," + pei_tao_she_shi4 + "," + pei_tao_she_shi5 + "," + pei_tao_she_shi6 + "," + pei_tao_she_shi7 + "," + pei_tao_she_shi8 + "," + pei_tao_she_shi9 + "," + pei_tao_she_shi10 + "," + pei_tao_she_shi11 + "," + pei_tao_she_shi12 + "," + pei_tao_she_shi13 + "," + pei_tao_she_shi14 + "," + pei_tao_she_shi15 + "," + pei_tao_she_shi16;


                // Same pattern: the four location boxes are joined into four parts.
                string te_se_wei_zhi1 = Request.Form["te_se_wei_zhi1"];
                if (te_se_wei_zhi1 == "" || te_se_wei_zhi1 == null)
                {
                    te_se_wei_zhi1 = "0";
                }
                string te_se_wei_zhi2 = Request.Form["te_se_wei_zhi2"];
                if (te_se_wei_zhi2 == "" || te_se_wei_zhi2 == null)
                {
                    te_se_wei_zhi2 = "0";
                }
                string te_se_wei_zhi3 = Request.Form["te_se_wei_zhi3"];
                if (te_se_wei_zhi3 == "" || te_se_wei_zhi3 == null)
                {
                    te_se_wei_zhi3 = "0";
                }
                string te_se_wei_zhi4 = Request.Form["te_se_wei_zhi4"];
                if (te_se_wei_zhi4 == "" || te_se_wei_zhi4 == null)
                {
                    te_se_wei_zhi4 = "0";
                }
                te_se_wei_zhi = te_se_wei_zhi1 + "," + te_se_wei_zhi2 + "," + te_se_wei_zhi3 + "," + te_se_wei_zhi4;


                // Same pattern: the four estate boxes are joined into four parts.
                string xiao_qu1 = Request.Form["xiao_qu1"];
                if (xiao_qu1 == "" || xiao_qu1 == null)
                {
                    xiao_qu1 = "0";
                }
                string xiao_qu2 = Request.Form["xiao_qu2"];
                if (xiao_qu2 == "" || xiao_qu2 == null)
                {
                    xiao_qu2 = "0";
                }
                string xiao_qu3 = Request.Form["xiao_qu3"];
                if (xiao_qu3 == "" || xiao_qu3 == null)
                {
                    xiao_qu3 = "0";
                }
                string xiao_qu4 = Request.Form["xiao_qu4"];
                if (xiao_qu4 == "" || xiao_qu4 == null)
                {
                    xiao_qu4 = "0";
                }
                xiao_qu = xiao_qu1 + "," + xiao_qu2 + "," + xiao_qu3 + "," + xiao_qu4;


                // Same pattern: the three design boxes are joined into three parts.
                string she_ji1 = Request.Form["she_ji1"];
                if (she_ji1 == "" || she_ji1 == null)
                {
                    she_ji1 = "0";
                }
                string she_ji2 = Request.Form["she_ji2"];
                if (she_ji2 == "" || she_ji2 == null)
                {
                    she_ji2 = "0";
                }
                string she_ji3 = Request.Form["she_ji3"];
                if (she_ji3 == "" || she_ji3 == null)
                {
                    she_ji3 = "0";
                }
                she_ji = she_ji1 + "," + she_ji2 + "," + she_ji3;

                // xian_lu and zhan_tai are single values from the metro selects, not checkbox
                // lists.
                xian_lu = Request.Form["xian_lu"];
                if (xian_lu == "" || xian_lu == null)
                {
                    xian_lu = "0";
                }
                zhan_tai = Request.Form["zhan_tai"];
                if (zhan_tai == "" || zhan_tai == null)
                {
                    zhan_tai = "0";
                }
                // Same pattern: the three status boxes are joined into three parts.
                string zhuang_kuang1 = Request.Form["zhuang_kuang1"];
                if (zhuang_kuang1 == "" || zhuang_kuang1 == null)
                {
                    zhuang_kuang1 = "0";
                }
                string zhuang_kuang2 = Request.Form["zhuang_kuang2"];
                if (zhuang_kuang2 == "" || zhuang_kuang2 == null)
                {
                    zhuang_kuang2 = "0";
                }
                string zhuang_kuang3 = Request.Form["zhuang_kuang3"];
                if (zhuang_kuang3 == "" || zhuang_kuang3 == null)
                {
                    zhuang_kuang3 = "0";
                }
                zhuang_kuang = zhuang_kuang1 + "," + zhuang_kuang2 + "," + zhuang_kuang3;

                gong_jiao = Request.Form["gong_jiao"];
                if (gong_jiao == "" || gong_jiao == null)
                {
                    gong_jiao = "0";
                }
                // The body text is posted under the form name Content.
                nei_rong = Request.Form["Content"];
                if (nei_rong == "" || nei_rong == null)
                {
                    nei_rong = "0";
                }

                //***********以下是额外准备的数据*****************


                shi_fou_cheng_jiao = Request.Form["shi_fou_shang_jia"];
                // The status comes from the shi_fou_shang_jia radios drawn on the display path. If
                // none is posted, 0 is stored.
                if (shi_fou_cheng_jiao == "" || shi_fou_cheng_jiao == null)
                {
                    shi_fou_cheng_jiao = "0";
                }//是否已进入分类索引表中

                chu_zu_lei_xing = Request.Form["chu_zu_lei_xing"];
                if (chu_zu_lei_xing == "" || chu_zu_lei_xing == null)
                {
                    chu_zu_lei_xing = "0";
                }


                // The saved time is the server time as formatted by DateTime.ToString for the
                // current culture. The same string is stored on the new picture rows, and later
                // the directory used to delete those pictures is computed from it.
                fa_bu_shi_jian = tuPianTime.ToString();//发布时间

                // Each save rewrites the author and time columns with the current member and the
                // current time.
                fa_bu_yong_hu_id = yong_hu_id;//发布的对应会员ID


                fang_yuan_fen_lei = "";//发布的不同用户导出不同类型，写数据时再提供
                // Member type 1 gives category 4, and types 2 and 3 give 3. Any other type keeps
                // the empty string set just above.
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        //业主
                        fang_yuan_fen_lei = "4";//4是业主，1委托，2求租，3出租，4业主自行发布
                        break;
                    case "2":
                        //经济人
                        fang_yuan_fen_lei = "3";
                        break;
                    case "3":
                        //中介
                        fang_yuan_fen_lei = "3";
                        break;
                }
                //**************结束接收表单提交的数据（文字部分）****************


                //***************开始把数据写入数据库***************
                strSQL = "update [zu_fang] set biao_ti = '" + sql_zi_fu(biao_ti) + "',xiao_qu_ming = '" + sql_zi_fu(xiao_qu_ming) + "',xiao_qu_di_zhi = '" + sql_zi_fu(xiao_qu_di_zhi) + "',xian_id = '" + sql_zi_fu(xian_id) + "',zhen_id = " + (Request.Form["zhen_id"] == null ? "zhen_id" : "'" + sql_zi_fu(zhen_id) + "'") + ",shi = '" + sql_zi_fu(shi) + "',ting = '" + sql_zi_fu(ting) + "',wei = '" + sql_zi_fu(wei) + "',chu = '" + sql_zi_fu(chu) + "',zu_jin = '" + sql_zi_fu(zu_jin) + "',zu_jin_dan_wei = '" + sql_zi_fu(zu_jin_dan_wei) + "',fu_zu_fang_shi = '" + sql_zi_fu(fu_zu_fang_shi) + "',wu_ye_yong_tu = '" + sql_zi_fu(wu_ye_yong_tu) + "',wu_ye_lei_xing = '" + sql_zi_fu(wu_ye_lei_xing) + "',di_ji_ceng = '" + sql_zi_fu(di_ji_ceng) + "',gong_ji_ceng = '" + sql_zi_fu(gong_ji_ceng) + "',mian_ji = '" + sql_zi_fu(mian_ji) + "',zhuang_xiu = '" + sql_zi_fu(zhuang_xiu) + "',chao_xiang = '" + sql_zi_fu(chao_xiang) + "',shi_yong_mian_ji = '" + sql_zi_fu(shi_yong_mian_ji) + "',zui_duan_qi_zu = '" + sql_zi_fu(zui_duan_qi_zu) + "',pei_tao_she_shi = '" + sql_zi_fu(pei_tao_she_shi) + "',te_se_wei_zhi = '" + sql_zi_fu(te_se_wei_zhi) + "',xiao_qu = '" + sql_zi_fu(xiao_qu) + "',she_ji = '" + sql_zi_fu(she_ji) + "',xian_lu = '" + sql_zi_fu(xian_lu) + "',zhan_tai = " + (Request.Form["zhan_tai"] == null ? "zhan_tai" : "'" + sql_zi_fu(zhan_tai) + "'") + ",zhuang_kuang = '" + sql_zi_fu(zhuang_kuang) + "',gong_jiao = '" + sql_zi_fu(gong_jiao) + "',nei_rong = '" + sql_zi_fu(nei_rong) + "',shi_fou_cheng_jiao = '" + sql_zi_fu(shi_fou_cheng_jiao) + "',fa_bu_shi_jian = '" + sql_zi_fu(fa_bu_shi_jian) + "',fa_bu_yong_hu_id = '" + sql_zi_fu(fa_bu_yong_hu_id) + "',chu_zu_lei_xing = '" + sql_zi_fu(chu_zu_lei_xing) + "',fang_yuan_fen_lei = '" + sql_zi_fu(fang_yuan_fen_lei) + "' where id = " + sql_shu_zi(xin_xi_id);
                // Every text value is quoted through sql_zi_fu and the id goes through sql_shu_zi.
                // For zhen_id and zhan_tai, a field absent from the post sets the column to itself
                // and so keeps its current value, while a field sent empty writes the 0 default.
                zu_fang.OleDbHelper7.ExecuteCmd(strSQL);
                zu_fang.OleDbHelper7.Close();

                //***************结束把数据写入数据库***************



                //*************开始上传图片记分（修改不再计发布数、区域出租数和发布分）***************
                //先取得当前总积分等
                string shang_jia_chu_shou = "", ji_fen = "", chu_shou = "", fa_bu_jia_fen = "", shang_chuang_jia_fen = "";
                // Each pending picture is worth 10 points. On an edit, only picture points are
                // added.
                int zeng_jia_shang_chuang_fen = 10;
                // Uses the same no-pending test as elsewhere, so 3 entries give 3 pictures and 30
                // points.
                int tu_pian_ge_shu = (strGifYHDeng != "没有读取到数据" && strGifYHDeng != "") ? words.Length : 0;

                strSQL = "select id,shang_jia_chu_shou,ji_fen,chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from [yong_hu] where id = " + sql_shu_zi(yong_hu_id);
                myReader = yong_hu.OleDbHelper5.GetDataReader(strSQL);
                // If no row is returned, all five values stay empty.
                if (myReader.Read())
                {
                    shang_jia_chu_shou = myReader["shang_jia_chu_shou"].ToString();
                    ji_fen = myReader["ji_fen"].ToString();
                    chu_shou = myReader["chu_shou"].ToString();


                    fa_bu_jia_fen = myReader["fa_bu_jia_fen"].ToString();
                    shang_chuang_jia_fen = myReader["shang_chuang_jia_fen"].ToString();

                }
                myReader.Close();
                myReader.Dispose();
                yong_hu.OleDbHelper5.Close();

                // Convert.ToInt32 needs integer text here. An empty or non-numeric column throws
                // FormatException, and by then the listing update has already run. Example: 40
                // existing upload points and 3 pictures give 40 + 3 × 10 = 70.
                shang_chuang_jia_fen = (Convert.ToInt32(shang_chuang_jia_fen) + (tu_pian_ge_shu * zeng_jia_shang_chuang_fen)).ToString();

                ji_fen = (Convert.ToInt32(ji_fen) + (tu_pian_ge_shu * zeng_jia_shang_chuang_fen)).ToString();

                //然后总积分等在增加数目
                strSQL = "update [yong_hu] set shang_jia_chu_shou = '" + shang_jia_chu_shou + "',ji_fen = '" + ji_fen + "',chu_shou = '" + chu_shou + "',fa_bu_jia_fen = '" + fa_bu_jia_fen + "',shang_chuang_jia_fen = '" + shang_chuang_jia_fen + "' where id = " + sql_shu_zi(yong_hu_id);
                // The other three values are written back as they were read, so only upload points
                // and total points change.
                yong_hu.OleDbHelper5.ExecuteCmd(strSQL);
                yong_hu.OleDbHelper5.Close();
                //*************结束上传图片记分***************


                //*******************开始把txt中的上传序列重置*********************
                string miao_shu = "";
                string tu_pian_fen_lei = "";
                string tu_pian_shi = "";
                string tu_pian_ting = "";
                string wen_jian_ming = "";



                // Each pending entry becomes a [zf_tu_pian] row. Its description, category, room
                // count and hall count come from form fields named with the entry's key, the part
                // after the asterisk, and missing room or hall counts fall back to the listing's
                // shi and ting. The pending file is emptied only inside this branch, after
                // inserting and trimming.
                if (strGifYHDeng != "没有读取到数据" && strGifYHDeng != "")
                {
                    for (int k = 0; k < words.Length; k++)
                    {
                        // An entry without an asterisk has no part 1, and indexing it throws
                        // IndexOutOfRangeException.
                        miao_shu = Request.Form["tu_pian_miao_shu" + words[k].Split('*')[1]];
                        if (miao_shu == "" || miao_shu == null)
                        {
                            miao_shu = "0";
                        }

                        tu_pian_fen_lei = Request.Form["tu_pian_fen_lei" + words[k].Split('*')[1]];
                        if (tu_pian_fen_lei == "" || tu_pian_fen_lei == null)
                        {
                            tu_pian_fen_lei = "0";
                        }


                        tu_pian_shi = Request.Form["tu_pian_shi" + words[k].Split('*')[1]];
                        if (tu_pian_shi == "" || tu_pian_shi == null)
                        {
                            tu_pian_shi = shi;
                        }

                        tu_pian_ting = Request.Form["tu_pian_ting" + words[k].Split('*')[1]];
                        if (tu_pian_ting == "" || tu_pian_ting == null)
                        {
                            tu_pian_ting = ting;
                        }


                        // Part 0 is the file name stored in the row; it is used later to delete
                        // the file.
                        wen_jian_ming = words[k].Split('*')[0];

                        // The row links to the listing through the raw xin_xi_id text and carries
                        // fa_bu_shi_jian as its time.
                        strSQL = "insert into [zf_tu_pian](wen_jian_ming,dui_ying_fang_yuan_id,tu_pian_lei_xing,shi,ting,miao_shu,shi_jian) values('" + sql_zi_fu(wen_jian_ming) + "','" + sql_zi_fu(xin_xi_id) + "','" + sql_zi_fu(tu_pian_fen_lei) + "','" + sql_zi_fu(tu_pian_shi) + "','" + sql_zi_fu(tu_pian_ting) + "','" + sql_zi_fu(miao_shu) + "','" + sql_zi_fu(fa_bu_shi_jian) + "')";
                        zf_tu_pian.OleDbHelper19.ExecuteCmd(strSQL);
                        zf_tu_pian.OleDbHelper19.Close();
                    }

                    //*******************结束把txt中的上传序列重置*********************



                    //*******************开始逆取图片*********************
                    int tu_pian_shu = 0;
                    // Counts every picture of the listing, including the rows just inserted.
                    tu_pian_shu = zf_tu_pian.OleDbHelper19.ExecuteScalar("select count(id) from [zf_tu_pian] where dui_ying_fang_yuan_id = " + sql_shu_zi(xin_xi_id));
                    zf_tu_pian.OleDbHelper19.Close();

                    // At most five pictures are kept; for example, 7 rows give 2 to remove.
                    int xian_zhi_shu = 5;//要的数目
                    int cha_zhi_shu = 0;//要删除的数目

                    if (tu_pian_shu > xian_zhi_shu)
                    {
                        cha_zhi_shu = tu_pian_shu - xian_zhi_shu;

                        string strWhere = "";
                        string delete_ming = "";

                        strSQL = "select id,wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + sql_shu_zi(xin_xi_id);
                        myReader = zf_tu_pian.OleDbHelper19.GetDataReader(strSQL);
                        // Removes the first cha_zhi_shu rows in the order the reader returns them.
                        // That many rows exist, because the count above is larger than the limit.
                        for (int i = 0; i < cha_zhi_shu; i++)
                        {
                            myReader.Read();

                            if (i == 0)
                            {
                                // Ids are joined with or, giving for example where id = 8 or id =
                                // 9 for two rows. The single delete below then removes exactly the
                                // rows whose files were deleted.
                                strWhere = " where id = " + myReader["id"].ToString();
                            }
                            else//当是一下个时，字段名一定要加括号，否则两个字符串会出错,(and不好用要用or)
                            {
                                strWhere = strWhere + " or id = " + myReader["id"].ToString();

                            }

                            //******开始删除图片*******
                            delete_ming = @"\zf\tu_pian" + shi_jian_mu_lu(myReader["shi_jian"].ToString()).Replace(@"/", @"\\");
                            FileDel(delete_ming + myReader["wen_jian_ming"].ToString());
                            //******结束删除图片*******
                        }
                        myReader.Close();
                        myReader.Dispose();
                        zf_tu_pian.OleDbHelper19.Close();

                        // strWhere is never empty here, because cha_zhi_shu is at least 1 inside
                        // this branch.
                        strSQL = "delete from [zf_tu_pian]" + strWhere;
                        zf_tu_pian.OleDbHelper19.ExecuteCmd(strSQL);
                        zf_tu_pian.OleDbHelper19.Close();
                    }

                    //*******************结束逆取图片*********************

                    //**************开始删除txt**********
                    fo.writeOneFile(filePath, fileName, "");//***改图片路径前*删除文件的txt
                    //**************结束删除txt**********

                }


                //***********开始取得标签的值****************
                zf_nei_rong_Default zf_nei_rong = new zf_nei_rong_Default();
                // Called with the listing id after the listing and its pictures have been written,
                // so it works on the saved data.
                zf_nei_rong.zf_nei_rong(xin_xi_id);
                //***********结束取得标签的值****************

                fan_hui_url = ben_zhan_fan_hui_url(fan_hui_url);
                // The query-string return URL goes through ben_zhan_fan_hui_url first, and the
                // result is HTML-encoded inside the meta refresh.
                return "<script> alert('恭喜发布成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";
        }

        // Reached by the display path and by unrecognised actions. The ti_jiao and missing-member
        // paths return earlier.
        return pageStr;
    }
}
