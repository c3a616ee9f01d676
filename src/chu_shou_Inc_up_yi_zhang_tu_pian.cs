/*
 * Handles an image upload from a page and keeps a record of each upload in a text file. Page_Load
 * runs before the button's click handler on a postback, so it sets the record directory that the
 * handler later reads. It also passes that directory, with 1 and 4, to an inherited method. The
 * click handler checks the posted image's content type and extension and gives it a name built
 * from the current time. It appends that name and the query-string id to the record file, saves
 * the image under a time-based folder below the site root, and shows a linked thumbnail.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;

public class chu_shou_Inc_up_yi_zhang_tu_pian : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    protected Label Label1;
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form2;

    private FileOper fo = new FileOper();
    private string pageStr = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The click handler and the inherited cleanup call both read this property, so it must be
        // set here first.
        bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\yong_hu\\xiu_gai_chu_shou\\up\\gif_ming\\";
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            String fileContentType = FileUpload1.PostedFile.ContentType;
            if (fileContentType == "image/bmp" || fileContentType == "image/gif" || fileContentType == "image/pjpeg" || fileContentType == "image/jpeg")
            {
                string wen_jian_nei_rong = "";
                string fileName;
                DateTime now = System.DateTime.Now;
                string id = Request.QueryString["id"];
                fileName = FileUpload1.PostedFile.FileName;
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                string G_WenJianMing = file.Name;
                string[] tu_pian_ming_hou_zui = G_WenJianMing.Split('.');
                // A file name without a dot splits into a single element and is rejected, as is
                // any extension outside the allowed list.
                if (tu_pian_ming_hou_zui.Length < 2 || !shi_tu_pian_kuo_zhan_ming(tu_pian_ming_hou_zui[tu_pian_ming_hou_zui.Length - 1]))
                {
                    Label1.Text = "文件类型不符";
                    return;
                }
                // Removing hyphens, spaces and colons from the current time leaves a name with
                // only one-second resolution. Two uploads with the same extension in the same
                // second get the same name, and the second one hits the "already exists" branch.
                string wen_jian_ming = now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + "." + tu_pian_ming_hou_zui[tu_pian_ming_hou_zui.Length - 1];//文件名
                string wanzheng_wen_jian_ming = set_or_get_ip_admin("", "get") + ".txt";
                string yuan_wen_jian_nei_rong = fo.readOneFile(bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, wanzheng_wen_jian_ming);
                wen_jian_nei_rong = "";
                wen_jian_nei_rong = wen_jian_ming + "*" + id;
                // If the stored text is 8 characters or shorter, it is replaced by the new entry
                // alone. Longer text gets the entry appended after a comma. An empty file, for
                // example, ends up holding just "name*id".
                if (yuan_wen_jian_nei_rong.Length > 8)
                {
                    wen_jian_nei_rong = yuan_wen_jian_nei_rong + "," + wen_jian_ming + "*" + id;
                }
                fo.writeOneFile(bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, wanzheng_wen_jian_ming, wen_jian_nei_rong);

                string luJing = "\\esf\\tu_pian" + shi_jian_mu_lu(now.ToString()).Replace("/", "\\\\");

                #region
                //创建目录
                string gif_lu_jing = Server.MapPath("~") + luJing;
                if (!(System.IO.Directory.Exists(gif_lu_jing)))
                {
                    System.IO.Directory.CreateDirectory(gif_lu_jing);
                }
                string saveName = gif_lu_jing + wen_jian_ming;
                #endregion
                if (!System.IO.File.Exists(saveName))
                {
                    try
                    {
                        FileUpload1.SaveAs(saveName);
                        Label1.Text = "<a href=\"../../../.." + luJing.Replace("\\\\", "/") + wen_jian_ming + "\" target=\"_blank\"><img src=\"../../.." + luJing.Replace("\\\\", "/") + wen_jian_ming + "\" border=\"0\" height=\"80\" width=\"160\"></a>";
                        // After a successful save, the upload controls are hidden so the rendered
                        // page shows only the thumbnail.
                        Button1.Visible = false;
                        FileUpload1.Visible = false;
                    }
                    catch (Exception o1)
                    {
                        Label1.Text = "上传失败," + o1.Message;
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
                Label1.Text = "文件类型不符";
            }
        }
    }
    /// <summary>
    /// The extension is lowercased first, so the match ignores case. For example, "JPG" becomes
    /// "jpg" and returns true.
    /// </summary>
    private static bool shi_tu_pian_kuo_zhan_ming(string kuo_zhan_ming)
    {
        switch (kuo_zhan_ming.ToLowerInvariant())
        {
            case "bmp":
            case "gif":
            case "jpg":
            case "jpeg":
            case "jpe":
            case "jfif":
                return true;
            default:
                return false;
        }
    }
    #region
    /// <summary>
    /// This holds the relative record directory, which is passed to FileOper for both reading and
    /// writing.
    /// </summary>
    private string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;

    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get { return _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing; }
        set { _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value; }
    }
    #endregion
}
