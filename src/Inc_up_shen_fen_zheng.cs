/*
 * Handles an image upload tied to the current user. Page_Load sets a folder path and passes it,
 * with 1 and 4, to shan_chu_zhi_ding_shi_jian_qian_de_wen_jian. Button1_Click then checks the
 * posted file's content type and extension, names the file after the id from set_or_get_ip_admin,
 * records that name in a per-user .txt file through fo, saves the image and updates the user's
 * yong_hu row. ASP.NET runs Page_Load before the click handler, so the path is always set before
 * the .txt write.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public class Inc_up_shen_fen_zheng : PublicClass
{
    protected Label Label1;
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form2;

    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private String pageStr = String.Empty;

    /// <summary>
    /// Backing field for the folder path; it is reset on every request in Page_Load.
    /// </summary>
    private string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;
    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get { return _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing; }
        set { _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\yong_hu\\qi_ta\\ren_zheng_guan_li\\up_shen_fen_zheng\\gif_ming\\";
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            string type = FileUpload1.PostedFile.ContentType;
            if (type == "image/bmp" || type == "image/gif" || type == "image/pjpeg" || type == "image/jpeg")
            {
                string UpImage = FileUpload1.PostedFile.FileName;

                // This value serves as both the saved file's base name and the id in the SQL
                // update.
                string userId = set_or_get_ip_admin("", "get");

                FileInfo foy = new FileInfo(UpImage);
                String fileEx = foy.Name;
                string[] fileNameParts = fileEx.Split('.');
                // Split always returns at least one element, so taking the last one is valid;
                // "Photo.JPG" gives "jpg", while a name with no dot yields a single part and is
                // rejected below.
                string ext = fileNameParts[fileNameParts.Length - 1].ToLowerInvariant();
                if (fileNameParts.Length < 2 || (ext != "bmp" && ext != "gif" && ext != "jpg" && ext != "jpeg"))
                {
                    Label1.Text = "文件类型不符";
                    return;
                }
                // Keeps the extension's original case: id 42 with "Photo.JPG" gives "42.JPG".
                string fileName = userId + "." + fileNameParts[fileNameParts.Length - 1];
                PublicClass.FileDel("\\yong_hu\\shen_fen_zheng\\" + fileName);
                String txtFileName = userId + ".txt";
                // The name record is written before the save, so it exists even when the save is
                // skipped or fails.
                fo.writeOneFile(bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, txtFileName, fileName);

                string FilePath = Server.MapPath("~") + "\\yong_hu\\shen_fen_zheng\\" + fileName;
                if (!File.Exists(FilePath))
                {
                    try
                    {
                        FileUpload1.SaveAs(FilePath);

                        // OLE DB binds parameters by position, so the array order must match the
                        // SQL order.
                        string sql = "update [yong_hu] set sfz_tu_pian = @sfz_tu_pian,sfz_tu_pian_shen_he = '1' where id = @id";
                        OleDbParameter[] parameters = {
                                new OleDbParameter("@sfz_tu_pian", fileName),
                                new OleDbParameter("@id", userId),
                            };
                        yong_hu.OleDbHelper5.ExecuteCmd(sql, parameters);
                        yong_hu.OleDbHelper5.Close();


                        // Hiding the upload controls prevents a second submit from the same page.
                        Label1.Visible = true;
                        FileUpload1.Visible = false;
                        Button1.Visible = false;
                        Label1.Text = "文件上传成功";
                    }
                    catch (Exception ee)
                    {
                        // Covers both the save and the update; if the update throws, the saved
                        // file stays on disk.
                        Label1.Text = "上传失败," + ee.Message;
                    }
                }
                else
                {
                    Label1.Text = "文件已经存在";
                    return;
                }
            }
            else
            {
                // Both the content type and the extension must match.
                Label1.Text = "文件类型不符";
            }


        }
    }
}
