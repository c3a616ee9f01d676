using System;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// 验证码图片（/yan_zheng_ma.aspx）：随机四位小写字母或数字，存入 Session["yan_zheng_ma"]，画成图片
/// </summary>
public class yan_zheng_ma_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        const string zi_fu = "abcdefghjkmnpqrstuvwxyz23456789";
        Random sui_ji = new Random();
        string ma = "";
        for (int i = 0; i < 4; i++)
        {
            ma += zi_fu[sui_ji.Next(zi_fu.Length)];
        }
        Session["yan_zheng_ma"] = ma;
        using (Bitmap tu = new Bitmap(70, 24))
        using (Graphics g = Graphics.FromImage(tu))
        using (Font zi = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold))
        {
            g.Clear(Color.White);
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(Pens.Silver, sui_ji.Next(tu.Width), sui_ji.Next(tu.Height), sui_ji.Next(tu.Width), sui_ji.Next(tu.Height));
            }
            g.DrawString(ma, zi, Brushes.DarkBlue, 4, 2);
            Response.ContentType = "image/gif";
            tu.Save(Response.OutputStream, ImageFormat.Gif);
        }
        Response.End();
    }
}
