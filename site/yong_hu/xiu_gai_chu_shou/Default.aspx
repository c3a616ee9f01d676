<%@ Page Language="C#" Inherits="xiu_gai_chu_shou_Default" %><%= xiu_gai_chu_shou() %>
