<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="caidat.aspx.cs" Inherits="SelviVo.caidat" %>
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
            <asp:Button ID="Button1" runat="server" Text="Report" OnClick="Button1_Click" />
            <cc1:iLogout ID="iLogout1" runat="server" OnClick="iLogout1_Click" />
        </div>
        <table>
            <tr><td>Sensor</td><td><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged"><asp:ListItem Value="0">-- SENSOR --</asp:ListItem><asp:ListItem Value="1">SENSOR 1</asp:ListItem><asp:ListItem Value="2">SENSOR 2</asp:ListItem><asp:ListItem Value="3">SENSOR 3</asp:ListItem><asp:ListItem Value="4">SENSOR 4</asp:ListItem><asp:ListItem Value="5">SENSOR 5</asp:ListItem><asp:ListItem Value="6">SENSOR 6</asp:ListItem><asp:ListItem Value="7">SENSOR 7</asp:ListItem><asp:ListItem Value="8">SENSOR 8</asp:ListItem><asp:ListItem Value="9">SENSOR 9</asp:ListItem><asp:ListItem Value="10">SENSOR 10</asp:ListItem><asp:ListItem Value="11">SENSOR 11</asp:ListItem><asp:ListItem Value="12">SENSOR 12</asp:ListItem><asp:ListItem Value="13">SENSOR 13</asp:ListItem><asp:ListItem Value="14">SENSOR 14</asp:ListItem><asp:ListItem Value="15">SENSOR 15</asp:ListItem><asp:ListItem Value="16">SENSOR 16</asp:ListItem><asp:ListItem Value="17">SENSOR 17</asp:ListItem><asp:ListItem Value="18">SENSOR 18</asp:ListItem><asp:ListItem Value="19">SENSOR 19</asp:ListItem><asp:ListItem Value="20">SENSOR 20</asp:ListItem><asp:ListItem Value="21">SENSOR 21</asp:ListItem><asp:ListItem Value="22">SENSOR 22</asp:ListItem><asp:ListItem Value="23">SENSOR 23</asp:ListItem><asp:ListItem Value="24">SENSOR 24</asp:ListItem><asp:ListItem Value="25">SENSOR 25</asp:ListItem><asp:ListItem Value="26">SENSOR 26</asp:ListItem><asp:ListItem Value="27">SENSOR 27</asp:ListItem><asp:ListItem Value="28">SENSOR 28</asp:ListItem><asp:ListItem Value="29">SENSOR 29</asp:ListItem><asp:ListItem Value="30">SENSOR 30</asp:ListItem><asp:ListItem Value="31">SENSOR 31</asp:ListItem><asp:ListItem Value="32">SENSOR 32</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>High temperature</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
            <tr><td>Low temperature</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
            <tr><td>High humidity</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
            <tr><td>Low humidity</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
        </table>
        <asp:Button ID="Button3" runat="server" Text="Save" OnClick="Button3_Click" />
    </form>
</body>
</html>
