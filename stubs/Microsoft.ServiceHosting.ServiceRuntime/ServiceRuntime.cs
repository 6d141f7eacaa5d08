// Plain stand-in for the old role runtime (Microsoft.ServiceHosting.ServiceRuntime), whose fabric can't be had:
// the role is started by a host program and its log goes to the console.
using System;

namespace Microsoft.ServiceHosting.ServiceRuntime
{
    public enum RoleStatus
    {
        Healthy
    }

    public abstract class RoleEntryPoint
    {
        public abstract void Start();

        public abstract RoleStatus GetHealthStatus();
    }

    public static class RoleManager
    {
        public static void WriteToLog(string logName, string message)
        {
            Console.WriteLine("{0}: {1}", logName, message);
        }
    }
}
