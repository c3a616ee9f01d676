<%@ Page Language="C#" Inherits="admin_shou_ye_jin_tai" %><%= shou_ye_jin_tai() %>
