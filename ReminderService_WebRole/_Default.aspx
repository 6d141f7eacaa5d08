<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="ReminderService_WebRole._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Reminder Service</title>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="Label1" runat="server" Text="Neuer Termin" /><br />
    Ort: <asp:TextBox ID="tb_ort" runat="server" /><br />
    Beschreibung: <asp:TextBox ID="tb_beschreibung" runat="server" /><br />
    <asp:Calendar ID="Calendar1" runat="server" />
    <asp:Button ID="bt_speichern" runat="server" Text="Speichern" OnClick="bt_speichern_Click" /><br />
    Termine der nächsten Woche:<br />
    <asp:ListBox ID="ListBox1" runat="server" Rows="10" />
  </form>
</body>
</html>
