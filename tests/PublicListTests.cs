using System.Net;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>The public lists: rentals /zf/, agents /jjr/, the site search /sou_suo/ and the shop search /dp/sou_suo/.</summary>
[Collection("site")]
public class PublicListTests(SiteFixture site)
{

    /// <summary>The list part of /zf/ or /jjr/ (the side panels also name agents).</summary>
    static string Rows(string page)
    {
        int i = page.IndexOf("<div class=\"xin_xi\">");
        return page.Substring(i, page.IndexOf("</table>", i) - i);
    }

    /// <summary>The address a meta refresh or a link sends to, as the browser resolves it from the page at <paramref name="from"/>.</summary>
    internal static string Next(string from, string target)
        => Uri.UnescapeDataString(new Uri(new Uri("http://h" + from), WebUtility.HtmlDecode(target)).PathAndQuery);

    static string Refresh(string page) => Regex.Match(page, "URL=([^'\"]*)").Groups[1].Value;

    static string PagerLink(string page, string ye) => Regex.Match(page, "<a href=\"([^\"]*ye=" + ye + ")\">").Groups[1].Value;

    static string Enc(string s) => Uri.EscapeDataString(s);

    string Rental(string title, string cols, string vals)
        => site.Sql($"insert into zu_fang(biao_ti,fa_bu_shi_jian,fa_bu_yong_hu_id{cols}) values('{title}','2026-11-20 10:00:00',0{vals}); select last_insert_rowid();");

    [Fact]
    public void Rental_list_filters_by_district_town_subway_rent_use_decoration_rooms_and_category_and_sorts()
    {
        site.Sql("insert into qu_yu(id,qu_yu_ming,shang_ji_qu_yu_id) values(9101,'甲测区',0),(9102,'甲测镇',9101);"
            + "insert into di_tie(id,qu_yu_ming,shang_ji_qu_yu_id) values(9201,'甲测线',0),(9202,'甲测站',9201);");
        Rental("ZF甲租房", ",xian_id,zhen_id,xian_lu,zhan_tai,zu_jin,zu_jin_dan_wei,wu_ye_yong_tu,zhuang_xiu,shi,fang_yuan_fen_lei", ",9101,9102,9201,9202,1500,1,'住宅','精装修',2,1");
        Rental("ZF乙租房", ",xian_id,zu_jin,wu_ye_yong_tu,zhuang_xiu,shi,fang_yuan_fen_lei", ",9101,5000,'写字楼','简单装修',1,2");
        var c = site.Client();

        string page = c.Get("/zf/?xian_id=9101");
        Assert.Contains("甲测区租房", page);
        Assert.Contains(">甲测镇</a>", page);
        Assert.Contains("1500</div><div class=\"l_j_q_hei\">元/月", Rows(page));
        Assert.Contains("ZF乙租房", Rows(page));
        (string url, bool a, bool b)[] views =
        {
            ("/zf/?xian_id=9101&zhen_id=9102", true, false),
            ("/zf/?fang_shi=2&xian_lu=9201&zhan_tai=9202", true, false),
            ("/zf/?xian_id=9101&zu_jin=1000-2000", true, false),
            ("/zf/?xian_id=9101&yong_tu=" + Enc("写字楼"), false, true),
            ("/zf/?xian_id=9101&zhuang_xiu=" + Enc("精装修"), true, false),
            ("/zf/?xian_id=9101&fang_xing=2", true, false),
            ("/zf/?xian_id=9101&fang_yuan_fen_lei=2", false, true),
        };
        foreach (var v in views)
        {
            string rows = Rows(c.Get(v.url));
            Assert.True(v.a == rows.Contains("ZF甲租房") && v.b == rows.Contains("ZF乙租房"), v.url);
        }
        Assert.Contains("甲测站地铁站租房", c.Get("/zf/?fang_shi=2&xian_lu=9201&zhan_tai=9202"));
        string asc = Rows(c.Get("/zf/?xian_id=9101&pai_xu=5")), desc = Rows(c.Get("/zf/?xian_id=9101&pai_xu=4"));
        Assert.True(asc.IndexOf("ZF甲租房") < asc.IndexOf("ZF乙租房") && desc.IndexOf("ZF乙租房") < desc.IndexOf("ZF甲租房"));
    }

