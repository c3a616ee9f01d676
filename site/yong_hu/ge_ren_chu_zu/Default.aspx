<%@ Page Language="C#" Inherits="ge_ren_chu_zu_Default" %><%= ge_ren_chu_zu() %>
