using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>The static-page generators: admin/shou_ye_jin_tai.aspx (home page), admin/nei_rong/esf/esf_jin_tai.aspx
/// (sale pages), admin/nei_rong/zf/zf_jin_tai.aspx (rental pages).</summary>
[Collection("site")]
public class GeneratorTests(SiteFixture site)
{
    [Fact]
    public void The_home_page_is_generated_with_the_price_curve_and_served_at_the_root()
    {
        string yh = site.NewMember("gen_home");
        string xian = site.Sql("insert into qu_yu(qu_yu_ming) values('生成区'); select last_insert_rowid();");
        string zhen = site.Sql($"insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id,er_shou_fang) values('生成镇',{xian},9999); select last_insert_rowid();");
        string esf = site.Sql("insert into er_shou_fang(biao_ti,xian_id,shi,ting,mian_ji,shou_jia,fa_bu_shi_jian,fa_bu_yong_hu_id,tui_jian,tui_jian_shi_jian) "
            + $"values('首页推荐出售房',{xian},3,2,120,500,'2025-03-07 10:00:00',{yh},1,'2999-01-01 00:00:00'); select last_insert_rowid();");
        string zf = site.Sql("insert into zu_fang(biao_ti,xian_id,shi,ting,shi_yong_mian_ji,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,fa_bu_yong_hu_id,tui_jian,tui_jian_shi_jian) "
            + $"values('首页推荐出租房',{xian},1,1,45,4500,1,'2025-11-02 09:00:00',{yh},1,'2999-01-01 00:00:00'); select last_insert_rowid();");
        site.Sql($"update fang_jia set nian_fen = {DateTime.Now.Year}, ping_jun_fang_jia = 30000 + yue_fen * 500;");

        Assert.Contains("首页静态页面已生成", site.Admin().Get("/admin/shou_ye_jin_tai.aspx"));

        byte[] gif = File.ReadAllBytes(Path.Combine(site.SiteDir, "tu_pian", "qu_xian_tu.gif"));
        Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(gif, 0, 4));
        Assert.Equal(360, gif[6] | gif[7] << 8);
        var c = site.Client();
        var tu = Fetch(c, "/tu_pian/qu_xian_tu.gif");
        Assert.Equal("image/gif", tu.EnsureSuccessStatusCode().Content.Headers.ContentType?.MediaType);

        string home = c.Get("/");
        Assert.Contains("<img src=\"/tu_pian/qu_xian_tu.gif\"", home);
        Assert.Contains($"'../../../../esf/2025/03/{esf}.html' target='_blank' title='首页推荐出售房'", home);
        Assert.Contains($"'../../../../zf/2025/11/{zf}.html' target='_blank' title='首页推荐出租房'", home);
        Assert.Contains($"<a href=\"../../../esf/?zhen_id={zhen}&xian_id={xian}\" >9999套</a>", home);
        Assert.Contains("/mo_ban/qi_ta/cai_dan/shou_ye_cai_dan.html", home);
        Assert.Contains($"new Array(\"生成区\",\"生成镇\",\"{xian}\",\"{zhen}\");", c.Get("/mo_ban/qi_ta/cai_dan/shou_ye_cai_dan.html"));
    }

    [Fact]
    public void Sale_pages_are_written_one_a_request_into_their_date_folders()
    {
        string yh = site.NewMember("gen_esf");
        string id = site.Sql("insert into er_shou_fang(biao_ti,xiao_qu_ming,shi,ting,shou_jia,mian_ji,nei_rong,fa_bu_shi_jian,fa_bu_yong_hu_id) "
            + $"values('静态测试出售房','静态小区',2,1,300,100,'出售描述正文','2025-03-07 10:00:00',{yh}); select last_insert_rowid();");
        var admin = site.Admin();
        string url = "/admin/nei_rong/esf/esf_jin_tai.aspx";
        Assert.Contains("action=\"esf_jin_tai.aspx?xing_wei=qi_dong_sheng_cheng\"", admin.Get(url));

        string page = admin.Post(url + "?xing_wei=qi_dong_sheng_cheng", ("xin_xi_id", id));
        Assert.Contains("已生成信息编号 " + id, page);
        Assert.Contains("静态生成完毕", FollowRefresh(admin, url, page));

        Assert.True(File.Exists(Path.Combine(site.SiteDir, "esf", "2025", "03", id + ".html")));
        string html = site.Client().Get($"/esf/2025/03/{id}.html");
        Assert.Contains("<h1>静态测试出售房</h1>", html);
        Assert.Contains("出售描述正文", html);
        Assert.Contains("<b>300</b>万元 单价：30000元/㎡", html);
        Assert.Contains($"../../../../esf/2025/03/{id}.html", html);
        Assert.Contains("gen_esf名", html);
    }

    [Fact]
    public void Rental_pages_are_written_one_a_request_into_their_date_folders()
    {
        string yh = site.NewMember("gen_zf");
        string id = site.Sql("insert into zu_fang(biao_ti,xiao_qu_ming,shi,ting,zu_jin,zu_jin_dan_wei,fu_zu_fang_shi,nei_rong,fa_bu_shi_jian,fa_bu_yong_hu_id) "
            + $"values('静态测试出租房','租房小区',1,1,4500,1,'押一付三','出租描述正文','2025-11-02 09:00:00',{yh}); select last_insert_rowid();");
        var admin = site.Admin();
        string url = "/admin/nei_rong/zf/zf_jin_tai.aspx";
        Assert.Contains("action=\"zf_jin_tai.aspx?xing_wei=qi_dong_sheng_cheng\"", admin.Get(url));

        string page = admin.Post(url + "?xing_wei=qi_dong_sheng_cheng", ("xin_xi_id", id));
        Assert.Contains("已生成信息编号 " + id, page);
        Assert.Contains("静态生成完毕", FollowRefresh(admin, url, page));

        Assert.True(File.Exists(Path.Combine(site.SiteDir, "zf", "2025", "11", id + ".html")));
        string html = site.Client().Get($"/zf/2025/11/{id}.html");
        Assert.Contains("<h1>静态测试出租房</h1>", html);
        Assert.Contains("出租描述正文", html);
        Assert.Contains("<b>4500</b>元/月 付款方式：押一付三", html);
        Assert.Contains("租金:4500元/月", html);
        Assert.Contains($"../../../../zf/2025/11/{id}.html", html);
    }

    [Fact]
    public void The_generators_send_a_visitor_not_logged_in_to_the_admin_login()
    {
        var c = site.Client();
        foreach (var url in new[] { "/admin/shou_ye_jin_tai.aspx", "/admin/nei_rong/esf/esf_jin_tai.aspx", "/admin/nei_rong/zf/zf_jin_tai.aspx?xing_wei=qi_dong_sheng_cheng" })
        {
            var r = Fetch(c, url);
            Assert.Equal("/admin/deng_lu.aspx", r.RequestMessage!.RequestUri!.AbsolutePath);
            Assert.Contains("name=\"mi_ma\"", Body(r));
        }
    }

    private static HttpResponseMessage Fetch(HttpClient c, string url) => c.GetAsync(url).Result;

    private static string Body(HttpResponseMessage r) => r.Content.ReadAsStringAsync().Result;

    /// <summary>Follows the page's meta refresh, as the browser does, and returns the next page.</summary>
    private static string FollowRefresh(HttpClient c, string url, string page)
    {
        string to = Regex.Match(page, "URL=([^'>]+)'").Groups[1].Value;
        return c.Get(new Uri(new Uri(c.BaseAddress!, url), to).PathAndQuery);
    }
}
