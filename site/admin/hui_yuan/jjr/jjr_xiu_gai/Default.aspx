<%@ Page Language="C#" Inherits="jjr_xiu_gai_Default" %><%= jjr_xiu_gai() %>
