<%@ Page Language="C#" Inherits="admin_zu_fang_tu_pian" %><%= zu_fang_tu_pian() %>
