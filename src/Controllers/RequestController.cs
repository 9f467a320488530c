/*
 * Serves the Request Monitor dashboard gadget. Each action builds a fresh RequestModel and renders
 * a view. Index and Slowest load either every stored record for one page or the capped batch from
 * PageRequest.GetRequests, and Slowest then reduces that list to per-page averages. Activity fills
 * the model with chart markup, and DeleteAll empties the store before showing the Configuration
 * view again.
 */
using System;
using System.Web.Mvc;
using EPiServer.Shell.Gadgets;
using EPiServer.Shell.Gadgets.Contracts;
using RequestMonitorGadget.Models;

namespace RequestMonitorGadget.Controllers
{
    [Gadget(Name = "Request Monitor")]
    public class RequestController : Controller
    {
        [GadgetAction(ActionType.Local, Text = "Latest Requests")]
        public ActionResult Index(int? Pageid)
        {
            RequestModel model = new RequestModel();
            if (Pageid.HasValue)
            {
                model.Requests = PageRequest.GetRequestsForPage(Pageid.Value);
            }
            else
            {
                model.Requests = PageRequest.GetRequests();    
            }
            
            return View(model);
        }

        [GadgetAction(ActionType.Local, Text = "Slowest pages")]
        public ActionResult Slowest(int? Pageid)
        {
            RequestModel model = new RequestModel();
            if (Pageid.HasValue)
            {
                model.Requests = PageRequest.GetRequestsForPage(Pageid.Value);
            }
            else
            {
                model.Requests = PageRequest.GetRequests();
            }
            
            // Averages only the list loaded above, so without a Pageid it covers at most the 50
            // records that GetRequests returns.
            model.AvgRequests = PageRequest.GetAverageRequestTime(model.Requests);
            return View(model);
        }

        [GadgetAction(ActionType.Local, Text = "Activity")]
        public ActionResult Activity()
        {
            RequestModel model = new RequestModel();
            model.Activityurl = Google.GetActivityMS();
            return View(model);
        }

        [GadgetAction(ActionType.Local, Text = "Configuration")]
        public ActionResult Configuration()
        {
            RequestModel model = new RequestModel();
            return View(model);
        }

        public ActionResult DeleteAll()
        {
            RequestModel model = new RequestModel();
            PageRequest.DeleteAll();
            // Names the Configuration view explicitly instead of using a view that matches this
            // action's name.
            return View("Configuration",model);
        }
    }
}
