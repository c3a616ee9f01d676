<%@ Page Language="C#" Inherits="EncyclopediaPage" %><%= zhu_kong() %>
