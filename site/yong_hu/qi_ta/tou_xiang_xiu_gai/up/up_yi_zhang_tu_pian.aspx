<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inc_up_yi_zhang_tu_pian" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>上传头像</title></head>
<body>
<form id="form2" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="FileUpload1" runat="server"/>
<asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="上传"/>
<asp:Label ID="Label1" runat="server"/>
</form>
</body></html>
