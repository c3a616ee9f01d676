namespace Site.Tests;

/// <summary>The member login page /deng_lu/ and the captcha it checks.</summary>
[Collection("site")]
public class MemberLoginTests(SiteFixture site)
{
    [Fact]
    public void A_member_logs_in_with_the_captcha_and_is_mapped_to_this_address_then_logs_out()
    {
        string id = site.NewMember("denglu1");
        var c = site.Client();
        string page = c.Post("/deng_lu/?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha().ToUpper()), ("yong_hu_ming", "denglu1@example.com"), ("mi_ma", "PW123"));
        Assert.DoesNotContain("错误", page);
        Assert.Contains("开始127.0.0.", File.ReadAllText(Path.Combine(site.SiteDir, "ip对用户名.txt")));
        Assert.Contains("," + id, File.ReadAllText(Path.Combine(site.SiteDir, "ip对用户名.txt")));
        Assert.Contains("已退出登陆", c.Get("/deng_lu/?xing_wei=tui_chu"));
    }

    [Fact]
    public void One_member_logging_out_leaves_the_members_of_other_addresses_logged_in()
    {
        var names = new[] { "dl_duo1", "dl_duo2", "dl_duo3" };
        foreach (var n in names) site.NewMember(n);
        var cs = names.Select(site.Member).ToArray();
        cs[2].Get("/deng_lu/?xing_wei=tui_chu");
        Assert.DoesNotContain(names[2], cs[2].Get("/deng_lu/zhuang_tai.aspx?xing_shi=1"));
        for (int i = 0; i < 2; i++)
            Assert.Contains(names[i], cs[i].Get("/deng_lu/zhuang_tai.aspx?xing_shi=1"));
    }

    [Fact]
    public void A_wrong_captcha_or_password_gives_the_message_and_the_form_again()
    {
        site.NewMember("denglu2");
        var c = site.Client();
        c.Captcha();
        string page = c.Post("/deng_lu/?xing_wei=ti_jiao", ("yan_zheng_ma", "0000"), ("yong_hu_ming", "denglu2"), ("mi_ma", "pw123"));
        Assert.Contains("验证码输入错误", page);
        page = c.Post("/deng_lu/?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha()), ("yong_hu_ming", "denglu2"), ("mi_ma", "nope"));
        Assert.Contains("用户名或者密码错误", page);
        Assert.Contains("name=\"yan_zheng_ma\"", page);
    }
}
