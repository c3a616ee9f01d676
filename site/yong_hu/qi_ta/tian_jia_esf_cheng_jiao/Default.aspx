<%@ Page Language="C#" Inherits="tian_jia_esf_cheng_jiao_Default" %><%= tian_jia_esf_cheng_jiao() %>
