using System.Net;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>Admin: rentals (036), sold sales (066), a rental's deal (049), rental pictures (009), members (062),
/// a member's record (038), phone-change requests (054), one message and its reply (040).</summary>
[Collection("site")]
public class AdminManageTests(SiteFixture site)
{
    private const string Zf = "/admin/nei_rong/zf/zf_guan_li.aspx", Esf = "/admin/nei_rong/esf/esf_cj_guan_li/",
        Tp = "/admin/tu_pian/zu_fang_tu_pian.aspx", Gr = "/admin/hui_yuan/ge_ren/ge_ren_guan_li/",
        Jjr = "/admin/hui_yuan/jjr/jjr_xiu_gai/", Dh = "/admin/liu_yan/xiu_gai_dian_hua/", Ly = "/admin/liu_yan/liu_yan_xiang_qing/";

    private static string Tok() => "t" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>The admin's browser, sending the page it posts from as the referrer.</summary>
    private HttpClient Admin(string page)
    {
        return site.Admin().From(page);
    }

    private string[] Rows(int n, Func<int, string> insert)
        => Enumerable.Range(1, n).Select(i => site.Sql(insert(i) + "; select last_insert_rowid();")).ToArray();

    /// <summary>The ids of the row checkboxes, in order.</summary>
    private static string[] Ticks(string html)
        => Regex.Matches(html, "name=\"xuan_ze\\d+\" type=\"checkbox\" id=\"xuan_ze\\d+\" value=\"(\\d+)").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>The row ids of page 2 and of the list sorted by `lie`, through the pager and column links the list gives for `query`.</summary>
    private static string[][] PageAndSort(HttpClient c, string url, string query, string lie)
    {
        string l = c.Get(url + query);
        string Link(string end) => url + WebUtility.HtmlDecode(Regex.Match(l, "href=\"(\\?[^\"]*" + end + ")\"").Groups[1].Value);
        return [Ticks(c.Get(Link("&ye=2"))), Ticks(c.Get(Link("an_zhao_shen_me_pai_xu=" + lie + "&pai_xu_fang_shi=asc")))];
    }

    private static string Batch(HttpClient c, string url, string xing_wei, params string[] ticked)
        => c.Post(url, ticked.Select((v, i) => ("xuan_ze" + (i + 1), v)).Prepend(("xing_wei", xing_wei)).ToArray());

    /// <summary>Runs the five batch actions; `cols` reads the verified and recommended columns of a row.</summary>
    private void FiveActions(HttpClient c, string url, string biao, string cols, string a, string b, Func<string, string> xuan = null!)
    {
        xuan ??= id => id;
        string Zhi(string id) => site.Sql($"select {cols} from {biao} where id = {id}");
        Assert.Contains("成功验证通过2条信息", Batch(c, url, "yan_zheng", xuan(a), xuan(b)));
        Assert.Contains("成功将2条信息设为推荐", Batch(c, url, "tui_jian", xuan(a), xuan(b)));
        string shi = Zhi(a);
        Assert.Equal(shi, Zhi(b));
        Assert.Contains("成功将1条信息取消验证", Batch(c, url, "qu_xiao_yan_zheng", xuan(a)));
        Assert.Contains("成功取消推荐1条信息", Batch(c, url, "qu_xiao_tui_jian", xuan(a)));
        Assert.NotEqual(shi, Zhi(a));
        Assert.Equal(shi, Zhi(b));
        Assert.Contains("成功删除2条信息", Batch(c, url, "shang_chu", xuan(a), xuan(b)));
        Assert.Equal("0", site.Sql($"select count(*) from {biao} where id in ({a},{b})"));
    }

