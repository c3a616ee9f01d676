<%@ Page Language="C#" Inherits="esf_dian_ping_Default" %><%= esf_dian_ping() %>
