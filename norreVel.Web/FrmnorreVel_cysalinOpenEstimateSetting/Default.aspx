<%@ Page Language="C#" ContentType="text/html; charset=utf-8" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="norreVel.Web.FrmnorreVel_cysalinOpenEstimateSetting.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>自提率年度公開設定</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FormView ID="FormView1" runat="server" DefaultMode="Edit" OnDataBound="FormView1_DataBound">
            <EditItemTemplate>
                <table>
                    <tr><td>年度</td><td><%# Eval("cysalinYear") %></td></tr>
                    <tr><td>開放預估</td><td>
                        <asp:DropDownList ID="ddlIsOpenEstimate" runat="server" SelectedValue='<%# Bind("IsOpenEstimate") %>'>
                            <asp:ListItem Value="Y">是</asp:ListItem>
                            <asp:ListItem Value="N">否</asp:ListItem>
                        </asp:DropDownList></td></tr>
                    <tr><td>期中或期末</td><td>
                        <asp:DropDownList ID="ddlIsMidOrLast" runat="server" SelectedValue='<%# Bind("IsMidOrLast") %>'>
                            <asp:ListItem Value="M">期中</asp:ListItem>
                            <asp:ListItem Value="L">期末</asp:ListItem>
                        </asp:DropDownList></td></tr>
                    <tr><td>期中開始日</td><td><asp:TextBox ID="txttsbMidYStart" runat="server" Text='<%# Bind("cysalinMidYStart") %>' /></td></tr>
                    <tr><td>期中結束日</td><td><asp:TextBox ID="txttsbMidYEnd" runat="server" Text='<%# Bind("cysalinMidYEnd") %>' /></td></tr>
                    <tr><td>期末開始日</td><td><asp:TextBox ID="txttsbLastYStart" runat="server" Text='<%# Bind("cysalinLastYStart") %>' /></td></tr>
                    <tr><td>期末結束日</td><td><asp:TextBox ID="txttsbLastYEnd" runat="server" Text='<%# Bind("cysalinLastYEnd") %>' /></td></tr>
                </table>
            </EditItemTemplate>
        </asp:FormView>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" />
        </asp:Panel>
    </form>
</body>
</html>
