using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>A member's sale and rental listings: publish, edit (with the picture frames), manage, recycle bin, deals.</summary>
[Collection("site")]
public class MemberListingTests(SiteFixture site)
{
    private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
    private const string ShouFrame = "/yong_hu/xiu_gai_chu_shou/up/yi_zhang_tu_pian.aspx?id=1";
    private const string ZuFrame = "/yong_hu/fa_bu_chu_zu/up/yi_zhang_tu_pian.aspx?id=1";

    private (HttpClient c, string id) Member(string name)
    {
        string id = site.NewMember(name, 2);
        return (site.Member(name), id);
    }

    private string Sale(string id, string cols, string vals) =>
        site.Sql($"insert into er_shou_fang(fa_bu_yong_hu_id,fa_bu_shi_jian,{cols}) values({id},'2026-01-05 10:00:00',{vals}); select last_insert_rowid();");

    private string Rent(string id, string cols, string vals) =>
        site.Sql($"insert into zu_fang(fa_bu_yong_hu_id,fa_bu_shi_jian,{cols}) values({id},'2026-01-05 10:00:00',{vals}); select last_insert_rowid();");

    /// <summary>Uploads one file through an upload frame's postback; returns the frame's label.</summary>
    private static string Upload(HttpClient c, string url, string file, string type, byte[] data)
    {
        // pictures are named by the second: start a second no earlier upload has used
        Thread.Sleep(1000 - DateTime.Now.Millisecond);
        return c.Upload(url, "Button1", file, type, data);
    }

    /// <summary>The static page a listing's generator writes: /esf|zf/yyyy/MM/id.html from its fa_bu_shi_jian.</summary>
    private string StaticPage(string table, string folder, string xid)
    {
        string d = site.Sql($"select fa_bu_shi_jian from {table} where id = {xid}");
        return Path.Combine(site.SiteDir, folder, d[..4], d[5..7], xid + ".html");
    }

    [Fact]
    public void PublishSale_WithPicture_SavesRowPicturePointsAndStaticPage()
    {
        var (c, id) = Member("fbcs_a");
        string xian = site.Sql("insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('发布测区',0); select last_insert_rowid();");
        site.Sql("insert into di_tie(qu_yu_ming,shang_ji_qu_yu_id) values('发布测线',0);");
        string form = c.Get("/yong_hu/fa_bu_chu_shou/");
        Assert.Contains($"<option value=\"{xian}\">发布测区</option>", form);
        Assert.Contains(">发布测线</option>", form);
        Assert.Contains("name=\"nian_fen\"", form);
        Assert.Contains("value=\"0\" checked=\"true\">上架", form);
        Assert.Contains(ShouFrame, form);

        string pic = Regex.Match(Upload(c, ShouFrame, "a.gif", "image/gif", Gif), @"\d{14}\.gif").Value;
        Assert.NotEmpty(pic);
        string r = c.Post("/yong_hu/fa_bu_chu_shou/?xing_wei=ti_jiao", ("biao_ti", "发布测试房"), ("xiao_qu_ming", "发布小区"), ("xian_id", xian),
            ("shi", "2"), ("ting", "1"), ("shou_jia", "300"), ("mian_ji", "90"), ("pei_tao_she_shi1", "水电"), ("shi_fou_shang_jia", "0"),
            ("tu_pian_fen_lei1", "3"), ("tu_pian_miao_shu1", "客厅"));
        Assert.Contains("恭喜发布成功", r);
        var row = site.Sql($"select id,xian_id,shi,shou_jia,pei_tao_she_shi,shi_fou_cheng_jiao,fang_yuan_fen_lei,di_ji_ceng from er_shou_fang where fa_bu_yong_hu_id = {id}").Split('|');
        Assert.Equal(new[] { xian, "2", "300", "水电,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0", "0", "3", "1" }, row[1..]);
        Assert.Equal($"{pic}|3|客厅", site.Sql($"select wen_jian_ming,tu_pian_lei_xing,miao_shu from esf_tu_pian where dui_ying_fang_yuan_id = {row[0]}"));
        Assert.Equal("30|1|1|20|10", site.Sql($"select ji_fen,chu_shou,shang_jia_chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from yong_hu where id = {id}"));
        Assert.Contains("发布小区", File.ReadAllText(StaticPage("er_shou_fang", "esf", row[0])));
        site.Sql($"update fang_jia set nian_fen = 0 where yue_fen = {DateTime.Now.Month}");
        Assert.Contains("恭喜发布成功", c.Post("/yong_hu/fa_bu_chu_shou/?xing_wei=ti_jiao", ("biao_ti", "未填面积房"), ("shou_jia", "100"), ("shi_fou_shang_jia", "0")));
    }

