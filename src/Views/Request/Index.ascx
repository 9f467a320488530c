<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<RequestModel>" %>
<table>
    <tr><th>Page</th><th>User</th><th>IP</th><th>Time (ms)</th><th>Date</th></tr>
<% foreach (var r in Model.Requests) { %>
    <tr><td><%= Html.ActionLink(r.Pageid.ToString(), "Index", new { Pageid = r.Pageid }) %></td><td><%: r.Username %></td><td><%: r.Ip %></td><td><%= r.Requesttime %></td><td><%= r.date %></td></tr>
<% } %>
</table>
