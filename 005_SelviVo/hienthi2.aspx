<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="hienthi2.aspx.cs" Inherits="SelviVo.hienthi2" %>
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
            <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Sensors 1-16" OnClick="ImageButton1_Click" />
            <asp:Button ID="Button3" runat="server" Text="Report" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="Alarm limits" OnClick="Button2_Click" />
            <cc1:iLogout ID="iLogout1" runat="server" OnClick="iLogout1_Click" />
        </div>
        <table>
            <tr><th><asp:Label ID="lb_17" runat="server" /></th><th><asp:Label ID="lb_18" runat="server" /></th><th><asp:Label ID="lb_19" runat="server" /></th><th><asp:Label ID="lb_20" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image7" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel33" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel33" runat="server" WebTagName="Sensors.Temp_Sensor17" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image13" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel34" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel34" runat="server" WebTagName="Sensors.Temp_Sensor18" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image14" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel35" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel35" runat="server" WebTagName="Sensors.Temp_Sensor19" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image17" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel36" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel36" runat="server" WebTagName="Sensors.Temp_Sensor20" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image22" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel37" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel37" runat="server" WebTagName="Sensors.Humi_Sensor17" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image27" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel38" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel38" runat="server" WebTagName="Sensors.Humi_Sensor18" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image32" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel39" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel39" runat="server" WebTagName="Sensors.Humi_Sensor19" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image37" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel40" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel40" runat="server" WebTagName="Sensors.Humi_Sensor20" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_21" runat="server" /></th><th><asp:Label ID="lb_22" runat="server" /></th><th><asp:Label ID="lb_23" runat="server" /></th><th><asp:Label ID="lb_24" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image42" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel41" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel41" runat="server" WebTagName="Sensors.Temp_Sensor21" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image43" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel42" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel42" runat="server" WebTagName="Sensors.Temp_Sensor22" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image44" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel43" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel43" runat="server" WebTagName="Sensors.Temp_Sensor23" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image45" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel44" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel44" runat="server" WebTagName="Sensors.Temp_Sensor24" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image46" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel45" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel45" runat="server" WebTagName="Sensors.Humi_Sensor21" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image47" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel46" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel46" runat="server" WebTagName="Sensors.Humi_Sensor22" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image48" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel47" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel47" runat="server" WebTagName="Sensors.Humi_Sensor23" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image49" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel48" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel48" runat="server" WebTagName="Sensors.Humi_Sensor24" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_25" runat="server" /></th><th><asp:Label ID="lb_26" runat="server" /></th><th><asp:Label ID="lb_27" runat="server" /></th><th><asp:Label ID="lb_28" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image50" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel49" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel49" runat="server" WebTagName="Sensors.Temp_Sensor25" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image51" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel50" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel50" runat="server" WebTagName="Sensors.Temp_Sensor26" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image52" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel51" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel51" runat="server" WebTagName="Sensors.Temp_Sensor27" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image53" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel52" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel52" runat="server" WebTagName="Sensors.Temp_Sensor28" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image54" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel53" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel53" runat="server" WebTagName="Sensors.Humi_Sensor25" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image55" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel54" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel54" runat="server" WebTagName="Sensors.Humi_Sensor26" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image56" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel55" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel55" runat="server" WebTagName="Sensors.Humi_Sensor27" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image57" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel56" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel56" runat="server" WebTagName="Sensors.Humi_Sensor28" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr><th><asp:Label ID="lb_29" runat="server" /></th><th><asp:Label ID="lb_30" runat="server" /></th><th><asp:Label ID="lb_31" runat="server" /></th><th><asp:Label ID="lb_32" runat="server" /></th></tr>
            <tr>
            <td><asp:Image ID="Image58" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel57" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel57" runat="server" WebTagName="Sensors.Temp_Sensor29" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image59" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel58" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel58" runat="server" WebTagName="Sensors.Temp_Sensor30" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image60" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel59" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel59" runat="server" WebTagName="Sensors.Temp_Sensor31" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image61" runat="server" AlternateText="Temperature" />
                <cc1:iUpdatePanel ID="iUpdatePanel60" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel60" runat="server" WebTagName="Sensors.Temp_Sensor32" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
            <tr>
            <td><asp:Image ID="Image62" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel61" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel61" runat="server" WebTagName="Sensors.Humi_Sensor29" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image63" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel62" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel62" runat="server" WebTagName="Sensors.Humi_Sensor30" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image64" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel63" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel63" runat="server" WebTagName="Sensors.Humi_Sensor31" /></ContentTemplate></cc1:iUpdatePanel></td>
            <td><asp:Image ID="Image65" runat="server" AlternateText="Humidity" />
                <cc1:iUpdatePanel ID="iUpdatePanel64" runat="server"><ContentTemplate><cc1:iLabel ID="iLabel64" runat="server" WebTagName="Sensors.Humi_Sensor32" /></ContentTemplate></cc1:iUpdatePanel></td>
            </tr>
        </table>
    </form>
</body>
</html>
