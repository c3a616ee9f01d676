/*
 * Serves the member page for editing one existing listing in the er_shou_fang table, chosen by the
 * xing_wei query value. An empty value builds the edit form: it joins HTML templates and then
 * replaces {$...} placeholders with site settings, the stored listing values, generated select
 * menus and preselected options. The value "ti_jiao" reads the posted form, checks that the
 * current user published the listing, updates the row, adds points for newly uploaded images,
 * updates the current month's price totals, and records those images. Both branches share a
 * per-user text file that lists uploaded image entries and is emptied after use. Each query closes
 * its reader and then its helper before the next query runs.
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

public partial class xiu_gai_chu_shou_Default : PublicClass
{
    /// <summary>
    /// FileOper instance used to read every template and to read and empty the per-user image list
    /// file.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Collects the page for the display branch and is what the method returns at the end; any
    /// xing_wei other than "" or "ti_jiao" leaves it empty.
    /// </summary>
    private string pageStr = string.Empty;

    #region 需传递的参数
        /// <summary>
        /// Plain get/set wrappers over backing fields with no checks; xiu_gai_chu_shou assigns
        /// yong_hu_id, xin_xi_id, fan_hui_url and ping_dao_ming while it runs.
        /// </summary>
        private string _wang_zhan_ming;
        public string wang_zhan_ming
        {
            set { _wang_zhan_ming = value; }
            get { return _wang_zhan_ming; }
        }
        private string _ping_dao_ming;
        public string ping_dao_ming
        {
            set { _ping_dao_ming = value; }
            get { return _ping_dao_ming; }
        }
        /// <summary>
        /// Receives the value from set_or_get_ip_admin and is reused in every user query through
        /// sql_shu_zi and in the ownership comparison of the submit branch.
        /// </summary>
        private string _yong_hu_id;
        public string yong_hu_id
        {
            set { _yong_hu_id = value; }
            get { return _yong_hu_id; }
        }
        /// <summary>
        /// Inside xiu_gai_chu_shou a local named biao_ti hides this property, so the title values
        /// handled there never go into the property.
        /// </summary>
        private string _biao_ti;
        public string biao_ti
        {
            set { _biao_ti = value; }
            get { return _biao_ti; }
        }
        private string _shuo_ming;
        public string shuo_ming
        {
            set { _shuo_ming = value; }
            get { return _shuo_ming; }
        }
        /// <summary>
        /// Set from the xin_xi_id query value; it picks the listing row for the read, the update,
        /// the image rows and the image count.
        /// </summary>
        private string _xin_xi_id;
        public string xin_xi_id
        {
            set { _xin_xi_id = value; }
            get { return _xin_xi_id; }
        }
        /// <summary>
        /// Set from the fan_hui_url query value; it is HTML-encoded into the form and, after
        /// ben_zhan_fan_hui_url, into the redirect that follows a save.
        /// </summary>
        private string _fan_hui_url;
        public string fan_hui_url
        {
            set { _fan_hui_url = value; }
            get { return _fan_hui_url; }
        }

    #endregion

    #region SQL 值处理
    /// <summary>
    /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
    /// becomes O''Neil. A null input gives null back, which string concatenation writes as empty
    /// text.
    /// </summary>
    private static string sql_zi_fu(string zhi)
    {
        return zhi == null ? null : zhi.Replace("'", "''");
    }

    /// <summary>
    /// Makes a value fit for an unquoted numeric SQL position: only text that int.TryParse accepts
    /// passes, rewritten from the parsed number, and anything else becomes "0". For example " 42"
    /// gives "42", while "12abc", an empty string, null or a value beyond int range all give "0".
    /// </summary>
    private static string sql_shu_zi(string zhi)
    {
        int jie_guo;
        return int.TryParse(zhi, out jie_guo) ? jie_guo.ToString() : "0";
    }

    /// <summary>
    /// Computes price times 10000 divided by area, with the fraction dropped. For example a price
    /// of 150 and an area of 90 give 1500000 / 90 = 16666.66, returned as "16666". If either value
    /// does not parse as a decimal, or the area is zero, the previous average yuan_zhi is returned
    /// unchanged.
    /// </summary>
    private static string ji_suan_ping_jun_fang_jia(string zong_jia, string zong_mian_ji, string yuan_zhi)
    {
        decimal jia, mian;
        if (decimal.TryParse(zong_jia, out jia) && decimal.TryParse(zong_mian_ji, out mian) && mian != 0)
        {
            return decimal.Truncate(jia * 10000 / mian).ToString();
        }
        return yuan_zhi;
    }
    #endregion

    #region 主执行函数
    /// <summary>
    /// Returns either the full edit page or a short script/meta-refresh string. The error and
    /// success paths return early, so only the display branch reaches the final return of pageStr.
    /// </summary>
    public string xiu_gai_chu_shou()
    {
        // A missing xing_wei parameter becomes "", which selects the display branch.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        //时间
        System.DateTime cr_time = System.DateTime.Now;

        //套图名称文件储存处理
        yong_hu_id = set_or_get_ip_admin("", "get");
        // Folder of the per-user list of images uploaded for this edit; the file is yong_hu_id
        // plus ".txt".
        string category_path = @"\yong_hu\xiu_gai_chu_shou\up\gif_ming\";
        string wen_jian_ming = yong_hu_id + ".txt";
        // Read once, before the branch, so both the display cleanup and the submit step use the
        // same snapshot of the list.
        string file_content = fo.readOneFile(category_path, wen_jian_ming);

        // Entries are comma-separated; later code takes the part before '*' as the image file name
        // and the part after it as the suffix of that image's form fields. Empty content splits
        // into one empty entry, which is why later uses first check that file_content is neither
        // the marker text nor empty.
        string[] strList = file_content.Split(',');
        //用户信息获取
        yong_hu_id = set_or_get_ip_admin("", "get");
        string yong_hu_lei_xing = "";
        string shi_fou_vip = "";
        // The user row supplies the user type that picks the left menu and the listing category,
        // so a user must exist before either branch runs.
        string sql = "select id,yong_hu_lei_xing,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + sql_shu_zi(yong_hu_id);
        OleDbDataReader dr = yong_hu.OleDbHelper5.GetDataReader(sql);
        // With no matching user row the reader and helper are closed first, then a script alert
        // and an immediate refresh to the login path are returned.
        if (dr.Read())
        {
            yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
            string shang_jia_chu_shou = dr["shang_jia_chu_shou"].ToString();
            shi_fou_vip = dr["shi_fou_vip"].ToString();
        }
        else
        {
            dr.Close();
            dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 (*^__^*)！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        dr.Close();
        dr.Dispose();
        yong_hu.OleDbHelper5.Close();
        // 接收非变量
        xin_xi_id = Request.QueryString["xin_xi_id"];
        fan_hui_url = Request.QueryString["fan_hui_url"];
        //发布变量接收及处理
        string biao_ti = "";
        string xiao_qu_ming = "";
        string xiao_qu_di_zhi = "";
        string xian_id = "";
        string zhen_id = "";
        string shi = "";
        string ting = "";
        string wei = "";
        string chu = "";
        string shou_jia = "";
        string wu_ye_yong_tu = "";
        string wu_ye_lei_xing = "";
        string di_ji_ceng = "";
        string gong_ji_ceng = "";
        string mian_ji = "";
        string zhuang_xiu = "";
        string chao_xiang = "";
        string chan_quan = "";
        string jie_gou = "";
        string nian_fen = "";
        string wu_ye_fei = "";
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
        string fa_bu_yong_hu_id = "";
        switch (xing_wei)
        {
            // Display branch: builds the edit form from templates and the stored listing.
            case "":
                //前台显示
                pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
                //会员前台管理公共左边栏
                pageStr = pageStr + fo.readOneFile(@"\mo_ban\yong_hu\", "Default.html");
                pageStr = pageStr + fo.readOneFile(@"\mo_ban\", "wei.html");
                ping_dao_ming = "会员后台管理";
                // Site settings come from the single guang_li_yuan row with id 1.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                OleDbDataReader drx = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                drx.Read();
                // Each setting goes through huan_yuan_te_shu_fu_hao before it is put into the
                // page.
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(drx["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(drx["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(drx["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(drx["dian_hua1"].ToString()));
                // The second and third phone placeholders always get a leading " - ", even when
                // the stored number is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(drx["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(drx["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(drx["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(drx["bie_an"].ToString()));
                string wan_zhan_ming = huan_yuan_te_shu_fu_hao(drx["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
                // Replace swaps every occurrence, so once this line runs no {$biao_ti} placeholder
                // is left in pageStr for later steps.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(drx["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(drx["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(drx["tong_ji_dai_ma"].ToString()));
                // A QQ chat link with an image is built only when the qq1 column is non-empty;
                // otherwise the placeholder is removed. The same pattern follows for qq2 and qq3.
                if (drx["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + drx["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + drx["qq1"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (drx["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + drx["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + drx["qq2"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (drx["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + drx["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + drx["qq3"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                // The service-range block is wrapped in a div only when the column has text;
                // {$shuo_ming} receives the raw column value.
                string fu_wu_fan_wei = "";
                if (drx["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + drx["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", drx["fu_wu_fan_wei"].ToString());
                // The settings reader and its helper are closed before the next helper is used.
                drx.Close();
                drx.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                //用户菜单
                string yong_hu_guan_li_zuo = "";
                // User type "1", "2" or "3" picks the left menu template; any other value leaves
                // an empty file name for readOneFile.
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        yong_hu_guan_li_zuo = "ye_zhu_zuo.html";
                        break;
                    case "2":
                        yong_hu_guan_li_zuo = "jjr_zuo.html";
                        break;
                    case "3":
                        yong_hu_guan_li_zuo = "zhong_jie_zuo.html";
                        break;
                }
                // The menu template is inserted before the placeholder replacements below, so
                // placeholders inside it are filled by those later steps.
                yong_hu_guan_li_zuo = fo.readOneFile(@"\mo_ban\yong_hu\zuo\", yong_hu_guan_li_zuo);
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);

                //用户  右侧处理
                string yong_hu_guan_li_you = fo.readOneFile(@"\mo_ban\yong_hu\you\", "xiu_gai_chu_shou.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);

                //当前位置处理
                pageStr = pageStr.Replace(">发布出售</a>", "><strong>发布出售</strong></a>");

                //内容
                sql = "select biao_ti,xiao_qu_ming,xiao_qu_di_zhi,xian_id,zhen_id,shi,ting,wei,chu,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,di_ji_ceng,gong_ji_ceng,mian_ji,zhuang_xiu,chao_xiang,chan_quan,jie_gou,nian_fen,wu_ye_fei,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,xian_lu,zhan_tai,zhuang_kuang,gong_jiao,nei_rong,shi_fou_cheng_jiao,fa_bu_shi_jian,fa_bu_yong_hu_id,fang_yuan_fen_lei from [er_shou_fang] where id = " + sql_shu_zi(xin_xi_id);
                OleDbDataReader dr_biao = er_shou_fang.OleDbHelper6.GetDataReader(sql);
                dr_biao.Read();
                biao_ti = huan_yuan_te_shu_fu_hao(dr_biao["biao_ti"].ToString());
                xiao_qu_ming = huan_yuan_te_shu_fu_hao(dr_biao["xiao_qu_ming"].ToString());
                xiao_qu_di_zhi = huan_yuan_te_shu_fu_hao(dr_biao["xiao_qu_di_zhi"].ToString());
                xian_id = huan_yuan_te_shu_fu_hao(dr_biao["xian_id"].ToString());
                zhen_id = huan_yuan_te_shu_fu_hao(dr_biao["zhen_id"].ToString());
                shi = huan_yuan_te_shu_fu_hao(dr_biao["shi"].ToString());
                ting = huan_yuan_te_shu_fu_hao(dr_biao["ting"].ToString());
                wei = huan_yuan_te_shu_fu_hao(dr_biao["wei"].ToString());
                chu = huan_yuan_te_shu_fu_hao(dr_biao["chu"].ToString());
                shou_jia = huan_yuan_te_shu_fu_hao(dr_biao["shou_jia"].ToString());
                // This is the only field read without huan_yuan_te_shu_fu_hao; it is later
                // compared, after trimming, with the fixed option list.
                wu_ye_yong_tu = dr_biao["wu_ye_yong_tu"].ToString();
                wu_ye_lei_xing = huan_yuan_te_shu_fu_hao(dr_biao["wu_ye_lei_xing"].ToString());
                di_ji_ceng = huan_yuan_te_shu_fu_hao(dr_biao["di_ji_ceng"].ToString());
                gong_ji_ceng = huan_yuan_te_shu_fu_hao(dr_biao["gong_ji_ceng"].ToString());
                mian_ji = huan_yuan_te_shu_fu_hao(dr_biao["mian_ji"].ToString());
                zhuang_xiu = huan_yuan_te_shu_fu_hao(dr_biao["zhuang_xiu"].ToString());
                chao_xiang = huan_yuan_te_shu_fu_hao(dr_biao["chao_xiang"].ToString());
                chan_quan = huan_yuan_te_shu_fu_hao(dr_biao["chan_quan"].ToString());
                jie_gou = huan_yuan_te_shu_fu_hao(dr_biao["jie_gou"].ToString());
                nian_fen = huan_yuan_te_shu_fu_hao(dr_biao["nian_fen"].ToString());
                wu_ye_fei = huan_yuan_te_shu_fu_hao(dr_biao["wu_ye_fei"].ToString());
                pei_tao_she_shi = huan_yuan_te_shu_fu_hao(dr_biao["pei_tao_she_shi"].ToString());
                te_se_wei_zhi = huan_yuan_te_shu_fu_hao(dr_biao["te_se_wei_zhi"].ToString());
                xiao_qu = huan_yuan_te_shu_fu_hao(dr_biao["xiao_qu"].ToString());
                she_ji = huan_yuan_te_shu_fu_hao(dr_biao["she_ji"].ToString());
                xian_lu = huan_yuan_te_shu_fu_hao(dr_biao["xian_lu"].ToString());
                zhan_tai = huan_yuan_te_shu_fu_hao(dr_biao["zhan_tai"].ToString());
                zhuang_kuang = huan_yuan_te_shu_fu_hao(dr_biao["zhuang_kuang"].ToString());
                gong_jiao = huan_yuan_te_shu_fu_hao(dr_biao["gong_jiao"].ToString());
                nei_rong = huan_yuan_te_shu_fu_hao(dr_biao["nei_rong"].ToString());
                shi_fou_cheng_jiao = huan_yuan_te_shu_fu_hao(dr_biao["shi_fou_cheng_jiao"].ToString());
                fa_bu_yong_hu_id = huan_yuan_te_shu_fu_hao(dr_biao["fa_bu_yong_hu_id"].ToString());
                // The listing reader and helper are closed before the menus below open their own
                // readers.
                dr_biao.Close();
                dr_biao.Dispose();
                er_shou_fang.OleDbHelper6.Close();
                // The title, community name and address are HTML-encoded before they are inserted.
                pageStr = pageStr.Replace("{$biao_ti}", HttpUtility.HtmlEncode(biao_ti));
                pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
                pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", HttpUtility.HtmlEncode(xiao_qu_di_zhi));
                pageStr = pageStr.Replace("{$shou_jia}", shou_jia);
                pageStr = pageStr.Replace("{$di_ji_ceng}", di_ji_ceng);
                pageStr = pageStr.Replace("{$gong_ji_ceng}", gong_ji_ceng);
                pageStr = pageStr.Replace("{$mian_ji}", mian_ji);
                // Removes one trailing fee unit so only the number fills the fee box. For example
                // "2.5元/月.㎡" becomes "2.5": at the unit's position the first alternative fails the
                // end anchor, and the third alternative matches to the end.
                string wu_ye_fei_shu = System.Text.RegularExpressions.Regex.Replace(wu_ye_fei, @"(元/月|元/天\.㎡|元/月\.㎡)$", "");//去掉单位的物业费
                pageStr = pageStr.Replace("{$wu_ye_fei}", HttpUtility.HtmlEncode(wu_ye_fei_shu));
                pageStr = pageStr.Replace("{$gong_jiao}", HttpUtility.HtmlEncode(gong_jiao));
                pageStr = pageStr.Replace("{$nei_rong}", nei_rong);
                // The listing id and return URL are HTML-encoded so they can sit inside the form's
                // attribute values.
                pageStr = pageStr.Replace("{$xin_xi_id}", HttpUtility.HtmlEncode(xin_xi_id));
                pageStr = pageStr.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));

                //区域
                string xian_cai_dan = "<select name=\"xian_id\" id=\"xian_id\" style=\"width:88px;margin:0 0 0 0;\" onchange=\"rxian_id(this);\">";
                xian_cai_dan = xian_cai_dan + "<option value=\"\">请选择</option>";
                sql = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
                OleDbDataReader dr_xian_cai_dan = qu_yu.OleDbHelper4.GetDataReader(sql);
                while (dr_xian_cai_dan.Read())
                {
                    if (dr_xian_cai_dan["id"].ToString() == xian_id)
                    {
                        xian_cai_dan = xian_cai_dan + "<option value=\"" + dr_xian_cai_dan["id"].ToString() + "\" selected=\"selected\">" + dr_xian_cai_dan["qu_yu_ming"].ToString() + "</option>";
                    }
                    else
                    {
                        xian_cai_dan = xian_cai_dan + "<option value=\"" + dr_xian_cai_dan["id"].ToString() + "\">" + dr_xian_cai_dan["qu_yu_ming"].ToString() + "</option>";
                    }
                }
                dr_xian_cai_dan.Close();
                dr_xian_cai_dan.Dispose();
                qu_yu.OleDbHelper4.Close();
                // The select is closed only after the reader is closed, then the whole menu
                // replaces {$xian_cai_dan}.
                xian_cai_dan = xian_cai_dan + "</select>";
                pageStr = pageStr.Replace("{$xian_cai_dan}", xian_cai_dan);

                //地铁路线
                string di_tie_xian_lu_cai_dan = "<select name=\"xian_lu\" id=\"xian_lu\" style=\"width:88px;margin:0 0 0 0;\" onchange=\"rxian_lu(this);\">";
                di_tie_xian_lu_cai_dan = di_tie_xian_lu_cai_dan + "<option value=\"\">请选择</option>";
                sql = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";
                OleDbDataReader dr_di_tie_xian_lu_cai_dan = di_tie.OleDbHelper11.GetDataReader(sql);
                while (dr_di_tie_xian_lu_cai_dan.Read())
                {
                    if (dr_di_tie_xian_lu_cai_dan["id"].ToString() == xian_lu)
                    {
                        di_tie_xian_lu_cai_dan = di_tie_xian_lu_cai_dan + "<option value=\"" + dr_di_tie_xian_lu_cai_dan["id"].ToString() + "\" selected=\"selected\">" + dr_di_tie_xian_lu_cai_dan["qu_yu_ming"].ToString() + "</option>";
                    }
                    else
                    {
                        di_tie_xian_lu_cai_dan = di_tie_xian_lu_cai_dan + "<option value=\"" + dr_di_tie_xian_lu_cai_dan["id"].ToString() + "\">" + dr_di_tie_xian_lu_cai_dan["qu_yu_ming"].ToString() + "</option>";
                    }
                }
                dr_di_tie_xian_lu_cai_dan.Close();
                dr_di_tie_xian_lu_cai_dan.Dispose();
                di_tie.OleDbHelper11.Close();
                di_tie_xian_lu_cai_dan = di_tie_xian_lu_cai_dan + "</select>";
                pageStr = pageStr.Replace("{$di_tie_xian_lu_cai_dan}", di_tie_xian_lu_cai_dan);

                // Year menu: with a current year Y the loop emits Y-30 up to Y-1, which is 30
                // options, after a blank first option; a stored year outside that range selects
                // nothing.
                string nian_fen_cai_dang = "<select name=\"nian_fen\" id=\"nian_fen\" style=\"width:80px;margin:0 0 0 0;\"  onchange=\"rnian_fen(this);\">";
                nian_fen_cai_dang = nian_fen_cai_dang + "<option value=\"\"></option>";
                int jin_nian = cr_time.Year;
                int kai_shi_nian_fen = jin_nian - 30;
                do
                {
                    if (kai_shi_nian_fen.ToString() == nian_fen)
                    {
                        nian_fen_cai_dang = nian_fen_cai_dang + "<option value=\"" + kai_shi_nian_fen.ToString() + "\" selected=\"selected\">" + kai_shi_nian_fen.ToString() + "</option>";
                    }
                    else
                    {
                        nian_fen_cai_dang = nian_fen_cai_dang + "<option value=\"" + kai_shi_nian_fen.ToString() + "\">" + kai_shi_nian_fen.ToString() + "</option>";
                    }
                    kai_shi_nian_fen = kai_shi_nian_fen + 1;
                } while (kai_shi_nian_fen != jin_nian);
                nian_fen_cai_dang = nian_fen_cai_dang + "</select>";
                pageStr = pageStr.Replace("{$nian_fen_cai_dang}", nian_fen_cai_dang);

                // Room-count options use placeholders {$shi0} to {$shi24}: the one whose number
                // equals the stored text gets selected="selected" and the rest are cleared. For
                // example a stored "3" fills {$shi3}.
                for (int i = 0; i < 25; i++)
                {
                    if (i.ToString() == shi)
                    {
                        pageStr = pageStr.Replace("{$shi" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$shi" + i + "}", "");
                    }
                }
                // Same pattern for halls, placeholders 0 to 10.
                for (int i = 0; i < 11; i++)
                {
                    if (i.ToString() == ting)
                    {
                        pageStr = pageStr.Replace("{$ting" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$ting" + i + "}", "");
                    }
                }
                // Same pattern for bathrooms, placeholders 0 to 5.
                for (int i = 0; i < 6; i++)
                {
                    if (i.ToString() == wei)
                    {
                        pageStr = pageStr.Replace("{$wei" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wei" + i + "}", "");
                    }
                }
                // Same pattern for kitchens, placeholders 0 to 5.
                for (int i = 0; i < 6; i++)
                {
                    if (i.ToString() == chu)
                    {
                        pageStr = pageStr.Replace("{$chu" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$chu" + i + "}", "");
                    }
                }

                // Placeholders are numbered from 1 (i + 1), so a value equal to the second array
                // entry fills {$wu_ye_yong_tu2}. A stored value that matches no entry, such as the
                // "0" saved for an empty field, leaves every option unselected. The array order
                // must match the template's placeholder numbering.
                string[] wu_ye_yong_tu_1 = new string[] { "住宅", "商业", "商住两用", "写字楼", "商铺", "别墅", "厂房", "仓库", "其他" };
                for (int i = 0; i < wu_ye_yong_tu_1.Length; i++)
                {
                    if (wu_ye_yong_tu_1[i].Trim() == wu_ye_yong_tu.Trim())
                    {
                        pageStr = pageStr.Replace("{$wu_ye_yong_tu" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wu_ye_yong_tu" + (i + 1) + "}", "");
                    }
                }

                // Same 1-based matching for the building type options.
                string[] wu_ye_lei_xing_1 = new string[] { "多层", "小高层", "高层", "平层", "错层", "跃层", "复式", "联排", "独栋", "其他" };
                for (int i = 0; i < wu_ye_lei_xing_1.Length; i++)
                {
                    if (wu_ye_lei_xing_1[i].Trim() == wu_ye_lei_xing.Trim())
                    {
                        pageStr = pageStr.Replace("{$wu_ye_lei_xing" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wu_ye_lei_xing" + (i + 1) + "}", "");
                    }
                }

                // Same 1-based matching for the decoration options.
                string[] zhuang_xiu_1 = new string[] { "毛坯", "简单装修", "中等装修", "豪华装修", "精装修" };
                for (int i = 0; i < zhuang_xiu_1.Length; i++)
                {
                    if (zhuang_xiu_1[i].Trim() == zhuang_xiu.Trim())
                    {
                        pageStr = pageStr.Replace("{$zhuang_xiu" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$zhuang_xiu" + (i + 1) + "}", "");
                    }
                }

                // Same 1-based matching for the orientation options.
                string[] chao_xiang_1 = new string[] { "南方", "南北", "东南", "西南", "东方", "北方", "西方", "东北", "西北", "东西" };
                for (int i = 0; i < chao_xiang_1.Length; i++)
                {
                    if (chao_xiang_1[i].Trim() == chao_xiang.Trim())
                    {
                        pageStr = pageStr.Replace("{$chao_xiang" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$chao_xiang" + (i + 1) + "}", "");
                    }
                }

                // Same 1-based matching for the ownership options.
                string[] chan_quan_1 = new string[] { "商品房", "产权房", "使用权" };
                for (int i = 0; i < chan_quan_1.Length; i++)
                {
                    if (chan_quan_1[i].Trim() == chan_quan.Trim())
                    {
                        pageStr = pageStr.Replace("{$chan_quan" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$chan_quan" + (i + 1) + "}", "");
                    }
                }

                // Same 1-based matching for the structure options.
                string[] jie_gou_1 = new string[] { "框架结构", "砖混结构", "砖木结构", "剪力墙结构", "框架剪力墙", "钢结构" };
                for (int i = 0; i < jie_gou_1.Length; i++)
                {
                    if (jie_gou_1[i].Trim() == jie_gou.Trim())
                    {
                        pageStr = pageStr.Replace("{$jie_gou" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$jie_gou" + (i + 1) + "}", "");
                    }
                }

                // The unit is the tail of the stored fee after the stripped number. For example
                // "2.5元/月.㎡" minus "2.5" (length 3) leaves "元/月.㎡", the third option. Substring
                // cannot overrun because Regex.Replace only removed characters.
                string[] wu_ye_fei_dan_wei_1 = new string[] { "元/月","元/天.㎡","元/月.㎡" };
                for (int i = 0; i < wu_ye_fei_dan_wei_1.Length; i++)
                {
                    if (wu_ye_fei_dan_wei_1[i].Trim() == wu_ye_fei.Substring(wu_ye_fei_shu.Length).Trim())
                    {
                        pageStr = pageStr.Replace("{$wu_ye_fei_dan_wei" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wu_ye_fei_dan_wei" + (i + 1) + "}", "");
                    }
                }

                // Multi-choice group: the stored value is a comma list. The inner loop sets
                // checked="true" on a token match, and the line after the loop clears the
                // placeholder if nothing matched; after the first match the placeholder is gone,
                // so later matches change nothing.
                string[] pei_tao_she_shi_1 = new string[] { "水电", "煤气/天然气", "有线电视", "宽带", "电话", "彩电", "洗衣机", "冰箱", "空调", "热水淋浴器", "家具", "厨卫合用", "防盗门", "汽车库/位", "花园", "游泳池" };
                string[] pei_tao_she_shi_1he = pei_tao_she_shi.Split(',');
                for (int i = 0; i < pei_tao_she_shi_1.Length; i++)
                {
                    for (int x = 0; x < pei_tao_she_shi_1he.Length; x++)
                    {
                        if (pei_tao_she_shi_1[i].Trim() == pei_tao_she_shi_1he[x].Trim())
                        {
                            pageStr = pageStr.Replace("{$pei_tao_she_shi" + (i + 1) + "}", "checked=\"true\"");
                        }
                    }
                    pageStr = pageStr.Replace("{$pei_tao_she_shi" + (i + 1) + "}", "");
                }

                // Same checkbox matching for the location feature group.
                string[] te_se_wei_zhi_1 = new string[] { "名校住宅", "公园景观", "浦江丽景", "地铁沿线" };
                string[] te_se_wei_zhi_1he = te_se_wei_zhi.Split(',');
                for (int i = 0; i < te_se_wei_zhi_1.Length; i++)
                {
                    for (int x = 0; x < te_se_wei_zhi_1he.Length; x++)
                    {
                        if (te_se_wei_zhi_1[i].Trim() == te_se_wei_zhi_1he[x].Trim())
                        {
                            pageStr = pageStr.Replace("{$te_se_wei_zhi" + (i + 1) + "}", "checked=\"true\"");
                        }
                    }
                    pageStr = pageStr.Replace("{$te_se_wei_zhi" + (i + 1) + "}", "");
                }

                // Same checkbox matching for the community group.
                string[] xiao_qu_1 = new string[] { "游泳会所", "配套齐全", "潜力楼盘", "国际社区" };
                string[] xiao_qu_1he = xiao_qu.Split(',');
                for (int i = 0; i < xiao_qu_1.Length; i++)
                {
                    for (int x = 0; x < xiao_qu_1he.Length; x++)
                    {
                        if (xiao_qu_1[i].Trim() == xiao_qu_1he[x].Trim())
                        {
                            pageStr = pageStr.Replace("{$xiao_qu" + (i + 1) + "}", "checked=\"true\"");
                        }
                    }
                    pageStr = pageStr.Replace("{$xiao_qu" + (i + 1) + "}", "");
                }

                // Same checkbox matching for the layout and view group.
                string[] she_ji_1 = new string[] { "复式精选", "视野开阔", "南北通透" };
                string[] she_ji_1he = she_ji.Split(',');
                for (int i = 0; i < she_ji_1.Length; i++)
                {
                    for (int x = 0; x < she_ji_1he.Length; x++)
                    {
                        if (she_ji_1[i].Trim() == she_ji_1he[x].Trim())
                        {
                            pageStr = pageStr.Replace("{$she_ji" + (i + 1) + "}", "checked=\"true\"");
                        }
                    }
                    pageStr = pageStr.Replace("{$she_ji" + (i + 1) + "}", "");
                }

                // Same checkbox matching for the status group.
                string[] zhuang_kuang_1 = new string[] { "绿化率高", "房东急售", "独家委托" };
                string[] zhuang_kuang_1he = zhuang_kuang.Split(',');
                for (int i = 0; i < zhuang_kuang_1.Length; i++)
                {
                    for (int x = 0; x < zhuang_kuang_1he.Length; x++)
                    {
                        if (zhuang_kuang_1[i].Trim() == zhuang_kuang_1he[x].Trim())
                        {
                            pageStr = pageStr.Replace("{$zhuang_kuang" + (i + 1) + "}", "checked=\"true\"");
                        }
                    }
                    pageStr = pageStr.Replace("{$zhuang_kuang" + (i + 1) + "}", "");
                }

                //删除未提交的图片
                string tu_pian_lu_jing = @"\esf\tu_pian" + shi_jian_mu_lu(cr_time.ToString()).Replace("/", @"\\");
                if (file_content != "没有读取到数据" && file_content != "")
                {
                    for (int x = 0; x < strList.Length; x++)
                    {
                        PublicClass.FileDel(tu_pian_lu_jing + strList[x].Split('*')[0]);
                    }
                }

                // Empties the per-user list so the new edit session starts with no pending images.
                fo.writeOneFile(category_path, wen_jian_ming, "");

                //上架不上架
                string shi_fou_shang_jias = "";
                // A stored status of "3" checks the value-3 radio and disables the value-0 one;
                // any other status checks value 0 and disables value 3.
                if (shi_fou_cheng_jiao == "3")
                {
                    shi_fou_shang_jias = shi_fou_shang_jias + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\" checked=\"true\">待上架";
                    shi_fou_shang_jias = shi_fou_shang_jias + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"0\"  disabled=\"true\">上架";
                }
                else
                {
                    shi_fou_shang_jias = shi_fou_shang_jias + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\" disabled=\"true\">待上架";
                    shi_fou_shang_jias = shi_fou_shang_jias + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"0\" checked=\"true\">上架";
                }
                pageStr = pageStr.Replace("{$shi_fou_shang_jia_biao_qian}", shi_fou_shang_jias);

                //共用调用处理
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                break;
            // Submit branch: reads the posted edit, saves it and returns a script string instead
            // of a page.
            case "ti_jiao":
                //发布变量接收及处理
                biao_ti = Request.Form["biao_ti"];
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
                shou_jia = Request.Form["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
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
                // Floor fields use "1" instead, and also replace a posted "0", so floor values
                // written are never "0" or empty.
                di_ji_ceng = Request.Form["di_ji_ceng"];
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
                chan_quan = Request.Form["chan_quan"];
                if (chan_quan == "" || chan_quan == null)
                {
                    chan_quan = "0";
                }
                jie_gou = Request.Form["jie_gou"];
                if (jie_gou == "" || jie_gou == null)
                {
                    jie_gou = "0";
                }
                nian_fen = Request.Form["nian_fen"];
                if (nian_fen == "" || nian_fen == null)
                {
                    nian_fen = "0";
                }
                wu_ye_fei = Request.Form["wu_ye_fei"];
                if (wu_ye_fei == "" || wu_ye_fei == null)
                {
                    wu_ye_fei = "0";
                }
                string wu_ye_fei_dan_wei = Request.Form["wu_ye_fei_dan_wei"];
                if (wu_ye_fei_dan_wei == "" || wu_ye_fei_dan_wei == null)
                {
                    wu_ye_fei_dan_wei = "0";
                }
                // The chosen unit is appended to the fee number, e.g. "2.5" and "元/月" give
                // "2.5元/月"; the display branch splits this back apart with the trailing-unit
                // regex.
                wu_ye_fei = wu_ye_fei + wu_ye_fei_dan_wei;
                //配套设施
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
                // Joined in fixed order with commas, so the position of each token matches its
                // checkbox; the display branch re-checks a box only when a token equals that
                // option's text.
                pei_tao_she_shi = pei_tao_she_shi1 + "," + pei_tao_she_shi2 + "," + pei_tao_she_shi3 + "," + pei_tao_she_shi4 + "," + pei_tao_she_shi5 + "," + pei_tao_she_shi6 + "," + pei_tao_she_shi7 + "," + pei_tao_she_shi8 + "," + pei_tao_she_shi9 + "," + pei_tao_she_shi10 + "," + pei_tao_she_shi11 + "," + pei_tao_she_shi12 + "," + pei_tao_she_shi13 + "," + pei_tao_she_shi14 + "," + pei_tao_she_shi15 + "," + pei_tao_she_shi16;
                //特色位置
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
                // Four location feature boxes joined the same way.
                te_se_wei_zhi = te_se_wei_zhi1 + "," + te_se_wei_zhi2 + "," + te_se_wei_zhi3 + "," + te_se_wei_zhi4;
                //小区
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
                // Four community boxes joined the same way.
                xiao_qu = xiao_qu1 + "," + xiao_qu2 + "," + xiao_qu3 + "," + xiao_qu4;
                //户型及景观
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
                // Three layout and view boxes joined the same way.
                she_ji = she_ji1 + "," + she_ji2 + "," + she_ji3;
                //地铁路线
                xian_lu = Request.Form["xian_lu"];
                if (xian_lu == "" || xian_lu == null)
                {
                    xian_lu = "0";
                }
                zhan_tai = Request.Form["zhan_tai"];      //据地铁站台距离
                if (zhan_tai == "" || zhan_tai == null)
                {
                    zhan_tai = "0";
                }
                //楼盘状况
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
                // Three status boxes joined the same way.
                zhuang_kuang = zhuang_kuang1 + "," + zhuang_kuang2 + "," + zhuang_kuang3;
                //公交出行
                gong_jiao = Request.Form["gong_jiao"];      //公交出行
                if (gong_jiao == "" || gong_jiao == null)
                {
                    gong_jiao = "0";
                }
                //内容
                nei_rong = Request.Form["Content"];
                if (nei_rong == "" || nei_rong == null)
                {
                    nei_rong = "0";
                }
                //上架状态
                shi_fou_cheng_jiao = Request.Form["shi_fou_shang_jia"];
                if (shi_fou_cheng_jiao == "" || shi_fou_cheng_jiao == null)
                {
                    shi_fou_cheng_jiao = "0";
                }
                string yuan_fa_bu_yong_hu_id = "";
                // Ownership check: loads the publisher id of the target listing before anything is
                // written.
                sql = "select fa_bu_yong_hu_id from [er_shou_fang] where id = " + sql_shu_zi(xin_xi_id);
                OleDbDataReader dr_yuan = er_shou_fang.OleDbHelper6.GetDataReader(sql);
                if (dr_yuan.Read())
                {
                    yuan_fa_bu_yong_hu_id = dr_yuan["fa_bu_yong_hu_id"].ToString().Trim();
                }
                dr_yuan.Close();
                dr_yuan.Dispose();
                er_shou_fang.OleDbHelper6.Close();
                // Without a matching listing the stored id stays "", so it fails unless the
                // trimmed user id is also empty; on mismatch nothing is updated and the browser is
                // sent back.
                if (yong_hu_id == null || yuan_fa_bu_yong_hu_id != yong_hu_id.Trim())
                {
                    return "<script> alert('没有此信息 (*^__^*)！'); history.back(); </script>";
                }
                //发布时间
                string fa_bu_shi_jian = cr_time.ToString();
                fa_bu_yong_hu_id = yong_hu_id;

                // Listing category from the user type: "1" gives "4", "2" and "3" give "3", and
                // any other type gives "".
                string fang_yuan_fen_lei = "";
                switch (yong_hu_lei_xing)
                {
                    case "1":
                        fang_yuan_fen_lei = "4";
                        break;
                    case "2":
                        fang_yuan_fen_lei = "3";
                        break;
                    case "3":
                        fang_yuan_fen_lei = "3";
                        break;
                }
                // Text values are quoted through sql_zi_fu and the id through sql_shu_zi. For
                // zhen_id and zhan_tai, a field missing from the post sets the column to itself
                // and keeps the stored value, while a field that is present but empty writes "0".
                sql = "update [er_shou_fang] set biao_ti = '" + sql_zi_fu(biao_ti) + "',xiao_qu_ming = '" + sql_zi_fu(xiao_qu_ming) + "',xiao_qu_di_zhi = '" + sql_zi_fu(xiao_qu_di_zhi) + "',xian_id = '" + sql_zi_fu(xian_id) + "',zhen_id = " + (Request.Form["zhen_id"] == null ? "zhen_id" : "'" + sql_zi_fu(zhen_id) + "'") + ",shi = '" + sql_zi_fu(shi) + "',ting = '" + sql_zi_fu(ting) + "',wei = '" + sql_zi_fu(wei) + "',chu = '" + sql_zi_fu(chu) + "',shou_jia = '" + sql_zi_fu(shou_jia) + "',wu_ye_yong_tu = '" + sql_zi_fu(wu_ye_yong_tu) + "',wu_ye_lei_xing = '" + sql_zi_fu(wu_ye_lei_xing) + "',di_ji_ceng = '" + sql_zi_fu(di_ji_ceng) + "',gong_ji_ceng = '" + sql_zi_fu(gong_ji_ceng) + "',mian_ji = '" + sql_zi_fu(mian_ji) + "',zhuang_xiu = '" + sql_zi_fu(zhuang_xiu) + "',chao_xiang = '" + sql_zi_fu(chao_xiang) + "',chan_quan = '" + sql_zi_fu(chan_quan) + "',jie_gou = '" + sql_zi_fu(jie_gou) + "',nian_fen = '" + sql_zi_fu(nian_fen) + "',wu_ye_fei = '" + sql_zi_fu(wu_ye_fei) + "',pei_tao_she_shi = '" + sql_zi_fu(pei_tao_she_shi) + "',te_se_wei_zhi = '" + sql_zi_fu(te_se_wei_zhi) + "',xiao_qu = '" + sql_zi_fu(xiao_qu) + "',she_ji = '" + sql_zi_fu(she_ji) + "',xian_lu = '" + sql_zi_fu(xian_lu) + "',zhan_tai = " + (Request.Form["zhan_tai"] == null ? "zhan_tai" : "'" + sql_zi_fu(zhan_tai) + "'") + ",zhuang_kuang = '" + sql_zi_fu(zhuang_kuang) + "',gong_jiao = '" + sql_zi_fu(gong_jiao) + "',nei_rong = '" + sql_zi_fu(nei_rong) + "',shi_fou_cheng_jiao = '" + sql_zi_fu(shi_fou_cheng_jiao) + "',fa_bu_shi_jian = '" + sql_zi_fu(fa_bu_shi_jian) + "',fa_bu_yong_hu_id = '" + sql_zi_fu(fa_bu_yong_hu_id) + "',fang_yuan_fen_lei = '" + sql_zi_fu(fang_yuan_fen_lei) + "' where id = " + sql_shu_zi(xin_xi_id);
                er_shou_fang.OleDbHelper6.ExecuteCmd(sql);
                er_shou_fang.OleDbHelper6.Close();

                //记录每个人上传图片记分；修改不再计发布数、区域发布数和发布分
                //数据库获取
                string shang_jia_chu_shou = "";
                string ji_fen = "";
                string chu_shou = "";
                int jia_fen = 10;
                // One image per list entry, counted only when the list file has real content.
                int tu_pian_ge_shu = (file_content != "没有读取到数据" && file_content != "") ? strList.Length : 0;
                string fa_bu_jia_fen_shu = "";
                string shang_chuang_jia_fen = "";
                // Reads the user's counters; all of them are written back, but only the two score
                // columns change.
                sql = "select id,shang_jia_chu_shou,ji_fen,chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from [yong_hu] where id = " + sql_shu_zi(yong_hu_id);
                OleDbDataReader dr_new_yong_hu = yong_hu.OleDbHelper5.GetDataReader(sql);
                if (dr_new_yong_hu.Read())
                {
                    shang_jia_chu_shou = dr_new_yong_hu["shang_jia_chu_shou"].ToString();
                    ji_fen = dr_new_yong_hu["ji_fen"].ToString();
                    chu_shou = dr_new_yong_hu["chu_shou"].ToString();
                    fa_bu_jia_fen_shu = dr_new_yong_hu["fa_bu_jia_fen"].ToString();
                    shang_chuang_jia_fen = dr_new_yong_hu["shang_chuang_jia_fen"].ToString();
                }
                dr_new_yong_hu.Close();
                dr_new_yong_hu.Dispose();
                yong_hu.OleDbHelper5.Close();

                //加法计算
                shang_chuang_jia_fen = (System.Convert.ToInt32(shang_chuang_jia_fen) + tu_pian_ge_shu * jia_fen).ToString();
                ji_fen = (System.Convert.ToInt32(ji_fen) + tu_pian_ge_shu * jia_fen).ToString();
                
                sql = "update [yong_hu] set shang_jia_chu_shou = '" + shang_jia_chu_shou + "',ji_fen = '" + ji_fen + "',chu_shou = '" + chu_shou + "',fa_bu_jia_fen = '" + fa_bu_jia_fen_shu + "',shang_chuang_jia_fen = '" + shang_chuang_jia_fen + "' where id = " + sql_shu_zi(yong_hu_id);
                yong_hu.OleDbHelper5.ExecuteCmd(sql);
                yong_hu.OleDbHelper5.Close();

                //发布数量统计 - 年月份
                string lei_ji_fang_jia = "";
                string lei_ji_mian_ji = "";
                string ping_jun_fang_jia = "";
                string nian_fen_fen_lei = "";
                // The statistics row is picked by month number 1–12 only; its nian_fen column says
                // which year the totals belong to.
                sql = "select id,nian_fen,lei_ji_fang_jia,lei_ji_mian_ji,ping_jun_fang_jia from [fang_jia] where yue_fen = " + cr_time.Month.ToString();
                OleDbDataReader dr_xin_xi_tong_ji = fang_jia.OleDbHelper9.GetDataReader(sql);
                if (dr_xin_xi_tong_ji.Read())
                {
                    lei_ji_fang_jia = dr_xin_xi_tong_ji["lei_ji_fang_jia"].ToString();
                    lei_ji_mian_ji = dr_xin_xi_tong_ji["lei_ji_mian_ji"].ToString();
                    ping_jun_fang_jia = dr_xin_xi_tong_ji["ping_jun_fang_jia"].ToString();
                    nian_fen_fen_lei = dr_xin_xi_tong_ji["nian_fen"].ToString();
                }
                dr_xin_xi_tong_ji.Close();
                dr_xin_xi_tong_ji.Dispose();
                fang_jia.OleDbHelper9.Close();
                // A stored year different from now restarts the totals from this listing alone;
                // otherwise the price and area are added. For example stored totals 300 and 180
                // plus 150 and 90 give 450 and 270, and an average of 4500000 / 270 = 16666. In
                // the adding path, price and area must be integer text, or Convert.ToInt32 throws.
                if (cr_time.Year.ToString() != nian_fen_fen_lei)
                {
                    nian_fen_fen_lei = cr_time.Year.ToString();
                    lei_ji_fang_jia = shou_jia;
                    lei_ji_mian_ji = mian_ji;
                    ping_jun_fang_jia = ji_suan_ping_jun_fang_jia(lei_ji_fang_jia, lei_ji_mian_ji, ping_jun_fang_jia);
                }
                else
                {
                    lei_ji_fang_jia = (System.Convert.ToInt32(shou_jia) + System.Convert.ToInt32(lei_ji_fang_jia)).ToString();
                    lei_ji_mian_ji = (System.Convert.ToInt32(mian_ji) + System.Convert.ToInt32(lei_ji_mian_ji)).ToString();
                    ping_jun_fang_jia = ji_suan_ping_jun_fang_jia(lei_ji_fang_jia, lei_ji_mian_ji, ping_jun_fang_jia);
                }
                // Writes the new totals and year back to the same month row.
                sql = "update [fang_jia] set lei_ji_fang_jia = '" + lei_ji_fang_jia + "',lei_ji_mian_ji = '" + lei_ji_mian_ji + "',ping_jun_fang_jia = '" + ping_jun_fang_jia + "',nian_fen = '" + nian_fen_fen_lei + "' where yue_fen = " + cr_time.Month.ToString();
                fang_jia.OleDbHelper9.ExecuteCmd(sql);
                fang_jia.OleDbHelper9.Close();

                //图片写入
                string miao_shu = "";
                string fen_lei = "";
                string tu_pian_shi = "";
                string tu_pian_ting = "";
                string tu_pian_wen_jian_ming = "";
                if (file_content != "没有读取到数据" && file_content != "")
                {
                    for (int x = 0; x < strList.Length; x++)
                    {
                        // The part after '*' is the suffix of that image's form fields, so every
                        // entry must contain '*' or the [1] index throws.
                        miao_shu = Request.Form["tu_pian_miao_shu" + strList[x].Split('*')[1]];
                        if (miao_shu == "" || miao_shu == null)
                        {
                            miao_shu = "0";
                        }
                        fen_lei = Request.Form["tu_pian_fen_lei" + strList[x].Split('*')[1]];
                        if (fen_lei == "" || fen_lei == null)
                        {
                            fen_lei = "0";
                        }
                        tu_pian_shi = Request.Form["tu_pian_shi" + strList[x].Split('*')[1]];
                        // Room and hall for an image default to the listing's own values when not
                        // posted.
                        if (tu_pian_shi == "" || tu_pian_shi == null)
                        {
                            tu_pian_shi = shi;
                        }
                        tu_pian_ting = Request.Form["tu_pian_ting" + strList[x].Split('*')[1]];
                        if (tu_pian_ting == "" || tu_pian_ting == null)
                        {
                            tu_pian_ting = ting;
                        }
                        tu_pian_wen_jian_ming = strList[x].Split('*')[0];

                        //图片数据库处理
                        sql = "insert into [esf_tu_pian](wen_jian_ming,dui_ying_fang_yuan_id,tu_pian_lei_xing,shi,ting,miao_shu,shi_jian) values('" + sql_zi_fu(tu_pian_wen_jian_ming) + "','" + sql_shu_zi(xin_xi_id) + "','" + sql_zi_fu(fen_lei) + "','" + sql_zi_fu(tu_pian_shi) + "','" + sql_zi_fu(tu_pian_ting) + "','" + sql_zi_fu(miao_shu) + "','" + sql_zi_fu(fa_bu_shi_jian) + "')";
                        esf_tu_pian.OleDbHelper12.ExecuteCmd(sql);
                    }

                    //图片检查及删除 - 每个房屋资料最多只能发布5张图片
                    int tu_pian_shu = 0;
                    // Counted after the inserts, so the cap of 5 covers old and new images
                    // together.
                    tu_pian_shu = esf_tu_pian.OleDbHelper12.ExecuteScalar("select count(id) from [esf_tu_pian] where dui_ying_fang_yuan_id = " + sql_shu_zi(xin_xi_id));
                    esf_tu_pian.OleDbHelper12.Close();
                    int tu_pian_shang_xian = 5;
                    int tu_pian_cha_shu = 0;
                    // Over the cap, the first rows returned by the unordered select are removed:
                    // their files are deleted and a where clause like " where id = a or id = b" is
                    // built. For example 7 images remove 2.
                    if (tu_pian_shu > tu_pian_shang_xian)
                    {
                        tu_pian_cha_shu = tu_pian_shu - tu_pian_shang_xian;
                        string shan_chu_tiao_jian = "";
                        string tu_pian_lu_jing2 = "";
                        sql = "select id,wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + sql_shu_zi(xin_xi_id);
                        OleDbDataReader dr_tu_pian_xiao_chu = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
                        for (int i = 0; i < tu_pian_cha_shu; i++)
                        {
                            // Reads exactly as many rows as must go; since the count came from the
                            // same table, at least that many rows exist.
                            dr_tu_pian_xiao_chu.Read();
                            if (i == 0)
                            {
                                shan_chu_tiao_jian = " where id = " + dr_tu_pian_xiao_chu["id"].ToString();
                            }
                            else
                            {
                                shan_chu_tiao_jian = shan_chu_tiao_jian + " or id = " + dr_tu_pian_xiao_chu["id"].ToString();
                            }
                            tu_pian_lu_jing2 = @"\esf\tu_pian" + shi_jian_mu_lu(dr_tu_pian_xiao_chu["shi_jian"].ToString()).Replace("/", @"\\");
                            PublicClass.FileDel(tu_pian_lu_jing2 + dr_tu_pian_xiao_chu["wen_jian_ming"].ToString());
                        }
                        dr_tu_pian_xiao_chu.Close();
                        dr_tu_pian_xiao_chu.Dispose();
                        esf_tu_pian.OleDbHelper12.Close();
                        // The delete runs only after the reader is closed, using the collected id
                        // conditions.
                        sql = "delete from [esf_tu_pian]" + shan_chu_tiao_jian;
                        esf_tu_pian.OleDbHelper12.ExecuteCmd(sql);
                        esf_tu_pian.OleDbHelper12.Close();
                    }

                    //清空套图名称记录
                    fo.writeOneFile(category_path, wen_jian_ming, "");
                }

                // Passes the listing id to esf_nei_rong after all database changes are done.
                esf_nei_rong_Default esf_nei_rong = new esf_nei_rong_Default();
                esf_nei_rong.esf_nei_rong(xin_xi_id);

                // ben_zhan_fan_hui_url processes the return URL, which is then HTML-encoded into
                // the meta refresh after the success alert.
                fan_hui_url = ben_zhan_fan_hui_url(fan_hui_url);
                return "<script> alert('恭喜修改成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlEncode(fan_hui_url) + "'>";
        }

        // Reached only by the display branch or an unknown xing_wei; for the latter pageStr is
        // still empty.
        return pageStr;
    }
    #endregion

}
