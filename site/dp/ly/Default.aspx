<%@ Page Language="C#" Inherits="dp_liu_yan_Default" %><%= zhu_kong() %>
