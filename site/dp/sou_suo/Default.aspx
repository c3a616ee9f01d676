<%@ Page Language="C#" Inherits="dp_sou_suo_Default" %><%= sou_suo() %>
