namespace Site.Tests;

/// <summary>The admin login (admin/deng_lu.aspx) and the backend shell: /admin/, zuo.aspx, welcome.aspx.</summary>
[Collection("site")]
public class AdminShellTests(SiteFixture site)
{
    [Fact]
    public void Logging_in_opens_the_backend_shell_and_logging_out_closes_it()
    {
        var c = site.Client();
        string shell = c.Post("/admin/deng_lu.aspx?xing_wei=ti_jiao", ("yong_hu_ming", "admin"), ("mi_ma", "admin888"));
        Assert.Contains("<frame name=\"zuo\" src=\"zuo.aspx\">", shell);
        Assert.Contains("qu_yu_guang_li.aspx", c.Get("/admin/zuo.aspx"));
        Assert.Contains("欢迎使用网站后台管理", c.Get("/admin/welcome.aspx"));

        Assert.Contains("已退出登陆", c.Get("/admin/deng_lu.aspx?xing_wei=tui_chu"));
        foreach (var page in new[] { "/admin/", "/admin/zuo.aspx", "/admin/welcome.aspx" })
            Assert.Contains("name=\"mi_ma\"", c.Get(page));
    }

    [Fact]
    public void A_wrong_password_stays_logged_out()
    {
        var c = site.Client();
        string page = c.Post("/admin/deng_lu.aspx?xing_wei=ti_jiao", ("yong_hu_ming", "admin"), ("mi_ma", "wrong"));
        Assert.Contains("帐号或密码错误", page);
        Assert.Contains("name=\"mi_ma\"", c.Get("/admin/welcome.aspx"));
    }
}
