using System.Net;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>What a visitor does on a sale's or rental's static page: a message to the poster
/// (/zai_xian_liu_yan/), a viewing (/yu_yue_kan_fang/), the listing by e-mail (/esf_you_jian/, /zf_you_jian/),
/// a report (/ju_bao_fang_yuan/), a rating (/esf/dian_ping/, /zf/dian_ping/).</summary>
[Collection("site")]
public class DetailActionTests(SiteFixture site)
{
    [Fact]
    public void A_message_left_on_a_sale_or_a_rental_shows_on_that_listing_page()
    {
        foreach (var (zu, fen_lei) in new[] { (false, "1"), (true, "2") })
        {
            var (id, yh, url) = Listing("lyan" + fen_lei, zu);
            var c = site.Client().From(url);
            string action = Action(c.Get(url), "/zai_xian_liu_yan/");
            Assert.Equal($"/zai_xian_liu_yan/?xing_wei=ti_jiao&fen_lei={fen_lei}&xin_xi_id={id}&fa_bu_yong_hu_id={yh}", action);

            Assert.Contains("您的留言发布成功", c.Post(action, ("yan_zheng_ma", c.Captcha()), ("biao_ti", "请问"),
                ("Content", "留言正文" + fen_lei), ("dian_hua", "13812345678"), ("Email", "v@example.com")));
            Assert.Equal($"请问|0|{yh}|{fen_lei}", site.Sql($"select biao_ti,fa_xin_ren_id,shou_xin_ren_id,fen_lei from duan_xin where dui_ying_fang_yuan_id = {id} and fen_lei = {fen_lei}"));
            string page = c.Get(url);
            Assert.Contains("<font color=\"red\">游客</font> 留言于", page);
            Assert.Contains("留言正文" + fen_lei, page);
            Assert.DoesNotContain("13812345678", page);

            site.NewMember("lyhy" + fen_lei);
            var m = site.Member("lyhy" + fen_lei).From(url);
            Assert.Contains("您的留言发布成功", m.Post(action, ("yan_zheng_ma", m.Captcha()), ("Content", "会员留言" + fen_lei)));
            page = c.Get(url);
            Assert.Contains($"lyhy{fen_lei}名</font> 留言于", page);
            Assert.Contains("<font color=\"red\">游客</font> 留言于", page);
        }
    }

    [Fact]
    public void Booking_a_viewing_sends_the_poster_a_message_about_the_listing()
    {
        var (id, yh, url) = Listing("yykf", false);
        var c = site.Client().From(url);
        string page = c.Get(url);
        string action = Action(page, "/yu_yue_kan_fang/");
        Assert.Equal($"/yu_yue_kan_fang/?xing_wei=ti_jiao&xin_xi_id={id}&fa_bu_yong_hu_id={yh}", action);
        string content = WebUtility.HtmlDecode(Regex.Match(page, "/yu_yue_kan_fang/[\\s\\S]*?<textarea name=\"Content\"[^>]*>([^<]*)</textarea>").Groups[1].Value);
        Assert.Equal($"我想预约看房：yykf出售房（信息编号 {id}）", content);

        Assert.Contains("您的留言预约提交成功", c.Post(action, ("yan_zheng_ma", c.Captcha()), ("xing_ming", "李四"),
            ("shou_ji", "13700000000"), ("yu_yue_shi_jian", "周六上午"), ("Content", content)));
        Assert.Equal($"李四要求预约看房|李四说：{content}<br><br>预约看房时间周六上午<br><br>联系电话：13700000000",
            site.Sql($"select biao_ti,nei_rong from duan_xin where shou_xin_ren_id = {yh}"));
        var ni_ming = site.Client();
        Assert.Contains("您的留言预约提交成功", ni_ming.Post(action, ("yan_zheng_ma", ni_ming.Captcha()), ("xing_ming", "王五"), ("Content", content)));
    }

