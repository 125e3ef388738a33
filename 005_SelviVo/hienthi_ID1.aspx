<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="hienthi_ID1.aspx.cs" Inherits="SelviVo.hienthi_ID1" %>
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
            <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="All sensors" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button3" runat="server" Text="Report" OnClick="Button3_Click1" />
            <asp:Button ID="Button4" runat="server" Text="Alarm limits" OnClick="Button4_Click" />
            <cc1:iLogout ID="iLogout1" runat="server" OnClick="iLogout1_Click" />
        </div>
        <table>
            <tr><th><asp:Label ID="lb_1" runat="server" /></th><th><asp:Label ID="lb_3" runat="server" /></th><th><asp:Label ID="lb_5" runat="server" /></th><th><asp:Label ID="lb_7" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image2" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel1" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel1" runat="server" WebTagName="Sensors.Temp_Sensor1" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image4" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel2" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel3" runat="server" WebTagName="Sensors.Temp_Sensor3" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image5" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel3" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel9" runat="server" WebTagName="Sensors.Temp_Sensor5" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image6" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel4" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel11" runat="server" WebTagName="Sensors.Temp_Sensor7" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image3" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel5" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel5" runat="server" WebTagName="Sensors.Humi_Sensor1" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image10" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel6" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel7" runat="server" WebTagName="Sensors.Humi_Sensor3" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image11" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel7" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel13" runat="server" WebTagName="Sensors.Humi_Sensor5" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image12" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel8" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel64" runat="server" WebTagName="Sensors.Humi_Sensor7" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_9" runat="server" /></th><th><asp:Label ID="lb_11" runat="server" /></th><th><asp:Label ID="lb_13" runat="server" /></th><th><asp:Label ID="lb_15" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image8" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel9" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel17" runat="server" WebTagName="Sensors.Temp_Sensor9" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image9" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel10" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel19" runat="server" WebTagName="Sensors.Temp_Sensor11" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image15" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel11" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel25" runat="server" WebTagName="Sensors.Temp_Sensor13" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image16" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel12" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel27" runat="server" WebTagName="Sensors.Temp_Sensor15" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image18" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel13" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel21" runat="server" WebTagName="Sensors.Humi_Sensor9" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image19" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel14" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel23" runat="server" WebTagName="Sensors.Humi_Sensor11" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image20" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel29" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel29" runat="server" WebTagName="Sensors.Humi_Sensor13" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image21" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel16" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel31" runat="server" WebTagName="Sensors.Humi_Sensor15" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_17" runat="server" /></th><th><asp:Label ID="lb_19" runat="server" /></th><th><asp:Label ID="lb_21" runat="server" /></th><th><asp:Label ID="lb_23" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image23" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel33" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel33" runat="server" WebTagName="Sensors.Temp_Sensor17" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image24" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel18" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel35" runat="server" WebTagName="Sensors.Temp_Sensor19" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image25" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel19" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel41" runat="server" WebTagName="Sensors.Temp_Sensor21" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image26" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel20" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel43" runat="server" WebTagName="Sensors.Temp_Sensor23" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image28" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel21" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel37" runat="server" WebTagName="Sensors.Humi_Sensor17" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image29" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel22" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel39" runat="server" WebTagName="Sensors.Humi_Sensor19" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image30" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel23" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel45" runat="server" WebTagName="Sensors.Humi_Sensor21" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image31" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel24" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel47" runat="server" WebTagName="Sensors.Humi_Sensor23" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_25" runat="server" /></th><th><asp:Label ID="lb_27" runat="server" /></th><th><asp:Label ID="lb_29" runat="server" /></th><th><asp:Label ID="lb_31" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image33" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel25" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel49" runat="server" WebTagName="Sensors.Temp_Sensor25" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image34" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel26" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel51" runat="server" WebTagName="Sensors.Temp_Sensor27" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image35" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel27" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel57" runat="server" WebTagName="Sensors.Temp_Sensor29" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image36" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel28" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel59" runat="server" WebTagName="Sensors.Temp_Sensor31" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image38" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel53" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel53" runat="server" WebTagName="Sensors.Humi_Sensor25" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image39" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel30" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel55" runat="server" WebTagName="Sensors.Humi_Sensor27" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image40" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel31" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel61" runat="server" WebTagName="Sensors.Humi_Sensor29" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image41" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel32" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel63" runat="server" WebTagName="Sensors.Humi_Sensor31" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
        </table>
    </form>
</body>
</html>
