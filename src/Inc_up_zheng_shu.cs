/*
 * Lets a signed-in user upload a certificate image and records it against their user row.
 * Page_Load sets the folder path for the per-user name file and passes it, with 1 and 4, to an
 * inherited method. Button1_Click checks the file, then writes the image name into that folder. It
 * then saves the image under the site root and updates the yong_hu table.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;

public class Inc_up_zheng_shu : PublicClass
{
    protected Label Label1;
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form2;

    /// <summary>
    /// Used only to write the per-user .txt file that records the stored image name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    #region 强类型属性
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    private string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;

    /// <summary>
    /// Relative folder for the .txt name files, reassigned on every page load.
    /// </summary>
    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get { return _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing; }
        set { _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

        bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\yong_hu\\qi_ta\\ren_zheng_guan_li\\up_zheng_shu\\gif_ming\\";

        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        //检查选择文件是否为空
        if (FileUpload1.HasFile)
        {
            // The content type is reported by the browser, so a JPEG may arrive as image/jpeg or
            // image/pjpeg.
            String type = FileUpload1.PostedFile.ContentType;
            //说明：type类型，不同的浏览器可能获取的不一样，如果上传的文件类型不对，那么重新确认改类型值
            //检查文件类型是否符合你的要求
            if (type == "image/bmp" || type == "image/gif" || type == "image/pjpeg" || type == "image/jpeg")
            {
                //如果上传的文件类型符合你的需求，那么执行的方法
                //检查是否已存在上传的文件，缺少的话进行上传

                string u = FileUpload1.PostedFile.FileName; //客户端的文件名（包含了路径）

                // This id names the stored image and its .txt file, and selects the database row.
                string userId = set_or_get_ip_admin("", "get");

                //基本属性：创建时间、修改时间、访问时间、文件大小、文件名称、路径等
                FileInfo fi = new FileInfo(u);

                String fileName = fi.Name;
                // Split always returns at least one element, so the index below is valid. For
                // example, "scan.JPG" gives ["scan","JPG"], the extension "jpg" passes, and the
                // stored name keeps "JPG". A name with no dot gives one element and is rejected.
                string[] kzm = fileName.Split('.');
                //扩展名也必须是图片类型
                string kuo_zhan_ming = kzm[kzm.Length - 1].ToLowerInvariant();
                if (kzm.Length < 2 || Array.IndexOf(new string[] { "bmp", "gif", "jpg", "jpeg" }, kuo_zhan_ming) < 0)
                {
                    Label1.Text = "文件类型不符";
                    return;
                }
                //记录文件扩展名用
                string tu_pian_wen_jian_ming = userId + "." + kzm[kzm.Length - 1];
                string txtFileName = userId + ".txt";
                // The existence check below runs after this call on the same relative path.
                PublicClass.FileDel("\\yong_hu\\zheng_shu\\" + tu_pian_wen_jian_ming);
                // This runs before the save, so the .txt file is written even when the save later
                // fails.
                fo.writeOneFile(bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, txtFileName, tu_pian_wen_jian_ming);


                string FilePath = Server.MapPath("~") + "\\yong_hu\\zheng_shu\\" + tu_pian_wen_jian_ming;//判断路径是否已存在该文件

                if (!File.Exists(FilePath))
                {
                    try
                    {
                        FileUpload1.SaveAs(FilePath);

                        // Single quotes in the image name are doubled for the SQL literal, and
                        // userId is inserted unquoted.
                        string strSelCmd = "update [yong_hu] " +
                                           "set zheng_shu_tp = '" + tu_pian_wen_jian_ming.Replace("'", "''") + "'" +
                                           ",zheng_shu_tp_shen_he = '1'" +
                                           " where id = " + userId;

                        yong_hu.OleDbHelper5.ExecuteCmd(strSelCmd);
                        yong_hu.OleDbHelper5.Close();
                        //成功后给、并实现实时输出



                        Label1.Visible = true;
                        // Hiding the upload controls stops a second submit from this rendered
                        // page.
                        FileUpload1.Visible = false;
                        Button1.Visible = false;
                        Label1.Text = "文件上传成功";

                    }
                    catch (Exception exp)
                    {
                        // This catches a failure from either the save or the database update.
                        Label1.Text = "上传失败," + exp.Message;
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
                //如果上传的文件类型不符合你的需求，那么进行的操作
                Label1.Text = "文件类型不符";
            }
        }

    }

}
