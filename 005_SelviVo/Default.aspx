<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SelviVo.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>SelviVo</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <asp:Image ID="Image1" runat="server" AlternateText="SelviVo" />
        <table>
            <tr><td>User</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /></td></tr>
            <tr><td>Role</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem>Operator</asp:ListItem><asp:ListItem>Admin</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="Login" OnClick="Button1_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
