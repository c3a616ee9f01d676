<%@ Page Language="C#" Inherits="admin_esf_jin_tai" %><%= esf_jin_tai() %>
