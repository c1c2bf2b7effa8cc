<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="management_testProjectMainPage_FirstPage" %>
<%@ Register Assembly="DevExpress.Web.ASPxGridView" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder3" runat="server">
<script type="text/javascript" src="calendar.js"></script>
<script type="text/javascript">
var editId = '', replyId = '';
// Callbacks post the form's values as they are now, as the grids' callbacks do.
function Call(arg) { __theFormPostData = ''; WebForm_InitCallback(); CallServer(arg, ''); }
function field(name) { return document.getElementById('ctl00_ContentPlaceHolder3_' + name); }
function btnToday_click() { gridReminder.PerformCallback('Today'); }
function height() { document.getElementById('panels').style.minHeight = window.innerHeight + 'px'; }
function frmOpenNewWindow1(url, height, width) { window.open(url, '', 'height=' + height + ',width=' + width + ',scrollbars=yes'); }
function ShowReminders(mode) {
    if (mode == 'Filter' && !(field('txtStart').value && field('txtEnd').value)) { alert('Choose a start and an end date first.'); return; }
    gridReminder.PerformCallback(mode);
}
function ShowMessages(mode) {
    if (mode == 'filter' && !(field('txtStart').value && field('txtEnd').value)) { alert('Choose a start and an end date first.'); return; }
    gridMessage.PerformCallback(mode);
}
function NewReminder() {
    editId = '';
    field('txtStartDate').value = field('txtEndDate').value = field('txtcontent').value = '';
}
function SaveReminder() {
    if (!(field('txtStartDate').value && field('txtEndDate').value)) { alert('Choose when the reminder starts and ends.'); return; }
    Call(['Save', field('cmbCreatedFor').value, field('cmbTicker').value, field('txtStartDate').value,
        field('txtEndDate').value, field('txtcontent').value, editId].join('~'));
}
function Selected() { return gridMessage.GetSelectedKeysOnPage().join(','); }
function ReplyMessage() {
    if (!Selected()) { alert('Select the message to reply to.'); return; }
    replyId = Selected();
    Call('reply~' + replyId);
}
function SendReply() { Call('send~' + replyId + '~' + document.getElementById('replyText').value); }
function ReceiveServerData(rValue, context) {
    var answer = rValue.split('~'), done = { Save: 'saved', Delete: 'deleted', Attend: 'marked attended' };
    if (answer[1] == 'nauth')
        alert('Only the reminder\'s creator can ' + answer[0].toLowerCase() + ' it, and only while it is not attended.');
    else if (answer[0] == 'Edit') {
        field('cmbCreatedFor').value = answer[1]; field('cmbTicker').value = answer[2];
        field('txtStartDate').value = answer[3]; field('txtEndDate').value = answer[4];
        field('txtcontent').value = answer[5]; editId = answer[6];
    }
    else if (done[answer[0]]) {
        if (answer[1] == 'N') { alert('The reminder was not ' + done[answer[0]] + '.'); return; }
        if (answer[0] == 'Save') NewReminder();
        gridReminder.PerformCallback(answer[2]);
    }
    else if (answer[0] == 'read') {
        if (answer[1] == 'S') alert('Select the messages to mark read.');
        else if (answer[1] == 'N') alert('No message was marked read.');
        else gridMessage.PerformCallback('read');
    }
    else if (answer[0] == 'reply') {
        if (answer[1] == 'M') { alert('Select only one message to reply to.'); return; }
        if (answer[1] == 'N') { alert('That message was not found.'); return; }
        document.getElementById('replyFrom').innerText = 'From ' + answer[1] + ' [' + answer[6] + '], ' + answer[2] + ': ' + answer[3];
        document.getElementById('replyText').value = '';
        document.getElementById('reply').style.display = '';
    }
    else if (answer[0] == 'send') {
        alert(answer[1] == 'Y' ? 'Your reply was sent.' : 'Your reply was not sent.');
        document.getElementById('reply').style.display = 'none';
        gridMessage.PerformCallback('read');
    }
}
</script>
<div id="panels">
<asp:HiddenField ID="hdUserList" runat="server" />
<p>From <asp:TextBox ID="txtStart" runat="server" /> <asp:Image ID="imgStart" runat="server" AlternateText="calendar" />
   to <asp:TextBox ID="txtEnd" runat="server" /> <asp:Image ID="imgEnd" runat="server" AlternateText="calendar" /></p>

