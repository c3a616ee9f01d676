/*
 * Builds a static HTML page for one listing in the er_shou_fang table and writes it to disk.
 * esf_nei_rong joins the header, body and footer templates into pageStr. It then runs a fixed
 * sequence of database reads: site settings, the listing, its publisher, related listings, photos
 * and messages. Each result replaces {$...} placeholders throughout pageStr. The method returns
 * "ok" after writing the file, or an empty string when the listing yields no publisher id.
 * diao_yong reaches the same path with a fixed id, and the public properties are filled as side
 * effects of each run.
 */
using System;
using System.Web;
using CBF.Common;

public class esf_nei_rong_Default : PublicClass
{
    /// <summary>
    /// The single FileOper instance that reads every template and writes the finished page.
    /// </summary>
    private FileOper fo = new FileOper();

    /// <summary>
    /// Holds the page while it is being built. esf_nei_rong overwrites it at the start of each
    /// call, so nothing carries over from an earlier run. It is replaced with "ok" once the file is
    /// written. After an early return it keeps the partly filled template.
    /// </summary>
    private string pageStr = string.Empty;

    private string _wang_zhan_ming;//网站名
    private string _ping_dao_ming;//频道名

    private string _biao_ti;//标题
    private string _shuo_ming;//说明
    private string _cheng_shi;//城市

    private string _xian_ming;//县id
    private string _zhen_ming;//镇id

    public esf_nei_rong_Default()
    {
    }

