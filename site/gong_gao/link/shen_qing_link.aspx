<%@ Page Language="C#" Inherits="gong_gao_shen_qing_link" %><%= zhu_kong() %>