    [Fact]
    public void The_listing_is_sent_by_email_three_times_a_session_from_sales_and_rentals()
    {
        foreach (var (zu, ye) in new[] { (false, "esf_you_jian"), (true, "zf_you_jian") })
        {
            var (id, _, url) = Listing("yj" + ye, zu);
            var c = site.Client().From(url);
            string page = c.Get(url);
            string action = Action(page, "/" + ye + "/");
            Assert.Equal($"/{ye}/?xing_wei=ti_jiao&xin_xi_id={id}&fen_lei={(zu ? 2 : 1)}", action);
            string title = Regex.Match(page, "name=\"biao_ti\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal("yj" + ye + (zu ? "出租房" : "出售房"), title);

            string to = ye + "@example.com";
            for (int i = 0; i < (zu ? 1 : 4); i++)
            {
                string r = c.Post(action, ("you_xiang", to), ("biao_ti", title), ("nei_rong", "推荐给你看看"));
                Assert.Contains(i < 3 ? "alert('邮件发送成功')" : "发送邮件过快", r);
                Assert.Contains("content='0;URL=" + new Uri(c.BaseAddress!, url), r);
            }
            if (zu)
                Assert.Contains("邮件发送失败", site.Client().Post(action, ("you_xiang", "abc"), ("nei_rong", "x")));
            else // the referrer goes back encoded
                Assert.Contains($"URL={new Uri(c.BaseAddress!, url)}?a=&#39;b'", c.From(url + "?a='b").Post(action, ("you_xiang", to), ("nei_rong", "x")));
            var mails = Mails(to);
            Assert.Equal(zu ? 1 : 3, mails.Length);
            Assert.Contains("Subject: =?utf-8?B?" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(title)), mails[0]);
            Assert.Contains("推荐给你看看\r\n" + new Uri(c.BaseAddress!, url), mails[0]);
        }
    }

    [Fact]
    public void A_report_on_a_listing_is_stored()
    {
        var (id, yh, _) = Listing("jubao", false);
        string url = $"/ju_bao_fang_yuan/?xin_xi_id={id}&fa_bu_yong_hu_id={yh}&fen_lei=1";
        var c = site.Client().From(url);
        string action = Action(c.Get(url), "/ju_bao_fang_yuan/");
        Assert.Equal($"/ju_bao_fang_yuan/?xing_wei=ti_jiao&xin_xi_id={id}&fa_bu_yong_hu_id={yh}&fen_lei=1", action);

        Assert.Contains("举报成功请等待审查", c.Post(action, ("jia_ge_xiang_cha", "50万"), ("li_you2", "房源信息虚假"), ("qi_ta_li_you", "图片不符")));
        Assert.Matches($"^{yh}\\|1\\|实际价格与在线挂牌价严重不符，相差50万li_you房源信息虚假li_you图片不符li_you.+ju_bao_yi_ci$",
            site.Sql($"select fa_bu_yong_hu_id,fen_lei,li_you from ju_bao where xin_xi_id = {id}"));
    }

    [Fact]
    public void A_rating_adds_to_the_score_and_count_once_a_session_and_regenerates_the_page()
    {
        string zf_id = "";
        foreach (var (zu, f, fen, left) in new[] { (false, "esf", "4", "302"), (true, "zf", "5", "383") })
        {
            var (id, _, url) = Listing("dp" + f, zu);
            zf_id = id;
            var c = site.Client().From(url);
            string action = Action(c.Get(url), $"/{f}/dian_ping/");
            Assert.Equal($"/{f}/dian_ping/?xing_wei=ti_jiao&xin_xi_id={id}", action);

            Assert.Contains("请选择1到5分", c.Post(action, ("ping_fen_dan_xuan", "-50")));
            Assert.Contains("点评成功", c.Post(action, ("ping_fen_dan_xuan", fen)));
            Assert.Contains("你已经点评过了不能重复点评", c.Post(action, ("ping_fen_dan_xuan", "1")));
            Assert.Equal(fen + "|1", site.Sql($"select ping_fen,dian_ping_ci_shu from {(zu ? "zu_fang" : "er_shou_fang")} where id = {id}"));
            string page = c.Get(url);
            Assert.Contains($"平均得分：{fen} 分（共 1 次点评）", page);
            Assert.Contains($"left:{left}px", page);
        }
        // a rental and a sale of the same number are rated apart
        string n = site.Sql("select max(m) + 1 from (select max(id) m from zu_fang union all select max(id) from er_shou_fang)");
        site.Sql($"insert into zu_fang(id,biao_ti,fa_bu_shi_jian) values({n},'同号','2025-11-02 09:00:00'); insert into er_shou_fang(id,biao_ti,fa_bu_shi_jian) values({n},'同号','2025-03-07 10:00:00');");
        var d = site.Client();
        Assert.Contains("点评成功", d.Post($"/zf/dian_ping/?xing_wei=ti_jiao&xin_xi_id={n}", ("ping_fen_dan_xuan", "3")));
        Assert.Contains("点评成功", d.Post($"/esf/dian_ping/?xing_wei=ti_jiao&xin_xi_id={n}", ("ping_fen_dan_xuan", "3")));
        // the rental's rating gauge as a script
        string js = site.Client().Get($"/zf/dian_ping/?xin_xi_id={zf_id}");
        Assert.StartsWith("document.write(\"<div class=\\\"dian_ping\\\">", js);
        Assert.Contains("平均得分：5 分（共 1 次点评）", js);
    }

