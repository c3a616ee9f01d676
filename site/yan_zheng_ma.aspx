<%@ Page Language="C#" Inherits="yan_zheng_ma_Default" AutoEventWireup="true" %>
