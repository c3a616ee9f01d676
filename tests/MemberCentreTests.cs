namespace Site.Tests;

/// <summary>
/// The member centre: the registration checks (/zhu_ce/yan_zheng.aspx), the login box script, the member
/// home, profile, certification uploads, VIP application, feedback and the shop's advanced settings.
/// </summary>
[Collection("site")]
public class MemberCentreTests(SiteFixture site)
{
    private const string Check = "/zhu_ce/yan_zheng.aspx";
    private static readonly byte[] Wen_jian = "hello"u8.ToArray();

    [Fact]
    public void Registration_checks_say_whether_a_name_mail_or_mobile_is_free_and_whether_the_captcha_is_right()
    {
        site.NewMember("zc_jian_cha");
        var c = site.Client();
        Assert.Contains("此用户名已经被注册", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_yong_hu_ming"), ("zhi", "ZC_jian_cha")));
        Assert.Equal("此用户名可以注册", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_yong_hu_ming"), ("zhi", "zc_jian")));
        Assert.Contains("此邮箱已被注册", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_Email"), ("zhi", "zc_jian_cha@example.com")));
        Assert.Equal("此邮箱可以注册", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_Email"), ("zhi", "zc_xin@example.com")));
        string shou_ji = site.Sql("select shou_ji from yong_hu where yong_hu_ming = 'zc_jian_cha'");
        Assert.Contains("此手机号码已被注册", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_shou_ji"), ("zhi", shou_ji)));
        string code = c.Captcha();
        Assert.Equal("验证码输入正确", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_yan_zheng_ma"), ("zhi", code.ToUpper())));
        Assert.Contains("请输入正确的验证码", c.Post(Check, ("xing_wei", "yan_zheng"), ("w", "yan_zheng_yan_zheng_ma"), ("zhi", code + "x")));
    }

    [Fact]
    public void Registration_lists_the_towns_of_a_county_the_stations_of_a_line_and_finds_a_recipient()
    {
        string xian = site.Sql("insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('测试县',0); select last_insert_rowid();");
        string zhen = site.Sql($"insert into qu_yu(qu_yu_ming,shang_ji_qu_yu_id) values('东镇',{xian}); select last_insert_rowid();");
        string xian_lu = site.Sql("insert into di_tie(qu_yu_ming,shang_ji_qu_yu_id) values('九号线',0); select last_insert_rowid();");
        string zhan = site.Sql($"insert into di_tie(qu_yu_ming,shang_ji_qu_yu_id) values('南站',{xian_lu}); select last_insert_rowid();");
        site.NewMember("zc_shou_jian");
        var c = site.Client();
        Assert.Contains($"<option value=\"{zhen}\">东镇</option>", c.Post(Check, ("xing_wei", "huo_qu"), ("w", "huo_qu_zhen_id_cai_dan"), ("zhi", xian)));
        Assert.Contains($"<option value=\"{zhan}\">南站</option>", c.Post(Check, ("xing_wei", "huo_qu"), ("w", "huo_qu_zhan_tai_cai_dan"), ("zhi", xian_lu)));
        Assert.Contains("zc_shou_jian名 手机号码：", c.Post(Check, ("xing_wei", "huo_qu"), ("w", "huo_qu_shou_jian_ren_xing_ming_cha_xun_jie_guo"), ("zhi", "zc_shou_jian")));
        Assert.Contains("没有找到", c.Post(Check, ("xing_wei", "huo_qu"), ("w", "huo_qu_shou_jian_ren_xing_ming_cha_xun_jie_guo"), ("zhi", "无此姓名")));
    }

    [Fact]
    public void The_login_box_script_writes_the_login_form_for_a_visitor_and_the_member_once_logged_in()
    {
        string box = site.Client().Get("/deng_lu/zhuang_tai.aspx?xing_shi=1");
        Assert.StartsWith("document.write(", box);
        Assert.Contains("action=\\\"/deng_lu/?xing_wei=ti_jiao\\\"", box);
        Assert.Contains("name=\\\"yan_zheng_ma\\\"", box);
        Assert.Contains("/yan_zheng_ma.aspx", box);
        string id = site.NewMember("dlk_hui_yuan", 2);
        var c = site.Member("dlk_hui_yuan");
        box = c.Get("/deng_lu/zhuang_tai.aspx?xing_shi=1");
        Assert.Contains("dlk_hui_yuan", box);
        Assert.Contains("dp/?id=" + id, box);
        Assert.Contains("欢迎 dlk 登陆", c.Get("/deng_lu/zhuang_tai.aspx?xing_shi=2"));
        Assert.Contains("/yong_hu/qi_ta/qi_ta/shou_chang_fang_yuan/?xing_wei=ti_jiao", c.Get("/deng_lu/zhuang_tai.aspx?xing_shi=3"));
    }

    [Fact]
    public void The_member_home_shows_the_member_menu_and_quotas_and_sends_a_visitor_to_the_login_page()
    {
        site.NewMember("sy_jjr", 2);
        string page = site.Member("sy_jjr").Get("/yong_hu/");
        Assert.Contains("<strong>中心首页</strong></a>", page);
        Assert.Contains("href=\"/yong_hu/qi_ta/zi_liao_xiu_gai/\">资料修改</a>", page);
        Assert.Contains("sy_jjr名", page);
        Assert.Contains("未开通VIP", page);
        Assert.Contains("您可以发布出售房源: <strong><font color=\"red\">" + site.Sql("select fa_bu_chu_shou from jing_ji_ren where id = 1") + "</font>", page);
        page = site.Client().Get("/yong_hu/");
        Assert.Contains("没有此用户名", page);
        Assert.Contains("URL=../../../deng_lu/", page);
    }

    [Fact]
    public void The_profile_form_is_filled_from_yong_hu_and_saved_and_a_short_resume_is_refused()
    {
        string id = site.NewMember("zl_xiu_gai", 2);
        var c = site.Member("zl_xiu_gai");
        const string url = "/yong_hu/qi_ta/zi_liao_xiu_gai/";
        Assert.Contains("name=\"xing_ming\" value=\"zl_xiu_gai名\"", c.Get(url));
        c.From(url);
        Assert.Contains("简历内容不能少于50个字符", c.Post(url + "?xing_wei=xiu_gai", ("xing_ming", "李四"), ("Content", "太短")));
        string jian_li = string.Concat(Enumerable.Repeat("十年房产经纪从业经验", 6));
        Assert.Contains("您的资料已修改", c.Post(url + "?xing_wei=xiu_gai", ("xing_ming", "李四"), ("xing_bie", "女"), ("xue_li", "硕士"), ("qq", "10086"), ("cheng_xing", "1"), ("Content", jian_li)));
        Assert.Equal("李四|女|硕士|10086|1|" + jian_li, site.Sql($"select xing_ming,xing_bie,xue_li,qq,cheng_xing,jian_li from yong_hu where id = {id}"));
        string page = c.Get(url);
        Assert.Contains("<option value=\"女\" selected=\"selected\">", page);
        Assert.Contains("<option value=\"1\" selected=\"selected\">是</option>", page);
    }

    [Fact]
    public void Certification_uploads_save_the_scans_and_avatar_and_refuse_a_wrong_file_type()
    {
        string id = site.NewMember("rz_ren_zheng", 2);
        var c = site.Member("rz_ren_zheng");
        const string sfz = "/yong_hu/qi_ta/ren_zheng_guan_li/up_shen_fen_zheng/up_shen_fen_zheng.aspx";
        const string zs = "/yong_hu/qi_ta/ren_zheng_guan_li/up_zheng_shu/up_zheng_shu.aspx";
        const string tx = "/yong_hu/qi_ta/tou_xiang_xiu_gai/up/up_yi_zhang_tu_pian.aspx";
        const string url = "/yong_hu/qi_ta/ren_zheng_guan_li/";
        Assert.Equal("文件类型不符", c.Upload(sfz, "Button1", "a.txt", "text/plain", Wen_jian));
        Assert.Equal("文件类型不符", c.Upload(tx, "Button1", "a.txt", "text/plain", Wen_jian));
        Assert.Equal("文件上传成功", c.Upload(sfz, "Button1", "a.jpg", "image/jpeg", Wen_jian));
        Assert.Equal("文件上传成功", c.Upload(zs, "Button1", "b.jpg", "image/jpeg", Wen_jian));
        Assert.Equal("文件上传成功", c.Upload(tx, "Button1", "c.jpg", "image/jpeg", Wen_jian));
        Assert.Equal($"{id}.jpg|1|{id}.jpg|1|{id}.jpg", site.Sql($"select sfz_tu_pian,sfz_tu_pian_shen_he,zheng_shu_tp,zheng_shu_tp_shen_he,tou_xiang from yong_hu where id = {id}"));
        foreach (var d in new[] { "shen_fen_zheng", "zheng_shu", "tou_xiang" })
            Assert.True(File.Exists(Path.Combine(site.SiteDir, "yong_hu", d, id + ".jpg")), d);
        string page = c.Get(url);
        Assert.Contains("<strong>头像修改</strong>", page);
        Assert.Contains($"yong_hu/shen_fen_zheng/{id}.jpg", page);
        Assert.Contains("等待审核", page);
        // saving the avatar (xiu_gai) takes the name the avatar upload recorded
        site.Sql($"update yong_hu set tou_xiang = '' where id = {id}");
        c.From(url);
        Assert.Contains("您的资料已修改", c.Post(url + "?xing_wei=xiu_gai"));
        Assert.Equal(id + ".jpg", site.Sql($"select tou_xiang from yong_hu where id = {id}"));
        site.NewMember("rz_wu_tou_xiang", 2);
        var c2 = site.Member("rz_wu_tou_xiang");
        c2.From(url);
        Assert.Contains("请选择头像", c2.Post(url + "?xing_wei=xiu_gai"));
    }

    [Fact]
    public void The_vip_application_is_stored_once_and_a_short_reason_is_refused()
    {
        string id = site.NewMember("vip_shen_qing", 2);
        var c = site.Member("vip_shen_qing");
        const string url = "/yong_hu/qi_ta/shen_qing_vip/";
        Assert.Contains("name=\"nei_rong\"", c.Get(url));
        c.From(url);
        Assert.Contains("申请理由不能少于20个字符", c.Post(url, ("xing_wei", "ti_jiao"), ("gong_si", "甲公司"), ("dian_hua", "123"), ("xing_ming", "甲"), ("nei_rong", "短")));
        string li_you = "本人从事房产经纪工作多年，希望开通VIP会员服务";
        Assert.Contains("您的留言发布成功", c.Post(url, ("xing_wei", "ti_jiao"), ("gong_si", "甲公司"), ("dian_hua", "123"), ("xing_ming", "甲"), ("nei_rong", li_you)));
        Assert.Contains("你已经提交过申请", c.Post(url, ("xing_wei", "ti_jiao"), ("gong_si", "甲公司"), ("dian_hua", "123"), ("xing_ming", "甲"), ("nei_rong", li_you)));
        Assert.Equal("甲|甲公司|123|" + li_you, site.Sql($"select xing_ming,gong_si,dian_hua,nei_rong from liu_yan where liu_yan_zhe_id = {id}"));
    }

    [Fact]
    public void Feedback_is_posted_from_the_contracts_page_and_listed_there()
    {
        string id = site.NewMember("ht_fan_kui", 1);
        var c = site.Member("ht_fan_kui");
        const string url = "/yong_hu/he_tong_cai_wu/";
        c.From(url);
        Assert.Contains("留言内容不能少于10个字符", c.Post(url + "?xing_wei=fa_bu", ("fen_lei", "1"), ("Content", "短")));
        Assert.Contains("您的留言发布成功", c.Post(url + "?xing_wei=fa_bu", ("fen_lei", "1"), ("Content", "合同的发票什么时候可以寄出？")));
        Assert.Equal("1|合同的发票什么时候可以寄出？", site.Sql($"select fen_lei,nei_rong from liu_yan where liu_yan_zhe_id = {id}"));
        string page = c.Get(url);
        Assert.Contains("合同的发票什么时候可以寄出？", page);
        Assert.Contains("<strong>站内短信</strong>", page);
    }

    [Fact]
    public void Shop_settings_save_the_name_and_notice_and_the_banner_is_uploaded_and_removed()
    {
        string id = site.NewMember("dp_she_zhi", 2);
        var c = site.Member("dp_she_zhi");
        const string url = "/yong_hu/dp/gao_ji_she_zhi/";
        const string banner = "/yong_hu/dp/gao_ji_she_zhi/up_Banner/up_Banner.aspx";
        Assert.Contains("此功能只对VIP会员开放", c.Get(url));
        site.Sql($"update yong_hu set shi_fou_vip = 1 where id = {id}");
        c.From(url);
        Assert.Contains("发布成功", c.Post(url + "?xing_wei=fa_bu", ("dian_pu_ming", "好房小店"), ("Content", "周末看房请提前预约")));
        Assert.Equal("好房小店|周末看房请提前预约", site.Sql($"select dian_pu_ming,dian_pu_gong_gao from yong_hu where id = {id}"));
        Assert.Equal("文件类型不符", c.Upload(banner, "Button1", "a.txt", "text/plain", Wen_jian));
        Assert.Equal("文件上传成功", c.Upload(banner, "Button1", "b.jpg", "image/jpeg", Wen_jian));
        Assert.Equal(id + ".jpg", site.Sql($"select Banner from yong_hu where id = {id}"));
        Assert.True(File.Exists(Path.Combine(site.SiteDir, "yong_hu", "Banner", id + ".jpg")));
        string page = c.Get(url);
        Assert.Contains("value=\"好房小店\"", page);
        Assert.Contains($"yong_hu/Banner/{id}.jpg", page);
        c.Upload(banner, "shang_chu_tu_pian", null, null, null);
        Assert.Equal("", site.Sql($"select Banner from yong_hu where id = {id}"));
    }
}
