/*
 * Role startup that makes configuration settings reachable through CloudStorageAccount, and
 * restarts the instance on setting changes instead of applying them live.
 */
using System.Linq;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;

namespace WebRole1
{
    public class WebRole : RoleEntryPoint
    {
        public override bool OnStart() {
            RoleEnvironment.Changing += RoleEnvironmentChanging;
            CloudStorageAccount.SetConfigurationSettingPublisher(SetConfigurationSetting);
            return base.OnStart();
        }

        private static void RoleEnvironmentChanging(object sender, RoleEnvironmentChangingEventArgs e) {
            // Cancelling on any setting change recycles the instance, so CloudStorage reads the
            // new values when it starts again.
            if (e.Changes.Any(change => change is RoleEnvironmentConfigurationSettingChange))
                e.Cancel = true;
        }

        private static void SetConfigurationSetting(string configName, System.Func<string, bool> configSetter) {
            configSetter(RoleEnvironment.GetConfigurationSettingValue(configName));
        }
    }
}
