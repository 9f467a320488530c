/*
 * Exercises RequestController's views and PageRequest's deletes against the one in-memory
 * PageRequest store, reading each view's RequestModel. The constructor clears the store and xUnit
 * builds a fresh instance per test, so each test starts empty. Requests saved through Save carry
 * the given page and time with a fixed user and address.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using RequestMonitorGadget.Controllers;
using RequestMonitorGadget.Models;
using Xunit;

namespace RequestMonitorGadget.Tests
{
    public class RequestControllerTests
    {
        readonly RequestController controller = new RequestController();

        public RequestControllerTests()
        {
            PageRequest.DeleteAll();
        }

        static PageRequest Save(int pageid, long requesttime)
        {
            PageRequest request = new PageRequest(pageid, "user", "127.0.0.1", requesttime, DateTime.Now);
            request.Save();
            return request;
        }

        static RequestModel Model(ActionResult result)
        {
            return (RequestModel)((ViewResult)result).Model;
        }

        [Fact]
        public void IndexListsTheNewest50NewestFirstOrOnePagesRequests()
        {
            PageRequest last = null;
            for (int i = 0; i < 51; i++)
            {
                // Pages alternate 0 and 1 and the request time equals i, so page 1 gets the 25 odd
                // times and the time marks the order of saving.
                last = Save(i % 2, i);
            }

            var all = Model(controller.Index(null)).Requests;
            Assert.Equal(50, all.Count);
            Assert.Same(last, all[0]);
            // Of 51 requests the oldest, with time 0, drops out, which leaves time 1 last.
            Assert.Equal(1, all[49].Requesttime);
            Assert.All(Model(controller.Index(1)).Requests, r => Assert.Equal(1, r.Pageid));
            Assert.Equal(25, Model(controller.Index(1)).Requests.Count);
        }

        [Fact]
        public void SlowestAveragesEachPageSlowestFirst()
        {
            Save(1, 10);
            Save(1, 30);
            Save(2, 50);

            var avg = Model(controller.Slowest(null)).AvgRequests;
            Assert.Equal(new[] { 2, 1 }, avg.Select(r => r.Pageid));
            // Page 1 averages (10 + 30) / 2 = 20, below page 2's single request of 50.
            Assert.Equal(new long[] { 50, 20 }, avg.Select(r => r.Requesttime));
            Assert.Equal(new long[] { 20 }, Model(controller.Slowest(1)).AvgRequests.Select(r => r.Requesttime));
        }

        [Fact]
        public void ActivityChartsTodaysSecondsPer20MinutesOrSaysNothingIsStored()
        {
            Assert.Equal("No Request objects exsists", Model(controller.Activity()).Activityurl);

            PageRequest today = Save(1, 2600);
            // This request is dated yesterday and has a large time, so a chart of today alone must
            // ignore it.
            PageRequest yesterday = new PageRequest(1, "", "", 90000, DateTime.Now);
            yesterday.date = DateTime.Now.AddDays(-1);
            yesterday.Save();

            string url = Model(controller.Activity()).Activityurl;
            // Keeps the comma-separated values between chd=t: and the next ampersand.
            string[] data = url.Split(new[] { "chd=t:" }, StringSplitOptions.None)[1].Split('&')[0].Split(',');
            // 24 hours in 20-minute buckets give 72 values, and 2600 ms shows as 3 in today's
            // bucket.
            Assert.Equal(72, data.Length);
            Assert.Equal("3", data[(int)(today.date.TimeOfDay.TotalMinutes / 20)]);
            Assert.Equal(71, data.Count(d => d == "0"));
            // The top of the scale matches the largest bucket.
            Assert.Contains("&chds=0,3\"", url);
        }

        [Fact]
        public void DeleteAllEmptiesTheStore()
        {
            Save(1, 10);
            Save(2, 20);

            Assert.Equal("Configuration", ((ViewResult)controller.DeleteAll()).ViewName);
            Assert.Empty(PageRequest.GetRequests());
        }

        [Fact]
        public void DeleteRemovesOneRequestOnly()
        {
            PageRequest first = Save(1, 10);
            PageRequest second = Save(2, 20);

            PageRequest.Delete(first);
            Assert.Equal(new[] { second }, PageRequest.GetRequests());
        }
    }
}
