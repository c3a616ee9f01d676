/*
 * Lets a signed-in user upload a banner image and clear it again. On every request Page_Load sets
 * the folder for the text records and passes it to a base-class cleanup call. Button1_Click
 * filters by content type and extension, names the image after the user id, records that name in a
 * text file, saves the image and stores the name in the yong_hu table. shang_chu_tu_pian_Click
 * only blanks that column.
 */
using System;public
 partial 
  class Inc_up_Banner:PublicClass, System.Web.SessionState.IRequiresSessionState {
  protected System.Web.UI.WebControls.Label Label1;protected System.Web.UI.WebControls.FileUpload FileUpload1;
  
  
  
  protected System.Web.UI.WebControls.Button Button1;
  
  
  
  protected System.Web.UI.WebControls.Button shang_chu_tu_pian;
  
  
  
  protected System.Web.UI.HtmlControls.HtmlForm form2;
  
  
  
  protected new 
  System.Web.Profile.DefaultProfile Profile {get{return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));}}
  
  
  
  protected new 
  System.Web.HttpApplication ApplicationInstance {get{return this.Context.ApplicationInstance;}}
  /// <summary>
  /// The path is reset on every load, and ASP.NET runs Load before postback click handlers, so
  /// Button1_Click always sees it set.
  /// </summary>
  private 
  string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;public
  string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing {get{return this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;}set{this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value;}}protected 
  void Page_Load(System.Object
   src,
   System.EventArgs
   e)
  {this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\yong_hu\\dp\\gao_ji_she_zhi\\up_Banner\\gif_ming\\";base.
   shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);}
  
  
  protected void Button1_Click(System.Object src, System.EventArgs e){
    if(FileUpload1.HasFile){
      string fileContentType = FileUpload1.PostedFile.ContentType;//文件的类型
      // The content type comes from the browser's request, so the extension is checked again
      // below.
      if (fileContentType == "image/bmp" || fileContentType == "image/gif" || fileContentType == "image/pjpeg" || fileContentType == "image/jpeg")
      {
        //获取文件名
        string fileName = FileUpload1.PostedFile.FileName;
        string yong_hu_id = base.set_or_get_ip_admin("","get");
        //获取文件名扩展名
        System.IO.FileInfo file1=new System.IO.FileInfo(fileName);
        fileName=file1.Name;
        string[] f=fileName.Split('.');
        // For "photo.JPG", f is ["photo","JPG"] and kuo_zhan_ming is "jpg", which passes; "photo"
        // gives one part and is rejected by f.Length < 2.
        string kuo_zhan_ming = f[f.Length - 1].ToLowerInvariant();
        if (f.Length < 2 || (kuo_zhan_ming != "bmp" && kuo_zhan_ming != "gif" && kuo_zhan_ming != "jpg" && kuo_zhan_ming != "jpeg"))
        {
            Label1.Text = "文件类型不符";
            return;
        }
        //用户标识+文件的扩展名，组成新的文件名
        string fileName1 = yong_hu_id + "." + f[f.Length - 1];
        // User 42 uploading a .jpg gets "42.jpg", and an older file with that name is removed; a
        // banner with another extension stays.
        PublicClass.FileDel("\\yong_hu\\Banner\\" + fileName1);
        string bao_cun_tu_pian_ming_txt=yong_hu_id+".txt";
        // The name is written to "<id>.txt" before the image is saved, so it is written even when
        // saving fails.
        fo.writeOneFile(this.bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing,bao_cun_tu_pian_ming_txt,fileName1);
        string fileSavePath=Server.MapPath("~")+"\\yong_hu\\Banner\\"+fileName1;
        if (!System.IO.File.Exists(fileSavePath))
        {
            try
            {
                //保存文件
                FileUpload1.SaveAs(fileSavePath);
                // long.Parse throws on a non-numeric id; the catch below shows that as an upload
                // failure.
                string sql2 = "update [yong_hu] set Banner = '" + fileName1.Replace("'", "''") + "' where id = " + long.Parse(yong_hu_id);
                yong_hu.OleDbHelper5.ExecuteCmd(sql2);
                yong_hu.OleDbHelper5.Close();
                Label1.Visible = true;
                FileUpload1.Visible = false;
                Button1.Visible = false; ;
                Label1.Text = "文件上传成功";
            }
            catch (Exception ex)
            {
                Label1.Text = "上传失败," + ex.Message;
            }
        }
        else { Label1.Text = "文件已经存在"; return; }
      }
      else { Label1.Text = "文件类型不符"; }
    }
  }
  private CBF.Common.FileOper fo=new CBF.Common.FileOper();
  private string pageStr=string.Empty;
  /// <summary>
  /// Blanks only the database column; the image and its text record stay. Here long.Parse is not
  /// inside a try.
  /// </summary>
  protected void shang_chu_tu_pian_Click(object sender, EventArgs e)
  {
    string yong_hu_id = base.set_or_get_ip_admin("", "get");
    string sql2 = "update [yong_hu] set Banner = '' where id = " + long.Parse(yong_hu_id);
    yong_hu.OleDbHelper5.ExecuteCmd(sql2);
    yong_hu.OleDbHelper5.Close();
  }
}