    [Fact]
    public void PublishSale_QuotasSpent_LimitPageAndPendingOnly()
    {
        var (c, id) = Member("fbcs_b");
        string fa_bu = site.Sql("select fa_bu_chu_shou from jing_ji_ren where id = 1");
        for (int i = 0; i < int.Parse(fa_bu); i++) Sale(id, "biao_ti", "'满额房'");
        Assert.Contains($"您最多只能同时发布 {fa_bu} 条", c.Get("/yong_hu/fa_bu_chu_shou/"));

        site.Sql($"delete from er_shou_fang where fa_bu_yong_hu_id = {id}; update yong_hu set shang_jia_chu_shou = (select shang_jia_chu_shou from jing_ji_ren where id = 1) where id = {id};");
        string form = c.Get("/yong_hu/fa_bu_chu_shou/");
        Assert.Contains("value=\"3\" checked=\"true\">待上架", form);
        Assert.Contains("value=\"1\" disabled=\"true\">上架", form);
        c.Post("/yong_hu/fa_bu_chu_shou/?xing_wei=ti_jiao", ("biao_ti", "待上架房"), ("shou_jia", "100"), ("mian_ji", "50"), ("shi_fou_shang_jia", "3"));
        Assert.Equal("3", site.Sql($"select shi_fou_cheng_jiao from er_shou_fang where fa_bu_yong_hu_id = {id}"));
    }

    [Fact]
    public void EditSale_FormFilled_PictureFrame_SaveUpdatesRowPicturesAndPage()
    {
        var (c, id) = Member("xgcs_a");
        string xid = Sale(id, "biao_ti,xiao_qu_ming,xiao_qu_di_zhi,shi,shou_jia,mian_ji,wu_ye_yong_tu,wu_ye_fei,pei_tao_she_shi,zhan_tai,shi_fou_cheng_jiao",
            "'旧标题','旧小区','\"学府\"路',2,200,80,'住宅','1.5元/月.㎡','水电,0,宽带',9,3");
        const string back = "/yong_hu/guang_li_chu_shou/";
        string form = c.Get($"/yong_hu/xiu_gai_chu_shou/?xin_xi_id={xid}&fan_hui_url={back}");
        Assert.Contains("value=\"旧标题\"", form);
        Assert.Contains("<option value=\"2\" selected=\"selected\">2</option>", form);
        Assert.Contains("value=\"住宅\" selected=\"selected\"", form);
        Assert.Contains("value=\"宽带\" checked=\"true\"", form);
        Assert.Contains("value=\"&quot;学府&quot;路\"", form);
        Assert.Contains("value=\"1.5\"> <select name=\"wu_ye_fei_dan_wei\"><option value=\"元/月\" >", form);
        Assert.Contains("value=\"元/月.㎡\" selected=\"selected\"", form);
        Assert.Contains($"?xing_wei=ti_jiao&xin_xi_id={xid}&fan_hui_url={back}", form);
        Assert.Contains("value=\"3\" checked=\"true\">待上架", form);

        Assert.Equal("文件类型不符", Upload(c, ShouFrame, "a.txt", "text/plain", "text"u8.ToArray()));
        string pic = Regex.Match(Upload(c, ShouFrame, "b.gif", "image/gif", Gif), @"\d{14}\.gif").Value;
        Assert.NotEmpty(pic);
        string zhen = site.Sql("insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('修改测镇',1); select last_insert_rowid();");
        string Save() => c.Post($"/yong_hu/xiu_gai_chu_shou/?xing_wei=ti_jiao&xin_xi_id={xid}&fan_hui_url={back}",
            ("biao_ti", "新标题"), ("xiao_qu_ming", "新小区"), ("zhen_id", zhen), ("shi", "3"), ("shou_jia", "250"), ("mian_ji", "80"), ("shi_fou_shang_jia", "3"), ("tu_pian_fen_lei1", "1"));
        string r = Save();
        Assert.Contains("恭喜修改成功", r);
        Assert.Contains("URL=" + back, r);
        Assert.Equal("新标题|3|250|3|9", site.Sql($"select biao_ti,shi,shou_jia,shi_fou_cheng_jiao,zhan_tai from er_shou_fang where id = {xid}"));
        Assert.Equal(pic + "|1", site.Sql($"select wen_jian_ming,tu_pian_lei_xing from esf_tu_pian where dui_ying_fang_yuan_id = {xid}"));
        Assert.Contains("新小区", File.ReadAllText(StaticPage("er_shou_fang", "esf", xid)));
        // an edit earns the new picture's points alone, and a second edit without pictures none
        Save();
        Assert.Equal("10|0|0|0|10", site.Sql($"select ji_fen,chu_shou,shang_jia_chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from yong_hu where id = {id}"));
        Assert.Equal("0", site.Sql($"select er_shou_fang from qu_yu where id = {zhen}"));
    }

