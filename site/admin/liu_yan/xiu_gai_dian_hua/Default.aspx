<%@ Page Language="C#" Inherits="xiu_gai_dian_hua_Default" %><%= xiu_gai_dian_hua() %>
