<%@ Page Language="C#" Inherits="zai_xian_liu_yan_Default" %><%= zai_xian_liu_yan() %>
