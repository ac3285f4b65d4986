using System.Resources;

namespace AutoMate.BPAServer.Execution.Service.Properties
{
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager(typeof(Resources));

        internal static string FailedToStartBecauseOfAnUnknownErrorWhileStarting
        {
            get { return resourceMan.GetString("FailedToStartBecauseOfAnUnknownErrorWhileStarting"); }
        }
    }
}