<h2>Reminders</h2>
<p><button type="button" onclick="ShowReminders('Today')">Today</button> <button type="button" onclick="ShowReminders('Pending')">Pending</button>
   <button type="button" onclick="ShowReminders('Attended')">Attended</button> <button type="button" onclick="ShowReminders('Filter')">Filter</button></p>
<dxwgv:ASPxGridView ID="GridReminder" runat="server" ClientInstanceName="gridReminder" KeyFieldName="Rid" AutoGenerateColumns="False"
    EnableViewState="False" OnCustomCallback="GridReminder_CustomCallback" EmptyDataText="No reminders.">
    <Columns>
        <asp:BoundField DataField="CreateBy" HeaderText="Created by" />
        <asp:BoundField DataField="Target" HeaderText="For" />
        <asp:BoundField DataField="StartDate" HeaderText="Start" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
        <asp:BoundField DataField="EndDate" HeaderText="End" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
        <asp:BoundField DataField="Content" HeaderText="Reminder" />
        <asp:BoundField DataField="Tickier" HeaderText="Ticker" />
        <asp:BoundField DataField="Status" HeaderText="Status" />
        <asp:TemplateField><ItemTemplate>
            <a href="javascript:Call('Edit~<%# Eval("Rid") %>')">Edit</a>
            <a href="javascript:if (confirm('Delete this reminder?')) Call('Delete~<%# Eval("Rid") %>')">Delete</a>
            <a href="javascript:Call('Attend~<%# Eval("Rid") %>')">Attend</a>
        </ItemTemplate></asp:TemplateField>
    </Columns>
</dxwgv:ASPxGridView>

<h3>Reminder</h3>
<p>For <asp:DropDownList ID="cmbCreatedFor" runat="server" />
   Ticker <asp:DropDownList ID="cmbTicker" runat="server"><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList>
   Template <asp:DropDownList ID="cmbTemplate" runat="server" /></p>
<p>Start <asp:TextBox ID="txtStartDate" runat="server" /> <asp:Image ID="ImgStartDate" runat="server" AlternateText="calendar" />
   End <asp:TextBox ID="txtEndDate" runat="server" /> <asp:Image ID="imgEndDate" runat="server" AlternateText="calendar" /></p>
<p><asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
<p><button type="button" onclick="SaveReminder()">Save</button> <button type="button" onclick="NewReminder()">Clear</button></p>

<h2>Messages</h2>
<p><button type="button" onclick="ShowMessages('inBox')">Inbox</button> <button type="button" onclick="ShowMessages('unRead')">Unread</button>
   <button type="button" onclick="ShowMessages('filter')">Filter</button>
   <button type="button" onclick="Call('read~' + Selected())">Mark read</button> <button type="button" onclick="ReplyMessage()">Reply</button></p>
<dxwgv:ASPxGridView ID="GridMessage" runat="server" ClientInstanceName="gridMessage" KeyFieldName="Mid" AutoGenerateColumns="False"
    EnableViewState="False" OnCustomCallback="GridMessage_CustomCallback" EmptyDataText="No messages.">
    <Columns>
        <asp:TemplateField><ItemTemplate><input type="checkbox" value="<%# Eval("Mid") %>" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="CreateBy" HeaderText="From" />
        <asp:BoundField DataField="content" HeaderText="Message" />
        <asp:BoundField DataField="Status" HeaderText="Status" />
    </Columns>
</dxwgv:ASPxGridView>
<div id="reply" style="display: none">
    <p id="replyFrom"></p>
    <p><textarea id="replyText" rows="3" cols="60"></textarea></p>
    <p><button type="button" onclick="SendReply()">Send</button></p>
</div>
</div>
</asp:Content>
