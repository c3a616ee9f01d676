<%@ Page Language="C#" Inherits="jjr_Default" %><%= zhu_kong() %>
