<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="settings2.aspx.cs" Inherits="SelviVo.settings2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>SelviVo</title>
</head>
<body>
    <form id="form2" runat="server">
        <asp:ToolkitScriptManager ID="ToolkitScriptManager2" runat="server" />
        <div>
            <asp:Image ID="Image42" runat="server" AlternateText="SelviVo" />
            <asp:Button ID="Button2" runat="server" Text="View" OnClick="Button2_Click1" />
            <asp:Button ID="Button3" runat="server" Text="Report" OnClick="Button2_Click2" />
            <asp:Button ID="Button4" runat="server" Text="Logout" OnClick="Button2_Click21" />
        </div>
        <table>
            <tr><td>Name of sensor 17</td><td><cc1:iUpdatePanel ID="iUpdatePanel1" runat="server"><ContentTemplate><cc1:iInput ID="iInput33" runat="server" WebTagName="InternalTaskName.sensor17" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 18</td><td><cc1:iUpdatePanel ID="iUpdatePanel14" runat="server"><ContentTemplate><cc1:iInput ID="iInput34" runat="server" WebTagName="InternalTaskName.sensor18" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 19</td><td><cc1:iUpdatePanel ID="iUpdatePanel15" runat="server"><ContentTemplate><cc1:iInput ID="iInput1" runat="server" WebTagName="InternalTaskName.sensor19" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 20</td><td><cc1:iUpdatePanel ID="iUpdatePanel16" runat="server"><ContentTemplate><cc1:iInput ID="iInput2" runat="server" WebTagName="InternalTaskName.sensor20" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 21</td><td><cc1:iUpdatePanel ID="iUpdatePanel19" runat="server"><ContentTemplate><cc1:iInput ID="iInput5" runat="server" WebTagName="InternalTaskName.sensor21" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 22</td><td><cc1:iUpdatePanel ID="iUpdatePanel22" runat="server"><ContentTemplate><cc1:iInput ID="iInput8" runat="server" WebTagName="InternalTaskName.sensor22" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
        </table>
    </form>
</body>
</html>
