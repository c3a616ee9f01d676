/*
 * Produces a side-by-side comparison page of house listings and keeps the generated HTML on disk,
 * one cache file per query string. zhu_kong is the entry point: it derives the cache file name and
 * compares the difference value returned for that file with a window based on the configured
 * interval. It then either reads the file back or calls dui_bi and writes the result. dui_bi joins
 * three template files, stores the housesize and type query values in fang_yuan_id and fen_lei,
 * fills site-wide placeholders from one settings row, and inserts the markup from
 * er_shou_fang_dui_bi or zu_fang_dui_bi. For each id, those builders run a listing query and, when
 * it matches, an image query and a user query.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Web.UI;

public class dui_bi_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// File helper used for every template read and for the cache file read and write; each call
    /// takes a backslash folder path such as \mo_ban\ and a separate file name.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Page text under construction; dui_bi replaces it with the raw templates and edits it in
    /// place, and zhu_kong finally holds either the rebuilt or the cached page in it.
    /// </summary>
    private string pageStr = string.Empty;

    private string _wang_zhan_ming;
    public string wang_zhan_ming
    {
        get
        {//类属性获得的具体实现代码
            return _wang_zhan_ming;
        }
        set
        {//类属性设置的具体实现代码
            _wang_zhan_ming = value;
        }
    }

    private string _cheng_shi;
    public string cheng_shi
    {
        get
        {//类属性获得的具体实现代码
            return _cheng_shi;
        }
        set
        {//类属性设置的具体实现代码
            _cheng_shi = value;
        }
    }

    private string _ping_dao_ming;
    public string ping_dao_ming
    {
        get
        {//类属性获得的具体实现代码
            return _ping_dao_ming;
        }
        set
        {//类属性设置的具体实现代码
            _ping_dao_ming = value;
        }
    }

    private string _biao_ti;
    public string biao_ti
    {
        get
        {//类属性获得的具体实现代码
            return _biao_ti;
        }
        set
        {//类属性设置的具体实现代码
            _biao_ti = value;
        }
    }

    private string _shuo_ming;
    public string shuo_ming
    {
        get
        {//类属性获得的具体实现代码
            return _shuo_ming;
        }
        set
        {//类属性设置的具体实现代码
            _shuo_ming = value;
        }
    }

    /// <summary>
    /// Comma-separated listing ids from the housesize query value, or "0" when that value is
    /// missing or empty; dui_bi sets it and both comparison builders split it, so it has to be set
    /// before they run.
    /// </summary>
    private string _fang_yuan_id;
    public string fang_yuan_id
    {
        get
        {//类属性获得的具体实现代码
            return _fang_yuan_id;
        }
        set
        {//类属性设置的具体实现代码
            _fang_yuan_id = value;
        }
    }

    /// <summary>
    /// Listing kind from the type query value, defaulting to "0"; dui_bi compares it against "esf"
    /// to choose a builder.
    /// </summary>
    private string _fen_lei;
    public string fen_lei
    {
        get
        {//类属性获得的具体实现代码
            return _fen_lei;
        }
        set
        {//类属性设置的具体实现代码
            _fen_lei = value;
        }
    }


    /// <summary>
    /// 执行静生成
    /// </summary>
    /// <returns></returns>
    public string zhu_kong()
    {
        // Returns the comparison page for the current request, from its cache file when the
        // difference value falls inside the reuse window and otherwise rebuilt by dui_bi.
        string url = Request.Url.AbsoluteUri;
        // The part of the URL after ".aspx?", its commas turned into x, passes through
        // liu_zi_mu_he_shu_zi and becomes the cache file name, so each distinct query string
        // gets its own cached page. A request with no query string shares the single
        // "Default.html" file.
        if (url.Replace(".aspx?", "*") != url)
        {
            url = liu_zi_mu_he_shu_zi(url.Replace(".aspx?", "*").Split('*')[1].Replace(",", "x"));
        }
        else
        {
            url = "Default";
        }

        // The first two entries are the cache interval and its unit; both must be integer text or
        // Convert.ToInt32 throws, and the array needs at least two entries.
        string[] gen_xin_txt = this.gen_xin_txt;
        int wen_jian_bao_cun_jian_ge = Convert.ToInt32(gen_xin_txt[0]);
        int dan_wei = Convert.ToInt32(gen_xin_txt[1]);
        // The call receives the whole cache folder rather than this request's file, and it runs
        // before this request's file is checked.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(wen_jian_bao_cun_jian_ge, dan_wei, "\\dui_bi\\huan_cun\\");
        string wen_jian_jia_ming = "\\dui_bi\\huan_cun\\";
        string wen_jian_ming = url + ".html";
        // Difference is the value returned for this cache file in the unit dan_wei; its sign does
        // not matter, because the window below is symmetric.
        int Difference = xiu_gai_duo_jiu(dan_wei, wen_jian_jia_ming + wen_jian_ming);
        // Reuse window: the cached file is served only while Difference lies between -(interval-1)
        // and interval-1 inclusive. With an interval of 5 the window is -4 to 4, so a Difference
        // of 4 reads the file and 5 or -5 rebuilds it.
        int zheng_shi_jian = wen_jian_bao_cun_jian_ge - 1;
        int fu_shi_jian = -(wen_jian_bao_cun_jian_ge - 1);
        // With an interval of 1 both bounds are 0, so only a Difference of exactly 0 serves the
        // file and any other value rebuilds it.
        if (wen_jian_bao_cun_jian_ge == 1)
        {//如果为1表示不启用静生成
            fu_shi_jian = 0;
        }
        if (Difference > zheng_shi_jian || Difference < fu_shi_jian)
        {
            // Rebuild path: the page is generated before the write, so a failed write still leaves
            // the fresh page in pageStr for the return below.
            pageStr = this.dui_bi();
            try
            {
                fo.writeOneFile(wen_jian_jia_ming, wen_jian_ming, pageStr);
            }
            catch
            {
                // Any exception from the write is caught and logged, and the request still returns
                // the page it just built.
                Common.WriteError("FileNameOper", "FileNotFoundException:文件 " + wen_jian_jia_ming + wen_jian_ming + " 未找到！请新建生成！");
            }
        }
        else
        {
            // Cache hit path: dui_bi is not called, so fang_yuan_id, fen_lei and ping_dao_ming are
            // not set by this request.
            pageStr = fo.readOneFile(wen_jian_jia_ming, wen_jian_ming);
        }
        // The fang_dao_ban output is appended after the cache decision, so it never goes into the
        // cache file and is added fresh to both the rebuilt and the cached page.
        return pageStr + fang_dao_ban("no", "yes");
    }



    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public string dui_bi()
    {
        // Header, comparison body and footer templates are joined into one string first, so every
        // Replace call below reaches a placeholder in any of the three.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\dui_bi\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
        // A missing or empty housesize becomes "0", which the builders parse as listing id 0; a
        // value such as "12,15,20" is kept whole here and split on commas later.
        string housesize = Request.QueryString["housesize"];
        if (housesize == "" || housesize == null)
        {
            housesize = "0";
        }
        fang_yuan_id = housesize;
        // The same local is reused for the type query value, with the same "0" default.
        housesize = Request.QueryString["type"]; ;
        if (housesize == "" || housesize == null)
        {
            housesize = "0";
        }
        fen_lei = housesize;
        
        ping_dao_ming = "房源比较";
        //公共替换变量
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Site-wide settings come from the single row with id 1; the result of Read is not
        // checked, so that row has to exist or the column reads below throw.
        OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        dr.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString()));
        // The second and third phone numbers get a " - " prefix even when the stored value is
        // empty, so an empty number still leaves the dash in the page.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString()));
        // A local sharing the property's name holds the processed site name; it fills both
        // {$wang_zhan_ming} and {$biao_ti} and is reused in the chat link text below.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString()));
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr["tong_ji_dai_ma"].ToString()));
        //在线客服
        if (dr["qq1"].ToString() != "")
        {
            // Each of the three contact numbers becomes a chat link whose image URL carries the
            // number and whose alt and title text use the site name; an empty column removes its
            // placeholder instead.
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        //服务范围
        string fu_wu_fan_wei = "";
        // The service-area line is emitted only when the column is non-empty. {$shuo_ming}
        // receives the raw column value, without this wrapper or the huan_yuan_te_shu_fu_hao step
        // used above.
        if (dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        pageStr = pageStr.Replace("{$shuo_ming}", dr["fu_wu_fan_wei"].ToString());
        // The settings reader and its helper are closed here, before the comparison builders open
        // their own readers.
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();


        string dui_bi_bao = "";
        // Only the exact value "esf" takes the resale branch with navigation argument "1"; the
        // default "0" and every other type use the rental branch with "2".
        if (fen_lei == "esf")
        {
            dui_bi_bao = er_shou_fang_dui_bi();
            pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("1"));
        }
        else
        {
            dui_bi_bao = zu_fang_dui_bi();
            pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("2"));
        }

        //设置特殊页面变量
        pageStr = pageStr.Replace("{$fang_yuan_dui_bi_biao_qian}", dui_bi_bao);
        // The comparison markup was inserted after the site-wide placeholders were filled, so
        // those earlier replacements never touch listing text, while the three replacements here
        // still apply to it.
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));
        
        


        return pageStr;
    }

    /// <summary>
    /// 二手房对比
    /// </summary>
    /// <returns></returns>
    public string er_shou_fang_dui_bi()
    {
        // Builds the resale comparison: one label block of 17 cells, then one block per id whose
        // 17 cells follow the same order. An added field needs a label cell and a value cell in
        // matching positions, including in the no-user branch.
        string dui_bi_bao = "";

        // Split always yields at least one entry, so an id string of "0" still produces one block,
        // and an empty entry from a trailing comma parses as 0.
        string[] er_shou_fang_id = fang_yuan_id.Split(',');
        string sql = "";
        dui_bi_bao += "<div class=\"dui_bi_biao_ti\">";
        dui_bi_bao += "<div class=\"d_b_tu_pian\">图片</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房源编号</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">小区名称</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">小区地址</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">售 价</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">单 价</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">建筑面积</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房 型</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">楼 层</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房屋楼型</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">特色描述</div>";
        dui_bi_bao += "<div class=\"d_b_she_bei\">设施配备</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">朝 向</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">装修情况</div>";
        dui_bi_bao += "<div class=\"d_b_lian_xi_ren\">联系人</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">会员等级</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">联系电话 </div>";
        dui_bi_bao += "</div>";
        for (int i = 0; i < er_shou_fang_id.Length; i++)
        {
            // The last block gets the dui_bi_yuan_su2 class and each earlier one gets
            // dui_bi_yuan_su; with a single id, that one block is the last.
            if (i == er_shou_fang_id.Length - 1)
            {
                dui_bi_bao += "<div class=\"dui_bi_yuan_su2\">";
            }
            else
            {
                dui_bi_bao += "<div class=\"dui_bi_yuan_su\">";
            }
            string lou_ceng = "";
            int fang_yuan_bian_hao = 0;
            // TryParse leaves the id at 0 when the entry is not an integer, so the query looks up
            // id 0 instead.
            int.TryParse(er_shou_fang_id[i], out fang_yuan_bian_hao);
            // Up to five rows may match, but only the first is read.
            sql = "select top 5 id,xiao_qu_ming,xiao_qu_di_zhi,shou_jia,mian_ji,shi,ting,di_ji_ceng,gong_ji_ceng,te_se_wei_zhi,pei_tao_she_shi,chao_xiang,zhuang_xiu,fa_bu_yong_hu_id,fa_bu_shi_jian from [er_shou_fang] where id = " + fang_yuan_bian_hao + " order by cheng_jiao_shi_jian desc";
            OleDbDataReader dr = er_shou_fang.OleDbHelper6.GetDataReader(sql);
            // When no listing matches, the block is closed below with none of the 17 cells.
            if (dr.Read())
            {
                // Only the first image row found for the listing is used; without one, a
                // placeholder picture keeps the cell present.
                sql = "select top 1 wen_jian_ming,shi_jian from [esf_tu_pian] where dui_ying_fang_yuan_id = " + dr["id"].ToString();
                OleDbDataReader dr_tu_pian = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
                if (dr_tu_pian.Read())
                {
                    // The image path joins the resale image folder, the folder that shi_jian_mu_lu
                    // returns for the image's time value, and the file name.
                    dui_bi_bao += "<div class=\"d_b_y_s_tu_pian\"><img src=\"../../../../esf/tu_pian" + shi_jian_mu_lu(dr_tu_pian["shi_jian"].ToString()) + dr_tu_pian["wen_jian_ming"].ToString() + "\" border=\"0\" height=\"155\" width=\"200\"></div>";
                }
                else
                {
                    dui_bi_bao += "<div class=\"d_b_y_s_tu_pian\"><img src=\"../../../../tu_pian/wu_tu2.gif\" border=\"0\" height=\"155\" width=\"200\"></div>";
                }
                dr_tu_pian.Close();
                dr_tu_pian.Dispose();
                esf_tu_pian.OleDbHelper12.Close();
                // The listing id, price and numeric columns are written as stored, while free-text
                // columns go through HtmlEncode.
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["id"].ToString() + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["xiao_qu_ming"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["xiao_qu_di_zhi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["shou_jia"].ToString() + "</div>";
                // Unit price is the sale price multiplied by 10000 and divided by the area, using
                // integer division. For example, a price of 150 and an area of 80 give 1500000 /
                // 80 = 18750. Both values must parse as integers; an area of 0 leaves the price out.
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + (Convert.ToInt32(dr["mian_ji"].ToString()) == 0 ? "" : (Convert.ToInt32(dr["shou_jia"].ToString()) * 10000 / Convert.ToInt32(dr["mian_ji"].ToString())).ToString()) + "元㎡</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["mian_ji"].ToString() + "㎡</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["shi"].ToString() + "室" + dr["ting"].ToString() + "厅</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["di_ji_ceng"].ToString() + "/" + dr["gong_ji_ceng"].ToString() + "</div>";
                // gong_ji_ceng must be integer text or this conversion throws. A total above 1
                // gives 多层, so a 6/18 listing shows 多层, while a total of 1, 0 or a negative value
                // gives 单层.
                if (Convert.ToInt32(dr["gong_ji_ceng"].ToString()) > 1)
                {
                    lou_ceng = "多层";
                }
                else
                {
                    lou_ceng = "单层";
                }
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + lou_ceng + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["te_se_wei_zhi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_she_bei\">" + HttpUtility.HtmlEncode(dr["pei_tao_she_shi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["chao_xiang"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["zhuang_xiu"].ToString()) + "</div>";
                //经纪人
                sql = "select id,xing_ming,shou_ji,tou_xiang,ji_fen from [yong_hu] where id = " + dr["fa_bu_yong_hu_id"].ToString();
                // The listing's publishing user supplies the contact cell, member level and phone;
                // ti_qu_zi_fu shortens the name with length 6 before encoding, and yong_hu_deng_ji
                // maps the integer ji_fen to the level image name.
                OleDbDataReader dr_yong_hu = yong_hu.OleDbHelper5.GetDataReader(sql);
                if (dr_yong_hu.Read())
                {
                    dui_bi_bao += "<div class=\"d_b_y_s_lian_xi_ren\"><img src=\"../../../../tu_pian/wu_tu2.gif\" border=\"0\" height=\"180\" width=\"170\"><br><a href=\"../../../../dp/?id=" + dr_yong_hu["id"].ToString() + "\" >" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr_yong_hu["xing_ming"].ToString(), 6)) + "</a></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">[<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(dr_yong_hu["ji_fen"].ToString())) + ".gif\" height=\"15\" border='0'>]</div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr_yong_hu["shou_ji"].ToString()) + "</div>";
                }
                else
                {
                    // Three empty cells stand in for contact, level and phone, so the block keeps
                    // all 17 cells when the user row is missing.
                    dui_bi_bao += "<div class=\"d_b_y_s_lian_xi_ren\"></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\"></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\"></div>";
                }
                // Readers are closed innermost first, the image and user readers before the
                // listing reader, and each is followed by its own helper's Close.
                dr_yong_hu.Close();
                dr_yong_hu.Dispose();
                yong_hu.OleDbHelper5.Close();
            }
            dr.Close();
            dr.Dispose();
            er_shou_fang.OleDbHelper6.Close();
            // Closes the listing block whether or not the listing was found.
            dui_bi_bao += "</div>";
        }
        return dui_bi_bao;
    }

    /// <summary>
    /// 租房对比
    /// </summary>
    /// <returns></returns>
    public string zu_fang_dui_bi()
    {
        // Builds the rental comparison with the same block layout, id parsing, picture, floor and
        // contact steps as the resale builder. It reads the rental tables and shows rent and
        // rental type where the resale page shows sale price and unit price.
        string dui_bi_bao = "";

        string[] zu_fang_id = fang_yuan_id.Split(',');
        string sql = "";
        dui_bi_bao += "<div class=\"dui_bi_biao_ti\">";
        dui_bi_bao += "<div class=\"d_b_tu_pian\">图片</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房源编号</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">小区名称</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">小区地址</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">租 金</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">租房类型</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">建筑面积</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房 型</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">楼 层</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">房屋楼型</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">特色描述</div>";
        dui_bi_bao += "<div class=\"d_b_she_bei\">设施配备</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">朝 向</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">装修情况</div>";
        dui_bi_bao += "<div class=\"d_b_lian_xi_ren\">联系人</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">会员等级</div>";
        dui_bi_bao += "<div class=\"d_b_pu_tong\">联系电话 </div>";
        dui_bi_bao += "</div>";
        for (int i = 0; i < zu_fang_id.Length; i++)
        {
            if (i == zu_fang_id.Length - 1)
            {
                dui_bi_bao += "<div class=\"dui_bi_yuan_su2\">";
            }
            else
            {
                dui_bi_bao += "<div class=\"dui_bi_yuan_su\">";
            }
            string lou_ceng = "";
            int fang_yuan_bian_hao = 0;
            int.TryParse(zu_fang_id[i], out fang_yuan_bian_hao);
            // As in the resale builder, only the first of up to five matching rows is read.
            sql = "select top 5 id,xiao_qu_ming,xiao_qu_di_zhi,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,mian_ji,shi,ting,di_ji_ceng,gong_ji_ceng,te_se_wei_zhi,pei_tao_she_shi,chao_xiang,zhuang_xiu,fa_bu_yong_hu_id,fa_bu_shi_jian from [zu_fang] where id = " + fang_yuan_bian_hao + " order by cheng_jiao_shi_jian desc";
            OleDbDataReader dr = zu_fang.OleDbHelper7.GetDataReader(sql);
            if (dr.Read())
            {
                sql = "select top 1 wen_jian_ming,shi_jian from [zf_tu_pian] where dui_ying_fang_yuan_id = " + dr["id"].ToString();
                OleDbDataReader dr_tu_pian = zf_tu_pian.OleDbHelper19.GetDataReader(sql);
                if (dr_tu_pian.Read())
                {
                    dui_bi_bao += "<div class=\"d_b_y_s_tu_pian\"><img src=\"../../../../zf/tu_pian" + shi_jian_mu_lu(dr_tu_pian["shi_jian"].ToString()) + dr_tu_pian["wen_jian_ming"].ToString() + "\" border=\"0\" height=\"155\" width=\"200\"></div>";
                }
                else
                {
                    dui_bi_bao += "<div class=\"d_b_y_s_tu_pian\"><img src=\"../../../../tu_pian/wu_tu2.gif\" border=\"0\" height=\"155\" width=\"200\"></div>";
                }
                dr_tu_pian.Close();
                dr_tu_pian.Dispose();
                zf_tu_pian.OleDbHelper19.Close();
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["id"].ToString() + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["xiao_qu_ming"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["xiao_qu_di_zhi"].ToString()) + "</div>";
                // Rent is the stored amount followed by the unit text that zhu_jin_dan_wei returns
                // for the stored unit code; neither part is encoded.
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["zu_jin"].ToString() + zhu_jin_dan_wei(dr["zu_jin_dan_wei"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["fu_zu_fang_shi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["mian_ji"].ToString() + "㎡</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["shi"].ToString() + "室" + dr["ting"].ToString() + "厅</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + dr["di_ji_ceng"].ToString() + "/" + dr["gong_ji_ceng"].ToString() + "</div>";
                // Same rule as the resale builder: a total above 1 gives 多层, and the value must be
                // integer text.
                if (Convert.ToInt32(dr["gong_ji_ceng"].ToString()) > 1)
                {
                    lou_ceng = "多层";
                }
                else
                {
                    lou_ceng = "单层";
                }
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + lou_ceng + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["te_se_wei_zhi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_she_bei\">" + HttpUtility.HtmlEncode(dr["pei_tao_she_shi"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["chao_xiang"].ToString()) + "</div>";
                dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr["zhuang_xiu"].ToString()) + "</div>";
                //经纪人
                sql = "select id,xing_ming,shou_ji,tou_xiang,ji_fen from [yong_hu] where id = " + dr["fa_bu_yong_hu_id"].ToString();
                OleDbDataReader dr_yong_hu = yong_hu.OleDbHelper5.GetDataReader(sql);
                if (dr_yong_hu.Read())
                {

                    dui_bi_bao += "<div class=\"d_b_y_s_lian_xi_ren\"><img src=\"../../../../tu_pian/wu_tu2.gif\" border=\"0\" height=\"180\" width=\"170\"><br><a href=\"../../../../dp/?id=" + dr_yong_hu["id"].ToString() + "\" >" + HttpUtility.HtmlEncode(ti_qu_zi_fu(dr_yong_hu["xing_ming"].ToString(), 6)) + "</a></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">[<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(dr_yong_hu["ji_fen"].ToString())) + ".gif\" height=\"15\" border='0'>]</div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\">" + HttpUtility.HtmlEncode(dr_yong_hu["shou_ji"].ToString()) + "</div>";
                }
                else
                {
                    // Empty contact, level and phone cells keep the block at 17 cells when the
                    // publishing user is not found.
                    dui_bi_bao += "<div class=\"d_b_y_s_lian_xi_ren\"></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\"></div>";
                    dui_bi_bao += "<div class=\"d_b_y_s_pu_tong\"></div>";
                }
                dr_yong_hu.Close();
                dr_yong_hu.Dispose();
                yong_hu.OleDbHelper5.Close();
            }
            dr.Close();
            dr.Dispose();
            zu_fang.OleDbHelper7.Close();
            // Closes the listing block in both the found and the not-found case.
            dui_bi_bao += "</div>";
        }
        return dui_bi_bao;
    }
}
