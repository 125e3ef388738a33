<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="hienthi.aspx.cs" Inherits="SelviVo.hienthi" %>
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
            <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Odd sensors" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button3" runat="server" Text="Report" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="Alarm limits" OnClick="Button2_Click" />
            <cc1:iLogout ID="iLogout1" runat="server" OnClick="iLogout1_Click" />
            <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Sensors 17-32" OnClick="ImageButton1_Click" />
        </div>
        <table>
            <tr><th><asp:Label ID="lb_1" runat="server" /></th><th><asp:Label ID="lb_2" runat="server" /></th><th><asp:Label ID="lb_3" runat="server" /></th><th><asp:Label ID="lb_4" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image2" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel1" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel1" runat="server" WebTagName="Sensors.Temp_Sensor1" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image4" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel2" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel2" runat="server" WebTagName="Sensors.Temp_Sensor2" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image5" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel3" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel3" runat="server" WebTagName="Sensors.Temp_Sensor3" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image6" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel4" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel4" runat="server" WebTagName="Sensors.Temp_Sensor4" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image3" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel5" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel5" runat="server" WebTagName="Sensors.Humi_Sensor1" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image10" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel6" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel6" runat="server" WebTagName="Sensors.Humi_Sensor2" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image11" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel7" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel7" runat="server" WebTagName="Sensors.Humi_Sensor3" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image12" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel8" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel8" runat="server" WebTagName="Sensors.Humi_Sensor4" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_5" runat="server" /></th><th><asp:Label ID="lb_6" runat="server" /></th><th><asp:Label ID="lb_7" runat="server" /></th><th><asp:Label ID="lb_8" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image8" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel9" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel9" runat="server" WebTagName="Sensors.Temp_Sensor5" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image9" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel10" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel10" runat="server" WebTagName="Sensors.Temp_Sensor6" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image15" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel11" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel11" runat="server" WebTagName="Sensors.Temp_Sensor7" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image16" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel12" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel12" runat="server" WebTagName="Sensors.Temp_Sensor8" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image18" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel13" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel13" runat="server" WebTagName="Sensors.Humi_Sensor5" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image19" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel14" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel14" runat="server" WebTagName="Sensors.Humi_Sensor6" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image20" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel15" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel15" runat="server" WebTagName="Sensors.Humi_Sensor7" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image21" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel16" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel16" runat="server" WebTagName="Sensors.Humi_Sensor8" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_9" runat="server" /></th><th><asp:Label ID="lb_10" runat="server" /></th><th><asp:Label ID="lb_11" runat="server" /></th><th><asp:Label ID="lb_12" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image23" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel17" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel17" runat="server" WebTagName="Sensors.Temp_Sensor9" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image24" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel18" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel18" runat="server" WebTagName="Sensors.Temp_Sensor10" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image25" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel19" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel19" runat="server" WebTagName="Sensors.Temp_Sensor11" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image26" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel20" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel20" runat="server" WebTagName="Sensors.Temp_Sensor12" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image28" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel21" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel21" runat="server" WebTagName="Sensors.Humi_Sensor9" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image29" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel22" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel22" runat="server" WebTagName="Sensors.Humi_Sensor10" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image30" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel23" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel23" runat="server" WebTagName="Sensors.Humi_Sensor11" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image31" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel24" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel24" runat="server" WebTagName="Sensors.Humi_Sensor12" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_13" runat="server" /></th><th><asp:Label ID="lb_14" runat="server" /></th><th><asp:Label ID="lb_15" runat="server" /></th><th><asp:Label ID="lb_16" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image33" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel25" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel25" runat="server" WebTagName="Sensors.Temp_Sensor13" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image34" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel26" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel26" runat="server" WebTagName="Sensors.Temp_Sensor14" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image35" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel27" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel27" runat="server" WebTagName="Sensors.Temp_Sensor15" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image36" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel28" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel28" runat="server" WebTagName="Sensors.Temp_Sensor16" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image38" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel29" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel29" runat="server" WebTagName="Sensors.Humi_Sensor13" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image39" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel30" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel30" runat="server" WebTagName="Sensors.Humi_Sensor14" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image40" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel31" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel31" runat="server" WebTagName="Sensors.Humi_Sensor15" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image41" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel32" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel32" runat="server" WebTagName="Sensors.Humi_Sensor16" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
        </table>
    </form>
</body>
</html>
