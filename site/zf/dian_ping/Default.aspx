<%@ Page Language="C#" Inherits="zf_dian_ping_Default" %><%= zf_dian_ping() %>
