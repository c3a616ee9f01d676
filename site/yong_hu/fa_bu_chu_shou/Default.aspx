<%@ Page Language="C#" Inherits="fa_bu_chu_shou_Default" %><%= fa_bu_chu_shou() %>
