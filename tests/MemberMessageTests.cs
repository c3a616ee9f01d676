using System.Net;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>The member's site messages (sent list, reading, replying), friends and saved listings, and the
/// add-friend and save-listing popups.</summary>
[Collection("site")]
public class MemberMessageTests(SiteFixture site)
{
    private const string HaoYou = "/yong_hu/qi_ta/qi_ta/jia_wei_hao_you/";
    private const string ShouChang = "/yong_hu/qi_ta/qi_ta/shou_chang_fang_yuan/";


    private string Ids(string sql) => site.Sql(sql).Replace("\n", ",");

    [Fact]
    public void My_sent_messages_are_listed_ten_a_page_and_the_ticked_ones_deleted()
    {
        string me = site.NewMember("dxfa1"), to = site.NewMember("dxshou1");
        for (int i = 1; i <= 11; i++)
            site.Sql($"insert into duan_xin(biao_ti,nei_rong,zhuang_tai,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('发出的短信{i}','内容',{(i == 11 ? 1 : 0)},{me},{to},'2026-01-0{i % 9 + 1} 10:00:00')");
        string other = site.Sql($"insert into duan_xin(biao_ti,nei_rong,zhuang_tai,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('别人的短信','x',0,{to},{to},'2026-01-01'); select last_insert_rowid();");
        var c = site.Member("dxfa1").From("/yong_hu/fa_duan_xin/");

        string page = c.Get("/yong_hu/fa_duan_xin/");
        Assert.Contains("已发送（11）", page);
        Assert.Contains("发出的短信11</a>", page);
        Assert.Contains("已查阅", page);
        Assert.Contains("dxshou1名", page);
        Assert.Contains("name=\"xuan_ze10\"", page);
        Assert.DoesNotContain("发出的短信1</a>", page);
        Assert.DoesNotContain("别人的短信", page);
        Assert.Contains("ye=2", page);
        page = c.Get("/yong_hu/fa_duan_xin/?ye=2");
        Assert.Contains("发出的短信1</a>", page);
        Assert.Contains("未查阅", page);

        string[] mine = Ids($"select id from duan_xin where fa_xin_ren_id = {me} order by id limit 2").Split(',');
        page = c.Post("/yong_hu/fa_duan_xin/?xing_wei=shang_chu", ("xuan_ze1", mine[0]), ("xuan_ze2", mine[1]), ("xuan_ze3", other));
        Assert.Contains("成功删除3条信息", page);
        Assert.Equal("9", site.Sql($"select count(*) from duan_xin where fa_xin_ren_id = {me}"));
        Assert.Equal("1", site.Sql($"select count(*) from duan_xin where id = {other}"));
    }

    [Fact]
    public void A_member_reads_a_message_and_the_reply_goes_to_the_sender()
    {
        string me = site.NewMember("dxdu1"), from = site.NewMember("dxfa2");
        string id = site.Sql($"insert into duan_xin(biao_ti,nei_rong,zhuang_tai,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('看房时间','周六上午可以吗',0,{from},{me},'2026-01-02 09:00:00'); select last_insert_rowid();");
        var c = site.Member("dxdu1");

        string page = c.Get("/yong_hu/duang_xin_xiang_qing/?id=" + id);
        Assert.Contains("<h4>看房时间</h4>", page);
        Assert.Contains("周六上午可以吗", page);
        Assert.Contains("回复留言", page);
        Assert.Equal("1", site.Sql($"select zhuang_tai from duan_xin where id = {id}"));

        string action = WebUtility.HtmlDecode(Regex.Match(page, "action=\"([^\"]*ti_jiao_hui_fu[^\"]*)\"").Groups[1].Value);
        Assert.Contains("回复成功", c.Post(action, ("Content", "可以，周六见")));
        Assert.Equal($"回复看房时间|{me}|{from}", site.Sql("select biao_ti,fa_xin_ren_id,shou_xin_ren_id from duan_xin where nei_rong = '可以，周六见'"));
        Assert.Equal("2", site.Sql($"select zhuang_tai from duan_xin where id = {id}"));
        Assert.DoesNotContain("回复留言", c.Get("/yong_hu/duang_xin_xiang_qing/?id=" + id));
    }

