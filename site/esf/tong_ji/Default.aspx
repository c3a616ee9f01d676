<%@ Page Language="C#" Inherits="esf_tong_ji_Default" %><%= esf_tong_ji() %>