    [Fact]
    public void ManageSales_ListSearchPagingAndActions()
    {
        var (c, id) = Member("glcs_a");
        var ids = Enumerable.Range(1, 11).Select(i => Sale(id, "biao_ti", $"'L{i}'")).ToArray();
        const string url = "/yong_hu/guang_li_chu_shou/";
        string page = c.Get(url);
        Assert.Contains("普通出售(11)", page);
        Assert.Contains("title=\"L11\"", page);
        Assert.Contains($"../xiu_gai_chu_shou/?xin_xi_id={ids[10]}&fan_hui_url=", page);
        Assert.Contains($"name=\"xuan_ze1\" type=\"checkbox\" id=\"xuan_ze1\" value=\"{ids[10]}\"", page);
        Assert.Contains("title=\"L1\"", c.Get(url + "?ye=2"));
        Assert.Contains("URL=?guan_jian_ci2=L7", c.From(url).Post(url + "?xing_wei=sou_suo", ("guan_jian_ci2", "L7")));
        string found = c.Get(url + "?guan_jian_ci2=L7");
        Assert.Contains("title=\"L7\"", found);
        Assert.DoesNotContain("title=\"L6\"", found);

        string a = ids[0], b = ids[1];
        string Do(string xing_wei) => c.From(url).Post(url, ("xing_wei", xing_wei), ("xuan_ze1", a), ("xuan_ze2", b));
        string Row(string col) => site.Sql($"select group_concat({col}) from er_shou_fang where id in ({a},{b})");
        string Me(string col) => site.Sql($"select {col} from yong_hu where id = {id}");

        Assert.Contains("成功推荐2条房源", Do("tui_jian"));
        Assert.Equal("1,1", Row("tui_jian"));
        Assert.Equal("2", Me("tui_jian_chu_shou"));
        Assert.Contains("推荐出售(2)", c.Get(url + "?fen_lei=2"));
        Assert.Contains("成功取消推荐2条房源", Do("qu_xiao_tui_jian"));
        Assert.Equal("0,0", Row("tui_jian"));
        Assert.Contains("成功刷新2条房源", Do("shua_xin"));
        Assert.DoesNotContain("2026-01-05", Row("fa_bu_shi_jian"));
        Assert.Equal("2", Me("shua_xin"));
        Assert.Contains("成功下架2条信息", Do("xia_jia"));
        Assert.Equal("3,3", Row("shi_fou_cheng_jiao"));
        Assert.Contains("待上架(2)", c.Get(url + "?fen_lei=3"));
        Assert.Contains("成功上架2条信息", Do("shang_jia"));
        Assert.Equal("0,0", Row("shi_fou_cheng_jiao"));
        Assert.Equal("2", Me("shang_jia_chu_shou"));
        Assert.Contains("成功将2条信息放入回收站", Do("shang_chu"));
        Assert.Equal("1,1", Row("shi_fou_shang_chu"));

        Assert.Contains("设为成交房源", c.From(url).Get($"{url}?xing_wei=cheng_jiao&xin_xi_id={ids[2]}"));
        Assert.Equal("1", site.Sql($"select shi_fou_cheng_jiao from er_shou_fang where id = {ids[2]} and cheng_jiao_shi_jian <> ''"));
    }

