<%@ Page Language="C#" Inherits="sou_suo_Default" %><%= sou_suo() %>
