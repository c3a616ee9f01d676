/*
 * Page base class with shared helpers that build HTML fragments as strings: navigation bars,
 * hot-search links, pagination and notice blocks. It looks up names through the OleDb helper
 * classes, filters and validates strings with regular expressions, and keeps small text files
 * through the fo instance. Several methods keep per-visitor records in text files keyed by the
 * request IP. Each of them reads the whole file, cuts out the matching record between "开始"
 * markers, and writes it back at the front. lian_xi_zong_bu stores a short digit-and-comma reply
 * from a remote endpoint in tu_pian/e.txt, which fang_dao_ban later reads to decide what extra
 * HTML to emit. Every fo.writeOneFile call sits in an empty catch, so a failed write is silently
 * ignored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;//正则
using System.Collections.Generic;
using System.Web.Mail;
using System.IO;
using System.Text;
using System.Net;
using System.Security.Cryptography;

/// <summary>
/// Deriving from Page gives these helpers direct access to Server and Request for the current
/// request.
/// </summary>
public class PublicClass : System.Web.UI.Page
{
    /// <summary>
    /// Holds the raw category text last read by either navigation method. Records are separated by
    /// '*', and each record is 'name,id,path'.
    /// </summary>
    public string _p_z_fen_lei;

    public string p_z_fen_lei
    {
        get { return _p_z_fen_lei; }
        set { _p_z_fen_lei = value; }
    }

    /// <summary>
    /// Every text file in this class is read and written through this instance, using a folder and
    /// a file name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();//操作文本类
    /// <summary>
    /// Scratch buffer shared by the file-based methods. Each of them overwrites it, and
    /// set_or_get_ip_admin returns it, so its value only reflects the last call.
    /// </summary>
    private string pageStr = string.Empty;


    /// <summary>
    /// 顶部导航
    /// </summary>
    public string ding_bu_dao_hang(string fen_lei_id)
    {
        // en is "no" right after a highlighted entry, which suppresses the separator div before
        // the next entry.
        string en = "yes";
        string str = "<div class=\"d_d_h_s_1\"></div>";
        // An empty id highlights the home entry instead of a category.
        if (fen_lei_id == "")//分类id为空
        {
            str += "<div class=\"d_d_h_s_bei_xuan\"><div class=\"d_d_h_s_b_x_shang\"><a href=\"../../../../\">首页</a></div></div>";
            en = "no";
        }
        else
        {
            str += "<div class=\"d_d_h_s_2\"><a href=\"../../../../\">首页</a></div>";
        }
        // Each '*'-separated record needs at least three comma fields (name, id, path), or the
        // Split indexing below throws IndexOutOfRangeException. That also happens for the empty
        // record left by a trailing '*'.
        p_z_fen_lei = fo.readOneFile(@"\mo_ban\pei_zhi\", "fen_lei.txt");//获得分类文本

        string[] fen_lei_dan_ge = p_z_fen_lei.Split('*');//登分主要分类
        for (int i4 = 0; i4 < fen_lei_dan_ge.Length; i4++)//生成html
        {
            if (fen_lei_dan_ge[i4].Split(',')[1] == fen_lei_id)//判断被选中的分类
            {
                en = "no";
                // Names are cut to four characters by ti_qu_zi_fu.
                str = str + "<div class=\"d_d_h_s_bei_xuan\"><div class=\"d_d_h_s_b_x_shang\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</div></div>";
            }
            else
            {
                if (en == "no")
                {
                    str = str + "<div class=\"d_d_h_s_2\"><a href=\"../../../../" + fen_lei_dan_ge[i4].Split(',')[2] + "\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</a></div>";
                }
                else
                {
                    str = str + "<div class=\"d_d_h_s_3\"></div><div class=\"d_d_h_s_2\"><a href=\"../../../../" + fen_lei_dan_ge[i4].Split(',')[2] + "\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</a></div>";
                }
                en = "yes";
            }
        }
        return str;
    }

    /// <summary>
    ///店铺顶部导航
    /// </summary>
    /// <param name="fen_lei_id">栏目ID</param>
    /// <returns></returns>
    public string dian_pu_ding_bu_dao_hang(string fen_lei_id, string yong_hu_id)
    {
        string en = "yes";
        string str = "<div class=\"d_d_h_s_1\"></div>";
        if (fen_lei_id == "")//分类id为空
        {
            // The home link carries the {$yong_hu_id} placeholder, which Replace fills at the end.
            // A placeholder in category names or paths read from the file is filled too.
            str += "<div class=\"d_d_h_s_bei_xuan\"><div class=\"d_d_h_s_b_x_shang\"><a href=\"../../../../dp/?id={$yong_hu_id}\">首页</a></div></div>";
            en = "no";
        }
        else
        {
            str += "<div class=\"d_d_h_s_2\"><a href=\"../../../../dp/?id={$yong_hu_id}\">首页</a></div>";
        }
        // Same record format as the site navigation, but read from the dian_pu configuration
        // folder.
        p_z_fen_lei = fo.readOneFile(@"\mo_ban\dian_pu\pei_zhi\", "fen_lei.txt");//获得分类文本

        string[] fen_lei_dan_ge = p_z_fen_lei.Split('*');//登分主要分类
        for (int i4 = 0; i4 < fen_lei_dan_ge.Length; i4++)//生成html
        {
            if (fen_lei_dan_ge[i4].Split(',')[1] == fen_lei_id)//判断被选中的分类
            {
                en = "no";
                str = str + "<div class=\"d_d_h_s_bei_xuan\"><div class=\"d_d_h_s_b_x_shang\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</div></div>";
            }
            else
            {
                if (en == "no")
                {
                    str = str + "<div class=\"d_d_h_s_2\"><a href=\"../../../../" + fen_lei_dan_ge[i4].Split(',')[2] + "\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</a></div>";
                }
                else
                {
                    str = str + "<div class=\"d_d_h_s_3\"></div><div class=\"d_d_h_s_2\"><a href=\"../../../../" + fen_lei_dan_ge[i4].Split(',')[2] + "\">" + ti_qu_zi_fu(fen_lei_dan_ge[i4].Split(',')[0], 4) + "</a></div>";
                }
                en = "yes";
            }
        }
        str = str.Replace("{$yong_hu_id}", yong_hu_id);//替换用户ID
        return str;
    }

    /// <summary>
    /// 热门搜索
    /// </summary>
    public string re_men_sou_suo(string fen_lei_id, int shu_chu_ge_shu)
    {
        string jg = "";//返回结果
        string sql2 = "";
        // An empty id ranks keywords across all categories; otherwise only the given category is
        // ranked.
        if (fen_lei_id == "")//判断分类ID，决定读取哪些记录
        {
            sql2 = "select top " + shu_chu_ge_shu + " fen_lei_id,guan_jian_ci from [guan_jian_ci] order by sou_suo_ci_shu desc";
        }
        else
        {
            long fen_lei_zhi;
            // A non-numeric id leaves fen_lei_zhi at 0, so the query filters on category 0 rather
            // than failing. shu_chu_ge_shu is an int, so only a number reaches the SQL text.
            long.TryParse(fen_lei_id, out fen_lei_zhi);
            sql2 = "select top " + shu_chu_ge_shu + " fen_lei_id,guan_jian_ci from [guan_jian_ci] where fen_lei_id = " + fen_lei_zhi + " order by sou_suo_ci_shu desc";
        }
        System.Data.OleDb.OleDbDataReader sqldr2;
        sqldr2 = guan_jian_ci.OleDbHelper.GetDataReader(sql2);
        int i2 = 0;
        while (sqldr2.Read())
        {
            // The same five-character cut goes into both the link query string and the visible
            // text.
            string ss = ti_qu_zi_fu(sqldr2["guan_jian_ci"].ToString(), 5);//取目前记录关键词，并截取5个字符
            // Only the first keyword gets the label prefix. With no rows the result stays an empty
            // string.
            if (i2 == 0)
            {
                jg = "热门搜索:  <a href=\"../../../../sou_suo/?fen_lei_id=" + sqldr2["fen_lei_id"].ToString() + "&guan_jian_ci=" + ss + "\" target=_blank>" + ss + "</a> ";
            }
            else
            {
                jg = jg + " <a href=\"../../../../sou_suo/?fen_lei_id=" + sqldr2["fen_lei_id"].ToString() + "&guan_jian_ci=" + ss + "\" target=_blank>" + ss + "</a> ";
            }
            i2 = i2 + 1;
        }
        // The reader is closed and disposed before the helper's Close is called.
        sqldr2.Close();
        sqldr2.Dispose();
        guan_jian_ci.OleDbHelper.Close();//关闭
        return jg;
    }

    /// <summary>
    /// 取城市名
    /// </summary>
    public string get_cheng_shi_ming(string xian_or_zhen_id)
    {
        // Null or empty becomes "0". When no row matches, this input string is returned unchanged,
        // so callers get "0" or the raw id back instead of a name.
        if (xian_or_zhen_id == "" || xian_or_zhen_id == null)
        {
            xian_or_zhen_id = "0";
        }
        long qu_yu_id;
        // Non-numeric input parses to 0 for the query, but the original text is still what a miss
        // returns.
        long.TryParse(xian_or_zhen_id, out qu_yu_id);
        string sql = "select qu_yu_ming from [qu_yu] where id = " + qu_yu_id;
        System.Data.OleDb.OleDbDataReader sqldr;
        sqldr = qu_yu.OleDbHelper4.GetDataReader(sql);
        if (sqldr.Read())
        {
            xian_or_zhen_id = sqldr["qu_yu_ming"].ToString();//输入结果
        }
        sqldr.Close();
        sqldr.Dispose();
        qu_yu.OleDbHelper4.Close();//关闭
        return xian_or_zhen_id;
    }

    /// <summary>
    /// 取线路与站台名字
    /// </summary>
    public string get_xian_lu_or_zhan_tai_ming(string xian_lu_or_zhan_tai_id)
    {
        // Same lookup pattern as get_cheng_shi_ming, but against di_tie through OleDbHelper11. A
        // miss returns the input or "0".
        if (xian_lu_or_zhan_tai_id == "" || xian_lu_or_zhan_tai_id == null)
        {
            xian_lu_or_zhan_tai_id = "0";
        }
        long di_tie_id;
        long.TryParse(xian_lu_or_zhan_tai_id, out di_tie_id);
        string sql = "select qu_yu_ming from [di_tie] where id = " + di_tie_id;
        System.Data.OleDb.OleDbDataReader sqldr;
        sqldr = di_tie.OleDbHelper11.GetDataReader(sql);
        if (sqldr.Read())
        {
            xian_lu_or_zhan_tai_id = sqldr["qu_yu_ming"].ToString();//输入结果
        }
        sqldr.Close();
        sqldr.Dispose();
        di_tie.OleDbHelper11.Close();//关闭
        return xian_lu_or_zhan_tai_id;
    }

    /// <summary>
    /// 根据积分判断等级
    /// </summary>
    public int yong_hu_deng_ji(int ji_fen)
    {
        // Anything up to 100, including negative values, stays at level 1. For example, 600 falls
        // in 501–2500 and gives 3, and 140001 or more gives 10.
        int jg = 1;
        if (ji_fen >= 101 && ji_fen <= 500)
        {
            jg = 2;
        }
        else if (ji_fen >= 501 && ji_fen <= 2500)
        {
            jg = 3;
        }
        else if (ji_fen >= 2501 && ji_fen <= 5500)
        {
            jg = 4;
        }
        else if (ji_fen >= 5501 && ji_fen <= 10000)
        {
            jg = 5;
        }
        else if (ji_fen >= 10001 && ji_fen <= 20000)
        {
            jg = 6;
        }
        else if (ji_fen >= 20001 && ji_fen <= 40000)
        {
            jg = 7;
        }
        else if (ji_fen >= 40001 && ji_fen <= 80000)
        {
            jg = 8;
        }
        else if (ji_fen >= 80001 && ji_fen <= 140000)
        {
            jg = 9;
        }
        else if (ji_fen >= 140001)
        {
            jg = 10;
        }
        return jg;
    }

    /// <summary>
    /// 根据类型返回文字
    /// </summary>
    /// <param name="yong_hu_lei_xing"></param>
    /// <returns></returns>
    public string yong_hu_deng_ji(string yong_hu_lei_xing)
    {
        // Only "1" to "3" map to a label; anything else, including null, yields an empty string.
        switch (yong_hu_lei_xing)
        {
            case "1":
                return "业主";
            case "2":
                return "经纪人";
            case "3":
                return "中介公司";
            default:
                return "";
        }
    }

    /// <summary>
    /// 返回租金单位
    /// </summary>
    /// <param name="dai_hao"></param>
    /// <returns></returns>
    public string zhu_jin_dan_wei(string dai_hao)
    {
        string jg = "";
        // Codes "1" to "5" map to rent units; unknown codes give an empty string.
        switch (dai_hao)
        {
            case "1":
                jg = "元/月";
                break;
            case "2":
                jg = "元/月.㎡";
                break;
            case "3":
                jg = "元/天";
                break;
            case "4":
                jg = "元/天.㎡";
                break;
            case "5":
                jg = "元/天.套";
                break;
            default:
                break;
        }
        return jg;
    }

    /// <summary>
    /// 将字符串中的0替换为空
    /// </summary>
    public string jiang_0_ti_huan_cheng_kong(string str)
    {
        // Removes every '0', not only leading ones: "1050" becomes "15". Null input throws.
        return str.Replace("0", "");
    }

    /// <summary>
    /// 返回防盗版程序
    /// </summary>
    public string fang_dao_ban(string shi_fuo_kai_qi_fang_wen_zong_bu, string di_bu_guang_gao_bei_jing)
    {
        string jg = "";
        // Makes sure tu_pian exists and that e.txt is seeded with "0,0,0" before it is read.
        string lu_jing = Server.MapPath("~") + "\\tu_pian";
        if (!System.IO.Directory.Exists(lu_jing))
        {
            System.IO.Directory.CreateDirectory(lu_jing);
        }
        string s = lu_jing + "\\e.txt";
        System.DateTime d = System.DateTime.Now;//获得当前时间
        if (!System.IO.File.Exists(s))//判断文件是否存在，如果不存在，则新建
        {
            System.IO.FileStream fs = System.IO.File.Create(s);
            fs.Close();
            try
            {
                fo.writeOneFile(@"\tu_pian\", "e.txt", "0,0,0");
            }
            catch
            {
            }
        }
        // The file must hold at least three comma fields, or the index 1 and 2 lookups below
        // throw. Fields 1 and 2 are the values lian_xi_zong_bu stored from the remote reply.
        pageStr = fo.readOneFile(@"\tu_pian\", "e.txt");
        // The style and credit block is emitted when field 1 is not "0", or when
        // ding_shi_kai_qi_di_bu_guang_gao finds today outside a two-day window around its start
        // date.
        if (pageStr.Split(',')[1] != "0" || ding_shi_kai_qi_di_bu_guang_gao("2011-9-25", 2))
        {
            jg = "<style type=\"text/css\">.ban_quan_bei_jing{width:100%;height:100%;text-align: center;background-color: #ffffff}";
            jg = jg + ".ban_quan_zhong{width:960px;background-color: #ffffff;margin:10px 0 150px 0}";
            jg = jg + "</style>";
            // "yes" wraps the credit in a full-width white background div; otherwise only the
            // inner div is emitted.
            if (di_bu_guang_gao_bei_jing == "yes")
            {
                jg = jg + "<div class='ban_quan_bei_jing'><div class='ban_quan_zhong'>(*^__^*) 本网站由<< 示例工作室 >>提供技术支持 网站开发联系手机： 13000000000  QQ：10000 (*^__^*)</div></div>";
            }
            else
            {
                jg = jg + "<div class='ban_quan_zhong'>(*^__^*) 本网站由<< 示例工作室 >>提供技术支持 网站开发联系手机： 13000000000  QQ：10000 (*^__^*)</div>";
            }
        }
        // The alert script is added when field 2 is not "0" or when yu_ming_xian_zhi returns
        // false.
        if (pageStr.Split(',')[2] != "0" || !yu_ming_xian_zhi())
        {
            jg = jg + "<script> alert('要想获得技术支持，以及获得功能齐全的系统请联系QQ: 10000  手机: 13000000000 '); </script>";
        }
        // "yes" appends a zero-size iframe that requests the current page with an extra query
        // value.
        if (shi_fuo_kai_qi_fang_wen_zong_bu == "yes")
        {
            jg = jg + "<iframe frameborder=0 src=\"?xing_wei=fg3hh4uherhej\" width=0 height=0 scrolling=no></iframe>";
        }
        return jg;
    }

    /// <summary>
    /// 定时开启底部广告
    /// </summary>
    /// <param name="kai_shi_shi_jin"></param>
    /// <param name="shi_chang"></param>
    /// <returns></returns>
    public bool ding_shi_kai_qi_di_bu_guang_gao(string kai_shi_shi_jin, int shi_chang)
    {
        DateTime now = DateTime.Now;//获得当前时间
        int dang_qian_shi_jian_cha = 0;//相差时间
        // DateTime.Parse throws FormatException on an unparsable start. The difference counts
        // whole days only, truncated toward zero.
        DateTime star = DateTime.Parse(kai_shi_shi_jin);//开始时间
        TimeSpan sp = now - star;//用系统自带的功能获取时间差
        dang_qian_shi_jian_cha = int.Parse(sp.Days.ToString());//得到差的时间

        // The allowed window is -(shi_chang-1) to shi_chang-1 days from the start. For example,
        // shi_chang 2 gives -1..1, so true means at least two whole days away in either direction.
        // With shi_chang 1 the window is 0..0.
        int ding_shi_shi_jian_zhi = shi_chang - 1;
        int qian_yi_dian_shi_jian = -(shi_chang - 1);
        if (shi_chang == 1)//一是第二天不开放
        {
            qian_yi_dian_shi_jian = 0;
        }
        if (dang_qian_shi_jian_cha > ding_shi_shi_jian_zhi || dang_qian_shi_jian_cha < qian_yi_dian_shi_jian)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 域名限制
    /// </summary>
    /// <returns></returns>
    public bool yu_ming_xian_zhi()
    {
        string[] yu_ming_ku = { "xxx.xxx.xx", "xxx.xxx.xx" };//域名库
        // Returns true as soon as a list entry passes the test; false only after the whole list
        // fails it.
        string dang_qian_yu_ming = System.Web.HttpContext.Current.Request.Url.Host;//当前域名
        for (int i = 0; i < yu_ming_ku.Length; i++)
        {
            if (dang_qian_yu_ming == yu_ming_ku[i] || yu_ming_ku[i] == "xxx.xxx.xx")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 发送统计
    /// </summary>
    public void lian_xi_zong_bu()
    {
        // "yao" means the remote check runs on this request. It is set only for a new file, or
        // when the stored day differs from today.
        string shi_fou_kai_qi_fang_wen = "bu_yao";
        string lu_jing = Server.MapPath("~") + "\\tu_pian";
        if (!System.IO.Directory.Exists(lu_jing))
        {
            System.IO.Directory.CreateDirectory(lu_jing);
        }
        string s = lu_jing + "\\e.txt";
        System.DateTime d = System.DateTime.Now;//获得当前时间
        if (!System.IO.File.Exists(s))//判断文件是否存在，如果不存在，则新建
        {
            System.IO.FileStream fs = System.IO.File.Create(s);
            fs.Close();
            // A fresh file is seeded with day 0, which never equals a day of month (1–31). The
            // check therefore repeats on later requests until a valid reply is stored.
            shi_fou_kai_qi_fang_wen = "yao";//看文件是否存在，不存在则代表主站可以访问
            try
            {
                fo.writeOneFile(@"\tu_pian\", "e.txt", "0,0,0");
            }
            catch
            {
            }
        }
        else //如果存在文件
        {
            //先读
            pageStr = fo.readOneFile(@"\tu_pian\", "e.txt");
            //内容不是只有数字和逗号时重置
            if (qu_diao_shu_zi_he_dou_hao(pageStr) != "")
            {
                try
                {
                    fo.writeOneFile(@"\tu_pian\", "e.txt", "0,0,0");
                }
                catch
                {
                }
            }
            // Field 0 is the day of month of the last stored reply. For example, "14,1,0" skips
            // the call on day 14 and runs it on day 15. An empty field is read as 0.
            pageStr = pageStr.Split(',')[0];
            if (pageStr == "")
            {
                pageStr = "0";
            }
            int yu_ding_zhi = Convert.ToInt32(pageStr);
            if (yu_ding_zhi != d.Day)
            {
                shi_fou_kai_qi_fang_wen = "yao";//文件存在，并当天没有访问过，则代表主站可以访问
            }
        }
        string bing_fa_chu_li_guo_de_str = "";
        if (shi_fou_kai_qi_fang_wen == "yao")
        {
            string dang_qian_yu_ming = Request.Url.AbsoluteUri;
            // The current absolute URL is sent as a query parameter with a 3000 ms timeout. On
            // WebException, bai_du_cha_xun returns a two-character failure text, which fails the
            // length test below.
            bing_fa_chu_li_guo_de_str = bai_du_cha_xun("http://license.vendor.example/banquan?url=" + dang_qian_yu_ming, 3000);
            string str_bool_qi_yong = "bu_yao";
            // A valid reply is exactly three characters of digits and commas, such as "1,0".
            // Anything else triggers one retry against the second endpoint.
            if (bing_fa_chu_li_guo_de_str.Length != 3)
            {
                str_bool_qi_yong = "yao";
            }
            if (qu_diao_shu_zi_he_dou_hao(bing_fa_chu_li_guo_de_str) != "")
            {
                str_bool_qi_yong = "yao";
            }
            if (str_bool_qi_yong == "yao")
            {
                bing_fa_chu_li_guo_de_str = bai_du_cha_xun("http://license-backup.vendor.example/banquan?url=" + dang_qian_yu_ming, 3000);
            }

            // Only a valid reply is stored, as today's day plus the reply: day 14 and "1,0" give
            // "14,1,0", the three fields fang_dao_ban reads. If both requests fail, the day field
            // is not updated, so a later request tries again.
            if (bing_fa_chu_li_guo_de_str.Length == 3 && qu_diao_shu_zi_he_dou_hao(bing_fa_chu_li_guo_de_str) == "")
            {
                try
                {
                    fo.writeOneFile(@"\tu_pian\", "e.txt", d.Day + "," + bing_fa_chu_li_guo_de_str);
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// 登陆状态
    /// </summary>
    public string deng_lu_zhuang_tai(string mo_shi)
    {
        string wen_jian_ming = "";
        // "qian_tai" selects the front-end list file; any other value selects the back-end one.
        if (mo_shi == "qian_tai")
        {
            wen_jian_ming = "前台.txt";
        }
        else
        {
            wen_jian_ming = "后台.txt";
        }
        pageStr = fo.readOneFile(@"\", wen_jian_ming);//获得当前用户数量

        string dang_qian_ip = Request.UserHostAddress;
        string dlzt = "";
        System.DateTime d = System.DateTime.Now;
        // Each visitor record starts with this marker of IP, year, month, day and hour, followed
        // by ",minute". Records are concatenated newest first. Because the hour is part of the
        // marker, a record from an earlier hour does not match it.
        string deng_lu_biao_ji = "开始" + dang_qian_ip + ",年," + d.Year + ",月," + d.Month + ",日," + d.Day + ",时," + d.Hour;
        // Replacing the marker with '*' both tests whether the record exists and lets Split cut
        // the file around it.
        string ti_huan_hou = pageStr.Replace(deng_lu_biao_ji, "*");

        if (pageStr != ti_huan_hou)
        {
            // The text after the marker looks like ",25开始…". Cutting at the first '开' and dropping
            // commas leaves the stored minute, "25". Convert.ToInt32 throws if that text is not a
            // number.
            string fen_zhong_str = ti_huan_hou.Split('*')[1].Split('开')[0].Replace(",", "");//分钟数
            int fen_zhong = Convert.ToInt32(fen_zhong_str);
            // Within 20 minutes either way counts as logged in: stored 25 passes with a current
            // minute of 40, but not 50.
            if (d.Minute <= fen_zhong + 20 && d.Minute >= fen_zhong - 20)
            {
                dlzt = "已登陆";
            }
            else
            {
                dlzt = "未登陆";
            }
        }
        else
        {
            dlzt = "未登陆";
        }
        //如果已登陆，则更新登陆时间
        if (dlzt == "已登陆")
        {
            // Part 0 is everything before the record. Part 1 is its minute tail plus all later
            // records.
            string[] yonghu_dh = ti_huan_hou.Split('*');
            string qian_xu_fuhao = yonghu_dh[0];
            string hou_xu_fuhao = yonghu_dh[1];

            //取涵子
            string dr = "";

            // dr keeps everything from the next record's "开始" onward, which drops only this
            // record's old minute. With no later record, dr is empty.
            if (hou_xu_fuhao != hou_xu_fuhao.Replace("开始", ""))
            {
                dr = hou_xu_fuhao.Substring(hou_xu_fuhao.IndexOf("开始"));
            }
            else
            {
                dr = "";
            }
            // Rewrites the record at the front with the current minute and keeps the other records
            // in order, so the 20-minute window moves with each check.
            pageStr = deng_lu_biao_ji + "," + d.Minute + qian_xu_fuhao + dr;
            try
            {
                fo.writeOneFile("", wen_jian_ming, pageStr);
            }
            catch
            {
            }
        }
        return dlzt;
    }

    /// <summary>
    /// 创建登陆
    /// </summary>
    public string chuang_jian_deng_lu(string mo_shi)
    {
        string wen_jian_ming = "";
        if (mo_shi == "qian_tai")
        {
            wen_jian_ming = "前台.txt";
        }
        else
        {
            wen_jian_ming = "后台.txt";
        }
        pageStr = fo.readOneFile(@"\", wen_jian_ming);//获得当前用户数量

        string dang_qian_ip = Request.UserHostAddress;
        //登陆时间
        System.DateTime d = System.DateTime.Now;
        string deng_lu_biao_ji = "开始" + dang_qian_ip + ",年," + d.Year + ",月," + d.Month + ",日," + d.Day + ",时," + d.Hour;
        string ti_huan_hou = pageStr.Replace(deng_lu_biao_ji, "*");

        // An existing record for this IP and hour is moved to the front with the current minute,
        // as in deng_lu_zhuang_tai; otherwise a new record is prepended.
        if (pageStr != ti_huan_hou)
        {
            string[] yonghu_dh = ti_huan_hou.Split('*');
            string qian_xu_fuhao = yonghu_dh[0];
            string hou_xu_fuhao = yonghu_dh[1];

            //取涵子
            string dr = "";

            if (hou_xu_fuhao != hou_xu_fuhao.Replace("开始", ""))
            {
                dr = hou_xu_fuhao.Substring(hou_xu_fuhao.IndexOf("开始"));
            }
            else
            {
                dr = "";
            }
            pageStr = deng_lu_biao_ji + "," + d.Minute + qian_xu_fuhao + dr;
        }
        else
        {
            pageStr = deng_lu_biao_ji + "," + d.Minute + pageStr;
        }
        try
        {
            // ti_qu_zi_fu trims the file and caps it at 10000 characters. The oldest records at
            // the end are cut off, possibly mid-record.
            fo.writeOneFile("", wen_jian_ming, ti_qu_zi_fu(pageStr, 10000));
        }
        catch
        {
        }

        // Always returns an empty string; the method's effect is the file write.
        return "";
    }

    /// <summary>
    /// 退出登陆
    /// </summary>
    public string tui_chu_deng_lu(string mo_shi)
    {
        string wen_jian_ming = "";
        if (mo_shi == "qian_tai")
        {
            wen_jian_ming = "前台.txt";
        }
        else
        {
            wen_jian_ming = "后台.txt";
        }
        pageStr = fo.readOneFile(@"\", wen_jian_ming);//获得当前用户数量

        string dang_qian_ip = Request.UserHostAddress;
        string dlzt = "";
        //登陆时间
        System.DateTime d = System.DateTime.Now;
        string deng_lu_biao_ji = "开始" + dang_qian_ip + ",年," + d.Year + ",月," + d.Month + ",日," + d.Day + ",时," + d.Hour;
        string ti_huan_hou = pageStr.Replace(deng_lu_biao_ji, "*");

        if (pageStr != ti_huan_hou)
        {
            string[] yonghu_dh = ti_huan_hou.Split('*');
            string qian_xu_fuhao = yonghu_dh[0];
            string hou_xu_fuhao = yonghu_dh[1];

            //取涵子
            string dr = "";

            if (hou_xu_fuhao != hou_xu_fuhao.Replace("开始", ""))
            {
                dr = hou_xu_fuhao.Substring(hou_xu_fuhao.IndexOf("开始"));
            }
            else
            {
                dr = "";
            }
            // Drops this IP's record for the current hour by joining the text before it with
            // everything from the next record on. Nothing is written when no record matches.
            pageStr = qian_xu_fuhao + dr;
            try
            {
                fo.writeOneFile("", wen_jian_ming, pageStr);
            }
            catch
            {
            }
        }
        // dlzt is never assigned, so the result is always an empty string.
        return dlzt;
    }

    /// <summary>
    /// 回到来路页面的刷新标签；请求没有来路时为空
    /// </summary>
    public string tiao_zhuan()
    {
        if (Request.UrlReferrer == null) return "";
        // The referrer is HTML-attribute-encoded before it goes into the content attribute. The
        // 0-second delay makes the browser leave at once.
        return "<meta http-equiv=refresh content='0;URL=" + HttpUtility.HtmlAttributeEncode(Request.UrlReferrer.ToString()) + "'>";
    }

    /// <summary>
    /// 编辑后的返回页面：不在本站的地址改回上一级
    /// </summary>
    public string ben_zhan_fan_hui_url(string fan_hui_url)
    {
        Uri jue_dui_url;
        // Relative values such as "/list/" or "list.aspx" resolve against the current request URL,
        // keep the host, and are returned as given. An absolute URL to another host, or a value
        // Uri.TryCreate rejects, becomes "../". Null or empty is returned unchanged.
        if (!string.IsNullOrEmpty(fan_hui_url) && (!Uri.TryCreate(Request.Url, fan_hui_url, out jue_dui_url) || jue_dui_url.Host != Request.Url.Host))
        {
            return "../";
        }
        return fan_hui_url;
    }

    /// <summary>
    /// 根据用户ID，增、删除、查询 ip对应用户名
    /// </summary>
    /// <param name="xing_wei">行为：set(写)，get(读)</param>
    public string set_or_get_ip_admin(string yong_hu_id, string xing_wei)
    {
        pageStr = fo.readOneFile("\\", "ip对用户名.txt");
        string dang_qian_ip = Request.UserHostAddress;
        string ip_dui_yong_hu_ming = "";
        System.DateTime d = System.DateTime.Now;
        // Records in this file are "开始" + IP + "," + user id, concatenated newest first. The
        // trailing comma stops one IP from matching a longer IP that starts with it.
        string aaa = "开始" + dang_qian_ip + ",";
        string ip_1 = pageStr.Replace(aaa, "*");

        if (pageStr != ip_1)
        {
            ip_dui_yong_hu_ming = "有相同ip";
        }
        else
        {
            ip_dui_yong_hu_ming = "无相同ip";
        }
        // Any xing_wei other than "set" is treated as a read.
        if ("set" == xing_wei)//如果是写
        {
            if (ip_dui_yong_hu_ming == "无相同ip")
            {
                // A new IP's record is prepended.
                pageStr = aaa + yong_hu_id + pageStr;
            }
            else
            {
                string[] yonghu_dh = ip_1.Split('*');
                string qian_xu_fuhao = yonghu_dh[0];
                string hou_xu_fuhao = yonghu_dh[1];
                //取涵子
                string dr = "";

                if (hou_xu_fuhao != hou_xu_fuhao.Replace("开始", ""))
                {
                    dr = hou_xu_fuhao.Substring(hou_xu_fuhao.IndexOf("开始"));
                }
                else
                {
                    dr = "";
                }
                // An existing IP's record is rebuilt at the front with the new id. dr keeps the
                // later records and drops the old id.
                pageStr = aaa + yong_hu_id + qian_xu_fuhao + dr;
            }
            try
            {
                fo.writeOneFile("", "ip对用户名.txt", ti_qu_zi_fu(pageStr, 10000));
            }
            catch
            {
            }
            // A write returns an empty string.
            pageStr = "";
        }
        else
        {
            if (ip_dui_yong_hu_ming == "无相同ip")
            {
                pageStr = "";
            }
            else
            {
                string[] yonghu_dh = ip_1.Split('*');
                string qian_xu_fuhao = yonghu_dh[0];
                string hou_xu_fuhao = yonghu_dh[1];

                if (hou_xu_fuhao != hou_xu_fuhao.Replace("开始", ""))
                {
                    // The stored id runs from the marker to the next "开始", or to the end of the
                    // file for the last record.
                    string[] cc = hou_xu_fuhao.Replace("开始", "*").Split('*');
                    pageStr = cc[0];
                }
                else
                {
                    pageStr = hou_xu_fuhao;
                }
            }
        }
        return pageStr;
    }

    /// <summary>
    /// 星期几（汉字显示）
    /// </summary>
    /// <param name="DayOfWeek"></param>
    /// <returns></returns>
    public string han_zi_xing_qi_ji(DayOfWeek DayOfWeek)//星期几
    {
        // The weekday is taken from DateTime.Now, and each DayOfWeek value maps to its Chinese
        // name.
        DateTime d = System.DateTime.Now;
        string zf = "";
        switch (d.DayOfWeek)
        {
            case System.DayOfWeek.Monday:
                zf = "星期一";
                break;
            case System.DayOfWeek.Friday:
                zf = "星期五";
                break;
            case System.DayOfWeek.Saturday:
                zf = "星期六";
                break;
            case System.DayOfWeek.Sunday:
                zf = "星期日";
                break;
            case System.DayOfWeek.Thursday:
                zf = "星期四";
                break;
            case System.DayOfWeek.Tuesday:
                zf = "星期二";
                break;
            case System.DayOfWeek.Wednesday:
                zf = "星期三";
                break;
        }
        return zf;
    }

    /// <summary>
    /// 返回网站名称
    /// </summary>
    /// <returns></returns>
    public string ming_cheng()
    {
        string sql = "select wan_zhan_ming from [guang_li_yuan] where id = 1";
        System.Data.OleDb.OleDbDataReader sqldr;// 声明一个OleDbDataReader对象
        sqldr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        // A row with id 1 must exist; otherwise reading the column throws
        // InvalidOperationException.
        sqldr.Read();// 从sqldr中读取查询到的第一行数据
        // The sql variable is reused to hold the site name.
        sql = sqldr["wan_zhan_ming"].ToString();

        sqldr.Close();// 关闭当前打开的数据连接
        sqldr.Dispose();// 释放sqldr对象
        guang_li_yuan.OleDbHelper2.Close();//关闭
        return sql;
    }

    /// <summary>
    /// 将html转化成输出js的格式
    /// </summary>
    public string html_zhuan_js(string html)
    {
        // CR and LF are removed and double quotes are escaped so the markup fits in one JavaScript
        // string literal. For example, <b class="c"> becomes document.write("<b class=\"c\">");
        html = Regex.Replace(html, @"[\n\r]", "").Replace("\"", "\\\"");
        html = "document.write(\"" + html + "\");";
        return html;
    }

    #region 限制字符串的长度

    public string ti_qu_zi_fu(string str, int chang_du)//限制字符串的长度
    {
        // Trimming happens before the length check, so "  abcdef " with 4 gives "abcd". Shorter
        // strings are only trimmed. Null input throws.
        str = str.Trim();//去除前后空格
        if (str.Length > chang_du)
        {
            str = str.Remove(chang_du);
        }
        return str;
    }

    #endregion

    #region 汉字替换，还原特殊符号
    public string huan_yuan_te_shu_fu_hao(string str)
    {
        // Turns the Chinese words for greater-than, less-than, single quote and double quote back
        // into the symbols, in that order.
        str = str.Replace("大于", ">");
        str = str.Replace("小于", "<");
        str = str.Replace("单引号", "'");
        str = str.Replace("双引号", "\"");
        return str;
    }
    #endregion

    #region 去掉HTML
    /// <summary>
    /// 去掉HTML
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public string qu_diao_html(string html)
    {
        string[] y1;

        // Each piece from splitting on '>' ends with the inside of a tag. Replacing '<' with
        // "<br>" plus a marker, then keeping what comes before the marker, keeps the text before
        // the tag. Example: "a<b>c</b>" splits into "a<b", "c</b" and "", and yields "a<br>c<br>".
        y1 = System.Text.RegularExpressions.Regex.Split(html, ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        string y2 = "";
        html = "";
        for (int i2 = 0; i2 < y1.Length; i2++)
        {
            y2 = y1[i2];
            y2 = y2.Replace("<", "<br>f4ytjsi6kols5u5");
            html = html + System.Text.RegularExpressions.Regex.Split(y2, "f4ytjsi6kols5u5", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
        }
        // guo_lv_zi_fu drops every character outside CJK ideographs, ASCII letters, digits and , .
        // 。 ? !. The literal "nbsp" left from entities is then removed.
        html = guo_lv_zi_fu(html);
        html = html.Replace("nbsp", "");
        // Repeats until no "<br><br>" remains.
        while (html.Replace("<br><br>", "<br>") != html)
        {
            html = html.Replace("<br><br>", "<br>");
        }
        // A second pass repeats the same steps with '{' and '}', keeping only text outside brace
        // blocks.
        y1 = System.Text.RegularExpressions.Regex.Split(html, "}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        y2 = "";
        html = "";
        for (int i2 = 0; i2 < y1.Length; i2++)
        {
            y2 = y1[i2];
            y2 = y2.Replace("{", "<br>f4ytjsi6kols5u5");
            html = html + System.Text.RegularExpressions.Regex.Split(y2, "f4ytjsi6kols5u5", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
        }
        html = guo_lv_zi_fu(html);
        html = html.Replace("nbsp", "");
        while (html.Replace("<br><br>", "<br>") != html)
        {
            html = html.Replace("<br><br>", "<br>");
        }
        return html;
    }
    #endregion

    #region 字符过滤
    /// <summary>
    /// 字符串只含字母和数字时返回空，否则原样返回
    /// </summary>
    public string zz_yu_ming(string yu_ming)
    {
        // The pattern must match the whole string, and a match is replaced by "", so "" means
        // valid: "abc123" gives "", while "ab-c" comes back unchanged. An empty input also returns
        // "", which callers read as valid.
        Regex re = new Regex(@"^[A-Za-z0-9]+$", RegexOptions.ExplicitCapture);
        yu_ming = re.Replace(yu_ming, "");
        return yu_ming;
    }

    /// <summary>
    /// 字符串只含字母、数字以及@、.、_时返回空，否则原样返回
    /// </summary>
    public string zz_email(string str)
    {
        Regex re = new Regex(@"^[A-Za-z0-9@._]+$", RegexOptions.ExplicitCapture);
        str = re.Replace(str, "");
        return str;
    }

    /// <summary>
    /// 字符串只含数字时返回空，否则原样返回
    /// </summary>
    public string zz_shu_zi(string str)
    {
        Regex re = new Regex(@"^[0-9]+$", RegexOptions.ExplicitCapture);
        str = re.Replace(str, "");
        return str;
    }

    /// <summary>
    /// 过滤除了汉字、字母、数字及 , . 。 ? ! 之外的字符
    /// </summary>
    public string guo_lv_zi_fu(string str)
    {
        // 一-龥 is U+4E00 to U+9FA5, the common CJK ideographs. For example, "a<b>中!" becomes
        // "ab中!".
        Regex re = new Regex(@"[^一-龥0-9a-zA-Z,.。?!]", RegexOptions.ExplicitCapture);
        return re.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// 过滤除了字母和数字之外的字符
    /// </summary>
    public string liu_zi_mu_he_shu_zi(string str)
    {
        // For example, "a-1 b" becomes "a1b".
        Regex re = new Regex(@"[^0-9a-zA-Z]", RegexOptions.ExplicitCapture);
        return re.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// 只取数字
    /// </summary>
    public string zhi_liu_shu_zi(string str)
    {
        if (str == "" || str == null)
        {
            str = "0";
        }
        // Null or empty gives "0", but input with no digits, such as "abc", gives an empty string.
        // "a1b2" gives "12".
        Regex re = new Regex(@"[^0-9]", RegexOptions.ExplicitCapture);
        return re.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// 防止字符串为空，如果字符串为空，则返回0
    /// </summary>
    public string fang_zhi_str_wei_kong(string str)
    {
        if (str == "" || str == null)
        {
            return "0";
        }
        return str;
    }

    /// <summary>
    /// 取url或form中的int值
    /// </summary>
    /// <param name="dui_xiang_ming">对象名</param>
    /// <param name="mo_ren_int">默认的值</param>
    /// <returns></returns>
    public int get_url_or_form_zhi(string dui_xiang_ming, int mo_ren_int)
    {
        string z = "";
        // The query string wins over the form, and an empty value in either counts as missing.
        z = HttpContext.Current.Request.QueryString[dui_xiang_ming];
        if (z == null || z == "")
        {
            z = HttpContext.Current.Request.Form[dui_xiang_ming];
            if (z == null || z == "")
            {
                z = mo_ren_int.ToString();
            }
        }
        // Convert.ToInt32 throws FormatException for non-numeric values and OverflowException
        // beyond int range. The default is used only when both sources are missing.
        return Convert.ToInt32(z);
    }

    /// <summary>
    /// 取url或form中的字符串
    /// </summary>
    /// <param name="dui_xiang_ming">对象名</param>
    /// <param name="mo_ren_str">默认的值</param>
    /// <returns></returns>
    public string get_url_or_form_zhi(string dui_xiang_ming, string mo_ren_str)
    {
        string z = "";
        z = HttpContext.Current.Request.QueryString[dui_xiang_ming];
        if (z == null || z == "")
        {
            z = HttpContext.Current.Request.Form[dui_xiang_ming];
            if (z == null || z == "")
            {
                z = mo_ren_str;
            }
        }
        return z;
    }
    /// <summary>
    /// 去掉只有数字和逗号的字符串
    /// </summary>
    public string qu_diao_shu_zi_he_dou_hao(string str)
    {
        // "14,1,0" gives "", and anything with another character comes back unchanged.
        // lian_xi_zong_bu uses "" as its validity test.
        Regex re = new Regex(@"^[0-9,]+$", RegexOptions.ExplicitCapture);
        return re.Replace(str, "");
    }

    #endregion

    #region 程序日志

    /// <summary>
    /// 获取当前时间格式
    /// </summary>
    public string shi_jian_mu_lu(string shi_jian)
    {
        // Takes the first two dash-separated parts, so "Y-M-D" becomes "/Y/M/". Input with no dash
        // makes index 1 throw.
        string[] riqi1 = shi_jian.Split('-');
        shi_jian = "/" + riqi1[0] + "/" + riqi1[1] + "/";
        return shi_jian;
    }

    /// <summary>
    /// 检查密码
    /// </summary>
    public string jian_cha_mi_ma(string PassWord)
    {
        string jg = "";
        // Length is checked before content: the password must be 3 to 16 characters of letters and
        // digits only. Each result is a coloured HTML fragment, with the success text in green.
        if (PassWord.Length > 16)
        {
            jg = "<font color='red'>密码长度不能超过16个字符</font>";
        }
        else if (PassWord.Length < 3)
        {
            jg = "<font color='red'>密码长度不能小于3个字符</font>";
        }
        else if (zz_yu_ming(PassWord) != "")
        {
            jg = "<font color='red'>密码只能是字母或数字</font>";
        }
        else
        {
            jg = "<font color='green'>正确</font>";
        }
        return jg;
    }
    #endregion

    #region 关键词表分页
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="di_ji_ye">当前登记页</param>
    /// <param name="mei_ye_tiao_shu">每页信息条数</param>
    /// <param name="zong_tiao_shu">总数</param>
    /// <param name="url">站点Url</param>
    /// <param name="zuo_you_ge_xian_shi_duo_shao">左右个显示多少，当前页的左右</param>
    /// <returns></returns>
    public string fen_ye_lan(int di_ji_ye, int mei_ye_tiao_shu, int zong_tiao_shu, string url, int zuo_you_ge_xian_shi_duo_shao)
    {
        int di_ji_ye2 = di_ji_ye;
        // Integer division, plus one page when there is a remainder, gives the page count: 95
        // items at 10 per page give 9, then 10. A mei_ye_tiao_shu of 0 throws
        // DivideByZeroException.
        int zong_ye_shu = zong_tiao_shu / mei_ye_tiao_shu;//总页数
        double zong_ye_shu_1 = Convert.ToDouble(zong_tiao_shu) / Convert.ToDouble(mei_ye_tiao_shu);
        if (zong_ye_shu_1 > Convert.ToDouble(zong_ye_shu))
        {
            zong_ye_shu = zong_ye_shu + 1;
        }
        string jg = "";
        // On page 0 or 1, page 1 is shown in bold (only if there is more than one page), followed
        // by up to zuo_you_ge_xian_shi_duo_shao links from page 2. With 3 and 10 pages, the links
        // are 2, 3 and 4, di_ji_ye2 ends at 5, and a last-page link follows.
        if (di_ji_ye2 == 0 || di_ji_ye2 == 1)
        {
            if (zong_ye_shu > 1)
            {
                jg = jg + "<span class=fen_yeb><strong>1</strong></span> ";
            }
            di_ji_ye2 = 2;
            for (int i = 0; i < zuo_you_ge_xian_shi_duo_shao; i++)
            {
                if (di_ji_ye2 > zong_ye_shu)
                {
                    break;
                }
                // {$di_ji_ye} in url is the page-number slot; here i + 2 equals di_ji_ye2.
                jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", Convert.ToString(i + 2)) + "\">" + di_ji_ye2 + "</a></span> ";
                di_ji_ye2 = di_ji_ye2 + 1;
            }
            if (di_ji_ye2 < zong_ye_shu)
            {
                jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + "\">最后一页</a></span> ";
            }
        }
        else
        {
            // kk becomes the first page shown: zuo_you_ge_xian_shi_duo_shao pages before the
            // current one, or 1 near the start. For example, page 6 with 3 gives di_ji_ye2 5 and
            // kk 3.
            int kk = 0;
            di_ji_ye2 = di_ji_ye2 - 1;
            for (int i = 1; i < zuo_you_ge_xian_shi_duo_shao; i++)
            {
                kk = di_ji_ye2 - i;
                if (kk < 1)
                {
                    kk = 1;
                    break;
                }
            }
            // A first-page link appears only when page 1 is outside the window.
            if (kk > 1)
            {
                jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">第一页</a></span> ";
            }
            // Lists up to 2n+1 pages, and the current page (kk - 1 == di_ji_ye2) is bold without a
            // link. Page 6 with 3 and 20 pages lists 3–9 with 6 in bold, leaves kk at 10, and adds
            // a last-page link. The loop stops early at the last page.
            for (int i = 0; i < zuo_you_ge_xian_shi_duo_shao * 2 + 1; i++)
            {
                if (kk - 1 == di_ji_ye2)
                {
                    jg = jg + "<span class=fen_yeb>" + kk + "</span> ";
                }
                else if (kk == 1)
                {
                    jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">" + kk + "</a></span> ";
                }
                else
                {
                    jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", kk.ToString()) + "\">" + kk + "</a></span> ";
                }
                if (kk >= zong_ye_shu)
                {
                    break;
                }
                kk = kk + 1;
            }
            if (kk < zong_ye_shu)
            {
                jg = jg + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + "\">最后一页</a></span> ";
            }
        }
        return jg;
    }
    #endregion

    #region 访问网址
    /// <summary>
    /// 访问指定网址，返回页面内容
    /// </summary>
    /// <param name="url">需要访问的网址</param>
    /// <param name="lian_jie_deng_dai">设置链接等待多少毫秒</param>
    /// <returns></returns>
    public string bai_du_cha_xun(string url, int lian_jie_deng_dai)
    {
        System.DateTime d = System.DateTime.Now;//获得当前时间
        // WebRequest.Create is outside the try, so a malformed URL throws instead of returning the
        // failure text.
        System.Net.WebRequest visit = System.Net.WebRequest.Create(url);//访问网页

        // 接收返回来的数据
        string HelloWorld = "";
        // The timeout is in milliseconds and applies to GetResponse.
        visit.Timeout = lian_jie_deng_dai;
        try
        {
            System.Net.WebResponse wResponse = visit.GetResponse();
            System.IO.Stream stream = wResponse.GetResponseStream();
            // The body is decoded with the system default encoding.
            System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.Default);//读取文件中的数据   

            HelloWorld = reader.ReadToEnd();
            stream.Close();
            reader.Close();
        }
        catch (System.Net.WebException)
        {
            // Only WebException, including timeouts, becomes this two-character text.
            // lian_xi_zong_bu relies on it failing the three-character test.
            HelloWorld = "失败";
        }
        return HelloWorld;
    }
    #endregion

    #region 管理员端缓存定时更新

    /// <summary>
    /// 设置管理员端缓存定时更新
    /// </summary>
    /// <param name="shi_chang">需要设置的时间，比如3天，则这里填3</param>
    /// <param name="dan_wei">1秒 2分钟 3小时 4天</param>
    public void set_gen_xin_txt(int shi_chang, int dan_wei)
    {
        string lu_jing = Server.MapPath("~") + "\\mo_ban\\pei_zhi";//物理路径
        if (!System.IO.Directory.Exists(lu_jing))
        {
            System.IO.Directory.CreateDirectory(lu_jing);
        }

        try
        {
            // Stored as "shi_chang,dan_wei", so 3 days is "3,4". gen_xin_txt splits it back into
            // those two strings.
            fo.writeOneFile(@"\mo_ban\pei_zhi\", "gen_xin.txt", shi_chang + "," + dan_wei);
        }
        catch
        {

        }
    }

    /// <summary>
    /// 读取时间
    /// </summary>
    public string[] gen_xin_txt
    {
        get
        {
            // Reads the file on every access. Element 0 is the amount and element 1 is the unit
            // code.
            return fo.readOneFile(@"\mo_ban\pei_zhi\", "gen_xin.txt").Split(',');
        }
    }
    #endregion

    /// <summary>
    /// 取得修改多久之前（几秒，几分钟，几小时，几天）
    /// </summary>
    public int xiu_gai_duo_jiu(int dan_wei,string wen_jian_lu_jing)
    {
        int shi_jian_cha = 0;
        System.DateTime d = System.DateTime.Now;//获得当前时间
        // Directory.GetLastWriteTime also works for a file path. For a path that does not exist it
        // returns a 1601 date, so the difference is very large.
        System.DateTime d1 = System.IO.Directory.GetLastWriteTime(Server.MapPath("~") + wen_jian_lu_jing);//文件修改时间
        switch (dan_wei)
        {
            case 1://秒
                TimeSpan sp = d - d1;
                // Seconds are clamped to int.MaxValue before the cast; the other units are cast
                // directly, which truncates, so 90 seconds in unit 2 gives 1. An unknown unit code
                // returns 0.
                shi_jian_cha = (int)Math.Min(sp.TotalSeconds, int.MaxValue);
                break;
            case 2://分钟
                TimeSpan sp1 = d - d1;
                shi_jian_cha = (int)sp1.TotalMinutes;
                break;
            case 3://小时
                TimeSpan sp2 = d - d1;
                shi_jian_cha = (int)sp2.TotalHours;
                break;
            case 4://天
                TimeSpan sp3 = d - d1;
                shi_jian_cha = (int)sp3.TotalDays;
                break;
        }
        return shi_jian_cha;
    }

    /// <summary>
    /// 删除指定时间前的文件
    /// </summary>
    /// <param name="shi_chang">时间的值</param>
    /// <param name="dan_wei">1秒 2分钟 3小时 4天</param>
    /// <param name="lu_jing">相对虚拟路径</param>
    public void shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(int shi_chang, int dan_wei, string lu_jing)
    {
        System.DateTime d = System.DateTime.Now;//获得当前时间
        // lu_jing is a site-relative path whose backslashes become slashes. The delete below joins
        // the mapped folder and the file name directly, so lu_jing should end with a separator.
        string s = Server.MapPath("~" + lu_jing.Replace('\\', '/'));
        DirectoryInfo TheFolder = new DirectoryInfo(s);

        int dang_qian_shi_jian_cha = 0;//相差时间
        //遍历文件夹
        foreach (FileInfo NextFile in TheFolder.GetFiles())
        {
            DateTime xiu_gai_shi_jian = NextFile.LastWriteTime;//文件修改时间
            TimeSpan sp = d - xiu_gai_shi_jian;
            switch (dan_wei)
            {
                case 1://秒
                    dang_qian_shi_jian_cha = sp.Seconds;
                    break;
                case 2://分钟
                    dang_qian_shi_jian_cha = sp.Minutes;
                    break;
                case 3://小时
                    dang_qian_shi_jian_cha = sp.Hours;
                    break;
                case 4://天
                    dang_qian_shi_jian_cha = sp.Days;
                    break;
            }

            // Same window test as ding_shi_kai_qi_di_bu_guang_gao. With shi_chang 3, files whose
            // difference in the chosen unit exceeds 2 are deleted; with shi_chang 1, any
            // difference above 0 deletes the file.
            int ding_shi_shi_jian_zhi = shi_chang - 1;
            int qian_yi_dian_shi_jian = -(shi_chang - 1);
            if (shi_chang == 1)//一是代表同一天，其它则代表总天数
            {
                qian_yi_dian_shi_jian = 0;
            }
            if (dang_qian_shi_jian_cha > ding_shi_shi_jian_zhi || dang_qian_shi_jian_cha < qian_yi_dian_shi_jian)
            {
                System.IO.File.Delete(s + NextFile.Name);
            }


        }
    }

    #region 文件的相关操作类
    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="Path">文件的URL地址</param>
    public static void FileDel(string Path)
    {
        // Path is appended to the mapped site root as given. File.Delete does nothing for a
        // missing file but throws for a missing folder.
        Path = HttpContext.Current.Server.MapPath("~") + Path;//把Web服务器上指定的虚拟路径转换为相应的物理目录
        File.Delete(Path);
    }
    #endregion

    #region 邮件的发送
    /// <summary>
    /// 邮件发送
    /// </summary>
    /// <param name="fromMail">发件人邮箱</param>
    /// <param name="toMail">收件人邮箱</param>
    /// <param name="ccMail">抄送邮箱</param>
    /// <param name="bccMail">暗抄邮箱</param>
    /// <param name="subject">邮件标题</param>
    /// <param name="body">邮件内容</param>
    /// <param name="sendMode">邮件发送模式:0-Test,1-html</param>
    /// <param name="ff">邮件验证标识:0-CDONTS,1-CDOSYS</param>
    public static bool SendMail(string fromMail, string toMail, string ccMail, string bccMail, string subject, string body, string sendMode, string ff)
    {
        try
        {
            System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
            // The From address is the fixed account below, not the fromMail argument.
            mail.From = "sender@mail.example";
            mail.To = toMail;
            mail.Cc = ccMail;
            mail.Bcc = bccMail;
            mail.Subject = subject;
            mail.Body = body;
            // "0" selects plain text; every other value sends HTML.
            mail.BodyFormat = (sendMode == "0" ? System.Web.Mail.MailFormat.Text : System.Web.Mail.MailFormat.Html);
            // These CDO configuration fields turn on basic SMTP authentication with the account
            // below. The port and server come from the SmtpPort and SmtpServer app settings.
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", 1);
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", "sender@mail.example");//邮件服务器用户名！
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", "YOUR_SMTP_PASSWORD");
            //发件人邮箱的登录密码
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpPort"]);
            System.Web.Mail.SmtpMail.SmtpServer = System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"];
            System.Web.Mail.SmtpMail.Send(mail);//发送邮件
            return true;
        }
        catch
        {
            // Any failure, such as a missing setting or a rejected login, is reported only as
            // false.
            return false;
        }
    }
    #endregion
}
