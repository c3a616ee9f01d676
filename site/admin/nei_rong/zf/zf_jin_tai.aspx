<%@ Page Language="C#" Inherits="admin_zf_jin_tai" %><%= zf_jin_tai() %>