    [Fact]
    public void Rental_list_filters_sorts_pages_opens_the_edit_page_and_runs_the_batch_actions()
    {
        string t = Tok();
        var c = Admin(Zf);
        // outside the search below: the keyword but verified, unverified without the keyword
        site.Sql($"insert into zu_fang(biao_ti,zu_jin,shen_he,fa_bu_shi_jian) values('{t}-a',0,1,'2024-05-01 10:00:00'),('zz',0,0,'2024-05-01 10:00:00')");
        var ids = Rows(11, i => $"insert into zu_fang(biao_ti,xiao_qu_ming,zu_jin,mian_ji,shi,fa_bu_shi_jian) values('{t}-{i}','{t}',{i}00,{i}0,1,'2024-05-01 10:00:00')");
        string l = c.Get(Zf + "?xiao_qu_ming=" + t);
        Assert.Equal(ids.Skip(1).Reverse(), Ticks(l));
        Assert.Matches($"xiao_qu_ming={t}[^\"]*ye=2", l);
        Assert.Equal([ids[0]], Ticks(c.Get(Zf + $"?xiao_qu_ming={t}&ye=2")));
        Assert.Equal(ids[0], Ticks(c.Get(Zf + $"?xiao_qu_ming={t}&an_zhao_shen_me_pai_xu=zu_jin&pai_xu_fang_shi=asc"))[0]);
        Assert.Equal([ids[2], ids[1]], Ticks(c.Get(Zf + $"?xiao_qu_ming={t}&zu_jin=150-350")));
        Assert.Equal([ids[10]], Ticks(c.Get(Zf + $"?ggclx=biao_ti&guan_jian_ci={t}-11")));
        Assert.Contains(ids[10], Ticks(c.Get(Zf + "?ggclx=fa_bu_yong_hu_id&guan_jian_ci=张三"))); // a name in the member-number search reads as 0
        // a rental whose member is gone shows no source of its own, not the row's above
        site.Sql($"insert into zu_fang(xiao_qu_ming,fa_bu_yong_hu_id,fa_bu_shi_jian) values('{t}ly',0,'2024-05-01 10:00:00'),('{t}ly',{site.NewMember(t, 1)},'2024-05-01 10:00:00')");
        Assert.Single(Regex.Matches(c.Get(Zf + $"?xiao_qu_ming={t}ly"), ">业主<"));
        var ye = PageAndSort(c, Zf, $"?ggclx=biao_ti&guan_jian_ci={t}-&shen_he=0", "zu_jin");
        Assert.Equal([ids[0]], ye[0]);
        Assert.Equal(ids.Take(10), ye[1]);
        string kuang = c.Get(Zf + $"?xing_wei=guang_li_xin_xi&xin_xi_id={ids[0]}&fan_hui_url=/admin/");
        Assert.DoesNotContain("xiu_gai_chu_zu", kuang);
        Assert.Contains("id=\"fan_hui\"", kuang);
        Assert.Contains("zf_cheng_jiao_xiu_gai/", kuang);
        FiveActions(c, Zf, "zu_fang", "shen_he||tui_jian", ids[0], ids[1]);
    }

    [Fact]
    public void Sold_sale_list_filters_pages_shows_the_info_panel_and_runs_the_batch_actions()
    {
        string t = Tok();
        var c = Admin(Esf);
        site.Sql("insert into er_shou_fang(biao_ti,shi_fou_cheng_jiao,cheng_jiao_jia,fa_bu_shi_jian,cheng_jiao_shi_jian) values('zz',1,0,'2024-05-01 10:00:00','2024-06-01 10:00:00')");
        var ids = Rows(11, i => $"insert into er_shou_fang(biao_ti,xiao_qu_ming,shou_jia,mian_ji,shi,shi_fou_cheng_jiao,cheng_jiao_jia,fa_bu_shi_jian,cheng_jiao_shi_jian) values('{t}-{i}','{t}',{i}0,{i}0,{i % 2 + 1},1,{i},'2024-05-01 10:00:00','2024-06-01 10:00:00')");
        string unsold = site.Sql($"insert into er_shou_fang(xiao_qu_ming,shi_fou_cheng_jiao) values('{t}',0); select last_insert_rowid();");
        string l = c.Get(Esf + "?xiao_qu_ming=" + t);
        Assert.Equal(ids.Skip(1).Reverse(), Ticks(l));
        Assert.Contains($"../esf_cheng_jiao_xiu_gai/?xin_xi_id={ids[10]}&", l);
        Assert.Equal([ids[0]], Ticks(c.Get(Esf + $"?xiao_qu_ming={t}&ye=2")));
        Assert.Equal([ids[3], ids[1]], Ticks(c.Get(Esf + $"?xiao_qu_ming={t}&shi=1&zong_jia=15-45")));
        Assert.DoesNotContain(unsold, Ticks(c.Get(Esf + $"?ggclx=id&guan_jian_ci={unsold}")));
        var ye = PageAndSort(c, Esf, $"?ggclx=biao_ti&guan_jian_ci={t}-", "cheng_jiao_jia");
        Assert.Equal([ids[0]], ye[0]);
        Assert.Equal(ids.Take(10), ye[1]);
        Assert.Contains("出售成交管理说明", c.Get(Esf + "?xing_wei=guang_li_xin_xi"));
        FiveActions(c, Esf, "er_shou_fang", "yan_zheng_cheng_jiao||tui_jian", ids[0], ids[1]);
    }

