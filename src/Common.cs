using System;
using System.IO;
using System.Web;

/// <summary>
/// 错误日志：每条错误追加一行到网站根目录下的 cuo_wu_ri_zhi.txt
/// </summary>
public static class Common
{
    public static void WriteError(string lei_bie, string xin_xi)
    {
        File.AppendAllText(HttpContext.Current.Server.MapPath("~") + "/cuo_wu_ri_zhi.txt",
            DateTime.Now + " " + lei_bie + " " + xin_xi + Environment.NewLine);
    }
}
