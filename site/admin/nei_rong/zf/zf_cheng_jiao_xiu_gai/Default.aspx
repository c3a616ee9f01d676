<%@ Page Language="C#" Inherits="zf_cheng_jiao_xiu_gai_Default" %><%= zf_cheng_jiao_xiu_gai() %>
