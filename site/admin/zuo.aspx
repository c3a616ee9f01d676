<%@ Page Language="C#" Inherits="hou_tai_zuo" %><%= zuo() %>
