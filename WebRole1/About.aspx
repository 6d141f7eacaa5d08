<%@ Page Title="About" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="WebRole1.About" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:FileUpload ID="flUpload" runat="server" />
    <asp:CheckBox ID="permission" runat="server" Text="Public" />
    <asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" />
    <asp:Button ID="Clear" runat="server" Text="Clear" OnClick="Clear_Click" />
    <ul>
        <asp:Repeater ID="BlobRepeater" runat="server">
            <ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
</asp:Content>
