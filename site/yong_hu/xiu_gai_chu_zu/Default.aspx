<%@ Page Language="C#" Inherits="xiu_gai_chu_zu_Default" %><%= xiu_gai_chu_zu() %>
