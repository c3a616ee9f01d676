<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inc_up_Banner" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>上传Banner</title></head>
<body>
<form id="form2" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="FileUpload1" runat="server"/>
<asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="上传"/>
<asp:Button ID="shang_chu_tu_pian" runat="server" OnClick="shang_chu_tu_pian_Click" Text="删除图片"/>
<asp:Label ID="Label1" runat="server"/>
</form>
</body></html>