    [Fact]
    public void Friends_are_listed_to_a_vip_ten_a_page_and_the_ticked_ones_deleted()
    {
        string me = site.NewMember("hyvip1");
        for (int i = 1; i <= 11; i++)
            site.Sql($"insert into hao_you(xing_ming,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian,shou_cang_ren_id,bei_shou_chang_id) values('好友经纪人{i}','/tu_pian/wu_tu.gif','/dp/?id={i}','经纪人','2026-01-01 10:00:00',{me},{i})");
        var c = site.Member("hyvip1").From("/yong_hu/hao_you/");

        string page = c.Get("/yong_hu/hao_you/");
        Assert.Contains("申请VIP", page);
        Assert.DoesNotContain("好友经纪人", page);
        site.Sql($"update yong_hu set shi_fou_vip = 1 where id = {me}");
        page = c.Get("/yong_hu/hao_you/");
        Assert.Contains("好友经纪人11</a>", page);
        Assert.Contains("href=\"/dp/?id=11\"", page);
        Assert.DoesNotContain("好友经纪人1</a>", page);
        Assert.Contains("好友经纪人1</a>", c.Get("/yong_hu/hao_you/?ye=2"));

        string[] ids = Ids($"select id from hao_you where shou_cang_ren_id = {me} order by id limit 2").Split(',');
        Assert.Contains("成功删除2条好友信息", c.Post("/yong_hu/hao_you/?xing_wei=shang_chu", ("xuan_ze1", ids[0]), ("xuan_ze2", ids[1])));
        Assert.Equal("9", site.Sql($"select count(*) from hao_you where shou_cang_ren_id = {me}"));
    }

