<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<RequestModel>" %>
<%= Html.ActionLink("Delete all requests", "DeleteAll") %>
