using System.Net;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>An agent's shop (?id=member id): /dp/bk/ home and blog, /dp/esf/ sale listings, /dp/kb/ reputation,
/// /dp/ly/ message board.</summary>
[Collection("site")]
public class ShopPageTests(SiteFixture site)
{
    [Fact]
    public void Each_shop_page_shows_the_agent_and_counts_the_visit()
    {
        string yh = site.NewMember("dpzhu");
        site.Sql($"update yong_hu set dian_pu_gong_gao = '周末照常营业', fa_bu_jia_fen = 17, ju_bao_kou_fen = 9 where id = {yh}");
        string esf = site.Sql($"insert into er_shou_fang(biao_ti,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,fa_bu_yong_hu_id) values('店铺出售房',2,1,90,260,'2025-03-07 10:00:00',{yh}); select last_insert_rowid();");
        string zf = site.Sql($"insert into zu_fang(biao_ti,shi,ting,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,fa_bu_yong_hu_id) values('店铺出租房',1,1,1800,1,'2025-11-02 09:00:00',{yh}); select last_insert_rowid();");
        site.Sql($"insert into zf_tu_pian(wen_jian_ming,shi_jian,dui_ying_fang_yuan_id) values('dpzf{zf}.gif','2025-11-02 09:00:00',{zf});");
        Directory.CreateDirectory(Path.Combine(site.SiteDir, "zf", "tu_pian", "2025", "11"));
        File.WriteAllText(Path.Combine(site.SiteDir, "zf", "tu_pian", "2025", "11", $"dpzf{zf}.gif"), "GIF89a");
        var c = site.Client();
        var pages = new Dictionary<string, string>();
        foreach (var p in new[] { "bk", "esf", "kb", "ly" })
        {
            pages[p] = c.Get($"/dp/{p}/?id={yh}");
            Assert.Contains("dpzhu名", pages[p]);
            Assert.Contains($"href=\"/esf/2025/03/{esf}.html\" title=\"店铺出售房\"", pages[p]);
            Assert.Contains($"href=\"/zf/2025/11/{zf}.html\" title=\"店铺出租房\"", pages[p]);
        }
        Assert.Equal("4", site.Sql($"select zong_dian_ji from yong_hu where id = {yh}"));
        Assert.Contains("<div class=\"d_d_h_s_b_x_shang\">博客</div>", pages["bk"]);
        Assert.Contains($"<a href=\"../../../../dp/esf/?id={yh}\">出售</a>", pages["bk"]);
        Assert.Contains("周末照常营业", pages["bk"]);
        // the latest rentals' thumbnail is the rental's picture
        string tu = Regex.Match(pages["bk"], $"src=\"([^\"]*dpzf{zf}.gif)\"").Groups[1].Value;
        Assert.Equal(HttpStatusCode.OK, c.GetAsync(new Uri(new Uri(c.BaseAddress!, $"/dp/bk/?id={yh}"), tu)).Result.StatusCode);
        Assert.Contains("<div class=\"fygl_n_r_shang\"><a target=\"_blank\" href=\"/zf/2025/11/" + zf, pages["bk"]);
        Assert.Contains("<div class=\"d_d_h_s_b_x_shang\">口碑</div>", pages["kb"]);
        Assert.Contains("<td>发布房源</td><td>17</td><td>0</td>", pages["kb"]);
        Assert.Contains("<td>举报</td><td>0</td><td>9</td>", pages["kb"]);
        Assert.Contains("<div class=\"d_d_h_s_b_x_shang\">留言</div>", pages["ly"]);
    }

