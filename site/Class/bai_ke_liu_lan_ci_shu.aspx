<%@ Page Language="C#" Inherits="Class_bai_ke_liu_lan_ci_shu" %><%= bai_ke_liu_lan_ci_shu() %>