    [Fact]
    public void Rental_list_pages_keep_the_keyword_and_the_subway_line_and_the_side_shows_adverts_and_vip_agents()
    {
        for (int i = 0; i < 21; i++) Rental("ZF翻页词" + i, ",xian_lu", ",9301");
        Rental("ZF同线别房", ",xian_lu", ",9301");
        site.Sql("insert into guang_gao(guang_gao_ming,guang_gao_gif,guang_gao_link,guang_gao_wei_zhi) values('租房右广告','zf.gif','http://ad.example.com',1);"
            + "insert into yong_hu(yong_hu_ming,xing_ming,shou_ji,shi_fou_vip,yong_hu_lei_xing) values('zfvip','租页贵宾','13900009301',2,2);");
        var c = site.Client();

        string page = c.Get("/zf/?guan_jian_ci=" + Enc("ZF翻页词"));
        Assert.Contains("租房右广告", page);
        Assert.Contains("租页贵宾", page);
        string two = Rows(c.Get(Next("/zf/", PagerLink(page, "2"))));
        Assert.Equal(1, Regex.Matches(two, "l_b_h_b_t1").Count);
        Assert.Contains("ZF翻页词", two);

        page = c.Get("/zf/?fang_shi=2&xian_lu=9301");
        Assert.Contains("?xian_lu=9301&fang_shi=2&zu_jin=1000-2000", page);
        two = Rows(c.Get(Next("/zf/", PagerLink(page, "2"))));
        Assert.Equal(2, Regex.Matches(two, "l_b_h_b_t1").Count);
    }

    [Fact]
    public void Each_filtered_or_paged_view_has_its_own_cache_file()
    {
        string gen = Path.Combine(site.SiteDir, "mo_ban", "pei_zhi", "gen_xin.txt");
        File.WriteAllText(gen, "3,4");
        try
        {
            var c = site.Client();
            Assert.DoesNotContain("ZF缓存房", Rows(c.Get("/zf/?xian_id=9401")));
            Assert.True(File.Exists(Path.Combine(site.SiteDir, "zf", "huan_cun", "xianid9401.html")));
            Rental("ZF缓存房", ",xian_id", ",9401");
            Assert.DoesNotContain("ZF缓存房", Rows(c.Get("/zf/?xian_id=9401")));
            Assert.Contains("ZF缓存房", Rows(c.Get("/zf/?xian_id=9401&ye=1")));
            c.Get("/jjr/?guan_jian_ci=" + Enc("甲"));
            Assert.True(File.Exists(Path.Combine(site.SiteDir, "jjr", "huan_cun", "guanjianciE794B2.html")));
        }
        finally { File.WriteAllText(gen, "1,1"); }
    }

    [Fact]
    public void Agent_list_filters_searches_sorts_and_pages()
    {
        string Agent(string name, string cols, string vals)
            => site.Sql($"insert into yong_hu(yong_hu_ming,xing_ming,yong_hu_lei_xing,chu_shou,chu_zu{cols}) values('{name}','{name}',2{vals}); select last_insert_rowid();");
        Agent("JJR甲", ",xian_id,jian_li", ",9,3,9501,'JJR简历词'");
        Agent("JJR乙", ",xian_id,xian_lu,zhan_tai,jian_li", ",3,3,9502,9503,9504,'JJR简历词'");
        Agent("JJR配额少", ",xian_id", ",2,9,9501");
        for (int i = 0; i < 11; i++) Agent("JJR翻页" + i, "", ",5,5");
        string id = Agent("JJR房主", ",xian_id", ",5,5,9505");
        site.Sql($"insert into zu_fang(biao_ti,fa_bu_shi_jian,fa_bu_yong_hu_id) values('JJR名下租房','2026-11-21 10:00:00',{id});"
            + $"insert into er_shou_fang(biao_ti,fa_bu_shi_jian,fa_bu_yong_hu_id) values('JJR名下售房','2026-11-21 10:00:00',{id});");
        var c = site.Client();

        string rows = Rows(c.Get("/jjr/?xian_id=9501"));
        Assert.Contains("JJR甲", rows);
        Assert.DoesNotContain("JJR乙", rows);
        Assert.DoesNotContain("JJR配额少", rows);
        rows = Rows(c.Get("/jjr/?xian_id=9505"));
        Assert.Contains("JJR名下租房", rows);
        Assert.Contains("JJR名下售房", rows);
        rows = Rows(c.Get("/jjr/?fang_shi=2&xian_lu=9503&zhan_tai=9504"));
        Assert.True(rows.Contains("JJR乙") && !rows.Contains("JJR甲"));
        rows = Rows(c.Get("/jjr/?guan_jian_ci=" + Enc("JJR简历词") + "&pai_xu=2"));
        Assert.True(rows.IndexOf("JJR乙") > rows.IndexOf("JJR甲") && rows.IndexOf("JJR甲") > 0);
        string page = c.Get("/jjr/?guan_jian_ci=" + Enc("JJR翻页"));
        rows = Rows(c.Get(Next("/jjr/", PagerLink(page, "2"))));
        Assert.Equal(1, Regex.Matches(rows, "jjrlb_hang").Count);
        Assert.Contains("JJR翻页", rows);
    }

