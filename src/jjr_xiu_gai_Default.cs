using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CBF.Common;
using System.Data.OleDb;

public class jjr_xiu_gai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{

    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _fang_xing; 
    public string _zu_jin; 
    public string _shou_jia; 
    public string _guan_jian_ci; 
    public string _fen_lei;

    public string _shuo_ming;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    FileOper fo = new FileOper();
    private string pageStr = string.Empty;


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

    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }


    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }

    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }

    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }

    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }

    private static string zhuan_yi_dan_yin_hao(string zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    public string jjr_xiu_gai()
    {
        //判断是否是合法登陆！合法登陆才可以看到
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }
        string sql = "";
        string yong_hu_id = get_url_or_form_zhi("yong_hu_id", "0");
        int yong_hu_id_shu;
        if (!int.TryParse(yong_hu_id, out yong_hu_id_shu))
        {
            yong_hu_id = "0";
        }
        string fan_hui_url = get_url_or_form_zhi("fan_hui_url", "0");
        string yong_hu_lei_xing = "";
        string ji_fen = "";
        string xing_ming = "";
        string shou_ji = "";
        string Email = "";
        string yong_hu_ming = "";
        string mi_ma = "";
        string wen_ti = "";
        string da_an = "";
        string xue_li = "";
        string zhi_ye = "";
        string xing_bie = "";
        string shou_ru = "";
        string shen_fen_zheng = "";
        string chu_sheng_nian_yue = "";
        string msn = "";
        string qq = "";
        string di_zhi = "";
        string zhu_ye = "";
        string qian_ming = "";
        string shi_fou_vip = "";
        string jian_li = "";
        DateTime sj = DateTime.Now;
        switch (xing_wei)
        {
            case "":
                pageStr = fo.readOneFile(@"\admin\hui_yuan\jjr\jjr_xiu_gai\", "jjr_xiu_gai.html");
                sql = "select id,yong_hu_ming,mi_ma,yong_hu_lei_xing,yi_tian_dian_ji,yi_xing_qi_dian_ji,yi_yue_dian_ji,ji_fen,tou_xiang,zhuang_tai,xing_ming,shou_ji,Email,shua_xin,yu_yue_geng_xin,tui_jian_chu_shou,tui_jian_chu_zu,shang_jia_chu_shou,shang_jia_chu_zu,chu_shou,chu_zu,shi_fou_vip,zheng_shu_tp_shen_he,sfz_tu_pian_shen_he,cheng_xing,wen_ti,da_an,xue_li,zhi_ye,xing_bie,shou_ru,shen_fen_zheng,chu_sheng_nian_yue,msn,qq,di_zhi,zhu_ye,qian_ming,jian_li from [yong_hu] where id = " + yong_hu_id;
                //初始化yong_hu类里面的数据库链接对象
                OleDbDataReader Reader = yong_hu.OleDbHelper5.GetDataReader(sql);
                if (Reader.Read())
                {
                    yong_hu_lei_xing = Reader["yong_hu_lei_xing"].ToString();
                    ji_fen = Reader["ji_fen"].ToString();
                    xing_ming = Reader["xing_ming"].ToString();
                    shou_ji = Reader["shou_ji"].ToString();
                    Email = Reader["Email"].ToString();
                    yong_hu_ming = Reader["yong_hu_ming"].ToString();
                    mi_ma = Reader["mi_ma"].ToString();
                    wen_ti = Reader["wen_ti"].ToString();
                    da_an = Reader["da_an"].ToString();
                    xue_li = Reader["xue_li"].ToString();
                    zhi_ye = Reader["zhi_ye"].ToString();
                    xing_bie = Reader["xing_bie"].ToString();
                    shou_ru = Reader["shou_ru"].ToString();
                    shen_fen_zheng = Reader["shen_fen_zheng"].ToString();
                    chu_sheng_nian_yue = Reader["chu_sheng_nian_yue"].ToString();
                    msn = Reader["msn"].ToString();
                    qq = Reader["qq"].ToString();
                    di_zhi = Reader["di_zhi"].ToString();
                    zhu_ye = Reader["zhu_ye"].ToString();
                    qian_ming = Reader["qian_ming"].ToString();
                    jian_li = huan_yuan_te_shu_fu_hao(Reader["jian_li"].ToString());
                    shi_fou_vip = Reader["shi_fou_vip"].ToString();

                }
                else
                {
                    Reader.Close();
                    Reader.Dispose();
                    yong_hu.OleDbHelper5.Close();
                    return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                }
                Reader.Close();
                Reader.Dispose();
                yong_hu.OleDbHelper5.Close();

                pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);
                pageStr = pageStr.Replace("{$yong_hu_lei_xing}", yong_hu_deng_ji(yong_hu_lei_xing));
                pageStr = pageStr.Replace("{$yong_hu_ming}", HttpUtility.HtmlEncode(yong_hu_ming));
                pageStr = pageStr.Replace("{$mi_ma}", HttpUtility.HtmlEncode(mi_ma));
                pageStr = pageStr.Replace("{$Email}", HttpUtility.HtmlEncode(Email));
                
                string[] wen_tis = { "我喜欢的老师叫什么", "我的小学校名是什么", "我的出生地是哪里", "我最喜爱的音乐是哪首歌", "我的初恋叫什么名字" };
                for (int i = 0; i < wen_tis.Length; i++)
                {
                    if (wen_tis[i].Trim() == wen_ti.Trim())
                    {
                        pageStr = pageStr.Replace("{$wen_ti" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$wen_ti" + (i + 1) + "}", "");
                    }
                }
                pageStr = pageStr.Replace("{$da_an}", HttpUtility.HtmlEncode(da_an));

                pageStr = pageStr.Replace("{$ji_fen}", HttpUtility.HtmlEncode(ji_fen));
                pageStr = pageStr.Replace("{$xing_ming}", HttpUtility.HtmlEncode(xing_ming));
                pageStr = pageStr.Replace("{$shou_ji}", HttpUtility.HtmlEncode(shou_ji));
                for (int i = 0; i < 25; i = i + 1)
                {
                    if (i.ToString() == shi_fou_vip)
                    {
                        pageStr = pageStr.Replace("{$shi_fou_vip" + i + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$shi_fou_vip" + i + "}", "");
                    }
                }

                string[] xue_lis = { "大专", "本科", "硕士", "博士", "其他" };
                for (int i = 0; i < xue_lis.Length; i++)
                {
                    if (xue_lis[i].Trim() == xue_li.Trim())
                    {
                        pageStr = pageStr.Replace("{$xue_li" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$xue_li" + (i + 1) + "}", "");
                    }
                }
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
                pageStr = pageStr.Replace("{$shen_fen_zheng}", HttpUtility.HtmlEncode(shen_fen_zheng));
                pageStr = pageStr.Replace("{$chu_sheng_nian_yue}", HttpUtility.HtmlEncode(chu_sheng_nian_yue));
                pageStr = pageStr.Replace("{$msn}", HttpUtility.HtmlEncode(msn));
                pageStr = pageStr.Replace("{$qq}", HttpUtility.HtmlEncode(qq));
                pageStr = pageStr.Replace("{$di_zhi}", HttpUtility.HtmlEncode(di_zhi));
                pageStr = pageStr.Replace("{$zhu_ye}", HttpUtility.HtmlEncode(zhu_ye));
                pageStr = pageStr.Replace("{$qian_ming}", HttpUtility.HtmlEncode(qian_ming));
                pageStr = pageStr.Replace("{$jian_li}", jian_li);
                pageStr = pageStr.Replace("{$fan_hui_url}", HttpUtility.HtmlEncode(fan_hui_url));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
                break;
            case "xiu_gai":
                xing_ming = get_url_or_form_zhi("xing_ming", "0");
                xue_li = get_url_or_form_zhi("xue_li", "0");
                xing_bie = get_url_or_form_zhi("xing_bie", "0");
                zhi_ye = get_url_or_form_zhi("zhi_ye", "0");
                shen_fen_zheng = get_url_or_form_zhi("shen_fen_zheng", "0");
                shou_ru = get_url_or_form_zhi("shou_ru", "0");
                chu_sheng_nian_yue = get_url_or_form_zhi("chu_sheng_nian_yue", "0");
                msn = get_url_or_form_zhi("msn", "0");
                qq = get_url_or_form_zhi("qq", "0");
                di_zhi = get_url_or_form_zhi("di_zhi", "0");
                zhu_ye = get_url_or_form_zhi("zhu_ye", "0");
                qian_ming = get_url_or_form_zhi("qian_ming", "0");
                jian_li = get_url_or_form_zhi("Content", "0");
                mi_ma = get_url_or_form_zhi("mi_ma", "0");
                Email = get_url_or_form_zhi("Email", "0");
                wen_ti = get_url_or_form_zhi("wen_ti", "0");
                da_an = get_url_or_form_zhi("da_an", "0");
                ji_fen = get_url_or_form_zhi("ji_fen", "0");
                shi_fou_vip = get_url_or_form_zhi("shi_fou_vip", "0");

                if (jian_li.Length < 50)
                {
                    return "<script> alert('简历内容不能少于50个字符(*^__^*)'); </script>" + tiao_zhuan();
                }
                sql = "update [yong_hu] set shi_fou_vip = '" + zhuan_yi_dan_yin_hao(shi_fou_vip) + "',ji_fen = '" + zhuan_yi_dan_yin_hao(ji_fen) + "',da_an = '" + zhuan_yi_dan_yin_hao(da_an) + "',wen_ti = '" + zhuan_yi_dan_yin_hao(wen_ti) + "',Email = '" + zhuan_yi_dan_yin_hao(Email) + "',xing_ming = '" + zhuan_yi_dan_yin_hao(xing_ming) + "',xue_li = '" + zhuan_yi_dan_yin_hao(xue_li) + "',zhi_ye = '" + zhuan_yi_dan_yin_hao(zhi_ye) + "',mi_ma = '" + zhuan_yi_dan_yin_hao(mi_ma) + "',xing_bie = '" + zhuan_yi_dan_yin_hao(xing_bie) + "',shen_fen_zheng = '" + zhuan_yi_dan_yin_hao(shen_fen_zheng) + "',shou_ru = '" + zhuan_yi_dan_yin_hao(shou_ru) + "',chu_sheng_nian_yue = '" + zhuan_yi_dan_yin_hao(chu_sheng_nian_yue) + "',msn = '" + zhuan_yi_dan_yin_hao(msn) + "',qq = '" + zhuan_yi_dan_yin_hao(qq) + "',di_zhi = '" + zhuan_yi_dan_yin_hao(di_zhi) + "',zhu_ye = '" + zhuan_yi_dan_yin_hao(zhu_ye) + "',qian_ming = '" + zhuan_yi_dan_yin_hao(qian_ming) + "',jian_li = '" + zhuan_yi_dan_yin_hao(jian_li) + "' where id = " + yong_hu_id;
                //初始化yong_hu类里面的数据库链接对象
                yong_hu.OleDbHelper5.ExecuteCmd(sql);

                yong_hu.OleDbHelper5.Close();
                return "<script> alert('您的资料已修改(*^__^*)'); </script>" + tiao_zhuan();
        }

        return pageStr;
    }
}
