using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Site.Tests;

/// <summary>
/// A temporary copy of site/ with a fresh database, served by start.sh (FastCGI server behind nginx)
/// on free loopback ports; stopped at the end.
/// </summary>
public sealed class SiteFixture : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "site-tests-" + Guid.NewGuid().ToString("N"));
    public string SiteDir => Path.Combine(Root, "site");
    public string Db => Path.Combine(SiteDir, "App_Data", "site.db");
    public readonly int Port = FreePort();
    public readonly int SmtpPort = FreePort();
    private static int nextIp = 10;
    private readonly string top;

    public SiteFixture()
    {
        top = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(top, "start.sh"))) top = Path.GetDirectoryName(top);
        CopyDir(Path.Combine(top, "site"), SiteDir);
        if (File.Exists(Db)) File.Delete(Db);
        // the tests' own page: shows the captcha the session holds
        File.WriteAllText(Path.Combine(SiteDir, "ce_shi_yan_zheng_ma.aspx"), "<%@ Page Language=\"C#\" EnableSessionState=\"true\" %><%= Session[\"yan_zheng_ma\"] %>");
        Run("bash", Path.Combine(top, "start.sh"));
        using var c = Client();
        for (int i = 0; i < 120; i++)
        {
            try { if (c.GetAsync("/admin/deng_lu.aspx").Result.StatusCode == HttpStatusCode.OK) return; } catch { }
            Thread.Sleep(500);
        }
        throw new Exception("site did not start: " + File.ReadAllText(Path.Combine(Root, "run", "fcgi.log")));
    }

    private void Run(string file, string args)
    {
        var p = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true };
        p.Environment["SITE_DIR"] = SiteDir;
        p.Environment["RUN_DIR"] = Path.Combine(Root, "run");
        p.Environment["PORT"] = Port.ToString();
        p.Environment["FCGI_PORT"] = FreePort().ToString();
        p.Environment["SMTP_PORT"] = SmtpPort.ToString();
        using var proc = Process.Start(p);
        proc.WaitForExit();
        if (proc.ExitCode != 0) throw new Exception(proc.StandardError.ReadToEnd());
    }

    /// <summary>A browser of its own: its own loopback address (the site keys logins by IP) and cookies.</summary>
    public HttpClient Client()
    {
        var ip = IPAddress.Parse("127.0.0." + Interlocked.Increment(ref nextIp));
        var handler = new SocketsHttpHandler
        {
            AllowAutoRedirect = true,
            CookieContainer = new CookieContainer(),
            ConnectCallback = async (ctx, ct) =>
            {
                var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                s.Bind(new IPEndPoint(ip, 0));
                await s.ConnectAsync(ctx.DnsEndPoint.Host, ctx.DnsEndPoint.Port, ct);
                return new NetworkStream(s, true);
            },
        };
        return new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1:" + Port), Timeout = TimeSpan.FromSeconds(120) };
    }

    /// <summary>Runs SQL on the site's database; returns the rows, a line each, columns split by '|'.</summary>
    public string Sql(string sql)
    {
        var p = new ProcessStartInfo("sqlite3", "-cmd \".timeout 10000\" \"" + Db + "\"")
        { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardInputEncoding = new UTF8Encoding(false) };
        using var proc = Process.Start(p);
        proc.StandardInput.Write(sql);
        proc.StandardInput.Close();
        string o = proc.StandardOutput.ReadToEnd();
        proc.WaitForExit();
        if (proc.ExitCode != 0) throw new Exception(proc.StandardError.ReadToEnd());
        return o.Trim();
    }

    public void Dispose()
    {
        try { Run("bash", Path.Combine(top, "start.sh") + " stop"); } catch { }
        try { Directory.Delete(Root, true); } catch { }
    }

    private static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>Shared steps of the tests.</summary>
public static class Steps
{
    public static string Get(this HttpClient c, string url) => c.GetStringAsync(url).Result;

    public static string Post(this HttpClient c, string url, params (string, string)[] form)
        => c.PostAsync(url, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result.Content.ReadAsStringAsync().Result;

    /// <summary>Sends the page it posts from as the referrer, as a browser does (the code returns to it).</summary>
    public static HttpClient From(this HttpClient c, string page)
    {
        c.DefaultRequestHeaders.Referrer = new Uri(c.BaseAddress, page);
        return c;
    }

    /// <summary>Posts an upload page back as its form does (view state, the pressed button, the file if any); returns Label1's text.</summary>
    public static string Upload(this HttpClient c, string url, string button, string file, string type, byte[] data)
    {
        var form = new MultipartFormDataContent();
        foreach (Match m in Regex.Matches(c.Get(url), "name=\"(__[A-Z]+)\" id=\"__[A-Z]+\" value=\"([^\"]*)\""))
            form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
        form.Add(new StringContent("x"), button);
        if (file != null)
        {
            var f = new ByteArrayContent(data);
            f.Headers.ContentType = new MediaTypeHeaderValue(type);
            form.Add(f, "FileUpload1", file);
        }
        return Regex.Match(c.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result, "<span id=\"Label1\">(.*?)</span>").Groups[1].Value;
    }

    /// <summary>Loads the captcha image, as a form shows it, and reads the code it put in the session.</summary>
    public static string Captcha(this HttpClient c)
    {
        c.GetAsync("/yan_zheng_ma.aspx").Result.EnsureSuccessStatusCode();
        return c.Get("/ce_shi_yan_zheng_ma.aspx").Trim();
    }

    /// <summary>Adds a member (yong_hu_lei_xing 1 owner, 2 agent, 3 agency) and returns its id.</summary>
    public static string NewMember(this SiteFixture site, string name, int lei_xing = 2)
        => site.Sql($"insert into yong_hu(yong_hu_ming,mi_ma,yong_hu_lei_xing,xing_ming,shou_ji,Email) values('{name}','pw123',{lei_xing},'{name}名','139{Math.Abs(name.GetHashCode()) % 100000000:D8}','{name}@example.com'); select last_insert_rowid();");

    /// <summary>A browser logged in as the member with this user name (password pw123).</summary>
    public static HttpClient Member(this SiteFixture site, string name)
    {
        var c = site.Client();
        c.Post("/deng_lu/?xing_wei=ti_jiao", ("yan_zheng_ma", c.Captcha()), ("yong_hu_ming", name), ("mi_ma", "pw123"));
        return c;
    }

    /// <summary>A browser logged in as the site's admin.</summary>
    public static HttpClient Admin(this SiteFixture site)
    {
        var c = site.Client();
        c.Post("/admin/deng_lu.aspx?xing_wei=ti_jiao", ("yong_hu_ming", "admin"), ("mi_ma", "admin888"));
        return c;
    }
}
