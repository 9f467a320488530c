/*
 * Keeps one record per monitored request in an EPiServer Dynamic Data Store and answers the
 * gadget's queries over those records. Instances get a fresh identity and are saved one at a time.
 * Static methods read the store back as a capped list, a per-page list, per-page averages, or
 * today's request time in 72 twenty-minute slots, and can delete one record or all of them.
 */
using System;
using EPiServer.Data;
using EPiServer.Data.Dynamic;
using System.Linq;
using System.Collections.Generic;

namespace RequestMonitorGadget.Models
{
    public class PageRequest : IDynamicData
    {
        public Identity Id { get; set; }
        public int Pageid { get; set; }
        public string Username { get; set; }
        public string Ip { get; set; }
        public long Requesttime { get; set; }
        public DateTime date { get; set; }

        /// <summary>
        /// Used when a new page request object is created 
        /// </summary>
        protected void Initialize()
        {
            // Both constructors run this first, so an instance built without arguments still has a
            // new Guid-based identity, the current time and empty rather than null strings.
            Id = EPiServer.Data.Identity.NewIdentity(System.Guid.NewGuid());
            date = DateTime.Now;
            Username = String.Empty;
            Ip = String.Empty;
        }

        public PageRequest()
        {
            Initialize();
        }

        /// <summary>
        /// Assigns the fields after Initialize, so the given date and strings replace the defaults.
        /// </summary>
        public PageRequest(int pageid, string username, string ip, long requesttime, DateTime date)
        {
            Initialize();
            Pageid = pageid;
            Ip = ip;
            Requesttime = requesttime;
            Username = username;
            this.date = date;
        }

        public void Save()
        {
            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(true);
            store.Save(this);
        }

        public static void Delete(PageRequest requestdds)
        {
            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(false);
            store.Delete(requestdds.Id);
        }

        public static List<PageRequest> GetRequests()
        {
            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(true);
            var entities = store.OrderByDescending(c => c.Id);
            if (entities == null)
            {
                return new List<PageRequest>();
            }
            // At most 50 records, taken in descending Id order.
            return entities.Take(50).ToList<PageRequest>();
        }

        public static List<PageRequest> GetRequestsForPage(int id)
        {
            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(true);
            // Unlike GetRequests, this has no cap, so every stored record for the page is
            // returned.
            var entities = store.Where(c => c.Pageid == id);
            if (entities == null)
            {
                return new List<PageRequest>();
            }
            return entities.ToList<PageRequest>();
        }

        /// <summary>
        /// Sums Requesttime and counts records per Pageid, then uses integer division, which drops
        /// the fraction. For example, page 5 with times 100 and 151 totals 251 over 2 requests,
        /// giving an average of 125.
        /// </summary>
        public static List<PageRequest> GetAverageRequestTime(IList<PageRequest> requests)
        {
            Dictionary<int, long> Ms = new Dictionary<int, long>();
            Dictionary<int, int> Reqs = new Dictionary<int, int>();
            List<PageRequest> avg = new List<PageRequest>();

            foreach (var r in requests)
            {
                if (!Ms.ContainsKey(r.Pageid))
                {
                    Ms.Add(r.Pageid, r.Requesttime);
                }
                else
                {
                    Ms[r.Pageid] += r.Requesttime;
                }

                if (!Reqs.ContainsKey(r.Pageid))
                {
                    Reqs.Add(r.Pageid, 1);
                }
                else
                {
                    Reqs[r.Pageid] += 1;
                }
            }

            foreach (var t in Ms)
            {
                // Each average travels in a new, unsaved PageRequest that carries only the page
                // id, the average and the current time.
                avg.Add(new PageRequest(t.Key, String.Empty, String.Empty, (t.Value / Reqs[t.Key]), DateTime.Now));
            }

            return avg.OrderByDescending(p => p.Requesttime).Take(50).ToList();
        }

        public static Dictionary<int, long> GetActivity()
        {

            Dictionary<int, long> Activity = new Dictionary<int, long>();

            // Midnight today on the server's local clock; together with endDay it limits the query
            // to records dated today.
            var startDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            var endDay = startDay.AddDays(1);

            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(true);
            
            var requests = store.Where(c => (c.date >= startDay && c.date < endDay));
        
            if (requests == null || requests.Count() == 0)
            {
                return new Dictionary<int, long>();
            }

            foreach (var r in requests)
            {
                int i = 0;
                // A default DateTime is midnight, so time.TimeOfDay steps through 00:00, 00:20,
                // 00:40 and so on as i counts slots.
                DateTime time = new DateTime();

                // This 24 hour make the each day devided in 72 '20th min', to 
                // find out where th request is made.
                for (; i < (72); time = time.AddMinutes(20), i++)
                {
                    // Slot i covers minutes 20*i up to 20*i+20 of the day. A request at 01:10 is
                    // 70 minutes in, so it lands in slot 3.
                    if (r.date.TimeOfDay >= time.TimeOfDay && 
                        r.date.TimeOfDay < time.TimeOfDay.Add(TimeSpan.FromMinutes(20)))
                    {
                        if (Activity.ContainsKey(i))
                        {
                            Activity[i] += r.Requesttime;
                        }
                        else
                        {
                            Activity.Add(i, r.Requesttime);
                        }
                    }
                    else
                    {
                        // Slots this request misses are added with zero, so after the first
                        // request the dictionary holds all 72 keys, 0 to 71.
                        if (!Activity.ContainsKey(i))
                        {
                            Activity.Add(i, 0);
                        }
                    }
                }
            }
            return Activity;
        }

        public static void DeleteAll()
        {
            DynamicDataStore<PageRequest> store = DynamicDataStore<PageRequest>.CreateStore(false);
            // Empties the whole store; the controller's DeleteAll action calls this.
            store.DeleteAll();
        }

    }
}
