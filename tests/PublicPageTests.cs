using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>Public pages: compare /dui_bi/, print views, view counters, the encyclopedia /bk/ and the friendly links.</summary>
[Collection("site")]
public class PublicPageTests(SiteFixture site)
{

    string Insert(string table, string cols, string vals)
        => site.Sql($"insert into {table}({cols}) values({vals}); select last_insert_rowid();");

    string Agent(string name) => Insert("yong_hu", "yong_hu_ming,xing_ming,shou_ji,ji_fen,yong_hu_lei_xing", $"'{name}','{name}','13700001234',50,2");

    [Fact]
    public void Compare_shows_the_chosen_sales_or_rentals_side_by_side()
    {
        string u = Agent("对比经纪");
        site.Sql($"update yong_hu set ji_fen = 500 where id = {u}"); // a level's upper bound is in that level
        string s1 = Insert("er_shou_fang", "id,biao_ti,xiao_qu_ming,shou_jia,mian_ji,shi,ting,gong_ji_ceng,fa_bu_shi_jian,fa_bu_yong_hu_id", $"{int.Parse(u) + 1000},'DB售1','对比甲苑',150,80,3,2,20,'2026-12-05 09:00:00',{u}");
        string s2 = Insert("er_shou_fang", "biao_ti,xiao_qu_ming,shou_jia,mian_ji,shi,ting,gong_ji_ceng,fa_bu_shi_jian,fa_bu_yong_hu_id", $"'DB售2','对比乙苑',90,60,2,1,6,'2026-12-06 09:00:00',{u}");
        string r1 = Insert("zu_fang", "biao_ti,xiao_qu_ming,zu_jin,zu_jin_dan_wei,mian_ji,gong_ji_ceng,fa_bu_shi_jian,fa_bu_yong_hu_id", $"'DB租1','对比丙苑',1500,1,70,9,'2026-12-07 09:00:00',{u}");
        Insert("zf_tu_pian", "wen_jian_ming,dui_ying_fang_yuan_id,shi_jian", $"'db1.jpg',{r1},'2026-12-07 09:00:00'");
        var c = site.Client();

        string page = c.Get($"/dui_bi/?housesize={s1},{s2}&type=esf");
        Assert.Contains("对比甲苑", page);
        Assert.Contains("对比乙苑", page);
        Assert.Contains(">18750元㎡<", page);
        Assert.Contains($"<div class=\"d_b_y_s_pu_tong\">{s1}</div><div class=\"d_b_y_s_pu_tong\">对比甲苑</div>", page);
        Assert.Contains(">对比经纪</a>", page);
        Assert.Contains("dj_2.gif", page);
        Assert.True(File.Exists(Path.Combine(site.SiteDir, "dui_bi", "huan_cun", $"housesize{s1}x{s2}typeesf.html")));
        page = c.Get($"/dui_bi/?housesize={r1},abc&type=zf");
        Assert.Contains(">1500元/月<", page);
        Assert.Contains("/zf/tu_pian/2026/12/db1.jpg", page);
        Assert.Equal(2, Regex.Matches(page, "class=\"dui_bi_yuan_su2?\"").Count);
    }

    [Fact]
    public void Print_views_show_the_rental_and_the_sale()
    {
        string u = Agent("打印经纪");
        string r = Insert("zu_fang", "biao_ti,xiao_qu_ming,zu_jin,zu_jin_dan_wei,shi,ting,mian_ji,gong_ji_ceng,nei_rong,fa_bu_shi_jian,fa_bu_yong_hu_id", $"'DY打印租房','打印小区',2300,1,2,1,75,18,'南北通透','2026-12-08 09:00:00',{u}");
        string s = Insert("er_shou_fang", "biao_ti,xiao_qu_ming,shou_jia,mian_ji,gong_ji_ceng,nei_rong,fa_bu_shi_jian,fa_bu_yong_hu_id", $"'DY打印售房','打印花园',200,100,30,'满五唯一','2026-12-09 09:00:00',{u}");
        var c = site.Client();

        string page = c.Get("/zf/da_ying/?xin_xi_id=" + r);
        Assert.Contains("<h1>DY打印租房</h1>", page);
        Assert.Contains("<b>2300</b>元/月", page);
        Assert.Contains("南北通透", page);
        Assert.Contains("共18层（多层）", page);
        Assert.Contains("打印经纪", page);
        Assert.Contains($"/zf/2026/12/{r}.html", page);
        page = c.Get("/esf/da_ying/?xin_xi_id=" + s);
        Assert.Contains("<h1>DY打印售房</h1>", page);
        Assert.Contains("单价：20000元", page);
        Assert.Contains("共30层（高层）", page);
        Assert.Contains($"/esf/2026/12/{s}.html", page);
        Assert.DoesNotContain("<h1>", c.Get("/esf/da_ying/?xin_xi_id=999999"));
        Assert.DoesNotContain("<h1>", c.Get("/zf/da_ying/?xin_xi_id=999999"));
    }

    [Fact]
    public void View_counters_count_a_rental_once_a_session_and_a_sale_once_a_session_but_not_a_wrong_id()
    {
        string r = Insert("zu_fang", "biao_ti,fa_bu_shi_jian", "'TJ统计租房','2026-12-08 09:00:00'");
        string s = Insert("er_shou_fang", "biao_ti,fa_bu_shi_jian", "'TJ统计售房','2026-12-08 09:00:00'");
        var c = site.Client();
        for (int i = 0; i < 2; i++)
        {
            c.Get("/zf/tong_ji/?xin_xi_id=" + r);
            c.Get("/esf/tong_ji/?xin_xi_id=" + s);
        }
        site.Client().Get("/zf/tong_ji/?xin_xi_id=" + r);
        c.Get("/zf/tong_ji/?xin_xi_id=abc");
        c.Get("/esf/tong_ji/?xin_xi_id=abc");
        Assert.Equal("2", site.Sql("select liu_lan_ci_shu from zu_fang where id=" + r));
        Assert.Equal("1", site.Sql("select liu_lan_ci_shu from er_shou_fang where id=" + s));
    }

