<%@ Page Title="Home" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebRole1._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    Local storage: <asp:Label ID="myPath" runat="server" />
</asp:Content>
