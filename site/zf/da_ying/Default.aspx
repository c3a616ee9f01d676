<%@ Page Language="C#" Inherits="zf_da_ying_Default" %><%= zhu_kong() %>