    [Fact]
    public void ManageSales_NothingTickedOrQuotasSpent_ChangeNothing()
    {
        var (c, id) = Member("glcs_b");
        string xid = Sale(id, "biao_ti,shi_fou_cheng_jiao", "'额满房',3");
        const string url = "/yong_hu/guang_li_chu_shou/";
        Assert.Contains("成功将0条信息放入回收站", c.From(url).Post(url, ("xing_wei", "shang_chu")));
        site.Sql($"update yong_hu set tui_jian_chu_shou = 5, shua_xin = 10, shang_jia_chu_shou = 100, shang_ci_geng_xin_shi_yi_nian_zhong_di_ji_tian = {DateTime.Now.DayOfYear} where id = {id}");
        Assert.Contains("disabled=\"true\" onClick=\"return shang_jia();\"", c.Get(url + "?fen_lei=3"));
        Assert.Contains("成功推荐0条房源", c.From(url).Post(url, ("xing_wei", "tui_jian"), ("xuan_ze1", xid)));
        Assert.Contains("成功刷新0条房源", c.From(url).Post(url, ("xing_wei", "shua_xin"), ("xuan_ze1", xid)));
        Assert.Contains("成功上架0条信息", c.From(url).Post(url, ("xing_wei", "shang_jia"), ("xuan_ze1", xid)));
        Assert.Equal("0|3|0|2026-01-05 10:00:00", site.Sql($"select tui_jian,shi_fou_cheng_jiao,shi_fou_shang_chu,fa_bu_shi_jian from er_shou_fang where id = {xid}"));
    }

    [Fact]
    public void RecycleBin_ListSearchRestoreAndDelete()
    {
        var (c, id) = Member("hs_a");
        const string url = "/yong_hu/esf_hui_shou/";
        Assert.Contains("回收站里没有房源", c.Get(url));
        string jia = Sale(id, "biao_ti,shi_fou_shang_chu", "'回收甲',1"), yi = Sale(id, "biao_ti,shi_fou_shang_chu", "'回收乙',1");
        Sale(id, "biao_ti", "'在售丙'");
        string page = c.Get(url);
        Assert.Contains("title=\"回收甲\"", page);
        Assert.Contains($"value=\"{yi}\"", page);
        Assert.DoesNotContain("在售丙", page);
        Assert.Contains("URL=?guan_jian_ci2=" + System.Web.HttpUtility.UrlEncode("回收甲"), c.From(url).Post(url + "?xing_wei=sou_suo", ("guan_jian_ci2", "回收甲")));
        Assert.DoesNotContain("回收乙", c.Get(url + "?guan_jian_ci2=回收甲"));

        Assert.Contains("成功删除0条信息", c.From(url).Post(url, ("xing_wei", "shang_chu")));
        Assert.Contains("成功将1条信息还原", c.From(url).Post(url, ("xing_wei", "huan_yuan"), ("xuan_ze1", jia)));
        Assert.Equal("0", site.Sql($"select shi_fou_shang_chu from er_shou_fang where id = {jia}"));
        Assert.Contains("成功删除1条信息", c.From(url).Post(url, ("xing_wei", "shang_chu"), ("xuan_ze1", yi)));
        Assert.Equal("0", site.Sql($"select count(*) from er_shou_fang where id = {yi}"));
    }

