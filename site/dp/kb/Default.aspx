<%@ Page Language="C#" Inherits="dp_kou_bei_Default" %><%= zhu_kong() %>
