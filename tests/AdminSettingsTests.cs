namespace Site.Tests;

/// <summary>Admin: site settings (029), regions (051), subway (032), agent university (011), the static help list (057).</summary>
[Collection("site")]
public class AdminSettingsTests(SiteFixture site)
{
    private static readonly string[] she_zhi_lie = "wan_zhan_ming,gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,you_qing_lian_jie_yao_qiu".Split(',');


    [Fact]
    public void Site_settings_form_saves_the_row_the_cache_time_and_shows_on_public_pages()
    {
        var c = site.Admin().From("/admin/wang_zhan_she_zhi.aspx");
        string[] yuan = site.Sql("select " + string.Join(",", she_zhi_lie) + " from guang_li_yuan where id = 1").Split('|');
        string form = c.Get("/admin/wang_zhan_she_zhi.aspx");
        Assert.Contains("name=\"lian_xi_ren\" value=\"" + yuan[2] + "\"", form);
        Assert.Contains("<option value=\"1\" selected=\"selected\">", form);

        var xin = she_zhi_lie.Select((l, i) => (l, l == "lian_xi_ren" ? "O'Neil王" : l == "dian_hua3" ? "13911112222" : yuan[i])).ToList();
        string gen_xin = Path.Combine(site.SiteDir, "mo_ban", "pei_zhi", "gen_xin.txt");
        try
        {
            string jg = c.Post("/admin/wang_zhan_she_zhi.aspx?xing_wei=xiu_gai", xin.Append(("shi_chang", "75")).Append(("dan_wei", "3")).ToArray());
            Assert.Contains("网站基本资料修改成功", jg);
            Assert.Equal("O'Neil王|13911112222|" + yuan[0], site.Sql("select lian_xi_ren,dian_hua3,wan_zhan_ming from guang_li_yuan where id = 1"));
            Assert.Equal("23,3", File.ReadAllText(gen_xin)); // hours are capped at 23
            form = c.Get("/admin/wang_zhan_she_zhi.aspx");
            Assert.Contains("value=\"O'Neil王\"", form);
            Assert.Contains("<option value=\"3\" selected=\"selected\">", form);

            c.Get("/admin/suo_you_bang_zhu_jin_tai.aspx");
            string gong_kai = c.Get("/gong_gao/suo_you_bang_zhu/");
            Assert.Contains("联系人：O'Neil王", gong_kai);
            Assert.Contains("13911112222", gong_kai);
        }
        finally
        {
            c.Post("/admin/wang_zhan_she_zhi.aspx?xing_wei=xiu_gai", she_zhi_lie.Zip(yuan).Append(("shi_chang", "1")).Append(("dan_wei", "1")).ToArray());
            File.WriteAllText(gen_xin, "1,1");
        }
    }

