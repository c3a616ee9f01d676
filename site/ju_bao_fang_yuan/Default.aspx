<%@ Page Language="C#" Inherits="ju_bao_fang_yuan_Default" %><%= ju_bao_fang_yuan() %>