    [Fact]
    public void The_add_friend_popup_asks_a_visitor_to_log_in_then_adds_the_shop_once()
    {
        site.NewMember("hyjia1");
        string other = site.NewMember("hyjia2");
        string url = HaoYou + "?xing_ming=%E5%BC%A0%E4%B8%89&tu_pian_url=/t.gif&fang_yuan_url=/dp/?id=77&fen_lei_ming=%E7%BB%8F%E7%BA%AA%E4%BA%BA&bei_shou_chang_id=77";
        var c = site.Client().From(url);

        Assert.Contains("name=\"yan_zheng_ma\"", c.Get(url));
        string page = c.Post(HaoYou + "?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha()), ("yong_hu_ming", "hyjia1"), ("mi_ma", "pw123"));
        Assert.Contains("恭喜登录成功", page);
        Assert.Contains("已成功加为好友", c.Get(url));
        string me = site.Sql("select id from yong_hu where yong_hu_ming = 'hyjia1'");
        Assert.Equal($"张三|经纪人|{me}", site.Sql("select xing_ming,fen_lei_ming,shou_cang_ren_id from hao_you where bei_shou_chang_id = 77"));

        Assert.Contains("已经在您的好友中", c.Get(url));
        Assert.Contains("已成功加为好友", site.Member("hyjia2").Get(url));
        Assert.Equal("2", site.Sql("select count(*) from hao_you where bei_shou_chang_id = 77"));
        Assert.Equal("1", site.Sql($"select count(*) from hao_you where shou_cang_ren_id = {other}"));
    }

    [Fact]
    public void Saved_listings_are_listed_ten_a_page_and_the_ticked_ones_deleted()
    {
        string me = site.NewMember("scl1");
        for (int i = 1; i <= 11; i++)
            site.Sql($"insert into shou_chang(biao_ti,tu_pian_url,fang_yuan_url,fen_lei_ming,shou_chang_shi_jian,shou_cang_ren_id) values('收藏的房子{i}','127.0.0.1/t{i}.jpg','/esf/2026/1/{i}.html','二手房','2026-01-01 10:00:00',{me})");
        var c = site.Member("scl1").From("/yong_hu/shou_chang/");

        string page = c.Get("/yong_hu/shou_chang/");
        Assert.Contains("收藏的房子11</a>", page);
        Assert.Contains("src=\"http://127.0.0.1/t11.jpg\"", page);
        Assert.DoesNotContain("收藏的房子1</a>", page);
        Assert.Contains("收藏的房子1</a>", c.Get("/yong_hu/shou_chang/?ye=2"));

        string[] ids = Ids($"select id from shou_chang where shou_cang_ren_id = {me} order by id limit 2").Split(',');
        Assert.Contains("成功删除2条收藏", c.Post("/yong_hu/shou_chang/?xing_wei=shang_chu", ("xuan_ze1", ids[0]), ("xuan_ze2", ids[1])));
        Assert.Equal("9", site.Sql($"select count(*) from shou_chang where shou_cang_ren_id = {me}"));
    }

    [Fact]
    public void The_save_listing_popup_asks_a_visitor_to_log_in_then_saves_the_listing()
    {
        site.NewMember("scb1");
        string url = ShouChang + "?biao_ti=%E6%B5%B7%E6%99%AF%E6%88%BF&tu_pian_url=127.0.0.1/h.jpg&fang_yuan_url=/esf/2026/1/5.html&fen_lei_ming=%E4%BA%8C%E6%89%8B%E6%88%BF";
        var c = site.Client().From(url);

        Assert.Contains("name=\"yan_zheng_ma\"", c.Get(url));
        string page = c.Post(ShouChang + "?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha()), ("yong_hu_ming", "scb1"), ("mi_ma", "pw123"));
        Assert.Contains("恭喜登录成功", page);
        Assert.Contains("已成功收藏", c.Get(url));
        string me = site.Sql("select id from yong_hu where yong_hu_ming = 'scb1'");
        Assert.Equal($"海景房|/esf/2026/1/5.html|二手房|{me}", site.Sql("select biao_ti,fang_yuan_url,fen_lei_ming,shou_cang_ren_id from shou_chang where tu_pian_url = '127.0.0.1/h.jpg'"));
        Assert.Contains("海景房</a>", c.Get("/yong_hu/shou_chang/"));
    }

    [Fact]
    public void A_wrong_captcha_or_password_in_a_popup_login_logs_nobody_in()
    {
        site.NewMember("dxcuo1");
        foreach (var popup in new[] { HaoYou, ShouChang })
        {
            var c = site.Client().From(popup);
            c.Captcha();
            Assert.Contains("验证码输入错误", c.Post(popup + "?xing_wei=ti_jiao", ("yan_zheng_ma", "0000"), ("yong_hu_ming", "dxcuo1"), ("mi_ma", "pw123")));
            Assert.Contains("验证码输入错误", site.Client().From(popup).Post(popup + "?xing_wei=ti_jiao", ("yan_zheng_ma", "0000"), ("yong_hu_ming", "dxcuo1"), ("mi_ma", "pw123")));
            Assert.Contains("用户名或者密码错误", c.Post(popup + "?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha()), ("yong_hu_ming", "dxcuo1"), ("mi_ma", "nope")));
            Assert.Contains("name=\"yan_zheng_ma\"", c.Get(popup));
        }
    }

    [Fact]
    public void Ticking_nothing_deletes_nothing()
    {
        string me = site.NewMember("dxkong1");
        site.Sql($"update yong_hu set shi_fou_vip = 1 where id = {me};"
            + $"insert into duan_xin(biao_ti,nei_rong,zhuang_tai,fa_xin_ren_id,shou_xin_ren_id,shi_jian) values('t','n',0,{me},{me},'2026-01-01');"
            + $"insert into hao_you(xing_ming,shou_cang_ren_id,bei_shou_chang_id) values('f',{me},1);"
            + $"insert into shou_chang(biao_ti,shou_cang_ren_id) values('s',{me});");
        var c = site.Member("dxkong1");
        foreach (var (page, text) in new[] { ("/yong_hu/fa_duan_xin/", "成功删除0条信息"), ("/yong_hu/hao_you/", "成功删除0条好友信息"), ("/yong_hu/shou_chang/", "成功删除0条收藏") })
            Assert.Contains(text, c.From(page).Post(page + "?xing_wei=shang_chu"));
        Assert.Equal("1|1|1", site.Sql($"select (select count(*) from duan_xin where fa_xin_ren_id = {me}),(select count(*) from hao_you where shou_cang_ren_id = {me}),(select count(*) from shou_chang where shou_cang_ren_id = {me})"));
    }
}
