<%@ Page Language="C#" Inherits="zf_Default" %><%= zhu_kong() %>
