/*
 * Shows one message from the [liu_yan] table as an HTML page, or saves an admin reply to it,
 * depending on an action value taken from the query string or the form. For the display action,
 * liu_yan_xiang_qing loads an HTML template and replaces its {$...} placeholders with the message
 * row and the matching [yong_hu] row. It then moves zhuang_tai from "0" to "1" and picks which
 * buttons to emit. For the reply action, it appends the posted text to nei_rong, sets zhuang_tai
 * to "2" and returns a script that closes the window. The filter values read in the display branch
 * are stored in properties so that zhi_zuo_url can rebuild a query string from them. For that
 * reason, zhi_zuo_url sees real filter values only after liu_yan_xiang_qing has run in the same
 * request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.SessionState;
using System.Data.OleDb;
 
/// <summary>
/// Implementing IRequiresSessionState gives the page read/write session access. Methods called here
/// but not declared here, such as get_url_or_form_zhi, huan_yuan_te_shu_fu_hao and yong_hu_deng_ji,
/// are inherited through PublicClass.
/// </summary>
public class liu_yan_xiang_qing_Default : PublicClass , System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 网站名称
    /// </summary>	
    public string _wang_zhan_ming ;
    /// <summary>
    /// 频道名称
    /// </summary>	
    public string _ping_dao_ming;
    /// <summary>
    /// 用户ID
    /// </summary>	
    public string _yong_hu_id ;
    /// <summary>
    /// 说明
    /// </summary>	
    public string _shuo_ming ;
    /// <summary>
    /// 租金
    /// </summary>	
    public string _zu_jin;
    /// <summary>
    /// 房型
    /// </summary>	
    public string _fang_xing ;
    /// <summary>
    /// 售价
    /// </summary>	
    public string _shou_jia;
    /// <summary>
    /// ID
    /// </summary>	
    public string _id ;
    /// <summary>
    /// 关键词
    /// </summary>	
    public string _guan_jian_ci ;
    /// <summary>
    /// 分类
    /// </summary>	
    public string _fen_lei ;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // The cast throws InvalidCastException if the configured profile is not a
            // DefaultProfile.
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// 网站名称
    /// </summary>	
    public string wang_zhan_ming
    {
        set
        {
            _wang_zhan_ming  = value;
        }
        get
        {
            return _wang_zhan_ming ;
        }
    }

   

    /// <summary>
    /// 频道名称
    /// </summary>
    public string ping_dao_ming
    {
        set
        {
            _ping_dao_ming = value;
        }
        get
        {
            return _ping_dao_ming;
        }
    }


    /// <summary>
    /// 用户ID
    /// </summary>	
    public string yong_hu_id
    {
        set
        {
            _yong_hu_id = value;
        }
        get
        {
            return _yong_hu_id;
        }
    }

    /// <summary>
    /// 说明
    /// </summary>	
    public string shuo_ming
    {
        set
        {
            _shuo_ming  = value;
        }
        get
        {
            return _shuo_ming ;
        }
    }

    /// <summary>
    /// 租金
    /// </summary>	
    public string zu_jin
    {
        set
        {
            _zu_jin  = value;
        }
        get
        {
            return _zu_jin ;
        }
    }

    /// <summary>
    /// 房型
    /// </summary>	
    public string fang_xing
    {
        set
        {
            _fang_xing  = value;
        }
        get
        {
            return _fang_xing ;
        }
    }

    /// <summary>
    /// 售价
    /// </summary>	
    public string shou_jia
    {
        set
        {
            _shou_jia  = value;
        }
        get
        {
            return _shou_jia ;
        }
    }


    /// <summary>
    /// ID
    /// </summary>	
    public string id
    {
        set
        {
            _id = value;
        }
        get
        {
            return _id;
        }
    }

    /// <summary>
    /// 关键词
    /// </summary>	
    public string guan_jian_ci
    {
        set
        {
            _guan_jian_ci  = value;
        }
        get
        {
            return _guan_jian_ci ;
        }
    }


    /// <summary>
    /// 分类
    /// </summary>	
    public string fen_lei
    {
        set
        {
            _fen_lei  = value;
        }
        get
        {
            return _fen_lei ;
        }
    }

    /// <summary>
    /// Reads the HTML template in the display branch.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    /// <summary>
    /// 页面内容
    /// </summary>	
    private string pageStr = string.Empty;

    /// <summary>
    /// 留言详情
    /// </summary>	
    public string liu_yan_xiang_qing()
    {
        // The action is resolved with the query string first, then the form, then "". An empty
        // value selects the display branch. Any value that matches neither case skips the switch
        // and returns pageStr still empty.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }

        }

        string sql = "";
        string zhuang_tai = "";
        string liu_yan_zhe_id = "";
        // id falls back to "0" when it is not text that long.TryParse accepts. Every statement
        // below concatenates id as given, so a non-numeric id becomes "0".
        id = get_url_or_form_zhi("id", "0");
        long id_shu_zi;
        if (!long.TryParse(id, out id_shu_zi))
        {
            id = "0";
        }

        switch (xing_wei)
        {
            case "":
                #region case
                #region
                string tiao_jian;
                // "0" is the marker for "filter not set". zhi_zuo_url leaves out any filter whose
                // value is "0", so these defaults decide which parameters it carries forward.
                zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";

                }

                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";

                }

                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";

                }

                // The placeholder text of the search box is treated the same as an empty value.
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";

                }


                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    // Unlike the other filters, fen_lei defaults to "1", not "0". zhi_zuo_url
                    // therefore includes fen_lei=1 even when no category was chosen.
                    fen_lei = "1";

                }

                tiao_jian = "";


                ping_dao_ming = "会员后台管理";

                tiao_jian = "";
                string and_or = "";

                and_or = " where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + yong_hu_id;

                if (zu_jin != "0")
                {

                    

                    // A range such as "1000-2000" is split on '-' into an exclusive lower bound
                    // 1000 and upper bound 2000. A value with no '-' makes index [1] throw
                    // IndexOutOfRangeException.
                    tiao_jian += and_or + " and zu_jin > " + zu_jin.Split('-')[0] + " and zu_jin < " + zu_jin.Split('-')[1];

                    and_or = "";

                }

                if (fang_xing != "0")
                {
                    // fang_xing "6" matches six or more rooms. Any other value must match exactly.
                    if (fang_xing == "6")
                    {

                        tiao_jian += and_or + " and shi >= " + fang_xing;
                    }
                    else
                    {
                        tiao_jian += and_or + " and shi = " + fang_xing;

                    }
                    and_or = "";
                }
                if (shou_jia != "0")
                {
                    tiao_jian += and_or + " and shou_jia > " + shou_jia.Split('-')[0] + " and shou_jia < " + shou_jia.Split('-')[1];
                    and_or = "";
                }
                if (tiao_jian == "")
                {
                    tiao_jian = and_or;

                }
                #endregion
                // The template is loaded before the queries so that each placeholder replacement
                // below works on its text.
                pageStr = fo.readOneFile("\\admin\\liu_yan\\liu_yan_xiang_qing\\", "liu_yan_xiang_qing.html");

                #region

                sql = "select id,nei_rong,liu_yan_zhe_id,fa_bu_shi_jian,zhuang_tai from [liu_yan] where id = " + id + " order by id desc";
                System.Data.OleDb.OleDbDataReader dr;
                dr = liu_yan.OleDbHelper17.GetDataReader(sql);
                // If no row has this id, the template keeps its raw placeholders. zhuang_tai and
                // liu_yan_zhe_id also stay "", so no status update runs and the reply button is
                // dropped below.
                if (dr.Read())
                {
                    pageStr = pageStr.Replace("{$id}", dr["id"].ToString());
                    // Only nei_rong goes through huan_yuan_te_shu_fu_hao. The other placeholders
                    // receive column text unchanged.
                    pageStr = pageStr.Replace("{$nei_rong}", huan_yuan_te_shu_fu_hao(dr["nei_rong"].ToString()));

                    zhuang_tai = dr["zhuang_tai"].ToString();
                    liu_yan_zhe_id = dr["liu_yan_zhe_id"].ToString();
                    pageStr = pageStr.Replace("{$liu_yan_zhe_id}", liu_yan_zhe_id);
                    // The author lookup runs on a second reader while dr is still open. dr2 and
                    // its helper are closed before the remaining dr columns are read.
                    sql = "select xing_ming,yong_hu_lei_xing from [yong_hu] where id = " + dr["liu_yan_zhe_id"].ToString();

                    System.Data.OleDb.OleDbDataReader dr2;
                    dr2 = yong_hu.OleDbHelper5.GetDataReader(sql);
                    if (dr2.Read())
                    {
                        // The label is the user's name, a fixed separator, and the text that
                        // yong_hu_deng_ji returns for yong_hu_lei_xing. With no user row, the
                        // placeholder is removed instead.
                        pageStr = pageStr.Replace("{$xing_ming}", dr2["xing_ming"].ToString() + " 身份：" + yong_hu_deng_ji(dr2["yong_hu_lei_xing"].ToString()));
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$xing_ming}", "");

                    }
                    dr2.Close();
                    dr2.Dispose();
                    yong_hu.OleDbHelper5.Close();
                    pageStr = pageStr.Replace("{$shi_jian}", dr["fa_bu_shi_jian"].ToString());
                }
                dr.Close();
                dr.Dispose();
                liu_yan.OleDbHelper17.Close();




                // zhuang_tai comes from the row that was read, so only an unread message ("0") is
                // marked read ("1"). A replied message ("2") keeps its state.
                if (zhuang_tai == "0")
                {
                    //更新内容阅读
                    sql = "update [liu_yan] set zhuang_tai = '1' where id = " + id + "";
                    liu_yan.OleDbHelper17.ExecuteCmd(sql);

                    liu_yan.OleDbHelper17.Close();

                }

                // The close button is always emitted. The reply button is left out when there is
                // no author to reply to (empty or "0") or when the message is already replied to
                // ("2").
                if (liu_yan_zhe_id == "" || liu_yan_zhe_id == "0" || zhuang_tai == "2")
                {

                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "");

                }
                else
                {

                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "<input type=\"button\" name=\"button\" value=\" 回复留言 \" onClick=\"return TestBlack();\" class=sub>");
                }
                // Puts the host name of the current request into the template, for example
                // "example.org" without scheme or port.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                #endregion
                #endregion

                break;
            case "ti_jiao_hui_fu":
                #region
                // In this branch the author id comes from the query string, while the reply text
                // comes from the form field Content.
                liu_yan_zhe_id = Request.QueryString["liu_yan_zhe_id"];

                string liu_yan_nei_rong = Request.Form["Content"];
                // A null Content still yields the prefix alone, because C# string concatenation
                // treats null as empty.
                liu_yan_nei_rong = "<br>管理员回复：<br>" + liu_yan_nei_rong;

                //更新内容阅读
                sql = "update [liu_yan] set nei_rong = nei_rong + '" + liu_yan_nei_rong.Replace("'", "''") + "',liu_yan_zhe_id = '" + (liu_yan_zhe_id ?? "").Replace("'", "''") + "',zhuang_tai = '2' where id = " + id + "";
                liu_yan.OleDbHelper17.ExecuteCmd(sql);

                liu_yan.OleDbHelper17.Close();

                // The reply branch returns this script instead of pageStr. It shows an alert and
                // closes the window after 100 ms.
                return "<script> alert('回复成功 ！'); </script><body onload=\"setTimeout('self.close();',100)\">";

                #endregion
        }
        return pageStr;


    }

   
    /// <summary>
    /// 制作链接
    /// </summary>	
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string starting with "?", with lian_jie_fu switching to "&" after the
        // first parameter. Every stored filter except dang_qian_biao_qian is copied first, and
        // then dang_qian_biao_qian is appended with the new value zhi.
        string url = "?";
        string lian_jie_fu = "";
        // Example: with zu_jin "1000-2000", fen_lei "1" and the other filters "0",
        // zhi_zuo_url("ye", "3") yields "?zu_jin=1000-2000&fen_lei=1&ye=3".
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url = url + lian_jie_fu + "zu_jin=" + zu_jin;
            lian_jie_fu = "&";

        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url = url + lian_jie_fu + "fang_xing=" + fang_xing;
            lian_jie_fu = "&";

        }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url = url + lian_jie_fu + "shou_jia=" + shou_jia;
            lian_jie_fu = "&";

        }

        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url = url + lian_jie_fu + "guan_jian_ci2=" + guan_jian_ci;
            lian_jie_fu = "&";

        }

        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url = url + lian_jie_fu + "fen_lei=" + fen_lei;
            lian_jie_fu = "&";

        }

        // Only these tags get zhi appended. A tag the method does not know adds nothing and just
        // removes its own stored value from the URL.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + lian_jie_fu + "ye=" + zhi;
            lian_jie_fu = "&";
        }
         // Example: zhi_zuo_url("zu_jin", "500-800") with fen_lei "1" skips the stored zu_jin
         // above and gives "?fen_lei=1&zu_jin=500-800". The changed parameter always ends up last.
         if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + lian_jie_fu + "zu_jin=" + zhi;
            lian_jie_fu = "&";
        }
         if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + lian_jie_fu + "fang_xing=" + zhi;
            lian_jie_fu = "&";
        }
         if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + lian_jie_fu + "shou_jia=" + zhi;
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + lian_jie_fu + "guan_jian_ci2=" + zhi;
            lian_jie_fu = "&";
        }

     
        // When no filter is set and the tag is unknown, the result is just "?".
        return url;
    }








}
