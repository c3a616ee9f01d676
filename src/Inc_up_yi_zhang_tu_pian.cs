/*
 * Handles an image upload for the current user. Page_Load sets the folder for name files and calls
 * an inherited routine with that folder. Button1_Click checks the posted content type and
 * extension, then saves the image under the user's id, records the saved name in a text file named
 * after the id, and updates that user's row. Results are shown through Label1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Inc_up_yi_zhang_tu_pian : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = String.Empty;
    private string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;

    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get { return _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing; }
        set { _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // This is set on every request, so it is already in place when Button1_Click runs after
        // Page_Load.
        bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = @"\yong_hu\qi_ta\tou_xiang_xiu_gai\up\gif_ming\";
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            string type = FileUpload1.PostedFile.ContentType;
            // Both this content type and the extension check below must pass.
            if (type == "image/bmp" || type == "image/gif" || type == "image/pjpeg" || type == "image/jpeg")
            {
                string oldpath = FileUpload1.PostedFile.FileName;
                string id = set_or_get_ip_admin("", "get");
                System.IO.FileInfo f = new System.IO.FileInfo(oldpath);
                string MyFile = f.Name;
                // Takes the text after the last dot, e.g. "a.b.JPG" gives "JPG". A name with no
                // dot yields the whole name, which IsImageExtension rejects unless it equals a
                // listed word.
                string ext = MyFile.Split('.')[MyFile.Split('.').Length - 1];
                if (!IsImageExtension(ext))
                {
                    Label1.Text = "文件类型不符";
                    return;
                }
                // E.g. id "17" and ext "jpg" give "17.jpg".
                string newpath = id + "." + ext;
                FileDel(@"\yong_hu\tou_xiang\" + newpath);

                string txt_file_name = id + ".txt";
                // This name file is written before the save, so it is written even if the save
                // fails or the file already exists.
                fo.writeOneFile(bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, txt_file_name, newpath);

                string fn = Server.MapPath("~") + @"\yong_hu\tou_xiang\" + newpath;
                if (!System.IO.File.Exists(fn))
                {
                    try
                    {
                        FileUpload1.SaveAs(fn);
                        string sql5;
                        // Single quotes in newpath are doubled; id is inserted as returned.
                        sql5 = "update [yong_hu] set tou_xiang = '" + newpath.Replace("'", "''") + "' where id = " + id;
                        yong_hu.OleDbHelper5.ExecuteCmd(sql5);
                        yong_hu.OleDbHelper5.Close();

                        // Hides the upload controls after success.
                        Label1.Visible = true;
                        FileUpload1.Visible = false;
                        Button1.Visible = false;

                        Label1.Text = "文件上传成功";
                    }
                    catch (Exception ex)
                    {
                        Label1.Text = "上传失败," + ex.Message;
                    }
                }
                else
                {
                    Label1.Text = "文件已经存在";
                }
            }
            else
            {
                Label1.Text = "文件类型不符";
            }
        }

    }

    private static bool IsImageExtension(string ext)
    {
        // The comparison ignores case, so "JPG" passes.
        switch (ext.ToLowerInvariant())
        {
            case "bmp":
            case "gif":
            case "jpg":
            case "jpeg":
            case "jpe":
                return true;
            default:
                return false;
        }
    }
}
