<%@ Page Language="C#" Inherits="esf_da_ying_Default" %><%= zhu_kong() %>
