/*
 * Hooks into the ASP.NET pipeline. Init subscribes handlers that run just before and just after
 * each request's handler executes, and Dispose has nothing to release.
 */
using System;
using EPiServer.Data.Dynamic;
using EPiServer.Shell;
using System.Security.Principal;
using System.Web;
using RequestMonitorGadget.Models;
using EPiServer;

namespace RequestMonitorGadget.Modules
{
    public partial class RequestModule: IHttpModule
    {
        public void Dispose()
        {
            //NOP
        }

        public void Init(HttpApplication context)
        {
            context.PreRequestHandlerExecute += new System.EventHandler(context_PreRequestHandlerExecute);
            context.PostRequestHandlerExecute += new System.EventHandler(context_PostRequestHandlerExecute);
        }
    }
}