    /// <summary>
    /// Assigned during esf_nei_rong from the company row and read back later in the same run. The
    /// QQ link text, the guest label on messages and the meta description all use it, so it must be
    /// set before those steps.
    /// </summary>
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }

    /// <summary>
    /// Set to the same fixed channel value at the start of every esf_nei_rong run.
    /// </summary>
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }

    /// <summary>
    /// Inside esf_nei_rong a local variable with the same name hides this property, so the listing
    /// title read there is not stored here.
    /// </summary>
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

    /// <summary>
    /// Holds the decoded gong_si_qu_yu value from the company row. It feeds {$gong_si_qu_yu}, the
    /// meta description and the page title.
    /// </summary>
    public string cheng_shi
    {
        get { return _cheng_shi; }
        set { _cheng_shi = value; }
    }

    /// <summary>
    /// xian_ming and zhen_ming receive the names that get_cheng_shi_ming resolves from the
    /// listing's xian_id and zhen_id during esf_nei_rong.
    /// </summary>
    public string xian_ming
    {
        get { return _xian_ming; }
        set { _xian_ming = value; }
    }

    public string zhen_ming
    {
        get { return _zhen_ming; }
        set { _zhen_ming = value; }
    }

    //调用二手房内容，用于首页
    public string diao_yong()
    {
        // Renders the listing with id "241" through the full path and passes back its result: "ok"
        // on success or an empty string.
        return esf_nei_rong("241");
    }

    //显示某个频道的信息
    public string esf_nei_rong(string xin_xi_id)
    {
        //页面
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        // The listing body sits between header and footer. All three are filled together because
        // every later Replace call scans the whole string.
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\nei_rong\", "esf_nei_rong.html");
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\", "wei.html");



        //////设置导航，描述，关键字
        ping_dao_ming = "二手房";  //导航

        //公司区域,联系人,地址,电话1,电话2,电话3,邮箱,别按,网站名,工作时间,统计代码,服务范围,QQ1,QQQ2,QQ3
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Settings come from the row with id 1 of guang_li_yuan. Each text column passes through
        // huan_yuan_te_shu_fu_hao before it is placed in the page.
        System.Data.OleDb.OleDbDataReader myReader2 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        myReader2.Read();

        cheng_shi = huan_yuan_te_shu_fu_hao(myReader2["gong_si_qu_yu"].ToString());

        this.pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(myReader2["lian_xi_ren"].ToString()));
        this.pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(myReader2["di_zhi"].ToString()));
        this.pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(myReader2["dian_hua1"].ToString()));
        // The " - " separator is added even when the second or third phone column is empty.
        this.pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(myReader2["dian_hua2"].ToString()));
        this.pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(myReader2["dian_hua3"].ToString()));

        this.pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(myReader2["you_xiang"].ToString()));
        this.pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(myReader2["bie_an"].ToString()));

        // Kept in the property as well as substituted, because later steps in this method read
        // wang_zhan_ming again.
        wang_zhan_ming = huan_yuan_te_shu_fu_hao(myReader2["wan_zhan_ming"].ToString());
        this.pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

        this.pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(myReader2["gong_zuo_shi_jian"].ToString()));
        this.pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(myReader2["tong_ji_dai_ma"].ToString()));

        string biao_qian;
        //QQ
        if (myReader2["qq1"].ToString() != "")
        {
            // A non-empty qq1 becomes a QQ chat link and image whose alt and title name the site.
            // An empty value erases the placeholder so no raw {$qq1} is left in the page. qq2 and
            // qq3 follow the same pattern.
            this.pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader2["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader2["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            this.pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (myReader2["qq2"].ToString() != "")
        {
            this.pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader2["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader2["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            this.pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (myReader2["qq3"].ToString() != "")
        {
            this.pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + myReader2["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + myReader2["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            this.pageStr = pageStr.Replace("{$qq3}", "");
        }

        biao_qian = "";
        // The wrapper div is emitted only when the service range has text; an empty column leaves
        // the placeholder blank.
        if (myReader2["fu_wu_fan_wei"].ToString() != "")
        {
            biao_qian = "<div class=\"di_nei_rong\">服务范围：" + myReader2["fu_wu_fan_wei"].ToString() + "</div>";
        }
        this.pageStr = pageStr.Replace("{$fu_wu_fan_wei}", biao_qian);

        myReader2.Close();
        myReader2.Dispose();
        // The reader is closed and disposed before its helper is closed. Every later query repeats
        // this order before the same helper opens its next reader.
        guang_li_yuan.OleDbHelper2.Close();

        // These defaults (zero and empty string) remain in force when the listing query returns no
        // row.
        int ping_fen = 0;//总评分
        int dian_ping_ci_shu = 0;//点评次数
       
        string biao_ti = "";//标题
        string nei_rong = "";//内容
        string xian_id = "";//县
        string zhen_id = "";//镇
        string shi = "";//室
        string ting = "";//厅
        string wei = "";//卫
        string chu = "";//橱
        string xiao_qu_ming = "";//小区名
        string xiao_qu_di_zhi = "";//小区地址
        string shou_jia = "";//售价
        string wu_ye_yong_tu = "";//物业用途
        string wu_ye_lei_xing = "";//物业类型
        string zhuang_xiu = "";//装修
        string chao_xiang = "";//朝向
        string chan_quan = "";//产权
        string jie_gou = "";//结构

        string wu_ye_fei = "";//物业费

        string nian_fen = "";//年份
        string pei_tao_she_shi = "";//配套设施
        string te_se_wei_zhi = "";//特色位置
        string xiao_qu = "";//小区
        string she_ji = "";//设计
        string zhuang_kuang = "";//状况
        string xian_lu = "";//线路
        string zhan_tai = "";//站台
        string gong_jiao = "";//公交
        string tui_jian = "";//推荐
        string fa_bu_shi_jian = "";//发布时间
        string tui_jian_shi_jian = "";//推荐时间
        string fa_bu_yong_hu_id = "";//发布用户id
        string mian_ji = "";//面积

        string di_ji_ceng = "";//低几层
        string gong_ji_ceng = "";//共几层
        string duo_shao_qian_yi_ping_fang = "";//每平方多少钱
        string fang_yuan_fen_lei = "";//房源分类
        string liu_lan_ci_shu = "";//浏览次数

        int xin_xi_id_zhi;
        // An empty or non-numeric xin_xi_id parses to 0, so the queries below look for id 0. The
        // raw string is still used later for {$xin_xi_id}, the page URL and the output file name.
        int.TryParse(xin_xi_id, out xin_xi_id_zhi);

        // The query allows up to six rows, but only the first row is read.
        sql = "select top 6 biao_ti,nei_rong,xian_id,zhen_id,shi,ting,wei,chu,xiao_qu_ming,xiao_qu_di_zhi,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,zhuang_xiu,chao_xiang,chan_quan,jie_gou,wu_ye_fei,nian_fen,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,zhuang_kuang,xian_lu,zhan_tai,gong_jiao,tui_jian,fa_bu_shi_jian,tui_jian_shi_jian,fa_bu_yong_hu_id,mian_ji,di_ji_ceng,gong_ji_ceng,duo_shao_qian_yi_ping_fang,fang_yuan_fen_lei,liu_lan_ci_shu,ping_fen,dian_ping_ci_shu from [er_shou_fang] where id = " + xin_xi_id_zhi;
        System.Data.OleDb.OleDbDataReader myReader = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        if (myReader.Read())
        {
            // An empty rating total counts as 0. A value that is not an integer string makes
            // Convert.ToInt32 throw FormatException; the review count below behaves the same way.
            if (myReader["ping_fen"].ToString() != "")
            {
                ping_fen = Convert.ToInt32(myReader["ping_fen"].ToString());
            }
            else
            {
                ping_fen = 0;
            }


            if (myReader["dian_ping_ci_shu"].ToString() != "")
            {
                dian_ping_ci_shu = Convert.ToInt32(myReader["dian_ping_ci_shu"].ToString());
            }
            else
            {
                dian_ping_ci_shu = 0;
            }


            fa_bu_yong_hu_id = myReader["fa_bu_yong_hu_id"].ToString();

            // The title is HTML-encoded here and the description goes through
            // huan_yuan_te_shu_fu_hao. Most other fields stay raw until they are substituted,
            // where many are encoded.
            biao_ti = HttpUtility.HtmlEncode(myReader["biao_ti"].ToString());
            nei_rong = huan_yuan_te_shu_fu_hao(myReader["nei_rong"].ToString());
            xian_id = myReader["xian_id"].ToString();
            zhen_id = myReader["zhen_id"].ToString();
            shi = myReader["shi"].ToString();
            ting = myReader["ting"].ToString();
            wei = myReader["wei"].ToString();
            chu = myReader["chu"].ToString();
            xiao_qu_ming = myReader["xiao_qu_ming"].ToString();
            xiao_qu_di_zhi = myReader["xiao_qu_di_zhi"].ToString();
            shou_jia = myReader["shou_jia"].ToString();
            wu_ye_yong_tu = myReader["wu_ye_yong_tu"].ToString();
            wu_ye_lei_xing = myReader["wu_ye_lei_xing"].ToString();
            zhuang_xiu = myReader["zhuang_xiu"].ToString();
            chao_xiang = myReader["chao_xiang"].ToString();
            chan_quan = myReader["chan_quan"].ToString();
            jie_gou = myReader["jie_gou"].ToString();
            wu_ye_fei = myReader["wu_ye_fei"].ToString();
            nian_fen = myReader["nian_fen"].ToString();
            pei_tao_she_shi = myReader["pei_tao_she_shi"].ToString();
            te_se_wei_zhi = myReader["te_se_wei_zhi"].ToString();
            xiao_qu = myReader["xiao_qu"].ToString();
            she_ji = myReader["she_ji"].ToString();
            zhuang_kuang = myReader["zhuang_kuang"].ToString();
            xian_lu = myReader["xian_lu"].ToString();
            zhan_tai = myReader["zhan_tai"].ToString();
            gong_jiao = myReader["gong_jiao"].ToString();
            tui_jian = myReader["tui_jian"].ToString();

            fa_bu_shi_jian = myReader["fa_bu_shi_jian"].ToString();
            tui_jian_shi_jian = myReader["tui_jian_shi_jian"].ToString();
            fa_bu_yong_hu_id = myReader["fa_bu_yong_hu_id"].ToString();
            mian_ji = myReader["mian_ji"].ToString();
            di_ji_ceng = myReader["di_ji_ceng"].ToString();
            gong_ji_ceng = myReader["gong_ji_ceng"].ToString();
            duo_shao_qian_yi_ping_fang = myReader["duo_shao_qian_yi_ping_fang"].ToString();
            fang_yuan_fen_lei = myReader["fang_yuan_fen_lei"].ToString();
            liu_lan_ci_shu = myReader["liu_lan_ci_shu"].ToString();


        }
        myReader.Close();
        myReader.Dispose();
        er_shou_fang.OleDbHelper6.Close();
        // An empty publisher id, which is also what an unmatched id leaves, ends the run with an
        // empty string. None of the later queries run and no file is written.
        if (fa_bu_yong_hu_id == "")
        {
            return String.Empty;
        }



        //县名和镇名
        xian_ming = get_cheng_shi_ming(xian_id);
        zhen_ming = get_cheng_shi_ming(zhen_id);


        string fa_bu_yong_hu_xing_ming;
        string fa_bu_yong_hu_shou_ji;
        string fa_bu_yong_hu_ji_fen;
        string fa_bu_yong_hu_di_qu;
        string fa_bu_yong_hu_gong_si;
        string fa_bu_yong_hu_zheng_shu;
        string fa_bu_yong_hu_sfz;
        string fa_bu_yong_hu_tou_xiang;
        string fa_bu_yong_hu_lei_xing;
        string fa_bu_yong_hu_cheng_xing;

        //用户信息
        sql = "select xing_ming,shou_ji,ji_fen,xian_id,gong_si,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,tou_xiang,yong_hu_lei_xing,cheng_xing from [yong_hu] where id = " + fa_bu_yong_hu_id;
        System.Data.OleDb.OleDbDataReader myReader3 = yong_hu.OleDbHelper5.GetDataReader(sql);
        if (myReader3.Read())
        {
            fa_bu_yong_hu_xing_ming = HttpUtility.HtmlEncode(myReader3["xing_ming"].ToString());
            fa_bu_yong_hu_shou_ji = myReader3["shou_ji"].ToString();
            fa_bu_yong_hu_ji_fen = myReader3["ji_fen"].ToString();
            fa_bu_yong_hu_di_qu = myReader3["xian_id"].ToString();
            fa_bu_yong_hu_gong_si = myReader3["gong_si"].ToString();
            fa_bu_yong_hu_zheng_shu = myReader3["zheng_shu_tp_shen_he"].ToString();
            fa_bu_yong_hu_sfz = myReader3["sfz_tu_pian_shen_he"].ToString();
            fa_bu_yong_hu_tou_xiang = myReader3["tou_xiang"].ToString();
            fa_bu_yong_hu_lei_xing = myReader3["yong_hu_lei_xing"].ToString();
            fa_bu_yong_hu_cheng_xing = myReader3["cheng_xing"].ToString();
        }
        else
        {
            fa_bu_yong_hu_xing_ming = "";
            fa_bu_yong_hu_shou_ji = "";
            fa_bu_yong_hu_ji_fen = "";
            fa_bu_yong_hu_di_qu = "";
            fa_bu_yong_hu_gong_si = "";
            fa_bu_yong_hu_zheng_shu = "";
            fa_bu_yong_hu_sfz = "";
            fa_bu_yong_hu_tou_xiang = "";
            fa_bu_yong_hu_lei_xing = "";
            fa_bu_yong_hu_cheng_xing = "";
        }
        myReader3.Close();
        myReader3.Dispose();
        yong_hu.OleDbHelper5.Close();

        //认证标识
        biao_qian = "";
        // Only the exact string "1" counts as verified; any other value, including empty, selects
        // the not-verified image and title. The ID-card badge always comes first, then the
        // certificate badge.
        if (fa_bu_yong_hu_sfz == "1")
        {
            biao_qian = biao_qian + "<img title=\"" + fa_bu_yong_hu_xing_ming + "的身份证已通过认证\" src=\"../../../../tu_pian/sfztgyz.gif\" >";
        }
        else
        {
            biao_qian = biao_qian + "<img title=\"" + fa_bu_yong_hu_xing_ming + "的身份证未通过认证\" src=\"../../../../tu_pian/sfzwtgyz.gif\" >";

        }
        if (fa_bu_yong_hu_zheng_shu == "1")
        {
            biao_qian = biao_qian + "<img title=\"" + fa_bu_yong_hu_xing_ming + "的从业证书已通过认证\" src=\"../../../../tu_pian/zstgyz.gif\" >";
        }
        else
        {
            biao_qian = biao_qian + "<img title=\"" + fa_bu_yong_hu_xing_ming + "的从业证书未通过认证\" src=\"../../../../tu_pian/zswtgyz.gif\" >";
        }
        this.pageStr = pageStr.Replace("{$ren_zheng}", biao_qian);

        //头像
        if (fa_bu_yong_hu_tou_xiang == "")
        {
            biao_qian = "../../../../tu_pian/wu_tu.gif";

        }
        else
        {
            biao_qian = "../../../../yong_hu/tou_xiang/" + fa_bu_yong_hu_tou_xiang;
        }
        this.pageStr = pageStr.Replace("{$tou_xiang_suo_lue_tu}", biao_qian);

        //积分
        this.pageStr = pageStr.Replace("{$ji_fen}", "<img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(Convert.ToInt32(fa_bu_yong_hu_ji_fen == "" ? "0" : fa_bu_yong_hu_ji_fen)) + ".gif\" height=\"9\" border='0'>");

        //服务区域
        this.pageStr = pageStr.Replace("{$fu_wu_qu_yu}", get_cheng_shi_ming(fa_bu_yong_hu_di_qu));

        //公司
        this.pageStr = pageStr.Replace("{$gong_si}", ti_qu_zi_fu(fa_bu_yong_hu_gong_si, 8));


        this.pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);



        //同一小区房源标签
        biao_qian = "";
        // Lists other listings whose estate name contains this one, newest first, excluding the
        // current id. Single quotes are doubled to keep the SQL literal intact. An empty estate
        // name gives LIKE '%%', which matches every row with a non-null name.
        sql = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id_zhi + " and  xiao_qu_ming like '%" + xiao_qu_ming.Replace("'", "''") + "%' order by fa_bu_shi_jian desc";
        System.Data.OleDb.OleDbDataReader myReader7 = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        // The loop cap equals the TOP 10 in the query, and the loop stops at the first failed
        // Read. Each link uses /esf + shi_jian_mu_lu(date) + id + .html, the same layout the write
        // at the end uses. The title attribute holds the full encoded title; the visible text is
        // ti_qu_zi_fu(title, 16), also encoded.
        for (int i = 0; i < 10; i++)
        {
            if (myReader7.Read() == false)
            {
                break;
            }
            else
            {
                biao_qian = biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(myReader7["fa_bu_shi_jian"].ToString()) + myReader7["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(myReader7["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(myReader7["biao_ti"].ToString(), 16)) + "</a></div>";
            }
        }
        myReader7.Close();
        myReader7.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        this.pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        this.pageStr = pageStr.Replace("{$tong_yi_xiao_qu_fang_yuan_biao_qian}", biao_qian);

        //同一镇的房源标签
        biao_qian = "";
        // An empty zhen_id turns the filter into "zhen_id is null", which groups listings that
        // have no town. Any other value is compared with =.
        sql = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id_zhi + " and  zhen_id " + (zhen_id == "" ? "is null" : "= " + zhen_id) + " order by fa_bu_shi_jian desc";
        myReader7 = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        for (int i = 0; i < 10; i++)
        {
            if (myReader7.Read() == false)
            {
                break;
            }
            else
            {
                biao_qian = biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(myReader7["fa_bu_shi_jian"].ToString()) + myReader7["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(myReader7["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(myReader7["biao_ti"].ToString(), 16)) + "</a></div>";
            }
        }
        myReader7.Close();
        myReader7.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        this.pageStr = pageStr.Replace("{$tong_yi_ge_zhen_fang_yuan_biao_qian}", biao_qian);


        //同一个人的房源标签
        biao_qian = "";
        // Same-publisher listings. fa_bu_yong_hu_id is non-empty here because the early return
        // above excludes the empty case.
        sql = "select top 10 id,biao_ti,fa_bu_shi_jian from [er_shou_fang] where id <> " + xin_xi_id_zhi + " and  fa_bu_yong_hu_id = " + fa_bu_yong_hu_id + " order by fa_bu_shi_jian desc";
        myReader7 = er_shou_fang.OleDbHelper6.GetDataReader(sql);
        for (int i = 0; i < 10; i++)
        {
            if (myReader7.Read() == false)
            {
                break;
            }
            else
            {
                biao_qian = biao_qian + "<div class=\"l_b_x_y_v_xiang2\"><a target=\"_blank\" href=\"/esf" + shi_jian_mu_lu(myReader7["fa_bu_shi_jian"].ToString()) + myReader7["id"].ToString() + ".html\" title=\"" + HttpUtility.HtmlEncode(myReader7["biao_ti"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(myReader7["biao_ti"].ToString(), 16)) + "</a></div>";
            }
        }
        myReader7.Close();
        myReader7.Dispose();
        er_shou_fang.OleDbHelper6.Close();

        this.pageStr = pageStr.Replace("{$xing_ming}", fa_bu_yong_hu_xing_ming);
        this.pageStr = pageStr.Replace("{$tong_yi_ge_ren_fang_yuan_biao_qian}", biao_qian);



        string fa_bu_tu_pian_biao_qian = "";
        string di_yi_zhang_tu_pian_lu_jing = "";
        string lu_jing;
        //图片
        string tu_pian_shi = "";
        string tu_pian_ting = "";
        string tu_pian_lei_xing = "";


        // Up to five photos, newest first. Each photo path uses that photo's own shi_jian through
        // shi_jian_mu_lu.
        sql = "select top 5 wen_jian_ming,shi_jian,tu_pian_lei_xing,shi,ting,miao_shu from [esf_tu_pian] where dui_ying_fang_yuan_id = " + xin_xi_id_zhi + " order by shi_jian desc";
        System.Data.OleDb.OleDbDataReader myReader8 = esf_tu_pian.OleDbHelper12.GetDataReader(sql);
        for (int i = 0; i < 5; i++)
        {
            if (myReader8.Read() == false)
            {
                break;
            }
            else
            {
                //图片路径
                lu_jing = "../../../../esf/tu_pian" + shi_jian_mu_lu(myReader8["shi_jian"].ToString()) + myReader8["wen_jian_ming"].ToString();
                // The first photo read, the newest, also fills {$di_yi_zhang_tu_pian_lu_jing}.
                // With no photos that placeholder becomes empty.
                if (i == 0)
                {
                    di_yi_zhang_tu_pian_lu_jing = lu_jing;
                }

                if (myReader8["shi"].ToString() != "")
                {
                    tu_pian_shi = myReader8["shi"].ToString() + "室，";
                }
                if (myReader8["ting"].ToString() != "")
                {
                    tu_pian_ting = myReader8["ting"].ToString() + "厅，";
                }

                // Type codes "1" to "4" map to the four label texts.
                switch (myReader8["tu_pian_lei_xing"].ToString())
                {
                    case "1":
                        tu_pian_lei_xing = "室内图";
                        break;
                    case "2":
                        tu_pian_lei_xing = "小区图";
                        break;
                    case "3":
                        tu_pian_lei_xing = "户型图";
                        break;
                    case "4":
                        tu_pian_lei_xing = "展示图";
                        break;
                }

                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "<div class=\"er_shou_fang_pai_xu\">";
                //图片类型
                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "<div class=\"f_y_f_l_x_bei_dian\"><div class=\"f_y_f_l_x_b_d_shang\">" + tu_pian_lei_xing + "</div></div>";
                //跳转到顶部
                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "<div class=\"f_y_f_l_you3\"><a href=\"#tou_bu_zi_liao\"><img src=\"../../../../tu_pian/tou_bu_zi_liao.gif\" alt=\"返回顶部\" border=\"0\"></a></div>";

                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "</div>";

                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "<div class=\"fang_yuan_xiang_xi\">";
                //图片
                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "<a href='" + lu_jing + "' target=\"_blank\"><img src=\"" + lu_jing + "\" alt=\"" + tu_pian_shi + tu_pian_ting + HttpUtility.HtmlEncode(myReader8["miao_shu"].ToString()) + "\" ";
                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "align='center' width=\"600\" height=\"480\" border=\"0\"></a>";
                fa_bu_tu_pian_biao_qian = fa_bu_tu_pian_biao_qian + "</div>";
            }
        }
        myReader8.Close();
        myReader8.Dispose();
        esf_tu_pian.OleDbHelper12.Close();

        this.pageStr = pageStr.Replace("{$di_yi_zhang_tu_pian_lu_jing}", di_yi_zhang_tu_pian_lu_jing);
        this.pageStr = pageStr.Replace("{$tu_pian_biao_qian}", fa_bu_tu_pian_biao_qian);

        //评分
        string ping_fen_wei_zhi;
        string zhi_zheng_wei_zhi;
        string pf = "";
        pf = fo.readOneFile(@"\mo_ban\qi_ta\fang_yuan_dian_ping\", "esf_dian_ping.html");
        pf = pf.Replace("{$xin_xi_id}", xin_xi_id);


        // The average is kept scaled by ten using integer division. For example, 45 points over 10
        // reviews gives 450/10 = 45, and 7 over 3 gives 70/3 = 23. A zero total or a zero count
        // gives "0", which also avoids dividing by zero.
        if (ping_fen > 0 && dian_ping_ci_shu > 0)
        {
            ping_fen_wei_zhi = Convert.ToInt32((ping_fen * 10) / dian_ping_ci_shu).ToString();
        }
        else
        {
            ping_fen_wei_zhi = "0";
        }

        if (Convert.ToInt32(ping_fen_wei_zhi) > 0)
        {
            // Worked example for a scaled score of 45: 59 + (35 * 81) / 10 = 59 + 283 = 342. A
            // score of 10 gives 59. The result is placed into {$zhi_zheng_wei_zhi} of the rating
            // template.
            zhi_zheng_wei_zhi = (59 + ((Convert.ToInt32(ping_fen_wei_zhi) - 10) * 81 / 10)).ToString();
        }
        else
        {
            zhi_zheng_wei_zhi = "0";
        }
        pf = pf.Replace("{$zhi_zheng_wei_zhi}", zhi_zheng_wei_zhi);
        // Dividing the scaled score by 10 gives the displayed average: 45 becomes 4.5 and 23
        // becomes 2.3. double.ToString uses the current culture's decimal separator.
        pf = pf.Replace("{$ping_jun_de_fen}", (Convert.ToDouble(ping_fen_wei_zhi) / 10).ToString());
        pf = pf.Replace("{$dian_ping_ci_shu}", dian_ping_ci_shu.ToString());

        this.pageStr = pageStr.Replace("{$ping_fen_biao_qian}", pf);


        //留言
        string zui_xin_liu_yan = "";
        string ying_yong_hu_si_fa;
        string shi_jian;

        ying_yong_hu_si_fa = this.wang_zhan_ming + "<font color=\"red\">游客</font>";
        //得到留言信息
        sql = "select top 10 fa_xin_ren_id,shi_jian,nei_rong from [duan_xin] where fen_lei = 1 and dui_ying_fang_yuan_id = " + xin_xi_id_zhi + " order by id desc";
        System.Data.OleDb.OleDbDataReader myReader6 = duan_xin.OleDbHelper3.GetDataReader(sql);
        for (int i = 0; i < 10; i++)
        {
            if (myReader6.Read() == false)
            {
                break;
            }
            else
            {
                // The label is reset for every message so a sender name found for an earlier
                // message does not carry over to the next.
                ying_yong_hu_si_fa = this.wang_zhan_ming + "<font color=\"red\">游客</font>";
                // An empty or "0" sender id keeps the guest label. Any other id triggers a name
                // lookup, and the guest label also stays if no user row matches.
                if (myReader6["fa_xin_ren_id"].ToString() != "" && myReader6["fa_xin_ren_id"].ToString() != "0")
                {
                    sql = "select xing_ming from [yong_hu] where id = " + myReader6["fa_xin_ren_id"].ToString();
                    // This lookup goes through yong_hu.OleDbHelper5, a different helper from
                    // duan_xin.OleDbHelper3, which still holds the open message reader.
                    System.Data.OleDb.OleDbDataReader myReader4 = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (myReader4.Read())
                    {
                        ying_yong_hu_si_fa = this.wang_zhan_ming + "用户<font color=\"red\">" + HttpUtility.HtmlEncode(myReader4["xing_ming"].ToString()) + "</font>";
                    }
                    myReader4.Close();
                    myReader4.Dispose();
                    yong_hu.OleDbHelper5.Close();
                }

                shi_jian = myReader6["shi_jian"].ToString();

                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_lybt\">";
                zui_xin_liu_yan = zui_xin_liu_yan + ying_yong_hu_si_fa + " 留言于 " + shi_jian;
                zui_xin_liu_yan = zui_xin_liu_yan + "</div>";

                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"fang_yuan_xiang_xi\">";
                // The contact-phone label is swapped for '*' and only the text before the first
                // '*' is kept, which drops the label and everything after it. A '*' already in the
                // text also cuts there, so "abc*def" shows "abc". The kept part is then encoded.
                zui_xin_liu_yan = zui_xin_liu_yan + "<div class=\"f_y_x_x_1hang\">" + HttpUtility.HtmlEncode(myReader6["nei_rong"].ToString().Replace("我的联系电话：", "*").Split('*')[0]) + "</div>";
                zui_xin_liu_yan = zui_xin_liu_yan + "</div>";
            }
        }
        myReader6.Close();
        myReader6.Dispose();
        duan_xin.OleDbHelper3.Close();


        this.pageStr = pageStr.Replace("{$zui_xin_liu_yan}", zui_xin_liu_yan);


        //留言
        pf = "";
        // The fragments inserted here and below are added as read, apart from {$fen_lei} and
        // {$tiao_zhuang_dao}. Any other placeholder they contain is filled by the later Replace
        // calls on pageStr that use the same name.
        pf = fo.readOneFile(@"\mo_ban\qi_ta\", "zai_xian_liu_yan.html");
        pf = pf.Replace("{$fen_lei}", "1");
        this.pageStr = pageStr.Replace("{$zai_xian_liu_yan}", pf);


        //发送邮件
        pf = "";
        pf = fo.readOneFile(@"\mo_ban\qi_ta\", "fa_song_you_jian.html");
        pf = pf.Replace("{$fen_lei}", "1");
        pf = pf.Replace("{$tiao_zhuang_dao}", "esf_you_jian");
        this.pageStr = pageStr.Replace("{$fa_song_you_jian}", pf);


        //预约看房
        pf = "";
        pf = fo.readOneFile(@"\mo_ban\qi_ta\", "yu_yue_kan_fang.html");
        this.pageStr = pageStr.Replace("{$yu_yue_kan_fang}", pf);



        //诚信声明标识
        biao_qian = "<img src=\"../../../../tu_pian/cxsm.jpg\" border=\"0\" height=\"12\" width=\"15\">该经纪人未进行诚信声明";
        // Only "1" selects the declared badge; every other value, including empty, keeps the
        // default set just above.
        if (fa_bu_yong_hu_cheng_xing == "1")
        {
            biao_qian = "<img src=\"../../../../tu_pian/fef.gif\" border=\"0\" height=\"12\" width=\"15\">该经纪人已进行诚信声明";
        }
        this.pageStr = pageStr.Replace("{$cheng_xing_sheng_ming_biao_qian}", biao_qian);


        //图片链接行和文字链接行
        this.pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        this.pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");


        //导航信息
        //当前域名
        this.pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        this.pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);


        this.pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);
        this.pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        this.pageStr = pageStr.Replace("{$biao_ti2}", biao_ti);

        this.pageStr = pageStr.Replace("{$xian_id}", xian_id);
        this.pageStr = pageStr.Replace("{$xian_ming}", xian_ming);
        this.pageStr = pageStr.Replace("{$zhen_id}", zhen_id);
        this.pageStr = pageStr.Replace("{$zhen_ming}", zhen_ming);
        this.pageStr = pageStr.Replace("{$xiao_qu_ming}", HttpUtility.HtmlEncode(xiao_qu_ming));
        this.pageStr = pageStr.Replace("{$wu_ye_yong_tu}", HttpUtility.HtmlEncode(wu_ye_yong_tu));


        this.pageStr = pageStr.Replace("{$shi}", HttpUtility.HtmlEncode(shi));
        this.pageStr = pageStr.Replace("{$ting}", HttpUtility.HtmlEncode(ting));
        this.pageStr = pageStr.Replace("{$wei}", HttpUtility.HtmlEncode(wei));
        this.pageStr = pageStr.Replace("{$chu}", HttpUtility.HtmlEncode(chu));
        this.pageStr = pageStr.Replace("{$mian_ji}", HttpUtility.HtmlEncode(mian_ji));
        this.pageStr = pageStr.Replace("{$shou_jia}", HttpUtility.HtmlEncode(shou_jia));

        //房源详细页面
        this.pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../esf" + shi_jian_mu_lu(fa_bu_shi_jian) + xin_xi_id + ".html");
        this.pageStr = pageStr.Replace("{$fa_bu_shi_jian}", fa_bu_shi_jian);

        // The county name in brackets goes in front of the encoded estate address.
        this.pageStr = pageStr.Replace("{$xiao_qu_di_zhi}", "[" + xian_ming + "]" + HttpUtility.HtmlEncode(xiao_qu_di_zhi));
        this.pageStr = pageStr.Replace("{$chao_xiang}", HttpUtility.HtmlEncode(chao_xiang));
        this.pageStr = pageStr.Replace("{$nian_fen}", HttpUtility.HtmlEncode(nian_fen));
        this.pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        this.pageStr = pageStr.Replace("{$di_ji_ceng}", HttpUtility.HtmlEncode(di_ji_ceng));
        this.pageStr = pageStr.Replace("{$gong_ji_ceng}", HttpUtility.HtmlEncode(gong_ji_ceng));

        //每平方
        decimal shou_jia_zhi, mian_ji_zhi;
        // The price per unit area is price times 10000 divided by area, truncated; the title shows
        // shou_jia followed by 万. For example, 85 and 100 give 8500, and 85 and 90 give 9444.44,
        // which becomes 9444. If either value fails to parse, or the area is 0, the stored
        // duo_shao_qian_yi_ping_fang is shown instead. decimal.TryParse follows the current
        // culture.
        if (decimal.TryParse(shou_jia, out shou_jia_zhi) && decimal.TryParse(mian_ji, out mian_ji_zhi) && mian_ji_zhi != 0)
        {
            duo_shao_qian_yi_ping_fang = decimal.Truncate(shou_jia_zhi * 10000 / mian_ji_zhi).ToString();
        }
        this.pageStr = pageStr.Replace("{$dan_jia}", duo_shao_qian_yi_ping_fang);


        //联系个人或经纪人
        this.pageStr = pageStr.Replace("{$shou_ji}", fa_bu_yong_hu_shou_ji);

        //房源描述
        this.pageStr = pageStr.Replace("{$nei_rong}", nei_rong);


        //编辑筛选区
        this.pageStr = pageStr.Replace("{$zhuang_xiu}", HttpUtility.HtmlEncode(zhuang_xiu));
        this.pageStr = pageStr.Replace("{$lou_ceng_deng_ji}", wu_ye_lei_xing);
        this.pageStr = pageStr.Replace("{$chan_quan}", chan_quan);
        this.pageStr = pageStr.Replace("{$wu_ye_fei}", wu_ye_fei);
        // This call passes the user-type string, while the points badge above passes an integer to
        // yong_hu_deng_ji.
        this.pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(fa_bu_yong_hu_lei_xing));
        // ",0" is removed first, then "0,". For example, "0,2,0" becomes "0,2" and then "2", and
        // "1,0,3" becomes "1,3".
        this.pageStr = pageStr.Replace("{$pei_tao_she_shi}", pei_tao_she_shi.Replace(",0", "").Replace("0,", ""));
        // Line and stop values are turned into names by get_xian_lu_or_zhan_tai_ming before
        // substitution.
        this.pageStr = pageStr.Replace("{$xian_lu}", get_xian_lu_or_zhan_tai_ming(xian_lu));
        this.pageStr = pageStr.Replace("{$zhan_tai}", get_xian_lu_or_zhan_tai_ming(zhan_tai));

        this.pageStr = pageStr.Replace("{$fa_bu_yong_hu_id}", fa_bu_yong_hu_id);
        this.pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);


        //顶部导航和页脚与方到版
        //顶部导航
        this.pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("1"));//信息分类，用于显示导航
        //热门搜索
        this.pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("1", 5));


        //描述和关键字
        this.pageStr = pageStr.Replace("{$shuo_ming}", wang_zhan_ming + "提供" + cheng_shi + xiao_qu_ming + "二手房出售信息," + ti_qu_zi_fu(qu_diao_html(nei_rong), 40) + "," + cheng_shi + "房屋出售信息," + cheng_shi + "二手房价格, " + wang_zhan_ming + "-" + cheng_shi + "专业房产网站");

        //标题
        this.pageStr = pageStr.Replace("{$biao_ti}", xiao_qu_ming + "二手房出售," + cheng_shi + xiao_qu_ming + " " + shi + "室" + ting + "厅 房价:" + shou_jia + "万 " + xiao_qu_ming + zhen_ming + xian_lu);

        //返回倒版
        this.pageStr = pageStr + fang_dao_ban("no", "yes");


        //输出静态文件
        //保存的文件名   
        string bao_cun_wen_jian_ming = xin_xi_id + ".html";
        // The directory is "\esf" + shi_jian_mu_lu(fa_bu_shi_jian) and the name is the raw
        // xin_xi_id plus ".html". This matches the hrefs built for related listings.
        fo.writeOneFile(@"\esf" + shi_jian_mu_lu(fa_bu_shi_jian), bao_cun_wen_jian_ming, pageStr);


        // The page text in the field is discarded once written; callers only see "ok".
        pageStr = "ok";

        return pageStr;
    }

}
