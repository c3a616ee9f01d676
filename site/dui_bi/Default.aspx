<%@ Page Language="C#" Inherits="dui_bi_Default" %><%= zhu_kong() %>