    [Fact]
    public void Site_search_records_the_keyword_sends_to_the_chosen_list_and_the_hot_searches_show_it()
    {
        site.Sql("insert into guan_jian_ci(guan_jian_ci,sou_suo_ci_shu,fen_lei_id,shi_jian) values('搜旧词',50,2,'2020-01-01 10:00:00');");
        var c = site.Client();
        Assert.Equal("/zf/?guan_jian_ci=搜热词", Next("/sou_suo/", Refresh(c.Get("/sou_suo/?fen_lei_id=2&guan_jian_ci=" + Enc("搜热词")))));
        c.Post("/sou_suo/", ("fen_lei_id", "2"), ("guan_jian_ci", "搜热词"));
        Assert.StartsWith("2|2|" + DateTime.Now.ToString("yyyy-MM-dd"), site.Sql("select sou_suo_ci_shu,fen_lei_id,shi_jian from guan_jian_ci where guan_jian_ci='搜热词'"));
        Assert.Equal("", site.Sql("select id from guan_jian_ci where guan_jian_ci='搜旧词'"));
        Assert.Contains(">搜热词</a>", c.Get("/zf/?zhuang_xiu=" + Enc("毛坯")));
        Assert.StartsWith("/esf/?", Next("/sou_suo/", Refresh(c.Get("/sou_suo/?fen_lei_id=1&guan_jian_ci=x"))));
        Assert.StartsWith("/jjr/?", Next("/sou_suo/", Refresh(c.Get("/sou_suo/?fen_lei_id=3&guan_jian_ci=x"))));
        Assert.StartsWith("/bk/?", Next("/sou_suo/", Refresh(c.Get("/sou_suo/?fen_lei_id=4&guan_jian_ci=x"))));
        Assert.Contains("zong_jia=100-200", c.Get("/sou_suo/?xing_wei=sale&qu_yu=1&zi_qu_yu=&jia_ge1=100&jia_ge2=200&fang_xing=&guan_jian_ci="));

        Rental("SS租金内", ",xian_id,zu_jin,shi", ",9601,1500,2");
        Rental("SS租金外", ",xian_id,zu_jin,shi", ",9601,2500,2");
        string url = Next("/sou_suo/", Refresh(c.Get("/sou_suo/?xing_wei=rent&qu_yu=9601&zi_qu_yu=&jia_ge1=1000&jia_ge2=2000&fang_xing=2&guan_jian_ci=")));
        string rows = Rows(c.Get(url));
        Assert.True(rows.Contains("SS租金内") && !rows.Contains("SS租金外"), url);
    }

    [Fact]
    public void Shop_search_records_the_keyword_and_sends_to_the_shop_sale_or_rental_page()
    {
        var c = site.Client();
        Assert.Equal("/dp/esf/?id=50&guan_jian_ci=店搜词", Next("/dp/sou_suo/", Refresh(c.Post("/dp/sou_suo/", ("fen_lei_id", "1"), ("yong_hu_id", "50"), ("guan_jian_ci", "店搜词")))));
        Assert.Equal("/dp/zf/?id=50&guan_jian_ci=店搜词", Next("/dp/sou_suo/", Refresh(c.Post("/dp/sou_suo/", ("fen_lei_id", "2"), ("yong_hu_id", "50"), ("guan_jian_ci", "店搜词")))));
        Assert.Equal("2", site.Sql("select sou_suo_ci_shu from guan_jian_ci where guan_jian_ci='店搜词'"));
        Assert.Contains("zu_jin=500-1000", c.Get("/dp/sou_suo/?xing_wei=rent&qu_yu=1&zi_qu_yu=&jia_ge1=500&jia_ge2=1000&fang_xing=&guan_jian_ci="));
    }
}
