using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.OleDb;
public partial class fa_bu_chu_shou_Default : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    private string _wang_zhan_ming;
    private string _ping_dao_ming;
    private string _yong_hu_id;
    private string _biao_ti;
    private string _shuo_ming;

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
    public string fa_bu_chu_shou()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        DateTime get_shi_jian = System.DateTime.Now;
        yong_hu_id = set_or_get_ip_admin("", "get");
        if (!shi_shu_zi_id(yong_hu_id))
        {
            return "<script> alert('没有此用户名 (*^__^*)！'); </script>" +
        "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        string dir_path = "\\yong_hu\\xiu_gai_chu_shou\\up\\gif_ming\\";
        string file_name = yong_hu_id + ".txt";
        string file_content = fo.readOneFile(dir_path, file_name);
        string[] arr = file_content.Split(',');

        yong_hu_id = set_or_get_ip_admin("", "get");
        if (!shi_shu_zi_id(yong_hu_id))
        {
            return "<script> alert('没有此用户名 (*^__^*)！'); </script>" +
        "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        string yong_hu_lei_xing = "";
        string shang_jia_chu_shou = "";
        string shi_fou_vip = "";

        string cmd = "select id,yong_hu_lei_xing,shang_jia_chu_shou,shi_fou_vip from [yong_hu] where id = " + yong_hu_id + "";
        OleDbDataReader dr = yong_hu.OleDbHelper5.GetDataReader(cmd);
        if (dr.Read())
        {
            yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
            shang_jia_chu_shou = dr["shang_jia_chu_shou"].ToString();
            shi_fou_vip = dr["shi_fou_vip"].ToString();
        }
        else
        {
            dr.Close();
            dr.Dispose();
            yong_hu.OleDbHelper5.Close();
            return "<script> alert('没有此用户名 (*^__^*)！'); </script>" +
        "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        dr.Close();
        dr.Dispose();
        yong_hu.OleDbHelper5.Close();
        switch (xing_wei)
        {
            case "":
                {
                    pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                    pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                    pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

                    ping_dao_ming = "会员后台管理";
                    cmd = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                    OleDbDataReader dr_guang_li_yuan = guang_li_yuan.OleDbHelper2.GetDataReader(cmd);
                    dr_guang_li_yuan.Read();

                    pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_si_qu_yu"].ToString()));
                    pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["lian_xi_ren"].ToString()));
                    pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["di_zhi"].ToString()));
                    pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua1"].ToString()));
                    pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua2"].ToString()));
                    pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua3"].ToString()));
                    pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["you_xiang"].ToString()));
                    pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["bie_an"].ToString()));
                    string wang_zhan_ming_us = huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString());
                    pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming_us);
                    pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString()));
                    pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_zuo_shi_jian"].ToString()));
                    pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["tong_ji_dai_ma"].ToString()));
                    if (dr_guang_li_yuan["qq1"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming_us + "发消息\" title=\"点击这里给" + wang_zhan_ming_us + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq1}", "");
                    }
                    if (dr_guang_li_yuan["qq2"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming_us + "发消息\" title=\"点击这里给" + wang_zhan_ming_us + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq2}", "");
                    }
                    if (dr_guang_li_yuan["qq3"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming_us + "发消息\" title=\"点击这里给" + wang_zhan_ming_us + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq3}", "");
                    }
                    string fu_wu_fan_wei = "";
                    if (dr_guang_li_yuan["fu_wu_fan_wei"].ToString() != "")
                    {
                        fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_guang_li_yuan["fu_wu_fan_wei"].ToString() + "</div>";
                    }
                    pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                    pageStr = pageStr.Replace("{$shuo_ming}", dr_guang_li_yuan["fu_wu_fan_wei"].ToString());

                    dr_guang_li_yuan.Close();
                    dr_guang_li_yuan.Dispose();
                    guang_li_yuan.OleDbHelper2.Close();

                    string yong_hu_guan_li_zuo = "";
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
                    yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", yong_hu_guan_li_zuo);
                    pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);

                    string biao_ming = "";
                    switch (yong_hu_lei_xing)
                    {
                        case "1":
                            biao_ming = "ye_zhu";
                            break;
                        case "2":
                            biao_ming = "jing_ji_ren";
                            if (shi_fou_vip == "1" || shi_fou_vip == "2")
                            {
                                biao_ming = "vip";
                            }
                            break;
                        case "3":
                            biao_ming = "zhong_jie_gong_si";
                            break;
                    }
                    string yong_hu_guan_li_you = "";
                    int yi_fa_bu_shu = 0;
                    yi_fa_bu_shu = er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 and fa_bu_yong_hu_id = " + yong_hu_id);
                    er_shou_fang.OleDbHelper6.Close();
                    int quan_xian_fa_bu_chu_shou = 0;
                    quan_xian_fa_bu_chu_shou = yong_hu_quan_xian.OleDbHelper16.ExecuteScalar("select fa_bu_chu_shou from [" + biao_ming + "] where id = 1");
                    yong_hu_quan_xian.OleDbHelper16.Close();
                    if (yi_fa_bu_shu >= quan_xian_fa_bu_chu_shou)
                    {
                        yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "fa_bu_chu_shuo_xian_zhi.html");
                        yong_hu_guan_li_you = yong_hu_guan_li_you.Replace("{$tiao_shu}", quan_xian_fa_bu_chu_shou.ToString());
                    }
                    else
                    {

                        yong_hu_guan_li_you = fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "fa_bu_chu_shou.html");
                    }
                    pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);

                    pageStr = pageStr.Replace(">发布房源</a>", "><strong>发布房源</strong></a>");

                    //--------城/区-----------
                    string xian_cai_dan_biao = "<select name=\"xian_id\" id=\"xian_id\" style=\"width:88px;margin:0 0 0 0;\"  onchange=\"rxian_id(this);\">";
                    xian_cai_dan_biao = xian_cai_dan_biao + "<option value=\"\">请选择</option>";
                    cmd = "select id,qu_yu_ming from [qu_yu] where shang_ji_qu_yu_id = 0";
                    OleDbDataReader dr_qu = qu_yu.OleDbHelper4.GetDataReader(cmd);
                    while (dr_qu.Read())
                    {
                        xian_cai_dan_biao = xian_cai_dan_biao + "<option value=\"" + dr_qu["id"].ToString() + "\">" + dr_qu["qu_yu_ming"].ToString() + "</option>";
                    }
                    dr_qu.Close();
                    dr_qu.Dispose();
                    qu_yu.OleDbHelper4.Close();
                    xian_cai_dan_biao = xian_cai_dan_biao + "</select>";
                    pageStr = pageStr.Replace("{$xian_cai_dan}", xian_cai_dan_biao);
                    //-------城/区--------

                    //--------地铁线路-----------
                    string di_tie_xian_lu_cai_dan_biao = "<select name=\"xian_lu\" id=\"xian_lu\" style=\"width:88px;margin:0 0 0 0;\"  onchange=\"rxian_lu(this);\">";
                    di_tie_xian_lu_cai_dan_biao = di_tie_xian_lu_cai_dan_biao + "<option value=\"\">请选择</option>";
                    cmd = "select id,qu_yu_ming from [di_tie] where shang_ji_qu_yu_id = 0";
                    OleDbDataReader dr_xian_lu = di_tie.OleDbHelper11.GetDataReader(cmd);
                    while (dr_xian_lu.Read())
                    {
                        di_tie_xian_lu_cai_dan_biao = di_tie_xian_lu_cai_dan_biao + "<option value=\"" + dr_xian_lu["id"].ToString() + "\">" + dr_xian_lu["qu_yu_ming"].ToString() + "</option>";
                    }
                    dr_xian_lu.Close();
                    dr_xian_lu.Dispose();
                    di_tie.OleDbHelper11.Close();
                    di_tie_xian_lu_cai_dan_biao = di_tie_xian_lu_cai_dan_biao + "</select>";
                    pageStr = pageStr.Replace("{$di_tie_xian_lu_cai_dan}", di_tie_xian_lu_cai_dan_biao);
                    //-------地铁线路--------

                    string nian_fen = "<select name=\"nian_fen\" id=\"nian_fen\" style=\"width:80px;margin:0 0 0 0;\"  onchange=\"rnian_fen(this);\">";
                    nian_fen = nian_fen + "<option value=\"\"></option>";
                    int year_now = get_shi_jian.Year;
                    int year = year_now - 30;
                    do
                    {
                        nian_fen = nian_fen + "<option value=\"" + year + "\">" + year + "</option>";
                        year++;
                    }
                    while (year != year_now);//添加过去三十年选项
                    nian_fen = nian_fen + "</select>";
                    pageStr = pageStr.Replace("{$nian_fen_cai_dang}", nian_fen);//输出年份菜单

                    string up_dir_path = "\\esf\\tu_pian" + shi_jian_mu_lu(get_shi_jian.ToString()).Replace("/", @"\\");
                    if (file_content != "没有读取到数据" && file_content != "")
                    {
                        for (int i = 0; i < arr.Length; i++)
                        {
                            FileDel(up_dir_path + arr[i].Split('*')[0]);
                        }
                    }
                    fo.writeOneFile(dir_path, file_name, "");

                    cmd = "select shang_jia_chu_shou from [" + biao_ming + "] where id = 1 order by id desc";
                    OleDbDataReader objRs_sc = yong_hu_quan_xian.OleDbHelper16.GetDataReader(cmd);
                    objRs_sc.Read();
                    string quan_xian_shang_jia_chu_shou = objRs_sc["shang_jia_chu_shou"].ToString();
                    objRs_sc.Close();
                    objRs_sc.Dispose();
                    yong_hu_quan_xian.OleDbHelper16.Close();
                    if (quan_xian_shang_jia_chu_shou == "")
                    {
                        quan_xian_shang_jia_chu_shou = "0";
                    }

                    if (shang_jia_chu_shou == "")
                    {
                        shang_jia_chu_shou = "0";
                    }
                    string shi_fou_shang_jia_biao_qian = "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\" checked=\"true\">待上架";

                    shi_fou_shang_jia_biao_qian = shi_fou_shang_jia_biao_qian + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"1\" disabled=\"true\">上架";
                    if (Convert.ToInt32(quan_xian_shang_jia_chu_shou) > Convert.ToInt32(shang_jia_chu_shou))
                    {
                        shi_fou_shang_jia_biao_qian = "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"3\">待上架";

                        shi_fou_shang_jia_biao_qian = shi_fou_shang_jia_biao_qian + "<input type=\"radio\" name=\"shi_fou_shang_jia\" value=\"0\" checked=\"true\">上架";
                    }
                    pageStr = pageStr.Replace("{$shi_fou_shang_jia_biao_qian}", shi_fou_shang_jia_biao_qian);//输出是否上架标签

                    pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                    pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                    pageStr = pageStr.Replace("{$re_men_sou_suo}", re_men_sou_suo("", 5));

                    pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
                    pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
                    break;
                }
            case "ti_jiao":
                {
                    string biao_ti = Request.Form["biao_ti"];
                    if (biao_ti == "" || biao_ti == null)
                    {
                        biao_ti = "0";
                    }
                    string xiao_qu_ming = Request.Form["xiao_qu_ming"];
                    if (xiao_qu_ming == "" || xiao_qu_ming == null)
                    {
                        xiao_qu_ming = "0";
                    }
                    string xiao_qu_di_zhi = Request.Form["xiao_qu_di_zhi"];
                    if (xiao_qu_di_zhi == "" || xiao_qu_di_zhi == null)
                    {
                        xiao_qu_di_zhi = "0";
                    }
                    string xian_id = Request.Form["xian_id"];
                    if (xian_id == "" || xian_id == null)
                    {
                        xian_id = "0";
                    }
                    string zhen_id = Request.Form["zhen_id"];
                    if (zhen_id == "" || zhen_id == null)
                    {
                        zhen_id = "0";
                    }
                    string shi = Request.Form["shi"];
                    if (shi == "" || shi == null)
                    {
                        shi = "0";
                    }
                    string ting = Request.Form["ting"];
                    if (ting == "" || ting == null)
                    {
                        ting = "0";
                    }
                    string wei = Request.Form["wei"];
                    if (wei == "" || wei == null)
                    {
                        wei = "0";
                    }

                    string chu = Request.Form["chu"];
                    if (chu == "" || chu == null)
                    {
                        chu = "0";
                    }

                    string shou_jia = Request.Form["shou_jia"];
                    if (shou_jia == "" || shou_jia == null)
                    {
                        shou_jia = "0";
                    }

                    string wu_ye_yong_tu = Request.Form["wu_ye_yong_tu"];
                    if (wu_ye_yong_tu == "" || wu_ye_yong_tu == null)
                    {
                        wu_ye_yong_tu = "0";
                    }

                    string wu_ye_lei_xing = Request.Form["wu_ye_lei_xing"];
                    if (wu_ye_lei_xing == "" || wu_ye_lei_xing == null)
                    {
                        wu_ye_lei_xing = "0";
                    }

                    string di_ji_ceng = Request.Form["di_ji_ceng"];
                    if (di_ji_ceng == "" || di_ji_ceng == "0" || di_ji_ceng == null)
                    {
                        di_ji_ceng = "1";
                    }
                    string gong_ji_ceng = Request.Form["gong_ji_ceng"];
                    if (gong_ji_ceng == "" || gong_ji_ceng == "0" || gong_ji_ceng == null)
                    {
                        gong_ji_ceng = "1";
                    }
                    string mian_ji = Request.Form["mian_ji"];
                    if (mian_ji == "" || mian_ji == null)
                    {
                        mian_ji = "0";
                    }
                    string zhuang_xiu = Request.Form["zhuang_xiu"];
                    if (zhuang_xiu == "" || zhuang_xiu == null)
                    {
                        zhuang_xiu = "0";
                    }
                    string chao_xiang = Request.Form["chao_xiang"];
                    if (chao_xiang == "" || chao_xiang == null)
                    {
                        chao_xiang = "0";
                    }
                    string chan_quan = Request.Form["chan_quan"];
                    if (chan_quan == "" || chan_quan == null)
                    {
                        chan_quan = "0";
                    }

                    string jie_gou = Request.Form["jie_gou"];
                    if (jie_gou == "" || jie_gou == null)
                    {
                        jie_gou = "0";
                    }

                    string nian_fen = Request.Form["nian_fen"];
                    if (nian_fen == "" || nian_fen == null)
                    {
                        nian_fen = "0";
                    }


                    string wu_ye_fei = Request.Form["wu_ye_fei"];
                    if (wu_ye_fei == "" || wu_ye_fei == null)
                    {
                        wu_ye_fei = "0";
                    }
                    string wu_ye_fei_dan_wei = Request.Form["wu_ye_fei_dan_wei"];
                    if (wu_ye_fei_dan_wei == "" || wu_ye_fei_dan_wei == null)
                    {
                        wu_ye_fei_dan_wei = "0";
                    }

                    wu_ye_fei = wu_ye_fei + wu_ye_fei_dan_wei;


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
                    string pei_tao_she_shi = pei_tao_she_shi1 + "," + pei_tao_she_shi2 + "," + pei_tao_she_shi3 + "," + pei_tao_she_shi4 + "," + pei_tao_she_shi5 + "," + pei_tao_she_shi6 + "," + pei_tao_she_shi7 + "," + pei_tao_she_shi8 + "," + pei_tao_she_shi9 + "," + pei_tao_she_shi10 + "," + pei_tao_she_shi11 + "," + pei_tao_she_shi12 + "," + pei_tao_she_shi13 + "," + pei_tao_she_shi14 + "," + pei_tao_she_shi15 + "," + pei_tao_she_shi16;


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
                    string te_se_wei_zhi = te_se_wei_zhi1 + "," + te_se_wei_zhi2 + "," + te_se_wei_zhi3 + "," + te_se_wei_zhi4;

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
                    string xiao_qu = xiao_qu1 + "," + xiao_qu2 + "," + xiao_qu3 + "," + xiao_qu4;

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
                    string she_ji = she_ji1 + "," + she_ji2 + "," + she_ji3;

                    string xian_lu = Request.Form["xian_lu"];
                    if (xian_lu == "" || xian_lu == null)
                    {
                        xian_lu = "0";
                    }
                    string zhan_tai = Request.Form["zhan_tai"];
                    if (zhan_tai == "" || zhan_tai == null)
                    {
                        zhan_tai = "0";
                    }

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
                    string zhuang_kuang = zhuang_kuang1 + "," + zhuang_kuang2 + "," + zhuang_kuang3;


                    string gong_jiao = Request.Form["gong_jiao"];
                    if (gong_jiao == "" || gong_jiao == null)
                    {
                        gong_jiao = "0";
                    }
                    string Content = Request.Form["Content"];
                    if (Content == "" || Content == null)
                    {
                        Content = "0";
                    }

                    string shi_fou_shang_jia = Request.Form["shi_fou_shang_jia"];
                    if (shi_fou_shang_jia == "" || shi_fou_shang_jia == null)
                    {
                        shi_fou_shang_jia = "0";
                    }
                    string fa_bu_shi_jian = get_shi_jian.ToString();

                    string fa_bu_yong_hu_id = yong_hu_id;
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
                    cmd = "insert into [er_shou_fang](biao_ti,xiao_qu_ming,xiao_qu_di_zhi,xian_id,zhen_id,shi,ting,wei,chu,shou_jia,wu_ye_yong_tu,wu_ye_lei_xing,di_ji_ceng,gong_ji_ceng,mian_ji,zhuang_xiu,chao_xiang,chan_quan,jie_gou,nian_fen,wu_ye_fei,pei_tao_she_shi,te_se_wei_zhi,xiao_qu,she_ji,xian_lu,zhan_tai,zhuang_kuang,gong_jiao,nei_rong,shi_fou_cheng_jiao,fa_bu_shi_jian,fa_bu_yong_hu_id,fang_yuan_fen_lei) values('" + zhuan_yi_sql(biao_ti) + "','" + zhuan_yi_sql(xiao_qu_ming) + "','" + zhuan_yi_sql(xiao_qu_di_zhi) + "','" + zhuan_yi_sql(xian_id) + "','" + zhuan_yi_sql(zhen_id) + "','" + zhuan_yi_sql(shi) + "','" + zhuan_yi_sql(ting) + "','" + zhuan_yi_sql(wei) + "','" + zhuan_yi_sql(chu) + "','" + zhuan_yi_sql(shou_jia) + "','" + zhuan_yi_sql(wu_ye_yong_tu) + "','" + zhuan_yi_sql(wu_ye_lei_xing) + "','" + zhuan_yi_sql(di_ji_ceng) + "','" + zhuan_yi_sql(gong_ji_ceng) + "','" + zhuan_yi_sql(mian_ji) + "','" + zhuan_yi_sql(zhuang_xiu) + "','" + zhuan_yi_sql(chao_xiang) + "','" + zhuan_yi_sql(chan_quan) + "','" + zhuan_yi_sql(jie_gou) + "','" + zhuan_yi_sql(nian_fen) + "','" + zhuan_yi_sql(wu_ye_fei) + "','" + zhuan_yi_sql(pei_tao_she_shi) + "','" + zhuan_yi_sql(te_se_wei_zhi) + "','" + zhuan_yi_sql(xiao_qu) + "','" + zhuan_yi_sql(she_ji) + "','" + zhuan_yi_sql(xian_lu) + "','" + zhuan_yi_sql(zhan_tai) + "','" + zhuan_yi_sql(zhuang_kuang) + "','" + zhuan_yi_sql(gong_jiao) + "','" + zhuan_yi_sql(Content) + "','" + zhuan_yi_sql(shi_fou_shang_jia) + "','" + fa_bu_shi_jian + "','" + fa_bu_yong_hu_id + "','" + fang_yuan_fen_lei + "')";

                    er_shou_fang.OleDbHelper6.ExecuteCmd(cmd);
                    er_shou_fang.OleDbHelper6.Close();

                    //---------插入二手房数据表结束-----------------
                    string ershou_fang_id = "";
                    cmd = "select top 1 id from [er_shou_fang] order by id desc";
                    OleDbDataReader dr_er_shou_fang = er_shou_fang.OleDbHelper6.GetDataReader(cmd);
                    dr_er_shou_fang.Read();
                    ershou_fang_id = dr_er_shou_fang["id"].ToString();
                    dr_er_shou_fang.Close();
                    dr_er_shou_fang.Dispose();
                    er_shou_fang.OleDbHelper6.Close();

                    string ji_fen = "";
                    string chu_shou = "";
                    int fa_bu_jia_fen = 20;
                    int jia_fen = 10;
                    string fa_bu_jia_fen_shu = "";
                    string shang_chuang_jia_fen = "";
                    //更新会员的等级
                    cmd = "select id,shang_jia_chu_shou,ji_fen,chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from [yong_hu] where id = " + yong_hu_id + "";
                    OleDbDataReader dr_new_yong_hu = yong_hu.OleDbHelper5.GetDataReader(cmd);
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
                    fa_bu_jia_fen_shu = (Convert.ToInt32(fa_bu_jia_fen_shu) + fa_bu_jia_fen).ToString();
                    shang_chuang_jia_fen = (Convert.ToInt32(shang_chuang_jia_fen) + (arr.Length) * jia_fen).ToString();
                    ji_fen = (Convert.ToInt32(ji_fen) + (arr.Length) * jia_fen + fa_bu_jia_fen).ToString();
                    if (shi_fou_shang_jia == "0")
                    {
                        //会員的上架出售数+1
                        shang_jia_chu_shou = (Convert.ToInt32(shang_jia_chu_shou) + 1).ToString();
                    }
                    chu_shou = (Convert.ToInt32(chu_shou) + 1).ToString();
                    cmd = "update [yong_hu] set shang_jia_chu_shou = '" + shang_jia_chu_shou + "',ji_fen = '" + ji_fen + "',chu_shou = '" + chu_shou + "',fa_bu_jia_fen = '" + fa_bu_jia_fen_shu + "',shang_chuang_jia_fen = '" + shang_chuang_jia_fen + "' where id = " + yong_hu_id + "";
                    yong_hu.OleDbHelper5.ExecuteCmd(cmd);
                    yong_hu.OleDbHelper5.Close();

                    string lei_ji_fang_jia = "";
                    string ping_jun_fang_jia = "";
                    string nian_fen_fen_lei = "";
                    string lei_ji_mian_ji = "";
                    cmd = "select id,nian_fen,lei_ji_fang_jia,lei_ji_mian_ji,ping_jun_fang_jia from [fang_jia] where yue_fen = " + get_shi_jian.Month.ToString() + "";
                    OleDbDataReader dr_xin_xi_tong_ji = fang_jia.OleDbHelper9.GetDataReader(cmd);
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
                    if (get_shi_jian.Year.ToString() != nian_fen_fen_lei)
                    {
                        nian_fen_fen_lei = get_shi_jian.Year.ToString();
                        lei_ji_fang_jia = shou_jia;
                        lei_ji_mian_ji = mian_ji;
                        ping_jun_fang_jia = Convert.ToInt32(lei_ji_mian_ji) == 0 ? ping_jun_fang_jia : (Convert.ToInt32(lei_ji_fang_jia) * 10000 / Convert.ToInt32(lei_ji_mian_ji)).ToString();
                    }
                    else
                    {
                        lei_ji_fang_jia = (Convert.ToInt32(shou_jia) + Convert.ToInt32(lei_ji_fang_jia)).ToString();
                        lei_ji_mian_ji = (Convert.ToInt32(mian_ji) + Convert.ToInt32(lei_ji_mian_ji)).ToString();
                        ping_jun_fang_jia = Convert.ToInt32(lei_ji_mian_ji) == 0 ? ping_jun_fang_jia : (Convert.ToInt32(lei_ji_fang_jia) * 10000 / Convert.ToInt32(lei_ji_mian_ji)).ToString();
                    }
                    cmd = "update [fang_jia] set lei_ji_fang_jia = '" + lei_ji_fang_jia + "',lei_ji_mian_ji = '" + lei_ji_mian_ji + "',ping_jun_fang_jia = '" + ping_jun_fang_jia + "',nian_fen = '" + nian_fen_fen_lei + "' where yue_fen = " + get_shi_jian.Month.ToString() + "";
                    fang_jia.OleDbHelper9.ExecuteCmd(cmd);
                    fang_jia.OleDbHelper9.Close();

                    //==============================================插入二手房图片 开始===========================================================
                    //要处理文件上传-------------------
                    string miao_shu = "";
                    string tu_pian_fen_lei = "";
                    string tu_pian_shi = "";
                    string tu_pian_ting = "";
                    string wen_jian_ming = "";
                    if (file_content != "没有读取到数据" && file_content != "")
                    {
                        for (int i = 0; i < arr.Length; i++)
                        {
                            miao_shu = Request.Form["tu_pian_miao_shu" + arr[i].Split('*')[1]];
                            if (miao_shu == "" || miao_shu == null)
                            {
                                miao_shu = "0";
                            }
                            tu_pian_fen_lei = Request.Form["tu_pian_fen_lei" + arr[i].Split('*')[1]];
                            if (tu_pian_fen_lei == "" || tu_pian_fen_lei == null)
                            {
                                tu_pian_fen_lei = "0";
                            }
                            tu_pian_shi = Request.Form["tu_pian_shi" + arr[i].Split('*')[1]];
                            if (tu_pian_shi == "" || tu_pian_shi == null)
                            {
                                tu_pian_shi = shi;
                            }
                            tu_pian_ting = Request.Form["tu_pian_ting" + arr[i].Split('*')[1]];
                            if (tu_pian_ting == "" || tu_pian_ting == null)
                            {
                                tu_pian_ting = ting;
                            }

                            wen_jian_ming = arr[i].Split('*')[0];
                            cmd = "insert into [esf_tu_pian](wen_jian_ming,dui_ying_fang_yuan_id,tu_pian_lei_xing,shi,ting,miao_shu,shi_jian) values('" + zhuan_yi_sql(wen_jian_ming) + "','" + ershou_fang_id + "','" + zhuan_yi_sql(tu_pian_fen_lei) + "','" + zhuan_yi_sql(tu_pian_shi) + "','" + zhuan_yi_sql(tu_pian_ting) + "','" + zhuan_yi_sql(miao_shu) + "','" + fa_bu_shi_jian + "')";
                            esf_tu_pian.OleDbHelper12.ExecuteCmd(cmd);
                        }
                        fo.writeOneFile(dir_path, file_name, "");
                    }
                    //==============================================插入二手房图片 结束===========================================================

                    esf_nei_rong_Default esf_nei_rong = new esf_nei_rong_Default();
                    esf_nei_rong.esf_nei_rong(ershou_fang_id);
                    return "<script> alert('恭喜发布成功(*^__^*)'); </script>" +
                    "<meta http-equiv=refresh content='0;URL=../../../yong_hu/guang_li_chu_shou/'>";
                }
        }

        return pageStr;
    }

    private static bool shi_shu_zi_id(string zhi)
    {
        long n;
        return zhi != null && long.TryParse(zhi, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out n);
    }

    private static string zhuan_yi_sql(string zhi)
    {
        if (zhi == null)
        {
            return zhi;
        }
        return zhi.Replace("'", "''");
    }
}
