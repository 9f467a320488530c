<%-- Stand-in for an EPiServer page template: its page is the request's ?id=. --%>
<%@ Page Language="C#" Inherits="EPiServer.PageBase" %>
<html><body>Page <%= CurrentPage == null ? "none" : CurrentPage.PageLink.ID.ToString() %></body></html>
