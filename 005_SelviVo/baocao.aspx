<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="baocao.aspx.cs" Inherits="SelviVo.baocao" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>SelviVo</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <div>
            <asp:Image ID="Image1" runat="server" AlternateText="SelviVo" />
            <asp:Button ID="Button2" runat="server" Text="Monitor" OnClick="Button2_Click" />
            <asp:Button ID="Button1" runat="server" Text="Alarm limits" OnClick="Button1_Click" />
            <cc1:iLogout ID="iLogout1" runat="server" OnClick="iLogout1_Click" />
        </div>
        <table>
            <tr><td>Line</td><td><asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="0">-- LINE --</asp:ListItem><asp:ListItem Value="1">LINE 1</asp:ListItem><asp:ListItem Value="2">LINE 2</asp:ListItem><asp:ListItem Value="3">LINE 3</asp:ListItem><asp:ListItem Value="4">LINE 4</asp:ListItem><asp:ListItem Value="5">LINE 5</asp:ListItem><asp:ListItem Value="6">LINE 6</asp:ListItem><asp:ListItem Value="7">LINE 7</asp:ListItem><asp:ListItem Value="8">LINE 8</asp:ListItem><asp:ListItem Value="9">LINE 9</asp:ListItem><asp:ListItem Value="10">LINE 10</asp:ListItem><asp:ListItem Value="11">LINE 11</asp:ListItem><asp:ListItem Value="12">LINE 12</asp:ListItem><asp:ListItem Value="13">LINE 13</asp:ListItem><asp:ListItem Value="14">LINE 14</asp:ListItem><asp:ListItem Value="15">LINE 15</asp:ListItem><asp:ListItem Value="16">LINE 16</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>From</td><td><asp:TextBox ID="TextBox2" runat="server" /> <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Pick" OnClick="ImageButton1_Click" /></td></tr>
            <tr><td>To</td><td><asp:TextBox ID="TextBox1" runat="server" /> <asp:ImageButton ID="ImageButton3" runat="server" AlternateText="Pick" OnClick="ImageButton3_Click" /></td></tr>
        </table>
        <asp:Button ID="Button19" runat="server" Text="View" OnClick="Button19_Click" />
        <asp:Button ID="Button80" runat="server" Text="Download" OnClick="Button80_Click" />
        <asp:Calendar ID="Calendar1" runat="server" Visible="false" OnSelectionChanged="Calendar1_SelectionChanged" />
        <asp:Calendar ID="Calendar2" runat="server" Visible="false" OnSelectionChanged="Calendar2_SelectionChanged" />
        <asp:GridView ID="GridView1" runat="server" OnRowDataBound="Data_RowDataBound" />
    </form>
</body>
</html>
