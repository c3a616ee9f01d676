using System;
using System.Globalization;
using System.Threading;

/// <summary>
/// 全站用 zh-CN，日期写成 yyyy-MM-dd HH:mm:ss（程序按“-”切日期：shi_jian_mu_lu 等）
/// </summary>
public class Global : System.Web.HttpApplication
{
    private static readonly CultureInfo wen_hua = chuang_jian_wen_hua();

    private static CultureInfo chuang_jian_wen_hua()
    {
        CultureInfo c = (CultureInfo)new CultureInfo("zh-CN").Clone();
        c.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        c.DateTimeFormat.LongTimePattern = "HH:mm:ss";
        c.DateTimeFormat.DateSeparator = "-";
        return c;
    }

    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        Thread.CurrentThread.CurrentCulture = wen_hua;
        Thread.CurrentThread.CurrentUICulture = wen_hua;
    }
}
