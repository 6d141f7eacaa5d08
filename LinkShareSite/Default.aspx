<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="LinkShareSite._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Link Share</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        Label: <asp:TextBox ID="labelBox" runat="server" />
        Url: <asp:TextBox ID="urlBox" runat="server" />
        <asp:Button ID="submitButton" runat="server" Text="Share" OnClick="SubmitButton_Click" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Label ID="status" runat="server" />
                <asp:ListView ID="linkDataList" runat="server">
                    <LayoutTemplate><ul><li runat="server" id="itemPlaceholder" /></ul></LayoutTemplate>
                    <ItemTemplate>
                        <li><a href="<%# Eval("Url") %>"><%# Eval("Label") %></a> valid: <%# Eval("LinkValid") %></li>
                    </ItemTemplate>
                </asp:ListView>
                <asp:Timer ID="Timer1" runat="server" Interval="10000" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
