<%@ Page Language="C#" Inherits="dp_esf_Default" %><%= zhu_kong() %>
