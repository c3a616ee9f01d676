<%@ Page Language="C#" Inherits="admin_ge_ren_guan_li" %><%= ge_ren_guan_li() %>
