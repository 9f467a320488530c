<%@ Application Language="C#" %>
<script runat="server">
    // The route by which EPiServer's Shell reaches the gadget's actions.
    void Application_Start()
    {
        RouteTable.Routes.MapRoute("Default", "{controller}/{action}", new { controller = "Request", action = "Index" });
    }
</script>