    [Fact]
    public void Rental_deal_form_shows_the_rental_and_saves_it_as_a_closed_deal()
    {
        string p = "/admin/nei_rong/zf/zf_cheng_jiao_xiu_gai/";
        var c = Admin(p);
        string id = site.Sql("insert into zu_fang(xiao_qu_ming,xiao_qu_di_zhi,zu_jin,zu_jin_dan_wei,mian_ji,shi) values('成交小区','成交路1号',1800,3,60,2); select last_insert_rowid();");
        string form = c.Get(p + $"?xin_xi_id={id}&fan_hui_url=/admin/nei_rong/zf/zf_guan_li.aspx");
        Assert.Contains("value=\"成交路1号\"", form);
        Assert.Contains("name=\"cheng_jiao_jia\" type=\"text\" value=\"1800\"", form);
        Assert.Contains("<option value=\"3\" selected=\"selected\">", form);
        Assert.Contains("name=\"fan_hui_url\" value=\"/admin/nei_rong/zf/zf_guan_li.aspx\"", form);

        (string, string)[] Form(string ping_jia) => [("xin_xi_id", id), ("fan_hui_url", "/admin/nei_rong/zf/zf_guan_li.aspx"), ("xiao_qu_ming", "成交小区"),
            ("xiao_qu_di_zhi", "成交路2号"), ("shi", "3"), ("ting", "1"), ("wei", "1"), ("chu", "1"), ("mian_ji", "61"), ("cheng_jiao_jia", "1750"),
            ("cjj_dang_wei", "1"), ("kh_xing_ming", "客户甲"), ("kh_dian_hua", "13811112222"), ("kh_ping_jia", ping_jia)];
        Assert.Contains("客户评价不能少于10个字符", c.Post(p + "?xing_wei=ti_jiao", Form("太短")));
        Assert.Equal("0", site.Sql($"select shi_fou_cheng_jiao from zu_fang where id = {id}"));
        string jg = c.Post(p + "?xing_wei=ti_jiao", Form("房东很好，房子干净整洁，推荐！"));
        Assert.Contains("您的房源被设为成交", jg);
        Assert.Contains("URL=/admin/nei_rong/zf/zf_guan_li.aspx'", jg);
        Assert.Contains("URL=../'", c.Post(p + "?xing_wei=ti_jiao", [.. Form("房东很好，房子干净整洁，推荐！").Where(f => f.Item1 != "fan_hui_url"), ("fan_hui_url", "http://example.com/")]));
        Assert.Equal("1|1750|1|客户甲|成交路2号|3|61", site.Sql($"select shi_fou_cheng_jiao,cheng_jiao_jia,cjj_dang_wei,kh_xing_ming,xiao_qu_di_zhi,shi,mian_ji from zu_fang where id = {id}"));
    }

    [Fact]
    public void Rental_picture_list_filters_pages_and_the_actions_delete_the_file_and_row()
    {
        string t = Tok();
        var c = Admin(Tp);
        string mu_lu = Path.Combine(site.SiteDir, "zf", "tu_pian", "2024", "05");
        Directory.CreateDirectory(mu_lu);
        site.Sql($"insert into zf_tu_pian(wen_jian_ming,tu_pian_lei_xing,xiao_qu_ming,zhuang_tai,shi_jian) values('a.jpg',3,'{t}',1,'2024-05-01 10:00:00'),('b.jpg',3,'zz',0,'2024-05-01 10:00:00')");
        var ids = Rows(11, i => $"insert into zf_tu_pian(wen_jian_ming,tu_pian_lei_xing,miao_shu,shi_jian,xiao_qu_ming) values('{t}{i}.jpg',{i % 2 + 1},'描述','2024-05-01 10:00:00','{t}')");
        foreach (var i in new[] { 1, 2 }) File.WriteAllText(Path.Combine(mu_lu, $"{t}{i}.jpg"), "jpg");
        string s = $"?ggclx=xiao_qu_ming&guan_jian_ci={t}";
        string l = c.Get(Tp + s);
        Assert.Equal(ids.Skip(1).Reverse(), Ticks(l));
        Assert.Contains($"value=\"{ids[10]}*{t}11.jpg*2024-05-01 10:00:00\"", l);
        var ye = PageAndSort(c, Tp, s + "&zhuang_tai=0", "id");
        Assert.Equal([ids[0]], ye[0]);
        Assert.Equal(ids.Take(10), ye[1]);
        Assert.Equal(ids.Where((_, i) => i % 2 == 1).Reverse(), Ticks(c.Get(Tp + s + "&tu_pian_lei_xing=1")));
        Assert.Contains("出租图片管理说明", c.Get(Tp + "?xing_wei=guang_li_xin_xi"));
        FiveActions(c, Tp, "zf_tu_pian", "zhuang_tai||tui_jian", ids[0], ids[1], id => $"{id}*{t}{Array.IndexOf(ids, id) + 1}.jpg*2024-05-01 10:00:00");
        Assert.False(File.Exists(Path.Combine(mu_lu, $"{t}1.jpg")));
        Assert.False(File.Exists(Path.Combine(mu_lu, $"{t}2.jpg")));
    }

