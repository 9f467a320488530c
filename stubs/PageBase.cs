// Stand-in for EPiServer CMS 6's page templates (not served by any registry): a page finds its CurrentPage
// from the request's id query value, where EPiServer's URL rewriting puts it. Only the members that the module uses.
using System.Web.UI;

namespace EPiServer
{
    public class PageBase : Page
    {
        public Core.PageData CurrentPage
        {
            get
            {
                int id;
                if (!int.TryParse(Context.Request.QueryString["id"], out id))
                {
                    return null;
                }
                return new Core.PageData { PageLink = new Core.PageReference { ID = id } };
            }
        }
    }
}

namespace EPiServer.Core
{
    public class PageData
    {
        public PageReference PageLink { get; set; }
    }

    public class PageReference
    {
        public int ID { get; set; }
    }
}
