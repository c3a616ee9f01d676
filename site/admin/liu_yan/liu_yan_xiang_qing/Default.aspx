<%@ Page Language="C#" Inherits="liu_yan_xiang_qing_Default" %><%= liu_yan_xiang_qing() %>