    [Fact]
    public void Encyclopedia_lists_searches_and_pages_and_an_article_shows_its_view_count()
    {
        for (int i = 10; i < 36; i++)
            Insert("bai_ke", "biao_ti,nei_rong,fa_bu_shi_jian,fen_lei", $"'BK条目{i}','百科翻页词','2026-08-{i - 9:D2} 10:00:00',1");
        string id = Insert("bai_ke", "biao_ti,nei_rong,fa_bu_shi_jian,fen_lei,zong_dian_ji", "'BK贷款须知','公积金贷款','2026-07-01 10:00:00',5,41");
        var c = site.Client();

        string page = c.Get("/bk/?guan_jian_ci=" + Uri.EscapeDataString("公积金"));
        Assert.Contains($"../../../../dai_kuan_chang_shi/n{id}/", page);
        Assert.DoesNotContain("BK条目", page);
        page = c.Get("/bk/?guan_jian_ci=" + Uri.EscapeDataString("百科翻页词"));
        Assert.Equal(25, Regex.Matches(page, ">BK条目").Count);
        string two = c.Get(PublicListTests.Next("/bk/", Regex.Match(page, "<a href=\"([^\"]*ye=2[^\"]*)\">").Groups[1].Value));
        Assert.Equal(1, Regex.Matches(two, ">BK条目").Count);
        Assert.Contains(">BK条目10</a>", two);
        Assert.Single(Directory.GetFiles(Path.Combine(site.SiteDir, "bk", "huan_cun"), "ye2guanjianci*.html"));
        Assert.Equal("document.write(\"<font color=\\\"red\\\">42</font>\");", c.Get("/Class/bai_ke_liu_lan_ci_shu.aspx?xin_xi_id=" + id).Trim());
        Assert.Contains(">1</font>", c.Get("/Class/bai_ke_liu_lan_ci_shu.aspx?xin_xi_id=abc"));
    }

    [Fact]
    public void Friendly_links_page_shows_the_links_the_rules_and_the_help_menus()
    {
        Insert("link", "link_ming,link_url,lian_jie_lei_xing", "'YL文字友链','http://yl.example.com',0");
        Insert("link", "link_ming,link_url,tu_pian_url,lian_jie_lei_xing", "'YL图片友链','http://tp.example.com','http://tp.example.com/logo.gif',1");
        string g = Insert("gong_gao", "biao_ti,fen_lei", "'YL经纪人帮助条',2");
        Insert("gong_gao", "biao_ti,fen_lei", "'YL网站说明条',4");
        var c = site.Client();

        string page = c.Get("/gong_gao/link/");
        Assert.Contains("<a href=\"http://yl.example.com\" target=\"_blank\">YL文字友链</a>", page);
        Assert.Contains("<img src=\"http://tp.example.com/logo.gif\"", page);
        Assert.Contains("请先在贵站首页加上本站的链接，再提交申请。", page);
        Assert.Contains("href=\"shen_qing_link.aspx\">申请友情链接</a>", page);
        Assert.Contains($"jin_ji_ren_bang_zhu/n{g}/'>YL经纪人帮助条</a>", page);
        Assert.Contains("YL网站说明条", page);
        Assert.Contains("function dian_ji_shi_jian", page);
        // the page's cache file (gong_gao/link/Default.html) does not take the page's place
        Insert("link", "link_ming,link_url,lian_jie_lei_xing", "'YL后加友链','http://hj.example.com',0");
        Thread.Sleep(1100);
        Assert.Contains("YL后加友链", c.Get("/gong_gao/link/"));
    }

    [Fact]
    public void Link_application_checks_the_captcha_and_is_never_answered_from_the_page_cache()
    {
        const string url = "/gong_gao/link/shen_qing_link.aspx";
        string Send(HttpClient c, string code, string name) => c.From(url).Post(url + "?xing_wei=ti_jiao_you_qing_lian_jie",
            ("link_ming", name), ("link_url", "http://sq.example.com"), ("tu_pian_url", ""), ("dian_hua", "010-1"), ("qq", "123"), ("yan_zheng_ma", code));
        string gen = Path.Combine(site.SiteDir, "mo_ban", "pei_zhi", "gen_xin.txt");
        var c = site.Client();
        string page = c.Get(url);
        Assert.Contains("name=\"link_url\"", page);
        Assert.Contains("<img src=\"/yan_zheng_ma.aspx\"", page);
        Assert.DoesNotContain("{$", page);
        c.Captcha();
        Assert.Contains("alert('请输入验证码')", Send(c, "-", "SQ错码网"));
        Assert.Equal("", site.Sql("select id from link where link_ming='SQ错码网'"));

        File.WriteAllText(gen, "3,4");
        try
        {
            c.Get(url);
            Assert.Contains("alert('提交成功')", Send(c, c.Captcha(), "SQ申请网"));
            Assert.StartsWith("http://sq.example.com|0|010-1|123|" + DateTime.Now.Year + "年",
                site.Sql("select link_url,lian_jie_lei_xing,dian_hua,qq,fa_bu_shi_jian from link where link_ming='SQ申请网'"));
            Assert.Contains("name=\"link_ming\"", c.Get(url));
        }
        finally { File.WriteAllText(gen, "1,1"); }
    }
}
