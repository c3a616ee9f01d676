using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;

namespace apackage.package.onestr
{
    /// <summary>
    /// 首页房价走势曲线图
    /// </summary>
    public class Info
    {
        /// <summary>
        /// 画曲线图，存为网站根目录下的 url
        /// </summary>
        /// <param name="fang_jia_1">各月房价（标在点上）</param>
        /// <param name="fang_jia_2">各月房价减去最低价（点的高度）</param>
        /// <param name="yue_fen">各月名称（横轴）</param>
        /// <param name="jing_dian">纵轴刻度，自上而下</param>
        /// <param name="url">图片的相对路径</param>
        /// <param name="jian_ju_chi">相邻刻度相差的房价</param>
        public void CreateImage(string[] fang_jia_1, string[] fang_jia_2, string[] yue_fen, string[] jing_dian, string url, int jian_ju_chi)
        {
            int kuan = 360, gao = 200, zuo = 50, shang = 15, xia = 25;
            int ge_gao = (gao - shang - xia) / (jing_dian.Length - 1);//每格高
            int ge_kuan = (kuan - zuo - 20) / yue_fen.Length;//每格宽
            int di_bian = shang + ge_gao * (jing_dian.Length - 1);//横轴的位置
            using (Bitmap tu = new Bitmap(kuan, gao))
            using (Graphics g = Graphics.FromImage(tu))
            using (Font zi = new Font(FontFamily.GenericSansSerif, 8))
            {
                g.Clear(Color.White);
                for (int i = 0; i < jing_dian.Length; i++)
                {
                    int y = shang + ge_gao * i;
                    g.DrawLine(Pens.LightGray, zuo, y, kuan - 10, y);
                    g.DrawString(jing_dian[i], zi, Brushes.Black, 2, y - 6);
                }
                g.DrawLine(Pens.Black, zuo, shang, zuo, di_bian);
                Point qian = Point.Empty;
                for (int i = 0; i < yue_fen.Length; i++)
                {
                    int x = zuo + ge_kuan * i + ge_kuan / 2;
                    g.DrawString(yue_fen[i] ?? "", zi, Brushes.Black, x - 10, di_bian + 5);
                    if (fang_jia_2[i] == null)
                    {
                        continue;
                    }
                    int y = di_bian;
                    if (jian_ju_chi != 0)
                    {
                        y = di_bian - Convert.ToInt32(fang_jia_2[i]) * ge_gao / jian_ju_chi;
                    }
                    Point dian = new Point(x, y);
                    if (qian != Point.Empty)
                    {
                        g.DrawLine(Pens.Red, qian, dian);
                    }
                    g.FillEllipse(Brushes.Red, x - 3, y - 3, 6, 6);
                    g.DrawString(fang_jia_1[i], zi, Brushes.Blue, x - 12, y - 16);
                    qian = dian;
                }
                // 经文件流保存：按文件名保存 GIF 时 libgdiplus 建的文件只有属主可读，网站服务器读不到
                using (System.IO.FileStream liu = System.IO.File.Create(HttpContext.Current.Server.MapPath("~") + "/" + url.Replace('\\', '/')))
                {
                    tu.Save(liu, ImageFormat.Gif);
                }
            }
        }
    }
}
