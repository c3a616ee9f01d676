/*
 * Builds the HTML for a rental listing page. zhu_kong derives a cache file name from the query
 * string, then either serves that stored file or calls er_shou_fang to build the page and store
 * it. er_shou_fang joins three template files, fills "{$name}" placeholders with string Replace
 * from several database tables, and turns query-string filters into tag links, a where clause, a
 * paged list, a title and a description. It first copies every filter into the instance's
 * properties. zhi_zuo_url and the two location tag builders read those properties, so each link
 * they build keeps the other active filters. Most string filters use "0" to mean no filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Globalization;

public partial class zf_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Shared file helper. It reads the three templates and the cache file, and writes the cache
    /// file; each call takes a folder string and a file name.
    /// </summary>
    readonly CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the page under construction and is shared by both public methods. er_shou_fang
    /// replaces its value with the templates before any Replace runs. zhu_kong sets it either from
    /// er_shou_fang or from the cache file, so text left from an earlier call on the same instance
    /// never reaches the result.
    /// </summary>
    private string pageStr = string.Empty;




    //局部变量
    /////////////////////////////
    // 系统通用变量
    /////////////////////////////
    /// <summary>
    /// 网站名
    /// </summary>
    private string _wang_zhan_ming;
    /// <summary>
    /// 频道名
    /// </summary>
    private string _ping_dao_ming;
    /// <summary>
    /// 页面标题
    /// </summary>
    private string _biao_ti;
    /// <summary>
    /// 页面说明
    /// </summary>
    private string _shuo_ming;
    /// <summary>
    /// 房屋二手 编码方式
    /// </summary>
    private int _fang_shi;
    /// <summary>
    /// 城市名
    /// </summary>
    private string _cheng_shi;
    /// <summary>
    /// 县名
    /// </summary>
    private string _xian_ming;
    /// <summary>
    /// 镇名
    /// </summary>
    private string _zhen_ming;



    /// <summary>
    /// 县ID
    /// </summary>
    private int _xian_id;
    /// <summary>
    /// 镇ID
    /// </summary>
    private int _zhen_id;
    /// <summary>
    /// 线路
    /// </summary>
    private int _xian_lu;
    /// <summary>
    /// 站台
    /// </summary>
    private int _zhan_tai;
    /// <summary>
    /// 页数
    /// </summary>
    private int _ye;
    /// <summary>
    /// 租金
    /// </summary>
    private string _zu_jin;
    /// <summary>
    /// 用途
    /// </summary>
    private string _yong_tu;
    /// <summary>
    /// 装修
    /// </summary>
    private string _zhuang_xiu;
    /// <summary>
    /// 房型
    /// </summary>
    private string _fang_xing;
    /// <summary>
    /// 总价
    /// </summary>
    private string _zong_jia;
    /// <summary>
    /// 面积
    /// </summary>
    private string _mian_ji;
    /// <summary>
    /// 排序
    /// </summary>
    private string _pai_xu;
    /// <summary>
    /// 特色位置
    /// </summary>
    private string _te_se_wei_zhi;
    /// <summary>
    /// 小区
    /// </summary>
    private string _xiao_qu;
    /// <summary>
    /// 状况
    /// </summary>
    private string _zhuang_kuang;
    /// <summary>
    /// 房源分类
    /// </summary>
    private string _fang_yuan_fen_lei;
    /// <summary>
    /// 设计
    /// </summary>
    private string _she_ji;
    /// <summary>
    /// 详细词
    /// </summary>
    private string _xiang_xi_ci;
    /// <summary>
    /// 关键词
    /// </summary>
    private string _guan_jian_ci;







    //公共变量
    /////////////////////////////
    // 系统通用变量
    /////////////////////////////
    /// <summary>
    /// 网站名
    /// </summary>
    public string wang_zhan_ming { get { return _wang_zhan_ming; } set { _wang_zhan_ming = value; } }
    /// <summary>
    /// 频道名
    /// </summary>
    public string ping_dao_ming { get { return _ping_dao_ming; } set { _ping_dao_ming = value; } }
    /// <summary>
    /// 页面标题
    /// </summary>
    public string biao_ti { get { return _biao_ti; } set { _biao_ti = value; } }
    /// <summary>
    /// 页面说明
    /// </summary>
    public string shuo_ming { get { return _shuo_ming; } set { _shuo_ming = value; } }




    /// <summary>
    /// 房屋二手 编码方式
    /// </summary>
    public int fang_shi { get { return _fang_shi; } set { _fang_shi = value; } }
    /// <summary>
    /// 城市名
    /// </summary>
    public string cheng_shi { get { return _cheng_shi; } set { _cheng_shi = value; } }
    /// <summary>
    /// 县名
    /// </summary>
    public string xian_ming { get { return _xian_ming; } set { _xian_ming = value; } }
    /// <summary>
    /// 镇名
    /// </summary>
    public string zhen_ming { get { return _zhen_ming; } set { _zhen_ming = value; } }




    /// <summary>
    /// 县ID
    /// </summary>
    public int xian_id { get { return _xian_id; } set { _xian_id = value; } }
    /// <summary>
    /// 镇ID
    /// </summary>
    public int zhen_id { get { return _zhen_id; } set { _zhen_id = value; } }
    /// <summary>
    /// 线路
    /// </summary>
    public int xian_lu { get { return _xian_lu; } set { _xian_lu = value; } }
    /// <summary>
    /// 站台
    /// </summary>
    public int zhan_tai { get { return _zhan_tai; } set { _zhan_tai = value; } }

    /// <summary>
    /// 页数
    /// </summary>
    public int ye { get { return _ye; } set { _ye = value; } }
    /// <summary>
    /// 租金
    /// </summary>
    public string zu_jin { get { return _zu_jin; } set { _zu_jin = value; } }
    /// <summary>
    /// 用途
    /// </summary>
    public string yong_tu { get { return _yong_tu; } set { _yong_tu = value; } }
    /// <summary>
    /// 装修
    /// </summary>
    public string zhuang_xiu { get { return _zhuang_xiu; } set { _zhuang_xiu = value; } }
    /// <summary>
    /// 房型
    /// </summary>
    public string fang_xing { get { return _fang_xing; } set { _fang_xing = value; } }
    /// <summary>
    /// 总价
    /// </summary>
    public string zong_jia { get { return _zong_jia; } set { _zong_jia = value; } }
    /// <summary>
    /// 面积
    /// </summary>
    public string mian_ji { get { return _mian_ji; } set { _mian_ji = value; } }
    /// <summary>
    /// 排序
    /// </summary>
    public string pai_xu { get { return _pai_xu; } set { _pai_xu = value; } }
    /// <summary>
    /// 特色位置
    /// </summary>
    public string te_se_wei_zhi { get { return _te_se_wei_zhi; } set { _te_se_wei_zhi = value; } }
    /// <summary>
    /// 小区
    /// </summary>
    public string xiao_qu { get { return _xiao_qu; } set { _xiao_qu = value; } }
    /// <summary>
    /// 状况
    /// </summary>
    public string zhuang_kuang { get { return _zhuang_kuang; } set { _zhuang_kuang = value; } }
    /// <summary>
    /// 房源分类
    /// </summary>
    public string fang_yuan_fen_lei { get { return _fang_yuan_fen_lei; } set { _fang_yuan_fen_lei = value; } }
    /// <summary>
    /// 设计
    /// </summary>
    public string she_ji { get { return _she_ji; } set { _she_ji = value; } }

    /// <summary>
    /// 详细词
    /// </summary>
    public string xiang_xi_ci { get { return _xiang_xi_ci; } set { _xiang_xi_ci = value; } }
    /// <summary>
    /// 关键词
    /// </summary>
    public string guan_jian_ci { get { return _guan_jian_ci; } set { _guan_jian_ci = value; } }




















    //总控方法       |
    //              |
    //~~~~~~~~~~~~~~~
    public string zhu_kong()
    {

        //获取页面名
        string name = base.Request.Url.AbsoluteUri;
        // The part of the URL after the first ".aspx?" is passed through base.liu_zi_mu_he_shu_zi,
        // and the result names the cache file, so each distinct query string gets its own file. A
        // URL without ".aspx?" maps to Default.html. Example: ...Default.aspx?zu_jin=1000-2000
        // hands the text zu_jin=1000-2000 to that method.
        if (name.Replace(".aspx?", "*") != name)
        {
            string[] be_fen = name.Replace(".aspx?", "*").Split('*');
            name = base.liu_zi_mu_he_shu_zi(be_fen[1]);
        }
        else
        {
            name = "Default";
        }








        //////////////////////////////////////////////////
        //判断是否存在静态文件
        //////////////////////////////////////////////////
        string[] gen_xin = base.gen_xin_txt;
        // gen_xin_txt supplies two integers. Entry 0 (shi_chang) is both the purge argument and
        // the base of the reuse window below; entry 1 (dan_wei) is passed to both base helpers
        // unchanged. A non-numeric entry makes Convert.ToInt32 throw before any page work starts.
        int shi_chang = Convert.ToInt32(gen_xin[0]);
        int dan_wei = Convert.ToInt32(gen_xin[1]);



        //删除指定时间之前的文件
        base.shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, @"\zf\huan_cun\");


        // The purge above, the age check and the read or write below all use this same folder. A
        // file removed by the purge is therefore the one the age check would otherwise have found.
        string lu_jing = @"\zf\huan_cun\";
        string wen_jian_ming = name + ".html";






        //判断是否需要把文件写入硬盘
        //设置 有效时间大于零 
        //设置 无效时间小于零
        int yi_bao_cun_shi_jian = base.xiu_gai_duo_jiu(dan_wei, lu_jing + wen_jian_ming);
        // The cached file is reused only when the value from xiu_gai_duo_jiu lies in the inclusive
        // window -(shi_chang-1)..(shi_chang-1). Example: shi_chang 5 gives -4..4. A value of 3
        // reads the stored file; a value of 5 or -5 rebuilds the page.
        int zheng_shi_jian = shi_chang - 1;
        int fu_shi_jian = -(shi_chang - 1);
        // With shi_chang 1 both bounds come out as 0. Only a returned value of exactly 0 then
        // reuses the stored file, and any other value rebuilds the page.
        if (shi_chang == 1)
        {
            //表示永久不更新直到创建的时候
            fu_shi_jian = 0;
        }

        // Both branches leave the finished page in pageStr. The return statement then appends
        // base.fang_dao_ban("no", "yes") on both paths, so that suffix is produced on every
        // request and is never written into the cache file.
        if (yi_bao_cun_shi_jian > zheng_shi_jian || yi_bao_cun_shi_jian < fu_shi_jian)
        {
            // Rebuild path: the page just assembled is written to disk and also returned. Any
            // exception from the write is swallowed, so the visitor still receives the page even
            // when storing it fails.
            pageStr = er_shou_fang();
            try
            {
                fo.writeOneFile(lu_jing, wen_jian_ming, pageStr);
            }
            catch (Exception)
            {

            }
        }
        else
        {
            // Reuse path: the stored HTML is returned as is. The database and the query string are
            // not touched, so properties such as xian_id keep their default values on this path.
            pageStr = fo.readOneFile(lu_jing, wen_jian_ming);
        }







        //返回网页内容
        return pageStr + base.fang_dao_ban("no", "yes");




    }









    //二手房方法     |
    //              |
    //~~~~~~~~~~~~~~~
    public string er_shou_fang()
    {

        //写入头部
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        //写入内部
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\lie_biao\", "zf_lie_biao.html");
        //写入尾部
        pageStr = pageStr + fo.readOneFile(@"\mo_ban\", "wei.html");




        ///////////////////////////////////////
        //得到参数
        ///////////////////////////////////////
        string a;



        //县ID
        a = base.Request.QueryString["xian_id"];
        // The three templates have already been joined in header, list, footer order, so every
        // later Replace sees the whole page. Each integer parameter falls back to "0" when missing
        // or empty. A value that is not an integer makes Convert.ToInt32 throw a FormatException.
        if (a == "" || a == null)
        {
            a = "0";
        }
        // xian_id and zhen_id are the two location IDs used when fang_shi is not 2. Either may be
        // zeroed again below, depending on fang_shi.
        xian_id = Convert.ToInt32(a);




        //镇ID
        a = base.Request.QueryString["zhen_id"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        zhen_id = Convert.ToInt32(a);






        //方式
        a = base.Request.QueryString["fang_shi"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // fang_shi selects the active location pair. A value of 2 keeps xian_lu/zhan_tai and
        // zeroes xian_id/zhen_id; any other value does the reverse. Both the links and the where
        // clause depend on this choice.
        fang_shi = Convert.ToInt32(a);








        //线路
        a = base.Request.QueryString["xian_lu"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // xian_lu and zhan_tai form the location pair used in fang_shi 2 mode. Their labels come
        // from the di_tie table in xian_lu_zhan_tai_biao_qian.
        xian_lu = Convert.ToInt32(a);












        //站台
        a = base.Request.QueryString["zhan_tai"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        zhan_tai = Convert.ToInt32(a);




        //页数
        a = base.Request.QueryString["ye"];
        if (a == "" || a == null)
        {
            a = "1";
        }
        // ye defaults to 1 here. The paging block re-reads the raw query value, though, so this
        // property does not drive which rows are shown.
        ye = Convert.ToInt32(a);









        //租金
        a = base.Request.QueryString["zu_jin"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // String filters keep the raw query text, with "0" meaning no filter. Range filters such
        // as zu_jin must have the form low-high (for example "1000-2000"), because the query step
        // splits them on '-'. The tag builders compare this text exactly against stored tag
        // values.
        zu_jin = a;






        //用途
        a = base.Request.QueryString["yong_tu"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // yong_tu is used three times: in a like condition, to highlight a tag, and to choose the
        // top navigation value near the end of the method.
        yong_tu = a;





        //装修
        a = base.Request.QueryString["zhuang_xiu"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        zhuang_xiu = a;





        //房型
        a = base.Request.QueryString["fang_xing"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        fang_xing = a;





        //总价
        a = base.Request.QueryString["zong_jia"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        zong_jia = a;





        //面积 
        a = base.Request.QueryString["mian_ji"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        mian_ji = a;






        //排序 
        a = base.Request.QueryString["pai_xu"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // pai_xu picks one of the order clauses "1".."5" later. Any other text, including "0",
        // keeps order by id desc.
        pai_xu = a;







        //特色位置 
        a = base.Request.QueryString["te_se_wei_zhi"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        te_se_wei_zhi = a;







        //小区 
        a = base.Request.QueryString["xiao_qu"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        xiao_qu = a;






        //状况
        a = base.Request.QueryString["zhuang_kuang"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        zhuang_kuang = a;







        //房源分类
        a = base.Request.QueryString["fang_yuan_fen_lei"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // fang_yuan_fen_lei is inserted into the query as a number through an_quan_shu_zi. It also
        // sets the words stored in xiang_xi_ci for "1".."4".
        fang_yuan_fen_lei = a;









        //设计
        a = base.Request.QueryString["she_ji"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        she_ji = a;







        //关键词
        a = base.Request.QueryString["guan_jian_ci"];
        if (a == "" || a == null)
        {
            a = "0";
        }
        // guan_jian_ci is matched against both the biao_ti and nei_rong columns further down.
        guan_jian_ci = a;





        ///////////////////////////////////////
        //写页面通用内容
        ///////////////////////////////////////
        ping_dao_ming = "租房";

        // Site-wide settings come from the guang_li_yuan row with id 1. The result of
        // reader.Read() is not checked, so that row must exist, or the first field access throws.
        string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan]" + " where id = 1";
        OleDbDataReader reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        reader.Read();
        // cheng_shi is kept in a property rather than written at once. A xian_lu filter may append
        // to it later, and it is placed into {$gong_si_qu_yu} and the title near the end.
        cheng_shi = base.huan_yuan_te_shu_fu_hao(reader["gong_si_qu_yu"].ToString());
        pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao(reader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao(reader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", base.huan_yuan_te_shu_fu_hao(reader["dian_hua1"].ToString()));
        // dian_hua2 and dian_hua3 always get a " - " separator in front, even when the column is
        // empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + base.huan_yuan_te_shu_fu_hao(reader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + base.huan_yuan_te_shu_fu_hao(reader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao(reader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao(reader["bie_an"].ToString()));
        // wang_zhan_ming is stored in the property because it is reused in the alt/title text of
        // the qq links below and in the page description at the end.
        wang_zhan_ming = base.huan_yuan_te_shu_fu_hao(reader["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao(reader["gong_zuo_shi_jian"].ToString()));
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao(reader["tong_ji_dai_ma"].ToString()));


        // The three qq columns are handled the same way. A non-empty value becomes a linked image
        // whose URLs carry that value and whose alt and title text name the site. An empty value
        // only removes the placeholder, so no literal {$qq1} is left in the page.
        if (reader["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if (reader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if (reader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }





        // The fu_wu_fan_wei text is wrapped in its own di_nei_rong div only when the column is
        // non-empty, so an empty column adds no markup.
        string fu_wu_fan_wei = "";
        if (reader["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + reader["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);






        //关闭
        reader.Close();
        // The reader and the helper's connection are closed before the next query, which goes
        // through a different helper class.
        reader.Dispose();
        guang_li_yuan.OleDbHelper2.Close();









        ///////////////////////////////////////
        //写标签
        ///////////////////////////////////////
        string biao_qian_neng = "";


        //当前标签
        if (fang_shi == 2)
        {
            //将所有为0 切换到地铁的ID都设为0
            xian_id = 0;
            // In fang_shi 2 mode the xian_id/zhen_id pair is forced to 0 before any link or where
            // clause is built. zhi_zuo_url then leaves it out of every link, and no condition is
            // added for it. The active pair's tag block is emitted first; the other pair's block
            // is appended after the attribute groups.
            zhen_id = 0;
            biao_qian_neng = biao_qian_neng + xian_lu_zhan_tai_biao_qian();
        }
        else
        {
            //将所有为0 切换到 县镇的ID都设为0
            xian_lu = 0;
            // The same reset applies to the other pair. Example: a request with
            // fang_shi=1&xian_lu=3 has xian_lu zeroed here, so no xian_lu condition is added and
            // that tag block shows 不限 as selected.
            zhan_tai = 0;
            biao_qian_neng = biao_qian_neng + xian_zhen_biao_qian();
        }







        //声明标签 租金
        string[,] zu_jin_array = new string[2, 15];
        //用途
        string[,] yong_tu_array = new string[2, 15];
        //装修
        string[,] zhuang_xiu_array = new string[2, 15];
        //房型
        string[,] fang_xing_array = new string[2, 15];
        //总价
        string[,] zong_jia_array = new string[2, 15];
        //面积
        string[,] mian_ji_array = new string[2, 15];


        //初始化 是否显示标签
        bool bool_zu_jin_array = true;
        // Only groups whose flag is true are filled from biao_qian and written out. zong_jia and
        // mian_ji start as false, so their arrays stay unfilled and their output blocks are
        // skipped. Their query parameters are still honoured by the where clause and by
        // zhi_zuo_url.
        bool bool_yong_tu_array = true;
        bool bool_zhuang_xiu_array = true;
        bool bool_fang_xing_array = true;
        bool bool_zong_jia_array = false;
        bool bool_mian_ji_array = false;



        //执行查询
        sql = "select biao_qian_ming,biao_qian1,zhi1,biao_qian2,zhi2,biao_qian3,zhi3,biao_qian4,zhi4,biao_qian5,zhi5,biao_qian6,zhi6,biao_qian7,zhi7,biao_qian8,zhi8,biao_qian9,zhi9,biao_qian10,zhi10,biao_qian11,zhi11,biao_qian12,zhi12,biao_qian13,zhi13,biao_qian14,zhi14,biao_qian15,zhi15 from [biao_qian]";
        // Each biao_qian row describes one group. biao_qian_ming names the group, and columns
        // biao_qian1..15 and zhi1..15 hold up to fifteen label/value pairs, copied into row 0
        // (labels) and row 1 (values) of the matching 2x15 array. A later row with the same
        // biao_qian_ming overwrites the earlier one.
        OleDbDataReader reader7 = biao_qian.OleDbHelper10.GetDataReader(sql);
        while (reader7.Read())
        {
            //开始放值
            for (int i = 0; i < 15; i++)
            {
                //zu_jin_array
                if (bool_zu_jin_array && reader7["biao_qian_ming"].ToString() == "租金")
                {
                    // Column names are built from i + 1, so array index 0 holds biao_qian1/zhi1
                    // and index 14 holds biao_qian15/zhi15.
                    zu_jin_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    zu_jin_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
                if (bool_yong_tu_array && reader7["biao_qian_ming"].ToString() == "用途")
                {
                    yong_tu_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    yong_tu_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
                if (bool_zhuang_xiu_array && reader7["biao_qian_ming"].ToString() == "装修")
                {
                    zhuang_xiu_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    zhuang_xiu_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
                if (bool_fang_xing_array && reader7["biao_qian_ming"].ToString() == "房型")
                {
                    fang_xing_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    fang_xing_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
                if (bool_zong_jia_array && reader7["biao_qian_ming"].ToString() == "总价")
                {
                    zong_jia_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    zong_jia_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
                if (bool_mian_ji_array && reader7["biao_qian_ming"].ToString() == "面积")
                {
                    mian_ji_array[0, i] = reader7["biao_qian" + Convert.ToString(i + 1)].ToString();
                    mian_ji_array[1, i] = reader7["zhi" + Convert.ToString(i + 1)].ToString();
                }
            }
        }
        //关闭
        reader7.Close();
        reader7.Dispose();
        // The biao_qian connection is closed before any markup is generated; from here on only the
        // in-memory arrays are used.
        biao_qian.OleDbHelper10.Close();









        ///输出标签
        //zong_jia_array
        if (bool_zong_jia_array)
        {
            // The zong_jia block is only reached when its flag is set to true above. It has the
            // same shape as the zu_jin block that follows.
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (zong_jia_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">总价<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    if (zong_jia == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zong_jia", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zong_jia", "0") + "\">不限</a></div>";
                    }
                }
                if (zong_jia == zong_jia_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zong_jia", zong_jia_array[1, i]) + "\">" + zong_jia_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zong_jia", zong_jia_array[1, i]) + "\">" + zong_jia_array[0, i] + "</a></div>";
                }
            }
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }
        //zu_jin_array
        if (bool_zu_jin_array)
        {
            // Every group block has the same shape. On i == 0 the header, the label text and the
            // 不限 link are written once. After that, one link is written per pair until the first
            // label equal to an empty string. Class b_q_yuan_shu_bei_dian marks the entry whose
            // value equals the current filter text; b_q_yuan_shu marks the rest.
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (zu_jin_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">租金<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    // The 不限 link carries "0", which er_shou_fang reads back as no filter. It is
                    // the highlighted entry when the current filter is "0".
                    if (zu_jin == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zu_jin", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zu_jin", "0") + "\">不限</a></div>";
                    }
                }
                // Example: with zu_jin "1000-2000" and a stored pair whose value is "1000-2000",
                // that pair gets the highlighted class. Its link is built with the same value, so
                // following it keeps the current filter.
                if (zu_jin == zu_jin_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zu_jin", zu_jin_array[1, i]) + "\">" + zu_jin_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zu_jin", zu_jin_array[1, i]) + "\">" + zu_jin_array[0, i] + "</a></div>";
                }
            }
            // The three closing tags match lie_biao_shang, l_b_s_you and biao_qian opened above.
            // l_b_s_zuo and l_b_s_zhong close on their own lines.
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }
        //yong_tu_array
        if (bool_yong_tu_array)
        {
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (yong_tu_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">用途<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    if (yong_tu == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("yong_tu", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("yong_tu", "0") + "\">不限</a></div>";
                    }
                }
                if (yong_tu == yong_tu_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("yong_tu", yong_tu_array[1, i]) + "\">" + yong_tu_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("yong_tu", yong_tu_array[1, i]) + "\">" + yong_tu_array[0, i] + "</a></div>";
                }
            }
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }
        //zhuang_xiu_array
        if (bool_zhuang_xiu_array)
        {
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (zhuang_xiu_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">装修<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    if (zhuang_xiu == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhuang_xiu", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhuang_xiu", "0") + "\">不限</a></div>";
                    }
                }
                if (zhuang_xiu == zhuang_xiu_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhuang_xiu", zhuang_xiu_array[1, i]) + "\">" + zhuang_xiu_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhuang_xiu", zhuang_xiu_array[1, i]) + "\">" + zhuang_xiu_array[0, i] + "</a></div>";
                }
            }
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }
        //fang_xing_array
        if (bool_fang_xing_array)
        {
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (fang_xing_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">房型<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    if (fang_xing == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("fang_xing", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("fang_xing", "0") + "\">不限</a></div>";
                    }
                }
                if (fang_xing == fang_xing_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("fang_xing", fang_xing_array[1, i]) + "\">" + fang_xing_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("fang_xing", fang_xing_array[1, i]) + "\">" + fang_xing_array[0, i] + "</a></div>";
                }
            }
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }
        //mian_ji_array
        if (bool_mian_ji_array)
        {
            biao_qian_neng = biao_qian_neng + "<div class=\"lie_biao_shang\">";
            for (int i = 0; i < 15; i++)
            {
                if (mian_ji_array[0, i] == "")
                {
                    break;
                }
                if (i == 0)
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zuo\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_zhong\">面积<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                    biao_qian_neng = biao_qian_neng + "<div class=\"l_b_s_you\">";
                    biao_qian_neng = biao_qian_neng + "<div class=\"biao_qian\">";
                    if (mian_ji == "0")
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("mian_ji", "0") + "\">不限</a></div>";
                    }
                    else
                    {
                        biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("mian_ji", "0") + "\">不限</a></div>";
                    }
                }
                if (mian_ji == mian_ji_array[1, i])
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("mian_ji", mian_ji_array[1, i]) + "\">" + mian_ji_array[0, i] + "</a></div>";
                }
                else
                {
                    biao_qian_neng = biao_qian_neng + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("mian_ji", mian_ji_array[1, i]) + "\">" + mian_ji_array[0, i] + "</a></div>";
                }
            }
            biao_qian_neng = biao_qian_neng + "</div></div></div>";
        }


        //当前标签
        if (fang_shi == 2)
        {
            // Appends the inactive location pair's tag block after the attribute groups. Its IDs
            // were zeroed earlier, so its 不限 link is the highlighted entry.
            biao_qian_neng = biao_qian_neng + xian_zhen_biao_qian();
        }
        else
        {
            biao_qian_neng = biao_qian_neng + xian_lu_zhan_tai_biao_qian();
        }







        //组 择操作语句
        string cha_xun_tiao_jian = "";
        // and_or starts as the base where clause, which keeps only rows with both
        // shi_fou_cheng_jiao and shi_fou_shang_chu equal to 0. The first active filter prepends it
        // and then clears it, so every later filter adds only " and ..." text.
        string and_or = " where shi_fou_cheng_jiao = 0 and shi_fou_shang_chu = 0 ";









        //形成 县镇 地铁计划 的 查询 
        if (xian_id != 0)
        {
            // Integer properties are concatenated directly. Example: xian_id 3 and zhen_id 12 give
            // the base where clause followed by " and xian_id = 3 and zhen_id = 12".
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and xian_id = " + xian_id;
            and_or = "";
            // xian_ming and zhen_ming are looked up only when their ID is set. They feed the title
            // and the description at the end.
            xian_ming = base.get_cheng_shi_ming(xian_id.ToString());
        }
        if (zhen_id != 0)
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and zhen_id = " + zhen_id;
            and_or = "";
            zhen_ming = base.get_cheng_shi_ming(zhen_id.ToString());
        }
        if (xian_lu != 0)
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and xian_lu = " + xian_lu;
            and_or = "";
            // A xian_lu filter extends cheng_shi with the literal 地铁 and the name returned by
            // get_xian_lu_or_zhan_tai_ming. This changes both the {$gong_si_qu_yu} output and the
            // title.
            cheng_shi = cheng_shi + "地铁" + base.get_xian_lu_or_zhan_tai_ming(xian_lu.ToString());
        }
        if (zhan_tai != 0)
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and zhan_tai = " + zhan_tai;
            and_or = "";
            // A zhan_tai filter writes the station name into xian_ming, so the title logic treats
            // it like a xian name.
            xian_ming = base.get_xian_lu_or_zhan_tai_ming(zhan_tai.ToString()) + "地铁站";
        }



        if (zu_jin != "0")
        {
            // Range filters split their text on '-', pass both halves through an_quan_shu_zi, and
            // use exclusive bounds. Example: "1000-2000" gives " and zu_jin > 1000 and zu_jin <
            // 2000". A value without '-' has no second element, so Split(...)[1] throws
            // IndexOutOfRangeException.
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and zu_jin > " + an_quan_shu_zi(zu_jin.Split('-')[0]) + " and zu_jin < " + an_quan_shu_zi(zu_jin.Split('-')[1]);
            and_or = "";
            // Each active filter overwrites xiang_xi_ci in this order, so only the last active
            // one, counting down to guan_jian_ci, ends up in the title and description.
            // Query-string text is HTML-encoded before it is stored there.
            xiang_xi_ci = HttpUtility.HtmlEncode(zu_jin) + "元";
        }
        if (yong_tu != "0")
        {
            // Text filters use like '%...%' after an_quan_zi_fu doubles single quotes, which keeps
            // the value inside the quoted literal.
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and wu_ye_yong_tu like '%" + an_quan_zi_fu(yong_tu) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(yong_tu);
        }
        if (zhuang_xiu != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and zhuang_xiu like '%" + an_quan_zi_fu(zhuang_xiu) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(zhuang_xiu);
        }
        if (fang_xing != "0")
        {
            // fang_xing "6" matches shi >= 6; any other value matches shi exactly. Example: "2"
            // gives " and shi = 2".
            if (fang_xing != "6")
            {
                cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and shi = " + an_quan_shu_zi(fang_xing);
            }
            else
            {
                cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and shi >= " + an_quan_shu_zi(fang_xing);
            }
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(fang_xing) + "室";
        }
        if (zong_jia != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and shou_jia > " + an_quan_shu_zi(zong_jia.Split('-')[0]) + " and shou_jia < " + an_quan_shu_zi(zong_jia.Split('-')[1]);
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(zong_jia) + "万元";
        }
        if (mian_ji != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and mian_ji > " + an_quan_shu_zi(mian_ji.Split('-')[0]) + " and mian_ji < " + an_quan_shu_zi(mian_ji.Split('-')[1]);
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(mian_ji) + "平方米";
        }
        if (te_se_wei_zhi != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and te_se_wei_zhi like '%" + an_quan_zi_fu(te_se_wei_zhi) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(te_se_wei_zhi) + "附近";
        }
        if (xiao_qu != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and xiao_qu like '%" + an_quan_zi_fu(xiao_qu) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(xiao_qu);
        }
        if (zhuang_kuang != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and zhuang_kuang like '%" + an_quan_zi_fu(zhuang_kuang) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(zhuang_kuang);
        }
        if (fang_yuan_fen_lei != "0")
        {
            // fang_yuan_fen_lei is compared as a number. The switch sets xiang_xi_ci only for
            // "1".."4"; any other value leaves the word from an earlier filter in place.
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and fang_yuan_fen_lei = " + an_quan_shu_zi(fang_yuan_fen_lei);
            and_or = "";
            switch (fang_yuan_fen_lei)
            {
                case "1": xiang_xi_ci = "精品"; break;
                case "2": xiang_xi_ci = "优质"; break;
                case "3": xiang_xi_ci = "经纪人"; break;
                case "4": xiang_xi_ci = "个人"; break;
            }
        }
        if (she_ji != "0")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and she_ji like '%" + an_quan_zi_fu(she_ji) + "%'";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(she_ji);
        }
        if (guan_jian_ci != "0")
        {
            // guan_jian_ci may match either biao_ti or nei_rong. The parentheses stop the or from
            // loosening the and conditions before it.
            cha_xun_tiao_jian = cha_xun_tiao_jian + and_or + " and (biao_ti like '%" + an_quan_zi_fu(guan_jian_ci) + "%' or nei_rong like '%" + an_quan_zi_fu(guan_jian_ci) + "%')";
            and_or = "";
            xiang_xi_ci = HttpUtility.HtmlEncode(guan_jian_ci);
        }





        // With no active filter the base where clause is used alone, so the list still shows only
        // rows that pass the two flag checks.
        if (cha_xun_tiao_jian == "")
        {
            cha_xun_tiao_jian = and_or;
        }





        //排序
        string pai_xu_sql = " order by id desc";
        // Sort codes map to fixed order clauses. Unknown codes keep order by id desc, which is
        // also what "0" gives.
        switch (pai_xu)
        {
            case "1": pai_xu_sql = " order by fa_bu_shi_jian desc"; break;
            case "2": pai_xu_sql = " order by mian_ji desc"; break;
            case "3": pai_xu_sql = " order by mian_ji asc"; break;
            case "4": pai_xu_sql = " order by zu_jin desc"; break;
            case "5": pai_xu_sql = " order by zu_jin asc"; break;
        }






        ///////////////////////////////////////
        //写排序
        ///////////////////////////////////////
        string pai_xu_biao_qian = "";


        // The labels and ids are parallel arrays: id i is the pai_xu value for label i. The ids
        // line up with the cases of the switch above, and "0" stands for the default order.
        string[] be_biao_qian = new string[6] { "默认排序", "时间排序", "面积大到小", "面积小到大", "租金高到低", "租金低到高" };
        string[] be_lei_id = new string[6] { "0", "1", "2", "3", "4", "5" };
        for (int i = 0; i < be_lei_id.Length; i++)
        {
            //当前 输出  
            if (pai_xu == be_lei_id[i])
            {
                // The current sort gets the bei_dian classes and a title starting with 浏览. The
                // others get the plain classes and 点击浏览. Each link changes only pai_xu and keeps
                // the other filters through zhi_zuo_url.
                pai_xu_biao_qian = pai_xu_biao_qian + "<div class=\"e_s_f_l_p_x_x_bei_dian\">" +
                                            "<div class=\"e_s_f_l_p_x_x_b_d_shang\"><a title=\"浏览" + be_biao_qian[i] + "\" href=\"" + zhi_zuo_url("pai_xu", be_lei_id[i]) + "\">" + be_biao_qian[i] + "</a></div>" +
                                      "</div>";
            }
            else
            {
                pai_xu_biao_qian = pai_xu_biao_qian + "<div class=\"e_s_f_l_p_x_xian\">" +
                                            "<div class=\"e_s_f_l_p_x_x_shang\"><a title=\"点击浏览" + be_biao_qian[i] + "\" href=\"" + zhi_zuo_url("pai_xu", be_lei_id[i]) + "\">" + be_biao_qian[i] + "</a></div>" +
                                      "</div>";
            }
        }
        //写排序
        pageStr = pageStr.Replace("{$er_shou_fang_pai_xu_biao_qian}", pai_xu_biao_qian);




        ///////////////////////////////////////
        //写房源体系
        ///////////////////////////////////////
        string fang_yuan_fen_lei_biao_qian = "";


        // The same pattern is used for the fang_yuan_fen_lei tabs: five fixed labels with ids
        // "0".."4". These labels are separate from the words chosen in the earlier switch.
        be_biao_qian = new string[5] { "所有房源", "精品房源", "优质房源", "24小时房源", "个人房源" };
        be_lei_id = new string[5] { "0", "1", "2", "3", "4" };
        for (int i = 0; i < be_lei_id.Length; i++)
        {
            //当前 输出  
            if (fang_yuan_fen_lei == be_lei_id[i])
            {
                fang_yuan_fen_lei_biao_qian = fang_yuan_fen_lei_biao_qian + "<div class=\"f_y_f_l_x_bei_dian\">" +
                                            "<div class=\"f_y_f_l_x_b_d_shang\"><a title=\"浏览" + be_biao_qian[i] + "\" href=\"" + zhi_zuo_url("fang_yuan_fen_lei", be_lei_id[i]) + "\">" + be_biao_qian[i] + "</a></div>" +
                                      "</div>";
            }
            else
            {
                fang_yuan_fen_lei_biao_qian = fang_yuan_fen_lei_biao_qian + "<div class=\"f_y_f_l_xian\">" +
                                            "<div class=\"f_y_f_l_x_shang\"><a title=\"点击浏览" + be_biao_qian[i] + "\" href=\"" + zhi_zuo_url("fang_yuan_fen_lei", be_lei_id[i]) + "\">" + be_biao_qian[i] + "</a></div>" +
                                      "</div>";
            }
        }
        pageStr = pageStr.Replace("{$fang_yuan_fen_lei_biao_qian}", fang_yuan_fen_lei_biao_qian);




        ///////////////////////////////////////
        //写内容
        ///////////////////////////////////////
        string nei_rong = "";


        // The page number is re-read from the raw query string. dang_qian_ye is converted before
        // any default is applied (0 when the parameter is absent) and goes to the pager. page_num
        // defaults to 1 for absent, empty or "0" values and decides which rows are shown.
        a = base.Request.QueryString["ye"];
        int dang_qian_ye = Convert.ToInt32(a);
        if (a == "" || a == null || a == "0")
        {
            a = "1";
        }
        int page_num = Convert.ToInt32(a);
        int page_size = 20;
        // Example: page 3 with 20 rows per page gives offset 40, so rows 40..59 are shown.
        int offset = ((page_num - 1) * page_size);






        //字段
        sql = "select top 666 id,biao_ti,xiao_qu_ming,xiao_qu_di_zhi,shi,ting,wei,chu,di_ji_ceng,gong_ji_ceng,mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_yong_hu_id,fa_bu_shi_jian,fang_yuan_fen_lei,zhuang_xiu from [zu_fang]" +
            //条件
            cha_xun_tiao_jian +
            //排序
            pai_xu_sql;
        // All matching rows, up to 666 because of top 666, are loaded into one DataTable, and the
        // page is cut out in memory. count is therefore at most 666, and rows beyond that are
        // never listed or counted by the pager.
        DataTable objDataTable = zu_fang.OleDbHelper7.GetDataSet(sql).Tables[0];
        int count = objDataTable.Rows.Count;
        int page_length;
        // page_length is an exclusive end index capped at the row count. Example: 45 rows on page
        // 3 give offset 40; 40 + 20 = 60 > 45, so the end is 45 and five rows show. On page 4 the
        // offset 60 exceeds the end 45, so the loop does not run and the table is empty.
        if ((offset + page_size) > objDataTable.Rows.Count)
        {
            page_length = objDataTable.Rows.Count;
        }
        else
        {
            page_length = offset + page_size;
        }
        //输出标签
        nei_rong = nei_rong + "<table width=\"100%\">";





        //首条标题
        string shou_tiao_wen_zi = "";
        // Per-row strings. jing_pin, ta_pian and fa_bu_ren_zi_fu are cleared at the bottom of each
        // iteration, so a badge or publisher link from one listing does not carry into the next.
        string jing_pin = "";
        int tu_pian_shu = 0;
        string ta_pian = "";
        string zf_xian_shi_tu_pian = "";
        string fa_bu_ren_zi_fu = "";
        //输出列表
        for (int i = offset; i < page_length; i++)
        {
            // The first row shown on this page supplies shou_tiao_wen_zi, which is used for
            // {$di_yi_tiao} and the page description.
            if (i == offset)
            {
                //获取标题
                shou_tiao_wen_zi = objDataTable.Rows[i]["biao_ti"].ToString();
            }








            // Rows with fang_yuan_fen_lei "1" get the jing.gif badge next to their checkbox.
            if (objDataTable.Rows[i]["fang_yuan_fen_lei"].ToString() == "1")
            {
                jing_pin = "<img  src='../../tu_pian/jing.gif' alt='精品房源'>";
            }






            // Each shown row runs its own image query keyed by the listing id, and later its own
            // publisher query, so a full page issues forty extra queries.
            sql = "select wen_jian_ming,shi_jian from [zf_tu_pian]" + " where dui_ying_fang_yuan_id = " + objDataTable.Rows[i]["id"].ToString();
            DataTable objDataTable2 = zf_tu_pian.OleDbHelper19.GetDataSet(sql).Tables[0];
            tu_pian_shu = objDataTable2.Rows.Count;
            // More than one image adds the multi-image badge. The thumbnail is set again by the
            // next if, and that second block is what gives single-image listings their picture;
            // the first block alone would leave them on wu_tu.gif. The path is shi_jian_mu_lu of
            // the image's shi_jian plus wen_jian_ming, taken from the first row the query returns.
            if (tu_pian_shu > 1)
            {
                ta_pian = "&nbsp;<img  src='../../tu_pian/duo_tu.gif' alt='有多张图片'>";
                zf_xian_shi_tu_pian = "../../zf/tu_pian" + base.shi_jian_mu_lu(objDataTable2.Rows[0]["shi_jian"].ToString()) + objDataTable2.Rows[0]["wen_jian_ming"].ToString();
            }
            else
            {
                ta_pian = "";
                zf_xian_shi_tu_pian = "../../tu_pian/wu_tu.gif";
            }
            if (tu_pian_shu > 0)
            {
                zf_xian_shi_tu_pian = "../../zf/tu_pian" + base.shi_jian_mu_lu(objDataTable2.Rows[0]["shi_jian"].ToString()) + objDataTable2.Rows[0]["wen_jian_ming"].ToString();
            }
            else
            {
                zf_xian_shi_tu_pian = "../../tu_pian/wu_tu.gif";
            }
            // The image table and its connection are released inside the loop, before the
            // publisher query opens another helper.
            objDataTable2.Dispose();
            zf_tu_pian.OleDbHelper19.Close();














            /////////////////////////////////
            //获取发布人资料
            /////////////////////////////////
            sql = "select id,xing_ming from [yong_hu]" + " where id = " + objDataTable.Rows[i]["fa_bu_yong_hu_id"].ToString();
            OleDbDataReader reader3 = yong_hu.OleDbHelper5.GetDataReader(sql);
            // When no yong_hu row matches, fa_bu_ren_zi_fu stays empty because it was reset after
            // the previous row. The visible name goes through base.ti_qu_zi_fu with 4; the full
            // name stays in the title attribute.
            if (reader3.Read())
            {
                fa_bu_ren_zi_fu = "<a target=\"_blank\" href=\"../../dp/?id=" + reader3["id"].ToString() + "\" title=\"发布人" + reader3["xing_ming"].ToString() + "\">" + base.ti_qu_zi_fu(reader3["xing_ming"].ToString(), 4) + "</a>";
            }

            reader3.Close();
            reader3.Dispose();
            yong_hu.OleDbHelper5.Close();





            ///////////////////////////////////////
            //输出循环
            ///////////////////////////////////////
            nei_rong = nei_rong + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";

            nei_rong = nei_rong + "<div class=\"lie_biao_hang\">";
            nei_rong = nei_rong + "<div class=\"l_b_h_tu_pian\">";
            // The anchor and the image both use zf_xian_shi_tu_pian. The preview class and the
            // 580x430 attributes are on the anchor; the image itself is drawn at 116x86.
            nei_rong = nei_rong + "<a href=" + zf_xian_shi_tu_pian + " class=\"preview\" width=\"580\" height=\"430\" target=\"_blank\">" + "<img src=\"" + zf_xian_shi_tu_pian + "\"" + " " + "alt=\"" + objDataTable.Rows[i]["biao_ti"].ToString() + "\"" + " " + "align='center' width=\"116\" height=\"86\" border=\"0\">" + "</a>";
            nei_rong = nei_rong + "</div>";

            nei_rong = nei_rong + "<div class=\"l_b_h_biao_ti\">";
            //大标题
            nei_rong = nei_rong + "<div class=\"l_b_h_b_t1\"><a target=\"_blank\" href=\"/zf" + base.shi_jian_mu_lu(objDataTable.Rows[i]["fa_bu_shi_jian"].ToString()) + objDataTable.Rows[i]["id"].ToString() + ".html\" title=\"" + objDataTable.Rows[i]["biao_ti"].ToString() + "\">" + base.ti_qu_zi_fu(objDataTable.Rows[i]["biao_ti"].ToString(), 19) + "</a>" + ta_pian + "</div>";
            //小标题
            nei_rong = nei_rong + "<div class=\"l_b_h_b_t2\"><a target=\"_blank\" href=\"/zf" + base.shi_jian_mu_lu(objDataTable.Rows[i]["fa_bu_shi_jian"].ToString()) + objDataTable.Rows[i]["id"].ToString() + ".html\" title=\"" + base.ti_qu_zi_fu(objDataTable.Rows[i]["xiao_qu_ming"].ToString(), 15) + " _ " + base.ti_qu_zi_fu(objDataTable.Rows[i]["xiao_qu_di_zhi"].ToString(), 30) + "\" >" + base.ti_qu_zi_fu(objDataTable.Rows[i]["xiao_qu_ming"].ToString(), 9) + " _ " + base.ti_qu_zi_fu(objDataTable.Rows[i]["xiao_qu_di_zhi"].ToString(), 15) + "</a></div>";
            //第三行
            nei_rong = nei_rong + "<div class=\"l_b_h_b_t3\">";
            // All three text links point at the same detail page: /zf +
            // shi_jian_mu_lu(fa_bu_shi_jian) + id + ".html". The folder part therefore depends on
            // the publish time.
            nei_rong = nei_rong + "<a target=\"_blank\" href=\"/zf" + base.shi_jian_mu_lu(objDataTable.Rows[i]["fa_bu_shi_jian"].ToString()) + objDataTable.Rows[i]["id"].ToString() + ".html\">面积：" + objDataTable.Rows[i]["mian_ji"].ToString() + "m<sup>2</sup>，" + objDataTable.Rows[i]["zhuang_xiu"].ToString() + "，楼层：" + objDataTable.Rows[i]["di_ji_ceng"].ToString() + "/" + objDataTable.Rows[i]["gong_ji_ceng"].ToString() + "</a>";
            nei_rong = nei_rong + "</div>";
            nei_rong = nei_rong + "<div class=\"l_b_h_b_t4\">";
            // Only the part of fa_bu_shi_jian's string form before the first space is shown after
            // the publisher link.
            nei_rong = nei_rong + "" + fa_bu_ren_zi_fu + " " + objDataTable.Rows[i]["fa_bu_shi_jian"].ToString().Split(' ')[0] + "";
            nei_rong = nei_rong + "</div>";
            nei_rong = nei_rong + "</div>";



            //房型
            nei_rong = nei_rong + "<div class=\"ji_shi_ji_ting\">" + objDataTable.Rows[i]["shi"].ToString() + "室" + objDataTable.Rows[i]["ting"].ToString() + "厅" + objDataTable.Rows[i]["wei"].ToString() + "卫" + objDataTable.Rows[i]["chu"].ToString() + "厨</div>";
            //价格
            nei_rong = nei_rong + "<div class=\"lie_jia_qian\"><div class=\"l_j_q_hong\">" + objDataTable.Rows[i]["zu_jin"].ToString() + "</div><div class=\"l_j_q_hei\">" + base.zhu_jin_dan_wei(objDataTable.Rows[i]["zu_jin_dan_wei"].ToString()) + "</div></div>";
            nei_rong = nei_rong + "<div class=\"lie_dui_bi\">";
            // The checkbox name and id embed the absolute row index i, which keeps them distinct
            // within a page. The value is the listing id, and MoveBtn runs on click.
            nei_rong = nei_rong + "<input name=\"rpt_list$zf" + i + "$checkbox1\" type=\"checkbox\" id=\"rpt_list_zf" + i + "_checkbox1\" onclick=\"MoveBtn(this)\" value=\"" + objDataTable.Rows[i]["id"].ToString() + "\" />" + jing_pin;
            nei_rong = nei_rong + "</div>";






            nei_rong = nei_rong + "</div>";

            // These resets keep per-row badges and publisher links from leaking into the next
            // listing.
            jing_pin = "";
            ta_pian = "";
            fa_bu_ren_zi_fu = "";



            nei_rong = nei_rong + "</td></tr>";
        }
        objDataTable.Dispose();
        zu_fang.OleDbHelper7.Close();
        nei_rong = nei_rong + "</table>";
        // The pager is written only when there are more rows than fit on one page. It receives the
        // raw dang_qian_ye, the page size, the total count, a link built by zhi_zuo_url with the
        // literal {$di_ji_ye} as the ye value, and 7.
        if (count > page_size)
        {
            nei_rong = nei_rong + "<div class=\"l_b_h_fen_ye\">" + base.fen_ye_lan(dang_qian_ye, page_size, count, zhi_zuo_url("ye", "{$di_ji_ye}"), 7) + "</div>";
        }
        pageStr = pageStr.Replace("{$xin_xi_fen_ye}", nei_rong);

































        ///////////////////////////////////////
        //写右边广告条
        ///////////////////////////////////////
        string right_guang_gao = "";
        int right_guang_gao_pai_xu = 0;


        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao]" +
         //条件
         " where guang_gao_wei_zhi = 1";
        // Ads with guang_gao_wei_zhi 1 fill the right column in the order the query returns them.
        // The first gets class l_b_x_y_g_g1, and all later ones get l_b_x_y_g_g2.
        OleDbDataReader reader2 = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (reader2.Read())
        {
            if (right_guang_gao_pai_xu == 0)
            {
                right_guang_gao = right_guang_gao + "<div class=\"l_b_x_y_g_g1\"><a target=\"_blank\" href=\"" + reader2["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + reader2["guang_gao_gif"].ToString() + "\" alt=\"" + reader2["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            else
            {
                right_guang_gao = right_guang_gao + "<div class=\"l_b_x_y_g_g2\"><a target=\"_blank\" href=\"" + reader2["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + reader2["guang_gao_gif"].ToString() + "\" alt=\"" + reader2["guang_gao_ming"].ToString() + "\" width=\"212\" height=\"70\" border=\"0\"></a></div>";
            }
            right_guang_gao_pai_xu++;
        }
        reader2.Close();
        reader2.Dispose();
        guang_gao.OleDbHelper13.Close();
        // With no matching ad rows, the placeholder is replaced by an empty string.
        pageStr = pageStr.Replace("{$you_bian_guang_gao}", right_guang_gao);





        ///////////////////////////////////////
        //写推荐VIP
        ///////////////////////////////////////
        string tui_jian_vip = "";
        int chu_shou_shu = 0;
        int chu_zu_shu = 0;



        //字段
        sql = "select top 10 id,xing_ming,tou_xiang,shou_ji "
            //表
            + " from [yong_hu]" +
            //条件
            " where shi_fou_vip = 2";

        // Reads up to ten users with shi_fou_vip 2. There is no order clause, so which ten appear
        // depends on the database's return order.
        OleDbDataReader reader1 = yong_hu.OleDbHelper5.GetDataReader(sql);


        //输出列表
        int zhong_jian = 0;
        while (reader1.Read())
        {
            // Runs two count queries per VIP user. The type is written as global::er_shou_fang
            // because, inside this class, the bare name er_shou_fang refers to this class's method
            // of that name.
            chu_shou_shu = global::er_shou_fang.OleDbHelper6.ExecuteScalar("select count(id) from [er_shou_fang] " + " where fa_bu_yong_hu_id = " + reader1["id"].ToString());
            global::er_shou_fang.OleDbHelper6.Close();



            chu_zu_shu = zu_fang.OleDbHelper7.ExecuteScalar("select count(id) from [zu_fang] " + " where fa_bu_yong_hu_id = " + reader1["id"].ToString());
            zu_fang.OleDbHelper7.Close();




            //输出循环
            if (zhong_jian == 0)
            {
                // The first VIP card uses class l_b_x_y_v_xiang, and every later card uses
                // l_b_x_y_v_xiang2.
                tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_xiang\">";
            }
            else
            {
                tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_xiang2\">";
            }
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_zuo\">";
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_z_nei\"><a href=\"../../dp/?id=" + reader1["id"].ToString() + "\" target=\"_blank\" title=\"点击进入" + reader1["xing_ming"].ToString() + "的店铺\">";
            tui_jian_vip = tui_jian_vip + "<img src=\"../../yong_hu/tou_xiang/" + reader1["tou_xiang"].ToString() + "\" width='65' height='86' border='0'></a></div>";
            tui_jian_vip = tui_jian_vip + "</div>";
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_you\">";
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_y_hang\">" + base.ti_qu_zi_fu(reader1["xing_ming"].ToString(), 4) + "</div>";

            // These lines show the two counts from the queries above, one per table, each followed
            // by 套.
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_y_hang\"><img src=\"../../tu_pian/shou.gif\" width='17' height='15' border='0'>：" + chu_shou_shu.ToString() + " 套</div>";
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_y_hang\"><img src=\"../../tu_pian/zu.gif\" width='17' height='15' border='0'>：" + chu_zu_shu.ToString() + " 套</div>";


            // The phone number goes through base.ti_qu_zi_fu with 12, and the name above it with
            // 4.
            tui_jian_vip = tui_jian_vip + "<div class=\"l_b_x_y_v_x_y_hang\">手机：" + base.ti_qu_zi_fu(reader1["shou_ji"].ToString(), 12) + "</div>";
            tui_jian_vip = tui_jian_vip + "</div>";
            tui_jian_vip = tui_jian_vip + "</div>";
            zhong_jian++;
        }


        reader1.Close();
        yong_hu.OleDbHelper5.Close();
        reader1.Dispose();



        pageStr = pageStr.Replace("{$tui_jian_vip_biao_qian}", tui_jian_vip);








        // These two placeholders are always replaced with empty text on this page.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        //写域名
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);
        //写频道名
        pageStr = pageStr.Replace("{$ping_dao_ming}", ping_dao_ming);
        //标签
        pageStr = pageStr.Replace("{$biao_qian}", biao_qian_neng);
        //城市
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", cheng_shi);


        // The value handed to ding_bu_dao_hang defaults to "2". It changes to "3" or "4" only when
        // the raw yong_tu text equals one of the two literals exactly.
        string dang_qian_biao_qian_shu_zhi = "2";
        switch (yong_tu)
        {
            case "写字楼":
                dang_qian_biao_qian_shu_zhi = "3";
                break;
            case "商铺":
                dang_qian_biao_qian_shu_zhi = "4";
                break;
        }
        pageStr = pageStr.Replace("{$d_d_h_shang}", base.ding_bu_dao_hang(dang_qian_biao_qian_shu_zhi));



        // Hot-search output comes from base.re_men_sou_suo with the arguments "2" and 5.
        pageStr = pageStr.Replace("{$re_men_sou_suo}", base.re_men_sou_suo("2", 5));
        pageStr = pageStr.Replace("{$di_yi_tiao}", shou_tiao_wen_zi);





        //页面说明
        shuo_ming = wang_zhan_ming + biao_ti;
        // The description joins the site name, cheng_shi, xian_ming, zhen_ming, the last
        // xiang_xi_ci, ping_dao_ming and the first row's title. Location names that were never set
        // are null and concatenate as empty text.
        pageStr = pageStr.Replace("{$shuo_ming}", "点击进入" + wang_zhan_ming + "这里是" + cheng_shi + xian_ming + zhen_ming + "最好的" + xiang_xi_ci + ping_dao_ming + "网,本页第一条信息是" + shou_tiao_wen_zi);







        //页面标题
        if (zhen_ming != "" && zhen_ming != null)
        {
            // The title uses the most specific location that is set: zhen_ming, else xian_ming,
            // else cheng_shi. Example: with xian_ming "A", zhen_ming "B" and no xiang_xi_ci, the
            // title is "B租房,AB租房".
            biao_ti = zhen_ming + xiang_xi_ci + ping_dao_ming + "," + xian_ming + zhen_ming + xiang_xi_ci + ping_dao_ming;
        }
        else if (xian_ming != "" && xian_ming != null)
        {
            biao_ti = xian_ming + xiang_xi_ci + ping_dao_ming + "," + cheng_shi + xian_ming + xiang_xi_ci + ping_dao_ming;
        }
        else
        {
            biao_ti = cheng_shi + xiang_xi_ci + ping_dao_ming;
        }
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);




        // The page returned here still lacks the fang_dao_ban suffix; zhu_kong appends it.
        return pageStr;
    }




    //查询用 字符转义
    private static string an_quan_zi_fu(string zhi)
    {
        // A null input becomes an empty string. Otherwise each single quote is doubled, so the
        // text stays inside a quoted SQL literal. Example: O'K becomes O''K.
        if (zhi == null)
        {
            return "";
        }
        return zhi.Replace("'", "''");
    }

    //查询用 数字校验
    private static string an_quan_shu_zi(string zhi)
    {
        // Returns the input text unchanged when it parses as a double under invariant culture with
        // NumberStyles.Float, and "0" otherwise. Example: "1500" gives "1500" and "15a" gives "0".
        // " 12 " is returned with its spaces, because the original text is returned, not the
        // parsed number.
        double shu;
        if (double.TryParse(zhi, NumberStyles.Float, CultureInfo.InvariantCulture, out shu))
        {
            return zhi;
        }
        return "0";
    }

















    //组合 页面地址
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a relative query string for a link that changes one parameter. The first pass
        // copies every active filter except dang_qian_biao_qian, URL-encoding text values. The
        // second pass appends dang_qian_biao_qian=zhi with zhi used as is. wen_hao stays empty
        // until the first pair, so only later pairs get '&'. ye is never copied, so links built
        // here fall back to page 1 unless ye is the key.
        string url = "?";
        string wen_hao = "";
        if (dang_qian_biao_qian != "xian_id" && xian_id != 0)
        {
            url = url + wen_hao + "xian_id=" + xian_id;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "zhen_id" && zhen_id != 0)
        {
            url = url + wen_hao + "zhen_id=" + zhen_id;
            wen_hao = "&";
        }
        // Example: with zu_jin "1000-2000" and pai_xu "1", zhi_zuo_url("pai_xu", "3") returns
        // ?zu_jin=1000-2000&pai_xu=3.
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url = url + wen_hao + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "yong_tu" && yong_tu != "0")
        {
            url = url + wen_hao + "yong_tu=" + HttpUtility.UrlEncode(yong_tu);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "zhuang_xiu" && zhuang_xiu != "0")
        {
            url = url + wen_hao + "zhuang_xiu=" + HttpUtility.UrlEncode(zhuang_xiu);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url = url + wen_hao + "fang_xing=" + HttpUtility.UrlEncode(fang_xing);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "zong_jia" && zong_jia != "0")
        {
            url = url + wen_hao + "zong_jia=" + HttpUtility.UrlEncode(zong_jia);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "mian_ji" && mian_ji != "0")
        {
            url = url + wen_hao + "mian_ji=" + HttpUtility.UrlEncode(mian_ji);
            wen_hao = "&";
        }
        // Location IDs from either pair are copied only when non-zero. er_shou_fang has already
        // zeroed the inactive pair, so only the active pair can appear here.
        if (dang_qian_biao_qian != "xian_lu" && xian_lu != 0)
        {
            url = url + wen_hao + "xian_lu=" + xian_lu;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "zhan_tai" && zhan_tai != 0)
        {
            url = url + wen_hao + "zhan_tai=" + zhan_tai;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "pai_xu" && pai_xu != "0")
        {
            url = url + wen_hao + "pai_xu=" + HttpUtility.UrlEncode(pai_xu);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "te_se_wei_zhi" && te_se_wei_zhi != "0")
        {
            url = url + wen_hao + "te_se_wei_zhi=" + HttpUtility.UrlEncode(te_se_wei_zhi);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "xiao_qu" && xiao_qu != "0")
        {
            url = url + wen_hao + "xiao_qu=" + HttpUtility.UrlEncode(xiao_qu);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "zhuang_kuang" && zhuang_kuang != "0")
        {
            url = url + wen_hao + "zhuang_kuang=" + HttpUtility.UrlEncode(zhuang_kuang);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "fang_yuan_fen_lei" && fang_yuan_fen_lei != "0")
        {
            url = url + wen_hao + "fang_yuan_fen_lei=" + HttpUtility.UrlEncode(fang_yuan_fen_lei);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "she_ji" && she_ji != "0")
        {
            url = url + wen_hao + "she_ji=" + HttpUtility.UrlEncode(she_ji);
            wen_hao = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci" && guan_jian_ci != "0")
        {
            url = url + wen_hao + "guan_jian_ci=" + HttpUtility.UrlEncode(guan_jian_ci);
            wen_hao = "&";
        }
        // fang_shi=2 is carried over unless the link changes a location key. For those keys,
        // xian_lu_zhan_tai_biao_qian appends &fang_shi=2 to its own links.
        if (fang_shi == 2 && dang_qian_biao_qian != "xian_id" && dang_qian_biao_qian != "zhen_id" && dang_qian_biao_qian != "xian_lu" && dang_qian_biao_qian != "zhan_tai")
        {
            url = url + wen_hao + "fang_shi=2";
            wen_hao = "&";
        }









        // Second pass: the changed key is written last with zhi. A zhi of "0" produces key=0,
        // which er_shou_fang reads back as no filter.
        if (dang_qian_biao_qian == "xian_id")
        {
            url = url + wen_hao + "xian_id=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zhen_id")
        {
            url = url + wen_hao + "zhen_id=" + zhi;
            wen_hao = "&";
        }
        // ye appears only here, when the pager asks for it. Example: with no active filters,
        // zhi_zuo_url("ye", "{$di_ji_ye}") returns ?ye={$di_ji_ye}.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + wen_hao + "ye=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + wen_hao + "zu_jin=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "yong_tu")
        {
            url = url + wen_hao + "yong_tu=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_xiu")
        {
            url = url + wen_hao + "zhuang_xiu=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + wen_hao + "fang_xing=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zong_jia")
        {
            url = url + wen_hao + "zong_jia=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "mian_ji")
        {
            url = url + wen_hao + "mian_ji=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "xian_lu")
        {
            url = url + wen_hao + "xian_lu=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zhan_tai")
        {
            url = url + wen_hao + "zhan_tai=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu")
        {
            url = url + wen_hao + "pai_xu=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "te_se_wei_zhi")
        {
            url = url + wen_hao + "te_se_wei_zhi=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "xiao_qu")
        {
            url = url + wen_hao + "xiao_qu=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_kuang")
        {
            url = url + wen_hao + "zhuang_kuang=" + zhi;
            wen_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_yuan_fen_lei")
        {
            url = url + wen_hao + "fang_yuan_fen_lei=" + zhi;
            wen_hao = "&";
        }







        // With no active filters, the result is "?" followed only by the changed key and its
        // value.
        return url;


    }




    //县镇 标签
    public string xian_zhen_biao_qian()
    {
        // Builds the area tag block from qu_yu. The top level (shang_ji_qu_yu_id = 0) appears as
        // one row of links. When xian_id equals one of those top-level ids, that entry's children
        // appear as sub-rows. All links come from zhi_zuo_url, so they keep the other active
        // filters.
        string str;
        str = "";
        str = str + "<div class=\"lie_biao_shang\">";
        string xian_zhen = "no";
        int xshang_lie = 0;
        //字段
        string sql = "select id,qu_yu_ming "
            //表
            + " from [qu_yu]" +
                //条件
               " where shang_ji_qu_yu_id = 0";

        // Top-level areas are listed in the order the query returns them, because there is no
        // order clause.
        OleDbDataReader reader = qu_yu.OleDbHelper4.GetDataReader(sql);




        while (reader.Read())
        {
            // The header and the 不限 link are written once, on the first row. An empty result
            // leaves only the outer lie_biao_shang opening and the closing tags at the end.
            if (xshang_lie == 0)
            {
                str = str + "<div class=\"l_b_s_zuo\"><img style=\"border:0px;\" width=\"15\" height=\"19\" src=\"../../tu_pian/ghg.gif\"></div>";
                str = str + "<div class=\"l_b_s_zhong\">区域<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                str = str + "<div class=\"l_b_s_you\">";
                str = str + "<div class=\"biao_qian\">";
                if (Convert.ToInt32(xian_id) == 0)
                {
                    str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_id", "0") + "\">不限</a></div>";
                }
                else
                {
                    str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_id", "0") + "\">不限</a></div>";
                }
            }
            // IDs are compared as strings. A match marks the entry as selected and sets xian_zhen
            // so that its children are listed below.
            if (xian_id.ToString() == reader["id"].ToString())
            {
                xian_zhen = "yes";
                str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_id", reader["id"].ToString()) + "\">" + reader["qu_yu_ming"].ToString() + "</a></div>";
            }
            else
            {
                str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_id", reader["id"].ToString()) + "\">" + reader["qu_yu_ming"].ToString() + "</a></div>";
            }
            xshang_lie++;
        }

        reader.Close();
        reader.Dispose();
        qu_yu.OleDbHelper4.Close();







        // Children are listed only when the selected xian_id was found among the top-level rows. A
        // xian_id that belongs to a child area shows no sub-rows.
        if (xian_zhen == "yes")
        {
            string pd;
            pd = "";
            int ii = 0;
            //字段
            sql = "select id,qu_yu_ming "
                //表
                + " from [qu_yu]" +
                    //条件
                   " where shang_ji_qu_yu_id = " + xian_id.ToString();

            OleDbDataReader reader8 = qu_yu.OleDbHelper4.GetDataReader(sql);
            while (reader8.Read())
            {
                if (ii == 0)
                {
                    str = str + "<div class=\"zi_biao_qian\"><div class=\"z_b_q_hang\">";
                }
                pd = pd + reader8["qu_yu_ming"].ToString();
                // pd counts the characters of the names in the current sub-row. Once the total
                // exceeds 52, a new z_b_q_hang row opens before the current name is written, and
                // the count restarts at zero without that name. Example: 50 characters so far plus
                // a 4-character name makes 54, so that name begins the new row.
                if (pd.Length > 52)
                {
                    pd = "";
                    str = str + "</div><div class=\"z_b_q_hang\">";
                }

                // The child matching zhen_id is highlighted; its link changes only zhen_id and
                // keeps xian_id.
                if (zhen_id.ToString() == reader8["id"].ToString())
                {
                    str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhen_id", reader8["id"].ToString()) + "\">" + reader8["qu_yu_ming"].ToString() + "</a></div>";
                }
                else
                {
                    str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhen_id", reader8["id"].ToString()) + "\">" + reader8["qu_yu_ming"].ToString() + "</a></div>";
                }
                ii++;
            }

            reader8.Close();
            reader8.Dispose();
            qu_yu.OleDbHelper4.Close();
            // These two closing tags match z_b_q_hang and zi_biao_qian. The line after the if
            // closes biao_qian, l_b_s_you and lie_biao_shang.
            str = str + "</div>";
            str = str + "</div>";
        }
        str = str + "</div></div></div>";
        return str;
    }








    /// <summary>
    /// Builds the same two-level layout as xian_zhen_biao_qian, read from di_tie, with xian_lu as
    /// the selected top-level id and zhan_tai as the selected child. Entry links append
    /// &amp;fang_shi=2 because zhi_zuo_url leaves fang_shi out for location keys. The 不限 link gets
    /// no such suffix, so following it leaves fang_shi 2 mode.
    /// </summary>
    public string xian_lu_zhan_tai_biao_qian()
    {
        string str;
        str = "";
        str = str + "<div class=\"lie_biao_shang\">";
        string xian_zhen = "no";
        int xshang_lie = 0;
        //字段
        string sql = "select id,qu_yu_ming "
            //表
            + " from [di_tie]" +
                //条件
               " where shang_ji_qu_yu_id = 0";

        OleDbDataReader reader = di_tie.OleDbHelper11.GetDataReader(sql);




        while (reader.Read())
        {
            if (xshang_lie == 0)
            {
                str = str + "<div class=\"l_b_s_zuo\"><img style=\"border:0px;\" width=\"15\" height=\"19\" src=\"../../tu_pian/di_tie.gif\"></div>";
                str = str + "<div class=\"l_b_s_zhong\">地铁<img style=\"border:0px;\" width=\"8\" height=\"19\" src=\"../../tu_pian/hong_jian.gif\"></div>";
                str = str + "<div class=\"l_b_s_you\">";
                str = str + "<div class=\"biao_qian\">";
                // 不限 is highlighted when xian_lu is 0, which is always the case when fang_shi is
                // not 2, because er_shou_fang zeroes it then.
                if (Convert.ToInt32(xian_lu) == 0)
                {
                    str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_lu", "0") + "\">不限</a></div>";
                }
                else
                {
                    str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_lu", "0") + "\">不限</a></div>";
                }
            }
            if (xian_lu.ToString() == reader["id"].ToString())
            {
                xian_zhen = "yes";
                // The suffix goes after zhi_zuo_url's result. Example: with no other filters,
                // ?xian_lu=4 becomes ?xian_lu=4&fang_shi=2.
                str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("xian_lu", reader["id"].ToString()) + "&fang_shi=2\">" + reader["qu_yu_ming"].ToString() + "</a></div>";
            }
            else
            {
                str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("xian_lu", reader["id"].ToString()) + "&fang_shi=2\">" + reader["qu_yu_ming"].ToString() + "</a></div>";
            }
            xshang_lie++;
        }

        reader.Close();
        reader.Dispose();
        di_tie.OleDbHelper11.Close();







        // Children of the selected xian_lu are listed only when that id was found among the
        // top-level di_tie rows.
        if (xian_zhen == "yes")
        {
            string pd;
            pd = "";
            int ii = 0;
            //字段
            sql = "select id,qu_yu_ming "
                //表
                + " from [di_tie]" +
                    //条件
                   " where shang_ji_qu_yu_id = " + xian_lu.ToString();

            OleDbDataReader reader8 = di_tie.OleDbHelper11.GetDataReader(sql);
            while (reader8.Read())
            {
                if (ii == 0)
                {
                    str = str + "<div class=\"zi_biao_qian\"><div class=\"z_b_q_hang\">";
                }
                pd = pd + reader8["qu_yu_ming"].ToString();
                // Uses the same 52-character row wrap as the area block: the name that pushes the
                // total past 52 starts the new row.
                if (pd.Length > 52)
                {
                    pd = "";
                    str = str + "</div><div class=\"z_b_q_hang\">";
                }

                if (zhan_tai.ToString() == reader8["id"].ToString())
                {
                    // Child links also carry &fang_shi=2, so choosing a zhan_tai keeps this mode
                    // and keeps the selected xian_lu.
                    str = str + "<div class=\"b_q_yuan_shu_bei_dian\"><a href=\"" + zhi_zuo_url("zhan_tai", reader8["id"].ToString()) + "&fang_shi=2\">" + reader8["qu_yu_ming"].ToString() + "</a></div>";
                }
                else
                {
                    str = str + "<div class=\"b_q_yuan_shu\"><a href=\"" + zhi_zuo_url("zhan_tai", reader8["id"].ToString()) + "&fang_shi=2\">" + reader8["qu_yu_ming"].ToString() + "</a></div>";
                }
                ii++;
            }

            reader8.Close();
            reader8.Dispose();
            di_tie.OleDbHelper11.Close();
            str = str + "</div>";
            str = str + "</div>";
        }
        // Closes biao_qian, l_b_s_you and lie_biao_shang opened at the start of the block.
        str = str + "</div></div></div>";
        return str;
    }
}