    [Fact]
    public void A_wrong_captcha_and_a_second_report_in_a_session_are_refused()
    {
        var (id, yh, url) = Listing("cuowu", false);
        var c = site.Client().From(url);
        string page = c.Get(url);
        c.Captcha();
        Assert.Contains("请输入验证码", c.Post(Action(page, "/zai_xian_liu_yan/"), ("yan_zheng_ma", "0000"), ("Content", "x")));
        Assert.Contains("请输入验证码", c.Post(Action(page, "/yu_yue_kan_fang/"), ("yan_zheng_ma", "0000"), ("xing_ming", "x")));
        Assert.Equal("0", site.Sql($"select count(*) from duan_xin where shou_xin_ren_id = {yh}"));

        string ju_bao = $"/ju_bao_fang_yuan/?xing_wei=ti_jiao&xin_xi_id={id}&fa_bu_yong_hu_id={yh}&fen_lei=1";
        c.Post(ju_bao, ("li_you1", "房源已经成交"));
        Assert.Contains("你已经发起过举报短时间内不能再发", c.Post(ju_bao, ("li_you3", "联系电话无法接通")));
        Assert.DoesNotContain("联系电话无法接通", site.Sql($"select li_you from ju_bao where xin_xi_id = {id}"));
    }

    /// <summary>A poster with a sale (or a rental) whose static page the admin generator has written.</summary>
    private (string id, string yh, string url) Listing(string tag, bool zu)
    {
        string yh = site.NewMember(tag);
        string id = site.Sql(zu
            ? $"insert into zu_fang(biao_ti,xiao_qu_ming,shi,ting,zu_jin,zu_jin_dan_wei,fa_bu_shi_jian,fa_bu_yong_hu_id) values('{tag}出租房','{tag}小区',1,1,2000,1,'2025-11-02 09:00:00',{yh}); select last_insert_rowid();"
            : $"insert into er_shou_fang(biao_ti,xiao_qu_ming,shi,ting,shou_jia,mian_ji,fa_bu_shi_jian,fa_bu_yong_hu_id) values('{tag}出售房','{tag}小区',3,2,300,100,'2025-03-07 10:00:00',{yh}); select last_insert_rowid();");
        string f = zu ? "zf" : "esf";
        site.Admin().Post($"/admin/nei_rong/{f}/{f}_jin_tai.aspx?xing_wei=qi_dong_sheng_cheng", ("xin_xi_id", id));
        return (id, yh, zu ? $"/zf/2025/11/{id}.html" : $"/esf/2025/03/{id}.html");
    }


    /// <summary>The action of the page's form that posts to the given folder.</summary>
    private static string Action(string page, string folder)
        => WebUtility.HtmlDecode(Regex.Match(page, "action=\"(" + Regex.Escape(folder) + "[^\"]*)\"").Groups[1].Value);

    /// <summary>The mails the SMTP sink received for this address.</summary>
    private string[] Mails(string to)
        => Directory.GetFiles(Path.Combine(Path.GetDirectoryName(site.SiteDir)!, "run", "mail"), "*.eml")
            .Select(File.ReadAllText).Where(m => m.Contains("To: <" + to + ">")).ToArray();
}
