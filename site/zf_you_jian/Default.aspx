<%@ Page Language="C#" Inherits="esf_you_jian_Default" %><%= esf_you_jian() %>
