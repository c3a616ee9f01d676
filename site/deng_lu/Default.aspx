<%@ Page Language="C#" Inherits="deng_lu_Default" %><%= deng_lu() %>
