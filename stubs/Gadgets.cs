// Stand-in for EPiServer CMS 6's Shell (not served by any registry): the attributes by which its dashboard
// lists a gadget and its actions. Only the members that the gadget uses.
using System;

namespace EPiServer.Shell.Gadgets
{
    public class GadgetAttribute : Attribute
    {
        public string Name { get; set; }
    }

    public class GadgetActionAttribute : Attribute
    {
        public GadgetActionAttribute(Contracts.ActionType actionType)
        {
        }

        public string Text { get; set; }
    }
}

namespace EPiServer.Shell.Gadgets.Contracts
{
    public enum ActionType
    {
        Local
    }
}
