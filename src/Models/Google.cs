using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace RequestMonitorGadget.Models
{
    public class Google
    {
        /// <summary>
        /// Get the correct URL for a Google Activity diagram based
        /// on the total request time per 20th min.
        /// </summary>
        /// <returns>Url to a Google diagram</returns>
        public static string GetActivityMS()
        {
            IDictionary<int, long> Requests = PageRequest.GetActivity();

            // With no requests today this returns plain text instead of an img tag, and the view
            // shows whatever string it gets.
            if (Requests == null || Requests.Count == 0)
            {
                return "No Request objects exsists";
            }

            // Values are shown in seconds, so 2600 becomes 3, with a floor of 1 so the axis never
            // spans zero.
            double maxY = Math.Round((double) Requests.Values.Max() / 1000);
            
            if (maxY < 1)
                maxY = 1;

            var builder = new System.Text.StringBuilder();
            
            foreach (var keyvalue in Requests)
            {
                builder.AppendFormat("{0},", Math.Round((double)keyvalue.Value/1000));
            }
            // Drops the trailing comma, and at least one value exists here.
            builder.Remove(builder.Length - 1, 1);

            string datacoll = HttpUtility.UrlDecode(builder.ToString());
            
            return string.Format("<img src=\"http://chart.apis.google.com/chart?chxt=x,y&cht=lc&chd=t:{0}&chco=76A4FB&chls=2.0&chs=500x500&chxr=0,1,24|1,0,{1}&chds=0,{1}\"/>",
                datacoll, maxY);
        }
    }
}