    [Theory]
    [InlineData("qu_yu_guang_li", "qu_yu")]
    [InlineData("di_tie_guang_li", "di_tie")]
    public void Region_tree_adds_top_and_child_renames_and_deletes(string ye, string biao)
    {
        var c = site.Admin().From($"/admin/{ye}.aspx");
        string p = $"/admin/{ye}.aspx";
        Assert.Contains("bao_cun_tian_jia_yi_ji_bu_meng", c.Get(p + "?xing_wei=tian_jia_yi_ji"));
        Assert.Contains("一级分类添加成功", c.Post(p + "?xing_wei=bao_cun_tian_jia_yi_ji_bu_meng", ("qu_yu_ming", biao + "一级")));
        string yi = site.Sql($"select id from {biao} where qu_yu_ming = '{biao}一级' and shang_ji_qu_yu_id = 0");
        Assert.Contains($"<option value=\"{yi}\">{biao}一级</option>", c.Get(p + "?xing_wei=tian_jia_er_ji"));
        c.Post(p + "?xing_wei=bao_cun_tian_jia_er_ji_bu_meng", ("qu_yu_ming", biao + "二级"), ("yi_ji_bu_men_id", yi));
        string er = site.Sql($"select id from {biao} where qu_yu_ming = '{biao}二级' and shang_ji_qu_yu_id = {yi}");
        Assert.NotEqual("", er);

        string shu = c.Get(p);
        Assert.Contains($"bu_meng_id={yi}&", shu);
        Assert.Contains($"bu_meng_id={er}&qu_yu_ming=", shu);
        Assert.Contains($">{biao}二级</a>", shu);
        Assert.Contains($"value=\"{biao}二级\"", c.Get(p + $"?xing_wei=guan_li_bu_ming&bu_meng_id={er}&qu_yu_ming={biao}二级"));

        Assert.Contains("区域名称修改成功", c.Post(p + $"?xing_wei=xiu_gai&bu_meng_id={er}", ("qu_yu_ming", biao + "改名")));
        Assert.Equal(biao + "改名", site.Sql($"select qu_yu_ming from {biao} where id = {er}"));
        Assert.Contains("区域名称删除成功", c.Get(p + $"?xing_wei=shang_chu_bu_meng&bu_meng_id={er}"));
        c.Get(p + $"?xing_wei=shang_chu_bu_meng&bu_meng_id={yi}");
        Assert.Equal("0", site.Sql($"select count(*) from {biao} where id in ({yi},{er})"));
    }

    [Fact]
    public void A_region_name_of_one_character_is_not_saved()
    {
        foreach (var (ye, biao) in new[] { ("qu_yu_guang_li", "qu_yu"), ("di_tie_guang_li", "di_tie") })
        {
            var c = site.Admin().From($"/admin/{ye}.aspx");
            string shu = site.Sql($"select count(*) from {biao}");
            c.Post($"/admin/{ye}.aspx?xing_wei=bao_cun_tian_jia_yi_ji_bu_meng", ("qu_yu_ming", "单"));
            c.Post($"/admin/{ye}.aspx?xing_wei=bao_cun_tian_jia_er_ji_bu_meng", ("qu_yu_ming", "双"), ("yi_ji_bu_men_id", "1"));
            Assert.Equal(shu, site.Sql($"select count(*) from {biao}"));
        }
    }

    [Fact]
    public void Agent_university_adds_lists_pages_edits_and_deletes_articles_with_static_pages()
    {
        var c = site.Admin();
        string p = "/admin/bk/jing_ji_ren_da_xue.aspx";
        Assert.Contains("name=\"Content\"", c.Get(p + "?xing_wei=tian_jia_jing_ji_ren_da_xue"));
        string lie_biao = c.Post(p + "?xing_wei=ti_jiao_jing_ji_ren_da_xue", ("biao_ti", "带看技巧"), ("Content", "<p>要<b>准时</b></p>"));
        string id = site.Sql("select id from bai_ke where biao_ti = '带看技巧' and fen_lei = 1");
        Assert.Contains($"jing_ji_ren_da_xue/n{id}/ target=_blank>带看技巧</a>", lie_biao);
        string jing_tai = c.Get($"/jing_ji_ren_da_xue/n{id}/");
        Assert.Contains("<p>要<b>准时</b></p>", jing_tai);
        Assert.Contains("→ 带看技巧", jing_tai);

        string fan_hui = c.BaseAddress + p.TrimStart('/');
        Assert.Contains("value=\"带看技巧\"", c.Get(p + $"?xing_wei=guang_li_xin_xi&xin_xi_id={id}&fan_hui_url={fan_hui}"));
        Assert.Contains("修改成功", c.Post(p + $"?xing_wei=xiu_gai&xin_xi_id={id}&fan_hui_url={fan_hui}", ("biao_ti", "带看技巧二"), ("Content", "新的内容")));
        Assert.Equal("带看技巧二|新的内容|1", site.Sql($"select biao_ti,nei_rong,fen_lei from bai_ke where id = {id}"));
        Assert.Contains("<h1>带看技巧二</h1>", c.Get($"/jing_ji_ren_da_xue/n{id}/"));

        site.Sql(string.Concat(Enumerable.Range(1, 15).Select(i => $"insert into bai_ke(biao_ti,nei_rong,fa_bu_shi_jian,fen_lei) values('新文章{i}','x','2020-01-01 00:00:00',1);"))
            + "insert into bai_ke(biao_ti,nei_rong,fa_bu_shi_jian,fen_lei) values('百科文章','x','2020-01-01 00:00:00',2);");
        string ye1 = c.Get(p);
        Assert.Contains("新文章15", ye1);
        Assert.DoesNotContain("带看技巧二", ye1);
        Assert.DoesNotContain("百科文章", ye1);
        Assert.Contains("href=\"?ye=2\"", ye1);
        Assert.Contains("带看技巧二", c.Get(p + "?ye=2"));

        Assert.Contains("成功删除一条信息", c.From(p).GetStringAsync(p + $"?xing_wei=shang_chu_xin_xi&xin_xi_id={id}").Result);
        Assert.Equal("0", site.Sql($"select count(*) from bai_ke where id = {id}"));
        Assert.False(Directory.Exists(Path.Combine(site.SiteDir, "jing_ji_ren_da_xue", "n" + id)));
        site.Sql("delete from bai_ke where biao_ti like '新文章%' or biao_ti = '百科文章'");
    }