    [Fact]
    public void MarkSold_FormAndSave_ShortReviewRefused()
    {
        var (c, id) = Member("cj_a");
        string xid = Sale(id, "biao_ti,xiao_qu_ming,shou_jia", "'成交房','成交小区',180");
        const string back = "/yong_hu/guang_li_chu_shou/", url = "/yong_hu/qi_ta/tian_jia_esf_cheng_jiao/";
        string form = c.Get($"{url}?xin_xi_id={xid}&fan_hui_url={back}");
        Assert.Contains("成交小区", form);
        Assert.Contains($"name=\"xin_xi_id\" value=\"{xid}\"", form);
        string from = $"{url}?xin_xi_id={xid}&fan_hui_url={back}";
        Assert.Contains("客户评价不能少于10个字符", c.From(from).Post(url + "?xing_wei=ti_jiao", ("xin_xi_id", xid), ("fan_hui_url", back), ("kh_ping_jia", "太短")));
        Assert.Equal("0", site.Sql($"select shi_fou_cheng_jiao from er_shou_fang where id = {xid}"));
        string r = c.From(from).Post(url + "?xing_wei=ti_jiao", ("xin_xi_id", xid), ("fan_hui_url", back), ("cheng_jiao_jia", "175"),
            ("kh_xing_ming", "王五"), ("kh_dian_hua", "13900000000"), ("kh_ping_jia", "服务很好，非常满意，推荐给大家"));
        Assert.Contains("您的房源被设为成交", r);
        Assert.Equal("1|175|王五|13900000000", site.Sql($"select shi_fou_cheng_jiao,cheng_jiao_jia,kh_xing_ming,kh_dian_hua from er_shou_fang where id = {xid}"));
        Assert.Contains("URL=../'", c.From(from).Post(url + "?xing_wei=ti_jiao", ("xin_xi_id", xid), ("fan_hui_url", "//example.com/"), ("kh_ping_jia", "服务很好，非常满意，推荐给大家")));
    }

    [Fact]
    public void EditRental_FormFilled_PictureFrame_SaveUpdatesRowPicturesAndPage()
    {
        var (c, id) = Member("xgcz_a");
        string xid = Rent(id, "biao_ti,xiao_qu_ming,shi,zu_jin,zu_jin_dan_wei,chu_zu_lei_xing,fu_zu_fang_shi,zui_duan_qi_zu",
            "'旧租房','旧租小区',1,2500,1,'整租房','付三押一',30");
        site.Sql($"update zu_fang set zhan_tai = 9, xiao_qu_di_zhi = '\"学府\"路' where id = {xid}");
        const string back = "/yong_hu/ge_ren_chu_zu/";
        string form = c.Get($"/yong_hu/xiu_gai_chu_zu/?xin_xi_id={xid}&fan_hui_url={back}");
        Assert.Contains("value=\"旧租房\"", form);
        Assert.Contains("value=\"整租房\" checked=\"true\"", form);
        Assert.Contains("value=\"付三押一\" selected=\"selected\"", form);
        Assert.Contains("value=\"30\" selected=\"selected\"", form);
        Assert.Contains("value=\"&quot;学府&quot;路\"", form);
        Assert.Contains(ZuFrame, form);
        Assert.Contains("value=\"0\" checked=\"true\">上架", form);

        Assert.Equal("文件类型不符", Upload(c, ZuFrame, "a.txt", "text/plain", "text"u8.ToArray()));
        string pic = Regex.Match(Upload(c, ZuFrame, "c.jpg", "image/jpeg", Gif), @"\d{14}\.jpg").Value;
        Assert.NotEmpty(pic);
        string r = c.Post($"/yong_hu/xiu_gai_chu_zu/?xing_wei=ti_jiao&xin_xi_id={xid}&fan_hui_url={back}",
            ("biao_ti", "新租房"), ("xiao_qu_ming", "新租小区"), ("chu_zu_lei_xing", "合租房"), ("zu_jin", "2200"), ("mian_ji", "45"), ("tu_pian_fen_lei1", "2"));
        Assert.Contains("URL=" + back, r);
        Assert.Equal("新租房|合租房|2200|1|9", site.Sql($"select biao_ti,chu_zu_lei_xing,zu_jin,zu_jin_dan_wei,zhan_tai from zu_fang where id = {xid}"));
        Assert.Equal(pic + "|2", site.Sql($"select wen_jian_ming,tu_pian_lei_xing from zf_tu_pian where dui_ying_fang_yuan_id = {xid}"));
        Assert.True(File.Exists(StaticPage("zu_fang", "zf", xid)));
        // an edit earns the new picture's points alone; a return address on another host goes back to ../
        string zhen = site.Sql("insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('修改租镇',1); select last_insert_rowid();");
        Assert.Contains("URL=../'", c.Post($"/yong_hu/xiu_gai_chu_zu/?xing_wei=ti_jiao&xin_xi_id={xid}&fan_hui_url=http://example.com/",
            ("biao_ti", "新租房"), ("zhen_id", zhen), ("zu_jin", "2200")));
        Assert.Equal("10|0|0|0|10", site.Sql($"select ji_fen,chu_shou,shang_jia_chu_shou,fa_bu_jia_fen,shang_chuang_jia_fen from yong_hu where id = {id}"));
        Assert.Equal("0", site.Sql($"select zu_fang from qu_yu where id = {zhen}"));
    }

