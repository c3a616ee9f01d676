<%@ Page Language="C#" Inherits="esf_hui_shou_Default" %><%= esf_hui_shou() %>
