/*
 * Carries data to the gadget views: requests, per-page averages, and activity chart markup or a
 * message.
 */
using System.Collections.Generic;
using System.Web;

namespace RequestMonitorGadget.Models
{
    public class RequestModel
    {
        public IList<PageRequest> Requests { get; set; }
        public IList<PageRequest> AvgRequests { get; set; }
        public string Activityurl {get;set;}
    }
}