    [Fact]
    public void The_sale_listings_page_searches_by_keyword_and_pages_through_the_results()
    {
        string yh = site.NewMember("dpesf");
        for (int i = 1; i <= 12; i++)
            site.Sql($"insert into er_shou_fang(biao_ti,shou_jia,mian_ji,fa_bu_shi_jian,fa_bu_yong_hu_id) values('花园房{i}',{100 + i},80,'2025-04-{i:D2} 10:00:00',{yh});");
        site.Sql($"insert into er_shou_fang(biao_ti,shou_jia,mian_ji,fa_bu_shi_jian,fa_bu_yong_hu_id) values('江景房',500,120,'2025-05-01 10:00:00',{yh});");
        var c = site.Client();
        string shop = c.Get($"/dp/esf/?id={yh}");
        Assert.Equal(10, Titles(shop).Length);

        // the shop's keyword form goes through the shop search (/dp/sou_suo/), which records the keyword
        var form = Regex.Match(shop, "<form action=\"(/dp/sou_suo/)\" method=\"post\">(.*?)</form>", RegexOptions.Singleline);
        var fields = Regex.Matches(form.Groups[2].Value, "type=\"hidden\" name=\"(\\w+)\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Append(("guan_jian_ci", "花园")).ToArray();
        string to = Regex.Match(c.Post(form.Groups[1].Value, fields), "URL=([^\"]*)").Groups[1].Value;
        string first = c.Get(PublicListTests.Next("/dp/sou_suo/", to));
        Assert.Equal("1", site.Sql("select sou_suo_ci_shu from guan_jian_ci where guan_jian_ci = '花园'"));
        Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => "花园房" + i), Titles(first));
        string next = WebUtility.HtmlDecode(Regex.Match(first, "<a href=\"(\\?[^\"]*ye=2)\">2</a>").Groups[1].Value);
        Assert.Equal(new[] { "花园房2", "花园房1" }, Titles(c.Get("/dp/esf/" + next)));
    }

    [Fact]
    public void A_message_to_the_agent_is_posted_from_the_message_board()
    {
        string yh = site.NewMember("dply");
        string url = $"/dp/ly/?id={yh}";
        var c = site.Client().From(url);
        string action = WebUtility.HtmlDecode(Regex.Match(c.Get(url), "action=\"(/dp/ly/[^\"]*)\"").Groups[1].Value);
        Assert.Equal($"/dp/ly/?id={yh}&xing_wei=fa_bu", action);

        string code = c.Captcha();
        Assert.Contains("您的留言发布成功", c.Post(action, ("yan_zheng_ma", code), ("biao_ti", "想买房"), ("Content", "请联系我")));
        Assert.Equal("想买房|请联系我|0", site.Sql($"select biao_ti,nei_rong,fa_xin_ren_id from duan_xin where shou_xin_ren_id = {yh}"));
    }

    [Fact]
    public void Each_visitor_message_is_stored_within_the_cache_time_and_a_wrong_captcha_posts_none()
    {
        string yh = site.NewMember("dplycw");
        string action = $"/dp/ly/?id={yh}&xing_wei=fa_bu";
        foreach (var ke in new[] { "访客甲", "访客乙" })
        {
            var v = site.Client().From($"/dp/ly/?id={yh}");
            Assert.Contains("您的留言发布成功", v.Post(action, ("yan_zheng_ma", v.Captcha()), ("biao_ti", ke), ("Content", "x")));
        }
        var c = site.Client().From($"/dp/ly/?id={yh}");
        c.Get($"/dp/ly/?id={yh}"); // the board's page is cached; a post naming its action in the form alone passes the cache
        Assert.Contains("您的留言发布成功", c.Post($"/dp/ly/?id={yh}", ("xing_wei", "fa_bu"), ("yan_zheng_ma", c.Captcha()), ("biao_ti", "访客丙"), ("Content", "x")));
        c.Captcha();
        Assert.Contains("请输入验证码", c.Post(action, ("yan_zheng_ma", "0000"), ("biao_ti", "x"), ("Content", "x")));
        Assert.Equal("访客甲\n访客乙\n访客丙", site.Sql($"select biao_ti from duan_xin where shou_xin_ren_id = {yh} order by id"));
    }


    /// <summary>The titles of the listings in the page's main list.</summary>
    private static string[] Titles(string page)
        => Regex.Matches(page, "<div class=\"fygl_n_r_shang\"><a [^>]*title=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

}
