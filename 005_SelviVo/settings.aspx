<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="settings.aspx.cs" Inherits="SelviVo.settings" %>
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
            <cc1:iLogout ID="iLogout2" runat="server" OnClick="iLogout2_Click" />
        </div>
        <table>
            <tr><td>Name of sensor 1</td><td><cc1:iUpdatePanel ID="iUpdatePanel15" runat="server"><ContentTemplate><cc1:iInput ID="iInput1" runat="server" WebTagName="InternalTaskName.sensor1" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 2</td><td><cc1:iUpdatePanel ID="iUpdatePanel16" runat="server"><ContentTemplate><cc1:iInput ID="iInput2" runat="server" WebTagName="InternalTaskName.sensor2" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 3</td><td><cc1:iUpdatePanel ID="iUpdatePanel18" runat="server"><ContentTemplate><cc1:iInput ID="iInput19" runat="server" WebTagName="InternalTaskName.sensor3" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 4</td><td><cc1:iUpdatePanel ID="iUpdatePanel19" runat="server"><ContentTemplate><cc1:iInput ID="iInput26" runat="server" WebTagName="InternalTaskName.sensor4" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 5</td><td><cc1:iUpdatePanel ID="iUpdatePanel21" runat="server"><ContentTemplate><cc1:iInput ID="iInput21" runat="server" WebTagName="InternalTaskName.sensor5" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 6</td><td><cc1:iUpdatePanel ID="iUpdatePanel22" runat="server"><ContentTemplate><cc1:iInput ID="iInput27" runat="server" WebTagName="InternalTaskName.sensor6" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 7</td><td><cc1:iUpdatePanel ID="iUpdatePanel23" runat="server"><ContentTemplate><cc1:iInput ID="iInput20" runat="server" WebTagName="InternalTaskName.sensor7" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 8</td><td><cc1:iUpdatePanel ID="iUpdatePanel24" runat="server"><ContentTemplate><cc1:iInput ID="iInput28" runat="server" WebTagName="InternalTaskName.sensor8" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 9</td><td><cc1:iUpdatePanel ID="iUpdatePanel25" runat="server"><ContentTemplate><cc1:iInput ID="iInput22" runat="server" WebTagName="InternalTaskName.sensor9" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 10</td><td><cc1:iUpdatePanel ID="iUpdatePanel26" runat="server"><ContentTemplate><cc1:iInput ID="iInput29" runat="server" WebTagName="InternalTaskName.sensor10" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 11</td><td><cc1:iUpdatePanel ID="iUpdatePanel27" runat="server"><ContentTemplate><cc1:iInput ID="iInput25" runat="server" WebTagName="InternalTaskName.sensor11" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 12</td><td><cc1:iUpdatePanel ID="iUpdatePanel28" runat="server"><ContentTemplate><cc1:iInput ID="iInput30" runat="server" WebTagName="InternalTaskName.sensor12" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 13</td><td><cc1:iUpdatePanel ID="iUpdatePanel29" runat="server"><ContentTemplate><cc1:iInput ID="iInput24" runat="server" WebTagName="InternalTaskName.sensor13" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 14</td><td><cc1:iUpdatePanel ID="iUpdatePanel30" runat="server"><ContentTemplate><cc1:iInput ID="iInput31" runat="server" WebTagName="InternalTaskName.sensor14" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 15</td><td><cc1:iUpdatePanel ID="iUpdatePanel31" runat="server"><ContentTemplate><cc1:iInput ID="iInput23" runat="server" WebTagName="InternalTaskName.sensor15" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
            <tr><td>Name of sensor 16</td><td><cc1:iUpdatePanel ID="iUpdatePanel32" runat="server"><ContentTemplate><cc1:iInput ID="iInput32" runat="server" WebTagName="InternalTaskName.sensor16" Text="Write" /></ContentTemplate></cc1:iUpdatePanel></td></tr>
        </table>
    </form>
</body>
</html>
