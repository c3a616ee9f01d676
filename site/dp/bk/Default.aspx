<%@ Page Language="C#" Inherits="dp_bo_ke_Default" %><%= zhu_kong() %>
