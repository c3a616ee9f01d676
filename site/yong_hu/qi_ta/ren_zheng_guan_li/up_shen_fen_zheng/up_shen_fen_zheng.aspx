<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inc_up_shen_fen_zheng" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>上传身份证</title></head>
<body>
<form id="form2" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="FileUpload1" runat="server"/>
<asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="上传"/>
<asp:Label ID="Label1" runat="server"/>
</form>
</body></html>
