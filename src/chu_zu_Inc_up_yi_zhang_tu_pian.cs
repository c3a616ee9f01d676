/*
 * An ASP.NET page that takes one uploaded image and stores it under a date-based folder beneath
 * the site root. Each load first sets the list-folder path and passes it, with 1 and 4, to a base
 * helper. On click, the file must pass both a content-type check and an extension check before a
 * timestamp name is built. That name and the query-string id are appended to a per-key text list.
 * The image is then saved and shown as a linked thumbnail.
 */
using System;

public class chu_zu_Inc_up_yi_zhang_tu_pian : PublicClass, System.Web.SessionState.IRequiresSessionState
{  
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.FileUpload FileUpload1;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.HtmlControls.HtmlForm form2;

    /// <summary>
    /// Reads and writes the text list in the folder held by
    /// bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();  
    private string pageStr = string.Empty;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

   /// <summary>
   /// Reset on every Page_Load, so its value is always set before Button1_Click uses it.
   /// </summary>
   private string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;
    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get
        {
            return this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;
        }
        set
        {
            this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value;
        }
    }



    protected void Page_Load(object sender, EventArgs e)
    {
        this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\yong_hu\\fa_bu_chu_zu\\up\\gif_ming\\";

        // Runs on postbacks too, so it is called again just before each upload is handled.
        base.shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);    
    }


   
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (this.FileUpload1.HasFile)
        {
            string t = this.FileUpload1.PostedFile.ContentType;// 获取图片的格式
            switch (t)
            {
                case "image/bmp":
                case "image/gif":
                // Only these content types reach the save; any other type falls to the
                // default branch.
                case "image/pjpeg":
                case "image/jpeg":
                    {
                        string fileName = this.FileUpload1.PostedFile.FileName;
                        DateTime dt = DateTime.Now;
                        // May be null; the string concatenations below then add nothing after the
                        // "*".
                        string the_id = base.Request.QueryString["id"];

                        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                        string s = file.Name;
                        string[] tu_pian_ming_hou_zui = s.Split('.');
                        // Takes the text after the last dot, so "a.b.jpg" gives "jpg", while
                        // "photo" has no dot, yields one part and is rejected.
                        if (tu_pian_ming_hou_zui.Length < 2 || !shi_tu_pian_hou_zui(tu_pian_ming_hou_zui[tu_pian_ming_hou_zui.Length - 1]))
                        {
                            this.Label1.Text = "文件类型不符";
                            return;
                        }
                        // If the culture prints the time as "yyyy-MM-dd HH:mm:ss", stripping
                        // dashes, spaces and colons leaves 14 digits, so "x.JPG" becomes digits +
                        // ".JPG" with the suffix's case kept. Two uploads in the same second get
                        // the same name.
                        string tu_pian_ming = dt.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + "." + tu_pian_ming_hou_zui[tu_pian_ming_hou_zui.Length - 1];

                       // The base call's result names the list file, giving each key its own list.
                       string wen_jian_ming = base.set_or_get_ip_admin("", "get") +".txt";
                        string yuan_wen_jian_nei_rong = fo.readOneFile(this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, wen_jian_ming);
                     
                        string wen_jian_nei_rong = "";

                        wen_jian_nei_rong = tu_pian_ming + "*" + the_id;

                        // Content of 8 characters or fewer is dropped and replaced by the new
                        // entry alone. Longer content keeps its entries, comma-separated as
                        // "name*id".
                        if (yuan_wen_jian_nei_rong.Length > 8)
                        {
                            wen_jian_nei_rong = yuan_wen_jian_nei_rong + "," + tu_pian_ming + "*" + the_id;
                        }

                        // The list is written before the save, so the entry stays even if the file
                        // already exists or SaveAs fails.
                        fo.writeOneFile(this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, wen_jian_ming, wen_jian_nei_rong);

                        string ru_ku_gif_lu_jing = "\\zf\\tu_pian" + base.shi_jian_mu_lu(dt.ToString()).Replace("/", "\\\\");
                        string gif_lu_jing = Server.MapPath("~") + ru_ku_gif_lu_jing;
                        if (!System.IO.Directory.Exists(gif_lu_jing))
                            System.IO.Directory.CreateDirectory(gif_lu_jing);
                        string gif_quan_lu_jing = gif_lu_jing + tu_pian_ming;
                        if (!System.IO.File.Exists(gif_quan_lu_jing))
                        {
                            try
                            {
                                this.FileUpload1.SaveAs(gif_quan_lu_jing);

                                this.Label1.Text = "<a href=\"../../../.." + ru_ku_gif_lu_jing.Replace("\\\\", "/") + tu_pian_ming + "\" target=\"_blank\"><img src=\"../../.." + ru_ku_gif_lu_jing.Replace("\\\\", "/") + tu_pian_ming + "\" border=\"0\" height=\"80\" width=\"160\"></a>";
                                // Hiding both controls allows one upload per page view.
                                this.Button1.Visible = false;
                                this.FileUpload1.Visible = false;
                            }
                            catch (Exception ex)
                            {
                                this.Label1.Text = "上传失败," + ex.Message;
                            }


                        }
                        else
                        {
                            this.Label1.Text = "文件已经存在";
                            return;
                        }
                    }
                    break;
                default:
                    this.Label1.Text = "文件类型不符";
                    break;
            }
        }
    }

    /// <summary>
    /// Lowercases before comparing, so "JPG" passes; only these five suffixes are accepted.
    /// </summary>
    private static bool shi_tu_pian_hou_zui(string hou_zui)
    {
        switch (hou_zui.ToLowerInvariant())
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
