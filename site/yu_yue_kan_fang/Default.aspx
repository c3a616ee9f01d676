<%@ Page Language="C#" Inherits="yu_yue_kan_fang_Default" %><%= yu_yue_kan_fang() %>
