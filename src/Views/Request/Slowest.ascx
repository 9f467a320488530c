<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<RequestModel>" %>
<table>
    <tr><th>Page</th><th>Average time (ms)</th></tr>
<% foreach (var r in Model.AvgRequests) { %>
    <tr><td><%= Html.ActionLink(r.Pageid.ToString(), "Slowest", new { Pageid = r.Pageid }) %></td><td><%= r.Requesttime %></td></tr>
<% } %>
</table>
