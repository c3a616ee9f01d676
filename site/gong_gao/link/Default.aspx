<%@ Page Language="C#" Inherits="gong_gao_link_Default" %><%= zhu_kong() %>
