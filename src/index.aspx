<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Ex._01.index" EnableEventValidation="false" %>
<%-- Event validation is off: Mono rejects a postback in which neither radio button is checked. --%>

<!DOCTYPE html>
<html>
<head>
    <title>index</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:DropDownList ID="DropDownListProducer" runat="server" AutoPostBack="true" DataTextField="Name" OnSelectedIndexChanged="DropDownListProducer_SelectedIndexChanged" />
        <asp:DropDownList ID="DropDownListModel" runat="server" AutoPostBack="true" DataTextField="Name" OnSelectedIndexChanged="DropDownListModel_SelectedIndexChanged" />
        <br />
        <asp:PlaceHolder ID="PlaceHolder" runat="server" />
        <br />
        <asp:RadioButton ID="RadioButton1" runat="server" GroupName="Engine" Text="disel" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
        <asp:RadioButton ID="RadioButton2" runat="server" GroupName="Engine" Text="water" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" />
        <br />
        <asp:Literal ID="LiteralSelectedInfo" runat="server" />
    </form>
</body>
</html>