    [Fact]
    public void Help_list_pages_are_written_one_per_request()
    {
        var c = site.Admin();
        site.Sql(string.Concat(Enumerable.Range(1, 26).Select(i => $"insert into gong_gao(biao_ti,nei_rong,fa_bu_shi_jian,fen_lei) values('帮助文{i}','x','2099-01-01 00:00:{i:D2}',{i % 4 + 1});")));
        try
        {
            int ye_shu = (int.Parse(site.Sql("select count(*) from gong_gao")) + 24) / 25;
            string jg = c.Get("/admin/suo_you_bang_zhu_jin_tai.aspx");
            Assert.Contains("第 1 页生成 成功", jg);
            Assert.Contains("URL=?ye=2", jg);
            string ye1 = c.Get("/gong_gao/suo_you_bang_zhu/");
            Assert.Contains("ye_zhu_bang_zhu/n" + site.Sql("select id from gong_gao where biao_ti = '帮助文26'") + "/ target=\"_blank\">帮助文26</a>", ye1);
            Assert.DoesNotContain("target=\"_blank\">帮助文1</a>", ye1);
            Assert.Contains("href=\"/gong_gao/suo_you_bang_zhu/y2/\"", ye1);

            for (int i = 2; i < ye_shu; i++) Assert.Contains($"第 {i} 页生成 成功", c.Get($"/admin/suo_you_bang_zhu_jin_tai.aspx?ye={i}"));
            Assert.Contains("生成完毕", c.Get($"/admin/suo_you_bang_zhu_jin_tai.aspx?ye={ye_shu}"));
            Assert.Contains("target=\"_blank\">帮助文1</a>", c.Get("/gong_gao/suo_you_bang_zhu/y2/"));
        }
        finally
        {
            site.Sql("delete from gong_gao where biao_ti like '帮助文%'");
        }
    }

    [Fact]
    public void Admin_pages_not_logged_in_go_to_the_login_page()
    {
        var c = site.Client();
        foreach (var ye in new[] { "/admin/wang_zhan_she_zhi.aspx", "/admin/bk/jing_ji_ren_da_xue.aspx?xing_wei=tian_jia_jing_ji_ren_da_xue", "/admin/suo_you_bang_zhu_jin_tai.aspx" })
        {
            var r = c.GetAsync(ye).Result;
            Assert.EndsWith("/admin/deng_lu.aspx", r.RequestMessage!.RequestUri!.AbsolutePath);
            Assert.Contains("name=\"mi_ma\"", r.Content.ReadAsStringAsync().Result);
        }
    }
}