    [Fact]
    public void ManageRentals_VipListSearchAndActions()
    {
        var (c, id) = Member("grcz_a");
        const string url = "/yong_hu/ge_ren_chu_zu/";
        Assert.DoesNotContain("普通出租(", c.Get(url));
        string xian = site.Sql("insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('出租测区',0); select last_insert_rowid();");
        site.Sql($"update yong_hu set shi_fou_vip = 1, xian_id = {xian} where id = {id}");
        Rent("0", "biao_ti,xian_id,fang_yuan_fen_lei", $"'业主租房',{xian},4");
        string a = Rent(id, "biao_ti,zu_jin", "'我的租甲',1500"), b = Rent(id, "biao_ti,zu_jin", "'我的租乙',3000");
        string page = c.Get(url);
        Assert.Contains("出租测区个人出租 1 条", page);
        Assert.Contains("普通出租(2)", page);
        Assert.Contains("title=\"我的租甲\"", page);
        Assert.Contains("URL=?guan_jian_ci2=" + System.Web.HttpUtility.UrlEncode("我的") + "&shou_jia=&fang_xing=&zu_jin=2000-5000",
            c.From(url).Post(url + "?xing_wei=sou_suo", ("guan_jian_ci2", "我的"), ("zu_jin", "2000-5000")));
        Assert.DoesNotContain("我的租甲", c.Get(url + "?zu_jin=2000-5000"));

        string Do(string xing_wei) => c.From(url).Post(url, ("xing_wei", xing_wei), ("xuan_ze1", a));
        string Row(string col) => site.Sql($"select {col} from zu_fang where id = {a}");
        Assert.Contains("成功将0条信息放入回收站", c.From(url).Post(url, ("xing_wei", "shang_chu")));
        Assert.Contains("成功推荐1条房源", Do("tui_jian"));
        Assert.Equal("1|1", Row("tui_jian,fang_yuan_fen_lei"));
        Assert.Contains("成功取消推荐1条房源", Do("qu_xiao_tui_jian"));
        Assert.Equal("0|3", Row("tui_jian,fang_yuan_fen_lei"));
        Assert.Contains("成功刷新1条房源", Do("shua_xin"));
        Assert.DoesNotContain("2026-01-05", Row("fa_bu_shi_jian"));
        Assert.Contains("成功下架1条信息", Do("xia_jia"));
        Assert.Equal("3", Row("shi_fou_cheng_jiao"));
        Assert.Contains("成功上架1条信息", Do("shang_jia"));
        Assert.Equal("0", Row("shi_fou_cheng_jiao"));
        Assert.Equal("1|1|1", site.Sql($"select tui_jian_chu_zu,shua_xin,shang_jia_chu_zu from yong_hu where id = {id}"));
        Assert.Contains("成功将1条信息放入回收站", Do("shang_chu"));
        Assert.Equal("1", Row("shi_fou_shang_chu"));

        site.Sql($"update yong_hu set tui_jian_chu_zu = 5 where id = {id}");
        Assert.Contains("成功推荐0条房源", c.From(url).Post(url, ("xing_wei", "tui_jian"), ("xuan_ze1", b)));
        Assert.Contains("设为成交房源", c.From(url).Get($"{url}?xing_wei=cheng_jiao&xin_xi_id={b}"));
        Assert.Equal("0|1", site.Sql($"select tui_jian,shi_fou_cheng_jiao from zu_fang where id = {b}"));
    }
}
