<%@ Page Language="C#" Inherits="admin_zf_guan_li" %><%= zf_guan_li() %>
