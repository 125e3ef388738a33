<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Default.aspx.cs" Inherits="QUADANIX.Examples.Default" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="asp" %>
<%@ Register Assembly="QUADANIX.iWebTools" Namespace="QUADANIX.iWebTools" TagPrefix="cc1" %>
<%@ Register Assembly="WebDataRepoter" Namespace="WebDataRepoter" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>iWebTools</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <div style="width: 320px">
            <cc1:iLogin ID="iLogin1" runat="server" RedirectPage="~/Default.aspx"
                mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
                User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
        </div>
        <cc1:iUpdatePanel ID="iUpdatePanel1" runat="server" UpdateRate="1000">
            <ContentTemplate>
                <table>
                    <tr><td>Motor</td><td><cc1:iButton ID="iButton1" runat="server" WebTagName="NewChannelNewDevice.Motor" Width="80px" /></td></tr>
                    <tr><td>Running</td><td><cc1:iLight ID="iLight1" runat="server" WebTagName="NewChannelNewDevice.Motor" Text="&nbsp;" Width="80px" /></td></tr>
                    <tr><td>Level</td><td><cc1:iTextBox ID="iTextBox1" runat="server" WebTagName="NewChannelNewDevice.Level" Width="80px" /></td></tr>
                    <tr><td>Level status</td><td><cc1:iStatus ID="iStatus1" runat="server" WebTagName="NewChannelNewDevice.Level" Text="&nbsp;" Width="80px" /></td></tr>
                </table>
            </ContentTemplate>
        </cc1:iUpdatePanel>
        <h3>Alarms</h3>
        <cc1:iUpdatePanel ID="iUpdatePanel2" runat="server" UpdateRate="2000">
            <ContentTemplate>
                <cc1:iAlarmViewer ID="iAlarmViewer1" runat="server" TableName="alarmlog" MaxRowNum="10"
                    mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
                    User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
                <cc1:iACKAlarmViewer ID="iACKAlarmViewer1" runat="server" Text="Acknowledge" TableName="alarmlog"
                    mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
                    User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
            </ContentTemplate>
        </cc1:iUpdatePanel>
        <h3>Alarm report</h3>
        <cc1:iAlarmReporter ID="iAlarmReporter1" runat="server" TableName="alarmlog"
            AddTag="NewChannelNewDevice.Level|NewChannelNewDevice.Motor" ExcelTitle="ALARM REPORT"
            mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
            User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
        <h3>Historical trend</h3>
        <cc1:iHistoricalTrend ID="iHistoricalTrend1" runat="server" TableName="datalog" AddTag="Temperature|Humidity"
            mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
            User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
        <h3>Data report</h3>
        <cc2:iDataReporter ID="iDataReporter1" runat="server" TableName="datalog"
            ColumnSettings="Temperature,LightSalmon|Humidity,LightSkyBlue" ExcelChartType="Line" ExcelTitle="DATA REPORT"
            mySQLServerName="<%$ AppSettings:mySQLServerName %>" DatabaseName="<%$ AppSettings:DatabaseName %>"
            User="<%$ AppSettings:User %>" Password="<%$ AppSettings:Password %>" />
    </form>
</body>
</html>