    [Fact]
    public void Member_list_filters_sorts_pages_and_runs_the_batch_actions()
    {
        string t = Tok();
        var c = Admin(Gr);
        site.NewMember(Tok(), 1);
        var ids = Enumerable.Range(1, 14).Select(i => site.NewMember($"{t}{i:D2}", 1)).ToArray();
        string agent = site.NewMember(t + "jjr", 2);
        site.Sql($"update yong_hu set zhuang_tai = 1 where id in ({ids[0]},{ids[1]},{ids[2]})");
        string s = $"?ggclx=xing_ming&guan_jian_ci={t}";
        Assert.Equal(ids.Skip(4).Reverse(), Ticks(c.Get(Gr + s)));
        var ye = PageAndSort(c, Gr, s + "&zhuang_tai=0", "id");
        Assert.Equal([ids[3]], ye[0]);
        Assert.Equal(ids.Skip(3).Take(10), ye[1]);
        Assert.Equal(ids.Take(10), Ticks(c.Get(Gr + s + "&an_zhao_shen_me_pai_xu=xing_ming&pai_xu_fang_shi=asc")));
        Assert.Equal([ids[2], ids[1], ids[0]], Ticks(c.Get(Gr + s + "&zhuang_tai=1")));
        Assert.DoesNotContain(agent, Ticks(c.Get(Gr + $"?ggclx=id&guan_jian_ci={agent}")));
        Assert.Contains("个人会员管理说明", c.Get(Gr + "?xing_wei=guang_li_xin_xi"));
        FiveActions(c, Gr, "yong_hu", "zhuang_tai||tui_jian", ids[0], ids[1]);
    }

    [Fact]
    public void Member_record_is_shown_for_editing_and_saved()
    {
        string t = Tok(), id = site.NewMember(t, 2);
        site.Sql($"update yong_hu set xue_li = '硕士', shi_fou_vip = 3, wen_ti = '我的出生地是哪里', qq = '12345' where id = {id}");
        var c = Admin(Jjr + "?yong_hu_id=" + id);
        string form = c.Get(Jjr + $"?yong_hu_id={id}&fan_hui_url=/admin/");
        Assert.Contains($"name=\"yong_hu_id\" value=\"{id}\"", form);
        Assert.Contains("<option value=\"硕士\" selected=\"selected\">", form);
        Assert.Contains("<option value=\"3\" selected=\"selected\">", form);
        Assert.Contains("<option value=\"我的出生地是哪里\" selected=\"selected\">", form);
        Assert.Contains("name=\"qq\" type=\"text\" value=\"12345\"", form);
        Assert.Contains("没有此用户名", c.Get(Jjr + "?yong_hu_id=999999"));

        string jian_li = string.Concat(Enumerable.Repeat("从业十年", 13));
        Assert.Contains("您的资料已修改", c.Post(Jjr + "?xing_wei=xiu_gai", ("yong_hu_id", id), ("xing_ming", "新名字"), ("xue_li", "博士"),
            ("mi_ma", "pw456"), ("Email", t + "@new.example"), ("shi_fou_vip", "2"), ("ji_fen", "88"), ("qq", "54321"), ("Content", jian_li)));
        Assert.Equal($"新名字|博士|pw456|{t}@new.example|2|88|54321|{jian_li}",
            site.Sql($"select xing_ming,xue_li,mi_ma,Email,shi_fou_vip,ji_fen,qq,jian_li from yong_hu where id = {id}"));
    }

    [Fact]
    public void Member_record_with_a_resume_under_50_characters_is_not_saved()
    {
        string t = Tok(), id = site.NewMember(t, 2);
        var c = Admin(Jjr + "?yong_hu_id=" + id);
        Assert.Contains("简历内容不能少于50个字符", c.Post(Jjr + "?xing_wei=xiu_gai", ("yong_hu_id", id), ("xing_ming", "改不了"), ("Content", "太短的简历")));
        Assert.Equal(t + "名", site.Sql($"select xing_ming from yong_hu where id = {id}"));
    }

