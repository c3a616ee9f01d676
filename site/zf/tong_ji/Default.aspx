<%@ Page Language="C#" Inherits="zf_tong_ji_Default" %><%= zf_tong_ji() %>
