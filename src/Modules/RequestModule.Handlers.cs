/*
 * Before each handler runs, a Stopwatch is started and kept in the request's Items under the
 * module's type. Afterwards, if the handler is a PageBase with a CurrentPage, the elapsed
 * milliseconds are saved in a PageRequest with the page id, user name, host address and current
 * time.
 */
using System;
using System.Diagnostics;
using System.Web;
using RequestMonitorGadget.Models;
using EPiServer;

namespace RequestMonitorGadget.Modules
{
    public partial class RequestModule
    {
        void context_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            ((HttpApplication)sender).Context.Items[typeof(RequestModule)] = Stopwatch.StartNew();
        }

        /// <summary>
        /// Saves a PageRequest for each request of an EPiServer page
        /// </summary>
        void context_PostRequestHandlerExecute(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            PageBase page = context.Handler as PageBase;
            if (page == null || page.CurrentPage == null)
            {
                return;
            }

            // Reading the Stopwatch relies on the pre-execute handler having already run for this
            // same request.
            new PageRequest(page.CurrentPage.PageLink.ID, context.User.Identity.Name, context.Request.UserHostAddress,
                ((Stopwatch)context.Items[typeof(RequestModule)]).ElapsedMilliseconds, DateTime.Now).Save();
        }
    }
}
