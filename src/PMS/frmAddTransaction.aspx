<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frmaddtransaction.aspx.cs" Inherits="LORVETRO.PMS.frmAddTransaction" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="PMS" %>
<%@ Register TagPrefix="lv" Namespace="LORVETRO" Assembly="PMS" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Transaction</title>
    <style type="text/css">.hide { display: none; }</style>
    <script type="text/javascript" src="../Scripts/KeyFilters.js"></script>
</head>
<body>
<form id="frmAddTransaction" runat="server">
    <input type="hidden" id="hdnMarketSegmentId" runat="server" />
    <input type="hidden" id="hdnTokenNo" runat="server" />
    <input type="hidden" id="hdnScripSeries" runat="server" />
    <table id="tbl" runat="server">
        <tr>
            <td><ft:FTWebLiteral ID="litExchange" runat="server" Text="Exchange" /></td>
            <td><select id="ddlExch" runat="server"><option>NSE</option><option>BSE</option></select></td>
            <td><ft:FTWebLiteral ID="litInstrument" runat="server" Text="Instrument" /></td>
            <td><select id="ddlInstru" runat="server"><option>EQUITIES</option></select></td>
        </tr>
        <tr>
            <td><ft:FTWebLiteral ID="litSymbol" runat="server" Text="Symbol" /></td>
            <td><input type="text" id="txtSymbol" runat="server" /></td>
            <td><ft:FTWebLiteral ID="litSeries" runat="server" Text="Series" /></td>
            <td><input type="text" id="txtSeries" runat="server" /></td>
        </tr>
        <tr>
            <td><ft:FTWebLiteral ID="litScripCode" runat="server" Text="Scrip Code" /></td>
            <td><input type="text" id="txtTokenNo" runat="server" /></td>
            <td><ft:FTWebLiteral ID="litCompany" runat="server" Text="Company" /></td>
            <td><input type="text" id="txtSecurityName" runat="server" /></td>
        </tr>
        <tr>
            <td colspan="4">
                <asp:Button ID="btnSymbol" runat="server" Text="Search" OnClick="btnSymbol_Click" />
                <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </td>
        </tr>
    </table>
    <table id="tblGrd" runat="server">
        <tr>
            <td>
                <asp:DataGrid ID="dgSymbol" runat="server" AutoGenerateColumns="false" OnItemDataBound="dgSymbol_ItemDataBound"
                    OnItemCommand="dgSymbol_ItemCommand" OnPageIndexChanged="dgSymbol_PageIndexChanged">
                    <PagerStyle Mode="NumericPages" />
                    <Columns>
                        <asp:TemplateColumn HeaderText="Exchange" />
                        <asp:BoundColumn DataField="sInstrument" HeaderText="Instrument" />
                        <asp:TemplateColumn HeaderText="Symbol">
                            <ItemTemplate><asp:LinkButton ID="lnkGrdSymbol" runat="server" CommandName="cnSymbol" Text='<%# Eval("sSymbol") %>' /></ItemTemplate>
                        </asp:TemplateColumn>
                        <asp:BoundColumn DataField="sSeries" HeaderText="Series" />
                        <asp:BoundColumn DataField="nToken" HeaderText="Token" />
                        <asp:BoundColumn DataField="sCompanyName" HeaderText="Company" />
                        <asp:BoundColumn DataField="nMarketSegmentId" />
                    </Columns>
                </asp:DataGrid>
            </td>
        </tr>
    </table>
    <asp:Panel ID="pnlSymbol" runat="server">
        <asp:Label ID="lblTranError" runat="server" ForeColor="Red" />
        <asp:GridView ID="gvTransactions" runat="server" AutoGenerateColumns="false" OnRowCommand="gvTransactions_RowCommand"
            OnRowDeleting="gvTransactions_RowDeleting" OnRowDataBound="gvTransactions_RowDataBound" OnRowCreated="gvTransactions_RowCreated">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="lnkDel" runat="server" CommandName="Delete" ImageUrl="~/Images/delete.svg" AlternateText="Remove" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Portfolio">
                    <ItemTemplate><asp:DropDownList ID="ddlPortfolioName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Scrip">
                    <ItemTemplate><asp:TextBox ID="txtScrip" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Quantity">
                    <ItemTemplate><asp:TextBox ID="txtTradeQty" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Price">
                    <ItemTemplate><asp:TextBox ID="txtTradePrice" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Date (dd-mm-yyyy)">
                    <ItemTemplate><lv:DateTimePicker ID="dtDate" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Category">
                    <ItemTemplate><asp:DropDownList ID="ddlCategory" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Broker" />
                <asp:TemplateField HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
                <asp:TemplateField HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
                <asp:BoundField DataField="Hidden" HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
                <asp:TemplateField HeaderText="Other Broker" />
                <asp:TemplateField HeaderText="Type">
                    <ItemTemplate>
                        <asp:DropDownList ID="ddlTransactionType" runat="server">
                            <asp:ListItem Value="1" Text="Buy" />
                            <asp:ListItem Value="2" Text="Sell" />
                        </asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr><td id="tdTransSubmit" runat="server"><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></td></tr>
        </table>
    </asp:Panel>
</form>
</body>
</html>
