/// <summary>
/// 头像上传页（021）的控件
/// </summary>
public partial class Inc_up_yi_zhang_tu_pian
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.FileUpload FileUpload1;
    protected System.Web.UI.WebControls.Button Button1;
}