    [Fact]
    public void Phone_change_requests_are_listed_and_the_ticked_ones_deleted()
    {
        string t = Tok(), yh = site.NewMember(t, 1);
        var c = Admin(Dh);
        var ids = Rows(2, i => $"insert into liu_yan(nei_rong,liu_yan_zhe_id,fa_bu_shi_jian,fen_lei,zhuang_tai) values('{t}改电话{i}',{yh},'2024-06-01 09:00:00',2,{i - 1})");
        string fan_kui = site.Sql($"insert into liu_yan(nei_rong,liu_yan_zhe_id,fen_lei) values('{t}反馈',{yh},1); select last_insert_rowid();");
        string l = c.Get(Dh);
        Assert.Contains($"href=\"../../../admin/liu_yan/liu_yan_xiang_qing/?id={ids[1]}\"", l);
        Assert.Contains($"{t}名</div>", l);
        Assert.Contains("已查阅", l);
        Assert.DoesNotContain(t + "反馈", l);
        Assert.Contains("成功删除1条信息", Batch(c, Dh, "shang_chu", ids[0]));
        Assert.Equal(ids[1] + "\n" + fan_kui, site.Sql($"select id from liu_yan where liu_yan_zhe_id = {yh} order by id"));
    }

    [Fact]
    public void Message_is_read_and_the_reply_reaches_the_members_message_page()
    {
        string t = Tok(), yh = site.NewMember(t, 1);
        var c = Admin(Ly);
        string id = site.Sql($"insert into liu_yan(nei_rong,liu_yan_zhe_id,fa_bu_shi_jian,fen_lei) values('{t}请问怎么发布房源',{yh},'2024-06-01 09:00:00',1); select last_insert_rowid();");
        string page = c.Get(Ly + "?id=" + id);
        Assert.Contains(t + "请问怎么发布房源", page);
        Assert.Contains(t + "名 身份：业主", page);
        Assert.Contains($"action=\"?xing_wei=ti_jiao_hui_fu&amp;id={id}&amp;liu_yan_zhe_id={yh}\"", page);
        Assert.Contains("回复留言", page);
        Assert.Equal("1", site.Sql($"select zhuang_tai from liu_yan where id = {id}"));

        Assert.Contains("回复成功", c.Post(Ly + $"?xing_wei=ti_jiao_hui_fu&id={id}&liu_yan_zhe_id={yh}", ("Content", "在会员中心点发布出租")));
        Assert.Equal($"{t}请问怎么发布房源<br>管理员回复：<br>在会员中心点发布出租|{yh}|2", site.Sql($"select nei_rong,liu_yan_zhe_id,zhuang_tai from liu_yan where id = {id}"));
        Assert.DoesNotContain("回复留言", c.Get(Ly + "?id=" + id));
        Assert.Contains("管理员回复：&lt;br&gt;在会员中心点发布出租", site.Member(t).Get("/yong_hu/he_tong_cai_wu/"));
    }

    [Fact]
    public void Batch_actions_with_nothing_ticked_change_nothing()
    {
        string Zhuang() => site.Sql("select count(*), sum(shen_he), sum(tui_jian) from zu_fang; select count(*), sum(yan_zheng_cheng_jiao), sum(tui_jian) from er_shou_fang;"
            + "select count(*), sum(zhuang_tai), sum(tui_jian) from zf_tu_pian; select count(*), sum(zhuang_tai), sum(tui_jian) from yong_hu; select count(*) from liu_yan;");
        site.Sql("insert into zu_fang(biao_ti) values('x'); insert into er_shou_fang(shi_fou_cheng_jiao) values(1); insert into zf_tu_pian(wen_jian_ming) values('x.jpg');"
            + "insert into yong_hu(yong_hu_lei_xing) values(1); insert into liu_yan(fen_lei) values(2);");
        string qian = Zhuang();
        foreach (var p in new[] { Zf, Esf, Tp, Gr })
        {
            var c = Admin(p);
            foreach (var a in new[] { "shang_chu", "yan_zheng", "qu_xiao_yan_zheng", "tui_jian", "qu_xiao_tui_jian" })
                Assert.Contains("0条信息", Batch(c, p, a));
        }
        Assert.Contains("成功删除0条信息", Batch(Admin(Dh), Dh, "shang_chu"));
        Assert.Equal(qian, Zhuang());
    }
}
