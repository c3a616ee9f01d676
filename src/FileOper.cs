using System.IO;
using System.Text;
using System.Web;

namespace CBF.Common
{
    /// <summary>
    /// 操作文本类：读写网站根目录下的文件（文件夹以反斜杠写，""、"\" 都是根目录）
    /// </summary>
    public class FileOper
    {
        private static string lu_jing(string wen_jian_jia, string wen_jian_ming)
        {
            string gen = HttpContext.Current.Server.MapPath("~");
            return Path.Combine(gen, (wen_jian_jia + "/" + wen_jian_ming).Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// 读取一个文件，没有文件时返回“没有读取到数据”
        /// </summary>
        public string readOneFile(string wen_jian_jia, string wen_jian_ming)
        {
            string s = lu_jing(wen_jian_jia, wen_jian_ming);
            if (!File.Exists(s))
            {
                return "没有读取到数据";
            }
            return File.ReadAllText(s, Encoding.UTF8);
        }

        /// <summary>
        /// 写入一个文件，没有文件夹时新建
        /// </summary>
        public void writeOneFile(string wen_jian_jia, string wen_jian_ming, string nei_rong)
        {
            string s = lu_jing(wen_jian_jia, wen_jian_ming);
            Directory.CreateDirectory(Path.GetDirectoryName(s));
            File.WriteAllText(s, nei_rong, new UTF8Encoding(false));
        }
    }
}
